/*
 * Builds a black 800 by 821 page with a Cello info strip on top and a full-width waiting text;
 * UpdateUI passes the main form's ActualConnectedCello to the strip at each call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CelloSimulator.SimpleConfigurationWindows
{
    /// <summary>
    /// Shown while the chosen settings are sent and the Cello restarts; the wizard then returns to
    /// the start page by itself.
    /// </summary>
    public class EndPage : UserControl
    {
        private readonly MainFormSimpleConfig _mainForm;
        /// <summary>
        /// 400 wide at x 200, so the strip is centred in the 800-wide page.
        /// </summary>
        private readonly CelloInfoControl _celloInfoControl = new CelloInfoControl { Bounds = new Rectangle(200, 0, 400, 122), Font = new Font("Roboto", 12F) };

        public EndPage(MainFormSimpleConfig mainForm)
        {
            _mainForm = mainForm;
            Size = new Size(800, 821);
            BackColor = Color.Black;
            ForeColor = Color.White;
            Controls.Add(_celloInfoControl);
            Controls.Add(new Label
            {
                Text = "Der Cello wird konfiguriert und neu gestartet." + System.Environment.NewLine + "Bitte warten...",
                Font = new Font("Roboto", 20F),
                TextAlign = ContentAlignment.MiddleCenter,
                Bounds = new Rectangle(0, 300, 800, 120)
            });
        }

        public void UpdateUI()
        {
            // The page does not refresh the strip on its own; the owner calls this after the
            // connected Cello changes.
            _celloInfoControl.UpdateUI(_mainForm.ActualConnectedCello);
        }
    }
}
