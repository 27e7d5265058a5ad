using System;
using System.Collections.Generic;
using CalbeTroCommon;

namespace CalbeTro.Platform.DotNet
{
    /// <summary>
    /// A simple class to allow calling of the unmanaged code of the logger
    /// </summary>
    public static class DALRONOLogger
    {
		/// <summary>
		/// Gets an instance of the logger
		/// </summary>
		private static CalbeTroCommon.CLoggerClass LoggerInstance
		{
			// A new COM logger object is created on every access, so no logger state is held
			// between calls.
			get
			{
				return new CalbeTroCommon.CLoggerClass();
			}
		}

        public static bool IsErrorLogLevelEnabled
        {
            get
            {
                // Stays false when the installed logger lacks ILogger3, so callers treat an older
                // logger as having error logging off.
                bool errorLoggingEnabled = false;
                //check to make sure the expected interface exists
                //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
                //Valid lower than 9.515.290.346
                try
                {
                    CalbeTroCommon.CLogger sageLog = LoggerInstance;
                    // The cast throws InvalidCastException when the logger does not implement
                    // ILogger3; that is caught below and the default is returned.
                    errorLoggingEnabled = ((CalbeTroCommon.ILogger3)sageLog).IsErrorLogLevelEnabled;
                }
                catch (System.InvalidCastException)
                {
                }

                return errorLoggingEnabled;
            }
        }

        /// <summary>
        /// Starts a nested log
        /// </summary>
        /// <param name="strMessage">This value identifies the nested log name</param>
        public static void BeginNestedLog(string strMessage)
        {
            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                // Every call gets a fresh logger instance; any nesting has to be tracked by the
                // logger itself, not by this object.
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                ((CalbeTroCommon.ILogger3)sageLog).BeginNestedLog(ref strMessage);
            }
            catch (System.InvalidCastException)
            {
            }
        }

        /// <summary>
        /// Ends a nested log
        /// </summary>
        /// <param name="strMessage">This value identifies the nested log name, it must match the name passed to DALRONOLogger::BeginNestedLog</param>
        public static void EndNestedLog(string strMessage)
        {
            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                // The name must match the one given to BeginNestedLog, or the nesting will not
                // close.
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                ((CalbeTroCommon.ILogger3)sageLog).EndNestedLog(ref strMessage);
            }
            catch (System.InvalidCastException)
            {
            }
        }

        /// <summary>
        /// Writes a log record
        /// </summary>
        /// <param name="logLevel">Indicates the log level</param>
        /// <param name="strMessage">This value contains a custom log record, up to 256 characters</param>
        public static void Log(LogLevel logLevel, string strMessage)
        {
            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                // With an older logger that lacks ILogger3 the record is silently dropped, not
                // thrown.
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                ((CalbeTroCommon.ILogger3)sageLog).Log(logLevel, ref strMessage);
            }
            catch (System.InvalidCastException)
            {
            }
        }

		/// <summary>
		/// Starts a nested developer log
		/// </summary>
		/// <param name="strMessage">This value identifies the nested developer log name</param>
		public static void BeginNestedLogForDeveloper(string strMessage)
		{
            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                // As with the other calls, a missing ILogger3 makes this a silent no-op.
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                ((CalbeTroCommon.ILogger3)sageLog).BeginNestedLogForDeveloper(ref strMessage);
            }
            catch (System.InvalidCastException)
            {
            }
		}

		/// <summary>
		/// Ends a nested developer log
		/// </summary>
		/// <param name="strMessage">This value identifies the nested developer log name, it must match the name passed to DALRONOLogger::BeginNestedLogForDeveloper</param>
		public static void EndNestedLogForDeveloper(string strMessage)
		{
            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                // The name must match the one given to BeginNestedLogForDeveloper.
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                ((CalbeTroCommon.ILogger3)sageLog).EndNestedLogForDeveloper(ref strMessage);
            }
            catch (System.InvalidCastException)
            {
            }
		}

        /// <summary>
        /// Logs all dll dependencies for a particular DLL
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="dependencies"></param>
        public static void GetFileDependencies(CalbeTroCommon.LogLevel logLevel, string strFileName, List<string> dependencies)
        {
            // The replacement list is local only, so the results are lost to a caller who passed
            // null; pass a list to receive them.
            if (dependencies == null)
            {
                dependencies = new List<string>();
            }

            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                // The COM call returns an untyped array, or null when there is nothing to report.
                Array returnedArray = ((CalbeTroCommon.ILogger3)sageLog).GetDependencies(logLevel, ref strFileName);

                if (returnedArray != null) 
                {
                    foreach (object item in returnedArray)
                    {
                        // Each entry is converted with ToString and appended, so entries already
                        // in the list are kept.
                        dependencies.Add(item.ToString());
                    }
                }
            }
            catch (System.InvalidCastException)
            {
            }
        }

        /// <summary>
        /// Logs all .Net dll dependencies for a particular DLL
        /// </summary>
        /// <param name="strFileName"></param>
        /// <param name="dependencies"></param>
        public static void GetDotNetFileDependencies(CalbeTroCommon.LogLevel logLevel, string strFileName, List<string> dependencies) 
        {
            // A caller who passes null gets nothing back, since the new list is local to this
            // method.
            if (dependencies == null)
            {
                dependencies = new List<string>();
            }

            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                // This returns only .NET dependencies, in the same untyped array form as
                // GetDependencies.
                Array returnedArray = ((CalbeTroCommon.ILogger3)sageLog).GetDotNetDependencies(logLevel, ref strFileName);

                if (returnedArray != null) 
                {
                    foreach (object item in returnedArray)
                    {
                        dependencies.Add(item.ToString());
                    }
                }
            }
            catch (System.InvalidCastException)
            {
            }
        }
        /// <summary>
        /// Returns the version of a DLL
        /// </summary>
        /// <param name="strFileName"></param>
        /// <returns></returns>
        public static string GetDllVersion(string strFileName)
        {
            // An empty string is returned when the logger is too old to provide the version.
            string returnValue = string.Empty;

            //check to make sure the expected interface exists
            //stops us getting a fatal exception from using an older version of Common.dll which didn't implemnt ILogger2.
            //Valid lower than 9.515.290.346
            try
            {
                CalbeTroCommon.CLogger sageLog = LoggerInstance;
                returnValue = ((CalbeTroCommon.ILogger3)sageLog).GetDllVersion(ref strFileName);
            }
            catch (System.InvalidCastException)
            {
            }

            return returnValue;
        }
    }
}
