/*
 * View model for the login dialog. It prefills the user name from the configuration store, and its
 * Login command checks the name and password through the authentication proxy. On success it marks
 * the model authenticated, stores the user name back in configuration and closes the window passed
 * as the command parameter with a true DialogResult. On failure it warns and leaves the window
 * open, and Cancel closes the window with a false result.
 */
namespace VelviNex.Client.Login
{
    using System.Windows;
    using VelviNex.Client.Contracts;
    using VelviNex.Client.Core;
    using VelviNex.Core.Common.Configuration;

    public class LoginViewModel : BindableBase
    {
        private readonly IMessageBoxService _messageBoxService;
        private bool _isAuthenticated;
        private string _username;
        private string _password;

        public bool IsAuthenticated
        {
            get
            {
                return _isAuthenticated;
            }
            set
            {
                SetProperty(ref _isAuthenticated, value);
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                SetProperty(ref _username, value);
            }
        }

        public string UserPassword
        {
            get
            {
                return _password; 
            }
            set
            {
                SetProperty(ref _password, value);
            }
        }

        public RelayCommand<Window> LoginCommand { get; private set; }
        public RelayCommand<Window> CancelLoginCommand { get; private set; }

        public LoginViewModel()
        {
            LoginCommand = new RelayCommand<Window>(OnLoginCommand);
            CancelLoginCommand = new RelayCommand<Window>(OnCancelLoginCommand);
            _messageBoxService = App.Resolve<IMessageBoxService>();
            // Reads the name stored by the last successful login.
            Username = Configurator.Instance["userName"]; //restore the username
        }

        private void OnCancelLoginCommand(Window window)
        {
            if (window != null)
            {
                window.DialogResult = false;
            }

            if (window != null)
                window.Close();
        }

        private void OnLoginCommand(Window window)
        {
            var proxy = App.Resolve<IAuthenticationProxyContract>();
            // UserPassword stays null until the view's PasswordBox reports a change.
            if (proxy.Login(Username, UserPassword))
            {
                if (window != null)
                {
                    window.DialogResult = true;
                }
                IsAuthenticated = true;
                Configurator.Instance["userName"] = Username; //store the username
                Configurator.Instance.Save();
                if (window != null)
                {
                    window.Close();
                }
            }
            else
            {
                _messageBoxService.Warning("Invalid user name or password.");
            }
        }

        /// <summary>
        /// Marks the model authenticated without going through the proxy.
        /// </summary>
        public void Authenticate()
        {
            IsAuthenticated = true;
        }

    }
}
