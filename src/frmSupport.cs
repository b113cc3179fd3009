/*
 * The contact support form that CE_ContactSupport opens: the user's name, e-mail and message.
 * Send refuses an empty message; otherwise it opens a new e-mail to CEProductNames.SUPPORTEMAIL in
 * the user's mail program through a mailto: address whose body carries the message, the name and
 * e-mail, the CAD version and this product's version, and closes with OK. A failure to start the
 * mail program is shown with Functions.ShowErrorMessage and the form stays open.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Message to support, sent through the user's mail program.
    /// </summary>
    public class frmSupport : Form
    {
        private Label lblName;
        private TextBox txtName;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblMessage;
        private TextBox txtMessage;
        private Button btnSend;
        private Button btnCancel;

        /// <summary>
        /// Only passed into the mail body by btnSend_Click.
        /// </summary>
        private string _cadVersion;

        public frmSupport(string cadVersion)
        {
            this.InitializeComponent();
            this.InitializeControlLanguage();
            this._cadVersion = cadVersion;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            // The subject is the product name followed by the translated "support request"; name
            // and e-mail are passed on unchecked.
            frmSupport.SendMail(this, CEProductNames.MAINPRODUCTNAME + " " + Functions.GetTranslatedMessage(896, "support request"),
                                this.txtName.Text, this.txtEmail.Text, this.txtMessage.Text, this._cadVersion);
        }

        /// <summary>
        /// Shared by frmSupport and frmRequestFeature: refuses an empty text, else opens the
        /// mailto: address and closes the form with OK; the body lists the text, then the name,
        /// e-mail, CAD version and product version, one a line.
        /// </summary>
        internal static void SendMail(Form form, string subject, string name, string email, string text, string cadVersion)
        {
            // Trimming makes a message of only spaces or line breaks count as empty; the name and
            // e-mail may be empty.
            if (text.Trim() == "")
            {
                MessageBox.Show(form, Functions.GetTranslatedMessage(897, "Please write your message."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returning here leaves the form open with the text the user has already typed.
                return;
            }

            string body = text + "\r\n\r\n" +
                          Functions.GetTranslatedMessage(898, "Name:") + " " + name + "\r\n" +
                          Functions.GetTranslatedMessage(899, "E-mail:") + " " + email + "\r\n" +
                          Functions.GetTranslatedMessage(900, "CAD version:") + " " + cadVersion + "\r\n" +
                          CEProductNames.MAINPRODUCTNAME + " " + Functions.GetTranslatedMessage(893, "Version") + ": " +
                          Assembly.GetExecutingAssembly().GetName().Version;

            try
            {
                // EscapeDataString percent-encodes spaces, ampersands and the CRLF line breaks, so
                // the whole body survives as one mailto: parameter.
                Process.Start("mailto:" + CEProductNames.SUPPORTEMAIL + "?subject=" + Uri.EscapeDataString(subject) +
                              "&body=" + Uri.EscapeDataString(body));
            }
            catch (Exception err)
            {
                Functions.ShowErrorMessage(Functions.GetTranslatedMessage(901, "Could not open your e-mail program. Please write to") +
                                           " " + CEProductNames.SUPPORTEMAIL, err.Message, form);
                // The form stays open with its DialogResult unchanged, so the user can still copy
                // the message.
                return;
            }

            form.DialogResult = DialogResult.OK;
            form.Close();
        }

        private void InitializeControlLanguage()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(902, "Contact support");
                this.lblName.Text = Functions.GetTranslatedMessage(898, "Name:");
                this.lblEmail.Text = Functions.GetTranslatedMessage(899, "E-mail:");
                this.lblMessage.Text = Functions.GetTranslatedMessage(903, "Message:");
                this.btnSend.Text = Functions.GetTranslatedMessage(904, "Send");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// No AcceptButton is set and txtMessage accepts Return, so Enter adds a line to the
        /// message instead of sending it.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtMessage = new System.Windows.Forms.TextBox();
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
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 66);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(360, 18);
            this.lblMessage.TabIndex = 4;
            this.lblMessage.Text = "Message:";
            // 
            // txtMessage
            // 
            this.txtMessage.AcceptsReturn = true;
            this.txtMessage.Location = new System.Drawing.Point(12, 86);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(360, 150);
            this.txtMessage.TabIndex = 5;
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
            // frmSupport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 282);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSupport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contact support";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
