/*
 * A borderless, maximised form that shows a survey page in an embedded browser. ShowUrl navigates
 * to the survey, while Stream and DisplayError load content straight into the browser. Completion
 * and failure are detected by searching the current page text for fixed phrases: completion raises
 * SurveyCompleted after navigation, and a close attempt before either phrase appears is confirmed
 * through CloseForm. A WindowInterceptor built with ProcessWindow retitles other windows until the
 * form actually closes. A nested browser subclass attaches a COM event sink, so navigation
 * failures replace the page with an embedded error page.
 */
using System;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using CalbeTro.Platform.Common;
using System.Net.Security;
using Sage.Common.Controls;


namespace CalbeTro.Platform.Surveys.UI
{
    public class MainForm : Sage.Common.Controls.ThemedForm
    {

        #region Attributes
        /// <summary>
        /// Subscribers receive the Survey passed to the constructor.
        /// </summary>
        public delegate void SurveyCompletedHandler(ISurvey survey);
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser wbSurvey;
        /// <summary>
        /// Backing delegate for the custom event accessors; it is null while nobody is subscribed,
        /// which wbSurvey_Navigated checks before invoking.
        /// </summary>
        private SurveyCompletedHandler SurveyCompletedHandlers;
        private Survey survey;
        /// <summary>
        /// Built in the constructor with ProcessWindow as its callback; Stop is called whenever a
        /// close is allowed to go ahead.
        /// </summary>
        private CalbeTro.Platform.Surveys.WindowInterceptor.WindowInterceptor windowInterceptor;
        /// <summary>
        /// Passed on to CloseForm so the confirmation dialog uses the same language.
        /// </summary>
        private System.Globalization.CultureInfo oCultureInfo;
        #endregion
        #region  Miscellaneous Methods

        #region Windows Form Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The browser is created as a SurveyBrowser rather than a plain WebBrowser so that the
        /// NavigateError sink gets connected.
        /// </summary>
        private void InitializeComponent()
        {
            this.wbSurvey = new SurveyBrowser(this);
            this.SuspendLayout();
            // 
            // wbSurvey
            // 
            this.wbSurvey.AllowWebBrowserDrop = false;
            this.wbSurvey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbSurvey.IsWebBrowserContextMenuEnabled = false;
            this.wbSurvey.Location = new System.Drawing.Point(0, 0);
            this.wbSurvey.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbSurvey.Name = "wbSurvey";
            this.wbSurvey.Size = new System.Drawing.Size(751, 559);
            this.wbSurvey.TabIndex = 0;
            this.wbSurvey.WebBrowserShortcutsEnabled = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 559);
            this.Controls.Add(this.wbSurvey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "Sage Surveys";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

        }

        #endregion



        /// <summary>
        /// InitializeComponent runs first because the handlers below attach to wbSurvey, which it
        /// creates.
        /// </summary>
        public MainForm(Survey survey, System.Globalization.CultureInfo cultureInfo)
        {
            InitializeComponent();
            this.survey = survey;
            this.oCultureInfo = cultureInfo;
            this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
            this.wbSurvey.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(wbSurvey_DocumentCompleted);
            this.wbSurvey.PreviewKeyDown += new PreviewKeyDownEventHandler(wbSurvey_PreviewKeyDown);
            this.windowInterceptor = new CalbeTro.Platform.Surveys.WindowInterceptor.WindowInterceptor(ProcessWindow);
        }

        /// <summary>
        /// Synchronized accessors lock on the form instance, so concurrent subscribe and
        /// unsubscribe calls cannot lose updates to the delegate.
        /// </summary>
        public event SurveyCompletedHandler SurveyCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { SurveyCompletedHandlers += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { SurveyCompletedHandlers -= value; }
        }

        /// <summary>
        /// Current survey
        /// </summary>
        public Survey Survey
        {
            get { return survey; }
        }

        #endregion

        #region Invoked methods
        /// <summary>
        /// Both this and WndProc only pass the message on to the base class.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            return base.PreProcessMessage(ref msg);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Strips the leading padding from the caption of the given window, or sets the prompt title caption when there is none.
        /// </summary>
        private static void ProcessWindow(IntPtr hwnd)
        {
            // The caption is read into a 255-character buffer. For example, "    Survey" becomes
            // "Survey", while a caption without four leading spaces, such as "Error", is replaced
            // by the PromptTitleCaption resource.
            StringBuilder sbText = new StringBuilder(255);
            String newText = String.Empty;

            Win32.Functions.GetWindowText(hwnd, sbText, 255);

            if (sbText.ToString().StartsWith("    "))
                newText = sbText.ToString().Remove(0, 4);
            else
                newText = CalbeTro.Platform.Surveys.Properties.Resources.PromptTitleCaption;
            Win32.Functions.SetWindowText(hwnd, newText);

        }

        /// <summary>
        /// Displays the error page if the connection or data stream is unavailable for some reason.
        /// </summary>
        private void wb2_NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
        {
            // Reached through NavigateErrorSink; the failed page is replaced by the embedded error
            // page, and Cancel is left unchanged.
            this.wbSurvey.Refresh();
            DisplayError();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Completed or error pages close without asking. Otherwise No cancels the close and
            // leaves windowInterceptor running; any other result stops it.
            if (!IsSurveyComplete && !IsSurveyError)
            {
                // ShowDialog blocks until the user answers; closing the dialog without a button
                // yields Cancel, which counts as agreeing to close.
                CloseForm form = new CloseForm(oCultureInfo);
                form.ShowDialog();

                if (form.DialogResult == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    windowInterceptor.Stop();
                }
                // Disposed only after its DialogResult has been read, because ShowDialog does not
                // dispose the form.
                form.Dispose();
            }
            else
            {
                windowInterceptor.Stop();
            }
        }

        #endregion
        public void ShowUrl(string url)
        {
            // The Uri constructor throws on a null, relative or malformed string, before any
            // navigation starts.
            System.Uri t = new System.Uri(url);
            // Keeps script errors on the survey page from showing dialogs to the user.
            this.wbSurvey.ScriptErrorsSuppressed = true;
            wbSurvey.Navigate(t);
            // The handler is detached first so it is attached once however often this is called;
            // Navigate returns before navigation ends, so even the first Navigated reaches it.
            wbSurvey.Navigated -= new WebBrowserNavigatedEventHandler(wbSurvey_Navigated);
            wbSurvey.Navigated += new WebBrowserNavigatedEventHandler(wbSurvey_Navigated);
        }

        private void wbSurvey_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Document can be null when no document is loaded, so the focus handlers are attached
            // only when one exists.
            if (wbSurvey.Document != null)
            {
                wbSurvey.Document.Focusing += new HtmlElementEventHandler(Document_Focusing);
                wbSurvey.Document.LosingFocus += new HtmlElementEventHandler(Document_LosingFocus);
            }
        }

        /// <summary>
        /// The element that was active when the document last lost focus; Document_Focusing moves
        /// focus back to it and then clears it.
        /// </summary>
        HtmlElement element;

        private void Document_LosingFocus(object sender, HtmlElementEventArgs e)
        {
            Trace.WriteLine("Lost Focus");
            element = wbSurvey.Document.ActiveElement;
        }

        private void Document_Focusing(object sender, HtmlElementEventArgs e)
        {
            // Only elements with a non-empty Id can be found again, so other elements are not
            // refocused.
            // The saved element is cleared either way.
            if (element != null && !string.IsNullOrEmpty(element.Id))
            {
                // The element is looked up again by its Id in the current document rather than
                // reused directly.
                HtmlElement el = wbSurvey.Document.GetElementById(element.Id);
                el.Focus();
                HtmlElementCollection btns = wbSurvey.Document.GetElementsByTagName("button");
                int bc = btns.Count;
                Trace.WriteLine("Got Focus");
            }
            element = null;
        }

        private void wbSurvey_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {            
        }

        /// <summary>
        /// Runs after every completed navigation, so the completion phrase is checked against each
        /// new page.
        /// </summary>
        void  wbSurvey_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (IsSurveyComplete && SurveyCompletedHandlers != null)
            {
                SurveyCompletedHandlers(this.survey);
            }
        }


        /// <summary>
        /// Matches the RemoteCertificateValidationCallback signature and accepts a certificate only
        /// when the SSL policy reported no errors.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public bool IsSurveyComplete
        {
            // Reads DocumentText on every call, so the result reflects the page loaded at that
            // moment; Contains is case-sensitive.
            get
            {
                //if we find this phrase then the survey has been completed.
                return wbSurvey.DocumentText.Contains("Thank you for your time!") ? true : false;
            }
        }

        public bool IsSurveyError
        {
            // Reports true when the current page contains the phrase used to mark that the survey
            // could not be shown.
            get
            {
                //if we find this phrase then the survey could not be shown.
                return wbSurvey.DocumentText.Contains("agreeing to help us") ? true : false; 
            }
        }

        public void Stream(Stream stream)
        {
            // The new stream takes effect when the browser loads it, after this method has
            // returned.
            this.wbSurvey.Refresh();
            this.wbSurvey.DocumentStream = stream;
        }

        public void DisplayError()
        {
            
            // The manifest name must match the resource's namespace and folder exactly.
            Assembly c = Assembly.GetExecutingAssembly();
            Stream b = c.GetManifestResourceStream
                ("CalbeTro.Platform.Surveys.Resources.error.htm");

            // Reads the whole embedded page as a single string so its placeholder can be replaced.
            StreamReader t = new StreamReader(b);
            string strText = t.ReadToEnd();
            t.Close();

            // The placeholder becomes a forward-slash path to a fixed subfolder of the common
            // program files folder, with a trailing slash; for example, C:\Common gives C:/Common/
            // followed by that subfolder name and a final /.
            string pPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles);
            pPath = pPath + "/Sage DALRONO/";
            pPath = pPath.Replace("\\", "/");

            strText = strText.Replace("%ACTUAL_DIRECTORY%", pPath);

            MemoryStream ms = new MemoryStream();
            // ASCII encoding writes one byte per character, turning any non-ASCII character into
            // '?', so strText.Length equals the byte count.
            ms.Write(new ASCIIEncoding().GetBytes(strText), 0, strText.Length);
            // Rewinds the stream so the browser reads the page from its first byte.
            ms.Seek(0, SeekOrigin.Begin);

            this.wbSurvey.DocumentStream = ms;
            
        }

        /// <summary>
        /// The survey page's browser: once its ActiveX instance exists, that instance's
        /// NavigateError event reaches wb2_NavigateError.
        /// </summary>
        private class SurveyBrowser : WebBrowser
        {
            /// <summary>
            /// The owning form, through which navigation errors are reported.
            /// </summary>
            private readonly MainForm form;
            /// <summary>
            /// Identifies the extra connection point; it is non-null only while the sink is
            /// connected.
            /// </summary>
            private AxHost.ConnectionPointCookie cookie;

            public SurveyBrowser(MainForm form)
            {
                this.form = form;
            }

            /// <summary>
            /// After the base class sets up its own sink, a second connection point on the ActiveX
            /// instance sends DWebBrowserEvents2 calls to a NavigateErrorSink.
            /// </summary>
            protected override void CreateSink()
            {
                base.CreateSink();
                cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new NavigateErrorSink(form), typeof(SHDocVw.DWebBrowserEvents2));
            }

            protected override void DetachSink()
            {
                // The cookie is disconnected and cleared before the base detaches, so a second
                // DetachSink call does nothing extra.
                if (cookie != null)
                {
                    cookie.Disconnect();
                    cookie = null;
                }
                base.DetachSink();
            }
        }

        /// <summary>
        /// Using the OLE STA marshaller means calls from the browser are delivered on the thread
        /// that created the sink.
        /// </summary>
        private class NavigateErrorSink : System.Runtime.InteropServices.StandardOleMarshalObject, SHDocVw.DWebBrowserEvents2
        {
            private readonly MainForm form;

            public NavigateErrorSink(MainForm form)
            {
                this.form = form;
            }

            public void NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
            {
                // Passes every argument on by reference, so any change the form makes to Cancel
                // goes back to the browser.
                form.wb2_NavigateError(pDisp, ref URL, ref Frame, ref StatusCode, ref Cancel);
            }
        }
    }
}
