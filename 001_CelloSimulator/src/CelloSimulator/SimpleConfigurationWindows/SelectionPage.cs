using System;
using System.Drawing;
using System.Windows.Forms;
using InterfacesAndClasses2.Controls;

namespace CelloSimulator.SimpleConfigurationWindows
{
    /// <summary>
    /// Shows the connected Cello and one button per action the wizard offers.
    /// </summary>
    public class SelectionPage : UserControl
    {
        public class SelectionPageArgs : EventArgs
        {
            public enum SelectionEnum
            {
                WlanCloudLocalSettings,
                WlanCloudSettings,
                LocalSettings,
                FirmwareUpdate,
                DeleteWlanSettings,
                DeleteCloudUserSettings,
                FactoryReset,
                AbortNewStart
            }

            public SelectionPageArgs(SelectionEnum selection)
            {
                Selection = selection;
            }

            public SelectionEnum Selection { get; }
        }

        public event EventHandler<SelectionPageArgs> SelectionEvent;

        private readonly MainFormSimpleConfig _mainForm;
        /// <summary>
        /// Occupies the top 122 pixels; the buttons start below it at 140.
        /// </summary>
        private readonly CelloInfoControl _celloInfoControl = new CelloInfoControl { Bounds = new Rectangle(200, 0, 400, 122), Font = new Font("Roboto", 12F) };

        public SelectionPage(MainFormSimpleConfig mainForm)
        {
            _mainForm = mainForm;
            Size = new Size(800, 821);
            BackColor = Color.Black;
            ForeColor = Color.White;
            Controls.Add(_celloInfoControl);
            AddButton(SelectionPageArgs.SelectionEnum.WlanCloudLocalSettings, "WLAN, Cloud und lokale Einstellungen", Color.Green);
            AddButton(SelectionPageArgs.SelectionEnum.WlanCloudSettings, "WLAN und Cloud Einstellungen", Color.Green);
            AddButton(SelectionPageArgs.SelectionEnum.LocalSettings, "Lokale Einstellungen", Color.Green);
            AddButton(SelectionPageArgs.SelectionEnum.FirmwareUpdate, "Firmware aktualisieren", Color.Green);
            AddButton(SelectionPageArgs.SelectionEnum.DeleteWlanSettings, "WLAN Einstellungen löschen", Color.OrangeRed);
            AddButton(SelectionPageArgs.SelectionEnum.DeleteCloudUserSettings, "Cloud Benutzer löschen", Color.OrangeRed);
            AddButton(SelectionPageArgs.SelectionEnum.FactoryReset, "Werkseinstellungen", Color.Red);
            AddButton(SelectionPageArgs.SelectionEnum.AbortNewStart, "Abbrechen und neu starten", Color.Red);
        }

        /// <summary>
        /// Buttons are stacked in the order added, named after their choice.
        /// </summary>
        private void AddButton(SelectionPageArgs.SelectionEnum selection, string text, Color color)
        {
            // Controls.Count - 1 discounts the info control, so the first button sits at 140 and
            // each next one 75 lower: the eighth at 140 + 7 * 75 = 665, ending at 726 within the
            // page height of 821.
            var button = new AltaVioButton
            {
                Name = "Button" + selection,
                Text = text,
                Color = color,
                Font = new Font("Roboto", 14F),
                Bounds = new Rectangle(200, 140 + (Controls.Count - 1) * 75, 400, 61)
            };
            // Each button captures its own choice; with no subscriber a click does nothing.
            button.Click += (sender, e) => SelectionEvent?.Invoke(this, new SelectionPageArgs(selection));
            Controls.Add(button);
        }

        public void UpdateUI()
        {
            _celloInfoControl.UpdateUI(_mainForm.ActualConnectedCello);
        }
    }
}
