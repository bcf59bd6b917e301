/*
 * Drives a pivot page whose items are add/edit (index 0), the entry list (1) and email export (2).
 * Each item has its own view model: AddPivot and ListPivot hold theirs as DataContext, and the
 * page itself holds the email one. Changing the pivot selection swaps the application bar buttons
 * and rebuilds the list or email view model, so the list always reflects the notebook's current
 * contents. Save, delete and entry selection act through these view models and then move the pivot
 * to another item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuataRel.GasMileage.Models;
using QuataRel.GasMileage.Persistence;
using QuataRel.GasMileage.ViewModels;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Net.NetworkInformation;
using Microsoft.Phone.Tasks;

namespace QuataRel.GasMileage.Views
{
    public partial class MainPage
    {
        /// <summary>
        /// Created once in the constructor, then added to and removed from the application bar as
        /// the pivot changes.
        /// </summary>
        readonly ApplicationBarIconButton _saveButton;
        readonly ApplicationBarIconButton _deleteButton;
        readonly ApplicationBarIconButton _emailButton;

        public MainPage()
        {
            InitializeComponent();
            InitializeAddEditViewModel();
            _saveButton = new ApplicationBarIconButton
                              {
                                  IconUri = new Uri("/Icons/SaveIcon.png", UriKind.Relative),
                                  Text = "save"
                              };
            _saveButton.Click += SaveClick;

            _deleteButton = new ApplicationBarIconButton
                              {
                                  IconUri = new Uri("/Icons/DeleteIcon.png", UriKind.Relative),
                                  Text = "delete"
                              };

            _deleteButton.Click += DeleteClick;

            _emailButton = new ApplicationBarIconButton
                              {
                                  IconUri = new Uri("/Icons/EmailIcon.png", UriKind.Relative),
                                  Text = "send email"
                              };

            _emailButton.Click += EmailClick;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The list is rebuilt on every navigation here, so it shows the notebook as it is at
            // that moment.
            InitializeListViewModel();
            SetVehicleName();
        }

        private void SetVehicleName()
        {
            PivotControl.Title = "Gas Mileage: " + ((App) Application.Current).CurrentVehicleName;
        }

        private void InitializeAddEditViewModel()
        {
            var vm = new AddEditViewModel();
            AddPivot.DataContext = vm;
        }

        private void InitializeListViewModel()
        {
            var vm = new ListViewModel();
            ListPivot.DataContext = vm;
            vm.Load();
        }

        private void InitializeEmailViewModel()
        {
            var vm = new EmailViewModel();
            DataContext = vm;
        }

        private void NavigateToList()
        {
            // Setting the index raises PivotControlSelectionChanged, which reloads the list.
            PivotControl.SelectedIndex = 1;
        }
        private ListViewModel ListVm
        {
            get { return ListPivot.DataContext as ListViewModel; }
        }

        private AddEditViewModel AddEditVm
        {
            get { return AddPivot.DataContext as AddEditViewModel; }
        }

        private EmailViewModel EmailVm
        {
            get { return DataContext as EmailViewModel; }
        }
        private void SetUpButtonsForAdd()
        {
            ApplicationBar.Buttons.Clear();
            ApplicationBar.Buttons.Add(_saveButton);

            // Only a saved entry has an Id, so delete is offered just when editing an existing
            // entry.
            if (AddEditVm.Entry.Id != Guid.Empty)
                ApplicationBar.Buttons.Add(_deleteButton);
        }

        private void SetUpButtonsForList()
        {
            ApplicationBar.Buttons.Clear();
        }

        private void SetUpButtonsForEmail()
        {
            ApplicationBar.Buttons.Clear();
            ApplicationBar.Buttons.Add(_emailButton);
        }

        private void GetFocusOffLastTextBox()
        {
            // The focused TextBox commits its text to the binding when it loses focus, so the
            // source is updated explicitly before Save or SendEmail reads it.
            var fe = FocusManager.GetFocusedElement();
            if (fe != null && fe is TextBox)
            {
                var be = (fe as TextBox).GetBindingExpression(TextBox.TextProperty);
                if (be != null) be.UpdateSource();
            }
            // The page must be a tab stop for Focus to succeed; taking focus here moves it off the
            // TextBox.
            IsTabStop = true;
            Focus();
        }

        private void DeleteClick(object sender, EventArgs e)
        {
            var result = MessageBox.Show("Delete this entry?", "", MessageBoxButton.OKCancel);
            if (result != MessageBoxResult.OK)
                return;

            AddEditVm.Delete();
            NavigateToList();
        }

        private void MileageTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves focus from mileage to gallons, and from gallons to price.
            if (e.Key == Key.Enter)
                GallonsTextBox.Focus();
        }

        private void GallonsTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                PriceTextBox.Focus();
        }

        private void SaveClick(object sender, EventArgs e)
        {
            // Order matters: commit pending text, save to the notebook, show the list (which
            // reloads with the saved entry), then give the form a fresh entry.
            GetFocusOffLastTextBox();
            AddEditVm.Save();
            NavigateToList();
            InitializeAddEditViewModel();
        }

        private void EmailClick(object sender, EventArgs e)
        {
            GetFocusOffLastTextBox();
            // On false the page stays on the email pivot; a missing network was already reported
            // by a message box.
            if (EmailVm.SendEmail())
                NavigateToList();
        }

        private void ListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListBox) sender;
            var item = (NotebookEntry) list.SelectedItem;
            // Null when the selection is cleared, and nothing is opened then.
            if (item == null) return;


            // Loaded before switching pivots so SetUpButtonsForAdd sees the Id and adds the delete
            // button.
            AddEditVm.LoadById(item.Id);
            PivotControl.SelectedIndex = 0;
        }

        private void PivotControlSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (PivotControl.SelectedIndex)
            {
                case 0:
                    SetUpButtonsForAdd();
                    // Each visit to the form starts scrolled to the top.
                    AddScrollViewer.ScrollToVerticalOffset(0);
                    break;

                case 1:
                    SetUpButtonsForList();
                    InitializeListViewModel();
                    break;

                case 2:
                    SetUpButtonsForEmail();
                    InitializeEmailViewModel();
                    break;
            }
        }

        private void SwitchMenuClick(object sender, EventArgs e)
        {
            var app = (App) Application.Current;

            // Switching vehicles is blocked in trial mode; OK opens the marketplace page, and the
            // vehicle is not switched either way.
            if (app.IsTrial)
            {
                var result = MessageBox.Show(
                    "Multiple vehicles are only supported in the full version. Press OK to purchase the full version.  Press cancel to continue your trial.",
                    "", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    var task = new MarketplaceDetailTask();
                    task.Show();
                }
                return;
            }

            // Toggles the data file: data.txt becomes data_2.txt, and data_2.txt becomes data.txt.
            var newVehicleStoreFile = app.CurrentVehicleDataFile == IsolatedStorageGateway.Vehicle1StorageFile
                ? IsolatedStorageGateway.Vehicle2StorageFile
                : IsolatedStorageGateway.Vehicle1StorageFile;
            // Saves the current notebook to its file before loading the other one; the list and
            // title are then rebuilt for the new vehicle.
            app.SetCurrentVehicle(newVehicleStoreFile);
            InitializeListViewModel();
            SetVehicleName();
        }
    }
}
