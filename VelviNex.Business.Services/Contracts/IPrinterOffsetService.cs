namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for printer offsets; it has no members yet.
    /// </summary>
    public interface IPrinterOffsetService
    {
    }
}
