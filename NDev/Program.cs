using System;
using System.Windows.Forms;

namespace Renravo.NDev
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new NDevApp());
        }
    }
}
