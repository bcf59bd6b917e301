/*
 * Sends the current vehicle's notebook, serialized to XML, to an export service along with the
 * address the user typed. SendEmail returns true only when the call completes. It returns false
 * when no network is available or when any exception occurs, and the client is aborted in the
 * exception case.
 */
using System.IO;
using System.Net.NetworkInformation;
using System.Windows;
using System.Xml.Serialization;
using QuataRel.GasMileage.Models;
using QuataRel.GasMileage.Web.Export;

namespace QuataRel.GasMileage.ViewModels
{
    public class EmailViewModel : ViewModel
    {
        public string EmailAddress { get; set; }

        public bool SendEmail()
        {
            if (!CanFindInternet())
                return false;

            var client = new ExportServiceClient();
            try
            {
                client.EmailDataAsync("EXPORT_SERVICE_KEY", EmailAddress, GetData()).Wait();
                return true;
            }
            catch
            {
                client.Abort();
                return false;
            }
        }

        private static bool CanFindInternet()
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                // The message is shown here, so callers only need to act on the false result.
                MessageBox.Show("No internet connection is available.  Please try again later");
                return false;
            }

            return true;
        }

        private string GetData()
        {
            var serializer = new XmlSerializer(typeof (Notebook));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, CurrentApp.UserNotebook);
                var xml = writer.ToString();
                // StringWriter reports UTF-16, so the serializer's XML declaration says utf-16; it
                // is rewritten to utf-8 before sending.
                return xml.Replace("utf-16", "utf-8");
            }
        }
    }
}
