/*
 * Collects the settings for importing a georeferenced image and turns them into one parenthesised
 * argument list, exposed through LispString, while also saving them to an XML profile for the next
 * session. The constructor runs in a fixed order: designer setup, default provider,
 * TranslateCommand filling the resolution and type lists, then LoadSettings overwriting the
 * defaults. Accepting builds the list, sets DialogResult to OK, saves the settings and closes the
 * form. Cancelling relies on the designer giving btnCancel DialogResult.Cancel, so LispString
 * keeps its earlier value.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    public partial class frmImportImageGEOptions : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list, so callers should read it only when
        /// the dialog returned OK.
        /// </summary>
        private string _lispString;

        public frmImportImageGEOptions()
        {
            InitializeComponent();

            _lispString = "";
            Functions.InitHelp();

            // The provider items come from the designer resources, so index 0 exists; LoadSettings
            // may replace this default.
            cboServiceProvider.SelectedIndex = 0;

            // TranslateCommand must fill the resolution and type lists before LoadSettings sets
            // their SelectedIndex, because an index into an empty list throws and the catch would
            // then skip every later setting.
            TranslateCommand();
            LoadSettings();

            btnAccept.Focus();
        }

        public string LispString
        {
            get { return _lispString; }
            set { _lispString = value; }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            string strFileName = "";

            // Only the choose-where-to-save option opens a file dialog; with automatic saving
            // strFileName stays empty and the list begins with "".
            if (rbtnSaveImage.Checked == true)
            {
                //show the dialog to choose where to save the image
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Title = Functions.GetTranslatedMessage(364, "Save image file");
                saveFileDialog.FileName = "";
                // The filter follows the exact format text, so any text other than BMP or JPEG,
                // including an empty or unlisted one, gets the TIFF filter.
                if (cboImageFormat.Text == "BMP")
                {
                    saveFileDialog.Filter = Functions.GetTranslatedMessage(365, "BMP File") + "|*.bmp";
                }
                else if (cboImageFormat.Text == "JPEG")
                {
                    saveFileDialog.Filter = Functions.GetTranslatedMessage(366, "JPEG file") + "|*.jpeg";
                }
                else
                {
                    saveFileDialog.Filter = Functions.GetTranslatedMessage(367, "TIFF file") + "|*.tiff";
                }

                saveFileDialog.FilterIndex = 1;
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    strFileName = saveFileDialog.FileName;
                }
                else
                {
                    // Cancelling the file dialog leaves the options form open and LispString
                    // untouched.
                    return;
                }
            }

            // Fields are positional: path, colour flag, format, resolution index, type index,
            // provider index, margin, clip flag, maximum segment length, deflection angle,
            // hide-frame flag, world-file flag. With automatic saving, colour, JPEG and designer
            // defaults this gives ("" 1 "JPEG" 0 0 0 5 1 20 15 1 1).
            LispString = "(";
            // Backslashes become forward slashes, so C:\maps\a.jpeg is written as "C:/maps/a.jpeg"
            // and no backslash reaches the quoted string.
            LispString += "\"" + strFileName.Replace('\\', '/') + "\"";
            LispString += (rbtnImageCaptureColor.Checked ? " 1" : " 0");
            LispString += " \"" + cboImageFormat.Text + "\"";
            LispString += " " + cboImageRes.SelectedIndex.ToString();
            LispString += " " + cboImageType.SelectedIndex.ToString();
            LispString += " " + cboServiceProvider.SelectedIndex.ToString();
            LispString += " " + numMargin.Value.ToString(Interface._cInfoEnUS);
            LispString += (chkClipImage.Checked ? " 1" : " 0");
            // The segment length and angle are written even when clipping is off, so the flag
            // before them decides whether they matter.
            LispString += " " + ntxbMaxSegLength.DoubleValue.ToString(Interface._cInfoEnUS);
            LispString += " " + numDeflectionAngle.Value.ToString(Interface._cInfoEnUS);
            LispString += (chkHideImageFrame.Checked ? " 1" : " 0");
            LispString += (chkCreateWorldFile.Checked ? " 1" : " 0");
            LispString += ")";

            // Settings are saved only on acceptance, and any failure in SaveSettings is swallowed,
            // so it cannot change the OK result.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            SaveSettings();
            this.Close();
        }

        private void chkClipImage_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the group only blocks editing; the segment length and angle keep their
            // values and are still saved and sent.
            grpClipImage.Enabled = chkClipImage.Checked;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "20");
        }

        /// <summary>
        /// Closing is handled by btnCancel's DialogResult.Cancel, which is also the form's
        /// CancelButton, so Escape behaves the same way.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes every option under the "GEImage" section of AppConfig.cfg in the application
        /// folder; key names must match those read in LoadSettings. Both buttons of each radio pair
        /// are stored. Exceptions are swallowed, so a failed write leaves the file as it was.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");

                profile.SetValue("GEImage", "ImageSaveFilesAutomatically", rbtnAutoSaveImage.Checked);
                profile.SetValue("GEImage", "ImageSelectWhereToSave", rbtnSaveImage.Checked);
                profile.SetValue("GEImage", "ImageCaptureFullColor", rbtnImageCaptureColor.Checked);
                profile.SetValue("GEImage", "ImageCaptureGrayScale", rbtnImageCaptureGrayScale.Checked);
                profile.SetValue("GEImage", "ImageFormat", cboImageFormat.Text);
                profile.SetValue("GEImage", "ImageClip", chkClipImage.Checked);
                profile.SetValue("GEImage", "ImageHideFrame", chkHideImageFrame.Checked);
                profile.SetValue("GEImage", "ImageClipCurveMaxSegLength", ntxbMaxSegLength.DoubleValue);
                profile.SetValue("GEImage", "ImageClipMaxDefAngle", numDeflectionAngle.Value);
                profile.SetValue("GEImage", "CreateWorldFile", chkCreateWorldFile.Checked);
                profile.SetValue("GEImage", "ImageResolution", cboImageRes.SelectedIndex);
                profile.SetValue("GEImage", "ImageMarginPercent", numMargin.Value);
                profile.SetValue("GEImage", "ImageType", cboImageType.SelectedIndex);
                profile.SetValue("GEImage", "ImageProvider", cboServiceProvider.SelectedIndex);
            }
            catch
            { }
        }

        /// <summary>
        /// Reads the keys in a fixed order inside one try block, so the first missing key or parse
        /// error stops loading: controls set before it keep the loaded values and the rest keep
        /// their defaults.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");

                rbtnAutoSaveImage.Checked = Boolean.Parse((string)profile.GetValue("GEImage", "ImageSaveFilesAutomatically"));
                rbtnSaveImage.Checked = Boolean.Parse((string)profile.GetValue("GEImage", "ImageSelectWhereToSave"));

                rbtnImageCaptureColor.Checked = Boolean.Parse((string)profile.GetValue("GEImage", "ImageCaptureFullColor"));
                rbtnImageCaptureGrayScale.Checked = Boolean.Parse((string)profile.GetValue("GEImage", "ImageCaptureGrayScale"));
                // Any stored text is accepted here, even one not in the list; btnAccept then
                // treats it as TIFF.
                cboImageFormat.Text = (string)profile.GetValue("GEImage", "ImageFormat");   
                chkClipImage.Checked = Boolean.Parse((string)profile.GetValue("GEImage", "ImageClip"));
                chkHideImageFrame.Checked = Boolean.Parse((string)profile.GetValue("GEImage", "ImageHideFrame"));
                // Numbers are parsed with Interface._cInfoEnUS, so the stored decimal point is
                // read the same way whatever the current culture is. NumericUpDown throws when a
                // value lies outside its range (angle 1 to 360, margin 0 to 500), which also ends
                // loading.
                ntxbMaxSegLength.DoubleValue = double.Parse((string)profile.GetValue("GEImage", "ImageClipCurveMaxSegLength"), Interface._cInfoEnUS);
                numDeflectionAngle.Value = decimal.Parse((string)profile.GetValue("GEImage", "ImageClipMaxDefAngle"), Interface._cInfoEnUS);
                cboImageRes.SelectedIndex = int.Parse((string)profile.GetValue("GEImage", "ImageResolution"), Interface._cInfoEnUS);
                numMargin.Value = decimal.Parse((string)profile.GetValue("GEImage", "ImageMarginPercent"), Interface._cInfoEnUS);
                cboImageType.SelectedIndex = int.Parse((string)profile.GetValue("GEImage", "ImageType"), Interface._cInfoEnUS);
                cboServiceProvider.SelectedIndex = int.Parse((string)profile.GetValue("GEImage", "ImageProvider"), Interface._cInfoEnUS);
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            // Captions are replaced only when a message document is loaded; otherwise the designer
            // resource texts remain.
            if(Interface._messageDoc!=null)
            {
                //put the messages
                this.Text = Functions.GetTranslatedMessage(691, "Import geoimage");
                btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                btnCancel.Text = Functions.GetTranslatedMessage(6, "");
                btnHelp.Text = Functions.GetTranslatedMessage(8, "");
                chkClipImage.Text = Functions.GetTranslatedMessage(156, "");
                chkHideImageFrame.Text = Functions.GetTranslatedMessage(157, "");
                groupBox2.Text = Functions.GetTranslatedMessage(131, "");
                groupBox3.Text = Functions.GetTranslatedMessage(130, "");
                groupBox4.Text = Functions.GetTranslatedMessage(159, "");
                grpClipImage.Text = Functions.GetTranslatedMessage(160, "");
                label1.Text = Functions.GetTranslatedMessage(135, "");
                label12.Text = Functions.GetTranslatedMessage(161, "");
                label4.Text = Functions.GetTranslatedMessage(162, "");
                rbtnAutoSaveImage.Text = Functions.GetTranslatedMessage(142, "");
                rbtnImageCaptureColor.Text = Functions.GetTranslatedMessage(146, "");
                rbtnImageCaptureGrayScale.Text = Functions.GetTranslatedMessage(145, "");
                rbtnSaveImage.Text = Functions.GetTranslatedMessage(149, "");
                chkCreateWorldFile.Text = Functions.GetTranslatedMessage(571, "");
                lblImageRes.Text = Functions.GetTranslatedMessage(686, "Image resolution:");
                lblMargin.Text = Functions.GetTranslatedMessage(687, "Margin around image:");
                lblImageType.Text = Functions.GetTranslatedMessage(689, "Image type:");
                lblServiceProvider.Text = Functions.GetTranslatedMessage(705, "Server provider:");
            }
            //fill up the combo box
            cboImageRes.Items.Add(Functions.GetTranslatedMessage(682, "Normal"));
            cboImageRes.Items.Add(Functions.GetTranslatedMessage(683, "Medium"));
            cboImageRes.Items.Add(Functions.GetTranslatedMessage(684, "High"));
            cboImageRes.Items.Add(Functions.GetTranslatedMessage(685, "Highest"));
            // Item order sets the index sent in the list: Normal to Highest become 0 to 3, and
            // Satellite, Map and Hybrid become 0 to 2.
            cboImageRes.SelectedIndex = 0;
            cboImageType.Items.Add(Functions.GetTranslatedMessage(692, "Satellite"));
            cboImageType.Items.Add(Functions.GetTranslatedMessage(693, "Map"));
            cboImageType.Items.Add(Functions.GetTranslatedMessage(694, "Hybrid"));
            cboImageType.SelectedIndex = 0;
        }
    }
}
