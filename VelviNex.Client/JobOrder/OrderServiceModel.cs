/*
 * Wraps one JobOrderServiceInfo for binding and exposes its values as properties that raise change
 * notices only when a value actually changes. It also tracks whether the user edited the service's
 * text. Selection and text input are linked: a service counts as selected while its box is checked
 * or its text is non-blank, and unchecking clears the text and disables the box. HasChanges turns
 * true only through ServiceValueText and is never reset here.
 */
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public class OrderServiceModel : BindableBase
    {
        #region Fields

        private JobOrderServiceInfo _jobOrderService;
        /// <summary>
        /// Stays false through construction, so values loaded from the wrapped info don't count as
        /// edits.
        /// </summary>
        private bool _hasChanges;
        private bool _isEnabled;
        private bool _hasValue;
        private bool _enableTextInput;
        /// <summary>
        /// Holds the raw checkbox state. IsSelected also reports true when text exists, so this can
        /// be false while the service shows as selected.
        /// </summary>
        private bool _isSelected;

        #endregion

        #region Constructor

        public OrderServiceModel(JobOrderServiceInfo jobOrderService, bool isEnabled)
        {
            _jobOrderService = jobOrderService;
            _hasChanges = false;

            // Going through the setter raises an IsEnabled notice for true, while false equals the
            // default and raises none.
            IsEnabled = isEnabled;
            // The stored flag starts as the box is shown, so unchecking a service loaded with text
            // still disables its box.
            _enableTextInput = EnableTextInput;
        }

        #endregion

        #region Public Properties

        public bool HasChanges
        {
            get { return _hasChanges; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        public int ServiceId
        {
            get { return _jobOrderService.ServiceId; }
            set
            {
                if (_jobOrderService.ServiceId != value)
                {
                    _jobOrderService.ServiceId = value;
                    OnPropertyChanged("ServiceId");
                }
            }
        }

        public string ServiceDesc
        {
            get { return _jobOrderService.ServiceDesc; }
            set
            {
                if (_jobOrderService.ServiceDesc != value)
                {
                    _jobOrderService.ServiceDesc = value;
                    OnPropertyChanged("ServiceDesc");
                }
            }
        }

        public bool IsTextInput
        {
            get { return _jobOrderService.IsTextInput; }
            set
            {
                if (_jobOrderService.IsTextInput != value)
                {
                    _jobOrderService.IsTextInput = value;
                    OnPropertyChanged("IsTextInput");
                }
            }
        }

        public string DisplayDesc
        {
            get { return _jobOrderService.DisplayDesc; }
            set
            {
                if (_jobOrderService.DisplayDesc != value)
                {
                    _jobOrderService.DisplayDesc = value;
                    OnPropertyChanged("DisplayDesc");
                }
            }
        }

        public string ServiceValueText
        {
            get { return _jobOrderService.ServiceValueText; }
            set
            {
                if (_jobOrderService.ServiceValueText != value)
                {
                    _jobOrderService.ServiceValueText = value;
                    OnPropertyChanged("ServiceValueText");
                    // Flagged after the notice and only on a real change, so setting the same text
                    // again leaves HasChanges false.
                    _hasChanges = true;
                }
            }
        }

        public int? JobOrderServicesId
        {
            get { return _jobOrderService.JobOrderServicesId; }
            set
            {
                if (_jobOrderService.JobOrderServicesId != value)
                {
                    _jobOrderService.JobOrderServicesId = value;
                    OnPropertyChanged("JobOrderServicesId");
                }
            }
        }

        public string CheckBoxName
        {
            // Builds a per-service control name: for example, ServiceId 12 gives
            // "CheckBoxName_12". It follows ServiceId but raises no change notice of its own.
            get { return string.Format("CheckBoxName_{0}", _jobOrderService.ServiceId); }
        }

        public string TextBoxName
        {
            get { return string.Format("TextBoxName_{0}", _jobOrderService.ServiceId); }
        }

        public bool EnableTextInput
        {
            // The value is derived, not read from _enableTextInput. For example, an unchecked
            // service with text "A" still returns true, while text "  " counts as empty and
            // returns false.
            get
            {
                if (IsSelected)
                {
                    return true;
                }

                if (!string.IsNullOrWhiteSpace(_jobOrderService.ServiceValueText))
                {
                    return true;
                }

                return false;
            }
            // Only updates the stored flag and raises the notice, which prompts bindings to
            // re-read the derived getter.
            set
            {
                if (_enableTextInput != value)
                {
                    _enableTextInput = value;
                    OnPropertyChanged("EnableTextInput");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                if (_isSelected)
                {
                    return true;
                }

                if (!string.IsNullOrWhiteSpace(_jobOrderService.ServiceValueText))
                {
                    return true;
                }

                return false;
            }
            set
            {
                // _isSelected is updated first, so the EnableTextInput notices below read the new
                // selection.
                _isSelected = value;
                // Checking just enables the box and keeps any text.
                if (value)
                {
                    EnableTextInput = true;
                }
                else
                {
                    // Clearing the text before disabling matters, because with text left in place
                    // both getters would still report true. Clearing non-empty text also sets
                    // HasChanges.
                    ServiceValueText = string.Empty;
                    EnableTextInput = false;
                }
            }
        }

        #endregion
    }
}
