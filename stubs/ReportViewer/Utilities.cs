// Stand-in for the SqlServerTypes loader that the Microsoft.SqlServer.Types package adds to a
// project, which is not served here. The stand-in report viewer needs no native assemblies.
namespace SqlServerTypes
{
    /// <summary>
    /// Loads the native SQL Server type assemblies.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Does nothing.
        /// </summary>
        public static void LoadNativeAssemblies(string rootApplicationPath)
        {
        }
    }
}
