/*
 * Ties an order view model's load and unload hooks to the view's lifetime and initializes it when
 * constructed.
 */
using System.Windows;
using System.Windows.Controls;
using VelviNex.Client.Core;

namespace VelviNex.Client.Job {
    public partial class OrderView {
        public OrderView() {
            InitializeComponent();
            // Uses the view model already in DataContext if one is there, otherwise resolves one
            // from the app container.
            var viewModel = this.DataContext as OrderViewModel ?? App.Resolve<OrderViewModel>();
            this.Loaded += (s, e) => viewModel.OnLoaded();
            this.Unloaded += (s, e) => viewModel.OnUnloaded();
            viewModel.Initialize(291648);
        }
    }
}
