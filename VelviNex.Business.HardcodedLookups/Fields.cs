/*
 * Supplies a fixed in-memory list of 35 field definitions, each with an id, a name, a display
 * title, a display order and Event, Underclass and Sports flags. The private constructor builds
 * the list the first time Instance is read, and callers reach it only through Repository, which
 * wraps it read-only. Nothing changes the list after construction, so every caller of Instance
 * reads the same entries in the same order.
 */
using System.Collections.Generic;
using VelviNex.Entities;

namespace VelviNex.Business.HardcodedLookups
{
    public class Fields
    {
        #region Singleton Instance

        /// <summary>
        /// Shared singleton, null until Instance is first read; after that it holds the one object
        /// and is never reset.
        /// </summary>
        private static Fields _instance;

        /// <summary>
        /// Backing list, assigned only in the constructor; readonly fixes the reference, while
        /// Repository keeps callers from adding or removing entries.
        /// </summary>
        private readonly List<Field> _simulatedRepository;

        public IList<Field> Repository
        {
            // AsReadOnly returns a new wrapper over the same list on each read, not a copy, so
            // Add, Remove or index assignment through it throw NotSupportedException.
            get { return _simulatedRepository.AsReadOnly(); }
        }

        /// <summary>
        /// Private, so Instance is the only way to reach the data.
        /// </summary>
        private Fields()
        {
            // Each entry's Order equals its index, 0 to 34, while FieldId jumps from 1034 (Title,
            // Order 31) to 1043 (GalleryCode, Order 32), so FieldId is not a position. Address
            // through Homeroom set only Underclass, and Team through League set only Sports.
            // FirstName, LastName and every entry from Custom1 on set all three flags, and any
            // flag left out keeps the Field default. "DateOfBirth" here is the name
            // FieldNameInconsistencies returns for "Birthdate".
            _simulatedRepository = new List<Field>
            {
                new Field { FieldId = 1003, FieldName = "FirstName", FieldTitle = "First Name", Order = 0, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1004, FieldName = "LastName", FieldTitle = "Last Name", Order = 1, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1005, FieldName = "Address", FieldTitle = "Address", Order = 2, Underclass = true},
                new Field { FieldId = 1006, FieldName = "City", FieldTitle = "City", Order = 3, Underclass = true},
                new Field { FieldId = 1007, FieldName = "State", FieldTitle = "State", Order = 4, Underclass = true},
                new Field { FieldId = 1008, FieldName = "Zip", FieldTitle = "Zip", Order = 5, Underclass = true},
                new Field { FieldId = 1009, FieldName = "Phone1", FieldTitle = "Phone 1", Order = 6, Underclass = true},
                new Field { FieldId = 1010, FieldName = "Phone2", FieldTitle = "Phone 2", Order = 7, Underclass = true},

                new Field { FieldId = 1011, FieldName = "Parent1", FieldTitle = "Parent 1", Order = 8, Underclass = true},
                new Field { FieldId = 1012, FieldName = "Parent2", FieldTitle = "Parent 2", Order = 9, Underclass = true},
                new Field { FieldId = 1013, FieldName = "Email", FieldTitle = "Email", Order = 10, Underclass = true},
                new Field { FieldId = 1014, FieldName = "StudentId", FieldTitle = "Student ID", Order = 11, Underclass = true},
                new Field { FieldId = 1015, FieldName = "Grade", FieldTitle = "Grade", Order = 12, Underclass = true},
                new Field { FieldId = 1016, FieldName = "DateOfBirth", FieldTitle = "Date Of Birth", Order = 13, Underclass = true},
                new Field { FieldId = 1017, FieldName = "Teacher", FieldTitle = "Teacher", Order = 14, Underclass = true},
                new Field { FieldId = 1018, FieldName = "Homeroom", FieldTitle = "Home Room", Order = 15, Underclass = true},

                new Field { FieldId = 1019, FieldName = "Team", FieldTitle = "Team", Order = 16, Sports = true},
                new Field { FieldId = 1020, FieldName = "Coach", FieldTitle = "Coach", Order = 17, Sports = true},
                new Field { FieldId = 1021, FieldName = "Uniform", FieldTitle = "Uniform", Order = 18, Sports = true},
                new Field { FieldId = 1022, FieldName = "Age", FieldTitle = "Age", Order = 19, Sports = true},
                new Field { FieldId = 1023, FieldName = "Height", FieldTitle = "Height", Order = 20, Sports = true},
                new Field { FieldId = 1024, FieldName = "Bats", FieldTitle = "Bats", Order = 21, Sports = true},
                new Field { FieldId = 1025, FieldName = "Throws", FieldTitle = "Throws", Order = 22, Sports = true},
                new Field { FieldId = 1026, FieldName = "Position", FieldTitle = "Position", Order = 23, Sports = true},
                new Field { FieldId = 1027, FieldName = "Town", FieldTitle = "Town", Order = 24, Sports = true},
                new Field { FieldId = 1028, FieldName = "League", FieldTitle = "League", Order = 25, Sports = true},

                new Field { FieldId = 1029, FieldName = "Custom1", FieldTitle = "Custom1", Order = 26, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1030, FieldName = "Custom2", FieldTitle = "Custom2", Order = 27, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1031, FieldName = "Custom3", FieldTitle = "Custom3", Order = 28, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1032, FieldName = "Custom4", FieldTitle = "Custom4", Order = 29, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1033, FieldName = "Pose", FieldTitle = "Pose", Order = 30, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1034, FieldName = "Title", FieldTitle = "Title", Order = 31, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1043, FieldName = "GalleryCode", FieldTitle = "Gallery Code", Order = 32, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1044, FieldName = "PersonalPin", FieldTitle = "Personal Pin", Order = 33, Event = true, Underclass = true, Sports = true},
                new Field { FieldId = 1045, FieldName = "StudioRef", FieldTitle = "Studio Ref", Order = 34, Event = true, Underclass = true, Sports = true}
            };
        }

        /// <summary>
        /// Creates the Fields object on the first read and returns that same object on every later
        /// read.
        /// </summary>
        public static Fields Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Fields();
                }
                return _instance;
            }
        }

        #endregion Singleton Instance
    }
}
