/*
 * Runs a fixed-size dialog that takes the user through checking for, downloading, validating and
 * installing software updates, and renders each step as an HTML page in an embedded WebBrowser.
 * The Command set before the form loads picks the first step in DoCommand. Each long step runs on
 * a lazily created BackgroundWorker whose completed handler chooses the next page, so control
 * moves from check to transfer to validation to the install choice, and any error diverts to an
 * error page. All shared state lives in the Facade: the ticket dictionary, the download and
 * install ID lists, and the settings. The form copies checkbox states from the rendered HTML into
 * those lists, saves them through SoftwareUpdateFacadeHelper, and leaves the user's install-now or
 * install-later choice in Action when it closes. It also acts as the browser's IDocHostUIHandler,
 * so it controls keyboard shortcuts, the context menu and border styling.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.IO;
using MsHtmHstInterop;
using Sage.Common.Controls;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.Model;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties;
using CalbeTroPlatformInterfaces;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    /// <summary>
    /// ShowPage registers this form as the document's UI handler again after every page write,
    /// because each write creates a new document and the IDocHostUIHandler members below only take
    /// effect on a document that has been given this handler.
    /// </summary>
    public class MainForm : ThemedForm, IDocHostUIHandler
    {
        /// <summary>
        /// These command values are matched in DoCommand when the form loads. Any value without a
        /// case, including the empty default of _strCommand, falls through to a fresh update check.
        /// </summary>
        public const string COMMAND_SHOWCHECKINGFORUPDATES = "showcheckingforupdates";
        public const string COMMAND_SHOWERROR = "showerror";
        public const string COMMAND_SHOWSERVICENOTCONTACTABLE = "showservicenotcontactable";
        public const string COMMAND_SHOWINSTALL = "showinstall";
        public const string COMMAND_SHOWDOWNLOAD = "download";
        public const string COMMAND_SHOWINSTALLAFTERSHUTDOWN = "showinstallaftershutdown";
        public const string COMMAND_INSTALL = "install";
        /// <summary>
        /// Action values. Install Now sets the first only when at least one update is selected, and
        /// Install Later always sets the second. Every other way of closing leaves Action empty.
        /// </summary>
        public const string ACTION_INSTALL_NOW = "installnow";
        public const string ACTION_INSTALL_LATER = "installlater";
        public const string PARAM_HELP = "/help:";
        /// <summary>
        /// Starts from the default help file. It is replaced by the HelpFilePath setter and again
        /// by every install progress report, so Help may open a different file once installation
        /// begins.
        /// </summary>
        string _helpFilePath = HelpFileHelper.GetHelpFilePath();
        string _strCommand = string.Empty;

        // action chosen by the user
        string _strAction = string.Empty;
        public const string RESOURCES = "Resources";
        /// <summary>
        /// Holds the text of the most recently logged exception. Several methods reuse it, and it
        /// is overwritten each time something is logged.
        /// </summary>
        string _strMessage = null;

        /// <summary>
        /// Owns the two timers, so disposing the form through Dispose also releases them.
        /// </summary>
        private IContainer components = null;
        private WebBrowser oWebBrowser;
        private System.Windows.Forms.Timer oDownloadTimer;
        private System.Windows.Forms.Timer oInstallTimer;
        private Sage.Common.Controls.Button oCloseButton;
        private Sage.Common.Controls.Button oDownloadButton;
        private Sage.Common.Controls.Button oInstallNowButton;
        private Sage.Common.Controls.Button oHelpButton;
        private Sage.Common.Controls.Button oInstallLaterButton;
        private Sage.Common.Controls.Button oInstallButton;
        private Sage.Common.Controls.Button oCancelDownloadButton;
        private Sage.Common.Controls.Button oCancelAutomatedDownloadButton;
        private Sage.Common.Controls.Button oResumeAutomatedDownloadButton;
        private Sage.Common.Controls.Button oErrorDetailsButton;
        private Sage.Common.Controls.Panel oPanel;

        /// <summary>
        /// Used by TranslateAccelerator. A negative return means the high bit is set, which means
        /// the key is down at the moment of the call.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// Stays null until the Facade getter creates it through the factory, unless a caller
        /// assigns one first.
        /// </summary>
        private ISoftwareUpdateFacade _oSoftwareUpdateFacade = null;

        SoftwareUpdateError _oSoftwareUpdateError = null;

        /// <summary>
        /// Created on first use by the PageBuilder property and bound to oWebBrowser.
        /// </summary>
        PageBuilder _oPageBuilder = null;

        /// <summary>
        /// Each worker is created once, on first access through its property, with its handlers
        /// wired at that point. Reusing the same instance is what lets the IsBusy checks below
        /// prevent overlapping runs of the same step.
        /// </summary>
        BackgroundWorker _oTicketWorker = null;
        BackgroundWorker _oTransferWorker = null;
        BackgroundWorker _oValidationWorker = null;
        BackgroundWorker _oInstallWorker = null;

        /// <summary>
        /// Service provider used only by the Close button to reach the shared data service. Dispose
        /// clears it.
        /// </summary>
        ISBDServiceSite _oSite = null;

        /// <summary>
        /// Drops the site reference and forces a collection before the designer components and the
        /// base form are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _oSite = null;
            GC.Collect();
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls, applies their localized layout and text from the form's resource
        /// file, and wires the Navigating, Click, Load and HelpRequested handlers. Controls added
        /// earlier sit higher in the z-order, so oPanel, added last, lies behind the browser and
        /// every button.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            oWebBrowser = new WebBrowser();
            oCloseButton = new Sage.Common.Controls.Button();
            oDownloadTimer = new System.Windows.Forms.Timer(components);
            oInstallTimer = new System.Windows.Forms.Timer(components);
            oDownloadButton = new Sage.Common.Controls.Button();
            oInstallNowButton = new Sage.Common.Controls.Button();
            oHelpButton = new Sage.Common.Controls.Button();
            oInstallLaterButton = new Sage.Common.Controls.Button();
            oInstallButton = new Sage.Common.Controls.Button();
            oCancelDownloadButton = new Sage.Common.Controls.Button();
            oCancelAutomatedDownloadButton = new Sage.Common.Controls.Button();
            oResumeAutomatedDownloadButton = new Sage.Common.Controls.Button();
            oErrorDetailsButton = new Sage.Common.Controls.Button();
            oPanel = new Sage.Common.Controls.Panel();
            SuspendLayout();
            // 
            // oWebBrowser
            // 
            oWebBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(oWebBrowser, "oWebBrowser");
            oWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            oWebBrowser.Name = "oWebBrowser";
            oWebBrowser.ScrollBarsEnabled = false;
            oWebBrowser.Navigating += new WebBrowserNavigatingEventHandler(oWebBrowser_Navigating);
            // 
            // oCloseButton
            // 
            resources.ApplyResources(oCloseButton, "oCloseButton");
            oCloseButton.Name = "oCloseButton";
            oCloseButton.UseVisualStyleBackColor = true;
            oCloseButton.Click += new EventHandler(oCloseButton_Click);
            // 
            // oDownloadButton
            // 
            resources.ApplyResources(oDownloadButton, "oDownloadButton");
            oDownloadButton.Name = "oDownloadButton";
            oDownloadButton.UseVisualStyleBackColor = true;
            oDownloadButton.Click += new EventHandler(oDownloadButton_Click);
            // 
            // oInstallNowButton
            // 
            resources.ApplyResources(oInstallNowButton, "oInstallNowButton");
            oInstallNowButton.Name = "oInstallNowButton";
            oInstallNowButton.UseVisualStyleBackColor = true;
            oInstallNowButton.Click += new EventHandler(oInstallNowButton_Click);
            // 
            // oHelpButton
            // 
            resources.ApplyResources(oHelpButton, "oHelpButton");
            oHelpButton.Name = "oHelpButton";
            oHelpButton.UseVisualStyleBackColor = true;
            oHelpButton.Click += new EventHandler(oHelpButton_Click);
            // 
            // oInstallLaterButton
            // 
            resources.ApplyResources(oInstallLaterButton, "oInstallLaterButton");
            oInstallLaterButton.Name = "oInstallLaterButton";
            oInstallLaterButton.UseVisualStyleBackColor = true;
            oInstallLaterButton.Click += new EventHandler(oInstallLaterButton_Click);
            // 
            // oInstallButton
            // 
            resources.ApplyResources(oInstallButton, "oInstallButton");
            oInstallButton.Name = "oInstallButton";
            oInstallButton.UseVisualStyleBackColor = true;
            oInstallButton.Click += new EventHandler(oInstallButton_Click);
            // 
            // oCancelDownloadButton
            // 
            resources.ApplyResources(oCancelDownloadButton, "oCancelDownloadButton");
            oCancelDownloadButton.Name = "oCancelDownloadButton";
            oCancelDownloadButton.UseVisualStyleBackColor = true;
            oCancelDownloadButton.Click += new EventHandler(oCancelDownloadButton_Click);
            // 
            // oCancelAutomatedDownloadButton
            // 
            resources.ApplyResources(oCancelAutomatedDownloadButton, "oCancelAutomatedDownloadButton");
            oCancelAutomatedDownloadButton.Name = "oCancelAutomatedDownloadButton";
            oCancelAutomatedDownloadButton.UseVisualStyleBackColor = true;
            oCancelAutomatedDownloadButton.Click += new EventHandler(oCancelAutomatedDownloadButton_Click);
            // 
            // oResumeAutomatedDownloadButton
            // 
            resources.ApplyResources(oResumeAutomatedDownloadButton, "oResumeAutomatedDownloadButton");
            oResumeAutomatedDownloadButton.Name = "oResumeAutomatedDownloadButton";
            oResumeAutomatedDownloadButton.UseVisualStyleBackColor = true;
            oResumeAutomatedDownloadButton.Click += new EventHandler(oResumeAutomatedDownloadButton_Click);
            // 
            // oErrorDetailsButton
            // 
            resources.ApplyResources(oErrorDetailsButton, "oErrorDetailsButton");
            oErrorDetailsButton.Name = "oErrorDetailsButton";
            oErrorDetailsButton.UseVisualStyleBackColor = true;
            oErrorDetailsButton.Click += new EventHandler(oErrorDetailsButton_Click);
            // 
            // oPanel
            // 
            resources.ApplyResources(oPanel, "oPanel");
            oPanel.Name = "oPanel";
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(oErrorDetailsButton);
            Controls.Add(oResumeAutomatedDownloadButton);
            Controls.Add(oCancelAutomatedDownloadButton);
            Controls.Add(oCancelDownloadButton);
            Controls.Add(oInstallNowButton);
            Controls.Add(oInstallLaterButton);
            Controls.Add(oInstallButton);
            Controls.Add(oHelpButton);
            Controls.Add(oDownloadButton);
            Controls.Add(oCloseButton);
            Controls.Add(oWebBrowser);
            Controls.Add(oPanel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MainForm";
            SizeGripStyle = SizeGripStyle.Hide;
            Load += new EventHandler(MainForm_Load);
            HelpRequested += new HelpEventHandler(MainForm_HelpRequested);
            ResumeLayout(false);
        }

        /// <summary>
        /// Sets the icon here, and MainForm_Load sets it again when the window loads.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            Icon = Properties.Resources.Shield16Icon;
        }

        /// <summary>
        /// The command must be supplied before the form is shown, because DoCommand reads it once,
        /// during Load.
        /// </summary>
        public MainForm(string strCommand) : this()
        {
            _strCommand = strCommand;
        }

        /// <summary>
        /// Read only by DoCommand during Load, so changing it after the form has loaded has no
        /// effect.
        /// </summary>
        public string Command
        {
            get
            {
                return _strCommand;
            }
            set
            {
                _strCommand = value;
            }
        }

        /// <summary>
        /// The form writes this just before closing so its owner can read the user's choice. It is
        /// one of the ACTION_ constants or empty.
        /// </summary>
        public string Action
        {
            get
            {
                return _strAction;
            }
            set
            {
                _strAction = value;
            }
        }

        /// <summary>
        /// The update check cannot report progress or be cancelled. Its completed handler reads the
        /// outcome from the Facade, not from e.Result.
        /// </summary>
        public BackgroundWorker TicketWorker
        {
            get
            {
                if (_oTicketWorker == null)
                {
                    _oTicketWorker = new BackgroundWorker();
                    _oTicketWorker.WorkerReportsProgress = false;
                    _oTicketWorker.WorkerSupportsCancellation = false;
                    _oTicketWorker.DoWork += new DoWorkEventHandler(TicketServiceWorker_DoWork);
                    _oTicketWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(TicketServiceWorker_RunWorkerCompleted);
                }
                return _oTicketWorker;
            }
        }

        /// <summary>
        /// Progress and cancellation are both enabled because Facade.TransferSoftwareUpdates
        /// receives this worker as sender together with the DoWork args. The ProgressChanged
        /// handler refreshes the transfer page in place.
        /// </summary>
        public BackgroundWorker TransferWorker
        {
            get
            {
                if(_oTransferWorker == null)
                {
                    _oTransferWorker = new BackgroundWorker();
                    _oTransferWorker.WorkerReportsProgress = true;
                    _oTransferWorker.WorkerSupportsCancellation = true;
                    _oTransferWorker.DoWork += new DoWorkEventHandler(TransferWorker_DoWork);
                    _oTransferWorker.ProgressChanged += new ProgressChangedEventHandler(TransferWorker_ProgressChanged);
                    _oTransferWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(TransferWorker_RunWorkerCompleted);
                }
                return _oTransferWorker;
            }
        }

        /// <summary>
        /// Validation runs without progress or cancellation. It receives the transferred ticket
        /// list as its argument and hands the same list back as its result.
        /// </summary>
        public BackgroundWorker ValidationWorker
        {
            get
            {
                if (_oValidationWorker == null)
                {
                    _oValidationWorker = new BackgroundWorker();
                    _oValidationWorker.WorkerReportsProgress = false;
                    _oValidationWorker.WorkerSupportsCancellation = false;
                    _oValidationWorker.DoWork += new DoWorkEventHandler(ValidationWorker_DoWork);
                    _oValidationWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ValidationWorker_RunWorkerCompleted);
                }
                return _oValidationWorker;
            }
        }

        /// <summary>
        /// Installation reports progress, one report per ticket, but cannot be cancelled, so the
        /// installing page shows no Cancel button.
        /// </summary>
        public BackgroundWorker InstallWorker
        {
            get
            {
                if(_oInstallWorker == null)
                {
                    _oInstallWorker = new BackgroundWorker();
                    _oInstallWorker.WorkerReportsProgress = true;
                    _oInstallWorker.WorkerSupportsCancellation = false;
                    _oInstallWorker.DoWork += new DoWorkEventHandler(InstallServiceWorker_DoWork);
                    _oInstallWorker.ProgressChanged += new ProgressChangedEventHandler(InstallServiceWorker_ProgressChanged);
                    _oInstallWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(InstallServiceWorker_RunWorkerCompleted);
                }
                return _oInstallWorker;
            }
        }

        /// <summary>
        /// Lazily created on first read. Every page builder, worker and button handler in the form
        /// works on this one instance, so assigning a new facade replaces all shared ticket state.
        /// </summary>
        public ISoftwareUpdateFacade Facade
        {
            get
            {
                if(_oSoftwareUpdateFacade == null)
                {
                    _oSoftwareUpdateFacade = SoftwareUpdateFactory.Instance.CreateSoftwareUpdateFacade();
                }
                return _oSoftwareUpdateFacade;
            }
            set
            {
                _oSoftwareUpdateFacade = value;
            }
        }

        /// <summary>
        /// Read by DoCommand for COMMAND_SHOWERROR. The static ShowError method fills it before
        /// showing the form.
        /// </summary>
        public SoftwareUpdateError Error
        {
            get
            {
                return _oSoftwareUpdateError;
            }
            set
            {
                _oSoftwareUpdateError = value;
            }
        }

        /// <summary>
        /// Built on first use and bound to this form's browser, so page builds and in-place element
        /// updates target the same control.
        /// </summary>
        PageBuilder PageBuilder
        {
            get
            {
                if(_oPageBuilder == null)
                {
                    _oPageBuilder = new PageBuilder();
                    _oPageBuilder.WebBrowser = this.oWebBrowser;
                }
                return _oPageBuilder;
            }
            set
            {
                _oPageBuilder = value;
            }
        }

        /// <summary>
        /// Null until assigned. When the reset-settings box is ticked on close, the Close button
        /// calls GetService on it.
        /// </summary>
        public ISBDServiceSite Site
        {
            get
            {
                return _oSite;
            }
            set
            {
                _oSite = value;
            }
        }

        /// <summary>
        /// Write-only. The value is used the next time ShowHelp runs, unless an install progress
        /// report replaces it first.
        /// </summary>
        public string HelpFilePath
        {
            set
            {
                _helpFilePath = value;
            }
        }

        /// <summary>
        /// The class style is ORed into the base parameters, so other styles are kept. With the
        /// close box off, the user leaves only through the form's own buttons.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= 0x200; // No close box
                return cp;
            }
        }

        /// <summary>
        /// Runs once from MainForm_Load and chooses the first page or action. For example,
        /// "install" starts InstallWorker straight away, using whatever IDs are already in
        /// Facade.SoftwareUpdatesToInstall.
        /// </summary>
        private void DoCommand()
        {
            switch(Command)
            {
                case COMMAND_SHOWCHECKINGFORUPDATES:
                    CheckForSoftwareUpdates();
                    break;
                case COMMAND_SHOWERROR:
                    ShowServiceErrorPage(Error);
                    break;
                case COMMAND_SHOWINSTALL:
                    ShowFoundUpdatesToInstallPage(false);
                    break;
                case COMMAND_SHOWINSTALLAFTERSHUTDOWN:
                    ShowFoundUpdatesToInstallAfterShutdownPage();
                    break;
                case COMMAND_INSTALL:
                    InstallSoftwareUpdates();
                    break;
                case COMMAND_SHOWDOWNLOAD:
                    ShowFoundUpdatesToTransferPage(false);
                    break;
                default:
                    CheckForSoftwareUpdates();
                    break;
            }
        }

        // background service calls
        private void CheckForSoftwareUpdates()
        {
            // If a check is already running, the call does nothing, and the checking page is not
            // drawn again.
            if(!TicketWorker.IsBusy)
            {
                ShowCheckingForUpdatesPage();
                TicketWorker.RunWorkerAsync();
            }
        }

        private void TransferSoftwareUpdates()
        {
            // The first page is drawn with no details, index 0 and the selected count. Later
            // ProgressChanged reports update that same page in place, without rebuilding it.
            if (!TransferWorker.IsBusy)
            {
                ShowTransferringUpdatesPage(null, 0, Facade.SoftwareUpdatesToDownload.Count);
                TransferWorker.RunWorkerAsync();
            }
        }

        private void ValidateSoftwareUpdates(List<ISoftwareUpdateTicket> oTransferredSoftwareUpdateTickets)
        {
            // The transferred ticket list is passed as the worker argument, and
            // ValidationWorker_DoWork reads it from e.Argument.
            if (!ValidationWorker.IsBusy)
            {
                ShowValidatingUpdatesPage();
                ValidationWorker.RunWorkerAsync(oTransferredSoftwareUpdateTickets);
            }
        }

        private void InstallSoftwareUpdates()
        {
            // Installs whatever IDs are in Facade.SoftwareUpdatesToInstall at this moment, so that
            // list must be filled, and in order, before this runs.
            if (!InstallWorker.IsBusy)
            {
                ShowInstallingUpdatesPage(null, 0, Facade.SoftwareUpdatesToInstall.Count);
                InstallWorker.RunWorkerAsync();
            }
        }

        // UI methods
        private void SetSoftwareUpdatesToDownload()
        {
            // Rebuilds the download list from the page's checkboxes, whose element ids are the
            // ticket GUID strings. If an element is missing or its checked attribute does not
            // convert, the exception is caught and logged, the ticket counts as unchecked, and the
            // loop goes on to the next ticket.
            Facade.SoftwareUpdatesToDownload.Clear();
            bool bChecked = false;
            foreach (ISoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
            {
                bChecked = false;
                HtmlElement oElement = this.oWebBrowser.Document.GetElementById(oTicket.ID.ToString());
                try
                {
                    bChecked = Convert.ToBoolean(oElement.GetAttribute("checked"));
                    if (bChecked)
                    {
                        Facade.SoftwareUpdatesToDownload.Add(oTicket.ID);
                    }
                }
                catch(Exception oE)
                {
                    _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.MainForm.SetSoftwareUpdatesToDownload: Exception: " 
                                + oE.Message;
                    ExceptionLogger.LogError(_strMessage);
                    DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                    bChecked = false;
                }
            }
            // save ISoftwareUpdateTickets
            SoftwareUpdateFacadeHelper oHelper = new SoftwareUpdateFacadeHelper();
            // Saves the facade once the list has been rebuilt, including when no ticket was ticked
            // and the list is empty.
            oHelper.SetSoftwareUpdateFacade(Facade);
        }

        private void SetSoftwareUpdatesToInstall()
        {
            // Works like SetSoftwareUpdatesToDownload, except that tickets with no element on the
            // page are skipped without logging, and the ticked tickets are added in version order.
            Facade.SoftwareUpdatesToInstall.Clear();
            List<ISoftwareUpdateTicket> oTicketsToInstall = new List<ISoftwareUpdateTicket>();
            List<ISoftwareUpdateTicket> oListOfTicketsToInstall = new List<ISoftwareUpdateTicket>();
            bool bChecked = false;
            foreach (SoftwareUpdateTicket oTicket in Facade.SoftwareUpdateTickets.Values)
            {
                bChecked = false;
                HtmlElement oElement = this.oWebBrowser.Document.GetElementById(oTicket.ID.ToString());
                if (oElement != null)
                {
                    try
                    {
                        bChecked = Convert.ToBoolean(oElement.GetAttribute("checked"));
                        if (bChecked)
                        {
                            oTicketsToInstall.Add(oTicket);
                        }
                    }
                    catch(Exception oE)
                    {
                        _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.MainForm.SetSoftwareUpdatesToInstall: Exception: " 
                                    + oE.Message;
                        ExceptionLogger.LogError(_strMessage);
                        DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                        bChecked = false;
                    }
                }
            }

            // Sort the found hotfixes and ensure the oldest are first on the list.
            foreach(ISoftwareUpdateTicket oTicket in oTicketsToInstall)
            {
                // Insertion sort on version. Each ticket goes in front of the first listed ticket
                // with a strictly higher version, so equal versions keep their ticked order. For
                // example, ticked 2.1, 1.5 and 2.0 become [2.1], then [1.5, 2.1], then [1.5, 2.0,
                // 2.1].
                bool bAdded = false;
                for(int i = 0; i < oListOfTicketsToInstall.Count; i++)
                {
                    ISoftwareUpdateTicket oTicketInList = oListOfTicketsToInstall[i];
                    #region Compare Hotfix numbers
                    // The Version constructor throws for a version string it cannot parse, and
                    // nothing in this method catches that.
                    Version oVersionToInstall = new Version(oTicket.VersionNumber);
                    Version oVersionInList = new Version(oTicketInList.VersionNumber);
                    if(oVersionToInstall < oVersionInList)
                    {
                        oListOfTicketsToInstall.Insert(i,oTicket);
                        bAdded = true;
                        break;
                    }
                    #endregion

                }

                // Just add it at the end if it was not added. This will make sure that hotfix of higher
                // numbers are later in the list.
                if(bAdded == false)
                {
                    oListOfTicketsToInstall.Add(oTicket);
                }
            }

            // Add the ticket of the hotfixes in their expected order.
            foreach(ISoftwareUpdateTicket oTicket in oListOfTicketsToInstall)
            {
                // The install list receives IDs in the sorted order, and that order is the order
                // the install worker is given.
                Facade.SoftwareUpdatesToInstall.Add(oTicket.ID);
            }

            // save ISoftwareUpdateTickets
            SoftwareUpdateFacadeHelper oHelper = new SoftwareUpdateFacadeHelper();
            oHelper.SetSoftwareUpdateFacade(Facade);
        }

        /// <summary>
        /// A hidden button is also disabled, so neither a mnemonic nor the keyboard can trigger it
        /// while it is not shown.
        /// </summary>
        private void ShowButton(Control oControl, bool bShow)
        {
            oControl.Visible = bShow;
            oControl.Enabled = bShow;
        }

        /// <summary>
        /// The first page is set through DocumentText. Once a document exists, it is reopened and
        /// rewritten in place, replacing the current history entry. Any exception is logged and
        /// swallowed, so the previous page can stay on screen.
        /// </summary>
        private void ShowPage(string strPage)
        {
            try
            {
                if(oWebBrowser.Document != null)
                {
                    oWebBrowser.Document.OpenNew(true);
                    oWebBrowser.Document.Write(strPage);
                }
                else
                {
                    oWebBrowser.DocumentText = strPage;
                }
                // hook up ui handler code to html page elements
                ICustomDoc oDocument = (ICustomDoc)oWebBrowser.Document.DomDocument;
                oDocument.SetUIHandler(this);
            }
            catch (Exception oE)
            {
                _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.MainForm.ShowPage: Exception: " + oE.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(CalbeTroCommon.LogLevel.Error, _strMessage);
                Trace.WriteLine(oE.Message);
            }
        }

        /// <summary>
        /// Every button is hidden here, including Close, so only the completed handler of the check
        /// can move the dialog on.
        /// </summary>
        private void ShowCheckingForUpdatesPage()
        {
            string strPage = PageBuilder.BuildCheckingForUpdatesPage();
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Only Close is offered. Its label is whatever an earlier page last set.
        /// </summary>
        private void ShowFoundNoUpdatesPage()
        {
            string strPage = PageBuilder.BuildFoundNoUpdatesPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Close is relabelled Cancel. bShowError is true when Download was clicked with nothing
        /// ticked, so the page builder can flag the empty selection.
        /// </summary>
        private void ShowFoundUpdatesToTransferPage(bool bShowError)
        {
            string strPage = PageBuilder.BuildFoundUpdatesToTransfer(Facade, bShowError);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            oCloseButton.Text = Resources.CancelButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, true);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Opens the ticket's details as a modal dialog and disposes it afterwards. An ID not in
        /// the ticket dictionary, or one that maps to null, is ignored.
        /// </summary>
        private void ShowDetailsPage(Guid oID)
        {
            if (Facade.SoftwareUpdateTickets.ContainsKey(oID))
            {
                ISoftwareUpdateTicket oTicket = Facade.SoftwareUpdateTickets[oID];
                if (oTicket != null)
                {
                    DetailsForm oDetailsForm = new DetailsForm(oTicket);
                    oDetailsForm.ShowDialog();
                    oDetailsForm.Dispose();
                }
            }
        }

        private void ShowTransferringUpdatesPage(ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails, int iTransferIndex, int iTransferTotal)
        {
            // Checks the the document title. If it is not set, then the page has not been written before and
            // it needs to be done.
            if(this.oWebBrowser.DocumentTitle != "TransferringUpdates")
            {
                string strPage = PageBuilder.BuildTransferringUpdatesPage(Facade, oSoftwareUpdateTransferDetails, iTransferIndex, iTransferTotal);
                ShowPage(strPage);
                oWebBrowser.TabStop = false;
                ShowButton(oHelpButton, false);
                ShowButton(oDownloadButton, false);
                ShowButton(oInstallButton, false);
                ShowButton(oInstallLaterButton, false);
                ShowButton(oInstallNowButton, false);
                ShowButton(oCloseButton, false);
                ShowButton(oCancelDownloadButton, true);
                ShowButton(oResumeAutomatedDownloadButton, false);
                ShowButton(oCancelAutomatedDownloadButton, false);
                ShowButton(oErrorDetailsButton, false);
            }
            else
            {
                // From here on only four elements, found by id, are patched, so each progress
                // report avoids redrawing the whole page. Any element that is missing is skipped.
                string strTimeTotal = PageBuilder.CalculateTimeString(oSoftwareUpdateTransferDetails.TimeTotal);

                string strFile = Properties.Resources.DownloadingSoftwareUpdate + " " + oSoftwareUpdateTransferDetails.FriendlyName;

                HtmlElement elementText = oWebBrowser.Document.GetElementById("downloadtext");
                if (elementText != null)
                {
                    elementText.InnerText = strFile;
                }

                SoftwareUpdateServiceSettingsHelper oHelper = new SoftwareUpdateServiceSettingsHelper();
                string strResourcesPath = oHelper.GetResourcesPath();
                // The progress image is chosen by percentage and loaded from the service's
                // resources folder, so the image file must exist there for the picture to show.
                string strGif = PageBuilder.CalculateImageName(oSoftwareUpdateTransferDetails.PercentageComplete);
                string strPath = Path.Combine(strResourcesPath, strGif);
                HtmlElement elementImage = oWebBrowser.Document.GetElementById("downloadimage");
                if (elementImage != null)
                {
                    elementImage.SetAttribute("src", strPath);
                }

                HtmlElement elementPercentage = oWebBrowser.Document.GetElementById("downloadpercentage");
                if (elementPercentage != null)
                {
                    elementPercentage.InnerText = oSoftwareUpdateTransferDetails.PercentageComplete + "%";
                }
                // iTransferIndex arrives as the worker's ProgressPercentage, which is used as the
                // position of the current download rather than as a percentage.
                string strSpeed = string.Format(Resources.UpdateDownloadProgressFormat, iTransferIndex, iTransferTotal, strTimeTotal);
                HtmlElement elementSpeed = oWebBrowser.Document.GetElementById("downloadtimeremaining");
                if (elementSpeed != null)
                {
                    elementSpeed.InnerText = strSpeed;
                }
            }
        }

        /// <summary>
        /// A null ticket produces the generic error page, which the worker handlers use when an
        /// exception ends a run. Help and Error details are the only buttons next to Close.
        /// </summary>
        private void ShowErrorPage(ISoftwareUpdateTicket oTicket)
        {
            string strPage = PageBuilder.BuildErrorPage(Facade, oTicket);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            ShowButton(oHelpButton, true);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, true);
        }

        /// <summary>
        /// Shows the same buttons as ShowErrorPage, but the page is built from the
        /// SoftwareUpdateError code and description instead of from a ticket.
        /// </summary>
        private void ShowServiceErrorPage(SoftwareUpdateError oError)
        {
            string strPage = PageBuilder.BuildServiceErrorPage(oError);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            ShowButton(oHelpButton, true);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, true);
        }

        /// <summary>
        /// Close is hidden, so the user must choose between Resume, which simply closes the form,
        /// and Cancel, which cancels the transfers in the facade.
        /// </summary>
        private void ShowTransferCancelledPage()
        {
            string strPage = PageBuilder.BuildTransferCancelledPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, true);
            ShowButton(oCancelAutomatedDownloadButton, true);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Shown after the facade's transfers have been cancelled. Close, relabelled Close, is the
        /// only way out.
        /// </summary>
        private void ShowAutomatedTransferCancelledPage()
        {
            string strPage = PageBuilder.BuildAutomatedTransferCancelledPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// No button is offered while validation runs.
        /// </summary>
        private void ShowValidatingUpdatesPage()
        {
            string strPage = PageBuilder.BuildValidatingUpdatesPage();
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Offers only Install Now and Install Later, with Close hidden, so the user must pick one.
        /// bShowError is set when Install Now was clicked with nothing ticked.
        /// </summary>
        private void ShowFoundUpdatesToInstallPage(bool bShowError)
        {
            string strPage = PageBuilder.BuildFoundUpdatesToInstallPage(Facade, bShowError);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, true);
            ShowButton(oInstallNowButton, true);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        /// <summary>
        /// Install runs the installation inside this form. Close, relabelled Cancel, leaves without
        /// installing.
        /// </summary>
        private void ShowFoundUpdatesToInstallAfterShutdownPage()
        {
            string strPage = PageBuilder.BuildFoundUpdatesToInstallAfterShutdownPage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = true;
            oCloseButton.Text = Resources.CancelButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, true);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        private void ShowInstallingUpdatesPage(ISoftwareUpdateTicket oSoftwareUpdateTicket, int iCurrentInstall, int iInstallCount)
        {
            // Unlike the transfer page, this page is rebuilt in full on every install progress
            // report.
            string strPage = PageBuilder.BuildInstallingUpdatesPage(oSoftwareUpdateTicket, iCurrentInstall, iInstallCount);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, false);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        private void ShowInstallationCompletePage()
        {
            string strPage = PageBuilder.BuildInstallationCompletePage(Facade);
            ShowPage(strPage);
            oWebBrowser.TabStop = false;
            oCloseButton.Text = Resources.CloseButtonText;
            ShowButton(oHelpButton, false);
            ShowButton(oDownloadButton, false);
            ShowButton(oInstallButton, false);
            ShowButton(oInstallLaterButton, false);
            ShowButton(oInstallNowButton, false);
            ShowButton(oCloseButton, true);
            ShowButton(oCancelDownloadButton, false);
            ShowButton(oResumeAutomatedDownloadButton, false);
            ShowButton(oCancelAutomatedDownloadButton, false);
            ShowButton(oErrorDetailsButton, false);
        }

        private void ShowHelp()
        {
            // The topic path is fixed. Only the help file can change, and it changes when an
            // install progress report replaces _helpFilePath.
            System.Windows.Forms.Help.ShowHelp(this, _helpFilePath, HelpNavigator.Topic, "Software_updates/Sage_software_updates.htm");
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            Icon = global::CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties.Resources.Shield16Icon;
            // The first page or action is chosen only once the window has loaded.
            DoCommand();
        }

        #region Background Worker Event Handlers

        // Ticket worker
        private void TicketServiceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The array stored in e.Result is never read, because the
            // completed handler asks the Facade for the outcome. An exception thrown here reaches
            // the completed handler as e.Error.
            List<ISoftwareUpdateTicket> oSoftwareUpdateTickets = this.Facade.CheckForSoftwareUpdates(true);
            if(oSoftwareUpdateTickets != null)
            {
                ISoftwareUpdateTicket[] oTickets = oSoftwareUpdateTickets.ToArray();
                e.Result = oTickets;
            }
            else
            {
                e.Result = null;
            }
        }

        private void TicketServiceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The exception becomes a SoftwareUpdateError for the service error page. A
            // SoftwareUpdateException keeps its own code and description, and any other exception
            // gets the fixed code below together with its message.
            if(e.Error != null)
            {
                SoftwareUpdateError oError = new SoftwareUpdateError();
                if(e.Error is SoftwareUpdateException)
                {
                    SoftwareUpdateException oSUError = e.Error as SoftwareUpdateException;
                    oError.ErrorCode = oSUError.ErrorCode;
                    oError.ErrorDescription = oSUError.ErrorDescription;
                }
                else
                {
                    // If it is a general exception, we set the error code to this one.
                    oError.ErrorCode = 99;
                    oError.ErrorDescription = e.Error.Message;
                }
                ShowServiceErrorPage(oError);
            }
            else 
            {
                // get ticket status and display the appropriate page
                if(Facade.CanTransferSoftwareUpdates())
                {
                    ShowFoundUpdatesToTransferPage(false);
                }
                else if(Facade.CanInstallSoftwareUpdates())
                {
                    ShowFoundUpdatesToInstallPage(false);
                }
                else
                {
                    ShowFoundNoUpdatesPage();
                }
            }
        }

        // Transfer Worker
        private void TransferWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker oWorker = sender as BackgroundWorker;
            // Cancellation is checked once, before the transfer starts. Only
            // Facade.TransferSoftwareUpdates can see a cancellation requested after that, since it
            // is passed the worker and the DoWork args.
            if(oWorker.CancellationPending)
            {
                e.Cancel = true;
            }
            else
            {
                e.Result = Facade.TransferSoftwareUpdates(sender, e);
            }
        }

        private void TransferWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Reports whose UserState is not transfer details are ignored. ProgressPercentage is
            // forwarded as the current download's position.
            if(e.UserState is ISoftwareUpdateTransferDetails)
            {
                ISoftwareUpdateTransferDetails oSoftwareUpdateTransferDetails = e.UserState as ISoftwareUpdateTransferDetails;
                ShowTransferringUpdatesPage(oSoftwareUpdateTransferDetails, e.ProgressPercentage, Facade.SoftwareUpdatesToDownload.Count);
            }
        }

        private void TransferWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation is checked before errors. An exception shows the generic error page. A
            // result that is not a ticket list leaves the current page unchanged.
            if(e.Cancelled)
            {
                ShowTransferCancelledPage(); 
            }
            else if(e.Error != null)
            {
                ShowErrorPage(null);
            }
            else
            {
                if(e.Result is List<ISoftwareUpdateTicket>)
                {
                    ISoftwareUpdateTicket oTicketError = null;
                    List<ISoftwareUpdateTicket> oTickets = e.Result as List<ISoftwareUpdateTicket>;
                    // were there any transfer errors?
                    foreach(ISoftwareUpdateTicket oTicket in oTickets)
                    {
                        // Only the first ticket whose transfer failed is reported. When none
                        // failed, the whole list, including tickets that did not fail, moves on to
                        // validation.
                        if(oTicket.State == SoftwareUpdateTicketState.TransferFailed)
                        {
                            oTicketError = oTicket;
                            break;
                        }
                    }
                    if(oTicketError == null)
                    {
                        // no transfer errors, commence validation
                        ValidateSoftwareUpdates(oTickets);
                    }
                    else
                    {
                        ShowErrorPage(oTicketError);
                    }
                }
            }
        }

        // Validation Worker
        private void ValidationWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only tickets in Downloaded are validated, in list order. The loop stops at
            // the first failure, so the tickets after it stay unvalidated. The same list is
            // returned for the completed handler to inspect. If the argument is not a list, the
            // foreach throws and the completed handler receives it as e.Error.
            List<ISoftwareUpdateTicket> oTickets = e.Argument as List<ISoftwareUpdateTicket>;
            // validate each ticket until we get an error
            foreach (ISoftwareUpdateTicket oTicket in oTickets)
            {
                if (oTicket.State == SoftwareUpdateTicketState.Downloaded)
                {
                    if (!Facade.ValidateSoftwareUpdate(oTicket))
                    {
                        break;
                    }
                }
            }
            // The list is the same instance that came in, with ticket states as the facade left
            // them.
            e.Result = oTickets;
        }

        /// <summary>
        /// As with transfers, an exception shows the generic error page and only the first
        /// Invalid ticket is reported.
        /// </summary>
        private void ValidationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Error != null)
            {
                ShowErrorPage(null);
            }
            else
            {
                if(e.Result is List<ISoftwareUpdateTicket>)
                {
                    ISoftwareUpdateTicket oTicketError = null;
                    List<ISoftwareUpdateTicket> oTickets = e.Result as List<ISoftwareUpdateTicket>;
                    // were there any validation errors?
                    foreach(ISoftwareUpdateTicket oTicket in oTickets)
                    {
                        if(oTicket.State == SoftwareUpdateTicketState.Invalid)
                        {
                            oTicketError = oTicket;
                            break;
                        }
                    }
                    if(oTicketError == null)
                    {
                        // no validation errors, is there any updates to install?
                        if(Facade.CanInstallSoftwareUpdates())
                        {
                            ShowFoundUpdatesToInstallPage(false);
                        }
                        else
                        {
                        // Its possible that there are no ticket that can be installed
                        // because the have already been installed after a recent transfer.
                        // The screen is left in this condition.
                        }
                    }
                    else
                    {
                        ShowErrorPage(oTicketError);
                    }
                }
            }
        }

        // install worker
        private void InstallServiceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The result is not read by the completed handler, which shows the completion page
            // whenever no exception occurred.
            e.Result = Facade.InstallSoftwareUpdates(sender, e);
        }

        private void InstallServiceWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if(e.UserState is ISoftwareUpdateTicket)
            {
                ISoftwareUpdateTicket oSoftwareUpdateTicket = e.UserState as ISoftwareUpdateTicket;

                // When the install progress changes, the help file path is taken from the
                // attributes of the hotfix package being installed, so that "Help" on the
                // installation pages uses it
                _helpFilePath = HelpFileHelper.GetHelpFilePath(oSoftwareUpdateTicket.Attributes);

                // ProgressPercentage is forwarded as the position of the current install, and the
                // page is rebuilt for that ticket.
                ShowInstallingUpdatesPage(oSoftwareUpdateTicket, e.ProgressPercentage, Facade.SoftwareUpdatesToInstall.Count);
            }
        }

        /// <summary>
        /// A failed install shows the generic error page and leaves the tickets as they are.
        /// Otherwise the page is built from the facade before its tickets are cleaned up and the
        /// install list is cleared.
        /// </summary>
        private void InstallServiceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if(e.Error != null)
            {
                ShowErrorPage(null);
                return;
            }

            // install is complete - show results
            ShowInstallationCompletePage();
            // Runs after the completion page has been built, so the page still sees the tickets
            // before cleanup.
            Facade.CleanUpSoftwareUpdateTickets();
            Facade.SoftwareUpdatesToInstall.Clear();
        }

        #endregion

        #region Webbrowser event handlers

        private void oWebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Links on the pages that use the sut: scheme open a details dialog instead of
            // navigating. The rest of the URI is parsed as a ticket GUID, and a value that is not
            // a GUID makes the Guid constructor throw. Other URLs navigate as usual.
            if(e.Url.AbsoluteUri.StartsWith("sut:"))
            {
                e.Cancel = true;
                ShowDetailsPage(new Guid(e.Url.AbsolutePath));
            }
        }

        #endregion

        #region UI element event handlers

        private void oCloseButton_Click(object sender, EventArgs e)
        {
            //
            // determine if the user has chosen to restore default settings
            // 
            HtmlElement oElement = oWebBrowser.Document.GetElementById("resetsettings");
            // The reset box exists only on some pages. When it is missing, the form simply closes.
            if (oElement != null)
            {
                // check whether the option has been ticked
                string strChecked = oElement.GetAttribute("checked");
                // Convert.ToBoolean accepts "True" or "False" in any letter case and throws for
                // other text.
                bool bChecked = Convert.ToBoolean(strChecked);
                if (bChecked)
                {
                    // restore default settings
                    this.Facade.Settings.AutoCheck = true;
                    Facade.Settings.AutoDownload = false;
                    Facade.Settings.AutoInstall = false;
                    ISBDSharedDataService oService = (ISBDSharedDataService)this.Site.GetService(ServiceIdentifiers.SharedDataService);
                    if (oService != null)
                    {
                        object oInitialAutoCheckValue = true;
                        object oInitialAutoDownloadValue = false;
                        object oInitialAutoInstallValue = false;
                        oService.SetValue(SharedDataHelper.AUTO_CHECK_KEY, ref oInitialAutoCheckValue);
                        oService.SetValue(SharedDataHelper.AUTO_DOWNLOAD_KEY, ref oInitialAutoDownloadValue);
                        oService.SetValue(SharedDataHelper.AUTO_INSTALL_KEY, ref oInitialAutoInstallValue);
                    }
                }
            }
            // Clears any earlier choice, so closing here never reports an install.
            this.Action = string.Empty;
            this.Close();
        }

        private void oInstallButton_Click(object sender, EventArgs e)
        {
            // This is the install-after-shutdown path, so Action stays empty. The form installs
            // the ticked updates itself, in version order, through InstallWorker.
            this.Action = string.Empty;
            this.oInstallTimer.Start();

            this.SetSoftwareUpdatesToInstall();
            this.InstallSoftwareUpdates();
        }

        private void oDownloadButton_Click(object sender, EventArgs e)
        {
            // An empty selection redraws the download page with its error flag, without starting a
            // transfer.
            SetSoftwareUpdatesToDownload();
            if (Facade.SoftwareUpdatesToDownload.Count > 0)
            {
                TransferSoftwareUpdates();
            }
            else
            {
                ShowFoundUpdatesToTransferPage(true);
            }
        }

        private void oInstallNowButton_Click(object sender, EventArgs e)
        {
            // Installing does not happen here. The ordered selection is saved, the choice is
            // recorded in Action, and the form closes. An empty selection redraws the page with
            // its error flag.
            SetSoftwareUpdatesToInstall();
            if (Facade.SoftwareUpdatesToInstall.Count > 0)
            {
                this.Action = ACTION_INSTALL_NOW;
                this.Close();
            }
            else
            {
                ShowFoundUpdatesToInstallPage(true);
            }
        }

        private void oInstallLaterButton_Click(object sender, EventArgs e)
        {
            // The selection is saved and the form closes even when nothing was ticked, so the
            // install list may be empty.
            this.Action = ACTION_INSTALL_LATER;
            SetSoftwareUpdatesToInstall();
            this.Close();
        }

        private void oCancelDownloadButton_Click(object sender, EventArgs e)
        {
            // CancelAsync only sets the pending flag, so the cancelled page is shown without
            // waiting for the worker to stop. If the worker later ends with Cancelled set, its
            // completed handler shows the same page again.
            TransferWorker.CancelAsync();
            oCancelDownloadButton.Enabled = false;
            ShowTransferCancelledPage();
        }

        private void oResumeAutomatedDownloadButton_Click(object sender, EventArgs e)
        {
            // Closes with Action unchanged and calls nothing on the facade.
            this.Close();
        }

        private void oCancelAutomatedDownloadButton_Click(object sender, EventArgs e)
        {
            // Cancels the facade's transfers, then shows the page whose only exit is Close.
            Facade.CancelSoftwareUpdateTransfers();
            ShowAutomatedTransferCancelledPage();
        }

        private void oErrorDetailsButton_Click(object sender, EventArgs e)
        {
            // The error pages hold their details in a hidden element, and this makes it visible.
            // It has no effect on pages without that element.
            HtmlElement oElement = oWebBrowser.Document.GetElementById("errordetails");
            if (oElement != null)
            {
                oElement.Style = "visibility:visible";
            }
        }

        private void oHelpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Handles F1, so it opens the same help topic as the Help button.
        /// </summary>
        private void MainForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        private void MainForm_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            ShowHelp();
        }

        #endregion

        /// <summary>
        /// Launch a thread with a form in that thread. This form is used to display error messages to user. This method is used
        /// as the threadstart delegate.
        /// </summary>
        /// <param name="oData">Error data to pass to MainForm</param>
        [STAThread]
        public static void ShowError(object oData)
        {
            // Meant to run as a thread's start routine. It runs its own modal dialog on the
            // calling thread, and the cast throws if oData is not a SoftwareUpdateError.
            SoftwareUpdateError oError = (SoftwareUpdateError)oData;
            MainForm oForm = new MainForm();
            oForm.Error = oError;
            oForm.StartPosition = FormStartPosition.CenterParent;
            // With this command, Load goes straight to the service error page, and no worker or
            // facade call is made for it.
            oForm.Command = COMMAND_SHOWERROR;
            oForm.UseThemes = false;
            oForm.ShowDialog();
            oForm.Dispose();
        }

        #region IDocHostUIHandler Members

        /// <summary>
        /// The empty IDocHostUIHandler members below return S_OK without acting, so MSHTML carries
        /// on with its default behaviour for them.
        /// </summary>
        void IDocHostUIHandler.EnableModeless(int fEnable)
        {
            // do nothing
        }

        /// <summary>
        /// Leaves the key path null, so no registry key path is supplied to MSHTML.
        /// </summary>
        void IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
        {
            pchKey = null;
        }

        /// <summary>
        /// The interop signature returns void, so the HRESULT is carried by a thrown COMException.
        /// Code 1 (S_FALSE) lets MSHTML handle the key, and code 0 (S_OK) marks the key as handled,
        /// which blocks it. Messages other than key-down are always passed on.
        /// </summary>
        void IDocHostUIHandler.TranslateAccelerator(ref tagMSG lpMsg, ref Guid pguidCmdGroup, uint nCmdID)
        {
            // check to see if we allow this
            if(lpMsg.message != (uint)Win32Message.WM_KEYDOWN)
            {
                throw new COMException("S_OK", 1);
            }
			// Only the low byte of wParam is kept before it is compared with the Keys values.
			lpMsg.wParam = lpMsg.wParam & 0xff;
            // Ctrl+N and Ctrl+F are always blocked. Under a UI culture other than English, Ctrl
            // with any letter A to Z is blocked too. For example, Ctrl+C passes under an English
            // UI but is blocked under a French one.
            if (lpMsg.wParam == (uint)Keys.N || lpMsg.wParam == (uint)Keys.F
                    || (string.Compare(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, "en", true) != 0
                        && lpMsg.wParam >= (uint)Keys.A && lpMsg.wParam <= (uint)Keys.Z))
            {
                // A negative value means Ctrl is held at the moment the key arrives.
                if (GetAsyncKeyState((int)Keys.ControlKey) < 0)
                {
                    throw new COMException("Success", 0); // block ctrl+n ctrl+f  ctrl+<language_specific_letter> like ctrl+é
                }
            }
            // If ctrl is not pressed, the key is passed on, so the screen reader key gets through.
            throw new COMException("S_OK", 1);
        }

        void IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
        {
            // No replacement object is supplied for clipboard or drag data.
            ppDORet = null;
        }

        void IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
        {
            // do nothing
        }

        void IDocHostUIHandler.UpdateUI()
        {
            // do nothing
        }

        /// <summary>
        /// Returning S_OK tells MSHTML the host handled the menu, so no context menu appears on the
        /// pages.
        /// </summary>
        void IDocHostUIHandler.ShowContextMenu(uint dwID, ref tagPOINT ppt, object pcmdtReserved, object pdispReserved)
        {
            throw new COMException("S_OK", 0);
        }

        void IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
        {
            // do nothing
        }

        void IDocHostUIHandler.ShowUI(
            uint dwID, 
            IOleInPlaceActiveObject pActiveObject, 
            IOleCommandTarget pCommandTarget, 
            IOleInPlaceFrame pFrame,
            IOleInPlaceUIWindow pDoc)
        {
            // do nothing
        }

        void IDocHostUIHandler.ResizeBorder(
            ref tagRECT prcBorder,
            IOleInPlaceUIWindow pUIWindow,
            int fFrameWindow)
        {
            // do nothing
        }

        void IDocHostUIHandler.GetDropTarget(
            MsHtmHstInterop.IDropTarget pDropTarget,
            out MsHtmHstInterop.IDropTarget ppDropTarget)
        {
            // No replacement drop target is supplied, and AllowWebBrowserDrop is off in
            // InitializeComponent.
            ppDropTarget = null;
        }

        /// <summary>
        /// The flags are assigned, not ORed in, so every default flag MSHTML offered is replaced by
        /// these four.
        /// </summary>
        void IDocHostUIHandler.GetHostInfo(ref _DOCHOSTUIINFO pInfo)
        {
            // no 3D border, no scroll bars, themed, no 3D outer border
            pInfo.dwFlags = (uint)(DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DOUTERBORDER | DOCHOSTUIFLAG.DOCHOSTUIFLAG_THEME | DOCHOSTUIFLAG.DOCHOSTUIFLAG_SCROLL_NO | DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DBORDER);
        }

        void IDocHostUIHandler.HideUI()
        {
            // do nothing
        }

        void IDocHostUIHandler.OnDocWindowActivate(int fActivate)
        {
            // do nothing
        }

        #endregion
    }
}
