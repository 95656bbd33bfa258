/*
 * Checks how constructing Log4NetLogger changes the log4net root appenders: passing true adds
 * none, and two plain constructions add exactly one.
 */
using log4net;
using log4net.Repository.Hierarchy;
using VelviNex.Core.Common.Logging;
using Xunit;

namespace VelviNex.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void TheConsoleSetupIsAddedOnceAndNotWithTheXmlSetup()
        {
            var root = ((Hierarchy)LogManager.GetRepository()).Root;
            LogManager.ResetConfiguration();
            new Log4NetLogger(typeof(LoggerTests), true);
            Assert.Empty(root.Appenders);

            // Resetting again clears earlier appenders, so only this case's two constructions are
            // counted.
            LogManager.ResetConfiguration();
            new Log4NetLogger(typeof(LoggerTests));
            new Log4NetLogger(typeof(LoggerTests));
            Assert.Single(root.Appenders);
        }
    }
}
