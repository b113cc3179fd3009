/*
 * Collects the options for exporting an image of the drawing to Google Earth as a ground
 * overlay: the overlay's name, its description and its opacity in percent, which goes to the host
 * as the 0 to 255 alpha that CE_DrawKmlImageGE takes. Accept refuses an empty name and an opacity
 * outside 1 to 100 %, then builds LispString, saves the three values under the "GEExportImage"
 * section of AppConfig.cfg and closes with OK.
 */
using System;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Options dialog of CE_ExportImageToGEOptions.
    /// </summary>
    public class frmExportImageGEOptions : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list.
        /// </summary>
        private string _lispString = "";

        /// <summary>
        /// InitializeComponent must come first: it creates the controls and fills the defaults
        /// (name "Image", 100 %) that TranslateCommand relabels and LoadSettings then overwrites
        /// with the saved values.
        /// </summary>
        public frmExportImageGEOptions()
        {
            this.InitializeComponent();
            Functions.InitHelp();
            this.TranslateCommand();
            this.LoadSettings();
        }

        /// <summary>
        /// Read it after ShowDialog returns OK; Cancel closes without touching it, so a fresh
        /// dialog then still returns an empty string.
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
            set { this._lispString = value; }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Stays null when both checks pass; only the first failing check is shown, the name
            // before the opacity.
            string message = null;
            // Trimming makes a name of only spaces count as empty; the same trimmed text goes into
            // the list and the settings, while the description is never trimmed.
            if (this.txtName.Text.Trim() == "")
            {
                message = Functions.GetTranslatedMessage(1214, "Please enter a name for the image.");
            }
            else if (!this.ntxbOpacity.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1215, "Opacity must be greater than 0 and at most 100 %.");
            }
            if (message != null)
            {
                MessageBox.Show(message, CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returning here leaves the dialog open with LispString unchanged and nothing
                // saved, so the user can correct the field.
                return;
            }

            // Order: name, description, alpha (0 to 255, from the opacity percent), for example
            // ("Site plan" "Drawing of the site" 191) for 75 %.
            int alpha = (int)Math.Round(this.ntxbOpacity.DoubleValue * 255.0 / 100.0);
            this.LispString = "(";
            this.LispString += "\"" + Functions.LispEscape(this.txtName.Text.Trim()) + "\"";
            this.LispString += " \"" + Functions.LispEscape(this.txtDescription.Text) + "\"";
            // Written with _cInfoEnUS rather than the current culture, so the number's text does
            // not change with the user's regional settings.
            this.LispString += " " + alpha.ToString(Interface._cInfoEnUS);
            this.LispString += ")";

            // SaveSettings swallows its own exceptions, so a failed save never stops the dialog
            // from closing with OK.
            this.DialogResult = DialogResult.OK;
            this.SaveSettings();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "30");
        }

        private void SaveSettings()
        {
            try
            {
                // An exception anywhere here, such as from an unwritable AppConfig.cfg, lands in
                // the empty catch, and the values are simply not remembered for the next dialog.
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // The percent is stored, not the alpha, and LoadSettings parses it back with
                // double.Parse under _cInfoEnUS.
                profile.SetValue("GEExportImage", "ImageOpacity", this.ntxbOpacity.DoubleValue);
                profile.SetValue("GEExportImage", "ImageName", this.txtName.Text.Trim());
                profile.SetValue("GEExportImage", "ImageDescription", this.txtDescription.Text);
            }
            catch
            { }
        }

        /// <summary>
        /// The first missing or unreadable value stops loading; the rest keep their defaults.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // The opacity comes first: when nothing is stored yet its parse throws before the
                // name's default is replaced by a missing (null) value.
                this.ntxbOpacity.DoubleValue = double.Parse((string)profile.GetValue("GEExportImage", "ImageOpacity"), Interface._cInfoEnUS);
                // Reached only when the opacity parsed; a missing name key then yields null, which
                // leaves the box empty and makes Accept ask for a name.
                this.txtName.Text = (string)profile.GetValue("GEExportImage", "ImageName");
                this.txtDescription.Text = (string)profile.GetValue("GEExportImage", "ImageDescription");
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // Without a loaded message document the designer's English texts stay; the fallback
            // strings here repeat them.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1210, "Export image to Google Earth");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "Help...");
                this.lblName.Text = Functions.GetTranslatedMessage(1211, "Name:");
                this.lblDescription.Text = Functions.GetTranslatedMessage(1212, "Description:");
                this.lblOpacity.Text = Functions.GetTranslatedMessage(1213, "Opacity:");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults: the name "Image", no description and 100 % opacity.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblOpacity = new System.Windows.Forms.Label();
            this.ntxbOpacity = new ZALBEZO.NumericTextBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(90, 18);
            this.lblName.Text = "Name:";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(108, 14);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 0;
            this.txtName.Text = "Image";
            // 
            // lblDescription
            // 
            this.lblDescription.Location = new System.Drawing.Point(12, 42);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(90, 18);
            this.lblDescription.Text = "Description:";
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(108, 41);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(200, 20);
            this.txtDescription.TabIndex = 1;
            // 
            // lblOpacity
            // 
            this.lblOpacity.Location = new System.Drawing.Point(12, 69);
            this.lblOpacity.Name = "lblOpacity";
            this.lblOpacity.Size = new System.Drawing.Size(90, 18);
            this.lblOpacity.Text = "Opacity:";
            this.lblOpacity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbOpacity
            // 
            this.ntxbOpacity.AllowNegative = false;
            this.ntxbOpacity.AllowZero = false;
            this.ntxbOpacity.DecimalPlaces = 0;
            this.ntxbOpacity.Format = "0";
            this.ntxbOpacity.MinValue = 0;
            this.ntxbOpacity.MaxValue = 100;
            this.ntxbOpacity.DoubleValue = 100D;
            this.ntxbOpacity.Location = new System.Drawing.Point(108, 68);
            this.ntxbOpacity.Name = "ntxbOpacity";
            this.ntxbOpacity.Size = new System.Drawing.Size(50, 20);
            this.ntxbOpacity.TabIndex = 2;
            // 
            // lblPercent
            // 
            this.lblPercent.Location = new System.Drawing.Point(162, 69);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(20, 18);
            this.lblPercent.Text = "%";
            this.lblPercent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(46, 106);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(67, 26);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(129, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(212, 106);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(67, 26);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmExportImageGEOptions
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 144);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblOpacity);
            this.Controls.Add(this.ntxbOpacity);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportImageGEOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export image to Google Earth";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblOpacity;
        /// <summary>
        /// Its DoubleValue is the one source for both the alpha written to LispString and the
        /// ImageOpacity setting.
        /// </summary>
        private NumericTextBox ntxbOpacity;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
