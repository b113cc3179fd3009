/*
 * Collects the options for labelling contours: the layer and text style of the labels (the host's
 * lists fill the two combo boxes, its current ones selected), the text height and the decimals of
 * the labelled elevations. Accept refuses an empty layer name, a text height that is not above
 * zero and decimals outside 0 to 8, then builds LispString, saves the text height and decimals
 * under the "GEContourLabels" section of AppConfig.cfg and closes with OK.
 */
using System;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Options dialog of CE_ContourLabelsOptions.
    /// </summary>
    public class frmContourLabelsOptions : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list.
        /// </summary>
        private string _lispString = "";

        /// <summary>
        /// The layer combo accepts a typed name, so the labels may go to a new layer; the text
        /// style must be one of the host's.
        /// </summary>
        public frmContourLabelsOptions(string[] layers, string[] textStyles, string currentLayer, string currentStyle)
        {
            // InitializeComponent must run first because every later step touches the controls it
            // creates; it also sets the defaults of 2.5 and 0 that LoadSettings may overwrite.
            this.InitializeComponent();
            // Called on every opening, before btnHelp_Click can run and read Functions._helpProv.
            Functions.InitHelp();
            // Runs after InitializeComponent so the translated captions replace the designer's
            // English ones rather than being replaced by them.
            this.TranslateCommand();

            this.cboLayer.Items.AddRange(layers);
            // Setting Text instead of SelectedItem lets currentLayer show even when it is not
            // among layers, because cboLayer keeps the editable drop-down style.
            this.cboLayer.Text = currentLayer;
            this.cboTextStyle.Items.AddRange(textStyles);
            // cboTextStyle is a DropDownList, so its text can only come from the entries added
            // here.
            this.cboTextStyle.SelectedItem = currentStyle;

            // Runs last, so a saved text height and number of decimals win over the designer
            // defaults.
            this.LoadSettings();
        }

        /// <summary>
        /// Stays "" unless Accept passes its checks or a caller sets it, so after Cancel or Esc the
        /// caller gets an empty string.
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
            set { this._lispString = value; }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Remains null when every check passes; the else-if chain stops at the first failing
            // field, so only one message is shown at a time.
            string message = null;
            // Trim makes a name of spaces count as empty, so "   " is refused.
            if (this.cboLayer.Text.Trim() == "")
            {
                message = Functions.GetTranslatedMessage(1202, "Please enter a layer name.");
            }
            else if (!this.ntxbTextHeight.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1246, "Text height must be greater than zero.");
            }
            else if (!this.ntxbDecimals.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1247, "Decimals must be from 0 to 8.");
            }
            if (message != null)
            {
                MessageBox.Show(message, CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returning leaves DialogResult unchanged, so the dialog stays open for a
                // correction.
                return;
            }

            // Order: layer, text style, text height, decimals, for example
            // ("Contour labels" "Standard" 2.5 0).
            this.LispString = "(";
            // The layer is trimmed here as in the check, while the text style is taken as listed.
            this.LispString += "\"" + this.cboLayer.Text.Trim() + "\"";
            this.LispString += " \"" + this.cboTextStyle.Text + "\"";
            // Formatted with Interface._cInfoEnUS, the same provider LoadSettings parses with;
            // double.ToString drops trailing zeros, so a height shown as 3.00 is written as 3.
            this.LispString += " " + this.ntxbTextHeight.DoubleValue.ToString(Interface._cInfoEnUS);
            this.LispString += " " + this.ntxbDecimals.IntValue.ToString(Interface._cInfoEnUS);
            this.LispString += ")";

            // Set before Close because closing a modal form whose DialogResult is still None
            // reports Cancel instead.
            this.DialogResult = DialogResult.OK;
            // Saving happens only after all checks pass; a failed write is swallowed, so the
            // dialog still closes with OK.
            this.SaveSettings();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Topic id "150" selects this dialog's page in the help namespace held by
            // Functions._helpProv.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "150");
        }

        private void SaveSettings()
        {
            try
            {
                // Same path as LoadSettings reads; the layer and style are not stored, they come
                // from the host at each opening.
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                profile.SetValue("GEContourLabels", "TextHeight", this.ntxbTextHeight.DoubleValue);
                profile.SetValue("GEContourLabels", "Decimals", this.ntxbDecimals.IntValue);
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
                // GetValue gives null for a missing entry and Parse then throws, which the empty
                // catch turns into keeping the default.
                this.ntxbTextHeight.DoubleValue = double.Parse((string)profile.GetValue("GEContourLabels", "TextHeight"), Interface._cInfoEnUS);
                this.ntxbDecimals.IntValue = int.Parse((string)profile.GetValue("GEContourLabels", "Decimals"), Interface._cInfoEnUS);
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // With no message document loaded the designer's English captions stay.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1290, "Contour labels");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "Help...");
                this.lblLayer.Text = Functions.GetTranslatedMessage(1200, "Layer:");
                this.lblTextStyle.Text = Functions.GetTranslatedMessage(1201, "Text style:");
                this.lblTextHeight.Text = Functions.GetTranslatedMessage(1241, "Text height:");
                this.lblDecimals.Text = Functions.GetTranslatedMessage(1242, "Decimals:");
            }
        }

        /// <summary>
        /// Nothing in this form assigns components, so the null check skips its disposal and only
        /// the base form is disposed.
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
        /// Defaults: text height 2.5 and no decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLayer = new System.Windows.Forms.Label();
            this.cboLayer = new System.Windows.Forms.ComboBox();
            this.lblTextStyle = new System.Windows.Forms.Label();
            this.cboTextStyle = new System.Windows.Forms.ComboBox();
            this.lblTextHeight = new System.Windows.Forms.Label();
            this.ntxbTextHeight = new ZALBEZO.NumericTextBox();
            this.lblDecimals = new System.Windows.Forms.Label();
            this.ntxbDecimals = new ZALBEZO.NumericTextBox();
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
            // lblTextHeight
            // 
            this.lblTextHeight.Location = new System.Drawing.Point(12, 69);
            this.lblTextHeight.Name = "lblTextHeight";
            this.lblTextHeight.Size = new System.Drawing.Size(130, 18);
            this.lblTextHeight.Text = "Text height:";
            this.lblTextHeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbTextHeight
            // 
            this.ntxbTextHeight.AllowNegative = false;
            this.ntxbTextHeight.AllowZero = false;
            this.ntxbTextHeight.DecimalPlaces = 2;
            this.ntxbTextHeight.Format = "0.00";
            this.ntxbTextHeight.DoubleValue = 2.5D;
            this.ntxbTextHeight.Location = new System.Drawing.Point(148, 68);
            this.ntxbTextHeight.Name = "ntxbTextHeight";
            this.ntxbTextHeight.Size = new System.Drawing.Size(70, 20);
            this.ntxbTextHeight.TabIndex = 2;
            // 
            // lblDecimals
            // 
            this.lblDecimals.Location = new System.Drawing.Point(12, 96);
            this.lblDecimals.Name = "lblDecimals";
            this.lblDecimals.Size = new System.Drawing.Size(130, 18);
            this.lblDecimals.Text = "Decimals:";
            this.lblDecimals.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbDecimals
            // 
            this.ntxbDecimals.AllowNegative = false;
            this.ntxbDecimals.AllowZero = true;
            this.ntxbDecimals.DecimalPlaces = 0;
            this.ntxbDecimals.Format = "0";
            this.ntxbDecimals.MinValue = 0;
            this.ntxbDecimals.MaxValue = 8;
            this.ntxbDecimals.IntValue = 0;
            this.ntxbDecimals.Location = new System.Drawing.Point(148, 95);
            this.ntxbDecimals.Name = "ntxbDecimals";
            this.ntxbDecimals.Size = new System.Drawing.Size(40, 20);
            this.ntxbDecimals.TabIndex = 3;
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
            // frmContourLabelsOptions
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
            this.Controls.Add(this.lblTextHeight);
            this.Controls.Add(this.ntxbTextHeight);
            this.Controls.Add(this.lblDecimals);
            this.Controls.Add(this.ntxbDecimals);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmContourLabelsOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Contour labels";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblLayer;
        /// <summary>
        /// Editable drop-down, so a typed layer name is accepted as well as a listed one.
        /// </summary>
        private System.Windows.Forms.ComboBox cboLayer;
        private System.Windows.Forms.Label lblTextStyle;
        /// <summary>
        /// DropDownList style: the text style cannot be typed.
        /// </summary>
        private System.Windows.Forms.ComboBox cboTextStyle;
        private System.Windows.Forms.Label lblTextHeight;
        /// <summary>
        /// Set up with AllowZero and AllowNegative false and two decimal places.
        /// </summary>
        private NumericTextBox ntxbTextHeight;
        private System.Windows.Forms.Label lblDecimals;
        /// <summary>
        /// Whole numbers from MinValue 0 to MaxValue 8, zero allowed.
        /// </summary>
        private NumericTextBox ntxbDecimals;
        private System.Windows.Forms.Button btnAccept;
        /// <summary>
        /// Its DialogResult of Cancel, together with the form's CancelButton, lets Cancel and Esc
        /// close the dialog without any handler, so LispString stays "".
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
