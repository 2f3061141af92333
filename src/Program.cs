/*
 * The start: runs the launcher's window for the folder that holds the exe.
 */
using System;
using System.Windows.Forms;
namespace EvbeLia {
    internal static class Program {
        [STAThread]
        static void Main(){Application.Run(new MainForm(Application.StartupPath));}
    }
}
