using System.Collections.Generic;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client
{
    /// <summary>
    /// Fills a subject's blank fields from the values the job's retained fields carry.
    /// </summary>
    public interface IRetainFieldsReader
    {
        void Read(IDictionary<string, JobFieldInfo> fields, ref Entities.SubjectData subjectData);
    }
}
