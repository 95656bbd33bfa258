namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for report fields; it has no members yet.
    /// </summary>
    public interface IReportFieldService
    {
    }
}
