/*
 * The license manager that CE_LicenseManager opens: it shows the license code stored through
 * Interface._license and the status the license reports, takes a new code, stores it through the
 * same license (an empty code is refused) and shows the status reported for it.
 */
using System;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Shows and replaces the shared license's code.
    /// </summary>
    public class LicForm : Form
    {
        private Label lblLicenseCode;
        private TextBox txtLicenseCode;
        private Label lblStatus;
        private Button btnUpdate;
        private Button btnClose;

        /// <summary>
        /// InitializeComponent must run first, because the later steps write to the controls it
        /// creates. The code box is then filled from the shared license, and the status is read
        /// last.
        /// </summary>
        public LicForm()
        {
            this.InitializeComponent();
            this.InitializeControlLanguage();
            this.txtLicenseCode.Text = Interface._license.LicenseCode;
            this.ShowStatus();
        }

        /// <summary>
        /// Reads Status anew on each call, so calling it after Save shows what the license reports
        /// at that moment.
        /// </summary>
        private void ShowStatus()
        {
            this.lblStatus.Text = Functions.GetTranslatedMessage(880, "License status:") + " " + Interface._license.Status;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The box is multiline, so trimming makes a code of only spaces or line breaks count
            // as empty, and such a code is refused.
            string code = this.txtLicenseCode.Text.Trim();

            if (code == "")
            {
                MessageBox.Show(this, Functions.GetTranslatedMessage(884, "Please enter a license code."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The code is set on the shared license before Save, and only after both steps is the
            // status refreshed. The form stays open after an update.
            Interface._license.LicenseCode = code;
            Interface._license.Save();
            this.ShowStatus();
        }

        private void InitializeControlLanguage()
        {
            // Without a language document, the designer's English texts are kept.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(890, "License manager");
                this.lblLicenseCode.Text = Functions.GetTranslatedMessage(888, "License code:");
                this.btnUpdate.Text = Functions.GetTranslatedMessage(891, "Update license");
                this.btnClose.Text = Functions.GetTranslatedMessage(892, "Close");
            }
        }

        /// <summary>
        /// btnClose has DialogResult Cancel and is the CancelButton, so a click or Esc closes the
        /// form without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLicenseCode = new System.Windows.Forms.Label();
            this.txtLicenseCode = new System.Windows.Forms.TextBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLicenseCode
            // 
            this.lblLicenseCode.Location = new System.Drawing.Point(12, 12);
            this.lblLicenseCode.Name = "lblLicenseCode";
            this.lblLicenseCode.Size = new System.Drawing.Size(360, 18);
            this.lblLicenseCode.TabIndex = 0;
            this.lblLicenseCode.Text = "License code:";
            // 
            // txtLicenseCode
            // 
            this.txtLicenseCode.Location = new System.Drawing.Point(12, 34);
            this.txtLicenseCode.Multiline = true;
            this.txtLicenseCode.Name = "txtLicenseCode";
            this.txtLicenseCode.Size = new System.Drawing.Size(360, 70);
            this.txtLicenseCode.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 112);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(360, 18);
            this.lblStatus.TabIndex = 2;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(186, 138);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(105, 26);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "Update license";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(297, 138);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 26);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // LicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(384, 176);
            this.Controls.Add(this.lblLicenseCode);
            this.Controls.Add(this.txtLicenseCode);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License manager";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
