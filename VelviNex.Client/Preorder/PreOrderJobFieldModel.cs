/*
 * Exposes a pre-order job field entity to a bindable view. Each property reads straight from the
 * wrapped entity. Each setter compares the incoming value with the entity's current one, writes
 * it, notifies under the model's own property name and flags the model as changed. Only the entity
 * reference and the change flag are kept. So the entity always holds the current values, and
 * HasChanges records only that some setter saw a different value since construction. Setting a
 * value back to its original still leaves the flag true.
 */
namespace VelviNex.Client.Preorder
{
    using Client;
    using VelviNex.Entities;

    /// <summary>
    /// Wraps a PreOrderJobField for binding; setters write through to the wrapped entity and raise
    /// change only when the value differs.
    /// </summary>
    public class PreOrderJobFieldModel : BindableBase
    {
        /// <summary>
        /// Never reassigned after construction; a null entity would make every getter and setter
        /// throw a NullReferenceException on first use.
        /// </summary>
        private PreOrderJobField _preOrderJobField;
        /// <summary>
        /// Set false at construction and true by any setter that changes a value.
        /// </summary>
        private bool _hasChanges;

        /// <summary>
        /// Shares the passed entity rather than copying it, so edits here change the caller's
        /// object.
        /// </summary>
        public PreOrderJobFieldModel(PreOrderJobField preOrderJobField)
        {
            this._preOrderJobField = preOrderJobField;
            this._hasChanges = false;
        }

        /// <summary>
        /// Read-only and never cleared in this class, so once true it stays true for the life of
        /// this model.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return this._hasChanges;
            }
        }
        public int PreOrderJobFieldId
        {
            get { return _preOrderJobField.PreOrderJobFieldId; }
            set
            {
                // Example: setting 5 when the entity already holds 5 skips the write, the notice
                // and the flag, so rebinding the same value does not mark the model dirty.
                if (value != _preOrderJobField.PreOrderJobFieldId)
                {
                    // The entity is written before the notice, so a handler reading the property
                    // sees the new value. The flag is set after the notice, so a handler reading
                    // HasChanges during the first change still sees false.
                    _preOrderJobField.PreOrderJobFieldId = value;
                    OnPropertyChanged("PreOrderJobFieldId");
                    _hasChanges = true;

                }
            }
        }

        /// <summary>
        /// The entity member behind it is PreOrderId, but the change notice carries the model's
        /// name PreOrderdId, which is the name bindings see.
        /// </summary>
        public int PreOrderdId
        {
            get { return _preOrderJobField.PreOrderId; }
            set
            {
                if (value != _preOrderJobField.PreOrderId)
                {
                    _preOrderJobField.PreOrderId = value;
                    OnPropertyChanged("PreOrderdId");
                    _hasChanges = true;
                }
            }
        }

        public string PreOrderJobType
        {
            get { return _preOrderJobField.PreOrderJobType; }
            set
            {
                // String == compares by value, so equal text in a different instance is not a
                // change, while null and an empty string count as different.
                if (value != _preOrderJobField.PreOrderJobType)
                {
                    _preOrderJobField.PreOrderJobType = value;
                    OnPropertyChanged("PreOrderJobType");
                    _hasChanges = true;
                }
            }
        }

        public string DisplayName
        {
            get { return _preOrderJobField.DisplayName; }
            set
            {
                if (value != _preOrderJobField.DisplayName)
                {
                    _preOrderJobField.DisplayName = value;
                    OnPropertyChanged("DisplayName");
                    _hasChanges = true;
                }
            }
        }

        /// <summary>
        /// Backed by the entity's PropertyName; the change notice carries ProperityName.
        /// </summary>
        public string ProperityName
        {
            get { return _preOrderJobField.PropertyName; }
            set
            {
                if (value != _preOrderJobField.PropertyName)
                {
                    _preOrderJobField.PropertyName = value;
                    OnPropertyChanged("ProperityName");
                    _hasChanges = true;
                }
            }
        }

        /// <summary>
        /// IsSelected, IsRequired and IsRetained follow the same compare, write, notify, flag order
        /// as the other setters, each naming itself in its notice.
        /// </summary>
        public bool IsSelected
        {
            get { return _preOrderJobField.IsSelected; }
            set
            {
                if (value != _preOrderJobField.IsSelected)
                {
                    _preOrderJobField.IsSelected = value;
                    OnPropertyChanged("IsSelected");
                    _hasChanges = true;
                }
            }
        }

        public bool IsRequired
        {
            get { return _preOrderJobField.IsRequired; }
            set
            {
                if (value != _preOrderJobField.IsRequired)
                {
                    _preOrderJobField.IsRequired = value;
                    OnPropertyChanged("IsRequired");
                    _hasChanges = true;
                }
            }
        }

        public bool IsRetained
        {
            get { return _preOrderJobField.IsRetained; }
            set
            {
                if (value != _preOrderJobField.IsRetained)
                {
                    _preOrderJobField.IsRetained = value;
                    OnPropertyChanged("IsRetained");
                    _hasChanges = true;
                }
            }
        }
    }
}
