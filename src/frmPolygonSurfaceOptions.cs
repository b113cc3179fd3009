/*
 * Collects the options for a terrain mesh that is built either inside a closed polyline or along
 * an open one, and turns them into a single parenthesized list string. The constructor builds the
 * controls, applies translated captions, then restores the last saved values from AppConfig.cfg.
 * The pick buttons hide the dialog and record the requested pick in FormAction, and outside code
 * feeds the results back through SetMeshOriginPt, Rotation and the two selection flags. Accept
 * checks that the right kind of polyline was picked, then builds LispString, saves the values and
 * closes with OK. Cancel closes without building the string.
 */
namespace ZALBEZO
{
    using AMS.Profile;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmPolygonSurfaceOptions : Form
    {
        private IContainer components;
        private CheckBox chkShowGERegion;
        private Button btnHelp;
        private Button btnCancel;
        private Button btnAccept;
        private CheckBox chkShowGridlines;
        private Label label3;
        private NumericTextBox ntxbElevationOffset;
        private GroupBox groupBox3;
        private RadioButton rbtnDefinedColor;
        private RadioButton rbtnColorByLayer;
        private GroupBox groupBox7;
        private Label label12;
        private NumericTextBox ntxbMaxSegLength;
        private Label label4;
        private NumericUpDown numDeflectionAngle;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private GroupBox grpMeshAlongPath;
        private Label lblDistToLeft;
        private NumericTextBox ntxbDistToLeft;
        private Label lblDistToRight;
        private NumericTextBox ntxbDistToRight;
        private Label lblDistBetweenPts;
        private NumericTextBox ntxbDistBetweenPoints;
        private Label lblDistBetweenSta;
        private NumericTextBox ntxbDistBetweenSta;
        private NumericTextBox ntxbYOrigin;
        private NumericTextBox ntxbXOrigin;
        private NumericTextBox ntxbRotation;
        private NumericTextBox ntxbDistBetweenCols;
        private NumericTextBox ntxbDistBetweenRows;
        private Label lblYOrigin;
        private Label lblXOrigin;
        private Label lblRotation;
        private Label lblDistBetweenCols;
        private Label lblDistBetweenRows;
        private GroupBox grpPolygonMesh;
        private Button btnSelPolyline;
        private Label lblSelPolyline;
        private Button btnSelAngle;
        private GroupBox grpMeshOrigin;
        private Button btnSelectOrigin;
        private GroupBox groupBox2;
        private Button btnDefineColor;
        private PictureBox pbxColor;
        private RadioButton rbtnMeshAlongPath;
        private RadioButton rbtnMeshInsidePolygon;
        /// <summary>
        /// Set from outside through ClosedPolySelected, and Accept refuses the inside-polygon mode
        /// until it is true. The constructor clears it, so each new dialog needs a fresh pick.
        /// </summary>
        private bool _closedPolySelected;
        /// <summary>
        /// Set through OpenPolySelected and checked by Accept only in along-path mode. It is
        /// cleared in the constructor like its closed counterpart.
        /// </summary>
        private bool _openPolySelected;
        /// <summary>
        /// Records which drawing pick a button asked for. Accept and Cancel reset it to None, so a
        /// closed dialog never reports a pending pick.
        /// </summary>
        private FormAction _formAction;
        /// <summary>
        /// Stays empty unless Accept passes validation, so LispString is empty after Cancel.
        /// </summary>
        private string _lispString = "";
        private ToolTip toolTip1;

        /// <summary>
        /// Captions and saved values are applied after InitializeComponent because they write into
        /// the controls it creates.
        /// </summary>
        public frmPolygonSurfaceOptions()
        {
            this.InitializeComponent();
            Functions.InitHelp();
            this.OnLoad_SetCaptions();
            this.OnLoad_LoadPreviousSettings();
            this.ClosedPolySelected = false;
            this.OpenPolySelected = false;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, which leaves the dialog open.
        /// First, the polyline matching the selected mode must have been picked. Second, along a
        /// path, the left and right distances may not both be zero. The string is built before the
        /// settings are saved, and both read the controls as they stand at this moment.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (this.rbtnMeshInsidePolygon.Checked && !this.ClosedPolySelected)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(0x2ce, "Please select a closed polyline before closing this form."), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (this.rbtnMeshAlongPath.Checked && !this.OpenPolySelected)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(0x2cf, "Please select an open polyline before closing this form."), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (this.rbtnMeshAlongPath.Checked && (this.ntxbDistToRight.DoubleValue == 0.0) && (this.ntxbDistToLeft.DoubleValue == 0.0))
            {
                MessageBox.Show(Functions.GetTranslatedMessage(720, "Distance to the left and right can't be both zero."), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                this.DefineLispString();
                this.SaveCurrentSettings();
                // Clearing FormAction tells whoever reads that property that no pick is pending.
                this.FormAction = FormAction.None;
                base.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Escape reaches this handler too, since btnCancel is the form's CancelButton. _lispString
        /// is left as it was.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.FormAction = FormAction.None;
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// A confirmed colour becomes the swatch colour and switches to defined-colour mode.
        /// Cancelling the colour dialog changes neither.
        /// </summary>
        private void btnDefineColor_Click(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                this.pbxColor.BackColor = dialog.Color;
                this.rbtnDefinedColor.Checked = true;
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "80");
        }

        /// <summary>
        /// Hiding instead of closing keeps the form and its values alive, so an angle picked in the
        /// drawing can be written back through Rotation.
        /// </summary>
        private void btnSelAngle_Click(object sender, EventArgs e)
        {
            this.FormAction = FormAction.SelectAngle;
            base.Visible = false;
        }

        /// <summary>
        /// The form is hidden rather than closed so a picked point can be written into the origin
        /// boxes through SetMeshOriginPt.
        /// </summary>
        private void btnSelectOrigin_Click(object sender, EventArgs e)
        {
            this.FormAction = FormAction.SelectPt;
            base.Visible = false;
        }

        /// <summary>
        /// The kind of polyline requested follows the mode radio button, matching the flag that
        /// Accept later checks for that mode.
        /// </summary>
        private void btnSelPolyline_Click(object sender, EventArgs e)
        {
            if (this.rbtnMeshInsidePolygon.Checked)
            {
                this.FormAction = FormAction.SelectClosedPolyline;
            }
            else
            {
                this.FormAction = FormAction.SelectOpenPolyline;
            }
            base.Visible = false;
        }

        /// <summary>
        /// Grid lines can be toggled only while chkShowGERegion is checked.
        /// </summary>
        private void chkShowGERegion_CheckedChanged(object sender, EventArgs e)
        {
            this.chkShowGridlines.Enabled = this.chkShowGERegion.Checked;
        }

        /// <summary>
        /// Builds one parenthesized, space-separated list in a fixed order: show flag, elevation
        /// offset, grid-line flag, maximum segment length, deflection angle, mode (1 inside
        /// polygon, 0 otherwise), colour mode (1 by layer, 2 otherwise), a nested (R G B) list, row
        /// spacing, column spacing, rotation, X origin, Y origin, station spacing, point spacing,
        /// right distance, then left distance. With the designer values it yields (1 0 1 20 15 1 1
        /// (255 255 255) 20 20 0 0 0 100 5 30 30).
        /// </summary>
        private void DefineLispString()
        {
            this._lispString = "(";
            this._lispString = this._lispString + (this.chkShowGERegion.Checked ? "1 " : "0 ");
            this._lispString = this._lispString + this.ntxbElevationOffset.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            // Grid lines count as on only when the box is both checked and enabled, so a checked
            // box under a cleared chkShowGERegion is sent as 0.
            this._lispString = this._lispString + ((this.chkShowGridlines.Checked && this.chkShowGridlines.Enabled) ? "1 " : "0 ");
            this._lispString = this._lispString + this.ntxbMaxSegLength.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.numDeflectionAngle.Value.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + (this.rbtnMeshInsidePolygon.Checked ? "1 " : "0 ");
            this._lispString = this._lispString + (this.rbtnColorByLayer.Checked ? "1 " : "2 ");
            // The swatch colour is sent even in by-layer mode, so the list always has the same
            // number of items.
            this._lispString = this._lispString + "(" + this.pbxColor.BackColor.R + " " + this.pbxColor.BackColor.G + " " + this.pbxColor.BackColor.B + ") ";
            this._lispString = this._lispString + this.ntxbDistBetweenRows.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbDistBetweenCols.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            // The box holds degrees and the list takes radians: 90 becomes 90 × π / 180 ≈ 1.5708.
            // The Rotation setter applies the inverse conversion.
            this._lispString = this._lispString + ((this.ntxbRotation.DoubleValue * Math.PI) / 180.0).ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbXOrigin.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbYOrigin.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbDistBetweenSta.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbDistBetweenPoints.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbDistToRight.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            this._lispString = this._lispString + this.ntxbDistToLeft.DoubleValue.ToString(Interface._cInfoEnUS);
            this._lispString = this._lispString + ")";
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
        /// The first tab holds the mode radio buttons, the polyline pick button and both parameter
        /// groups. The second tab holds the colour, curve segment, display and elevation settings.
        /// The swatch pbxColor is named pboxColor at run time, and its resource keys use that name.
        /// The initial Checked values of chkShowGERegion and rbtnMeshInsidePolygon are set before
        /// their handlers are wired, so those assignments fire no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZALBEZO.frmPolygonSurfaceOptions));
            this.chkShowGERegion = new System.Windows.Forms.CheckBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.chkShowGridlines = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnDefineColor = new System.Windows.Forms.Button();
            this.pbxColor = new System.Windows.Forms.PictureBox();
            this.rbtnDefinedColor = new System.Windows.Forms.RadioButton();
            this.rbtnColorByLayer = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.ntxbMaxSegLength = new ZALBEZO.NumericTextBox();
            this.numDeflectionAngle = new System.Windows.Forms.NumericUpDown();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.grpPolygonMesh = new System.Windows.Forms.GroupBox();
            this.btnSelPolyline = new System.Windows.Forms.Button();
            this.lblSelPolyline = new System.Windows.Forms.Label();
            this.grpMeshOrigin = new System.Windows.Forms.GroupBox();
            this.btnSelectOrigin = new System.Windows.Forms.Button();
            this.grpMeshAlongPath = new System.Windows.Forms.GroupBox();
            this.lblDistToLeft = new System.Windows.Forms.Label();
            this.ntxbDistToLeft = new ZALBEZO.NumericTextBox();
            this.lblDistToRight = new System.Windows.Forms.Label();
            this.ntxbDistToRight = new ZALBEZO.NumericTextBox();
            this.lblDistBetweenPts = new System.Windows.Forms.Label();
            this.ntxbDistBetweenPoints = new ZALBEZO.NumericTextBox();
            this.lblDistBetweenSta = new System.Windows.Forms.Label();
            this.ntxbDistBetweenSta = new ZALBEZO.NumericTextBox();
            this.ntxbYOrigin = new ZALBEZO.NumericTextBox();
            this.ntxbXOrigin = new ZALBEZO.NumericTextBox();
            this.ntxbRotation = new ZALBEZO.NumericTextBox();
            this.ntxbDistBetweenCols = new ZALBEZO.NumericTextBox();
            this.ntxbDistBetweenRows = new ZALBEZO.NumericTextBox();
            this.lblYOrigin = new System.Windows.Forms.Label();
            this.lblXOrigin = new System.Windows.Forms.Label();
            this.lblRotation = new System.Windows.Forms.Label();
            this.lblDistBetweenCols = new System.Windows.Forms.Label();
            this.lblDistBetweenRows = new System.Windows.Forms.Label();
            this.btnSelAngle = new System.Windows.Forms.Button();
            this.rbtnMeshAlongPath = new System.Windows.Forms.RadioButton();
            this.rbtnMeshInsidePolygon = new System.Windows.Forms.RadioButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ntxbElevationOffset = new ZALBEZO.NumericTextBox();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.pbxColor)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.numDeflectionAngle)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.grpPolygonMesh.SuspendLayout();
            this.grpMeshOrigin.SuspendLayout();
            this.grpMeshAlongPath.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.chkShowGERegion, "chkShowGERegion");
            this.chkShowGERegion.Checked = true;
            this.chkShowGERegion.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowGERegion.Name = "chkShowGERegion";
            this.chkShowGERegion.UseVisualStyleBackColor = true;
            this.chkShowGERegion.CheckedChanged += new System.EventHandler(this.chkShowGERegion_CheckedChanged);
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            resources.ApplyResources(this.btnAccept, "btnAccept");
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            resources.ApplyResources(this.chkShowGridlines, "chkShowGridlines");
            this.chkShowGridlines.Checked = true;
            this.chkShowGridlines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkShowGridlines.Name = "chkShowGridlines";
            this.chkShowGridlines.UseVisualStyleBackColor = true;
            this.groupBox3.Controls.Add(this.btnDefineColor);
            this.groupBox3.Controls.Add(this.pbxColor);
            this.groupBox3.Controls.Add(this.rbtnDefinedColor);
            this.groupBox3.Controls.Add(this.rbtnColorByLayer);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            resources.ApplyResources(this.btnDefineColor, "btnDefineColor");
            this.btnDefineColor.Name = "btnDefineColor";
            this.btnDefineColor.UseVisualStyleBackColor = true;
            this.btnDefineColor.Click += new System.EventHandler(this.btnDefineColor_Click);
            this.pbxColor.BackColor = System.Drawing.Color.White;
            this.pbxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pbxColor, "pboxColor");
            this.pbxColor.Name = "pboxColor";
            this.pbxColor.TabStop = false;
            resources.ApplyResources(this.rbtnDefinedColor, "rbtnDefinedColor");
            this.rbtnDefinedColor.Name = "rbtnDefinedColor";
            this.rbtnDefinedColor.UseVisualStyleBackColor = true;
            this.rbtnColorByLayer.Checked = true;
            resources.ApplyResources(this.rbtnColorByLayer, "rbtnColorByLayer");
            this.rbtnColorByLayer.Name = "rbtnColorByLayer";
            this.rbtnColorByLayer.TabStop = true;
            this.rbtnColorByLayer.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.groupBox2.Controls.Add(this.rbtnMeshAlongPath);
            this.groupBox2.Controls.Add(this.rbtnMeshInsidePolygon);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.groupBox7.Controls.Add(this.label12);
            this.groupBox7.Controls.Add(this.ntxbMaxSegLength);
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.numDeflectionAngle);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.ntxbMaxSegLength.AllowNegative = false;
            this.ntxbMaxSegLength.AllowZero = false;
            this.ntxbMaxSegLength.DecimalPlaces = 2;
            this.ntxbMaxSegLength.DecimalValue = new decimal(new int[] { 0x14, 0, 0, 0 });
            this.ntxbMaxSegLength.DoubleValue = 20.0;
            this.ntxbMaxSegLength.Format = "0.00";
            this.ntxbMaxSegLength.IntValue = 20;
            resources.ApplyResources(this.ntxbMaxSegLength, "ntxbMaxSegLength");
            this.ntxbMaxSegLength.MaxValue = new decimal(new int[] { -1744830464, 1364693707, -12368715, 0 });
            this.ntxbMaxSegLength.MinValue = new decimal(new int[] { 1, 0, 0, 0x10000 });
            this.ntxbMaxSegLength.Name = "ntxbMaxSegLength";
            this.ntxbMaxSegLength.ValidNumber = false;
            resources.ApplyResources(this.numDeflectionAngle, "numDeflectionAngle");
            this.numDeflectionAngle.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.numDeflectionAngle.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numDeflectionAngle.Name = "numDeflectionAngle";
            this.numDeflectionAngle.Value = new decimal(new int[] { 15, 0, 0, 0 });
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabPage1.Controls.Add(this.btnSelPolyline);
            this.tabPage1.Controls.Add(this.lblSelPolyline);
            this.tabPage1.Controls.Add(this.grpMeshAlongPath);
            this.tabPage1.Controls.Add(this.grpPolygonMesh);
            this.tabPage1.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Controls.Add(this.groupBox7);
            this.tabPage2.Controls.Add(this.chkShowGERegion);
            this.tabPage2.Controls.Add(this.chkShowGridlines);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.ntxbElevationOffset);
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.grpPolygonMesh.Controls.Add(this.btnSelAngle);
            this.grpPolygonMesh.Controls.Add(this.lblYOrigin);
            this.grpPolygonMesh.Controls.Add(this.ntxbYOrigin);
            this.grpPolygonMesh.Controls.Add(this.ntxbXOrigin);
            this.grpPolygonMesh.Controls.Add(this.lblRotation);
            this.grpPolygonMesh.Controls.Add(this.ntxbRotation);
            this.grpPolygonMesh.Controls.Add(this.lblDistBetweenCols);
            this.grpPolygonMesh.Controls.Add(this.ntxbDistBetweenCols);
            this.grpPolygonMesh.Controls.Add(this.lblDistBetweenRows);
            this.grpPolygonMesh.Controls.Add(this.ntxbDistBetweenRows);
            this.grpPolygonMesh.Controls.Add(this.lblXOrigin);
            this.grpPolygonMesh.Controls.Add(this.grpMeshOrigin);
            resources.ApplyResources(this.grpPolygonMesh, "grpPolygonMesh");
            this.grpPolygonMesh.Name = "grpPolygonMesh";
            this.grpPolygonMesh.TabStop = false;
            resources.ApplyResources(this.btnSelPolyline, "btnSelPolyline");
            this.btnSelPolyline.Name = "btnSelPolyline";
            this.btnSelPolyline.TabStop = false;
            this.btnSelPolyline.UseVisualStyleBackColor = true;
            this.btnSelPolyline.Click += new System.EventHandler(this.btnSelPolyline_Click);
            resources.ApplyResources(this.lblSelPolyline, "lblSelPolyline");
            this.lblSelPolyline.Name = "lblSelPolyline";
            resources.ApplyResources(this.grpMeshOrigin, "grpMeshOrigin");
            this.grpMeshOrigin.Controls.Add(this.btnSelectOrigin);
            this.grpMeshOrigin.Name = "grpMeshOrigin";
            this.grpMeshOrigin.TabStop = false;
            resources.ApplyResources(this.btnSelectOrigin, "btnSelectOrigin");
            this.btnSelectOrigin.Name = "btnSelectOrigin";
            this.btnSelectOrigin.TabStop = false;
            this.toolTip1.SetToolTip(this.btnSelectOrigin, resources.GetString("btnSelectOrigin.ToolTip"));
            this.btnSelectOrigin.UseVisualStyleBackColor = true;
            this.btnSelectOrigin.Click += new System.EventHandler(this.btnSelectOrigin_Click);
            resources.ApplyResources(this.grpMeshAlongPath, "grpMeshAlongPath");
            this.grpMeshAlongPath.Controls.Add(this.lblDistToLeft);
            this.grpMeshAlongPath.Controls.Add(this.ntxbDistToLeft);
            this.grpMeshAlongPath.Controls.Add(this.lblDistToRight);
            this.grpMeshAlongPath.Controls.Add(this.ntxbDistToRight);
            this.grpMeshAlongPath.Controls.Add(this.lblDistBetweenPts);
            this.grpMeshAlongPath.Controls.Add(this.ntxbDistBetweenPoints);
            this.grpMeshAlongPath.Controls.Add(this.lblDistBetweenSta);
            this.grpMeshAlongPath.Controls.Add(this.ntxbDistBetweenSta);
            this.grpMeshAlongPath.Name = "grpMeshAlongPath";
            this.grpMeshAlongPath.TabStop = false;
            resources.ApplyResources(this.lblDistToLeft, "lblDistToLeft");
            this.lblDistToLeft.Name = "lblDistToLeft";
            this.ntxbDistToLeft.AllowNegative = false;
            this.ntxbDistToLeft.AllowZero = true;
            this.ntxbDistToLeft.DecimalPlaces = 3;
            this.ntxbDistToLeft.DecimalValue = new decimal(new int[] { 0x1e, 0, 0, 0 });
            this.ntxbDistToLeft.DoubleValue = 30.0;
            this.ntxbDistToLeft.Format = "0.000";
            this.ntxbDistToLeft.IntValue = 30;
            resources.ApplyResources(this.ntxbDistToLeft, "ntxbDistToLeft");
            this.ntxbDistToLeft.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbDistToLeft.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbDistToLeft.Name = "ntxbDistToLeft";
            this.ntxbDistToLeft.ValidNumber = false;
            resources.ApplyResources(this.lblDistToRight, "lblDistToRight");
            this.lblDistToRight.Name = "lblDistToRight";
            this.ntxbDistToRight.AllowNegative = false;
            this.ntxbDistToRight.AllowZero = true;
            this.ntxbDistToRight.DecimalPlaces = 3;
            this.ntxbDistToRight.DecimalValue = new decimal(new int[] { 0x1e, 0, 0, 0 });
            this.ntxbDistToRight.DoubleValue = 30.0;
            this.ntxbDistToRight.Format = "0.000";
            this.ntxbDistToRight.IntValue = 30;
            resources.ApplyResources(this.ntxbDistToRight, "ntxbDistToRight");
            this.ntxbDistToRight.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbDistToRight.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbDistToRight.Name = "ntxbDistToRight";
            this.ntxbDistToRight.ValidNumber = false;
            resources.ApplyResources(this.lblDistBetweenPts, "lblDistBetweenPts");
            this.lblDistBetweenPts.Name = "lblDistBetweenPts";
            this.ntxbDistBetweenPoints.AllowNegative = false;
            this.ntxbDistBetweenPoints.AllowZero = false;
            this.ntxbDistBetweenPoints.DecimalPlaces = 3;
            this.ntxbDistBetweenPoints.DecimalValue = new decimal(new int[] { 5, 0, 0, 0 });
            this.ntxbDistBetweenPoints.DoubleValue = 5.0;
            this.ntxbDistBetweenPoints.Format = "0.000";
            this.ntxbDistBetweenPoints.IntValue = 5;
            resources.ApplyResources(this.ntxbDistBetweenPoints, "ntxbDistBetweenPoints");
            this.ntxbDistBetweenPoints.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbDistBetweenPoints.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbDistBetweenPoints.Name = "ntxbDistBetweenPoints";
            this.ntxbDistBetweenPoints.ValidNumber = false;
            resources.ApplyResources(this.lblDistBetweenSta, "lblDistBetweenSta");
            this.lblDistBetweenSta.Name = "lblDistBetweenSta";
            this.ntxbDistBetweenSta.AllowNegative = false;
            this.ntxbDistBetweenSta.AllowZero = false;
            this.ntxbDistBetweenSta.DecimalPlaces = 3;
            this.ntxbDistBetweenSta.DecimalValue = new decimal(new int[] { 100, 0, 0, 0 });
            this.ntxbDistBetweenSta.DoubleValue = 100.0;
            this.ntxbDistBetweenSta.Format = "0.000";
            this.ntxbDistBetweenSta.IntValue = 100;
            resources.ApplyResources(this.ntxbDistBetweenSta, "ntxbDistBetweenSta");
            this.ntxbDistBetweenSta.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbDistBetweenSta.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbDistBetweenSta.Name = "ntxbDistBetweenSta";
            this.ntxbDistBetweenSta.ValidNumber = false;
            this.ntxbYOrigin.AllowNegative = true;
            this.ntxbYOrigin.AllowZero = true;
            this.ntxbYOrigin.DecimalPlaces = 6;
            this.ntxbYOrigin.DecimalValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.ntxbYOrigin.DoubleValue = 0.0;
            this.ntxbYOrigin.Format = "0.000000";
            this.ntxbYOrigin.IntValue = 0;
            resources.ApplyResources(this.ntxbYOrigin, "ntxbYOrigin");
            this.ntxbYOrigin.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbYOrigin.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbYOrigin.Name = "ntxbYOrigin";
            this.ntxbYOrigin.ValidNumber = false;
            this.ntxbXOrigin.AllowNegative = true;
            this.ntxbXOrigin.AllowZero = true;
            this.ntxbXOrigin.DecimalPlaces = 6;
            this.ntxbXOrigin.DecimalValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.ntxbXOrigin.DoubleValue = 0.0;
            this.ntxbXOrigin.Format = "0.000000";
            this.ntxbXOrigin.IntValue = 0;
            resources.ApplyResources(this.ntxbXOrigin, "ntxbXOrigin");
            this.ntxbXOrigin.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbXOrigin.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbXOrigin.Name = "ntxbXOrigin";
            this.ntxbXOrigin.ValidNumber = false;
            this.ntxbRotation.AllowNegative = true;
            this.ntxbRotation.AllowZero = true;
            this.ntxbRotation.DecimalPlaces = 3;
            this.ntxbRotation.DecimalValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.ntxbRotation.DoubleValue = 0.0;
            this.ntxbRotation.Format = "0.000";
            this.ntxbRotation.IntValue = 0;
            resources.ApplyResources(this.ntxbRotation, "ntxbRotation");
            this.ntxbRotation.MaxValue = new decimal(new int[] { 360, 0, 0, 0 });
            this.ntxbRotation.MinValue = new decimal(new int[] { 360, 0, 0, -2147483648 });
            this.ntxbRotation.Name = "ntxbRotation";
            this.ntxbRotation.ValidNumber = false;
            this.ntxbDistBetweenCols.AllowNegative = false;
            this.ntxbDistBetweenCols.AllowZero = false;
            this.ntxbDistBetweenCols.DecimalPlaces = 3;
            this.ntxbDistBetweenCols.DecimalValue = new decimal(new int[] { 0x14, 0, 0, 0 });
            this.ntxbDistBetweenCols.DoubleValue = 20.0;
            this.ntxbDistBetweenCols.Format = "0.000";
            this.ntxbDistBetweenCols.IntValue = 20;
            resources.ApplyResources(this.ntxbDistBetweenCols, "ntxbDistBetweenCols");
            this.ntxbDistBetweenCols.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbDistBetweenCols.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbDistBetweenCols.Name = "ntxbDistBetweenCols";
            this.ntxbDistBetweenCols.ValidNumber = false;
            this.ntxbDistBetweenRows.AllowNegative = false;
            this.ntxbDistBetweenRows.AllowZero = false;
            this.ntxbDistBetweenRows.DecimalPlaces = 3;
            this.ntxbDistBetweenRows.DecimalValue = new decimal(new int[] { 0x14, 0, 0, 0 });
            this.ntxbDistBetweenRows.DoubleValue = 20.0;
            this.ntxbDistBetweenRows.Format = "0.000";
            this.ntxbDistBetweenRows.IntValue = 20;
            resources.ApplyResources(this.ntxbDistBetweenRows, "ntxbDistBetweenRows");
            this.ntxbDistBetweenRows.MaxValue = new decimal(new int[] { -577372160, 1839362084, 0, 0 });
            this.ntxbDistBetweenRows.MinValue = new decimal(new int[] { -577372160, 1839362084, 0, -2147483648 });
            this.ntxbDistBetweenRows.Name = "ntxbDistBetweenRows";
            this.ntxbDistBetweenRows.ValidNumber = false;
            resources.ApplyResources(this.lblYOrigin, "lblYOrigin");
            this.lblYOrigin.Name = "lblYOrigin";
            resources.ApplyResources(this.lblXOrigin, "lblXOrigin");
            this.lblXOrigin.Name = "lblXOrigin";
            resources.ApplyResources(this.lblRotation, "lblRotation");
            this.lblRotation.Name = "lblRotation";
            resources.ApplyResources(this.lblDistBetweenCols, "lblDistBetweenCols");
            this.lblDistBetweenCols.Name = "lblDistBetweenCols";
            resources.ApplyResources(this.lblDistBetweenRows, "lblDistBetweenRows");
            this.lblDistBetweenRows.Name = "lblDistBetweenRows";
            resources.ApplyResources(this.btnSelAngle, "btnSelAngle");
            this.btnSelAngle.Name = "btnSelAngle";
            this.btnSelAngle.TabStop = false;
            this.toolTip1.SetToolTip(this.btnSelAngle, resources.GetString("btnSelAngle.ToolTip"));
            this.btnSelAngle.UseVisualStyleBackColor = true;
            this.btnSelAngle.Click += new System.EventHandler(this.btnSelAngle_Click);
            resources.ApplyResources(this.rbtnMeshAlongPath, "rbtnMeshAlongPath");
            this.rbtnMeshAlongPath.Name = "rbtnMeshAlongPath";
            this.rbtnMeshAlongPath.UseVisualStyleBackColor = true;
            this.rbtnMeshAlongPath.CheckedChanged += new System.EventHandler(this.rbtnMeshAlongPath_CheckedChanged);
            this.rbtnMeshInsidePolygon.Checked = true;
            resources.ApplyResources(this.rbtnMeshInsidePolygon, "rbtnMeshInsidePolygon");
            this.rbtnMeshInsidePolygon.Name = "rbtnMeshInsidePolygon";
            this.rbtnMeshInsidePolygon.TabStop = true;
            this.rbtnMeshInsidePolygon.UseVisualStyleBackColor = true;
            this.rbtnMeshInsidePolygon.CheckedChanged += new System.EventHandler(this.rbtnMeshInsidePolygon_CheckedChanged);
            this.ntxbElevationOffset.AllowNegative = true;
            this.ntxbElevationOffset.AllowZero = true;
            this.ntxbElevationOffset.DecimalPlaces = 0;
            this.ntxbElevationOffset.DecimalValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.ntxbElevationOffset.DoubleValue = 0.0;
            this.ntxbElevationOffset.Format = "0.0000";
            this.ntxbElevationOffset.IntValue = 0;
            resources.ApplyResources(this.ntxbElevationOffset, "ntxbElevationOffset");
            this.ntxbElevationOffset.MaxValue = new decimal(new int[] { -1744830464, 1364693707, -12368715, 0 });
            this.ntxbElevationOffset.MinValue = new decimal(new int[] { -1744830464, 1364693707, -12368715, -2147483648 });
            this.ntxbElevationOffset.Name = "ntxbElevationOffset";
            this.ntxbElevationOffset.ValidNumber = false;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            base.Controls.Add(this.tabControl1);
            base.Controls.Add(this.btnHelp);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnAccept);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmPolygonSurfaceOptions";
            base.ShowInTaskbar = false;
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this.pbxColor)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.numDeflectionAngle)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.grpPolygonMesh.ResumeLayout(false);
            this.grpPolygonMesh.PerformLayout();
            this.grpMeshOrigin.ResumeLayout(false);
            this.grpMeshAlongPath.ResumeLayout(false);
            this.grpMeshAlongPath.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Reads the GETerrainMesh section of AppConfig.cfg in the application folder, using the
        /// same keys that SaveCurrentSettings writes. Numbers are parsed with Interface._cInfoEnUS.
        /// If a read or parse throws, the empty catch ends loading at that line. Values already
        /// read stay, and later controls keep their designer values.
        /// </summary>
        private void OnLoad_LoadPreviousSettings()
        {
            try
            {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + @"\AppConfig.cfg");
                // Setting one button of a pair to true unchecks its partner, so the later line
                // wins if both saved values are true.
                this.rbtnMeshInsidePolygon.Checked = bool.Parse((string) profile.GetValue("GETerrainMesh", "MeshCreateInsidePolygon"));
                this.rbtnMeshAlongPath.Checked = bool.Parse((string) profile.GetValue("GETerrainMesh", "MeshCreateAlongPath"));
                this.rbtnColorByLayer.Checked = bool.Parse((string) profile.GetValue("GETerrainMesh", "MeshUseLayerColor"));
                this.rbtnDefinedColor.Checked = bool.Parse((string) profile.GetValue("GETerrainMesh", "MeshUseDefinedColor"));
                // The colour is stored as three separate components, and FromArgb with three
                // arguments gives an opaque colour. A component outside 0 to 255 throws and ends
                // loading here.
                this.pbxColor.BackColor = Color.FromArgb(int.Parse((string) profile.GetValue("GETerrainMesh", "MeshDefinedColorRed")), int.Parse((string) profile.GetValue("GETerrainMesh", "MeshDefinedColorGreen")), int.Parse((string) profile.GetValue("GETerrainMesh", "MeshDefinedColorBlue")));
                this.chkShowGERegion.Checked = bool.Parse((string) profile.GetValue("GETerrainMesh", "MeshShowInGE"));
                this.chkShowGridlines.Checked = bool.Parse((string) profile.GetValue("GETerrainMesh", "MeshShowGridLinesInGE"));
                this.ntxbElevationOffset.DoubleValue = double.Parse((string) profile.GetValue("GETerrainMesh", "MeshElevationOffset"), Interface._cInfoEnUS);
                this.ntxbMaxSegLength.DoubleValue = double.Parse((string) profile.GetValue("GETerrainMesh", "DatumCurveMaxSegLength"), Interface._cInfoEnUS);
                this.numDeflectionAngle.Value = decimal.Parse((string) profile.GetValue("GETerrainMesh", "DatumCurveMaxDefAngle"), Interface._cInfoEnUS);
                this.ntxbDistBetweenRows.DoubleValue = double.Parse((string)profile.GetValue("GETerrainMesh", "DistBetweenRows"), Interface._cInfoEnUS);
                this.ntxbDistBetweenCols.DoubleValue = double.Parse((string)profile.GetValue("GETerrainMesh", "DistBetweenCols"), Interface._cInfoEnUS);
                this.ntxbRotation.DoubleValue = double.Parse((string) profile.GetValue("GETerrainMesh", "Rotation"), Interface._cInfoEnUS);
                this.ntxbXOrigin.DoubleValue = double.Parse((string) profile.GetValue("GETerrainMesh", "XOffset"), Interface._cInfoEnUS);
                this.ntxbYOrigin.DoubleValue = double.Parse((string) profile.GetValue("GETerrainMesh", "YOffset"), Interface._cInfoEnUS);
                this.ntxbDistBetweenSta.DoubleValue = double.Parse((string)profile.GetValue("GETerrainMesh", "DistBetweenSta"), Interface._cInfoEnUS);
                this.ntxbDistBetweenPoints.DoubleValue = double.Parse((string)profile.GetValue("GETerrainMesh", "DistBetweenPoints"), Interface._cInfoEnUS);
                this.ntxbDistToRight.DoubleValue = double.Parse((string)profile.GetValue("GETerrainMesh", "DistToRight"), Interface._cInfoEnUS);
                this.ntxbDistToLeft.DoubleValue = double.Parse((string)profile.GetValue("GETerrainMesh", "DistToLeft"), Interface._cInfoEnUS);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs only when Interface._messageDoc is loaded. Otherwise every caption and tool tip
        /// keeps the text applied from the form resources.
        /// </summary>
        private void OnLoad_SetCaptions()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(0xf1, "");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "");
                this.btnDefineColor.Text = Functions.GetTranslatedMessage(0x7e, "");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "");
                this.chkShowGERegion.Text = Functions.GetTranslatedMessage(0xf2, "");
                this.chkShowGridlines.Text = Functions.GetTranslatedMessage(0xf3, "");
                this.groupBox2.Text = Functions.GetTranslatedMessage(0xf4, "");
                this.groupBox3.Text = Functions.GetTranslatedMessage(0xf5, "");
                this.groupBox7.Text = Functions.GetTranslatedMessage(160, "");
                this.label12.Text = Functions.GetTranslatedMessage(0xa1, "");
                this.label3.Text = Functions.GetTranslatedMessage(0xf6, "");
                this.label4.Text = Functions.GetTranslatedMessage(0xa2, "");
                this.rbtnColorByLayer.Text = Functions.GetTranslatedMessage(0xf7, "");
                this.rbtnDefinedColor.Text = Functions.GetTranslatedMessage(0xf8, "");
                this.rbtnMeshAlongPath.Text = Functions.GetTranslatedMessage(0xf9, "");
                this.rbtnMeshInsidePolygon.Text = Functions.GetTranslatedMessage(250, "");
                this.tabPage2.Text = Functions.GetTranslatedMessage(0x2cb, "Settings");
                this.grpPolygonMesh.Text = Functions.GetTranslatedMessage(0x2cd, "Mesh inside a closed polygon");
                this.lblDistBetweenRows.Text = Functions.GetTranslatedMessage(0x2c3, "Distance between rows:");
                this.lblDistBetweenCols.Text = Functions.GetTranslatedMessage(0x2c4, "Distance between columns");
                this.lblRotation.Text = Functions.GetTranslatedMessage(650, "Rotation:");
                this.lblXOrigin.Text = Functions.GetTranslatedMessage(0x89, "X:");
                this.lblYOrigin.Text = Functions.GetTranslatedMessage(0x88, "Y:");
                this.grpMeshAlongPath.Text = Functions.GetTranslatedMessage(0x2cc, "Mesh along a path");
                this.lblDistBetweenSta.Text = Functions.GetTranslatedMessage(0x2c5, "Distance between stations:");
                this.lblDistBetweenPts.Text = Functions.GetTranslatedMessage(0x2c6, "Distance between points:");
                this.lblDistToRight.Text = Functions.GetTranslatedMessage(0x2c7, "Distance to the right:");
                this.lblDistToLeft.Text = Functions.GetTranslatedMessage(0x2c8, "Distance to the left:");
                this.lblSelPolyline.Text = Functions.GetTranslatedMessage(0x2c9, "Select polyline");
                this.grpMeshOrigin.Text = Functions.GetTranslatedMessage(0x2d1, "Mesh origin point");
                // These calls replace the tool tips that InitializeComponent set from resources.
                this.toolTip1.SetToolTip(this.btnSelAngle, Functions.GetTranslatedMessage(0x2d2, "Select rotation angle"));
                this.toolTip1.SetToolTip(this.btnSelectOrigin, Functions.GetTranslatedMessage(0x2d3, "Select origin point"));
            }
        }

        /// <summary>
        /// Either mode button changing flips both group states, so both handlers call the same
        /// method.
        /// </summary>
        private void rbtnMeshAlongPath_CheckedChanged(object sender, EventArgs e)
        {
            this.SetAppropiateControlsEnableState();
        }

        private void rbtnMeshInsidePolygon_CheckedChanged(object sender, EventArgs e)
        {
            this.SetAppropiateControlsEnableState();
        }

        /// <summary>
        /// Writes every control value back under the same keys that OnLoad_LoadPreviousSettings
        /// reads. DefineLispString has already captured these values by this point. A failure in
        /// any write is swallowed, so Accept still closes with OK and a built LispString.
        /// </summary>
        private void SaveCurrentSettings()
        {
            try
            {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + @"\AppConfig.cfg");
                profile.SetValue("GETerrainMesh", "MeshCreateInsidePolygon", this.rbtnMeshInsidePolygon.Checked);
                profile.SetValue("GETerrainMesh", "MeshCreateAlongPath", this.rbtnMeshAlongPath.Checked);
                profile.SetValue("GETerrainMesh", "MeshUseLayerColor", this.rbtnColorByLayer.Checked);
                profile.SetValue("GETerrainMesh", "MeshUseDefinedColor", this.rbtnDefinedColor.Checked);
                // The colour is split into bytes here and rebuilt with FromArgb when loading.
                profile.SetValue("GETerrainMesh", "MeshDefinedColorRed", this.pbxColor.BackColor.R);
                profile.SetValue("GETerrainMesh", "MeshDefinedColorGreen", this.pbxColor.BackColor.G);
                profile.SetValue("GETerrainMesh", "MeshDefinedColorBlue", this.pbxColor.BackColor.B);
                profile.SetValue("GETerrainMesh", "MeshShowInGE", this.chkShowGERegion.Checked);
                // The checked state is stored even while the box is disabled, so the choice
                // returns when chkShowGERegion is turned back on.
                profile.SetValue("GETerrainMesh", "MeshShowGridLinesInGE", this.chkShowGridlines.Checked);
                profile.SetValue("GETerrainMesh", "MeshElevationOffset", this.ntxbElevationOffset.DoubleValue);
                profile.SetValue("GETerrainMesh", "DatumCurveMaxSegLength", this.ntxbMaxSegLength.DoubleValue);
                profile.SetValue("GETerrainMesh", "DatumCurveMaxDefAngle", this.numDeflectionAngle.Value);
                profile.SetValue("GETerrainMesh", "DistBetweenRows", this.ntxbDistBetweenRows.DoubleValue);
                profile.SetValue("GETerrainMesh", "DistBetweenCols", this.ntxbDistBetweenCols.DoubleValue);
                profile.SetValue("GETerrainMesh", "Rotation", this.ntxbRotation.DoubleValue);
                profile.SetValue("GETerrainMesh", "XOffset", this.ntxbXOrigin.DoubleValue);
                profile.SetValue("GETerrainMesh", "YOffset", this.ntxbYOrigin.DoubleValue);
                profile.SetValue("GETerrainMesh", "DistBetweenSta", this.ntxbDistBetweenSta.DoubleValue);
                profile.SetValue("GETerrainMesh", "DistBetweenPoints", this.ntxbDistBetweenPoints.DoubleValue);
                profile.SetValue("GETerrainMesh", "DistToRight", this.ntxbDistToRight.DoubleValue);
                profile.SetValue("GETerrainMesh", "DistToLeft", this.ntxbDistToLeft.DoubleValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A disabled group disables its child controls too, so only one set of parameters can be
        /// edited. DefineLispString still sends both sets.
        /// </summary>
        private void SetAppropiateControlsEnableState()
        {
            this.grpPolygonMesh.Enabled = this.rbtnMeshInsidePolygon.Checked;
            this.grpMeshAlongPath.Enabled = this.rbtnMeshAlongPath.Checked;
        }

        /// <summary>
        /// Writes a picked point into the origin boxes, which DefineLispString then sends as the X
        /// and Y origin.
        /// </summary>
        public void SetMeshOriginPt(double x, double y)
        {
            this.ntxbXOrigin.DoubleValue = x;
            this.ntxbYOrigin.DoubleValue = y;
        }

        /// <summary>
        /// Holds the list built by DefineLispString, and is empty until Accept succeeds.
        /// </summary>
        public string LispString
        {
            get => 
                this._lispString;
        }

        public bool ClosedPolySelected
        {
            get => 
                this._closedPolySelected;
            set => 
                this._closedPolySelected = value;
        }

        public bool OpenPolySelected
        {
            get => 
                this._openPolySelected;
            set => 
                this._openPolySelected = value;
        }

        public FormAction FormAction
        {
            get => 
                this._formAction;
            set => 
                this._formAction = value;
        }

        /// <summary>
        /// Write-only. It takes radians and shows degrees, the inverse of the conversion in
        /// DefineLispString, so π/2 shows as 90.
        /// </summary>
        public double Rotation
        {
            set
            {
                this.ntxbRotation.DoubleValue = (value * 180.0) / Math.PI;
            }
        }
    }
}
