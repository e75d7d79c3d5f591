/*
 * Starts the application as a single instance: a mutex named after the product is tried without
 * waiting, and only the process that gets it runs MainForm, while any later process shows a
 * message and exits.
 */
using System;
using System.Windows.Forms;
using DS10.Properties;

namespace DS10
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(false, Application.ProductName))
            {
                if (mutex.WaitOne(0, false))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm());
                }
                else
                {
                    MessageBox.Show(Resources.ProgramClass_Msg1);
                }
            }
        }

    }
}
