/*
 * Code-behind for a job order entry screen that saves the order on screen and moves to another
 * order sequence, then sends keyboard focus to the right field. Most navigation handlers build a
 * fresh BackgroundWorker whose DoWork calls OnSaveCommand then Initialize at the target sequence,
 * while the shared _progressWindow is shown modally until OnSaveJobOrderComplete hides it.
 * Dialog-driven handlers (find, lookup, insert, filter) do the same save, Initialize, BindData,
 * ThisCropper.BindData sequence on the UI thread. After any reload, focus goes to FirstName or P1
 * when the order has a RecId, and to VelvinexId when it has none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using VelviNex.Business.Enums;
using VelviNex.Client.Core;
using VelviNex.Client.Contracts;
using VelviNex.Client.Filter;
using VelviNex.Client.Image;
using VelviNex.Client.Job;
using VelviNex.Client.Search;
using VelviNex.Core.Common.Contracts;
using Autofac;
using VelviNex.Facotry.Services;
using VelviNex.Factory.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public partial class JobOrderView
    {
        /// <summary>
        /// Reused by most background operations; it is hidden rather than closed so it can be shown
        /// again, and InsertOrderAtCurrentSeq replaces it with a new instance.
        /// </summary>
        private ProgressWindow _progressWindow;
        /// <summary>
        /// Replaced by a new worker for every operation, so DoWork and RunWorkerCompleted handlers
        /// from earlier operations are not attached to later ones.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Read from DataContext, and read again in UserControl_Loaded, since DataContext may not
        /// be set yet when the constructor runs.
        /// </summary>
        private JobOrderViewModel _viewModel;
        private readonly IMessageBoxService _messageBoxService;
        private readonly IOrderProxyContract _orderProxy;
        private readonly ILogger _logger;

        /// <summary>
        /// Set after Find or Lookup moves focus to P1; the next key-up reaching ProgramOnKeyUp then
        /// skips the Return-to-go-forward behaviour and clears the flag.
        /// </summary>
        private bool _cancelEnterKey;
        
        /// <summary>
        /// Services come from App.Resolve; _viewModel may still be null here and is filled in again
        /// on Loaded.
        /// </summary>
        public JobOrderView()
        {
            InitializeComponent();
            _worker = new BackgroundWorker();
            _progressWindow = new ProgressWindow();
            _viewModel = DataContext as JobOrderViewModel;
            _messageBoxService = App.Resolve<IMessageBoxService>();
            _orderProxy = App.Resolve<IOrderProxyContract>();
            _logger = App.Resolve<ILogger>();
        }

        /// <summary>
        /// Chooses the first focused field. An order with a RecId gets FirstName for manual entry
        /// or P1 otherwise; a missing view model or an empty RecId sends focus to VelvinexId.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = DataContext as JobOrderViewModel;
            if (_viewModel != null && _viewModel.CurrentOrder.RecId.Length>0)
            {
                if (_viewModel.IsManualDataEntry)
                {
                    FirstName.Focus();
                }
                else
                {
                    P1.Focus();
                }
            }
            else
            {
                VelvinexId.Focus();
            }
        }

        /// <summary>
        /// ShowDialog blocks this handler until OnSaveJobOrderComplete hides the window. Completion
        /// is posted back to the UI thread, so the hide cannot run before the dialog is open.
        /// </summary>
        private void NavigationButtons_GoToStart(object sender, RoutedEventArgs e)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += GoToStartDoWork;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync();
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Runs on the worker thread; saves the current order, then loads sequence 1 of the same
        /// job.
        /// </summary>
        private void GoToStartDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, 1);
        }

        /// <summary>
        /// Same worker-and-progress pattern as GoToStart, with GoBackPageDoWork as the work.
        /// </summary>
        private void NavigationButtons_GoBackPage(object sender, RoutedEventArgs e)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += GoBackPageDoWork;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync();
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Saves, then loads the sequence GetNextSeq returns for an offset of -7.
        /// </summary>
        private void GoBackPageDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.GetNextSeq(-7));
        }

        /// <summary>
        /// Same worker-and-progress pattern, moving one step back through GoBackDowork.
        /// </summary>
        private void NavigationButtons_GoBack1(object sender, RoutedEventArgs e)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += GoBackDowork;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync();
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Saves, then loads the sequence GetNextSeq returns for an offset of -1.
        /// </summary>
        private void GoBackDowork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.GetNextSeq(-1));
        }

        /// <summary>
        /// Opens the job search for the current job and school and jumps to the chosen subject's
        /// sequence on the UI thread, without the progress window.
        /// </summary>
        public void NavigationButtons_Find(object sender, RoutedEventArgs e)
		{  
			var findStudentView = new SearchJobForStudentView(_viewModel.CurrentJobId, _viewModel.SchoolId);
			  // Only HasValue is tested here, so a cancelled search is recognised by
			  // SelectedSubject being null below.
			  if (findStudentView.ShowDialog().HasValue)
			  {
				  var vm = findStudentView.SelectedSubject;
				  if (vm == null)
				  {
					  return;
				  }
				  
				  // The value 1 is overwritten by TryParse; the jump happens only when SeqValue
				  // parses, e.g. "42" loads sequence 42, while "abc" leaves the screen unchanged.
				  int seq = 1;
				  if (int.TryParse(vm.SeqValue, out seq))
				  {
					  // Saved first, because Initialize replaces the order on screen.
					  _viewModel.OnSaveCommand(sender);
					  _viewModel.Initialize(_viewModel.CurrentJobId, seq);
					  _viewModel.BindData();
					  ThisCropper.BindData();
					  if (_viewModel.CurrentOrder.RecId.Length > 0)
					  {
						  // Keeps the key-up that follows this jump from also firing
						  // ProgramOnKeyUp's go-forward step.
						  _cancelEnterKey = true;
						  P1.Focus();
					  }
					  else
					  {
						  VelvinexId.Focus();
					  }
				  }
			  }
		}

        /// <summary>
        /// Saves first, then lets the user pick a subject from the school when the order allows
        /// editing. Only when the dialog reports IsInsert does the order change.
        /// </summary>
        public void NavigationButtons_Lookup(object sender, RoutedEventArgs e)
        {
            _viewModel.OnSaveCommand(sender);

            if (_viewModel.CurrentOrder.AllowEdit)
            {
                var lookupStudentView = new SearchSchooldForStudentView(_viewModel.SchoolId);
                if (lookupStudentView.ShowDialog().HasValue)
                {
                    if (lookupStudentView.IsInsert)
                    {
                        // Binds the picked subject to this order and resets the slate flag, P1 and
                        // Q1, then saves again and reloads the same OrderSeq so the screen
                        // reflects the stored record.
                        _viewModel.CurrentOrder.RecId = lookupStudentView.SelectedSubject.SubjectInfoId.ToString();
                        _viewModel.CurrentOrder.IsSlate = false;
                        _viewModel.CurrentOrder.P1 = string.Empty;
                        _viewModel.CurrentOrder.Q1 = 0;
                        _viewModel.OnSaveCommand(sender);
                        _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.CurrentOrder.OrderSeq);
                        _viewModel.BindData();
                        ThisCropper.BindData();
                        if (_viewModel.CurrentOrder.RecId.Length > 0)
                        {
                            _cancelEnterKey = true;
                            P1.Focus();
                        }
                        else
                        {
                            VelvinexId.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same worker-and-progress pattern, moving one step forward through GoForwardDoWork; also
        /// used by the Return key in ProgramOnKeyUp.
        /// </summary>
        private void NavigationButtons_GoForward1(object sender, RoutedEventArgs e)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += GoForwardDoWork;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync();
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Shared RunWorkerCompleted handler for navigation and image/sequence jumps, run on the UI
        /// thread. Hiding the window ends the blocking ShowDialog in the starting handler.
        /// </summary>
        private void OnSaveJobOrderComplete(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            // An exception thrown in DoWork arrives here as Error rather than being thrown, so it
            // is reported instead of rebinding.
            Exception error = runWorkerCompletedEventArgs.Error;
            _progressWindow.Hide();
            if (error != null)
            {
                _messageBoxService.Error(error);
            }
            else
            {
                // A non-empty StatusMessage is shown in place of rebinding, so the controls keep
                // their previous bindings in that case.
                if (!string.IsNullOrEmpty(_viewModel.StatusMessage))
                {
                    _messageBoxService.Show(_viewModel.StatusMessage);
                }
                else
                {
                    _viewModel.BindData();
                    ThisCropper.BindData();
                    if (_viewModel.CurrentOrder.RecId.Length > 0)
                    {
                        if (_viewModel.IsManualDataEntry)
                        {
                            FirstName.Focus();
                        }
                        else
                        {
                            P1.Focus();
                        }
                    }
                    else
                    {
                        VelvinexId.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Saves, then loads the sequence GetNextSeq returns for an offset of 1.
        /// </summary>
        private void GoForwardDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.GetNextSeq(1));
        }

        private void NavigationButtons_GoForwardPage(object sender, RoutedEventArgs e)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += GoForwardPageDoWork;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync();
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Saves, then loads the sequence GetNextSeq returns for an offset of 7.
        /// </summary>
        private void GoForwardPageDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.GetNextSeq(7));
        }

        private void NavigationButtons_GoToEnd(object sender, RoutedEventArgs e)
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += GoToEndDoWork;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync();
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Uses the order's JobImageCount as the target sequence for the last order.
        /// </summary>
        private void GoToEndDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.CurrentOrder.JobImageCount);
        }

        /// <summary>
        /// Return moves forward one order unless _cancelEnterKey is set. Every key-up clears the
        /// flag and is marked handled, so a Return right after Find only clears the flag.
        /// </summary>
        private void ProgramOnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!_cancelEnterKey)
                {
                    NavigationButtons_GoForward1(sender, new RoutedEventArgs());    
                }
            }
            _cancelEnterKey = false;
            e.Handled = true;
        }

        /// <summary>
        /// Reacts to Tab or Return in the ID box. Numeric text assigns that subject to the current
        /// order; other text is read as a command word.
        /// </summary>
        private void VelvinexId_OnKeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Tab || e.Key == Key.Return)
			  {
				  int subjectId=0;
				  // Example: "1234" loads subject 1234, sets RecId to "1234", clears P1, Q1 and
				  // the slate flag, saves, and reloads the same OrderSeq before focusing P1.
				  if (int.TryParse(VelvinexId.Text, out subjectId))
				  {
					  _viewModel.LoadSubject(subjectId);
					  _viewModel.CurrentOrder.RecId = VelvinexId.Text;
					  _viewModel.CurrentOrder.P1 = string.Empty;
					  _viewModel.CurrentOrder.Q1 = 0;
					  _viewModel.CurrentOrder.IsSlate = false;
					  _viewModel.OnSaveCommand(sender);
					  _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.CurrentOrder.OrderSeq);
					  _viewModel.BindData();
					  ThisCropper.BindData();
					  P1.Focus();
				  }
				  else
				  {
					  // Trimmed and lower-cased, so " SLATE " and "slate" both match; any other
					  // word does nothing.
					  string commandString = VelvinexId.Text.Trim().ToLower();
					  if (commandString == "slate")
					  {
						  SlateButton_OnClick(sender, e);
					  }
					  if (commandString == "new")
					  {
						  _viewModel.OnInsertNewManualEntry(sender);
						  FirstName.Focus();
					  }
				  }
			  }
            }
			  catch (DataException ex)
			  {
				  _messageBoxService.Error(ex);
			  }
        }

        /// <summary>
        /// Does nothing unless the order's IsSlateEnabled is set; otherwise slates the order and,
        /// through OnClickAction, advances one sequence.
        /// </summary>
        public void SlateButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_viewModel.CurrentOrder.IsSlateEnabled)
            {
                OnClickAction(sender, e, o =>
                {
                    _viewModel.OnSlateOrderCommand(sender);
                });
            }
        }

        /// <summary>
        /// Runs only after the user confirms; OnClickAction then advances one sequence after the
        /// delete message.
        /// </summary>
        private void DeleteButton_OnClick(object sender, RoutedEventArgs e)
        {
            if (_messageBoxService.Confirm("Are you sure you want to delete this subject?", "Confirm Deletion"))
            {
                OnClickAction(sender, e, o =>
                {
                    _viewModel.OnDeleteCommand(sender);
                    _messageBoxService.Show("done deleting.");
                });
            }
        }

        /// <summary>
        /// Saves, then, if inserting is enabled, asks how to fill a new order inserted at the
        /// current sequence. The insert runs first and blocks on its progress window; the chosen
        /// option then decides how the new slot is filled.
        /// </summary>
        private void OnClickInsertInfo(object sender, RoutedEventArgs e)
        {
            _viewModel.OnSaveCommand(sender);
            if (_viewModel.CurrentOrder.IsInsertEnabled)
            {
                var dialogeBox = new InsertData(_messageBoxService);
                dialogeBox.ShowDialog();
                if (dialogeBox.DialogResult == true)
                {
                    // Returns only after InsertOrderCompleted hides the progress window, so the
                    // reloads below see the inserted order; an insert error is reported there and
                    // the branches here still follow.
                    InsertOrderAtCurrentSeq();
                    if (dialogeBox.FromDatabase.IsChecked == true)
                    {
                        // The empty action only reloads and rebinds at the current OrderSeq before
                        // the lookup dialog opens.
                        OnClickInsertAction(sender, e, o => { });

                        NavigationButtons_Lookup(sender, e);
                    }else if (dialogeBox.Slate.IsChecked == true)
                    {
                        // After the reload, the new slot is slated and the same sequence is loaded
                        // and bound again.
                        OnClickInsertAction(sender, e, o => { });

                        _viewModel.OnSlateOrderCommand(sender);
                        _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.CurrentOrder.OrderSeq);
                        _viewModel.BindData();
                        ThisCropper.BindData();
                    }else if (dialogeBox.NewData.IsChecked == true)
                    {
                        // Reloads at the current sequence, then starts manual entry on the new
                        // slot.
                        OnClickInsertAction(sender, e, o => { });

                        _viewModel.OnInsertNewManualEntry(sender);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the action, then loads the next sequence from GetNextSeq(1), rebinds and sets
        /// focus. Any exception from the action or the reload is shown in a message box and not
        /// rethrown.
        /// </summary>
        private void OnClickAction(object sender, RoutedEventArgs e, Action<object> action)
        {
            try
            {
                action.Invoke(sender);
                _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.GetNextSeq(1));
                _viewModel.BindData();
                ThisCropper.BindData();
                if (_viewModel.CurrentOrder.RecId.Length > 0)
                {
                    if (_viewModel.IsManualDataEntry)
                    {
                        FirstName.Focus();
                    }
                    else
                    {
                        P1.Focus();
                    }
                }
                else
                {
                    VelvinexId.Focus();
                }
            }
            catch(Exception ex)
            {
                _messageBoxService.Error(ex);
            }
        }

        /// <summary>
        /// Like OnClickAction but reloads the current OrderSeq instead of advancing, so the copied
        /// data stays on screen.
        /// </summary>
        private void OnClickCopyLastAction(object sender, RoutedEventArgs e, Action<object> action)
        {
            try
            {
                action.Invoke(sender);
                _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.CurrentOrder.OrderSeq);
                _viewModel.BindData();
                ThisCropper.BindData();
                if (_viewModel.CurrentOrder.RecId.Length > 0)
                {
                    if (_viewModel.IsManualDataEntry)
                    {
                        FirstName.Focus();
                    }
                    else
                    {
                        P1.Focus();
                    }
                }
                else
                {
                    VelvinexId.Focus();
                }
            }
            catch (Exception ex)
            {
                _messageBoxService.Error(ex);
            }
        }

        /// <summary>
        /// Like OnClickCopyLastAction, staying on the current OrderSeq, and also marks the routed
        /// event handled even when an exception is caught.
        /// </summary>
        private void OnClickInsertAction(object sender, RoutedEventArgs e, Action<object> action)
        {
            try
            {
                action.Invoke(sender);
                _viewModel.Initialize(_viewModel.CurrentJobId, _viewModel.CurrentOrder.OrderSeq);
                _viewModel.BindData();
                ThisCropper.BindData();
                if (_viewModel.CurrentOrder.RecId.Length > 0)
                {
                    if (_viewModel.IsManualDataEntry)
                    {
                        FirstName.Focus();
                    }
                    else
                    {
                        P1.Focus();
                    }
                }
                else
                {
                    VelvinexId.Focus();
                }
            }
            catch (Exception ex)
            {
                _messageBoxService.Error(ex);
            }
            finally
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Saves first, then copies from the previous order only if IsCopyLastenabled, staying on
        /// the same sequence.
        /// </summary>
        public void OnClickCopyLastId(object sender, RoutedEventArgs e)
        {
            _viewModel.OnSaveCommand(sender);

            if (_viewModel.CurrentOrder.IsCopyLastenabled)
            {
                OnClickCopyLastAction(sender, e, o =>
                {
                    _viewModel.OnCopyLastCommand(sender);
                });
            }

        }

        /// <summary>
        /// Saves, then applies the filter chosen in FilterBy, which opens with the current filter
        /// preselected. Only an OK result (true) applies it and restarts at filter set 1.
        /// </summary>
        private void OnClickFilter(object sender, RoutedEventArgs e)
        {
            _viewModel.OnSaveCommand(sender);

            var filterWindow = new FilterBy((OrderFilterTypes)_viewModel.CurrentFilter);

            if (filterWindow.ShowDialog().GetValueOrDefault())
            {
                _viewModel.CurrentFilterSet = 1;
                try
                {
                    // Only ThisCropper is rebound here. Any exception is logged and reported as an
                    // empty result rather than shown.
                    _viewModel.OnFilter((int)filterWindow.SortTypes);
                    ThisCropper.BindData(); 
                }
                catch (Exception ex)
                {
                    _logger.Error(ex);
                    _messageBoxService.Show("No records found for the selected filter.");
                }
            }
        }

        /// <summary>
        /// Steps to the next filter set and loads its first sequence. The save is skipped while the
        /// filter is PackageExistWithoutScans.
        /// </summary>
        private void OnClickNextFilter(object sender, RoutedEventArgs e)
        {
            if (_viewModel.CurrentFilter != (int)OrderFilterTypes.PackageExistWithoutScans)
            {
                _viewModel.OnSaveCommand(sender);
            }
            _viewModel.CurrentFilterSet++;
            _viewModel.Initialize(_viewModel.CurrentJobId, 1);
            // A status message after Initialize ends the filtering: the message is shown, the
            // filter set goes back to 1, the filter to 0, and sequence 1 is loaded unfiltered.
            if (!string.IsNullOrWhiteSpace(_viewModel.StatusMessage))
            {
                _messageBoxService.Show(_viewModel.StatusMessage);
                _viewModel.CurrentFilterSet = 1;
                _viewModel.CurrentFilter = 0;
                _viewModel.Initialize(_viewModel.CurrentJobId, 1);
                _viewModel.BindData();
                ThisCropper.BindData();
            }
            else
            {
                _viewModel.BindData();
                ThisCropper.BindData();
            }
        }

        private void OnClickJobDetials(object sender, RoutedEventArgs e)
        {
            _viewModel.OnJobDetailsCommand(sender);
        }

        /// <summary>
        /// The button's Content is expected to be the ImagePreview control, which is passed on as
        /// the clicked preview.
        /// </summary>
        private void ImagePreviewButton_OnClick(object sender, RoutedEventArgs e)
        {
            ImagePreview_OnClick(((System.Windows.Controls.Button)sender).Content);
        }

        /// <summary>
        /// Takes the preview's OrderImagePreviewModel and jumps to its FilterSeq through the shared
        /// worker path; anything that is not an ImagePreview with that view model is ignored.
        /// </summary>
        private void ImagePreview_OnClick(object sender)
        {
            ImagePreview imageControl = sender as ImagePreview; 
            OrderImagePreviewModel vm = imageControl?.DataContext as OrderImagePreviewModel;
            if(vm == null) { return; }

            _worker = new BackgroundWorker();
            _worker.DoWork += GoToImagePriview;
            _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
            _progressWindow.textBlock.Text = "Saving current order...";
            _worker.RunWorkerAsync(vm.FilterSeq);
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Worker body shared by image previews and go-to-sequence. A null argument keeps sequence
        /// 1, but an argument that fails to parse makes TryParse set seq to 0, e.g. "12" gives 12
        /// and "x" gives 0.
        /// </summary>
        private void GoToImagePriview(object sender, DoWorkEventArgs e)
        {
            int seq = 1;
            if(e.Argument != null)
            {
                int.TryParse(e.Argument.ToString(), out seq);
            }
            _viewModel.OnSaveCommand(sender);
            _viewModel.Initialize(_viewModel.CurrentJobId, seq);
        }

        /// <summary>
        /// Links a service checkbox to the text box next to it, found by Tag under the checkbox's
        /// parent. Content is compared as the raw string, so the access-key underscore in
        /// "Personalized _Wallets" must match exactly.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var checkbox = sender as System.Windows.Controls.CheckBox;
            if (checkbox == null) { return; }
            var parent = checkbox.Parent;

            #region PersonalizedWallet
            if (checkbox.Content.ToString() == "Personalized _Wallets")
            {
                var walletTextBox = GetTextBoxForCheckbox("TextBoxName_1003", parent);
                if (walletTextBox != null)
                {
                    if (checkbox.IsChecked != null && checkbox.IsChecked.Value)
                    {
                        // First throws InvalidOperationException if CurrentServices has no service
                        // with this ID. Checking pre-fills the wallet text with the subject's
                        // first name and focuses the box.
                        var walletService = _viewModel.CurrentServices.First(s => s.ServiceId == JobFactoryService.SERVICEID_PERSONALIZED);
                        walletService.ServiceValueText = _viewModel.CurrentSubject.FirstName;
                        walletTextBox.IsEnabled = true;
                        walletTextBox.Focus();
                    }
                    else
                    {
                        var walletService = _viewModel.CurrentServices.First(s => s.ServiceId == JobFactoryService.SERVICEID_PERSONALIZED);
                        walletService.ServiceValueText = string.Empty;
                        walletService.EnableTextInput = false;
                        walletTextBox.IsEnabled = false;
                    }
                }
            }
            #endregion
            #region GreenScreen
            // Unlike the wallet case, checking Green Screen only enables and focuses the box; the
            // service is read only when unchecking, to clear its text and disable input.
            if (checkbox.Content.ToString() == "Green Screen")
            {
                var gsTextBox = GetTextBoxForCheckbox("TextBoxName_1005", parent);
                if (gsTextBox != null)
                {
                    if (checkbox.IsChecked != null && checkbox.IsChecked.Value)
                    {
                        gsTextBox.IsEnabled = true;
                        gsTextBox.Focus();
                    }
                    else
                    {
                        var gsService = _viewModel.CurrentServices.First(s => s.ServiceId == JobFactoryService.SERVICEID_GREENSCREEN);
                        gsService.ServiceValueText = string.Empty;
                        gsService.EnableTextInput = false;
                        gsTextBox.IsEnabled = false;
                    }
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Returns the first TextBox in depth-first order whose Tag text equals textBoxTag, or
        /// null. Each TextBox visited before a match must have a non-null Tag, because
        /// Tag.ToString() is called on it.
        /// </summary>
        private System.Windows.Controls.Control GetTextBoxForCheckbox(string textBoxTag, DependencyObject dependencyObject)
        {
            foreach (var textBox in FindVisualChildren<System.Windows.Controls.TextBox>(dependencyObject))
            {
                if (textBox.Tag.ToString() == textBoxTag)
                {
                    return textBox;
                }
            }
            return null;
        }

        /// <summary>
        /// Lazy recursive walk of the visual tree. Each child is yielded if it is a T, then its own
        /// descendants, so results come in depth-first pre-order. A null root yields nothing.
        /// </summary>
        private IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
        where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Asks for a sequence number and, on OK, jumps there through GoToImagePriview with the
        /// same save-and-progress flow as the image previews.
        /// </summary>
        private void OnClickGoToSequence(object sender, RoutedEventArgs e)
        {
            var gotoView = new GotoSequenceInput();
            gotoView.ShowDialog();
            if(gotoView.DialogResult != null && gotoView.DialogResult.Value)
            { 
                _worker = new BackgroundWorker();
                _worker.DoWork += GoToImagePriview;
                _worker.RunWorkerCompleted += OnSaveJobOrderComplete;
                _progressWindow.textBlock.Text = "Saving current order...";
                _worker.RunWorkerAsync(gotoView.OrderSequenceNumber);
                _progressWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the server-side insert for the current job and sequence on a worker, with a new
        /// progress window that later navigation reuses with its own text. ShowDialog keeps this
        /// method from returning until the insert completes.
        /// </summary>
        private void InsertOrderAtCurrentSeq()
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += InsertOrderDoWork;
            _worker.RunWorkerCompleted += InsertOrderCompleted;
            _progressWindow = new ProgressWindow() { textBlock = { Text = "Inserting info..." } };
            _worker.RunWorkerAsync(_viewModel.CurrentOrder);
            _progressWindow.ShowDialog();
        }

        /// <summary>
        /// Hides the insert progress window and reports any error; it does not rebind, since
        /// OnClickInsertInfo reloads afterwards.
        /// </summary>
        private void InsertOrderCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            var exception = runWorkerCompletedEventArgs.Error;
            _progressWindow.Hide();
            if (exception != null)
            {
                _messageBoxService.Error(exception);
            }
        }

        /// <summary>
        /// Runs on the worker thread; the argument is the CurrentOrderModel passed to
        /// RunWorkerAsync, and its JobId and OrderSeq choose where the insert happens.
        /// </summary>
        private void InsertOrderDoWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            CurrentOrderModel o = (CurrentOrderModel) doWorkEventArgs.Argument;
            doWorkEventArgs.Result = _orderProxy.InsertInfo(o.JobId, o.OrderSeq);
            _logger.Info(string.Format("Insert Order for job {0}", o.JobId));
        }

        private void JobOrderControl_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Selects the whole text on focus, so typing replaces the existing value instead of
        /// appending to it.
        /// </summary>
        private void PTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            (sender as System.Windows.Controls.TextBox)?.SelectAll();
        }
    }
}
