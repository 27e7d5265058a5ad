using System;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using System.Runtime.InteropServices;

using SBCommon = CalbeTroCommon;
using SBPlatformUI = CalbeTroPlatformUIInterfaces;
using SBPlatform = CalbeTroPlatform;

using CalbeTroPlatformInterfaces;

using Sage.Common.Controls;

namespace CalbeTro.Platform.SharedData
{
	/// <summary>
	/// The SharedData class implements the core functionality of the
	/// SharedData component. It has two roles:
	/// 
	///	1. Implements ISBDService so that it can be registered as a DALRONO service;
	/// 2. Acts as a service provider so that it can instantiate its children through the
	///		ISBDServiceProvider interface.
	///	
	///	The SharedData class acts as a container of child services.
	///
	/// </summary>
	[GuidAttribute("55E42984-7DCB-4987-A2F7-35F7B5876F52")]
	[ClassInterface(ClassInterfaceType.None),
	ComVisible(true),
	ComDefaultInterface(typeof(ISBDSharedDataService))]
	public class SharedDataService : ISBDSharedDataService2, ISBDSharedDataService, ISBDService, ISBDComponent, ISBDServiceProvider, IEnumerable, ISBDOperationNotify
	{
        #region Public Constants

        public const string TOOLS = "Tools";
        public const string SHOW_CREDENTIALS = "__DALRONO_ShowCredentials";
        public const string COMMON_OPTIONS = "CommonOptions";
        #endregion

        #region Constants & Static Properties

		private static Guid IDENTIFIER = new Guid("{55E42984-7DCB-4987-A2F7-35F7B5876F52}");
		private const string NAME = "Shared Data Service";

        private const string ATTRIB_SHOW_HINTS     = "__DALRONO__ShowHints";
        private const string ATTRIB_ALT_LABEL_REF  = "__DALRONO__AltLabelRef";
        private const string ATTRIB_ALT_ABOUT_TEXT = "__DALRONO__AltAboutText";
        private const string ATTRIB_SHOW_ACCOUNT_TAB = "__DALRONO__ShowAccountTab";
        #endregion

        #region Private Data Members

        private static string _strMessage;

		/// <summary>
		/// The Service Site
		/// </summary>
		private ISBDServiceSite _oSite;

		/// <summary>
		/// All the Shared Data Service data
		/// </summary>
        private Dictionary<string, object> _oSharedData;

		/// <summary>
		/// Used as a container to store the windows passed into this component
		/// by host applications. These are added to the Tabs on the Common Options form.
		/// </summary>
        private Hashtable htWindowHandles;

        /// <summary>
        /// Used to track any plug-ins
        /// </summary>
        private List<ISBDConfigAddIn> lAddIns;

        #endregion
        private bool _bSDataConfig = true;

        public SharedDataService()
		{
		}

        public List<ISBDConfigAddIn> AddIns
        {
            get { return lAddIns; }
        }

        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPRegisterService@@YAXPBD0@Z", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static private extern void SBDPRegisterService([MarshalAs(UnmanagedType.LPStr)] string ProgID, [MarshalAs(UnmanagedType.LPStr)] string Name);

        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPUnregisterService@@YAXPBD@Z", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        static private extern void SBDPUnregisterService([MarshalAs(UnmanagedType.LPStr)] string ProgID);

        [ComRegisterFunction]
        public static void RegisterService(Type type)
        {
            if (type == typeof(SharedDataService))
            {
                string strProgID, strName;

                strProgID = Marshal.GenerateProgIdForType(type);
                strName = NAME;
                SBDPRegisterService(strProgID, strName);
            }
        }

        [ComUnregisterFunction]
        public static void UnregisterService(Type type)
        {

            if (type == typeof(SharedDataService))
            {
                string strProgID;

                strProgID = Marshal.GenerateProgIdForType(type);
                SBDPUnregisterService(strProgID);
            }
        }



        /// <summary>
        /// Returns the HashTable of all the window handles of controls passed in from host apps. These should
        /// have been set prior to calling AddPropertiesWindow. This HashTable is used to show these controls on
        /// the Shared Data configuration form as tabbed pages, using the Text of the handles as the Tab heading.
        /// </summary>
        public Hashtable WindowHandles
        {
            get
            {
                // Created on first use, so host windows can be added before any dialog is shown.
                if (htWindowHandles == null)
                {
                    htWindowHandles = new Hashtable();
                }
                return htWindowHandles;
            }
        }


        #region ISBDSharedDataService Service Members

        /// <summary>
        /// Add a window handle for a control that will be shown in the Shared Data Service Configuration
        /// form as a tabbed Page. This allows the host to add its own set of configuration options to this
        /// section of the Platform.
        /// </summary>
        /// <param name="windowHandle"></param>
        public void AddPropertiesWindow(int windowHandle)
        {
            Control control = Control.FromHandle(new IntPtr(windowHandle));
            if (control != null)
            {
                // The control's Text is the key. Registering a second window with the same Text
                // makes Hashtable.Add throw, and that window is not added.
                WindowHandles.Add(control.Text, windowHandle);
            }
            else
            {
                // Handles that do not map to a managed control in this process are rejected,
                // because the options form can only host such controls.
                throw new System.Runtime.InteropServices.COMException("Unattachable Window");
            }
        }

        /// <summary>
        /// Shows the service's options dialog
        /// </summary>
        public void ShowOptionsDialog(ISBDApplication oApplication)
        {
            //Shows the SBDP Options Form (including all Shared Data Tabs)
            ShowCommonOptionsForm(oApplication, true);
        }

		/// <summary>
		/// Get a key value from the shared data in the registry.
		/// </summary>
		/// <param name="strKey">Key to lookup within shared data service</param>
		public object GetValue(string strKey)
		{
            CalbeTro.Platform.Common.SharedDataHelper dataHelper = new CalbeTro.Platform.Common.SharedDataHelper();
            object oReturn = dataHelper.GetValue(strKey);
            return oReturn;
		}

		/// <summary>
		/// Set a value in the DALRONO registry accessible shared area.
		/// </summary>
		/// <param name="strKey">Key to set value against</param>
		/// <param name="oValue">Value associated with key</param>
		public void SetValue(string strKey, ref object oValue)
		{
            CalbeTro.Platform.Common.SharedDataHelper dataHelper = new CalbeTro.Platform.Common.SharedDataHelper();
            dataHelper.SetValue(strKey, oValue);
            // The cached dictionary is replaced by the helper's copy after the write, so GetKeys
            // and enumeration see the new key before it is persisted.
            _oSharedData = dataHelper.SharedData;
            
            //Updated the serialised state reflecting all the changes
            Serialise();
		}

		/// <summary>
		/// Get all keys available from the DALRONO registry accessible shared area.
		/// </summary>
		public string[] GetKeys()
		{
			// Keys are copied into an array so COM callers get a snapshot that later SetValue
			// calls do not change.
			string[] oValues = new string[_oSharedData.Keys.Count];
			_oSharedData.Keys.CopyTo(oValues, 0);
			return oValues;
		}

		/// <summary>
		/// Currently not used for the Shared Data Service. Returns null.
		/// </summary>
		public ISBDAttributes Attributes
		{
			get { return null; }
		}

		/// <summary>
		/// Returns a service handle  whose type is specified by the service
		/// identifier.
		/// </summary>
		/// <param name="Identifier"></param>
		public ISBDService GetService(Guid Identifier)
		{
			ISBDService oService = null;
			if (_oSite != null)
				oService = _oSite.GetService(Identifier);
            
			return oService;
		}

		/// <summary>
		/// Returns the ID of the service.
		/// </summary>
		public Guid Identifier
		{
			get { return IDENTIFIER; }
		}

		/// <summary>
		/// Returns the name of the service.
		/// </summary>
		public string Name
		{
			get { return NAME; }
		}

		/// <summary>
		/// Sets or retrieves the owner site of the serrvice.
		/// </summary>
		public ISBDServiceSite Site
		{
			get { return _oSite; }
			set
			{
				// Reassigning the same site has no effect.
				if (_oSite != value)
				{
					_oSite = value;
				}
			}
		}

        public void OnOperationInvoked(CalbeTroPlatformInterfaces.DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            _strMessage = "CalbeTro.Platform.SharedData.OnOperationInvoked";
            CalbeTro.Platform.DotNet.DALRONOLogger.BeginNestedLogForDeveloper(_strMessage);

            //Determine what the operation type was
            switch (Type)
            {
                //Had an Option Been Selected
                case DALRONOOperationType._dalrono_op_InvokeCommand:
                    SBPlatformUI.ISBDCommand oCommand;
                    ISBDApplication oApplication;

                    oCommand = Source as SBPlatformUI.ISBDCommand;    
                    
                    //Ensure it was the correct option
                    if ((oCommand != null) && (oCommand.Name == COMMON_OPTIONS || oCommand.Name == SHOW_CREDENTIALS))
                    {
                        //ok we need top show the common options form, this is notification that it was selected.
                        _strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: Common_Options Or Show_Credentials: Call to ShowCommonOptionsForm";
                        CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eFlow, _strMessage);

                        oApplication = oCommand.Application;
                       //Shows the Platform Common Options with all the tabbed pages, incl. host added pages. 
                        ShowCommonOptionsForm(oApplication);
                    }
                    break;
                //Platform Configuration Has Been Notified that an Application Has Been Initialised 
                case DALRONOOperationType._dalrono_op_ActivatedApplication:

                    // An activation notification registers the menu for that application.
                    // RegisterMenuOptions checks what already exists, so repeated activations do
                    // not add duplicates.
                    if (Source is ISBDApplication)
                    {
                        _strMessage = "Type == DALRONOOperationType._dalrono_op_ActivatedApplication: Call to RegisterMenuOptions(oApplication); TOOLS and COMMON_OPTIONS";
                        CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eFlow, _strMessage);

                        oApplication = Source as ISBDApplication;

                        //Register the 'Tools' and 'Common Options' Menu Options for this Client Application
                        _strMessage = "Call to RegisterMenuOptions(oApplication); Tools and CommonOptions commands";
                        CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eVerbose, _strMessage);
                        RegisterMenuOptions(oApplication);
                    }
                    break;
                //Ignore
                case DALRONOOperationType._dalrono_op_ActivatedDocument:
                default:
                    break;
            }
            _strMessage = "CalbeTro.Platform.SharedData.OnOperationInvoked";
            CalbeTro.Platform.DotNet.DALRONOLogger.EndNestedLogForDeveloper(_strMessage);
        }

        private void RegisterMenuOptions(ISBDApplication oApplication)
        {
            CalbeTro.Platform.DotNet.CommandDescriptor oCommandDesc;
            CalbeTro.Platform.DotNet.OptionDescriptor oMenuOptionDesc;
            SBPlatformUI.ISBDUserInterfaceService oUI ;

            //Get the UI Service
            oUI = (SBPlatformUI.ISBDUserInterfaceService)oApplication.GetService(CalbeTro.Platform.DotNet.ServiceIdentifiers.UserInterfaceService);

            // Without a UI service nothing is registered and the host gets no options menu.
            if (oUI != null)
            {                
                CalbeTro.Platform.Common.DesktopUIHelper oDesktopHelper = new CalbeTro.Platform.Common.DesktopUIHelper();

                //Tools Command
                SBPlatformUI.ISBDCommand oToolsCommand = oDesktopHelper.GetCommand(oUI, TOOLS);
                // Commands are looked up before they are registered, so a command already created
                // by another component is reused.
                if (oToolsCommand == null)
                {
                    oCommandDesc = new CalbeTro.Platform.DotNet.CommandDescriptor(TOOLS, CalbeTro.Platform.SharedData.Properties.Resources.ToolsCaption);
                    oToolsCommand = oDesktopHelper.RegisterCommand(oUI, oCommandDesc);

                }

                //Common Options Form Command
                SBPlatformUI.ISBDCommand oCommonOptionsCommand = oDesktopHelper.GetCommand(oUI, COMMON_OPTIONS);
                if (oCommonOptionsCommand == null)
                {
                    oCommandDesc = new CalbeTro.Platform.DotNet.CommandDescriptor(COMMON_OPTIONS, CalbeTro.Platform.SharedData.Properties.Resources.CommonOptionsTitle);
                    oCommonOptionsCommand = oDesktopHelper.RegisterCommand(oUI, oCommandDesc);
                }
                
                //Get and Register the Menu Option
                CalbeTroPlatformUIInterfaces.ISBDMenuService oMenu;
                oMenu = (CalbeTroPlatformUIInterfaces.ISBDMenuService)oUI.GetService(CalbeTro.Platform.DotNet.ServiceIdentifiers.MenuService);
                if (oMenu != null)
                {
                    //Register the 'Tools' menu option if necessary
                    SBPlatformUI.ISBDOption oToolsOption = oDesktopHelper.GetMenuOption(oUI, TOOLS);
                    // The Tools option must exist before the Common Options option, because the
                    // latter is added under its Children.
                    if (oToolsOption == null)
                    {
                        oMenuOptionDesc = new CalbeTro.Platform.DotNet.OptionDescriptor(TOOLS);
                        oToolsOption = oDesktopHelper.RegisterOption(oMenu.Options, oToolsCommand, oMenuOptionDesc);
                    }

                    //Register the 'Common Options' sub-menu option if necessary
                    SBPlatformUI.ISBDOption oCommonOptionsMenuOption = oDesktopHelper.GetMenuOption(oUI, COMMON_OPTIONS);
                    if (oCommonOptionsMenuOption == null)
                    {
                        oMenuOptionDesc = new CalbeTro.Platform.DotNet.OptionDescriptor(COMMON_OPTIONS);
                        // If the Tools option already exists under another command, the sub-option
                        // is still attached to it.
                        oCommonOptionsMenuOption = oDesktopHelper.RegisterOption(oToolsOption.Children, oCommonOptionsCommand, oMenuOptionDesc);
                    }

                }

            }

        }

		/// <summary>
		/// Add notifications for the Shared Data Service to capture when a host application has
		/// been initialised. Called from Startup.
		/// </summary>
		public void AddNotify()
		{
            //Register for Notifications
            _strMessage = "Add notifications for SharedDataService";
            CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eFlow, _strMessage);
            CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUI;
            CalbeTroPlatformInterfaces.ISBDSupportsOperationNotify oNotify;

            //Notification from UserInterface Service!
            oUI = (CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService)this.Site.GetService(CalbeTro.Platform.DotNet.ServiceIdentifiers.UserInterfaceService);
            // Notifications are registered only when the UI service supports them. Otherwise
            // OnOperationInvoked is never called.
            if (oUI != null)
            {
                //Register for Notification Events
                oNotify = oUI as CalbeTroPlatformInterfaces.ISBDSupportsOperationNotify;
                if (oNotify != null)
                {
                    oNotify.Add(this);
                }
            }
		}


        /// <summary>
        /// Main Shared Data Configuration Form! This not only shows the shared data config but incl. all other options that 
        /// have been added to the service, including software update and host specific options.
        /// </summary>
        /// <param name="oApplication"></param>
        public void ShowCommonOptionsForm(ISBDApplication oApplication)
        {
            ShowCommonOptionsForm(oApplication, false);
        }

        /// <summary>
        /// Main Shared Data Configuration Form! This not only shows the shared data config but incl. all other options that 
        /// have been added to the service, including software update and host specific options.
        /// </summary>
        /// <param name="oApplication"></param>
        public void ShowCommonOptionsForm(ISBDApplication oApplication, bool bSetAccountActive)
        {
            _strMessage = "CalbeTro.SharedData.SharedDataService.ShowCommonOptionsForm";
            CalbeTro.Platform.DotNet.DALRONOLogger.BeginNestedLog(_strMessage);

            object oObj;
            
            //Show the Common Options Form
            using (CommonOptionsForm form = new CommonOptionsForm(this))
            {
                //Check if Update Applicable for this applciation, based on regiatered Applications. Show tab if it is
                CalbeTro.Platform.Common.RegisteredApplicationsHelper oRegAppsHelper = new CalbeTro.Platform.Common.RegisteredApplicationsHelper();
                Dictionary<string, CalbeTro.Platform.Common.Attributes> oRegApps = oRegAppsHelper.GetRegisteredApplications();
                // The software updates tab appears only when the host's Name is a key among the
                // registered applications. The match is exact and uses the dictionary's comparer.
                bool bSoftwareUpdateApplicable = oRegApps.ContainsKey(oApplication.Name);
                form.StartPosition = FormStartPosition.CenterParent;
                
                form.ShowSoftwareUpdatesTab = bSoftwareUpdateApplicable;

                //Hide Account Info Tab as not required for UK/IRE
                if (Thread.CurrentThread.CurrentCulture.Name == "en-IE")
                {
                    form.ShowSageAccountTab = false;
                }

				// Load all the plugins, and add the plugins as pages
                Type type;
                object obj;

                // The registration object enumerates every installed configuration add-in. Each
                // one that is enabled and exposes a live window becomes a tab.
                type = Type.GetTypeFromProgID("CalbeTroPlatform.ConfigAddInRegistratio");
                obj = Activator.CreateInstance(type);
                SBPlatform.CConfigurationAddInRegistration configurations = (SBPlatform.CConfigurationAddInRegistration)obj;

                // The list is rebuilt on every call, so AddIns reflects only the add-ins shown in
                // the most recent dialog.
                lAddIns = new List<ISBDConfigAddIn>();
                for (int i = 0; i < configurations.Count; i++)
                {
                    SBPlatform.CConfigurationAddIn plugin = configurations[i];
                    string strProgID = plugin.ProgID;
                    // Entries with an empty ProgID are skipped without logging.
                    if (strProgID != String.Empty)
                    {                        
                        Type objCtrlType = Type.GetTypeFromProgID(strProgID);
                        try
                        {
                            // A failure here is logged with the ProgID and the dialog continues
                            // without that add-in's page, so one broken add-in does not stop the
                            // others.
                            object oCreateObj = Activator.CreateInstance(objCtrlType);
                            if (oCreateObj != null)
                            {
                                if (oCreateObj is ISBDConfigAddIn)
                                {
                                    ISBDConfigAddIn configAddIn = (ISBDConfigAddIn)oCreateObj;
                                    // Reading Handle can create the add-in's dialog. Enabled is
                                    // checked first so disabled add-ins never build a window.
                                    if (configAddIn != null && configAddIn.Enabled )
                                    {
                                        // A handle of 0, or one not owned by a managed control in
                                        // this process, gives null, and the add-in is then left
                                        // out of both the list and the tabs.
                                        Control configControl = Control.FromHandle(new IntPtr(configAddIn.Handle));
                                        if (configControl != null)
                                        {
                                            lAddIns.Add(configAddIn);
                                            AddTabPage(form, configControl);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eError, "Exception during SharedDataService Addin creation!");
                            CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eError, "Addin = " + strProgID);
                            CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eError, "Creating Addin Type " + objCtrlType);
                            CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eError, ex.Message);
                        }
                    }
                }
                // Set once after the loop, so the form holds the full list even when the count is
                // zero.
                form.AddIns = lAddIns;


                // Extra windows that are also to be added as pages
                try
                {
                    // Host windows are added after the add-in pages, so their tabs come after
                    // them. A failure shows a message box and stops adding the remaining windows.
                    foreach (DictionaryEntry entry in WindowHandles)
                    {
                        // Windows destroyed since they were registered resolve to null and are
                        // skipped.
                        Control control = Control.FromHandle(new IntPtr((int)entry.Value));
                        if (control != null)
                        {
                            AddTabPage(form, control);
                        }
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.ToString());
                }

                //Check for any attributes for the main form AND about Sage Account site (if linking to it) for a given Application
                ISBDAttributes oAppAttributes = oApplication.Attributes;
               
                _strMessage = "Form Attributes taken from the Collection of Application attributes (if specified)";
                CalbeTro.Platform.DotNet.DALRONOLogger.Log(SBCommon.LogLevel.eFlow, _strMessage);

                //Potential Attribs for Main Form - oAppAttributes could be NULL
                if (oAppAttributes != null)
                {
                    //ShowHints - If hints exist for a given Applciation - Double Click Attrib
                    oObj = oAppAttributes[ATTRIB_SHOW_HINTS];
                    if (oObj != null)
                    {
                        // The attribute must hold a bool. Any other type makes the cast throw.
                        form.ShowSageAccountTabHyperlinks = (bool)oObj;
                    }
                                           
                    //Alternative About text for the Sage Account Tab
                    oObj = oAppAttributes[ATTRIB_ALT_ABOUT_TEXT];
                    if (oObj != null)
                    {
                        form.SetAlternativeAboutSageAccountText = oObj.ToString();
                    }

                    //Alternative Ref Label - 'Eg Sage Invoicexxx'
                    oObj = oAppAttributes[ATTRIB_ALT_LABEL_REF];
                    if (oObj != null)
                    {
                        form.SetAlternativeAccountReferenceLabel = oObj.ToString();
                    }

                    //Show the Sage Account Tab or NOT
                    oObj = oAppAttributes[ATTRIB_SHOW_ACCOUNT_TAB];
                    if (oObj != null)
                    {
                        form.ShowSageAccountTab = (bool)oObj;
                    }
                }

                form.HelpFilePath = CalbeTro.Platform.Common.HelpFileHelper.GetHelpFilePath(oApplication);

                //Set Tab and Focus Here if required
                if ( bSetAccountActive)
                {
                    form.ActivateAccountTab();
                }

                // This blocks until the dialog closes. The using block then disposes the form
                // along with any tab pages and embedded windows added to it.
                form.ShowDialog();

            }

            _strMessage = "CalbeTro.SharedData.SharedDataService.ShowCommonOptionsForm";
            CalbeTro.Platform.DotNet.DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Precondition: a control that is not a TabPage must be a Form. It is made a child window,
        /// placed at the tab's origin and shown before being hosted, and the tab takes the form's
        /// Text as its heading.
        /// </summary>
        protected void AddTabPage(CommonOptionsForm form, Control control)
        {
            Sage.Common.Controls.TabPage tabpage = null;

            // Need to cast up or create a new one. The call to GetType didn't work, 
            // so I am doing the old "is" call.
            if (control is Sage.Common.Controls.TabPage)
            {
                tabpage = (Sage.Common.Controls.TabPage)control;
            }
            else
            {
                tabpage = new Sage.Common.Controls.TabPage();
                
                // Form created in Access, which passes in a handle to control & is non-Top Level Form. 
                Form f = (Form)control;
                // A form must stop being top level before it can be added to another control's
                // Controls collection.
                f.TopLevel = false;
                f.Top = 0;
                f.Left = 0;
                f.Show();

                // Add the control to the tab
                tabpage.Controls.Add(f);
                tabpage.Text = control.Text;
            }

            // Add the tab into the form
            form.AddTabPage(tabpage);
            
        }

        /// <summary>
        /// Remove the Notifications for the Shared Data Service to capture when a host application has
        /// been initialised. Called from Shutdown.
        /// </summary>
        public void RemoveNotify()
        {
            //Remove the Notifications for Sage Data Service
            CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService oUI;
            CalbeTroPlatformInterfaces.ISBDSupportsOperationNotify oNotify;

            //Notification from UserInterface Service!
            oUI = (CalbeTroPlatformUIInterfaces.ISBDUserInterfaceService)this.Site.GetService(CalbeTro.Platform.DotNet.ServiceIdentifiers.UserInterfaceService);

            //Register for Notification Events
            oNotify = oUI as CalbeTroPlatformInterfaces.ISBDSupportsOperationNotify;
            if (oNotify != null)
            {
                oNotify.Remove(this);
            }
        }

		#endregion

		#region ISBDService Members

		/// <summary>
		/// Called when the service is started
		/// </summary>
		public void Startup()
		{
			// The data is loaded before notifications are enabled, so no command can open the
			// dialog or read keys before the cache exists.
			Deserialise();
            AddNotify();
		}

		/// <summary>
		/// Called when the service is shut down
		/// </summary>
		public void Shutdown()
		{
            // Removing this listener stops further menu registrations and dialog invocations after
            // shutdown.
            RemoveNotify();
		}

        /// <summary>
        /// Retrieve the details from the persistent store
        /// </summary>
        private void Deserialise()
        {
            CalbeTro.Platform.Common.SharedDataHelper dataHelper = new CalbeTro.Platform.Common.SharedDataHelper();
            _oSharedData = dataHelper.SharedData;
        }
        
        /// <summary>
        /// Persist the current state to the persistent store
        /// </summary>
        private void Serialise()
        {
            // A new helper is given the whole cached dictionary, so the store ends up holding
            // exactly this instance's current set.
            CalbeTro.Platform.Common.SharedDataHelper dataHelper = new CalbeTro.Platform.Common.SharedDataHelper();
            dataHelper.SharedData = _oSharedData;
            dataHelper.Serialise();
        }

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Required to allow enumeration of the shared data dictionary
		/// allowing COM objects to access the shared data using the
		/// 'for each' loops available in VB
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// The dictionary yields KeyValuePair entries, so each item a COM For Each loop
			// receives is a key and value pair.
			return _oSharedData.GetEnumerator();
		}

		#endregion
    }
}
