/*
 * Georeferences the drawing by two points. Each point is picked in the drawing: its pick button
 * records the pick in FormAction and hides the form, the host passes the point back through
 * SetFirstPtCoords or SetSecondPtCoords and shows the form again. The user types the grid
 * coordinates of both points; the coordinate system is the saved GridDatum choice of
 * AppConfig.cfg, or another one picked through frmSelectGridDatum. Accept computes origin,
 * rotation and scale so that grid = origin + scale * R(rotation) * drawing for both points, and
 * returns them with the EPSG code in LispString.
 */
using System;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Georeference parameters from two drawing points and their grid coordinates.
    /// </summary>
    public class frmGeoRefDwgPts : Form
    {
        /// <summary>
        /// The host drives this form in a loop. It shows the form, reads FormAction once the form
        /// is hidden, lets the user pick a point, passes it in through SetFirstPtCoords or
        /// SetSecondPtCoords, and shows the form again. Drawing points, grid entries and the
        /// coordinate system persist across these hide and show cycles. They are read together only
        /// when Accept is pressed. Accept then writes LispString as the form's one output besides
        /// DialogResult.
        /// </summary>
        private GroupBox grpFirstPt;
        private Button btnPickFirstPt;
        private Label lblFirstDwgPt;
        private Label lblFirstX;
        private NumericTextBox ntxbFirstX;
        private Label lblFirstY;
        private NumericTextBox ntxbFirstY;
        private GroupBox grpSecondPt;
        private Button btnPickSecondPt;
        private Label lblSecondDwgPt;
        private Label lblSecondX;
        private NumericTextBox ntxbSecondX;
        private Label lblSecondY;
        private NumericTextBox ntxbSecondY;
        private GroupBox grpCoordSystem;
        private Button btnSelectGrid;
        private Label lblGrid;
        private Button btnAccept;
        private Button btnCancel;
        /// <summary>
        /// The two points picked in the drawing; both start at 0,0, so Accept refuses until two
        /// different points are picked.
        /// </summary>
        private CPointXY _firstDwgPt = new CPointXY(0, 0);
        private CPointXY _secondDwgPt = new CPointXY(0, 0);
        /// <summary>
        /// EPSG code of the coordinate system; 0 while none is saved or picked, and Accept then
        /// refuses.
        /// </summary>
        private int m_EPSG;
        /// <summary>
        /// These two are used only to build the lblGrid caption. They come from the config file or
        /// from the picker.
        /// </summary>
        private string m_gridName;
        private string m_countryName;
        /// <summary>
        /// The pick the host is asked for; Accept and Cancel reset it to None.
        /// </summary>
        private FormAction _formAction;
        /// <summary>
        /// "(x y rotation scale epsg)", written by Accept only.
        /// </summary>
        private string _lispString = "";

        public frmGeoRefDwgPts()
        {
            this.InitializeComponent();
            this.BuildLang();
            // This runs after InitializeComponent because it writes lblGrid.
            this.LoadGridDatum();
        }

        /// <summary>
        /// Cancel has both a DialogResult and a click handler. Because it is the CancelButton, Esc
        /// also runs btnCancel_Click and resets FormAction.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpFirstPt = new System.Windows.Forms.GroupBox();
            this.btnPickFirstPt = new System.Windows.Forms.Button();
            this.lblFirstDwgPt = new System.Windows.Forms.Label();
            this.lblFirstX = new System.Windows.Forms.Label();
            this.ntxbFirstX = new NumericTextBox();
            this.lblFirstY = new System.Windows.Forms.Label();
            this.ntxbFirstY = new NumericTextBox();
            this.grpSecondPt = new System.Windows.Forms.GroupBox();
            this.btnPickSecondPt = new System.Windows.Forms.Button();
            this.lblSecondDwgPt = new System.Windows.Forms.Label();
            this.lblSecondX = new System.Windows.Forms.Label();
            this.ntxbSecondX = new NumericTextBox();
            this.lblSecondY = new System.Windows.Forms.Label();
            this.ntxbSecondY = new NumericTextBox();
            this.grpCoordSystem = new System.Windows.Forms.GroupBox();
            this.btnSelectGrid = new System.Windows.Forms.Button();
            this.lblGrid = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpFirstPt.SuspendLayout();
            this.grpSecondPt.SuspendLayout();
            this.grpCoordSystem.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpFirstPt
            // 
            this.grpFirstPt.Controls.Add(this.btnPickFirstPt);
            this.grpFirstPt.Controls.Add(this.lblFirstDwgPt);
            this.grpFirstPt.Controls.Add(this.lblFirstX);
            this.grpFirstPt.Controls.Add(this.ntxbFirstX);
            this.grpFirstPt.Controls.Add(this.lblFirstY);
            this.grpFirstPt.Controls.Add(this.ntxbFirstY);
            this.grpFirstPt.Location = new System.Drawing.Point(12, 12);
            this.grpFirstPt.Name = "grpFirstPt";
            this.grpFirstPt.Size = new System.Drawing.Size(306, 84);
            this.grpFirstPt.TabIndex = 0;
            this.grpFirstPt.TabStop = false;
            this.grpFirstPt.Text = "First point";
            // 
            // btnPickFirstPt
            // 
            this.btnPickFirstPt.Location = new System.Drawing.Point(10, 19);
            this.btnPickFirstPt.Name = "btnPickFirstPt";
            this.btnPickFirstPt.Size = new System.Drawing.Size(130, 26);
            this.btnPickFirstPt.TabIndex = 0;
            this.btnPickFirstPt.Text = "Pick in drawing <";
            this.btnPickFirstPt.UseVisualStyleBackColor = true;
            this.btnPickFirstPt.Click += new System.EventHandler(this.btnPickFirstPt_Click);
            // 
            // lblFirstDwgPt
            // 
            this.lblFirstDwgPt.Location = new System.Drawing.Point(146, 19);
            this.lblFirstDwgPt.Name = "lblFirstDwgPt";
            this.lblFirstDwgPt.Size = new System.Drawing.Size(150, 26);
            this.lblFirstDwgPt.TabIndex = 5;
            this.lblFirstDwgPt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFirstX
            // 
            this.lblFirstX.Location = new System.Drawing.Point(6, 53);
            this.lblFirstX.Name = "lblFirstX";
            this.lblFirstX.Size = new System.Drawing.Size(48, 20);
            this.lblFirstX.TabIndex = 3;
            this.lblFirstX.Text = "Grid X:";
            this.lblFirstX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbFirstX
            // 
            this.ntxbFirstX.DecimalPlaces = ((uint)(4u));
            this.ntxbFirstX.Format = "0.0000";
            this.ntxbFirstX.Location = new System.Drawing.Point(56, 53);
            this.ntxbFirstX.Name = "ntxbFirstX";
            this.ntxbFirstX.Size = new System.Drawing.Size(96, 20);
            this.ntxbFirstX.TabIndex = 1;
            // 
            // lblFirstY
            // 
            this.lblFirstY.Location = new System.Drawing.Point(154, 53);
            this.lblFirstY.Name = "lblFirstY";
            this.lblFirstY.Size = new System.Drawing.Size(42, 20);
            this.lblFirstY.TabIndex = 4;
            this.lblFirstY.Text = "Y:";
            this.lblFirstY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbFirstY
            // 
            this.ntxbFirstY.DecimalPlaces = ((uint)(4u));
            this.ntxbFirstY.Format = "0.0000";
            this.ntxbFirstY.Location = new System.Drawing.Point(200, 53);
            this.ntxbFirstY.Name = "ntxbFirstY";
            this.ntxbFirstY.Size = new System.Drawing.Size(96, 20);
            this.ntxbFirstY.TabIndex = 2;
            // 
            // grpSecondPt
            // 
            this.grpSecondPt.Controls.Add(this.btnPickSecondPt);
            this.grpSecondPt.Controls.Add(this.lblSecondDwgPt);
            this.grpSecondPt.Controls.Add(this.lblSecondX);
            this.grpSecondPt.Controls.Add(this.ntxbSecondX);
            this.grpSecondPt.Controls.Add(this.lblSecondY);
            this.grpSecondPt.Controls.Add(this.ntxbSecondY);
            this.grpSecondPt.Location = new System.Drawing.Point(12, 104);
            this.grpSecondPt.Name = "grpSecondPt";
            this.grpSecondPt.Size = new System.Drawing.Size(306, 84);
            this.grpSecondPt.TabIndex = 1;
            this.grpSecondPt.TabStop = false;
            this.grpSecondPt.Text = "Second point";
            // 
            // btnPickSecondPt
            // 
            this.btnPickSecondPt.Location = new System.Drawing.Point(10, 19);
            this.btnPickSecondPt.Name = "btnPickSecondPt";
            this.btnPickSecondPt.Size = new System.Drawing.Size(130, 26);
            this.btnPickSecondPt.TabIndex = 0;
            this.btnPickSecondPt.Text = "Pick in drawing <";
            this.btnPickSecondPt.UseVisualStyleBackColor = true;
            this.btnPickSecondPt.Click += new System.EventHandler(this.btnPickSecondPt_Click);
            // 
            // lblSecondDwgPt
            // 
            this.lblSecondDwgPt.Location = new System.Drawing.Point(146, 19);
            this.lblSecondDwgPt.Name = "lblSecondDwgPt";
            this.lblSecondDwgPt.Size = new System.Drawing.Size(150, 26);
            this.lblSecondDwgPt.TabIndex = 5;
            this.lblSecondDwgPt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSecondX
            // 
            this.lblSecondX.Location = new System.Drawing.Point(6, 53);
            this.lblSecondX.Name = "lblSecondX";
            this.lblSecondX.Size = new System.Drawing.Size(48, 20);
            this.lblSecondX.TabIndex = 3;
            this.lblSecondX.Text = "Grid X:";
            this.lblSecondX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbSecondX
            // 
            this.ntxbSecondX.DecimalPlaces = ((uint)(4u));
            this.ntxbSecondX.Format = "0.0000";
            this.ntxbSecondX.Location = new System.Drawing.Point(56, 53);
            this.ntxbSecondX.Name = "ntxbSecondX";
            this.ntxbSecondX.Size = new System.Drawing.Size(96, 20);
            this.ntxbSecondX.TabIndex = 1;
            // 
            // lblSecondY
            // 
            this.lblSecondY.Location = new System.Drawing.Point(154, 53);
            this.lblSecondY.Name = "lblSecondY";
            this.lblSecondY.Size = new System.Drawing.Size(42, 20);
            this.lblSecondY.TabIndex = 4;
            this.lblSecondY.Text = "Y:";
            this.lblSecondY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbSecondY
            // 
            this.ntxbSecondY.DecimalPlaces = ((uint)(4u));
            this.ntxbSecondY.Format = "0.0000";
            this.ntxbSecondY.Location = new System.Drawing.Point(200, 53);
            this.ntxbSecondY.Name = "ntxbSecondY";
            this.ntxbSecondY.Size = new System.Drawing.Size(96, 20);
            this.ntxbSecondY.TabIndex = 2;
            // 
            // grpCoordSystem
            // 
            this.grpCoordSystem.Controls.Add(this.btnSelectGrid);
            this.grpCoordSystem.Controls.Add(this.lblGrid);
            this.grpCoordSystem.Location = new System.Drawing.Point(12, 196);
            this.grpCoordSystem.Name = "grpCoordSystem";
            this.grpCoordSystem.Size = new System.Drawing.Size(306, 76);
            this.grpCoordSystem.TabIndex = 2;
            this.grpCoordSystem.TabStop = false;
            this.grpCoordSystem.Text = "Coordinate system";
            // 
            // btnSelectGrid
            // 
            this.btnSelectGrid.Location = new System.Drawing.Point(10, 19);
            this.btnSelectGrid.Name = "btnSelectGrid";
            this.btnSelectGrid.Size = new System.Drawing.Size(286, 26);
            this.btnSelectGrid.TabIndex = 0;
            this.btnSelectGrid.Text = "Select coordinate system...";
            this.btnSelectGrid.UseVisualStyleBackColor = true;
            this.btnSelectGrid.Click += new System.EventHandler(this.btnSelectGrid_Click);
            // 
            // lblGrid
            // 
            this.lblGrid.Location = new System.Drawing.Point(10, 48);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(286, 22);
            this.lblGrid.TabIndex = 1;
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(150, 282);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(80, 26);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(238, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmGeoRefDwgPts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 320);
            this.Controls.Add(this.grpFirstPt);
            this.Controls.Add(this.grpSecondPt);
            this.Controls.Add(this.grpCoordSystem);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeoRefDwgPts";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Georeference drawing by two points";
            this.grpFirstPt.ResumeLayout(false);
            this.grpFirstPt.PerformLayout();
            this.grpSecondPt.ResumeLayout(false);
            this.grpSecondPt.PerformLayout();
            this.grpCoordSystem.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void BuildLang()
        {
            // Without a message document, the designer's English texts stay.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1403, "Georeference drawing by two points");
                this.grpFirstPt.Text = Functions.GetTranslatedMessage(1404, "First point");
                this.grpSecondPt.Text = Functions.GetTranslatedMessage(1405, "Second point");
                this.btnPickFirstPt.Text = Functions.GetTranslatedMessage(1406, "Pick in drawing <");
                this.btnPickSecondPt.Text = Functions.GetTranslatedMessage(1406, "Pick in drawing <");
                this.lblFirstX.Text = Functions.GetTranslatedMessage(1407, "Grid X:");
                this.lblSecondX.Text = Functions.GetTranslatedMessage(1407, "Grid X:");
                this.grpCoordSystem.Text = Functions.GetTranslatedMessage(132, "Coordinate system");
                this.btnSelectGrid.Text = Functions.GetTranslatedMessage(112, "Select coordinate system...");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// Reads the GridDatum choice that frmSelectGridDatum and frmGeoRefDWGCoord save; a missing
        /// or unreadable code leaves m_EPSG 0.
        /// </summary>
        private void LoadGridDatum()
        {
            try
            {
                // Any exception is swallowed. A missing file or GridDatum key makes int.Parse fail
                // first, so the names are not read either and lblGrid stays empty with m_EPSG 0.
                AMS.Profile.Profile profConfig = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                this.m_EPSG = int.Parse((string)profConfig.GetValue("GridDatum", "EPSG"));
                this.m_gridName = (string)profConfig.GetValue("GridDatum", "GridName");
                this.m_countryName = (string)profConfig.GetValue("GridDatum", "CountryName");
                this.lblGrid.Text = this.m_countryName + ", " + this.m_gridName;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Empty unless Accept passed its checks.
        /// </summary>
        public string LispString
        {
            get { return this._lispString; }
        }

        /// <summary>
        /// The setter is public, so the host can clear a pick it has handled.
        /// </summary>
        public FormAction FormAction
        {
            get { return this._formAction; }
            set { this._formAction = value; }
        }

        public void SetFirstPtCoords(double x, double y)
        {
            this._firstDwgPt = new CPointXY(x, y);
            // The label rounds to four decimals, but the point keeps full precision for Accept.
            this.lblFirstDwgPt.Text = x.ToString("0.0000") + ", " + y.ToString("0.0000");
        }

        public void SetSecondPtCoords(double x, double y)
        {
            this._secondDwgPt = new CPointXY(x, y);
            this.lblSecondDwgPt.Text = x.ToString("0.0000") + ", " + y.ToString("0.0000");
        }

        /// <summary>
        /// Hiding keeps the form and its entries for the host's next call.
        /// </summary>
        private void btnPickFirstPt_Click(object sender, EventArgs e)
        {
            this.FormAction = FormAction.SelectFirstPt;
            // FormAction stays SelectFirstPt until Accept or Cancel resets it; the host uses it to
            // tell a pick from a real close.
            this.DialogResult = DialogResult.None;
            base.Visible = false;
        }

        private void btnPickSecondPt_Click(object sender, EventArgs e)
        {
            this.FormAction = FormAction.SelectSecondPt;
            this.DialogResult = DialogResult.None;
            base.Visible = false;
        }

        private void btnSelectGrid_Click(object sender, EventArgs e)
        {
            // A cancelled picker keeps the previous choice.
            frmSelectGridDatum frm = new frmSelectGridDatum(-1);
            frm.ShowDialog(this);
            // On OK, all three values are replaced together, so the label always matches m_EPSG.
            if (frm.DialogResult == DialogResult.OK)
            {
                this.m_EPSG = frm.m_EPSG;
                this.m_gridName = frm.m_gridName;
                this.m_countryName = frm.m_countryName;
                this.lblGrid.Text = this.m_countryName + ", " + this.m_gridName;
            }
        }

        /// <summary>
        /// Scale is the ratio of the grid distance to the drawing distance, rotation the angle
        /// from the drawing direction to the grid direction, and the origin puts the first point
        /// on its grid coordinates; the second then falls on its own. Coincident drawing or grid
        /// points, or no coordinate system, are refused and the form stays open.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            CPointXY firstGridPt = new CPointXY(this.ntxbFirstX.DoubleValue, this.ntxbFirstY.DoubleValue);
            CPointXY secondGridPt = new CPointXY(this.ntxbSecondX.DoubleValue, this.ntxbSecondY.DoubleValue);
            // The vector runs from the first to the second drawing point; gridVec does the same on
            // the grid.
            CVectorXY dwgVec = this._secondDwgPt - this._firstDwgPt;
            CVectorXY gridVec = secondGridPt - firstGridPt;

            // Only exactly equal points are refused. Points a tiny distance apart pass and give an
            // extreme scale or rotation.
            if ((dwgVec.X == 0 && dwgVec.Y == 0) || (gridVec.X == 0 && gridVec.Y == 0))
            {
                MessageBox.Show(Functions.GetTranslatedMessage(1408, "The two points must not coincide."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The coincidence check comes first, so a user with both problems sees that message
            // first.
            if (this.m_EPSG == 0)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(0x2d4, "Please select a coordinate system before closing this form."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Example: drawing points (0,0) and (10,0), grid points (100,200) and (100,220). Then
            // dwgVec is (10,0) and gridVec is (0,20), so the scale is 20/10 = 2.
            double scale = Math.Sqrt(gridVec.X * gridVec.X + gridVec.Y * gridVec.Y) /
                           Math.Sqrt(dwgVec.X * dwgVec.X + dwgVec.Y * dwgVec.Y);
            // In the example, rotation = atan2(20,0) − atan2(0,10) = π/2 − 0 = π/2. As a
            // difference of two atan2 values, it can lie anywhere in (−2π, 2π) and is not
            // normalized.
            double rotation = Math.Atan2(gridVec.Y, gridVec.X) - Math.Atan2(dwgVec.Y, dwgVec.X);
            // The first drawing point, rotated and scaled, is subtracted from its grid point. In
            // the example the first drawing point is (0,0), so the origin is (100,200).
            CPointXY origin = firstGridPt - new CVectorXY(this._firstDwgPt.X, this._firstDwgPt.Y).Rotate(rotation) * scale;

            // (origin x, origin y, rotation in radians, scale, EPSG), the order CE_SetGeoRefParams takes.
            this._lispString = "(" + origin.X.ToString(Interface._cInfoEnUS) + " " +
                               origin.Y.ToString(Interface._cInfoEnUS) + " " +
                               rotation.ToString(Interface._cInfoEnUS) + " " +
                               scale.ToString(Interface._cInfoEnUS) + " " +
                               this.m_EPSG.ToString(Interface._cInfoEnUS) + ")";

            // Clearing FormAction tells the host loop that no pick is pending.
            this.FormAction = FormAction.None;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // _lispString is written only by Accept, which also closes the form, so it is still
            // empty here.
            this.FormAction = FormAction.None;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
