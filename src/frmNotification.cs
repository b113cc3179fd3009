/*
 * The notification that CE_CheckForWebMessage shows: the newest alert of the given table of the
 * notification server (the demo connection for evaluation users). A "do not show again" box, when
 * checked as the form closes, adds the line "<ID> 0" to ntFile.txt beside the dll, which makes
 * Interface.ValidMessage reject that alert from then on. A failed query throws from the
 * constructor; the caller ends silently.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Shows one alert of the notification server.
    /// </summary>
    public class frmNotification : Form
    {
        private TextBox txtMessage;
        private CheckBox chkDoNotShow;
        private Button btnClose;

        /// <summary>
        /// ID of the alert shown, written to ntFile.txt by the "do not show again" box.
        /// </summary>
        private string _idMsg;

        private frmNotification()
        {
            this.InitializeComponent();
            this.InitializeControlLanguage();
        }

        /// <summary>
        /// table is "notifications" or "notificationsES", as CE_CheckForWebMessage chooses it.
        /// </summary>
        public frmNotification(bool demo, string table) : this()
        {
            string queryString = "SELECT TOP 1 ID, message FROM " + table + " WITH(NOLOCK) WHERE alert=@alert ORDER BY ID DESC";

            using (SqlConnection con = new SqlConnection(demo ? Connection.conStringDemo() : Connection.conString()))
            {
                SqlDataAdapter sda = new SqlDataAdapter(queryString, con);
                sda.SelectCommand.Parameters.AddWithValue("@alert", true);
                DataTable dt = new DataTable();
                sda.Fill(dt);

                if (dt.Rows.Count != 0)
                {
                    this.ShowAlert(dt.Rows[0]["ID"].ToString(), dt.Rows[0]["message"].ToString());
                }
            }
        }

        private void ShowAlert(string idMsg, string message)
        {
            this._idMsg = idMsg;
            this.txtMessage.Text = message;
        }

        private void frmNotification_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.chkDoNotShow.Checked)
            {
                File.AppendAllText(Functions.GetAppPath() + "\\ntFile.txt", this._idMsg + " 0" + Environment.NewLine);
            }
        }

        private void InitializeControlLanguage()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = CEProductNames.MAINPRODUCTNAME + " " + Functions.GetTranslatedMessage(908, "notification");
                this.chkDoNotShow.Text = Functions.GetTranslatedMessage(909, "Do not show this message again");
                this.btnClose.Text = Functions.GetTranslatedMessage(892, "Close");
            }
        }

        private void InitializeComponent()
        {
            this.txtMessage = new System.Windows.Forms.TextBox();
            this.chkDoNotShow = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtMessage
            // 
            this.txtMessage.Location = new System.Drawing.Point(12, 12);
            this.txtMessage.Multiline = true;
            this.txtMessage.Name = "txtMessage";
            this.txtMessage.ReadOnly = true;
            this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMessage.Size = new System.Drawing.Size(400, 180);
            this.txtMessage.TabIndex = 0;
            // 
            // chkDoNotShow
            // 
            this.chkDoNotShow.Location = new System.Drawing.Point(12, 202);
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.Size = new System.Drawing.Size(300, 20);
            this.chkDoNotShow.TabIndex = 1;
            this.chkDoNotShow.Text = "Do not show this message again";
            this.chkDoNotShow.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(337, 199);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 26);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // frmNotification
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(424, 236);
            this.Controls.Add(this.txtMessage);
            this.Controls.Add(this.chkDoNotShow);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNotification";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = CEProductNames.MAINPRODUCTNAME + " notification";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmNotification_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
