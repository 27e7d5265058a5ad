namespace CalbeTro.Platform.Installation.SoftwareUpdates.UI
{
	partial class ConfirmationForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmationForm));
			this.oWebBrowser = new System.Windows.Forms.WebBrowser();
			this.oSettingsButton = new Sage.Common.Controls.Button();
			this.oOKButton = new Sage.Common.Controls.Button();
			this.oPanel = new Sage.Common.Controls.Panel();
			this.SuspendLayout();
			// 
			// oWebBrowser
			// 
			this.oWebBrowser.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.oWebBrowser, "oWebBrowser");
			this.oWebBrowser.IsWebBrowserContextMenuEnabled = false;
			this.oWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.oWebBrowser.Name = "oWebBrowser";
			this.oWebBrowser.ScrollBarsEnabled = false;
			this.oWebBrowser.WebBrowserShortcutsEnabled = false;
			// 
			// oSettingsButton
			// 
			resources.ApplyResources(this.oSettingsButton, "oSettingsButton");
			this.oSettingsButton.Name = "oSettingsButton";
			this.oSettingsButton.UseVisualStyleBackColor = true;
			this.oSettingsButton.Click += new System.EventHandler(this.oSettingsButton_Click);
			// 
			// oOKButton
			// 
			resources.ApplyResources(this.oOKButton, "oOKButton");
			this.oOKButton.Name = "oOKButton";
			this.oOKButton.UseVisualStyleBackColor = true;
			this.oOKButton.Click += new System.EventHandler(this.oOKButton_Click);
			// 
			// oPanel
			// 
			resources.ApplyResources(this.oPanel, "oPanel");
			this.oPanel.Name = "oPanel";
			// 
			// ConfirmationForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.oOKButton);
			this.Controls.Add(this.oSettingsButton);
			this.Controls.Add(this.oWebBrowser);
			this.Controls.Add(this.oPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmationForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Load += new System.EventHandler(this.ConfirmationForm_Load);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.WebBrowser oWebBrowser;
		private Sage.Common.Controls.Button oSettingsButton;
		private Sage.Common.Controls.Button oOKButton;
		private Sage.Common.Controls.Panel oPanel;
	}
}
