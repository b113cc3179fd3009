/*
 * Tests the host Interface's startup and helpers: CE_InitCE reading the two language files beside
 * the program or falling back to English and the caller's default text, CE_FormatNumber's left
 * padding, CE_ReadWorldFile's six-value parse, and the fixed-size point and line grids. The grids'
 * add, exists and find calls check both indices against the sizes given at init. The message
 * documents are static, so the language tests clear them with ResetLanguage before they start.
 */
using System.IO;
using Xunit;

namespace ZALBEZO.Tests
{
    /// <summary>Language files, number formatting, world files and the host's grids.</summary>
    public class CoreTests
    {
        /// <summary>
        /// Clears both static message documents so the next CE_InitCE loads the language files
        /// again instead of keeping what an earlier test loaded.
        /// </summary>
        private static void ResetLanguage()
        {
            Interface._messageDoc = null;
            Interface._appMessageDoc = null;
        }

        [Fact]
        public void InitCE_WithoutLanguageFiles_FallsBackToDefaults()
        {
            ResetLanguage();
            Interface iface = new Interface();
            iface.CE_InitCE();

            // With no application.lng in Ui.AppPath the language is "en", and message 494 is in
            // neither dictionary, so the Interface lookup and the Functions lookup both return the
            // caller's default.
            Assert.Equal("en", iface.CE_GetLang());
            Assert.Equal("Default", iface.CE_GetTranslatedMessage(494, "Default"));
            Assert.Equal("Default", Functions.GetTranslatedMessage(494, "Default"));
        }

        [Fact]
        public void InitCE_WithLanguageFiles_ReadsLangAndBothDictionaries()
        {
            string lng = Path.Combine(Ui.AppPath, "application.lng");
            string app = Path.Combine(Ui.AppPath, "appmessages.lng");
            // application.lng carries the lang attribute and the messages Functions reads;
            // appmessages.lng carries the ones CE_GetTranslatedMessage reads, as the asserts show
            // by finding 494 in one and 6 in the other.
            File.WriteAllText(lng, "<Messages lang=\"es\"><MSGID6><TranslatedMessage>Cancelar</TranslatedMessage></MSGID6></Messages>");
            File.WriteAllText(app, "<Messages><MSGID494><TranslatedMessage>Sin conexión</TranslatedMessage></MSGID494></Messages>");
            try
            {
                ResetLanguage();
                Interface iface = new Interface();
                iface.CE_InitCE();

                Assert.Equal("es", iface.CE_GetLang());
                Assert.Equal("Sin conexión", iface.CE_GetTranslatedMessage(494, "Default"));
                // Message 1 is in neither file, so the default comes back.
                Assert.Equal("Default", iface.CE_GetTranslatedMessage(1, "Default"));
                Assert.Equal("Cancelar", Functions.GetTranslatedMessage(6, "Cancel"));
            }
            finally
            {
                // Deleting the files and clearing the documents keeps the Spanish text from
                // reaching later tests.
                File.Delete(lng);
                File.Delete(app);
                ResetLanguage();
            }
        }

        [Fact]
        public void FormatNumber_PadsOnTheLeftAndNeverCuts()
        {
            Interface iface = new Interface();
            iface.CE_InitCE();

            // Width 8 with "3.14" (4 characters) adds four spaces on the left; width 4 is shorter
            // than "12345.00" (8 characters), so that text comes back whole.
            Assert.Equal("    3.14", iface.CE_FormatNumber(3.14159, "0.00", 8));
            Assert.Equal("12345.00", iface.CE_FormatNumber(12345, "0.00", 4));
        }

        [Fact]
        public void ReadWorldFile_ParsesSixValuesAndRejectsAShortFile()
        {
            Interface iface = new Interface();
            iface.CE_InitCE();
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllText(file, "0.5\r\n0\r\n0\r\n-0.5\r\n440000.25\r\n4472000.75\r\n");
                // The six lines come back as numbers in file order.
                Assert.Equal(new[] { 0.5, 0, 0, -0.5, 440000.25, 4472000.75 }, iface.CE_ReadWorldFile(file));

                File.WriteAllText(file, "0.5\r\n0\r\n0\r\n-0.5\r\n");
                // Four lines are too few, and a file that does not exist also gives null rather
                // than an exception.
                Assert.Null(iface.CE_ReadWorldFile(file));
                Assert.Null(iface.CE_ReadWorldFile(file + ".missing"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PointAndLineGrids_KeepCellsAndRefuseIndicesPastTheGrid()
        {
            Interface iface = new Interface();

            // A 2 by 3 grid: the first index must be below 2, the second below 3. The add at (1,
            // 2) returns 1; the add at (2, 0) is past the first bound and returns 0; (0, 0) was
            // never filled and (0, 3) is past the second bound, so both finds give null.
            iface.CE_InitPtArray(2, 3);
            Assert.Equal(1, iface.CE_AddPtArray(1, 2, 3, 1, 2));
            Assert.Equal(new double[] { 1, 2, 3 }, iface.CE_FindPtInArray(1, 2));
            Assert.Null(iface.CE_FindPtInArray(0, 0));
            Assert.Equal(0, iface.CE_AddPtArray(1, 2, 3, 2, 0));
            Assert.Null(iface.CE_FindPtInArray(0, 3));

            // A 1 by 1 grid holds only (0, 0): exists reports 0 before the add and 1 after, while
            // the add at (0, 1) and the check at (1, 0) are refused.
            iface.CE_InitLineHArray(1, 1);
            Assert.Equal(0, iface.CE_LineHExistsInArray(0, 0));
            Assert.Equal(1, iface.CE_AddLineHInArray(1, 2, 3, 4, 5, 6, 0, 0));
            Assert.Equal(1, iface.CE_LineHExistsInArray(0, 0));
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6 }, iface.CE_FindLineHInArray(0, 0));
            Assert.Equal(0, iface.CE_AddLineHInArray(1, 2, 3, 4, 5, 6, 0, 1));
            Assert.Equal(0, iface.CE_LineHExistsInArray(1, 0));

            // The vertical grid is separate from the horizontal one and returns its six values in
            // the order given; (0, 0) stays empty and (2, 0) lies past the first bound of 2.
            iface.CE_InitLineVArray(2, 1);
            Assert.Equal(1, iface.CE_AddLineVInArray(6, 5, 4, 3, 2, 1, 1, 0));
            Assert.Equal(1, iface.CE_LineVExistsInArray(1, 0));
            Assert.Equal(new double[] { 6, 5, 4, 3, 2, 1 }, iface.CE_FindLineVInArray(1, 0));
            Assert.Equal(0, iface.CE_LineVExistsInArray(0, 0));
            Assert.Null(iface.CE_FindLineVInArray(2, 0));
        }
    }
}
