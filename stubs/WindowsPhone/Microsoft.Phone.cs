// A plain stand-in for the Windows Phone 7 SDK's Microsoft.Phone assemblies, which can't be had or run here:
// only the members that Gas Mileage calls, with no styles, layout or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Shows the page whose XAML is at that path in the app's assembly.
        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            Type pageType = null;
            // Here navigation finishes before Navigate returns, and the page type comes from the
            // x:Class of its embedded XAML; on a phone, Navigate only starts an asynchronous
            // navigation and Navigated is raised later.
            using (var stream = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/')))
            {
                if (stream != null)
                    pageType = assembly.GetType((string) XDocument.Load(stream).Root.Attribute(XamlLoader.X + "Class"));
            }
            if (pageType == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }

            var page = (PhoneApplicationPage) Activator.CreateInstance(pageType);
            Content = page;
            page.NavigatedTo(new NavigationEventArgs());
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
            foreach (var element in page.LoadedElements)
                element.OnLoaded();
            return true;
        }
    }

    public class PhoneApplicationPage : ContentControl
    {
        public IApplicationBar ApplicationBar { get; set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal void NavigatedTo(NavigationEventArgs e)
        {
            OnNavigatedTo(e);
        }
    }

    public class Pivot : Control
    {
        private int _selectedIndex = -1;

        public Pivot()
        {
            Items = new List<object>();
        }

        public event SelectionChangedEventHandler SelectionChanged;

        public object Title { get; set; }
        public IList Items { get; private set; }

        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (_selectedIndex == value)
                    return;
                _selectedIndex = value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }

        // As on the phone, a shown pivot with no selection selects its first item.
        internal override void OnLoaded()
        {
            if (SelectedIndex < 0 && Items.Count > 0)
                SelectedIndex = 0;
        }
    }

    public class PivotItem : ContentControl
    {
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        private static PhoneApplicationService _current;

        public PhoneApplicationService()
        {
            _current = this;
        }

        public static PhoneApplicationService Current
        {
            get { return _current; }
        }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        // The phone's side: the app's lifetime.
        public void RaiseLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        public void RaiseActivated()
        {
            if (Activated != null)
                Activated(this, new ActivatedEventArgs());
        }

        public void RaiseDeactivated()
        {
            if (Deactivated != null)
                Deactivated(this, new DeactivatedEventArgs());
        }

        public void RaiseClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public interface IApplicationBar
    {
        IList Buttons { get; }
        IList MenuItems { get; }
    }

    public class ApplicationBar : IApplicationBar
    {
        public ApplicationBar()
        {
            Buttons = new List<object>();
            MenuItems = new List<object>();
        }

        public IList Buttons { get; private set; }
        public IList MenuItems { get; private set; }
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }

        public event EventHandler Click;

        // The phone's side: the user taps it.
        public void RaiseClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }
}

namespace Microsoft.Phone.Marketplace
{
    // The app is a trial: nothing here makes it paid but a test's own call.
    public class LicenseInformation
    {
        private static bool _isTrial = true;

        public static void SetTrialForTests(bool isTrial)
        {
            _isTrial = isTrial;
        }

        public bool IsTrial()
        {
            return _isTrial;
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    // Records that the Marketplace page was asked for; it never makes the app paid.
    public class MarketplaceDetailTask
    {
        public static int TimesShown { get; private set; }

        public void Show()
        {
            Console.WriteLine("Marketplace: the app's page is asked for.");
            // Here Show only prints and counts; on a phone, it leaves the app to open its
            // Marketplace page.
            TimesShown++;
        }
    }
}
