/*
 * Shared helpers of the forms and the Interface: the dll's folder, translated captions read from
 * the language file, the help provider, error messages, watermarks, relative paths, and the
 * WGS 84 grid ids and .dgw georeference files.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace ZALBEZO
{
    public static class Functions
    {
        /// <summary>
        /// Help provider whose HelpNamespace is the help file beside the dll; set by InitHelp.
        /// </summary>
        public static HelpProvider _helpProv;

        /// <summary>
        /// The folder of this dll, where the settings, language and data files lie.
        /// </summary>
        public static string GetAppPath()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Reads //Messages/MSGID&lt;id&gt;/TranslatedMessage from application.lng; a missing
        /// document or node gives the default text.
        /// </summary>
        public static string GetTranslatedMessage(int id, string defaultString)
        {
            if (Interface._messageDoc == null)
            {
                return defaultString;
            }

            XmlNode node = Interface._messageDoc.SelectSingleNode("//Messages/MSGID" + id + "/TranslatedMessage");
            return node == null ? defaultString : node.InnerText;
        }

        public static void InitHelp()
        {
            if (_helpProv == null)
            {
                _helpProv = new HelpProvider();
            }
            _helpProv.HelpNamespace = GetAppPath() + "\\" + CEProductNames.MAINPRODUCTNAME + ".chm";
        }

        public static void ShowErrorMessage(string message, string detail, IWin32Window owner)
        {
            MessageBox.Show(owner, message + "\n" + detail, CEProductNames.MAINPRODUCTNAME,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Draws the text in translucent white across the image, from its top left to its bottom
        /// right corner.
        /// </summary>
        public static void TextWaterMark(Bitmap b, string text)
        {
            using (Graphics g = Graphics.FromImage(b))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, b.Height / 12), FontStyle.Bold, GraphicsUnit.Pixel))
            using (Brush brush = new SolidBrush(Color.FromArgb(128, Color.White)))
            {
                g.TranslateTransform(b.Width / 2f, b.Height / 2f);
                g.RotateTransform((float)(Math.Atan2(b.Height, b.Width) * 180 / Math.PI));
                SizeF size = g.MeasureString(text, font);
                g.DrawString(text, font, brush, -size.Width / 2, -size.Height / 2);
            }
        }

        /// <summary>
        /// Free text for a quoted string of a Lisp list: a backslash or double quote is escaped
        /// with a backslash, as Lisp reads it, so say "x" becomes say \"x\".
        /// </summary>
        public static string LispEscape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }

        /// <summary>
        /// The absolute path of relPath taken from the folder of the reference file refPath.
        /// </summary>
        public static string AbsolutePathFromRelPath(string relPath, string refPath)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(refPath), relPath));
        }

        /// <summary>
        /// absPath relative to the folder of the reference file refPath, as "..\dir\file"; "" when
        /// the reference has no folder or the two lie on different drives or roots.
        /// </summary>
        public static string RelativePathFromAbsPath(string absPath, string refPath)
        {
            if (string.IsNullOrEmpty(Path.GetDirectoryName(refPath)))
            {
                return "";
            }
            Uri baseUri = new Uri(Path.GetDirectoryName(Path.GetFullPath(refPath)) + Path.DirectorySeparatorChar);
            Uri fileUri = new Uri(Path.GetFullPath(absPath));
            if (Path.GetPathRoot(baseUri.LocalPath) != Path.GetPathRoot(fileUri.LocalPath))
            {
                return "";
            }
            return Uri.UnescapeDataString(baseUri.MakeRelativeUri(fileUri).ToString()).Replace('/', '\\');
        }

        /// <summary>
        /// True for the geographic WGS 84 (4326) and the WGS 84 UTM grids, north (32601-32660)
        /// and south (32701-32760).
        /// </summary>
        public static bool IsWGS84(int id)
        {
            return id == 4326 || (id >= 32601 && id <= 32660) || (id >= 32701 && id <= 32760);
        }

        /// <summary>
        /// The WGS 84 UTM grid of a zone and hemisphere: its EPSG id and its name as the grid data
        /// spells it, e.g. zone 30 north gives 32630, "WGS 84 / UTM zone 30N".
        /// </summary>
        public static void SetWGS84Data(int zone, bool south, ref string gridName, ref int epsg)
        {
            epsg = (south ? 32700 : 32600) + zone;
            gridName = "WGS 84 / UTM zone " + zone + (south ? "S" : "N");
        }

        /// <summary>
        /// Asks for a .dgw file and writes the five georeference values one a line, in the
        /// current culture that frmEditGeoRefParams' load button parses with.
        /// </summary>
        public static void SaveGeoRefParams(double[] geoparams)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = GetTranslatedMessage(0x298, "Save georeference parameters");
            dlg.Filter = GetTranslatedMessage(0x297, "DGW file") + "|*.dgw";
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                WriteGeoRefParams(dlg.FileName, geoparams);
            }
        }

        public static void WriteGeoRefParams(string fileName, double[] geoparams)
        {
            string[] lines = new string[5];
            for (int i = 0; i < 5; i++)
            {
                lines[i] = geoparams[i].ToString("R");
            }
            File.WriteAllLines(fileName, lines);
        }

        /// <summary>
        /// Asks for a .dgw file and returns its five values; null on cancel, or on a file shorter
        /// than five lines or with a line that is not a number.
        /// </summary>
        public static double[] LoadGeoRefParams()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = GetTranslatedMessage(0x296, "Load georeference parameters");
            dlg.Filter = GetTranslatedMessage(0x297, "DGW file") + "|*.dgw";
            return dlg.ShowDialog() == DialogResult.OK ? ReadGeoRefParams(dlg.FileName) : null;
        }

        public static double[] ReadGeoRefParams(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            double[] geoparams = new double[5];
            for (int i = 0; i < 5; i++)
            {
                if (lines.Length < 5 || !double.TryParse(lines[i], out geoparams[i]))
                {
                    return null;
                }
            }
            return geoparams;
        }
    }
}
