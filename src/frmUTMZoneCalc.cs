/*
 * Small dialog of the coordinate-system form (frmGeoRefDWGCoord): the user types a longitude and
 * Accept gives its UTM zone in _utmZone. An empty entry or a longitude outside -180 up to 180
 * degrees is refused and the dialog stays open.
 */
using System;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Works out the UTM zone of a longitude.
    /// </summary>
    public class frmUTMZoneCalc : Form
    {
        /// <summary>
        /// The zone, 1 to 60, of the longitude accepted; the caller reads it after OK.
        /// </summary>
        public int _utmZone;
        private Label lblLongitude;
        private NumericTextBox ntxbLongitude;
        private Button btnAccept;
        private Button btnCancel;

        public frmUTMZoneCalc()
        {
            this.InitializeComponent();
            // This must run after InitializeComponent, which creates the controls being renamed;
            // when Interface._messageDoc is null, the English texts from InitializeComponent stay.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1400, "UTM zone calculator");
                this.lblLongitude.Text = Functions.GetTranslatedMessage(1401, "Longitude (degrees):");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// ntxbLongitude is set to accept negative values, zero and up to 8 decimal places, so any
        /// longitude from -180 up to 180 can be typed.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLongitude = new System.Windows.Forms.Label();
            this.ntxbLongitude = new NumericTextBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLongitude
            // 
            this.lblLongitude.Location = new System.Drawing.Point(12, 18);
            this.lblLongitude.Name = "lblLongitude";
            this.lblLongitude.Size = new System.Drawing.Size(130, 20);
            this.lblLongitude.TabIndex = 3;
            this.lblLongitude.Text = "Longitude (degrees):";
            this.lblLongitude.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbLongitude
            // 
            this.ntxbLongitude.AllowNegative = true;
            this.ntxbLongitude.AllowZero = true;
            this.ntxbLongitude.DecimalPlaces = ((uint)(8u));
            this.ntxbLongitude.Location = new System.Drawing.Point(148, 18);
            this.ntxbLongitude.Name = "ntxbLongitude";
            this.ntxbLongitude.Size = new System.Drawing.Size(96, 20);
            this.ntxbLongitude.TabIndex = 0;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(48, 58);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 26);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(134, 58);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmUTMZoneCalc
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(258, 98);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.ntxbLongitude);
            this.Controls.Add(this.lblLongitude);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUTMZoneCalc";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "UTM zone calculator";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // DoubleValue is read before ValidNumber is checked, but it is used only once that
            // check has passed.
            double longitude = this.ntxbLongitude.DoubleValue;

            // 180 itself would give a zone 61, so the range stops short of it.
            if (!this.ntxbLongitude.ValidNumber || longitude < -180 || longitude >= 180)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(1402, "Please enter a longitude from -180 up to 180 degrees."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Returning without setting DialogResult keeps the modal dialog open and leaves
                // _utmZone unchanged.
                return;
            }

            // Zones are 6 degrees wide from -180, as SetUTM counts them: -3.7 gives zone 30.
            this._utmZone = (int)((longitude + 180) / 6 + 1);
            // The cast truncates toward zero, which acts as a floor here because longitude + 180
            // is never negative: -180 gives zone 1, and 179.9 gives 359.9 / 6 + 1 = 60.98, so zone
            // 60.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
