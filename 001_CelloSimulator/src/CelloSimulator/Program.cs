using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using CelloSimulator.SimpleConfigurationWindows;
using InterfacesAndClasses2;

namespace CelloSimulator
{
    internal static class Program
    {
        /// <summary>
        ///     Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                if (!SystemHelper.IsRunAsAdministrator())
                {
                    // It is not possible to launch a ClickOnce app as administrator directly,
                    // so instead we launch the app as administrator in a new process.
                    var processInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().CodeBase);

                    // The following properties run the new process as administrator
                    processInfo.UseShellExecute = true;
                    // The "runas" verb only works with UseShellExecute. It raises the UAC prompt,
                    // and if the user declines, Process.Start throws.
                    processInfo.Verb = "runas";

                    // Start the new process
                    try
                    {
                        Process.Start(processInfo);
                    }
                    catch (Exception )
                    {
                        // This process returns afterwards in either case, so only the elevated
                        // copy keeps running.
                        MessageBox.Show("Applikation kann nicht im Admin-Mode gestartet werden!",
                            "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Shut down the current process
                    return;
                }

                WebBrowserHelper.FixBrowserVersion("CelloSimulator", 11000);
            }
            catch (Exception e)
            {
                // If the elevation check itself throws, the app carries on and starts without
                // administrator rights.
                MessageBox.Show("Exception IsRunAsAdministrator() " + e, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Only the exact value "1" selects the simple window. A missing key or any other value
            // opens MainForm.
            if (System.Configuration.ConfigurationManager.AppSettings["UseSimpleConfigurationWindows"] == "1")
                Application.Run(new MainFormSimpleConfig());
            else
                Application.Run(new MainForm());

        }
    }
}
