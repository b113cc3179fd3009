/*
 * Builds a modal grid picker over the qryGrids table. The constructor fills both tables, then Load
 * fills the combo box, applies the all-countries filter and highlights the grid saved in
 * AppConfig.cfg. The combo box and the search box each replace the same BindingSource filter, so
 * whichever ran last decides the visible rows. Accept or a double-click copies the current row
 * into the public fields, sets OK and writes those values back to the config file.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ZALBEZO
{
    public partial class frmSelectGridDatum : Form
    {
        /// <summary>
        /// Stays -1 until a saved code is read or a row is accepted; the caller reads these three
        /// fields after a DialogResult of OK.
        /// </summary>
        public int m_EPSG = -1;
        public string m_gridName;
        public string m_countryName;
        private int m_HWND = -1;

        public frmSelectGridDatum(int intHwnd)
        {
            InitializeComponent();
            loadResourceLanguage();
            // Both tables must be filled here, before Load runs, because Load walks the
            // qryCountries rows and looks up the saved grid in qryGrids.
            this.qryCountriesTableAdapter.Fill(this.datumDataSet.qryCountries);
            this.qryGridsTableAdapter.Fill(this.datumDataSet.qryGrids);
            m_HWND = intHwnd;
        }
        
        private void frmSelectGridDatum_Load(object sender, EventArgs e)
        {
            dataGridView1.Sort(dataGridView1.Columns[0], ListSortDirection.Ascending);
            dataGridView1.RowsDefaultCellStyle.BackColor = Color.Linen;
            dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = Color.LightBlue;
            // The IDs 0, -2 and -3 are markers that comboBox1_SelectedIndexChanged handles
            // specially; real numCountry values follow them.
            comboBox1.Items.Add(new CountryItem(Functions.GetTranslatedMessage(485, "All Countries"), 0));
            comboBox1.Items.Add(new CountryItem("WGS84 (World)", -2));
            comboBox1.Items.Add(new CountryItem("SPCS (United States)", -3));

            foreach (DataRow dr in this.datumDataSet.qryCountries.Rows)
            {
                comboBox1.Items.Add(new CountryItem((string)dr["strCountry"], (int)dr["numCountry"]));
            }

            // Setting the index fires SelectedIndexChanged, so the all-countries filter is applied
            // before LoadCurrentEPSG searches the list.
            comboBox1.SelectedIndex = 0;

            LoadCurrentEPSG();
        }

        public string GetEPSGDescription(int EPSGID)
        {
            // Find searches the filtered and sorted view; moving Position also moves the grid's
            // current row. The result looks like "country, grid", or "" when the code is not in
            // the view.
            int index = qryGridsBindingSource.Find("numId", EPSGID);

            if (index == -1)
            {
                return("");
            }
            qryGridsBindingSource.Position = index;

            System.Data.DataRowView dr = (DataRowView)qryGridsBindingSource.Current;

            return (string)dr["strCountry"] + ", " + (string)dr["strGrid"];
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            CountryItem cb = (CountryItem)comboBox1.SelectedItem;
            // Leaving the state-plane list brings back the order by country that Load sets.
            if (qryGridsBindingSource.Sort == "numStatePlane") qryGridsBindingSource.Sort = "strCountry";

            if (cb.m_CountryID == 0)
            {
                // A LIKE with only a wildcard shows every row whose strCountry has a value.
                qryGridsBindingSource.Filter = "strCountry LIKE '*'";
            }
            else if (cb.m_CountryID == -2)
            {
                // These are the 60 northern and 60 southern WGS84 UTM zone codes.
                qryGridsBindingSource.Filter = "(numId >= 32601 AND numId <= 32660) OR (numId >= 32701 AND numId <= 32760)";
            }
            else if (cb.m_CountryID == -3)
            {
                qryGridsBindingSource.Filter = "NOT numStatePlane IS NULL";
                qryGridsBindingSource.Sort = "numStatePlane";
            }
            else
            {
                qryGridsBindingSource.Filter = "numCountry = " + cb.m_CountryID;
            }
        }

        /// <summary>
        /// Reads cells by position (0 country, 1 code, 2 grid name), which matches the designer's
        /// column order. An empty filtered view has no current row: nothing is assigned and the
        /// result stays as it was.
        /// </summary>
        private void AssignSelectionAndClose()
        {
            if (dataGridView1.CurrentRow == null) return;
            m_EPSG = (int)dataGridView1.CurrentRow.Cells[1].Value;
            m_gridName = (string)dataGridView1.CurrentRow.Cells[2].Value;
            m_countryName = (string)dataGridView1.CurrentRow.Cells[0].Value;
            // The OK result is set before saving, so it holds even if writing the file fails.
            DialogResult = DialogResult.OK;

            SaveCurrentEPSG();
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            AssignSelectionAndClose();
            this.Close();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on a column header (row -1) chooses no grid.
            if (e.RowIndex < 0) return;
            AssignSelectionAndClose();
            this.Close();
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// A missing or non-numeric saved value throws, and the catch leaves the grid as it was.
        /// </summary>
        private void LoadCurrentEPSG()
        {
            try
            {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + @"\AppConfig.cfg");

                m_EPSG = Int32.Parse((string)profile.GetValue("GridDatum", "EPSG"));

                int index = qryGridsBindingSource.Find("numId", m_EPSG);

                // A saved code that is not found falls back to row 0. For example, a saved 99999
                // makes m_EPSG the first row's code.
                if (index == -1) index = 0;

                // The BindingSource index can be used as a grid row index because the grid is
                // bound to that same list.
                dataGridView1.FirstDisplayedScrollingRowIndex = index;
                dataGridView1.Rows[index].Selected = true;

                m_EPSG = (int)dataGridView1.Rows[index].Cells[1].Value;
            } catch { };

        }

        /// <summary>
        /// Writes three keys in the GridDatum section; errors are ignored, so the dialog still
        /// closes with OK.
        /// </summary>
        private void SaveCurrentEPSG()
        {
            try {
                AMS.Profile.Profile profile = new AMS.Profile.Xml(Functions.GetAppPath() + @"\AppConfig.cfg");

                profile.SetValue("GridDatum", "EPSG", m_EPSG);
                profile.SetValue("GridDatum", "GridName", m_gridName);
                profile.SetValue("GridDatum", "CountryName", m_countryName);

            } catch { };
        }

        private void loadResourceLanguage()
        {
            // Without a loaded message document, the texts from the form's resources remain.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(297, "Select grid");
                btnAccept.Text = Functions.GetTranslatedMessage(5, "Accept");
                btnCancel.Text = Functions.GetTranslatedMessage(6, "Cancel");
                label1.Text = Functions.GetTranslatedMessage(298,"Filter by country");
                strCountryDataGridViewTextBoxColumn.HeaderText = Functions.GetTranslatedMessage(299, "Country or Region");
                strGridDataGridViewTextBoxColumn.HeaderText = Functions.GetTranslatedMessage(300, "Grid Name");
                btnSearch.Text = Functions.GetTranslatedMessage(598, "Search");
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            perform_search();
        }

        /// <summary>
        /// Replaces any country filter; empty text brings back the all-countries filter, but the
        /// combo box keeps its selection. Text that parses as a number also matches the code
        /// exactly, so "326" matches names containing 326 or the grid numbered 326.
        /// </summary>
        private void perform_search()
        {
            string txtValue = txbSearch.Text.Trim();
            if (string.IsNullOrEmpty(txtValue))
            {
                qryGridsBindingSource.Filter = "strCountry LIKE '*'";
            }
            else
            {
                string likeValue = EscapeLikeValue(txtValue);
                int id_val;
                if (int.TryParse(txtValue, out id_val))
                    qryGridsBindingSource.Filter = "strGrid LIKE '*" + likeValue + "*' OR strCountry LIKE '*" + likeValue + "*' OR numID = " + id_val.ToString();
                else
                    qryGridsBindingSource.Filter = "strGrid LIKE '*" + likeValue + "*' OR strCountry LIKE '*" + likeValue + "*'";
            }
        }

        /// <summary>
        /// Brackets make the wildcard and bracket characters literal, and a single quote is doubled
        /// for the filter string, so "a*b'" becomes "a[*]b''".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                    sb.Append('[').Append(c).Append(']');
                else if (c == '\'')
                    sb.Append("''");
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        private void txbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter) 
            {
                perform_search();
            }
        }

        private void frmSelectGridDatum_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// ToString gives the combo box text, and the ID chooses the filter.
        /// </summary>
        private class CountryItem
        {
            public string m_CountryName;
            public int m_CountryID;

            public CountryItem(string countryName, int countryID)
            {
                m_CountryID = countryID;
                m_CountryName = countryName;
            }

            public override string ToString()
            {
                return m_CountryName;
            }
        }
    }
}
