namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for services; it has no members yet.
    /// </summary>
    public interface IServiceService
    {
    }
}
