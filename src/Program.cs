using System;
using System.Windows.Forms;

namespace CyvaRex.DataViewer
{
    static class Program
    {
        /// <summary>
        /// The stand-alone viewer. The optional first argument is a project file (*.sp5).
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DataViewer(args.Length > 0 ? args[0] : null, false));
        }
    }
}
