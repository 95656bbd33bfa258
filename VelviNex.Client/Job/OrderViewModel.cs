namespace VelviNex.Client.Job
{
    /// <summary>
    /// View model of OrderView. The view binds nothing, so it only keeps the job it is given.
    /// </summary>
    public class OrderViewModel : BindableBase
    {
        public int JobId { get; private set; }

        public void Initialize(int jobId)
        {
            JobId = jobId;
        }

        /// <summary>
        /// Nothing to load: the view shows no data of its own.
        /// </summary>
        public void OnLoaded()
        {
        }

        public void OnUnloaded()
        {
        }
    }
}
