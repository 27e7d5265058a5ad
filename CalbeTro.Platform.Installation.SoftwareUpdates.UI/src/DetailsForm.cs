/*
 * Shows the details of one software update in a fixed-size dialog. When the form loads, a lazily
 * created PageBuilder turns the ticket given to the constructor into an HTML string, which is
 * written into the embedded WebBrowser. After writing, the form registers itself as the document's
 * IDocHostUIHandler, so the browser asks it for host flags, context menus and key handling.
 * Through that interface it hides borders and scroll bars, suppresses the context menu and
 * swallows some Control-key shortcuts. The Close and Print buttons close the dialog or open the
 * browser's print dialog.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Sage.Common.Controls;
using CalbeTro.Platform.DotNet;
using CalbeTro.Platform.Installation.SoftwareUpdates.Common;
using CalbeTro.Platform.Installation.SoftwareUpdates.UI.Properties;
using MsHtmHstInterop;
using CalbeTroCommon;

namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
    public class DetailsForm : ThemedForm, IDocHostUIHandler
    {
        #region Declarations

        private string _strMessage = null;
        private PageBuilder _oPageBuilder = null;
        /// <summary>
        /// Kept from construction until Load, where it is the only input to the details page.
        /// </summary>
        private ISoftwareUpdateTicket _oSoftwareUpdateTicket;

        private IContainer components;
        private Sage.Common.Controls.Button oCloseButton;
        private Sage.Common.Controls.Button oPrintButton;
        private WebBrowser oWebBrowser;
        private Sage.Common.Controls.Panel oPanel;

        #endregion

        #region Constructors / Destructors
        public DetailsForm(ISoftwareUpdateTicket oSoftwareUpdateTicket)
        {
            InitializeComponent();
            _oSoftwareUpdateTicket = oSoftwareUpdateTicket;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Built on first read and bound to oWebBrowser, so DetailsForm_Load gets a builder that
        /// already targets this form's browser; a value set through the setter is used as it is.
        /// </summary>
        private PageBuilder PageBuilder
        {
            get
            {
                if (_oPageBuilder == null)
                {
                    _oPageBuilder = new PageBuilder();
                    _oPageBuilder.WebBrowser = oWebBrowser;
                }
                return _oPageBuilder;
            }
            set
            {
                _oPageBuilder = value;
            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Reuses an existing document by opening it anew and writing into it; otherwise it hands
        /// the markup to DocumentText. Only then is the UI handler attached, because it is set on
        /// the current DOM document. Any exception is logged to three sinks and then swallowed, so
        /// the form stays open.
        /// </summary>
        private void ShowPage(string strPage)
        {
            try
            {
                if (oWebBrowser.Document != null)
                {
                    // Passing true replaces the current history entry rather than adding one.
                    oWebBrowser.Document.OpenNew(true);
                    oWebBrowser.Document.Write(strPage);
                }
                else
                {
                    oWebBrowser.DocumentText = strPage;
                }

                // Registering here makes the browser call the IDocHostUIHandler members below for
                // this document.
                ICustomDoc objCustomDoc = (ICustomDoc)oWebBrowser.Document.DomDocument;
                objCustomDoc.SetUIHandler(this);
            }
            catch (Exception ex)
            {
                _strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.DetailsForm.ShowPage: " + "Exception: " + ex.Message;
                ExceptionLogger.LogError(_strMessage);
                DALRONOLogger.Log(LogLevel.Error, _strMessage);
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion

        #region Event Handlers
        private void DetailsForm_Load(object sender, EventArgs e)
        {
            this.Icon = Resources.Shield16Icon;

            // The page is built during Load, not in the constructor, so it is written once the
            // browser control exists.
            string strPage = this.PageBuilder.BuildUpdateDetailsPage(_oSoftwareUpdateTicket);
            this.ShowPage(strPage);
        }
        #endregion

        private void oCloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void oPrintButton_Click(object sender, EventArgs e)
        {
            oWebBrowser.ShowPrintDialog();
        }

        void IDocHostUIHandler.EnableModeless(int fEnable)
        {
        }

        void IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
        {
            pchKey = null;
        }

        /// <summary>
        /// In COM interop, throwing a COMException returns its code as the HRESULT. Code 1
        /// (S_FALSE) lets the browser process the key normally, and code 0 (S_OK) marks it as
        /// handled. So Ctrl+N and Ctrl+F, and on a UI culture other than English Ctrl with any
        /// letter A to Z, never reach the browser.
        /// </summary>
        void IDocHostUIHandler.TranslateAccelerator(ref tagMSG lpMsg, ref Guid pguidCmdGroup, uint nCmdID)
        {
            if (lpMsg.message != (uint)Win32Message.WM_KEYDOWN)
            {
                throw new COMException("", 1);
            }
            // Only the low byte is compared with the N, F and letter virtual-key codes.
            lpMsg.wParam &= 0xff;
            if ((lpMsg.wParam == (uint)Keys.N) || (lpMsg.wParam == (uint)Keys.F)
                || ((string.Compare(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName,
                    "en", true) != 0) && (lpMsg.wParam >= (uint)Keys.A) && (lpMsg.wParam <= (uint)Keys.Z)))
            {
                // A negative result means the high bit is set, so the Control key is held down
                // right now.
                if (GetAsyncKeyState((int)Keys.ControlKey) < 0)
                {
                    throw new COMException("", 0);
                }
            }
            throw new COMException("", 1);
        }

        void IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
        {
            ppDORet = null;
        }

        void IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
        {
        }

        void IDocHostUIHandler.UpdateUI()
        {
        }

        /// <summary>
        /// Returning S_OK tells the browser the menu was handled, so no context menu appears.
        /// </summary>
        void IDocHostUIHandler.ShowContextMenu(uint dwID, ref tagPOINT ppt, object pcmdtReserved, object pdispReserved)
        {
            throw new COMException("", 0);
        }

        void IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
        {
        }

        void IDocHostUIHandler.ShowUI(uint dwID, IOleInPlaceActiveObject pActiveObject, IOleCommandTarget pCommandTarget, IOleInPlaceFrame pFrame, IOleInPlaceUIWindow pDoc)
        {
        }

        void IDocHostUIHandler.ResizeBorder(ref tagRECT prcBorder, IOleInPlaceUIWindow pUIWindow, int fFrameWindow)
        {
        }

        void IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
        {
            ppDropTarget = null;
        }

        /// <summary>
        /// Asks for themed controls with no 3D borders and no scroll bars, which matches
        /// ScrollBarsEnabled being false on the control.
        /// </summary>
        void IDocHostUIHandler.GetHostInfo(ref _DOCHOSTUIINFO pInfo)
        {
            pInfo.dwFlags = (uint)(DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DOUTERBORDER | DOCHOSTUIFLAG.DOCHOSTUIFLAG_THEME | DOCHOSTUIFLAG.DOCHOSTUIFLAG_SCROLL_NO | DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DBORDER);
        }

        void IDocHostUIHandler.HideUI()
        {
        }

        void IDocHostUIHandler.OnDocWindowActivate(int fActivate)
        {
        }

        [DllImport("User32.dll", EntryPoint = "GetAsyncKeyState")]
        public static extern short GetAsyncKeyState(int vKey);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Navigation and dropping onto the browser are turned off, so it only ever shows the
        /// markup written by ShowPage.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsForm));
            this.oCloseButton = new Sage.Common.Controls.Button();
            this.oPrintButton = new Sage.Common.Controls.Button();
            this.oWebBrowser = new System.Windows.Forms.WebBrowser();
            this.oPanel = new Sage.Common.Controls.Panel();
            this.oPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // oCloseButton
            // 
            resources.ApplyResources(this.oCloseButton, "oCloseButton");
            this.oCloseButton.Name = "oCloseButton";
            this.oCloseButton.UseVisualStyleBackColor = true;
            this.oCloseButton.Click += new System.EventHandler(this.oCloseButton_Click);
            // 
            // oPrintButton
            // 
            resources.ApplyResources(this.oPrintButton, "oPrintButton");
            this.oPrintButton.Name = "oPrintButton";
            this.oPrintButton.UseVisualStyleBackColor = true;
            this.oPrintButton.Click += new System.EventHandler(this.oPrintButton_Click);
            // 
            // oWebBrowser
            // 
            this.oWebBrowser.AllowNavigation = false;
            this.oWebBrowser.AllowWebBrowserDrop = false;
            resources.ApplyResources(this.oWebBrowser, "oWebBrowser");
            this.oWebBrowser.IsWebBrowserContextMenuEnabled = false;
            this.oWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.oWebBrowser.Name = "oWebBrowser";
            this.oWebBrowser.ScrollBarsEnabled = false;
            this.oWebBrowser.TabStop = false;
            // 
            // oPanel
            // 
            this.oPanel.Controls.Add(this.oCloseButton);
            this.oPanel.Controls.Add(this.oPrintButton);
            this.oPanel.Controls.Add(this.oWebBrowser);
            resources.ApplyResources(this.oPanel, "oPanel");
            this.oPanel.Name = "oPanel";
            // 
            // DetailsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.oPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DetailsForm_Load);
            this.oPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
