/*
 * View model behind the job picker: on construction it fetches the account's jobs through the
 * resolved job proxy, and the view writes the user's choice into SelectedJob.
 */
using VelviNex.Client.Contracts;
using VelviNex.Entities;
using System.Collections.ObjectModel;
using System.Linq;

namespace VelviNex.Client.Reports
{
    using Job = VelviNex.Entities.Job;

    class SelectJobViewModel : BindableBase
    {
        public ObservableCollection<Job> Jobs
        {
            get { return _jobs; }
            set
            {
                // Any assigned collection is stored as a new copy sorted by JobName, so the getter
                // never returns the instance that was set.
                SetProperty(ref _jobs, new ObservableCollection<Job>(value.OrderBy(o => o.JobName)), "Jobs");
            }
        }
        public Job SelectedJob { get; internal set; }

        ObservableCollection<Job> _jobs;

        IJobProxyContract _jobProxy;
        public SelectJobViewModel()
        {
            _jobProxy = App.Resolve<IJobProxyContract>();
            Jobs = new ObservableCollection<Job>(_jobProxy.GetForAccount());
        }
    }
}
