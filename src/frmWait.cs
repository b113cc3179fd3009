/*
 * Shows a small fixed dialog with a translated wait message and a Cancel button, and records
 * whether that button was pressed. Callers can change the text through Message and poll Canceled.
 * Pressing Cancel sets the flag before closing the form, so the flag can still be read afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Non-modal wait message with a Cancel button that closes it; callers pump messages and read
    /// Canceled.
    /// </summary>
    public class frmWait : Form
    {
        private Label lblMessage;
        private Button btnCancel;
        /// <summary>
        /// Set only by btnCancel_Click and never reset, so an instance stays canceled once the
        /// button is pressed.
        /// </summary>
        private bool _canceled = false;

        public frmWait()
        {
            this.lblMessage = new Label();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(276, 44);
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Text = Functions.GetTranslatedMessage(329, "Please wait...");
            this.btnCancel.Location = new Point(112, 62);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.ClientSize = new Size(300, 96);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            // Without a control box the title bar has no close button, which leaves Cancel as the
            // on-screen way out.
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = CEProductNames.MAINPRODUCTNAME;
            this.ResumeLayout(false);
        }

        public string Message
        {
            get { return this.lblMessage.Text; }
            set { this.lblMessage.Text = value; }
        }

        public bool Canceled
        {
            get { return _canceled; }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _canceled = true;
            this.Close();
        }
    }
}
