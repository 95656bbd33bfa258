/*
 * Copies values by field name between a SubjectData record and the static set of job fields marked
 * both active and retained. Write stores the subject's current values into each such field's
 * RetainValue. Read copies those stored values back onto a subject, so a value entered for one
 * subject can be carried to the next. Both methods read the Fields dictionary, which must be
 * assigned first. The name-to-property mappings in their two switches must stay in step.
 */
using System.Collections.Generic;
using System.Linq;

using VelviNex.Client.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    using SubjectData = VelviNex.Entities.SubjectData;

    /// <summary>
    /// Stateless apart from the static Fields, so all callers in the process share one set of
    /// retained values.
    /// </summary>
    public class CurrentJobRetainFields
    {
        /// <summary>
        /// Keyed by field name. Only entries whose value is both active and retained take part, and
        /// keys that match no switch case are ignored.
        /// </summary>
        public static IDictionary<string, JobFieldInfo> Fields;

        /// <summary>
        /// Properties whose field is absent, inactive or not retained keep their current values on
        /// the subject. A retained null or empty RetainValue is copied over as it is, except for
        /// Pose.
        /// </summary>
        public static void Read(ref SubjectData subjectData)
        {
            // Where throws ArgumentNullException if Fields was never assigned, so callers must set
            // it before reading.
            var actives = Fields.Where(f => f.Value.IsActive && f.Value.IsRetain);

            // Enumerating the lazy query walks Fields live, and nothing in the loop adds or
            // removes keys, so the enumeration stays valid.
            foreach (var f in actives)
            {
                // The match is case-sensitive and ordinal: a field named "firstname" matches no
                // case and is skipped silently.
                switch (f.Key)
                {
                    case "FirstName":
                        // RetainValue is assigned straight across, so string properties take the
                        // text unchanged, including any whitespace.
                        subjectData.FirstName = f.Value.RetainValue;
                        break;
                    case "LastName":
                        subjectData.LastName = f.Value.RetainValue;
                        break;
                    case "Address":
                        subjectData.Address = f.Value.RetainValue;
                        break;
                    case "City":
                        subjectData.City = f.Value.RetainValue;
                        break;
                    case "State":
                        subjectData.State = f.Value.RetainValue;
                        break;
                    case "Zip":
                        subjectData.Zip = f.Value.RetainValue;
                        break;
                    case "Phone1":
                        subjectData.Phone1 = f.Value.RetainValue;
                        break;
                    case "Phone2":
                        subjectData.Phone2 = f.Value.RetainValue;
                        break;
                    case "Parent1":
                        subjectData.Parent1 = f.Value.RetainValue;
                        break;
                    case "Parent2":
                        subjectData.Parent2 = f.Value.RetainValue;
                        break;
                    case "Email":
                        subjectData.Email = f.Value.RetainValue;
                        break;
                    case "StudentId":
                        subjectData.StudentId = f.Value.RetainValue;
                        break;
                    case "Grade":
                        subjectData.Grade = f.Value.RetainValue;
                        break;
                    case "Birthdate":
                        subjectData.Birthdate = f.Value.RetainValue;
                        break;
                    case "Teacher":
                        subjectData.Teacher = f.Value.RetainValue;
                        break;
                    case "Homeroom":
                        subjectData.Homeroom = f.Value.RetainValue;
                        break;
                    case "Team":
                        subjectData.Team = f.Value.RetainValue;
                        break;
                    case "Coach":
                        subjectData.Coach = f.Value.RetainValue;
                        break;
                    case "Uniform":
                        subjectData.Uniform = f.Value.RetainValue;
                        break;
                    case "Age":
                        subjectData.Age = f.Value.RetainValue;
                        break;
                    case "Height":
                        subjectData.Height = f.Value.RetainValue;
                        break;
                    case "Bats":
                        subjectData.Bats = f.Value.RetainValue;
                        break;
                    case "Throws":
                        subjectData.Throws = f.Value.RetainValue;
                        break;
                    // The field name differs from the property here: the Position field feeds
                    // PosPlayed, and Write maps it back the same way.
                    case "Position":
                        subjectData.PosPlayed = f.Value.RetainValue;
                        break;
                    case "Town":
                        subjectData.Town = f.Value.RetainValue;
                        break;
                    case "League":
                        subjectData.League = f.Value.RetainValue;
                        break;
                    case "Custom1":
                        subjectData.Custom1 = f.Value.RetainValue;
                        break;
                    case "Custom2":
                        subjectData.Custom2 = f.Value.RetainValue;
                        break;
                    case "Custom3":
                        subjectData.Custom3 = f.Value.RetainValue;
                        break;
                    case "Custom4":
                        subjectData.Custom4 = f.Value.RetainValue;
                        break;
                    case "Pose":
                        // Pose is the one numeric property, so its text is parsed instead of
                        // copied.
                        var pose = 0;
                        // A failed parse keeps the subject's existing Pose: "4" sets 4, while "",
                        // null or "front" change nothing.
                        if (int.TryParse(f.Value.RetainValue, out pose))
                        {
                            subjectData.Pose = pose;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Overwrites RetainValue on each active retained field with the matching subject property,
        /// so a following Read hands those values to the next subject. The JobFieldInfo entries are
        /// changed in place, because assigning through f.Value compiles only for a reference type,
        /// so every holder of the same dictionary sees the new values.
        /// </summary>
        public static void Write(SubjectData subjectData)
        {
            // Uses the same active-and-retained filter as Read, so exactly the fields written here
            // are the ones Read restores.
            var actives = Fields.Where(f => f.Value.IsActive && f.Value.IsRetain);

            foreach (var f in actives)
            {
                // Each case mirrors one in Read. A field name added to only one switch would be
                // saved but never restored, or restored but never refreshed.
                switch (f.Key)
                {
                    case "FirstName":
                        f.Value.RetainValue = subjectData.FirstName;
                        break;
                    case "LastName":
                        f.Value.RetainValue = subjectData.LastName;
                        break;
                    case "Address":
                        f.Value.RetainValue = subjectData.Address;
                        break;
                    case "City":
                        f.Value.RetainValue = subjectData.City;
                        break;
                    case "State":
                        f.Value.RetainValue = subjectData.State;
                        break;
                    case "Zip":
                        f.Value.RetainValue = subjectData.Zip;
                        break;
                    case "Phone1":
                        f.Value.RetainValue = subjectData.Phone1;
                        break;
                    case "Phone2":
                        f.Value.RetainValue = subjectData.Phone2;
                        break;
                    case "Parent1":
                        f.Value.RetainValue = subjectData.Parent1;
                        break;
                    case "Parent2":
                        f.Value.RetainValue = subjectData.Parent2;
                        break;
                    case "Email":
                        f.Value.RetainValue = subjectData.Email;
                        break;
                    case "StudentId":
                        f.Value.RetainValue = subjectData.StudentId;
                        break;
                    case "Grade":
                        f.Value.RetainValue = subjectData.Grade;
                        break;
                    case "Birthdate":
                        f.Value.RetainValue = subjectData.Birthdate;
                        break;
                    case "Teacher":
                        f.Value.RetainValue = subjectData.Teacher;
                        break;
                    case "Homeroom":
                        f.Value.RetainValue = subjectData.Homeroom;
                        break;
                    case "Team":
                        f.Value.RetainValue = subjectData.Team;
                        break;
                    case "Coach":
                        f.Value.RetainValue = subjectData.Coach;
                        break;
                    case "Uniform":
                        f.Value.RetainValue = subjectData.Uniform;
                        break;
                    case "Age":
                        f.Value.RetainValue = subjectData.Age;
                        break;
                    case "Height":
                        f.Value.RetainValue = subjectData.Height;
                        break;
                    case "Bats":
                        f.Value.RetainValue = subjectData.Bats;
                        break;
                    case "Throws":
                        f.Value.RetainValue = subjectData.Throws;
                        break;
                    // Position stores PosPlayed, the counterpart of the mapping in Read.
                    case "Position":
                        f.Value.RetainValue = subjectData.PosPlayed;
                        break;
                    case "Town":
                        f.Value.RetainValue = subjectData.Town;
                        break;
                    case "League":
                        f.Value.RetainValue = subjectData.League;
                        break;
                    case "Custom1":
                        f.Value.RetainValue = subjectData.Custom1;
                        break;
                    case "Custom2":
                        f.Value.RetainValue = subjectData.Custom2;
                        break;
                    case "Custom3":
                        f.Value.RetainValue = subjectData.Custom3;
                        break;
                    case "Custom4":
                        f.Value.RetainValue = subjectData.Custom4;
                        break;
                    case "Pose":
                        // Pose is stored as text, for example 7 becomes "7", which the
                        // int.TryParse in Read turns back into 7.
                        f.Value.RetainValue = subjectData.Pose.ToString();
                        break;
                }
            }
        }
    }
}
