namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for reports; it has no members yet.
    /// </summary>
    public interface IReportService
    {
    }
}
