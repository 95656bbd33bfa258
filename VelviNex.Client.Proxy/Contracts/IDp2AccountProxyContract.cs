namespace VelviNex.Client.Contracts
{
    /// <summary>
    /// Reads the dp2 account for a job from the dp2 service.
    /// </summary>
    public interface IDp2AccountProxyContract
    {
        string Get(int jobID);
    }
}
