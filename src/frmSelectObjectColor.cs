/*
 * Small modal picker for the colour mode of one kind of exported object: the object's own colour,
 * the default colour, or a defined colour chosen in a colour dialog. frmExportObjectsToGEOptions
 * opens it from each of its four colour buttons and, on OK, reads ObjectColorType and
 * DefinedColor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// How an exported object is coloured. The integer values are written into the export list
    /// and the settings: 0 the object's colour, 1 the default colour, 2 a defined colour.
    /// </summary>
    public enum ColorType
    {
        /// <summary>
        /// Keep these explicit values stable, since the integers and not the names are what gets
        /// written out.
        /// </summary>
        ByObject = 0,
        ByDefault = 1,
        Defined = 2
    }

    /// <summary>
    /// Three radio buttons for the colour modes and a swatch with its colour dialog; picking a
    /// colour also selects the defined mode. Accept closes with OK, Cancel is the CancelButton.
    /// </summary>
    public class frmSelectObjectColor : Form
    {
        /// <summary>
        /// The three buttons share the form as their parent, so checking one unchecks the other
        /// two; rbtnByObject starts checked.
        /// </summary>
        private RadioButton rbtnByObject;
        private RadioButton rbtnByDefault;
        private RadioButton rbtnDefined;
        private PictureBox pboxColor;
        private Button btnDefineColor;
        private Button btnAccept;
        private Button btnCancel;

        public frmSelectObjectColor()
        {
            this.InitializeComponent();
            // SetCaptions replaces the designer captions, so it has to follow InitializeComponent.
            this.SetCaptions();
        }

        /// <summary>
        /// The mode of the checked radio button.
        /// </summary>
        public ColorType ObjectColorType
        {
            get
            {
                // Defined is tested first, and the final fallback returns ByObject whenever
                // neither of the other two buttons is checked.
                if (this.rbtnDefined.Checked)
                {
                    return ColorType.Defined;
                }
                return this.rbtnByDefault.Checked ? ColorType.ByDefault : ColorType.ByObject;
            }
        }

        /// <summary>
        /// The swatch colour, white until a colour is picked.
        /// </summary>
        public Color DefinedColor
        {
            // The colour is returned whatever mode is checked, so a colour picked earlier is still
            // here after the user switches back to ByObject or ByDefault.
            get { return this.pboxColor.BackColor; }
        }

        /// <summary>
        /// AcceptButton makes Enter act as Accept, and CancelButton makes Escape close the form
        /// with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtnByObject = new System.Windows.Forms.RadioButton();
            this.rbtnByDefault = new System.Windows.Forms.RadioButton();
            this.rbtnDefined = new System.Windows.Forms.RadioButton();
            this.pboxColor = new System.Windows.Forms.PictureBox();
            this.btnDefineColor = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pboxColor)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtnByObject
            // 
            this.rbtnByObject.AutoSize = true;
            this.rbtnByObject.Checked = true;
            this.rbtnByObject.Location = new System.Drawing.Point(16, 14);
            this.rbtnByObject.Name = "rbtnByObject";
            this.rbtnByObject.Size = new System.Drawing.Size(106, 17);
            this.rbtnByObject.TabIndex = 0;
            this.rbtnByObject.TabStop = true;
            this.rbtnByObject.Text = "Use object color";
            this.rbtnByObject.UseVisualStyleBackColor = true;
            // 
            // rbtnByDefault
            // 
            this.rbtnByDefault.AutoSize = true;
            this.rbtnByDefault.Location = new System.Drawing.Point(16, 38);
            this.rbtnByDefault.Name = "rbtnByDefault";
            this.rbtnByDefault.Size = new System.Drawing.Size(110, 17);
            this.rbtnByDefault.TabIndex = 1;
            this.rbtnByDefault.Text = "Use default color";
            this.rbtnByDefault.UseVisualStyleBackColor = true;
            // 
            // rbtnDefined
            // 
            this.rbtnDefined.AutoSize = true;
            this.rbtnDefined.Location = new System.Drawing.Point(16, 62);
            this.rbtnDefined.Name = "rbtnDefined";
            this.rbtnDefined.Size = new System.Drawing.Size(112, 17);
            this.rbtnDefined.TabIndex = 2;
            this.rbtnDefined.Text = "Use defined color";
            this.rbtnDefined.UseVisualStyleBackColor = true;
            // 
            // pboxColor
            // 
            this.pboxColor.BackColor = System.Drawing.Color.White;
            this.pboxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pboxColor.Location = new System.Drawing.Point(36, 88);
            this.pboxColor.Name = "pboxColor";
            this.pboxColor.Size = new System.Drawing.Size(40, 20);
            this.pboxColor.TabStop = false;
            // 
            // btnDefineColor
            // 
            this.btnDefineColor.Location = new System.Drawing.Point(88, 86);
            this.btnDefineColor.Name = "btnDefineColor";
            this.btnDefineColor.Size = new System.Drawing.Size(110, 23);
            this.btnDefineColor.TabIndex = 3;
            this.btnDefineColor.Text = "Define color...";
            this.btnDefineColor.UseVisualStyleBackColor = true;
            this.btnDefineColor.Click += new System.EventHandler(this.btnDefineColor_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Location = new System.Drawing.Point(42, 124);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 4;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(123, 124);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSelectObjectColor
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(214, 160);
            this.Controls.Add(this.rbtnByObject);
            this.Controls.Add(this.rbtnByDefault);
            this.Controls.Add(this.rbtnDefined);
            this.Controls.Add(this.pboxColor);
            this.Controls.Add(this.btnDefineColor);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectObjectColor";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Object color";
            ((System.ComponentModel.ISupportInitialize)(this.pboxColor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void SetCaptions()
        {
            // Without a message document the English designer captions remain.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(780, "Object color");
                this.rbtnByObject.Text = Functions.GetTranslatedMessage(303, "Use object color");
                this.rbtnByDefault.Text = Functions.GetTranslatedMessage(302, "Use default color");
                this.rbtnDefined.Text = Functions.GetTranslatedMessage(248, "Use defined color");
                this.btnDefineColor.Text = Functions.GetTranslatedMessage(126, "Define color...");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
            }
        }

        /// <summary>
        /// A confirmed colour fills the swatch and selects the defined mode; cancelling the colour
        /// dialog changes neither.
        /// </summary>
        private void btnDefineColor_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            // Seeding the dialog with the swatch makes it open on the last confirmed colour, or on
            // white the first time.
            dlg.Color = this.pboxColor.BackColor;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.pboxColor.BackColor = dlg.Color;
                // Checking rbtnDefined through code also unchecks the other two buttons, so
                // ObjectColorType then reports Defined.
                this.rbtnDefined.Checked = true;
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // The caller gets OK only through this button; Cancel and Escape give Cancel.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
