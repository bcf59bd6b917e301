/*
 * Checks three things: a started app shows the primary vehicle's add page, a log saved on Closing
 * is read back by a freshly started App, and the Blend sample data loads. Each Start builds a new
 * App through PhoneHost over the same isolated store, and PhoneTest's constructor empties that
 * store only once per test.
 */
using System;
using System.Linq;
using Expression.Blend.SampleData.NotebookSampleData;
using Microsoft.Phone.Shell;
using QuataRel.GasMileage.Models;
using Xunit;

namespace QuataRel.GasMileage.Tests
{
    public class AppTests : PhoneTest
    {
        [Fact]
        public void StartShowsTheMainPageForThePrimaryVehicleOnItsAddPage()
        {
            Start();

            Assert.Same(App.RootFrame, App.RootVisual);
            Assert.Equal("Gas Mileage: Primary vehicle", Pivot.Title);
            Assert.Equal(0, Pivot.SelectedIndex);
            Assert.Equal(new[] { "save" }, ButtonTexts);
        }

        [Fact]
        public void TheLogSavedOnClosingIsThereOnTheNextRun()
        {
            Start();
            var id = Guid.NewGuid();
            App.UserNotebook.Add(new NotebookEntry { Id = id, Date = new DateTime(2026, 11, 2), Mileage = 301.5, Gallons = 10.5, Price = 31.2 });
            // The second Start can see the entry only if this Closing raise writes the notebook to
            // the store.
            PhoneApplicationService.Current.RaiseClosing();

            Start();

            var entry = App.UserNotebook.Single();
            Assert.Equal(id, entry.Id);
            Assert.Equal(301.5, entry.Mileage);
            Assert.Equal(new DateTime(2026, 11, 2), entry.Date);
        }

        [Fact]
        public void TheBlendSampleDataLoadsItsEntries()
        {
            var entries = new NotebookSampleData().Entries;

            Assert.Equal(3, entries.Count);
            Assert.Equal(312.4, entries[0].Mileage);
            // The sample data holds dates as strings, not as DateTime values.
            Assert.Equal("12/2/2010", entries[0].Date);
        }
    }
}
