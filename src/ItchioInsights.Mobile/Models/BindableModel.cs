/*
 * Base class for bindable models. Subclass setters route through SetProperty, which stores the
 * value, runs an optional callback and then raises PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ItchioInsights.Models
{
    public class BindableModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The value is assigned even when it is unchanged, so listeners are notified on every set.
        /// The result is always true.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "",
            System.Action onChanged = null)
        {
            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
