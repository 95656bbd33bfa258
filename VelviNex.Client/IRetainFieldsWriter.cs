using System.Collections.Generic;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client
{
    /// <summary>
    /// Keeps a subject's values in the job's retained fields for the next subject.
    /// </summary>
    public interface IRetainFieldsWriter
    {
        void Write(ref IDictionary<string, JobFieldInfo> fields, Entities.SubjectData subjectData);
    }
}
