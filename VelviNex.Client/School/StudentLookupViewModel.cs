/*
 * Lets a user look up students among the keys of EnteredSubjects. Link fills one list box with
 * them and wires its selection so that the second list box shows the integers stored for the
 * selected student; Filter narrows the first list. EnteredSubjects must be set before Link is
 * called, and Link must run before Filter or any selection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using VelviNex.Entities;

namespace VelviNex.Client.School
{
    using SubjectData = VelviNex.Entities.SubjectData;

    internal class StudentLookupViewModel : BindableBase
    {
        private ListBox _studentsListing;
        private ListBox _foundSequences;
        public Dictionary<SubjectData,List<int>> EnteredSubjects { get; internal set; }
        private List<SubjectData> _allStudents;
        
        internal void Link(ListBox allStudents, ListBox foundSequences)
        {
            _studentsListing = allStudents;
            _foundSequences = foundSequences;

            // A snapshot of the keys; later changes to EnteredSubjects are not reflected in the
            // listing or in Filter.
            _allStudents = new List<SubjectData>(EnteredSubjects.Keys);

            _studentsListing.ItemsSource = _allStudents;

            _studentsListing.SelectionChanged += StudentsListingSelectionChanged;

        }

        private void StudentsListingSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var selectedStudent = _studentsListing.SelectedItem as SubjectData;
            if (selectedStudent != null)
            {
                // Matches by SubjectInfoId, so when two keys share an id, the first key's list is
                // shown.
                var foundSubject = EnteredSubjects.Keys.First(s => s.SubjectInfoId == selectedStudent.SubjectInfoId);
                // Shown as a new collection, so the list box never holds the dictionary's own
                // list.
                _foundSequences.ItemsSource = new System.Collections.ObjectModel.ObservableCollection<int>(EnteredSubjects[foundSubject]);
            }
            else
            {
                _foundSequences.ItemsSource = null;
            }
        }

        /// <summary>
        /// Empty or whitespace criteria match all records. The others are case-insensitive prefix
        /// matches, and all given criteria must hold; a record with no value there does not match.
        /// </summary>
        internal void Filter(string firstName, string lastName, string studentId)
        {
            // The query is lazy and runs when the list box enumerates it. Example: firstName "jo"
            // with lastName " " matches "John" and "joanna", but not a record whose FirstName is
            // null.
            _studentsListing.ItemsSource =
                _allStudents.Where(
                    s =>
                        (string.IsNullOrWhiteSpace(firstName) ||
                         s.FirstName?.StartsWith(firstName, System.StringComparison.CurrentCultureIgnoreCase) == true) &&
                        (string.IsNullOrWhiteSpace(lastName) ||
                         s.LastName?.StartsWith(lastName, System.StringComparison.CurrentCultureIgnoreCase) == true) &&
                        (string.IsNullOrWhiteSpace(studentId) ||
                         s.StudentId?.StartsWith(studentId, System.StringComparison.CurrentCultureIgnoreCase) == true));
        }
    }
}
