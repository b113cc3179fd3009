/*
 * Shows the documents, folders and placemarks of a KML file as a tree with check boxes, and hands
 * the checked placemarks back to the host in drawing coordinates. The constructor reads the file
 * with System.Xml (KML 2.2 or the older Google namespaces) and keeps only the placemark kinds asked
 * for: polygon outer boundaries, line strings and points; documents and folders holding none of
 * them are left out. A missing or non-KML file is reported when the form loads, and the form
 * closes with LispString empty. On Accept the vertices go through Interface.WGS84toUTM, so the
 * georeference and grid set by the host apply, and their elevations are zero, the globe's terrain
 * or the file's altitudes as chosen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace ZALBEZO
{
    /// <summary>
    /// Sizable dialog opened by Interface.CE_SelectGEPlacemark. Checking a document or folder
    /// checks everything under it. Only btnAccept_Click fills LispString.
    /// </summary>
    public class frmKmlTree : Form
    {
        /// <summary>
        /// Namespaces of KML 2.2 and of Google's earlier KML versions; a root element in any
        /// other namespace is not taken as KML.
        /// </summary>
        private static readonly string[] KmlNamespaces = new string[]
        {
            "http://www.opengis.net/kml/2.2",
            "http://earth.google.com/kml/2.2",
            "http://earth.google.com/kml/2.1",
            "http://earth.google.com/kml/2.0"
        };

        /// <summary>
        /// Kind codes written in LispString; they follow the order of CE_SelectGEPlacemark's
        /// Poly, OpenPoly and ReadPoint flags.
        /// </summary>
        private const int KIND_POLYGON = 0;
        private const int KIND_OPENPOLYLINE = 1;
        private const int KIND_POINT = 2;

        /// <summary>
        /// One placemark geometry held in a tree node's Tag: the placemark's name, its kind and
        /// its vertices as longitude, latitude and altitude.
        /// </summary>
        private class KmlPlacemark
        {
            public string Name;
            public int Kind;
            public List<double[]> Vertices = new List<double[]>();
        }

        private string _lispString = "";
        private bool _poly;
        private bool _openPoly;
        private bool _point;
        private bool _elevPoly;
        private bool _elevPoints;
        private bool _elevZero;
        private Interface _iface;
        /// <summary>
        /// False when the file was missing or not KML; the Load handler then reports it and closes.
        /// </summary>
        private bool _kmlRead;
        /// <summary>
        /// Whether the globe answered CE_InitGE; asked once, the first time a terrain height is
        /// needed.
        /// </summary>
        private bool? _globeReady = null;
        private XmlNamespaceManager _nsm;

        private IContainer components = null;
        private TreeView tvwKml;
        private Button btnAccept;
        private Button btnCancel;

        public frmKmlTree(string kmlFile, bool poly, bool openPoly, bool point, bool elevPoly,
                          bool elevPoints, bool elevZero, Interface iface)
        {
            this.InitializeComponent();
            this.TranslateCommand();

            this._poly = poly;
            this._openPoly = openPoly;
            this._point = point;
            this._elevPoly = elevPoly;
            this._elevPoints = elevPoints;
            this._elevZero = elevZero;
            this._iface = iface;

            try
            {
                this.ReadKmlFile(kmlFile);
                this._kmlRead = true;
            }
            catch
            {
                this._kmlRead = false;
            }
            this.tvwKml.ExpandAll();
        }

        public string LispString
        {
            get { return this._lispString; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tvwKml = new System.Windows.Forms.TreeView();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tvwKml
            // 
            this.tvwKml.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvwKml.CheckBoxes = true;
            this.tvwKml.Location = new System.Drawing.Point(12, 12);
            this.tvwKml.Name = "tvwKml";
            this.tvwKml.Size = new System.Drawing.Size(336, 356);
            this.tvwKml.TabIndex = 0;
            this.tvwKml.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvwKml_AfterCheck);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(192, 380);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 1;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(273, 380);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmKmlTree
            // 
            this.AcceptButton = this.btnAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(360, 415);
            this.Controls.Add(this.tvwKml);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(260, 200);
            this.Name = "frmKmlTree";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select placemarks";
            this.Load += new System.EventHandler(this.frmKmlTree_Load);
            this.ResumeLayout(false);
        }

        private void frmKmlTree_Load(object sender, EventArgs e)
        {
            if (!this._kmlRead)
            {
                MessageBox.Show(this, Functions.GetTranslatedMessage(1610, "The file could not be read as a KML file."),
                                CEProductNames.MAINPRODUCTNAME, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
            }
        }

        /// <summary>
        /// Throws when the file is missing, is not XML, or its root is not a kml element in one of
        /// KmlNamespaces.
        /// </summary>
        private void ReadKmlFile(string kmlFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(kmlFile);
            XmlElement root = doc.DocumentElement;
            if (root.LocalName != "kml" || Array.IndexOf(KmlNamespaces, root.NamespaceURI) < 0)
            {
                throw new XmlException("Not a KML file.");
            }

            this._nsm = new XmlNamespaceManager(doc.NameTable);
            this._nsm.AddNamespace("k", root.NamespaceURI);
            this.AddChildren(root, this.tvwKml.Nodes);
        }

        /// <summary>
        /// Adds the documents, folders and wanted placemarks found directly under parent, in file
        /// order. A document or folder is added only when something was added under it.
        /// </summary>
        private void AddChildren(XmlNode parent, TreeNodeCollection nodes)
        {
            foreach (XmlNode child in parent.SelectNodes("k:Document|k:Folder|k:Placemark", this._nsm))
            {
                XmlNode nameNode = child.SelectSingleNode("k:name", this._nsm);
                string name = (nameNode != null) ? nameNode.InnerText.Trim() : child.LocalName;

                if (child.LocalName == "Placemark")
                {
                    this.AddPlacemark(child, name, nodes);
                }
                else
                {
                    TreeNode node = new TreeNode(name);
                    this.AddChildren(child, node.Nodes);
                    if (node.Nodes.Count > 0)
                    {
                        nodes.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one node per wanted geometry of the placemark, including those inside a
        /// MultiGeometry, all under the placemark's name. A polygon keeps only its outer boundary,
        /// without the closing vertex that repeats the first.
        /// </summary>
        private void AddPlacemark(XmlNode placemark, string name, TreeNodeCollection nodes)
        {
            foreach (XmlNode coords in placemark.SelectNodes(
                ".//k:Polygon/k:outerBoundaryIs/k:LinearRing/k:coordinates|.//k:LineString/k:coordinates|.//k:Point/k:coordinates", this._nsm))
            {
                KmlPlacemark pm = new KmlPlacemark();
                pm.Name = name;
                switch (coords.ParentNode.LocalName)
                {
                    case "LinearRing":
                        pm.Kind = KIND_POLYGON;
                        break;
                    case "LineString":
                        pm.Kind = KIND_OPENPOLYLINE;
                        break;
                    default:
                        pm.Kind = KIND_POINT;
                        break;
                }
                if ((pm.Kind == KIND_POLYGON && !this._poly) || (pm.Kind == KIND_OPENPOLYLINE && !this._openPoly)
                    || (pm.Kind == KIND_POINT && !this._point))
                {
                    continue;
                }

                // Tuples are "lon,lat[,alt]" separated by white space; a missing altitude is 0.
                foreach (string tuple in coords.InnerText.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] values = tuple.Split(',');
                    double[] vertex = new double[3];
                    for (int i = 0; i < values.Length && i < 3; i++)
                    {
                        vertex[i] = double.Parse(values[i], Interface._cInfoEnUS);
                    }
                    pm.Vertices.Add(vertex);
                }

                int last = pm.Vertices.Count - 1;
                if (pm.Kind == KIND_POLYGON && last > 0 && pm.Vertices[0][0] == pm.Vertices[last][0]
                    && pm.Vertices[0][1] == pm.Vertices[last][1])
                {
                    pm.Vertices.RemoveAt(last);
                }

                TreeNode node = new TreeNode(name);
                node.Tag = pm;
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Carries a check mark down to every node below; each child's change raises this handler
        /// again for its own children.
        /// </summary>
        private void tvwKml_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
            {
                if (child.Checked != e.Node.Checked)
                {
                    child.Checked = e.Node.Checked;
                }
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            this.FormLispString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Builds (("name" kind ((x y z) (x y z) ...)) ...), one item per checked placemark in tree
        /// order: the name quoted with backslashes turned to forward slashes, the kind (0 polygon
        /// outer boundary, 1 open polyline, 2 point) and the vertices in drawing units, numbers in
        /// Interface._cInfoEnUS. Nothing checked gives ().
        /// </summary>
        private void FormLispString()
        {
            this._lispString = "(";
            foreach (TreeNode node in this.CheckedPlacemarks(this.tvwKml.Nodes))
            {
                KmlPlacemark pm = (KmlPlacemark)node.Tag;
                this._lispString += "(\"" + pm.Name.Replace('\\', '/') + "\" " + pm.Kind + " (";
                foreach (double[] v in pm.Vertices)
                {
                    double x = 0;
                    double y = 0;
                    this._iface.WGS84toUTM(v[0], v[1], ref x, ref y);
                    double z = this.Elevation(pm.Kind, v[0], v[1], v[2]);
                    this._lispString += "(" + x.ToString(Interface._cInfoEnUS) + " " + y.ToString(Interface._cInfoEnUS) + " "
                                        + z.ToString(Interface._cInfoEnUS) + ")";
                }
                this._lispString += "))";
            }
            this._lispString += ")";
        }

        private IEnumerable<TreeNode> CheckedPlacemarks(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag != null && node.Checked)
                {
                    yield return node;
                }
                foreach (TreeNode child in this.CheckedPlacemarks(node.Nodes))
                {
                    yield return child;
                }
            }
        }

        /// <summary>
        /// Zero when asked; else the globe's terrain height for polygons and polylines when
        /// elevPoly, for points when elevPoints; else the file's altitude, which is also kept when
        /// the globe cannot be started; heights in drawing units.
        /// </summary>
        private double Elevation(int kind, double longitude, double latitude, double altitude)
        {
            if (this._elevZero)
            {
                return 0;
            }
            bool terrain = (kind == KIND_POINT) ? this._elevPoints : this._elevPoly;
            if (terrain)
            {
                if (this._globeReady == null)
                {
                    this._globeReady = (this._iface.CE_InitGE(-1) == 1);
                }
                if (this._globeReady == true)
                {
                    return this._iface.GetGroundAltitude(latitude, longitude);
                }
            }
            return altitude / this._iface._scaleFactor;
        }

        private void TranslateCommand()
        {
            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(1611, "Select placemarks");
                this.btnAccept.Text = Functions.GetTranslatedMessage(5, "");
                this.btnCancel.Text = Functions.GetTranslatedMessage(6, "");
            }
        }
    }
}
