using System;
using System.Windows.Forms;

namespace GalteRia
{
    static class Program
    {
        /// <summary>
        /// Starts the installer window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both calls must come before any window is created; the second throws otherwise.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
