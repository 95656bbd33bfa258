namespace VelviNex.Core.Common.Contracts
{
    /// <summary>
    /// Writes log messages at the usual levels.
    /// </summary>
    public interface ILogger
    {
        void Debug(object message);
        void Info(object message);
        void Warn(object message);
        void Error(object message);
        void PrintInfo();
    }
}
