/*
 * Collects the options for drawing contour lines: the layer and text style of the lines and their
 * labels (the host's lists fill the two combo boxes, its current ones selected), the contour
 * interval and how many contours apart the index contours lie. Accept refuses an empty layer
 * name, an interval that is not above zero and an index spacing below one contour, then builds
 * LispString, saves the numbers under the "GEContourLines" section of AppConfig.cfg and closes
 * with OK.
 */
using System;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Options dialog of CE_ContourLinesOptions.
    /// </summary>
    public class frmContourLinesOptions : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list.
        /// </summary>
        private string _lispString = "";

        /// <summary>
        /// The layer combo accepts a typed name, so the contours may go to a new layer; the text
        /// style must be one of the host's.
        /// </summary>
        public frmContourLinesOptions(string[] layers, string[] textStyles, string currentLayer, string currentStyle)
        {
            // Creates the controls every later step uses and sets the defaults of interval 1 and
            // index spacing 5.
            this.InitializeComponent();
            // Called on every opening, before btnHelp_Click can read Functions._helpProv.
            Functions.InitHelp();
            // Must follow InitializeComponent, otherwise the designer's English captions would
            // overwrite the translated ones.
            this.TranslateCommand();

            this.cboLayer.Items.AddRange(layers);
            // Assigning Text keeps currentLayer visible even if it is missing from layers, since
            // this combo is editable.
            this.cboLayer.Text = currentLayer;
            this.cboTextStyle.Items.AddRange(textStyles);
            // The text style combo is a DropDownList, so it only offers the host's styles.
            this.cboTextStyle.SelectedItem = currentStyle;

            // Last step, so a saved interval and spacing replace the designer defaults.
            this.LoadSettings();
        }

        /// <summary>
        /// Empty until Accept succeeds or a caller sets it; Cancel and Esc leave it "".
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
            set { this._lispString = value; }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Null means all checks passed; the else-if chain reports only the first failing
            // field.
            string message = null;
            // A layer name of only spaces trims to "" and is refused.
            if (this.cboLayer.Text.Trim() == "")
            {
                message = Functions.GetTranslatedMessage(1202, "Please enter a layer name.");
            }
            else if (!this.ntxbInterval.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1264, "Contour interval must be greater than zero.");
            }
            else if (!this.ntxbIndexSpacing.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1265, "Index contours must be at least one contour apart.");
            }
            if (message != null)
            {
                MessageBox.Show(message, CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // DialogResult stays unchanged, so the dialog remains open for the user to correct
                // the field.
                return;
            }

            // Order: layer, text style, contour interval, index contour every so many contours,
            // for example ("Contours" "Standard" 1 5).
            this.LispString = "(";
            this.LispString += "\"" + this.cboLayer.Text.Trim() + "\"";
            this.LispString += " \"" + this.cboTextStyle.Text + "\"";
            // Uses Interface._cInfoEnUS like LoadSettings; an interval of 0.5 with an index every
            // 10 contours gives ("Contours" "Standard" 0.5 10), and 1.00 is written as 1.
            this.LispString += " " + this.ntxbInterval.DoubleValue.ToString(Interface._cInfoEnUS);
            // Written as a whole number because the spacing box takes no decimals.
            this.LispString += " " + this.ntxbIndexSpacing.IntValue.ToString(Interface._cInfoEnUS);
            this.LispString += ")";

            // Set before Close so the modal result is OK; closing with it still None would report
            // Cancel.
            this.DialogResult = DialogResult.OK;
            // Runs only for accepted values; any exception while writing is swallowed and the
            // dialog still closes with OK.
            this.SaveSettings();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Topic id "130" opens this dialog's page in the help namespace held by
            // Functions._helpProv.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "130");
        }

        private void SaveSettings()
        {
            try
            {
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // Only the interval and spacing are stored; layer and style come from the host at
                // each opening.
                profile.SetValue("GEContourLines", "ContourInterval", this.ntxbInterval.DoubleValue);
                profile.SetValue("GEContourLines", "IndexContourSpacing", this.ntxbIndexSpacing.IntValue);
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
                // A missing ContourInterval makes GetValue give null, Parse throws, and the catch
                // leaves both boxes at their defaults.
                this.ntxbInterval.DoubleValue = double.Parse((string)profile.GetValue("GEContourLines", "ContourInterval"), Interface._cInfoEnUS);
                this.ntxbIndexSpacing.IntValue = int.Parse((string)profile.GetValue("GEContourLines", "IndexContourSpacing"), Interface._cInfoEnUS);
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // When no message document is loaded every caption keeps its designer English text.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1260, "Contour lines");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "Help...");
                this.lblLayer.Text = Functions.GetTranslatedMessage(1200, "Layer:");
                this.lblTextStyle.Text = Functions.GetTranslatedMessage(1201, "Text style:");
                this.lblInterval.Text = Functions.GetTranslatedMessage(1261, "Contour interval:");
                this.lblIndexSpacing.Text = Functions.GetTranslatedMessage(1262, "Index contour every:");
                // The word shown after the spacing box, so the row reads as "every 5 contours".
                this.lblContours.Text = Functions.GetTranslatedMessage(1263, "contours");
            }
        }

        /// <summary>
        /// Nothing in this form assigns components, so only the base form's disposal runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Defaults: interval 1 and an index contour every 5 contours.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLayer = new System.Windows.Forms.Label();
            this.cboLayer = new System.Windows.Forms.ComboBox();
            this.lblTextStyle = new System.Windows.Forms.Label();
            this.cboTextStyle = new System.Windows.Forms.ComboBox();
            this.lblInterval = new System.Windows.Forms.Label();
            this.ntxbInterval = new ZALBEZO.NumericTextBox();
            this.lblIndexSpacing = new System.Windows.Forms.Label();
            this.ntxbIndexSpacing = new ZALBEZO.NumericTextBox();
            this.lblContours = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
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
            // lblInterval
            // 
            this.lblInterval.Location = new System.Drawing.Point(12, 69);
            this.lblInterval.Name = "lblInterval";
            this.lblInterval.Size = new System.Drawing.Size(130, 18);
            this.lblInterval.Text = "Contour interval:";
            this.lblInterval.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbInterval
            // 
            this.ntxbInterval.AllowNegative = false;
            this.ntxbInterval.AllowZero = false;
            this.ntxbInterval.DecimalPlaces = 2;
            this.ntxbInterval.Format = "0.00";
            this.ntxbInterval.DoubleValue = 1D;
            this.ntxbInterval.Location = new System.Drawing.Point(148, 68);
            this.ntxbInterval.Name = "ntxbInterval";
            this.ntxbInterval.Size = new System.Drawing.Size(70, 20);
            this.ntxbInterval.TabIndex = 2;
            // 
            // lblIndexSpacing
            // 
            this.lblIndexSpacing.Location = new System.Drawing.Point(12, 96);
            this.lblIndexSpacing.Name = "lblIndexSpacing";
            this.lblIndexSpacing.Size = new System.Drawing.Size(130, 18);
            this.lblIndexSpacing.Text = "Index contour every:";
            this.lblIndexSpacing.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbIndexSpacing
            // 
            this.ntxbIndexSpacing.AllowNegative = false;
            this.ntxbIndexSpacing.AllowZero = false;
            this.ntxbIndexSpacing.DecimalPlaces = 0;
            this.ntxbIndexSpacing.Format = "0";
            this.ntxbIndexSpacing.MinValue = 1;
            this.ntxbIndexSpacing.IntValue = 5;
            this.ntxbIndexSpacing.Location = new System.Drawing.Point(148, 95);
            this.ntxbIndexSpacing.Name = "ntxbIndexSpacing";
            this.ntxbIndexSpacing.Size = new System.Drawing.Size(70, 20);
            this.ntxbIndexSpacing.TabIndex = 3;
            // 
            // lblContours
            // 
            this.lblContours.Location = new System.Drawing.Point(224, 96);
            this.lblContours.Name = "lblContours";
            this.lblContours.Size = new System.Drawing.Size(74, 18);
            this.lblContours.Text = "contours";
            this.lblContours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(40, 132);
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
            this.btnCancel.Location = new System.Drawing.Point(123, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(206, 132);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(67, 26);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmContourLinesOptions
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 170);
            this.Controls.Add(this.lblLayer);
            this.Controls.Add(this.cboLayer);
            this.Controls.Add(this.lblTextStyle);
            this.Controls.Add(this.cboTextStyle);
            this.Controls.Add(this.lblInterval);
            this.Controls.Add(this.ntxbInterval);
            this.Controls.Add(this.lblIndexSpacing);
            this.Controls.Add(this.ntxbIndexSpacing);
            this.Controls.Add(this.lblContours);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmContourLinesOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contour lines";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLayer;
        /// <summary>
        /// Editable, so a new layer name can be typed.
        /// </summary>
        private System.Windows.Forms.ComboBox cboLayer;
        private System.Windows.Forms.Label lblTextStyle;
        /// <summary>
        /// DropDownList: only listed styles can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox cboTextStyle;
        private System.Windows.Forms.Label lblInterval;
        /// <summary>
        /// Set up with AllowZero and AllowNegative false and two decimal places.
        /// </summary>
        private NumericTextBox ntxbInterval;
        private System.Windows.Forms.Label lblIndexSpacing;
        /// <summary>
        /// Whole numbers with MinValue 1 and AllowZero false, so an index every 0 contours is not
        /// accepted.
        /// </summary>
        private NumericTextBox ntxbIndexSpacing;
        private System.Windows.Forms.Label lblContours;
        private System.Windows.Forms.Button btnAccept;
        /// <summary>
        /// DialogResult Cancel and the form's CancelButton close the dialog on Cancel or Esc
        /// without a handler, leaving LispString "".
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
