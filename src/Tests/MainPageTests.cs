/*
 * Drives MainPage through PhoneTest's helpers: saving and editing entries, deleting after a
 * confirmation, moving focus with Enter, and switching vehicles in the trial and full versions.
 * The constructor starts the app, and xUnit builds a new instance for each test, so every test
 * begins on a fresh app over an emptied store.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using Xunit;

namespace QuataRel.GasMileage.Tests
{
    public class MainPageTests : PhoneTest
    {
        public MainPageTests()
        {
            Start();
        }

        [Fact]
        public void SaveAddsTheEntryAndTheListShowsNewestFirst()
        {
            AddEntry(new DateTime(2026, 11, 1), 300, 10, 30);
            var firstForm = AddEditVm.Entry;
            AddEntry(new DateTime(2026, 12, 1), 320, 11, 0);

            Assert.Equal(1, Pivot.SelectedIndex);
            Assert.Equal(2, App.UserNotebook.Count);
            Assert.DoesNotContain(App.UserNotebook, e => e.Id == Guid.Empty);
            // Saving replaces the form's entry with a new blank one, with an empty Id and zero
            // mileage, instead of clearing the object that was just saved.
            Assert.NotSame(firstForm, AddEditVm.Entry);
            Assert.Equal(Guid.Empty, AddEditVm.Entry.Id);
            Assert.Equal(0, AddEditVm.Entry.Mileage);
            // Entries are listed newest first: December's entry comes before November's, so 320
            // precedes 300.
            Assert.Equal(new[] { 320.0, 300.0 }, ListVm.Entries.Select(e => e.Mileage));
        }

        [Fact]
        public void SelectingAnEntryEditsItInPlace()
        {
            AddEntry(new DateTime(2026, 11, 1), 300, 10, 30);

            // Selecting an item raises the ListBox's SelectionChanged, which opens the add pivot
            // on that entry and adds a delete button.
            ListBox.SelectedItem = ListVm.Entries[0];

            Assert.Equal(0, Pivot.SelectedIndex);
            Assert.Equal(300, AddEditVm.Entry.Mileage);
            Assert.Equal(new[] { "save", "delete" }, ButtonTexts);

            AddEditVm.Entry.Mileage = 310;
            // Saving a selected entry updates it, and Single shows that no second copy was added.
            Tap("save");

            Assert.Equal(310, App.UserNotebook.Single().Mileage);
            Assert.Equal(310, ListVm.Entries.Single().Mileage);
        }

        [Fact]
        public void DeleteRemovesTheEntryOnlyWhenConfirmed()
        {
            AddEntry(new DateTime(2026, 11, 1), 300, 10, 30);
            ListBox.SelectedItem = ListVm.Entries[0];

            MessageBox.Answer = MessageBoxResult.Cancel;
            Tap("delete");
            Assert.Single(App.UserNotebook);

            MessageBox.Answer = MessageBoxResult.OK;
            Tap("delete");
            Assert.Empty(App.UserNotebook);
            Assert.Empty(ListVm.Entries);
            // After a confirmed delete, the page returns to the list pivot.
            Assert.Equal(1, Pivot.SelectedIndex);
        }

        [Fact]
        public void EnterMovesFromMileageToGallonsToPrice()
        {
            var mileage = (TextBox) Page.FindName("MileageTextBox");
            var gallons = (TextBox) Page.FindName("GallonsTextBox");

            // Focus moves on key up, and FocusManager reports the control whose Focus was called
            // last.
            mileage.RaiseKeyUp(Key.Enter);
            Assert.Same(gallons, FocusManager.GetFocusedElement());

            gallons.RaiseKeyUp(Key.Enter);
            Assert.Same(Page.FindName("PriceTextBox"), FocusManager.GetFocusedElement());
        }

        [Fact]
        public void SwitchVehicleInTheTrialOnlyOffersTheFullVersion()
        {
            var switchVehicle = (ApplicationBarMenuItem) Page.ApplicationBar.MenuItems[0];
            // TimesShown is static and keeps counting across tests, so the check compares against
            // the value read here.
            var shown = MarketplaceDetailTask.TimesShown;

            MessageBox.Answer = MessageBoxResult.Cancel;
            switchVehicle.RaiseClick();
            Assert.Equal(shown, MarketplaceDetailTask.TimesShown);

            MessageBox.Answer = MessageBoxResult.OK;
            switchVehicle.RaiseClick();
            // In the trial, OK only opens the Marketplace page; the vehicle stays the primary one.
            Assert.Equal(shown + 1, MarketplaceDetailTask.TimesShown);
            Assert.Equal("Primary vehicle", App.CurrentVehicleName);
            Assert.Equal("Gas Mileage: Primary vehicle", Pivot.Title);
        }

        [Fact]
        public void SwitchVehicleInTheFullVersionKeepsALogPerVehicle()
        {
            // Only this test makes the app full, and PhoneTest's constructor sets the trial again
            // for the next test.
            LicenseInformation.SetTrialForTests(false);
            var switchVehicle = (ApplicationBarMenuItem) Page.FindName("SwitchMenuItem");
            AddEntry(new DateTime(2026, 11, 1), 300, 10, 30);

            switchVehicle.RaiseClick();
            Assert.Equal("Gas Mileage: Secondary vehicle", Pivot.Title);
            Assert.Empty(App.UserNotebook);
            Assert.Empty(ListVm.Entries);

            switchVehicle.RaiseClick();
            Assert.Equal("Gas Mileage: Primary vehicle", Pivot.Title);
            // Switching back brings back the primary vehicle's saved entry.
            Assert.Equal(300, ListVm.Entries.Single().Mileage);
        }
    }
}
