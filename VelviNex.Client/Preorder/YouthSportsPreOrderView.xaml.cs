/*
 * Code-behind for the youth-sports preorder window. The constructor resolves its view model as the
 * DataContext and limits the shoot-date calendar to start five days from now and the last-order
 * calendar forty-five days from now. On Loaded it seeds the current preorder's dates with the same
 * offsets, passes on the database flag and loads schools into the Databases control.
 */
using VelviNex.Client.Core;
using VelviNex.Entities;

using System;
using System.Windows;
using System.Windows.Controls;

namespace VelviNex.Client.Preorder
{
    /// <summary>
    /// Interaction logic for YouthSportsPreOrderView.xaml
    /// </summary>
    public partial class YouthSportsPreOrderView
    {
        private YouthSportsPreorderViewModel _viewModel;
        private bool _isPreOrderWithDatabase = true;

        public YouthSportsPreOrderView()
        {
            InitializeComponent();
            DataContext = App.Resolve<YouthSportsPreorderViewModel>();
            ShootDatePicker.DisplayDate = DateTime.Now.AddDays(5);
            // DisplayDateStart stops the calendar from navigating before this moment. It is
            // computed once, when the view is built.
            ShootDatePicker.DisplayDateStart = DateTime.Now.AddDays(5);
            LastDateToOrderDatePicker.DisplayDate = DateTime.Now.AddDays(45);
            LastDateToOrderDatePicker.DisplayDateStart = DateTime.Now.AddDays(45);

            
        }

        public void SetDatabaseFlag(bool isPreOrderWithDatabase)
        {
            _isPreOrderWithDatabase = isPreOrderWithDatabase;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _viewModel = DataContext as YouthSportsPreorderViewModel;

            if (_viewModel == null) return;

            // Each DateTime.Now call carries the current time of day, so the seeded dates include
            // a time part. They are read at load, slightly later than the picker limits set in the
            // constructor.
            _viewModel.CurrentPreOrder.ShootDate = DateTime.Now.AddDays(5);
            _viewModel.CurrentPreOrder.LastOrderDate = DateTime.Now.AddDays(45);

            // Set after the dates are seeded and before LoadSchools runs, so the flag from
            // SetDatabaseFlag must be applied before Loaded fires.
            _viewModel.IsPreOrderJobWithDatabase = _isPreOrderWithDatabase;

            _viewModel.LoadSchools(Databases);
        }
    }
}
