/*
 * Answers Mono's own file, colour and message dialogs, and uses that to test option dialogs that
 * hand back their choices as Lisp-style lists. RuntimeDialogs polls Application.OpenForms every 50
 * ms, finds the runtime's dialog form and reads its owning CommonDialog or its text by reflection.
 * It then sets the answer and closes the form, and each Answer call serves one dialog.
 * OptionDialogTests drive each form through Ui.WhenShown callbacks and compare the list in
 * LispString. Each form is then opened again to check that AppConfig.cfg carried the choices over;
 * that file is removed before each test and restored after. Temporary files live under one folder
 * in the temp path and are removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>
    /// Answers the runtime's own dialogs (Mono's file and colour dialogs and message boxes) that
    /// the code under test opens.
    /// </summary>
    public static class RuntimeDialogs
    {
        /// <summary>
        /// The runtime's dialogs are read through private fields, so non-public members are
        /// included.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static void WhenCommonDialog(Action<CommonDialog, Form> act)
        {
            // The timer ticks on the UI thread, so it fires while a modal dialog's loop is
            // running.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Mono shows file and colour dialogs in a form of type DialogForm, whose owner
                // field holds the CommonDialog.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "DialogForm");
                if (form == null) return;
                var dlg = (CommonDialog)form.GetType().GetField("owner", Any).GetValue(form);
                // Mono's file dialog reads its folder on a thread that then posts to the dialog's
                // window; closing the dialog first destroys that window, and the thread's exception
                // ends the process. So answer only once the thread is done, however long it takes.
                if (dlg is FileDialog && FolderReader(dlg)?.IsAlive == true) return;
                // Stopped and disposed before acting, so each registration answers only one
                // dialog.
                timer.Stop();
                timer.Dispose();
                act(dlg, form);
            };
            timer.Start();
        }

        private static System.Threading.Thread FolderReader(CommonDialog dlg)
        {
            // The file dialog keeps its folder reader in the field vfs, whose worker field is the
            // reading thread.
            object vfs = typeof(FileDialog).GetField("vfs", Any).GetValue(dlg);
            return (System.Threading.Thread)vfs.GetType().GetField("worker", Any).GetValue(vfs);
        }

        /// <summary>The next file dialog returns these files with OK, or Cancel when none is given.</summary>
        public static void AnswerFiles(Action<FileDialog> seen, params string[] files)
        {
            WhenCommonDialog((dlg, form) =>
            {
                seen?.Invoke((FileDialog)dlg);
                // No files means Cancel; the callback above has already run, so a test can still
                // read the dialog's settings.
                if (files.Length == 0)
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
                // The chosen names are written into the dialog's private list before OK closes the
                // form.
                typeof(FileDialog).GetField("fileNames", Any).SetValue(dlg, files);
                typeof(FileDialog).GetField("disable_form_closed_event", Any).SetValue(dlg, true);
                form.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>The next colour dialog returns this colour with OK.</summary>
        public static void AnswerColor(Color color)
        {
            WhenCommonDialog((dlg, form) =>
            {
                ((ColorDialog)dlg).Color = color;
                // Setting DialogResult on the dialog form ends its modal loop with OK.
                form.DialogResult = DialogResult.OK;
            });
        }

        /// <summary>Closes every message box shown while it lives and keeps their texts.</summary>
        public sealed class MessageWatch : IDisposable
        {
            private readonly Timer _timer = new Timer { Interval = 50 };
            /// <summary>
            /// Texts are kept in the order the boxes were found.
            /// </summary>
            public readonly List<string> Texts = new List<string>();

            public MessageWatch()
            {
                _timer.Tick += (s, e) =>
                {
                    // Only forms of type MessageBoxForm count; ToList takes a copy because Close
                    // changes the open-forms collection.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        Texts.Add((string)box.GetType().GetField("msgbox_text", Any).GetValue(box));
                        box.Close();
                    }
                };
                _timer.Start();
            }

            public void Dispose()
            {
                // Once the watch is disposed, later boxes stay open.
                _timer.Stop();
                _timer.Dispose();
            }
        }
    }

    public class OptionDialogTests : IDisposable
    {
        private readonly string _cfg = Path.Combine(Ui.AppPath, "AppConfig.cfg");
        private readonly byte[] _savedCfg;
        private readonly string _tmp = Path.Combine(Path.GetTempPath(), "zalbezo_optiondialogs");

        /// <summary>Each test starts without saved settings; the file as it was comes back after.</summary>
        public OptionDialogTests()
        {
            // Deleted only when it exists; _savedCfg stays null otherwise, so Dispose restores
            // nothing.
            if (File.Exists(_cfg))
            {
                _savedCfg = File.ReadAllBytes(_cfg);
                File.Delete(_cfg);
            }
        }

        public void Dispose()
        {
            if (File.Exists(_cfg)) File.Delete(_cfg);
            if (_savedCfg != null) File.WriteAllBytes(_cfg, _savedCfg);
            // A recursive delete clears every file and folder TmpFile created.
            if (Directory.Exists(_tmp)) Directory.Delete(_tmp, true);
        }

        private string TmpFile(params string[] parts)
        {
            // The parts become nested folders below _tmp, and the last part becomes the file name.
            string path = Path.Combine(new[] { _tmp }.Concat(parts).ToArray());
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // An empty file is enough, because the tests need only that the path exists.
            File.WriteAllText(path, "");
            return path;
        }

        /// <summary>
        /// Lists carry paths with forward slashes, so the expected link is converted the same way.
        /// </summary>
        private static string DefaultIconLink => (Ui.AppPath + "\\Icons\\PlaceMarks\\Points\\pdmode32.png").Replace('\\', '/');

        // ---- CE_ExportObjectsToGEOptions (licensed: at the form) -------------------------------

        [Fact]
        public void ExportObjectsOptions_AcceptGivesTheListAndTheNextOpeningRestoresIt()
        {
            var form = new frmExportObjectsToGEOptions();
            // Before any setting exists, the default icon is described by its name and pixel size.
            Assert.Equal("pdmode32.png, 32x32", Ui.Field<Label>(form, "lblIconDescription").Text);
            Ui.WhenShown<frmExportObjectsToGEOptions>(f =>
            {
                Ui.Field<TextBox>(f, "txbName").Text = "Roads";
                // The quotes and the backslash must come back escaped with a backslash inside the
                // list.
                Ui.Field<TextBox>(f, "txbDescription").Text = "say \"hi\" a\\b";
                Ui.Field<CheckBox>(f, "chkOpenPolygon").Checked = false;
                Ui.Field<NumericUpDown>(f, "numLineOpacity").Value = 50;
                Ui.Call(f, "btnAccept_Click");
            });
            // ShowDialog blocks until the handler's Accept closes the form.
            form.ShowDialog();

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal("(1 0 1 0 (255 255 255 127) 0 0 (255 255 255 255) 1 (255 255 255 255) 0 0 \"" + DefaultIconLink
                + "\" \"say \\\"hi\\\" a\\\\b\" 15 1 20 \"Roads\" 1 1 1 1 0 1 (255 255 255 255) 2 0 \"\" \"\" )", form.LispString);
            // A fresh form reads the settings that the Accept saved.
            var again = new frmExportObjectsToGEOptions();
            Assert.Equal("Roads", Ui.Field<TextBox>(again, "txbName").Text);
            Assert.False(Ui.Field<CheckBox>(again, "chkOpenPolygon").Checked);
            Assert.Equal(50, Ui.Field<NumericUpDown>(again, "numLineOpacity").Value);
            Assert.Equal("pdmode32.png, 32x32", Ui.Field<Label>(again, "lblIconDescription").Text);

            // Settings of a version without the icon entries keep the default icon.
            string[] lines = File.ReadAllLines(_cfg);
            // Dropping every line that mentions "PlacemarkIcon" gives settings without the icon
            // entries.
            File.WriteAllLines(_cfg, lines.Where(l => !l.Contains("\"PlacemarkIcon")));
            var older = new frmExportObjectsToGEOptions();
            // Accepting without showing the form is enough to build the list.
            Ui.Call(older, "btnAccept_Click");
            Assert.Contains(" \"" + DefaultIconLink + "\" ", older.LispString);
        }

        [Fact]
        public void ColorPicker_ChosenModeAndColourGoIntoTheListAndTheSettings()
        {
            var form = new frmExportObjectsToGEOptions();
            Ui.WhenShown<frmExportObjectsToGEOptions>(f =>
            {
                // Lines: a defined colour picked in the colour dialog.
                Ui.WhenShown<frmSelectObjectColor>(c =>
                {
                    // Armed before btnDefineColor_Click, so its timer is already polling when the
                    // colour dialog opens.
                    RuntimeDialogs.AnswerColor(Color.FromArgb(10, 20, 30));
                    Ui.Call(c, "btnDefineColor_Click");
                    Ui.Call(c, "btnAccept_Click");
                });
                Ui.Call(f, "btnDefineLineColor_Click");
                // Labels, which start with a defined colour: the default colour.
                Ui.WhenShown<frmSelectObjectColor>(c =>
                {
                    Ui.Field<RadioButton>(c, "rbtnByDefault").Checked = true;
                    Ui.Call(c, "btnAccept_Click");
                });
                Ui.Call(f, "btnDefineTagColor_Click");
                Ui.Call(f, "btnAccept_Click");
            });
            form.ShowDialog();

            // The picked colour appears with alpha 255 as the first colour in the list.
            Assert.StartsWith("(1 1 1 2 (10 20 30 255) 0 0 ", form.LispString);
            Assert.EndsWith(" (255 255 255 255) 1 0 \"\" \"\" )", form.LispString);
            var again = new frmExportObjectsToGEOptions();
            // The labels' Tag holds the colour mode, which is saved and restored together with the
            // colour.
            Assert.Equal(ColorType.Defined, Ui.Field<Label>(again, "lblLineColor").Tag);
            Assert.Equal(Color.FromArgb(10, 20, 30), Ui.Field<PictureBox>(again, "pboxLineColor").BackColor);
            Assert.Equal(ColorType.ByDefault, Ui.Field<Label>(again, "lblTagColor").Tag);
        }

        [Fact]
        public void IconPicker_ChosenIconGoesIntoTheListAndTheNextOpening()
        {
            string icon = Path.Combine(Ui.AppPath, "Icons", "PlaceMarks", "Points", "ztest.png");
            // A 16 by 8 icon is written into the points icon folder so that the picker lists it.
            using (var b = new Bitmap(16, 8)) b.Save(icon, ImageFormat.Png);
            try
            {
                var form = new frmExportObjectsToGEOptions();
                bool currentSelected = false;
                Ui.WhenShown<frmExportObjectsToGEOptions>(f =>
                {
                    Ui.WhenShown<frmPlaceMarkIconPicker>(p =>
                    {
                        ListView icons = Ui.Field<ListView>(p, "lvwIcons");
                        // When the picker opens, the current icon pdmode32.png must be first and
                        // already selected.
                        currentSelected = icons.Items[0].Text == "pdmode32.png" && icons.Items[0].Selected;
                        icons.Items[0].Selected = false;
                        icons.Items[1].Selected = true;
                        Ui.Call(p, "btnAccept_Click");
                    });
                    Ui.Call(f, "btnSelectPointIcon_Click");
                    Ui.Call(f, "btnAccept_Click");
                });
                form.ShowDialog();

                // Only the file name changes; the folder and slashes match the default link.
                string link = " \"" + DefaultIconLink.Replace("pdmode32", "ztest") + "\" ";
                Assert.True(currentSelected);
                Assert.Contains(link, form.LispString);
                Assert.Equal("ztest.png, 16x8", Ui.Field<Label>(form, "lblIconDescription").Text);
                Assert.Equal(new Size(16, 8), Ui.Field<PictureBox>(form, "picbPMIcon").Image.Size);
                var again = new frmExportObjectsToGEOptions();
                Ui.Call(again, "btnAccept_Click");
                Assert.Contains(link, again.LispString);
            }
            finally
            {
                // Deleted even on failure, so the icon folder is left as it was.
                File.Delete(icon);
            }
        }

        [Fact]
        public void IconPicker_RefusesAcceptWithNoIconSelected()
        {
            // With gone.png as the current icon, nothing is preselected, so Accept has no
            // selection to return.
            var picker = new frmPlaceMarkIconPicker("Points", "gone.png");
            bool stayedOpen = false;
            using (var messages = new RuntimeDialogs.MessageWatch())
            {
                Ui.WhenShown<frmPlaceMarkIconPicker>(p =>
                {
                    Ui.Call(p, "btnAccept_Click");
                    stayedOpen = p.Visible;
                    // Closed by hand, because the refused Accept leaves the modal dialog open and
                    // ShowDialog would not return.
                    p.Close();
                });
                picker.ShowDialog();
                Assert.Equal(new[] { "Please select an icon." }, messages.Texts);
            }
            Assert.True(stayedOpen);
            Assert.Null(picker.IconImage);
        }

        // ---- CE_ImportPolygonMeshFromGEOptions and CE_SetMesh* --------------------------------

        [Fact]
        public void TerrainMesh_InsidePolygonRoundTrip()
        {
            var ce = new Interface();
            // The polyline button closes the form, and the call returns a request for the host to
            // select a closed polyline.
            Ui.WhenShown<frmPolygonSurfaceOptions>(f => Ui.Call(f, "btnSelPolyline_Click"));
            Assert.Equal("SelectClosedPolyline", ce.CE_ImportPolygonMeshFromGEOptions(-1, 0));
            // The host's answers are stored in the Interface and appear in the list from the next
            // opening.
            Assert.Equal(1, ce.CE_SetMeshClosedPolylineSelected());
            Assert.Equal(1, ce.CE_SetMeshRotation(Math.PI / 2));
            Assert.Equal(1, ce.CE_SetMeshOriginPt(100, 200));

            Ui.WhenShown<frmPolygonSurfaceOptions>(f => Ui.Call(f, "btnAccept_Click"));
            // Rotation pi/2 appears as 90 * pi / 180 written by string concatenation in the
            // current culture, followed by origin 100 200.
            Assert.Equal("(1 0 1 20 15 1 1 (255 255 255) 20 20 " + (90 * Math.PI / 180) + " 100 200 100 5 30 30)",
                ce.CE_ImportPolygonMeshFromGEOptions(-1, 0));
        }

        [Fact]
        public void TerrainMesh_AlongPathRoundTripAndTheNextOpeningKeepsTheMode()
        {
            var ce = new Interface();
            Ui.WhenShown<frmPolygonSurfaceOptions>(f =>
            {
                // Along-path mode is chosen before asking for a polyline, so the request becomes
                // SelectOpenPolyline.
                Ui.Field<RadioButton>(f, "rbtnMeshAlongPath").Checked = true;
                Ui.Call(f, "btnSelPolyline_Click");
            });
            Assert.Equal("SelectOpenPolyline", ce.CE_ImportPolygonMeshFromGEOptions(-1, 0));
            Assert.Equal(1, ce.CE_SetMeshOpenPolylineSelected());

            string list;
            using (var messages = new RuntimeDialogs.MessageWatch())
            {
                Ui.WhenShown<frmPolygonSurfaceOptions>(f =>
                {
                    // Only the left distance is zero, which is allowed, so no message may appear.
                    Ui.Field<NumericTextBox>(f, "ntxbDistToLeft").DoubleValue = 0;
                    Ui.Call(f, "btnAccept_Click");
                    // Closes the form if Accept was refused, so the call returns and the
                    // assertions report the result.
                    if (f.Visible) f.Close();
                });
                list = ce.CE_ImportPolygonMeshFromGEOptions(-1, 0);
                Assert.Empty(messages.Texts);
            }
            // Compared with the inside-polygon list, the sixth value is 0 and the rotation and
            // origin are 0.
            Assert.Equal("(1 0 1 20 15 0 1 (255 255 255) 20 20 0 0 0 100 5 30 0)", list);
            var again = new frmPolygonSurfaceOptions();
            Assert.True(Ui.Field<RadioButton>(again, "rbtnMeshAlongPath").Checked);
            // While along-path mode is chosen, the polygon-only settings are disabled.
            Assert.False(Ui.Field<GroupBox>(again, "grpPolygonMesh").Enabled);
        }

        [Fact]
        public void TerrainMesh_AcceptRefusesWithoutThePolylineOfTheModeOrWithBothDistancesZero()
        {
            var form = new frmPolygonSurfaceOptions();
            bool stayedOpen = false;
            using (var messages = new RuntimeDialogs.MessageWatch())
            {
                Ui.WhenShown<frmPolygonSurfaceOptions>(f =>
                {
                    // With nothing selected in the starting inside-polygon mode, the closed
                    // polyline is asked for first.
                    Ui.Call(f, "btnAccept_Click");
                    f.ClosedPolySelected = true;
                    Ui.Field<RadioButton>(f, "rbtnMeshAlongPath").Checked = true;
                    Ui.Call(f, "btnAccept_Click");
                    // Each refusal is cleared before the next Accept, so every message names a
                    // single missing condition.
                    f.OpenPolySelected = true;
                    Ui.Field<NumericTextBox>(f, "ntxbDistToLeft").DoubleValue = 0;
                    Ui.Field<NumericTextBox>(f, "ntxbDistToRight").DoubleValue = 0;
                    Ui.Call(f, "btnAccept_Click");
                    stayedOpen = f.Visible;
                    f.Close();
                });
                form.ShowDialog();
                Assert.Equal(new[]
                {
                    "Please select a closed polyline before closing this form.",
                    "Please select an open polyline before closing this form.",
                    "Distance to the left and right can't be both zero.",
                }, messages.Texts);
            }
            Assert.True(stayedOpen);
            // No Accept succeeded, so the list stays empty.
            Assert.Equal("", form.LispString);
        }

        // ---- CE_ImportImageFromGEOptions (licensed: at the form) -------------------------------

        [Fact]
        public void ImportImageOptions_AcceptGivesTheListAndTheNextOpeningRestoresIt()
        {
            var form = new frmImportImageGEOptions();
            Ui.WhenShown<frmImportImageGEOptions>(f =>
            {
                Ui.Field<ComboBox>(f, "cboImageFormat").Text = "TIFF";
                Ui.Field<ComboBox>(f, "cboImageType").SelectedIndex = 2;
                Ui.Field<ComboBox>(f, "cboServiceProvider").SelectedIndex = 1;
                Ui.Field<NumericUpDown>(f, "numMargin").Value = 10;
                Ui.Field<CheckBox>(f, "chkClipImage").Checked = false;
                Ui.Call(f, "btnAccept_Click");
            });
            form.ShowDialog();

            Assert.Equal("(\"\" 1 \"TIFF\" 0 2 1 10 0 20 15 1 1)", form.LispString);
            var again = new frmImportImageGEOptions();
            Assert.Equal("TIFF", Ui.Field<ComboBox>(again, "cboImageFormat").Text);
            Assert.Equal(2, Ui.Field<ComboBox>(again, "cboImageType").SelectedIndex);
            Assert.Equal(1, Ui.Field<ComboBox>(again, "cboServiceProvider").SelectedIndex);
            Assert.False(Ui.Field<CheckBox>(again, "chkClipImage").Checked);
        }

        [Fact]
        public void ImportImageOptions_SavingWhereChosenAsksForTheFileAndItsCancelKeepsTheFormOpen()
        {
            var form = new frmImportImageGEOptions();
            string filter = null;
            bool openAfterCancel = false;
            Ui.WhenShown<frmImportImageGEOptions>(f =>
            {
                Ui.Field<RadioButton>(f, "rbtnSaveImage").Checked = true;
                Ui.Field<ComboBox>(f, "cboImageFormat").Text = "BMP";
                // No files are given, so the file dialog is cancelled after its filter has been
                // recorded.
                RuntimeDialogs.AnswerFiles(d => filter = d.Filter);
                Ui.Call(f, "btnAccept_Click");
                openAfterCancel = f.Visible && f.LispString == "";
                // The second try answers with a Windows path, which the list stores with forward
                // slashes.
                RuntimeDialogs.AnswerFiles(null, "C:\\maps\\a.bmp");
                Ui.Call(f, "btnAccept_Click");
            });
            form.ShowDialog();

            Assert.True(openAfterCancel);
            // The filter follows the chosen BMP format.
            Assert.Equal("BMP File|*.bmp", filter);
            Assert.Equal("(\"C:/maps/a.bmp\" 1 \"BMP\" 0 0 0 5 1 20 15 1 1)", form.LispString);
        }

        // ---- CE_InsertGeoreferencedImage (licensed: at the form) and its path helpers ----------

        [Fact]
        public void InsertGeoreferencedImage_RelativePathInsertsTheChosenFile()
        {
            // The drawing path is only a name; nothing is written there.
            string dwg = Path.Combine(_tmp, "maps", "site.dwg");
            // The image sits in img below the drawing's folder, so its relative path is img/a.tif.
            string image = TmpFile("maps", "img", "a.tif");
            var form = new frmInsertGeoreferencedImage(dwg, -1);
            Ui.WhenShown<frmInsertGeoreferencedImage>(f =>
            {
                Ui.Field<RadioButton>(f, "rbtnSaveImgRelPath").Checked = true;
                RuntimeDialogs.AnswerFiles(null, image);
                // This form's handler is BtnAccept_Click with a capital B, and the reflective call
                // needs that exact name.
                Ui.Call(f, "BtnAccept_Click");
            });
            form.ShowDialog();

            // The list holds the absolute path and then the relative one, both with forward
            // slashes.
            Assert.Equal("(0 (\"" + image.Replace('\\', '/') + "\" )(\"img/a.tif\" ))", form.LispString);
            // The host finds the file again from the stored path and the drawing's path.
            Assert.Equal(image, new Interface().CE_AbsolutePathFromRelPath("img/a.tif", dwg));
            // A new form opens with the relative-path choice that this Accept saved.
            Assert.True(Ui.Field<RadioButton>(new frmInsertGeoreferencedImage(dwg, -1), "rbtnSaveImgRelPath").Checked);
        }

        [Fact]
        public void InsertGeoreferencedImage_NoPathNeedsASavedDrawingWithTheImageBesideIt()
        {
            using (var host = new Form())
            using (var messages = new RuntimeDialogs.MessageWatch())
            {
                // A real window handle is passed as the owner, where the other tests pass -1.
                int hwnd = host.Handle.ToInt32();
                string dwg = Path.Combine(_tmp, "maps", "site.dwg");
                string elsewhere = TmpFile("maps", "img", "a.tif");
                string beside = TmpFile("maps", "b.tif");
                bool stayedOpen = false;

                // An empty drawing path counts as an unsaved drawing.
                var unsaved = new frmInsertGeoreferencedImage("", hwnd);
                Ui.WhenShown<frmInsertGeoreferencedImage>(f =>
                {
                    Ui.Field<RadioButton>(f, "rbtnSaveImgNoPath").Checked = true;
                    RuntimeDialogs.AnswerFiles(null, beside);
                    Ui.Call(f, "BtnAccept_Click");
                    // Closed by hand, since the refusal keeps the form open.
                    f.Close();
                });
                unsaved.ShowDialog();

                var form = new frmInsertGeoreferencedImage(dwg, hwnd);
                Ui.WhenShown<frmInsertGeoreferencedImage>(f =>
                {
                    Ui.Field<RadioButton>(f, "rbtnSaveImgNoPath").Checked = true;
                    // An image in a subfolder is not beside the drawing, so it is refused and its
                    // path is quoted in the message.
                    RuntimeDialogs.AnswerFiles(null, elsewhere);
                    Ui.Call(f, "BtnAccept_Click");
                    stayedOpen = f.Visible;
                    RuntimeDialogs.AnswerFiles(null, beside);
                    Ui.Call(f, "BtnAccept_Click");
                });
                form.ShowDialog();

                // One message per refusal: first the unsaved drawing, then the file in another
                // folder.
                Assert.Equal(2, messages.Texts.Count);
                Assert.StartsWith("Drawing must be saved before inserting an image with no path.", messages.Texts[0]);
                Assert.Equal("Image file has to be in the same folder as the drawing file when inserting an image with no path. File: "
                    + elsewhere, messages.Texts[1]);
                Assert.Equal("", unsaved.LispString);
                Assert.True(stayedOpen);
                // Only the file name is kept as the stored path.
                Assert.Equal("(0 (\"" + beside.Replace('\\', '/') + "\" )(\"b.tif\" ))", form.LispString);
            }
        }

        [Fact]
        public void SelectFilenames_GivesTheChosenFilesOrNullOnCancel()
        {
            var ce = new Interface();
            bool multi = false;
            // A third argument of 1 turns on Multiselect, and both names come back in order.
            RuntimeDialogs.AnswerFiles(d => multi = ((OpenFileDialog)d).Multiselect, "/maps/a.tif", "/maps/b.tif");
            Assert.Equal(new[] { "/maps/a.tif", "/maps/b.tif" }, ce.CE_SelectFilenames("Images", "Tiff|*.tif", 1));
            Assert.True(multi);

            RuntimeDialogs.AnswerFiles(d => multi = ((OpenFileDialog)d).Multiselect);
            // A cancelled dialog gives null, and an argument of 0 leaves Multiselect off.
            Assert.Null(ce.CE_SelectFilenames("Images", "Tiff|*.tif", 0));
            Assert.False(multi);
        }

        [Fact]
        public void RelativeAndAbsolutePaths_GoThroughTheReferenceFilesFolder()
        {
            var ce = new Interface();
            string dwg = Path.Combine(_tmp, "dwg", "site.dwg");
            string image = Path.Combine(_tmp, "img", "a.tif");

            // Neither file needs to exist; the result climbs out of dwg with .. and goes into img.
            string rel = ce.CE_RelativePathFromAbsPath(image, dwg);
            // Separators are compared as forward slashes.
            Assert.Equal("../img/a.tif", rel.Replace('\\', '/'));
            // Converting back against the same drawing gives the original absolute path.
            Assert.Equal(image, ce.CE_AbsolutePathFromRelPath(rel, dwg));
        }
    }
}
