using System;
using System.Drawing;
using System.Windows.Forms;
using InterfacesAndClasses2.Controls;

namespace CelloSimulator.SimpleConfigurationWindows
{
    /// <summary>
    /// Asks for the home WLAN the Cello joins and the cloud user and description it registers
    /// with. Next hands them to the configurator, which sends them.
    /// </summary>
    public class WlanCloudConfigPage : UserControl
    {
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> CancelEvent;
        public event EventHandler<EventArgs> BackEvent;

        /// <summary>
        /// Offered in this order; the first entry is the default when no description is known.
        /// </summary>
        private static readonly string[] Descriptions = { "Wohnen", "Essen", "Eingang", "Gang", "Zimmer", "Zimmer 1", "Zimmer 2", "Zimmer 3", "Bad", "Wc", "Dusche", "Reduit", "Küche" };

        private readonly MainFormSimpleConfig _mainForm;
        private readonly CelloInfoControl _celloInfoControl = new CelloInfoControl { Bounds = new Rectangle(200, 0, 400, 122) };
        /// <summary>
        /// The text boxes sit 90 pixels apart, each 30 below its label.
        /// </summary>
        private readonly TextBox _textBoxSsid = NewTextBox(170);
        private readonly TextBox _textBoxPassword = NewTextBox(260);
        private readonly TextBox _textBoxCloudUserName = NewTextBox(350);
        private readonly BlackComboBox _comboBoxCloudDescription = new BlackComboBox { Bounds = new Rectangle(200, 440, 400, 36), Font = new Font("Roboto", 16F) };

        public WlanCloudConfigPage(MainFormSimpleConfig mainForm)
        {
            _mainForm = mainForm;
            Size = new Size(800, 821);
            BackColor = Color.Black;
            ForeColor = Color.White;
            Font = new Font("Roboto", 12F);
            Controls.AddRange(new Control[]
            {
                _celloInfoControl,
                NewLabel("WLAN Name (SSID)", 140), _textBoxSsid,
                NewLabel("WLAN Passwort", 230), _textBoxPassword,
                NewLabel("Cloud Benutzer", 320), _textBoxCloudUserName,
                NewLabel("Cloud Beschreibung", 410), _comboBoxCloudDescription,
                NewButton("Zurück", 200, Color.Green, (sender, e) => BackEvent?.Invoke(this, EventArgs.Empty)),
                NewButton("Neu Starten", 350, Color.Red, ButtonAbort_Click),
                NewButton("Weiter", 500, Color.Green, ButtonNext_Click)
            });
        }

        private static TextBox NewTextBox(int top) => new TextBox { Bounds = new Rectangle(200, top, 400, 29), BackColor = Color.Black, ForeColor = Color.White, BorderStyle = BorderStyle.FixedSingle };

        private static Label NewLabel(string text, int top) => new Label { Text = text, Bounds = new Rectangle(197, top, 400, 25), ForeColor = Color.Gold };

        internal static AltaVioButton NewButton(string text, int left, Color color, EventHandler click)
        {
            // Spaces are stripped from the name, so "Neu Starten" gives "ButtonNeuStarten". All
            // buttons share the row at 713.
            var button = new AltaVioButton { Name = "Button" + text.Replace(" ", ""), Text = text, Color = color, Bounds = new Rectangle(left, 713, 100, 61) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Refills the fields with what the configurator holds (so the same WLAN serves several
        /// Cellos) and offers the Cello's own description first.
        /// </summary>
        public void Reset()
        {
            _textBoxSsid.Text = _mainForm.CelloConfigurator.ApSSID;
            _textBoxPassword.Text = _mainForm.CelloConfigurator.ApPassword;
            _textBoxCloudUserName.Text = _mainForm.CelloConfigurator.CloudUserName;
            // Cleared first so repeated resets do not stack the entries.
            _comboBoxCloudDescription.Items.Clear();
            // The Cello's own description wins over the one last entered.
            var description = _mainForm.ActualConnectedCello?.Description;
            if (string.IsNullOrEmpty(description))
                description = _mainForm.CelloConfigurator.CloudDescription;
            // A description outside the fixed list is put at the top, and only once, so no entry
            // appears twice.
            if (!string.IsNullOrEmpty(description) && Array.IndexOf(Descriptions, description) < 0)
                _comboBoxCloudDescription.Items.Add(description);
            _comboBoxCloudDescription.Items.AddRange(Descriptions);
            // With no description at all, "Wohnen" is selected.
            _comboBoxCloudDescription.SelectedItem = string.IsNullOrEmpty(description) ? Descriptions[0] : description;
        }

        public void UpdateUI()
        {
            _celloInfoControl.UpdateUI(_mainForm.ActualConnectedCello);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // Stored in the configurator, so the next Reset refills these values for the following
            // Cello.
            _mainForm.CelloConfigurator.ApSSID = _textBoxSsid.Text;
            _mainForm.CelloConfigurator.ApPassword = _textBoxPassword.Text;
            _mainForm.CelloConfigurator.CloudUserName = _textBoxCloudUserName.Text;
            // SelectedItem is null when nothing is selected; the cast then yields null.
            _mainForm.CelloConfigurator.CloudDescription = (string)_comboBoxCloudDescription.SelectedItem;
            NextEvent?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonAbort_Click(object sender, EventArgs e)
        {
            // Only Yes raises CancelEvent; No leaves the page and its fields as they are.
            if (MessageBox.Show("Möchtest Du den Cello neu starten?" + Environment.NewLine + Environment.NewLine +
                                "Die Einstellungen werden nicht gespeichert", "Cello Konfigurator", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CancelEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
