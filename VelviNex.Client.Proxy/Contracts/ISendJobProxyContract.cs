namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Sends a finished job to the lab.
    /// </summary>
    public interface ISendJobProxyContract
    {
        string SendJob(int jobId);
    }
}
