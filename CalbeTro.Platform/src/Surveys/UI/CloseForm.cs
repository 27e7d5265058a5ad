/*
 * A modal confirmation dialog, shown when the survey is closed before it is finished, asking
 * whether to stop and lose the answers. The constructor builds the controls and then replaces
 * their designer texts with resource strings for the given culture. On Load it removes the last
 * item of the window's system menu. Yes and No each set DialogResult before closing, so the caller
 * reads the choice from DialogResult after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Sage.Common.Controls;

namespace CalbeTro.Platform.Surveys.UI
{
    /// <summary>
    /// When the user closes the survey through the x button warn them that they will lose their work before closing
    /// the survey
    /// </summary>
    public class CloseForm : Sage.Common.Controls.ThemedForm
    {
        #region Constants
        /// <summary>
        /// Makes RemoveMenu treat its position argument as a zero-based index into the menu rather
        /// than as a command identifier.
        /// </summary>
        private const int MF_BYPOSITION = 0x400;

        #endregion

        #region Attributes

        /// <summary>
        /// InitializeComponent never assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Sage.Common.Controls.Label lblClose;
        private Sage.Common.Controls.Button bnYes;
        private Sage.Common.Controls.Button bnNo;
        
        #endregion

        #region Menu Methods
        /// <summary>
        /// User32 imports used only by CloseForm_Load to edit this window's system menu.
        /// </summary>
        [DllImport("User32")]
        private static extern int RemoveMenu(IntPtr hMenu, int nPosition, int wFlags);
        [DllImport("User32")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("User32")]
        private static extern int GetMenuItemCount(IntPtr hWnd);
        #endregion

        #region Miscellaneous Methods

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

        private void InitializeComponent()
        {
            this.lblClose = new Sage.Common.Controls.Label();
            this.bnYes = new Sage.Common.Controls.Button();
            this.bnNo = new Sage.Common.Controls.Button();
            this.SuspendLayout();
            // 
            // lblClose
            // 
            this.lblClose.BackColor = System.Drawing.Color.Transparent;
            this.lblClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClose.Location = new System.Drawing.Point(9, 9);
            this.lblClose.Name = "lblClose";
            this.lblClose.Size = new System.Drawing.Size(362, 13);
            this.lblClose.TabIndex = 0;
            this.lblClose.Text = "Are you sure you wish to stop the survey as the results will not be saved?";
            this.lblClose.ToolTip = "";
            // 
            // bnYes
            // 
            this.bnYes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bnYes.Location = new System.Drawing.Point(112, 39);
            this.bnYes.Name = "bnYes";
            this.bnYes.Size = new System.Drawing.Size(75, 23);
            this.bnYes.TabIndex = 1;
            this.bnYes.Text = "Yes";
            this.bnYes.UseVisualStyleBackColor = true;
            this.bnYes.Click += new System.EventHandler(this.bnYes_Click);
            // 
            // bnNo
            // 
            this.bnNo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bnNo.Location = new System.Drawing.Point(193, 39);
            this.bnNo.Name = "bnNo";
            this.bnNo.Size = new System.Drawing.Size(75, 23);
            this.bnNo.TabIndex = 2;
            this.bnNo.Text = "No";
            this.bnNo.UseVisualStyleBackColor = true;
            this.bnNo.Click += new System.EventHandler(this.bnNo_Click);
            // 
            // CloseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(381, 73);
            this.Controls.Add(this.bnNo);
            this.Controls.Add(this.bnYes);
            this.Controls.Add(this.lblClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CloseForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sage Surveys";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Constructor for the close form that accepts a parameter for the culture info
        /// </summary>
        public CloseForm(System.Globalization.CultureInfo cultureInfo)
        {
            InitializeComponent();

            // The culture must be set before the three lookups below so they return strings for
            // cultureInfo, overwriting the texts set in InitializeComponent.
            CalbeTro.Platform.Surveys.Properties.Resources.Culture = cultureInfo;
            this.lblClose.Text = CalbeTro.Platform.Surveys.Properties.Resources.CloseSurveyCaption;
            this.bnYes.Text = CalbeTro.Platform.Surveys.Properties.Resources.YesButton;
            this.bnNo.Text = CalbeTro.Platform.Surveys.Properties.Resources.NoButton;

            // The menu edit is deferred to Load, when the form's window and its system menu exist.
            this.Load += new EventHandler(CloseForm_Load);
        }

        void CloseForm_Load(object sender, EventArgs e)
        {
            // Passing false returns the window's own copy of the system menu, so changes affect
            // only this dialog.
            IntPtr hMenu = GetSystemMenu(this.Handle, false);
            int menuItemCount = GetMenuItemCount(hMenu);
            // Removes the item at the last index; for example, with 3 items the item at position 2
            // is removed.
            RemoveMenu(hMenu, menuItemCount - 1, MF_BYPOSITION);
        }

        /// <summary>
        /// This allows the yes button to return a dialogresult of Yes to the caller
        /// </summary>
        private void bnYes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close is what ShowDialog reports; MainForm treats every
            // result except No as permission to close.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Close();
        }

        /// <summary>
        /// This allows the no button to return a dialogresult of No to the caller
        /// </summary>
        private void bnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.No;
            this.Close();
        }
        #endregion

    }
}
