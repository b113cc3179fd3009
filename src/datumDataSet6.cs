/*
 * The typed DataSet behind the grid picker (frmSelectGridDatum): the qryGrids table of grids by
 * EPSG id with their country or region, and the qryCountries table that fills the country filter.
 * The table adapters fill a table from datums.xml, the DataSet XML file beside the dll.
 */
using System.Data;

namespace ZALBEZO
{
    /// <summary>
    /// Grids and countries of the grid picker.
    /// </summary>
    public class datumDataSet6 : DataSet
    {
        private qryGridsDataTable tableqryGrids;
        private qryCountriesDataTable tableqryCountries;

        public datumDataSet6()
        {
            this.DataSetName = "datumDataSet6";
            this.tableqryGrids = new qryGridsDataTable();
            this.tableqryCountries = new qryCountriesDataTable();
            this.Tables.Add(this.tableqryGrids);
            this.Tables.Add(this.tableqryCountries);
        }

        public qryGridsDataTable qryGrids
        {
            get { return this.tableqryGrids; }
        }

        public qryCountriesDataTable qryCountries
        {
            get { return this.tableqryCountries; }
        }

        /// <summary>
        /// One row a grid: numId is its EPSG id, strGrid its name, strCountry and numCountry the
        /// country or region it serves, numStatePlane its State Plane zone or null.
        /// </summary>
        public class qryGridsDataTable : DataTable
        {
            public qryGridsDataTable() : base("qryGrids")
            {
                this.Columns.Add("numId", typeof(int));
                this.Columns.Add("strGrid", typeof(string));
                this.Columns.Add("strCountry", typeof(string));
                this.Columns.Add("numCountry", typeof(int));
                this.Columns.Add("numStatePlane", typeof(int));
            }
        }

        /// <summary>
        /// One row a country or region of the filter.
        /// </summary>
        public class qryCountriesDataTable : DataTable
        {
            public qryCountriesDataTable() : base("qryCountries")
            {
                this.Columns.Add("numCountry", typeof(int));
                this.Columns.Add("strCountry", typeof(string));
            }
        }
    }
}

namespace ZALBEZO.datumDataSet6TableAdapters
{
    /// <summary>
    /// Fills a table of datumDataSet6 with its rows from datums.xml.
    /// </summary>
    internal static class DatumFile
    {
        public static int Fill(DataTable table, bool clearBeforeFill)
        {
            if (clearBeforeFill)
            {
                table.Clear();
            }
            datumDataSet6 dataSet = new datumDataSet6();
            dataSet.ReadXml(Functions.GetAppPath() + "\\datums.xml", XmlReadMode.IgnoreSchema);
            table.Merge(dataSet.Tables[table.TableName]);
            return dataSet.Tables[table.TableName].Rows.Count;
        }
    }

    public class qryGridsTableAdapter
    {
        public bool ClearBeforeFill { get; set; }

        public int Fill(datumDataSet6.qryGridsDataTable dataTable)
        {
            return DatumFile.Fill(dataTable, this.ClearBeforeFill);
        }
    }

    public class qryCountriesTableAdapter
    {
        public bool ClearBeforeFill { get; set; }

        public int Fill(datumDataSet6.qryCountriesDataTable dataTable)
        {
            return DatumFile.Fill(dataTable, this.ClearBeforeFill);
        }
    }
}
