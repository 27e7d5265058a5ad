using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTroCommon;
using Application = System.Windows.Forms.Application;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
	static class Program
	{
        [DllImport("SGSchemeManager.dll", EntryPoint = "_SGSOpenScheme@8")]
        public static extern void SGSOpenScheme(string name, System.IntPtr reserved);

        [DllImport("SGSchemeManager.dll", EntryPoint = "_SGSOpenSchemeEx@12")]
        public static extern void SGSOpenSchemeEx(string name, string reserved, uint uiFlags);

        [Flags]
        enum SGSOSFlags
        {
            sgsOSNone = 0x0,
            sgsOSNoAutoHook = 0x1,
            sgsOSNoDotNetHook = 0x2,
            sgsAnsiOnly = 0x4
	    }

    static string _strMessage;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
        static void Main(string[] args)
        {
			// Makes UI text follow the user's regional culture rather than the installed UI
			// language.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			Application.SetCompatibleTextRenderingDefault(false);

			// In the context of preparing standard patches we must give the Sage SimplBExplorer a chance to close 
			while (ProcessHelper.IsDesktopOpen())
			{
				// Keeps the message queue pumped while waiting; the loop spins with no delay until
				// the desktop process is gone.
				Application.DoEvents();
			}

			try
			{
				var schemeXmlPath = Path.Combine(Application.StartupPath, "SGScheme.xml");
                if (File.Exists(schemeXmlPath))
                {
                    // The flag skips the .NET hook; the XML file name is passed only when it sits
                    // beside the executable.
                    Program.SGSOpenSchemeEx("SGSchemeXml.DLL", "SGScheme.xml", (uint)(SGSOSFlags.sgsOSNoDotNetHook));
                }
                else
                {
                    // With no local XML file, a null name leaves the scheme library to choose its
                    // own source.
                    Program.SGSOpenSchemeEx("SGSchemeXml.DLL", null, (uint)(SGSOSFlags.sgsOSNoDotNetHook));
				}
            }
			catch (Exception ex)
			{
                _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.Program.Main: Exception: " + ex.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.Error, _strMessage);
            }

            // Initialise the Model.SoftwareUpdateServiceSettingsHelper and retrieve the Repository based upon that
			var aSoftwareUpdateServiceSettingsHelper = new SoftwareUpdateServiceSettingsHelper();

            // Set the Repository on the Facade Settings
			var aMainForm = new MainForm();
            // The repository is set before the form is shown, so the form sees it from its first
            // load.
            aMainForm.Facade.Settings.Repository = aSoftwareUpdateServiceSettingsHelper.GetRepository();

            // Ensure that it is under the central screen on the monitor
			aMainForm.StartPosition = FormStartPosition.CenterScreen;

			// get help path and command from the command-line
			if( args.Length > 0 ) {
				// Every argument is read; if more than one command is given, the last one wins.
				foreach( var arg in args ) {
					switch( arg ) {
						// Command names are matched exactly and are case-sensitive, unlike the
						// help prefix.
						case MainForm.COMMAND_INSTALL : case MainForm.COMMAND_SHOWDOWNLOAD : case MainForm.COMMAND_SHOWINSTALL : case MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN :
							aMainForm.Command = arg;
							break;

						default :
							if( arg.StartsWith( MainForm.PARAM_HELP, StringComparison.InvariantCultureIgnoreCase ) ) {
								// Everything after the prefix is taken as the path, e.g.
								// "/help:C:\h.chm" gives "C:\h.chm"; an empty remainder gives an
								// empty path.
								aMainForm.HelpFilePath = arg.Substring( MainForm.PARAM_HELP.Length );
							}
							break;
					}
				}
			}

			Application.Run(aMainForm);
        }
	}
}
