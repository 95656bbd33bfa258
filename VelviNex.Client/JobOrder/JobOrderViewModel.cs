/*
 * Drives the job order screen for one job, one image sequence at a time. Initialize asks the job
 * order proxy for a job, sequence, filter and filter set, and stores the answer in _jobOrderInfo,
 * which most properties and commands read. BindData then pushes that answer into the order,
 * subject, service and image preview models the view binds to. Most commands follow the same
 * order: save the current order, call Initialize again, load a subject if there is one, then call
 * BindData. SendJobEnabledChanged reports IsCompleteOrder after Initialize, BindData and each
 * save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using VelviNex.Business.Enums;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Core.FileReader;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    using Core;
    using VelviNex.Core.Common.Contracts;

    public class JobOrderViewModel : BindableBase
    {       
        private JobOrderInfo _jobOrderInfo;
        private CurrentJobModel _currentJobModel;
        private CurrentOrderModel _currentOrderModel;
        private CurrentSubjectModel _currentSubjectModel;
        private CurrentJobFields _currentJobFields;
        private ObservableCollection<OrderServiceModel> _services;
        private ObservableCollection<OrderImagePreviewModel> _imagePreviews;
        /// <summary>
        /// Passed to the pre-order import so that it reloads its data.
        /// </summary>
        private const bool ForceRefresh = true;
        private readonly IJobOrderProxy _jobOrderProxy;
        private readonly IMessageBoxService _messageBoxService;
        private readonly ILogger _logger;
        private readonly ISubjectDataProxyContract _subjectDataProxy;
        private readonly IOrderImageProxyContract _orderImageProxy;
        private readonly IOrderProxyContract _orderProxy;
        private readonly IBarCodeImportProxyContract _barCodeImportProxy;
        private readonly IRetainFieldsReader _retainFieldsReader;
        private readonly IRetainFieldsWriter _retainFieldsWriter;
        private readonly IJobOpenProxy _jobOpenProxy;
        /// <summary>
        /// Filter sent with every GetJobOrderInfo call; it starts at 0 and only OnFilter changes
        /// it.
        /// </summary>
        public int CurrentFilter;

        /// <summary>
        /// Raised with IsCompleteOrder so the owner can turn job sending on or off.
        /// </summary>
        public event Action<bool> SendJobEnabledChanged;

        /// <summary>
        /// Filter set sent with every GetJobOrderInfo call alongside CurrentFilter.
        /// </summary>
        public int CurrentFilterSet { get; set; } = 1;


        public JobOrderViewModel(
            IJobOrderProxy jobOrderProxy,  
            IOrderProxyContract orderProxy,
            ISubjectDataProxyContract subjectDataProxy,
            IOrderImageProxyContract orderImageProxy,
            IRetainFieldsReader retainFieldsReader,
            IRetainFieldsWriter retainFieldsWriter,            
            IMessageBoxService messageBoxService,
            IBarCodeImportProxyContract barCodeImportProxy,
            IJobOpenProxy jobOpenProxy,
            ILogger logger)
        {
            // The models and collections exist from construction so bindings never see null, but
            // _jobOrderInfo stays null until Initialize, so properties such as CurrentJobId and
            // SchoolId throw before then.
            CurrentJob = new CurrentJobModel();
            CurrentOrder = new CurrentOrderModel();
            CurrentSubject = new CurrentSubjectModel();
            CurrentServices = new ObservableCollection<OrderServiceModel>();
            CurrentImagePreviews = new ObservableCollection<OrderImagePreviewModel>();
            _jobOrderProxy = jobOrderProxy;
            _orderProxy = orderProxy;
            _subjectDataProxy = subjectDataProxy;
            _orderImageProxy = orderImageProxy;
            _retainFieldsReader = retainFieldsReader;
            _retainFieldsWriter = retainFieldsWriter;
            _messageBoxService = messageBoxService;
            _barCodeImportProxy = barCodeImportProxy;
            _jobOpenProxy = jobOpenProxy;
            _logger = logger;
        }

        public void Initialize(int jobId, int seq = 1)
        {          
            var jobOrderInfo = _jobOrderProxy.GetJobOrderInfo(jobId, seq, CurrentFilter, CurrentFilterSet);
            // An answer with no order (past the end of a walk) brings only its message; the order
            // on screen stays the current one, so the walk goes on from it.
            if (jobOrderInfo.CurrentOrder == null && _jobOrderInfo?.CurrentOrder != null)
            {
                _jobOrderInfo.Message = jobOrderInfo.Message;
                return;
            }
            // A returned order replaces the whole held answer, and the job model is reloaded from
            // it; the order, services and images only follow when BindData runs.
            _jobOrderInfo = jobOrderInfo;
            CurrentJob.Load(_jobOrderInfo);
            // Kept so every later subject load knows whether the job takes typed-in subject data.
            IsManualDataEntry = CurrentJob.IsManualDataEntry;

            // CurrentOrder is not reloaded until BindData, so the value sent here comes from the
            // order bound before.
            if (SendJobEnabledChanged != null) SendJobEnabledChanged(IsCompleteOrder);
        }

        public void LoadSubject(int velviNexId)
        {
            // The lookup is limited to the current job's school; a missing subject becomes a
            // DataException that OnFilter and the import methods let through to their callers.
            var subject = _subjectDataProxy.Get(velviNexId, _jobOrderInfo.SchoolId);
            if (subject == null)
            {
                throw new DataException("Sorry, no record found was for the filter or  VelviNexId " + velviNexId + " Please change the filter or make sure the VelviNexID is correct.");
            }
            else
            {
                CurrentSubject.Load(subject, IsManualDataEntry);
            }
        }

        public int GetNextSeq(int incement = 1)
        {

            // Under this filter the increment is zeroed, so the walk stays on the same filter
            // position.
            if (_jobOrderInfo.CurrentOrder.Filter == (int)OrderFilterTypes.PackageExistWithoutScans)
            {
                incement = 0;
            }

            // With FilterSeq 4, increment 1 and JobImageCount 10, the result is 5; from FilterSeq
            // 10 it is 11, which returns 10. An increment of -5 from 3 gives -2, which becomes 1.
            // With JobImageCount 0, any result of 0 or more returns 0.
            var nextSeq = CurrentOrder.FilterSeq + incement;

            //  Check the last record.
            if (nextSeq >= CurrentOrder.JobImageCount)
            {
                _logger.Info("Next Seq number " + nextSeq);
                return CurrentOrder.JobImageCount;
            }
            
            // Check any seqB value less than one or greater than last valid record
            nextSeq = nextSeq > CurrentOrder.JobImageCount ? CurrentOrder.JobImageCount : nextSeq <= 0 ? 1 : nextSeq;
            
            _logger.Info("Next Seq number " + nextSeq);
            return nextSeq;
        }

        public void BindData()
        {
            // Both lists are rebuilt from scratch, so items from the previous order never linger.
            CurrentServices.Clear();
            CurrentImagePreviews.Clear();

            // The order is loaded first because the subject and service steps below read IsSlate
            // and AllowEdit from it.
            CurrentOrder.LoadOrder(_jobOrderInfo.CurrentOrder);
            
            // Retained field values are applied to the subject data before the subject model is
            // loaded from it.
            ReadRetainFields();
            CurrentSubject.Load(_jobOrderInfo.CurrentSubjectData, IsManualDataEntry);
            BindServices();
            BindImages();

            // An empty property name tells WPF bindings that every property changed, so the view
            // rereads everything.
            OnPropertyChanged(string.Empty);
            if (SendJobEnabledChanged != null) SendJobEnabledChanged(IsCompleteOrder);
        }

        private void BindImages()
        {
            // An answer without previews leaves the list empty.
            if (_jobOrderInfo.ImagePreviews == null)
                return;

            foreach (var info in _jobOrderInfo.ImagePreviews)
            {
                CurrentImagePreviews.Add(new OrderImagePreviewModel(info));
            }
        }

        private void BindServices()
        {
            CurrentServices.Clear();
            if (_jobOrderInfo.CurrentOrderServices == null)
                return;

            foreach (var info in _jobOrderInfo.CurrentOrderServices)
            {
                // A slated order shows its services disabled, and so does an order that does not
                // allow edits.
                var service = new OrderServiceModel(info, !CurrentOrder.IsSlate) { IsEnabled = !CurrentOrder.IsSlate && CurrentOrder.AllowEdit};
                CurrentServices.Add(service);
            }
        }

        private void ReadRetainFields()
        {
            var subject = _jobOrderInfo.CurrentSubjectData;
            // Uses the field list held on the CurrentJobFields type itself, not the CurrentFields
            // instance.
            _retainFieldsReader.Read(CurrentJobFields.Fields, ref subject);
        }

        public void OnSaveCommand(object obj)
        {
            SaveOrder();
            if (SendJobEnabledChanged != null) SendJobEnabledChanged(IsCompleteOrder);
        }

        public void OnSlateOrderCommand(object obj)
        {
            int recId;
            // A RecId that is not a number leaves recId at 0.
            int.TryParse(CurrentOrder.RecId, out recId);
            
            var order = new Order
            {
                OrderId = CurrentOrder.OrderId,
                RecId = recId,
                JobId = CurrentOrder.JobId,
                Sequence = CurrentOrder.OrderSeq,
                Frame = CurrentOrder.Frame,
                Roll = CurrentOrder.Roll,
                P1 = CurrentOrder.P1,
                Q1 = CurrentOrder.Q1,
                P2 = CurrentOrder.P2,
                Q2 = CurrentOrder.Q2,
                P3 = CurrentOrder.P3,
                Q3 = CurrentOrder.Q3,
                P4 = CurrentOrder.P4,
                Q4 = CurrentOrder.Q4,
                CropX = CurrentOrder.CropX,
                CropW = CurrentOrder.CropW,
                CropY = CurrentOrder.CropY,
                CropH = CurrentOrder.CropH,
                ImageName = CurrentOrder.ImageName,
                AccountId = CurrentOrder.AccountId,
                Slate = true
            };

            // The slated copy goes straight to the image proxy; the screen's own order is neither
            // saved nor reloaded here.
            _orderImageProxy.SlateImage(SchoolId, order);
            _logger.Info($"Slated RecId {recId}");
        }

        private void SaveOrder()
        {
            try
            {
                // The proxy is only called when something was edited, except for manual-entry
                // jobs, which are always saved.
                if (CurrentOrder.HasChanges || CurrentJob.IsManualDataEntry || CurrentSubject.HasChanges || CurrentServices.Any(s => s.HasChanges))
                    _jobOrderProxy.Save(_jobOrderInfo);

                // Retained fields are written even when nothing was sent to the proxy.
                WriteRetainFields();
            }
            catch (Exception e)
            {
                // Failures are logged and shown but not rethrown, so callers such as the imports
                // and OnFilter carry on after a failed save.
                _logger.Error(e);
                _messageBoxService.Warning("There was a problem while trying to save the current order.  Error message:  " + e.Message + ".  Please contact CalraRel.");
            }
        }

        private void WriteRetainFields()
        {
            var fields = CurrentJobFields.Fields;
            // Copies values from the current subject data into the shared field list that
            // ReadRetainFields later applies.
            _retainFieldsWriter.Write(ref fields, _jobOrderInfo.CurrentSubjectData);
        }

        /// <summary>
        /// These pass straight through to the held answer, so they change whenever Initialize
        /// replaces it.
        /// </summary>
        public int CurrentJobId { get { return _jobOrderInfo.JobId; } }
        public int SchoolId { get { return _jobOrderInfo.SchoolId; } }
        public string JobName { get { return _jobOrderInfo.JobName; } }
        public string ProgramNumber { get { return _jobOrderInfo.ProgramNumber; } }
        public bool IsManualDataEntry { get; private set; }        
        public CurrentJobModel CurrentJob { get { return _currentJobModel; } set { SetProperty(ref _currentJobModel, value); } }
        public CurrentOrderModel CurrentOrder { get { return _currentOrderModel; } set { SetProperty(ref _currentOrderModel, value); } }
        public CurrentSubjectModel CurrentSubject { get { return _currentSubjectModel; } set { SetProperty(ref _currentSubjectModel, value); } }
        public CurrentJobFields CurrentFields { get { return _currentJobFields; } set { SetProperty(ref _currentJobFields, value); } }
        public ObservableCollection<OrderServiceModel> CurrentServices { get { return _services; } set { SetProperty(ref _services, value); } }
        public ObservableCollection<OrderImagePreviewModel> CurrentImagePreviews { get { return _imagePreviews; } set { SetProperty(ref _imagePreviews, value); } }       
        public bool IsServicesEnabled { get { return !CurrentOrder.IsSlate; } }
        /// <summary>
        /// True when every image of the job has a record, for example 12 images and 12 records.
        /// </summary>
        public bool IsCompleteOrder { get { return (CurrentOrder.JobImageCount == CurrentOrder.JobRecordCount); } }

        public bool OrderHasSubjectInfo { get { return CurrentOrder.RecId.Length > 0; } }
        public string StatusMessage { get { return _jobOrderInfo.Message; } }
        public void OnDeleteCommand(object sender)
        {
            // Only the server record is removed; the screen is not reloaded here.
            _orderProxy.DeleteInfo(CurrentJobId, CurrentOrder.OrderSeq);
            _logger.Info(string.Format("Deleted sequence {0} from job {1}", CurrentOrder.OrderSeq, CurrentJobId));
        }

        public void OnInsertNewManualEntry(object sendor)
        {
            // A blank subject for the current school is saved first, so that it gets a
            // SubjectInfoId the order can point to.
            var subject = new Entities.SubjectData { SchoolId = SchoolId, FirstName = string.Empty, LastName = string.Empty };
            subject = _subjectDataProxy.Save(subject);
            
            CurrentSubject.Load(subject, false);
            // HasChanges is set so that SaveOrder below does call the proxy and stores the new
            // RecId.
            CurrentOrder.HasChanges = true;
            CurrentOrder.RecId = subject.SubjectInfoId.ToString();
            CurrentOrder.IsSlate = false;
            SaveOrder();

            // The same sequence is reloaded so the screen shows the order as the server now has
            // it.
            Initialize(CurrentJobId, CurrentOrder.OrderSeq);
            LoadSubject(subject.SubjectInfoId);
            ReadRetainFields();
            BindData();
            // Runs last, after every reload of the subject model.
            CurrentSubject.EnableNew();
            
            OnPropertyChanged(string.Empty);
        }


        public void OnCopyLastCommand(object sender)
        {
            // The copy happens on the server; this view model does not reload the order
            // afterwards.
            _jobOrderProxy.CopyLast(CurrentJobId, CurrentOrder.OrderId, CurrentOrder.OrderSeq);           
        }


        public void ImportBarCodes(List<string> files)
        {
            // Pending edits are saved before the import changes the job's orders.
            OnSaveCommand(null);

            // The reader and converter come from the application container and are reused for
            // every file.
            var textReader = App.Resolve<ITextFileReader>();
            var textConverter = App.Resolve<ITextReaderConverter>();

            var existingSeq = _jobOrderInfo.CurrentOrder.OrderSeq;
            
            // One request object serves all files; only its text and start sequence change between
            // them.
            var request = new BarCodeImportRequest { JobId = _jobOrderInfo.JobId, StartSequence = _jobOrderInfo.CurrentOrder.OrderSeq };
           
            var existingBarCodeCount = 0;
            var firstSubjectId = 0;
            foreach (var file in files)
            {

                // Each file is read as comma-separated data with no header row.
                textReader.FirstRowIsHeader = false;
                textReader.Read(file, ',');           
                var barCodes = textConverter.ConvertToBarcodeScans(textReader);

                // The first barcode of the first file that has any decides which subject is shown
                // after the import.
                if (firstSubjectId == 0 && barCodes.Count > 0)
                    firstSubjectId = barCodes[0];


                // All barcodes of one file go to the server as a single comma-joined string; a
                // file with none still sends an empty one.
                request.BarcodeFileAsText = string.Join(",", barCodes);

                _barCodeImportProxy.Import(request);       
                _logger.Info(string.Format("Import barcode file for job id {0} starting at sequence {1}", CurrentJobId, request.StartSequence));

            
                existingBarCodeCount = existingBarCodeCount + barCodes.Count;
                // Later files start after the scans before them, e.g. files of 5 and 3 codes
                // from sequence 1 start the second one at 6.
                request.StartSequence = existingSeq + existingBarCodeCount;
            }


            // The screen goes back to the sequence it was on before the import.
            Initialize(CurrentJobId, existingSeq);

            if (firstSubjectId > 0)
                LoadSubject(firstSubjectId);
            BindData();
           
            _logger.Info(string.Format("Import barcodes complete for job id {0}", CurrentJobId));            
        }

        public void ImportPreOrder()
        {
            // Saves first, then keeps the current sequence so the screen can return to it
            // afterwards.
            OnSaveCommand(null);
            var existingSeq = _jobOrderInfo.CurrentOrder.OrderSeq;
            var preOrderImport = App.Resolve<PreOrderImportHelper>();
            
            preOrderImport.Import(CurrentJobId, SchoolId, ForceRefresh);

            Initialize(CurrentJobId, existingSeq);
            // CurrentSubject still holds the subject loaded before the import, so the same subject,
            // if the image has one, is reloaded from the refreshed data.
            if (CurrentSubject.SubjectInfoId > 0)
                LoadSubject(CurrentSubject.SubjectInfoId);
            BindData();
            _logger.Info(string.Format("Import PreOrder complete for job id {0} school id {1}", CurrentJobId, SchoolId));
        }

        public void OnFilter(int filter)
        {
            // The order is saved under the old filter before the filter changes.
            OnSaveCommand(null);
           
            var previousFilter = CurrentFilter;
            CurrentFilter = filter;

            // A new filter always starts again from the first sequence.
            Initialize(CurrentJobId, 1);
            // A filter that matches nothing leaves the order on screen under its own filter.
            if (!string.IsNullOrEmpty(StatusMessage))
            {
                CurrentFilter = previousFilter;
                throw new DataException(StatusMessage);
            }
            // An image with no subject (SubjectInfoId 0) has none to load.
            var subId = _jobOrderInfo.CurrentSubjectData?.SubjectInfoId ?? 0;
            if (subId > 0)
                LoadSubject(subId);
            // Binding runs only after the filter has matched, so a failed filter leaves the screen
            // unchanged.
            BindData();

            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Saves, then opens the details window of the job's type (unknown types get the underclass
        /// one) on a fresh JobDetailsViewModel; after OK the field lists and the order are reloaded.
        /// </summary>
        public void OnJobDetailsCommand(object sender)
        {
            // The current order is saved before the details window opens.
            OnSaveCommand(sender);
            Window window;
            switch (CurrentJob.JobType)
            {
                case "Event":
                    window = new EventJobDetailsView();
                    break;
                case "Sport":
                    window = new SportsJobDetailsView();
                    break;
                case "Underclass":
                    window = new UnderclassJobDetailsView();
                    break;
                default:
                    window = new UnderclassJobDetailsView();
                    break;
            }
            var viewmodel = new JobDetailsViewModel();
            viewmodel.Initialize(CurrentJobId);

            window.DataContext = viewmodel;
            // A dialog that is cancelled or closed without a result leaves every list and the
            // order untouched.
            if (window.ShowDialog().GetValueOrDefault())
            {
                // The job's field lists are rebuilt before the order is reloaded, because BindData
                // reads them through ReadRetainFields.
                CurrentJobFieldsList.InitFieldList(CurrentJobId);
                CurrentFields.Initialize(CurrentJobId);
                Initialize(CurrentJobId, CurrentOrder.OrderSeq);
                if (CurrentSubject.SubjectInfoId > 0)
                {
                    LoadSubject(CurrentSubject.SubjectInfoId);
                }
                BindData();
                _messageBoxService.Show("Please close job and reopen to view the changes");
            }
        }

        public void OnCloseJob(object sender)
        {
            SaveAndClose();
        }

        private void SaveAndClose()
        {
            try
            {
                // Saves without checking for changes, then closes the job; a failed save skips the
                // close.
                _jobOrderProxy.Save(_jobOrderInfo);
                _jobOpenProxy.Close(_jobOrderInfo.JobId);
            }
            catch (Exception e)
            {
                // Any error is only shown to the user, not logged or rethrown.
                _messageBoxService.Error(e);
            }
        }

    }
}
