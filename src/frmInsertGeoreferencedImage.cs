/*
 * Shows a dialog where the user sets how inserted image paths are stored and where the file picker
 * opens, then picks images and gets back a Lisp-style list describing them. The constructor loads
 * saved choices through GetOptions. Setting the radio buttons there fires the CheckedChanged
 * handlers, which fill the path label and enable or disable the folder button. Accept opens the
 * file picker and checks every chosen file against the storage option. On success it builds the
 * result with ResultString, writes the settings back with UpdateOptions and closes with OK; the
 * caller then reads LispString.
 */
using System; 
using System.Windows.Forms;
using System.IO;
using AMS.Profile;

namespace ZALBEZO
{
	    /// <summary>
	    /// Summary description for frmInsertGeoreferencedImage.
	    /// </summary>
      public class frmInsertGeoreferencedImage : System.Windows.Forms.Form
      {
        private System.Windows.Forms.GroupBox grpSavePathImg;
        private System.Windows.Forms.RadioButton rbtnSaveImgWithDwgFile;
        private System.Windows.Forms.RadioButton rbtnSaveImgRelPath;
        private System.Windows.Forms.RadioButton rbtnSaveImgNoPath;
        private System.Windows.Forms.RadioButton rbtnSaveImgAbsolutePath;
        private System.Windows.Forms.GroupBox grpOpenDlgStart;
        private System.Windows.Forms.RadioButton rbtnOpenDlgFixedPath;
        private System.Windows.Forms.RadioButton rbtnOpenDlgLastFolder;
        private System.Windows.Forms.RadioButton rbtnOpenDlgDwgFolder;
        
        private System.Windows.Forms.Button BtnHelp;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.Button BtnAccept;
        private System.Windows.Forms.Button btnSelectDirectory;
        private System.Windows.Forms.Label lblPath;
              
		  private System.ComponentModel.IContainer components = null;

        //Global variables:
        String _strCommandResult, _strFixedPath, _strLastfolder;
        /// <summary>
        /// Folder of the drawing passed to the constructor, or empty when no drawing path was
        /// given; it is the base for relative paths and for the no-path option.
        /// </summary>
        String _strDWGFolder;
        /// <summary>
        /// One-based index into the file picker's filter list, where 1 is the all-images entry;
        /// loaded from and saved to the config file.
        /// </summary>
        int _intFilterIndex;
        /// <summary>
        /// Host window handle, resolved through Interface into the owner of the warning message
        /// boxes.
        /// </summary>
        int _intHwnd;
        bool _boolModal;

        /// <summary>
        /// dwgPath may be null or empty, which leaves the drawing folder empty and makes the
        /// relative and no-path checks fail on accept.
        /// </summary>
        public frmInsertGeoreferencedImage(string dwgPath, int intHwnd)
		    {
			    //
			    // Required for Windows Form Designer support
			    //
			    InitializeComponent();

          //Initialize variables.
          _strFixedPath = "";  
          _strLastfolder = "";          
          _intFilterIndex = 1;   
          // For a drawing at a drive root, GetDirectoryName returns a folder ending in a
          // backslash, which the no-path branch of BtnAccept_Click allows for when joining names.
          if (!string.IsNullOrEmpty(dwgPath))
              _strDWGFolder = System.IO.Path.GetDirectoryName(dwgPath);
          else
              _strDWGFolder = "";                   
          _intHwnd = intHwnd;
          _boolModal = false;
          _strCommandResult = "";

          //Localization
          Functions.InitHelp();            
          // Both calls need the controls built by InitializeComponent, and GetOptions comes last
          // so the loaded Checked states fire handlers on fully set-up controls.
          CultureDialog();      

          //Get settings from config file.
          GetOptions();

      }

		    /// <summary>
		    /// Clean up any resources being used.
		    /// </summary>
		    protected override void Dispose( bool disposing )
		    {
			    if( disposing )
			    {
				    if(components != null)
				    {
					    components.Dispose();
				    }
			    }
			    base.Dispose( disposing );
		    }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInsertGeoreferencedImage));
            this.grpSavePathImg = new System.Windows.Forms.GroupBox();
            this.rbtnSaveImgWithDwgFile = new System.Windows.Forms.RadioButton();
            this.rbtnSaveImgRelPath = new System.Windows.Forms.RadioButton();
            this.rbtnSaveImgNoPath = new System.Windows.Forms.RadioButton();
            this.rbtnSaveImgAbsolutePath = new System.Windows.Forms.RadioButton();
            this.grpOpenDlgStart = new System.Windows.Forms.GroupBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.btnSelectDirectory = new System.Windows.Forms.Button();
            this.rbtnOpenDlgFixedPath = new System.Windows.Forms.RadioButton();
            this.rbtnOpenDlgLastFolder = new System.Windows.Forms.RadioButton();
            this.rbtnOpenDlgDwgFolder = new System.Windows.Forms.RadioButton();
            this.BtnHelp = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.BtnAccept = new System.Windows.Forms.Button();
            this.grpSavePathImg.SuspendLayout();
            this.grpOpenDlgStart.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSavePathImg
            // 
            this.grpSavePathImg.Controls.Add(this.rbtnSaveImgWithDwgFile);
            this.grpSavePathImg.Controls.Add(this.rbtnSaveImgRelPath);
            this.grpSavePathImg.Controls.Add(this.rbtnSaveImgNoPath);
            this.grpSavePathImg.Controls.Add(this.rbtnSaveImgAbsolutePath);
            this.grpSavePathImg.Location = new System.Drawing.Point(16, 11);
            this.grpSavePathImg.Name = "grpSavePathImg";
            this.grpSavePathImg.Size = new System.Drawing.Size(296, 126);
            this.grpSavePathImg.TabIndex = 0;
            this.grpSavePathImg.TabStop = false;
            this.grpSavePathImg.Text = "Saved path for images";
            // 
            // rbtnSaveImgWithDwgFile
            // 
            this.rbtnSaveImgWithDwgFile.AutoSize = true;
            this.rbtnSaveImgWithDwgFile.Location = new System.Drawing.Point(17, 98);
            this.rbtnSaveImgWithDwgFile.Name = "rbtnSaveImgWithDwgFile";
            this.rbtnSaveImgWithDwgFile.Size = new System.Drawing.Size(167, 17);
            this.rbtnSaveImgWithDwgFile.TabIndex = 3;
            this.rbtnSaveImgWithDwgFile.Text = "Save image within drawing file";
            this.rbtnSaveImgWithDwgFile.UseVisualStyleBackColor = true;
            this.rbtnSaveImgWithDwgFile.Visible = false;
            // 
            // rbtnSaveImgRelPath
            // 
            this.rbtnSaveImgRelPath.AutoSize = true;
            this.rbtnSaveImgRelPath.Location = new System.Drawing.Point(17, 52);
            this.rbtnSaveImgRelPath.Name = "rbtnSaveImgRelPath";
            this.rbtnSaveImgRelPath.Size = new System.Drawing.Size(88, 17);
            this.rbtnSaveImgRelPath.TabIndex = 2;
            this.rbtnSaveImgRelPath.Text = "Relative path";
            this.rbtnSaveImgRelPath.UseVisualStyleBackColor = true;
            // 
            // rbtnSaveImgNoPath
            // 
            this.rbtnSaveImgNoPath.AutoSize = true;
            this.rbtnSaveImgNoPath.Location = new System.Drawing.Point(17, 75);
            this.rbtnSaveImgNoPath.Name = "rbtnSaveImgNoPath";
            this.rbtnSaveImgNoPath.Size = new System.Drawing.Size(63, 17);
            this.rbtnSaveImgNoPath.TabIndex = 1;
            this.rbtnSaveImgNoPath.Text = "No path";
            this.rbtnSaveImgNoPath.UseVisualStyleBackColor = true;
            // 
            // rbtnSaveImgAbsolutePath
            // 
            this.rbtnSaveImgAbsolutePath.AutoSize = true;
            this.rbtnSaveImgAbsolutePath.Location = new System.Drawing.Point(17, 29);
            this.rbtnSaveImgAbsolutePath.Name = "rbtnSaveImgAbsolutePath";
            this.rbtnSaveImgAbsolutePath.Size = new System.Drawing.Size(90, 17);
            this.rbtnSaveImgAbsolutePath.TabIndex = 0;
            this.rbtnSaveImgAbsolutePath.Text = "Absolute path";
            this.rbtnSaveImgAbsolutePath.UseVisualStyleBackColor = true;
            // 
            // grpOpenDlgStart
            // 
            this.grpOpenDlgStart.Controls.Add(this.lblPath);
            this.grpOpenDlgStart.Controls.Add(this.btnSelectDirectory);
            this.grpOpenDlgStart.Controls.Add(this.rbtnOpenDlgFixedPath);
            this.grpOpenDlgStart.Controls.Add(this.rbtnOpenDlgLastFolder);
            this.grpOpenDlgStart.Controls.Add(this.rbtnOpenDlgDwgFolder);
            this.grpOpenDlgStart.Location = new System.Drawing.Point(18, 155);
            this.grpOpenDlgStart.Name = "grpOpenDlgStart";
            this.grpOpenDlgStart.Size = new System.Drawing.Size(293, 123);
            this.grpOpenDlgStart.TabIndex = 1;
            this.grpOpenDlgStart.TabStop = false;
            this.grpOpenDlgStart.Text = "Open dialog starts in";
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new System.Drawing.Point(6, 95);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(281, 21);
            this.lblPath.TabIndex = 5;
            // 
            // btnSelectDirectory
            // 
            this.btnSelectDirectory.Location = new System.Drawing.Point(124, 65);
            this.btnSelectDirectory.Name = "btnSelectDirectory";
            this.btnSelectDirectory.Size = new System.Drawing.Size(139, 24);
            this.btnSelectDirectory.TabIndex = 4;
            this.btnSelectDirectory.Text = "Select folder...";
            this.btnSelectDirectory.UseVisualStyleBackColor = true;
            this.btnSelectDirectory.Click += new System.EventHandler(this.btnSelectDirectory_Click);
            // 
            // rbtnOpenDlgFixedPath
            // 
            this.rbtnOpenDlgFixedPath.AutoSize = true;
            this.rbtnOpenDlgFixedPath.Location = new System.Drawing.Point(15, 65);
            this.rbtnOpenDlgFixedPath.Name = "rbtnOpenDlgFixedPath";
            this.rbtnOpenDlgFixedPath.Size = new System.Drawing.Size(74, 17);
            this.rbtnOpenDlgFixedPath.TabIndex = 3;
            this.rbtnOpenDlgFixedPath.Text = "Fixed path";
            this.rbtnOpenDlgFixedPath.UseVisualStyleBackColor = true;
            this.rbtnOpenDlgFixedPath.CheckedChanged += new System.EventHandler(this.rbtnOpenDlgFixedPath_CheckedChanged);
            // 
            // rbtnOpenDlgLastFolder
            // 
            this.rbtnOpenDlgLastFolder.AutoSize = true;
            this.rbtnOpenDlgLastFolder.Location = new System.Drawing.Point(16, 19);
            this.rbtnOpenDlgLastFolder.Name = "rbtnOpenDlgLastFolder";
            this.rbtnOpenDlgLastFolder.Size = new System.Drawing.Size(107, 17);
            this.rbtnOpenDlgLastFolder.TabIndex = 2;
            this.rbtnOpenDlgLastFolder.Text = "Last visited folder";
            this.rbtnOpenDlgLastFolder.UseVisualStyleBackColor = true;
            this.rbtnOpenDlgLastFolder.CheckedChanged += new System.EventHandler(this.rbtnOpenDlgLastFolder_CheckedChanged);
            // 
            // rbtnOpenDlgDwgFolder
            // 
            this.rbtnOpenDlgDwgFolder.AutoSize = true;
            this.rbtnOpenDlgDwgFolder.Location = new System.Drawing.Point(15, 42);
            this.rbtnOpenDlgDwgFolder.Name = "rbtnOpenDlgDwgFolder";
            this.rbtnOpenDlgDwgFolder.Size = new System.Drawing.Size(164, 17);
            this.rbtnOpenDlgDwgFolder.TabIndex = 1;
            this.rbtnOpenDlgDwgFolder.Text = "Same folder as drawing folder";
            this.rbtnOpenDlgDwgFolder.UseVisualStyleBackColor = true;
            this.rbtnOpenDlgDwgFolder.CheckedChanged += new System.EventHandler(this.rbtnOpenDlgDwgFolder_CheckedChanged);
            // 
            // BtnHelp
            // 
            this.BtnHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnHelp.Location = new System.Drawing.Point(215, 293);
            this.BtnHelp.Name = "btnHelp";
            this.BtnHelp.Size = new System.Drawing.Size(75, 23);
            this.BtnHelp.TabIndex = 5;
            this.BtnHelp.Text = "Help...";
            this.BtnHelp.UseVisualStyleBackColor = true;
            this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnCancel.Location = new System.Drawing.Point(125, 293);
            this.BtnCancel.Name = "btnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // BtnAccept
            // 
            this.BtnAccept.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.BtnAccept.Location = new System.Drawing.Point(34, 293);
            this.BtnAccept.Name = "btnAccept";
            this.BtnAccept.Size = new System.Drawing.Size(75, 23);
            this.BtnAccept.TabIndex = 3;
            this.BtnAccept.Text = "Accept";
            this.BtnAccept.UseVisualStyleBackColor = true;
            this.BtnAccept.Click += new System.EventHandler(this.BtnAccept_Click);
            // 
            // frmInsertGeoreferencedImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(328, 328);
            this.Controls.Add(this.BtnHelp);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnAccept);
            this.Controls.Add(this.grpOpenDlgStart);
            this.Controls.Add(this.grpSavePathImg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInsertGeoreferencedImage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Insert georeferenced image";
            this.grpSavePathImg.ResumeLayout(false);
            this.grpSavePathImg.PerformLayout();
            this.grpOpenDlgStart.ResumeLayout(false);
            this.grpOpenDlgStart.PerformLayout();
            this.ResumeLayout(false);

      }
		#endregion

      /// <summary>
      /// Result of the last successful accept; it stays empty if the user cancels or a file check
      /// fails.
      /// </summary>
      public String LispString
      {
          get
          {
              return _strCommandResult;
          }
      }

      private void BtnAccept_Click(object sender, System.EventArgs e)
      {
          OpenFileDialog dlg = new OpenFileDialog();
          dlg.Title = Functions.GetTranslatedMessage(588, "Insert georeferenced image"); 

          // Any other state, including no option checked after a failed settings load, falls back
          // to the last visited folder.
          if (rbtnOpenDlgDwgFolder.Checked)
              dlg.InitialDirectory = _strDWGFolder;
          else if (rbtnOpenDlgFixedPath.Checked)
              dlg.InitialDirectory = _strFixedPath;
          else
              dlg.InitialDirectory = _strLastfolder;
          
          dlg.FilterIndex = _intFilterIndex;
          dlg.Multiselect = true;                
          // The filter string has five entries, so valid indexes run from 1 to 5.
          dlg.Filter = Functions.GetTranslatedMessage(590, "All image files") + "|*.bmp;*.rle;*.dib;*.rst;*.gp4;*.mil;*.cal;*.cg4;*.ecw;*.gif;*.ig4;*.igs;*.bil;*.flc;*.fli;*.jpg;*.jpeg;*.pcx;*.pct;*.png;*.png;*.rlc;*.tga;*.tif;*.tiff|Tiff|*.tiff;*.Tif|ecw|*.ecw|Bitmap|*.bmp|jpeg|*.jpg;*.jpeg";
          dlg.FilterIndex = _intFilterIndex;

          if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
          {
              string[] arrFn, arrFilesPathInLISP;

              arrFn = dlg.FileNames;
              // The copy starts every stored entry as the full path, which the absolute option and
              // the hidden within-drawing option keep, because the loop changes entries only for
              // the relative and no-path options.
              arrFilesPathInLISP = new string[arrFn.Length];
              arrFn.CopyTo(arrFilesPathInLISP, 0);
              
              // The last folder comes from the first file and, with the chosen filter, is updated
              // in memory even if a check below fails, but reaches the config file only after a
              // successful accept.
              _strLastfolder = System.IO.Path.GetDirectoryName(arrFn[0]);
              _intFilterIndex = dlg.FilterIndex;
              
              //Get path of each selected image 
              for (int i = 0; i < dlg.FileNames.Length; i++)
              {
                  if (rbtnSaveImgRelPath.Checked)
                  {
                      //Get relative path
                      string strRelPath;
                      // An empty result is treated as failure for this file.
                      strRelPath = Functions.RelativePathFromAbsPath(dlg.FileNames[i], System.IO.Path.Combine(_strDWGFolder, "x"));
                      if (strRelPath == string.Empty)
                      {
                          System.Windows.Forms.MessageBox.Show(Interface.GetAcadWindow(_intHwnd), Functions.GetTranslatedMessage(586, "Relative path cannot be assigned.") + " " + Functions.GetTranslatedMessage(587, "File") + ": " + dlg.FileNames[i], Functions.GetTranslatedMessage(588, "Insert georeferenced image"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                          // Returning leaves the dialog open with no result and no saved settings,
                          // so one bad file rejects the whole selection.
                          return;
                      }

                      //Array of string to be inserted in LISP:
                      arrFilesPathInLISP[i] = strRelPath;
                  }

                  else if (rbtnSaveImgNoPath.Checked)
                  {
                      // Without a drawing folder, a bare file name has no folder to be found in.
                      if (string.IsNullOrEmpty(_strDWGFolder))
                      {
                          System.Windows.Forms.MessageBox.Show(Interface.GetAcadWindow(_intHwnd), Functions.GetTranslatedMessage(591, "Drawing must be saved before inserting an image with no path.") + " " + Functions.GetTranslatedMessage(587, "File") + ": " + dlg.FileNames[i], Functions.GetTranslatedMessage(588, "Insert georeferenced image"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                          return;
                      }
                      //If there is no path, new name for image
                      if (_strDWGFolder.EndsWith("\\"))
                          arrFn[i] = _strDWGFolder + System.IO.Path.GetFileName(dlg.FileNames[i]);
                      else
                          arrFn[i] = _strDWGFolder + "\\" + System.IO.Path.GetFileName(dlg.FileNames[i]);
                      // arrFn[i] has been rebuilt in the drawing folder, e.g. folder C:\Maps and
                      // pick D:\img\a.tif give C:\Maps\a.tif, and that file must already exist;
                      // the stored entry becomes just a.tif.
                      if (!System.IO.File.Exists(arrFn[i]))
                      {
                          System.Windows.Forms.MessageBox.Show(Interface.GetAcadWindow(_intHwnd), Functions.GetTranslatedMessage(592, "Image file has to be in the same folder as the drawing file when inserting an image with no path.") + " " + Functions.GetTranslatedMessage(587, "File") + ": " + dlg.FileNames[i], Functions.GetTranslatedMessage(588, "Insert georeferenced image"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                          return;
                      }
                      //Array of string to be inserted in LISP:
                      arrFilesPathInLISP[i] = (System.IO.Path.GetFileName(dlg.FileNames[i]));
                  }
              }//end for
              
              //Get the result string to be executed by Lisp
              ResultString(arrFn, arrFilesPathInLISP);
              //Save options
              UpdateOptions();
              // Setting DialogResult before Close lets the caller's ShowDialog return OK; the
              // Cancel button returns Cancel through its own designer DialogResult.
              DialogResult = System.Windows.Forms.DialogResult.OK;
              this.Close();
          }   
      }

      //Save (update) settings to config file
      private void UpdateOptions()
      {
          //ZALBEZO Config
          try
          {
              // The file, section and key names must match those in GetOptions. The empty catch
              // swallows any write error, so a config problem never undoes an insert that has
              // already passed its checks.
              Profile confile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
              confile.SetValue("InsertGeoRefImage","ImageSavePathAbsolute", rbtnSaveImgAbsolutePath.Checked);
              confile.SetValue("InsertGeoRefImage","ImageSavePathRelative", rbtnSaveImgRelPath.Checked);
              confile.SetValue("InsertGeoRefImage","ImageSaveNoPath", rbtnSaveImgNoPath.Checked);
              confile.SetValue("InsertGeoRefImage","ImageSaveWithinDWG", rbtnSaveImgWithDwgFile.Checked);
              confile.SetValue("InsertGeoRefImage","OpenDlgStartsInLastFolder", rbtnOpenDlgLastFolder.Checked);
              confile.SetValue("InsertGeoRefImage","OpenDlgStartsInDWGFolder", rbtnOpenDlgDwgFolder.Checked);
              confile.SetValue("InsertGeoRefImage","OpenDlgStartsInFixedPath", rbtnOpenDlgFixedPath.Checked);
              confile.SetValue("InsertGeoRefImage","OpenDlgFixedPath",_strFixedPath);              
              confile.SetValue("InsertGeoRefImage","OpenDlgFLastFolder",_strLastfolder);                        
              confile.SetValue("InsertGeoRefImage","OpenDlgFilterIndex",_intFilterIndex);
          }
          catch {}
      }

      //Get saved settings from config file
      private void GetOptions()
      {
          //ZALBEZO Config
          try
          {
              // Keys are read in order, and the first missing or unparsable value throws into the
              // empty catch, so every control after it keeps its designer default. Both path
              // strings are read before the open-dialog radio buttons, so their handlers show the
              // loaded paths.
              Profile confile = new Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
              // Checking a radio button unchecks its siblings in the group box, so if several
              // saved flags are true, the last one read wins.
              rbtnSaveImgAbsolutePath.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage", "ImageSavePathAbsolute"));
              rbtnSaveImgRelPath.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage", "ImageSavePathRelative"));
              rbtnSaveImgNoPath.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage", "ImageSaveNoPath"));
              rbtnSaveImgWithDwgFile.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage", "ImageSaveWithinDWG"));
              _strFixedPath = (string)confile.GetValue("InsertGeoRefImage", "OpenDlgFixedPath");
              _intFilterIndex = int.Parse((string)confile.GetValue("InsertGeoRefImage", "OpenDlgFilterIndex"));
              _strLastfolder = (string)confile.GetValue("InsertGeoRefImage","OpenDlgFLastFolder");
              rbtnOpenDlgLastFolder.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage","OpenDlgStartsInLastFolder"));
              rbtnOpenDlgDwgFolder.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage","OpenDlgStartsInDWGFolder"));
              rbtnOpenDlgFixedPath.Checked = bool.Parse((string)confile.GetValue("InsertGeoRefImage", "OpenDlgStartsInFixedPath"));              
          }
          catch { }
      }
           
      //Get result string to be executed in lisp
      private void ResultString(string[] arrFilesPath, string[] arrFilesPathInLISP)
      {
          //Self-image saving path options are:
          //Option A - Absolute path:  e.g:
          //          C:/MyFolder/JPG/Image.jpg
          //Option B - Relative path:  e.g:
          //          ./Relative_Path/Image.jpg
          //          ../../Release_Path/Image.jpg
          //Option C - Not saving path: image file must be in the same folder as the DWG is located
          //          only the file name will be saved, e.g:
          //          Image.jpg
          
          //Lisp variables to evaluate
          _strCommandResult = "(";
          
          // The leading flag is 1 only for the hidden within-drawing option.
          _strCommandResult += rbtnSaveImgWithDwgFile.Checked ? "1 " : "0 ";
          _strCommandResult += "(";
          
          //images path         
          foreach (string el in arrFilesPath)
              _strCommandResult += "\"" + el.Replace("\\", "/") + "\" ";
                                       
          // The layout is (flag (full paths)(stored paths)), with each path quoted, backslashes
          // turned into forward slashes and a space after it. For example, one relative pick
          // C:\Maps\img\a.tif stored as img\a.tif gives (0 ("C:/Maps/img/a.tif" )("img/a.tif" )).
          _strCommandResult +=  ")(" ;
          
          //images path in Lisp expresions
          foreach (string el in arrFilesPathInLISP)
              _strCommandResult += "\"" + el.Replace("\\", "/") + "\" ";
          
          _strCommandResult +=  "))";
      } 

      //Localize dialog texts
      private void CultureDialog()
      {
          // Translations apply only when a message document is loaded; otherwise the designer's
          // English texts remain.
          if (Interface._messageDoc != null)
          {
              this.Text = Functions.GetTranslatedMessage(576, "");
              BtnAccept.Text = Functions.GetTranslatedMessage(5, "");
              BtnCancel.Text = Functions.GetTranslatedMessage(6, "");
              grpSavePathImg.Text = Functions.GetTranslatedMessage(577, "");
              rbtnSaveImgAbsolutePath.Text = Functions.GetTranslatedMessage(578, "");
              rbtnSaveImgRelPath.Text = Functions.GetTranslatedMessage(579, "");
              rbtnSaveImgNoPath.Text = Functions.GetTranslatedMessage(580, "");
              rbtnSaveImgWithDwgFile.Text = Functions.GetTranslatedMessage(581, "");
              grpOpenDlgStart.Text = Functions.GetTranslatedMessage(582, "");
              rbtnOpenDlgLastFolder.Text = Functions.GetTranslatedMessage(583, "");
              rbtnOpenDlgDwgFolder.Text = Functions.GetTranslatedMessage(584, "");
              rbtnOpenDlgFixedPath.Text = Functions.GetTranslatedMessage(585, "");
              btnSelectDirectory.Text = Functions.GetTranslatedMessage(589, "") + "...";
          }      
      }
        
      #region --- GUI events ---  

      private void rbtnOpenDlgFixedPath_CheckedChanged(object sender, System.EventArgs e)
      {
          // CheckedChanged also fires when a radio button is unchecked, so each handler acts only
          // for the button that became checked.
          if (rbtnOpenDlgFixedPath.Checked)
          {
              lblPath.Text = _strFixedPath;
              // Only the fixed-path choice enables the folder button; the other two handlers
              // disable it.
              btnSelectDirectory.Enabled = true;
          }
      }

      private void BtnHelp_Click(object sender, System.EventArgs e)
      {
          // Opens a fixed topic id in the help file named by Functions._helpProv.
          Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "160");
      }

      private void btnSelectDirectory_Click(object sender, System.EventArgs e)
      {
          // The guard matters because the button starts enabled from the designer, and it stays
          // enabled if no open-dialog option got checked while loading.
          if (rbtnOpenDlgFixedPath.Checked)
          {
              FolderBrowserDialog dlg;
              dlg = new FolderBrowserDialog();
              dlg.ShowNewFolderButton = true;
              dlg.Description = Functions.GetTranslatedMessage(589, ""); ;
              dlg.SelectedPath = _strFixedPath;
              // Cancelling the folder browser switches to the last-folder option, whose handler
              // disables the button, so a cancel never leaves the fixed-path option checked.
              if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
              {
                  _strFixedPath = dlg.SelectedPath;
                  // Choosing a fixed folder also makes it the last visited folder.
                  _strLastfolder = dlg.SelectedPath;
                  lblPath.Text = _strFixedPath;
              }
              else
                  rbtnOpenDlgLastFolder.Checked = true;
          }          
      }

      private void rbtnOpenDlgLastFolder_CheckedChanged(object sender, System.EventArgs e)
      {
          if (rbtnOpenDlgLastFolder.Checked)
          {
              lblPath.Text =_strLastfolder;
              btnSelectDirectory.Enabled = false;
          }
      }

      private void rbtnOpenDlgDwgFolder_CheckedChanged(object sender, System.EventArgs e)
      {
           if (rbtnOpenDlgDwgFolder.Checked)
           {
               // Shows the drawing folder, which is empty when no drawing path was given.
               lblPath.Text = _strDWGFolder;
               btnSelectDirectory.Enabled = false;
           }
      }
      #endregion --- GUI events ---
    }
}
