using System;
using System.Diagnostics;

namespace Jalmerel.Federation.Diagnostics
{
    /// <summary>
    /// Writes log entries through System.Diagnostics.Trace, so the site's configuration decides
    /// where they go. Each entry carries its level and the type of the sender.
    /// </summary>
    public class LogManager
    {
        private static LogManager instance = null;

        public static LogManager Instance
        {
            get
            {
                return instance ?? (instance = new LogManager());
            }
        }

        /// <summary>
        /// Logs an informational message
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="sender">The object that logs</param>
        public void Info(string message, object sender)
        {
            Trace.TraceInformation(FormatEntry(message, sender));
        }

        /// <summary>
        /// Logs an error message
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="sender">The object that logs</param>
        public void Error(string message, object sender)
        {
            Trace.TraceError(FormatEntry(message, sender));
        }

        private string FormatEntry(string message, object sender)
        {
            return string.Format("{0} [{1}] {2}", DateTime.Now.ToString("s"), sender == null ? string.Empty : sender.GetType().FullName, message);
        }
    }
}
