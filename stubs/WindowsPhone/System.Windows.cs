// A plain stand-in for Silverlight for Windows Phone's System.Windows, which can't be had or run here:
// only the members that Gas Mileage calls, with no bindings, styles, layout or drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Resources;

namespace System.Windows
{
    public class Application
    {
        private static Application _current;

        public Application()
        {
            _current = this;
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current
        {
            get { return _current; }
        }

        public FrameworkElement RootVisual { get; set; }
        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            using (var stream = GetResourceStream(resourceLocator).Stream)
            {
                XamlLoader.Load(component, stream);
            }
        }

        // "/Assembly;component/path": the resource embedded at that path in that assembly, else null.
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var parts = uriResource.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == parts[0]);
            var stream = parts.Length == 2 && assembly != null ? assembly.GetManifestResourceStream(parts[1]) : null;
            return stream == null ? null : new StreamResourceInfo(stream);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    public static class MessageBox
    {
        // The phone's side: the button that the user will press on the next message box.
        public static MessageBoxResult Answer { get; set; }

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // Prints the text and returns the preset Answer at once, which is None unless a test
            // set one; on a phone, Show waits for the user to press a button.
            Console.WriteLine(messageBoxText);
            return Answer;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public sealed class DependencyProperty
    {
    }

    public class FrameworkElement
    {
        internal Dictionary<string, object> NameScope { get; set; }
        internal List<FrameworkElement> LoadedElements { get; set; }

        public object DataContext { get; set; }

        public object FindName(string name)
        {
            object element = null;
            if (NameScope != null)
                NameScope.TryGetValue(name, out element);
            return element;
        }

        // What the element does once its page is shown.
        internal virtual void OnLoaded()
        {
        }
    }

    public class Control : FrameworkElement
    {
        public bool IsTabStop { get; set; }

        public bool Focus()
        {
            // Always succeeds here and only records the element; in Silverlight, Focus returns
            // false when the control cannot take focus.
            FocusManager.FocusedElement = this;
            return true;
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}
