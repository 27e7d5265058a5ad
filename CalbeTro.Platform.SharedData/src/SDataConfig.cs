/*
 * A COM-visible configuration add-in that registers itself with the native platform library under
 * its generated ProgID when the assembly is COM-registered, and removes that entry on
 * unregistration. The host reads Handle to get the window of a dialog built over the shared
 * SDataServiceConfig instance, and Save forwards to that dialog's OK. Enabled always returns
 * false, so Handle returns 0 and no dialog is built.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using CalbeTroPlatformInterfaces;
using Sage.SData.Service.Config;

namespace CalbeTro.Platform.SharedData
{
	/// <summary>
	/// Summary description for SDataConfig.
	/// </summary>
	[ComVisibleAttribute(true)]
	[GuidAttribute("AAB58540-3E96-4ADF-8C11-269B039AB094")]
	[ProgId("CalbeTro.Platform.SharedData.SDataCfg")]
	public class SDataConfig : ISBDConfigAddIn
	{
		/// <summary>
		/// Assigned only inside Handle on the enabled path, and Load reads it from there.
		/// </summary>
		private SDataServiceConfig config;

		public SDataConfig()
		{
		}

        /// <summary>
        /// Written by the Enabled setter, but the getter does not read it.
        /// </summary>
        private bool enabled = true;
        /// <summary>
        /// Built on the first enabled Handle read and reused afterwards, so Save reaches the same
        /// dialog the host embeds.
        /// </summary>
        private SDataConfigDlg dlg;

        /// <summary>
        /// The entry point is a mangled C++ cdecl name, and both strings are passed as ANSI char
        /// pointers.
        /// </summary>
        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPRegisterConfigurationAddIn@@YAXPBD0@Z", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        static private extern void SBDPRegisterConfigurationAddIn([MarshalAs(UnmanagedType.LPStr)] string ProgID, [MarshalAs(UnmanagedType.LPStr)] string Name);

        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPUnregisterConfigurationAddIn@@YAXPBD@Z", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
        static private extern void SBDPUnregisterConfigurationAddIn([MarshalAs(UnmanagedType.LPStr)] string ProgID);

        /// <summary>
        /// COM registration calls this for each registered type, and the type check limits it to
        /// this class.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterConfigurationAddIn(Type type)
        {
            if (type == typeof(SDataConfig))
            {
                string strProgID;
                string strName;

                // The ProgID is taken from the ProgId attribute on the class.
                strProgID = Marshal.GenerateProgIdForType(type);
                try
                {
                    strName = "SData Configuration";
                    SBDPRegisterConfigurationAddIn(strProgID, strName);
                }
                catch (Exception ex)
                {
                    // A registration failure is shown in a message box rather than thrown, so COM
                    // registration itself carries on.
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        [ComUnregisterFunction]
        public static void UnregisterConfigurationAddIn(Type type)
        {
            if (type == typeof(SDataConfig))
            {
                string strProgID;

                strProgID = Marshal.GenerateProgIdForType(type);
                // Unlike registration there is no catch here, so a native failure reaches the
                // unregistration caller.
                SBDPUnregisterConfigurationAddIn(strProgID);
            }
        }

		#region ISBDConfigAddIn Members

		public int Handle
		{
			get 
			{
                if (Enabled)
                {
                    config = SDataServiceConfig.Instance;
                    if (dlg == null)
                    {
                        dlg = new SDataConfigDlg(config);
                    }
                    // The window handle is narrowed to a 32-bit int because the interface exposes
                    // Handle as int.
                    return dlg.Handle.ToInt32();
                }
                return 0;
			}
		}

        public void Save()
        {
            // If Handle never built the dialog, Save does nothing.
            if (dlg != null)
            {
                dlg.OK();
            }
        }

        public void Load()
        {
			config.Load();
        }

		public string Help 
		{
			get { return "SData_help.chm"; }
		}

		public string Name 
		{
			get { return "CalbeTro.Platform.SharedData.SDataCfg"; }
		}

        /// <summary>
        /// SDATA now appears in Seperate Ctrl Config tab
        /// </summary>
		public bool Enabled 
		{
            get
            {
                // The stored enabled field is ignored, so the host always sees this add-in as
                // disabled.
                return false;
            }
            set
            {
                enabled = value;
            }
		}

		#endregion
	}
}
