/*
 * Reports whether any process with a given name is running, and whether the desktop runs under
 * either of its two process names.
 */
using System.Diagnostics;

namespace CalbeTro.Platform.Common
{
    public class ProcessHelper
    {
        public const string DESKTOP_PROCESS_NAME = "DALRONODesktop";
        public const string DESKTOPD_PROCESS_NAME = "DALRONODesktopd";

        public static bool IsProcessRunning(string strName)
        {
            bool bProcessExists = false;
            
            // GetProcessesByName matches the process name without its ".exe" extension, on the
            // local machine.
            Process[] processes = Process.GetProcessesByName(strName);
            if (processes.Length > 0)
                bProcessExists = true;
            
            return bProcessExists;
        }

        public static bool IsDesktopOpen()
        {
            bool bProcessExists = false;

            if (bProcessExists == false)
                bProcessExists = IsProcessRunning(DESKTOP_PROCESS_NAME);
            // The second name is checked only when the first is not found.
            if (bProcessExists == false)
                bProcessExists = IsProcessRunning(DESKTOPD_PROCESS_NAME);

            return bProcessExists;
        }
    }
}
