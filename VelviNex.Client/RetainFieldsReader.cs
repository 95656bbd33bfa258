/*
 * Copies retained per-field values into a subject record wherever the subject's matching property
 * is still blank. Read first rules out a null subject and a slate subject. It then narrows the
 * field map to active retain entries and drops those whose retained value is null or whitespace.
 * Each remaining entry is dispatched by key to exactly one property. String properties count as
 * blank when null or empty, while Pose counts as blank at zero or below and needs an integer
 * parse. Every case label targets a different property, so each property is written at most once
 * per call and the result does not depend on dictionary enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client
{
    /// <summary>
    /// Fills blank subject fields from the retained values of fields that are both active and set
    /// to retain.
    /// </summary>
    public class RetainFieldsReader : IRetainFieldsReader
    {
        /// <summary>
        /// subjectData is passed by ref but only its members are changed; the reference itself is
        /// never replaced.
        /// </summary>
        public void Read(IDictionary<string, JobFieldInfo> fields, ref Entities.SubjectData subjectData)
        {
            // A null subject returns before fields is touched, so a null fields map together with
            // a null subject raises no exception.
            if (subjectData == null)
            {
                return;
            }

            // A subject named SLATE in both first and last name is a slate record and is never
            // filled. The comparison is ordinal and case-sensitive.
            if (string.Equals(subjectData.FirstName, "SLATE") &&
                string.Equals(subjectData.LastName, "SLATE"))
            {
                // The slate check runs before any filling, so a slate record keeps whatever blanks
                // it has even when retain values exist for them.
                return;
            }

            // Where is deferred and is evaluated as the foreach enumerates it. The &&
            // short-circuits, so IsRetain is read only for active entries. An entry that is
            // retained but inactive is skipped exactly like one that is not retained.
            var retained = fields
                .Where(f => f.Value.IsActive && f.Value.IsRetain);

            // Retained strings are copied exactly as stored, with no trimming or case change, so a
            // retained " North" lands with its leading space.
            foreach (var pair in retained)
            {
                // This guard runs before the switch and so covers every key, Pose included. A
                // retained "   " never reaches any property, and an empty target stays empty
                // rather than taking whitespace.
                if (string.IsNullOrWhiteSpace(pair.Value.RetainValue))
                {
                    continue;
                }

                // Keys must match these names exactly; unknown keys are skipped silently.
                // "Position" fills PosPlayed.
                switch (pair.Key)
                {
                    // Every string case follows one pattern: test the target with IsNullOrEmpty,
                    // assign RetainValue, then break. For example, Grade "" with retained "5"
                    // becomes "5", while Grade "4" stays "4".
                    case "FirstName":
                        // Only null or empty values are replaced; whitespace counts as entered
                        // data and is kept.
                        if (string.IsNullOrEmpty(subjectData.FirstName))
                        {
                            subjectData.FirstName = pair.Value.RetainValue;
                        }
                        // break leaves only the switch, and the foreach goes on to the next
                        // retained entry.
                        break;
                    case "LastName":
                        if (string.IsNullOrEmpty(subjectData.LastName))
                        {
                            subjectData.LastName = pair.Value.RetainValue;
                        }
                        break;
                    case "Address":
                        if (string.IsNullOrEmpty(subjectData.Address))
                        {
                            subjectData.Address = pair.Value.RetainValue;
                        }
                        break;
                    case "City":
                        if (string.IsNullOrEmpty(subjectData.City))
                        {
                            subjectData.City = pair.Value.RetainValue;
                        }
                        break;
                    case "State":
                        if (string.IsNullOrEmpty(subjectData.State))
                        {
                            subjectData.State = pair.Value.RetainValue;
                        }
                        break;
                    case "Zip":
                        if (string.IsNullOrEmpty(subjectData.Zip))
                        {
                            subjectData.Zip = pair.Value.RetainValue;
                        }
                        break;
                    case "Phone1":
                        if (string.IsNullOrEmpty(subjectData.Phone1))
                        {
                            subjectData.Phone1 = pair.Value.RetainValue;
                        }
                        break;
                    case "Phone2":
                        if (string.IsNullOrEmpty(subjectData.Phone2))
                        {
                            subjectData.Phone2 = pair.Value.RetainValue;
                        }
                        break;
                    case "Parent1":
                        if (string.IsNullOrEmpty(subjectData.Parent1))
                        {
                            subjectData.Parent1 = pair.Value.RetainValue;
                        }
                        break;
                    case "Parent2":
                        if (string.IsNullOrEmpty(subjectData.Parent2))
                        {
                            subjectData.Parent2 = pair.Value.RetainValue;
                        }
                        break;
                    case "Email":
                        if (string.IsNullOrEmpty(subjectData.Email))
                        {
                            subjectData.Email = pair.Value.RetainValue;
                        }
                        break;
                    case "StudentId":
                        if (string.IsNullOrEmpty(subjectData.StudentId))
                        {
                            subjectData.StudentId = pair.Value.RetainValue;
                        }
                        break;
                    case "Grade":
                        if (string.IsNullOrEmpty(subjectData.Grade))
                        {
                            subjectData.Grade = pair.Value.RetainValue;
                        }
                        break;
                    // The key DateOfBirth fills the Birthdate property. The value is copied as
                    // text with no date parsing or format check, so any non-blank string is
                    // accepted.
                    case "DateOfBirth":
                        if (string.IsNullOrEmpty(subjectData.Birthdate))
                        {
                            subjectData.Birthdate = pair.Value.RetainValue;
                        }
                        break;
                    case "Teacher":
                        if (string.IsNullOrEmpty(subjectData.Teacher))
                        {
                            subjectData.Teacher = pair.Value.RetainValue;
                        }
                        break;
                    case "Homeroom":
                        if (string.IsNullOrEmpty(subjectData.Homeroom))
                        {
                            subjectData.Homeroom = pair.Value.RetainValue;
                        }
                        break;
                    case "Team":
                        if (string.IsNullOrEmpty(subjectData.Team))
                        {
                            subjectData.Team = pair.Value.RetainValue;
                        }
                        break;
                    case "Coach":
                        if (string.IsNullOrEmpty(subjectData.Coach))
                        {
                            subjectData.Coach = pair.Value.RetainValue;
                        }
                        break;
                    case "Uniform":
                        if (string.IsNullOrEmpty(subjectData.Uniform))
                        {
                            subjectData.Uniform = pair.Value.RetainValue;
                        }
                        break;
                    // Age is a string property here and is filled as text like the others, unlike
                    // Pose, which goes through an integer parse.
                    case "Age":
                        if (string.IsNullOrEmpty(subjectData.Age))
                        {
                            subjectData.Age = pair.Value.RetainValue;
                        }
                        break;
                    case "Height":
                        if (string.IsNullOrEmpty(subjectData.Height))
                        {
                            subjectData.Height = pair.Value.RetainValue;
                        }
                        break;
                    case "Bats":
                        if (string.IsNullOrEmpty(subjectData.Bats))
                        {
                            subjectData.Bats = pair.Value.RetainValue;
                        }
                        break;
                    case "Throws":
                        if (string.IsNullOrEmpty(subjectData.Throws))
                        {
                            subjectData.Throws = pair.Value.RetainValue;
                        }
                        break;
                    case "Position":
                        if (string.IsNullOrEmpty(subjectData.PosPlayed))
                        {
                            subjectData.PosPlayed = pair.Value.RetainValue;
                        }
                        break;
                    case "Town":
                        if (string.IsNullOrEmpty(subjectData.Town))
                        {
                            subjectData.Town = pair.Value.RetainValue;
                        }
                        break;
                    case "League":
                        if (string.IsNullOrEmpty(subjectData.League))
                        {
                            subjectData.League = pair.Value.RetainValue;
                        }
                        break;
                    // Custom1 through Custom4 are handled exactly like the named string fields,
                    // one key per property.
                    case "Custom1":
                        if (string.IsNullOrEmpty(subjectData.Custom1))
                        {
                            subjectData.Custom1 = pair.Value.RetainValue;
                        }
                        break;
                    case "Custom2":
                        if (string.IsNullOrEmpty(subjectData.Custom2))
                        {
                            subjectData.Custom2 = pair.Value.RetainValue;
                        }
                        break;
                    case "Custom3":
                        if (string.IsNullOrEmpty(subjectData.Custom3))
                        {
                            subjectData.Custom3 = pair.Value.RetainValue;
                        }
                        break;
                    case "Custom4":
                        if (string.IsNullOrEmpty(subjectData.Custom4))
                        {
                            subjectData.Custom4 = pair.Value.RetainValue;
                        }
                        break;
                    case "Pose":
                        // Pose is numeric, so zero or below counts as blank; a retained value that
                        // is not an integer leaves it unchanged.
                        if (subjectData.Pose <= 0)
                        {
                            // pose is declared ahead of the call because TryParse writes its
                            // result through the out parameter.
                            int pose;
                            // int.TryParse with its default style accepts surrounding whitespace
                            // and a leading sign, and it uses the current culture. A retained "12"
                            // gives 12, while "12.5" or "abc" fails. A retained "-3" parses and is
                            // stored, and Pose still counts as blank on the next call.
                            if (int.TryParse(pair.Value.RetainValue, out pose))
                            {
                                // Assignment happens only on success, so the 0 that a failed
                                // TryParse leaves in pose is never written to the subject.
                                subjectData.Pose = pose;
                            }
                        }
                        // The switch has no default branch, so any key other than those listed
                        // falls through with no change.
                        break;
                }
            }
        }
    }
}
