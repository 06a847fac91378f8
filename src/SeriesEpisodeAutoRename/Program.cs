/*
 * Starts the main form, passing the command-line arguments to its constructor when any are given,
 * and shows any exception that escapes the message loop in a message box.
 */
using System;
using System.Windows.Forms;

namespace SeriesEpisodeAutoRename
{
    static class Program
    {
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // With no arguments, the parameterless constructor is used.
                if (args.Length > 0)
                {
                    Application.Run(new Form1(args));
                }
                else
                {
                    Application.Run(new Form1());
                }
            }
            catch (Exception excep)
            {
                // fehler ausgeben
                MessageBox.Show(excep.ToString());
            }
        }
    }
}
