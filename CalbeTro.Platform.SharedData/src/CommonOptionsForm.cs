/*
 * Presents a fixed-size options dialog with tabs for software update behaviour, account
 * credentials and network proxy settings, backed by a shared data service that stores each setting
 * under a key from SharedDataHelper. When the form loads, the three Load methods read the keys and
 * set the controls. Pressing OK runs the matching Save methods, writes every built-in key back and
 * then asks each registered config add-in to save, while Cancel just closes. Nothing is read or
 * written unless DALRONOSharedDataService was set before those events. Account host, user name and
 * password that are absent from shared data fall back to a value fetched through a native platform
 * export, and help is routed by the selected tab, with add-in pages matched by window handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Runtime.InteropServices;

using Sage.Common.Controls;
using CalbeTro.Platform.Common;
using CalbeTro.Platform.DotNet;

using Sage.SData.Service.Config;

using CalbeTroPlatformInterfaces;


using Button = Sage.Common.Controls.Button;
using TabControl = Sage.Common.Controls.TabControl;
using TabPage = Sage.Common.Controls.TabPage;
using Label = Sage.Common.Controls.Label;
using Panel = Sage.Common.Controls.Panel;
using RadioButton = Sage.Common.Controls.RadioButton;
using LinkLabel = Sage.Common.Controls.LinkLabel;
using MaskedTextBox = Sage.Common.Controls.MaskedTextBox;
using CheckBox = Sage.Common.Controls.CheckBox;

namespace CalbeTro.Platform.SharedData
{
    /// <summary>
    /// Tab pages can be removed, restored or added at run time, so code that selects or looks up a
    /// page first checks that it is in oTabControl.TabPages.
    /// </summary>
    public class CommonOptionsForm : ThemedForm
    {
        #region Constants

        public const string RESOURCES = "Resources";

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private Button oCancelButton;
        private Button oOKButton;
        private Button oHelpButton;
        private TabControl oTabControl;
        private TabPage oSoftwareUpdatesTabPage;
        private TabPage oSageAccountTabPage;
        private TabPage oNetworkSettingsTabPage;
        private Panel panel1;
        private Label oAutomaticLabel;
        private RadioButton oManualRadioButton;
        private RadioButton oSilentDownloadSilentInstallRadioButton;
        private RadioButton oSilentDownloadAskInstallRadioButton;
        private RadioButton oAskDownloadAskInstallRadioButton;
        private Label oAboutSoftwareUpdatesLabel;
        private Label oManualLabel;
        private Label oAboutSageAccountLabel;
        private MaskedTextBox oSageAccountReferenceTextBox;
        private Label oSageAccountReferenceLabel;
        private MaskedTextBox oSageAccountHostTextBox;
        private MaskedTextBox oSageAccountPasswordTextBox;
        private Label oSageAccountPasswordLabel;
        private Label oSageAccountUsernameLabel;
        private MaskedTextBox oSageAccountUsernameTextBox;
        private Panel panel2;
        private Label oProxyAddressLabel;
        private CheckBox oProxyCredentialsCheckBox;
        private MaskedTextBox oProxyPasswordTextBox;
        private Label oProxyPasswordLabel;
        private Label oProxyUsernameLabel;
        private MaskedTextBox oProxyUsernameTextBox;
        private MaskedTextBox oProxyDomainTextBox;
        private Label oProxyDomainLabel;
        private MaskedTextBox oProxyAddressTextBox;
        private RadioButton oProxySettingsRadioButton;
        private RadioButton oBrowserSettingsRadioButton;
        private Label oAboutNetworkSettingsLabel;
        private Panel panel3;
        private LinkLabel oForgottenPasswordLinkLabel;
        private LinkLabel oSageLoginLinkLabel;
        private Label oLoginLabel;
        private Label oOptionalLabel;

        #endregion

        #region Platform import

        /// <summary>
        /// Binds the native export by ordinal rather than by name. The setting name goes in as an
        /// ANSI string and Value is marshalled as a VARIANT in both directions, so the caller seeds
        /// it with a value and reads back whatever the platform writes; the returned long is not
        /// examined by any caller here.
        /// </summary>
        [DllImport("CalbeTro.Platform.dll", EntryPoint = "#16")]
        private static extern long SBDPGetValue(
            [In][MarshalAs(UnmanagedType.LPStr)] string Name,
            [In][Out][MarshalAs(UnmanagedType.Struct)] ref Object Value );

        #endregion

        #region IDisposable methods

        /// <summary>
        /// Releases the designer components registered in the container, then lets the base form
        /// free its controls; the container is null when no component needed one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Initialise form

        /// <summary>
        /// Builds every control, nests them into the three tab pages and the form, and loads text,
        /// size and position for each from the form's resource file, keyed by control name. Layout
        /// is suspended until all children are added, so it runs once at the end. The designer
        /// leaves the ask-download/ask-install and browser-settings radio buttons checked; these
        /// stay selected when no settings are loaded.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonOptionsForm));
            this.oCancelButton = new Button();
            this.oOKButton = new Button();
            this.oHelpButton = new Button();
            this.oTabControl = new TabControl();
            this.oSoftwareUpdatesTabPage = new TabPage();
            this.oManualLabel = new Label();
            this.panel1 = new Panel();
            this.oAutomaticLabel = new Label();
            this.oManualRadioButton = new RadioButton();
            this.oSilentDownloadSilentInstallRadioButton = new RadioButton();
            this.oSilentDownloadAskInstallRadioButton = new RadioButton();
            this.oAskDownloadAskInstallRadioButton = new RadioButton();
            this.oAboutSoftwareUpdatesLabel = new Label();
            this.oSageAccountTabPage = new TabPage();
            this.oOptionalLabel = new Label();
            this.oLoginLabel = new Label();
            this.oSageLoginLinkLabel = new LinkLabel();
            this.oForgottenPasswordLinkLabel = new LinkLabel();
            this.panel2 = new Panel();
            this.oSageAccountReferenceTextBox = new MaskedTextBox();
            this.oSageAccountReferenceLabel = new Label();
            this.oSageAccountHostTextBox = new MaskedTextBox();
            this.oSageAccountPasswordTextBox = new MaskedTextBox();
            this.oSageAccountPasswordLabel = new Label();
            this.oSageAccountUsernameLabel = new Label();
            this.oSageAccountUsernameTextBox = new MaskedTextBox();
            this.oAboutSageAccountLabel = new Label();
            this.oNetworkSettingsTabPage = new TabPage();
            this.panel3 = new Panel();
            this.oProxyAddressLabel = new Label();
            this.oProxyCredentialsCheckBox = new CheckBox();
            this.oProxyPasswordTextBox = new MaskedTextBox();
            this.oProxyPasswordLabel = new Label();
            this.oProxyUsernameLabel = new Label();
            this.oProxyUsernameTextBox = new MaskedTextBox();
            this.oProxyDomainTextBox = new MaskedTextBox();
            this.oProxyDomainLabel = new Label();
            this.oProxyAddressTextBox = new MaskedTextBox();
            this.oProxySettingsRadioButton = new RadioButton();
            this.oBrowserSettingsRadioButton = new RadioButton();
            this.oAboutNetworkSettingsLabel = new Label();
            this.oTabControl.SuspendLayout();
            this.oSoftwareUpdatesTabPage.SuspendLayout();
            this.oSageAccountTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oSageLoginLinkLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.oForgottenPasswordLinkLabel)).BeginInit();
            this.oNetworkSettingsTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // oCancelButton
            // 
            resources.ApplyResources(this.oCancelButton, "oCancelButton");
            this.oCancelButton.Name = "oCancelButton";
            this.oCancelButton.UseVisualStyleBackColor = true;
            this.oCancelButton.Click += new System.EventHandler(this.oCancelButton_Click);
            // 
            // oOKButton
            // 
            resources.ApplyResources(this.oOKButton, "oOKButton");
            this.oOKButton.Name = "oOKButton";
            this.oOKButton.UseVisualStyleBackColor = true;
            this.oOKButton.Click += new System.EventHandler(this.oOKButton_Click);
            // 
            // oHelpButton
            // 
            resources.ApplyResources(this.oHelpButton, "oHelpButton");
            this.oHelpButton.Name = "oHelpButton";
            this.oHelpButton.UseVisualStyleBackColor = true;
            this.oHelpButton.Click += new System.EventHandler(this.oHelpButton_Click);
            // 
            // oTabControl
            // 
            resources.ApplyResources(this.oTabControl, "oTabControl");
            this.oTabControl.Controls.Add(this.oSoftwareUpdatesTabPage);
            this.oTabControl.Controls.Add(this.oSageAccountTabPage);
            this.oTabControl.Controls.Add(this.oNetworkSettingsTabPage);
            this.oTabControl.Name = "oTabControl";
            this.oTabControl.SelectedIndex = 0;
            this.oTabControl.SelectedIndexChanged += new System.EventHandler(this.oTabControl_SelectedIndexChanged);
            // 
            // oSoftwareUpdatesTabPage
            // 
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oManualLabel);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.panel1);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oAutomaticLabel);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oManualRadioButton);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oSilentDownloadSilentInstallRadioButton);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oSilentDownloadAskInstallRadioButton);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oAskDownloadAskInstallRadioButton);
            this.oSoftwareUpdatesTabPage.Controls.Add(this.oAboutSoftwareUpdatesLabel);
            resources.ApplyResources(this.oSoftwareUpdatesTabPage, "oSoftwareUpdatesTabPage");
            this.oSoftwareUpdatesTabPage.Name = "oSoftwareUpdatesTabPage";
            this.oSoftwareUpdatesTabPage.UseVisualStyleBackColor = true;
            // 
            // oManualLabel
            // 
            this.oManualLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oManualLabel, "oManualLabel");
            this.oManualLabel.Name = "oManualLabel";
            this.oManualLabel.ToolTip = "";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // oAutomaticLabel
            // 
            this.oAutomaticLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oAutomaticLabel, "oAutomaticLabel");
            this.oAutomaticLabel.Name = "oAutomaticLabel";
            this.oAutomaticLabel.ToolTip = "";
            // 
            // oManualRadioButton
            // 
            resources.ApplyResources(this.oManualRadioButton, "oManualRadioButton");
            this.oManualRadioButton.Name = "oManualRadioButton";
            this.oManualRadioButton.UseVisualStyleBackColor = true;
            this.oManualRadioButton.Value = null;
            // 
            // oSilentDownloadSilentInstallRadioButton
            // 
            resources.ApplyResources(this.oSilentDownloadSilentInstallRadioButton, "oSilentDownloadSilentInstallRadioButton");
            this.oSilentDownloadSilentInstallRadioButton.Name = "oSilentDownloadSilentInstallRadioButton";
            this.oSilentDownloadSilentInstallRadioButton.UseVisualStyleBackColor = true;
            this.oSilentDownloadSilentInstallRadioButton.Value = null;
            // 
            // oSilentDownloadAskInstallRadioButton
            // 
            resources.ApplyResources(this.oSilentDownloadAskInstallRadioButton, "oSilentDownloadAskInstallRadioButton");
            this.oSilentDownloadAskInstallRadioButton.Name = "oSilentDownloadAskInstallRadioButton";
            this.oSilentDownloadAskInstallRadioButton.UseVisualStyleBackColor = true;
            this.oSilentDownloadAskInstallRadioButton.Value = null;
            // 
            // oAskDownloadAskInstallRadioButton
            // 
            this.oAskDownloadAskInstallRadioButton.Checked = true;
            resources.ApplyResources(this.oAskDownloadAskInstallRadioButton, "oAskDownloadAskInstallRadioButton");
            this.oAskDownloadAskInstallRadioButton.Name = "oAskDownloadAskInstallRadioButton";
            this.oAskDownloadAskInstallRadioButton.TabStop = true;
            this.oAskDownloadAskInstallRadioButton.UseVisualStyleBackColor = true;
            this.oAskDownloadAskInstallRadioButton.Value = null;
            // 
            // oAboutSoftwareUpdatesLabel
            // 
            resources.ApplyResources(this.oAboutSoftwareUpdatesLabel, "oAboutSoftwareUpdatesLabel");
            this.oAboutSoftwareUpdatesLabel.BackColor = System.Drawing.Color.Transparent;
            this.oAboutSoftwareUpdatesLabel.Name = "oAboutSoftwareUpdatesLabel";
            this.oAboutSoftwareUpdatesLabel.ToolTip = "";
            // 
            // oSageAccountTabPage
            // 
            this.oSageAccountTabPage.Controls.Add(this.oOptionalLabel);
            this.oSageAccountTabPage.Controls.Add(this.oLoginLabel);
            this.oSageAccountTabPage.Controls.Add(this.oSageLoginLinkLabel);
            this.oSageAccountTabPage.Controls.Add(this.oForgottenPasswordLinkLabel);
            this.oSageAccountTabPage.Controls.Add(this.panel2);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountReferenceTextBox);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountReferenceLabel);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountHostTextBox);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountPasswordTextBox);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountPasswordLabel);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountUsernameLabel);
            this.oSageAccountTabPage.Controls.Add(this.oSageAccountUsernameTextBox);
            this.oSageAccountTabPage.Controls.Add(this.oAboutSageAccountLabel);
            resources.ApplyResources(this.oSageAccountTabPage, "oSageAccountTabPage");
            this.oSageAccountTabPage.Name = "oSageAccountTabPage";
            this.oSageAccountTabPage.UseVisualStyleBackColor = true;
            // 
            // oOptionalLabel
            // 
            this.oOptionalLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oOptionalLabel, "oOptionalLabel");
            this.oOptionalLabel.Name = "oOptionalLabel";
            this.oOptionalLabel.ToolTip = "";
            // 
            // oLoginLabel
            // 
            this.oLoginLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oLoginLabel, "oLoginLabel");
            this.oLoginLabel.Name = "oLoginLabel";
            this.oLoginLabel.ToolTip = "";
            // 
            // oSageLoginLinkLabel
            // 
            resources.ApplyResources(this.oSageLoginLinkLabel, "oSageLoginLinkLabel");
            this.oSageLoginLinkLabel.Name = "oSageLoginLinkLabel";
            this.oSageLoginLinkLabel.TabStop = true;
            this.oSageLoginLinkLabel.UseCompatibleTextRendering = true;
            this.oSageLoginLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.oSageLoginLinkLabel_LinkClicked);
            // 
            // oForgottenPasswordLinkLabel
            // 
            resources.ApplyResources(this.oForgottenPasswordLinkLabel, "oForgottenPasswordLinkLabel");
            this.oForgottenPasswordLinkLabel.Name = "oForgottenPasswordLinkLabel";
            this.oForgottenPasswordLinkLabel.TabStop = true;
            this.oForgottenPasswordLinkLabel.UseCompatibleTextRendering = true;
            this.oForgottenPasswordLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.oForgottenPasswordLinkLabel_LinkClicked);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // oSageAccountReferenceTextBox
            // 
            this.oSageAccountReferenceTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.oSageAccountReferenceTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.oSageAccountReferenceTextBox, "oSageAccountReferenceTextBox");
            this.oSageAccountReferenceTextBox.Name = "oSageAccountReferenceTextBox";
            // 
            // oSageAccountReferenceLabel
            // 
            this.oSageAccountReferenceLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oSageAccountReferenceLabel, "oSageAccountReferenceLabel");
            this.oSageAccountReferenceLabel.Name = "oSageAccountReferenceLabel";
            this.oSageAccountReferenceLabel.ToolTip = "";
            // 
            // oSageAccountHostTextBox
            // 
            this.oSageAccountHostTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.oSageAccountHostTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.oSageAccountHostTextBox, "oSageAccountHostTextBox");
            this.oSageAccountHostTextBox.Name = "oSageAccountHostTextBox";
            // 
            // oSageAccountPasswordTextBox
            // 
            this.oSageAccountPasswordTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.oSageAccountPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.oSageAccountPasswordTextBox, "oSageAccountPasswordTextBox");
            this.oSageAccountPasswordTextBox.Name = "oSageAccountPasswordTextBox";
            // 
            // oSageAccountPasswordLabel
            // 
            this.oSageAccountPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oSageAccountPasswordLabel, "oSageAccountPasswordLabel");
            this.oSageAccountPasswordLabel.Name = "oSageAccountPasswordLabel";
            this.oSageAccountPasswordLabel.ToolTip = "";
            // 
            // oSageAccountUsernameLabel
            // 
            this.oSageAccountUsernameLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oSageAccountUsernameLabel, "oSageAccountUsernameLabel");
            this.oSageAccountUsernameLabel.Name = "oSageAccountUsernameLabel";
            this.oSageAccountUsernameLabel.ToolTip = "";
            // 
            // oSageAccountUsernameTextBox
            // 
            this.oSageAccountUsernameTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.oSageAccountUsernameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.oSageAccountUsernameTextBox, "oSageAccountUsernameTextBox");
            this.oSageAccountUsernameTextBox.Name = "oSageAccountUsernameTextBox";
            // 
            // oAboutSageAccountLabel
            // 
            resources.ApplyResources(this.oAboutSageAccountLabel, "oAboutSageAccountLabel");
            this.oAboutSageAccountLabel.BackColor = System.Drawing.Color.Transparent;
            this.oAboutSageAccountLabel.Name = "oAboutSageAccountLabel";
            this.oAboutSageAccountLabel.ToolTip = "";
            // 
            // oNetworkSettingsTabPage
            // 
            this.oNetworkSettingsTabPage.Controls.Add(this.panel3);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyAddressLabel);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyCredentialsCheckBox);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyPasswordTextBox);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyPasswordLabel);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyUsernameLabel);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyUsernameTextBox);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyDomainTextBox);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyDomainLabel);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxyAddressTextBox);
            this.oNetworkSettingsTabPage.Controls.Add(this.oProxySettingsRadioButton);
            this.oNetworkSettingsTabPage.Controls.Add(this.oBrowserSettingsRadioButton);
            this.oNetworkSettingsTabPage.Controls.Add(this.oAboutNetworkSettingsLabel);
            resources.ApplyResources(this.oNetworkSettingsTabPage, "oNetworkSettingsTabPage");
            this.oNetworkSettingsTabPage.Name = "oNetworkSettingsTabPage";
            this.oNetworkSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // oProxyAddressLabel
            // 
            this.oProxyAddressLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oProxyAddressLabel, "oProxyAddressLabel");
            this.oProxyAddressLabel.Name = "oProxyAddressLabel";
            this.oProxyAddressLabel.ToolTip = "";
            // 
            // oProxyCredentialsCheckBox
            // 
            resources.ApplyResources(this.oProxyCredentialsCheckBox, "oProxyCredentialsCheckBox");
            this.oProxyCredentialsCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.oProxyCredentialsCheckBox.Name = "oProxyCredentialsCheckBox";
            this.oProxyCredentialsCheckBox.UseVisualStyleBackColor = false;
            this.oProxyCredentialsCheckBox.CheckedChanged += new System.EventHandler(this.oProxyCredentialsCheckBox_CheckedChanged);
            // 
            // oProxyPasswordTextBox
            // 
            this.oProxyPasswordTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.oProxyPasswordTextBox, "oProxyPasswordTextBox");
            this.oProxyPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.oProxyPasswordTextBox.Name = "oProxyPasswordTextBox";
            // 
            // oProxyPasswordLabel
            // 
            this.oProxyPasswordLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oProxyPasswordLabel, "oProxyPasswordLabel");
            this.oProxyPasswordLabel.Name = "oProxyPasswordLabel";
            this.oProxyPasswordLabel.ToolTip = "";
            // 
            // oProxyUsernameLabel
            // 
            this.oProxyUsernameLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oProxyUsernameLabel, "oProxyUsernameLabel");
            this.oProxyUsernameLabel.Name = "oProxyUsernameLabel";
            this.oProxyUsernameLabel.ToolTip = "";
            // 
            // oProxyUsernameTextBox
            // 
            this.oProxyUsernameTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.oProxyUsernameTextBox, "oProxyUsernameTextBox");
            this.oProxyUsernameTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.oProxyUsernameTextBox.Name = "oProxyUsernameTextBox";
            // 
            // oProxyDomainTextBox
            // 
            this.oProxyDomainTextBox.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.oProxyDomainTextBox, "oProxyDomainTextBox");
            this.oProxyDomainTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.oProxyDomainTextBox.Name = "oProxyDomainTextBox";
            // 
            // oProxyDomainLabel
            // 
            this.oProxyDomainLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.oProxyDomainLabel, "oProxyDomainLabel");
            this.oProxyDomainLabel.Name = "oProxyDomainLabel";
            this.oProxyDomainLabel.ToolTip = "";
            // 
            // oProxyAddressTextBox
            // 
            this.oProxyAddressTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.oProxyAddressTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            resources.ApplyResources(this.oProxyAddressTextBox, "oProxyAddressTextBox");
            this.oProxyAddressTextBox.Name = "oProxyAddressTextBox";
            // 
            // oProxySettingsRadioButton
            // 
            resources.ApplyResources(this.oProxySettingsRadioButton, "oProxySettingsRadioButton");
            this.oProxySettingsRadioButton.Name = "oProxySettingsRadioButton";
            this.oProxySettingsRadioButton.UseVisualStyleBackColor = true;
            this.oProxySettingsRadioButton.Value = null;
            this.oProxySettingsRadioButton.CheckedChanged += new System.EventHandler(this.oProxySettingsRadioButton_CheckedChanged);
            // 
            // oBrowserSettingsRadioButton
            // 
            resources.ApplyResources(this.oBrowserSettingsRadioButton, "oBrowserSettingsRadioButton");
            this.oBrowserSettingsRadioButton.Checked = true;
            this.oBrowserSettingsRadioButton.Name = "oBrowserSettingsRadioButton";
            this.oBrowserSettingsRadioButton.TabStop = true;
            this.oBrowserSettingsRadioButton.UseVisualStyleBackColor = true;
            this.oBrowserSettingsRadioButton.Value = null;
            this.oBrowserSettingsRadioButton.CheckedChanged += new System.EventHandler(this.oBrowserSettingsRadioButton_CheckedChanged);
            // 
            // oAboutNetworkSettingsLabel
            // 
            resources.ApplyResources(this.oAboutNetworkSettingsLabel, "oAboutNetworkSettingsLabel");
            this.oAboutNetworkSettingsLabel.BackColor = System.Drawing.Color.Transparent;
            this.oAboutNetworkSettingsLabel.Name = "oAboutNetworkSettingsLabel";
            this.oAboutNetworkSettingsLabel.ToolTip = "";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.oTabControl);
            this.Controls.Add(this.oHelpButton);
            this.Controls.Add(this.oOKButton);
            this.Controls.Add(this.oCancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonOptionsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.CommonOptionsForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CommonOptionsForm_HelpRequested);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(CommonOptionsForm_KeyDown);
            this.oTabControl.ResumeLayout(false);
            this.oSoftwareUpdatesTabPage.ResumeLayout(false);
            this.oSoftwareUpdatesTabPage.PerformLayout();
            this.oSageAccountTabPage.ResumeLayout(false);
            this.oSageAccountTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.oSageLoginLinkLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.oForgottenPasswordLinkLabel)).EndInit();
            this.oNetworkSettingsTabPage.ResumeLayout(false);
            this.oNetworkSettingsTabPage.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Form level Fields

        /// <summary>
        /// Source and target of every setting; when it is null, loading and saving are both
        /// skipped, including the add-in saves.
        /// </summary>
        private ISBDSharedDataService        _oDALRONOSharedDataService;
        /// <summary>
        /// The tab flags start true to match the designer, which adds all three built-in pages;
        /// changes go through the properties so the pages are actually added or removed.
        /// </summary>
        private bool                         _bShowSoftwareUpdatesTab        = true;
        private bool                         _bShowSageAccountTab            = true;
        private bool                         _bShowSageAccountTabHyperlinks  = true;
        /// <summary>
        /// An empty string means the label's designer text has not been captured yet; the first
        /// call to the matching setter fills it in.
        /// </summary>
        private string                       _strOriginalAboutText           = "";
        private string                       _strOriginalAccountReferenceLabel = "";
        /// <summary>
        /// Stays null until HelpFilePath is set, and ShowHelp passes it to Help.ShowHelp for the
        /// built-in topics.
        /// </summary>
        private string                       _helpFilePath;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls only; DALRONOSharedDataService must be assigned before the form
        /// loads, or no settings are shown or saved.
        /// </summary>
        public CommonOptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the service is
        /// stored.
        /// </summary>
        public CommonOptionsForm( ISBDSharedDataService oDALRONOSharedDataService )
            : this() 
        {
            DALRONOSharedDataService = oDALRONOSharedDataService;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The Shared Data Service for this application
        /// </summary>
        public ISBDSharedDataService DALRONOSharedDataService
        {
            get{ return _oDALRONOSharedDataService; }
            set{ _oDALRONOSharedDataService = value; }
        }

        /// <summary>
        /// If true, this tab is shown, otherwise it is hidden
        /// </summary>
        public bool ShowSoftwareUpdatesTab
        {
            get{ return _bShowSoftwareUpdatesTab; }
            // Re-adding a removed page appends it to the end of oTabControl.TabPages, so after
            // hiding and showing, this tab follows the account and network tabs. The Contains
            // checks keep the page from being added twice or removed when it is absent.
            set
            {
                _bShowSoftwareUpdatesTab = value;
                if ( _bShowSoftwareUpdatesTab )
                {
                    if ( !oTabControl.TabPages.Contains(oSoftwareUpdatesTabPage) )
                    {
                        oTabControl.TabPages.Add(oSoftwareUpdatesTabPage);
                    }
                }
                else
                {
                    if ( oTabControl.TabPages.Contains(oSoftwareUpdatesTabPage) )
                    {
                        oTabControl.TabPages.Remove(oSoftwareUpdatesTabPage);
                    }
                }
            }
        }

        /// <summary>
        /// If true, this tab is shown, otherwise it is hidden
        /// </summary>
        public bool ShowSageAccountTab
        {
            get { return _bShowSageAccountTab; }
            // Same add/remove rules as ShowSoftwareUpdatesTab; ActivateAccountTab relies on both
            // this flag and the page actually being present.
            set
            {
                _bShowSageAccountTab = value;

                if (_bShowSageAccountTab)
                {
                    if (!oTabControl.TabPages.Contains(oSageAccountTabPage))
                    {
                        oTabControl.TabPages.Add(oSageAccountTabPage);
                    }
                }
                else
                {
                    if (oTabControl.TabPages.Contains(oSageAccountTabPage))
                    {
                        oTabControl.TabPages.Remove(oSageAccountTabPage);
                    }
                }
            }
        }

        /// <summary>
        /// If true, the Forgotten your password and Sage Login hyperlinks are
        /// shown in the Sage Account tab.
        /// </summary>
        public bool ShowSageAccountTabHyperlinks
        {
            get { return _bShowSageAccountTabHyperlinks; }
            // Enabled and Visible are both tied to the flag, so hidden links also cannot take
            // focus or clicks.
            set
            {
                _bShowSageAccountTabHyperlinks = value;

                oForgottenPasswordLinkLabel.Enabled = _bShowSageAccountTabHyperlinks;
                oForgottenPasswordLinkLabel.Visible = _bShowSageAccountTabHyperlinks;
                oSageLoginLinkLabel.Enabled = _bShowSageAccountTabHyperlinks;
                oSageLoginLinkLabel.Visible = _bShowSageAccountTabHyperlinks;
            }
        }

        /// <summary>
        /// Override the About Sage Account text
        /// </summary>
        public string SetAlternativeAboutSageAccountText
        {
            // The label's text is captured once, on the first call while the saved copy is still
            // empty. After that, an empty value restores the captured text and a non-empty one
            // replaces it. Example: a first call with "X" saves the resource text and shows "X"; a
            // second call with "" shows the resource text again.
            set
            {                
                //first call the function, save the original text
                if (_strOriginalAboutText == "")
                    _strOriginalAboutText = oAboutSageAccountLabel.Text;

                //if the value passed in is not blank, then replace the original text
                if (value.ToString() != "")
                {
                    oAboutSageAccountLabel.Text = value;    
                }
                else //restore original text to the control
                    oAboutSageAccountLabel.Text = _strOriginalAboutText;
            }
        }

        /// <summary>
        /// Override the Sage Account Reference label
        /// </summary>
        public string SetAlternativeAccountReferenceLabel
        {
            // Works like the about-text setter, but always resets to the captured text first and
            // then applies a non-empty value over it.
            set
            {
                //first call the function, save the original text
                if (_strOriginalAccountReferenceLabel == "")
                {
                    _strOriginalAccountReferenceLabel = oSageAccountReferenceLabel.Text;
                }

                //restore original text to the control
                oSageAccountReferenceLabel.Text = _strOriginalAccountReferenceLabel;

                //if the value passed in is not blank, then replace the original text
                if (value.ToString() != "")
                {
                    oSageAccountReferenceLabel.Text = value;
                }
                
            }
        }


        /// <summary>
        /// Write-only, and must be set before help is requested for the built-in tabs.
        /// </summary>
        public string HelpFilePath
        {
            set {_helpFilePath = value;}
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Appends the page after the built-in tabs. For help to find an add-in's topic, this
        /// page's window handle has to equal that add-in's Handle, because ShowHelp compares the
        /// two.
        /// </summary>
        public void AddTabPage(TabPage page)
        {
            oTabControl.TabPages.Add(page);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reads three flags, each keeping its default when the key is absent: checking on, silent
        /// download off, silent install off. The four ifs then map the flag combination onto one
        /// radio button. Example: with no keys stored the flags are (true, false, false), which
        /// selects ask-download/ask-install. The combination (true, false, true) meets none of the
        /// tests, so whichever button was checked before this call stays selected.
        /// </summary>
        private void LoadSoftwareUpdateSettings()
        {
            bool                bCheckForUpdates    = true;
            bool                bDownloadSilently   = false;
            bool                bInstallSilently    = false;
            Object              oValue              = null;

            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.AUTO_CHECK_KEY );
            // Convert.ToBoolean accepts a bool or text such as "True"; a value it cannot convert
            // throws and ends the load.
            if ( oValue != null ) bCheckForUpdates = Convert.ToBoolean(oValue);

            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.AUTO_DOWNLOAD_KEY );
            if ( oValue != null ) bDownloadSilently = Convert.ToBoolean(oValue);

            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.AUTO_INSTALL_KEY );
            if ( oValue != null ) bInstallSilently = Convert.ToBoolean(oValue);

            if ( bCheckForUpdates && !bDownloadSilently && !bInstallSilently )
            {
                oAskDownloadAskInstallRadioButton.Checked = true;
            }

            if ( bCheckForUpdates && bDownloadSilently && !bInstallSilently )
            {
                oSilentDownloadAskInstallRadioButton.Checked = true;
            }

            if ( bCheckForUpdates && bDownloadSilently && bInstallSilently )
            {
                oSilentDownloadSilentInstallRadioButton.Checked = true;
            }

            // Manual wins whenever checking is off, whatever the two silent flags hold.
            if ( !bCheckForUpdates )
            {
                oManualRadioButton.Checked = true;
            }
        }

        /// <summary>
        /// Fills the four account boxes. The reference comes from shared data only and defaults to
        /// empty. Host, user name and password each try shared data first and otherwise ask the
        /// native export under the matching web-credentials key.
        /// </summary>
        private void LoadSageAccountSettings()
        {
            string  sReference = string.Empty;
            string  sHost      = string.Empty;
            string  sUserName  = string.Empty;
            string  sPassword  = string.Empty;
            Object  oValue     = null;

            #region Get Sage account details

            // Reference
            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.SAGE_REFERENCE_KEY );
            if ( oValue != null ) sReference = Convert.ToString(oValue);

            // Host
            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.SAGE_HOST_KEY );
            if ( oValue != null ) 
            { 
                sHost = Convert.ToString(oValue); 
            }
            else 
            {
                // Not set in shared data, so fall back to the platform's host
                oValue = sHost;
                // oValue was set to the empty string just before this call, so the VARIANT goes in
                // as a string. Convert.ToString then turns whatever comes back into text, giving
                // an empty string for null.
                SBDPGetValue(SharedDataHelper.WEBCREDENTIALS_HOST_KEY, ref oValue);
                sHost = Convert.ToString(oValue);
            }

            // User Name
            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.SAGE_USERNAME_KEY );
            if ( oValue != null ) 
            { 
                sUserName = Convert.ToString(oValue); 
            }
            else 
            {
                // Not set in shared data, so fall back to the platform's user name
                oValue = sUserName;
                SBDPGetValue(SharedDataHelper.WEBCREDENTIALS_USERNAME_KEY, ref oValue);
                sUserName = Convert.ToString(oValue);
            }

            // Password
            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.SAGE_PASSWORD_KEY );
            if ( oValue != null ) 
            { 
                sPassword = Convert.ToString(oValue); 
            }
            else 
            {
                // Not set in shared data, so fall back to the platform's password
                oValue = sPassword;
                SBDPGetValue(SharedDataHelper.WEBCREDENTIALS_PASSWORD_KEY, ref oValue);
                sPassword = Convert.ToString(oValue);
            }

            // Set the display
            oSageAccountReferenceTextBox.Text       = sReference;
            oSageAccountHostTextBox.Text            = sHost;
            oSageAccountUsernameTextBox.Text        = sUserName;
            oSageAccountPasswordTextBox.Text        = sPassword;

            #endregion
        }

        /// <summary>
        /// The use-proxy flag decides which branch runs. The address and credentials flag are read
        /// only when it is true, and the domain, user name and password only when the credentials
        /// flag is also true. Values stored under the other cases are therefore not loaded into the
        /// boxes, even though SaveProxyServerSettings writes them.
        /// </summary>
        private void LoadProxyServerSettings()
        {
            bool   bUseAdvancedProxy        = false;
            string sAdvancedProxyAddress    = string.Empty;
            bool   bUseCredentials          = false;
            string sUsername                = string.Empty;
            string sPassword                = string.Empty;
            string sDomain                  = string.Empty;
            Object oValue                   = null;

            oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.USE_PROXY_KEY );
            if ( oValue != null ) bUseAdvancedProxy = Convert.ToBoolean(oValue);

            if ( bUseAdvancedProxy )
            {
                #region Section of form dedicated to proxy settings

                oProxySettingsRadioButton.Checked = true;

                // ProxyAddress
                oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.PROXY_ADDRESS_KEY );
                if ( oValue != null ) sAdvancedProxyAddress = Convert.ToString(oValue);
                // An empty stored address leaves the text box holding whatever it already had.
                if ( sAdvancedProxyAddress != string.Empty )
                {
                    oProxyAddressTextBox.Text = sAdvancedProxyAddress;
                }

                // Credentials
                oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.USE_PROXY_CREDENTIALS_KEY );
                if ( oValue != null ) bUseCredentials = Convert.ToBoolean(oValue);
                if ( bUseCredentials )
                {
                    oProxyCredentialsCheckBox.Checked = true;

                    oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.PROXY_USERNAME_KEY );
                    if ( oValue != null ) sUsername = Convert.ToString(oValue);

                    oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.PROXY_PASSWORD_KEY );
                    if ( oValue != null ) sPassword = Convert.ToString(oValue);

                    oValue = DALRONOSharedDataService.GetValue( SharedDataHelper.PROXY_DOMAIN_KEY );
                    if ( oValue != null ) sDomain = Convert.ToString(oValue);

                    oProxyDomainTextBox.Text         = sDomain;
                    oProxyUsernameTextBox.Text       = sUsername;
                    oProxyPasswordTextBox.Text       = sPassword;
                }
                else
                {
                    oProxyCredentialsCheckBox.Checked = false;
                }
                // Setting Checked to the value it already has raises no change event, so the
                // credential fields are set to follow the box here.
                oProxyCredentialsCheckBox_CheckedChanged(oProxyCredentialsCheckBox, EventArgs.Empty);

                #endregion
            }
            else
            {
                #region Section of form dedicated to browser proxy settings

                // No proxy settings - use browser settings
                oBrowserSettingsRadioButton.Checked = true;
                // Disables every proxy field, including the domain, user name and password labels,
                // so the browser choice starts fully greyed.
                oProxyAddressLabel.Enabled          = false;
                oProxyAddressTextBox.Enabled        = false;
                oProxyCredentialsCheckBox.Enabled   = false;
                oProxyDomainLabel.Enabled           = false;
                oProxyDomainTextBox.Enabled         = false;
                oProxyUsernameLabel.Enabled         = false;
                oProxyUsernameTextBox.Enabled       = false;
                oProxyPasswordLabel.Enabled         = false;
                oProxyPasswordTextBox.Enabled       = false;

                #endregion
            }
        }

        /// <summary>
        /// Called from the Load event. The order of the three loads does not matter, because each
        /// one touches only its own tab's controls.
        /// </summary>
        private void LoadSettings()
        {
            if ( DALRONOSharedDataService != null )
            {
                LoadSoftwareUpdateSettings();
                LoadSageAccountSettings();
                LoadProxyServerSettings();
            }
        }

        /// <summary>
        /// Starts with all three flags false, then the checked option's if sets them. The radio
        /// buttons share a tab, so at most one is checked; if none is, all three keys are written
        /// as false, the same as manual. Example: silent download with ask install writes
        /// check=true, download=true, install=false.
        /// </summary>
        private void SaveSoftwareUpdateSettings()
        {
            // Declared as Object because SetValue takes each value by reference as an object.
            Object oCheckForUpdates;
            Object oDownloadSilently;
            Object oInstallSilently;

            // Default settings
            oCheckForUpdates    = false;
            oDownloadSilently   = false;
            oInstallSilently    = false;

            if ( oManualRadioButton.Checked )
            {
                oCheckForUpdates    = false;
                oDownloadSilently   = false;
                oInstallSilently    = false;
            }

            if ( oAskDownloadAskInstallRadioButton.Checked )
            {
                oCheckForUpdates    = true;
                oDownloadSilently   = false;
                oInstallSilently    = false;
            }

            if ( oSilentDownloadAskInstallRadioButton.Checked )
            {
                oCheckForUpdates    = true;
                oDownloadSilently   = true;
                oInstallSilently    = false;
            }

            if ( oSilentDownloadSilentInstallRadioButton.Checked )
            {
                oCheckForUpdates    = true;
                oDownloadSilently   = true;
                oInstallSilently    = true;
            }

            // Set the fields
            DALRONOSharedDataService.SetValue(SharedDataHelper.AUTO_CHECK_KEY, ref oCheckForUpdates);
            DALRONOSharedDataService.SetValue(SharedDataHelper.AUTO_DOWNLOAD_KEY, ref oDownloadSilently);
            DALRONOSharedDataService.SetValue(SharedDataHelper.AUTO_INSTALL_KEY, ref oInstallSilently);
        }

        /// <summary>
        /// Writes the four boxes exactly as typed, empty strings included.
        /// </summary>
        private void SaveSageAccountSettings()
        {
            Object sReference   = string.Empty;
            Object sHost        = string.Empty;
            Object sUserName    = string.Empty;
            Object sPassword    = string.Empty;

            // Get the selected values from the form controls:
            sReference          = oSageAccountReferenceTextBox.Text;
            sHost               = oSageAccountHostTextBox.Text;
            sUserName           = oSageAccountUsernameTextBox.Text;
            sPassword           = oSageAccountPasswordTextBox.Text;

            // Store in shared data
            DALRONOSharedDataService.SetValue(SharedDataHelper.SAGE_REFERENCE_KEY, ref sReference);
            DALRONOSharedDataService.SetValue(SharedDataHelper.SAGE_HOST_KEY, ref sHost);
            DALRONOSharedDataService.SetValue(SharedDataHelper.SAGE_USERNAME_KEY, ref sUserName);
            DALRONOSharedDataService.SetValue(SharedDataHelper.SAGE_PASSWORD_KEY, ref sPassword);
        }

        /// <summary>
        /// Every proxy key is written on each save, whichever radio button is selected. Only the
        /// use-proxy flag records the choice, so text typed under the proxy option stays in shared
        /// data even when browser settings are selected.
        /// </summary>
        private void SaveProxyServerSettings()
        {
            Object oUseAdvancedProxy                    = false;
            Object oAdvancedProxyAddress                = oProxyAddressTextBox.Text ;
            Object oAdvancedProxyCredentialsCheckBox    = oProxyCredentialsCheckBox.Checked;
            Object oAdvancedProxyUsername               = oProxyUsernameTextBox.Text;
            Object oAdvancedProxyPassword               = oProxyPasswordTextBox.Text;
            Object oAdvancedProxyDomain                 = oProxyDomainTextBox.Text;

            if ( oProxySettingsRadioButton.Checked )
            {
                oUseAdvancedProxy = true;
            }

            // Save proxy settings
            DALRONOSharedDataService.SetValue(SharedDataHelper.USE_PROXY_KEY, ref oUseAdvancedProxy );
            DALRONOSharedDataService.SetValue(SharedDataHelper.PROXY_ADDRESS_KEY, ref oAdvancedProxyAddress );
            DALRONOSharedDataService.SetValue(SharedDataHelper.USE_PROXY_CREDENTIALS_KEY, ref oAdvancedProxyCredentialsCheckBox );
            DALRONOSharedDataService.SetValue(SharedDataHelper.PROXY_DOMAIN_KEY, ref  oAdvancedProxyDomain);
            DALRONOSharedDataService.SetValue(SharedDataHelper.PROXY_USERNAME_KEY, ref  oAdvancedProxyUsername);
            DALRONOSharedDataService.SetValue(SharedDataHelper.PROXY_PASSWORD_KEY, ref  oAdvancedProxyPassword);
        }

        /// <summary>
        /// Set by the host through AddIns. It may stay null, in which case no add-in is saved or
        /// consulted for help.
        /// </summary>
        private List<ISBDConfigAddIn> lAddIns;
        public List<ISBDConfigAddIn> AddIns
        {
            set { lAddIns = value; }
        }

        /// <summary>
        /// Calls Save on each add-in in list order; this runs last, after the built-in keys are
        /// written.
        /// </summary>
        private void SaveConfigAddInsSettings()
        {
            if ( lAddIns != null )
            {
                foreach ( ISBDConfigAddIn addIn in lAddIns )
                {
                    addIn.Save();
                }
            }
        }

        /// <summary>
        /// Invoked only from the OK button. The add-ins are saved inside the null check, so without
        /// a shared data service they are not saved either.
        /// </summary>
        private void SaveSettings()
        {
            if ( DALRONOSharedDataService != null )
            {
                SaveSoftwareUpdateSettings();
                SaveSageAccountSettings();
                SaveProxyServerSettings();
                SaveConfigAddInsSettings();
            }
        }

        /// <summary>
        /// Picks a help topic from the selected tab. The updates and account pages have fixed
        /// topics in the help file at _helpFilePath. Any other page is first matched against the
        /// add-ins by window handle and, on a match, opens that add-in's Help. The network page and
        /// any unmatched page fall through to the network settings topic.
        /// </summary>
        private void ShowHelp()
        {
            TabPage page = (TabPage) oTabControl.SelectedTab;

            if ( page == oSoftwareUpdatesTabPage )
            {
                Help.ShowHelp(this, _helpFilePath, HelpNavigator.Topic, "Software_updates/Sage_software_updates.htm");
            }
            else if ( page == oSageAccountTabPage )
            {
                Help.ShowHelp( this, _helpFilePath, HelpNavigator.Topic, "Sage_Account/Sage_Account_settings.htm" );
            }
            else
            {
                bool bSuccessful = false;
                
                if ( lAddIns != null )
                {
                    foreach ( ISBDConfigAddIn addIn in lAddIns )
                    {
                        // The cast gives both sides IntPtr type, so == compares handle values.
                        if ( (IntPtr)addIn.Handle == page.Handle )
                        {
                            Help.ShowHelp( this, addIn.Help );
                            bSuccessful = true;
                            break;
                        }
                    }
                }

                if ( !bSuccessful )
                {
                    Help.ShowHelp( this, _helpFilePath, HelpNavigator.Topic, "Network_settings/Network_settings.htm");
                }
            }
        }

        /// <summary>
        /// Selects the account page only when it is both flagged to show and present in the tab
        /// control; otherwise the current selection is left as it is.
        /// </summary>
        public void ActivateAccountTab()
        {
            if (ShowSageAccountTab && oTabControl.TabPages.Contains(oSageAccountTabPage))
            {
                this.oTabControl.SelectedTab = oSageAccountTabPage;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Help required
        /// </summary>
        private void oHelpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Help required
        /// </summary>
        private void CommonOptionsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// Save and close the form
        /// </summary>
        private void oOKButton_Click(object sender, EventArgs e)
        {
            // Saving happens before Close, while the controls still hold the user's choices.
            SaveSettings();
            this.Close();
        }

        /// <summary>
        /// Do not save, just close the form
        /// </summary>
        private void oCancelButton_Click(object sender, EventArgs e)
        {
            // Closes without calling any Save method, so no key is written and no add-in is saved.
            this.Close();
        }

        /// <summary>
        /// Form initialisation
        /// </summary>
        private void CommonOptionsForm_Load(object sender, EventArgs e)
        {
            // Loading runs here rather than in the constructor, so a service assigned after
            // construction is still used.
            LoadSettings();
        }

        /// <summary>
        /// Event handler for when the Browser Proxy settings radio button is
        /// checked.
        /// </summary>
        private void oBrowserSettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when this button becomes checked; the proxy option's handler re-enables
            // the fields when the other button is chosen.
            if ( oBrowserSettingsRadioButton.Checked )
            {
                oProxyAddressLabel.Enabled            = false;
                oProxyAddressTextBox.Enabled          = false;
                oProxyCredentialsCheckBox.Enabled     = false;
                oProxyDomainTextBox.Enabled           = false;
                oProxyUsernameTextBox.Enabled         = false;
                oProxyPasswordTextBox.Enabled         = false;
            }

        }

        /// <summary>
        /// Event handler for when the proxy settings radio button is checked.
        /// </summary>
        private void oProxySettingsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // The credential fields take the state of the credentials check box again, through
            // its own handler, since the browser choice disabled them.
            if ( oProxySettingsRadioButton.Checked )
            {
                oProxyAddressLabel.Enabled = true;
                oProxyAddressTextBox.Enabled = true;
                oProxyCredentialsCheckBox.Enabled = true;
                oProxyCredentialsCheckBox_CheckedChanged(oProxyCredentialsCheckBox, e);
            }
        }

        /// <summary>
        /// Event handler to enable the username, password, domain text areas 
        /// when the user ticks the credentials check box (and disable them 
        /// when the user unchecks the box).
        /// </summary>
        private void oProxyCredentialsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The type check means a sender of any other type leaves the fields unchanged.
            // LoadProxyServerSettings and the proxy radio handler call this method directly,
            // passing the check box as sender.
            if (sender is CheckBox)
            {
                CheckBox oCheckBox = sender as CheckBox;

                if ( oCheckBox != null )
                {
                    oProxyDomainLabel.Enabled       = oCheckBox.Checked;
                    oProxyUsernameLabel.Enabled     = oCheckBox.Checked;
                    oProxyPasswordLabel.Enabled     = oCheckBox.Checked;

                    oProxyDomainTextBox.Enabled     = oCheckBox.Checked;
                    oProxyUsernameTextBox.Enabled   = oCheckBox.Checked;
                    oProxyPasswordTextBox.Enabled   = oCheckBox.Checked;
                }
            }
        }

        /// <summary>
        /// Event handler to open the Forgotten password hyperlink in the 
        /// browser.
        /// </summary>
        private void oForgottenPasswordLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands the address to the shell's default handler; the call returns at once and the
            // form stays open.
            Process.Start("http://www.vendor.example/desktop/redirects.aspx?dest=106");
            return;
        }

        /// <summary>
        /// Event handler to open the Sage login hyperlink in the browser.
        /// </summary>
        private void oSageLoginLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opened the same way as the forgotten-password link, leaving the dialog open.
            Process.Start("http://www.vendor.example/desktop/redirects.aspx?dest=105");
            return;
        }

        private void oTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// F1 reaches this handler only when the form itself receives the key event; the same
        /// ShowHelp is also reached from the help button and the HelpRequested event.
        /// </summary>
        private void CommonOptionsForm_KeyDown( object sender, KeyEventArgs e )
        {
            if ( e.KeyCode == Keys.F1 )
            {
                ShowHelp();
            }
        }
        #endregion
    }
}
