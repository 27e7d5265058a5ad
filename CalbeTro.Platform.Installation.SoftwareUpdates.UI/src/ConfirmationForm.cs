/*
 * Shows a confirmation dialog whose body is an HTML page produced by a PageBuilder and written
 * into the embedded WebBrowser when the form loads. OK closes the dialog with DialogResult.OK and
 * the settings button closes it with Cancel. After writing the page, the form registers itself as
 * the document's UI handler, so the browser calls back into the interface members here. Those
 * callbacks suppress the context menu, set border and scrolling flags, and swallow some Ctrl
 * shortcuts. Failures while showing the page are logged and swallowed, so the dialog still opens.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CalbeTro.Platform.DotNet;
using Sage.Common.Controls;
using System.Runtime.InteropServices;
using System.Threading;


namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
	public partial class ConfirmationForm : ThemedForm, MsHtmHstInterop.IDocHostUIHandler
	{
		/// <summary>
		/// Holds the last error text, set only in ShowPage's catch block.
		/// </summary>
		private string _strMessage = null;
		private PageBuilder _oPageBuilder = null;

		public ConfirmationForm()
		{
			InitializeComponent();
		}

		#region properties

		/// <summary>
		/// The first get creates the builder and binds it to oWebBrowser; setting null makes the
		/// next get build a fresh one.
		/// </summary>
		private PageBuilder PageBuilder
		{
			get
			{
				if (this._oPageBuilder == null)
				{
					this._oPageBuilder = new PageBuilder();
					this._oPageBuilder.WebBrowser = this.oWebBrowser;
				}

				return (_oPageBuilder);
			}
			set
			{
				this._oPageBuilder = value;
			}
		}

		#endregion
		#region private methods

		/// <summary>
		/// An existing document is cleared and rewritten in place; otherwise DocumentText is
		/// assigned. Any exception, including from the handler cast, is logged rather than
		/// rethrown.
		/// </summary>
		private void ShowPage(string strPage)
		{
			try
			{
				if (this.oWebBrowser.Document != null)
				{
					this.oWebBrowser.Document.OpenNew(true);
					this.oWebBrowser.Document.Write(strPage);
				}
				else
				{
					this.oWebBrowser.DocumentText = strPage;
				}
				MsHtmHstInterop.ICustomDoc customDoc;
				customDoc = (MsHtmHstInterop.ICustomDoc)this.oWebBrowser.Document.DomDocument;
				customDoc.SetUIHandler(this);
			}
			catch (Exception ex)
			{
				this._strMessage = "CalbeTro.Platform.Installation.SoftwareUpdates.UI.ConfirmationForm.ShowPage: " +
					"Exception:" + ex.Message;
				// log the error
				ExceptionLogger.LogError(this._strMessage);
				DALRONOLogger.Log(CalbeTroCommon.LogLevel.lglevDebug, this._strMessage);
				Trace.WriteLine(ex.Message);
			}
		}
		#endregion

		#region event methods

		/// <summary>
		/// Callers must treat Cancel as a request for the settings, not as a dismissal.
		/// </summary>
		private void oSettingsButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void oOKButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void ConfirmationForm_Load(object sender, EventArgs e)
		{
			string strContent;
			strContent = this.PageBuilder.BuildConfirmationPage();
			this.ShowPage(strContent);
		}
		#endregion

		/// <summary>
		/// Members with empty bodies return normally and change nothing.
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
		{
			pchKey = null;
		}

		/// <summary>
		/// Throwing a COMException with HResult 1 tells the browser to handle the key itself;
		/// HResult 0 marks it handled. For example, Ctrl+N or Ctrl+F is eaten in any culture, and
		/// Ctrl+C is eaten too when the UI language is not "en".
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpMsg, ref Guid pguidCmdGroup, uint nCmdID)
		{
			// here we receive keystrokes from the embedded WebBrowser control
			// the message WM_KEYDOWN
			if (lpMsg.message != (uint)Win32Message.WM_KEYDOWN)
			{
				// Only key-down messages are filtered; everything else passes through.
				throw new COMException("", 0x00000001 /*process as usual*/);
			}
			// isolate the low byte
			lpMsg.wParam = lpMsg.wParam & 0x000000FF;
			// the character N: Open current location in New Window
			// the character F: Find
			// any letter when the UI language is not English
			if (lpMsg.wParam == (uint)Keys.N ||
				lpMsg.wParam == (uint)Keys.F ||
				(string.Compare(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName, "en", /*ignore case*/true) != 0 &&
				 lpMsg.wParam >= (uint)Keys.A && lpMsg.wParam <= (uint)Keys.Z))
			{
				// check if the Control button is pressed
				int askState = GetAsyncKeyState((int)Keys.ControlKey);
				// A negative result means the high bit is set, so Ctrl is currently held down.
				if (askState < 0)
				{
					// the keystroke is handled here and not passed on
					throw new COMException("", 0x00000000);
				}
			}

			throw new COMException("", 0x00000001 /*process as usual*/);
		}

		[DllImport("User32.dll")]
		public static extern short GetAsyncKeyState(int vKey);

		void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
		{
			ppDORet = null;
		}

		void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.UpdateUI()
		{
		}

		/// <summary>
		/// HResult 0 reports the menu as shown, so the browser displays none.
		/// </summary>
		void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved)
		{
			// here we eat the context (right-click) menu events
			throw new COMException("", 0x00000000 /*this is OK*/);
		}

		void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref ushort pchURLIn, IntPtr ppchURLOut)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fFrameWindow)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
		{
			ppDropTarget = null;
		}

		void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo)
		{
			// Assigns the whole flag set rather than adding to the existing value.
			pInfo.dwFlags = (uint)(DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DOUTERBORDER |
					DOCHOSTUIFLAG.DOCHOSTUIFLAG_THEME |
					DOCHOSTUIFLAG.DOCHOSTUIFLAG_SCROLL_NO |
					DOCHOSTUIFLAG.DOCHOSTUIFLAG_NO3DBORDER);
		}

		void MsHtmHstInterop.IDocHostUIHandler.HideUI()
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate)
		{
		}
	}
}
