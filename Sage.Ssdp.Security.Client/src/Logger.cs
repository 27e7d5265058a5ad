/*
 * Static logging facade that writes to the Windows Application event log under a fixed source
 * name, gated by a static switch that starts off. Constructing an instance sets up the shared
 * EventLog and sends Debug output to a text file. A Logger must therefore be constructed before
 * the static methods can write, and EnableLogger must be called after that construction.
 */
using System;
using System.Diagnostics;

namespace Sage.Ssdp.Security.Client
{
    internal class Logger
    {
        private static bool enableLogger;
        private static TextWriterTraceListener textWriterListener;
        private static EventLog log;

        /// <summary>
        /// Each construction resets the switch to off and replaces the shared EventLog, so logging
        /// stays off until EnableLogger runs again.
        /// </summary>
        public Logger() {
            enableLogger = false;
            log = new EventLog("Application");
            log.Source = "Sage.Ssdp.Security.Client";
          
            if(textWriterListener == null)
                textWriterListener = new TextWriterTraceListener("Sage.Ssdp.Security.Client.Sdk.log");
            // Clearing first removes every Debug listener already registered, so afterwards Debug
            // output reaches only the log file; the Error/Warn/Info methods write to the event
            // log, not to this listener.
            Debug.Listeners.Clear();
            Debug.Listeners.Add(textWriterListener);
        }

        public static void EnableLogger()
        {
            enableLogger = true;
        }

        /// <summary>
        /// Log an Error Message.
        /// </summary>
        public static void Error(string message)
        {
            // Write failures are caught here, so a logging call never throws into its caller.
            try {
                if(enableLogger)
                    log.WriteEntry(message, EventLogEntryType.Error);
            } catch (Exception ex) {}
        }

        /// <summary>
        /// Log a Warning Message.
        /// </summary>
        public static void Warn(string message)
        {
            try {
                if(enableLogger)
                    log.WriteEntry(message, EventLogEntryType.Warning);
            } catch (Exception ex) {}
        }

        /// <summary>
        /// Log an Info Message.
        /// </summary>
        public static void Info(string message)
        {
            try {
                if(enableLogger)
                    log.WriteEntry(message, EventLogEntryType.Information);
            } catch (Exception ex) {}
        }
    }
}
