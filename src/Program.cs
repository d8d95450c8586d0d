/*
 * Starts the application on a single-threaded apartment thread: it turns on visual styles and runs
 * frmMain as the main form, and any exception escaping that run shows ERR_COMPONENTS_MISSING.
 */
using System;
using System.Windows.Forms;
namespace EasyDLConfig
{
    class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmMain());
            } catch (Exception) {
              MessageBox.Show(Constants.ERR_COMPONENTS_MISSING, Constants.APP_TITLE);
            }
            
        }
    }
}
