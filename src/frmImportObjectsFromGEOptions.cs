/*
 * Collects the options for importing placemarks from a KML file: the file, the layer and text
 * style the host draws them with, which kinds to import and where their elevations come from.
 * The constructor builds the controls, applies translated captions, fills the layer and style
 * lists from the host (the current ones selected), starts the file from the Google Earth default
 * and restores the last choices from AppConfig.cfg. Accept refuses a missing file or no kind
 * chosen; otherwise it builds LispString in the order CE_SelectGEPlacemark takes its arguments,
 * saves the choices and closes with OK. Cancel closes without building the string.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Fixed dialog with no taskbar entry, opened by Interface.CE_ImportObjectsFromGEOptions. Only
    /// btnAccept_Click fills the parameter list, so after Cancel LispString stays empty.
    /// </summary>
    public class frmImportObjectsFromGEOptions : Form
    {
        /// <summary>
        /// Settings section of this dialog in AppConfig.cfg.
        /// </summary>
        private const string SECTION = "ImportObjectsFromGE";

        private string _lispString = "";

        private IContainer components = null;
        private GroupBox grpKmlFile;
        private TextBox txbKmlFile;
        private Button btnBrowse;
        private Label lblLayer;
        private ComboBox cboLayer;
        private Label lblTextStyle;
        private ComboBox cboTextStyle;
        private GroupBox grpObjects;
        private CheckBox chkPolygons;
        private CheckBox chkOpenPolylines;
        private CheckBox chkPoints;
        private GroupBox grpElevation;
        private CheckBox chkElevPolylines;
        private CheckBox chkElevPoints;
        private CheckBox chkElevationZero;
        private Button btnHelp;
        private Button btnAccept;
        private Button btnCancel;

        /// <summary>
        /// The KML file starts from the Google Earth places file of the interface; the layer and
        /// style lists are the host's, with its current ones selected.
        /// </summary>
        public frmImportObjectsFromGEOptions(Interface iface, string[] layers, string[] textStyles,
                                             string currentLayer, string currentStyle)
        {
            // InitializeComponent must run first: it creates every control and wires the Click and
            // CheckedChanged handlers that the later steps and LoadSettings rely on.
            this.InitializeComponent();
            Functions.InitHelp();
            this.TranslateCommand();

            // Items are added before SelectedItem is set, because the selection is looked up among
            // the list's items. If currentLayer is not in layers, nothing is selected and the
            // layer in LispString comes out as an empty quoted string. The same holds for the
            // style list below.
            this.cboLayer.Items.AddRange(layers);
            this.cboLayer.SelectedItem = currentLayer;
            this.cboTextStyle.Items.AddRange(textStyles);
            this.cboTextStyle.SelectedItem = currentStyle;
            // LoadSettings never touches the file box, so the interface's default path stays until
            // the user browses or types another.
            this.txbKmlFile.Text = iface.CE_GetDefaultGEKmlFileName();

            // LoadSettings runs last so stored choices override the designer defaults, which have
            // all three kinds checked and every elevation option unchecked.
            this.LoadSettings();
        }

        /// <summary>
        /// Read by the caller after the dialog closes. It is non-empty only once an Accept has
        /// passed both checks.
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpKmlFile = new System.Windows.Forms.GroupBox();
            this.txbKmlFile = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblLayer = new System.Windows.Forms.Label();
            this.cboLayer = new System.Windows.Forms.ComboBox();
            this.lblTextStyle = new System.Windows.Forms.Label();
            this.cboTextStyle = new System.Windows.Forms.ComboBox();
            this.grpObjects = new System.Windows.Forms.GroupBox();
            this.chkPolygons = new System.Windows.Forms.CheckBox();
            this.chkOpenPolylines = new System.Windows.Forms.CheckBox();
            this.chkPoints = new System.Windows.Forms.CheckBox();
            this.grpElevation = new System.Windows.Forms.GroupBox();
            this.chkElevPolylines = new System.Windows.Forms.CheckBox();
            this.chkElevPoints = new System.Windows.Forms.CheckBox();
            this.chkElevationZero = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpKmlFile.SuspendLayout();
            this.grpObjects.SuspendLayout();
            this.grpElevation.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpKmlFile
            // 
            this.grpKmlFile.Controls.Add(this.txbKmlFile);
            this.grpKmlFile.Controls.Add(this.btnBrowse);
            this.grpKmlFile.Location = new System.Drawing.Point(12, 12);
            this.grpKmlFile.Name = "grpKmlFile";
            this.grpKmlFile.Size = new System.Drawing.Size(360, 52);
            this.grpKmlFile.TabIndex = 0;
            this.grpKmlFile.TabStop = false;
            this.grpKmlFile.Text = "KML file";
            // 
            // txbKmlFile
            // 
            this.txbKmlFile.Location = new System.Drawing.Point(10, 20);
            this.txbKmlFile.Name = "txbKmlFile";
            this.txbKmlFile.Size = new System.Drawing.Size(306, 20);
            this.txbKmlFile.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(322, 18);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(28, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblLayer
            // 
            this.lblLayer.AutoSize = true;
            this.lblLayer.Location = new System.Drawing.Point(12, 79);
            this.lblLayer.Name = "lblLayer";
            this.lblLayer.Size = new System.Drawing.Size(36, 13);
            this.lblLayer.TabIndex = 1;
            this.lblLayer.Text = "Layer:";
            // 
            // cboLayer
            // 
            this.cboLayer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLayer.Location = new System.Drawing.Point(100, 76);
            this.cboLayer.Name = "cboLayer";
            this.cboLayer.Size = new System.Drawing.Size(272, 21);
            this.cboLayer.TabIndex = 2;
            // 
            // lblTextStyle
            // 
            this.lblTextStyle.AutoSize = true;
            this.lblTextStyle.Location = new System.Drawing.Point(12, 106);
            this.lblTextStyle.Name = "lblTextStyle";
            this.lblTextStyle.Size = new System.Drawing.Size(55, 13);
            this.lblTextStyle.TabIndex = 3;
            this.lblTextStyle.Text = "Text style:";
            // 
            // cboTextStyle
            // 
            this.cboTextStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTextStyle.Location = new System.Drawing.Point(100, 103);
            this.cboTextStyle.Name = "cboTextStyle";
            this.cboTextStyle.Size = new System.Drawing.Size(272, 21);
            this.cboTextStyle.TabIndex = 4;
            // 
            // grpObjects
            // 
            this.grpObjects.Controls.Add(this.chkPolygons);
            this.grpObjects.Controls.Add(this.chkOpenPolylines);
            this.grpObjects.Controls.Add(this.chkPoints);
            this.grpObjects.Location = new System.Drawing.Point(12, 136);
            this.grpObjects.Name = "grpObjects";
            this.grpObjects.Size = new System.Drawing.Size(174, 96);
            this.grpObjects.TabIndex = 5;
            this.grpObjects.TabStop = false;
            this.grpObjects.Text = "Objects to import";
            // 
            // chkPolygons
            // 
            this.chkPolygons.AutoSize = true;
            this.chkPolygons.Checked = true;
            this.chkPolygons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPolygons.Location = new System.Drawing.Point(10, 20);
            this.chkPolygons.Name = "chkPolygons";
            this.chkPolygons.Size = new System.Drawing.Size(69, 17);
            this.chkPolygons.TabIndex = 0;
            this.chkPolygons.Text = "Polygons";
            this.chkPolygons.UseVisualStyleBackColor = true;
            // 
            // chkOpenPolylines
            // 
            this.chkOpenPolylines.AutoSize = true;
            this.chkOpenPolylines.Checked = true;
            this.chkOpenPolylines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOpenPolylines.Location = new System.Drawing.Point(10, 44);
            this.chkOpenPolylines.Name = "chkOpenPolylines";
            this.chkOpenPolylines.Size = new System.Drawing.Size(96, 17);
            this.chkOpenPolylines.TabIndex = 1;
            this.chkOpenPolylines.Text = "Open polylines";
            this.chkOpenPolylines.UseVisualStyleBackColor = true;
            // 
            // chkPoints
            // 
            this.chkPoints.AutoSize = true;
            this.chkPoints.Checked = true;
            this.chkPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPoints.Location = new System.Drawing.Point(10, 68);
            this.chkPoints.Name = "chkPoints";
            this.chkPoints.Size = new System.Drawing.Size(55, 17);
            this.chkPoints.TabIndex = 2;
            this.chkPoints.Text = "Points";
            this.chkPoints.UseVisualStyleBackColor = true;
            // 
            // grpElevation
            // 
            this.grpElevation.Controls.Add(this.chkElevPolylines);
            this.grpElevation.Controls.Add(this.chkElevPoints);
            this.grpElevation.Controls.Add(this.chkElevationZero);
            this.grpElevation.Location = new System.Drawing.Point(198, 136);
            this.grpElevation.Name = "grpElevation";
            this.grpElevation.Size = new System.Drawing.Size(174, 96);
            this.grpElevation.TabIndex = 6;
            this.grpElevation.TabStop = false;
            this.grpElevation.Text = "Elevations";
            // 
            // chkElevPolylines
            // 
            this.chkElevPolylines.AutoSize = true;
            this.chkElevPolylines.Location = new System.Drawing.Point(10, 20);
            this.chkElevPolylines.Name = "chkElevPolylines";
            this.chkElevPolylines.Size = new System.Drawing.Size(134, 17);
            this.chkElevPolylines.TabIndex = 0;
            this.chkElevPolylines.Text = "Polylines from terrain";
            this.chkElevPolylines.UseVisualStyleBackColor = true;
            // 
            // chkElevPoints
            // 
            this.chkElevPoints.AutoSize = true;
            this.chkElevPoints.Location = new System.Drawing.Point(10, 44);
            this.chkElevPoints.Name = "chkElevPoints";
            this.chkElevPoints.Size = new System.Drawing.Size(118, 17);
            this.chkElevPoints.TabIndex = 1;
            this.chkElevPoints.Text = "Points from terrain";
            this.chkElevPoints.UseVisualStyleBackColor = true;
            // 
            // chkElevationZero
            // 
            this.chkElevationZero.AutoSize = true;
            this.chkElevationZero.Location = new System.Drawing.Point(10, 68);
            this.chkElevationZero.Name = "chkElevationZero";
            this.chkElevationZero.Size = new System.Drawing.Size(98, 17);
            this.chkElevationZero.TabIndex = 2;
            this.chkElevationZero.Text = "Zero elevation";
            this.chkElevationZero.UseVisualStyleBackColor = true;
            this.chkElevationZero.CheckedChanged += new System.EventHandler(this.chkElevationZero_CheckedChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 244);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(216, 244);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 7;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmImportObjectsFromGEOptions
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 279);
            this.Controls.Add(this.grpKmlFile);
            this.Controls.Add(this.lblLayer);
            this.Controls.Add(this.cboLayer);
            this.Controls.Add(this.lblTextStyle);
            this.Controls.Add(this.cboTextStyle);
            this.Controls.Add(this.grpObjects);
            this.Controls.Add(this.grpElevation);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportObjectsFromGEOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import objects from Google Earth";
            this.grpKmlFile.ResumeLayout(false);
            this.grpKmlFile.PerformLayout();
            this.grpObjects.ResumeLayout(false);
            this.grpObjects.PerformLayout();
            this.grpElevation.ResumeLayout(false);
            this.grpElevation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens on whatever path is in the text box. Cancelling it leaves the text
            // box as it was.
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Functions.GetTranslatedMessage(1612, "Select KML file");
            // The filter has one "description|pattern" pair, so only .kml files are listed.
            dlg.Filter = Functions.GetTranslatedMessage(1613, "KML file") + "|*.kml";
            dlg.FileName = this.txbKmlFile.Text;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txbKmlFile.Text = dlg.FileName;
            }
        }

        /// <summary>
        /// Zero elevations leave nothing to take from the terrain, so the terrain choices are
        /// locked while it is checked; their check marks stay and are still sent.
        /// </summary>
        private void chkElevationZero_CheckedChanged(object sender, EventArgs e)
        {
            this.chkElevPolylines.Enabled = !this.chkElevationZero.Checked;
            this.chkElevPoints.Enabled = !this.chkElevationZero.Checked;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Shows the help file named by the shared help provider, with this form as parent.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "40");
        }

        /// <summary>
        /// The file must exist and at least one kind must be chosen; a refusal leaves the dialog
        /// open with LispString unchanged.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            // File.Exists returns false rather than throwing for an empty or malformed path, so a
            // blank text box is refused here too.
            if (!File.Exists(this.txbKmlFile.Text))
            {
                MessageBox.Show(this, Functions.GetTranslatedMessage(1614, "Please select an existing KML file."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Only the three kinds count; elevation options alone do not allow an import.
            if (!this.chkPolygons.Checked && !this.chkOpenPolylines.Checked && !this.chkPoints.Checked)
            {
                MessageBox.Show(this, Functions.GetTranslatedMessage(1615, "Please select at least one kind of object to import."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The string is built before the dialog reports OK so the caller finds it filled when
            // ShowDialog returns. A failing SaveSettings is swallowed, so it cannot stop the OK
            // result.
            this.FormLispString();
            this.DialogResult = DialogResult.OK;
            this.SaveSettings();
            this.Close();
        }

        /// <summary>
        /// Builds ("kmlFile" "layer" "textStyle" poly openPoly points elevPolylines elevPoints
        /// elevZero): the file with forward slashes, then flags as 1/0 in the order of
        /// CE_SelectGEPlacemark's Poly, OpenPoly, ReadPoint, CalcPolyElevations, CalcPMElevations
        /// and ElevationZero. For example ("C:/maps/a.kml" "0" "Standard" 1 1 1 0 0 1).
        /// </summary>
        private void FormLispString()
        {
            // Starting from "(" instead of appending means a second successful Accept replaces the
            // whole string.
            this._lispString = "(";
            // Backslashes become forward slashes because a backslash starts an escape inside a
            // Lisp string literal. For example, C:\maps\a.kml becomes C:/maps/a.kml.
            this._lispString += "\"" + this.txbKmlFile.Text.Replace('\\', '/') + "\" ";
            // Text is the shown item of the drop-down list, or empty when nothing is selected.
            this._lispString += "\"" + this.cboLayer.Text + "\" ";
            this._lispString += "\"" + this.cboTextStyle.Text + "\" ";
            this._lispString += this.chkPolygons.Checked ? "1 " : "0 ";
            this._lispString += this.chkOpenPolylines.Checked ? "1 " : "0 ";
            this._lispString += this.chkPoints.Checked ? "1 " : "0 ";
            // The terrain flags are sent as checked even while Zero elevation has disabled their
            // boxes.
            this._lispString += this.chkElevPolylines.Checked ? "1 " : "0 ";
            this._lispString += this.chkElevPoints.Checked ? "1 " : "0 ";
            // The last flag has no trailing space, so the closing parenthesis follows it directly.
            this._lispString += this.chkElevationZero.Checked ? "1" : "0";
            this._lispString += ")";
        }

        /// <summary>
        /// Stores the kinds and elevation choices; the file, layer and style come anew from the
        /// host each time. Failures are swallowed.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                // The file is located next to the application through Functions.GetAppPath.
                // Opening the profile here, not once per form, means each save writes into the
                // current file.
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // The kinds are written before the elevation keys, which is the order LoadSettings
                // reads them back.
                profile.SetValue(SECTION, "ImportPolygons", this.chkPolygons.Checked);
                profile.SetValue(SECTION, "ImportOpenPolylines", this.chkOpenPolylines.Checked);
                profile.SetValue(SECTION, "ImportPoints", this.chkPoints.Checked);
                profile.SetValue(SECTION, "ElevationPolylinesFromTerrain", this.chkElevPolylines.Checked);
                profile.SetValue(SECTION, "ElevationPointsFromTerrain", this.chkElevPoints.Checked);
                profile.SetValue(SECTION, "ElevationZero", this.chkElevationZero.Checked);
            }
            catch
            { }
        }

        /// <summary>
        /// Reads the keys in the order SaveSettings writes them; the first missing one stops
        /// loading and the rest keep their defaults.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // The stored value is cast to string and parsed, so a missing key or text that is
                // not "True" or "False" throws. That jumps to the empty catch, and the boxes after
                // it keep their defaults. For example, if ImportPoints is absent, Polygons and
                // Open polylines are restored, Points stays checked, and all elevation boxes stay
                // unchecked.
                this.chkPolygons.Checked = bool.Parse((string)profile.GetValue(SECTION, "ImportPolygons"));
                this.chkOpenPolylines.Checked = bool.Parse((string)profile.GetValue(SECTION, "ImportOpenPolylines"));
                this.chkPoints.Checked = bool.Parse((string)profile.GetValue(SECTION, "ImportPoints"));
                this.chkElevPolylines.Checked = bool.Parse((string)profile.GetValue(SECTION, "ElevationPolylinesFromTerrain"));
                this.chkElevPoints.Checked = bool.Parse((string)profile.GetValue(SECTION, "ElevationPointsFromTerrain"));
                // The handler was wired in InitializeComponent, so restoring Zero elevation as
                // true raises CheckedChanged and disables the two terrain boxes. Restoring false
                // over the default false raises nothing and leaves them enabled.
                this.chkElevationZero.Checked = bool.Parse((string)profile.GetValue(SECTION, "ElevationZero"));
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // Without a loaded message document, the English captions set in InitializeComponent
            // stay as they are.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1616, "Import objects from Google Earth");
                // The Accept, Cancel and Help captions are passed an empty second argument, unlike
                // the other captions.
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "");
                // The group caption reuses message 1613, the same one btnBrowse_Click uses for the
                // file filter description.
                this.grpKmlFile.Text = Functions.GetTranslatedMessage(1613, "KML file");
                this.lblLayer.Text = Functions.GetTranslatedMessage(1617, "Layer:");
                this.lblTextStyle.Text = Functions.GetTranslatedMessage(1618, "Text style:");
                this.grpObjects.Text = Functions.GetTranslatedMessage(1619, "Objects to import");
                this.chkPolygons.Text = Functions.GetTranslatedMessage(1620, "Polygons");
                this.chkOpenPolylines.Text = Functions.GetTranslatedMessage(1621, "Open polylines");
                this.chkPoints.Text = Functions.GetTranslatedMessage(1622, "Points");
                this.grpElevation.Text = Functions.GetTranslatedMessage(1623, "Elevations");
                this.chkElevPolylines.Text = Functions.GetTranslatedMessage(1624, "Polylines from terrain");
                this.chkElevPoints.Text = Functions.GetTranslatedMessage(1625, "Points from terrain");
                this.chkElevationZero.Text = Functions.GetTranslatedMessage(1626, "Zero elevation");
            }
        }
    }
}
