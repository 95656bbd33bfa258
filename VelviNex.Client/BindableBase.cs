using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace VelviNex.Client
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the views' bindings.
    /// </summary>
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the field and raises PropertyChanged, only when the value changes.
        /// </summary>
        protected bool SetProperty<T>(ref T member, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(member, value))
                return false;
            member = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// An empty name tells the views that every property changed.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
