/*
 * Wraps a School so a list can show its name through ToString while the selected item still
 * carries the School itself.
 */
using VelviNex.Entities;

namespace VelviNex.Client.Print
{
    using School = VelviNex.Entities.School;

    class ListboxItemSchool
    {
        public School School;

        public ListboxItemSchool(School school)
        {
            this.School = school;
        }
        public override string ToString()
        {
            return this.School.SchoolName;
        }
    }
}
