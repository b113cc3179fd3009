namespace ZALBEZO
{
    partial class frmGeoRefDWGCoord
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox grpCoordSystem;
        private System.Windows.Forms.Button btnSelectGrid;
        private System.Windows.Forms.Label lblGrid;
        private System.Windows.Forms.NumericUpDown numUTMZone;
        private System.Windows.Forms.Button btnZoneUTMCalc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox grpUnits;
        private System.Windows.Forms.RadioButton rbtnUnitsFeet;
        private System.Windows.Forms.RadioButton rbtnUnitsMeters;
        private System.Windows.Forms.GroupBox grpHemisphere;
        private System.Windows.Forms.RadioButton rbtnSouthHem;
        private System.Windows.Forms.RadioButton rbtnNorthHem;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnSaveGeoRefParams;

        private int m_EPSG;
        private string m_gridName;
        private string m_countryName;
        private int m_intHwnd = -1;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGeoRefDWGCoord));

            this.grpCoordSystem = new System.Windows.Forms.GroupBox();
            this.btnSelectGrid = new System.Windows.Forms.Button();
            this.lblGrid = new System.Windows.Forms.Label();
            this.numUTMZone = new System.Windows.Forms.NumericUpDown();
            this.btnZoneUTMCalc = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.rbtnUnitsFeet = new System.Windows.Forms.RadioButton();
            this.rbtnUnitsMeters = new System.Windows.Forms.RadioButton();
            this.grpHemisphere = new System.Windows.Forms.GroupBox();
            this.rbtnSouthHem = new System.Windows.Forms.RadioButton();
            this.rbtnNorthHem = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnSaveGeoRefParams = new System.Windows.Forms.Button();

            this.grpCoordSystem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUTMZone)).BeginInit();
            this.grpUnits.SuspendLayout();
            this.grpHemisphere.SuspendLayout();
            this.SuspendLayout();

            // 
            // grpCoordSystem
            //
            this.grpCoordSystem.Controls.Add(this.btnSelectGrid);
            this.grpCoordSystem.Controls.Add(this.lblGrid);
            this.grpCoordSystem.Controls.Add(this.numUTMZone);
            this.grpCoordSystem.Controls.Add(this.btnZoneUTMCalc);
            this.grpCoordSystem.Controls.Add(this.label2);
            this.grpCoordSystem.Location = new System.Drawing.Point(28, 11);
            this.grpCoordSystem.Name = "grpCoordSystem";
            this.grpCoordSystem.Size = new System.Drawing.Size(289, 103);
            this.grpCoordSystem.TabIndex = 42;
            this.grpCoordSystem.TabStop = false;
            this.grpCoordSystem.Text = "Coordinate system";
            // 
            // btnSelectGrid
            //
            this.btnSelectGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSelectGrid.Location = new System.Drawing.Point(12, 43);
            this.btnSelectGrid.Name = "btnSelectGrid";
            this.btnSelectGrid.Size = new System.Drawing.Size(264, 26);
            this.btnSelectGrid.TabIndex = 2;
            this.btnSelectGrid.Text = "Select coordinate system...";
            this.btnSelectGrid.UseVisualStyleBackColor = true;
            this.btnSelectGrid.Click += new System.EventHandler(this.btnSelectGrid_Click);
            // 
            // lblGrid
            //
            this.lblGrid.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblGrid.Location = new System.Drawing.Point(9, 71);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(274, 26);
            this.lblGrid.TabIndex = 25;
            this.lblGrid.Text = "label3";
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numUTMZone
            //
            this.numUTMZone.Location = new System.Drawing.Point(93, 16);
            this.numUTMZone.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.numUTMZone.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numUTMZone.Name = "numUTMZone";
            this.numUTMZone.Size = new System.Drawing.Size(38, 20);
            this.numUTMZone.TabIndex = 0;
            this.numUTMZone.Value = new decimal(new int[] { 14, 0, 0, 0 });
            this.numUTMZone.ValueChanged += new System.EventHandler(this.numUTMZone_ValueChanged);
            // 
            // btnZoneUTMCalc
            //
            this.btnZoneUTMCalc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnZoneUTMCalc.Location = new System.Drawing.Point(146, 13);
            this.btnZoneUTMCalc.Name = "btnZoneUTMCalc";
            this.btnZoneUTMCalc.Size = new System.Drawing.Size(130, 26);
            this.btnZoneUTMCalc.TabIndex = 1;
            this.btnZoneUTMCalc.Text = "Calculate UTM zone...";
            this.btnZoneUTMCalc.UseVisualStyleBackColor = true;
            this.btnZoneUTMCalc.Click += new System.EventHandler(this.btnZoneUTMCalc_Click);
            // 
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(24, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "UTM zone:";
            // 
            // grpUnits
            //
            this.grpUnits.Controls.Add(this.rbtnUnitsFeet);
            this.grpUnits.Controls.Add(this.rbtnUnitsMeters);
            this.grpUnits.Location = new System.Drawing.Point(26, 167);
            this.grpUnits.Name = "grpUnits";
            this.grpUnits.Size = new System.Drawing.Size(290, 45);
            this.grpUnits.TabIndex = 40;
            this.grpUnits.TabStop = false;
            this.grpUnits.Text = "Units";
            // 
            // rbtnUnitsFeet
            //
            this.rbtnUnitsFeet.AutoSize = true;
            this.rbtnUnitsFeet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnUnitsFeet.Location = new System.Drawing.Point(158, 19);
            this.rbtnUnitsFeet.Name = "rbtnUnitsFeet";
            this.rbtnUnitsFeet.Size = new System.Drawing.Size(46, 17);
            this.rbtnUnitsFeet.TabIndex = 1;
            this.rbtnUnitsFeet.Text = "Feet";
            this.rbtnUnitsFeet.UseVisualStyleBackColor = true;
            // 
            // rbtnUnitsMeters
            //
            this.rbtnUnitsMeters.AutoSize = true;
            this.rbtnUnitsMeters.Checked = true;
            this.rbtnUnitsMeters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnUnitsMeters.Location = new System.Drawing.Point(37, 19);
            this.rbtnUnitsMeters.Name = "rbtnUnitsMeters";
            this.rbtnUnitsMeters.Size = new System.Drawing.Size(57, 17);
            this.rbtnUnitsMeters.TabIndex = 0;
            this.rbtnUnitsMeters.TabStop = true;
            this.rbtnUnitsMeters.Text = "Meters";
            this.rbtnUnitsMeters.UseVisualStyleBackColor = true;
            // 
            // grpHemisphere
            //
            this.grpHemisphere.Controls.Add(this.rbtnSouthHem);
            this.grpHemisphere.Controls.Add(this.rbtnNorthHem);
            this.grpHemisphere.Location = new System.Drawing.Point(28, 114);
            this.grpHemisphere.Name = "grpHemisphere";
            this.grpHemisphere.Size = new System.Drawing.Size(289, 49);
            this.grpHemisphere.TabIndex = 41;
            this.grpHemisphere.TabStop = false;
            this.grpHemisphere.Text = "Hemisphere";
            // 
            // rbtnSouthHem
            //
            this.rbtnSouthHem.AutoSize = true;
            this.rbtnSouthHem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnSouthHem.Location = new System.Drawing.Point(155, 17);
            this.rbtnSouthHem.Name = "rbtnSouthHem";
            this.rbtnSouthHem.Size = new System.Drawing.Size(53, 17);
            this.rbtnSouthHem.TabIndex = 1;
            this.rbtnSouthHem.TabStop = true;
            this.rbtnSouthHem.Text = "South";
            this.rbtnSouthHem.UseVisualStyleBackColor = true;
            // 
            // rbtnNorthHem
            //
            this.rbtnNorthHem.AutoSize = true;
            this.rbtnNorthHem.Checked = true;
            this.rbtnNorthHem.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnNorthHem.Location = new System.Drawing.Point(34, 17);
            this.rbtnNorthHem.Name = "rbtnNorthHem";
            this.rbtnNorthHem.Size = new System.Drawing.Size(51, 17);
            this.rbtnNorthHem.TabIndex = 0;
            this.rbtnNorthHem.TabStop = true;
            this.rbtnNorthHem.Text = "North";
            this.rbtnNorthHem.UseVisualStyleBackColor = true;
            this.rbtnNorthHem.CheckedChanged += new System.EventHandler(this.rbtnNorthHem_CheckedChanged);
            // 
            // btnHelp
            //
            this.btnHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHelp.Location = new System.Drawing.Point(221, 268);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(72, 26);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(134, 268);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAccept
            //
            this.btnAccept.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAccept.Location = new System.Drawing.Point(44, 268);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(72, 26);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnSaveGeoRefParams
            //
            this.btnSaveGeoRefParams.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSaveGeoRefParams.Location = new System.Drawing.Point(26, 221);
            this.btnSaveGeoRefParams.Name = "btnSaveGeoRefParams";
            this.btnSaveGeoRefParams.Size = new System.Drawing.Size(291, 36);
            this.btnSaveGeoRefParams.TabIndex = 0;
            this.btnSaveGeoRefParams.Text = "Save georeference parameters to file...";
            this.btnSaveGeoRefParams.UseVisualStyleBackColor = true;
            this.btnSaveGeoRefParams.Click += new System.EventHandler(this.btnSaveGeoRefParams_Click);
            // 
            // frmGeoRefDWGCoord
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 308);
            this.Controls.Add(this.btnSaveGeoRefParams);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.grpCoordSystem);
            this.Controls.Add(this.grpUnits);
            this.Controls.Add(this.grpHemisphere);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeoRefDWGCoord";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Georeference drawing selecting coodinate system";
            this.grpCoordSystem.ResumeLayout(false);
            this.grpCoordSystem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUTMZone)).EndInit();
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.grpHemisphere.ResumeLayout(false);
            this.grpHemisphere.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
