/*
 * Collects the entries of a new preorder as raw text and flags, checks them one after another when
 * Continue runs, and saves a single PreOrder through the preorder service before closing the
 * window. The view calls LoadSchools with its ListBox and LoadPriceSheets once it has loaded, and
 * only then sets IsPreOrderJobWithDatabase, which decides whether a selected school is required.
 * Services come from the application container in the constructor. Each failed check shows one
 * message and returns before Save, so nothing is stored until every check has passed.
 */
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Client.Properties;
using VelviNex.Core.Common.Contracts;
using VelviNex.Entities;
using ImageConn.Entities;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using VelviNex.Core.Common.Logging;

namespace VelviNex.Client.Preorder
{
    using School = VelviNex.Entities.School;

    /// <summary>
    /// Backs the new preorder window; validates the entries in a fixed order and saves one PreOrder
    /// on Continue.
    /// </summary>
    public class PreorderViewmodel : BindableBase
    {
        /// <summary>
        /// Resolved once in the constructor and never replaced; every check, load and save in this
        /// class goes through these four services.
        /// </summary>
        private readonly ISchoolProxyContract _schoolProxy;
        private readonly IPreOrderProxyContract _preOrderProxy;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IImageConnPriceSheetProxyContract _priceSheetProxy;

        /// <summary>
        /// Replacing the whole collection goes through SetProperty, while items added later are
        /// announced by the ObservableCollection's own change events.
        /// </summary>
        private ObservableCollection<PriceSheet> _preorderforms;
        public ObservableCollection<PriceSheet> Preorderforms
        {
            get { return _preorderforms; }
            set { this.SetProperty(ref _preorderforms, value); }
        }

        private ObservableCollection<School> _schools;
        public ObservableCollection<School> Schools
        {
            get { return _schools; }
            set { this.SetProperty(ref _schools, value); }
        }

        /// <summary>
        /// The date, sibling and percentage entries are kept as typed text and are converted only
        /// inside OnContinueCommand, so bad text sits here unnoticed until Continue is pressed.
        /// </summary>
        private string _schoolName;
        private string _password;
        private string _shootDate;
        private string _lastOrderDate;
        private bool _isGreenScreen;
        private bool _isRetouching;
        private bool _isSpray;
        private PriceSheet _selectedPriceSheet;
        private School _selectedSchool;
        private bool _isShowInfo;
        private bool _offerDigitalDownload;
        /// <summary>
        /// The constructor sets this to true, and the view's Window_Loaded then overwrites it with
        /// the flag passed through SetDatabaseFlag, after schools and price sheets are loaded.
        /// </summary>
        private bool _isPreOrderJobWithDatabase;
        private bool _showTeamsAndCoachesForm;
        private string _numberOfSiblings;
        private string _percentageOff;
        private string _lastShootDate;
        /// <summary>
        /// Held as a decimal, so the text-to-number conversion happens in the binding;
        /// OnContinueCommand copies it unchecked, and negative values are not refused.
        /// </summary>
        private decimal _shippingFee;
        private bool _isUnderclassOnly;
        private bool _isRetake;

        /// <summary>
        /// Both commands take the hosting Window as their parameter so they can close it, and a
        /// null window makes the close a no-op.
        /// </summary>
        public RelayCommand<Window> ContinueCommand { get; private set; }
        public RelayCommand<Window> CancelCommand { get; private set; }

        /// <summary>
        /// Services come from the application container, so the view model needs no constructor
        /// arguments for XAML or callers.
        /// </summary>
        public PreorderViewmodel()
        {
            // Resolving the Contracts (i.e. interfaces) for Proxy Service classes and MessageBox Service
            _schoolProxy = App.Resolve<ISchoolProxyContract>();
            _preOrderProxy = App.Resolve<IPreOrderProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
            _priceSheetProxy = App.Resolve<IImageConnPriceSheetProxyContract>();

            // Binding Parameterized Delegates to the Commands
            // Enables Commands to call functions in this ViewModel without Respective Views
            ContinueCommand = new RelayCommand<Window>(OnContinueCommand);
            CancelCommand = new RelayCommand<Window>(OnCancelCommand);

            // default value
            IsPreOrderJobWithDatabase = true;
        }

        /// <summary>
        /// Closes the window without any check or save.
        /// </summary>
        public void OnCancelCommand(Window window)
        {
            window?.Close();
        }

        // SchoolServices, this is the big task at hand, what to do when the continue button is clicked
        private void OnContinueCommand(Window window)
        {
            // The order of checks decides which message appears first: name, school, password,
            // duplicate password, price sheet, the three dates, then siblings and percentage. With
            // an empty name and an empty password, only the name message shows. IsNullOrEmpty lets
            // a name of only spaces, such as "   ", pass.
            if (string.IsNullOrEmpty(SchoolName))
            {
                _messageBoxService.Show("please enter a school name");
                return;
            }

            // A school is required only for database jobs; otherwise SchoolId is saved as null.
            if (IsPreOrderJobWithDatabase && SelectedSchool == null)
            {
                _messageBoxService.Show("Please select a school.");
                return;
            }

            // As with the name, a password made only of spaces passes this check and then goes to
            // the duplicate lookup.
            if (string.IsNullOrEmpty(Password))
            {
                _messageBoxService.Show("please enter a password.");
                return;
            }

            // check to see if password is unique. 
            if (_preOrderProxy.IsDuplicatePassword(Password))
            {
                _messageBoxService.Show("A Preorder already exists with that password, please choose another.");
                return;
            }

            // This check comes after the duplicate-password call, so a service round trip is made
            // even when no price sheet has been picked.
            if (SelectedPriceSheet == null)
            {
                _messageBoxService.Show("Please select a price sheet");
                return;
            }

            // The preorder is saved inactive.
            var preOrder = new PreOrder
            {
                SchoolName = SchoolName,
                SchoolId = SelectedSchool?.SchoolId,
                Password = Password,
                GreenScreen = IsGreenScreen,
                PriceSheetId = SelectedPriceSheet.PriceSheetID,
                Active = false,
                OfferRetouching = IsRetouching,
                OfferSpray = IsSpray,
                ShowInfoPage = IsShowInfoPage,
                OrderType = "UnderClass",
                OfferDigitalDownload = OfferDigitalDownload,
                HasDatabase = IsPreOrderJobWithDatabase,
                ShippingFee = ShippingFee,
                IsUnderclassOnly = IsUnderclassOnly,
                IsRetake = IsRetake
            };

            // The PreOrder is built before any date is parsed; if a parse fails the method returns
            // and the half-filled object is dropped without being saved.
            try
            {
                // DateTime.Parse follows the current culture, so "03/04/2025" is read as March 4
                // only under a month-first culture; an empty or null shoot date fails here.
                preOrder.ShootDate = DateTime.Parse(ShootDate);
            }
            catch (Exception)
            {
                _messageBoxService.Show("Couldn't parse the shoot date from the string you entered. Try MM/DD/YYYY.");
                return;
            }

            try
            {
                // Last shoot date is optional; when left empty the property keeps its default.
                if (!String.IsNullOrEmpty(LastShootDate))
                {
                    // Any non-empty text that is not a date, such as "soon", is rejected here
                    // rather than being ignored.
                    preOrder.LastShootDate = DateTime.Parse(LastShootDate);
                }
            }
            catch(Exception)
            {
                _messageBoxService.Show("Couldn't parse the last shoot date from the string you entered. Try MM/DD/YYYY.");
                return;
            }

            // Each date has its own try block so that the message names the field that failed;
            // when the shoot date and the last order date are both bad, only the shoot date
            // message is shown.
            try
            {
                // Unlike the last shoot date, an empty last order date is rejected.
                preOrder.LastDateToOrder = DateTime.Parse(LastOrderDate);
            }
            catch (Exception)
            {
                _messageBoxService.Show("Couldn't parse a last date to order from the string you entered. Try MM/DD/YYYY");
                return;
            }

            
            // An empty entry leaves the sibling count at its default; "2.5" or "two" is rejected.
            if (!string.IsNullOrEmpty(_numberOfSiblings))
            {
                // int.TryParse with its default style accepts surrounding spaces and a sign, so "
                // 3 " becomes 3 and "-1" is accepted as a sibling count.
                if (int.TryParse(_numberOfSiblings, out var numberOfSiblings))
                {
                    preOrder.NumberOfSiblings = numberOfSiblings;
                }
                else
                {
                    _messageBoxService.Show("Number of siblings must be a number.");
                    return;
                }
            }

            if (!string.IsNullOrEmpty(_percentageOff))
            {
                // Whole numbers only; the range is not checked here, so "150" or "-5" passes.
                if (int.TryParse(_percentageOff, out var percentageOff))
                {
                    preOrder.PercentageOff = percentageOff;
                }
                else
                {
                    _messageBoxService.Show("Percentage off must be a number.");
                    return;
                }
            }

            // Reached only after every check passed; the returned entity carries the new
            // PreOrderId.
            var newPreorder = _preOrderProxy.Save(preOrder);

            // Shows the id from the entity that Save returned, for example "Saved! PreOrderID is
            // 42.", and only then closes the window.
            _messageBoxService.Show(string.Format("Saved! PreOrderID is {0}.", newPreorder.PreOrderId));
            window?.Close();
        }

        /// <summary>
        /// Writes into ListBox.Items directly rather than through a binding, so the ListBox must
        /// have no ItemsSource; WPF throws InvalidOperationException when Items is changed while
        /// ItemsSource is in use.
        /// </summary>
        public void LoadSchools(ListBox schools)
        {
            // Items are appended, so calling this twice lists each school twice.
            var velviNexSchools = _schoolProxy.GetForAccount(false);

            // Schools are added one at a time, and the sort is applied afterwards. Clearing the
            // sort descriptions first means a repeated call still has a single name sort instead
            // of two stacked ones.
            foreach (var school in velviNexSchools)
            {
                schools.Items.Add(school);
            }

            // sorting by school name
            schools.Items.SortDescriptions.Clear();
            // Sorting goes through the item collection view, so the order shown is by name, not
            // the order the service returned.
            schools.Items.SortDescriptions.Add(new SortDescription("SchoolName", ListSortDirection.Ascending));
        }

        //this is now being added on load.
        internal void LoadPriceSheets()
        {
            // The collection is created only when at least one price sheet comes back; with none,
            // Preorderforms stays null and the combo box is empty.
            var priceSheets = _priceSheetProxy.GetForAccount();

            // Items are appended to whatever Preorderforms already holds, so a second call lists
            // each price sheet twice.
            foreach (var priceSheet in priceSheets)
            {
                if (Preorderforms == null)
                {
                    Preorderforms = new ObservableCollection<PriceSheet>();
                }
                Preorderforms.Add(priceSheet);
            }
        }

        /// <summary>
        /// Every setter in this class returns early when the value is unchanged, so PropertyChanged
        /// fires only on a real change; for strings, == compares text, so typing the same text
        /// raises nothing.
        /// </summary>
        public string SchoolName
        {
            get { return _schoolName; }
            set
            {
                if (_schoolName == value) return;
                _schoolName = value;
                OnPropertyChanged(nameof(SchoolName));
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (_password == value) return;
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public string ShootDate
        {
            get { return _shootDate; }
            set
            {
                if (_shootDate == value) return;
                _shootDate = value;
                OnPropertyChanged(nameof(ShootDate));
            }
        }

        public string LastOrderDate
        {
            get { return _lastOrderDate; }
            set
            {
                if (_lastOrderDate == value) return;
                _lastOrderDate = value;
                OnPropertyChanged(nameof(LastOrderDate));
            }
        }

        public bool IsGreenScreen
        {
            get { return _isGreenScreen; }
            set
            {
                if (_isGreenScreen == value) return;
                _isGreenScreen = value;
                OnPropertyChanged(nameof(IsGreenScreen));
            }
        }

        public bool IsRetouching
        {
            get { return _isRetouching; }
            set
            {
                if (_isRetouching == value) return;
                _isRetouching = value;
                OnPropertyChanged(nameof(IsRetouching));
            }
        }

        public bool IsSpray
        {
            get { return _isSpray; }
            set
            {
                if (_isSpray == value) return;
                _isSpray = value;
                OnPropertyChanged(nameof(IsSpray));
            }
        }

        public bool OfferDigitalDownload
        {
            get { return _offerDigitalDownload; }
            set
            {
                if (_offerDigitalDownload == value) return;
                _offerDigitalDownload = value;
                OnPropertyChanged(nameof(OfferDigitalDownload));
            }
        }


        /// <summary>
        /// Backed by the field _isShowInfo and saved as ShowInfoPage.
        /// </summary>
        public bool IsShowInfoPage
        {
            get { return _isShowInfo; }
            set
            {
                if (_isShowInfo == value) return;
                _isShowInfo = value;
                OnPropertyChanged(nameof(IsShowInfoPage));
            }
        }

        /// <summary>
        /// Changing this after load does not reload schools; it only changes whether Continue
        /// demands a school and what is saved as HasDatabase.
        /// </summary>
        public bool IsPreOrderJobWithDatabase
        {
            get { return _isPreOrderJobWithDatabase; }
            set
            {
                if (_isPreOrderJobWithDatabase == value) return;
                _isPreOrderJobWithDatabase = value;
                OnPropertyChanged(nameof(IsPreOrderJobWithDatabase));
            }
        }

        /// <summary>
        /// For PriceSheet and School, == compares references unless those types define their own
        /// operator, so an equal but different instance still raises a change.
        /// </summary>
        public PriceSheet SelectedPriceSheet
        {
            get { return _selectedPriceSheet; }
            set
            {
                if (_selectedPriceSheet == value) return;
                _selectedPriceSheet = value;
                OnPropertyChanged(nameof(SelectedPriceSheet));
            }
        }

        /// <summary>
        /// Its SchoolId is saved whenever a school is selected, even for a job without a database,
        /// because the initializer reads SelectedSchool?.SchoolId regardless of the flag.
        /// </summary>
        public School SelectedSchool
        {
            get { return _selectedSchool; }
            set
            {
                if (_selectedSchool == value) return;
                _selectedSchool = value;
                OnPropertyChanged(nameof(SelectedSchool));
            }
        }

        public bool ShowTeamsAndCoaches
        {
            get { return _showTeamsAndCoachesForm; }
            set
            {
                if (_showTeamsAndCoachesForm == value) return;
                _showTeamsAndCoachesForm = value;
                OnPropertyChanged(nameof(ShowTeamsAndCoaches));
            }
        }


        /// <summary>
        /// OnContinueCommand reads the backing field rather than this property, but both hold the
        /// same text, so validation sees exactly what was bound.
        /// </summary>
        public string NumberOfSiblings
        {
            get => _numberOfSiblings;
            set
            {
                if (_numberOfSiblings == value) return;
                _numberOfSiblings = value;
                OnPropertyChanged(nameof(NumberOfSiblings));
            }
        }

        public string PercentageOff
        {
            get => _percentageOff;
            set
            {
                if (_percentageOff == value) return;
                _percentageOff = value;
                OnPropertyChanged(nameof(PercentageOff));
            }
        }

        /// <summary>
        /// Optional: an empty value skips parsing, while any other text must parse as a date or
        /// Continue stops.
        /// </summary>
        public string LastShootDate
        {
            get
            {
                return _lastShootDate;
            }
            set
            {
                if (_lastShootDate == value) return;
                _lastShootDate = value;
                OnPropertyChanged(nameof(LastShootDate));
            }
        }

        /// <summary>
        /// Copied into the PreOrder as is; unlike the sibling and percentage entries, no text
        /// parsing happens in OnContinueCommand.
        /// </summary>
        public decimal ShippingFee
        {
            get { return _shippingFee; }
            set
            {
                if (_shippingFee == value) return;
                _shippingFee = value;
                OnPropertyChanged(nameof(ShippingFee));
            }
        }

        public bool IsUnderclassOnly
        {
            get => _isUnderclassOnly;
            set
            {
                if (_isUnderclassOnly == value) return;
                _isUnderclassOnly = value;
                OnPropertyChanged(nameof(IsUnderclassOnly));
            }
        }

        /// <summary>
        /// Copied straight into PreOrder.IsRetake; no other check reads it.
        /// </summary>
        public bool IsRetake
        {
            get => _isRetake;
            set
            {
                if (_isRetake == value) return;
                _isRetake = value;
                OnPropertyChanged(nameof(IsRetake));
            }
        }
    }
}
