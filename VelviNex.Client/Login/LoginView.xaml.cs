/*
 * Login window code-behind that creates its own LoginViewModel as DataContext. On each change it
 * copies the PasswordBox text into the model's UserPassword, because a WPF PasswordBox's Password
 * cannot be data-bound.
 */
namespace VelviNex.Client.Login
{
    using System.Windows;

    public partial class LoginView
    {
        public LoginViewModel LoginViewModel { get; set; }

        public LoginView()
        {
            InitializeComponent();
            // The Login button binds to this view model, and StartupLogin reads it back.
            DataContext = LoginViewModel = new LoginViewModel();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.LoginViewModel = DataContext as LoginViewModel;
            if (LoginViewModel != null)
            {
                LoginViewModel.UserPassword = ((System.Windows.Controls.PasswordBox) sender).Password;
            }
        }
    }
}
