/*
 * The About box that CE_About opens: the product name, the version of this assembly and the
 * status of the shared license, with "evaluation" added when Interface.IsEvaluationLicense holds.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Product, version and license status.
    /// </summary>
    public class frmAbout : Form
    {
        private Label lblProduct;
        private Label lblVersion;
        private Label lblLicense;
        private Button btnOK;

        /// <summary>
        /// The version and license labels are filled after InitializeControlLanguage. The product
        /// name label is never translated.
        /// </summary>
        public frmAbout()
        {
            this.InitializeComponent();
            this.InitializeControlLanguage();
            this.lblProduct.Text = CEProductNames.MAINPRODUCTNAME;
            this.lblVersion.Text = Functions.GetTranslatedMessage(893, "Version") + " " +
                                   Assembly.GetExecutingAssembly().GetName().Version;
            // Interface._license must be set before this form is built, because both Status and
            // IsEvaluationLicense read it here.
            this.lblLicense.Text = Functions.GetTranslatedMessage(880, "License status:") + " " + Interface._license.Status +
                                   (Interface.IsEvaluationLicense(Interface._license)
                                        ? " (" + Functions.GetTranslatedMessage(894, "evaluation") + ")"
                                        : "");
        }

        private void InitializeControlLanguage()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(895, "About") + " " + CEProductNames.MAINPRODUCTNAME;
                this.btnOK.Text = Functions.GetTranslatedMessage(5, "OK");
            }
        }

        /// <summary>
        /// btnOK is both the AcceptButton and the CancelButton, so Enter and Esc each close the box
        /// with OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblLicense = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(280, 24);
            this.lblProduct.TabIndex = 0;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 44);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(280, 18);
            this.lblVersion.TabIndex = 1;
            // 
            // lblLicense
            // 
            this.lblLicense.Location = new System.Drawing.Point(12, 66);
            this.lblLicense.Name = "lblLicense";
            this.lblLicense.Size = new System.Drawing.Size(280, 18);
            this.lblLicense.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(217, 94);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 26);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmAbout
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(304, 132);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About " + CEProductNames.MAINPRODUCTNAME;
            this.ResumeLayout(false);
        }
    }
}
