/*
 * Lets the user pick a saved settings file, load its key=value lines into the shared ConfigPage,
 * compare old and new values in a grid, and save the current values as a named .ini file. The
 * combo box holds a blank entry with value 0, then one entry per file in the settings directory
 * with value 99. Choosing a file entry sends each of its lines through SetPostData. UpdateUI fills
 * the grid once, guarded by _loadflag, which a new selection or Reset clears so the next UpdateUI
 * rebuilds it. The navigation buttons only raise events for the owner to handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CelloSimulator.SimpleConfigurationWindows
{
    public partial class ConfigPageQuickly : UserControl
    {
        private MainFormSimpleConfig _mainForm;
        private ConfigPage _configPage;
        /// <summary>
        /// Set once the grid is filled, so repeated UpdateUI calls don't rebuild it.
        /// </summary>
        private bool _loadflag;

        public ConfigPageQuickly(MainFormSimpleConfig mainForm, ConfigPage configPage)
        {
            InitializeComponent();
            _mainForm = mainForm;
            _configPage = configPage;
            ButtonAbort.Color = Color.Red;
            AddComboBoxQuickConfig();
        }

        public event EventHandler<EventArgs> CancelEvent;
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<EventArgs> ConfigEvent;

        public void UpdateUI()
        {
            celloInfoControl1.UpdateUI(_mainForm.ActualConnectedCello);
            labelSettingsPath.Text = CelloConfigurator.SettingsDirectory;

            // With no OldSettings the grid stays untouched and the flag stays false.
            if (_configPage.OldSettings.Count > 0 && !_loadflag)
            {
                _loadflag = true;
                FillDataGridViewConfig();
            }
        }

        private void FillDataGridViewConfig()
        {
            dataGridViewConfig.Rows.Clear();
            dataGridViewConfig.Refresh();
            _configPage.CreateChangedSettings();
            foreach (KeyValuePair<string, string> setting in _configPage.OldSettings)
            {
                string newData = "";
                // The new-value column stays empty unless the key exists in NewSettings with a
                // different value; old "5" and new "5" shows "", while new "7" shows "7".
                if (_configPage.NewSettings.ContainsKey(setting.Key)&&setting.Value !=_configPage.NewSettings[setting.Key])
                {
                    newData = _configPage.NewSettings[setting.Key];
                }

                dataGridViewConfig.Rows.Add(setting.Key, setting.Value, newData);
            }
        }

        internal void Reset()
        {
            // The blank item has value 0, so if this raises SelectedIndexChanged it loads no file
            // and only clears the flag.
            blackComboBoxQuickConfig.SelectedIndex = 0;
            _loadflag = false;
        }

        private void AddComboBoxQuickConfig()
        {
            blackComboBoxQuickConfig.Items.Clear();
            // Each file entry gets value 99, which the selection handler treats as "load this
            // file".
            blackComboBoxQuickConfig.Items.Add(new ComboBoxItem("", 0));
            foreach (string setting in _mainForm.CelloConfigurator.GetAllSettingsInSettingsDirectory())
            {
                string name = Path.GetFileNameWithoutExtension(setting);
                blackComboBoxQuickConfig.Items.Add(new ComboBoxItem(name, 99));
            }
        }

        private void blackComboBoxQuickConfig_SelectedIndexChanged(object sender, EventArgs e)
        {
            int value = ((ComboBoxItem)((ComboBox)sender).SelectedItem).Value;
            string name = ((ComboBoxItem)((ComboBox)sender).SelectedItem).Name;

            if (value == 99)
            {
                foreach (string setting in _mainForm.CelloConfigurator.GetAllSettingsInSettingsDirectory())
                {
                    // Matching ignores the extension, and the loop stops at the first match.
                    if (Path.GetFileNameWithoutExtension(setting) == name)
                    {
                        foreach (string line in File.ReadLines(setting))
                        {
                            // The key is the text before the first '=' and the value the text up
                            // to any second '='; "a=b=c" sets a to "b".
                            string[] parts = line.Split('=');
                            _configPage.SetPostData(parts[0], parts[1]);
                        }
                        break;
                    }
                }
            }
            // Clearing the flag makes the next UpdateUI rebuild the grid with the loaded values.
            _loadflag = false;
        }

        public class ComboBoxItem
        {
            public string Name;
            public int Value;

            public ComboBoxItem(string name, int value)
            {
                Name = name;
                Value = value;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // ChangedSettings is recomputed before NextEvent so the owner sees the current
            // differences.
            _configPage.CreateChangedSettings();
            NextEvent?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonAbort_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Möchtest Du den Cello neu starten?" + Environment.NewLine + Environment.NewLine +
                                "Die Einstellungen werden nicht gespeichert", "Cello Konfigurator", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CancelEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private void altaVioButtonBack_Click(object sender, EventArgs e)
        {
            BackEvent?.Invoke(this, EventArgs.Empty);
        }

        private void altaVioButtonReloadOldSettings_Click(object sender, EventArgs e)
        {
            // Writes every old value back as post data, then Reset selects the blank entry and
            // clears the flag.
            foreach (KeyValuePair<string, string> postData in _configPage.OldSettings)
            {
                _configPage.SetPostData(postData.Key, postData.Value);
            }
            Reset();
        }

        private void altaVioButtonSaveSettingChanges_Click(object sender, EventArgs e)
        {
            SaveSetting(true);
        }

        private void altaVioButtonSaveSettingAll_Click(object sender, EventArgs e)
        {
            SaveSetting(false);
        }

        private void SaveSetting(bool onlyChanges)
        {
            _configPage.CreateChangedSettings();
            // The directory is created before the name check, so it exists even when an empty name
            // skips the save.
            if (!Directory.Exists(CelloConfigurator.SettingsDirectory))
            {
                Directory.CreateDirectory(CelloConfigurator.SettingsDirectory);
            }

            string name = textBoxSettingName.Text;
            if (string.IsNullOrWhiteSpace(name))
            {
                return;
            }

            // FileMode.Create overwrites a file of the same name; lines are written as key=value,
            // the format the selection handler reads back.
            using (FileStream fs = File.Open(Path.Combine(CelloConfigurator.SettingsDirectory, name + ".ini"), FileMode.Create, FileAccess.Write))
            using (StreamWriter writer = new StreamWriter(fs))
            {
                // ChangedSettings was recomputed at the top of this method.
                foreach (KeyValuePair<string, string> postData in onlyChanges?_configPage.ChangedSettings:_configPage.NewSettings)
                {
                    writer.WriteLine(postData.Key + "=" + postData.Value);
                }
            }
            // Rebuilding the list makes the new file selectable at once.
            AddComboBoxQuickConfig();
        }

        private void celloInfoControl1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ConfigEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
