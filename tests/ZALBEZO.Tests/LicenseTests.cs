/*
 * Exercises license storage and the license, support, notification and confirmation dialogs
 * through the Interface entry points. The constructor keeps the license file's text, and Dispose
 * writes it back, or deletes any file created when there was none. Dispose also removes
 * ntFile.txt, so each test starts from and leaves the same files. Modal forms are answered either
 * by Ui.WhenShown callbacks or by the nested Answerer, which polls for modal forms on a WinForms
 * timer and records what each showed. Interface._license is static and shared by every Interface,
 * so tests clear and reload its code explicitly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>
    /// The license checks, the license dialogs, key conversion, web notifications,
    /// support mail, About, help and web pages, and the yes/no question.
    /// </summary>
    public class LicenseTests : IDisposable
    {
        private static readonly string LicFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CryptoLicensing", "license.lic");
        private static readonly string NtFile = Path.Combine(Ui.AppPath, "ntFile.txt");
        /// <summary>
        /// null means no license file existed when the test started.
        /// </summary>
        private readonly string _savedLicense;

        public LicenseTests()
        {
            _savedLicense = File.Exists(LicFile) ? File.ReadAllText(LicFile) : null;
            Interface._messageDoc = null;
        }

        public void Dispose()
        {
            if (_savedLicense != null)
            {
                File.WriteAllText(LicFile, _savedLicense);
            }
            else if (File.Exists(LicFile))
            {
                File.Delete(LicFile);
            }
            if (File.Exists(NtFile))
            {
                File.Delete(NtFile);
            }
        }

        /// <summary>
        /// While alive, answers every visible modal form that matches (message boxes by default)
        /// with the given result, keeping "caption|text" of each.
        /// </summary>
        private sealed class Answerer : IDisposable
        {
            /// <summary>
            /// Each entry is "caption|text". The text comes from the private msgbox_text field when
            /// the form has one, otherwise from the form's type name.
            /// </summary>
            public readonly List<string> Seen = new List<string>();
            /// <summary>
            /// A form stays in OpenForms for a while after its result is set, so this set makes
            /// each one answered and recorded only once.
            /// </summary>
            private readonly HashSet<Form> _done = new HashSet<Form>();
            private readonly Timer _timer = new Timer { Interval = 50 };

            public Answerer(DialogResult answer, Func<Form, bool> which = null)
            {
                which = which ?? (f => f.GetType().Name == "MessageBoxForm");
                _timer.Tick += (s, e) =>
                {
                    // The matches are copied with ToList because setting DialogResult closes the
                    // form and changes OpenForms.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && which(f)).ToList())
                    {
                        if (!_done.Add(f)) continue;
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        Seen.Add(f.Text + "|" + (text != null ? text.GetValue(f) : f.GetType().Name));
                        // Setting DialogResult on a modal form ends its ShowDialog call with that
                        // result.
                        f.DialogResult = answer;
                    }
                };
                _timer.Start();
            }

            public void Dispose()
            {
                // Stopping the timer leaves Seen readable, which Send relies on after the using
                // block.
                _timer.Stop();
                _timer.Dispose();
            }
        }

        [Fact]
        public void CheckLicense_NewUser_NoFeatureAndNoEvaluationPassWhateverTheKey()
        {
            // With no file present, constructing an Interface creates one holding the placeholder
            // code checked below.
            if (File.Exists(LicFile)) File.Delete(LicFile);
            Interface iface = new Interface();
            Assert.Equal("YOUR-EVALUATION-LICENSE-CODE", File.ReadAllText(LicFile));

            // Every modal form would be cancelled and recorded, so the empty Seen at the end
            // proves that no dialog opened at all.
            using (Answerer dialogs = new Answerer(DialogResult.Cancel, f => true))
            {
                iface.CE_ShowEvalForm = 0;
                Assert.Equal(0, iface.CE_CheckLicense(1, -1));
                Assert.Equal(0, iface.CE_CheckLicense(2, -1));
                Assert.Equal(0, iface.CE_IsEvaluationDemo());

                // Even a stored and saved code still gives 0 for both features checked.
                Interface._license.LicenseCode = "QUJDREVGR0hJSktMTU5PUA==";
                Interface._license.Save();
                Assert.Equal(0, iface.CE_CheckLicense(1, -1));
                Assert.Equal(0, iface.CE_CheckLicense(2, -1));
                Assert.Empty(dialogs.Seen);
            }
        }

        [Fact]
        public void LicenseStatusDialog_ShowsProductAndStatus_StoresTheEnteredCode()
        {
            // Init_KeyOne and the product and purchase properties are set before ShowDialog, and
            // the callback reads what the form shows from them.
            frmLicenseStatus frm = new frmLicenseStatus(Interface._license, 2);
            frm.ProductName = CEProductNames.MAINPRODUCTNAME + " Plus";
            frm.PurchaseURL = "http://www." + CEProductNames.MAINPRODUCTLNAME + ".com/buy-now";
            frm.Init_KeyOne();
            string product = null, status = null;
            bool infoFirst = false, entryNext = false;

            Ui.WhenShown<frmLicenseStatus>(f =>
            {
                product = Ui.Field<Label>(f, "lblProduct").Text;
                status = Ui.Field<Label>(f, "lblStatus").Text;
                infoFirst = Ui.Field<Panel>(f, "pnlEvaluationInfo").Visible;
                Ui.Call(f, "btnEnterLicense_Click");
                // Pressing Enter License must hide the evaluation panel and show the entry panel.
                entryNext = Ui.Field<Panel>(f, "pnlEnterLicense").Visible && !Ui.Field<Panel>(f, "pnlEvaluationInfo").Visible;
                // The surrounding spaces are expected to be trimmed before saving, as the
                // assertion on the reloaded code shows.
                Ui.Field<TextBox>(f, "txtLicenseCode").Text = " TYPED-CODE-0001 ";
                Ui.Call(f, "btnAccept_Click");
            });

            Assert.Equal(DialogResult.OK, frm.ShowDialog());
            Assert.Equal(CEProductNames.MAINPRODUCTNAME + " Plus", product);
            Assert.Equal("License status: Invalid", status);
            Assert.True(infoFirst);
            Assert.True(entryNext);
            // Clearing the in-memory code before Load proves that the value comes from the file.
            Interface._license.LicenseCode = "";
            Assert.True(Interface._license.Load());
            Assert.Equal("TYPED-CODE-0001", Interface._license.LicenseCode);
        }

        [Fact]
        public void LicenseManager_StoresTypedCode_WhichANewInterfaceLoads()
        {
            Interface iface = new Interface();
            Interface._license.LicenseCode = "OLD-CODE";
            Interface._license.Save();
            string shown = null, status = null;

            Ui.WhenShown<LicForm>(f =>
            {
                // The manager must show the saved code before the user edits it.
                shown = Ui.Field<TextBox>(f, "txtLicenseCode").Text;
                Ui.Field<TextBox>(f, "txtLicenseCode").Text = "NEW-CODE-2024";
                Ui.Call(f, "btnUpdate_Click");
                status = Ui.Field<Label>(f, "lblStatus").Text;
                f.Close();
            });
            iface.CE_LicenseManager(-1);

            Assert.Equal("OLD-CODE", shown);
            Assert.Equal("License status: Invalid", status);
            Interface._license.LicenseCode = "";
            // A new Interface reloads the code from the file into the shared static license.
            new Interface();
            Assert.Equal("NEW-CODE-2024", Interface._license.LicenseCode);
        }

        [Fact]
        public void Keys_RoundTripBetweenBase64AndGroupedBase32()
        {
            Interface iface = new Interface();
            // Bytes 11, 22 ... 253: 23 bytes, a length that divides by neither 3 nor 5, so both
            // encodings end partway through a block.
            string key = Convert.ToBase64String(Enumerable.Range(1, 23).Select(b => (byte)(b * 11)).ToArray());

            string key32 = iface.CE_Key64To32(key);

            // The fixed pair shows the base32 form: groups of four characters joined by hyphens,
            // with no padding characters.
            Assert.Equal("MZXW-6YTB-OI", iface.CE_Key64To32("Zm9vYmFy"));
            Assert.Equal("Zm9vYmFy", iface.CE_Key32To64("MZXW-6YTB-OI"));
            Assert.Equal(key, iface.CE_Key32To64(key32));
        }

        [Fact]
        public void About_ShowsProductVersionAndLicenseStatus()
        {
            Interface iface = new Interface();
            string product = null, version = null, license = null;

            Ui.WhenShown<frmAbout>(f =>
            {
                product = Ui.Field<Label>(f, "lblProduct").Text;
                version = Ui.Field<Label>(f, "lblVersion").Text;
                license = Ui.Field<Label>(f, "lblLicense").Text;
                f.Close();
            });
            iface.CE_About();

            Assert.Equal(CEProductNames.MAINPRODUCTNAME, product);
            Assert.Equal("Version " + typeof(Interface).Assembly.GetName().Version, version);
            Assert.Equal("License status: Invalid", license);
        }

        /// <summary>
        /// Fills a mail form, presses Send and returns the message boxes it showed and whether it
        /// stayed open. Mono here cannot start a mailto: handler, so a non-empty text takes the
        /// error path and no mail program is launched.
        /// </summary>
        private static Tuple<List<string>, bool> Send<T>(Action open, string textField, string text) where T : Form
        {
            bool stayedOpen = false;
            // Any message box is answered with OK and recorded. The callback fills name, e-mail
            // and the message field and presses Send. It records whether the form is still visible
            // with no result, then closes it so open() returns.
            using (Answerer boxes = new Answerer(DialogResult.OK))
            {
                Ui.WhenShown<T>(f =>
                {
                    Ui.Field<TextBox>(f, "txtName").Text = "Ana";
                    Ui.Field<TextBox>(f, "txtEmail").Text = "ana@example.com";
                    Ui.Field<TextBox>(f, textField).Text = text;
                    Ui.Call(f, "btnSend_Click");
                    stayedOpen = f.Visible && f.DialogResult == DialogResult.None;
                    f.Close();
                });
                open();
                return Tuple.Create(boxes.Seen, stayedOpen);
            }
        }

        [Fact]
        public void ContactSupport_SendReportsAFailedMailProgramWithTheSupportAddress()
        {
            Interface iface = new Interface();

            var sent = Send<frmSupport>(() => iface.CE_ContactSupport("AutoCAD 2024", -1), "txtMessage", "The import stops.");

            Assert.True(sent.Item2);
            // Only the first line is compared, because the box text continues after a newline.
            Assert.Equal(CEProductNames.MAINPRODUCTNAME + "|Could not open your e-mail program. Please write to " + CEProductNames.SUPPORTEMAIL,
                         sent.Item1.Single().Split('\n')[0]);
        }

        [Fact]
        public void RequestNewFeature_SendReportsAFailedMailProgramWithTheSupportAddress()
        {
            Interface iface = new Interface();

            var sent = Send<frmRequestFeature>(() => iface.CE_RequestNewFeature("BricsCAD 23", -1), "txtFeature", "Export to GPX.");

            Assert.True(sent.Item2);
            Assert.Contains(CEProductNames.SUPPORTEMAIL, sent.Item1.Single());
        }

        [Fact]
        public void Refusals_EmptyCodeOrMessageIsRefusedAndTheFormStaysOpen()
        {
            Interface iface = new Interface();
            Interface._license.LicenseCode = "KEPT-CODE";
            Interface._license.Save();

            // Two spaces count as an empty message just as "" does.
            var support = Send<frmSupport>(() => iface.CE_ContactSupport("AutoCAD 2024", -1), "txtMessage", "  ");
            var feature = Send<frmRequestFeature>(() => iface.CE_RequestNewFeature("AutoCAD 2024", -1), "txtFeature", "");
            Assert.True(support.Item2 && feature.Item2);
            Assert.Equal(CEProductNames.MAINPRODUCTNAME + "|Please write your message.", support.Item1.Single());
            Assert.Equal(CEProductNames.MAINPRODUCTNAME + "|Please write your message.", feature.Item1.Single());

            bool managerOpen = false, statusOpen = false;
            using (Answerer boxes = new Answerer(DialogResult.OK))
            {
                Ui.WhenShown<LicForm>(f =>
                {
                    // A code of a single space must be refused like an empty one.
                    Ui.Field<TextBox>(f, "txtLicenseCode").Text = " ";
                    Ui.Call(f, "btnUpdate_Click");
                    managerOpen = f.Visible;
                    f.Close();
                });
                iface.CE_LicenseManager(-1);

                frmLicenseStatus frm = new frmLicenseStatus(Interface._license, 1);
                frm.Init_KeyOne();
                Ui.WhenShown<frmLicenseStatus>(f =>
                {
                    Ui.Call(f, "btnEnterLicense_Click");
                    Ui.Call(f, "btnAccept_Click");
                    statusOpen = f.Visible && f.DialogResult == DialogResult.None;
                    f.Close();
                });
                // The status dialog is closed without an accepted code, so ShowDialog gives
                // Cancel.
                Assert.Equal(DialogResult.Cancel, frm.ShowDialog());

                string refusal = CEProductNames.MAINPRODUCTNAME + "|Please enter a license code.";
                // Exactly two refusals: one from the manager and one from the status dialog.
                Assert.Equal(new[] { refusal, refusal }, boxes.Seen);
            }
            Assert.True(managerOpen && statusOpen);
            Assert.True(Interface._license.Load());
            // The saved code is unchanged after both refusals.
            Assert.Equal("KEPT-CODE", Interface._license.LicenseCode);
        }

        [Fact]
        public void Confirm_YesGivesOneAndNoGivesZero()
        {
            Interface iface = new Interface();

            using (Answerer yes = new Answerer(DialogResult.Yes))
            {
                Assert.Equal(1, iface.CE_Confirm("Replace the image?", -1));
                Assert.EndsWith("|Replace the image?", yes.Seen.Single());
            }
            using (new Answerer(DialogResult.No))
            {
                Assert.Equal(0, iface.CE_Confirm("Replace the image?", -1));
            }
        }

        [Fact]
        public void Notification_NeedsTheServer_AndDoNotShowAgainRejectsTheAlert()
        {
            Interface iface = new Interface();
            // The public constructor throws in this environment, so the form is built with its
            // non-public parameterless constructor and fed through ShowAlert.
            Assert.ThrowsAny<Exception>(() => new frmNotification(false, "notifications"));

            string shown = null;
            foreach (bool doNotShow in new[] { true, false })
            {
                frmNotification frm = (frmNotification)Activator.CreateInstance(typeof(frmNotification), true);
                Ui.Call(frm, "ShowAlert", doNotShow ? "42" : "43", "Maintenance tonight.");
                Ui.WhenShown<frmNotification>(f =>
                {
                    shown = Ui.Field<TextBox>(f, "txtMessage").Text;
                    // Closing alert 42 with the box checked must write "42 0" to ntFile.txt, while
                    // alert 43, left unchecked, writes nothing.
                    Ui.Field<CheckBox>(f, "chkDoNotShow").Checked = doNotShow;
                    f.Close();
                });
                frm.ShowDialog();
            }

            Assert.Equal("Maintenance tonight.", shown);
            Assert.Equal(new[] { "42 0" }, File.ReadAllLines(NtFile));
            Assert.False(iface.ValidMessage("42"));
            Assert.True(iface.ValidMessage("43"));
        }

        [Fact]
        public void ValidMessage_OnlyAFirstMatchingLineWithFlagZeroRejects()
        {
            Interface iface = new Interface();
            Assert.True(iface.ValidMessage("42"));

            // "41 1" has flag 1 and accepts, and "42 0" rejects. "43" has no flag and accepts. The
            // later "42 1" is ignored because the first line for an id decides. "440 0" does not
            // count for id 44, so ids must match whole.
            File.WriteAllLines(NtFile, new[] { "41 1", "42 0", "43", "42 1", "440 0" });

            Assert.True(iface.ValidMessage("41"));
            Assert.False(iface.ValidMessage("42"));
            Assert.True(iface.ValidMessage("43"));
            Assert.True(iface.ValidMessage("44"));
        }
    }
}
