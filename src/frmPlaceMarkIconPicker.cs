/*
 * Modal picker for the placemark icon of frmExportObjectsToGEOptions. The icons are the .png
 * images under Icons\PlaceMarks beside the dll, one sub-folder a key: the combo box lists the
 * keys and the list view shows the images of the chosen key. The constructor selects the key and
 * icon it is given. Accept refuses an empty selection; otherwise it fills IconImage, IconKey,
 * IconLink and IconDescription and closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Fixed dialog listing the placemark icons by key. IconLink is built like the export form's
    /// default link, the app folder followed by \Icons\PlaceMarks\key\file, and IconDescription
    /// as "file, WxH".
    /// </summary>
    public class frmPlaceMarkIconPicker : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblKey;
        private ComboBox cboKey;
        private ListView lvwIcons;
        private ImageList imlIcons;
        private Button btnAccept;
        private Button btnCancel;

        private string _iconKey;
        private string _iconLink;
        private string _iconDescription;
        private Image _iconImage;

        /// <summary>
        /// iconKey and iconLink name the current icon, which is selected when its key folder and
        /// file are found; otherwise the first key is shown with nothing selected.
        /// </summary>
        public frmPlaceMarkIconPicker(string iconKey, string iconLink)
        {
            this.InitializeComponent();
            this.SetCaptions();

            this._iconKey = iconKey;
            this._iconLink = iconLink;

            string[] dirs = Directory.GetDirectories(IconsFolder);
            Array.Sort(dirs, StringComparer.OrdinalIgnoreCase);
            foreach (string dir in dirs)
            {
                this.cboKey.Items.Add(Path.GetFileName(dir));
            }
            // Selecting a key fills the list through cboKey_SelectedIndexChanged.
            this.cboKey.SelectedItem = iconKey;
            if (this.cboKey.SelectedIndex == -1 && this.cboKey.Items.Count > 0)
            {
                this.cboKey.SelectedIndex = 0;
            }
        }

        private static string IconsFolder
        {
            get { return Functions.GetAppPath() + "\\Icons\\PlaceMarks"; }
        }

        public Image IconImage
        {
            get { return this._iconImage; }
        }

        public string IconKey
        {
            get { return this._iconKey; }
        }

        public string IconLink
        {
            get { return this._iconLink; }
        }

        public string IconDescription
        {
            get { return this._iconDescription; }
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
            this.components = new System.ComponentModel.Container();
            this.lblKey = new System.Windows.Forms.Label();
            this.cboKey = new System.Windows.Forms.ComboBox();
            this.lvwIcons = new System.Windows.Forms.ListView();
            this.imlIcons = new System.Windows.Forms.ImageList(this.components);
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblKey
            // 
            this.lblKey.AutoSize = true;
            this.lblKey.Location = new System.Drawing.Point(12, 15);
            this.lblKey.Name = "lblKey";
            this.lblKey.Size = new System.Drawing.Size(52, 13);
            this.lblKey.TabIndex = 0;
            this.lblKey.Text = "Category:";
            // 
            // cboKey
            // 
            this.cboKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboKey.Location = new System.Drawing.Point(80, 12);
            this.cboKey.Name = "cboKey";
            this.cboKey.Size = new System.Drawing.Size(268, 21);
            this.cboKey.TabIndex = 1;
            this.cboKey.SelectedIndexChanged += new System.EventHandler(this.cboKey_SelectedIndexChanged);
            // 
            // imlIcons
            // 
            this.imlIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imlIcons.ImageSize = new System.Drawing.Size(32, 32);
            // 
            // lvwIcons
            // 
            this.lvwIcons.HideSelection = false;
            this.lvwIcons.LargeImageList = this.imlIcons;
            this.lvwIcons.Location = new System.Drawing.Point(12, 42);
            this.lvwIcons.MultiSelect = false;
            this.lvwIcons.Name = "lvwIcons";
            this.lvwIcons.Size = new System.Drawing.Size(336, 210);
            this.lvwIcons.TabIndex = 2;
            this.lvwIcons.UseCompatibleStateImageBehavior = false;
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(192, 264);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 3;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmPlaceMarkIconPicker
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 299);
            this.Controls.Add(this.lblKey);
            this.Controls.Add(this.cboKey);
            this.Controls.Add(this.lvwIcons);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPlaceMarkIconPicker";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Placemark icon";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SetCaptions()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(781, "Placemark icon");
                this.lblKey.Text = Functions.GetTranslatedMessage(782, "Category:");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// The file read into a bitmap of its own, so the file is not held open.
        /// </summary>
        private static Image LoadImage(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
            using (Image img = Image.FromStream(fs))
            {
                return new Bitmap(img);
            }
        }

        /// <summary>
        /// Lists the .png images of the chosen key in name order and selects the current icon
        /// when this key is its key.
        /// </summary>
        private void cboKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.lvwIcons.Items.Clear();
            this.imlIcons.Images.Clear();
            string[] files = Directory.GetFiles(IconsFolder + "\\" + this.cboKey.Text, "*.png");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                this.imlIcons.Images.Add(LoadImage(file));
                ListViewItem item = this.lvwIcons.Items.Add(name, this.imlIcons.Images.Count - 1);
                item.Tag = file;
                if (this.cboKey.Text == this._iconKey && name == Path.GetFileName(this._iconLink))
                {
                    item.Selected = true;
                }
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            if (this.lvwIcons.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Functions.GetTranslatedMessage(783, "Please select an icon."),
                    CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            ListViewItem item = this.lvwIcons.SelectedItems[0];
            this._iconKey = this.cboKey.Text;
            this._iconLink = Functions.GetAppPath() + "\\Icons\\PlaceMarks\\" + this._iconKey + "\\" + item.Text;
            // The full image, not the list's 32x32 copy, so the size is the file's own.
            this._iconImage = LoadImage((string)item.Tag);
            this._iconDescription = item.Text + ", " + this._iconImage.Width + "x" + this._iconImage.Height;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
