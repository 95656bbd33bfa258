namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for report categories; it has no members yet.
    /// </summary>
    public interface IReportCategoryService
    {
    }
}
