/*
 * Backs the youth sports pre-order form. The constructor resolves its proxies, loads the account's
 * price sheets and the pre-order job fields, wraps each field in a PreOrderJobFieldModel for
 * display and starts empty coach and team lists. The add commands append names typed into
 * AddCoachName and AddTeamName that are not blank and not yet listed. Save builds a
 * PreOrderSportsJobInfo from the current pre-order model, the selected price sheet id, the option
 * flags, the selected school, the raw field list and both name lists. It sends that to the sports
 * job contract, confirms, and closes the window passed as the command parameter.
 */
namespace VelviNex.Client.Preorder
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using ImageConn.Entities;

    using VelviNex.Client.Contracts;
    using VelviNex.Client.Core;
    using VelviNex.Entities;
    using VelviNex.Entities.ReadOnly;

    public class YouthSportsPreorderViewModel : BindableBase
    {

        private readonly IPreOrderProxyContract _preOrderProxy;
        private readonly IPreOrderSportFieldContract _preOrderSportFieldProxy;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IImageConnPriceSheetProxyContract _priceSheetProxy;
        private readonly IPreOrderSportsJobContract _preOrderSportsJobContract;

        // view model fields
        private YouthSportsPreOrderModel _youthPreOrder;
        /// <summary>
        /// Display wrappers built from _preJobFields in BindFields; Save sends the _preJobFields
        /// list itself rather than these wrappers.
        /// </summary>
        private ObservableCollection<PreOrderJobFieldModel> _fields;
        private List<PriceSheet> _preorderForms;
        /// <summary>
        /// Raw fields from the sport field proxy, read by BindFields and copied into every saved
        /// job.
        /// </summary>
        private List<PreOrderJobField> _preJobFields;
        private int _selectedPriceSheetId;
        private bool _showFields = true;
        private bool _showCoachesAndTeams;
        private string _addTeamName;
        private string _addCoachName;

        // database related
        private readonly ISchoolProxyContract _schoolProxy;
        private PriceSheet _selectedPriceSheet;
        private School _selectedDatabase;
        private ObservableCollection<School> _databases;
        /// <summary>
        /// Backing lists for CoachesList and TeamsList; Save copies these fields, so a list
        /// assigned through either property is the one that gets saved.
        /// </summary>
        public ObservableCollection<string> _coaches;
        public ObservableCollection<string> _teams;
        private bool _isGreenScreen;
        private bool _offerDigitalDownload;
        /// <summary>
        /// Sent as HasDatabase on save, whether or not SelectedDatabase is set.
        /// </summary>
        private bool _isPreOrderJobWithDatabase;

        public RelayCommand<object> SaveCommand { get; private set; }
        public RelayCommand<object> CancelCommand { get; private set; }
        public RelayCommand<object> AddCoachCommand { get; private set; }
        public RelayCommand<object> AddTeamCommand { get; private set; }        
        public RelayCommand<object> ShowCoachesAndTeamsCommand { get; private set; }

        public YouthSportsPreorderViewModel()
        {
            _preOrderProxy = App.Resolve<IPreOrderProxyContract>();
            _preOrderSportFieldProxy = App.Resolve<IPreOrderSportFieldContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
            _priceSheetProxy = App.Resolve<IImageConnPriceSheetProxyContract>();
            _preOrderSportsJobContract = App.Resolve<IPreOrderSportsJobContract>();

            _schoolProxy = App.Resolve<ISchoolProxyContract>();

            Preorderforms = _priceSheetProxy.GetForAccount();
            // Materialized once so BindFields and each later save enumerate the same fetched list.
            _preJobFields = _preOrderSportFieldProxy.GetFidlds().ToList();

            _youthPreOrder = new YouthSportsPreOrderModel();

            _coaches = new ObservableCollection<string>();
            _teams = new ObservableCollection<string>();
            
            
            
            SaveCommand = new RelayCommand<object>(OnSaveCommand);
            CancelCommand = new RelayCommand<object>(OnCancelCommand);
            AddCoachCommand = new RelayCommand<object>(OnAddCoachCommand);
            AddTeamCommand = new RelayCommand<object>(OnAddTeamCommand);
            
            // Must follow the _preJobFields load above, since BindFields reads it.
            BindFields();
        }

        private void OnAddTeamCommand(object obj)
        {
            // Recreates the list if TeamsList was set to null.
            if (TeamsList == null)
            {
                TeamsList = new ObservableCollection<string>();
            }

            // Contains compares strings ordinally and case-sensitively, so "Eagles" and "eagles"
            // are both added; a name with surrounding spaces is stored as typed.
            if(!string.IsNullOrWhiteSpace(AddTeamName) && !TeamsList.Contains(AddTeamName))
            {
                TeamsList.Add(AddTeamName);
                // Only an accepted name clears the input; a blank or duplicate entry stays in the
                // box.
                AddTeamName = string.Empty;
            }
        }

        private void OnAddCoachCommand(object obj)
        {
            if (CoachesList == null)
            {
                CoachesList = new ObservableCollection<string>();
            }

            // Same rules as for teams: non-blank, ordinal case-sensitive duplicate check, and the
            // input is cleared only on add.
            if(!string.IsNullOrWhiteSpace(AddCoachName) && !CoachesList.Contains(AddCoachName))
            {
                CoachesList.Add(AddCoachName);
                AddCoachName = string.Empty;
            }
        }

        private void OnCancelCommand(object obj)
        {
            // A parameter that is not a Window throws InvalidCastException here; only a null
            // parameter skips closing.
            var window = (System.Windows.Window)obj;
            if (window != null)
                window.Close();
        }

        private void OnSaveCommand(object obj)
        {
            // OfferRetouching and OfferSpray are always false and OrderType is always "Sport" for
            // this form; SchoolId is null when no school is selected.
            var preOrderJob = new PreOrderSportsJobInfo
            {
                PreOrder = new PreOrder
                {
                        JobName = _youthPreOrder.JobName,
                        LastDateToOrder = _youthPreOrder.LastOrderDate,
                        PriceSheetId = SelectedPriceSheetId,
                        ShootDate = _youthPreOrder.ShootDate,
                        Password = _youthPreOrder.JobPassword,
                        GreenScreen = IsGreenScreen,
                        HasDatabase = _isPreOrderJobWithDatabase,
                        OfferRetouching = false,
                        OfferSpray = false,
                        OrderType = "Sport",
                        OfferDigitalDownload = OfferDigitalDownload,
                        ShippingFee = _youthPreOrder.ShippingFee,
                        SchoolId = SelectedDatabase?.SchoolId
                    },
                Fields = _preJobFields.ToList(),
                Coaches = _coaches.ToList(),
                Teams = _teams.ToList()
            };
            // CurrentPreOrder returns _youthPreOrder, so these read the same model as the
            // initializer above.
            preOrderJob.PreOrder.Town = CurrentPreOrder.TownName;
            preOrderJob.PreOrder.League = CurrentPreOrder.LeagueName;
            
            // The confirmation and the close run only if Save returns without throwing.
            _preOrderSportsJobContract.Save(preOrderJob);

            _messageBoxService.Show("Preorder sports job saved.");

            var window = (System.Windows.Window)obj;
            if (window != null)
                window.Close();
            
        }

        private void BindFields()
        {
            // Replaces CurrentFields with one fresh wrapper per field, in the proxy's order.
            CurrentFields = new ObservableCollection<PreOrderJobFieldModel>();
            foreach (var field in _preJobFields)
            {
                var fieldModel = new PreOrderJobFieldModel(field);
                CurrentFields.Add(fieldModel);
            }
        }

        public void LoadSchools(System.Windows.Controls.ListBox schools)
        {
            // Adds straight to the ListBox's Items, so the ListBox must not have an ItemsSource;
            // Items is not cleared, so a second call lists every school twice.
            foreach (var school in _schoolProxy.GetForAccount(false))
            {
                schools.Items.Add(school);
            }

            schools.Items.SortDescriptions.Clear();
            // The sort applies to the Items view by the SchoolName property, so schools show
            // alphabetically whatever order the proxy returns.
            schools.Items.SortDescriptions.Add(new System.ComponentModel.SortDescription("SchoolName", System.ComponentModel.ListSortDirection.Ascending));
        }
        
        /// <summary>
        /// Filled once in the constructor from the price sheet proxy.
        /// </summary>
        public List<PriceSheet> Preorderforms
        { 
            get
            {
                return _preorderForms;
            }
            set
            {
                SetProperty(ref _preorderForms, value);
            }
        }
        
        public YouthSportsPreOrderModel CurrentPreOrder
        { 
            get
            {
                return _youthPreOrder;
            }
            set
            {
                SetProperty(ref _youthPreOrder, value);
            }
        }

        public ObservableCollection<PreOrderJobFieldModel> CurrentFields
        {
            get
            {
                return _fields;
            }
            set
            {
                SetProperty(ref _fields, value);
            }
        }

        public int SelectedPriceSheetId
        {
            get
            {
                return _selectedPriceSheetId;
            }
            set
            {
                if (_selectedPriceSheetId != value)
                {
                    SetProperty(ref _selectedPriceSheetId, value);
                }
            }
        }
        
        public bool ShowFields
        {
            get
            {
                return _showFields;
            }
            set
            {
                if (_showFields != value)
                {
                    SetProperty(ref _showFields, value);
                }
            }
        }

        public ObservableCollection<string> CoachesList
        {
            get { return _coaches; }
            set { SetProperty(ref _coaches, value); }
        }

        public ObservableCollection<string> TeamsList
        {
            get { return _teams; }
            set { SetProperty(ref _teams, value); }
        }


        public string AddTeamName
        {
            get { return _addTeamName; }
            set { SetProperty(ref _addTeamName, value); }            
        }

        public string AddCoachName
        {
            get { return _addCoachName; }
            set { SetProperty(ref _addCoachName, value); }
        }

        /// <summary>
        /// This property and OfferDigitalDownload, IsPreOrderJobWithDatabase and SelectedDatabase
        /// raise PropertyChanged themselves rather than through SetProperty, and only when the
        /// value changes.
        /// </summary>
        public bool IsGreenScreen
        {
            get { return _isGreenScreen; }
            set
            {
                if (_isGreenScreen == value)
                    return;

                _isGreenScreen = value;
                OnPropertyChanged(nameof(IsGreenScreen));
            }
        }
        /// <summary>
        /// Sent as OfferDigitalDownload on the saved pre-order.
        /// </summary>
        public bool OfferDigitalDownload
        {
            get { return _offerDigitalDownload; }
            set
            {
                if (_offerDigitalDownload == value)
                    return;

                _offerDigitalDownload = value;
                OnPropertyChanged(nameof(OfferDigitalDownload));
            }
        }

        public bool IsPreOrderJobWithDatabase
        {
            get { return _isPreOrderJobWithDatabase; }
            set
            {
                if (_isPreOrderJobWithDatabase == value)
                    return;

                _isPreOrderJobWithDatabase = value;
                OnPropertyChanged(nameof(IsPreOrderJobWithDatabase));
            }
        }
        /// <summary>
        /// Its SchoolId becomes the pre-order's SchoolId on save.
        /// </summary>
        public School SelectedDatabase
        {
            get { return _selectedDatabase; }
            set
            {
                if (_selectedDatabase == value)
                    return;

                _selectedDatabase = value;
                OnPropertyChanged(nameof(SelectedDatabase));
            }
        }

        public ObservableCollection<School> Databases
        {
            get { return _databases; }
            set { SetProperty(ref _databases, value); }
        }
    }
}
