/*
 * Loads the field definitions of one job from the resolved field proxy into a static, name-keyed
 * dictionary that every instance shares, and each Initialize call replaces the previous set.
 */
using System.Collections.Generic;

using VelviNex.Client.Contracts;
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public class CurrentJobFields
    {
        private int _jobId;

        public static IDictionary<string, JobFieldInfo> Fields { get; set; }

        public void Initialize(int jobId)
        {
            _jobId = jobId;
            LoadFields();
        }

        private void LoadFields()
        {
            Fields = new Dictionary<string, JobFieldInfo>();
            foreach (var field in App.Resolve<IJobsFieldProxyContract>().GetList(_jobId))
            {
                // Duplicate names keep the first entry returned, because without this check
                // Dictionary.Add would throw.
                if (!Fields.ContainsKey(field.FieldName))
                {
                    Fields.Add(field.FieldName, field);
                }
            }
        }

    }
}
