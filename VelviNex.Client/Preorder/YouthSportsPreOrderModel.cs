/*
 * Bindable state for one youth-sports preorder: job name, password, town, league, chosen form,
 * shoot date, last order date and shipping fee. Each setter stores the value and raises a
 * property-change notification only when the new value differs from the stored one, so bindings
 * refresh only on real changes. DateFormat is a public constant pattern string kept with the
 * model.
 */
using System;

namespace VelviNex.Client.Preorder
{
    public class YouthSportsPreOrderModel : BindableBase
    {
        private string _jobName;
        private string _jobPassword;
        private string _townName;
        private string _leagueName;
        private string _selectedPreOrderForm;
        /// <summary>
        /// Both DateTime fields hold DateTime.MinValue until set. The youth-sports view assigns
        /// them when it loads.
        /// </summary>
        private DateTime _shootDate;
        private DateTime _lastOrderDate;
        private decimal _shippingFee;

        /// <summary>
        /// Being const, this string is copied into any code that uses it at compile time, so
        /// callers must be rebuilt after it changes.
        /// </summary>
        public const string DateFormat = "MM/DD/YYYY";

        public string JobName
        {
            get { return _jobName; }
            set
            {
                // Strings compare by value here, so setting an equal string raises no
                // notification. The same holds for setting null again when the field is already
                // null.
                if (_jobName != value)
                {
                    _jobName = value;
                    OnPropertyChanged(nameof(JobName));
                }
            }
        }

        public string JobPassword
        {
            get { return _jobPassword; }
            set
            {
                if (_jobPassword != value)
                {
                    _jobPassword = value;
                    OnPropertyChanged(nameof(JobPassword));
                }
            }
        }

        public string TownName
        {
            get { return _townName; }
            set
            {
                if (_townName != value)
                {
                    _townName = value;
                    OnPropertyChanged(nameof(TownName));
                }
            }
        }
        public string LeagueName
        {
            get { return _leagueName; }
            set
            {
                if (_leagueName != value)
                {
                    _leagueName = value;
                    OnPropertyChanged(nameof(LeagueName));
                }
            }
        }
        public string SelectedPreOrderForm
        {
            get { return _selectedPreOrderForm; }
            set
            {
                if (_selectedPreOrderForm != value)
                {
                    _selectedPreOrderForm = value;
                    OnPropertyChanged(nameof(SelectedPreOrderForm));
                }
            }
        }

        public DateTime ShootDate
        {
            get { return _shootDate; }
            set
            {
                // DateTime equality compares ticks only, so two values at the same instant but
                // with different Kind count as equal and raise no notification.
                if (_shootDate != value)
                {
                    _shootDate = value;
                    OnPropertyChanged(nameof(ShootDate));
                }

            }
        }

        public DateTime LastOrderDate
        {
            get { return _lastOrderDate; }
            set
            {
                if (_lastOrderDate != value)
                {
                    _lastOrderDate = value;
                    OnPropertyChanged(nameof(LastOrderDate));
                }

            }
        }

        public decimal ShippingFee
        {
            get => _shippingFee;
            set
            {
                // Decimal equality ignores scale: with the fee at 5.0, setting 5.00 returns here,
                // and the stored 5.0 keeps its original scale.
                if (_shippingFee == value) return;
                _shippingFee = value;
                OnPropertyChanged(nameof(ShippingFee));
            }
        }
    }
}
