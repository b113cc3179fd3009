/*
 * Lets the user choose the block drawing the host inserts for each placemark, and its scale. The
 * combo box lists the .dwg files of the Blocks folder beside the dll by name; Browse adds a
 * drawing from anywhere else by its full path. Accept refuses an empty choice and a scale that is
 * not above zero, then builds LispString with the drawing's full path, saves the path and scale
 * under the "GEPlacemarkBlock" section of AppConfig.cfg and closes with OK.
 */
using System;
using System.IO;
using System.Windows.Forms;

using AMS.Profile;

namespace ZALBEZO
{
    /// <summary>
    /// Options dialog of CE_SelectPlacemarkBlock.
    /// </summary>
    public class frmSelectPlacemarkBlock : Form
    {
        /// <summary>
        /// Stays empty until btnAccept_Click builds the list.
        /// </summary>
        private string _lispString = "";

        /// <summary>
        /// The Blocks folder beside the dll; its drawings are listed by file name.
        /// </summary>
        private string _blocksFolder = Path.Combine(Functions.GetAppPath(), "Blocks");

        /// <summary>
        /// The first drawing of the Blocks folder is chosen until the saved one is restored.
        /// </summary>
        public frmSelectPlacemarkBlock()
        {
            this.InitializeComponent();
            // TranslateCommand, like the list filling below, needs the controls that
            // InitializeComponent has just created.
            Functions.InitHelp();
            this.TranslateCommand();

            // When the folder is missing the list stays empty. The items are bare file names,
            // which BlockFile later joins back onto _blocksFolder, and sorting the full paths of
            // one folder orders them by file name.
            if (Directory.Exists(this._blocksFolder))
            {
                string[] files = Directory.GetFiles(this._blocksFolder, "*.dwg");
                Array.Sort(files);
                foreach (string file in files)
                {
                    this.cboBlock.Items.Add(Path.GetFileName(file));
                }
            }
            // With an empty list SelectedIndex stays -1, which Accept refuses unless Browse or
            // LoadSettings adds a drawing.
            if (this.cboBlock.Items.Count > 0)
            {
                this.cboBlock.SelectedIndex = 0;
            }

            // LoadSettings runs last, so a saved scale and drawing override the designer's scale
            // of 1 and the first listed drawing.
            this.LoadSettings();
        }

        public string LispString
        {
            get { return this._lispString; }
            set { this._lispString = value; }
        }

        /// <summary>
        /// The full path of the chosen drawing: items without a folder lie in the Blocks folder.
        /// </summary>
        private string BlockFile
        {
            get
            {
                // This is read only after btnAccept_Click has checked that an item is selected.
                // For example, "Placemark.dwg" becomes the Blocks folder path plus
                // "Placemark.dwg", while a rooted "D:\Drawings\Tree.dwg" is returned unchanged.
                string item = (string)this.cboBlock.SelectedItem;
                return Path.IsPathRooted(item) ? item : Path.Combine(this._blocksFolder, item);
            }
        }

        /// <summary>
        /// Chooses a drawing given by its full path, adding it to the list when it is not there.
        /// </summary>
        private void SelectBlock(string file)
        {
            // The folder test is an exact string comparison, so the same folder spelled another
            // way, such as in different letter case, stores the full path instead; BlockFile
            // resolves both forms. The Contains check keeps a drawing from being listed twice.
            string item = (Path.GetDirectoryName(file) == this._blocksFolder) ? Path.GetFileName(file) : file;
            if (!this.cboBlock.Items.Contains(item))
            {
                this.cboBlock.Items.Add(item);
            }
            this.cboBlock.SelectedItem = item;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Functions.GetTranslatedMessage(1287, "Select block drawing");
            dlg.Filter = Functions.GetTranslatedMessage(1286, "Drawing files") + "|*.dwg";
            dlg.InitialDirectory = this._blocksFolder;
            // Cancelling the file dialog leaves the current choice as it was.
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.SelectBlock(dlg.FileName);
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            string message = null;
            // Only the first failing check is reported, so a missing drawing hides a bad scale.
            if (this.cboBlock.SelectedIndex < 0)
            {
                message = Functions.GetTranslatedMessage(1284, "Please select a block drawing.");
            }
            else if (!this.ntxbScale.ValidNumber)
            {
                message = Functions.GetTranslatedMessage(1285, "Scale must be greater than zero.");
            }
            if (message != null)
            {
                MessageBox.Show(message, CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Order: drawing path, scale, for example ("C:/Blocks/Placemark.dwg" 1).
            this.LispString = "(";
            // Backslashes become forward slashes, so C:\Blocks\Placemark.dwg is written as
            // "C:/Blocks/Placemark.dwg".
            this.LispString += "\"" + this.BlockFile.Replace('\\', '/') + "\"";
            // The scale is formatted with Interface._cInfoEnUS rather than the current thread
            // culture, so the text does not follow the user's regional settings; LoadSettings
            // parses the saved scale with the same object.
            this.LispString += " " + this.ntxbScale.DoubleValue.ToString(Interface._cInfoEnUS);
            this.LispString += ")";

            this.DialogResult = DialogResult.OK;
            // DialogResult is set before saving, and SaveSettings swallows its own errors, so the
            // dialog closes with OK and LispString stays usable even when saving fails.
            this.SaveSettings();
            this.Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "70");
        }

        private void SaveSettings()
        {
            try
            {
                // AppConfig.cfg sits in the same folder as the Blocks folder. The scale is written
                // before the path, so if the second write throws, the file keeps the new scale
                // with the old drawing.
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                profile.SetValue("GEPlacemarkBlock", "BlockScale", this.ntxbScale.DoubleValue);
                profile.SetValue("GEPlacemarkBlock", "BlockFile", this.BlockFile);
            }
            catch
            { }
        }

        /// <summary>
        /// The first missing or unreadable value stops loading; a saved drawing that no longer
        /// exists is not restored.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                Profile profile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // The scale is loaded before the drawing, so a missing or unparsable scale also
                // leaves the saved drawing unrestored.
                this.ntxbScale.DoubleValue = double.Parse((string)profile.GetValue("GEPlacemarkBlock", "BlockScale"), Interface._cInfoEnUS);
                string file = (string)profile.GetValue("GEPlacemarkBlock", "BlockFile");
                if (File.Exists(file))
                {
                    // A saved drawing inside the Blocks folder maps back to its bare file name and
                    // so selects the listed item rather than adding a copy.
                    this.SelectBlock(file);
                }
            }
            catch
            { }
        }

        private void TranslateCommand()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1280, "Select placemark block");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "Help...");
                this.lblBlock.Text = Functions.GetTranslatedMessage(1281, "Block:");
                this.btnBrowse.Text = Functions.GetTranslatedMessage(1282, "Browse...");
                this.lblScale.Text = Functions.GetTranslatedMessage(1283, "Scale:");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped and only
            // base.Dispose runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Default scale 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblBlock = new System.Windows.Forms.Label();
            this.cboBlock = new System.Windows.Forms.ComboBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblScale = new System.Windows.Forms.Label();
            this.ntxbScale = new ZALBEZO.NumericTextBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBlock
            // 
            this.lblBlock.Location = new System.Drawing.Point(12, 15);
            this.lblBlock.Name = "lblBlock";
            this.lblBlock.Size = new System.Drawing.Size(60, 18);
            this.lblBlock.Text = "Block:";
            this.lblBlock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cboBlock
            // 
            this.cboBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBlock.Location = new System.Drawing.Point(78, 14);
            this.cboBlock.Name = "cboBlock";
            this.cboBlock.Size = new System.Drawing.Size(170, 21);
            this.cboBlock.TabIndex = 0;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(254, 12);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 25);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblScale
            // 
            this.lblScale.Location = new System.Drawing.Point(12, 45);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(60, 18);
            this.lblScale.Text = "Scale:";
            this.lblScale.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ntxbScale
            // 
            this.ntxbScale.AllowNegative = false;
            this.ntxbScale.AllowZero = false;
            this.ntxbScale.DecimalPlaces = 2;
            this.ntxbScale.Format = "0.00";
            this.ntxbScale.DoubleValue = 1D;
            this.ntxbScale.Location = new System.Drawing.Point(78, 44);
            this.ntxbScale.Name = "ntxbScale";
            this.ntxbScale.Size = new System.Drawing.Size(70, 20);
            this.ntxbScale.TabIndex = 2;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(54, 82);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(67, 26);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(137, 82);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(67, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(220, 82);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(67, 26);
            this.btnHelp.TabIndex = 5;
            this.btnHelp.Text = "Help...";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmSelectPlacemarkBlock
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(341, 120);
            this.Controls.Add(this.lblBlock);
            this.Controls.Add(this.cboBlock);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblScale);
            this.Controls.Add(this.ntxbScale);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectPlacemarkBlock";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select placemark block";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblBlock;
        private System.Windows.Forms.ComboBox cboBlock;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblScale;
        /// <summary>
        /// Set up in InitializeComponent to refuse negative and zero values, with two decimal
        /// places and a starting value of 1.
        /// </summary>
        private NumericTextBox ntxbScale;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnHelp;
    }
}
