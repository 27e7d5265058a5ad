/*
 * A COM-visible add-in that registers with the native platform library as "SData Control
 * Configuration" and gives the host the window handle of a control configuration dialog built over
 * the shared SDataServiceConfig instance. Enabled decides whether that dialog is offered by trying
 * to load the SData configuration assembly from the Sage folder under Program Files. Save and Load
 * do nothing.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CalbeTroPlatformInterfaces;
using Sage.SData.Service.Config;

namespace CalbeTro.Platform.SharedData
{
	/// <summary>
	/// Summary description for SDataControlConfig.
	/// </summary>
	[GuidAttribute("6A78C306-4D26-40ED-8A4F-6A45B2E33E58")]
	[ComVisibleAttribute(true)]
	[ProgId("CalbeTro.Platform.SharedData.SDataCtrlCfg")]
	public class SDataControlConfig : ISBDConfigAddIn
	{
        private SDataServiceConfig config;
        /// <summary>
        /// Created on the first Handle read while Enabled is true, then reused for later reads.
        /// </summary>
        private SDataControlConfigDlg dlg;

        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPRegisterConfigurationAddIn@@YAXPBD0@Z", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static private extern void SBDPRegisterConfigurationAddIn([MarshalAs(UnmanagedType.LPStr)] string ProgID, [MarshalAs(UnmanagedType.LPStr)] string Name);

        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPUnregisterConfigurationAddIn@@YAXPBD@Z", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static private extern void SBDPUnregisterConfigurationAddIn([MarshalAs(UnmanagedType.LPStr)] string ProgID);

        [ComRegisterFunction]
        public static void RegisterConfigurationAddIn(Type type)
        {
            if (type == typeof(SDataControlConfig))
            {
                string strProgID;
                string strName;

                strProgID = Marshal.GenerateProgIdForType(type);
                try
                {
                    strName = "SData Control Configuration";
                    SBDPRegisterConfigurationAddIn(strProgID, strName);
                }
                catch (Exception ex)
                {
                    // A registration failure is shown rather than thrown, so COM registration
                    // carries on.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        [ComUnregisterFunction]
        public static void UnregisterConfigurationAddIn(Type type)
        {
            if (type == typeof(SDataControlConfig))
            {
                string strProgID;

                strProgID = Marshal.GenerateProgIdForType(type);
                // This call has no catch, so a native failure reaches the unregistration caller.
                SBDPUnregisterConfigurationAddIn(strProgID);
            }
        }

		public SDataControlConfig()
		{
		}

		#region ISBDConfigAddIn Members

        public int Handle
        {
            get
            {
                // Enabled retries loading the assembly on every read, so each Handle read repeats
                // that file system check.
                if (Enabled)
                {
                    config = SDataServiceConfig.Instance;
                    
                    if (dlg == null)
                    {
                        dlg = new SDataControlConfigDlg(config);
                    }
                    // The handle is narrowed to int to match the interface.
                    return dlg.Handle.ToInt32();
                }
                return 0;
            }
        }

        public string Help 
		{
			get { return "SData_help.chm"; }
		}

		public string Name 
		{
            get { return "CalbeTro.Platform.SharedData.SDataCtrlCfg"; }
		}

        /// <summary>
        /// Empty, so nothing is written back from the dialog through this method.
        /// </summary>
        public void Save()
        {
        }

        public void Load()
        {
        }

		public bool Enabled 
		{
			get
            {
                //Determine whether this config control is installed or not
                try
                {
                    string strSageProgFilesPath = string.Empty;

                    //Get ProgramFiles(x86) for SInce SData Config is 32bit Library is should be in ProgFiles(x86)
                    if (8 == IntPtr.Size || !String.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
                    {
                        // Either a 64-bit process (IntPtr.Size is 8) or a 32-bit process under
                        // WOW64 (PROCESSOR_ARCHITEW6432 is set) uses the x86 Program Files folder.
                        strSageProgFilesPath = Environment.GetEnvironmentVariable("ProgramFiles(x86)");

                    }
                    else
                    {
                        // Only a 32-bit process on 32-bit Windows reaches this branch.
                        strSageProgFilesPath = Environment.GetEnvironmentVariable("ProgramFiles");
                    }

                    string SageDLL  = strSageProgFilesPath + "\\Sage\\Assemblies\\SData\\Sage.SData.Service.Config.dll";

                    // The load is the presence test and the returned assembly is unused. Any
                    // exception, such as a missing file or an unset environment variable, gives
                    // false below.
                    Assembly assembly = Assembly.LoadFrom(SageDLL);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
			// The setter discards the value, so the result always depends on the assembly check.
			set {}
		}

		#endregion
	}
}
