/*
 * Wraps a log4net logger for one type behind ILogger, configuring log4net during construction from
 * XML configuration or, when the repository is not yet configured, with the basic console setup.
 * It then fetches the logger for the type and writes startup debug lines. The four level methods
 * pass messages through unchanged.
 */
using System;
using System.Reflection;
using VelviNex.Core.Common.Contracts;
using log4net;
using log4net.Config;

namespace VelviNex.Core.Common.Logging
{
    public class Log4NetLogger : ILogger
    {
        private readonly bool _useXmlConfiguration;
        private readonly Type _type;
        private readonly ILog _log;

        public Log4NetLogger(Type type, bool useXmlConfiguration)
        {
            _type = type;
            _useXmlConfiguration = useXmlConfiguration;

            if (_useXmlConfiguration)
            {
                // Unlike the basic branch, this reruns XML configuration for every logger built
                // with the flag set.
                XmlConfigurator.Configure();
            }
            // The console setup is added once, not again for each logger.
            else if (!LogManager.GetRepository().Configured)
            {
                BasicConfigurator.Configure();
            }

            _log = LogManager.GetLogger(type);

            PrintInfo();
        }
        /// <summary>
        /// Uses the basic setup, not XML configuration.
        /// </summary>
        public Log4NetLogger(Type type) : this(type, false)
        {
        }

        public void PrintInfo()
        {
            _log.Debug("Logger Initialized Successfully");
            // The assembly holding the concrete ILog implementation, so the next line logs its
            // full name and version.
            var runtimeInfo = Assembly.GetAssembly(_log.GetType());

            _log.Debug("Runtime Data: " + runtimeInfo.FullName);
            _log.Debug(string.Format("Logging For Type {0}", _type));
        }

        public void Debug(object message)
        {
            _log.Debug(message);
        }

        public void Error(object message)
        {
            _log.Error(message);
        }

        public void Warn(object message)
        {
            _log.Warn(message);
        }

        public void Info(object message)
        {
            _log.Info(message);
        }
    }
}
