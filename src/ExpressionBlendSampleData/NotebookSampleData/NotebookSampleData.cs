/*
 * Holds design-time sample data shaped like the app's notebook, for binding in a visual designer.
 * Constructing NotebookSampleData tries to load a XAML resource into the instance itself, and that
 * load fills its Entries collection with EntriesItem objects. Each EntriesItem raises
 * PropertyChanged from its setters, and Entries is an observable collection, so bound views see
 * both edited values and added items. If the resource is missing or loading fails, the object is
 * still created, with an empty or partly filled collection.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Expression.Blend.SampleData.NotebookSampleData
{
    public class NotebookSampleData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if(null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
      
        /// <summary>
        /// The field initializer creates this before the constructor body runs, so the XAML load
        /// has a collection to add items to; Entries has no setter.
        /// </summary>
        private Entries _Entries = new Entries();

        public NotebookSampleData()
        {
            // Any exception during loading is swallowed and construction still succeeds.
            try
            {
                System.Uri resourceUri = new System.Uri("/Gas Mileage;component/SampleData/NotebookSampleData/NotebookSampleData.xaml", System.UriKind.Relative);
                // A null stream means the resource is not in the package; loading is then skipped
                // and Entries stays empty.
                if (System.Windows.Application.GetResourceStream(resourceUri) != null)
                    System.Windows.Application.LoadComponent(this, resourceUri);
            }
            catch (Exception)
            {
            }
        }

        public Entries Entries
        {
            get
            {
                return this._Entries;
            }
        }
    }
    
    public class EntriesItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if(null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
       
        /// <summary>
        /// Date is a string here, while NotebookEntry.Date is a DateTime.
        /// </summary>
        private string _Date = string.Empty;
        public string Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                // The event is raised only on a real change, so assigning the same value again
                // notifies no binding; every setter in this class follows this pattern.
                if (this._Date != value)
                {
                    this._Date = value;
                    this.OnPropertyChanged("Date");
                }
            }
        }
        
        private double _Mileage = 0.0;
        public double Mileage
        {
            get
            {
                return this._Mileage;
            }
            set
            {
                if (this._Mileage != value)
                {
                    this._Mileage = value;
                    this.OnPropertyChanged("Mileage");
                }
            }
        }
        
        private double _Gallons = 0.0;
        public double Gallons
        {
            get
            {
                return this._Gallons;
            }
            set
            {
                if (this._Gallons != value)
                {
                    this._Gallons = value;
                    this.OnPropertyChanged("Gallons");
                }
            }
        }
        
        private double _Price = 0.0;
        public double Price
        {
            get
            {
                return this._Price;
            }
            set
            {
                if (this._Price != value)
                {
                    this._Price = value;
                    this.OnPropertyChanged("Price");
                }
            }
        }
        
        /// <summary>
        /// Stored as a value of its own rather than computed from Mileage and Gallons, so sample
        /// data can set any figure independently.
        /// </summary>
        private double _MilesPerGallon = 0.0;
        public double MilesPerGallon
        {
            get
            {
                return this._MilesPerGallon;
            }
            set
            {
                if (this._MilesPerGallon != value)
                {
                    this._MilesPerGallon = value;
                    this.OnPropertyChanged("MilesPerGallon");
                }
            }
        }
    }

    public class Entries : ObservableCollection<EntriesItem>
    { 
    }
}
