/*
 * Starts the application with the check form as its main window.
 */
using System;
using System.Windows.Forms;

namespace OnlineExeUpdator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new BASE_CheckFrm());
        }
    }
}
