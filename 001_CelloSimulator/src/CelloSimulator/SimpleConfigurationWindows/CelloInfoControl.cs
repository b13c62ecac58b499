using System;
using System.Drawing;
using System.Windows.Forms;

namespace CelloSimulator
{
    /// <summary>
    /// Shows the Cello the wizard is connected to: name, MAC, firmware and signal. A double-click
    /// on its labels counts as one on the control, which the config pages use to switch variant.
    /// </summary>
    public class CelloInfoControl : UserControl
    {
        private readonly Label _labelName = new Label { Dock = DockStyle.Top, Height = 30, ForeColor = Color.Gold };
        private readonly Label _labelInfo = new Label { Dock = DockStyle.Fill };

        public CelloInfoControl()
        {
            Controls.Add(_labelInfo);
            Controls.Add(_labelName);
            _labelName.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(e);
            _labelInfo.MouseDoubleClick += (sender, e) => OnMouseDoubleClick(e);
        }

        public void UpdateUI(CelloConfigDevice cello)
        {
            if (cello == null)
            {
                _labelName.Text = "Kein Cello verbunden";
                _labelInfo.Text = "";
                return;
            }

            cello.Info.TryGetValue("MAC", out var mac);
            cello.Info.TryGetValue("FIRMWARE", out var firmware);
            _labelName.Text = cello.DisplayName;
            _labelInfo.Text = "MAC: " + mac + Environment.NewLine + "Firmware: " + firmware + Environment.NewLine + "Signal: " + cello.WlanSignalQuality + "%";
        }
    }
}
