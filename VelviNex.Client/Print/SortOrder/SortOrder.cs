using System.Collections.Generic;
using System.Linq;

namespace VelviNex.Client.Print.SortOrder
{
    /// <summary>
    /// Order the cards of a school are printed in, and the sort text each card stock draws on a
    /// card. The base sorts by last and first name only and has no sort text.
    /// </summary>
    public class SortOrder
    {
        public string Name;

        /// <summary>
        /// The card stocks draw grade, teacher and homeroom only where these are set; a sort order
        /// clears the one its sort text already shows.
        /// </summary>
        public bool RenderGrade = true;
        public bool RenderTeacher = true;
        public bool RenderHomeroom = true;

        /// <summary>
        /// Put before the sort field in the sort text.
        /// </summary>
        protected string Label = "";

        /// <summary>
        /// The subjects by the sort field, then by last name and first name.
        /// </summary>
        public IEnumerable<Entities.SubjectData> Sort(IEnumerable<Entities.SubjectData> subjects)
        {
            return subjects.OrderBy(GetSortField).ThenBy(s => s.LastName).ThenBy(s => s.FirstName);
        }

        public string GetSortDataA10(Entities.SubjectData subjectData)
        {
            return GetSortText(subjectData);
        }

        public string GetSortDataA30(Entities.SubjectData subjectData)
        {
            return GetSortText(subjectData);
        }

        public string GetSortDataMulti8(Entities.SubjectData subjectData)
        {
            return GetSortText(subjectData);
        }

        /// <summary>
        /// The Name is what a list of sort orders shows.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        protected virtual string GetSortField(Entities.SubjectData subjectData)
        {
            return null;
        }

        /// <summary>
        /// Label and sort field; null when the subject has no value in the sort field.
        /// </summary>
        private string GetSortText(Entities.SubjectData subjectData)
        {
            var field = GetSortField(subjectData);
            return string.IsNullOrEmpty(field) ? null : Label + field;
        }
    }
}
