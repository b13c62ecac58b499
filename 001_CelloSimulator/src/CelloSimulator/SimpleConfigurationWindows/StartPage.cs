using System;
using System.Drawing;
using System.Windows.Forms;
using InterfacesAndClasses2.Controls;

namespace CelloSimulator.SimpleConfigurationWindows
{
    /// <summary>
    /// First page: waits while the firmware is downloaded and a Cello is searched and read. A
    /// double-click on the picture toggles debug mode; in debug mode a button downloads all
    /// firmware of both clouds.
    /// </summary>
    public class StartPage : UserControl
    {
        public event EventHandler<EventArgs> DebugEvent;
        public event EventHandler<EventArgs> FirmwareDownloadEvent;

        /// <summary>Set by the main form on every tick: a firmware download is running.</summary>
        public bool FirmwareDownload;

        /// <summary>Set by the main form on every tick: a Cello was found and is being read.</summary>
        public bool CelloFound;

        private readonly MainFormSimpleConfig _mainForm;
        private readonly PictureBox _pictureBox = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label _labelState = new Label { Font = new Font("Roboto", 20F), TextAlign = ContentAlignment.MiddleCenter, Bounds = new Rectangle(0, 480, 800, 120) };
        private readonly AltaVioButton _buttonFirmwareDownload = new AltaVioButton { Text = "Alle Firmware herunterladen", Font = new Font("Roboto", 12F), Color = Color.OrangeRed, Bounds = new Rectangle(300, 640, 200, 61), Visible = false };

        public StartPage(MainFormSimpleConfig mainForm)
        {
            _mainForm = mainForm;
            Size = new Size(800, 821);
            BackColor = Color.Black;
            ForeColor = Color.White;
            _pictureBox.Image = mainForm.Icon?.ToBitmap();
            _pictureBox.DoubleClick += (sender, e) => DebugEvent?.Invoke(this, EventArgs.Empty);
            _buttonFirmwareDownload.Click += (sender, e) => FirmwareDownloadEvent?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[] { _pictureBox, _labelState, _buttonFirmwareDownload });
        }

        public void UpdateUI()
        {
            if (FirmwareDownload)
                _labelState.Text = "Firmware wird heruntergeladen...";
            else if (CelloFound)
                _labelState.Text = "Cello gefunden, Daten werden gelesen...";
            else
                _labelState.Text = "Suche Cello..." + Environment.NewLine + "Cello in den Konfigurationsmodus versetzen";
            _buttonFirmwareDownload.Visible = _mainForm.DoDebug && !FirmwareDownload;
        }

        /// <summary>
        /// Fits the picture into the page above the state text.
        /// </summary>
        public void ResizePictureBox()
        {
            _pictureBox.Bounds = new Rectangle(0, 0, Width, _labelState.Top);
        }
    }
}
