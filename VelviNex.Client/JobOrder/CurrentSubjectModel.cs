/*
 * Wraps one SubjectData record as a set of bindable string and int properties and tracks three
 * edit flags: HasChanges, IsEnabled and IsNew. Load swaps in a record, resets the flags and raises
 * a single all-properties notice so the form redraws at once. EnableEdit and EnableNew then switch
 * the form into editing, and each property setter writes straight into the record and raises its
 * own notice. Outside code can read the flags but can only change them through Load, EnableEdit,
 * EnableNew or the property setters.
 */
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;
using System;

namespace VelviNex.Client.JobOrder
{
    using SubjectData = VelviNex.Entities.SubjectData;

    /// <summary>
    /// Bindable view of the subject record being viewed, edited or added; setters write straight
    /// into the wrapped SubjectData.
    /// </summary>
    public class CurrentSubjectModel: BindableBase
    {
        #region Fields
        
        /// <summary>
        /// Backing record for every property below; the constructor and Load both replace a null
        /// with a new SubjectData, so the getters never read through a null here.
        /// </summary>
        private SubjectData _subjectData;
        /// <summary>
        /// Set by EnableEdit, EnableNew and every setter except SubjectInfoId; only Load clears it.
        /// </summary>
        private bool _hasChanges;
        private bool _isEnabled;
        /// <summary>
        /// True only after Load with isManualDataEntry set or after EnableNew; EnableEdit and a
        /// plain Load clear it.
        /// </summary>
        private bool _isNew;
        /// <summary>
        /// An empty property name tells binding listeners that every property changed, so a single
        /// notice refreshes the whole form.
        /// </summary>
        private static readonly string UpdateAll = String.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Starts in the same state as Load(null), with an empty, disabled subject; _hasChanges and
        /// _isNew start false as bool defaults.
        /// </summary>
        public CurrentSubjectModel()
        {
            _subjectData = new SubjectData();
            _isEnabled = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Resets edit state for a new record; a null record gives an empty, disabled subject.
        /// </summary>
        public void Load(SubjectData subjectData, bool isManualDataEntry = false)
        {
            // With a null record the form is blanked rather than left showing the previous
            // subject.
            if (subjectData == null)
            {
                _subjectData = new SubjectData();
                _isEnabled = false;
            }
            else
            {
                _subjectData = subjectData;
                // Only records with a positive SubjectInfoId are enabled for display; an unsaved
                // record (id 0) stays disabled.
                _isEnabled = _subjectData.SubjectInfoId > 0; 
            }

            // A manual-entry load is marked new straight away, without a call to EnableNew, but
            // stays disabled unless the record already has a positive id.
            _isNew = isManualDataEntry ? true : false;
            // Cleared after the record is swapped, so loading alone never counts as a user change.
            _hasChanges = false;

            // Raised only after the record and all three flags are set, so listeners that re-read
            // every property see a consistent state.
            OnPropertyChanged(UpdateAll);
        }

        /// <summary>
        /// Switches to editing an existing record and marks it changed up front, even before any
        /// field is edited.
        /// </summary>
        public void EnableEdit()
        {
            // EnableEdit and EnableNew change only the flags and never touch the record's values.
            _isEnabled = true;
            _isNew = false;
            _hasChanges = true;

            // No notice is raised for HasChanges here, so bindings to it pick up the new value
            // only when they next read it.
            OnPropertyChanged("IsNew");
            OnPropertyChanged("IsEnabled");
        }

        /// <summary>
        /// Like EnableEdit but flags the record as new, which callers can use to choose between
        /// adding and updating.
        /// </summary>
        public void EnableNew()
        {
            _isEnabled = true;
            _isNew = true;
            _hasChanges = true;

            OnPropertyChanged("IsNew");
            OnPropertyChanged("IsEnabled");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Read-only, so the class's own members are its only writers; apart from the
        /// all-properties notice in Load, no notice names it.
        /// </summary>
        public bool HasChanges
        {
            get { return _hasChanges; }
        }

        /// <summary>
        /// False after loading a null or unsaved record until EnableEdit or EnableNew is called.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
        }

        public bool IsNew
        {
            get { return _isNew; }
        }

        public int SubjectInfoId 
        {
            get { return _subjectData.SubjectInfoId; }
            // A new id means a different record, so all properties are refreshed; this setter does
            // not set HasChanges.
            set 
            { 
                // The equality check means that assigning the same id again causes no full
                // refresh.
                if (_subjectData.SubjectInfoId != value)
                {
                    _subjectData.SubjectInfoId = value;

                    OnPropertyChanged(UpdateAll);
                }
            }
        }

        public int RecId
        {
            get { return _subjectData.RecId; }
            set
            {
                // The int setters compare before writing, so assigning the value already held
                // neither notifies nor marks the record changed; for example, setting RecId to 5
                // when it is already 5 does nothing.
                if (_subjectData.RecId != value)
                {
                    _subjectData.RecId = value;

                    OnPropertyChanged("RecId");
                    // The flag is set after the notice, so a handler that runs during
                    // OnPropertyChanged still sees the old HasChanges value, false on a freshly
                    // loaded record.
                    _hasChanges = true;
                }
            }
        }

        public int SchoolId
        {
            get { return _subjectData.SchoolId; } 
            set
            {
                if (_subjectData.SchoolId != value)
                {
                    _subjectData.SchoolId = value;

                    OnPropertyChanged("SchoolId");
                    // SchoolId follows the same compare, write, notify, then flag order as RecId.
                    _hasChanges = true;
                }
            }
        }

        public string FirstName
        {
            get { return _subjectData.FirstName; }
            // String setters notify and mark HasChanges even when the value is unchanged, unlike
            // the int setters above.
            set
            {
                // The value is passed through unchanged, including null or empty strings; any
                // trimming or checking must happen elsewhere.
                _subjectData.FirstName = value;

                OnPropertyChanged("FirstName");
                _hasChanges = true;
            }
        }

        public string LastName
        {
            get { return _subjectData.LastName; }
            set
            {
                _subjectData.LastName = value;

                OnPropertyChanged("LastName");
                _hasChanges = true;
            }
        }

        public string Address
        {
            get { return _subjectData.Address; }
            set
            {
                _subjectData.Address = value;

                OnPropertyChanged("Address");
                _hasChanges = true;
            }
        }

        public string City
        {
            get { return _subjectData.City; }
            set
            {
                _subjectData.City = value;

                OnPropertyChanged("City");
                _hasChanges = true;
            }
        }

        public string State
        {
            get { return _subjectData.State; }
            set
            {
                _subjectData.State = value;

                OnPropertyChanged("State");
                _hasChanges = true;
            }
        }

        public string Zip
        {
            get { return _subjectData.Zip; }
            set
            {
                _subjectData.Zip = value;

                OnPropertyChanged("Zip");
                _hasChanges = true;
            }
        }

        public string Email
        {
            get { return _subjectData.Email; }
            set
            {
                _subjectData.Email = value;

                OnPropertyChanged("Email");
                _hasChanges = true;
            }
        }

        public string StudentId
        {
            get { return _subjectData.StudentId; }
            set
            {
                _subjectData.StudentId = value;

                OnPropertyChanged("StudentId");
                _hasChanges = true;
            }
        }

        public string Grade
        {
            get { return _subjectData.Grade; }
            set
            {
                _subjectData.Grade = value;

                OnPropertyChanged("Grade");
                _hasChanges = true;
            }
        }

        public string Birthdate
        {
            get { return _subjectData.Birthdate; }
            set
            {
                _subjectData.Birthdate = value;

                OnPropertyChanged("Birthdate");
                _hasChanges = true;
            }
        }

        public string Teacher
        {
            get { return _subjectData.Teacher; }
            set
            {
                _subjectData.Teacher = value;

                OnPropertyChanged("Teacher");
                _hasChanges = true;
            }
        }

        public string Homeroom
        {
            get { return _subjectData.Homeroom; }
            set
            {
                _subjectData.Homeroom = value;

                OnPropertyChanged("Homeroom");
                _hasChanges = true;
            }
        }

        public string Phone1
        {
            get { return _subjectData.Phone1; }
            set
            {
                _subjectData.Phone1 = value;

                OnPropertyChanged("Phone1");
                _hasChanges = true;
            }
        }

        public string Phone2
        {
            get { return _subjectData.Phone2; }
            set
            {
                _subjectData.Phone2 = value;
                
                OnPropertyChanged("Phone2");
                _hasChanges = true;
            }
        }

        public string Team
        {
            get { return _subjectData.Team; }
            set
            {
                _subjectData.Team = value;

                OnPropertyChanged("Team");
                _hasChanges = true;
            }
        }

        public string Coach
        {
            get { return _subjectData.Coach; }
            set
            {
                _subjectData.Coach = value;

                OnPropertyChanged("Coach");
                _hasChanges = true;
            }
        }

        public string Town
        {
            get { return _subjectData.Town; }
            set
            {
                _subjectData.Town = value;

                OnPropertyChanged("Town");
                _hasChanges = true;
            }
        }

        public string Custom1
        {
            get { return _subjectData.Custom1; }
            set
            {
                _subjectData.Custom1 = value;

                OnPropertyChanged("Custom1");
                _hasChanges = true;
            }
        }

        public string Custom2
        {
            get { return _subjectData.Custom2; }
            set
            {
                _subjectData.Custom2 = value;

                OnPropertyChanged("Custom2");
                _hasChanges = true;
            }
        }

        public string Custom3
        {
            get { return _subjectData.Custom3; }
            set
            {
                _subjectData.Custom3 = value;

                OnPropertyChanged("Custom3");
                _hasChanges = true;
            }
        }

        public string Custom4
        {
            get { return _subjectData.Custom4; }
            set
            {
                _subjectData.Custom4 = value;

                OnPropertyChanged("Custom4");
                _hasChanges = true;
            }
        }

        public string Uniform
        {
            get { return _subjectData.Uniform; }
            set
            {
                _subjectData.Uniform = value;

                OnPropertyChanged("Uniform");
                _hasChanges = true;
            }
        }

        public string Age
        {
            get { return _subjectData.Age; }
            set
            {
                _subjectData.Age = value;

                OnPropertyChanged("Age");
                _hasChanges = true;
            }
        }

        public string Height
        {
            get { return _subjectData.Height; }
            set
            {
                _subjectData.Height = value;

                OnPropertyChanged("Height");
                _hasChanges = true;
            }
        }

        /// <summary>
        /// The retained-field key "Position" maps to this property's record value, so renaming
        /// either side breaks the carry-over between subjects.
        /// </summary>
        public string PosPlayed
        {
            get { return _subjectData.PosPlayed; }
            set
            {
                _subjectData.PosPlayed = value;

                OnPropertyChanged("PosPlayed");
                _hasChanges = true;
            }
        }

        public string Bats
        {
            get { return _subjectData.Bats; }
            set
            {
                _subjectData.Bats = value;

                OnPropertyChanged("Bats");
                _hasChanges = true;
            }
        }

        public string Throws
        {
            get { return _subjectData.Throws; }
            set
            {
                _subjectData.Throws = value;

                OnPropertyChanged("Throws");
                _hasChanges = true;
            }
        }

        public string League
        {
            get { return _subjectData.League; }
            set
            {
                _subjectData.League = value;

                OnPropertyChanged("League");
                _hasChanges = true;
            }
        }

        /// <summary>
        /// Exposes the int Pose as text for a text box. For example, setting "12" stores 12 and
        /// shows "12", setting "abc" stores 0 and shows empty, and setting "-3" stores -3 but also
        /// shows empty.
        /// </summary>
        public string Pose
        {
            get
            {
                // Zero or negative poses show as an empty box instead of "0".
                if (_subjectData.Pose <= 0)
                {
                    return string.Empty;
                }

                return _subjectData.Pose.ToString();
            }
            // Input that does not parse becomes 0, which the getter then shows as empty; an empty
            // entry therefore clears the pose.
            set
            {
                int pose = 0;
                // The return value is ignored, and TryParse writes 0 into pose when parsing fails,
                // so the starting value plays no part.
                int.TryParse(value, out pose);
                // Negative numbers are stored as parsed, so the record can hold a value that the
                // getter hides.
                _subjectData.Pose = pose;
                
                OnPropertyChanged("Pose");
                // Any assignment marks the record changed, even one that parses to the pose
                // already stored.
                _hasChanges = true;
            }
        }

        /// <summary>
        /// Parent1 and Parent2 follow the same write, notify, flag pattern as the other string
        /// properties.
        /// </summary>
        public string Parent1
        {
            get { return _subjectData.Parent1; }
            set
            {
                _subjectData.Parent1 = value;

                OnPropertyChanged("Parent1");
                _hasChanges = true;
            }
        }

        public string Parent2
        {
            get { return _subjectData.Parent2; }
            set
            {
                _subjectData.Parent2 = value;

                OnPropertyChanged("Parent2");
                _hasChanges = true;
            }
        }
       
        #endregion
    }
}
