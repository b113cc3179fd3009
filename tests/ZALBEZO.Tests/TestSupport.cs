using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// WinForms under Mono: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZALBEZO.Tests
{
    /// <summary>Drives modal dialogs that the code under test opens with ShowDialog.</summary>
    public static class Ui
    {
        /// <summary>
        /// Runs act on the first visible form of type T once the message loop shows it (a
        /// ShowDialog started after this call); the timer stops after it has acted once.
        /// </summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>A control of the form by its field name.</summary>
        public static TControl Field<TControl>(object form, string name)
        {
            var f = form.GetType().GetField(name, System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            return (TControl)f.GetValue(form);
        }

        /// <summary>Invokes a private handler of the form, such as btnAccept_Click.</summary>
        public static void Call(object form, string method, params object[] args)
        {
            var m = form.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance |
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            m.Invoke(form, args.Length == 0 && m.GetParameters().Length == 2 ? new object[] { form, EventArgs.Empty } : args);
        }

        /// <summary>The folder the dll runs from (Functions.GetAppPath()).</summary>
        public static string AppPath => Path.GetDirectoryName(typeof(Interface).Assembly.Location);
    }
}
