using System.Reflection;
using System.Windows;
using VelviNex.Client.Login;

namespace VelviNex.Client
{
    /// <summary>
    /// The shell: the menus, the signed-in user, the version and the open job's view. Asks for the
    /// sign-in once it is loaded.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly MainWindowViewModel _viewModel;

        public MainWindow()
        {
            InitializeComponent();
            _viewModel = new MainWindowViewModel();
            DataContext = _viewModel;
            VersionNumber.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var loginView = new LoginView();
            loginView.ShowDialog();
            _viewModel.StartupLogin(loginView);
        }
    }
}
