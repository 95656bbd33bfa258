/*
 * Lets the user search a set of students by first name, last name or student id, then either jump
 * to one of the chosen student's entered sequences or pick that student's record for insertion. On
 * Loaded the view model is linked to the two list boxes, and Find filters the student list through
 * it. The caller reads Result, ChosenSequence and TargetRecord after the window closes.
 */
using System.Windows;
using VelviNex.Entities;

namespace VelviNex.Client.School
{
    using SubjectData = VelviNex.Entities.SubjectData;

    public partial class StudentLookup : Window
    {
        /// <summary>
        /// Only the Go To Record, Insert and Cancel handlers set this, so closing the window
        /// another way leaves it at its default.
        /// </summary>
        public StudentLookupResult Result;
        /// <summary>
        /// Stays -1 unless Go To Record succeeds.
        /// </summary>
        public int ChosenSequence = -1;
        /// <summary>
        /// Set only by Insert; it is null if the selected item is not a SubjectData.
        /// </summary>
        public SubjectData TargetRecord;

        public StudentLookup()
        {
            InitializeComponent();
            LastName.Focus();
        }


        private void GoToRecordClick(object sender, System.EventArgs e)
        {
            // With no sequences listed, the click does nothing and the window stays open.
            if (FoundSequences.Items.Count > 0)
            {
                // The user's selection is kept; with none, the first sequence is taken.
                if (FoundSequences.SelectedItem == null) FoundSequences.SelectedIndex = 0; //if found sequneces is set
                if (FoundSequences.SelectedItem != null)
                {
                    // A non-int item yields 0, not the -1 default.
                    ChosenSequence = (FoundSequences.SelectedItem as int?).GetValueOrDefault();
                    Result = StudentLookupResult.GoToRecord;
                    Close();
                }
            }
        }
        private void InsertClick(object sender, System.EventArgs e)
        {
            // Insert does nothing until a student is selected.
            if (AllStudents.SelectedItem != null)
            {
                Result = StudentLookupResult.InsertChosenRecord;
                TargetRecord = AllStudents.SelectedItem as SubjectData;
                Close();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as StudentLookupViewModel)?.Link(AllStudents, FoundSequences);
            LastName.Focus();
        }

        private void FindStudent_OnClick(object sender, RoutedEventArgs e)
        {
            (DataContext as StudentLookupViewModel)?.Filter(FirstName.Text, LastName.Text, StudentId.Text);
            // Focusing the student list makes Insert the default button, so pressing Enter next
            // inserts the first match.
            if (AllStudents.HasItems)
            {
                AllStudents.SelectedIndex = 0;
                FoundSequences.SelectedIndex = 0;
                AllStudents.Focus();
            }
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            Result = StudentLookupResult.Cancel;
            Close();
        }

        /// <summary>
        /// While a search box has focus, Enter runs Find; while the student list has focus, Enter
        /// runs Insert.
        /// </summary>
        private void LastName_OnGotFocus(object sender, RoutedEventArgs e)
        {
            Insert.IsDefault = false;
            FindStudent.IsDefault = true;
        }

        private void StudentList_OnGotFocus(object sender, RoutedEventArgs e)
        {
            Insert.IsDefault = true;
            FindStudent.IsDefault = false;
        }

        private void FirstName_OnGotFocus(object sender, RoutedEventArgs e)
        {
            Insert.IsDefault = false;
            FindStudent.IsDefault = true;
        }

        private void StudentId_OnGotFocus(object sender, RoutedEventArgs e)
        {
            Insert.IsDefault = false;
            FindStudent.IsDefault = true;
        }

        private void AllStudents_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // After a new student is picked, the first of its entered sequences is preselected.
            FoundSequences.SelectedIndex = 0;
        }
    }
}
