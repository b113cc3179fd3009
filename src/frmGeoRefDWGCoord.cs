/*
 * Loads the last saved coordinate system and units from AppConfig.cfg, shows them in the controls,
 * lets the user change them, and writes them back on Accept. m_EPSG, m_gridName and m_countryName
 * are shared state: the grid picker and the zone and hemisphere handlers overwrite them.
 * ChangeControlStates then derives the zone, the hemisphere and which controls are enabled from
 * the EPSG code. GetGeoparams packs the current choice into an array that the save button passes
 * on.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ZALBEZO
{
    public partial class frmGeoRefDWGCoord : Form
    {
        public frmGeoRefDWGCoord(int intHwnd)
        {
            InitializeComponent();

            Functions.InitHelp();
            InitializeControlLanguage();
            // The load must follow InitializeComponent because it sets radio buttons.
            // ChangeControlStates comes after it so that zone and hemisphere reflect the loaded
            // EPSG code.
            LoadGeoParams();

            ChangeControlStates();

            m_intHwnd = intHwnd;
        }

        private void btnZoneUTMCalc_Click(object sender, EventArgs e)
        {
            frmUTMZoneCalc frmZoneUTMCalc = new frmUTMZoneCalc();

            // The zone is copied only on OK. Assigning Value raises numUTMZone_ValueChanged, which
            // recomputes the grid name and EPSG code.
            if (frmZoneUTMCalc.ShowDialog(this) == DialogResult.OK)
                numUTMZone.Value = frmZoneUTMCalc._utmZone;
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            // Saving swallows every exception, so the dialog still closes with OK even if the
            // settings were not written.
            SaveGeoParams();

            DialogResult = DialogResult.OK;
            Close();
        }

        public double[] GetGeoparams()
        {
            // Elements 0 to 2 are always 0, 1 and 0. Element 3 is the unit scale: the feet factor
            // when Feet is checked, otherwise 1.0. Element 4 is the EPSG code stored as a double.
            double[] geoMatrix = new double[5];

            geoMatrix[0] = 0;
            geoMatrix[1] = 1.0;
            geoMatrix[2] = 0;

            geoMatrix[3] = rbtnUnitsFeet.Checked == true ? 0.304800609601219 : 1.0;
            geoMatrix[4] = this.m_EPSG;

            return geoMatrix;
        }

        private void btnSelectGrid_Click(object sender, EventArgs e)
        {
            frmSelectGridDatum frm = new frmSelectGridDatum(m_intHwnd);
            frm.ShowDialog(this);

            // The fields change only on OK. Cancelling the picker keeps the previous choice.
            if (frm.DialogResult == DialogResult.OK)
            {
                this.m_gridName = frm.m_gridName;
                this.m_EPSG = frm.m_EPSG;
                this.m_countryName = frm.m_countryName;
                ChangeControlStates();
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, Functions._helpProv.HelpNamespace, HelpNavigator.TopicId, "200");
        }
        
        private void SaveGeoParams()
        {
            try
            {
                // Any failure, such as a missing folder or a write error, is silently ignored.
                AMS.Profile.Profile profConfig = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                profConfig.SetValue("GridDatum", "EPSG", this.m_EPSG);
                profConfig.SetValue("GridDatum", "GridName", this.m_gridName);
                profConfig.SetValue("GridDatum", "CountryName", this.m_countryName);
                profConfig.SetValue("GridDatum", "DatumUnitsMeters", this.rbtnUnitsMeters.Checked);
                profConfig.SetValue("GridDatum", "DatumUnitsFeet", this.rbtnUnitsFeet.Checked);
            }
            catch
            {
            }
        }

        private void LoadGeoParams()
        {
            try
            {
                AMS.Profile.Profile profConfig = new AMS.Profile.Xml(Functions.GetAppPath() + "\\AppConfig.cfg");
                // A parse failure jumps to the catch and skips the remaining keys. Anything not
                // yet read keeps its default, for example m_EPSG 0 and null names.
                this.m_EPSG = int.Parse((string)profConfig.GetValue("GridDatum", "EPSG"));
                this.m_gridName = (string)profConfig.GetValue("GridDatum", "GridName");
                this.m_countryName = (string)profConfig.GetValue("GridDatum", "CountryName");
                this.rbtnUnitsMeters.Checked = bool.Parse((string)profConfig.GetValue("GridDatum", "DatumUnitsMeters"));
                this.rbtnUnitsFeet.Checked = bool.Parse((string)profConfig.GetValue("GridDatum", "DatumUnitsFeet"));
            }
            catch
            {
            }
        }

        private bool IsUTMProjection(int intEPSG)
        {
            // 32601–32660 are northern zones 1–60 and 32701–32760 are southern zones, so 32614
            // means zone 14 north.
            return (intEPSG >= 32601 && intEPSG <= 32660) || (intEPSG >= 32701 && intEPSG <= 32760);
        }

        private void ChangeControlStates()
        {
            // With null names the label shows just ", ".
            lblGrid.Text = m_countryName + ", " + m_gridName;

            if (IsUTMProjection(this.m_EPSG) == true)
            {
                this.numUTMZone.Enabled = true;
                this.btnZoneUTMCalc.Enabled = true;
                this.grpHemisphere.Enabled = true;

                if (m_EPSG >= 32601 && m_EPSG <= 32660)
                {
                    // For example, 32633 gives zone 33. Setting Value raises the zone handler
                    // while the hemisphere buttons still hold their old state. If the hemisphere
                    // then flips, the hemisphere handler runs again with both values final.
                    this.numUTMZone.Value = m_EPSG - 32600;
                    this.rbtnSouthHem.Checked = false;
                    this.rbtnNorthHem.Checked = true;
                }
                else
                {
                    this.numUTMZone.Value = m_EPSG - 32700;
                    this.rbtnSouthHem.Checked = true;
                    this.rbtnNorthHem.Checked = false;
                }
            }
            else
            {
                // The zone and hemisphere keep their last values; they are only disabled.
                this.numUTMZone.Enabled = false;
                this.btnZoneUTMCalc.Enabled = false;
                this.grpHemisphere.Enabled = false;
            }
        }

        private void numUTMZone_ValueChanged(object sender, EventArgs e)
        {
            // m_gridName and m_EPSG are passed by ref, so SetWGS84Data can replace the current
            // grid with the one for this zone and hemisphere.
            Functions.SetWGS84Data((int)this.numUTMZone.Value, this.rbtnSouthHem.Checked, ref m_gridName, ref m_EPSG);
            lblGrid.Text = m_countryName + ", " + m_gridName;
        }

        private void rbtnNorthHem_CheckedChanged(object sender, EventArgs e)
        {
            // Only the North button is wired. Since the two buttons toggle together, this handler
            // fires on every hemisphere switch, and !North gives the south flag.
            Functions.SetWGS84Data((int)this.numUTMZone.Value, !this.rbtnNorthHem.Checked, ref m_gridName, ref m_EPSG);
            lblGrid.Text = m_countryName + ", " + m_gridName;
        }

        private void InitializeControlLanguage()
        {
            // Without a loaded message document, the designer's English texts remain.
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(241, "");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "");
                this.btnHelp.Text = Functions.GetTranslatedMessage(8, "");
                this.btnSelectGrid.Text = Functions.GetTranslatedMessage(112, "");
                this.btnZoneUTMCalc.Text = Functions.GetTranslatedMessage(127, "");
                this.grpUnits.Text = Functions.GetTranslatedMessage(55, "");
                this.grpCoordSystem.Text = Functions.GetTranslatedMessage(132, "");
                this.grpHemisphere.Text = Functions.GetTranslatedMessage(134, "");
                this.label2.Text = Functions.GetTranslatedMessage(139, "");
                this.rbtnNorthHem.Text = Functions.GetTranslatedMessage(148, "");
                this.rbtnSouthHem.Text = Functions.GetTranslatedMessage(150, "");
                this.rbtnUnitsFeet.Text = Functions.GetTranslatedMessage(99, "");
                this.rbtnUnitsMeters.Text = Functions.GetTranslatedMessage(100, "");
            }
        }

        private void btnSaveGeoRefParams_Click(object sender, EventArgs e)
        {
            // Writes the current choice without saving settings or closing the dialog.
            Functions.SaveGeoRefParams(GetGeoparams());
        }
    }
}
