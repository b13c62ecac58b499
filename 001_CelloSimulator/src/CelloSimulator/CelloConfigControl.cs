/*
 * A WinForms row control for one Cello device. It shows the device's name, WLAN signal quality and
 * status, and its buttons send commands through the shared MainForm.CelloConfigurator. The private
 * _configState is shared by the click handlers, the worker threads they start and UpdateUI: a
 * handler sets it before working, the result sets EndConfig, ErrorConfig or UpdateError, and
 * UpdateUI shows it and later returns EndConfig and ErrorConfig to None. While the state is
 * Update, every command button refuses to act. Successful commands raise DisconnectWlanEvent, and
 * a new connection raises BrowserNavigateStartPage.
 */
using System;
using System.CodeDom;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading;


namespace CelloSimulator
{
    public class CelloConfigControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Raised when the device is reachable and the owner should show its start page: after a
        /// connect, after a fresh connection seen by UpdateUI, or after a factory reset while still
        /// connected.
        /// </summary>
        public event EventHandler<EventArgs> BrowserNavigateStartPage;
        /// <summary>
        /// Raised after a successful WLAN, reboot, eco-mode or firmware command, and after
        /// SendConfig whatever its result. The combo-box Send Config and the factory reset never
        /// raise it.
        /// </summary>
        public event EventHandler<EventArgs> DisconnectWlanEvent;


        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelCelloName;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonConfigure;
        private System.Windows.Forms.Label labelSignalQuality;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonCelloConfigFactoryReset;
        private System.Windows.Forms.Label labelHasConnected;
        private System.Windows.Forms.Button buttonUploadFirmware;
        private System.Windows.Forms.ComboBox comboBoxCloudDescription;
        private System.Windows.Forms.Button buttonDeleteWlan;
        /// <summary>
        /// Can be null. Every handler checks it first, and UpdateUI then only recolours the row.
        /// </summary>
        public CelloConfigDevice CelloConfig;
        /// <summary>
        /// The IsConnected value seen on the previous UpdateUI call, so that UpdateUI reacts only
        /// when the connection changes.
        /// </summary>
        private bool _isConnectedFlag;
        /// <summary>
        /// Shared with the worker threads started by Configure, Factory Reset and Upload Firmware,
        /// which write their outcome here.
        /// </summary>
        private ConfigState _configState = ConfigState.None;
        /// <summary>
        /// Counts UpdateUI calls made while the state is EndConfig or ErrorConfig, so that those
        /// results are shown only for a while.
        /// </summary>
        private int _endConfigCounter = 0;
        private Button buttonConfigureWlan;
        private System.Windows.Forms.ComboBox comboBoxConfig;
        private System.Windows.Forms.Button buttonCelloConfigSendConfig;
        private System.Windows.Forms.Button buttonNonEcoMode;
        private System.Windows.Forms.Button buttonReboot;
        /// <summary>
        /// Used only to read IsCelloConfigAutoUpdate. The configurator itself is reached through
        /// MainForm.CelloConfigurator, not through this instance.
        /// </summary>
        private MainForm _mainForm { get; set; }
        /// <summary>
        /// Set when UpdateUI starts an automatic firmware upload. Nothing in this class clears it,
        /// so each control starts at most one automatic upload.
        /// </summary>
        private bool _updateInProgress;

        public CelloConfigControl(CelloConfigDevice celloConfig, MainForm mainForm)
        {
            _mainForm = mainForm;
            // Must run before the two Add methods, because it creates the combo boxes they fill.
            InitializeComponent();
            CelloConfig = celloConfig;
            AddComboBoxCloudDescriptionItems();
            AddComboBoxConfig();
        }

        /// <summary>
        /// Update the UI and all data on the control
        /// </summary>
        public void UpdateUI(bool isEven)
        {
            // isEven lets the owner give alternate rows a different colour. The colour is set even
            // when CelloConfig is null.
            BackColor = isEven ? System.Drawing.Color.Aquamarine : DefaultBackColor;
            if(CelloConfig == null) return;
            labelCelloName.Text = CelloConfig.DisplayName;
            labelSignalQuality.Text = CelloConfig.WlanSignalQuality + "%";
            // Reacts only to a change. On a new connection it asks the configurator for device
            // info, and it navigates only if that call succeeds. On a disconnect it only records
            // the new value.
            if (CelloConfig.IsConnected != _isConnectedFlag)
            {
                _isConnectedFlag = CelloConfig.IsConnected;
                if (CelloConfig.IsConnected && MainForm.CelloConfigurator.GetInfoFromCello(CelloConfig, false))
                {
                    BrowserNavigateStartPage?.Invoke(this, new EventArgs());
                }
            }
            // Automatic firmware upload. PerformClick runs buttonUploadFirmware_Click right away,
            // and that handler sets Update and starts the worker thread. The Update check and
            // _updateInProgress stop this from firing again on later calls.
            if (!_updateInProgress && _configState != ConfigState.Update && _mainForm.IsCelloConfigAutoUpdate && CelloConfig.GetStatus() == "Connected")
            {
                _updateInProgress = true;
                buttonUploadFirmware.PerformClick();
            }
            // Only ever switches the label to this text. No code here sets it back.
            if (CelloConfig.WasAlreadyConnected && CelloConfig.GetStatus() != "Connected")
            {
                labelHasConnected.Text = "was already connected";
                labelHasConnected.ForeColor = System.Drawing.Color.Black;
            }
            // When idle, the label shows the device's own status, green only for exactly
            // "Connected". Otherwise it shows the state name, red for ErrorConfig and UpdateError,
            // the two names that contain "Error".
            if (_configState == ConfigState.None)
            {
                labelStatus.Text = CelloConfig.GetStatus();
                labelStatus.ForeColor = labelStatus.Text == "Connected" ? System.Drawing.Color.Green : System.Drawing.Color.Red;
            }
            else
            {
                labelStatus.Text = _configState.ToString();
                labelStatus.ForeColor = labelStatus.Text.Contains("Error") ? System.Drawing.Color.Red : System.Drawing.Color.Green;
            }

            // The label text is set above, before this reset. Starting from 0, calls 1 to 31 raise
            // the counter to 31, and call 32 finds it above 30 and clears the state. So EndConfig
            // is shown for 32 calls and None from call 33 on.
            if (_configState == ConfigState.EndConfig || _configState == ConfigState.ErrorConfig)
            {
                if (_endConfigCounter > 30)
                {
                    _endConfigCounter = 0;
                    _configState = ConfigState.None;
                }
                else
                {
                    _endConfigCounter++;
                }
            }
            // The red or green set by a click handler therefore lasts only until the next UpdateUI
            // call.
            buttonConnect.BackColor = DefaultBackColor;
            buttonConfigure.BackColor = DefaultBackColor;
            buttonCelloConfigFactoryReset.BackColor = DefaultBackColor;
            buttonUploadFirmware.BackColor = DefaultBackColor;
            buttonCelloConfigSendConfig.BackColor = DefaultBackColor;
            buttonDeleteWlan.BackColor = DefaultBackColor;
            buttonConfigureWlan.BackColor = DefaultBackColor;
            buttonNonEcoMode.BackColor = DefaultBackColor;
            buttonReboot.BackColor = DefaultBackColor;
        }

        /// <summary>
        /// Refused only when there is no device or an update is running; a connection is not
        /// required. If already connected it just navigates. Otherwise it connects by Id and
        /// navigates only if that succeeds. The button turns green before the connect result is
        /// known.
        /// </summary>
        private void buttonConnect_Click(object sender, System.EventArgs e)
        {
            if (CelloConfig == null || _configState == ConfigState.Update)
            {
                buttonConnect.BackColor = System.Drawing.Color.Red;
                return;
            }
            if (CelloConfig.IsConnected)
            {
                buttonConnect.BackColor = System.Drawing.Color.Green;
                BrowserNavigateStartPage?.Invoke(this, new EventArgs());
            }
            else
            {
                buttonConnect.BackColor = System.Drawing.Color.Green;
                if (MainForm.CelloConfigurator.ConnectToCello(CelloConfig.Id))
                {
                    BrowserNavigateStartPage?.Invoke(this, new EventArgs());
                }
            }
        }

        private void buttonConfigure_Click(object sender, System.EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonConfigure.BackColor = System.Drawing.Color.Red;
                return;
            }
            // The cloud description must be non-blank. It is kept in the configurator by
            // comboBoxCloudDescription_TextChanged, and a red combo box marks the missing value.
            if (string.IsNullOrWhiteSpace(MainForm.CelloConfigurator.CloudDescription))
            {
                comboBoxCloudDescription.BackColor = System.Drawing.Color.Red;
                return;
            }
            comboBoxCloudDescription.BackColor = System.Drawing.Color.Green;
            _configState = ConfigState.SendConfig;
            // SendConfig runs on its own thread, so the UI keeps running while it works. UpdateUI
            // shows SendConfig until the thread writes EndConfig or ErrorConfig.
            System.Threading.Thread runThread = new System.Threading.Thread(SendConfig);
            runThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread started by buttonConfigure_Click. It reads the AP credentials,
        /// cloud user name and cloud description from the shared configurator at that moment.
        /// </summary>
        public void SendConfig()
        {
            // WLAN settings are sent before the cloud settings, both always (&, not &&). The state
            // ends as EndConfig only if the Cello took both, else as ErrorConfig.
            _configState = MainForm.CelloConfigurator.SendWlanConfigToCello(MainForm.CelloConfigurator.ApSSID, MainForm.CelloConfigurator.ApPassword, false) &
                           MainForm.CelloConfigurator.SendCloudConfigToCello(MainForm.CelloConfigurator.CloudUserName, MainForm.CelloConfigurator.CloudDescription)
                ? ConfigState.EndConfig : ConfigState.ErrorConfig;
            // Raised whether or not the Cello accepted the settings.
            DisconnectWlanEvent?.Invoke(this, new EventArgs());
        }

        private void buttonCelloConfigFactoryReset_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonCelloConfigFactoryReset.BackColor = System.Drawing.Color.Red;
                return;
            }
            // Set before the thread starts, so UpdateUI shows FactoryReset while the reset runs.
            _configState = ConfigState.FactoryReset;
            buttonCelloConfigFactoryReset.BackColor = System.Drawing.Color.Green;
            Thread runThread = new System.Threading.Thread(SendFactoryReset);
            runThread.Start();
        }

        /// <summary>
        /// Worker for Factory Reset. It clears the local description and goes straight back to
        /// None, so no EndConfig or ErrorConfig is shown, then navigates if the device still
        /// reports a connection.
        /// </summary>
        private void SendFactoryReset()
        {
            MainForm.CelloConfigurator.SendFactoryResetToCello();
            CelloConfig.Description = "";
            _configState = ConfigState.None;
            if (CelloConfig.IsConnected)
            {
                BrowserNavigateStartPage?.Invoke(this,new EventArgs());
            }
        }

        private void buttonUploadFirmware_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonUploadFirmware.BackColor = System.Drawing.Color.Red;
                return;
            }
            // Update makes every other command handler, and the auto-update check in UpdateUI,
            // refuse until UploadFirmware finishes.
            _configState = ConfigState.Update;
            buttonUploadFirmware.BackColor = System.Drawing.Color.Green;
            System.Threading.Thread runThread = new System.Threading.Thread(UploadFirmware);
            runThread.Start();
        }

        /// <summary>
        /// Runs on a worker thread. On success the state returns to None and the WLAN disconnect is
        /// requested. UpdateError is not cleared by the UpdateUI counter, so it stays until another
        /// command overwrites the state.
        /// </summary>
        private void UploadFirmware()
        {
            if (MainForm.CelloConfigurator.SendFirmwareToCello(""))
            {
                _configState = ConfigState.None;
                DisconnectWlanEvent?.Invoke(this, new EventArgs());
            }
            else
            {
                _configState = ConfigState.UpdateError;
            }
        }

        // ReSharper disable once InconsistentNaming
        private void comboBoxCloudDescription_TextChanged(object sender, EventArgs e)
        {
            // The description is held on the shared configurator, not on this control. Resetting
            // the colour clears the red mark left by a rejected Configure.
            MainForm.CelloConfigurator.CloudDescription = comboBoxCloudDescription.Text;
            comboBoxCloudDescription.BackColor = DefaultBackColor;
        }

        /// <summary>
        /// Fixed suggestions for the cloud description. Because the combo box is editable, any
        /// typed text also passes through TextChanged.
        /// </summary>
        private void AddComboBoxCloudDescriptionItems()
        {
            comboBoxCloudDescription.Items.Add("Wohnen");
            comboBoxCloudDescription.Items.Add("Essen");
            comboBoxCloudDescription.Items.Add("Eingang");
            comboBoxCloudDescription.Items.Add("Gang");
            comboBoxCloudDescription.Items.Add("Zimmer");
            comboBoxCloudDescription.Items.Add("Zimmer 1");
            comboBoxCloudDescription.Items.Add("Zimmer 2");
            comboBoxCloudDescription.Items.Add("Zimmer 3");
            comboBoxCloudDescription.Items.Add("Bad");
            comboBoxCloudDescription.Items.Add("Wc");
            comboBoxCloudDescription.Items.Add("Dusche");
            comboBoxCloudDescription.Items.Add("Reduit");
            comboBoxCloudDescription.Items.Add("Küche");
            comboBoxCloudDescription.Items.Add("Wohnen OL");
            comboBoxCloudDescription.Items.Add("Wohnen OR");
            comboBoxCloudDescription.Items.Add("Wohnen ML");
            comboBoxCloudDescription.Items.Add("Wohnen MR");
            comboBoxCloudDescription.Items.Add("Wohnen UL");
            comboBoxCloudDescription.Items.Add("Wohnen UR");
        }

        private void AddComboBoxConfig()
        {
            // Each entry pairs a display label with the form fields to send. Keys come from
            // DeviceConfig names through ToString, and values are strings.
            comboBoxConfig.Items.Add(new ComboBoxConfigItem
            {
                Text =  "Disable relay 2",
                Content = new[]
                {
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.CONFIGRELAIS_LOCAL1.ToString(), "0"),
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.CONFIGRELAIS_CENTRAL1.ToString(), "0"),
                },
            });
            // Set after the first item is added, so the first entry is selected by default.
            comboBoxConfig.SelectedIndex = 0;
            
            comboBoxConfig.Items.Add(new ComboBoxConfigItem
            {
                Text = "Disable Director",
                Content = new[]
                {
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.DIRECTORLOCAL.ToString(), "0"),
                },
            });

            comboBoxConfig.Items.Add(new ComboBoxConfigItem
            {
                Text = "Disable relay 2 and disable Director",
                Content = new[]
                {
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.CONFIGRELAIS_LOCAL1.ToString(), "0"),
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.CONFIGRELAIS_CENTRAL1.ToString(), "0"),
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.DIRECTORLOCAL.ToString(), "0"),
                },
            });

            comboBoxConfig.Items.Add(new ComboBoxConfigItem
            {
                Text = "Disable relay 2 and set pwm to 1",
                Content = new[]
                {
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.CONFIGRELAIS_LOCAL1.ToString(), "0"),
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.CONFIGRELAIS_CENTRAL1.ToString(), "0"),
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.DIRECTORPWM.ToString(), "1"),
                },
            });

            comboBoxConfig.Items.Add(new ComboBoxConfigItem
            {
                Text = "Set pwm to 1 and color orient red",
                Content = new[]
                {
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.DIRECTORPWM.ToString(), "1"),
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.COLORORIENT.ToString(), "1"),
                },
            });

            comboBoxConfig.Items.Add(new ComboBoxConfigItem
            {
                Text = "Set pwm to 15",
                Content = new[]
                {
                    new KeyValuePair<string, string>(CelloConfigurator.DeviceConfig.DIRECTORPWM.ToString(), "15"),
                },
            });
        }

        private void buttonCelloConfigSendConfig_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonCelloConfigSendConfig.BackColor = System.Drawing.Color.Red;
                return;
            }
            var item = (ComboBoxConfigItem)comboBoxConfig.SelectedItem;
            if (item == null || string.IsNullOrWhiteSpace(item.Text))
            {
                buttonCelloConfigSendConfig.BackColor = System.Drawing.Color.Red;
                return;
            }
            _configState = ConfigState.SendConfig;
            // FormUrlEncodedContent encodes the pairs as key=value joined by &. For "Disable relay
            // 2" that gives the two relay keys, each with value 0.
            var sendConfigContent = new FormUrlEncodedContent(item.Content);
            // Runs on the UI thread, unlike Configure, so the SendConfig state is overwritten
            // before UpdateUI can show it. No DisconnectWlanEvent follows.
            _configState = MainForm.CelloConfigurator.SendDeviceConfigToCello(sendConfigContent) ? ConfigState.EndConfig : ConfigState.ErrorConfig;
        }

        /// <summary>
        /// ToString returns Text, and that is what the combo box displays for the entry.
        /// </summary>
        private class ComboBoxConfigItem
        {
            public string Text { get; set; }
            public IEnumerable<KeyValuePair<string, string>> Content { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }

        private void buttonDeleteWlan_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonDeleteWlan.BackColor = System.Drawing.Color.Red;
                return;
            }
            _configState = ConfigState.SendConfig;
            // Synchronous on the UI thread. It uses the same configurator call as Configure Wlan,
            // but with blank credentials, and raises DisconnectWlanEvent only on success.
            if (MainForm.CelloConfigurator.SendWlanConfigToCello("", "", true))
            {
                _configState = ConfigState.EndConfig;
                DisconnectWlanEvent?.Invoke(this, new EventArgs());
            }
            else
            {
                _configState = ConfigState.ErrorConfig;
            }
        }

        private void buttonConfigureWlan_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonConfigureWlan.BackColor = System.Drawing.Color.Red;
                return;
            }
            _configState = ConfigState.SendConfig;
            // Sends the shared AP credentials with the third argument true, where SendConfig
            // passes false. The state ends as EndConfig or ErrorConfig from this one call.
            if (MainForm.CelloConfigurator.SendWlanConfigToCello(MainForm.CelloConfigurator.ApSSID, MainForm.CelloConfigurator.ApPassword, true))
            {
                _configState = ConfigState.EndConfig;
                DisconnectWlanEvent?.Invoke(this, new EventArgs());
            }
            else
            {
                _configState = ConfigState.ErrorConfig;
            }
        }

        /// <summary>
        /// None shows the device status. EndConfig and ErrorConfig are cleared by UpdateUI's
        /// counter. Update blocks all commands. UpdateError stays until overwritten.
        /// </summary>
        public enum ConfigState
        {
            None,
            SendConfig,
            ErrorConfig,
            EndConfig,
            FactoryReset,
            Update,
            UpdateError
        }

        private void buttonNonEcoMode_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonNonEcoMode.BackColor = System.Drawing.Color.Red;
                return;
            }
            _configState = ConfigState.SendConfig;
            // The reboot is sent only if the DIRECTORECOMODE=1 setting succeeded (&&), and both
            // must succeed for EndConfig.
            if (MainForm.CelloConfigurator.SendDeviceConfigToCello(CelloConfigurator.DeviceConfig.DIRECTORECOMODE, "1") && MainForm.CelloConfigurator.SendRebootToCello())
            {
                _configState = ConfigState.EndConfig;
                DisconnectWlanEvent?.Invoke(this, new EventArgs());
            }
            else
            {
                _configState = ConfigState.ErrorConfig;
            }
        }

        private void buttonReboot_Click(object sender, EventArgs e)
        {
            if (CelloConfig == null || !CelloConfig.IsConnected || _configState == ConfigState.Update)
            {
                buttonReboot.BackColor = System.Drawing.Color.Red;
                return;
            }
            _configState = ConfigState.SendConfig;
            // Synchronous. Success gives EndConfig and a WLAN disconnect request, and failure
            // gives ErrorConfig.
            if (MainForm.CelloConfigurator.SendRebootToCello())
            {
                _configState = ConfigState.EndConfig;
                DisconnectWlanEvent?.Invoke(this, new EventArgs());
            }
            else
            {
                _configState = ConfigState.ErrorConfig;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), not from the
            // finalizer, then lets the base class release the control.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelCelloName = new System.Windows.Forms.Label();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonConfigure = new System.Windows.Forms.Button();
            this.labelSignalQuality = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonCelloConfigFactoryReset = new System.Windows.Forms.Button();
            this.labelHasConnected = new System.Windows.Forms.Label();
            this.buttonUploadFirmware = new System.Windows.Forms.Button();
            this.comboBoxCloudDescription = new System.Windows.Forms.ComboBox();
            this.buttonDeleteWlan = new System.Windows.Forms.Button();
            this.buttonConfigureWlan = new System.Windows.Forms.Button();
            this.comboBoxConfig = new System.Windows.Forms.ComboBox();
            this.buttonCelloConfigSendConfig = new System.Windows.Forms.Button();
            this.buttonNonEcoMode = new System.Windows.Forms.Button();
            this.buttonReboot = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCelloName
            // 
            this.labelCelloName.AutoSize = true;
            this.labelCelloName.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.labelCelloName.Location = new System.Drawing.Point(3, 23);
            this.labelCelloName.Name = "labelCelloName";
            this.labelCelloName.Size = new System.Drawing.Size(109, 22);
            this.labelCelloName.TabIndex = 0;
            this.labelCelloName.Text = "Cello Name";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(297, 11);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(87, 34);
            this.buttonConnect.TabIndex = 2;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonConfigure
            // 
            this.buttonConfigure.Location = new System.Drawing.Point(642, 12);
            this.buttonConfigure.Name = "buttonConfigure";
            this.buttonConfigure.Size = new System.Drawing.Size(91, 34);
            this.buttonConfigure.TabIndex = 2;
            this.buttonConfigure.Text = "Configure";
            this.buttonConfigure.UseVisualStyleBackColor = true;
            this.buttonConfigure.Click += new System.EventHandler(this.buttonConfigure_Click);
            // 
            // labelSignalQuality
            // 
            this.labelSignalQuality.AutoSize = true;
            this.labelSignalQuality.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.labelSignalQuality.Location = new System.Drawing.Point(198, 21);
            this.labelSignalQuality.Name = "labelSignalQuality";
            this.labelSignalQuality.Size = new System.Drawing.Size(79, 18);
            this.labelSignalQuality.TabIndex = 3;
            this.labelSignalQuality.Text = "SigQuality";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(495, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Cloud Description";
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.ForeColor = System.Drawing.Color.Red;
            this.labelStatus.Location = new System.Drawing.Point(388, 22);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(78, 13);
            this.labelStatus.TabIndex = 6;
            this.labelStatus.Text = "Not connected";
            // 
            // buttonCelloConfigFactoryReset
            // 
            this.buttonCelloConfigFactoryReset.ForeColor = System.Drawing.Color.Red;
            this.buttonCelloConfigFactoryReset.Location = new System.Drawing.Point(541, 59);
            this.buttonCelloConfigFactoryReset.Name = "buttonCelloConfigFactoryReset";
            this.buttonCelloConfigFactoryReset.Size = new System.Drawing.Size(91, 23);
            this.buttonCelloConfigFactoryReset.TabIndex = 7;
            this.buttonCelloConfigFactoryReset.Text = "Factory Reset";
            this.buttonCelloConfigFactoryReset.UseVisualStyleBackColor = true;
            this.buttonCelloConfigFactoryReset.Click += new System.EventHandler(this.buttonCelloConfigFactoryReset_Click);
            // 
            // labelHasConnected
            // 
            this.labelHasConnected.AutoSize = true;
            this.labelHasConnected.ForeColor = System.Drawing.Color.Green;
            this.labelHasConnected.Location = new System.Drawing.Point(4, 8);
            this.labelHasConnected.Name = "labelHasConnected";
            this.labelHasConnected.Size = new System.Drawing.Size(55, 13);
            this.labelHasConnected.TabIndex = 9;
            this.labelHasConnected.Text = "New Cello";
            // 
            // buttonUploadFirmware
            // 
            this.buttonUploadFirmware.Location = new System.Drawing.Point(432, 59);
            this.buttonUploadFirmware.Name = "buttonUploadFirmware";
            this.buttonUploadFirmware.Size = new System.Drawing.Size(103, 23);
            this.buttonUploadFirmware.TabIndex = 10;
            this.buttonUploadFirmware.Text = "Upload Firmware";
            this.buttonUploadFirmware.UseVisualStyleBackColor = true;
            this.buttonUploadFirmware.Click += new System.EventHandler(this.buttonUploadFirmware_Click);
            // 
            // comboBoxCloudDescription
            // 
            this.comboBoxCloudDescription.FormattingEnabled = true;
            this.comboBoxCloudDescription.Location = new System.Drawing.Point(498, 24);
            this.comboBoxCloudDescription.Name = "comboBoxCloudDescription";
            this.comboBoxCloudDescription.Size = new System.Drawing.Size(138, 21);
            this.comboBoxCloudDescription.TabIndex = 11;
            this.comboBoxCloudDescription.TextChanged += new System.EventHandler(this.comboBoxCloudDescription_TextChanged);
            // 
            // buttonDeleteWlan
            // 
            this.buttonDeleteWlan.Location = new System.Drawing.Point(351, 59);
            this.buttonDeleteWlan.Name = "buttonDeleteWlan";
            this.buttonDeleteWlan.Size = new System.Drawing.Size(75, 23);
            this.buttonDeleteWlan.TabIndex = 12;
            this.buttonDeleteWlan.Text = "Delete Wlan";
            this.buttonDeleteWlan.UseVisualStyleBackColor = true;
            this.buttonDeleteWlan.Click += new System.EventHandler(this.buttonDeleteWlan_Click);
            // 
            // buttonConfigureWlan
            // 
            this.buttonConfigureWlan.Location = new System.Drawing.Point(642, 54);
            this.buttonConfigureWlan.Name = "buttonConfigureWlan";
            this.buttonConfigureWlan.Size = new System.Drawing.Size(90, 32);
            this.buttonConfigureWlan.TabIndex = 14;
            this.buttonConfigureWlan.Text = "Configure Wlan";
            this.buttonConfigureWlan.UseVisualStyleBackColor = true;
            this.buttonConfigureWlan.Click += new System.EventHandler(this.buttonConfigureWlan_Click);
            // 
            // comboBoxConfig
            // 
            this.comboBoxConfig.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.comboBoxConfig.FormattingEnabled = true;
            this.comboBoxConfig.Location = new System.Drawing.Point(7, 59);
            this.comboBoxConfig.Name = "comboBoxConfig";
            this.comboBoxConfig.Size = new System.Drawing.Size(166, 21);
            this.comboBoxConfig.TabIndex = 17;
            // 
            // buttonCelloConfigSendConfig
            // 
            this.buttonCelloConfigSendConfig.Location = new System.Drawing.Point(179, 59);
            this.buttonCelloConfigSendConfig.Name = "buttonCelloConfigSendConfig";
            this.buttonCelloConfigSendConfig.Size = new System.Drawing.Size(96, 23);
            this.buttonCelloConfigSendConfig.TabIndex = 18;
            this.buttonCelloConfigSendConfig.Text = "Send Config";
            this.buttonCelloConfigSendConfig.UseVisualStyleBackColor = true;
            this.buttonCelloConfigSendConfig.Click += new System.EventHandler(this.buttonCelloConfigSendConfig_Click);
            // 
            // buttonNonEcoMode
            // 
            this.buttonNonEcoMode.Location = new System.Drawing.Point(281, 59);
            this.buttonNonEcoMode.Name = "buttonNonEcoMode";
            this.buttonNonEcoMode.Size = new System.Drawing.Size(64, 23);
            this.buttonNonEcoMode.TabIndex = 19;
            this.buttonNonEcoMode.Text = "non eco";
            this.buttonNonEcoMode.UseVisualStyleBackColor = true;
            this.buttonNonEcoMode.Click += new System.EventHandler(this.buttonNonEcoMode_Click);
            // 
            // buttonReboot
            // 
            this.buttonReboot.Location = new System.Drawing.Point(179, 89);
            this.buttonReboot.Name = "buttonReboot";
            this.buttonReboot.Size = new System.Drawing.Size(75, 23);
            this.buttonReboot.TabIndex = 20;
            this.buttonReboot.Text = "Reboot";
            this.buttonReboot.UseVisualStyleBackColor = true;
            this.buttonReboot.Click += new System.EventHandler(this.buttonReboot_Click);
            // 
            // CelloConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.buttonReboot);
            this.Controls.Add(this.buttonNonEcoMode);
            this.Controls.Add(this.buttonCelloConfigSendConfig);
            this.Controls.Add(this.comboBoxConfig);
            this.Controls.Add(this.buttonConfigureWlan);
            this.Controls.Add(this.buttonDeleteWlan);
            this.Controls.Add(this.comboBoxCloudDescription);
            this.Controls.Add(this.buttonUploadFirmware);
            this.Controls.Add(this.labelHasConnected);
            this.Controls.Add(this.buttonCelloConfigFactoryReset);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labelSignalQuality);
            this.Controls.Add(this.buttonConfigure);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.labelCelloName);
            this.Name = "CelloConfigControl";
            this.Size = new System.Drawing.Size(772, 121);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
