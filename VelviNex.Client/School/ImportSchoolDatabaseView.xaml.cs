/*
 * Code-behind for a WPF window that imports subject records from a delimited file into a chosen or
 * newly created school. The user picks a file, maps its columns to subject fields through combo
 * boxes held by the view model, and then starts the import. Every row is first turned into a
 * SubjectData, length-checked and queued on the view model; only when all rows pass does a
 * BackgroundWorker save them behind a modal ProgressWindow. A second worker then saves which
 * fields were mapped for that school. The fields _progressWindow, _importedRecords, _importFailed
 * and _thisSchool carry state between the click handler, the worker threads and the completion
 * callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Entities;
using Microsoft.Win32;

namespace VelviNex.Client.School
{
    public partial class ImportSchoolDatabaseView
    {
        /// <summary>
        /// Resolved once in the constructor and handed to the view model when the window loads, so
        /// the view model has it before any school is loaded or saved.
        /// </summary>
        private readonly ISubjectDataProxyContract _subjectDataProxy;
        private readonly IMessageBoxService _messageBoxService;
        /// <summary>
        /// Recreated for each background save; ImportRunWorkerCompleted closes whichever instance
        /// is current, so only one save may be running at a time.
        /// </summary>
        private ProgressWindow _progressWindow;
        /// <summary>
        /// Written by SaveImportsDoWork on the worker thread and read on the UI thread afterwards
        /// for the final "Imported N records" message; it is reset to 0 before each save.
        /// </summary>
        private volatile int _importedRecords;
        /// <summary>
        /// Set by ImportRunWorkerCompleted from the worker's error; btnImport_Click reads it after
        /// the first progress dialog closes to decide whether the field mappings are saved.
        /// </summary>
        private bool _importFailed;
        /// <summary>
        /// School chosen when Import is clicked; every queued subject takes its SchoolId, and the
        /// saved column mappings are tied to it.
        /// </summary>
        private Entities.School _thisSchool;
        public ImportSchoolDatabaseView()
        {
            InitializeComponent();
            // Services come from the application's container rather than from the constructor, so
            // the window can be built with no arguments.
            _subjectDataProxy = App.Resolve<ISubjectDataProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // Import is enabled before the dialog opens and only turned off again if choosing or
            // reading the file throws.
            btnImport.IsEnabled = true;
            try
            {
                var openFileDialog = new OpenFileDialog();
                if (openFileDialog.ShowDialog() == true)
                {
                    tbPath.Text = openFileDialog.FileName;
                    var viewModel = DataContext as ImportSchoolDatabaseViewModel;
                    if (viewModel != null)
                    {
                        // The header and delimiter options are copied into the view model at the
                        // moment a file is chosen, just before FileFound reads it.
                        viewModel.FileStartsWithHeaders = cbHeaders.IsChecked ?? false;
                        viewModel.FileCommaDelemited = rbComma.IsChecked ?? false;
                        // FileFound receives the chosen path; btnImport_Click later relies on the
                        // view model's Data and ColumnNames that come from that file.
                        viewModel.FileFound(tbPath.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or reading the file is shown as a warning, and Import
                // stays off until another file is chosen successfully.
                _messageBoxService.Warning(ex.Message);
                btnImport.IsEnabled = false;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as ImportSchoolDatabaseViewModel;
            if (viewModel != null)
            {
                // The view model gets every mapping combo box, including the senior-only and
                // non-senior ones, so that it can fill and react to all of them whichever set is
                // visible.
                viewModel.AllComboBoxes = new List<ComboBox>
                {
                    cbAddress,
                    cbAge,
                    cbCity,
                    cbCoach,
                    cbCustom1,
                    cbCustom2,
                    cbCustom3,
                    cbCustom4,
                    cbDateOfBirth,
                    cbEmail,
                    cbFirstName,
                    cbGrade,
                    cbHomeRoom,
                    cbLastName,
                    cbLeague,
                    cbParent1,
                    cbParent2,
                    cbPhone1,
                    cbPhone2,
                    cbState,
                    cbStudentID,
                    cbTeacher,
                    cbTeam,
                    cbTitle,
                    cbTown,
                    cbZip,
                    cbUniform,
                    cbHeight,
                    cbPosition,
                    cbGalleryCode,
                    cbPersonalPin,
                    cbStudioRef
                };
                viewModel.SubjectDataProxy = _subjectDataProxy;
                // The proxy must be set before loadSchools, which fills the Schools list.
                viewModel.loadSchools(Schools);
            }
            // Sorting runs even without the view model, so the list is always ordered by
            // SchoolName once it has items.
            SortSchools();
        }

        private void SortSchools()
        {
            // Clearing first keeps repeated calls from stacking extra sort keys;
            // NewSchoolButtonClick calls this again after adding a school.
            Schools.Items.SortDescriptions.Clear();
            Schools.Items.SortDescriptions.Add(new SortDescription("SchoolName", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Selection changes are passed to the view model, which owns the column mapping logic;
        /// nothing happens if the DataContext is of another type.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            (DataContext as ImportSchoolDatabaseViewModel)?.comboBox_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Resetting the field mappings is also left to the view model.
        /// </summary>
        private void btnResetFields_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as ImportSchoolDatabaseViewModel)?.clearFields();
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            // A school must be chosen before any row is read; otherwise the user is warned and
            // nothing is queued.
            _thisSchool = Schools.SelectedItem as Entities.School;
            if (_thisSchool == null)
            {
                _messageBoxService.Warning("Please select a school to associate these subjects with");
                return;
            }
            var viewModel = DataContext as ImportSchoolDatabaseViewModel;
            if (viewModel != null)
            {
                // Data or its Rows being null means no file has been loaded yet.
                if (viewModel.Data?.Rows == null)
                {
                    _messageBoxService.Warning("Please load a file first");
                    return;
                }
            }
            else
            {
                // Without the expected view model nothing is imported; the message reports the
                // count left from an earlier run, which is 0 if none has run.
                _messageBoxService.Show(string.Format("Imported {0} records.", _importedRecords));
                return;
            }
            // Runs before any row is queued, ahead of the loop that fills the view model's import
            // queue for this click.
            viewModel.DequeueImports();
            try
            {
                // Each flag turns true once the user agrees to go on without that mapping, so the
                // question is asked at most once per import rather than once per row.
                var warnStudentid = false;
                var warnGradelevel = false;
                // Every row is converted, checked and queued before anything is saved, so a single
                // over-long value cancels the whole import with nothing written.
                foreach (var dbrow in viewModel.Data.Rows)
                {
                    var subject = new Entities.SubjectData();
                    var row = dbrow as DataRow;
                    if (row != null)
                    {
                        // ItemArray gives the row's values by column position, the same order that
                        // FillIn looks up in ColumnNames.
                        var oRow = row.ItemArray;
                        // Each field is read through FillIn and then checked against its maximum
                        // length; for example, a 41-character FirstName fails the 40-character
                        // check and stops the import with a DataException.
                        subject.Address = FillIn(cbAddress, viewModel, oRow);
                        if (subject.Address != null && subject.Address.Length > 200)
                        {
                            throw new DataException("Address '" + subject.Address + "' is too long.  This field cannot exceed 200 charaters.");
                        }
                        subject.Age = FillIn(cbAge, viewModel, oRow);
                        if (subject.Age != null && subject.Age.Length > 40)
                        {
                            throw new DataException("Age '" + subject.Age + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.City = FillIn(cbCity, viewModel, oRow);
                        if (subject.City != null && subject.City.Length > 40)
                        {
                            throw new DataException("City '" + subject.City + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Coach = FillIn(cbCoach, viewModel, oRow);
                        if (subject.Coach != null && subject.Coach.Length > 70)
                        {
                            throw new DataException("Coach '" + subject.Coach + "' is too long.  This field cannot exceed 70 charaters.");
                        }
                        subject.Custom1 = FillIn(cbCustom1, viewModel, oRow);
                        if (subject.Custom1 != null && subject.Custom1.Length > 40)
                        {
                            throw new DataException("Custom1 '" + subject.Custom1 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Custom2 = FillIn(cbCustom2, viewModel, oRow);
                        if (subject.Custom2 != null && subject.Custom2.Length > 40)
                        {
                            throw new DataException("Custom2 '" + subject.Custom2 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Custom3 = FillIn(cbCustom3, viewModel, oRow);
                        if (subject.Custom3 != null && subject.Custom3.Length > 40)
                        {
                            throw new DataException("Custom3 '" + subject.Custom3 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Custom4 = FillIn(cbCustom4, viewModel, oRow);
                        if (subject.Custom4 != null && subject.Custom4.Length > 40)
                        {
                            throw new DataException("Custom4 '" + subject.Custom4 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Email = FillIn(cbEmail, viewModel, oRow);
                        if (subject.Email != null && subject.Email.Length > 200)
                        {
                            throw new DataException("Email '" + subject.Email + "' is too long.  This field cannot exceed 200 charaters.");
                        }
                        subject.FirstName = FillIn(cbFirstName, viewModel, oRow);
                        if (subject.FirstName != null && subject.FirstName.Length > 40)
                        {
                            throw new DataException("FirstName '" + subject.FirstName + "' is too long.  This field cannot exceed 40 charaters.");
                        }

                        // Grade is checked before it is read so the user can stop when no grade
                        // column is chosen; answering no returns at once, leaving any rows already
                        // queued unsaved.
                        if (!warnGradelevel && string.IsNullOrWhiteSpace(cbGrade.Text))
                        {
                            warnGradelevel =
                                _messageBoxService.Confirm(
                                                           "Warning:  Grade level has not been mapped.  Do you wish to continue without mapping grade level?",
                                                           "Database - Grade Level");
                            if (!warnGradelevel) return;
                        }
                        subject.Grade = FillIn(cbGrade, viewModel, oRow);
                        if (subject.Grade != null && subject.Grade.Length > 40)
                        {
                            throw new DataException("Grade '" + subject.Grade + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Homeroom = FillIn(cbHomeRoom, viewModel, oRow);
                        if (subject.Homeroom != null && subject.Homeroom.Length > 40)
                        {
                            throw new DataException("Homeroom '" + subject.Homeroom + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.LastName = FillIn(cbLastName, viewModel, oRow);
                        if (subject.LastName != null && subject.LastName.Length > 40)
                        {
                            throw new DataException("LastName '" + subject.LastName + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.League = FillIn(cbLeague, viewModel, oRow);
                        if (subject.League != null && subject.League.Length > 50)
                        {
                            throw new DataException("League '" + subject.League + "' is too long.  This field cannot exceed 50 charaters.");
                        }
                        subject.Parent1 = FillIn(cbParent1, viewModel, oRow);
                        if (subject.Parent1 != null && subject.Parent1.Length > 40)
                        {
                            throw new DataException("Parent1 '" + subject.Parent1 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Parent2 = FillIn(cbParent2, viewModel, oRow);
                        if (subject.Parent2 != null && subject.Parent2.Length > 40)
                        {
                            throw new DataException("Parent2 '" + subject.Parent2 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Phone1 = FillIn(cbPhone1, viewModel, oRow);
                        if (subject.Phone1 != null && subject.Phone1.Length > 40)
                        {
                            throw new DataException("Phone1 '" + subject.Phone1 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Phone2 = FillIn(cbPhone2, viewModel, oRow);
                        if (subject.Phone2 != null && subject.Phone2.Length > 40)
                        {
                            throw new DataException("Phone2 '" + subject.Phone2 + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.State = FillIn(cbState, viewModel, oRow);
                        if (subject.State != null && subject.State.Length > 40)
                        {
                            throw new DataException("State '" + subject.State + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        // Same one-time confirmation as for grade, here for the student ID
                        // mapping; declining ends the import before any save.
                        if (!warnStudentid && string.IsNullOrWhiteSpace(cbStudentID.Text))
                        {
                            warnStudentid =
                                _messageBoxService.Confirm(
                                                           "Warning:  Student ID has not been mapped.  Do you wish to continue without mapping student ID?",
                                                           "Database - Student ID");
                            if (!warnStudentid) return;
                        }
                        // With no column chosen, FillIn gives an empty string, which passes the
                        // length check, so subjects are queued with an empty StudentId.
                        subject.StudentId = FillIn(cbStudentID, viewModel, oRow);
                        if (subject.StudentId != null && subject.StudentId.Length > 40)
                        {
                            throw new DataException("StudentId '" + subject.StudentId + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Teacher = FillIn(cbTeacher, viewModel, oRow);
                        if (subject.Teacher != null && subject.Teacher.Length > 40)
                        {
                            throw new DataException("Teacher '" + subject.Teacher + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Team = FillIn(cbTeam, viewModel, oRow);
                        if (subject.Team != null && subject.Team.Length > 40)
                        {
                            throw new DataException("Team '" + subject.Team + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Title = FillIn(cbTitle, viewModel, oRow);
                        // Title has the tightest limit: a value such as "Doctor" (6 characters)
                        // passes and "Mister." (7) fails.
                        if (subject.Title != null && subject.Title.Length > 6)
                        {
                            throw new DataException("Title '" + subject.Title + "' is too long.  This field cannot exceed 6 charaters.");
                        }
                        subject.Town = FillIn(cbTown, viewModel, oRow);
                        if (subject.Town != null && subject.Town.Length > 40)
                        {
                            throw new DataException("Town '" + subject.Town + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Zip = FillIn(cbZip, viewModel, oRow);
                        if (subject.Zip != null && subject.Zip.Length > 40)
                        {
                            throw new DataException("Zip '" + subject.Zip + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        // Birthdate is kept as the raw text from the file; only its length is
                        // checked, not whether it is a valid date.
                        subject.Birthdate = FillIn(cbDateOfBirth, viewModel, oRow);
                        if (subject.Birthdate != null && subject.Birthdate.Length > 40)
                        {
                            throw new DataException("Birthdate '" + subject.Birthdate + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Uniform = FillIn(cbUniform, viewModel, oRow);
                        if (subject.Uniform != null && subject.Uniform.Length > 40)
                        {
                            throw new DataException("Uniform '" + subject.Uniform + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.Height = FillIn(cbHeight, viewModel, oRow);
                        if (subject.Height != null && subject.Height.Length > 40)
                        {
                            throw new DataException("Height '" + subject.Height + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.PosPlayed = FillIn(cbPosition, viewModel, oRow);
                        if (subject.PosPlayed != null && subject.PosPlayed.Length > 40)
                        {
                            throw new DataException("Position '" + subject.PosPlayed + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.GalleryCode = FillIn(cbGalleryCode, viewModel, oRow);
                        if (subject.GalleryCode != null && subject.GalleryCode.Length > 40)
                        {
                            throw new DataException("Gallery Code '" + subject.GalleryCode + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.PersonalPin = FillIn(cbPersonalPin, viewModel, oRow);
                        if (subject.PersonalPin != null && subject.PersonalPin.Length > 40)
                        {
                            throw new DataException("Personal Pin '" + subject.PersonalPin + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                        subject.StudioRef = FillIn(cbStudioRef, viewModel, oRow);
                        if (subject.StudioRef != null && subject.StudioRef.Length > 40)
                        {
                            throw new DataException("Studio Ref '" + subject.StudioRef + "' is too long.  This field cannot exceed 40 charaters.");
                        }
                    }
                    // The school is set for every row, including one that is not a DataRow, which
                    // is queued with its fields left unset.
                    subject.SchoolId = _thisSchool.SchoolId;
                    // Queued only; the save happens later on the background worker, after the loop
                    // has finished without error.
                    viewModel.EnqueueImport(subject);
                }
            }
            catch (DataException ex)
            {
                // Length failures are shown as warnings carrying the offending value; any other
                // exception is reported as an error. Either way the method returns before any save
                // begins.
                _messageBoxService.Warning(ex.Message);
                return;
            }
            catch (Exception ex)
            {
                _messageBoxService.Error(ex);
                return;
            } // End try/catch;
            // A fresh progress window is needed for each save because the completion handler
            // closes the current one.
            _progressWindow = new ProgressWindow();
            // Reset so a failed or empty save does not report the count from an earlier import.
            _importedRecords = 0;
            var importWorker = new BackgroundWorker();
            importWorker.DoWork += SaveImportsDoWork;
            importWorker.RunWorkerCompleted += ImportRunWorkerCompleted;
            // The view model is passed as the worker's argument so the DoWork handler needs no
            // access to the window's DataContext from the worker thread.
            importWorker.RunWorkerAsync(viewModel);
            // ShowDialog blocks here while the worker runs; BackgroundWorker raises
            // RunWorkerCompleted through the UI thread's dispatcher, where
            // ImportRunWorkerCompleted closes this dialog and lets the method continue.
            _progressWindow.ShowDialog();
            // If the subject save failed, the error has already been shown by the completion
            // handler, so neither mappings nor a success count follow.
            if (_importFailed) return;

            // Column mappings are queued and saved only after the student save has succeeded, and
            // only when every row passed the length checks.
            viewModel.DequeueFields();
            // Each call queues the field name only when its combo box has a selection, so unmapped
            // fields are not recorded for the school.
            EnqueueField("Address", cbAddress, _thisSchool, viewModel);
            EnqueueField("Age", cbAge, _thisSchool, viewModel);
            EnqueueField("City", cbCity, _thisSchool, viewModel);
            EnqueueField("Coach", cbCoach, _thisSchool, viewModel);
            EnqueueField("Custom1", cbCustom1, _thisSchool, viewModel);
            EnqueueField("Custom2", cbCustom2, _thisSchool, viewModel);
            EnqueueField("Custom3", cbCustom3, _thisSchool, viewModel);
            EnqueueField("Custom4", cbCustom4, _thisSchool, viewModel);
            EnqueueField("DateOfBirth", cbDateOfBirth, _thisSchool, viewModel);
            EnqueueField("Email", cbEmail, _thisSchool, viewModel);
            EnqueueField("FirstName", cbFirstName, _thisSchool, viewModel);
            EnqueueField("Grade", cbGrade, _thisSchool, viewModel);
            EnqueueField("Homeroom", cbHomeRoom, _thisSchool, viewModel);
            EnqueueField("LastName", cbLastName, _thisSchool, viewModel);
            EnqueueField("League", cbLeague, _thisSchool, viewModel);
            EnqueueField("Parent1", cbParent1, _thisSchool, viewModel);
            EnqueueField("Parent2", cbParent2, _thisSchool, viewModel);
            EnqueueField("Phone1", cbPhone1, _thisSchool, viewModel);
            EnqueueField("Phone2", cbPhone2, _thisSchool, viewModel);
            EnqueueField("State", cbState, _thisSchool, viewModel);
            EnqueueField("StudentId", cbStudentID, _thisSchool, viewModel);
            EnqueueField("Teacher", cbTeacher, _thisSchool, viewModel);
            EnqueueField("Team", cbTeam, _thisSchool, viewModel);
            EnqueueField("Title", cbTitle, _thisSchool, viewModel);
            EnqueueField("Town", cbTown, _thisSchool, viewModel);
            EnqueueField("Zip", cbZip, _thisSchool, viewModel);
            EnqueueField("Uniform", cbUniform, _thisSchool, viewModel);
            EnqueueField("Height", cbHeight, _thisSchool, viewModel);
            EnqueueField("Position", cbPosition, _thisSchool, viewModel);

            EnqueueField("GalleryCode", cbGalleryCode, _thisSchool, viewModel);
            EnqueueField("PersonalPin", cbPersonalPin, _thisSchool, viewModel);
            EnqueueField("StudioRef", cbStudioRef, _thisSchool, viewModel);
            // A new window is needed because the previous one was closed by the first completion
            // callback.
            _progressWindow = new ProgressWindow();

            var fieldsWorker = new BackgroundWorker();
            fieldsWorker.DoWork += SaveFieldsDoWork;
            // The same completion handler is reused, so it closes this dialog and overwrites
            // _importFailed with the result of the mapping save.
            fieldsWorker.RunWorkerCompleted += ImportRunWorkerCompleted;
            fieldsWorker.RunWorkerAsync(viewModel);
            _progressWindow.ShowDialog();
            // The count comes from the subject save alone; it is shown even if the mapping save
            // reported an error.
            _messageBoxService.Show(string.Format("Imported {0} records.", _importedRecords));
        }

        /// <summary>
        /// Runs on the UI thread for both workers: it closes the current progress dialog, records
        /// whether the worker threw and shows that error.
        /// </summary>
        private void ImportRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Closing the modal dialog is what returns control to the line after ShowDialog in
            // btnImport_Click.
            _progressWindow.Close();
            // An exception thrown in DoWork arrives here as e.Error rather than being raised on
            // the UI thread.
            _importFailed = e.Error != null;
            if (_importFailed)
            {
                _messageBoxService.Error(e.Error);
            }
        }

        /// <summary>
        /// Worker-thread body for the subject save; it touches no controls, only the view model
        /// passed in as the argument.
        /// </summary>
        private void SaveImportsDoWork(object sender, DoWorkEventArgs e)
        {
            var viewModel = e.Argument as ImportSchoolDatabaseViewModel;
            // SaveImports returns the number saved; if the argument is not the view model, the
            // count stays at the 0 set before the worker started.
            if (viewModel != null) _importedRecords = viewModel.SaveImports();
        }
        /// <summary>
        /// Worker-thread body for saving the queued field mappings; a non-view-model argument makes
        /// it do nothing.
        /// </summary>
        private void SaveFieldsDoWork(object sender, DoWorkEventArgs e)
        {
            (e.Argument as ImportSchoolDatabaseViewModel)?.SaveFields();
        }

        /// <summary>
        /// Queues a mapping entry for the school only when the combo box has a selected column;
        /// fields with no selection are skipped.
        /// </summary>
        private void EnqueueField(string fieldName, ComboBox combobox, Entities.School school, ImportSchoolDatabaseViewModel datacontext)
        {
            if (combobox.SelectedItem != null)
            {
                datacontext.EnqueueField(fieldName, school);
            }
        }

        /// <summary>
        /// Turns one combo box's chosen column into the value from the given row: the selected
        /// column name is looked up in ColumnNames and its position indexes the row.
        /// </summary>
        private string FillIn(ComboBox cb, ImportSchoolDatabaseViewModel dataContext, object[] row)
        {
            if (cb.SelectedItem != null)
            {
                // For example, with ColumnNames ["First", "Last"] and "Last" selected, index is 1
                // and row[1] is returned.
                var index = dataContext.ColumnNames.IndexOf(cb.SelectedItem as string);
                // The cast with as yields null when the cell is not a string, for example DBNull,
                // and the length checks in btnImport_Click allow for that null.
                return row[index] as string;
            }
            // No selection means the field was not mapped, which gives an empty string rather than
            // null.
            return string.Empty;
        }

        /// <summary>
        /// Creates a school from the entered name, refusing a name already in the list, and selects
        /// it so the next import goes to it.
        /// </summary>
        private void NewSchoolButtonClick(object sender, RoutedEventArgs e)
        {

            if (!string.IsNullOrWhiteSpace(NewSchoolName.Text))
            {
                // Whitespace-only names were rejected above; the name itself is stored as typed,
                // without trimming.
                var newSchool = new Entities.School {SchoolName = NewSchoolName.Text, IsSeniorOnly = IsSeniorOnly.IsChecked};
                foreach (var schoolCheck in Schools.Items)
                {
                    var school = schoolCheck as Entities.School;
                    // The duplicate check is an exact, case-sensitive match against the names
                    // currently in the list.
                    if (school != null && school.SchoolName == newSchool.SchoolName)
                    {
                        _messageBoxService.Show(newSchool.SchoolName + " is already taken, please choose another.");
                        return;
                    }
                }
                var viewModel = DataContext as ImportSchoolDatabaseViewModel;
                newSchool.IsSeniorOnly = IsSeniorOnly.IsChecked;

                // The view model creates the school and returns its id; without the view model the
                // school is only added to the list, with its id left at the default.
                if (viewModel != null) newSchool.SchoolId = viewModel.CreateSchool(newSchool);

                // Added straight to Items, so the new school shows without reloading the list.
                Schools.Items.Add(newSchool);
                Schools.SelectedItem = newSchool;
                // Sorting again puts the new school in its alphabetical place before it is
                // scrolled into view.
                SortSchools();
                Schools.ScrollIntoView(newSchool);
                NewSchoolName.Text = "";
            }
        }

        /// <summary>
        /// Deletes the selected school after confirmation; the list is only changed when the view
        /// model reports that the delete succeeded.
        /// </summary>
        private void DeleteSchoolButtonClick(object sender, RoutedEventArgs e)
        {
            var school = Schools.SelectedItem as Entities.School;
            if (school == null) return;
            if (Schools.SelectedItem != null &&
                _messageBoxService.Confirm("Do you really want to delete the school file " + school.SchoolName + " and all its students?", "Delete Database?"))
            {
                // Only a true result removes the entry; false, or no view model, leaves the list
                // unchanged.
                if ((DataContext as ImportSchoolDatabaseViewModel)?.DeleteSchool(school) == true)
                    Schools.Items.Remove(Schools.SelectedItem);
            }
        }

        /// <summary>
        /// Switches which optional mapping fields are shown, based on the senior-only checkbox.
        /// </summary>
        private void IsSeniorOnly_Click(object sender, RoutedEventArgs e)
        {
            // A null checkbox state counts as unchecked. Only visibility changes: a hidden combo
            // box keeps its selection, so FillIn and EnqueueField still read it during an import.
            if (IsSeniorOnly.IsChecked.GetValueOrDefault())
            {
                lblUniform.Visibility = Visibility.Visible;
                cbUniform.Visibility = Visibility.Visible;
                lblHeight.Visibility = Visibility.Visible;
                cbHeight.Visibility = Visibility.Visible;
                lblPosition.Visibility = Visibility.Visible;
                cbPosition.Visibility = Visibility.Visible;
                // When senior-only is checked, the uniform, height and position fields are shown,
                // and the gallery code, personal pin and studio ref group with its border and
                // label is hidden.
                SeniorDatabaseFieldBorrder.Visibility = Visibility.Collapsed;
                lblGalleryCode.Visibility = Visibility.Collapsed;
                cbGalleryCode.Visibility = Visibility.Collapsed;
                lblPersonalPin.Visibility = Visibility.Collapsed;
                cbPersonalPin.Visibility = Visibility.Collapsed;
                lblStudioRef.Visibility = Visibility.Collapsed;
                cbStudioRef.Visibility = Visibility.Collapsed;
                lblSeniorDbOnly.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The unchecked state is the mirror image: the uniform, height and position fields
                // are hidden, and the gallery code, personal pin and studio ref group is shown.
                lblUniform.Visibility = Visibility.Collapsed;
                cbUniform.Visibility = Visibility.Collapsed;
                lblHeight.Visibility = Visibility.Collapsed;
                cbHeight.Visibility = Visibility.Collapsed;
                lblPosition.Visibility = Visibility.Collapsed;
                cbPosition.Visibility = Visibility.Collapsed;
                SeniorDatabaseFieldBorrder.Visibility = Visibility.Visible;
                lblGalleryCode.Visibility = Visibility.Visible;
                cbGalleryCode.Visibility = Visibility.Visible;
                lblPersonalPin.Visibility = Visibility.Visible;
                cbPersonalPin.Visibility = Visibility.Visible;
                lblStudioRef.Visibility = Visibility.Visible;
                cbStudioRef.Visibility = Visibility.Visible;
                lblSeniorDbOnly.Visibility = Visibility.Visible;
            }


        }
    }
}
