using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using cropping;
using VelviNex.Business.Enums;
using VelviNex.Client.Contracts;
using VelviNex.Client.Filter;
using VelviNex.Client.Image;
using VelviNex.Client.JobOrder;
using VelviNex.Client.Search;

namespace VelviNex.Client.Job
{
    /// <summary>
    /// Creates a new job, then serves the main window's accelerators and JobView's data entry for
    /// it. Orders, subjects and services go through a JobOrderViewModel of the job, as in
    /// JobOrderView.
    /// </summary>
    public class JobViewModel : BindableBase
    {
        private const int WalletsServiceId = 1003;
        private const int GreenScreenServiceId = 1005;

        private readonly JobOrderViewModel _jobOrder;
        private readonly IJobTypeProxyContract _jobTypeProxy;
        private readonly IProgramProxyContract _programProxy;
        private readonly ISchoolProxyContract _schoolProxy;
        private readonly IOrderProxyContract _orderProxy;
        private readonly IMessageBoxService _messageBoxService;
        private readonly List<TextBox> _editTextboxes = new List<TextBox>();
        private bool _isLoaded;

        private ImagePreview[] _previews;
        private Cropper6 _cropper;
        private System.Windows.Forms.TextBox _velvinexId;
        private TextBox _walletName;
        private CheckBox _wallets;
        private StackPanel _walletsStackPanel;
        private TextBox _greenScreenText;

        public JobViewModel(JobOrderViewModel jobOrder,
                            IJobTypeProxyContract jobTypeProxy,
                            IProgramProxyContract programProxy,
                            ISchoolProxyContract schoolProxy,
                            IOrderProxyContract orderProxy,
                            IMessageBoxService messageBoxService)
        {
            _jobOrder = jobOrder;
            _jobTypeProxy = jobTypeProxy;
            _programProxy = programProxy;
            _schoolProxy = schoolProxy;
            _orderProxy = orderProxy;
            _messageBoxService = messageBoxService;
            CurrentJob = new Entities.Job();
        }

        /// <summary>
        /// The job NewJob created; JobId 0 until then.
        /// </summary>
        public Entities.Job CurrentJob { get; private set; }

        /// <summary>
        /// True while the view model sets the service controls itself, so the view does not send
        /// those changes back.
        /// </summary>
        public bool ServiceCheckedLockout { get; private set; }

        public bool LookupEnabled
        {
            get { return Order.CurrentOrder.AllowEdit; }
        }

        /// <summary>
        /// The order model of the current job: the one the main window shows, so that the
        /// accelerators act on the image on screen; otherwise its own, read at the job's first image
        /// on first use.
        /// </summary>
        private JobOrderViewModel Order
        {
            get
            {
                var shown = (Application.Current?.MainWindow?.DataContext as MainWindowViewModel)?.CurrentViewModel as JobOrderViewModel;
                if (shown != null && shown.CurrentJobId == CurrentJob.JobId)
                    return shown;
                if (!_isLoaded)
                {
                    _isLoaded = true;
                    _jobOrder.CurrentFields = new CurrentJobFields();
                    _jobOrder.CurrentFields.Initialize(CurrentJob.JobId);
                    _jobOrder.Initialize(CurrentJob.JobId, 1);
                    _jobOrder.BindData();
                }
                return _jobOrder;
            }
        }

        /// <summary>
        /// Shows the new-job dialog; true when a job was created, which is then CurrentJob. The
        /// Timestone import that follows is run by the caller.
        /// </summary>
        public bool NewJob(bool importTimeStoneFileEnabled)
        {
            var newJobViewModel = new NewJobViewModel();
            var newJob = new NewJob(_jobTypeProxy, _programProxy, _schoolProxy, _messageBoxService) { DataContext = newJobViewModel };
            if (newJob.ShowDialog() != true)
                return false;

            CurrentJob = newJobViewModel.CurrentJob;
            return true;
        }

        public void JobDetails()
        {
            if (CurrentJob.JobId <= 0)
                return;
            Order.OnJobDetailsCommand(null);
            Show();
        }

        /// <summary>
        /// Slates the current image and moves to the next one, when the order allows a slate.
        /// </summary>
        public void SlateCurrent()
        {
            if (CurrentJob.JobId <= 0 || !Order.CurrentOrder.IsSlateEnabled)
                return;
            Order.OnSlateOrderCommand(null);
            Move(Order.GetNextSeq(1));
        }

        /// <summary>
        /// Saves, then gives the current image the subject of the one before it.
        /// </summary>
        public void CopyLast()
        {
            if (CurrentJob.JobId <= 0)
                return;
            Order.OnSaveCommand(null);
            if (!Order.CurrentOrder.IsCopyLastenabled)
                return;
            Order.OnCopyLastCommand(null);
            Move(Order.CurrentOrder.OrderSeq);
        }

        /// <summary>
        /// Saves, then links the subject chosen in the school's lookup to the current image.
        /// </summary>
        public void Lookup()
        {
            if (CurrentJob.JobId <= 0)
                return;
            Order.OnSaveCommand(null);
            if (!LookupEnabled)
                return;
            var lookupStudentView = new SearchSchooldForStudentView(Order.SchoolId);
            if (lookupStudentView.ShowDialog().HasValue && lookupStudentView.IsInsert)
                SetSubject(lookupStudentView.SelectedSubject.SubjectInfoId);
        }

        /// <summary>
        /// Takes JobView's controls: the previews run from three back to three forward. Packages,
        /// quantities and the job's active subject fields are bound to the order model; the fields
        /// go into fieldsPanel.
        /// </summary>
        public void GiveControls(StackPanel fieldsPanel,
                                 ImagePreview back3, ImagePreview back2, ImagePreview back1,
                                 ImagePreview current,
                                 ImagePreview forward1, ImagePreview forward2, ImagePreview forward3,
                                 TextBox p1, TextBox p2, TextBox p3, TextBox p4, TextBox p5, TextBox p6,
                                 TextBox q1, TextBox q2, TextBox q3, TextBox q4, TextBox q5, TextBox q6,
                                 Cropper6 cropper,
                                 System.Windows.Forms.TextBox velvinexId,
                                 TextBox walletName,
                                 CheckBox wallets,
                                 StackPanel walletsStackPanel,
                                 TextBox greenScreenText)
        {
            _previews = new[] { back3, back2, back1, current, forward1, forward2, forward3 };
            _velvinexId = velvinexId;
            _walletName = walletName;
            _wallets = wallets;
            _walletsStackPanel = walletsStackPanel;
            _greenScreenText = greenScreenText;
            cropper.DataContext = Order;
            _cropper = cropper;

            var packages = new[] { p1, p2, p3, p4, p5, p6 };
            var quantities = new[] { q1, q2, q3, q4, q5, q6 };
            for (var i = 0; i < 6; i++)
            {
                Bind(packages[i], "CurrentOrder.P" + (i + 1));
                Bind(quantities[i], "CurrentOrder.Q" + (i + 1));
            }

            foreach (var field in CurrentJobFields.Fields.Values.Where(f => f.IsActive))
            {
                // Two field names differ from the subject model's property names.
                var name = field.FieldName == "Position" ? "PosPlayed" : field.FieldName == "DateOfBirth" ? "Birthdate" : field.FieldName;
                if (typeof(CurrentSubjectModel).GetProperty(name) == null)
                    continue;
                var textBox = new TextBox();
                Bind(textBox, "CurrentSubject." + name);
                _editTextboxes.Add(textBox);
                fieldsPanel.Children.Add(new Label { Content = field.FieldName });
                fieldsPanel.Children.Add(textBox);
            }
            Show();
        }

        public void GoToStart()
        {
            SaveAndMove(1);
        }

        public void GoBackPage()
        {
            SaveAndMove(Order.GetNextSeq(-7));
        }

        public void GoBack1()
        {
            SaveAndMove(Order.GetNextSeq(-1));
        }

        /// <summary>
        /// Moves to the image of the subject chosen among those entered in the job.
        /// </summary>
        public void Find()
        {
            var findStudentView = new SearchJobForStudentView(CurrentJob.JobId, Order.SchoolId);
            int seq;
            if (findStudentView.ShowDialog().HasValue && findStudentView.SelectedSubject != null
                && int.TryParse(findStudentView.SelectedSubject.SeqValue, out seq))
                Move(seq);
        }

        public void GoForward1()
        {
            SaveAndMove(Order.GetNextSeq(1));
        }

        public void GoForwardPage()
        {
            SaveAndMove(Order.GetNextSeq(7));
        }

        public void GoToEnd()
        {
            SaveAndMove(Order.CurrentOrder.JobImageCount);
        }

        public void GoTo()
        {
            var gotoView = new GotoSequenceInput();
            if (gotoView.ShowDialog() == true)
                SaveAndMove(gotoView.OrderSequenceNumber);
        }

        /// <summary>
        /// Saves, inserts an info slot at the current image and fills it as chosen in InsertData.
        /// </summary>
        public void InsertInfoWindow()
        {
            Order.OnSaveCommand(null);
            if (!Order.CurrentOrder.IsInsertEnabled)
                return;
            var insertData = new InsertData(_messageBoxService);
            if (insertData.ShowDialog() != true)
                return;

            _orderProxy.InsertInfo(CurrentJob.JobId, Order.CurrentOrder.OrderSeq);
            Move(Order.CurrentOrder.OrderSeq);
            if (insertData.FromDatabase.IsChecked == true)
            {
                Lookup();
            }
            else if (insertData.Slate.IsChecked == true)
            {
                Order.OnSlateOrderCommand(null);
                Move(Order.CurrentOrder.OrderSeq);
            }
            else if (insertData.NewData.IsChecked == true)
            {
                _velvinexId.Text = MakeNewSubject();
            }
        }

        public void DeleteInfo()
        {
            if (!_messageBoxService.Confirm("Are you sure you want to delete this subject?", "Confirm Deletion"))
                return;
            Order.OnDeleteCommand(null);
            Move(Order.GetNextSeq(1));
        }

        /// <summary>
        /// Opens the current subject for editing.
        /// </summary>
        public void EnableEdit()
        {
            Order.CurrentSubject.EnableEdit();
            FirstVisibleTextbox();
        }

        public bool IsEditTextbox(IInputElement element)
        {
            return element is TextBox && _editTextboxes.Contains((TextBox)element);
        }

        public string GetActiveOrderFirstName()
        {
            return Order.CurrentSubject.FirstName;
        }

        /// <summary>
        /// The caption is matched to the service whose description contains it, e.g. "Retouch" to
        /// "Facial _Retouching"; text, when given, becomes the service's value.
        /// </summary>
        public void CheckedService(string caption, bool isChecked, string text)
        {
            var service = Order.CurrentServices.FirstOrDefault(s => s.ServiceDesc.Replace("_", string.Empty).Contains(caption));
            if (service == null)
                return;
            service.IsSelected = isChecked;
            if (text != null)
                service.ServiceValueText = text;
            if (service.ServiceId == WalletsServiceId)
                _walletsStackPanel.Visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
        }

        public void GreenScreenText(string text)
        {
            SetServiceText(GreenScreenServiceId, text);
        }

        public void WalletsText(string text)
        {
            SetServiceText(WalletsServiceId, text);
        }

        /// <summary>
        /// Saves, then shows the records of the filter chosen in FilterBy from its first set.
        /// </summary>
        public void FilterWindow()
        {
            Order.OnSaveCommand(null);
            var filterWindow = new FilterBy((OrderFilterTypes)Order.CurrentFilter);
            if (filterWindow.ShowDialog() != true)
                return;
            Order.CurrentFilterSet = 1;
            try
            {
                Order.OnFilter((int)filterWindow.SortTypes);
                Show();
            }
            catch (Exception)
            {
                _messageBoxService.Show("No records found for the selected filter.");
            }
        }

        /// <summary>
        /// Moves to the next set of the filter; past the last set the filter is cleared.
        /// </summary>
        public void FilterIndexUp()
        {
            if (Order.CurrentFilter != (int)OrderFilterTypes.PackageExistWithoutScans)
                Order.OnSaveCommand(null);
            Order.CurrentFilterSet++;
            Order.Initialize(CurrentJob.JobId, 1);
            if (!string.IsNullOrWhiteSpace(Order.StatusMessage))
            {
                _messageBoxService.Show(Order.StatusMessage);
                Order.CurrentFilterSet = 1;
                Order.CurrentFilter = 0;
                Order.Initialize(CurrentJob.JobId, 1);
            }
            Order.BindData();
            Show();
        }

        /// <summary>
        /// Links a new blank subject to the current image and returns its id.
        /// </summary>
        public string MakeNewSubject()
        {
            Order.OnInsertNewManualEntry(null);
            Show();
            return Order.CurrentOrder.RecId;
        }

        public void FirstVisibleTextbox()
        {
            _editTextboxes.FirstOrDefault()?.Focus();
        }

        /// <summary>
        /// Links the subject to the current image; false (after a message) when there is none.
        /// </summary>
        public bool LoadSubject(int velvinexId)
        {
            try
            {
                Order.LoadSubject(velvinexId);
            }
            catch (DataException ex)
            {
                _messageBoxService.Error(ex);
                return false;
            }
            SetSubject(velvinexId);
            return true;
        }

        public void CropChanged(decimal x, decimal y, decimal w, decimal h)
        {
            Order.CurrentOrder.CropX = x;
            Order.CurrentOrder.CropY = y;
            Order.CurrentOrder.CropW = w;
            Order.CurrentOrder.CropH = h;
        }

        /// <summary>
        /// A new subject on the image starts as a non-slate with an empty first package.
        /// </summary>
        private void SetSubject(int subjectInfoId)
        {
            Order.CurrentOrder.RecId = subjectInfoId.ToString();
            Order.CurrentOrder.IsSlate = false;
            Order.CurrentOrder.P1 = string.Empty;
            Order.CurrentOrder.Q1 = 0;
            SaveAndMove(Order.CurrentOrder.OrderSeq);
        }

        private void SetServiceText(int serviceId, string text)
        {
            var service = Order.CurrentServices.FirstOrDefault(s => s.ServiceId == serviceId);
            if (service != null)
                service.ServiceValueText = text;
        }

        private void SaveAndMove(int seq)
        {
            Order.OnSaveCommand(null);
            Move(seq);
        }

        /// <summary>
        /// Reads the job at seq; a status message means there is no such image and is shown instead.
        /// </summary>
        private void Move(int seq)
        {
            Order.Initialize(CurrentJob.JobId, seq);
            if (!string.IsNullOrEmpty(Order.StatusMessage))
            {
                _messageBoxService.Show(Order.StatusMessage);
                return;
            }
            Order.BindData();
            Show();
        }

        private void Bind(TextBox textBox, string path)
        {
            textBox.SetBinding(TextBox.TextProperty, new Binding(path) { Source = Order, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        }

        /// <summary>
        /// Puts the order into JobView's unbound controls, when JobView has given them.
        /// </summary>
        private void Show()
        {
            if (_cropper == null)
                return;

            _velvinexId.Text = Order.CurrentOrder.RecId;
            for (var i = 0; i < _previews.Length; i++)
            {
                var filterSeq = Order.CurrentOrder.FilterSeq + i - 3;
                _previews[i].DataContext = Order.CurrentImagePreviews.FirstOrDefault(p => p.FilterSeq == filterSeq);
            }
            _cropper.BindData();

            ServiceCheckedLockout = true;
            var wallets = Order.CurrentServices.FirstOrDefault(s => s.ServiceId == WalletsServiceId);
            _wallets.IsChecked = wallets != null && wallets.IsSelected;
            _walletName.Text = wallets?.ServiceValueText;
            _walletsStackPanel.Visibility = _wallets.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            _greenScreenText.Text = Order.CurrentServices.FirstOrDefault(s => s.ServiceId == GreenScreenServiceId)?.ServiceValueText;
            ServiceCheckedLockout = false;
        }
    }
}
