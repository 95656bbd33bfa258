/*
 * Code-behind for a preorder window. The constructor resolves a PreorderViewmodel from the
 * container as the DataContext. A caller may set the database flag, and on Loaded the view model
 * loads schools into the Schools control and the price sheets, gets the flag, and focus moves to
 * SchoolName. The flag must be set before Loaded to reach the view model.
 */
using VelviNex.Client.Core;
using VelviNex.Client.Properties;
using VelviNex.Entities;
using System.Windows;
using System.Windows.Controls;

namespace VelviNex.Client.Preorder
{
    /// <summary>
    /// Interaction logic for PreorderView.xaml
    /// </summary>
    public partial class PreorderView
    {
        private PreorderViewmodel _viewModel;
        /// <summary>
        /// Defaults to true, so a view shown without calling SetDatabaseFlag runs in database mode.
        /// </summary>
        private bool _isPreOrderWithDatabase = true;

        public PreorderView()
        {
            InitializeComponent();
            DataContext = App.Resolve<PreorderViewmodel>();
        }

        public void SetDatabaseFlag(bool isPreOrderWithDatabase)
        {
            _isPreOrderWithDatabase = isPreOrderWithDatabase;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = DataContext as PreorderViewmodel;

            // If DataContext is not a PreorderViewmodel, nothing is loaded and focus is not moved.
            if (_viewModel == null) return;

            _viewModel.LoadSchools(Schools);
            _viewModel.LoadPriceSheets();
            _viewModel.IsPreOrderJobWithDatabase = _isPreOrderWithDatabase;

            SchoolName.Focus();
        }
    }
}
