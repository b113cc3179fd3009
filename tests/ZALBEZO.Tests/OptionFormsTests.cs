/*
 * Tests the option dialogs by filling their controls through reflection, running their private
 * Accept handler and reading the Lisp list each one builds. The constructor saves and deletes
 * AppConfig.cfg, so every test starts from default settings, and Dispose puts the saved bytes
 * back. Each reopen test depends on the first form's successful Accept writing that file, which
 * the second form then reads. Click closes any message box that opens while the handler runs.
 * Accept and Refuses turn that outcome, the DialogResult and the list into assertions.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>
    /// The option dialogs that answer the host with a Lisp list (export image,
    /// profile, cross sections, their annotations, contour lines and labels, slope analysis,
    /// placemark block). All but the contour labels and the placemark block sit behind a license
    /// check that refuses here, so those jobs are tried at the form. AppConfig.cfg beside the dll
    /// is put back as it was after each test.
    /// </summary>
    public class OptionFormsTests : IDisposable
    {
        /// <summary>
        /// Layer and style lists handed to each layer form. "Profiles" is typed into a form later
        /// without being in this list.
        /// </summary>
        private static readonly string[] Layers = { "0", "Terrain" };
        private static readonly string[] Styles = { "Standard", "Labels" };
        private readonly string _cfg = Path.Combine(Ui.AppPath, "AppConfig.cfg");
        /// <summary>
        /// Null when no settings file existed before the test, so Dispose leaves none behind.
        /// </summary>
        private readonly byte[] _savedCfg;

        public OptionFormsTests()
        {
            // Saves the file and then deletes it, so a form opened in a test never sees settings
            // left by an earlier run.
            _savedCfg = File.Exists(_cfg) ? File.ReadAllBytes(_cfg) : null;
            File.Delete(_cfg);
        }

        public void Dispose()
        {
            // Always removes what the test wrote, then restores the old file only if there was
            // one.
            File.Delete(_cfg);
            if (_savedCfg != null) File.WriteAllBytes(_cfg, _savedCfg);
        }

        /// <summary>
        /// Goes through the base Control, so the same call sets a TextBox, ComboBox or
        /// NumericTextBox.
        /// </summary>
        private static void Set(Form f, string field, string text) => Ui.Field<Control>(f, field).Text = text;
        private static void Check(Form f, string field) => Ui.Field<RadioButton>(f, field).Checked = true;
        /// <summary>
        /// Read by reflection from the form's LispString property. Refuses relies on it being ""
        /// when Accept is turned down.
        /// </summary>
        private static string Lisp(Form f) => (string)f.GetType().GetProperty("LispString").GetValue(f);

        /// <summary>
        /// Clicks Accept, closing whatever message box it opens; true when one was shown.
        /// </summary>
        private static bool Click(Form form)
        {
            bool shown = false;
            // A WinForms timer ticks only while messages are pumped. It fires inside the modal
            // loop of a message box opened by the handler, and not at all when the handler shows
            // nothing.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // The list is copied before closing because Close changes Application.OpenForms
                // during the loop. The form under test and hidden forms are skipped.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(o => o != form && o.Visible).ToList())
                {
                    shown = true;
                    box.Close();
                }
            };
            timer.Start();
            // Runs synchronously, so a message box shown here blocks until the timer closes it.
            Ui.Call(form, "btnAccept_Click");
            timer.Stop();
            timer.Dispose();
            return shown;
        }

        private static string Accept(Form f)
        {
            // Any message box counts as a refusal, so an accepted entry must show none.
            Assert.False(Click(f), "refused");
            Assert.Equal(DialogResult.OK, f.DialogResult);
            return Lisp(f);
        }

        /// <summary>
        /// True when Accept showed a message and the form neither closed with OK nor built its list.
        /// </summary>
        private static bool Refuses(Form form)
        {
            // The && stops early, so the DialogResult and the list are checked only after a
            // message was shown.
            return Click(form) && form.DialogResult != DialogResult.OK && Lisp(form) == "";
        }

        [Fact]
        public void ExportImage_ReturnsNameDescriptionAndAlpha_AndReopensWithThem()
        {
            using (var f = new frmExportImageGEOptions())
            {
                Set(f, "txtName", "Site plan");
                Set(f, "txtDescription", "North \"A\" part");
                Set(f, "ntxbOpacity", "75");
                // Quotes in the description are escaped with a backslash. Opacity is turned into
                // alpha on a 0–255 scale: 75 % of 255 is 191.25, giving 191.
                Assert.Equal("(\"Site plan\" \"North \\\"A\\\" part\" 191)", Accept(f));
            }
            using (var f = new frmExportImageGEOptions())
            {
                // Shows nothing new. The values come back from the settings file the first form
                // wrote.
                Assert.Equal("(\"Site plan\" \"North \\\"A\\\" part\" 191)", Accept(f));
            }
        }

        [Fact]
        public void ExportImage_FirstOpeningKeepsItsDefaults()
        {
            using (var f = new frmExportImageGEOptions())
            {
                // The defaults with no settings file: the name "Image", an empty description and
                // alpha 255, that is opacity 100.
                Assert.Equal("(\"Image\" \"\" 255)", Accept(f));
            }
        }

        [Fact]
        public void Profile_ReturnsLayerStyleSamplingAndExaggeration_AndReopensWithThem()
        {
            using (var f = new frmProfile(Layers, Styles, "Terrain", "Labels"))
            {
                Set(f, "cboLayer", "Profiles");
                Set(f, "ntxbSamplingDist", "2.5");
                Set(f, "ntxbVertExag", "3");
                // The list order is layer, style, sampling distance and vertical exaggeration.
                Assert.Equal("(\"Profiles\" \"Labels\" 2.5 3)", Accept(f));
            }
            using (var f = new frmProfile(Layers, Styles, "Terrain", "Labels"))
            {
                // The numbers are restored, but the layer is the "Terrain" passed to the
                // constructor, not the "Profiles" typed earlier.
                Assert.Equal("(\"Terrain\" \"Labels\" 2.5 3)", Accept(f));
            }
        }

        [Fact]
        public void CrossSections_ReturnWidthSpacingSamplingAndExaggeration_AndReopenWithThem()
        {
            using (var f = new frmCrossSectionOptions(Layers, Styles, "0", "Standard"))
            {
                Set(f, "ntxbSectionWidth", "60");
                Set(f, "ntxbSectionSpacing", "25");
                Set(f, "ntxbSamplingDist", "2");
                Set(f, "ntxbVertExag", "1.5");
                Assert.Equal("(\"0\" \"Standard\" 60 25 2 1.5)", Accept(f));
            }
            using (var f = new frmCrossSectionOptions(Layers, Styles, "0", "Standard"))
            {
                Assert.Equal("(\"0\" \"Standard\" 60 25 2 1.5)", Accept(f));
            }
        }

        [Fact]
        public void SectionAnnotation_ReturnsHeightDecimalsAndHostUnit_AndReopensWithThem()
        {
            using (var f = new frmCrossSectionAnnotationOptions(Layers, Styles, "Terrain", "Standard", 1))
            {
                Set(f, "ntxbTextHeight", "3.5");
                Set(f, "ntxbDecimals", "3");
                // The last item is the host unit given to the constructor and is not restored. The
                // second form passes 0 and gets 0 back.
                Assert.Equal("(\"Terrain\" \"Standard\" 3.5 3 1)", Accept(f));
            }
            using (var f = new frmCrossSectionAnnotationOptions(Layers, Styles, "Terrain", "Standard", 0))
            {
                Assert.Equal("(\"Terrain\" \"Standard\" 3.5 3 0)", Accept(f));
            }
        }

        [Fact]
        public void ProfileAnnotation_ReturnsDirection_AndReopensWithIt()
        {
            using (var f = new frmProfileAnnotationOptions(Layers, Styles, "Terrain", "Labels", 0))
            {
                Set(f, "ntxbTextHeight", "1.8");
                Check(f, "rbtnNS");
                // This gives height 1.8, the default 2 decimals, the host unit 0 passed in, and
                // direction 0 for the checked rbtnNS.
                Assert.Equal("(\"Terrain\" \"Labels\" 1.8 2 0 0)", Accept(f));
            }
            using (var f = new frmProfileAnnotationOptions(Layers, Styles, "Terrain", "Labels", 1))
            {
                // The radio choice is restored from the settings file, while the unit before it
                // follows the new constructor argument 1.
                Assert.True(Ui.Field<RadioButton>(f, "rbtnNS").Checked);
                Assert.Equal("(\"Terrain\" \"Labels\" 1.8 2 1 0)", Accept(f));
            }
        }

        [Fact]
        public void ContourLines_ReturnIntervalAndIndexSpacing_AndReopenWithThem()
        {
            using (var f = new frmContourLinesOptions(Layers, Styles, "Terrain", "Standard"))
            {
                Set(f, "ntxbInterval", "0.5");
                Set(f, "ntxbIndexSpacing", "4");
                Assert.Equal("(\"Terrain\" \"Standard\" 0.5 4)", Accept(f));
            }
            using (var f = new frmContourLinesOptions(Layers, Styles, "Terrain", "Standard"))
            {
                Assert.Equal("(\"Terrain\" \"Standard\" 0.5 4)", Accept(f));
            }
        }

        [Fact]
        public void ContourLabels_ThroughInterface_ReturnHeightAndDecimals_AndReopenWithThem()
        {
            // Set up before the call because CE_ContourLabelsOptions blocks in ShowDialog until
            // the dialog closes.
            Ui.WhenShown<frmContourLabelsOptions>(f =>
            {
                Set(f, "ntxbTextHeight", "1.5");
                Set(f, "ntxbDecimals", "1");
                // On a refusal, closing the dialog ends the modal loop, so the assertion below
                // fails instead of the test hanging.
                if (Click(f)) f.Close();
            });
            Assert.Equal("(\"Terrain\" \"Labels\" 1.5 1)", new Interface().CE_ContourLabelsOptions(Layers, Styles, "Terrain", "Labels"));

            using (var f = new frmContourLabelsOptions(Layers, Styles, "Terrain", "Labels"))
            {
                Assert.Equal("(\"Terrain\" \"Labels\" 1.5 1)", Accept(f));
            }
        }

        [Fact]
        public void SlopeAnalysis_ReturnsClassesAndUnit_AndReopensWithThem()
        {
            using (var f = new frmSlopeAnalysisOptions(Layers, Styles, "Terrain", "Standard"))
            {
                Set(f, "ntxbClasses", "7");
                Check(f, "rbtnDegrees");
                // Checking rbtnDegrees makes the final unit item 1.
                Assert.Equal("(\"Terrain\" \"Standard\" 7 1)", Accept(f));
            }
            using (var f = new frmSlopeAnalysisOptions(Layers, Styles, "Terrain", "Standard"))
            {
                Assert.Equal("(\"Terrain\" \"Standard\" 7 1)", Accept(f));
            }
        }

        [Fact]
        public void PlacemarkBlock_ThroughInterface_ReturnsBlockPathAndScale_AndReopensWithThem()
        {
            // The list carries the full path with forward slashes, even where the platform uses
            // backslashes.
            string block = Path.Combine(Ui.AppPath, "Blocks", "Placemark.dwg").Replace('\\', '/');
            string listed = null;
            Ui.WhenShown<frmSelectPlacemarkBlock>(f =>
            {
                // Read while the dialog is open, since the combo is only reachable through the
                // shown form.
                listed = Ui.Field<ComboBox>(f, "cboBlock").Text;
                Set(f, "ntxbScale", "2");
                if (Click(f)) f.Close();
            });
            Assert.Equal("(\"" + block + "\" 2)", new Interface().CE_SelectPlacemarkBlock(-1));
            // The combo shows only the file name, while the returned list holds the full path.
            Assert.Equal("Placemark.dwg", listed);

            using (var f = new frmSelectPlacemarkBlock())
            {
                Assert.Equal("(\"" + block + "\" 2)", Accept(f));
            }
        }

        [Fact]
        public void PlacemarkBlock_RestoresADrawingOutsideTheBlocksFolderByItsFullPath()
        {
            // The drawing is created outside the dll's Blocks folder, under the temp directory,
            // and deleted in finally.
            string other = Path.Combine(Path.GetTempPath(), "optforms_block.dwg");
            File.WriteAllText(other, "placeholder");
            try
            {
                // Writes the block settings into the same AppConfig.cfg the form reads. Dispose
                // removes it afterward.
                var profile = new AMS.Profile.Xml(_cfg);
                profile.SetValue("GEPlacemarkBlock", "BlockScale", 1.5);
                profile.SetValue("GEPlacemarkBlock", "BlockFile", other);
                using (var f = new frmSelectPlacemarkBlock())
                {
                    // The stored path is returned as a full path with forward slashes, and the
                    // scale 1.5 comes back as written.
                    Assert.Equal("(\"" + other.Replace('\\', '/') + "\" 1.5)", Accept(f));
                }
            }
            finally
            {
                File.Delete(other);
            }
        }

        [Fact]
        public void LayerForms_RefuseAnEmptyLayerName()
        {
            // Both an empty name and a single space count as no layer.
            Form[] forms =
            {
                new frmProfile(Layers, Styles, "", "Standard"),
                new frmCrossSectionOptions(Layers, Styles, "", "Standard"),
                new frmCrossSectionAnnotationOptions(Layers, Styles, "", "Standard", 0),
                new frmProfileAnnotationOptions(Layers, Styles, "", "Standard", 0),
                new frmContourLinesOptions(Layers, Styles, " ", "Standard"),
                new frmContourLabelsOptions(Layers, Styles, "", "Standard"),
                new frmSlopeAnalysisOptions(Layers, Styles, " ", "Standard"),
            };
            foreach (Form f in forms)
            {
                // The form's Name in the message shows which dialog accepted the empty layer.
                Assert.True(Refuses(f), f.Name);
                f.Dispose();
            }
        }

        [Fact]
        public void Forms_RefuseEntriesTheirJobsCannotUse()
        {
            // Each case builds a new form, so a rejected entry never carries over into the next
            // check.
            var cases = new (Func<Form> make, string field, string text)[]
            {
                (() => new frmExportImageGEOptions(), "txtName", " "),
                (() => new frmExportImageGEOptions(), "ntxbOpacity", "0"),
                (() => new frmExportImageGEOptions(), "ntxbOpacity", "101"),
                (() => new frmProfile(Layers, Styles, "0", "Standard"), "ntxbSamplingDist", "0"),
                (() => new frmProfile(Layers, Styles, "0", "Standard"), "ntxbVertExag", ""),
                (() => new frmCrossSectionOptions(Layers, Styles, "0", "Standard"), "ntxbSectionSpacing", "0"),
                // Sampling as long as the section (default width 50) leaves nothing to sample.
                (() => new frmCrossSectionOptions(Layers, Styles, "0", "Standard"), "ntxbSamplingDist", "50"),
                (() => new frmCrossSectionAnnotationOptions(Layers, Styles, "0", "Standard", 0), "ntxbTextHeight", "0"),
                (() => new frmProfileAnnotationOptions(Layers, Styles, "0", "Standard", 0), "ntxbDecimals", "9"),
                (() => new frmContourLinesOptions(Layers, Styles, "0", "Standard"), "ntxbInterval", "0"),
                (() => new frmContourLinesOptions(Layers, Styles, "0", "Standard"), "ntxbIndexSpacing", "0"),
                (() => new frmContourLabelsOptions(Layers, Styles, "0", "Standard"), "ntxbTextHeight", "0"),
                (() => new frmSlopeAnalysisOptions(Layers, Styles, "0", "Standard"), "ntxbClasses", "1"),
                (() => new frmSlopeAnalysisOptions(Layers, Styles, "0", "Standard"), "ntxbClasses", "11"),
                (() => new frmSelectPlacemarkBlock(), "ntxbScale", "0"),
            };
            foreach (var c in cases)
            {
                using (Form f = c.make())
                {
                    Set(f, c.field, c.text);
                    // The message names the form, the field and the text that was wrongly
                    // accepted.
                    Assert.True(Refuses(f), f.Name + " " + c.field + "=" + c.text);
                }
            }
            // No refused Accept may write settings. The file deleted in the constructor must still
            // be absent.
            Assert.False(File.Exists(_cfg));
        }

        [Fact]
        public void Numbers_GoToTheHostAndSettingsWithADot_UnderACommaCulture()
        {
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so "2,5" is typed as a user of that
            // culture would type it.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                using (var f = new frmProfile(Layers, Styles, "0", "Standard"))
                {
                    Set(f, "ntxbSamplingDist", "2,5");
                    // The typed comma value reaches the host with a dot: 2.5.
                    Assert.Equal("(\"0\" \"Standard\" 2.5 1)", Accept(f));
                }
                using (var f = new frmProfile(Layers, Styles, "0", "Standard"))
                {
                    // The stored 2.5 is shown again in the current culture with two decimals, as
                    // "2,50".
                    Assert.Equal("2,50", Ui.Field<NumericTextBox>(f, "ntxbSamplingDist").Text);
                }
                using (var f = new frmImportImageGEOptions())
                {
                    Set(f, "ntxbMaxSegLength", "2,5");
                    // Only the maximum segment length is changed. It must appear as 2.5 among the
                    // form's default items.
                    Assert.Equal("(\"\" 1 \"JPEG\" 0 0 0 5 1 2.5 15 1 1)", Accept(f));
                }
                using (var f = new frmPolygonSurfaceOptions { ClosedPolySelected = true })
                {
                    Set(f, "ntxbDistBetweenRows", "2,5");
                    // The comma-typed row distance appears as 2.5 inside the list, after the
                    // nested color list.
                    Assert.Equal("(1 0 1 20 15 1 1 (255 255 255) 2.5 20 0 0 0 100 5 30 30)", Accept(f));
                }
            }
            finally
            {
                // Restored in finally so later tests, which run one at a time on this thread, keep
                // the original culture.
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }
    }
}
