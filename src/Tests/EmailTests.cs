/*
 * Runs the export path end to end. The test saves two entries and types an address on the email
 * pivot. It tries a send first with no server listening, then again against the ExportServer
 * replacement, which writes each mail into a fresh temporary outbox.
 */
using System;
using System.IO;
using System.Threading;
using ExportService;
using QuataRel.GasMileage.ViewModels;
using Xunit;

namespace QuataRel.GasMileage.Tests
{
    public class EmailTests : PhoneTest
    {
        [Fact]
        public void SendEmailMailsTheLogThroughTheExportService()
        {
            // A new folder for each run means no earlier message can satisfy the checks below.
            var outbox = Path.Combine(Path.GetTempPath(), "gas-mileage-outbox-" + Guid.NewGuid());
            var server = new ExportServer(outbox);
            Start();
            AddEntry(new DateTime(2026, 11, 1), 300, 10, 30);
            AddEntry(new DateTime(2026, 12, 1), 320, 11, 33);
            Pivot.SelectedIndex = 2;
            ((EmailViewModel) Page.DataContext).EmailAddress = "driver@example.com";

            // With the export service down the send fails, and the page stays on email.
            Tap("send email");
            Assert.Equal(2, Pivot.SelectedIndex);

            server.Start();
            try
            {
                Tap("send email");

                Assert.Equal(1, Pivot.SelectedIndex);
                // The listener writes the mail on its own thread, possibly after Tap returns, so
                // this polls up to 100 times 100 ms, about 10 s.
                for (var i = 0; i < 100 && Directory.GetFiles(outbox).Length == 0; i++)
                    Thread.Sleep(100);
                // Single also shows that the failed first send left no message.
                var message = File.ReadAllText(Assert.Single(Directory.GetFiles(outbox)));
                Assert.Contains("To: driver@example.com", message);
                foreach (var entry in App.UserNotebook)
                    Assert.Contains("<Id>" + entry.Id + "</Id>", message);
            }
            finally
            {
                // This runs even when an assertion fails, so the listener is closed and the outbox
                // is removed with its contents.
                server.Stop();
                Directory.Delete(outbox, true);
            }
        }
    }
}
