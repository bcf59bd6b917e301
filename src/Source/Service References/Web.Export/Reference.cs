// The service reference to QuataRel's export web service: a WCF client over BasicHttpBinding.
// Its endpoint is a setting, ServiceReferences.ClientConfig, beside the app.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace QuataRel.GasMileage.Web.Export
{
    /// <summary>
    /// ConfigurationName must match the contract named by the endpoint in the client config;
    /// because the method returns a Task, WCF drops the Async suffix, so the SOAP operation is
    /// EmailData in the default contract namespace.
    /// </summary>
    [ServiceContract(ConfigurationName = "Web.Export.IExportService")]
    public interface IExportService
    {
        [OperationContract]
        Task EmailDataAsync(string key, string emailAddress, string data);
    }

    public class ExportServiceClient : ClientBase<IExportService>, IExportService
    {
        /// <summary>
        /// Must equal the name attribute of one endpoint element in ServiceReferences.ClientConfig,
        /// since GetEndpointAddress selects the endpoint by this name.
        /// </summary>
        private const string EndpointName = "BasicHttpBinding_IExportService";

        public ExportServiceClient()
            : base(new BasicHttpBinding(), GetEndpointAddress())
        {
        }

        public Task EmailDataAsync(string key, string emailAddress, string data)
        {
            // The returned task faults when the call fails, for example when nothing listens at
            // the address.
            return Channel.EmailDataAsync(key, emailAddress, data);
        }

        private static EndpointAddress GetEndpointAddress()
        {
            // The file is read on every construction, from the app's base folder rather than the
            // working directory; a missing file throws here, and if no endpoint has that name,
            // First throws InvalidOperationException.
            var config = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "ServiceReferences.ClientConfig"));
            var endpoint = config.Descendants("endpoint").First(e => (string) e.Attribute("name") == EndpointName);
            return new EndpointAddress((string) endpoint.Attribute("address"));
        }
    }
}
