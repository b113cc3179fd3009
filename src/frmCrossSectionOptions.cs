/*
 * Collects the options for drawing cross sections along a path: the layer and text style the host
 * draws with (its lists fill the two combo boxes, its current ones selected), the width of each
 * section, the distance between sections, the sampling distance across a section and the
 * vertical exaggeration. Accept refuses an empty layer name, a number that is not above zero and
 * a sampling distance that does not fit inside the section width, then builds LispString, saves
 * the numbers under the "GECrossSection" section of AppConfig.cfg and closes with OK.
 */
using System;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Options dialog of CE_DrawSectionOptions.
    /// </summary>
    public class frmCrossSectionOptions : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list.
        /// </summary>
        private string _lispString = "";

        /// <summary>
        /// The layer combo accepts a typed name, so the sections may go to a new layer; the text
        /// style must be one of the host's.
        /// </summary>
        public frmCrossSectionOptions(string[] layers, string[] textStyles, string currentLayer, string currentStyle)
        {
            // InitializeComponent has to run first: it creates the combo boxes and numeric boxes
            // that the following lines fill, and sets the default numbers.
            this.InitializeComponent();
            Functions.InitHelp();
            // Label and button texts are replaced only when Interface._messageDoc is set;
            // otherwise the English designer texts stay.
            this.TranslateCommand();

            this.cboLayer.Items.AddRange(layers);
            // The layer is set through Text rather than SelectedItem, so a current layer name that
            // is not in the list still shows and can be accepted.
            this.cboLayer.Text = currentLayer;
            this.cboTextStyle.Items.AddRange(textStyles);
            this.cboTextStyle.SelectedItem = currentStyle;

            // This runs after InitializeComponent, so saved values override the designer defaults;
            // a value that cannot be loaded leaves its default in place.
            this.LoadSettings();
        }

        /// <summary>
        /// The caller reads this after ShowDialog returns OK; after Cancel it is still the empty
        /// string from the field initialiser.
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
            set { this._lispString = value; }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // The checks form one else-if chain, so only the first failing rule is reported. For
            // example, an empty layer and a bad width produce only the layer message.
            string message = null;
            // Trim makes a name of only spaces count as empty.
            if (this.cboLayer.Text.Trim() == "")
            {
                message = Functions.GetTranslatedMessage(1202, "Please enter a layer name.");
            }
            else if (!this.ntxbSectionWidth.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1233, "Section width must be greater than zero.");
            }
            else if (!this.ntxbSectionSpacing.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1234, "Distance between sections must be greater than zero.");
            }
            else if (!this.ntxbSamplingDist.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1223, "Sampling distance must be greater than zero.");
            }
            else if (this.ntxbSamplingDist.DoubleValue >= this.ntxbSectionWidth.DoubleValue)
            {
                // A section needs at least one sample between its two ends.
                message = Functions.GetTranslatedMessage(1235, "Sampling distance must be smaller than the section width.");
            }
            else if (!this.ntxbVertExag.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1224, "Vertical exaggeration must be greater than zero.");
            }
            // On any failure the handler returns before DialogResult is set, so the dialog stays
            // open for correction.
            if (message != null)
            {
                MessageBox.Show(message, CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Order: layer, text style, section width, distance between sections, sampling
            // distance, vertical exaggeration, for example ("Sections" "Standard" 50 20 5 1).
            this.LispString = "(";
            // The layer name is trimmed, so " Sections " is sent as "Sections"; the text style is
            // sent exactly as selected.
            this.LispString += "\"" + this.cboLayer.Text.Trim() + "\"";
            this.LispString += " \"" + this.cboTextStyle.Text + "\"";
            // Formatting with the en-US culture always writes a point as the decimal separator.
            // For example, 12.5 becomes "12.5" even under a locale that would write "12,5", which
            // would otherwise split the list.
            this.LispString += " " + this.ntxbSectionWidth.DoubleValue.ToString(Interface._cInfoEnUS);
            this.LispString += " " + this.ntxbSectionSpacing.DoubleValue.ToString(Interface._cInfoEnUS);
            this.LispString += " " + this.ntxbSamplingDist.DoubleValue.ToString(Interface._cInfoEnUS);
            this.LispString += " " + this.ntxbVertExag.DoubleValue.ToString(Interface._cInfoEnUS);
            this.LispString += ")";

            // DialogResult is set before saving. SaveSettings swallows its own exceptions, so a
            // failed save still ends in OK with a valid LispString.
            this.DialogResult = DialogResult.OK;
            this.SaveSettings();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Functions._helpProv is expected to have been prepared by the Functions.InitHelp call
            // in the constructor.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "100");
        }

        private void SaveSettings()
        {
            try
            {
                // The settings file sits in the folder returned by Functions.GetAppPath and is
                // shared with other sections. Only the four numbers are stored; layer and text
                // style come from the host each time.
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                profile.SetValue("GECrossSection", "SectionWidth", this.ntxbSectionWidth.DoubleValue);
                profile.SetValue("GECrossSection", "SectionSpacing", this.ntxbSectionSpacing.DoubleValue);
                profile.SetValue("GECrossSection", "SamplingDistance", this.ntxbSamplingDist.DoubleValue);
                profile.SetValue("GECrossSection", "VerticalExaggeration", this.ntxbVertExag.DoubleValue);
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
                // GetValue's result is cast to string and parsed with en-US. A missing key gives
                // null, and double.Parse then throws, which ends loading. For example, if only
                // SamplingDistance is missing, the width and spacing load, while sampling 5 and
                // exaggeration 1 keep their defaults. Loaded values are not checked against each
                // other here; Accept enforces that sampling is below width.
                this.ntxbSectionWidth.DoubleValue = double.Parse((string)profile.GetValue("GECrossSection", "SectionWidth"), Interface._cInfoEnUS);
                this.ntxbSectionSpacing.DoubleValue = double.Parse((string)profile.GetValue("GECrossSection", "SectionSpacing"), Interface._cInfoEnUS);
                this.ntxbSamplingDist.DoubleValue = double.Parse((string)profile.GetValue("GECrossSection", "SamplingDistance"), Interface._cInfoEnUS);
                this.ntxbVertExag.DoubleValue = double.Parse((string)profile.GetValue("GECrossSection", "VerticalExaggeration"), Interface._cInfoEnUS);
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // Each GetTranslatedMessage call passes a numeric message id with an English fallback
            // text.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1230, "Draw cross sections");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "Help...");
                this.lblLayer.Text = Functions.GetTranslatedMessage(1200, "Layer:");
                this.lblTextStyle.Text = Functions.GetTranslatedMessage(1201, "Text style:");
                this.lblSectionWidth.Text = Functions.GetTranslatedMessage(1231, "Section width:");
                this.lblSectionSpacing.Text = Functions.GetTranslatedMessage(1232, "Distance between sections:");
                this.lblSamplingDist.Text = Functions.GetTranslatedMessage(1221, "Sampling distance:");
                this.lblVertExag.Text = Functions.GetTranslatedMessage(1222, "Vertical exaggeration:");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls added to Controls are
            // disposed by base.Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults: section width 50, 20 between sections, sampling distance 5 and vertical
        /// exaggeration 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLayer = new System.Windows.Forms.Label();
            this.cboLayer = new System.Windows.Forms.ComboBox();
            this.lblTextStyle = new System.Windows.Forms.Label();
            this.cboTextStyle = new System.Windows.Forms.ComboBox();
            this.lblSectionWidth = new System.Windows.Forms.Label();
            this.ntxbSectionWidth = new ZALBEZO.NumericTextBox();
            this.lblSectionSpacing = new System.Windows.Forms.Label();
            this.ntxbSectionSpacing = new ZALBEZO.NumericTextBox();
            this.lblSamplingDist = new System.Windows.Forms.Label();
            this.ntxbSamplingDist = new ZALBEZO.NumericTextBox();
            this.lblVertExag = new System.Windows.Forms.Label();
            this.ntxbVertExag = new ZALBEZO.NumericTextBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLayer
            // 
            this.lblLayer.Location = new System.Drawing.Point(12, 15);
            this.lblLayer.Name = "lblLayer";
            this.lblLayer.Size = new System.Drawing.Size(150, 18);
            this.lblLayer.Text = "Layer:";
            this.lblLayer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboLayer
            // 
            this.cboLayer.Location = new System.Drawing.Point(168, 14);
            this.cboLayer.Name = "cboLayer";
            this.cboLayer.Size = new System.Drawing.Size(150, 21);
            this.cboLayer.TabIndex = 0;
            // 
            // lblTextStyle
            // 
            this.lblTextStyle.Location = new System.Drawing.Point(12, 42);
            this.lblTextStyle.Name = "lblTextStyle";
            this.lblTextStyle.Size = new System.Drawing.Size(150, 18);
            this.lblTextStyle.Text = "Text style:";
            this.lblTextStyle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboTextStyle
            // 
            this.cboTextStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTextStyle.Location = new System.Drawing.Point(168, 41);
            this.cboTextStyle.Name = "cboTextStyle";
            this.cboTextStyle.Size = new System.Drawing.Size(150, 21);
            this.cboTextStyle.TabIndex = 1;
            // 
            // lblSectionWidth
            // 
            this.lblSectionWidth.Location = new System.Drawing.Point(12, 69);
            this.lblSectionWidth.Name = "lblSectionWidth";
            this.lblSectionWidth.Size = new System.Drawing.Size(150, 18);
            this.lblSectionWidth.Text = "Section width:";
            this.lblSectionWidth.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbSectionWidth
            // 
            this.ntxbSectionWidth.AllowNegative = false;
            this.ntxbSectionWidth.AllowZero = false;
            this.ntxbSectionWidth.DecimalPlaces = 2;
            this.ntxbSectionWidth.Format = "0.00";
            this.ntxbSectionWidth.DoubleValue = 50D;
            this.ntxbSectionWidth.Location = new System.Drawing.Point(168, 68);
            this.ntxbSectionWidth.Name = "ntxbSectionWidth";
            this.ntxbSectionWidth.Size = new System.Drawing.Size(70, 20);
            this.ntxbSectionWidth.TabIndex = 2;
            // 
            // lblSectionSpacing
            // 
            this.lblSectionSpacing.Location = new System.Drawing.Point(12, 96);
            this.lblSectionSpacing.Name = "lblSectionSpacing";
            this.lblSectionSpacing.Size = new System.Drawing.Size(150, 18);
            this.lblSectionSpacing.Text = "Distance between sections:";
            this.lblSectionSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbSectionSpacing
            // 
            this.ntxbSectionSpacing.AllowNegative = false;
            this.ntxbSectionSpacing.AllowZero = false;
            this.ntxbSectionSpacing.DecimalPlaces = 2;
            this.ntxbSectionSpacing.Format = "0.00";
            this.ntxbSectionSpacing.DoubleValue = 20D;
            this.ntxbSectionSpacing.Location = new System.Drawing.Point(168, 95);
            this.ntxbSectionSpacing.Name = "ntxbSectionSpacing";
            this.ntxbSectionSpacing.Size = new System.Drawing.Size(70, 20);
            this.ntxbSectionSpacing.TabIndex = 3;
            // 
            // lblSamplingDist
            // 
            this.lblSamplingDist.Location = new System.Drawing.Point(12, 123);
            this.lblSamplingDist.Name = "lblSamplingDist";
            this.lblSamplingDist.Size = new System.Drawing.Size(150, 18);
            this.lblSamplingDist.Text = "Sampling distance:";
            this.lblSamplingDist.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbSamplingDist
            // 
            this.ntxbSamplingDist.AllowNegative = false;
            this.ntxbSamplingDist.AllowZero = false;
            this.ntxbSamplingDist.DecimalPlaces = 2;
            this.ntxbSamplingDist.Format = "0.00";
            this.ntxbSamplingDist.DoubleValue = 5D;
            this.ntxbSamplingDist.Location = new System.Drawing.Point(168, 122);
            this.ntxbSamplingDist.Name = "ntxbSamplingDist";
            this.ntxbSamplingDist.Size = new System.Drawing.Size(70, 20);
            this.ntxbSamplingDist.TabIndex = 4;
            // 
            // lblVertExag
            // 
            this.lblVertExag.Location = new System.Drawing.Point(12, 150);
            this.lblVertExag.Name = "lblVertExag";
            this.lblVertExag.Size = new System.Drawing.Size(150, 18);
            this.lblVertExag.Text = "Vertical exaggeration:";
            this.lblVertExag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbVertExag
            // 
            this.ntxbVertExag.AllowNegative = false;
            this.ntxbVertExag.AllowZero = false;
            this.ntxbVertExag.DecimalPlaces = 2;
            this.ntxbVertExag.Format = "0.00";
            this.ntxbVertExag.DoubleValue = 1D;
            this.ntxbVertExag.Location = new System.Drawing.Point(168, 149);
            this.ntxbVertExag.Name = "ntxbVertExag";
            this.ntxbVertExag.Size = new System.Drawing.Size(70, 20);
            this.ntxbVertExag.TabIndex = 5;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(50, 186);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(67, 26);
            this.btnAccept.TabIndex = 6;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(133, 186);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(216, 186);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(67, 26);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmCrossSectionOptions
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(334, 224);
            this.Controls.Add(this.lblLayer);
            this.Controls.Add(this.cboLayer);
            this.Controls.Add(this.lblTextStyle);
            this.Controls.Add(this.cboTextStyle);
            this.Controls.Add(this.lblSectionWidth);
            this.Controls.Add(this.ntxbSectionWidth);
            this.Controls.Add(this.lblSectionSpacing);
            this.Controls.Add(this.ntxbSectionSpacing);
            this.Controls.Add(this.lblSamplingDist);
            this.Controls.Add(this.ntxbSamplingDist);
            this.Controls.Add(this.lblVertExag);
            this.Controls.Add(this.ntxbVertExag);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCrossSectionOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Draw cross sections";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Nothing shown assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLayer;
        private System.Windows.Forms.ComboBox cboLayer;
        private System.Windows.Forms.Label lblTextStyle;
        private System.Windows.Forms.ComboBox cboTextStyle;
        private System.Windows.Forms.Label lblSectionWidth;
        private NumericTextBox ntxbSectionWidth;
        private System.Windows.Forms.Label lblSectionSpacing;
        private NumericTextBox ntxbSectionSpacing;
        private System.Windows.Forms.Label lblSamplingDist;
        private NumericTextBox ntxbSamplingDist;
        private System.Windows.Forms.Label lblVertExag;
        private NumericTextBox ntxbVertExag;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
