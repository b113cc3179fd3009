namespace ZALBEZO
{
    partial class frmSelectGridDatum
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectGridDatum));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.strCountryDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.numIdDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.strGridDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.qryGridsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.datumDataSetBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.datumDataSet = new ZALBEZO.datumDataSet6();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.qryGridsTableAdapter = new ZALBEZO.datumDataSet6TableAdapters.qryGridsTableAdapter();
            this.qryCountriesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.qryCountriesTableAdapter = new ZALBEZO.datumDataSet6TableAdapters.qryCountriesTableAdapter();
            this.qryCountriesBindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.txbSearch = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qryGridsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datumDataSetBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datumDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qryCountriesBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qryCountriesBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.strCountryDataGridViewTextBoxColumn,
            this.numIdDataGridViewTextBoxColumn,
            this.strGridDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.qryGridsBindingSource;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            // 
            // strCountryDataGridViewTextBoxColumn
            // 
            this.strCountryDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.strCountryDataGridViewTextBoxColumn.DataPropertyName = "strCountry";
            this.strCountryDataGridViewTextBoxColumn.FillWeight = 40F;
            resources.ApplyResources(this.strCountryDataGridViewTextBoxColumn, "strCountryDataGridViewTextBoxColumn");
            this.strCountryDataGridViewTextBoxColumn.Name = "strCountryDataGridViewTextBoxColumn";
            this.strCountryDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // numIdDataGridViewTextBoxColumn
            // 
            this.numIdDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.numIdDataGridViewTextBoxColumn.DataPropertyName = "numId";
            this.numIdDataGridViewTextBoxColumn.FillWeight = 10F;
            resources.ApplyResources(this.numIdDataGridViewTextBoxColumn, "numIdDataGridViewTextBoxColumn");
            this.numIdDataGridViewTextBoxColumn.Name = "numIdDataGridViewTextBoxColumn";
            this.numIdDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // strGridDataGridViewTextBoxColumn
            // 
            this.strGridDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.strGridDataGridViewTextBoxColumn.DataPropertyName = "strGrid";
            this.strGridDataGridViewTextBoxColumn.FillWeight = 50F;
            resources.ApplyResources(this.strGridDataGridViewTextBoxColumn, "strGridDataGridViewTextBoxColumn");
            this.strGridDataGridViewTextBoxColumn.Name = "strGridDataGridViewTextBoxColumn";
            this.strGridDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // qryGridsBindingSource
            // 
            // 
            // datumDataSetBindingSource
            // 
            this.datumDataSetBindingSource.DataSource = this.datumDataSet;
            this.datumDataSetBindingSource.Position = 0;
            this.qryGridsBindingSource.DataSource = this.datumDataSetBindingSource;
            this.qryGridsBindingSource.DataMember = "qryGrids";
            // 
            // datumDataSet
            // 
            this.datumDataSet.DataSetName = "datumDataSet6";
            this.datumDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // comboBox1
            // 
            this.comboBox1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBox1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // btnAccept
            // 
            resources.ApplyResources(this.btnAccept, "btnAccept");
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // qryGridsTableAdapter
            // 
            this.qryGridsTableAdapter.ClearBeforeFill = true;
            // 
            // qryCountriesBindingSource
            // 
            this.qryCountriesBindingSource.DataMember = "qryCountries";
            this.qryCountriesBindingSource.DataSource = this.datumDataSet;
            // 
            // qryCountriesTableAdapter
            // 
            this.qryCountriesTableAdapter.ClearBeforeFill = true;
            // 
            // qryCountriesBindingSource1
            // 
            this.qryCountriesBindingSource1.DataMember = "qryCountries";
            this.qryCountriesBindingSource1.DataSource = this.datumDataSet;
            // 
            // txbSearch
            // 
            resources.ApplyResources(this.txbSearch, "txbSearch");
            this.txbSearch.Name = "txbSearch";
            this.txbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbSearch_KeyDown);
            // 
            // btnSearch
            // 
            this.btnSearch.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            resources.ApplyResources(this.btnSearch, "btnSearch");
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.UseVisualStyleBackColor = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // frmSelectGridDatum
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txbSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSelectGridDatum";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmSelectGridDatum_Activated);
            this.Load += new System.EventHandler(this.frmSelectGridDatum_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qryGridsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datumDataSetBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datumDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qryCountriesBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qryCountriesBindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.BindingSource datumDataSetBindingSource;
        private datumDataSet6 datumDataSet;
        private System.Windows.Forms.BindingSource qryGridsBindingSource;
        private ZALBEZO.datumDataSet6TableAdapters.qryGridsTableAdapter qryGridsTableAdapter;
        private System.Windows.Forms.BindingSource qryCountriesBindingSource;
        private ZALBEZO.datumDataSet6TableAdapters.qryCountriesTableAdapter qryCountriesTableAdapter;
        private System.Windows.Forms.BindingSource qryCountriesBindingSource1;
        private System.Windows.Forms.DataGridViewTextBoxColumn strCountryDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn numIdDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn strGridDataGridViewTextBoxColumn;
        private System.Windows.Forms.TextBox txbSearch;
        private System.Windows.Forms.Button btnSearch;


    }
}
