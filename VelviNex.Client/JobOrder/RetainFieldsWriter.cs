/*
 * Copies values from one subject's record into the RetainValue of each job field that is both
 * active and flagged for retain, choosing the subject property by the field's dictionary key. A
 * null subject, or one whose FirstName and LastName are both "SLATE", leaves every field
 * untouched. Most keys read the property of the same name, but DateOfBirth reads Birthdate,
 * Position reads PosPlayed and Pose is turned into text. Keys that match no case keep their
 * earlier RetainValue.
 */
using System.Collections.Generic;
using System.Linq;
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public class RetainFieldsWriter : IRetainFieldsWriter
    {
        /// <summary>
        /// The dictionary itself is never changed: each assignment writes through to the
        /// JobFieldInfo object stored as a value, so any caller holding those same objects sees the
        /// new RetainValue.
        /// </summary>
        public void Write(ref IDictionary<string, JobFieldInfo> fields, Entities.SubjectData subjectData)
        {
            if (subjectData == null)
                return;

            // Both names must be exactly "SLATE" in that case, so a subject with only one of them
            // set that way is still written.
            if (subjectData.FirstName == "SLATE" && subjectData.LastName == "SLATE")
                return;

            // Where is lazy and is evaluated as the loop runs. A field that is active but not
            // retained, or retained but inactive, is skipped and keeps its value.
            var retainedFields = fields.Where(f => f.Value.IsActive && f.Value.IsRetain);
            foreach (var field in retainedFields)
            {
                // String switch cases compare ordinally and are case-sensitive, so a key such as
                // "firstname" matches nothing and its field is left as it was.
                switch (field.Key)
                {
                    case "FirstName":
                        field.Value.RetainValue = subjectData.FirstName;
                        break;
                    case "LastName":
                        field.Value.RetainValue = subjectData.LastName;
                        break;
                    case "Address":
                        field.Value.RetainValue = subjectData.Address;
                        break;
                    case "City":
                        field.Value.RetainValue = subjectData.City;
                        break;
                    case "State":
                        field.Value.RetainValue = subjectData.State;
                        break;
                    case "Zip":
                        field.Value.RetainValue = subjectData.Zip;
                        break;
                    case "Phone1":
                        field.Value.RetainValue = subjectData.Phone1;
                        break;
                    case "Phone2":
                        field.Value.RetainValue = subjectData.Phone2;
                        break;
                    case "Parent1":
                        field.Value.RetainValue = subjectData.Parent1;
                        break;
                    case "Parent2":
                        field.Value.RetainValue = subjectData.Parent2;
                        break;
                    case "Email":
                        field.Value.RetainValue = subjectData.Email;
                        break;
                    case "StudentId":
                        field.Value.RetainValue = subjectData.StudentId;
                        break;
                    case "Grade":
                        field.Value.RetainValue = subjectData.Grade;
                        break;
                    // The key and the property differ here: the DateOfBirth field takes the
                    // subject's Birthdate.
                    case "DateOfBirth":
                        field.Value.RetainValue = subjectData.Birthdate;
                        break;
                    case "Teacher":
                        field.Value.RetainValue = subjectData.Teacher;
                        break;
                    case "Homeroom":
                        field.Value.RetainValue = subjectData.Homeroom;
                        break;
                    case "Custom1":
                        field.Value.RetainValue = subjectData.Custom1;
                        break;
                    case "Custom2":
                        field.Value.RetainValue = subjectData.Custom2;
                        break;
                    case "Custom3":
                        field.Value.RetainValue = subjectData.Custom3;
                        break;
                    case "Coach":
                        field.Value.RetainValue = subjectData.Coach;
                        break;
                    case "Team":
                        field.Value.RetainValue = subjectData.Team;
                        break;
                    // The Position field takes PosPlayed, another key whose property has a
                    // different name.
                    case "Position":
                        field.Value.RetainValue = subjectData.PosPlayed;
                        break;
                    case "Uniform":
                        field.Value.RetainValue = subjectData.Uniform;
                        break;
                    case "Custom4":
                        field.Value.RetainValue = subjectData.Custom4;
                        break;
                    case "Pose":
                        // Pose is the only value converted with ToString before it is stored;
                        // every other case assigns the property as it is.
                        field.Value.RetainValue = subjectData.Pose.ToString();
                        break;
                    case "Age":
                        field.Value.RetainValue = subjectData.Age;
                        break;
                    case "Height":
                        field.Value.RetainValue = subjectData.Height;
                        break;
                    case "Throws":
                        field.Value.RetainValue = subjectData.Throws;
                        break;
                    case "Bats":
                        field.Value.RetainValue = subjectData.Bats;
                        break;
                    case "League":
                        field.Value.RetainValue = subjectData.League;
                        break;
                    case "Town":
                        field.Value.RetainValue = subjectData.Town;
                        break;
                }
            }
        }
    }
}
