namespace VelviNex.Business.Contracts
{
    /// <summary>
    /// Service for packages; it has no members yet.
    /// </summary>
    public interface IPackageService
    {
    }
}
