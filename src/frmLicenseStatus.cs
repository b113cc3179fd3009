/*
 * The license dialog that Interface.CheckLicense opens when the license does not allow a feature.
 * It has the two panes _EvaluationDialogPane names: the evaluation information (the product and
 * feature, the license's status and a link to the purchase page) and the entry of a license code.
 * OK on the entry pane stores the code through the license and closes with OK, after which
 * CheckLicense loads the license again and checks it; an empty code is refused.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using LogicNP.CryptoLicensing;

namespace ZALBEZO
{
    /// <summary>
    /// License status and license code entry for one feature; the caller sets ProductName and
    /// PurchaseURL, then calls Init_KeyOne before showing it.
    /// </summary>
    public class frmLicenseStatus : Form
    {
        /// <summary>
        /// Both panels sit at the same place with the same size, so only the one ShowPane leaves
        /// visible is seen; the OK and Cancel buttons lie on the form below them.
        /// </summary>
        private Panel pnlEvaluationInfo;
        private Label lblProduct;
        private Label lblStatus;
        private Label lblFeature;
        private LinkLabel lnkPurchase;
        private Button btnEnterLicense;
        private Panel pnlEnterLicense;
        private Label lblLicenseCode;
        private TextBox txtLicenseCode;
        private Button btnBack;
        private Button btnAccept;
        private Button btnCancel;

        /// <summary>
        /// The license the caller passed in; btnAccept_Click writes the typed code into this object
        /// and saves it.
        /// </summary>
        private CryptoLicense _license;
        /// <summary>
        /// The feature number that Init_KeyOne checks with IsFeaturePresent.
        /// </summary>
        private int _feature;

        public frmLicenseStatus(CryptoLicense license, int feature)
        {
            // InitializeControlLanguage sets the texts of controls that InitializeComponent
            // creates, so it must run second.
            this.InitializeComponent();
            this.InitializeControlLanguage();
            this._license = license;
            this._feature = feature;
        }

        /// <summary>
        /// Product and feature shown at the top of the evaluation pane, e.g. the product name and "Basic".
        /// </summary>
        public new string ProductName { get; set; }

        /// <summary>
        /// Page the purchase link opens.
        /// </summary>
        public string PurchaseURL { get; set; }

        /// <summary>
        /// Fills the evaluation pane from the license and the product name, clears the code entry
        /// and starts on the evaluation pane.
        /// </summary>
        public void Init_KeyOne()
        {
            // ProductName is read only here, so a value set after Init_KeyOne is not shown.
            this.lblProduct.Text = this.ProductName;
            this.lblStatus.Text = Functions.GetTranslatedMessage(880, "License status:") + " " + this._license.Status;
            // The check only picks which message is shown; the dialog offers the same buttons
            // either way.
            this.lblFeature.Text = this._license.IsFeaturePresent(this._feature, false)
                                       ? Functions.GetTranslatedMessage(881, "This module is authorized by the license.")
                                       : Functions.GetTranslatedMessage(882, "This module is not authorized by the license.");
            // Clearing the box means a second Init_KeyOne call starts with no code entered.
            this.txtLicenseCode.Text = "";
            this.ShowPane(_EvaluationDialogPane.EvaluationInfo);
        }

        /// <summary>
        /// OK is shown and made the Enter key's button only on the entry pane. Since the code box
        /// keeps its default AcceptsReturn, Enter there clicks OK instead of adding a line.
        /// </summary>
        private void ShowPane(_EvaluationDialogPane pane)
        {
            this.pnlEvaluationInfo.Visible = (pane == _EvaluationDialogPane.EvaluationInfo);
            this.pnlEnterLicense.Visible = (pane == _EvaluationDialogPane.EnterLicense);
            this.btnAccept.Visible = (pane == _EvaluationDialogPane.EnterLicense);
            this.AcceptButton = (pane == _EvaluationDialogPane.EnterLicense) ? this.btnAccept : null;
        }

        private void lnkPurchase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Any exception from opening the page is shown with its message, and the dialog
                // stays open.
                Process.Start(this.PurchaseURL);
            }
            catch (Exception err)
            {
                Functions.ShowErrorMessage(Functions.GetTranslatedMessage(883, "Could not open the web page."),
                                           err.Message, this);
            }
        }

        private void btnEnterLicense_Click(object sender, EventArgs e)
        {
            this.ShowPane(_EvaluationDialogPane.EnterLicense);
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            this.ShowPane(_EvaluationDialogPane.EvaluationInfo);
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Trim drops spaces and line breaks around the code, so a box holding only white space
            // counts as empty. Line breaks inside the code are kept.
            string code = this.txtLicenseCode.Text.Trim();

            if (code == "")
            {
                MessageBox.Show(this, Functions.GetTranslatedMessage(884, "Please enter a license code."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The dialog stays open on the entry pane so the user can type a code or cancel.
                return;
            }

            // The code is stored and saved before DialogResult is set, so a throw from Save leaves
            // the dialog without an OK result.
            this._license.LicenseCode = code;
            this._license.Save();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeControlLanguage()
        {
            // Without loaded translations, the English texts set in InitializeComponent stay.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(885, "License status");
                this.lnkPurchase.Text = Functions.GetTranslatedMessage(886, "Buy a license...");
                this.btnEnterLicense.Text = Functions.GetTranslatedMessage(887, "Enter a license code...");
                this.lblLicenseCode.Text = Functions.GetTranslatedMessage(888, "License code:");
                this.btnBack.Text = Functions.GetTranslatedMessage(889, "< Back");
                // Keys 5 and 6 are the same OK and Cancel texts that frmKmlTree uses.
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "OK");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// CancelButton is always btnCancel, so Escape closes the dialog with Cancel on either
        /// pane.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlEvaluationInfo = new System.Windows.Forms.Panel();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblFeature = new System.Windows.Forms.Label();
            this.lnkPurchase = new System.Windows.Forms.LinkLabel();
            this.btnEnterLicense = new System.Windows.Forms.Button();
            this.pnlEnterLicense = new System.Windows.Forms.Panel();
            this.lblLicenseCode = new System.Windows.Forms.Label();
            this.txtLicenseCode = new System.Windows.Forms.TextBox();
            this.btnBack = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlEvaluationInfo.SuspendLayout();
            this.pnlEnterLicense.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlEvaluationInfo
            // 
            this.pnlEvaluationInfo.Controls.Add(this.lblProduct);
            this.pnlEvaluationInfo.Controls.Add(this.lblStatus);
            this.pnlEvaluationInfo.Controls.Add(this.lblFeature);
            this.pnlEvaluationInfo.Controls.Add(this.lnkPurchase);
            this.pnlEvaluationInfo.Controls.Add(this.btnEnterLicense);
            this.pnlEvaluationInfo.Location = new System.Drawing.Point(0, 0);
            this.pnlEvaluationInfo.Name = "pnlEvaluationInfo";
            this.pnlEvaluationInfo.Size = new System.Drawing.Size(384, 112);
            this.pnlEvaluationInfo.TabIndex = 0;
            // 
            // lblProduct
            // 
            this.lblProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblProduct.Location = new System.Drawing.Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(360, 22);
            this.lblProduct.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 42);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(360, 18);
            this.lblStatus.TabIndex = 1;
            // 
            // lblFeature
            // 
            this.lblFeature.Location = new System.Drawing.Point(12, 64);
            this.lblFeature.Name = "lblFeature";
            this.lblFeature.Size = new System.Drawing.Size(360, 18);
            this.lblFeature.TabIndex = 2;
            // 
            // lnkPurchase
            // 
            this.lnkPurchase.Location = new System.Drawing.Point(12, 90);
            this.lnkPurchase.Name = "lnkPurchase";
            this.lnkPurchase.Size = new System.Drawing.Size(180, 18);
            this.lnkPurchase.TabIndex = 3;
            this.lnkPurchase.TabStop = true;
            this.lnkPurchase.Text = "Buy a license...";
            this.lnkPurchase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkPurchase_LinkClicked);
            // 
            // btnEnterLicense
            // 
            this.btnEnterLicense.Location = new System.Drawing.Point(200, 84);
            this.btnEnterLicense.Name = "btnEnterLicense";
            this.btnEnterLicense.Size = new System.Drawing.Size(172, 26);
            this.btnEnterLicense.TabIndex = 4;
            this.btnEnterLicense.Text = "Enter a license code...";
            this.btnEnterLicense.UseVisualStyleBackColor = true;
            this.btnEnterLicense.Click += new System.EventHandler(this.btnEnterLicense_Click);
            // 
            // pnlEnterLicense
            // 
            this.pnlEnterLicense.Controls.Add(this.lblLicenseCode);
            this.pnlEnterLicense.Controls.Add(this.txtLicenseCode);
            this.pnlEnterLicense.Controls.Add(this.btnBack);
            this.pnlEnterLicense.Location = new System.Drawing.Point(0, 0);
            this.pnlEnterLicense.Name = "pnlEnterLicense";
            this.pnlEnterLicense.Size = new System.Drawing.Size(384, 112);
            this.pnlEnterLicense.TabIndex = 1;
            this.pnlEnterLicense.Visible = false;
            // 
            // lblLicenseCode
            // 
            this.lblLicenseCode.Location = new System.Drawing.Point(12, 12);
            this.lblLicenseCode.Name = "lblLicenseCode";
            this.lblLicenseCode.Size = new System.Drawing.Size(270, 18);
            this.lblLicenseCode.TabIndex = 0;
            this.lblLicenseCode.Text = "License code:";
            // 
            // txtLicenseCode
            // 
            this.txtLicenseCode.Location = new System.Drawing.Point(12, 36);
            this.txtLicenseCode.Multiline = true;
            this.txtLicenseCode.Name = "txtLicenseCode";
            this.txtLicenseCode.Size = new System.Drawing.Size(360, 70);
            this.txtLicenseCode.TabIndex = 2;
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(297, 6);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(75, 26);
            this.btnBack.TabIndex = 1;
            this.btnBack.Text = "< Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(216, 118);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 26);
            this.btnAccept.TabIndex = 2;
            this.btnAccept.Visible = false;
            this.btnAccept.Text = "OK";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmLicenseStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 152);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pnlEvaluationInfo);
            this.Controls.Add(this.pnlEnterLicense);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicenseStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "License status";
            this.pnlEvaluationInfo.ResumeLayout(false);
            this.pnlEnterLicense.ResumeLayout(false);
            this.pnlEnterLicense.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
