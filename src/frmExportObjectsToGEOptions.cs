/*
 * Shows a modal options dialog whose controls hold every export setting, and turns them into one
 * bracketed, space-separated parameter list when the user accepts. The constructor builds the
 * controls and applies translated captions. It then sets the built-in icon and colour modes and
 * overwrites them with whatever LoadConfiguration can read from AppConfig.cfg. Each colour choice
 * is a pair: a label whose Tag holds the ColorType, and a picture box whose BackColor holds the
 * RGB. The colour picker, the list builder and both settings methods read or write these pairs. On
 * Accept the list is built first, then the settings are saved, and the caller reads the list
 * through LispString.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Drawing.Imaging;

namespace ZALBEZO
{
    /// <summary>
    /// Fixed dialog with no taskbar entry. The Cancel button closes it with DialogResult.Cancel
    /// through CancelButton, while Accept runs btnAccept_Click, the only path that fills the
    /// parameter list.
    /// </summary>
    public class frmExportObjectsToGEOptions : Form
    {
        /// <summary>
        /// Parameter list handed back through LispString. Only FormLispString writes it, so after
        /// Cancel it keeps its initial value.
        /// </summary>
        private string _sLispString = "";
        
        /// <summary>
        /// Subfolder under Icons\Placemarks that holds the current marker icon. It is combined with
        /// the file name of _sDefaultPMIconLink to find the image to preview, so key and link must
        /// be changed together.
        /// </summary>
        private string _sDefaultPMIconKey;
        /// <summary>
        /// Full path of the current marker icon. It is exported with forward slashes and saved as
        /// PlacemarkIconLink, and is set by the defaults, the saved settings or the icon picker,
        /// whichever ran last.
        /// </summary>
        private string _sDefaultPMIconLink;

        //Define controls
        #region Defined Components
        IContainer components;
        Button btnHelp;
        Button btnCancel;
        Button btnAccept;
        CheckBox checkBox2;
        CheckBox checkBox3;
        TabPage tabPage3;
        GroupBox groupBox9;
        Label label22;
        TextBox txbPMName;
        Label label26;
        TextBox txbPMDescription;
        RadioButton rbtnSetSamePMName;
        RadioButton rbtnSetPMNameAsPtHandle;
        Label lblTagColor;
        Label label25;
        Button btnDefineTagColor;
        PictureBox pboxTagColor;
        Label label29;
        Label label30;
        NumericUpDown numTagOpacity;
        Label label31;
        NumericUpDown numTagScale;
        GroupBox groupBox2;
        Label lblIconDescription;
        PictureBox picbPMIcon;
        Button btnSelectPointIcon;
        Label lblPointColor;
        Label label23;
        Button btnDefinePointColor;
        PictureBox pboxPointColor;
        GroupBox groupBox4;
        Label label19;
        Label label20;
        NumericTextBox ntxbPointInsY;
        Label label21;
        NumericTextBox ntxbPointInsX;
        Label label14;
        Label label17;
        NumericUpDown numPointOpacity;
        Label label18;
        NumericUpDown numPointScale;
        TabPage tabPage1;
        GroupBox groupBox7;
        Label label12;
        NumericTextBox ntxbMaxSegLength;
        Label label4;
        NumericUpDown numDeflectionAngle;
        Label label13;
        TextBox txbName;
        TextBox txbDescription;
        Label label3;
        GroupBox grpIncludeLinesArcs;
        CheckBox chkIncludePoints;
        CheckBox chkOpenPolygon;
        CheckBox chkClosedPolygon;
        CheckBox chkIncludeCircles;
        CheckBox chkIncludeArcs;
        CheckBox chkIncludeLines;
        GroupBox groupBox3;
        Label lblLineColor;
        Button btnDefineLineColor;
        PictureBox pboxLineColor;
        Label label15;
        Label label6;
        Label label11;
        Label label7;
        NumericUpDown numLineWidth;
        NumericUpDown numLineOpacity;
        GroupBox grpFill;
        Label lblFillColor;
        Label label16;
        Button btnDefineFillColor;
        PictureBox pboxFillColor;
        CheckBox chkDrawOutline;
        Label label5;
        Label label1;
        CheckBox chkFillPolygon;
        NumericUpDown numFillOpacity;
        TabControl tabControl1;

        #endregion

        //Create form
        public frmExportObjectsToGEOptions()
        {
            //Required for Windows Form Designer support
            InitializeComponent();

            //Coloca el texto a los controles en el idioma actual
            OpenMessageDoc();

            //Inicializa las imágenes e iconos de ayuda
            Functions.InitHelp();

            //Defina la imagen y los datos del icono de marca de posición
            InitDefaultPlacemarkIcon();

            //Inicializa el formulario
            LoadConfiguration();
        }

        //Clean up any resources being used
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, not from the finalizer,
            // then lets the base form release its controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Note: The following procedure is required by the Windows Form Designer. It can be modified using the Windows Form Designer. Do not modify using the code editor. 
        void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExportObjectsToGEOptions));
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.numPointScale = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.numPointOpacity = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.ntxbPointInsX = new ZALBEZO.NumericTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.ntxbPointInsY = new ZALBEZO.NumericTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.pboxPointColor = new System.Windows.Forms.PictureBox();
            this.btnDefinePointColor = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.lblPointColor = new System.Windows.Forms.Label();
            this.btnSelectPointIcon = new System.Windows.Forms.Button();
            this.picbPMIcon = new System.Windows.Forms.PictureBox();
            this.lblIconDescription = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.numTagScale = new System.Windows.Forms.NumericUpDown();
            this.label31 = new System.Windows.Forms.Label();
            this.numTagOpacity = new System.Windows.Forms.NumericUpDown();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.pboxTagColor = new System.Windows.Forms.PictureBox();
            this.btnDefineTagColor = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.lblTagColor = new System.Windows.Forms.Label();
            this.rbtnSetPMNameAsPtHandle = new System.Windows.Forms.RadioButton();
            this.rbtnSetSamePMName = new System.Windows.Forms.RadioButton();
            this.txbPMDescription = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.txbPMName = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.grpFill = new System.Windows.Forms.GroupBox();
            this.numFillOpacity = new System.Windows.Forms.NumericUpDown();
            this.chkFillPolygon = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.chkDrawOutline = new System.Windows.Forms.CheckBox();
            this.pboxFillColor = new System.Windows.Forms.PictureBox();
            this.btnDefineFillColor = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.lblFillColor = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.numLineOpacity = new System.Windows.Forms.NumericUpDown();
            this.numLineWidth = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.pboxLineColor = new System.Windows.Forms.PictureBox();
            this.btnDefineLineColor = new System.Windows.Forms.Button();
            this.lblLineColor = new System.Windows.Forms.Label();
            this.grpIncludeLinesArcs = new System.Windows.Forms.GroupBox();
            this.chkIncludeLines = new System.Windows.Forms.CheckBox();
            this.chkIncludeArcs = new System.Windows.Forms.CheckBox();
            this.chkIncludeCircles = new System.Windows.Forms.CheckBox();
            this.chkClosedPolygon = new System.Windows.Forms.CheckBox();
            this.chkOpenPolygon = new System.Windows.Forms.CheckBox();
            this.chkIncludePoints = new System.Windows.Forms.CheckBox();
            this.txbDescription = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txbName = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.numDeflectionAngle = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.ntxbMaxSegLength = new ZALBEZO.NumericTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPointScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPointOpacity)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxPointColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbPMIcon)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTagScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTagOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxTagColor)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.grpFill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFillOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxFillColor)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLineOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxLineColor)).BeginInit();
            this.grpIncludeLinesArcs.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeflectionAngle)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnAccept
            // 
            resources.ApplyResources(this.btnAccept, "btnAccept");
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Checked = true;
            this.checkBox2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Checked = true;
            this.checkBox3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox9);
            this.tabPage3.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblIconDescription);
            this.groupBox2.Controls.Add(this.picbPMIcon);
            this.groupBox2.Controls.Add(this.btnSelectPointIcon);
            this.groupBox2.Controls.Add(this.lblPointColor);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.btnDefinePointColor);
            this.groupBox2.Controls.Add(this.pboxPointColor);
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.numPointOpacity);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.numPointScale);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // numPointScale
            // 
            this.numPointScale.DecimalPlaces = 2;
            resources.ApplyResources(this.numPointScale, "numPointScale");
            this.numPointScale.Name = "numPointScale";
            this.numPointScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // numPointOpacity
            // 
            resources.ApplyResources(this.numPointOpacity, "numPointOpacity");
            this.numPointOpacity.Name = "numPointOpacity";
            this.numPointOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label19);
            this.groupBox4.Controls.Add(this.label20);
            this.groupBox4.Controls.Add(this.ntxbPointInsY);
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.ntxbPointInsX);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // ntxbPointInsX
            // 
            this.ntxbPointInsX.AllowNegative = true;
            this.ntxbPointInsX.AllowZero = true;
            this.ntxbPointInsX.DecimalPlaces = 3;
            this.ntxbPointInsX.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxbPointInsX.DoubleValue = ((double)(0));
            this.ntxbPointInsX.Format = "0.000";
            this.ntxbPointInsX.IntValue = 0;
            resources.ApplyResources(this.ntxbPointInsX, "ntxbPointInsX");
            this.ntxbPointInsX.MaxValue = new decimal(new int[] {
            -1744830464,
            1364693707,
            -12368715,
            0});
            this.ntxbPointInsX.MinValue = new decimal(new int[] {
            -1744830464,
            1364693707,
            -12368715,
            -2147483648});
            this.ntxbPointInsX.Name = "ntxbPointInsX";
            this.ntxbPointInsX.ValidNumber = false;
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // ntxbPointInsY
            // 
            this.ntxbPointInsY.AllowNegative = true;
            this.ntxbPointInsY.AllowZero = true;
            this.ntxbPointInsY.DecimalPlaces = 3;
            this.ntxbPointInsY.DecimalValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntxbPointInsY.DoubleValue = ((double)(0));
            this.ntxbPointInsY.Format = "0.000";
            this.ntxbPointInsY.IntValue = 0;
            resources.ApplyResources(this.ntxbPointInsY, "ntxbPointInsY");
            this.ntxbPointInsY.MaxValue = new decimal(new int[] {
            -1744830464,
            1364693707,
            -12368715,
            0});
            this.ntxbPointInsY.MinValue = new decimal(new int[] {
            -1744830464,
            1364693707,
            -12368715,
            -2147483648});
            this.ntxbPointInsY.Name = "ntxbPointInsY";
            this.ntxbPointInsY.ValidNumber = false;
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // pboxPointColor
            // 
            this.pboxPointColor.BackColor = System.Drawing.Color.White;
            this.pboxPointColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pboxPointColor, "pboxPointColor");
            this.pboxPointColor.Name = "pboxPointColor";
            this.pboxPointColor.TabStop = false;
            // 
            // btnDefinePointColor
            // 
            resources.ApplyResources(this.btnDefinePointColor, "btnDefinePointColor");
            this.btnDefinePointColor.Name = "btnDefinePointColor";
            this.btnDefinePointColor.UseVisualStyleBackColor = true;
            this.btnDefinePointColor.Click += new System.EventHandler(this.btnDefinePointColor_Click);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // lblPointColor
            // 
            resources.ApplyResources(this.lblPointColor, "lblPointColor");
            this.lblPointColor.Name = "lblPointColor";
            // 
            // btnSelectPointIcon
            // 
            resources.ApplyResources(this.btnSelectPointIcon, "btnSelectPointIcon");
            this.btnSelectPointIcon.Name = "btnSelectPointIcon";
            this.btnSelectPointIcon.UseVisualStyleBackColor = true;
            this.btnSelectPointIcon.Click += new System.EventHandler(this.btnSelectPointIcon_Click);
            // 
            // picbPMIcon
            // 
            resources.ApplyResources(this.picbPMIcon, "picbPMIcon");
            this.picbPMIcon.Name = "picbPMIcon";
            this.picbPMIcon.TabStop = false;
            // 
            // lblIconDescription
            // 
            resources.ApplyResources(this.lblIconDescription, "lblIconDescription");
            this.lblIconDescription.Name = "lblIconDescription";
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.txbPMName);
            this.groupBox9.Controls.Add(this.label26);
            this.groupBox9.Controls.Add(this.txbPMDescription);
            this.groupBox9.Controls.Add(this.rbtnSetSamePMName);
            this.groupBox9.Controls.Add(this.rbtnSetPMNameAsPtHandle);
            this.groupBox9.Controls.Add(this.lblTagColor);
            this.groupBox9.Controls.Add(this.label25);
            this.groupBox9.Controls.Add(this.btnDefineTagColor);
            this.groupBox9.Controls.Add(this.pboxTagColor);
            this.groupBox9.Controls.Add(this.label29);
            this.groupBox9.Controls.Add(this.label30);
            this.groupBox9.Controls.Add(this.numTagOpacity);
            this.groupBox9.Controls.Add(this.label31);
            this.groupBox9.Controls.Add(this.numTagScale);
            resources.ApplyResources(this.groupBox9, "groupBox9");
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.TabStop = false;
            // 
            // numTagScale
            // 
            this.numTagScale.DecimalPlaces = 2;
            resources.ApplyResources(this.numTagScale, "numTagScale");
            this.numTagScale.Name = "numTagScale";
            this.numTagScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // numTagOpacity
            // 
            resources.ApplyResources(this.numTagOpacity, "numTagOpacity");
            this.numTagOpacity.Name = "numTagOpacity";
            this.numTagOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // pboxTagColor
            // 
            this.pboxTagColor.BackColor = System.Drawing.Color.White;
            this.pboxTagColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pboxTagColor, "pboxTagColor");
            this.pboxTagColor.Name = "pboxTagColor";
            this.pboxTagColor.TabStop = false;
            // 
            // btnDefineTagColor
            // 
            resources.ApplyResources(this.btnDefineTagColor, "btnDefineTagColor");
            this.btnDefineTagColor.Name = "btnDefineTagColor";
            this.btnDefineTagColor.UseVisualStyleBackColor = true;
            this.btnDefineTagColor.Click += new System.EventHandler(this.btnDefineTagColor_Click);
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // lblTagColor
            // 
            resources.ApplyResources(this.lblTagColor, "lblTagColor");
            this.lblTagColor.Name = "lblTagColor";
            // 
            // rbtnSetPMNameAsPtHandle
            // 
            resources.ApplyResources(this.rbtnSetPMNameAsPtHandle, "rbtnSetPMNameAsPtHandle");
            this.rbtnSetPMNameAsPtHandle.Checked = true;
            this.rbtnSetPMNameAsPtHandle.Name = "rbtnSetPMNameAsPtHandle";
            this.rbtnSetPMNameAsPtHandle.TabStop = true;
            this.rbtnSetPMNameAsPtHandle.UseVisualStyleBackColor = true;
            // 
            // rbtnSetSamePMName
            // 
            resources.ApplyResources(this.rbtnSetSamePMName, "rbtnSetSamePMName");
            this.rbtnSetSamePMName.Name = "rbtnSetSamePMName";
            this.rbtnSetSamePMName.UseVisualStyleBackColor = true;
            this.rbtnSetSamePMName.CheckedChanged += new System.EventHandler(this.rbtnSetSamePMName_CheckedChanged);
            // 
            // txbPMDescription
            // 
            resources.ApplyResources(this.txbPMDescription, "txbPMDescription");
            this.txbPMDescription.Name = "txbPMDescription";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // txbPMName
            // 
            resources.ApplyResources(this.txbPMName, "txbPMName");
            this.txbPMName.Name = "txbPMName";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox7);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.txbName);
            this.tabPage1.Controls.Add(this.txbDescription);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.grpIncludeLinesArcs);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.grpFill);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // grpFill
            // 
            this.grpFill.Controls.Add(this.lblFillColor);
            this.grpFill.Controls.Add(this.label16);
            this.grpFill.Controls.Add(this.btnDefineFillColor);
            this.grpFill.Controls.Add(this.pboxFillColor);
            this.grpFill.Controls.Add(this.chkDrawOutline);
            this.grpFill.Controls.Add(this.label5);
            this.grpFill.Controls.Add(this.label1);
            this.grpFill.Controls.Add(this.chkFillPolygon);
            this.grpFill.Controls.Add(this.numFillOpacity);
            resources.ApplyResources(this.grpFill, "grpFill");
            this.grpFill.Name = "grpFill";
            this.grpFill.TabStop = false;
            // 
            // numFillOpacity
            // 
            resources.ApplyResources(this.numFillOpacity, "numFillOpacity");
            this.numFillOpacity.Name = "numFillOpacity";
            this.numFillOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // chkFillPolygon
            // 
            resources.ApplyResources(this.chkFillPolygon, "chkFillPolygon");
            this.chkFillPolygon.Name = "chkFillPolygon";
            this.chkFillPolygon.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // chkDrawOutline
            // 
            resources.ApplyResources(this.chkDrawOutline, "chkDrawOutline");
            this.chkDrawOutline.Checked = true;
            this.chkDrawOutline.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDrawOutline.Name = "chkDrawOutline";
            this.chkDrawOutline.UseVisualStyleBackColor = true;
            // 
            // pboxFillColor
            // 
            this.pboxFillColor.BackColor = System.Drawing.Color.White;
            this.pboxFillColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pboxFillColor, "pboxFillColor");
            this.pboxFillColor.Name = "pboxFillColor";
            this.pboxFillColor.TabStop = false;
            // 
            // btnDefineFillColor
            // 
            resources.ApplyResources(this.btnDefineFillColor, "btnDefineFillColor");
            this.btnDefineFillColor.Name = "btnDefineFillColor";
            this.btnDefineFillColor.UseVisualStyleBackColor = true;
            this.btnDefineFillColor.Click += new System.EventHandler(this.btnDefineFillColor_Click);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // lblFillColor
            // 
            resources.ApplyResources(this.lblFillColor, "lblFillColor");
            this.lblFillColor.Name = "lblFillColor";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lblLineColor);
            this.groupBox3.Controls.Add(this.btnDefineLineColor);
            this.groupBox3.Controls.Add(this.pboxLineColor);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.numLineWidth);
            this.groupBox3.Controls.Add(this.numLineOpacity);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // numLineOpacity
            // 
            resources.ApplyResources(this.numLineOpacity, "numLineOpacity");
            this.numLineOpacity.Name = "numLineOpacity";
            this.numLineOpacity.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // numLineWidth
            // 
            this.numLineWidth.DecimalPlaces = 1;
            this.numLineWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            resources.ApplyResources(this.numLineWidth, "numLineWidth");
            this.numLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numLineWidth.Name = "numLineWidth";
            this.numLineWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // pboxLineColor
            // 
            this.pboxLineColor.BackColor = System.Drawing.Color.White;
            this.pboxLineColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pboxLineColor, "pboxLineColor");
            this.pboxLineColor.Name = "pboxLineColor";
            this.pboxLineColor.TabStop = false;
            // 
            // btnDefineLineColor
            // 
            resources.ApplyResources(this.btnDefineLineColor, "btnDefineLineColor");
            this.btnDefineLineColor.Name = "btnDefineLineColor";
            this.btnDefineLineColor.UseVisualStyleBackColor = true;
            this.btnDefineLineColor.Click += new System.EventHandler(this.btnDefineLineColor_Click);
            // 
            // lblLineColor
            // 
            resources.ApplyResources(this.lblLineColor, "lblLineColor");
            this.lblLineColor.Name = "lblLineColor";
            // 
            // grpIncludeLinesArcs
            // 
            this.grpIncludeLinesArcs.Controls.Add(this.chkIncludePoints);
            this.grpIncludeLinesArcs.Controls.Add(this.chkOpenPolygon);
            this.grpIncludeLinesArcs.Controls.Add(this.chkClosedPolygon);
            this.grpIncludeLinesArcs.Controls.Add(this.chkIncludeCircles);
            this.grpIncludeLinesArcs.Controls.Add(this.chkIncludeArcs);
            this.grpIncludeLinesArcs.Controls.Add(this.chkIncludeLines);
            resources.ApplyResources(this.grpIncludeLinesArcs, "grpIncludeLinesArcs");
            this.grpIncludeLinesArcs.Name = "grpIncludeLinesArcs";
            this.grpIncludeLinesArcs.TabStop = false;
            // 
            // chkIncludeLines
            // 
            resources.ApplyResources(this.chkIncludeLines, "chkIncludeLines");
            this.chkIncludeLines.Checked = true;
            this.chkIncludeLines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeLines.Name = "chkIncludeLines";
            this.chkIncludeLines.UseVisualStyleBackColor = true;
            // 
            // chkIncludeArcs
            // 
            resources.ApplyResources(this.chkIncludeArcs, "chkIncludeArcs");
            this.chkIncludeArcs.Checked = true;
            this.chkIncludeArcs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeArcs.Name = "chkIncludeArcs";
            this.chkIncludeArcs.UseVisualStyleBackColor = true;
            // 
            // chkIncludeCircles
            // 
            resources.ApplyResources(this.chkIncludeCircles, "chkIncludeCircles");
            this.chkIncludeCircles.Checked = true;
            this.chkIncludeCircles.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludeCircles.Name = "chkIncludeCircles";
            this.chkIncludeCircles.UseVisualStyleBackColor = true;
            // 
            // chkClosedPolygon
            // 
            resources.ApplyResources(this.chkClosedPolygon, "chkClosedPolygon");
            this.chkClosedPolygon.Checked = true;
            this.chkClosedPolygon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkClosedPolygon.Name = "chkClosedPolygon";
            this.chkClosedPolygon.UseVisualStyleBackColor = true;
            // 
            // chkOpenPolygon
            // 
            resources.ApplyResources(this.chkOpenPolygon, "chkOpenPolygon");
            this.chkOpenPolygon.Checked = true;
            this.chkOpenPolygon.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOpenPolygon.Name = "chkOpenPolygon";
            this.chkOpenPolygon.UseVisualStyleBackColor = true;
            // 
            // chkIncludePoints
            // 
            resources.ApplyResources(this.chkIncludePoints, "chkIncludePoints");
            this.chkIncludePoints.Checked = true;
            this.chkIncludePoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIncludePoints.Name = "chkIncludePoints";
            this.chkIncludePoints.UseVisualStyleBackColor = true;
            // 
            // txbDescription
            // 
            resources.ApplyResources(this.txbDescription, "txbDescription");
            this.txbDescription.Name = "txbDescription";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txbName
            // 
            resources.ApplyResources(this.txbName, "txbName");
            this.txbName.Name = "txbName";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label12);
            this.groupBox7.Controls.Add(this.ntxbMaxSegLength);
            this.groupBox7.Controls.Add(this.label4);
            this.groupBox7.Controls.Add(this.numDeflectionAngle);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // numDeflectionAngle
            // 
            resources.ApplyResources(this.numDeflectionAngle, "numDeflectionAngle");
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
            this.numDeflectionAngle.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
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
            this.ntxbMaxSegLength.DoubleValue = ((double)(20));
            this.ntxbMaxSegLength.Format = "0.00";
            this.ntxbMaxSegLength.IntValue = 20;
            resources.ApplyResources(this.ntxbMaxSegLength, "ntxbMaxSegLength");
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
            this.ntxbMaxSegLength.ValidNumber = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // frmExportObjectsToGEOptions
            // 
            this.AcceptButton = this.btnAccept;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportObjectsToGEOptions";
            this.ShowInTaskbar = false;
            this.tabPage3.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPointScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPointOpacity)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxPointColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbPMIcon)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numTagScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTagOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxTagColor)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.grpFill.ResumeLayout(false);
            this.grpFill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numFillOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxFillColor)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLineOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxLineColor)).EndInit();
            this.grpIncludeLinesArcs.ResumeLayout(false);
            this.grpIncludeLinesArcs.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDeflectionAngle)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        //Return the string by Accept button
        public string LispString
        {
            // Returns the list built on the last Accept, so it is meant to be read after
            // ShowDialog returns OK.
            get { return _sLispString; }
        }

        //Initializes the picture and the description of marker icon
        void InitDefaultPlacemarkIcon()
        {
            // Built-in marker icon used until a saved setting or the picker replaces it.
            _sDefaultPMIconKey = "Points";
            _sDefaultPMIconLink = Functions.GetAppPath()
                + "\\Icons\\PlaceMarks\\Points\\pdmode32.png";
            string sDefaultPMIconName = System.IO.Path.GetFileName(_sDefaultPMIconLink);
            // The preview path is rebuilt from the key plus the link's file name instead of using
            // the link itself, the same way LoadConfiguration does.
            string sIconPath = Functions.GetAppPath() + "\\Icons\\PlaceMarks\\"
                + _sDefaultPMIconKey + "\\" + sDefaultPMIconName;
            //Loads the images to select the icon
            if (System.IO.File.Exists(sIconPath) == true)
            {
                // A read or decode failure is swallowed: the picture box stays empty and the
                // description keeps its designer text, while key and link still name the default
                // icon.
                try
                {
                    FileStream fs = new System.IO.FileStream(sIconPath, System.IO.FileMode.Open);
                    this.picbPMIcon.Image = new Bitmap(fs);
                    // The description is the file name and pixel size; for example, an image 32
                    // pixels square gives "pdmode32.png, 32x32".
                    this.lblIconDescription.Text = sDefaultPMIconName + ", "
                     + this.picbPMIcon.Image.Size.Width + "x"
                     + this.picbPMIcon.Image.Size.Height;
                    fs.Close();
                }
                catch
                { }
            }
            //Define the colors of the type icon rendering labels and boxes
            // Line, fill and point colours start as the object-colour mode with hidden swatches.
            // The label colour starts as a defined colour with a visible white swatch from the
            // designer. These captions replace the ones OpenMessageDoc set just before.
            InitializeObjectColor(lblLineColor, pboxLineColor, ColorType.ByObject);
            InitializeObjectColor(lblFillColor, pboxFillColor, ColorType.ByObject);
            InitializeObjectColor(lblPointColor, pboxPointColor, ColorType.ByObject);
            InitializeObjectColor(lblTagColor, pboxTagColor, ColorType.Defined);
        }//End InitDefaultPlacemarkIcon

        //Set the appropriate controls according to object color type
        void InitializeObjectColor(Label lblName, PictureBox pboxColor, ColorType objColorType)
        {
            // Keeps caption, swatch visibility and Tag in step; the swatch is shown only in the
            // defined mode, the one mode in which the colour picker sets its BackColor.
            if (objColorType == ColorType.ByObject)
            {
                lblName.Text = Functions.GetTranslatedMessage(303, "Use object color");
                pboxColor.Visible = false;
            }
            else if (objColorType == ColorType.ByDefault)
            {
                lblName.Text = Functions.GetTranslatedMessage(302, "Use default color");
                pboxColor.Visible = false;
            }
            else//Defined
            {
                lblName.Text = Functions.GetTranslatedMessage(248, "Use defined color");
                pboxColor.Visible = true;
            }
            // The Tag is the only record of the colour mode. FormLispString and SaveConfiguration
            // unbox it as ColorType, so every colour label must pass through here first, or the
            // unboxing of a null Tag throws.
            lblName.Tag = objColorType;
        }//End InitializeObjectColor

        /// <summary>
        /// Runs from the Accept button and, because it is the form's AcceptButton, from the Enter
        /// key.
        /// </summary>
        void btnAccept_Click(object sender, EventArgs e)
        {
            //Define la cadena Lisp
            FormLispString();

            // The result is set before saving, so a save failure, which SaveConfiguration
            // swallows, still returns OK with the list already built.
            DialogResult = DialogResult.OK;

            //Guarda la configuración
            SaveConfiguration();

            Close();
        }

        //Define la cadena Lisp
        void FormLispString()
        {
            // The items carry no names, so each item's meaning is its position in a fixed order of
            // 29; inserting, removing or moving one shifts every item after it.
            _sLispString = "(";
            // Flags are written as 1 or 0; for example, closed polylines on and open polylines off
            // start the list as "(1 0 ".
            _sLispString += chkClosedPolygon.Checked == true ? "1 " : "0 ";
            _sLispString += chkOpenPolygon.Checked == true ? "1 " : "0 ";
            _sLispString += chkDrawOutline.Checked == true ? "1 " : "0 ";
            // The colour mode is written as the integer value of the ColorType held in the label's
            // Tag.
            _sLispString += (int)(ColorType)lblLineColor.Tag + " ";
            // Nested list of red, green, blue and alpha. The RGB comes from the swatch even when
            // the mode is not a defined colour, so it is whatever colour the swatch last held.
            // Alpha scales the opacity percentage onto 0 to 255, and the byte cast drops the
            // fraction: 100 gives 255, and 50 gives 127.5, so 127.
            _sLispString += "(" + pboxLineColor.BackColor.R + " " + pboxLineColor.BackColor.G + " " + pboxLineColor.BackColor.B
              + " " + (byte)(numLineOpacity.Value / 100 * 255) + ") ";
            _sLispString += chkFillPolygon.Checked == true ? "1 " : "0 ";
            _sLispString += (int)(ColorType)lblFillColor.Tag + " ";
            _sLispString += "(" + pboxFillColor.BackColor.R + " " + pboxFillColor.BackColor.G + " " + pboxFillColor.BackColor.B
              + " " + (byte)(numFillOpacity.Value / 100 * 255) +  ") ";

            // Numbers are formatted with Interface._cInfoEnUS rather than the current culture, so
            // the decimal separator does not follow the user's regional settings.
            // LoadConfiguration parses with the same object.
            _sLispString += numPointScale.Value.ToString(Interface._cInfoEnUS) + " ";
            _sLispString += "(" + pboxPointColor.BackColor.R + " " + pboxPointColor.BackColor.G + " " + pboxPointColor.BackColor.B
              + " " + (byte)(numPointOpacity.Value / 100 * 255) + ") ";
            // Marker offsets are taken from the DoubleValue of the numeric text boxes, not from
            // their text.
            _sLispString += ntxbPointInsX.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            _sLispString += ntxbPointInsY.DoubleValue.ToString(Interface._cInfoEnUS) + " ";

            // The path is quoted and its backslashes become forward slashes; for example,
            // C:\App\Icons\x.png is written as "C:/App/Icons/x.png".
            _sLispString += "\"" + _sDefaultPMIconLink.Replace('\\', '/') + "\" ";
            // Free text goes between double quotes, escaped by Functions.LispEscape.
            _sLispString += "\"" + Functions.LispEscape(txbDescription.Text) + "\" ";
            _sLispString += numDeflectionAngle.Value.ToString(Interface._cInfoEnUS) + " ";
            _sLispString += numLineWidth.Value.ToString(Interface._cInfoEnUS) + " ";
            _sLispString += ntxbMaxSegLength.DoubleValue.ToString(Interface._cInfoEnUS) + " ";
            _sLispString += "\"" + Functions.LispEscape(txbName.Text) + "\" ";
            // Lines and arcs count only while their group box is enabled, but circles and points
            // follow their check boxes alone even though they sit in the same group.
            _sLispString += grpIncludeLinesArcs.Enabled && chkIncludeLines.Checked == true ? "1 " : "0 ";
            _sLispString += grpIncludeLinesArcs.Enabled && chkIncludeArcs.Checked == true ? "1 " : "0 ";
            _sLispString += chkIncludeCircles.Checked == true ? "1 " : "0 ";
            _sLispString += chkIncludePoints.Checked == true ? "1 " : "0 ";
            // The point colour mode comes here, after the include flags, not next to the point
            // colour list.
            _sLispString += (int)(ColorType)lblPointColor.Tag + " ";
            _sLispString += numTagScale.Value.ToString(Interface._cInfoEnUS) + " ";
            _sLispString += "(" + pboxTagColor.BackColor.R + " " + pboxTagColor.BackColor.G + " " + pboxTagColor.BackColor.B
              + " " + (byte)(numTagOpacity.Value / 100 * 255) + ") ";
            _sLispString += (int)(ColorType)lblTagColor.Tag + " ";
            // Writes 1 for one shared name and description, 0 when rbtnSetPMNameAsPtHandle is
            // chosen. The two quoted strings after it are sent in both cases.
            _sLispString += rbtnSetSamePMName.Checked == true ? "1 " : "0 ";
            _sLispString += "\"" + Functions.LispEscape(txbPMName.Text) + "\" ";
            _sLispString += "\"" + Functions.LispEscape(txbPMDescription.Text) + "\" ";
            // The last item keeps its trailing space before the closing bracket.
            _sLispString += ")";
        }

        void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens topic 60 of the help file named by the shared help provider, with this form as
            // parent.
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace,
               HelpNavigator.TopicId, "60");
        }

        void btnSelectPointIcon_Click(object sender, EventArgs e)
        {
            // The picker receives the current key and link. On OK its image, key, link and
            // description replace the form's, and these feed both the list and the saved settings;
            // on Cancel nothing changes.
            frmPlaceMarkIconPicker frmClass = new frmPlaceMarkIconPicker(
                this._sDefaultPMIconKey, this._sDefaultPMIconLink);
            frmClass.ShowDialog(this);
            if (frmClass.DialogResult == DialogResult.OK)
            {
                picbPMIcon.Image = frmClass.IconImage;
                _sDefaultPMIconKey = frmClass.IconKey;
                _sDefaultPMIconLink = frmClass.IconLink;
                lblIconDescription.Text = frmClass.IconDescription;
            }
        }//End btnSelectPointIcon_Click

        //Sets the color settings
        void SelectObjectColor(Label lblName, PictureBox pboxColor)
        {
            // Shared by the four colour buttons. The picked mode goes through
            // InitializeObjectColor, and only a defined colour also sets the swatch's BackColor.
            // Choosing another mode keeps the old RGB, which is still exported and saved.
            frmSelectObjectColor frmClass = new frmSelectObjectColor();
            frmClass.ShowDialog(this);
            if (frmClass.DialogResult == DialogResult.OK)
            {
                InitializeObjectColor(lblName, pboxColor, frmClass.ObjectColorType);
                if (frmClass.ObjectColorType == ColorType.Defined)
                {
                    pboxColor.Visible = true;
                    pboxColor.BackColor = frmClass.DefinedColor;
                }
                else
                {
                    pboxColor.Visible = false;
                }
            }
        }//End SelectObjectColor

        /// <summary>
        /// Each colour button passes its own label and swatch pair to the shared picker handler.
        /// </summary>
        void btnDefineLineColor_Click(object sender, EventArgs e)
        {
            SelectObjectColor(lblLineColor, pboxLineColor);
        }

        void btnDefineFillColor_Click(object sender, EventArgs e)
        {
            SelectObjectColor(lblFillColor, pboxFillColor);
        }

        void btnDefinePointColor_Click(object sender, EventArgs e)
        {
            SelectObjectColor(lblPointColor, pboxPointColor);
        }

        void btnDefineTagColor_Click(object sender, EventArgs e)
        {
            SelectObjectColor(lblTagColor, pboxTagColor);
        }

        void rbtnSetSamePMName_CheckedChanged(object sender, EventArgs e)
        {
            // Only the name box follows this option; the description box stays as it is. The
            // handler runs on every change, including one caused by LoadConfiguration restoring
            // the choice.
            txbPMName.Enabled = rbtnSetSamePMName.Checked;
        }

        //Register the used settings
        void SaveConfiguration()
        {
            // One try covers every write: the first exception stops all later writes and is
            // swallowed.
            try
            {
                // Everything goes to AppConfig.cfg in the application folder, under the section
                // ExportObjectsToGE. The key names must match the ones read back in
                // LoadConfiguration.
                AMS.Profile.Profile appPerfil = new AMS.Profile.Xml(
                    ZALBEZO.Functions.GetAppPath() + "\\AppConfig.cfg");
                appPerfil.SetValue("ExportObjectsToGE", "ObjectGroupName", this.txbName.Text);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectGroupDescription", this.txbDescription.Text);
                // Booleans, decimals and bytes are handed over as objects. LoadConfiguration reads
                // each entry back as a string and parses it with the matching Parse method.
                appPerfil.SetValue("ExportObjectsToGE", "ObjectExportClosedPolylines", this.chkClosedPolygon.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectExportOpenPolylines", this.chkOpenPolygon.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectExportLines", this.chkIncludeLines.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectExportCircles", this.chkIncludeCircles.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectExportArcs", this.chkIncludeArcs.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectExportPoints", this.chkIncludePoints.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectLineThickness", this.numLineWidth.Value);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectLineOpacity", this.numLineOpacity.Value);
                // Colour modes are stored as the ColorType integer, and colours as three separate
                // components from 0 to 255, without alpha.
                appPerfil.SetValue("ExportObjectsToGE", "ObjectLineColorType", (int)(ColorType)lblLineColor.Tag);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectLineColorRed", pboxLineColor.BackColor.R);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectLineColorGreen", pboxLineColor.BackColor.G);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectLineColorBlue", pboxLineColor.BackColor.B);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillOpacity", this.numFillOpacity.Value);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillColorType", (int)(ColorType)lblFillColor.Tag);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillColorRed", pboxFillColor.BackColor.R);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillColorGreen", pboxFillColor.BackColor.G);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillColorBlue", pboxFillColor.BackColor.B);

                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillApplyColor", this.chkFillPolygon.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "ObjectFillDrawOutline", this.chkDrawOutline.Checked);

                // The segment length is stored from DoubleValue, the deflection angle from the
                // up-down's decimal Value.
                appPerfil.SetValue("ExportObjectsToGE", "DatumCurveMaxSegLength", ntxbMaxSegLength.DoubleValue);
                appPerfil.SetValue("ExportObjectsToGE", "DatumCurveMaxDefAngle", numDeflectionAngle.Value);

                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkScale", this.numPointScale.Value);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkOpacity", this.numPointOpacity.Value);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkOffsetX", ntxbPointInsX.DoubleValue);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkOffsetY", ntxbPointInsY.DoubleValue);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkColorType", (int)(ColorType)lblPointColor.Tag);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkColorRed", pboxPointColor.BackColor.R);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkColorGreen", pboxPointColor.BackColor.G);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkColorBlue", pboxPointColor.BackColor.B);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkIconKey", this._sDefaultPMIconKey);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkIconLink", this._sDefaultPMIconLink);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagScale", this.numTagScale.Value);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagOpacity", this.numTagOpacity.Value);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagColorType", (int)(ColorType)lblTagColor.Tag);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagColorRed", pboxTagColor.BackColor.R);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagColorGreen", pboxTagColor.BackColor.G);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagColorBlue", pboxTagColor.BackColor.B);
                // Both radio buttons are stored even though only one can be checked;
                // LoadConfiguration restores them in this same order.
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagNameSameAsPtHandle", this.rbtnSetPMNameAsPtHandle.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagSetNameDescForAll", this.rbtnSetSamePMName.Checked);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagName", this.txbPMName.Text);
                appPerfil.SetValue("ExportObjectsToGE", "PlacemarkTagDesc", this.txbPMDescription.Text);
            }
            catch { }
        }//End SaveConfiguration

        //Restore used settings
        void LoadConfiguration()
        {
            // One try covers every read. The first entry that is missing, unparsable or out of
            // range throws, the exception is swallowed, and every control after it keeps its
            // designer or default value. A partly valid file therefore restores only the settings
            // before its first bad entry.
            try
            {
                AMS.Profile.Profile appPerfil = new AMS.Profile.Xml(
                    Functions.GetAppPath() + "\\AppConfig.cfg");

                txbName.Text = (String)appPerfil.GetValue("ExportObjectsToGE", "ObjectGroupName");
                txbDescription.Text = (String)appPerfil.GetValue("ExportObjectsToGE", "ObjectGroupDescription");
                // bool.Parse accepts only True or False, in any letter case, with surrounding
                // spaces ignored.
                chkClosedPolygon.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectExportClosedPolylines"));
                chkOpenPolygon.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectExportOpenPolylines"));
                chkIncludeLines.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectExportLines"));
                chkIncludeCircles.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectExportCircles"));
                chkIncludeArcs.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectExportArcs"));
                chkIncludePoints.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectExportPoints"));
                // Setting an up-down's Value outside its Minimum and Maximum throws. A stored line
                // width below 1, or a deflection angle outside 1 to 360, ends the load here.
                numLineWidth.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectLineThickness"), Interface._cInfoEnUS);
                numLineOpacity.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectLineOpacity"), Interface._cInfoEnUS);
                // The mode is applied before the colour, so caption, Tag and swatch visibility
                // come from the saved type. The RGB is restored even when the swatch stays hidden.
                InitializeObjectColor(lblLineColor, pboxLineColor, (ColorType)int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectLineColorType")));
                // Color.FromArgb with three components gives a fully opaque colour and throws for
                // any component outside 0 to 255. Opacity is kept separately in its up-down.
                pboxLineColor.BackColor = Color.FromArgb(
                    int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectLineColorRed")),
                    int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectLineColorGreen")),
                    int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectLineColorBlue")));
                numFillOpacity.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillOpacity"), Interface._cInfoEnUS);
                InitializeObjectColor(lblFillColor, pboxFillColor, (ColorType)int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillColorType")));
                pboxFillColor.BackColor = Color.FromArgb(
                    int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillColorRed")),
                    int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillColorGreen")),
                    int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillColorBlue")));

                chkFillPolygon.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillApplyColor"));
                chkDrawOutline.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "ObjectFillDrawOutline"));

                ntxbMaxSegLength.DoubleValue = double.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "DatumCurveMaxSegLength"), Interface._cInfoEnUS);
                numDeflectionAngle.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "DatumCurveMaxDefAngle"), Interface._cInfoEnUS);
                
                numPointScale.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkScale"), Interface._cInfoEnUS);
                numPointOpacity.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkOpacity"), Interface._cInfoEnUS);
                ntxbPointInsX.DoubleValue = double.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkOffsetX"), Interface._cInfoEnUS);
                ntxbPointInsY.DoubleValue = double.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkOffsetY"), Interface._cInfoEnUS);
                InitializeObjectColor(lblPointColor, pboxPointColor, (ColorType)int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkColorType")));
                pboxPointColor.BackColor = Color.FromArgb(
                     int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkColorRed")),
                     int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkColorGreen")),
                     int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkColorBlue")));
                // Key and link are replaced before the file check; a settings file without them
                // keeps the default icon. If the saved icon file is absent, the export uses the
                // saved link while the preview keeps the default image.
                this._sDefaultPMIconKey = (String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkIconKey") ?? this._sDefaultPMIconKey;
                this._sDefaultPMIconLink = (String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkIconLink") ?? this._sDefaultPMIconLink;
                string sDefaultPMIconName = System.IO.Path.GetFileName(_sDefaultPMIconLink);
                string sIconPath = Functions.GetAppPath() + "\\Icons\\PlaceMarks\\"
                    + _sDefaultPMIconKey + "\\" + sDefaultPMIconName;
                //Loads the images to select the icon
                if (System.IO.File.Exists(sIconPath) == true)
                {
                    // Same preview load as InitDefaultPlacemarkIcon. This inner try swallows its
                    // own failure, so the remaining settings still load.
                    try
                    {
                        FileStream fs = new System.IO.FileStream(sIconPath, System.IO.FileMode.Open);
                        this.picbPMIcon.Image = new Bitmap(fs);
                        this.lblIconDescription.Text = sDefaultPMIconName + ", "
                         + this.picbPMIcon.Image.Size.Width + "x"
                         + this.picbPMIcon.Image.Size.Height;
                        fs.Close();
                    }
                    catch
                    { }
                }//End if icon exists
                numTagScale.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagScale"), Interface._cInfoEnUS);
                numTagOpacity.Value = decimal.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagOpacity"), Interface._cInfoEnUS);
                InitializeObjectColor(lblTagColor, pboxTagColor, (ColorType)int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagColorType")));
                pboxTagColor.BackColor = Color.FromArgb(
                     int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagColorRed")),
                     int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagColorGreen")),
                     int.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagColorBlue")));
                // Checking one radio button clears its sibling in groupBox9. Because this pair is
                // restored last, PlacemarkTagSetNameDescForAll decides when both were stored as
                // True.
                rbtnSetPMNameAsPtHandle.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagNameSameAsPtHandle"));
                rbtnSetSamePMName.Checked = bool.Parse((String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagSetNameDescForAll"));
                txbPMName.Text = (String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagName");
                txbPMDescription.Text = (String)appPerfil.GetValue("ExportObjectsToGE", "PlacemarkTagDesc");
            }
            catch
            { }
        }//End LoadConfiguration

        void OpenMessageDoc()
        {

            // Captions are replaced only when a message document is loaded; otherwise the texts
            // from the form's resources stay.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(530, "");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "");
                // Several controls share one message number: 126 for all four colour buttons, 29
                // and 543 each for one label in every colour group.
                this.btnDefineFillColor.Text = Functions.GetTranslatedMessage(126, "");
                this.btnDefineLineColor.Text = Functions.GetTranslatedMessage(126, "");
                this.btnDefinePointColor.Text = Functions.GetTranslatedMessage(126, "");
                this.btnDefineTagColor.Text = Functions.GetTranslatedMessage(126, "");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "");
                this.btnSelectPointIcon.Text = Functions.GetTranslatedMessage(531, "");
                // checkBox2 and checkBox3 take the same captions as the closed and open polygon
                // boxes.
                this.checkBox2.Text = Functions.GetTranslatedMessage(532, "");
                this.checkBox3.Text = Functions.GetTranslatedMessage(533, "");
                this.chkClosedPolygon.Text = Functions.GetTranslatedMessage(532, "");
                this.chkDrawOutline.Text = Functions.GetTranslatedMessage(170, "");
                this.chkFillPolygon.Text = Functions.GetTranslatedMessage(534, "");
                this.chkIncludeArcs.Text = Functions.GetTranslatedMessage(535, "");
                this.chkIncludeCircles.Text = Functions.GetTranslatedMessage(536, "");
                this.chkIncludeLines.Text = Functions.GetTranslatedMessage(537, "");
                this.chkIncludePoints.Text = Functions.GetTranslatedMessage(538, "");
                this.chkOpenPolygon.Text = Functions.GetTranslatedMessage(533, "");
                this.groupBox2.Text = Functions.GetTranslatedMessage(539, "");
                this.groupBox3.Text = Functions.GetTranslatedMessage(182, "");
                this.groupBox7.Text = Functions.GetTranslatedMessage(160, "");
                this.groupBox9.Text = Functions.GetTranslatedMessage(540, "");
                this.grpFill.Text = Functions.GetTranslatedMessage(541, "");
                this.grpIncludeLinesArcs.Text = Functions.GetTranslatedMessage(542, "");
                this.label1.Text = Functions.GetTranslatedMessage(543, "");
                this.label11.Text = Functions.GetTranslatedMessage(544, "");
                this.label12.Text = Functions.GetTranslatedMessage(161, "");
                this.label13.Text = Functions.GetTranslatedMessage(545, "");
                this.label15.Text = Functions.GetTranslatedMessage(29, "");
                this.label16.Text = Functions.GetTranslatedMessage(29, "");
                this.label17.Text = Functions.GetTranslatedMessage(543, "");
                this.label18.Text = Functions.GetTranslatedMessage(546, "");
                this.label19.Text = Functions.GetTranslatedMessage(178, "");
                this.label20.Text = Functions.GetTranslatedMessage(136, "");
                this.label21.Text = Functions.GetTranslatedMessage(137, "");
                this.label22.Text = Functions.GetTranslatedMessage(547, "");
                this.label23.Text = Functions.GetTranslatedMessage(29, "");
                this.label25.Text = Functions.GetTranslatedMessage(29, "");
                this.label26.Text = Functions.GetTranslatedMessage(548, "");
                this.label3.Text = Functions.GetTranslatedMessage(548, "");
                this.label30.Text = Functions.GetTranslatedMessage(543, "");
                this.label31.Text = Functions.GetTranslatedMessage(546, "");
                this.label4.Text = Functions.GetTranslatedMessage(162, "");
                this.label7.Text = Functions.GetTranslatedMessage(543, "");
                // These colour captions are overwritten by InitDefaultPlacemarkIcon, which the
                // constructor runs next, and again by LoadConfiguration.
                this.lblFillColor.Text = Functions.GetTranslatedMessage(303, "");
                this.lblLineColor.Text = Functions.GetTranslatedMessage(303, "");
                this.lblPointColor.Text = Functions.GetTranslatedMessage(303, "");
                this.lblTagColor.Text = Functions.GetTranslatedMessage(248, "");
                this.rbtnSetPMNameAsPtHandle.Text = Functions.GetTranslatedMessage(549, "");
                this.rbtnSetSamePMName.Text = Functions.GetTranslatedMessage(550, "");
                this.tabPage1.Text = Functions.GetTranslatedMessage(551, "");
                this.tabPage3.Text = Functions.GetTranslatedMessage(539, "");
                // The group name gets a translated starting text, which LoadConfiguration replaces
                // when it can read a saved name.
                this.txbName.Text = Functions.GetTranslatedMessage(552, "");
            }
        }//End OpenMessageDoc

    }//End frmExportObjectsToGEOptions
}//End namespace
