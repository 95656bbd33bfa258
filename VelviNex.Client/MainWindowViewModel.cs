/*
 * Backs the main window's menus and keyboard shortcuts: each one is a RelayCommand bound to a
 * handler here, and most handlers return early until a login has set _isLoggedIn. At most one job
 * is held open, through _jobOrderViewModel, which SetJobView builds after the open-job or new-job
 * flow and exposes through CurrentViewModel, whose setter also drives ImportsEnabled. Opening a
 * job, creating a job, switching account and exiting all call OnFileCloseJobCommand, which saves
 * the job, records it closed through the job-open proxy and clears the held view models. Import,
 * print, report and setup handlers open their own modal or modeless windows, and GetJobId supplies
 * the job they work on.
 */
using System;
using System.Windows;
using System.Diagnostics;
using VelviNex.Core.Common.Contracts;
using VelviNex.Core.Common.Configuration;
using VelviNex.Core.FileWriter;
using System.Configuration;
using VelviNex.Entities;
using VelviNex.Business.Enums;
using VelviNex.Client.Contracts;
using BarCodeImportHelper = VelviNex.Client.JobOrder.BarCodeImportHelper;
using SubjectDataView = VelviNex.Client.SubjectData.SubjectDataView;
using VelviNex.Client.SubjectData;
using VelviNex.Client.Job;
using VelviNex.Client.JobOrder;
using VelviNex.Client.Login;
using VelviNex.Client.Print;
using VelviNex.Client.Core;
using VelviNex.Client.Program;
using VelviNex.Client.Image;
using VelviNex.Client.Reports;
using VelviNex.Client.School;
using VelviNex.Client.Preorder;

namespace VelviNex.Client
{
    internal class MainWindowViewModel : BindableBase
    {
        /// <summary>
        /// Base64-encoded into the key query parameter of the send-job URL in OnFileSendJobCommand;
        /// the logged copy of that URL leaves the key parameter out.
        /// </summary>
        private const string AppKeyValue = "<APP_KEY>";

        private readonly IMessageBoxService _messageBoxService;
        private readonly ILogger _logger;
        /// <summary>
        /// Records a job as opened at the end of OnFileNewJobCommand and as closed in
        /// OnFileCloseJobCommand after a successful save.
        /// </summary>
        private readonly IJobOpenProxy _jobOpenProxy;

        /// <summary>
        /// Created on the first student data command and reused by every later student data window
        /// for the life of this object.
        /// </summary>
        private SubjectDataViewModel _subjectDataViewModel;
        /// <summary>
        /// Set by the new-job flow and cleared by close, open and account switch; GetJobId prefers
        /// it over _jobOrderViewModel, and the keyboard accelerators and job details command use
        /// only it.
        /// </summary>
        private JobViewModel _jobViewModel;
        /// <summary>
        /// The open job's view model; non-null means a job is open. Only SetJobView assigns it, and
        /// only a successful OnFileCloseJobCommand clears it.
        /// </summary>
        private JobOrderViewModel _jobOrderViewModel;
        private CurrentOrderModel _currentOrderModel;

        private BindableBase _currentViewModel;

        /// <summary>
        /// Set from the login dialog at startup or on account switch; while it is false most menu
        /// handlers do nothing.
        /// </summary>
        private bool _isLoggedIn;
        private bool _importsEnabled;


        /// <summary>
        /// Passed to JobViewModel.NewJob and recomputed from the user name after each login.
        /// </summary>
        private bool _importTimeStoneFileEnabled;
        private string _userName;
        private string _loggedInUserName;

        private bool _sendJobEnabled;
        /// <summary>
        /// Hidden while the open-job flow starts and set Visible again at the end of each close
        /// attempt on an open job.
        /// </summary>
        private Visibility _versionNumberVisible;

        /// <summary>
        /// Kept so a second command can see whether the window is still visible and not open
        /// another one.
        /// </summary>
        private ImportSchoolDatabaseView _importSchoolDatabaseView;
        private ImportImages _importImages;
        private ImportJobOrders _importJobOrders;
        /// <summary>
        /// Kept so a visible student data window blocks a second one; a closed one is replaced by a
        /// new window.
        /// </summary>
        private SubjectDataView _subjectDatView;
        private PreorderView _preorderView;
        private YouthSportsPreOrderView _youthSportsPreOrder;


        public bool ImportsEnabled
        {
            get { return _importsEnabled; }
            set { SetProperty(ref _importsEnabled, value); }
        }


        /// <summary>
        /// Seeded from the job's IsCompleteOrder in SetJobView and then updated through the job
        /// view model's SendJobEnabledChanged event.
        /// </summary>
        public bool SendJobEnabled
        {
            get { return _sendJobEnabled; }
            set { SetProperty(ref _sendJobEnabled, value); }
        }


        public BindableBase CurrentViewModel
        {
            get { return _currentViewModel; }
            set
            {
                SetProperty(ref _currentViewModel, value);
                // Imports are enabled exactly when a view model is shown; closing a job sets null
                // here, which turns ImportsEnabled false.
                ImportsEnabled = _currentViewModel != null;
            }
        }

        public Visibility VersionNumberVisible
        {
            get { return _versionNumberVisible; }
            set { SetProperty(ref _versionNumberVisible, value); }
        }


        public string LoggedInUserName
        {
            get { return _loggedInUserName; }
            set { SetProperty(ref _loggedInUserName, value); }
        }
        #region commands

        public RelayCommand<string> FileNewJobCommand { get; private set; }

        public RelayCommand<string> FileOpenJobCommand { get; private set; }

        public RelayCommand<string> FileOpenJobOrgCommand { get; private set; }

        public RelayCommand<string> FileSendJobCommand { get; private set; }

        public RelayCommand<string> FileNewPreorderJobCommand { get; private set; }

        public RelayCommand<string> FileCloseJobCommand { get; private set; }

        public RelayCommand<string> FileCloseJobExitCommand { get; private set; }

        public RelayCommand<object> SetupSelectAccountCommand { get; private set; }

        public RelayCommand<string> BadRequestCommand { get; private set; }

        public RelayCommand<string> CurrentJobDetailsCommand { get; private set; }

        public RelayCommand<string> SetupProgramsCommand { get; private set; }

        public RelayCommand<string> ImportSchoolDatabaseCommand { get; private set; }

        public RelayCommand<string> ImportImagesCommand { get; private set; }

        public RelayCommand<string> ImportBarcodesCommand { get; private set; }

        public RelayCommand<string> ImportPreOrdersCommand { get; private set; }

        public RelayCommand<string> ImportOrdersCommand { get; private set; }

        public RelayCommand<string> DataStudentDataCommand { get; private set; }

        public RelayCommand<string> PrintCardsLabelsCommand { get; private set; }

        public RelayCommand<string> PrintBlanksCommand { get; private set; }

        public RelayCommand<string> ReportsNotPhotographedCommand { get; private set; }

        public RelayCommand<string> HelpInstructionsCommand { get; private set; }

        public RelayCommand<string> HelpTipsCommand { get; private set; }

        public RelayCommand<string> SlateKeyboardAccelerator { get; private set; }

        public RelayCommand<string> CopylastKeyboardAccelerator { get; private set; }

        public RelayCommand<string> LookupKeyboardAccelerator { get; private set; }

        public RelayCommand<object> JobDetialsReportCommand { get; private set; }

        #endregion


        /// <summary>
        /// Every command gets only an execute delegate, so CanExecute reports true for each one and
        /// availability is decided inside the handlers, mostly by the _isLoggedIn check.
        /// </summary>
        public MainWindowViewModel()
        {

            SetupSelectAccountCommand = new RelayCommand<object>(OnSetupSelectAccountCommand);
            BadRequestCommand = new RelayCommand<string>(OnBadRequestCommand);
            CurrentJobDetailsCommand = new RelayCommand<string>(OnCurrentJobDetailsCommand);
            SetupProgramsCommand = new RelayCommand<string>(OnSetupProgramsCommand);
            ImportSchoolDatabaseCommand = new RelayCommand<string>(OnImportSchoolDatabaseCommand);
            ImportImagesCommand = new RelayCommand<string>(OnImportImagesCommand);
            ImportBarcodesCommand = new RelayCommand<string>(OnImportBarcodesCommand);
            ImportPreOrdersCommand = new RelayCommand<string>(OnImportPreOrdersCommand);
            ImportOrdersCommand = new RelayCommand<string>(OnImportOrdersCommand);
            DataStudentDataCommand = new RelayCommand<string>(OnDataStudentDataCommand);
            PrintCardsLabelsCommand = new RelayCommand<string>(OnPrintCardsLabelsCommand);
            PrintBlanksCommand = new RelayCommand<string>(OnPrintBlanksCommand);
            ReportsNotPhotographedCommand = new RelayCommand<string>(OnReportsNotPhotographedCommand);
            HelpInstructionsCommand = new RelayCommand<string>(OnHelpInstructionsCommand);
            HelpTipsCommand = new RelayCommand<string>(OnHelpTipsCommand);
            FileNewJobCommand = new RelayCommand<string>(OnFileNewJobCommand);
            FileCloseJobCommand = new RelayCommand<string>(OnFileCloseJobCommand);
            FileCloseJobExitCommand = new RelayCommand<string>(OnFileCloseJobExitCommand);
            FileOpenJobCommand = new RelayCommand<string>(OnFileOpenJobCommand);
            FileSendJobCommand = new RelayCommand<string>(OnFileSendJobCommand);
            FileNewPreorderJobCommand = new RelayCommand<string>(OnFileNewPreorderJobCommand);
            SlateKeyboardAccelerator = new RelayCommand<string>(OnSlateKeyboardAccelerator);
            CopylastKeyboardAccelerator = new RelayCommand<string>(OnCopylastKeyboardAccelerator);
            LookupKeyboardAccelerator = new RelayCommand<string>(OnLookupKeyboardAccelerator);
            JobDetialsReportCommand = new RelayCommand<object>(OnJobDetailsReportCommand);


            // Services come from the App container; the job-open proxy is shared by the new-job
            // and close flows.
            _messageBoxService = App.Resolve<IMessageBoxService>();
            _logger = App.Resolve<ILogger>();
            _jobOpenProxy = App.Resolve<IJobOpenProxy>();

        }

        #region import sub menu

        private void OnImportOrdersCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            // GetJobId returns 0 when neither a new-job nor an open-job view model is held, which
            // lands in the warning branch.
            var currentJobId = GetJobId();

            if (currentJobId > 0)
            {
                // A new dialog is created on each call, since a WPF window that has been closed
                // cannot be shown again.
                _importJobOrders = new ImportJobOrders(currentJobId);
                _importJobOrders.ShowDialog();
            }
            else
            {
                _messageBoxService.Warning("To import a Timestone file you must open or create a job firs.");
            }
        }

        private void OnImportPreOrdersCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            // Null-conditional, so with no open job the command does nothing and gives no message.
            _jobOrderViewModel?.ImportPreOrder();
        }

        #endregion


        #region job sub menu

        /// <summary>
        /// Closing the current job first means a cancelled dialog leaves no job open; a job that
        /// could not be saved and closed stays open and no other job is opened over it.
        /// </summary>
        private void OnFileOpenJobCommand(string obj)
        {
            // If a job was open, the close call below sets this back to Visible, even when the
            // close fails; with no job open it stays Hidden.
            VersionNumberVisible = System.Windows.Visibility.Hidden;
            OnFileCloseJobCommand(obj);
            if (_jobOrderViewModel != null)
                return;
            var loadJobView = App.Resolve<LoadJobView>();
            var result = loadJobView.ShowDialog();
            // ShowDialog returns a nullable bool, so both false and null, such as a window closed
            // without choosing, skip loading a job.
            if (result == true)
            {
                // The cast expects the dialog's DataContext to be a LoadJobViewModel; CurrentJob
                // holds the job picked in it.
                var loadJobViewModel = (LoadJobViewModel)loadJobView.DataContext;
                var jobId = loadJobViewModel.CurrentJob.JobId;
                // A new-job view model left from a cancelled new job must not stand for this job.
                _jobViewModel = null;
                SetJobView(jobId);
            }

        }

        /// <summary>
        /// Replaces _jobOrderViewModel with a new one for jobId, sets up the job's field lists,
        /// binds data and shows it. Both callers first run OnFileCloseJobCommand and stop if a job
        /// is still held, so the previous subscription is removed before this overwrite.
        /// </summary>
        private void SetJobView(int jobId)
        {
            _jobOrderViewModel = new JobOrderViewModel(App.Resolve<IJobOrderProxy>(),
                                                       App.Resolve<IOrderProxyContract>(),
                                                       App.Resolve<ISubjectDataProxyContract>(),
                                                       App.Resolve<IOrderImageProxyContract>(),
                                                       App.Resolve<IRetainFieldsReader>(),
                                                       App.Resolve<IRetainFieldsWriter>(),
                                                       App.Resolve<IMessageBoxService>(),
                                                       App.Resolve<IBarCodeImportProxyContract>(),
                                                       App.Resolve<IJobOpenProxy>(),
                                                       App.Resolve<ILogger>());
            _jobOrderViewModel.Initialize(jobId, 1);
            CurrentJobFieldsList.InitFieldList(jobId);

            _jobOrderViewModel.CurrentFields = new CurrentJobFields();
            _jobOrderViewModel.CurrentFields.Initialize(jobId);
            _jobOrderViewModel.BindData();
            // Subscribed here and removed in OnFileCloseJobCommand, so a closed job's view model
            // stops updating the menu.
            _jobOrderViewModel.SendJobEnabledChanged += SetSendJobEnabled;
            // Seeds the flag from the job as loaded; later changes arrive through the event
            // subscribed above.
            SendJobEnabled = _jobOrderViewModel.IsCompleteOrder;
            // Goes through the property setter, which also turns ImportsEnabled on.
            CurrentViewModel = _jobOrderViewModel;
        }

        private void SetSendJobEnabled(bool value)
        {
            SendJobEnabled = value;
        }

        /// <summary>
        /// Sends the open job and, when the reply parses as an integer order id, opens the online
        /// forms page with that id. Any other reply is shown as warning text. For example, a reply
        /// of "123" opens OnlineFormsUrl?OrderId=123&amp;uid=&lt;Base64 account
        /// number&gt;&amp;key=&lt;Base64 app key&gt;.
        /// </summary>
        private void OnFileSendJobCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            try
            {
                if (_jobOrderViewModel != null)
                {
                    _logger.Debug($"Send Job Start for Job Id {_jobOrderViewModel.CurrentJobId}");
                    var result = App.Resolve<ISendJobProxyContract>().SendJob(_jobOrderViewModel.CurrentJobId);
                    int orderId;
                    // The reply text itself, not the parsed number, is placed in the URL.
                    if (int.TryParse(result, out orderId))
                    {
                        _logger.Info($"Send Job Dp2 Order Id {orderId}");
                        var url = Configurator.Instance["OnlineFormsUrl"];
                        var accountName = App.Resolve<IAuthenticationProxyContract>().GetAccountNumber();
                        // The account number goes into the URL as Base64 of its UTF-8 bytes; for
                        // example, "AB" becomes "QUI=".
                        var uid = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(accountName));
                        var key = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(AppKeyValue));
                        var sendJobUrlFormat = url + "?OrderId=" + result + "&uid=" + uid + "&key=" + key;
                        _logger.Info($"Send Job URL is {url}?OrderId={result}&uid={uid}");
                        // Process.Start with a URL hands it to the system's default handler,
                        // normally a browser.
                        Process.Start(sendJobUrlFormat);
                    }
                    else
                    {
                        _messageBoxService.Warning(result);
                    }
                    _logger.Debug($"Send Job Ended for Job Id {_jobOrderViewModel.CurrentJobId}");
                }
            }
            catch (Exception ex)
            {
                // Failures in sending, in the configuration lookup or in launching are logged and
                // shown, so the menu command does not throw out of this handler.
                _logger.Error(ex);
                _messageBoxService.Warning(ex.Message);
            }
        }

        private void OnFileNewPreorderJobCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var preOrderJobTypeSelectionView = new PreOrderJobTypeSelectionView();
            preOrderJobTypeSelectionView.ShowDialog();

            // The selected type is used only when the dialog was not cancelled and a type was
            // chosen; closing it through the title bar leaves the type Invalid.
            PreOrderJobTypes jobTypes = preOrderJobTypeSelectionView.SelectedJobType;
            if (preOrderJobTypeSelectionView.Cancel || jobTypes == PreOrderJobTypes.Invalid)
                return;
            // HighSchool and College both use PreorderView and differ only in the flag passed to
            // SetDatabaseFlag (true versus false). YouthSports and HighSchoolSports do the same
            // with YouthSportsPreOrderView, while Unknown and Event only show a warning.
            switch (jobTypes)
            {
                case PreOrderJobTypes.Unknown:
                    _messageBoxService.Warning("Unknown preorder job type selected.");
                    break;
                case PreOrderJobTypes.HighSchool:
                    _preorderView = new PreorderView();
                    _preorderView.SetDatabaseFlag(true);
                    _preorderView.ShowDialog();
                    break;
                case PreOrderJobTypes.College:
                    _preorderView = new PreorderView();
                    _preorderView.SetDatabaseFlag(false);
                    _preorderView.ShowDialog();
                    break;
                case PreOrderJobTypes.YouthSports:
                    _youthSportsPreOrder = new YouthSportsPreOrderView();
                    _youthSportsPreOrder.SetDatabaseFlag(false);
                    _youthSportsPreOrder.ShowDialog();
                    break;
                case PreOrderJobTypes.Event:
                    _messageBoxService.Warning("Event is not available yet.");
                    break;
                case PreOrderJobTypes.HighSchoolSports:
                    _youthSportsPreOrder = new YouthSportsPreOrderView();
                    _youthSportsPreOrder.SetDatabaseFlag(true);
                    _youthSportsPreOrder.ShowDialog();
                    break;
                default:
                    // Reached for any enum value not listed above, and nothing in this handler
                    // catches the exception.
                    throw new ArgumentOutOfRangeException();
            }
        }


        private void OnFileCloseJobExitCommand(string obj)
        {
            // Saves and closes the open job first; a failed close is reported by that call, and
            // shutdown still follows.
            OnFileCloseJobCommand(obj);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Creates a job through JobViewModel.NewJob. When that returns true, it runs the import
        /// steps in order (images, then orders for listed accounts, then optional barcodes) and
        /// then shows the job and records it as open. When it returns false, nothing further
        /// happens and _jobViewModel stays set.
        /// </summary>
        private void OnFileNewJobCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            OnFileCloseJobCommand(obj); // close current job 
            if (_jobOrderViewModel != null)
                return;
            _jobViewModel = App.Resolve<JobViewModel>();
            var isDataImport = _jobViewModel.NewJob(_importTimeStoneFileEnabled);
            if (isDataImport)
            {
                _messageBoxService.Show("You must import the images before starting data entry. Click OK to import images now.");
                // Runs before SetJobView, so GetJobId inside the image import finds the new job
                // through _jobViewModel.
                OnImportImagesCommand(obj);
                // The same account-list check that sets _importTimeStoneFileEnabled, applied to
                // the logged-in user.
                if (IsTimeStoneImportAccount(LoggedInUserName))
                {
                    OnImportOrdersCommand(obj);
                }

                // Barcode import is offered only for jobs whose DataEntry is false.
                if (!_jobViewModel.CurrentJob.DataEntry)
                {
                    // Imports straight into the new job's id, because no JobOrderViewModel exists
                    // for it yet.
                    if (_messageBoxService.Confirm("Would you like to import a barcode scan file?", "Import barcodes?"))
                        OnNewJobImportBarcodesCommand(_jobViewModel.CurrentJob.JobId);
                }
                // _jobViewModel is kept until the job is closed, so GetJobId and the keyboard
                // accelerators use the new job's view model.
                SetJobView(_jobViewModel.CurrentJob.JobId);
                // The open record stamps the local time and this machine's name.
                _jobOpenProxy.Open(new JobOpen()
                                   {
                                       JobId = _jobViewModel.CurrentJob.JobId,
                                       OpenDate = DateTime.Now,
                                       Computer = Environment.MachineName,
                                       IsOpen = true
                                   });
            }

        }

        private void OnFileCloseJobCommand(string obj)
        {
            // on close need to make sure the job data changes are being saved.
            if (_jobOrderViewModel == null)
                return;
            try
            {
                // Save runs first: if it throws, the close record, the event removal and the
                // clearing below are all skipped, so the job stays open and callers see
                // _jobOrderViewModel still set.
                _jobOrderViewModel.OnSaveCommand(obj);
                _jobOpenProxy.Close(_jobOrderViewModel.CurrentJobId);
                _jobOrderViewModel.SendJobEnabledChanged -= SetSendJobEnabled; // de register or we get memory leak
                // Clearing the view also disables imports through the CurrentViewModel setter.
                CurrentViewModel = null;
                _jobOrderViewModel = null;
                _jobViewModel = null;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                _messageBoxService.Warning($"There was a problem while trying to close the current job.  Error message:  {ex.Message}");
            }
            // Runs after both a successful and a failed close, but not when no job was open,
            // because of the early return.
            VersionNumberVisible = System.Windows.Visibility.Visible;
        }
        #endregion



        #region Help sub menu

        private void OnHelpInstructionsCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var url = "http://www.photolab.example/tutorials/dm_manual/toc.html";
            // Opens a fixed help page through the default handler; like the tips command, it acts
            // only after login.
            Process.Start(url);
        }

        private void OnHelpTipsCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var url = "http://www.photolab.example/tutorials/dm_tips/databases.html";
            Process.Start(url);
        }
        #endregion

        #region Data sub menu

        private void OnDataStudentDataCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            // A visible window blocks a second one, while a closed one is replaced by a new window
            // below.
            if (_subjectDatView != null && _subjectDatView.IsVisible)
                return;

            // Each new window gets the same view model instance, so its state carries over from
            // earlier windows.
            if (_subjectDataViewModel == null)
                _subjectDataViewModel = App.Resolve<SubjectDataViewModel>();

            _subjectDatView = new SubjectDataView() { DataContext = _subjectDataViewModel };     
            // Show rather than ShowDialog, so the window stays open beside the main window without
            // blocking it.
            _subjectDatView.Show();  
        }
        #endregion
        #region Print sub menu

        private void OnPrintCardsLabelsCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var cardsLabelsView = new CardsLabels();
            // A fresh modal window is created on each call, as with the blanks command below.
            cardsLabelsView.ShowDialog();
        }

        private void OnPrintBlanksCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var blanksView = new BlankCards();
            blanksView.ShowDialog();
        }
        #endregion

        #region Reports sub menu

        /// <summary>
        /// Asks for a job, then builds the not-photographed report for it and saves it through the
        /// data table writer. A cancelled dialog or an empty selection does nothing.
        /// </summary>
        private void OnReportsNotPhotographedCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var selectJobView = new SelectJobForReportView();
            if (selectJobView.ShowDialog() == true)
            {
                var selectJobViewModel = (SelectJobViewModel)selectJobView.DataContext;
                var job = selectJobViewModel.SelectedJob;
                if (job == null)
                    return;

                var notPhotographedReporter = new NotPhotographedReporter(job, App.Resolve<ISchoolProxyContract>(),
                                                                          App.Resolve<ISubjectDataProxyContract>(),
                                                                          App.Resolve<IOrderProxyContract>(),
                                                                          _messageBoxService,
                                                                          App.Resolve<IDataTableWriter>());
                notPhotographedReporter.Save();
            }

        }


        #endregion

        #region import sub menu


        private void OnImportSchoolDatabaseCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            // Modeless and limited to one visible window, like the student data window.
            if (_importSchoolDatabaseView != null && _importSchoolDatabaseView.IsVisible)
                return;

            _importSchoolDatabaseView = new ImportSchoolDatabaseView();
            _importSchoolDatabaseView.Show();
        }

        /// <summary>
        /// Used during new-job creation, before any JobOrderViewModel exists, so it imports through
        /// BarCodeImportHelper with the given job id.
        /// </summary>
        private void OnNewJobImportBarcodesCommand(int jobId)
        {
            if (_isLoggedIn == false)
                return;

            var importBarcodes = new ImportBarcodes();
            importBarcodes.ShowDialog();
            // DialogResult is read after ShowDialog returns; only true leads to an import.
            if (importBarcodes.DialogResult == true)
            {
                var importHelper = App.Resolve<BarCodeImportHelper>();
                importHelper.Import(jobId, importBarcodes.Selections);
            }
        }

        private void OnImportBarcodesCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            // Works only on an open job, and the selections are imported through that job's view
            // model.
            if (_jobOrderViewModel == null)
                return;
            var importBarcodes = new ImportBarcodes();
            importBarcodes.ShowDialog();
            if (importBarcodes.DialogResult == true)
            {
                _jobOrderViewModel.ImportBarCodes(importBarcodes.Selections);
            }
        }

        public void OnImportImagesCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            var jobId = GetJobId();
            // Only a positive id from GetJobId opens the dialog; 0, meaning no job, shows the
            // warning.
            if (jobId > 0)
            {
                _importImages = new ImportImages(jobId);
                _importImages.ShowDialog();
            }
            else
                _messageBoxService.Warning("select or create a job first");
        }

        #endregion


        #region Setup sub menu

        /// <summary>
        /// Switching account saves and closes the current job and clears the current view and job
        /// view before the login dialog appears, even if the login is then cancelled. The logged-in
        /// flag is only updated when the dialog provides a view model.
        /// </summary>
        private void OnSetupSelectAccountCommand(Object parm)
        {
            OnFileCloseJobCommand(null);
            CurrentViewModel = null;
            _jobViewModel = null;
            var loginView = new LoginView();
            loginView.ShowDialog();

            if (loginView.LoginViewModel != null)
            {
                _isLoggedIn = loginView.LoginViewModel.IsAuthenticated;
                LoggedInUserName = loginView.LoginViewModel.Username;
                _importTimeStoneFileEnabled = IsTimeStoneImportAccount(LoggedInUserName);
            }
        }

        private void OnBadRequestCommand(string obj)
        {
            // Calls BadRequest on the job proxy with a fixed argument, with no login check and no
            // use of a result.
            App.Resolve<IJobProxyContract>().BadRequest(1000);

        }

        public void OnSetupProgramsCommand(string parm)
        {
            if (_isLoggedIn == false)
                return;

            var programSetup = new ProgramSetup();
            // Modal setup window, created on each call.
            programSetup.ShowDialog();
        }
        #endregion

        #region Help Sub menu

        private void OnCurrentJobDetailsCommand(string obj)
        {
            if (_isLoggedIn == false)
                return;

            // Acts only while _jobViewModel is set, which happens in the new-job flow and lasts
            // until the next close, open or account switch.
            _jobViewModel?.JobDetails();
        }

        private void OnSlateKeyboardAccelerator(string obj)
        {
            // The keyboard accelerators skip the login check and do nothing unless _jobViewModel
            // is set.
            _jobViewModel?.SlateCurrent();
        }

        private void OnCopylastKeyboardAccelerator(string obj)
        {
            _jobViewModel?.CopyLast();
        }

        private void OnLookupKeyboardAccelerator(string obj)
        {
            _jobViewModel?.Lookup();
        }

        /// <summary>
        /// Uses the same job picker as the not-photographed report, but opens the report as a
        /// modeless window; a missing view model or an empty selection ends quietly.
        /// </summary>
        private void OnJobDetailsReportCommand(object obj)
        {
            if (_isLoggedIn == false)
                return;

            var selectJobView = new SelectJobForReportView();
            if (selectJobView.ShowDialog() == true)
            {
                var selectJobViewModel = selectJobView.DataContext as SelectJobViewModel;
                if (selectJobViewModel == null)
                    return;

                var job = selectJobViewModel.SelectedJob;

                if (job == null)
                    return;

                var reportView = new JobDetailReportView(App.Resolve<IJobProxyContract>(), job.JobId);
                reportView.Show();
            }
        }

        #endregion

        #region private methods

        internal void StartupLogin(LoginView lv)
        {
            // Takes the authentication flag from LoginViewModel and the user name from the view's
            // DataContext, then derives the import flag from that name.
            _isLoggedIn = lv.LoginViewModel.IsAuthenticated;

            var lvm = lv.DataContext as LoginViewModel;

            LoggedInUserName = lvm.Username;
            _importTimeStoneFileEnabled = IsTimeStoneImportAccount(lvm.Username);
        }

        private int GetJobId()
        {
            // _jobViewModel is checked first, so during new-job creation the new job's id is
            // returned; 0 means no job, and callers treat only positive ids as a job.
            if (_jobViewModel != null)
            {
                return _jobViewModel.CurrentJob.JobId;
            }

            if (_jobOrderViewModel != null)
            {
                return _jobOrderViewModel.CurrentJobId;
            }

            return 0;
        }

        private bool IsTimeStoneImportAccount(string userName)
        {
            // Compares the user name exactly, with case and without trimming, against each
            // comma-separated entry of the TimeStoneImportAccounts app setting; for example, "a,b"
            // matches "b" but "a, b" does not.
            var accountNames = ConfigurationManager.AppSettings["TimeStoneImportAccounts"];
            var names = accountNames.Split(',');
            foreach (var name in names)
            {
                if (name == userName)
                    return true;
            }
            return false;
        }

        #endregion
    }
}
