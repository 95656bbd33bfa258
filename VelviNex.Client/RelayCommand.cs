/*
 * Adapts a typed delegate to WPF's ICommand: Execute casts the parameter to T and calls the
 * action, and CanExecute uses the optional predicate or else reports true whenever an action is
 * set.
 */
using System;
using System.Windows.Input;

namespace VelviNex.Client
{
    public class RelayCommand<T> : ICommand
    {
        private Action<T> _executeMethod;
        private Func<T, bool> _canExecuteMethod;

        /// <summary>
        /// Starts with an empty handler and is never raised here, so bound controls never re-query
        /// CanExecute.
        /// </summary>
        public event EventHandler CanExecuteChanged = (sender, e) => { };

        public RelayCommand(Action<T> executeMethod)
        {
            this._executeMethod = executeMethod;
        }

        public RelayCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this._executeMethod = executeMethod;
            this._canExecuteMethod = canExecuteMethod;
        }

        bool ICommand.CanExecute(object parameter)
        {
            if (_canExecuteMethod != null)
            {
                T tparm = (T)parameter;
                return _canExecuteMethod(tparm);
            }
            if (_executeMethod != null)
            {
                return true;
            }
            return false;
        }

        void ICommand.Execute(object parameter)
        {
            if (_executeMethod != null)
                _executeMethod((T)parameter);
        }
    }
}
