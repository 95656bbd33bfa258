namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for service to job type joins; it has no members yet.
    /// </summary>
    public interface IServiceToJobTypeJoinService
    {
    }
}
