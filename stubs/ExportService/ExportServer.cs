// A small working replacement for QuataRel's export web service, which can't be had here.
// It listens at the address that the app's ServiceReferences.ClientConfig names, answers the SOAP call EmailData(key, emailAddress, data),
// and emails the data: a message to that address holding the notebook XML, delivered into an outbox folder
// through SmtpClient's pickup directory in place of a mail server.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Xml.Linq;

namespace ExportService
{
    public class ExportServer
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://tempuri.org/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _outbox;

        public ExportServer(string outbox)
        {
            _outbox = outbox;
            var config = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "ServiceReferences.ClientConfig"));
            Address = (string) config.Descendants("endpoint").First().Attribute("address");
            _listener.Prefixes.Add(new Uri(Address).GetLeftPart(UriPartial.Authority) + "/");
        }

        public string Address { get; private set; }

        public void Start()
        {
            Directory.CreateDirectory(_outbox);
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = _listener.EndGetContext(result);
                _listener.BeginGetContext(OnRequest, null);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (HttpListenerException)
            {
                return;
            }

            using (var response = context.Response)
            {
                try
                {
                    var call = XDocument.Load(context.Request.InputStream).Descendants(Service + "EmailData").Single();
                    EmailData((string) call.Element(Service + "emailAddress"), (string) call.Element(Service + "data"));
                    Reply(response, 200, new XElement(Service + "EmailDataResponse"));
                }
                catch (Exception e)
                {
                    Reply(response, 500, new XElement(Soap + "Fault",
                        new XElement("faultcode", "s:Client"), new XElement("faultstring", e.Message)));
                }
            }
        }

        private void EmailData(string emailAddress, string data)
        {
            var message = new MailMessage("export@localhost", emailAddress, "Gas Mileage log", data);
            message.BodyTransferEncoding = TransferEncoding.SevenBit;
            // The message is written aside first and moved in whole, so that the outbox never shows a half-written one.
            var sending = Directory.CreateDirectory(Path.Combine(_outbox, ".sending", Guid.NewGuid().ToString()));
            using (var smtp = new SmtpClient())
            {
                smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                smtp.PickupDirectoryLocation = sending.FullName;
                smtp.Send(message);
            }
            foreach (var file in sending.GetFiles())
                file.MoveTo(Path.Combine(_outbox, file.Name));
            sending.Delete();
            Console.WriteLine("Emailed the log to " + emailAddress + " in " + _outbox);
        }

        private static void Reply(HttpListenerResponse response, int status, XElement body)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body));
            var bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            response.StatusCode = status;
            response.ContentType = "text/xml; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
