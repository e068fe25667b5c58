/*
 * Starts the program by enabling visual styles before frmMain, the main window, is created and run
 * until closed.
 */
using System;
using System.Windows.Forms;

namespace TSG
{
    static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new frmMain());
        }
    }
}
