/*
 * Drives the import of a delimited text file of subjects for a school. FileFound reads the file,
 * using the chosen header and delimiter settings, into Data and fills the mapping combo boxes; the
 * view must supply these through AllComboBoxes before any file is read. comboBox_SelectionChanged
 * keeps each file column selectable in only one combo box, and MatchFileHeaderToFields preselects
 * columns by name. Subjects and school fields are queued one at a time and sent in a single proxy
 * call by SaveImports and SaveFields. Schools are created directly, and deleted on a background
 * worker while a modal progress window blocks the caller.
 */
using HardcodedLookups = VelviNex.Business.HardcodedLookups;
using VelviNex.Client.Contracts;
using VelviNex.Client.Core;
using VelviNex.Core.Common.Contracts;
using VelviNex.Core.FileReader;
using VelviNex.Core.FileWriter;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using ImageConn.Entities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Microsoft.Win32;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Image = System.Drawing.Image;
using VelviNex.Client.Reports;


namespace VelviNex.Client.School
{
    using School = VelviNex.Entities.School;
    using SubjectData = VelviNex.Entities.SubjectData;

    //This class holds records until they get saved
    
    public class ImportSchoolDatabaseViewModel : BindableBase
    {
        public ISubjectDataProxyContract SubjectDataProxy;
        private AddEditSchoolViewModel _schoolViewModel;
        private readonly ISchoolDatabaseProxyContract _schoolDatabaseProxy;
        private readonly ISchoolProxyContract _schoolProxy;
        private readonly ISchoolFieldProxyContract _schoolFieldProxy;
        private readonly ITextFileReader _textFileReader;
        private readonly IMessageBoxService _messageBoxService;

        private DataTable _data;
        /// <summary>
        /// Maps each combo box to the file columns it may still offer; rebuilt on every selection
        /// change.
        /// </summary>
        private Dictionary<ComboBox, List<string>> RemainingFields = new Dictionary<ComboBox, List<string>>();
        public List<string> ColumnNames;
        List<SchoolField> CurrentSchoolFields;
        private List<SubjectData> imports = new List<SubjectData>();
        /// <summary>
        /// Set by the view before FileFound; the second one switches the delimiter from tab to
        /// comma.
        /// </summary>
        public bool FileStartsWithHeaders, FileCommaDelemited;
        private ITextReaderConverter _textFileConverter;
        /// <summary>
        /// Shared by DeleteSchool and its completion handler: the handler closes this window and
        /// records the outcome, which DeleteSchool reads after ShowDialog returns.
        /// </summary>
        private ProgressWindow _progressWindow;
        private bool _schoolDeleted;

        public DataTable Data
        {
            get { return _data; }
            set
            {
                SetProperty(ref _data, value, "Data");
            }
        }
        public List<ComboBox> AllComboBoxes { get; internal set; }

        public ImportSchoolDatabaseViewModel()
        {
            SubjectDataProxy = App.Resolve<ISubjectDataProxyContract>();
            _schoolDatabaseProxy = App.Resolve<ISchoolDatabaseProxyContract>();
            _schoolViewModel = App.Resolve<AddEditSchoolViewModel>();
            _textFileReader = App.Resolve<ITextFileReader>();
            _textFileConverter = App.Resolve<ITextReaderConverter>();
            _schoolProxy = App.Resolve<ISchoolProxyContract>();
            _schoolFieldProxy = App.Resolve<ISchoolFieldProxyContract>();
            _messageBoxService = App.Resolve<IMessageBoxService>();
        }

        internal void FileFound(string path)
        {
            char delemiter = '\t';
            if (FileCommaDelemited)
                delemiter = ',';
            _textFileReader.FirstRowIsHeader = FileStartsWithHeaders;
            _textFileReader.Read(path, delemiter);
            Data = _textFileConverter.ConvertToDataTable(_textFileReader);
            // When the table is null the warning is shown, but the method still takes ColumnNames
            // from the converter and resets and matches the combo boxes.
            if (Data == null)
            {
                _messageBoxService.Warning("This file is imperfect! There's probably an extra comma somewhere. Can't import.");
            }

            ColumnNames = _textFileConverter.ColumnNames;

            clearFields();

            MatchFileHeaderToFields();
        }
        internal void loadSchools(ListBox schools)
        {
            IEnumerable<School> schoolsUnassocWithDatabases = _schoolProxy.GetForAccount(false);

            foreach (School thisSchool in schoolsUnassocWithDatabases)
            {
                schools.Items.Add(thisSchool);
            }
        }
        internal void DequeueImports()
        {
            // Assigns a new list rather than clearing the old one, starting an empty batch.
            imports = new List<SubjectData>();
        }
        internal void EnqueueImport(SubjectData thisSubject)
        {
            imports.Add(thisSubject);
        }
        internal int SaveImports()
        {
            // The whole batch goes in one call; if Import throws, the batch is kept because the
            // reset below is skipped.
            int result = _schoolDatabaseProxy.Import(imports);

            DequeueImports();

            return result;
        }

        public void clearFields()
        {
            foreach (ComboBox cb in AllComboBoxes)
            {
                // Every combo box shares the same ColumnNames list here; comboBox_SelectionChanged
                // gives each box its own copy before removing entries, so the shared list is never
                // changed.
                RemainingFields[cb] = ColumnNames;

                cb.SelectedIndex = -1;
                cb.ItemsSource = RemainingFields[cb];
            }
        }
        internal void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Holds each combo box's choice, or null for none. sender and e are unused, which lets
            // MatchFileHeaderToFields call this method with nulls.
            List<string> usedValues = new List<string>();
            foreach (ComboBox cb in AllComboBoxes)
            {
                usedValues.Add(cb.SelectedItem as string);
            }

            foreach (ComboBox cb in AllComboBoxes)
            {
                // Example: with columns First, Last and Grade, box A on First, box B on Last and
                // box C empty, the result is A [First, Grade], B [Last, Grade] and C [Grade]. A
                // box keeps its own choice because that value is skipped during removal.
                RemainingFields[cb] = new List<string>(ColumnNames);
                foreach (string usedValue in usedValues)
                {
                    if (usedValue != cb.SelectedItem as string)
                        RemainingFields[cb].Remove(usedValue);
                }
                cb.ItemsSource = RemainingFields[cb];
            }
        }
        internal int CreateSchool(School sch)
        {
            return _schoolProxy.Save(sch);
        }

        /// <summary>
        /// ShowDialog blocks until the worker's completion handler closes the window, so this call
        /// returns only after the delete has finished; false when it failed.
        /// </summary>
        internal bool DeleteSchool(School school)
        {
            _progressWindow = new ProgressWindow();

            BackgroundWorker _currentWorker = new BackgroundWorker();
            _currentWorker.DoWork += new DoWorkEventHandler(DeleteSchoolDoWork);
            _currentWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DeleteSchoolRunWorkerCompleted);
            _currentWorker.RunWorkerAsync(school);

            _progressWindow.ShowDialog();
            return _schoolDeleted;
        }
        private void DeleteSchoolRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _progressWindow.Close();
            // An exception thrown by Delete on the worker thread arrives here as e.Error. The flag
            // is set after Close, yet before DeleteSchool reads it, because ShowDialog returns
            // only after this handler finishes on the UI thread.
            _schoolDeleted = e.Error == null;
            if (!_schoolDeleted)
            {
                _messageBoxService.Error(e.Error);
            }
        }
        private void DeleteSchoolDoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread.
            _schoolProxy.Delete(e.Argument as School);
        }


        internal void DequeueFields()
        {
            // Must run before EnqueueField, because this list starts out null.
            CurrentSchoolFields = new List<SchoolField>();
        }
        internal void EnqueueField(string fieldName, School school)
        {
            SchoolField newField = new SchoolField();
            newField.Active = true;
            newField.SchoolId = school.SchoolId;
            // The field name must match a lookup FieldName exactly, including case; if nothing
            // matches, First throws InvalidOperationException.
            newField.FieldId = HardcodedLookups.Fields.Instance.Repository.
                Where(f => f.FieldName == fieldName).First().FieldId;
            CurrentSchoolFields.Add(newField);
        }
        internal void SaveFields()
        {
            // Replaces the queue with the list the proxy returns.
            CurrentSchoolFields = _schoolFieldProxy.Save(CurrentSchoolFields);
        }
        internal void MatchFileHeaderToFields()
        {
            foreach (string thisColumn in ColumnNames)
            {
                foreach (ComboBox cb in AllComboBoxes)
                {
                    // Example: the column "First Name" becomes "firstname", which the lowercased
                    // box name "cbfirstname" contains. A bare "Name" column would be contained in
                    // both the first-name and last-name box names. Every box is checked against
                    // every column, so a later match overwrites an earlier one.
                    string thisComparableColumn = thisColumn.Replace(" ", "").ToLower();
                    string cleanedCbName = cb.Name.ToLower();
                    if (cleanedCbName.Contains(thisComparableColumn))
                    {
                        cb.Text = thisColumn;
                        comboBox_SelectionChanged(null, null);
                    }
                    else
                    {
                        // Abbreviated headers such as "DOB" or "fname" are matched here by exact
                        // combo box name. These branches set only Text, without the selection
                        // refresh that the substring match runs.
                        if (cleanedCbName == "cbfirstname" && thisComparableColumn == "fname")
                            cb.Text = thisColumn;
                        if (cleanedCbName == "cblastname" && thisComparableColumn == "lname")
                            cb.Text = thisColumn;
                        if (cleanedCbName == "cbaddress" && thisComparableColumn == "addr")
                            cb.Text = thisColumn;
                        if (cleanedCbName == "cbgrade" && thisComparableColumn == "grd")
                            cb.Text = thisColumn;
                        if (cleanedCbName == "cbdateofbirth" && thisComparableColumn == "birthdate")
                            cb.Text = thisColumn;
                        if (cleanedCbName == "cbdateofbirth" && thisComparableColumn == "dob")
                            cb.Text = thisColumn;
                        if (cleanedCbName == "cbposition" && thisComparableColumn == "posplayed")
                            cb.Text = thisColumn;
                    }
                }
            }
        }
    }
}
