using System;
using System.Windows.Forms;

namespace ZALBEZO
{
    /// <summary>
    /// Wraps a raw host window handle so that it can own Windows Forms windows.
    /// </summary>
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }

    /// <summary>
    /// Hidden form shown with the host window as owner, so a dialog shown over it stays tied to
    /// the host window.
    /// </summary>
    public class frmWrapper : Form
    {
        public frmWrapper()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Size = new System.Drawing.Size(1, 1);
            this.Opacity = 0;
        }
    }

    /// <summary>
    /// Invisible form that owns the help window.
    /// </summary>
    public class frmInvisible : Form
    {
        public frmInvisible()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(1, 1);
            this.Opacity = 0;
        }
    }
}
