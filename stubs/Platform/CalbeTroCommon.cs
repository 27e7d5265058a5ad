// Stand-in for the desktop platform's native CalbeTroCommon type library (its logger and byte
// stream). The logger appends real records to a log file: CALBETRO_LOG names the file, else
// CalbeTro.log in the temporary folder.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace CalbeTroCommon
{
    public enum LogLevel
    {
        Error = 1, DALRONO_DL_ERROR = 1, sevError = 1, sbdllError = 1, eError = 1,
        DALRONO_DL_WARNING = 2,
        eFlow = 3,
        DALRONO_DL_DEBUG = 4, lglevDebug = 4,
        eVerbose = 5
    }

    public interface CLogger { }

    public interface ILogger3
    {
        bool IsErrorLogLevelEnabled { get; }
        void BeginNestedLog(ref string Name);
        void EndNestedLog(ref string Name);
        void BeginNestedLogForDeveloper(ref string Name);
        void EndNestedLogForDeveloper(ref string Name);
        void Log(LogLevel Level, ref string Message);
        Array GetDependencies(LogLevel Level, ref string FileName);
        Array GetDotNetDependencies(LogLevel Level, ref string FileName);
        string GetDllVersion(ref string FileName);
    }

    public class CLoggerClass : CLogger, ILogger3
    {
        static readonly object _oLock = new object();
        [ThreadStatic] static int _iDepth;

        public static string LogFilePath
        {
            get
            {
                string strPath = Environment.GetEnvironmentVariable("CALBETRO_LOG");
                return string.IsNullOrEmpty(strPath) ? Path.Combine(Path.GetTempPath(), "CalbeTro.log") : strPath;
            }
        }

        public bool IsErrorLogLevelEnabled { get { return true; } }

        public void BeginNestedLog(ref string Name) { Write("BEGIN", Name); _iDepth++; }
        public void EndNestedLog(ref string Name) { if (_iDepth > 0) _iDepth--; Write("END", Name); }
        public void BeginNestedLogForDeveloper(ref string Name) { BeginNestedLog(ref Name); }
        public void EndNestedLogForDeveloper(ref string Name) { EndNestedLog(ref Name); }
        public void Log(LogLevel Level, ref string Message) { Write(Level.ToString(), Message); }

        public Array GetDependencies(LogLevel Level, ref string FileName)
        {
            return GetDotNetDependencies(Level, ref FileName);
        }

        public Array GetDotNetDependencies(LogLevel Level, ref string FileName)
        {
            var oNames = new List<string>();
            foreach (AssemblyName oName in Assembly.LoadFrom(FileName).GetReferencedAssemblies())
                oNames.Add(oName.FullName);
            string strMessage = FileName + " depends on " + string.Join(", ", oNames.ToArray());
            Log(Level, ref strMessage);
            return oNames.ToArray();
        }

        public string GetDllVersion(ref string FileName)
        {
            return FileVersionInfo.GetVersionInfo(FileName).FileVersion ?? string.Empty;
        }

        static void Write(string strLevel, string strMessage)
        {
            lock (_oLock)
            {
                File.AppendAllText(LogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1,-18} {2}{3}{4}",
                    DateTime.Now, strLevel, new string(' ', 2 * _iDepth), strMessage, Environment.NewLine));
            }
        }
    }

    public interface CSimpleByteStream
    {
        byte[] Data { get; set; }
    }

    public class CSimpleByteStreamClass : CSimpleByteStream, CalbeTroPlatformUIInterfaces.IStream
    {
        public byte[] Data { get; set; }
    }
}
