using System.Collections.Generic;
using VelviNex.Client.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.Core
{
    /// <summary>
    /// This is the list of current jobfields.
    /// Instead of passing them around all the time. We gather them and store them so that all classes
    /// can share them
    /// </summary>
    public class CurrentJobFieldsList
    {
        /// <summary>
        /// Null until InitFieldList runs; each call replaces the whole dictionary for the given
        /// job.
        /// </summary>
        public static IDictionary<string, JobFieldInfo> Fields { get; private set; }
        
        public static void InitFieldList(int jobId)
        {
            Fields = new Dictionary<string, JobFieldInfo>();
            var proxy = App.Resolve<IJobsFieldProxyContract>();
            var items = proxy.GetList(jobId);

            foreach (var jobFieldInfo in items)
            {
                // When field names repeat, the first entry returned wins and later ones are
                // dropped.
                if (!Fields.ContainsKey(jobFieldInfo.FieldName))
                {
                    Fields.Add(jobFieldInfo.FieldName, jobFieldInfo);
                }
            }
        }
    }
}
