using System;
using System.Drawing;
using System.Windows.Forms;

namespace SybeRex.OutlookPlugIn.Visual
{
    public class WaitWindowEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Shows a message in a small window while a worker method runs on the calling thread, and
    /// closes it when the method returns.
    /// </summary>
    public class WaitWindow
    {
        public static void Show(EventHandler<WaitWindowEventArgs> workerMethod, string message)
        {
            using (Form window = new Form())
            {
                Label label = new Label();
                label.Text = message;
                label.Dock = DockStyle.Fill;
                label.TextAlign = ContentAlignment.MiddleCenter;
                window.Controls.Add(label);
                window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                window.ControlBox = false;
                window.ShowInTaskbar = false;
                window.StartPosition = FormStartPosition.CenterScreen;
                window.Size = new Size(360, 90);
                window.Show();
                window.Refresh();
                try
                {
                    workerMethod(window, new WaitWindowEventArgs());
                }
                finally
                {
                    window.Close();
                }
            }
        }
    }
}
