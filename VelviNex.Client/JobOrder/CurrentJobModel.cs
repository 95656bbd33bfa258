/*
 * Holds the current job order's values for data binding. Load copies them all at once from a
 * JobOrderInfo, and each property setter changes one value and raises a change notification for it
 * only when the new value differs from the old.
 */
using VelviNex.Entities.ReadOnly;

namespace VelviNex.Client.JobOrder
{
    public class CurrentJobModel : BindableBase
    {
        /// <summary>
        /// Backing values are private auto-properties that only this class reads or writes.
        /// </summary>
        private string _jobName { get; set; }
        private string _programNumber { get; set; }
        private string _jobTypeDesc { get; set; }
        private bool _isManualDataEntry { get; set; }
         

        private int _jobId { get; set; }

        private string _jobType { get; set; }

        /// <summary>
        /// A null jobInfo throws at the first read, before any value is replaced. JobTypeDesc is
        /// not copied here, so it keeps whatever its setter last stored.
        /// </summary>
        public void Load(JobOrderInfo jobInfo)
        {
            _jobName = jobInfo.JobName;
            _programNumber = jobInfo.ProgramNumber;           
            _isManualDataEntry = jobInfo.IsManualDataEntry;
            _jobId = jobInfo.JobId;
            _jobType = jobInfo.JobType;
            // Assignments above go straight to the backing values, which raises no per-property
            // events. One notification with an empty name, the usual INotifyPropertyChanged signal
            // that every property changed, then refreshes all bindings together.
            OnPropertyChanged(string.Empty);
        }

        public string JobName
        {
            get => _jobName;
            set
            {
                // Ordinal string comparison, so setting an equal string raises nothing, and null
                // to null is also no change.
                if (_jobName != value)
                {
                    _jobName = value;
                    OnPropertyChanged("JobName");
                }
            }
        }
        public string ProgramNumber
        {
            get => _programNumber;
            set
            {
                if (_programNumber != value)
                {
                    _programNumber = value;
                    OnPropertyChanged("ProgramNumber");
                }
            }
        }
        
        public string JobTypeDesc
        {
            get => _jobTypeDesc;
            set
            {
                if (_jobTypeDesc != value)
                {
                    _jobTypeDesc = value;
                    OnPropertyChanged("JobTypeDesc");
                }
            }
        }

        public bool IsManualDataEntry
        {
            get => _isManualDataEntry;
            set
            {
                if (_isManualDataEntry != value)
                {
                    _isManualDataEntry = value;
                    OnPropertyChanged("IsManualDataEntry");
                }
            }
        }


        /// <summary>
        /// Value comparison, so re-setting the same JobId, such as 7 to 7, raises no event.
        /// </summary>
        public int JobId
        {
            get => _jobId;
            set
            {
                if (_jobId != value)
                {
                    _jobId = value;
                    OnPropertyChanged("JobId");
                }
            }
        }

        public string JobType
        {
            get => _jobType;
            set
            {
                if (_jobType != value)
                {
                    _jobType = value;
                    OnPropertyChanged("JobType");
                }
            }
        }
    }
}
