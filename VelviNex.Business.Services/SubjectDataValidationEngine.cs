/*
 * Reports whether a subject has a usable name. A null subject, or one whose first and last names
 * are both null or empty, gives false; a subject with either name set gives true, e.g. only
 * LastName "Lee".
 */
using System;
using VelviNex.Business.Contracts;
using VelviNex.Entities;

namespace VelviNex.Business.Services
{
    public class SubjectDataValidationEngine : ISubjectDataValidationEngine
    {
        public bool HasName(SubjectData subject)
        {
            if (subject == null)
                return false;
            if (String.IsNullOrEmpty(subject.FirstName) && String.IsNullOrEmpty(subject.LastName))
                return false;
            return true;
        }
    }
}
