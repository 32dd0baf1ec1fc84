/*
 * Wraps two log4net loggers: one for ordinary messages and one for errors with exceptions.
 * SetConfig must run before logging, because the loggers write nothing until log4net is
 * configured.
 */
using System;
using log4net;
using dog_net_windows;
using System.IO;
using log4net.Plugin;

namespace GalvaLin
{
    /// <summary>
    /// Static log4net wrapper. The named loggers "loginfo" and "logerror" must be defined in the
    /// loaded configuration.
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Only static members are used, so instances are blocked.
        /// </summary>
        private LogHelper()
        {
        }

        /// <summary>
        /// The logger names must match logger entries in the log4net configuration, or those
        /// entries do not apply to these loggers.
        /// </summary>
        public static readonly ILog loginfo = log4net.LogManager.GetLogger("loginfo");
        public static readonly ILog logerror = log4net.LogManager.GetLogger("logerror");

        //log4net日志组件的配置
        /// <summary>
        /// default config load
        /// </summary>
        public static void SetConfig()
        {
            // With no argument, log4net reads its settings from the application configuration
            // file.
            log4net.Config.XmlConfigurator.Configure();
        }

        //log4net日志组件的配置
        /// <summary>
        /// load specific config file
        /// </summary>
        public static void SetConfig(FileInfo configFile)
        {
            log4net.Config.XmlConfigurator.Configure(configFile);
        }

        //普通日志组件记录日志信息的方法
        /// <summary>
        /// 记录日志【loginfo】
        /// </summary>
        /// <param name="info"></param>
        public static void WriteLog(string info)
        {
            // The level check skips the call entirely when info logging is switched off in the
            // configuration.
            if (loginfo.IsInfoEnabled)
            {
                loginfo.Info(info);
            }
        }

        //错误日志组件记录日志信息的方法
        /// <summary>
        /// 记录日志【logerror】
        /// </summary>
        /// <param name="info"></param>
        public static void WriteLog(string info, System.Exception se)
        {
            if (logerror.IsErrorEnabled)
            {
                logerror.Error(info, se);
            }
        }
    }
}
