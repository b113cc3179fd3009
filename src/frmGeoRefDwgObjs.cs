/*
 * Modal dialog that georeferences the drawing's objects through the shared map dialog
 * frmGeoRefDWG of the georeference session. The geolocate button opens that dialog and keeps its
 * GeoRefParams when it ends with OK; the save button writes them to a .dgw file through
 * Functions.SaveGeoRefParams. Accept is refused until the objects are geolocated, and then closes
 * with OK leaving the parameters in Geoparams.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Georeference-objects dialog over the session's frmGeoRefDWG.
    /// </summary>
    public class frmGeoRefDwgObjs : Form
    {
        /// <summary>
        /// Keeps one geolocation result, which both the save and the accept handlers check before
        /// acting, so the geolocate button must succeed at least once before either does more than
        /// warn. The map dialog is borrowed from the caller and shown modally over this form. Each
        /// geolocation that ends with OK overwrites the stored parameters. The Cancel button and
        /// Esc close the form without clearing them.
        /// </summary>
        private IContainer components = null;
        private Button btnGeolocateObjs;
        private Button btnSaveGeoRefParams;
        private Button btnAccept;
        private Button btnCancel;
        /// <summary>
        /// Null means no geolocation has ended with OK yet; the save and accept guards test only
        /// this reference.
        /// </summary>
        private double[] _geoParams = null;
        /// <summary>
        /// This form neither creates nor disposes this dialog, so it can be shown again after this
        /// form closes.
        /// </summary>
        private frmGeoRefDWG _fGeoRefDWG;

        /// <summary>
        /// The caller's frmGeoRefDWG is reused by every geolocation, so it keeps its polylines and
        /// placement between openings.
        /// </summary>
        public frmGeoRefDwgObjs(frmGeoRefDWG fGeoRefDWG)
        {
            InitializeComponent();
            InitLanguage();
            _fGeoRefDWG = fGeoRefDWG;
        }

        /// <summary>
        /// Stays null until a geolocation in frmGeoRefDWG ends with OK.
        /// </summary>
        public double[] Geoparams
        {
            get { return _geoParams; }
        }

        private void btnGeolocateObjs_Click(object sender, EventArgs e)
        {
            // Only OK replaces the parameters; cancelling keeps any earlier geolocation.
            _fGeoRefDWG.ShowDialog(this);
            // After ShowDialog returns, the map dialog's DialogResult holds how it ended.
            if (_fGeoRefDWG.DialogResult == DialogResult.OK)
            {
                _geoParams = _fGeoRefDWG.GeoRefParams;
            }
        }

        private void btnSaveGeoRefParams_Click(object sender, EventArgs e)
        {
            if (_geoParams == null)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(779, "Please geolocate the drawing objects before saving georeference parameters to file."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Saving leaves this form open and _geoParams unchanged, so the user can save and then
            // accept.
            Functions.SaveGeoRefParams(_geoParams);
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (_geoParams == null)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(780, "Please geolocate the drawing objects before closing this form."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Geoparams can be non-null even when the form ends with Cancel, so callers should
            // check DialogResult before using it.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitLanguage()
        {
            // Without a loaded message document, the English texts set in InitializeComponent
            // remain.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(777, "Georeference drawing objects");
                this.btnGeolocateObjs.Text = Functions.GetTranslatedMessage(778, "Geolocate drawing objects...");
                this.btnSaveGeoRefParams.Text = Functions.GetTranslatedMessage(660, "Save georeference parameters to file...");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Accept has no DialogResult of its own, so only its handler can close with OK. Cancel
        /// closes through its DialogResult and needs no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnGeolocateObjs = new System.Windows.Forms.Button();
            this.btnSaveGeoRefParams = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnGeolocateObjs
            // 
            this.btnGeolocateObjs.Location = new System.Drawing.Point(20, 14);
            this.btnGeolocateObjs.Name = "btnGeolocateObjs";
            this.btnGeolocateObjs.Size = new System.Drawing.Size(266, 36);
            this.btnGeolocateObjs.TabIndex = 0;
            this.btnGeolocateObjs.Text = "Geolocate drawing objects...";
            this.btnGeolocateObjs.UseVisualStyleBackColor = true;
            this.btnGeolocateObjs.Click += new System.EventHandler(this.btnGeolocateObjs_Click);
            // 
            // btnSaveGeoRefParams
            // 
            this.btnSaveGeoRefParams.Location = new System.Drawing.Point(20, 54);
            this.btnSaveGeoRefParams.Name = "btnSaveGeoRefParams";
            this.btnSaveGeoRefParams.Size = new System.Drawing.Size(266, 36);
            this.btnSaveGeoRefParams.TabIndex = 1;
            this.btnSaveGeoRefParams.Text = "Save georeference parameters to file...";
            this.btnSaveGeoRefParams.UseVisualStyleBackColor = true;
            this.btnSaveGeoRefParams.Click += new System.EventHandler(this.btnSaveGeoRefParams_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(64, 104);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(80, 26);
            this.btnAccept.TabIndex = 2;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(162, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 26);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmGeoRefDwgObjs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(306, 142);
            this.Controls.Add(this.btnGeolocateObjs);
            this.Controls.Add(this.btnSaveGeoRefParams);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGeoRefDwgObjs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Georeference drawing objects";
            this.ResumeLayout(false);
        }
    }
}
