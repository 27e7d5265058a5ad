/*
 * Runs as a COM-visible desktop service that checks for, downloads and validates software updates,
 * then hands installation to a separate updater process for host applications that register with
 * it. The host supplies a site and calls Startup, AddNotify and RegisterAttributes. It then
 * reports commands and application activation through OnOperationInvoked, which adds or removes
 * menu options and routes the Desktop-loaded, Check for Updates and Updates Found commands. An
 * automatic check runs the facade's check on a BackgroundWorker and then invokes the Updates Found
 * command, whose handler starts a download or shows a dialog. Failures go into a shared count
 * retried from an hourly Windows Forms timer, and at shutdown the user's MainForm action decides
 * how the updater is launched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Sage.Common.Controls;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI;
using CalbeTroCommon;
using CalbeTroPlatformInterfaces;
using CalbeTroPlatformUIInterfaces;
using Attribute = CalbeTro.Platform.Common.Attribute;
using Timer = System.Windows.Forms.Timer;
using Application = System.Windows.Forms.Application;
using Attributes = CalbeTro.Platform.Common.Attributes;

namespace CalbeTro.Platform.Installation.SoftwareUpdates
{
    /// <summary>
    /// The SoftwareUpdateService class represents a service that allows Desktop end-users to acquire software updates 
    /// from the Shared Business Platform
    /// </summary>
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISoftwareUpdateService))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0156FF1A-7F25-42c1-B272-FF728DA729B9")]
    public class SoftwareUpdateService : ISoftwareUpdateService, ISBDOperationNotify, ISBDService, ISBDComponent, ISBDServiceProvider, ISBDContextDependentService
    {
        /// <summary>
        /// Same value as the class's Guid attribute; Identifier returns it so the host can find
        /// this service by it.
        /// </summary>
        private static Guid SERVICE_IDENTIFIER = new Guid("{0156FF1A-7F25-42c1-B272-FF728DA729B9}");
        /// <summary>
        /// Process name, without extension, that LaunchMainFormOutsideDesktop checks so that a
        /// second updater is not started while one is running.
        /// </summary>
        private const string SAGE_SOFTWARE_UPDATE_APPLICATION_PROCESS = "CalbeTro.Platform.Installation.SoftwareUpdates.UI";
        /// <summary>
        /// Executable started by shell execute from the host's startup folder by
        /// LaunchMainFormOutsideDesktop.
        /// </summary>
        private const string SAGE_SOFTWARE_UPDATE_APPLICATION = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.exe";
        private const string SAGE_SOFTWARE_UPDATE_TASK = "Sage Software Updates";
        /// <summary>
        /// Display name passed to native registration and returned by the Name property.
        /// </summary>
        private const string SERVICE_NAME = "Software Update Service";

        #region Methods

        /// <summary>
        /// Native registration call in the platform library, bound by its exported symbol name and
        /// given ANSI strings; RegisterService calls it.
        /// </summary>
        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPRegisterService@@YAXPBD0@Z", CharSet = CharSet.Ansi)]
        private static extern void SBDPRegisterService([MarshalAs(UnmanagedType.LPStr)] string ProgID, [MarshalAs(UnmanagedType.LPStr)] string Name);

        [DllImport("CalbeTro.Platform.dll", EntryPoint = "?SBDPUnregisterService@@YAXPBD@Z", CharSet = CharSet.Ansi)]
        private static extern void SBDPUnregisterService([MarshalAs(UnmanagedType.LPStr)] string ProgID);

        /// <summary>
        /// Run by COM registration for each type in the assembly; the guard makes sure only this
        /// class is recorded with the platform.
        /// </summary>
        [ComRegisterFunction]
        public static void RegisterService(Type type)
        {
            if (type != typeof(SoftwareUpdateService)) return;
            // The ProgID comes from the type itself, so RegisterService and UnregisterService
            // produce the same key for the native calls.
            var strProgID = Marshal.GenerateProgIdForType(type);
            var strName = SERVICE_NAME;
            SBDPRegisterService(strProgID, strName);
        }

        [DllImport("CalbeTro.Platform.UI.dll", EntryPoint = "?SBDURegisterService@@YAJPBD0@Z", CharSet = CharSet.Ansi)]
        private static extern void SBDURegisterService([MarshalAs(UnmanagedType.LPStr)] string ProgID, [MarshalAs(UnmanagedType.LPStr)] string Name);

        [DllImport("CalbeTro.Platform.UI.dll", EntryPoint = "?SBDPUnregisterService@@YAJPBD@Z", CharSet = CharSet.Ansi)]
        private static extern void SBDUUnregisterService([MarshalAs(UnmanagedType.LPStr)] string ProgID);

        /// <summary>
        /// Counterpart of RegisterService for unregistration: only this class is removed, under the
        /// same generated ProgID, through the platform library's unregister call.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterService(Type type)
        {
            if (type != typeof(SoftwareUpdateService)) return;
            var strProgID = Marshal.GenerateProgIdForType(type);
            try
            {
                SBDPUnregisterService(strProgID);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private delegate string CheckForUpdatesHandler(ISoftwareUpdateFacade oFacade);
        public const string SETTINGS = "Settings";
        public const string HELP = "Help";
        /// <summary>
        /// Command name that OnOperationInvoked treats as the signal to run an automatic check for
        /// a registered application.
        /// </summary>
        public const string DESKTOPLOADED = "__DALRONO_DesktopLoaded";
        /// <summary>
        /// Used as the command name registered in RegisterMenuOptions and as the option key that
        /// UnregisterMenuOptions finds and removes.
        /// </summary>
        public const string CHECKFORUPDATES = "CheckForUpdates";
        /// <summary>
        /// Command invoked from code once a background check completes; RegisterMenuOptions gives
        /// it this same name as caption and adds no menu option for it.
        /// </summary>
        public const string UPDATESFOUND = "UpdatesFound";
        /// <summary>
        /// File in the data folder holding a single version line, read and rewritten by
        /// IsVersionValid.
        /// </summary>
        public const string WATERMARK_FILENAME = "watermark.xml";
        /// <summary>
        /// Attribute key that OverrideFrequencyFilter adds, with the value manual, to an
        /// application's registered attributes while a user-started Check for Updates dialog is
        /// open.
        /// </summary>
        public const string FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE = "SSDPinvoke";
        public const string FREQUENCY_FILTER_OVERRIDE_MANUAL = "manual";
        public const string FREQUENCY_FILTER_OVERRIDE_AUTOMATIC = "automatic";
        internal const string COMMAND_METHOD = "{AB3042BE-2AEE-437e-B5A6-8501861BE1ED}";

        /// <summary>
        /// Static scratch text shared by all instances; each log call fills it just before logging,
        /// so it carries nothing from one call to the next.
        /// </summary>
        private static string _strMessage;
        /// <summary>
        /// Last update failure kept for the error report in Timer_Tick, which prefers it over
        /// _oException when both are set.
        /// </summary>
        private SoftwareUpdateException _oSoftwareUpdateException;
        /// <summary>
        /// Last general failure; Timer_Tick reports its message under code 99 when no
        /// SoftwareUpdateException is stored.
        /// </summary>
        private Exception _oException;
        private MainForm _oForm;
        private ISBDServiceSite _oSite;
        /// <summary>
        /// Application from the latest automatic check; UpdatesFound and Timer_Tick use it as the
        /// owner of the download dialog, and it stays null until AutoCheckForUpdates gets past its
        /// checks.
        /// </summary>
        private ISBDApplication _oApplication;
        /// <summary>
        /// The Updates Found command found in AutoCheckForUpdates and invoked by the worker's
        /// completion handler.
        /// </summary>
        private ISBDCommand _oUpdatesFoundCommand;
        private ISoftwareUpdateFacade _oSoftwareUpdateFacade;
        /// <summary>
        /// Count of failures raised by every error path; Timer_Tick reports the stored failure when
        /// it is exactly 5.
        /// </summary>
        private int _iErrorCount;
        private Timer _oTimer;
        /// <summary>
        /// Per-application child services that Attach creates and Detach drops, keyed by
        /// application name.
        /// </summary>
        private Dictionary<string, ContextBasedSoftwareUpdateService> _oContextBasedServices;
        /// <summary>
        /// Action chosen in the last MainForm dialog; empty until a dialog has closed, and read by
        /// OnApplicationShutdown.
        /// </summary>
        private string _strAction = string.Empty;

        /// <summary>
        /// The first read of this property, from any path, creates the timer with an interval of
        /// 3,600,000 ms, one hour, hooks Timer_Tick and starts it. So even a first Timer.Stop()
        /// call starts the timer before stopping it. A Windows Forms timer raises Tick through the
        /// message loop of the thread that created it.
        /// </summary>
        private Timer Timer
        {
            get
            {
                if (_oTimer == null)
                {
                    _oTimer = new Timer {Interval = 3600000};
                    _oTimer.Tick += Timer_Tick;
                    _oTimer.Enabled = true;
                    _oTimer.Start();
                }
                return _oTimer;
            }
        }
        
        /// <summary>
        /// Cached MainForm bound to the current facade; the dialog methods below each build and
        /// dispose their own MainForm rather than using this one.
        /// </summary>
        public MainForm Form
        {
            get
            {
                if (_oForm == null)
                {
                    _oForm = new MainForm {Facade = Facade, StartPosition = FormStartPosition.CenterParent, UseThemes = false};
                }
                return _oForm;
            }
        }

        /// <summary>
        /// Facade holding settings, tickets and transfer queues for every path in this class;
        /// created on first read from the factory singleton, and the setter replaces it for all
        /// later calls.
        /// </summary>
        public ISoftwareUpdateFacade Facade
        {
            get
            {
                if (_oSoftwareUpdateFacade == null)
                {
                    _oSoftwareUpdateFacade = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
                }
                return _oSoftwareUpdateFacade;
            }
            set { _oSoftwareUpdateFacade = value; }
        }

        /// <summary>
        /// Written after each MainForm dialog closes and compared with MainForm's action constants
        /// during shutdown.
        /// </summary>
        public string Action
        {
            get { return _strAction; }
            set { _strAction = value; }
        }

        public bool IsVersionValid(string strDataPath, string strCurrentVersion)
        {
            // Null and empty inputs are logged here; the Path.Combine and Version calls below then
            // throw and land in the catch, which returns false. An empty data path would not throw
            // (it names a watermark in the working folder), so it returns false at once.
            if (strDataPath == null)
            { 
               _strMessage = "strDataPath NULL in " + 
                   "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(" + 
                   "string strDataPath, string strCurrentVersion)";
               DALRONOLogger.Log(LogLevel.DALRONO_DL_WARNING, _strMessage );
            }
            if (strDataPath == String.Empty)
            {
                _strMessage = "strDataPath Empty in " +
                   "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(" +
                   "string strDataPath, string strCurrentVersion)";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_WARNING, _strMessage);
                return false;
            }
            if (strCurrentVersion == null)
            {
                _strMessage = "strCurrentVersion NULL in " +
                   "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(" +
                   "string strDataPath, string strCurrentVersion)";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_WARNING, _strMessage);
            }
            if (strCurrentVersion == string.Empty)
            {
                _strMessage = "strCurrentVersion Empty in " +
                   "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid(" +
                   "string strDataPath, string strCurrentVersion)";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_WARNING, _strMessage);
            }
            var bDownloadVersionValid = false;
            try
            {
                var strWatermarkFilePath = System.IO.Path.Combine(strDataPath, WATERMARK_FILENAME);
                var tWatermark = new Version(strCurrentVersion);
                var tDataDirWatermark = new Version(0, 0, 0, 0);
                if (System.IO.Directory.Exists(strDataPath))
                {
                    if (System.IO.File.Exists(strWatermarkFilePath))
                    {
                        // Only the first line is read; text that Version cannot parse, or an empty
                        // file where ReadLine returns null, throws into the catch and gives false.
                        var reader = System.IO.File.OpenText(strWatermarkFilePath);
                        string strDataWatermarkVersion = reader.ReadLine();
                        reader.Close();
                        tDataDirWatermark = new Version(strDataWatermarkVersion);
                    }
                }
                // The three branches cover equal, older and newer, so exactly one runs for any two
                // parsed versions.
                if (tWatermark == tDataDirWatermark)
                {
                    bDownloadVersionValid = true;
                }
                else if (tWatermark < tDataDirWatermark)
                {
                    bDownloadVersionValid = false;
                }
                else if (tWatermark > tDataDirWatermark)
                {
                    bDownloadVersionValid = true;
                    // CreateText replaces any existing content, so the file keeps only the new
                    // version line.
                    var writer = System.IO.File.CreateText(strWatermarkFilePath);
                    writer.WriteLine(tWatermark);
                    writer.Close();
                }
            }
            catch (Exception e)
            {
               _strMessage = 
                    "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.IsVersionValid: Exception:" + e.Message;
               ExceptionLogger.LogError(_strMessage);
               DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
               bDownloadVersionValid = false;
            }
            return bDownloadVersionValid;
        }

        #endregion

        #region ISBDComponent Members

        /// <summary>
        /// This component exposes no attributes of its own and always returns null.
        /// </summary>
        public ISBDAttributes Attributes
        {
            get { return null;}
        }

        #endregion

        #region ISBDServiceProvider Members

        /// <summary>
        /// Lookups are forwarded to the site set by the host; before a site is assigned, every
        /// lookup returns null.
        /// </summary>
        public ISBDService GetService(Guid Identifier)
        {
            ISBDService oService = null;
            if (_oSite != null)
            {
                oService = _oSite.GetService(Identifier);
            }
            return oService;
        }
        #endregion

        #region ISBDService Members

        ///<summary>
        ///                    Gets the DALRONO Service unique identifier
        ///                </summary>
        public Guid Identifier
        {
            get { return SERVICE_IDENTIFIER; }
        }

        ///<summary>
        ///                    Gets the DALRONO Service name
        ///                </summary>
        public String Name
        {
            get { return SERVICE_NAME; }
        }

        ///<summary>
        ///                    Gets the DALRONO Service Provider (Site)
        ///                </summary>
        public virtual ISBDServiceSite Site
        {
            // Site used by AddNotify and RemoveNotify and handed to each MainForm and child
            // service; assigning the same reference again changes nothing.
            get { return _oSite; }
            set
            {
                if (_oSite != value)
                {
                    _oSite = value;
                }
            }
        }
        #endregion

        #region ISBDOperationNotify Members

        /// <summary>
        /// Runs for host notifications once AddNotify has subscribed this service. Command
        /// notifications are matched by name in three separate checks, and since the names differ a
        /// command runs at most one branch. Activation and deactivation add or remove menu options,
        /// but only for applications present in RegisteredApplications.
        /// </summary>
        public virtual void OnOperationInvoked(DALRONOOperationType Type, object Source, ISBDAttributes Arguments)
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.OnOperationInvoked";
            DALRONOLogger.BeginNestedLog(_strMessage);
            switch (Type)
            {
                case DALRONOOperationType.DALRONO_OP_InvokeCommand:
                    var oCommand = Source as ISBDCommand;
                    // A Desktop-loaded command starts an automatic check only for an application
                    // that has called RegisterAttributes since Startup cleared the list.
                    if (oCommand != null && oCommand.Name == DESKTOPLOADED)
                    {
                        _strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: DESKTOPLOADED";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        var oApplication = oCommand.Application;
                        if (Facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name))
                        {
                            _strMessage = "Call to AutoCheckForUpdates(oApplication)";
                            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                            AutoCheckForUpdates(oApplication);
                        }
                    }
                    // Routes the Updates Found command, which the background check's completion
                    // handler invokes, to UpdatesFound, which starts a download or shows the
                    // download dialog.
                    if (oCommand != null && oCommand.Name == UPDATESFOUND)
                    {
                        _strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: UPDATESFOUND";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        _strMessage = "Call to UpdatesFound()";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        UpdatesFound();
                    }
                    // The manual override is added before the modal dialog and removed after it
                    // returns, so the attribute is present only while the dialog is open; both
                    // override steps skip applications that are not registered.
                    if (oCommand != null && oCommand.Name == CHECKFORUPDATES)
                    {
                        _strMessage = "Type == DALRONOOperationType._dalrono_op_InvokeCommand: CHECKFORUPDATES";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        var oApplication = oCommand.Application;

                        _strMessage = "Call to OverrideFrequencyFilter(oApplication.Name)";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                        OverrideFrequencyFilter(oApplication.Name);

                        _strMessage = "Call to ShowCheckForUpdates(oCommand.Application)";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                        ShowCheckForUpdates(oCommand.Application);

                        _strMessage = "Call to RemoveFrequencyFilterOverride(oApplication.Name)";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                        RemoveFrequencyFilterOverride(oApplication.Name);
                    }
                    break;
                case DALRONOOperationType.DALRONO_OP_ActivatedApplication:
                    if (Source is ISBDApplication)
                    {
                        var oApplication = Source as ISBDApplication;
                        if (Facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name))
                        {
                            _strMessage = "Type == DALRONOOperationType._dalrono_op_ActivatedApplication: Register Menu Options for SoftwareUpdateService, Help, CheckForUpdates and UpdateFound commands";
                            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                            _strMessage = "Call to RegisterMenuOptions(oApplication)";
                            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                            RegisterMenuOptions(oApplication);
                        }
                    }
                    break;
                case DALRONOOperationType.DALRONO_OP_DeactivatedApplication:
                    if (Source is ISBDApplication)
                    {
                        var oApplication = Source as ISBDApplication;
                        if (Facade.Settings.RegisteredApplications.ContainsKey(oApplication.Name))
                        {
                            _strMessage = "Type == DALRONOOperationType._dalrono_op_DeactivatedApplication: Unregister Menu Options used by SoftwareUpdateService";
                            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                            _strMessage = "Call to UnregisterMenuOptions(oApplication)";
                            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                            UnregisterMenuOptions(oApplication);
                        }
                    }
                    break;
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.OnOperationInvoked";
            DALRONOLogger.EndNestedLog(_strMessage);
        }
        #endregion

        #region SoftwareUpdateServiceAttributeSupport Members

        private void UnregisterMenuOptions(ISBDApplication oApplication)
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UnregisterMenuOptions";
            DALRONOLogger.BeginNestedLog(_strMessage);

            // Only the Check for Updates option that this service added is removed; the options of
            // the host and of other services stay.
            var oDesktopContext = (ISBDUserInterfaceService)oApplication.GetService(ServiceIdentifiers.UserInterfaceService);
            if (oDesktopContext != null)
            {
                var oMenuService = (ISBDMenuService)oDesktopContext.GetService(ServiceIdentifiers.MenuService);
                if (oMenuService != null)
                {
                    // Find and Remove take the key by reference; Find returns the matching option
                    // and sets oParent to the collection holding it, and the option is removed
                    // from that collection.
                    object oIndex = CHECKFORUPDATES;
                    ISBDOptions oParent;
                    if (oMenuService.Options.Find(ref oIndex, out oParent) != null)
                    {
                        oParent.Remove(ref oIndex);
                    }
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UnregisterMenuOptions";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Adds the Help, Check for Updates and Updates Found commands and the Check for Updates
        /// option under Help to an application's desktop. Each item is looked up first and
        /// registered only when missing, so running this on every activation adds no duplicates.
        /// The shield image is registered on every call.
        /// </summary>
        public void RegisterMenuOptions(ISBDApplication oApplication)
        {   
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.RegisterMenuOptions";
            DALRONOLogger.BeginNestedLog(_strMessage);

            var oDesktopContext = (ISBDUserInterfaceService)oApplication.GetService(ServiceIdentifiers.UserInterfaceService);
            if (oDesktopContext != null)
            {
                var oDesktopUIHelper = new DesktopUIHelper();
                var oSoftwareUpdateServiceSettingsHelper = new SoftwareUpdateServiceSettingsHelper();

                var oHelpCommand = oDesktopUIHelper.GetCommand(oDesktopContext, HELP);
                if (oHelpCommand == null)
                {
                    var oHelpCommandDescriptor = new CommandDescriptor(HELP, Resources.HelpCommandCaption);
                    oHelpCommand = oDesktopUIHelper.RegisterCommand(oDesktopContext, oHelpCommandDescriptor);
                }

                var oCheckForUpdatesCommand = oDesktopUIHelper.GetCommand(oDesktopContext, CHECKFORUPDATES);
                if (oCheckForUpdatesCommand == null)
                {
                    var oCheckForUpdatesCommandDescriptor = new CommandDescriptor(CHECKFORUPDATES, Resources.CheckForUpdatesCommandCaption);
                    oCheckForUpdatesCommand = oDesktopUIHelper.RegisterCommand(oDesktopContext, oCheckForUpdatesCommandDescriptor);
                }
                // Binds the shield image to the Check for Updates command key so that its menu
                // entry shows it.
                oDesktopUIHelper.RegisterResourceImage(oDesktopContext, new[] { SoftwareUpdateService.CHECKFORUPDATES }, Resources.Shield);

                var oUpdatesFoundCommand = oDesktopUIHelper.GetCommand(oDesktopContext, UPDATESFOUND);
                if (oUpdatesFoundCommand == null)
                {
                    var oUpdatesFoundCommandDescriptor = new CommandDescriptor(UPDATESFOUND, UPDATESFOUND);
                    oUpdatesFoundCommand = oDesktopUIHelper.RegisterCommand(oDesktopContext, oUpdatesFoundCommandDescriptor);
                }
                // Commands are registered even when the desktop has no menu service; only the menu
                // options depend on it.
                var oMenuService = (ISBDMenuService)oDesktopContext.GetService(ServiceIdentifiers.MenuService);
                if (oMenuService != null)
                {

                    var oHelpMenuOption = oDesktopUIHelper.GetMenuOption(oDesktopContext, SoftwareUpdateService.HELP);
                    if (oHelpMenuOption == null)
                    {
                        // Try and create a Help menu option
                        var oHelpMenuOptionDescriptor = new OptionDescriptor(SoftwareUpdateService.HELP);
                        oHelpMenuOption = oDesktopUIHelper.RegisterOption(oMenuService.Options, oHelpCommand,
                                                                          oHelpMenuOptionDescriptor);
                    }

                    var oCheckForUpdatesMenuOption = oDesktopUIHelper.GetMenuOption(oDesktopContext, SoftwareUpdateService.CHECKFORUPDATES);
                    if (oCheckForUpdatesMenuOption == null)
                    {
                        var oCheckForUpdatesMenuOptionDescriptor = new OptionDescriptor(SoftwareUpdateService.CHECKFORUPDATES);
                        // The option is placed under the Help option's children, so it depends on
                        // the Help option found or registered just above.
                        oCheckForUpdatesMenuOption = oDesktopUIHelper.RegisterOption(oHelpMenuOption.Children,
                                                                                     oCheckForUpdatesCommand,
                                                                                     oCheckForUpdatesMenuOptionDescriptor);
                    }
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.RegisterMenuOptions";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        #endregion

        

        private Dictionary<string, ContextBasedSoftwareUpdateService> ContextBasedServices
        {
            get
            {
                if (_oContextBasedServices == null)
                {
                    _oContextBasedServices = new Dictionary<string, ContextBasedSoftwareUpdateService>();
                }
                return _oContextBasedServices;
            }
        }

        #region ISBDService members

        ///<summary>
        ///                    Initializes the DALRONO Software Update Service
        ///                </summary>
        public virtual void Startup()
        {
            // Loads the settings repository, then clears the registered applications and saves, so
            // each application must call RegisterAttributes again in every session before menus
            // and automatic checks apply to it. A failure is written to trace and both logs and
            // not rethrown, leaving whatever settings were applied before it.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.StartUp";
            DALRONOLogger.BeginNestedLog(_strMessage);
            try
            {
				var oSoftwareUpdateServiceSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
				Facade.Settings.Repository = oSoftwareUpdateServiceSettingsHelper.GetRepository();
                Facade.Settings.RegisteredApplications.Clear();
                oSoftwareUpdateServiceSettingsHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception:");
                Trace.WriteLine(e.Message);
                _strMessage =
                    "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.StartUp: Exception: " + e.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.StartUp";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Subscribes this service to the host's operation notifications through the user-interface
        /// service from Site, which is what makes OnOperationInvoked run. Site must already be set;
        /// if that service lacks notification support nothing is subscribed.
        /// </summary>
        public void AddNotify()
        {
            _strMessage = "Add Notifications for SoftwareUpdateService";
            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

            var oUserInterfaceService = (ISBDUserInterfaceService)Site.GetService(ServiceIdentifiers.UserInterfaceService);

            if (oUserInterfaceService != null)
            {
                var oSupportsOperationNotify = oUserInterfaceService as ISBDSupportsOperationNotify;
                if (oSupportsOperationNotify != null)
                {
                    oSupportsOperationNotify.Add(this);
                }
            }
        }

        /// <summary>
        /// Reverses AddNotify by removing this service from the same notification source; Site must
        /// still be set.
        /// </summary>
        public void RemoveNotify()
        {
            _strMessage = "Remove Notifications for SoftwareUpdateService";
            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

            var oUserInterfaceService = (ISBDUserInterfaceService)Site.GetService(ServiceIdentifiers.UserInterfaceService);
            var oSupportsOperationNotify = oUserInterfaceService as ISBDSupportsOperationNotify;

            if (oSupportsOperationNotify != null)
            {
                oSupportsOperationNotify.Remove(this);
            }
        }

        /// <summary>
        /// Shutdown only runs OnApplicationShutdown: validation and, where due, launch of the
        /// separate updater process.
        /// </summary>
        public virtual void Shutdown()
        {
            OnApplicationShutdown();
        }
        #endregion

        #region ISBDContextDependentService members
        ///<summary>
        ///                    Adds attributes to the list of registered application attributes
        ///                </summary>
        public virtual void RegisterAttributes(ISBDApplication oApplication, ISBDAttributes2 oAttributes)
        {
            // Stores the attributes under the application's name and saves settings at once; that
            // name is the key that OnOperationInvoked, CanCheckNow and the frequency-filter
            // methods look up.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.RegisterAttributes";
            DALRONOLogger.BeginNestedLog(_strMessage);

            var oSoftwareUpdateServiceSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
            Facade.Settings.RegisterApplication(oApplication.Name, oAttributes);
            oSoftwareUpdateServiceSettingsHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);

            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.RegisterAttributes";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Shows the confirmation dialog modally; any result other than OK opens the host's
        /// settings through ShowSettingsForm. Either way DisplayConfirmation is then cleared and
        /// saved, so later automatic checks skip the dialog while that setting stays false.
        /// </summary>
        public void ShowConfirmationForm(ISBDApplication oApplication)
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowConfirmationForm";
            DALRONOLogger.BeginNestedLog(_strMessage);
            using (var oConfirmationForm = new ConfirmationForm { StartPosition = FormStartPosition.CenterParent })
            {
                DialogResult oResult = oConfirmationForm.ShowDialog();
                if (oResult != DialogResult.OK)
                {
                    ShowSettingsForm(oApplication);
                }
                var oSoftwareUpdateServiceSettingsHelper = new SoftwareUpdateServiceSettingsHelper();
                Facade.Settings.DisplayConfirmation = false;
                oSoftwareUpdateServiceSettingsHelper.SetSoftwareUpdateServiceSettings(Facade.Settings);


            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowConfirmationForm";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Shows the Check For Updates modal Form
        /// </summary>
        public void ShowCheckForUpdates(ISBDApplication oApplication)
        {
            // Opens the Check for Updates dialog modally on the calling thread and keeps the
            // user's choice in Action for OnApplicationShutdown; choosing Install Now also asks
            // the desktop to exit through CloseDesktop.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowCheckForUpdates";
            DALRONOLogger.BeginNestedLog(_strMessage);
            if (oApplication == null)
            {
                _strMessage = "oApplication NULL in ShowCheckForUpdates(ISBDApplication oApplication)";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_WARNING, _strMessage);
            }
            using (
                var oMainForm = new MainForm
                                    {
                                        HelpFilePath = HelpFileHelper.GetHelpFilePath (oApplication), 
                                        Facade = Facade, Site = Site, 
                                        StartPosition = FormStartPosition.CenterParent, UseThemes = false
                                    }
                )
            {

                _strMessage = "Show Main Form";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                oMainForm.ShowDialog();

                Action = oMainForm.Action;
                
                if (oMainForm.Action == MainForm.ACTION_INSTALL_NOW)
                {
                    _strMessage = "Call to CloseDesktop due to MainForm.ACTION_INSTALL_NOW";
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                    CloseDesktop(oApplication);
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowCheckForUpdates";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Shows an Error Message form asynchronously.
        /// </summary>
        /// <param name="oError"></param>
        private void ShowServiceError(SoftwareUpdateError oError)
        {
            // Shows the error form without blocking the caller, which is often the timer or a
            // transfer event handler.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceError";
            DALRONOLogger.BeginNestedLog(_strMessage);
            var oThread = new Thread(MainForm.ShowError);
            // Windows Forms needs a single-threaded apartment, and the apartment state can only be
            // set before Start, hence this order.
            oThread.TrySetApartmentState(ApartmentState.STA);
            oThread.Start(oError);
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceError";
            DALRONOLogger.EndNestedLog(_strMessage);
        }


        /// <summary>
        /// Same flow as ShowCheckForUpdates, but MainForm opens at the download step; its owner is
        /// the application stored by AutoCheckForUpdates, and the action goes into the field that
        /// Action reads.
        /// </summary>
        private void ShowServiceFoundUpdatesToDownload(ISBDApplication oApplication)
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceFoundUpdatesToDownload";
            DALRONOLogger.BeginNestedLog(_strMessage);
            using (
                var oMainForm = new MainForm
                                    {
                                        HelpFilePath = HelpFileHelper.GetHelpFilePath(oApplication),
                                        Facade = Facade,
                                        Site = Site,
                                        StartPosition = FormStartPosition.CenterParent,
                                        Command = MainForm.COMMAND_SHOWDOWNLOAD, UseThemes = false
                                    }
                )
            {
                oMainForm.ShowDialog();
                _strAction = oMainForm.Action;
                if (oMainForm.Action == MainForm.ACTION_INSTALL_NOW)
                {
                    _strMessage = "Call to CloseDesktop due to MainForm.ACTION_INSTALL_NOW";
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                    CloseDesktop(oApplication);
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowServiceFoundUpdatesToDownload";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Opens the host's common options by invoking that desktop command when it exists;
        /// otherwise nothing happens.
        /// </summary>
        public void ShowSettingsForm(ISBDApplication oApplication)
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowSettingsForm";
            DALRONOLogger.BeginNestedLog(_strMessage);
            var oDesktopUIHelper = new DesktopUIHelper();
            var oDesktopContext = (ISBDUserInterfaceService)oApplication.GetService(ServiceIdentifiers.UserInterfaceService);
            var oCommonOptionsCommand = oDesktopUIHelper.GetCommand(oDesktopContext, DesktopCommands.CommonOptions);
            if (oCommonOptionsCommand != null)
            {
                oCommonOptionsCommand.InvokeCommand(null);
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.ShowSettingsForm";
            DALRONOLogger.EndNestedLog(_strMessage);
        }
        ///<summary>Close Desktop
        ///                </summary>
        /// <param name="oApplication"></param>
        public void CloseDesktop(ISBDApplication oApplication)
        {
            // Exits the desktop by invoking its File Exit command when the desktop has one; an
            // exception from that command is logged and not rethrown, so the calling dialog flow
            // returns normally.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.CloseDesktop";
            DALRONOLogger.BeginNestedLog(_strMessage);
            if (oApplication == null)
            {
                _strMessage = "oApplication NULL in CloseDesktop(ISBDApplication oApplication)";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_WARNING, _strMessage);
            }
            var oDesktopUIHelper = new DesktopUIHelper();
            var oDesktopContext = (ISBDUserInterfaceService)oApplication.GetService(ServiceIdentifiers.UserInterfaceService);
            var oFileExitCommand = oDesktopUIHelper.GetCommand(oDesktopContext, DesktopCommands.FileExit);
            if (oFileExitCommand != null)
            {
                try
                {
                    _strMessage =
                        "Call to oFileExitCommand.InvokeCommand(null)";
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                    oFileExitCommand.InvokeCommand(null);
                }
                catch (Exception e)
                {
                    _strMessage =
                        "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.CloseDesktop: Exception: " + e.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.CloseDesktop";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        #endregion

        #region Timer Elapsed Event Handling

        /// <summary>
        /// Handle the timer event:   Timer occurs every hour, forting a Check for Updates when
        /// a transfer error persists for 5 successive times.     The user is then sent an Error Message
        /// using a Error Message form running asynchronously. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // At exactly five failures the timer is stopped and disabled and the stored failure is
            // shown once on a separate thread. A SoftwareUpdateException keeps its own code and
            // description, any other exception is sent as code 99 with its message, and with
            // neither stored, code 99 goes out without a description. Both stored failures are
            // then cleared, while the count is left unchanged.
            if (_iErrorCount == 5)
            {
                if (Timer.Enabled)
                {
                    Timer.Stop();
                    Timer.Enabled = false;
                    if (_oSoftwareUpdateException != null)
                    {
                        var oError = new SoftwareUpdateError
                                                              {
                                                                  ErrorCode = _oSoftwareUpdateException.ErrorCode,
                                                                  ErrorDescription =
                                                                      _oSoftwareUpdateException.ErrorDescription
                                                              };
                        ShowServiceError(oError);
                    }
                    else
                    {
                        var oError = new SoftwareUpdateError();

                        oError.ErrorCode = 99;
                        if (_oException != null)
                        {
                            oError.ErrorDescription = _oException.Message;

                        }
                        ShowServiceError(oError);
                    }
                    _oSoftwareUpdateException = null;
                    _oException = null;
                }
            }
            else
            {
                try
                {
                    // The timer is stopped while the check runs; on success nothing here starts it
                    // again, and every Timer.Start in this class sits on a failure path.
                    Timer.Stop();
                    // True when automatic download is off; both the timer and the background
                    // worker pass this flag to CheckForSoftwareUpdates.
                    Boolean bPriority = GetJobPriority();
                    Facade.CheckForSoftwareUpdates(bPriority);
                    if (Facade.CanTransferSoftwareUpdates())
                    {
                        if (Facade.Settings.AutoDownload)
                        {
                            // Handlers are added on every tick that reaches this point; whichever
                            // fires removes both, so the add and the remove stay paired and nothing
                            // is handled twice.
                            Facade.SoftwareUpdatesTransferred += SoftwareUpdatesTransferred;
                            Facade.SoftwareUpdatesTransferError += SoftwareUpdatesTransferError;
                            // Every ticket the facade holds is queued for download before the
                            // transfer starts.
                            foreach (var oTicket in Facade.SoftwareUpdateTickets.Values)
                            {
                                Facade.SoftwareUpdatesToDownload.Add(oTicket.ID);
                            }
                            Facade.StartTransferringSoftwareUpdates();
                        }
                        else
                        {
                            // Without automatic download the user gets the download dialog, owned
                            // by the application from the last automatic check.
                            ShowServiceFoundUpdatesToDownload(_oApplication);
                        }
                    }
                }
                catch (SoftwareUpdateException oSoftwareUpdateException)
                {
                    _strMessage =
                        "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.Timer_Tick: Exception:" + oSoftwareUpdateException.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                    _oSoftwareUpdateException = oSoftwareUpdateException;
                    _oException = null;
                    _iErrorCount += 1;
                    // Math.Pow(1, n) is 1 for every count, so the interval is set to 3,600,000 ms,
                    // one hour, after each failure; with a count of 3, 3600000 * 1 = 3600000. The
                    // restart makes the next tick retry the check.
                    Timer.Interval = 3600000*Convert.ToInt32(Math.Pow(1, Convert.ToDouble(_iErrorCount)));
                    Timer.Start();
                }
                catch (Exception oException)
                {
                    _strMessage =
                        "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.Timer_Tick: Exception: " + oException.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                    _oException = oException;
                    _oSoftwareUpdateException = null;
                    _iErrorCount += 1;
                    Timer.Interval = 3600000 * Convert.ToInt32(Math.Pow(1, Convert.ToDouble(_iErrorCount)));
                    Timer.Start();
                }
            }
        }

        #endregion


        /// <summary>
        /// Returns true exactly when AutoDownload is off and false when it is on.
        /// </summary>
        private bool GetJobPriority()
        {
            Boolean bPriority = false;

            if (!Facade.Settings.AutoDownload)
            {
                bPriority = true;
            }
            return (bPriority);
        }

		/// <summary>
		/// The AutoCheckForUpdates method is called when App for which Service Provider is running as a Service is started.
		/// Service shows a PopUp Message form informing application of updates when user does not have Automatic Download
        /// enabled and autochecking for updates has been enabled in the Settings dialog. 
		/// </summary>
		/// <param name="oApplication"></param>
	    internal void AutoCheckForUpdates(ISBDApplication oApplication)
		{
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.AutoCheckForUpdates";
			DALRONOLogger.BeginNestedLog(_strMessage);
            // The confirmation dialog comes first and blocks this call until the user closes it
            // and any settings window it opened.
            if (Facade.Settings.DisplayConfirmation)
            {
                _strMessage = "Call to ShowConfirmationForm(oApplication)";
                DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
                ShowConfirmationForm(oApplication);
            }
            _strMessage = "Call to Facade.ReviewSoftwareUpdates()";
            DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);
            // ReviewSoftwareUpdates runs on every call, even when automatic checking is off or not
            // yet due.
            Facade.ReviewSoftwareUpdates();
            // The check starts only when AutoCheck is set and at least one registered application
            // is due. CanCheckNow runs outside the try block, so an exception from it, such as an
            // unreadable last-check date, reaches OnOperationInvoked's caller.
            if (Facade.Settings.AutoCheck && CanCheckNow())
            {
                try
                {
                    // Stored so that UpdatesFound or a later timer tick can show the download
                    // dialog for this application.
                    _oApplication = oApplication;
                    var oDesktopUIHelper = new DesktopUIHelper();
                    var service = oApplication.GetService(ServiceIdentifiers.UserInterfaceService);
                    var oDesktopContext = (ISBDUserInterfaceService) service;
                    if (oDesktopContext != null)
                    {
                        // Looked up before the worker starts so the completion handler can invoke
                        // it without the application; if the desktop has no user-interface service
                        // it keeps its earlier value.
                        _oUpdatesFoundCommand = oDesktopUIHelper.GetCommand(oDesktopContext, SoftwareUpdateService.UPDATESFOUND);
                    }
                 
                    // The facade's check runs on a thread-pool thread so the desktop stays
                    // responsive; RunWorkerCompleted follows when it ends.
                    var oTicketServiceWorker = new BackgroundWorker
                                                   {
                                                               WorkerReportsProgress = false, 
                                                               WorkerSupportsCancellation = false
                                                   };
                    oTicketServiceWorker.DoWork += TicketServiceWorker_DoWork;
                    oTicketServiceWorker.RunWorkerCompleted += TicketServiceWorker_RunWorkerCompleted;
                    // The catch blocks below only cover starting the worker. An exception inside
                    // DoWork arrives in RunWorkerCompleted as oEventArgs.Error, which that handler
                    // treats as a failed check.
                    oTicketServiceWorker.RunWorkerAsync(oApplication);
                }
                catch (SoftwareUpdateException oSoftwareUpdateException)
                {
                    _strMessage = 
                        "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.AutoCheckForUpdates: Exception: " + oSoftwareUpdateException.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                    _oSoftwareUpdateException = oSoftwareUpdateException;
                    _iErrorCount += 1;
                    Timer.Start();
                }
                catch (Exception oException)
                {
                    _strMessage = 
                        "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.AutoCheckForUpdates: Exception: " + oException.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                    _oException = oException;
                    _iErrorCount += 1;
                    Timer.Start();
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.AutoCheckForUpdates";
            DALRONOLogger.EndNestedLog(_strMessage);
		}

        /// <summary>
        /// Runs on the worker thread. Any exception here becomes Error in the completion event, and
        /// the application argument is passed through as the result.
        /// </summary>
        private void TicketServiceWorker_DoWork(object sender, DoWorkEventArgs oEventArgs)
        {
            Boolean bPriority = GetJobPriority();

            Facade.CheckForSoftwareUpdates(bPriority);
            oEventArgs.Result = oEventArgs.Argument;
        }

        /// <summary>
        /// Rethrowing the worker's error sends it into the same counting catch blocks as other
        /// failures. On success the Updates Found command is invoked whether or not the check found
        /// anything, and UpdatesFound then decides through CanTransferSoftwareUpdates. If the
        /// command was not found, a successful check ends here.
        /// </summary>
        private void TicketServiceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs oEventArgs)
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.TicketServiceWorker_RunWorkerCompleted";
            DALRONOLogger.BeginNestedLog(_strMessage);
            try
            {
                // A failed check is handled as a failure below and finds no updates.
                if (oEventArgs.Error != null)
                {
                    throw oEventArgs.Error;
                }
                // Tell Desktop to Invoke Command to confirm Download
                if (_oUpdatesFoundCommand != null)
                {
                    _strMessage = "Call to _oUpdatesFoundCommand.InvokeCommand(null)";
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                    _oUpdatesFoundCommand.InvokeCommand(null);
                }
            }
            catch (SoftwareUpdateException oSoftwareUpdateException)
            {
                _strMessage =
                    "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.TicketServiceWorker_RunWorkerCompleted: Exception: " + oSoftwareUpdateException.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                _oSoftwareUpdateException = oSoftwareUpdateException;
                _iErrorCount += 1;
                Timer.Start();
            }
            catch (Exception oException)
            {
                _strMessage =
                    "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.TicketServiceWorker_RunWorkerCompleted: Exception: " + oException.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                _oException = oException;
                _iErrorCount += 1;
                Timer.Start();
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.TicketServiceWorker_RunWorkerCompleted";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

		/// <summary>
		/// UpdatesFound method is invoked if user has Automatic Download enabled and updates are available
		/// for Application with which this Service Provider is associated.
		/// </summary>
        private void UpdatesFound()
        {
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UpdatesFound";
            DALRONOLogger.BeginNestedLog(_strMessage);
            try
            {
                // Nothing happens when the facade reports nothing to transfer.
                if (Facade.CanTransferSoftwareUpdates())
                {
                    if (Facade.Settings.AutoDownload)
                    {
                        // These subscriptions are paired with the removals at the start of both
                        // transfer handlers, as in Timer_Tick.
                        Facade.SoftwareUpdatesTransferred += SoftwareUpdatesTransferred;
                        Facade.SoftwareUpdatesTransferError += SoftwareUpdatesTransferError;
                        foreach (var oTicket in Facade.SoftwareUpdateTickets.Values)
                        {
                            Facade.SoftwareUpdatesToDownload.Add(oTicket.ID);
                        }

                        _strMessage =
                            "Call to Facade.StartTransferringSoftwareUpdates()";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        Facade.StartTransferringSoftwareUpdates();
                    }
                    else
                    {
                        _strMessage =
                            "Call to ShowServiceFoundUpdatesToDownload(_oApplication)";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        // The dialog is owned by the application stored by AutoCheckForUpdates,
                        // which stays null if no automatic check has passed its checks.
                        ShowServiceFoundUpdatesToDownload(_oApplication);
                    }
                }
            }
            catch (SoftwareUpdateException oSoftwareUpdateException)
            {
               _strMessage =
                    "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UpdatesFound: Exception:" + oSoftwareUpdateException.Message;
               ExceptionLogger.LogError(_strMessage);
               DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
               _oSoftwareUpdateException = oSoftwareUpdateException;
               _iErrorCount += 1;
               Timer.Start();
            }
            catch (Exception oException)
            {
               _strMessage = 
                    "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdateService.UpdatesFound: Exception: " + oException.Message;
               ExceptionLogger.LogError(_strMessage);
               DALRONOLogger.Log(LogLevel.DALRONO_DL_ERROR, _strMessage);
                _oException = oException;
               _iErrorCount += 1;
               Timer.Start();
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UpdatesFound";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

		/// <summary>
		/// SoftwareUpdatesTransferError logs the Error to a file if the error is not handled.
        /// Designated Error Codes are logged and forced to asynchronous inform user of error.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
        private void SoftwareUpdatesTransferError(Object oSender, SoftwareUpdateTransferErrorEventArgs oArgs)
        {
            // Codes are grouped into service codes 1, 3 and 5. Codes 1 and 3 and any unlisted code
            // are stored for Timer_Tick, raise the count and start the hourly timer so the next
            // tick retries; unlisted codes are stored as 99. Code 5 and its partner stop the timer
            // and report at once instead, without counting.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferError";
            DALRONOLogger.BeginNestedLog(_strMessage);
            // Both handlers are unsubscribed first so one transfer failure is handled once; a
            // later download must subscribe again.
            Facade.SoftwareUpdatesTransferError -= SoftwareUpdatesTransferError;
            Facade.SoftwareUpdatesTransferred -= SoftwareUpdatesTransferred;
            switch (oArgs.ErrorCode)
            {
                case 1:
                case 0x80190194:
                    _oSoftwareUpdateException = new SoftwareUpdateException
                                                    {
                                                        ErrorCode = 1, 
                                                        ErrorDescription =
                                                            oArgs.ErrorDescription
                                                    };
                    _iErrorCount += 1;
                    Timer.Start();
                    break;
                // For example, an event code of 3 stores a SoftwareUpdateException with code 3 and
                // the event's description, raises the count by one and starts the timer.
                case 3:
                case 0x80200010:
                    _oSoftwareUpdateException = new SoftwareUpdateException
                                                    {
                                                        ErrorCode = 3, 
                                                        ErrorDescription =
                                                            oArgs.ErrorDescription
                                                    };
                    _iErrorCount += 1;
                    Timer.Start();
                    break;
                case 5:
                case 0x80070070:
                    // No retry is scheduled here; the timer stays stopped until another failure
                    // path starts it.
                    Timer.Stop();
                    var oError = new SoftwareUpdateError
                                     {
                                         ErrorCode = 5, 
                                         ErrorDescription = oArgs.ErrorDescription
                                     };
                    ShowServiceError(oError);
                    break;
                default:
                    _oSoftwareUpdateException = new SoftwareUpdateException();
                    _oSoftwareUpdateException.ErrorCode = 99;
                    _oSoftwareUpdateException.ErrorDescription = oArgs.ErrorDescription;
                    _iErrorCount += 1;
                    Timer.Start();
                    break;
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferError";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

		/// <summary>
		/// SoftwareUpdatesTransferred is only active if Automatic Download and Downloads occur. Event is
		/// exercized if Check for Update alone is invoked. Check To see if any updates were downloaded
		/// and mark the service as ready to install. The install action is performed after successful Download.
		/// </summary>
		/// <param name="oSender"></param>
		/// <param name="oArgs"></param>
        private void SoftwareUpdatesTransferred(Object oSender, SoftwareUpdateDownloadedEventArgs oArgs)
        {
            // When AutoCheck is off, tickets from this transfer are not validated here;
            // OnApplicationShutdown still validates through CanValidateSoftwareUpdates.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferred";
            DALRONOLogger.BeginNestedLog(_strMessage);
            // Both handlers are removed before the loop so the handler runs once for each
            // subscription.
            Facade.SoftwareUpdatesTransferred -= SoftwareUpdatesTransferred;
            Facade.SoftwareUpdatesTransferError -= SoftwareUpdatesTransferError;
            if (Facade.Settings.AutoCheck)
            {
                foreach (var oTicket in oArgs.SoftwareUpdateTickets)
                {
                    // Only tickets already in the Validated state are passed to validation;
                    // other states are skipped.
                    if (oTicket.State == SoftwareUpdateTicketState.Validated)
                    {
                        Facade.ValidateSoftwareUpdate(oTicket);
                    }
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.SoftwareUpdatesTransferred";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

		/// <summary>
		/// OnApplicationShutdown method is invoked during normal shutdown sequence.  It performs as follows:
		///   1) If the Software Update ticket state is Downloaded, download has completed and files are in download
		///   folder:    perform validation.
		///   2) If the Software Update ticket state is Validated and Validation has succeeded, perform installation.   Note:   
		///   user should have entered Install Now and .   
        /// 3) If the Action was install, we're coming out of Installation, so no need to check for updates/install
		/// </summary>
        internal void OnApplicationShutdown()
        {   
            // Runs from Shutdown; its steps are validation first, then the install decision.
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.OnApplicationShutdown";
            DALRONOLogger.BeginNestedLog(_strMessage);

            // Pending downloads are validated before the install decision below, which depends on
            // the facade's own checks.
            if (Facade.CanValidateSoftwareUpdates())
            {
                ISoftwareUpdateTicket oTicket;
                Facade.ValidateSoftwareUpdates(out oTicket);
            }
            if (Facade.CanInstallSoftwareUpdates())
            {
                // An explicit choice in MainForm takes precedence: Install Now starts the updater
                // in install mode, and Install Later shows the install-after-shutdown screen. With
                // no recorded choice, the AutoInstall setting decides.
                if (Action == MainForm.ACTION_INSTALL_NOW) 
                {
                    _strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_INSTALL); MainForm.ACTION_INSTALL_NOW";
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                    LaunchMainFormOutsideDesktop(MainForm.COMMAND_INSTALL);
                }
                else if (Action == MainForm.ACTION_INSTALL_LATER)
                {
                    _strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN); MainForm.ACTION_INSTALL_LATER";
                    DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                    LaunchMainFormOutsideDesktop(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN);
                }
                else if (Facade.CanInstallSoftwareUpdates()) 
                {
                    if (Facade.Settings.AutoInstall)
                    {
                        // For an unattended install the queue is rebuilt from every ticket the
                        // facade holds, and the facade is handed to SoftwareUpdateFacadeHelper
                        // before the updater process starts.
                        Facade.SoftwareUpdatesToInstall.Clear();

                        foreach (ISoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
                        {
                            Facade.SoftwareUpdatesToInstall.Add(oTicket.ID);
                        }

                        SoftwareUpdateFacadeHelper oSoftwareUpdateFacadeHelper =
                            new SoftwareUpdateFacadeHelper();
                        oSoftwareUpdateFacadeHelper.SetSoftwareUpdateFacade(Facade);

                        _strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_INSTALL)";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        LaunchMainFormOutsideDesktop(MainForm.COMMAND_INSTALL);
                    }
                    else
                    {
                        _strMessage = "Call to LaunchMainFormOutsideDesktop(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN)";
                        DALRONOLogger.Log(LogLevel.DALRONO_DL_DEBUG, _strMessage);

                        LaunchMainFormOutsideDesktop(MainForm.COMMAND_SHOWINSTALLAFTERSHUTDOWN);
                    }
                }
            }
            _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.OnApplicationShutdown";
            DALRONOLogger.EndNestedLog(_strMessage);
        }

        /// <summary>
        /// Decides whether one product is due for a check. With no stored information the rule is
        /// weekly from DateTime.MinValue, which is long past, so the answer is true. For example,
        /// weekly with the last check three days ago puts the next check four days ahead and gives
        /// false, while daily with the last check 30 hours ago gives true.
        /// </summary>
        private bool CanCheckNow(string strProductID)
        {
            Boolean bCanCheckNow = false;
            string strUpdateOccurrence = "weekly";
            DateTime tLastSoftwareUpdateCheck = DateTime.MinValue;

            if (Facade.Settings.ApplicationUpdateCheckInformation.ContainsKey(strProductID))
            {
                var oAppUpdateChkInfo = Facade.Settings.ApplicationUpdateCheckInformation[strProductID];
                if (oAppUpdateChkInfo.ContainsKey(SoftwareUpdateFacadeSettings.LASTSOFTWAREUPDATECHECK))
                {
                    var strLastSoftwareUpdateCheck = oAppUpdateChkInfo[SoftwareUpdateFacadeSettings.LASTSOFTWAREUPDATECHECK];
                    // Convert.ToDateTime parses with the current culture and throws on text it
                    // cannot read, which ends this method with that exception.
                    tLastSoftwareUpdateCheck = Convert.ToDateTime(strLastSoftwareUpdateCheck);
                }
                if (oAppUpdateChkInfo.ContainsKey(SoftwareUpdateFacadeSettings.AUTOMATEDCHECKFREQUENCY))
                {
                    strUpdateOccurrence = oAppUpdateChkInfo[SoftwareUpdateFacadeSettings.AUTOMATEDCHECKFREQUENCY];
                }
            }

            // For onstartup, or any value not matched exactly, case included, the next check stays
            // at DateTime.MinValue, so a check is due every time.
            var tNextSoftwareUpdateCheck = DateTime.MinValue;
            switch (strUpdateOccurrence)
            {
                case "onstartup":
                    break;
                case "daily":
                    tNextSoftwareUpdateCheck = tLastSoftwareUpdateCheck.AddDays(1);
                    break;
                case "weekly":
                    tNextSoftwareUpdateCheck = tLastSoftwareUpdateCheck.AddDays(7);
                    break;
                case "monthly":
                    tNextSoftwareUpdateCheck = tLastSoftwareUpdateCheck.AddMonths(1);
                    break;
                default:
                    break;
            }
            if(tNextSoftwareUpdateCheck < DateTime.Now)
            {
                bCanCheckNow = true;
            }
            return bCanCheckNow;
        }

        /// <summary>
        /// Due when any registered application is due, stopping at the first; with no registered
        /// applications the loop never runs, the result is false and no automatic check starts.
        /// </summary>
        private bool CanCheckNow()
        {
            Boolean bCanCheckNow = false;
            foreach (string strProductID in Facade.Settings.RegisteredApplications.Keys)
            {
                bCanCheckNow = CanCheckNow(strProductID);
                if(bCanCheckNow)
                {
                    break;
                }
            }
            return bCanCheckNow;
        }

        /// <summary>
        /// Starts the updater only when no process of that name is running; otherwise nothing
        /// starts and strMode is dropped. The arguments are the mode, then the help parameter with
        /// a quoted path taken from the first ticket that has a help-file attribute. For mode M and
        /// help path p the arguments become M, a space, PARAM_HELP and "p".
        /// </summary>
        private void LaunchMainFormOutsideDesktop(string strMode)
        {
            if(!ProcessHelper.IsProcessRunning(SAGE_SOFTWARE_UPDATE_APPLICATION_PROCESS)) {
                var oProcess = new Process();
                oProcess.StartInfo.UseShellExecute = true;
                oProcess.StartInfo.WorkingDirectory = Application.StartupPath;
                oProcess.StartInfo.FileName = SAGE_SOFTWARE_UPDATE_APPLICATION;
                oProcess.StartInfo.Arguments = strMode;
                Attribute oAttribute;
                foreach (ISoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
                {
                    oAttribute = oTicket.Attributes.Find(delegate(Attribute attribute) { return attribute.Key == HelpFileHelper.ATTRIB_HELP_FILE_NAME;});
                    if (oAttribute != null)
                    {
                        var strHelpFilePath = HelpFileHelper.GetHelpFilePath(oTicket.Attributes);
                        if (strHelpFilePath != null)
                        {
                            // Quotes already inside the path are removed so that the quotes added
                            // below keep it one argument.
                            strHelpFilePath = strHelpFilePath.Replace("\"", string.Empty);
                        }
                        oProcess.StartInfo.Arguments += string.Format(" {0}\"{1}\"", MainForm.PARAM_HELP, strHelpFilePath);
                        break;
                    }
                }
                // With UseShellExecute set, the file name is resolved against the working
                // directory set above.
                oProcess.Start();
            }
        }

        /// <summary>
        /// Adds the manual override marker to the application's registered attributes; unregistered
        /// applications and null attribute sets are left alone, and the set is written back under
        /// the same name.
        /// </summary>
        private void OverrideFrequencyFilter(string strApplicationName)
        {
            if (Facade.Settings.RegisteredApplications.ContainsKey(strApplicationName))
            {

                Attributes oAttributes = Facade.Settings.RegisteredApplications[strApplicationName];
                if (oAttributes != null)
                {
                    oAttributes.Add(FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE, FREQUENCY_FILTER_OVERRIDE_MANUAL);
                    Facade.Settings.RegisteredApplications[strApplicationName] = oAttributes;
                }
            }
        }

        /// <summary>
        /// Removes that marker when present; otherwise nothing changes.
        /// </summary>
        private void RemoveFrequencyFilterOverride(string strApplicationName)
        {
            if (Facade.Settings.RegisteredApplications.ContainsKey(strApplicationName))
            {
                Attributes oAttributes = Facade.Settings.RegisteredApplications[strApplicationName];
                if (oAttributes != null && oAttributes.ContainsKey(FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE))
                {
                    oAttributes.Remove(FREQUENCY_FILTER_OVERRIDE_ATTRIBUTE);
                    Facade.Settings.RegisteredApplications[strApplicationName] = oAttributes;
                }
            }
        }

        /// <summary>
        /// Context Dependent Service:   Creates a ContextBasedService for each
        /// Application that registers its Attributes with the SoftwareUpdateService.
        /// </summary>
        /// <param name="Component"></param>
        /// <returns></returns>
        public ISBDService Attach(Object Component)
        {
            // Only application components get a child service; any other component gets null.
            ContextBasedSoftwareUpdateService oContextBasedSoftwareUpdateService = null;
            if (Component is ISBDApplication)
            {
                var oApplication = Component as ISBDApplication;

                // Each application name gets one child, created with this site, this parent and
                // the application; later calls for the same name return that child even if the
                // application object differs.
                if (!ContextBasedServices.ContainsKey(oApplication.Name))
                {
                    oContextBasedSoftwareUpdateService = new ContextBasedSoftwareUpdateService();
                    oContextBasedSoftwareUpdateService.Site = Site;
                    oContextBasedSoftwareUpdateService.ParentService = this;
                    oContextBasedSoftwareUpdateService.Application = oApplication;
                    ContextBasedServices.Add(oApplication.Name, oContextBasedSoftwareUpdateService);
                }
                else
                {
                    oContextBasedSoftwareUpdateService = ContextBasedServices[oApplication.Name];
                }
            }
            return oContextBasedSoftwareUpdateService;
        }

        /// <summary>
        /// Drops the child for the application's name, so a later Attach creates a new one; other
        /// components are ignored, and removing a name that is not present does nothing.
        /// </summary>
        public void Detach(Object Component, ISBDService Service)
        {
            if (Component is ISBDApplication)
            {
                var oApplication = Component as ISBDApplication;

                ContextBasedServices.Remove(oApplication.Name);
            }
        }
    }
}
