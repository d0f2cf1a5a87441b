/*
 * Writes one log4net entry from command-line arguments: loads configuration from a file in the
 * application directory, names the current thread, then logs the message at the given level.
 */
using System;

namespace 日志记录
{
   class Program
    {
       static void Main(string[] args)
       {
           log4net.Config.XmlConfigurator.Configure(new System.Uri(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "sollelix.cnf"));

           // Expects level, thread name and message; fewer than three arguments throws
           // IndexOutOfRangeException.
           string level = args[0];
           string threadName = args[1];
           string logmsg = args[2];
           log4net.ILog log = log4net.LogManager.GetLogger("daltato");
           System.Threading.Thread.CurrentThread.Name = threadName;
           // Matching is case-sensitive, so "Debug" or any unlisted level logs nothing.
           if (level.Equals("debug"))
           {
               log.Debug(logmsg);
           }
           else if (level.Equals("info"))
           {
               log.Info(logmsg);
           }
           else if (level.Equals("error"))
           {
               log.Error(logmsg);
           }
           else if (level.Equals("warn"))
           {
               log.Warn(logmsg);
           }

       }
    }
}
