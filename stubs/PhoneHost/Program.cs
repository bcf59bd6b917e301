// The short start example that does the phone's part, in place of a Windows Phone: it creates the app, raises Launching,
// navigates the app's frame to the page that WMAppManifest.xml names, prints the title the page shows, and raises Closing.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using QuataRel.GasMileage;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main()
        {
            var app = Start();
            var page = (FrameworkElement) app.RootFrame.Content;
            Console.WriteLine(((Pivot) page.FindName("PivotControl")).Title);
            PhoneApplicationService.Current.RaiseClosing();
        }

        public static App Start()
        {
            var app = new App();
            PhoneApplicationService.Current.RaiseLaunching();
            var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"));
            var navigationPage = (string) manifest.Descendants("DefaultTask").First().Attribute("NavigationPage");
            app.RootFrame.Navigate(new Uri("/" + navigationPage, UriKind.Relative));
            return app;
        }
    }
}
