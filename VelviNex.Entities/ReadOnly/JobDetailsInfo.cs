/*
 * Bundles a job's folders, its per-job and full field definitions, program number, name, keyed
 * orders and the subject data for those orders.
 */
using System.Collections.Generic;

namespace VelviNex.Entities.ReadOnly
{
    public class JobDetailsInfo
    {
        public IEnumerable<Folder> Folders { get; set; }
        public IEnumerable<JobsField> JobsFieldList { get; set; }
        public IEnumerable<Field> AllFields { get; set; }
        public string ProgramNumber { get; set; }
        public string JobName { get; set; }
        public Dictionary<int ,Order> Orders { get; set;}
        public List<SubjectData> SubjectsForOrders { get; set; }
    }
}
