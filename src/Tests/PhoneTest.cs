using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;
using QuataRel.GasMileage;
using QuataRel.GasMileage.Persistence;
using QuataRel.GasMileage.ViewModels;
using QuataRel.GasMileage.Views;
using Xunit;

// The tests share Application.Current and the isolated store.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuataRel.GasMileage.Tests
{
    // Each test starts from an empty store, a trial licence and no answer chosen for a message box,
    // then drives the app as the phone would: through PhoneHost's start and the stand-in's phone side.
    public abstract class PhoneTest
    {
        protected App App { get; private set; }
        protected MainPage Page { get; private set; }

        protected PhoneTest()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.DeleteFile(IsolatedStorageGateway.Vehicle1StorageFile);
                store.DeleteFile(IsolatedStorageGateway.Vehicle2StorageFile);
            }
            // Answer and the trial flag are static and outlive a test, so each test resets them.
            MessageBox.Answer = MessageBoxResult.None;
            LicenseInformation.SetTrialForTests(true);
        }

        protected void Start()
        {
            // Each Start makes a new App, which becomes Application.Current. The page is whatever
            // the frame navigated to.
            App = PhoneHost.Program.Start();
            Page = (MainPage) App.RootFrame.Content;
        }

        protected Pivot Pivot
        {
            get { return (Pivot) Page.FindName("PivotControl"); }
        }

        protected AddEditViewModel AddEditVm
        {
            // The view models are read from each pivot item's DataContext on every call, so they
            // follow whatever the page set last.
            get { return (AddEditViewModel) ((FrameworkElement) Page.FindName("AddPivot")).DataContext; }
        }

        protected ListViewModel ListVm
        {
            get { return (ListViewModel) ((FrameworkElement) Page.FindName("ListPivot")).DataContext; }
        }

        // The list's ListBox has no name: it is the only child of the list page's grid.
        protected ListBox ListBox
        {
            get { return (ListBox) ((Grid) ((PivotItem) Page.FindName("ListPivot")).Content).Children[0]; }
        }

        protected string[] ButtonTexts
        {
            get { return Page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Select(b => b.Text).ToArray(); }
        }

        protected void Tap(string text)
        {
            // Single makes the tap fail if no button, or more than one, has that text.
            Page.ApplicationBar.Buttons.Cast<ApplicationBarIconButton>().Single(b => b.Text == text).RaiseClick();
        }

        protected void AddEntry(System.DateTime date, double mileage, double gallons, double price)
        {
            // Moves to the add pivot first, then fills the form's current entry; saving replaces
            // that entry with a new one.
            Pivot.SelectedIndex = 0;
            var entry = AddEditVm.Entry;
            entry.Date = date;
            entry.Mileage = mileage;
            entry.Gallons = gallons;
            entry.Price = price;
            Tap("save");
        }
    }
}
