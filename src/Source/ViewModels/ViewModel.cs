/*
 * Base class for the page's view models, giving change notification and typed access to the
 * running App, through which they reach the user's notebook.
 */
using System.ComponentModel;
using System.Windows;

namespace QuataRel.GasMileage.ViewModels
{
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            // With no handler attached, nothing is raised.
            if (PropertyChanged == null) return;

            PropertyChanged(null, new PropertyChangedEventArgs(propertyName));
        }

        protected App CurrentApp
        {
            get { return (App)Application.Current; }
        }
    }
}
