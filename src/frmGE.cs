/*
 * Hosts the globe plugin: a WebBrowser filling the form loads ge.html from the dll's folder, and
 * the page hands the plugin back through window.external, so this form is the browser's
 * ObjectForScripting. On success JSInitSuccessCallback_ keeps the plugin in m_ge and raises
 * Initialized; on failure JSInitFailureCallback_ raises PlugInError. Interface.CE_InitGE pumps
 * messages until one of the two flags is up. The form is created hidden; CE_ShowGE and
 * CE_SaveDisplayedImage make it visible, and ScreenGrab copies the browser area from the screen.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GEPlugin;

namespace ZALBEZO
{
    /// <summary>
    /// Form hosting the globe plugin page.
    /// </summary>
    [ComVisible(true)]
    public class frmGE : Form
    {
        /// <summary>
        /// Browser showing ge.html; CE_DeInitGE stops, disposes and clears it.
        /// </summary>
        public WebBrowser WebBrowserCtrl;
        /// <summary>
        /// The plugin handed back by the page; null until Initialized.
        /// </summary>
        public IGEPlugin m_ge;
        public bool Initialized;
        public bool PlugInError;

        public frmGE()
        {
            InitializeComponent();

            if (Interface._messageDoc != null)
            {
                this.Text = Functions.GetTranslatedMessage(790, "Google Earth");
            }

            this.WebBrowserCtrl.ObjectForScripting = this;
            this.WebBrowserCtrl.Navigate(Functions.GetAppPath() + "\\ge.html");
        }

        private void InitializeComponent()
        {
            this.WebBrowserCtrl = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            //
            // WebBrowserCtrl
            //
            this.WebBrowserCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebBrowserCtrl.Location = new System.Drawing.Point(0, 0);
            this.WebBrowserCtrl.Name = "WebBrowserCtrl";
            this.WebBrowserCtrl.ScrollBarsEnabled = false;
            this.WebBrowserCtrl.Size = new System.Drawing.Size(800, 600);
            this.WebBrowserCtrl.TabIndex = 0;
            //
            // frmGE
            //
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.WebBrowserCtrl);
            this.Name = "frmGE";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Google Earth";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Width of the browser area in pixels.
        /// </summary>
        public double ViewWidth
        {
            get { return this.WebBrowserCtrl.ClientSize.Width; }
        }

        /// <summary>
        /// Height of the browser area in pixels.
        /// </summary>
        public double ViewHeight
        {
            get { return this.WebBrowserCtrl.ClientSize.Height; }
        }

        /// <summary>
        /// Called by ge.html when the plugin has started.
        /// </summary>
        public void JSInitSuccessCallback_(object pluginInstance)
        {
            this.m_ge = (IGEPlugin)pluginInstance;
            this.Initialized = true;
        }

        /// <summary>
        /// Called by ge.html when the plugin could not start.
        /// </summary>
        public void JSInitFailureCallback_(string error)
        {
            this.PlugInError = true;
        }

        /// <summary>
        /// The browser area's pixels as shown on the screen, so the form must be visible.
        /// </summary>
        public Bitmap ScreenGrab()
        {
            Rectangle r = this.WebBrowserCtrl.RectangleToScreen(this.WebBrowserCtrl.ClientRectangle);
            Bitmap b = new Bitmap(r.Width, r.Height);

            using (Graphics g = Graphics.FromImage(b))
            {
                g.CopyFromScreen(r.Location, Point.Empty, r.Size);
            }

            return b;
        }
    }
}
