using System.Windows;
using System.Windows.Controls;

namespace VelviNex.Client.SubjectData
{
    /// <summary>
    /// Lists the students of a chosen school for editing; DataContext is a SubjectDataViewModel.
    /// </summary>
    public partial class SubjectDataView : Window
    {
        public SubjectDataView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The ids are shown but not editable, since a save finds the record by its id.
        /// </summary>
        private void Students_OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyName == "SubjectInfoId" || e.PropertyName == "SchoolId")
                e.Column.IsReadOnly = true;
        }

        /// <summary>
        /// The row being edited is committed first, so the save sends what the grid shows.
        /// </summary>
        private void Save_OnClick(object sender, RoutedEventArgs e)
        {
            Students.CommitEdit(DataGridEditingUnit.Row, true);
            (DataContext as SubjectDataViewModel)?.Save();
        }

        /// <summary>
        /// A pending edit is dropped first: the grid does not let a row under edit be removed.
        /// </summary>
        private void Delete_OnClick(object sender, RoutedEventArgs e)
        {
            Students.CancelEdit(DataGridEditingUnit.Row);
            (DataContext as SubjectDataViewModel)?.Delete();
        }
    }
}
