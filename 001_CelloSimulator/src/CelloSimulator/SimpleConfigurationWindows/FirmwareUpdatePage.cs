/*
 * Lets the user flash firmware onto the connected Cello and reports progress through a small state
 * machine. UpdateUI is the only redraw path: it reads the debug mode and `_state`, picks the
 * firmware file, and shows or hides labels and buttons. In debug mode a combo box lists firmware
 * files from several directories. Otherwise clicking the version label switches between the
 * current and the newest firmware. The Next button moves the state to upload and starts a worker
 * thread that sends the file and sets the ok or error state, which later UpdateUI calls display.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace CelloSimulator.SimpleConfigurationWindows
{
    public partial class FirmwareUpdatePage : UserControl
    {
        /// <summary>
        /// Raised only after the user answers Yes in the restart dialog of ButtonAbort_Click.
        /// </summary>
        public event EventHandler<EventArgs> CancelEvent;
        /// <summary>
        /// Raised from the upload worker thread, not the UI thread, about ten seconds after a
        /// successful upload.
        /// </summary>
        public event EventHandler<EventArgs> NextEvent;
        public event EventHandler<EventArgs> BackEvent;

        /// <summary>
        /// The file UploadFirmware sends. Outside debug mode each UpdateUI sets it; in debug mode
        /// the combo box sets it. It stays empty until one of these runs.
        /// </summary>
        private string _firmwarePath = "";

        private MainFormSimpleConfig _mainForm;
        private bool _useTheOldUploader;
        /// <summary>
        /// Flipped by clicking the version label. It takes effect at the next non-debug UpdateUI,
        /// which then uses GetNewestFirmwarePath instead of GetCurrentFirmwarePath.
        /// </summary>
        private bool _useNewestFirmware;

        /// <summary>
        /// Selects which state text, colors and buttons UpdateUI shows. ButtonNext_Click,
        /// UploadFirmware and Start write it.
        /// </summary>
        private enum State
        {
            none,
            upload,
            ok,
            error
        }

        private State _state;

        /// <summary>
        /// Marks that the combo box was already filled in the current debug session, so repeated
        /// UpdateUI calls keep the user's selection.
        /// </summary>
        private bool _debugFlag;

        public FirmwareUpdatePage(MainFormSimpleConfig mainForm)
        {
            InitializeComponent();
            _mainForm = mainForm;
            if(_mainForm.DoDebug) comboBoxCelloFirmware.Visible = true;
            else comboBoxCelloFirmware.Visible = false;
        }

        public void UpdateUI()
        {
            celloInfoControl.UpdateUI(_mainForm.ActualConnectedCello);

            if (_mainForm.DoDebug)
            {
                checkBoxUseTheOldUploader.Visible = true;
                comboBoxCelloFirmware.Visible = true;
                labelSoftwareVersion.Text = "Cello Firmware Version auswählen";
                labelSoftwareVersion.ForeColor = Color.GreenYellow;
                // Filling again would clear the list and reselect item 0, discarding the user's
                // choice, so it happens only on the first debug-mode call.
                if (!_debugFlag)
                {
                    _debugFlag = true;
                    FillFirmwareComboBox();
                }
            }
            else
            {
                _debugFlag = false;
                checkBoxUseTheOldUploader.Visible = false;
                comboBoxCelloFirmware.Visible = false;

                // Runs on every non-debug call, so it replaces any path chosen earlier in debug
                // mode.
                if (!_useNewestFirmware)
                {
                    _firmwarePath = CelloConfigurator.GetCurrentFirmwarePath();
                    labelSoftwareVersion.Text = $"Aktuellste Cello Firmware Version: {Environment.NewLine}" +
                                                Path.GetFileNameWithoutExtension(_firmwarePath);
                    labelSoftwareVersion.ForeColor = Color.GreenYellow;
                }
                else
                {
                    _firmwarePath = CelloConfigurator.GetNewestFirmwarePath();
                    labelSoftwareVersion.Text = $"Aktuellste Test Cello Firmware Version: {Environment.NewLine}" +
                                                Path.GetFileNameWithoutExtension(_firmwarePath) + " (Newest)";
                    labelSoftwareVersion.ForeColor = Color.OrangeRed;
                }
            }

            switch (_state)
            {
                case State.none:
                    SetLabel(labelState, false);
                    SetLabel(labelStateDescription, false);
                    SetButtonsVisible();
                    break;
                case State.upload:
                    SetLabel(labelState, true, "Firmware wird aktualisiert...");
                    // The progress text comes from the configurator and changes on screen only as
                    // often as UpdateUI is called.
                    SetLabel(labelStateDescription, true, _mainForm.CelloConfigurator.FirmwareUploadState, Color.GreenYellow);
                    SetButtonsVisible(false);
                    break;
                // Button visibility is left as it is. Buttons hidden during the upload state stay
                // hidden while the device restarts.
                case State.ok:
                    SetLabel(labelState, true, "Erfolg!", Color.GreenYellow);
                    SetLabel(labelStateDescription, true, "Der Cello startet in kürze neu");
                    break;
                case State.error:
                    SetLabel(labelState, true, "Fehler!", Color.OrangeRed);
                    SetLabel(labelStateDescription, true, "Probieren Sie es nochmal");
                    SetButtonsVisible();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            labelFirmwarePath.Text = _firmwarePath;
        }

        /// <summary>
        /// A default color is Color.Empty, which maps to white. The defaults therefore give a
        /// visible label with empty white text.
        /// </summary>
        private void SetLabel(Label label, bool visible = true, string text = "", Color color = default)
        {
            label.Text = text;
            label.Visible = visible;
            label.ForeColor = color == default ? Color.White : color;
        }

        private void SetButtonsVisible(bool visible = true)
        {
            ButtonBack.Visible = visible;
            ButtonNext.Visible = visible;
            ButtonAbort.Visible = visible;
        }

        /// <summary>
        /// Makes the next debug-mode UpdateUI refill the combo box and select its first item again.
        /// </summary>
        public void ResetDebugFlag()
        {
            _debugFlag = false;
        }

        /// <summary>
        /// Resets only the state. The chosen path, the uploader choice and the newest-firmware
        /// toggle are kept.
        /// </summary>
        public void Start()
        {
            _state = State.none;
        }

        /// <summary>
        /// Items are appended in a fixed directory order with no removal of duplicates. The same
        /// file found in two directories appears twice, and item 0 comes from the first directory
        /// that returns files.
        /// </summary>
        private void FillFirmwareComboBox()
        {
            comboBoxCelloFirmware.Items.Clear();

            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory(CelloConfigurator.GetAssemblyFirmwareDirectory()))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory(CelloConfigurator.GetLocalFirmwareDirectory()))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory(CelloConfigurator.GetDownloadPathProductiveCloudAll()))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory(CelloConfigurator.GetDownloadPathTestCloudAll()))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory("D:\\Development\\Devices\\cello\\Debug"))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory("D:\\Development\\Devices\\cello\\Firmware"))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory("D:\\Entwicklung\\_Devices\\cello\\Debug"))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }
            foreach (var s in CelloConfigurator.GetAllFirmwareInFirmwareDirectory("D:\\Entwicklung\\_Devices\\cello\\Firmware"))
            {
                comboBoxCelloFirmware.Items.Add(new ComboboxItemFirmware
                {
                    Path = s
                });
            }

            // On an empty list the error is logged and `_firmwarePath` keeps its previous value.
            if (comboBoxCelloFirmware.Items.Count == 0)
            {
                _mainForm.AddLineToLogger("[UploadFirmware] firmware not found", MainFormSimpleConfig.LogMessage.Error);
                return;
            }

            // Selecting item 0 after Clear changes the index from -1, which also runs
            // comboBoxCelloFirmware_SelectedIndexChanged with the same path.
            comboBoxCelloFirmware.SelectedItem = comboBoxCelloFirmware.Items[0];
            _firmwarePath = ((ComboboxItemFirmware)comboBoxCelloFirmware.SelectedItem).Path;
        }

        public class ComboboxItemFirmware
        {
            public string Path { get; set; }

            /// <summary>
            /// The list shows file names without folder or extension; for example a Path of
            /// `fw\cello_2.1.bin` shows as `cello_2.1`. A null Path shows as an empty string.
            /// </summary>
            public override string ToString() => System.IO.Path.GetFileNameWithoutExtension(Path) ?? "";
        }

        /// <summary>
        /// Runs on the thread started by ButtonNext_Click and blocks it until the chosen send
        /// method returns. On failure the error state makes the next UpdateUI show the buttons
        /// again so the user can retry.
        /// </summary>
        private void UploadFirmware()
        {
            bool updateSuccess = _useTheOldUploader
                ? _mainForm.CelloConfigurator.SendFirmwareToCello_Old(_firmwarePath)
                : _mainForm.CelloConfigurator.SendFirmwareToCello(_firmwarePath);

            if (updateSuccess)
            {
                _state = State.ok;
                // The 10000 ms pause keeps the ok state on screen while the device restarts,
                // before NextEvent moves on.
                Thread.Sleep(10000);
                NextEvent?.Invoke(this, EventArgs.Empty);
                return;
            }

            _mainForm.AddLineToLogger("[UploadFirmware] fail", MainFormSimpleConfig.LogMessage.Error);
            _state = State.error;
        }

        private void ButtonAbort_Click(object sender, EventArgs e)
        {
            // Choosing No does nothing. Yes raises CancelEvent and leaves `_state` unchanged.
            if (MessageBox.Show($"Möchtest Du den Cello neu starten?{Environment.NewLine}{Environment.NewLine}Es werden keine änderungen vorgenommen",
                               "Cello Konfigurator",
                               MessageBoxButtons.YesNo) ==  DialogResult.Yes)
            {
                CancelEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            BackEvent?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            // The state is set before the thread starts, and the page only redraws through
            // UpdateUI. A refresh right after the click therefore already shows the upload state
            // and hides the buttons. A click that comes while an upload runs starts no second one.
            if (_state == State.upload) return;
            _state = State.upload;
            var t = new Thread(UploadFirmware);
            t.Start();
        }

        private void comboBoxCelloFirmware_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _firmwarePath = ((ComboboxItemFirmware)comboBoxCelloFirmware.SelectedItem).Path;
        }

        private void checkBoxUseTheOldUploader_CheckedChanged(object sender, EventArgs e)
        {
            // Read only when UploadFirmware starts, so changing the check box during an upload has
            // no effect on it.
            _useTheOldUploader = checkBoxUseTheOldUploader.Checked;
        }

        private void labelSoftwareVersion_Click(object sender, EventArgs e)
        {
            // Only non-debug UpdateUI reads this flag, so clicks in debug mode just change which
            // file is chosen after debug mode ends.
            _useNewestFirmware = !_useNewestFirmware;
        }
    }
}
