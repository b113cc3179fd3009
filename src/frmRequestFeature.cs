/*
 * The feature request form that CE_RequestNewFeature opens: the user's name, e-mail and the
 * feature asked for, sent like frmSupport's message (frmSupport.SendMail) with its own subject.
 */
using System;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Feature request to support, sent through the user's mail program.
    /// </summary>
    public class frmRequestFeature : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblFeature;
        private TextBox txtFeature;
        private Button btnSend;
        private Button btnCancel;

        private string _cadVersion;

        public frmRequestFeature(string cadVersion)
        {
            this.InitializeComponent();
            // InitializeControlLanguage writes into the labels and buttons that
            // InitializeComponent creates, so it must run after it; the other order would
            // dereference null fields.
            this.InitializeControlLanguage();
            // Kept only to be passed, unchanged, as the last argument of frmSupport.SendMail when
            // Send is clicked.
            this._cadVersion = cadVersion;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The subject is the product name, a space, then message 905, for example the product
            // name followed by " feature request" when no translation is loaded; the three text
            // boxes are passed as typed, with no check for empty fields.
            frmSupport.SendMail(this, CEProductNames.MAINPRODUCTNAME + " " + Functions.GetTranslatedMessage(905, "feature request"),
                                this.txtName.Text, this.txtEmail.Text, this.txtFeature.Text, this._cadVersion);
        }

        private void InitializeControlLanguage()
        {
            // With no message document loaded, the English captions set in InitializeComponent
            // stay on screen.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(906, "Request a new feature");
                this.lblName.Text = Functions.GetTranslatedMessage(898, "Name:");
                this.lblEmail.Text = Functions.GetTranslatedMessage(899, "E-mail:");
                this.lblFeature.Text = Functions.GetTranslatedMessage(907, "Describe the feature you would like:");
                this.btnSend.Text = Functions.GetTranslatedMessage(904, "Send");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// btnCancel needs no click handler: its DialogResult of Cancel closes the modal form, and
        /// as the form's CancelButton it also answers the Escape key.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblFeature = new System.Windows.Forms.Label();
            this.txtFeature = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(70, 18);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(88, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(284, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(12, 41);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(70, 18);
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "E-mail:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(88, 38);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(284, 20);
            this.txtEmail.TabIndex = 3;
            // 
            // lblFeature
            // 
            this.lblFeature.Location = new System.Drawing.Point(12, 66);
            this.lblFeature.Name = "lblFeature";
            this.lblFeature.Size = new System.Drawing.Size(360, 18);
            this.lblFeature.TabIndex = 4;
            this.lblFeature.Text = "Describe the feature you would like:";
            // 
            // txtFeature
            // 
            this.txtFeature.AcceptsReturn = true;
            this.txtFeature.Location = new System.Drawing.Point(12, 86);
            this.txtFeature.Multiline = true;
            this.txtFeature.Name = "txtFeature";
            this.txtFeature.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFeature.Size = new System.Drawing.Size(360, 150);
            this.txtFeature.TabIndex = 5;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(216, 244);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 26);
            this.btnSend.TabIndex = 6;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmRequestFeature
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 282);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblFeature);
            this.Controls.Add(this.txtFeature);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRequestFeature";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Request a new feature";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
