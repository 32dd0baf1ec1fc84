using System;
using System.IO;
using log4net;

namespace GalvaLin
{
    /// <summary>
    /// Static log4net wrapper. The named loggers "loginfo" and "logerror" must be defined in the
    /// loaded configuration.
    /// </summary>
    public class LogHelper
    {
        public static readonly ILog loginfo = LogManager.GetLogger("loginfo");
        public static readonly ILog logerror = LogManager.GetLogger("logerror");

        /// <summary>
        /// default config load
        /// </summary>
        public static void SetConfig()
        {
            // Reads the log4net settings from the application configuration file. Call this before
            // writing any log.
            log4net.Config.XmlConfigurator.Configure();
        }

        /// <summary>
        /// load specific config file
        /// </summary>
        public static void SetConfig(FileInfo configFile)
        {
            log4net.Config.XmlConfigurator.Configure(configFile);
        }

        /// <summary>
        /// 记录日志【loginfo】
        /// </summary>
        /// <param name="info"></param>
        public static void WriteLog(string info)
        {
            // The level check skips the call when info logging is disabled.
            if (loginfo.IsInfoEnabled)
            {
                loginfo.Info(info);
            }

        }

        /// <summary>
        /// 记录日志【logerror】
        /// </summary>
        /// <param name="info"></param>
        public static void WriteLog(string info, Exception se)
        {
            if (logerror.IsErrorEnabled)
            {
                logerror.Error(info, se);
            }
        }

        /// <summary>
        /// Only static members are used, so instances are blocked.
        /// </summary>
        private LogHelper() { }

    }
}
