/*
 * Writes one module's log lines to its own log4net repository, through a rolling file appender set
 * up in the constructor. File size and folder come from SC settings when those items exist;
 * otherwise fixed defaults apply. Each public method passes a level and a direction tag to
 * WriteLog. WriteLog builds the text with CombineMsg and swallows any logging failure.
 */
using System;
using Aitex.Core.RT.SCCore;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using SecsGem.Core.EnumData;

namespace SecsGem.Core.Log
{
    public class Logger
    {
        /// <summary>
        /// Set once at the end of the constructor and used by every write.
        /// </summary>
        ILogger logger = null;


        public Logger(string moduleName)
        {
            // The repository name is the module name, so each module gets its own appenders and
            // files.
            ILoggerRepository repository = LoggerManager.CreateRepository(moduleName);
            var rep = (Hierarchy)repository;
            rep.Name = moduleName;

            // 创建一个 FileAppender,并添加到 root 上
            RollingFileAppender roller = new RollingFileAppender();
            roller.Name = "sysLog";
            roller.Layout = new PatternLayout();
            roller.AppendToFile = true;

            // Composite mode rolls the file both when the date changes and when it reaches
            // MaximumFileSize.
            roller.RollingStyle = RollingFileAppender.RollingMode.Composite;

            if (SC.ContainsItem("System.SECSLogSize"))
            {
                string size = SC.GetStringValue("System.SECSLogSize");
                roller.MaximumFileSize = size;
            }
            else
            {
                // Used when SC has no size setting.
                roller.MaximumFileSize = "500MB";
            }

            // Up to 50 size-rolled backups are kept.
            roller.MaxSizeRollBackups = 50;

            // With a non-static name the date pattern is appended to the active file name as well.
            roller.StaticLogFileName = false;

            if (SC.ContainsItem("System.SECSLogFullPath"))
            {
                string fileFullPath = SC.GetStringValue("System.SECSLogFullPath");
                if (!String.IsNullOrEmpty(fileFullPath))
                {
                    // A folder "D:\Logs" and module "Tool1" give the base name
                    // "D:\Logs\SECSTool1", and the date pattern is added to it.
                    roller.File = fileFullPath + "\\SECS" + moduleName;
                }
                else
                {
                    // An empty configured path falls back to the same relative folder as a missing
                    // setting.
                    roller.File = @"Log\SECS" + moduleName;
                }
            }
            else
            {
                roller.File = @"Log\SECS" + moduleName;
            }


            // The quotes make "log" a literal, so each day's file ends in ".log" after a dash and
            // the date.
            roller.DatePattern = "-yyyy-MM-dd.'log'";

            // Options must be activated after all properties are set and before the appender is
            // attached, or the settings do not take effect.
            roller.ActivateOptions();

            rep.Root.AddAppender(roller);

            // Level.All lets every level through; the level chosen by each public method is only
            // recorded in the line text.
            rep.Root.Level = Level.All;
            rep.Configured = true;
            // The "sysLog" logger in this repository has no appender of its own and writes through
            // the root appender added above.
            logger = LoggerManager.GetLogger(moduleName, "sysLog");

        }

        /// <summary>
        /// 记录系统普通日志
        /// </summary>
        public void Info(string msg)
        {
            WriteLog(msg, Level.Info, LogFormat.System, null);
        }

        /// <summary>
        /// 记录系统Debug日志
        /// </summary>
        public void Debug(string msg)
        {
            WriteLog(msg, Level.Debug, LogFormat.System, null);
        }

        /// <summary>
        /// 记录系统警告日志
        /// </summary>
        public void Warn(string msg)
        {
            WriteLog(msg, Level.Warn, LogFormat.System, null);
        }


        /// <summary>
        /// 记录系统异常日志
        /// </summary>
        public void Error(string msg, Exception ex)
        {
            WriteLog(msg, Level.Error, LogFormat.System, ex);
        }

        /// <summary>
        /// 记录设备发送的SECS消息日志
        /// </summary>
        public void WriteEquipmentInfo(string msg)
        {
            WriteLog(msg, Level.Info, LogFormat.EquipmentToHost, null);
        }

        /// <summary>
        /// 记录主机发送的SECS消息日志
        /// </summary>
        public void WritHostInfo(string msg)
        {
            WriteLog(msg, Level.Info, LogFormat.HostToEquipment, null);
        }


        public void WriteBuffer(string msg)
        {
            WriteLog(msg, Level.Info, LogFormat.Buffer, null);
        }

        /// <summary>
        /// Any exception from log4net is discarded, so a logging failure never reaches the caller.
        /// </summary>
        void WriteLog(string msg, Level level, LogFormat format, Exception ex)
        {
            try
            {

                logger.Log(typeof(Logger), level, CombineMsg(msg, level, format), ex);
            }
            catch (Exception)
            {
            }
        }

        string CombineMsg(string msg, Level level, LogFormat format)
        {
            // System lines are tagged with the level name, such as "[INFO]"; the three message
            // formats replace that tag with a direction.
            string temp = "[" + level.Name + "]";
            switch (format)
            {
                case LogFormat.HostToEquipment:
                    temp = "[H->E]";
                    break;

                case LogFormat.EquipmentToHost:
                    temp = "[E->H]";
                    break;

                case LogFormat.Buffer:
                    temp = "[B->H]";
                    break;

            }
            // A 24-hour clock with milliseconds.
            return string.Format("{0}{1}{2}", DateTime.Now.ToString("HH:mm:ss:fff"), temp, msg);
        }
    }
}
