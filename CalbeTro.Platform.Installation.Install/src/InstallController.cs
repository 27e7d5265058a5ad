/*
 * Runs update installers from a staging folder and archives the ones that succeed. Install joins
 * the ticket's file name to InstallationRepository and rejects any path that resolves outside that
 * folder. It then runs the file as a process and waits for it to exit. On a zero exit code it
 * moves the file into InstalledRepository, replacing any file of the same name. Results and
 * exceptions go to a timestamped log file in InstalledRepository and to the two platform loggers;
 * exceptions are caught and logged rather than thrown. Both repository paths are read fresh on
 * every call, so they must be set before Install or either listing is used.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;

using CalbeTro.Platform.Installation.SoftwareUpdates.Common;


namespace CalbeTro.Platform.Installation.Install
{
    public class InstallController : IInstallController
    {


        #region Constructor

        public InstallController()
        {

        }

        #endregion


        #region Data Members

        /// <summary>
        /// GetLogFilePath joins this name to InstalledRepository, so the log sits beside the
        /// archived installers.
        /// </summary>
        const string LOG_FILENAME = "installedsoftwareupdates.log";

        /// <summary>
        /// Holds the text of the last caught exception. Each catch block overwrites it, and it is
        /// only handed to the two platform loggers.
        /// </summary>
        string _strMessage;

        string _strInstallationRepository = string.Empty;

        string _strInstalledRepository = string.Empty;

        #endregion


        #region Properties

        public string InstallationRepository
        {
            get { return _strInstallationRepository; }
            set { _strInstallationRepository = value; }
        }

        public string InstalledRepository
        {
            get { return _strInstalledRepository; }
            set { _strInstalledRepository = value; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// With an empty InstalledRepository, Path.Combine returns the bare file name, so the log
        /// is written relative to the process working directory.
        /// </summary>
        string GetLogFilePath()
        {
            string strLogFilePath = Path.Combine(InstalledRepository, LOG_FILENAME);
            return strLogFilePath;
        }

        /// <summary>
        /// Appends one line of the form "&lt;local time&gt;:&lt;message&gt;". Any I/O error is
        /// caught and reported to the platform loggers, so logging never throws into Install,
        /// StartProcess or the listing properties.
        /// </summary>
        void WriteLogFile(string strMessage)
        {
            string strLogFilePath = GetLogFilePath();

            // The log file lives in InstalledRepository, so that folder must exist for any message
            // to be written; it is created inside the try and the lock, so a missing folder is
            // caught below and two threads cannot both create the file.
            try
            {
                // Enforce ThreadSafe Access
                lock (this)
                {
                    if (File.Exists(strLogFilePath) == false)
                    {
                        FileStream oFileStream = File.Create(strLogFilePath);
                        oFileStream.Close();
                    }

                    StreamWriter swLogFile = File.AppendText(strLogFilePath);                    
                    // DateTime.Now.ToString() uses the current culture, so the timestamp format
                    // depends on the machine's settings.
                    swLogFile.WriteLine(DateTime.Now.ToString() + ":" + strMessage);
                    swLogFile.Flush();
                    swLogFile.Close();
                }
            }
            catch (Exception oException)
            {
                _strMessage = "CalbeTro.Platform.Installation.Install.InstallController.WriteLogFile: Exception:" + oException.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
            }
        }


        /// <summary>
        /// Runs the file directly and blocks the caller until the process ends. Install passes null
        /// for the arguments. Only exit code 0 counts as success. A failure to start, such as a
        /// file the system cannot execute, is caught, logged and returns false.
        /// </summary>
        bool StartProcess(string strProcessPath, string strArguments)
        {
            bool bSuccess = false;

            try
            {
                System.Diagnostics.Process oProcess = new System.Diagnostics.Process();
                oProcess.StartInfo.FileName = strProcessPath;
                oProcess.StartInfo.Arguments = strArguments;
                oProcess.Start();
                // ExitCode cannot be read while the process is still running, so the wait must
                // come first.
                oProcess.WaitForExit();

                if (oProcess.ExitCode == 0)
                {
                    WriteLogFile("Install completed for " + strProcessPath);
                    bSuccess = true;
                }
                else
                {
                    WriteLogFile("Install failed for " + strProcessPath + " ExitCode = " + oProcess.ExitCode.ToString());
                }
                oProcess.Dispose();
            }
            catch (Exception oException)
            {
                WriteLogFile("Exception - " + oException.Message);
                _strMessage = "CalbeTro.Platform.Installation.Install.InstallController.StartProcess: Exception:" + oException.Message;
                CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
            }

            return bSuccess;
        }


        /// <summary>
        /// Path.Combine returns Filename unchanged when it is rooted, for example "D:\x.exe". For
        /// that reason Install checks the result with IsInInstallationRepository instead of relying
        /// on the join.
        /// </summary>
        string GetPath(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            string strPath = string.Empty;

            strPath = System.IO.Path.Combine(InstallationRepository, oSoftwareUpdateTicket.Filename);

            return strPath;
        }


        /// <summary>
        /// Returns true only when strPath, after "." and ".." segments are resolved, lies under
        /// InstallationRepository; an empty repository means the current directory. Example:
        /// repository "C:\Updates" and path "C:\Updates\..\tool.exe" resolve to "C:\tool.exe". That
        /// does not start with "C:\Updates\", so the method returns false.
        /// </summary>
        bool IsInInstallationRepository(string strPath)
        {
            string strBase = Path.GetFullPath(string.IsNullOrEmpty(InstallationRepository) ? "." : InstallationRepository);
            // Adding the trailing separator stops a sibling folder such as "C:\UpdatesOld\a.exe"
            // from matching the prefix "C:\Updates".
            if (strBase.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
            {
                strBase += Path.DirectorySeparatorChar;
            }

            string strFullPath = Path.GetFullPath(strPath);
            // The comparison ignores case, matching how Windows paths compare.
            return strFullPath.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// The steps run in order: containment check, existence check, running the installer, then
        /// archiving. The file is moved only after a zero exit code. A failed install therefore
        /// leaves the file in InstallationRepository, where Installs still lists it and a later
        /// call can run it again.
        /// </summary>
        public bool Install(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            bool bSuccess = false;

            string strPath = GetPath(oSoftwareUpdateTicket);

            if (IsInInstallationRepository(strPath) == false)
            {
                WriteLogFile("File is outside the installation repository - " + strPath);
                return bSuccess;
            }

            if (File.Exists(strPath) == true)
            {
                if (StartProcess(strPath, null) == true)
                {
                    // Only the file name is kept, so the archived copy lands directly in
                    // InstalledRepository even when Filename includes subfolders.
                    string strTargetPath = Path.Combine(InstalledRepository, Path.GetFileName(strPath));

                    try
                    {
                        // The two-argument File.Move throws when the destination already exists,
                        // so an earlier archived copy with the same name is removed first.
                        if (File.Exists(strTargetPath) == true)
                        {
                            File.Delete(strTargetPath);
                        }
                    }
                    catch (Exception oException)
                    {
                        WriteLogFile("Install() - Exception when trying to delete " + strTargetPath + ".  Exception:" + oException.Message);
                        _strMessage = "CalbeTro.Platform.Installation.Install.InstallController.Install:  Exception when trying to delete " + strTargetPath + " Exception: " + oException.Message;
                        CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                        CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                    }

                    try
                    {
                        File.Move(strPath, strTargetPath);
                    }
                    catch (Exception oException)
                    {
                        WriteLogFile("Install() - Exception when trying to move " + strPath + " to " + strTargetPath + ".  Exception:" + oException.Message);
                        _strMessage = "CalbeTro.Platform.Installation.Install.InstallController.Install:" + "Exception when trying to move " + strPath + " to " + strTargetPath + ".  Exception:" + oException.Message;
                        CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                        CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                    }

                    bSuccess = true;
                }
            }
            else
            {
                WriteLogFile("File does not exist - " + strPath);
            }

            return bSuccess;
        }


        #endregion

        
        /// <summary>
        /// Lists only the top-level files of InstallationRepository, which are the updates not yet
        /// installed or whose install failed. An empty or missing folder path throws inside the
        /// try, is logged, and yields an empty list.
        /// </summary>
        public List<FileInfo> Installs
        {
            get
            {
                List<FileInfo> oList = new List<FileInfo>();

                try
                {
                    DirectoryInfo oDirectoryInfo = new DirectoryInfo(InstallationRepository);

                    foreach (FileInfo oFileInfo in oDirectoryInfo.GetFiles())
                    {
                        oList.Add(oFileInfo);
                    }
                }
                catch (Exception oException)
                {
                    WriteLogFile("Installs() - Exception:" + oException.Message);
                    _strMessage = "CalbeTro.Platform.Installation.Install.InstallController.Installs: Exception: " + oException.Message;
                    CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                    CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                }

                return oList;
            }
        }

        /// <summary>
        /// Works the same way as Installs, but for InstalledRepository. The result also includes
        /// the log file, because it is written to that folder.
        /// </summary>
        public List<FileInfo> Installed
        {
            get
            {
                List<FileInfo> oList = new List<FileInfo>();

                try
                {
                    DirectoryInfo oDirectoryInfo = new DirectoryInfo(InstalledRepository);

                    foreach (FileInfo oFileInfo in oDirectoryInfo.GetFiles())
                    {
                        oList.Add(oFileInfo);
                    }
                }
                catch (Exception oException)
                {
                    WriteLogFile("Installed() - Exception:" + oException.Message);
                    _strMessage = "CalbeTro.Platform.Installation.Install.InstallController.Installed: Exception:" + oException.Message;
                    CalbeTro.Platform.DotNet.ExceptionLogger.LogError(_strMessage);
                    CalbeTro.Platform.DotNet.DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                }

                return oList;
            }
        }

    }
}
