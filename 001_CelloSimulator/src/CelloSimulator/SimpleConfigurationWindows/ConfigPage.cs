using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CelloSimulator.SimpleConfigurationWindows
{
    /// <summary>
    /// Shows the Cello's configuration page in a browser. The settings are the page's form fields
    /// as GetConfigPageFromCello read them (key to value); they are kept here, so they exist even
    /// where the browser shows nothing. A double-click on the Cello info opens the quick variant.
    /// </summary>
    public class ConfigPage : UserControl
    {
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> CancelEvent;
        public event EventHandler<EventArgs> BackEvent;
        public event EventHandler<EventArgs> QuicklyConfigEvent;

        /// <summary>The settings as the Cello sent them.</summary>
        public Dictionary<string, string> OldSettings { get; } = new Dictionary<string, string>();

        /// <summary>The settings as they are to be.</summary>
        public Dictionary<string, string> NewSettings { get; } = new Dictionary<string, string>();

        /// <summary>The new settings that differ from the old ones, made by CreateChangedSettings.</summary>
        public Dictionary<string, string> ChangedSettings { get; } = new Dictionary<string, string>();

        private readonly MainFormSimpleConfig _mainForm;
        private readonly CelloInfoControl _celloInfoControl = new CelloInfoControl { Bounds = new Rectangle(200, 0, 400, 122), Font = new Font("Roboto", 12F) };
        private readonly WebBrowser _webBrowser = new WebBrowser { Location = new Point(0, 130), ScriptErrorsSuppressed = true };

        public ConfigPage(MainFormSimpleConfig mainForm)
        {
            _mainForm = mainForm;
            Size = new Size(800, 821);
            BackColor = Color.Black;
            ForeColor = Color.White;
            _celloInfoControl.MouseDoubleClick += (sender, e) => QuicklyConfigEvent?.Invoke(this, EventArgs.Empty);
            Controls.AddRange(new Control[]
            {
                _celloInfoControl, _webBrowser,
                WlanCloudConfigPage.NewButton("Zurück", 200, Color.Green, (sender, e) => BackEvent?.Invoke(this, EventArgs.Empty)),
                WlanCloudConfigPage.NewButton("Neu Starten", 350, Color.Red, ButtonAbort_Click),
                WlanCloudConfigPage.NewButton("Weiter", 500, Color.Green, ButtonNext_Click)
            });
            ResizeWebBrowser();
        }

        public void Reset()
        {
            OldSettings.Clear();
            NewSettings.Clear();
            ChangedSettings.Clear();
        }

        /// <summary>
        /// Takes the settings of the connected Cello's configuration page and shows the page.
        /// </summary>
        public void LoadPageInWebBrowser()
        {
            var cello = _mainForm.ActualConnectedCello;
            if (cello == null)
                return;
            foreach (var setting in cello.ConfigSettings)
            {
                OldSettings[setting.Key] = setting.Value;
                NewSettings[setting.Key] = setting.Value;
            }

            _webBrowser.DocumentText = cello.ConfigPage;
        }

        /// <summary>
        /// Sets a new value, in the page shown too, so the browser and NewSettings agree.
        /// </summary>
        public void SetPostData(string key, string value)
        {
            NewSettings[key] = value;
            var field = _webBrowser.Document?.All.GetElementsByName(key).Cast<HtmlElement>().FirstOrDefault();
            field?.SetAttribute("value", value);
        }

        /// <summary>
        /// Takes what the user entered in the page shown (where there is one) and collects the new
        /// settings that differ from the old ones.
        /// </summary>
        public void CreateChangedSettings()
        {
            foreach (var key in NewSettings.Keys.ToList())
            {
                var field = _webBrowser.Document?.All.GetElementsByName(key).Cast<HtmlElement>().FirstOrDefault();
                if (field != null)
                    NewSettings[key] = field.GetAttribute("value");
            }

            ChangedSettings.Clear();
            foreach (var setting in NewSettings)
            {
                if (!OldSettings.TryGetValue(setting.Key, out var oldValue) || oldValue != setting.Value)
                    ChangedSettings[setting.Key] = setting.Value;
            }
        }

        /// <summary>
        /// Lets the browser fill the page between the Cello info and the buttons.
        /// </summary>
        public void ResizeWebBrowser()
        {
            _webBrowser.Size = new Size(Width, 700 - _webBrowser.Top);
        }

        public void UpdateUI()
        {
            _celloInfoControl.UpdateUI(_mainForm.ActualConnectedCello);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            CreateChangedSettings();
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
    }
}
