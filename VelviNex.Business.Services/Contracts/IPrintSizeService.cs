namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for print sizes; it has no members yet.
    /// </summary>
    public interface IPrintSizeService
    {
    }
}
