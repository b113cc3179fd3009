/*
 * Collects the options for a slope analysis of a surface: the layer and text style the host draws
 * the classes and their legend with (its lists fill the two combo boxes, its current ones
 * selected), the number of slope classes and the slope unit, percent or degrees. Accept refuses
 * an empty layer name and a number of classes outside 2 to 10, then builds LispString, saves the
 * number of classes and the unit under the "GESlopeAnalysis" section of AppConfig.cfg and closes
 * with OK.
 */
using System;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Options dialog of CE_SlopeAnalysisOptions.
    /// </summary>
    public class frmSlopeAnalysisOptions : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list.
        /// </summary>
        private string _lispString = "";

        /// <summary>
        /// The layer combo accepts a typed name, so the analysis may go to a new layer; the text
        /// style must be one of the host's.
        /// </summary>
        public frmSlopeAnalysisOptions(string[] layers, string[] textStyles, string currentLayer, string currentStyle)
        {
            this.InitializeComponent();
            Functions.InitHelp();
            this.TranslateCommand();

            this.cboLayer.Items.AddRange(layers);
            // Set through Text rather than SelectedItem, and cboLayer is not a drop-down list, so
            // a current layer missing from the list still shows and the user can type a new name.
            this.cboLayer.Text = currentLayer;
            this.cboTextStyle.Items.AddRange(textStyles);
            // The combo is a DropDownList, so this only selects a style found among the items; a
            // name not in the list leaves nothing selected.
            this.cboTextStyle.SelectedItem = currentStyle;

            // Runs last so saved values replace the designer defaults set in InitializeComponent;
            // if loading stops early, the remaining controls keep those defaults.
            this.LoadSettings();
        }

        /// <summary>
        /// Read by the caller once ShowDialog returns OK; after Cancel or a refused Accept it stays
        /// as it was.
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
            set { this._lispString = value; }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Stays null only when both checks pass; the layer check comes first, so at most one
            // message is shown.
            string message = null;
            if (this.cboLayer.Text.Trim() == "")
            {
                message = Functions.GetTranslatedMessage(1202, "Please enter a layer name.");
            }
            else if (!this.ntxbClasses.ValidNumber)
            {
                // The range in this text repeats the MinValue 2 and MaxValue 10 set on ntxbClasses
                // in InitializeComponent, so change them together.
                message = Functions.GetTranslatedMessage(1275, "Number of slope classes must be from 2 to 10.");
            }
            if (message != null)
            {
                MessageBox.Show(message, CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returns before LispString is touched, so the form stays open and the caller gets
                // no partial list.
                return;
            }

            // Order: layer, text style, number of slope classes, degrees flag (1 degrees,
            // 0 percent), for example ("Slopes" "Standard" 5 0).
            this.LispString = "(";
            this.LispString += "\"" + this.cboLayer.Text.Trim() + "\"";
            this.LispString += " \"" + this.cboTextStyle.Text + "\"";
            // Formatted with the same Interface._cInfoEnUS culture that LoadSettings uses to parse
            // the stored count.
            this.LispString += " " + this.ntxbClasses.IntValue.ToString(Interface._cInfoEnUS);
            this.LispString += (this.rbtnDegrees.Checked ? " 1" : " 0");
            this.LispString += ")";

            // DialogResult is set before saving, and SaveSettings swallows its own errors, so a
            // failed save never changes the OK result.
            this.DialogResult = DialogResult.OK;
            this.SaveSettings();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens topic 140 of the help file that Functions._helpProv points at.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "140");
        }

        private void SaveSettings()
        {
            // Any error while writing the file is ignored, so Accept still succeeds when
            // AppConfig.cfg cannot be written.
            try
            {
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // Written as an int and a bool; LoadSettings reads both back as strings and parses
                // them with int.Parse and bool.Parse.
                profile.SetValue("GESlopeAnalysis", "SlopeClasses", this.ntxbClasses.IntValue);
                profile.SetValue("GESlopeAnalysis", "SlopeInDegrees", this.rbtnDegrees.Checked);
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
                // A missing key gives null, and int.Parse(null) throws, so control jumps to the
                // empty catch.
                this.ntxbClasses.IntValue = int.Parse((string)profile.GetValue("GESlopeAnalysis", "SlopeClasses"), Interface._cInfoEnUS);
                bool degrees = bool.Parse((string)profile.GetValue("GESlopeAnalysis", "SlopeInDegrees"));
                this.rbtnDegrees.Checked = degrees;
                // Both buttons are set explicitly, so a stored "True" leaves Degrees checked and
                // Percent unchecked, and "False" the reverse.
                this.rbtnPercent.Checked = !degrees;
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // Without a loaded message document the English designer texts stay as they are.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1270, "Slope analysis");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "Help...");
                this.lblLayer.Text = Functions.GetTranslatedMessage(1200, "Layer:");
                this.lblTextStyle.Text = Functions.GetTranslatedMessage(1201, "Text style:");
                this.lblClasses.Text = Functions.GetTranslatedMessage(1271, "Number of slope classes:");
                this.grpUnit.Text = Functions.GetTranslatedMessage(1272, "Slope unit");
                this.rbtnPercent.Text = Functions.GetTranslatedMessage(1273, "Percent");
                this.rbtnDegrees.Text = Functions.GetTranslatedMessage(1274, "Degrees");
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
        /// Defaults: 5 classes in percent.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLayer = new System.Windows.Forms.Label();
            this.cboLayer = new System.Windows.Forms.ComboBox();
            this.lblTextStyle = new System.Windows.Forms.Label();
            this.cboTextStyle = new System.Windows.Forms.ComboBox();
            this.lblClasses = new System.Windows.Forms.Label();
            this.ntxbClasses = new ZALBEZO.NumericTextBox();
            this.grpUnit = new System.Windows.Forms.GroupBox();
            this.rbtnPercent = new System.Windows.Forms.RadioButton();
            this.rbtnDegrees = new System.Windows.Forms.RadioButton();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grpUnit.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLayer
            // 
            this.lblLayer.Location = new System.Drawing.Point(12, 15);
            this.lblLayer.Name = "lblLayer";
            this.lblLayer.Size = new System.Drawing.Size(130, 18);
            this.lblLayer.Text = "Layer:";
            this.lblLayer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboLayer
            // 
            this.cboLayer.Location = new System.Drawing.Point(148, 14);
            this.cboLayer.Name = "cboLayer";
            this.cboLayer.Size = new System.Drawing.Size(150, 21);
            this.cboLayer.TabIndex = 0;
            // 
            // lblTextStyle
            // 
            this.lblTextStyle.Location = new System.Drawing.Point(12, 42);
            this.lblTextStyle.Name = "lblTextStyle";
            this.lblTextStyle.Size = new System.Drawing.Size(130, 18);
            this.lblTextStyle.Text = "Text style:";
            this.lblTextStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboTextStyle
            // 
            this.cboTextStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTextStyle.Location = new System.Drawing.Point(148, 41);
            this.cboTextStyle.Name = "cboTextStyle";
            this.cboTextStyle.Size = new System.Drawing.Size(150, 21);
            this.cboTextStyle.TabIndex = 1;
            // 
            // lblClasses
            // 
            this.lblClasses.Location = new System.Drawing.Point(12, 69);
            this.lblClasses.Name = "lblClasses";
            this.lblClasses.Size = new System.Drawing.Size(130, 18);
            this.lblClasses.Text = "Number of slope classes:";
            this.lblClasses.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbClasses
            // 
            this.ntxbClasses.AllowNegative = false;
            this.ntxbClasses.AllowZero = false;
            this.ntxbClasses.DecimalPlaces = 0;
            this.ntxbClasses.Format = "0";
            this.ntxbClasses.MinValue = 2;
            this.ntxbClasses.MaxValue = 10;
            this.ntxbClasses.IntValue = 5;
            this.ntxbClasses.Location = new System.Drawing.Point(148, 68);
            this.ntxbClasses.Name = "ntxbClasses";
            this.ntxbClasses.Size = new System.Drawing.Size(40, 20);
            this.ntxbClasses.TabIndex = 2;
            // 
            // grpUnit
            // 
            this.grpUnit.Controls.Add(this.rbtnPercent);
            this.grpUnit.Controls.Add(this.rbtnDegrees);
            this.grpUnit.Location = new System.Drawing.Point(12, 97);
            this.grpUnit.Name = "grpUnit";
            this.grpUnit.Size = new System.Drawing.Size(286, 48);
            this.grpUnit.TabIndex = 3;
            this.grpUnit.TabStop = false;
            this.grpUnit.Text = "Slope unit";
            // 
            // rbtnPercent
            // 
            this.rbtnPercent.AutoSize = true;
            this.rbtnPercent.Checked = true;
            this.rbtnPercent.Location = new System.Drawing.Point(40, 20);
            this.rbtnPercent.Name = "rbtnPercent";
            this.rbtnPercent.Size = new System.Drawing.Size(62, 17);
            this.rbtnPercent.TabIndex = 0;
            this.rbtnPercent.TabStop = true;
            this.rbtnPercent.Text = "Percent";
            this.rbtnPercent.UseVisualStyleBackColor = true;
            // 
            // rbtnDegrees
            // 
            this.rbtnDegrees.AutoSize = true;
            this.rbtnDegrees.Location = new System.Drawing.Point(160, 20);
            this.rbtnDegrees.Name = "rbtnDegrees";
            this.rbtnDegrees.Size = new System.Drawing.Size(65, 17);
            this.rbtnDegrees.TabIndex = 1;
            this.rbtnDegrees.Text = "Degrees";
            this.rbtnDegrees.UseVisualStyleBackColor = true;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(40, 159);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(67, 26);
            this.btnAccept.TabIndex = 4;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(123, 159);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(206, 159);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(67, 26);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmSlopeAnalysisOptions
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 197);
            this.Controls.Add(this.lblLayer);
            this.Controls.Add(this.cboLayer);
            this.Controls.Add(this.lblTextStyle);
            this.Controls.Add(this.cboTextStyle);
            this.Controls.Add(this.lblClasses);
            this.Controls.Add(this.ntxbClasses);
            this.Controls.Add(this.grpUnit);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSlopeAnalysisOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Slope analysis";
            this.grpUnit.ResumeLayout(false);
            this.grpUnit.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Stays null in this form, so Dispose skips it and only disposes the base form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLayer;
        private System.Windows.Forms.ComboBox cboLayer;
        private System.Windows.Forms.Label lblTextStyle;
        private System.Windows.Forms.ComboBox cboTextStyle;
        private System.Windows.Forms.Label lblClasses;
        private NumericTextBox ntxbClasses;
        private System.Windows.Forms.GroupBox grpUnit;
        private System.Windows.Forms.RadioButton rbtnPercent;
        private System.Windows.Forms.RadioButton rbtnDegrees;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
