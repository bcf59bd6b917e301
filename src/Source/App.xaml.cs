using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;
using QuataRel.GasMileage.Models;
using QuataRel.GasMileage.Persistence;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;

namespace QuataRel.GasMileage
{
    public partial class App
    {
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Loaded lazily from whichever file CurrentVehicleDataFile names at the moment of first
        /// read.
        /// </summary>
        private Notebook _userNotebook;
        public Notebook UserNotebook
        {
            get
            {
                if (_userNotebook == null)
                {
                    var gateway = new IsolatedStorageGateway();
                    _userNotebook = gateway.LoadNotebook();
                }
                return _userNotebook;
            }
        }

        public string CurrentVehicleDataFile { get; private set; }
        public string CurrentVehicleName
        {
            // Any value other than the first vehicle's file counts as the secondary vehicle.
            get { return CurrentVehicleDataFile == IsolatedStorageGateway.Vehicle1StorageFile ? "Primary vehicle" : "Secondary vehicle"; }
        }

        public bool IsTrial
        {
            // Queries the license on every read; nothing is cached.
            get
            {
                var info = new LicenseInformation();
                return info.IsTrial();
            }
        }

        public App()
        {
            UnhandledException += Application_UnhandledException;
            // Must be set before UserNotebook is first read, because the gateway takes its file
            // name from this property.
            CurrentVehicleDataFile = IsolatedStorageGateway.Vehicle1StorageFile;

            InitializeComponent();
            InitializePhoneApplication();
        }

        public void SetCurrentVehicle(string dataFile)
        {
            var gateway = new IsolatedStorageGateway();
            // Saves before switching: the gateway writes to CurrentVehicleDataFile, so swapping
            // these steps would write the old notebook into the new vehicle's file.
            gateway.Save(_userNotebook);

            CurrentVehicleDataFile = dataFile;
            _userNotebook = gateway.LoadNotebook();
        }

        private void SaveNotebook()
        {
            var gateway = new IsolatedStorageGateway();
            // Uses the property, so a notebook that was never read is loaded (creating its file if
            // needed) and then written back.
            gateway.Save(UserNotebook);
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            SaveNotebook();
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            SaveNotebook();
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)

                Debugger.Break();
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)

                Debugger.Break();
        }

        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            // Guards against building a second frame if this is called again.
            if (phoneApplicationInitialized) return;

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // The root visual is assigned only after the first navigation completes. The handler
            // removes itself so this runs once.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
