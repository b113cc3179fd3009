/*
 * Shows a modal dialog that gathers options for capturing a map image of the drawing and hands
 * them back as one parenthesised list string in LispString. The constructor builds the controls,
 * localises their captions, fills the resolution list and then restores the last saved choices
 * from the application's XML config file. Accepting only succeeds after a polyline has been
 * geolocated through the shared frmGeoRefDWG dialog, whose parameters are kept in _geoParams and
 * exposed through Geoparams. On accept the list string is built, the current choices are written
 * back to the config file and the form closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Google.KML;
using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Summary description for frmGrabMapImage.
    /// </summary>
    public class frmGrabMapImage : System.Windows.Forms.Form
    {
        private double[] _geoParams = null;
        private frmGeoRefDWG _fGeoRefDWG;

        /// <summary>
        /// The caller's frmGeoRefDWG instance is kept and reused every time the geolocate button is
        /// pressed, so that dialog keeps its own state between openings. The order matters:
        /// InitLanguage adds the resolution items before LoadFormSettings runs, so a stored
        /// resolution index has entries to select.
        /// </summary>
        public frmGrabMapImage(ref frmGeoRefDWG fGeoRefDWG)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            InitLanguage();

            //
            // initialize data
            //
            _geoParams = null;
            _fGeoRefDWG = fGeoRefDWG;
            LoadFormSettings();
        }

        private void InitLanguage()
        {
            // When no message document is loaded, every caption keeps the English text set in
            // InitializeComponent.
            if (Interface._messageDoc != null)
            {
                //
                // form caption
                //
                this.Text = Functions.GetTranslatedMessage(701, "");

                //
                // buttons
                //
                btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                btnCancel.Text = Functions.GetTranslatedMessage(6, "");
                btnHelp.Text = Functions.GetTranslatedMessage(8, "");

                //
                // checkboxes
                //
                chkClipImage.Text = Functions.GetTranslatedMessage(156, "");
                chkHideImageFrame.Text = Functions.GetTranslatedMessage(157, "");

                //
                // top level groups
                //
                grpCaptureFormat.Text = Functions.GetTranslatedMessage(131, "");
                grpImageFile.Text = Functions.GetTranslatedMessage(130, "");
                grpClipping.Text = Functions.GetTranslatedMessage(159, "");

                //
                // inner level groups
                //
                grpClipImage.Text = Functions.GetTranslatedMessage(160, "");
                lblImageFormat.Text = Functions.GetTranslatedMessage(135, "");

                //
                // labels
                //
                lblMaxSegLength.Text = Functions.GetTranslatedMessage(161, "");
                lblMaxDeflectionAngle.Text = Functions.GetTranslatedMessage(162, "");

                //
                // radiobuttons
                //
                rbtnAutoSaveImage.Text = Functions.GetTranslatedMessage(142, "");
                rbtnImageCaptureColor.Text = Functions.GetTranslatedMessage(146, "");
                rbtnImageCaptureGrayScale.Text = Functions.GetTranslatedMessage(145, "");
                rbtnSaveImage.Text = Functions.GetTranslatedMessage(149, "");

                //
                // Controls added without resource file entry
                //
                lblImageRes.Text = Functions.GetTranslatedMessage(686, "Image resolution:");
                lblMargin.Text = Functions.GetTranslatedMessage(687, "Margin around image:");
                btnGeolocatePoly.Text = Functions.GetTranslatedMessage(700, "Geolocate selected polyline...");
                chkSaveGeoParamsToDWG.Text = Functions.GetTranslatedMessage(703, "Save georeference parameters in current drawing");
            }

            // The items are added outside the message-document check, so the resolution list
            // always holds four entries and index 0 is the default until saved settings override
            // it.
            this.cboImageRes.Items.Add(Functions.GetTranslatedMessage(682, "Normal"));
            this.cboImageRes.Items.Add(Functions.GetTranslatedMessage(683, "Medium"));
            this.cboImageRes.Items.Add(Functions.GetTranslatedMessage(684, "High"));
            this.cboImageRes.Items.Add(Functions.GetTranslatedMessage(685, "Highest"));
            cboImageRes.SelectedIndex = 0;
            btnAccept.Focus();
        }

        /// <summary>
        /// Stays null until a geolocation in frmGeoRefDWG ends with OK.
        /// </summary>
        public double[] Geoparams
        {
            get { return _geoParams; }
        }

        /// <summary>
        /// Set only by a successful accept, so it stays null when the dialog is cancelled.
        /// </summary>
        private string _lispString;

        public string LispString
        {
            get { return _lispString; }
            set { _lispString = value; }
        }
        private void btnAccept_Click(object sender, System.EventArgs e)
        {
            // Accepting requires georeference parameters; the form stays open until the user has
            // geolocated a polyline.
            if (_geoParams == null)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(699, "Please geolocate polyline before closing this form"), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string imgFileName = "";

            // With automatic saving chosen, no file dialog appears and the file name goes out as
            // an empty string.
            if (rbtnSaveImage.Checked)
            {
                SaveFileDialog fSaveImageDialog = new SaveFileDialog();
                fSaveImageDialog.Title = Functions.GetTranslatedMessage(364, "Save image file");
                fSaveImageDialog.FileName = "";
                // The match is exact and case sensitive, so any format text other than "BMP" or
                // "JPEG" gets the TIFF filter.
                if (cboImageFormat.Text == "BMP")
                    fSaveImageDialog.Filter = Functions.GetTranslatedMessage(365, "BMP File") + "|*.bmp";
                else if (cboImageFormat.Text == "JPEG")
                    fSaveImageDialog.Filter = Functions.GetTranslatedMessage(366, "JPEG file") + "|*.jpeg";
                else
                    fSaveImageDialog.Filter = Functions.GetTranslatedMessage(367, "TIFF file") + "|*.tiff";
                fSaveImageDialog.FilterIndex = 1;
                if (fSaveImageDialog.ShowDialog(this) == DialogResult.OK)
                {
                    imgFileName = fSaveImageDialog.FileName;
                }
                else
                {
                    // Cancelling the file dialog leaves this dialog open with nothing returned or
                    // saved.
                    return;
                }
            }
            // Builds a space-separated list, for example ("C:/maps/a.jpeg" 1 2 "JPEG" 5 1 1 20 15
            // 0) for a file picked under C:\maps, full colour, the third resolution entry, margin
            // 5 %, clip and hide frame on, segment length 20, angle 15 and no save to the drawing.
            _lispString = "(";
            // Backslashes become forward slashes so the path never carries a backslash escape
            // inside the quoted string.
            _lispString = _lispString + "\"" + imgFileName.Replace('\\', '/') + "\"";
            _lispString = _lispString + (rbtnImageCaptureColor.Checked ? " 1" : " 0");
            // The index, 0 to 3, is sent rather than the translated caption, so the receiver does
            // not depend on the display language.
            _lispString = _lispString + " " + cboImageRes.SelectedIndex.ToString();
            _lispString = _lispString + " \"" + cboImageFormat.Text + "\"";
            _lispString = _lispString + " " + numMargin.Value.ToString(Interface._cInfoEnUS);
            _lispString = _lispString + (chkClipImage.Checked ? " 1" : " 0");
            _lispString = _lispString + (chkHideImageFrame.Checked ? " 1" : " 0");
            _lispString = _lispString + " " + ntxbMaxSegLength.DoubleValue.ToString(Interface._cInfoEnUS);
            _lispString = _lispString + " " + numDeflectionAngle.Value.ToString(Interface._cInfoEnUS);
            _lispString = _lispString + (chkSaveGeoParamsToDWG.Checked ? " 1" : " 0");
            _lispString = _lispString + ")";
            // DialogResult is set to OK before saving, so the caller sees OK even when writing the
            // settings fails.
            this.DialogResult = DialogResult.OK;

            SaveFormSettings();

            this.Close();
        }
        /// <summary>
        /// Stores each choice under the "GEGrabImage" section; LoadFormSettings reads the same keys
        /// back, so any renamed key must change in both methods.
        /// </summary>
        private void SaveFormSettings()
        {
            // Any error while writing is swallowed, and the dialog still closes with OK.
            try
            {
                Profile cProfile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                cProfile.SetValue("GEGrabImage", "ImageSaveFilesAutomatically", rbtnAutoSaveImage.Checked);
                cProfile.SetValue("GEGrabImage", "ImageSelectWhereToSave", rbtnSaveImage.Checked);
                cProfile.SetValue("GEGrabImage", "ImageCaptureFullColor", rbtnImageCaptureColor.Checked);
                cProfile.SetValue("GEGrabImage", "ImageCaptureGrayScale", rbtnImageCaptureGrayScale.Checked);
                cProfile.SetValue("GEGrabImage", "ImageFormat", cboImageFormat.Text);
                cProfile.SetValue("GEGrabImage", "ImageClip", chkClipImage.Checked);
                cProfile.SetValue("GEGrabImage", "ImageHideFrame", chkHideImageFrame.Checked);
                cProfile.SetValue("GEGrabImage", "ImageClipCurveMaxSegLength", ntxbMaxSegLength.DoubleValue);
                cProfile.SetValue("GEGrabImage", "ImageClipMaxDefAngle", numDeflectionAngle.Value);
                cProfile.SetValue("GEGrabImage", "ImageResolution", cboImageRes.SelectedIndex);
                cProfile.SetValue("GEGrabImage", "ImageMarginPercent", numMargin.Value);
                cProfile.SetValue("GEGrabImage", "ImageSaveGeoparamsInDWG", chkSaveGeoParamsToDWG.Checked);
            }
            catch { }
        }
        /// <summary>
        /// Everything sits in one try block, so the first missing or unparsable value stops the
        /// load and every later control keeps its designer default.
        /// </summary>
        private void LoadFormSettings()
        {
            try
            {
                Profile cProfile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // Radio buttons in the same group uncheck each other, so of a pair the one
                // assigned last wins if both stored values are true.
                rbtnAutoSaveImage.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageSaveFilesAutomatically"));
                rbtnSaveImage.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageSelectWhereToSave"));
                rbtnImageCaptureColor.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageCaptureFullColor"));
                rbtnImageCaptureGrayScale.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageCaptureGrayScale"));
                // The format text is restored exactly as stored and is not checked against the
                // three list entries.
                cboImageFormat.Text = (string)cProfile.GetValue("GEGrabImage", "ImageFormat");
                chkClipImage.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageClip"));
                chkHideImageFrame.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageHideFrame"));
                // Numbers are parsed with the en-US culture held in Interface._cInfoEnUS, not the
                // user's culture.
                ntxbMaxSegLength.DoubleValue = double.Parse((string)cProfile.GetValue("GEGrabImage", "ImageClipCurveMaxSegLength"), Interface._cInfoEnUS);
                numDeflectionAngle.Value = decimal.Parse((string)cProfile.GetValue("GEGrabImage", "ImageClipMaxDefAngle"), Interface._cInfoEnUS);
                // An index outside -1 to 3 throws, which ends the load through the catch.
                cboImageRes.SelectedIndex = int.Parse((string)cProfile.GetValue("GEGrabImage", "ImageResolution"), Interface._cInfoEnUS);
                numMargin.Value = decimal.Parse((string)cProfile.GetValue("GEGrabImage", "ImageMarginPercent"), Interface._cInfoEnUS);
                chkSaveGeoParamsToDWG.Checked = bool.Parse((string)cProfile.GetValue("GEGrabImage", "ImageSaveGeoparamsInDWG"));
            }
            catch { }
        }
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // Opens topic "320" of the application's shared help file.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "320");
        }
        private void btnGeolocatePoly_Click(object sender, System.EventArgs e)
        {
            // The dialog's DialogResult is read after ShowDialog returns, and only OK replaces the
            // parameters; cancelling keeps any earlier geolocation.
            _fGeoRefDWG.ShowDialog(this);
            if (_fGeoRefDWG.DialogResult == DialogResult.OK)
            {
                _geoParams = _fGeoRefDWG.GeoRefParams;
            }
        }

        private void btnSaveGeoRefParams_Click(object sender, EventArgs e)
        {
            // Without a geolocation there is nothing to write, so the user gets a warning and the
            // method returns.
            if (_geoParams == null)
            {
                MessageBox.Show(Functions.GetTranslatedMessage(704, "Please geolocate polyline before saving georeference paramaters to file."), "CAD-Earth", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Functions.SaveGeoRefParams(_geoParams);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released when disposing is true; the base form then
            // releases its own resources.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Sets the values the dialog falls back to when no saved settings load: automatic saving,
        /// full colour, JPEG, margin 5 % (0 to 500), clipping and hidden frame on, segment length
        /// 20 and deflection angle 15 (1 to 360). The resolution list is left empty here and filled
        /// by InitLanguage.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGrabMapImage));
            this.grpClipping = new System.Windows.Forms.GroupBox();
            this.chkHideImageFrame = new System.Windows.Forms.CheckBox();
            this.grpClipImage = new System.Windows.Forms.GroupBox();
            this.lblMaxSegLength = new System.Windows.Forms.Label();
            this.ntxbMaxSegLength = new ZALBEZO.NumericTextBox();
            this.lblMaxDeflectionAngle = new System.Windows.Forms.Label();
            this.numDeflectionAngle = new System.Windows.Forms.NumericUpDown();
            this.chkClipImage = new System.Windows.Forms.CheckBox();
            this.grpImageFile = new System.Windows.Forms.GroupBox();
            this.rbtnSaveImage = new System.Windows.Forms.RadioButton();
            this.rbtnAutoSaveImage = new System.Windows.Forms.RadioButton();
            this.lblImageFormat = new System.Windows.Forms.Label();
            this.cboImageFormat = new System.Windows.Forms.ComboBox();
            this.grpCaptureFormat = new System.Windows.Forms.GroupBox();
            this.rbtnImageCaptureGrayScale = new System.Windows.Forms.RadioButton();
            this.rbtnImageCaptureColor = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.lblImageRes = new System.Windows.Forms.Label();
            this.cboImageRes = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMargin = new System.Windows.Forms.Label();
            this.numMargin = new System.Windows.Forms.NumericUpDown();
            this.btnGeolocatePoly = new System.Windows.Forms.Button();
            this.btnSaveGeoRefParams = new System.Windows.Forms.Button();
            this.chkSaveGeoParamsToDWG = new System.Windows.Forms.CheckBox();
            this.grpClipping.SuspendLayout();
            this.grpClipImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeflectionAngle)).BeginInit();
            this.grpImageFile.SuspendLayout();
            this.grpCaptureFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMargin)).BeginInit();
            this.SuspendLayout();
            // 
            // grpClipping
            // 
            this.grpClipping.Controls.Add(this.chkHideImageFrame);
            this.grpClipping.Controls.Add(this.grpClipImage);
            this.grpClipping.Controls.Add(this.chkClipImage);
            this.grpClipping.Location = new System.Drawing.Point(26, 242);
            this.grpClipping.Name = "groupBox4";
            this.grpClipping.Size = new System.Drawing.Size(295, 171);
            this.grpClipping.TabIndex = 2;
            this.grpClipping.TabStop = false;
            this.grpClipping.Text = "Image clipping";
            // 
            // chkHideImageFrame
            // 
            this.chkHideImageFrame.AutoSize = true;
            this.chkHideImageFrame.Checked = true;
            this.chkHideImageFrame.CheckState = CheckState.Checked;
            this.chkHideImageFrame.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkHideImageFrame.Location = new System.Drawing.Point(67, 42);
            this.chkHideImageFrame.Name = "chkHideImageFrame";
            this.chkHideImageFrame.Size = new System.Drawing.Size(108, 17);
            this.chkHideImageFrame.TabIndex = 1;
            this.chkHideImageFrame.Text = "Hide image frame";
            this.chkHideImageFrame.UseVisualStyleBackColor = true;
            // 
            // grpClipImage
            // 
            this.grpClipImage.Controls.Add(this.lblMaxSegLength);
            this.grpClipImage.Controls.Add(this.ntxbMaxSegLength);
            this.grpClipImage.Controls.Add(this.lblMaxDeflectionAngle);
            this.grpClipImage.Controls.Add(this.numDeflectionAngle);
            this.grpClipImage.Location = new System.Drawing.Point(4, 74);
            this.grpClipImage.Name = "grpClipImage";
            this.grpClipImage.Size = new System.Drawing.Size(285, 85);
            this.grpClipImage.TabIndex = 2;
            this.grpClipImage.TabStop = false;
            this.grpClipImage.Text = "Curve smoothness";
            // 
            // lblMaxSegLength
            // 
            this.lblMaxSegLength.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMaxSegLength.Location = new System.Drawing.Point(6, 22);
            this.lblMaxSegLength.Name = "label12";
            this.lblMaxSegLength.Size = new System.Drawing.Size(166, 17);
            this.lblMaxSegLength.TabIndex = 0;
            this.lblMaxSegLength.Text = "Maximum segment length:";
            this.lblMaxSegLength.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbMaxSegLength
            // 
            this.ntxbMaxSegLength.AllowNegative = true;
            this.ntxbMaxSegLength.AllowZero = true;
            this.ntxbMaxSegLength.DecimalPlaces = 2;
            this.ntxbMaxSegLength.DecimalValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.ntxbMaxSegLength.DoubleValue = 20D;
            this.ntxbMaxSegLength.Format = "0.00";
            this.ntxbMaxSegLength.IntValue = 20;
            this.ntxbMaxSegLength.Location = new System.Drawing.Point(193, 19);
            this.ntxbMaxSegLength.MaxValue = new decimal(new int[] {
            -1744830464,
            1364693707,
            -12368715,
            0});
            this.ntxbMaxSegLength.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.ntxbMaxSegLength.Name = "ntxbMaxSegLength";
            this.ntxbMaxSegLength.Size = new System.Drawing.Size(47, 20);
            this.ntxbMaxSegLength.TabIndex = 0;
            this.ntxbMaxSegLength.Text = "20.00";
            this.ntxbMaxSegLength.ValidNumber = false;
            // 
            // lblMaxDeflectionAngle
            // 
            this.lblMaxDeflectionAngle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMaxDeflectionAngle.Location = new System.Drawing.Point(9, 57);
            this.lblMaxDeflectionAngle.Name = "label4";
            this.lblMaxDeflectionAngle.Size = new System.Drawing.Size(163, 18);
            this.lblMaxDeflectionAngle.TabIndex = 0;
            this.lblMaxDeflectionAngle.Text = "Maximum deflection angle:";
            this.lblMaxDeflectionAngle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numDeflectionAngle
            // 
            this.numDeflectionAngle.Location = new System.Drawing.Point(194, 55);
            this.numDeflectionAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numDeflectionAngle.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numDeflectionAngle.Name = "numDeflectionAngle";
            this.numDeflectionAngle.Size = new System.Drawing.Size(46, 20);
            this.numDeflectionAngle.TabIndex = 1;
            this.numDeflectionAngle.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // chkClipImage
            // 
            this.chkClipImage.AutoSize = true;
            this.chkClipImage.Checked = true;
            this.chkClipImage.CheckState = CheckState.Checked; 
            this.chkClipImage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkClipImage.Location = new System.Drawing.Point(67, 19);
            this.chkClipImage.Name = "chkClipImage";
            this.chkClipImage.Size = new System.Drawing.Size(74, 17);
            this.chkClipImage.TabIndex = 0;
            this.chkClipImage.Text = "Clip image";
            this.chkClipImage.UseVisualStyleBackColor = true;
            // 
            // grpImageFile
            // 
            this.grpImageFile.Controls.Add(this.rbtnSaveImage);
            this.grpImageFile.Controls.Add(this.rbtnAutoSaveImage);
            this.grpImageFile.Location = new System.Drawing.Point(28, 6);
            this.grpImageFile.Name = "groupBox3";
            this.grpImageFile.Size = new System.Drawing.Size(294, 76);
            this.grpImageFile.TabIndex = 0;
            this.grpImageFile.TabStop = false;
            this.grpImageFile.Text = "Image file";
            // 
            // rbtnSaveImage
            // 
            this.rbtnSaveImage.AutoSize = true;
            this.rbtnSaveImage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnSaveImage.Location = new System.Drawing.Point(34, 42);
            this.rbtnSaveImage.Name = "rbtnSaveImage";
            this.rbtnSaveImage.Size = new System.Drawing.Size(172, 17);
            this.rbtnSaveImage.TabIndex = 1;
            this.rbtnSaveImage.TabStop = true;
            this.rbtnSaveImage.Text = "Select where to save image file";
            this.rbtnSaveImage.UseVisualStyleBackColor = true;
            // 
            // rbtnAutoSaveImage
            // 
            this.rbtnAutoSaveImage.AutoSize = true;
            this.rbtnAutoSaveImage.Checked = true;
            this.rbtnAutoSaveImage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnAutoSaveImage.Location = new System.Drawing.Point(34, 19);
            this.rbtnAutoSaveImage.Name = "rbtnAutoSaveImage";
            this.rbtnAutoSaveImage.Size = new System.Drawing.Size(161, 17);
            this.rbtnAutoSaveImage.TabIndex = 0;
            this.rbtnAutoSaveImage.TabStop = true;
            this.rbtnAutoSaveImage.Text = "Save image file automatically";
            this.rbtnAutoSaveImage.UseVisualStyleBackColor = true;
            // 
            // lblImageFormat
            // 
            this.lblImageFormat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblImageFormat.Location = new System.Drawing.Point(4, 56);
            this.lblImageFormat.Name = "label1";
            this.lblImageFormat.Size = new System.Drawing.Size(167, 18);
            this.lblImageFormat.TabIndex = 0;
            this.lblImageFormat.Text = "Image format:";
            this.lblImageFormat.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboImageFormat
            // 
            this.cboImageFormat.FormattingEnabled = true;
            this.cboImageFormat.Items.AddRange(new object[] {
            "BMP",
            "JPEG",
            "TIFF"});
            this.cboImageFormat.Location = new System.Drawing.Point(177, 56);
            this.cboImageFormat.Name = "cboImageFormat";
            this.cboImageFormat.Size = new System.Drawing.Size(111, 21);
            this.cboImageFormat.TabIndex = 2;
            this.cboImageFormat.Text = "JPEG";
            // 
            // grpCaptureFormat
            // 
            this.grpCaptureFormat.Controls.Add(this.rbtnImageCaptureGrayScale);
            this.grpCaptureFormat.Controls.Add(this.rbtnImageCaptureColor);
            this.grpCaptureFormat.Controls.Add(this.cboImageFormat);
            this.grpCaptureFormat.Controls.Add(this.label3);
            this.grpCaptureFormat.Controls.Add(this.lblImageFormat);
            this.grpCaptureFormat.Controls.Add(this.lblMargin);
            this.grpCaptureFormat.Controls.Add(this.cboImageRes);
            this.grpCaptureFormat.Controls.Add(this.numMargin);
            this.grpCaptureFormat.Controls.Add(this.lblImageRes);
            this.grpCaptureFormat.Location = new System.Drawing.Point(28, 87);
            this.grpCaptureFormat.Name = "groupBox2";
            this.grpCaptureFormat.Size = new System.Drawing.Size(294, 147);
            this.grpCaptureFormat.TabIndex = 1;
            this.grpCaptureFormat.TabStop = false;
            this.grpCaptureFormat.Text = "Image capture";
            // 
            // rbtnImageCaptureGrayScale
            // 
            this.rbtnImageCaptureGrayScale.AutoSize = true;
            this.rbtnImageCaptureGrayScale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnImageCaptureGrayScale.Location = new System.Drawing.Point(141, 19);
            this.rbtnImageCaptureGrayScale.Name = "rbtnImageCaptureGrayScale";
            this.rbtnImageCaptureGrayScale.Size = new System.Drawing.Size(72, 17);
            this.rbtnImageCaptureGrayScale.TabIndex = 1;
            this.rbtnImageCaptureGrayScale.TabStop = true;
            this.rbtnImageCaptureGrayScale.Text = "Grayscale";
            this.rbtnImageCaptureGrayScale.UseVisualStyleBackColor = true;
            // 
            // rbtnImageCaptureColor
            // 
            this.rbtnImageCaptureColor.AutoSize = true;
            this.rbtnImageCaptureColor.Checked = true;
            this.rbtnImageCaptureColor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbtnImageCaptureColor.Location = new System.Drawing.Point(37, 19);
            this.rbtnImageCaptureColor.Name = "rbtnImageCaptureColor";
            this.rbtnImageCaptureColor.Size = new System.Drawing.Size(67, 17);
            this.rbtnImageCaptureColor.TabIndex = 0;
            this.rbtnImageCaptureColor.TabStop = true;
            this.rbtnImageCaptureColor.Text = "Full color";
            this.rbtnImageCaptureColor.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHelp.Location = new System.Drawing.Point(219, 526);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(67, 26);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnCancel.Location = new System.Drawing.Point(140, 526);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAccept
            // 
            this.btnAccept.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAccept.Location = new System.Drawing.Point(56, 526);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(67, 26);
            this.btnAccept.TabIndex = 6;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // lblImageRes
            // 
            this.lblImageRes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblImageRes.Location = new System.Drawing.Point(3, 85);
            this.lblImageRes.Name = "lblImageRes";
            this.lblImageRes.Size = new System.Drawing.Size(167, 18);
            this.lblImageRes.TabIndex = 0;
            this.lblImageRes.Text = "Image resolution:";
            this.lblImageRes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboImageRes
            // 
            this.cboImageRes.FormattingEnabled = true;
            this.cboImageRes.Location = new System.Drawing.Point(177, 85);
            this.cboImageRes.Name = "cboImageRes";
            this.cboImageRes.Size = new System.Drawing.Size(111, 21);
            this.cboImageRes.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(250, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(15, 13);
            this.label3.TabIndex = 52;
            this.label3.Text = "%";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMargin
            // 
            this.lblMargin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMargin.Location = new System.Drawing.Point(7, 113);
            this.lblMargin.Name = "lblMargin";
            this.lblMargin.Size = new System.Drawing.Size(163, 18);
            this.lblMargin.TabIndex = 0;
            this.lblMargin.Text = "Margin around image:";
            this.lblMargin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numMargin
            // 
            this.numMargin.Location = new System.Drawing.Point(176, 115);
            this.numMargin.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numMargin.Name = "numMargin";
            this.numMargin.Size = new System.Drawing.Size(69, 20);
            this.numMargin.TabIndex = 4;
            this.numMargin.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // btnGeolocatePoly
            // 
            this.btnGeolocatePoly.Location = new System.Drawing.Point(26, 419);
            this.btnGeolocatePoly.Name = "btnGeolocatePoly";
            this.btnGeolocatePoly.Size = new System.Drawing.Size(297, 36);
            this.btnGeolocatePoly.TabIndex = 3;
            this.btnGeolocatePoly.Text = "Geolocate selected polyline...";
            this.btnGeolocatePoly.UseVisualStyleBackColor = true;
            this.btnGeolocatePoly.Click += new System.EventHandler(this.btnGeolocatePoly_Click);
            // 
            // btnSaveGeoRefParams
            // 
            this.btnSaveGeoRefParams.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnSaveGeoRefParams.Location = new System.Drawing.Point(26, 457);
            this.btnSaveGeoRefParams.Name = "btnSaveGeoRefParams";
            this.btnSaveGeoRefParams.Size = new System.Drawing.Size(296, 36);
            this.btnSaveGeoRefParams.TabIndex = 4;
            this.btnSaveGeoRefParams.Text = "Save georeference parameters to file...";
            this.btnSaveGeoRefParams.UseVisualStyleBackColor = true;
            this.btnSaveGeoRefParams.Click += new System.EventHandler(this.btnSaveGeoRefParams_Click);
            // 
            // chkSaveGeoParamsToDWG
            // 
            this.chkSaveGeoParamsToDWG.AutoSize = true;
            this.chkSaveGeoParamsToDWG.Location = new System.Drawing.Point(28, 500);
            this.chkSaveGeoParamsToDWG.Name = "chkSaveGeoParamsToDWG";
            this.chkSaveGeoParamsToDWG.Size = new System.Drawing.Size(259, 17);
            this.chkSaveGeoParamsToDWG.TabIndex = 5;
            this.chkSaveGeoParamsToDWG.Text = "Save georeference parameters in current drawing";
            this.chkSaveGeoParamsToDWG.UseVisualStyleBackColor = true;
            // 
            // frmGrabMapImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 560);
            this.Controls.Add(this.chkSaveGeoParamsToDWG);
            this.Controls.Add(this.btnSaveGeoRefParams);
            this.Controls.Add(this.btnGeolocatePoly);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.grpClipping);
            this.Controls.Add(this.grpImageFile);
            this.Controls.Add(this.grpCaptureFormat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGrabMapImage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Grab map/image";
            this.grpClipping.ResumeLayout(false);
            this.grpClipping.PerformLayout();
            this.grpClipImage.ResumeLayout(false);
            this.grpClipImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeflectionAngle)).EndInit();
            this.grpImageFile.ResumeLayout(false);
            this.grpImageFile.PerformLayout();
            this.grpCaptureFormat.ResumeLayout(false);
            this.grpCaptureFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMargin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Nothing in InitializeComponent assigns this container, so the null check in Dispose
        /// decides whether it is released.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.GroupBox grpClipping;
        private System.Windows.Forms.CheckBox chkHideImageFrame;
        private System.Windows.Forms.GroupBox grpClipImage;
        private System.Windows.Forms.Label lblMaxSegLength;
        private NumericTextBox ntxbMaxSegLength;
        private System.Windows.Forms.Label lblMaxDeflectionAngle;
        private System.Windows.Forms.NumericUpDown numDeflectionAngle;
        private System.Windows.Forms.CheckBox chkClipImage;
        private System.Windows.Forms.GroupBox grpImageFile;
        private System.Windows.Forms.RadioButton rbtnSaveImage;
        private System.Windows.Forms.RadioButton rbtnAutoSaveImage;
        private System.Windows.Forms.Label lblImageFormat;
        private System.Windows.Forms.ComboBox cboImageFormat;
        private System.Windows.Forms.GroupBox grpCaptureFormat;
        private System.Windows.Forms.RadioButton rbtnImageCaptureGrayScale;
        private System.Windows.Forms.RadioButton rbtnImageCaptureColor;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Label lblImageRes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblMargin;
        private System.Windows.Forms.ComboBox cboImageRes;
        private System.Windows.Forms.NumericUpDown numMargin;
        private System.Windows.Forms.Button btnGeolocatePoly;
        private System.Windows.Forms.Button btnSaveGeoRefParams;
        private System.Windows.Forms.CheckBox chkSaveGeoParamsToDWG;
    }
}
