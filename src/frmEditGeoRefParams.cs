/*
 * Dialog for editing a georeference: X and Y offsets, rotation, scale factor and an EPSG code. The
 * four numbers live in NumericTextBox controls, while the code lives in m_EPSG and is shown
 * through SetEPSGID. Values enter from the caller through SetGeoRefParams, from a .dgw file, or
 * from the shared frmSelectGridDatum picker. They leave through GetGeoRefParams, the file save, or
 * the AppConfig.cfg write on Accept. Every path uses the same five-slot order: X, Y, rotation,
 * scale, EPSG.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ZALBEZO
{
    public class frmEditGeoRefParams : Form
    {
        private IContainer components;
        private Button btnSaveGeoRefParams;
        private Button btnLoadGeoRefParams;
        private Label lblRotation;
        private NumericTextBox ntxbRotation;
        private Label lblScaleFactor;
        private NumericTextBox ntxbScaleFactor;
        private Label lblYOffset;
        private NumericTextBox ntxbYOffset;
        private Label lblXOffset;
        private NumericTextBox ntxbXOffset;
        private Button btnHelp;
        private Button btnCancel;
        private Button btnAccept;
        private Label label1;
        private Label lblEPSGID;
        private Label lblEPSGDesc;
        private Button btnSelectGrid;
        /// <summary>
        /// EPSG code currently chosen; 0 means none has been picked yet, and btnAccept_Click
        /// refuses to close in that state.
        /// </summary>
        private int m_EPSG;
        /// <summary>
        /// Created once in the constructor and reused for every selection, so the picker keeps its
        /// state between openings and also supplies the description text shown in lblEPSGDesc.
        /// </summary>
        private frmSelectGridDatum frmGridSystem;
        private int m_IntHwnd = -1;

        /// <summary>
        /// InitializeComponent must run before BuildLang, since BuildLang writes to the controls it
        /// creates; the same intHwnd is passed on to the picker.
        /// </summary>
        public frmEditGeoRefParams(int intHwnd)
        {
            this.InitializeComponent();
            this.BuildLang();
            this.m_EPSG = 0;
            this.frmGridSystem = new frmSelectGridDatum(intHwnd);
            m_IntHwnd = intHwnd;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing) this.frmGridSystem.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditGeoRefParams));
            this.btnSaveGeoRefParams = new System.Windows.Forms.Button();
            this.btnLoadGeoRefParams = new System.Windows.Forms.Button();
            this.lblRotation = new System.Windows.Forms.Label();
            this.lblScaleFactor = new System.Windows.Forms.Label();
            this.lblYOffset = new System.Windows.Forms.Label();
            this.lblXOffset = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblEPSGID = new System.Windows.Forms.Label();
            this.lblEPSGDesc = new System.Windows.Forms.Label();
            this.btnSelectGrid = new System.Windows.Forms.Button();
            this.ntxbRotation = new NumericTextBox();
            this.ntxbScaleFactor = new NumericTextBox();
            this.ntxbYOffset = new NumericTextBox();
            this.ntxbXOffset = new NumericTextBox();
            this.SuspendLayout();
            // 
            // btnSaveGeoRefParams
            // 
            this.btnSaveGeoRefParams.ImeMode = ImeMode.NoControl;
            this.btnSaveGeoRefParams.Location = new System.Drawing.Point(20, 256);
            this.btnSaveGeoRefParams.Name = "btnSaveGeoRefParams";
            this.btnSaveGeoRefParams.Size = new System.Drawing.Size(266, 36);
            this.btnSaveGeoRefParams.TabIndex = 6;
            this.btnSaveGeoRefParams.Text = "Save georeference parameters to file...";
            this.btnSaveGeoRefParams.UseVisualStyleBackColor = true;
            this.btnSaveGeoRefParams.Click += new System.EventHandler(this.btnSaveGeoRefParams_Click);
            // 
            // btnLoadGeoRefParams
            // 
            this.btnLoadGeoRefParams.ImeMode = ImeMode.NoControl;
            this.btnLoadGeoRefParams.Location = new System.Drawing.Point(20, 217);
            this.btnLoadGeoRefParams.Name = "btnLoadGeoRefParams";
            this.btnLoadGeoRefParams.Size = new System.Drawing.Size(266, 36);
            this.btnLoadGeoRefParams.TabIndex = 5;
            this.btnLoadGeoRefParams.Text = "Load georefence parameters from file...";
            this.btnLoadGeoRefParams.UseVisualStyleBackColor = true;
            this.btnLoadGeoRefParams.Click += new System.EventHandler(this.btnLoadGeoRefParams_Click);
            // 
            // lblRotation
            // 
            this.lblRotation.Location = new System.Drawing.Point(22, 98);
            this.lblRotation.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRotation.Name = "lblRotation";
            this.lblRotation.Size = new System.Drawing.Size(118, 18);
            this.lblRotation.TabIndex = 36;
            this.lblRotation.Text = "Rotation:";
            this.lblRotation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblScaleFactor
            // 
            this.lblScaleFactor.Location = new System.Drawing.Point(20, 71);
            this.lblScaleFactor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblScaleFactor.Name = "lblScaleFactor";
            this.lblScaleFactor.Size = new System.Drawing.Size(121, 19);
            this.lblScaleFactor.TabIndex = 35;
            this.lblScaleFactor.Text = "Scale factor:";
            this.lblScaleFactor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblYOffset
            // 
            this.lblYOffset.Location = new System.Drawing.Point(16, 46);
            this.lblYOffset.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblYOffset.Name = "lblYOffset";
            this.lblYOffset.Size = new System.Drawing.Size(124, 17);
            this.lblYOffset.TabIndex = 34;
            this.lblYOffset.Text = "Y offset:";
            this.lblYOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblXOffset
            // 
            this.lblXOffset.Location = new System.Drawing.Point(22, 19);
            this.lblXOffset.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblXOffset.Name = "lblXOffset";
            this.lblXOffset.Size = new System.Drawing.Size(118, 20);
            this.lblXOffset.TabIndex = 33;
            this.lblXOffset.Text = "X offset:";
            this.lblXOffset.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnHelp
            // 
            this.btnHelp.ImeMode = ImeMode.NoControl;
            this.btnHelp.Location = new System.Drawing.Point(197, 300);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 26);
            this.btnHelp.TabIndex = 9;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(116, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.ImeMode = ImeMode.NoControl;
            this.btnAccept.Location = new System.Drawing.Point(30, 300);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 26);
            this.btnAccept.TabIndex = 7;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(22, 125);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 18);
            this.label1.TabIndex = 44;
            this.label1.Text = "EPSG ID:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblEPSGID
            // 
            this.lblEPSGID.AutoSize = true;
            this.lblEPSGID.Location = new System.Drawing.Point(156, 128);
            this.lblEPSGID.Name = "lblEPSGID";
            this.lblEPSGID.Size = new System.Drawing.Size(13, 13);
            this.lblEPSGID.TabIndex = 45;
            this.lblEPSGID.Text = "0";
            // 
            // lblEPSGDesc
            // 
            this.lblEPSGDesc.Location = new System.Drawing.Point(6, 151);
            this.lblEPSGDesc.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEPSGDesc.Name = "lblEPSGDesc";
            this.lblEPSGDesc.Size = new System.Drawing.Size(289, 18);
            this.lblEPSGDesc.TabIndex = 46;
            this.lblEPSGDesc.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSelectGrid
            // 
            this.btnSelectGrid.ImeMode = ImeMode.NoControl;
            this.btnSelectGrid.Location = new System.Drawing.Point(20, 178);
            this.btnSelectGrid.Name = "btnSelectGrid";
            this.btnSelectGrid.Size = new System.Drawing.Size(265, 36);
            this.btnSelectGrid.TabIndex = 4;
            this.btnSelectGrid.Text = "Select coordinate system...";
            this.btnSelectGrid.UseVisualStyleBackColor = true;
            this.btnSelectGrid.Click += new System.EventHandler(this.btnSelectGrid_Click);
            // 
            // ntxbRotation
            // 
            this.ntxbRotation.AllowNegative = true;
            this.ntxbRotation.AllowZero = true;
            this.ntxbRotation.DecimalPlaces = ((uint)(12u));
            this.ntxbRotation.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxbRotation.DoubleValue = 0D;
            this.ntxbRotation.Format = "0.000000000000";
            this.ntxbRotation.IntValue = 0;
            this.ntxbRotation.Location = new System.Drawing.Point(154, 95);
            this.ntxbRotation.Margin = new System.Windows.Forms.Padding(2);
            this.ntxbRotation.MaxValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            0});
            this.ntxbRotation.MinValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            -2147483648});
            this.ntxbRotation.Name = "ntxbRotation";
            this.ntxbRotation.Size = new System.Drawing.Size(97, 20);
            this.ntxbRotation.TabIndex = 3;
            this.ntxbRotation.Text = "0.000000000000";
            this.ntxbRotation.ValidNumber = false;
            // 
            // ntxbScaleFactor
            // 
            this.ntxbScaleFactor.AllowNegative = false;
            this.ntxbScaleFactor.AllowZero = false;
            this.ntxbScaleFactor.DecimalPlaces = ((uint)(12u));
            this.ntxbScaleFactor.DecimalValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ntxbScaleFactor.DoubleValue = 1D;
            this.ntxbScaleFactor.Format = "0.000000000000";
            this.ntxbScaleFactor.IntValue = 1;
            this.ntxbScaleFactor.Location = new System.Drawing.Point(154, 70);
            this.ntxbScaleFactor.Margin = new System.Windows.Forms.Padding(2);
            this.ntxbScaleFactor.MaxValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            0});
            this.ntxbScaleFactor.MinValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            -2147483648});
            this.ntxbScaleFactor.Name = "ntxbScaleFactor";
            this.ntxbScaleFactor.Size = new System.Drawing.Size(97, 20);
            this.ntxbScaleFactor.TabIndex = 2;
            this.ntxbScaleFactor.Text = "1.000000000000";
            this.ntxbScaleFactor.ValidNumber = false;
            // 
            // ntxbYOffset
            // 
            this.ntxbYOffset.AllowNegative = true;
            this.ntxbYOffset.AllowZero = true;
            this.ntxbYOffset.DecimalPlaces = ((uint)(6u));
            this.ntxbYOffset.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxbYOffset.DoubleValue = 0D;
            this.ntxbYOffset.Format = "0.000000";
            this.ntxbYOffset.IntValue = 0;
            this.ntxbYOffset.Location = new System.Drawing.Point(154, 45);
            this.ntxbYOffset.Margin = new System.Windows.Forms.Padding(2);
            this.ntxbYOffset.MaxValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            0});
            this.ntxbYOffset.MinValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            -2147483648});
            this.ntxbYOffset.Name = "ntxbYOffset";
            this.ntxbYOffset.Size = new System.Drawing.Size(97, 20);
            this.ntxbYOffset.TabIndex = 1;
            this.ntxbYOffset.Text = "0.000000";
            this.ntxbYOffset.ValidNumber = false;
            // 
            // ntxbXOffset
            // 
            this.ntxbXOffset.AllowNegative = true;
            this.ntxbXOffset.AllowZero = true;
            this.ntxbXOffset.DecimalPlaces = ((uint)(6u));
            this.ntxbXOffset.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxbXOffset.DoubleValue = 0D;
            this.ntxbXOffset.Format = "0.000000";
            this.ntxbXOffset.IntValue = 0;
            this.ntxbXOffset.Location = new System.Drawing.Point(154, 20);
            this.ntxbXOffset.Margin = new System.Windows.Forms.Padding(2);
            this.ntxbXOffset.MaxValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            0});
            this.ntxbXOffset.MinValue = new decimal(new int[] {
            -577372160,
            1839362084,
            0,
            -2147483648});
            this.ntxbXOffset.Name = "ntxbXOffset";
            this.ntxbXOffset.Size = new System.Drawing.Size(97, 20);
            this.ntxbXOffset.TabIndex = 0;
            this.ntxbXOffset.Text = "0.000000";
            this.ntxbXOffset.ValidNumber = false;
            // 
            // frmEditGeoRefParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(304, 336);
            this.Controls.Add(this.btnSelectGrid);
            this.Controls.Add(this.lblEPSGDesc);
            this.Controls.Add(this.lblEPSGID);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnSaveGeoRefParams);
            this.Controls.Add(this.btnLoadGeoRefParams);
            this.Controls.Add(this.lblRotation);
            this.Controls.Add(this.ntxbRotation);
            this.Controls.Add(this.lblScaleFactor);
            this.Controls.Add(this.ntxbScaleFactor);
            this.Controls.Add(this.lblYOffset);
            this.Controls.Add(this.ntxbYOffset);
            this.Controls.Add(this.lblXOffset);
            this.Controls.Add(this.ntxbXOffset);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditGeoRefParams";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit georeference parameters";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Accept checks only that an EPSG code is set; the numeric fields are taken as they stand.
        /// The settings are written before DialogResult is set to OK, so a caller reading the
        /// settings after an OK result sees the values just accepted.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (this.m_EPSG == 0)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(0x2d4, "Please select a coordinate system before closing this form."), "CAD-Earth Message", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                this.SaveGeoRefToConfig();
                this.DialogResult = DialogResult.OK;
                base.Close();
            }
        }

        /// <summary>
        /// Returns a new array on each call, in the slot order used by SetGeoRefParams and the file
        /// save; the EPSG code is stored as a double in slot 4.
        /// </summary>
        public double[] GetGeoRefParams()
        {
            double[] arrayParams = new double[5];
            arrayParams[0] = this.ntxbXOffset.DoubleValue;
            arrayParams[1] = this.ntxbYOffset.DoubleValue;
            arrayParams[2] = this.ntxbRotation.DoubleValue;
            arrayParams[3] = this.ntxbScaleFactor.DoubleValue;
            arrayParams[4] = this.m_EPSG;
            return arrayParams;
        }

        /// <summary>
        /// Replaces the designer texts only when Interface._messageDoc is non-null; otherwise the
        /// English texts set in InitializeComponent stay.
        /// </summary>
        private void BuildLang()
        {
            if (Interface._messageDoc != null)
            {
                //  Form Title
                this.Text = Functions.GetTranslatedMessage(0x2ba, "Edit georeference parameters");
                
                //  Labels
                this.lblXOffset.Text = Functions.GetTranslatedMessage(0x286, "X offset:");
                this.lblYOffset.Text = Functions.GetTranslatedMessage(0x287, "Y offset:");
                this.lblScaleFactor.Text = Functions.GetTranslatedMessage(0x288, "Scale factor:");
                this.lblRotation.Text = Functions.GetTranslatedMessage(0x28a, "Rotation:");

                //  Buttons
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(0xfd, "Help");
                this.btnLoadGeoRefParams.Text = Functions.GetTranslatedMessage(0x293, "Load georeference parameters from file...");
                this.btnSaveGeoRefParams.Text = Functions.GetTranslatedMessage(0x294, "Save georeference parameters to file...");
                this.btnSelectGrid.Text = Functions.GetTranslatedMessage(0x70, "Select coordinate system...");
            }
        }

        /// <summary>
        /// Writes the four numeric fields under the GeorefParams section of AppConfig.cfg in the
        /// application folder. The EPSG code is not written here, and any exception is caught and
        /// ignored, so Accept still closes even when the write fails.
        /// </summary>
        private void SaveGeoRefToConfig()
        {
            try
            {
                AMS.Profile.Profile xml = new AMS.Profile.Xml(Functions.GetAppPath() + @"\AppConfig.cfg");
                xml.SetValue("GeorefParams", "XOffset", this.ntxbXOffset.DoubleValue);
                xml.SetValue("GeorefParams", "YOffset", this.ntxbYOffset.DoubleValue);
                xml.SetValue("GeorefParams", "Rotation", this.ntxbRotation.DoubleValue);
                xml.SetValue("GeorefParams", "ScaleFactor", this.ntxbScaleFactor.DoubleValue);
                return;
            }
            catch (Exception)
            {
                return;
            }
        }

        //////////////////////////////////////////////////////////////////////////
        // Method:
        //      btnSaveGeoRefParams_Click
        // Description:
        //      Saves georeferencing parameters to a file.
        //////////////////////////////////////////////////////////////////////////
        private void btnSaveGeoRefParams_Click(object sender, EventArgs e)
        {
            // Built in the same order as GetGeoRefParams, so a saved file can be read back by
            // btnLoadGeoRefParams_Click.
            double[] arrFileLines = new double[5];
            arrFileLines[0] = this.ntxbXOffset.DoubleValue;
            arrFileLines[1] = this.ntxbYOffset.DoubleValue;
            arrFileLines[2] = this.ntxbRotation.DoubleValue;
            arrFileLines[3] = this.ntxbScaleFactor.DoubleValue;
            arrFileLines[4] = this.m_EPSG;
            Functions.SaveGeoRefParams(arrFileLines);
        }

        //////////////////////////////////////////////////////////////////////////
        // Method:
        //      btnLoadGeoRefParams_Click
        // Description:
        //      Loads georeferencing parameters from a file.
        //////////////////////////////////////////////////////////////////////////
        private void btnLoadGeoRefParams_Click(object sender, EventArgs e)
        {
            OpenFileDialog frm_dialog = new OpenFileDialog();
            frm_dialog.Title = Functions.GetTranslatedMessage(0x296, "Load georeference parameters");
            frm_dialog.FileName = "";
            frm_dialog.Filter = Functions.GetTranslatedMessage(0x297, "DGW file") + "|*.dgw";
            frm_dialog.FilterIndex = 1;
            if (frm_dialog.ShowDialog(this) == DialogResult.OK)
            {
                string[] lines;
                double d;
                double[] geoParams = new double[5];
                // Only the first five lines are read; any later lines are ignored, and a file
                // shorter than five lines is rejected before any field changes.
                lines = File.ReadAllLines(frm_dialog.FileName);
                if (lines.Length<5)
                {
                    MessageBox.Show(Functions.GetTranslatedMessage(0x299, "Invalid geoparameter file."), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                // Each line is parsed with the current culture. The first line that fails shows
                // the error and returns before SetGeoRefParams runs, so the form keeps its old
                // values and a file is never half applied.
                for (int i = 0; i<5; i++)
                {
                    if (!double.TryParse(lines[i], out d))
                    {
                        MessageBox.Show(Functions.GetTranslatedMessage(0x299, "Invalid geoparameter file."), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    geoParams[i] = d;
                }
                this.SetGeoRefParams(geoParams);
            }
        }

        /// <summary>
        /// A null array, or one shorter than five, leaves the form unchanged without any message.
        /// Slot 4 is truncated to an int: for example, 12345.0 becomes 12345 and 2.9 becomes 2.
        /// </summary>
        public void SetGeoRefParams(double[] geoparams)
        {
            if (geoparams != null && geoparams.Length >= 5)
            {
                this.ntxbXOffset.DoubleValue = geoparams[0];
                this.ntxbYOffset.DoubleValue = geoparams[1];
                this.ntxbRotation.DoubleValue = geoparams[2];
                this.ntxbScaleFactor.DoubleValue = geoparams[3];
                this.m_EPSG = (int)geoparams[4];
                // Refreshes both EPSG labels; m_EPSG is assigned again inside SetEPSGID.
                this.SetEPSGID(this.m_EPSG);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// Keeps the field and the two labels in step, so the Accept check and the displayed code
        /// always agree.
        /// </summary>
        private void SetEPSGID(int intEPSG)
        {
            this.m_EPSG = intEPSG;
            this.lblEPSGID.Text = this.m_EPSG.ToString();
            this.lblEPSGDesc.Text = this.frmGridSystem.GetEPSGDescription(this.m_EPSG);
        }

        private void btnSelectGrid_Click(object sender, EventArgs e)
        {
            // The picker's DialogResult is read after it closes. If it is cancelled, the current
            // code and labels stay as they were.
            this.frmGridSystem.ShowDialog(this);
            if (this.frmGridSystem.DialogResult == DialogResult.OK)
            {
                this.SetEPSGID(this.frmGridSystem.m_EPSG);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens help topic 310 through the shared help provider's namespace.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "310");
        }
    }
}
