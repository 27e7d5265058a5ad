using System;
using System.IO;

namespace CalbeTro.Platform.DotNet
{
    /// <summary>
    /// Records caught exceptions in the exception log (CALBETRO_EXCEPTION_LOG, else
    /// CalbeTroExceptions.log in the temporary folder). It never throws to its caller.
    /// </summary>
    public static class ExceptionLogger
    {
        private static readonly object _oLock = new object();

        public static void LogError(string strMessage)
        {
            try
            {
                string strPath = Environment.GetEnvironmentVariable("CALBETRO_EXCEPTION_LOG");
                if (string.IsNullOrEmpty(strPath))
                    strPath = Path.Combine(Path.GetTempPath(), "CalbeTroExceptions.log");

                lock (_oLock)
                {
                    File.AppendAllText(strPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + strMessage + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
