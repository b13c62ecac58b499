namespace CelloSimulator.SimpleConfigurationWindows
{
    partial class FirmwareUpdatePage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelState = new System.Windows.Forms.Label();
            this.comboBoxCelloFirmware = new System.Windows.Forms.ComboBox();
            this.ButtonAbort = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.labelSoftwareVersion = new System.Windows.Forms.Label();
            this.ButtonNext = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.ButtonBack = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.checkBoxUseTheOldUploader = new System.Windows.Forms.CheckBox();
            this.labelFirmwarePath = new System.Windows.Forms.Label();
            this.labelStateDescription = new System.Windows.Forms.Label();
            this.celloInfoControl = new CelloInfoControl();
            this.SuspendLayout();
            // 
            // labelState
            // 
            this.labelState.Font = new System.Drawing.Font("Roboto", 26F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelState.Location = new System.Drawing.Point(0, 383);
            this.labelState.Name = "labelState";
            this.labelState.Size = new System.Drawing.Size(800, 44);
            this.labelState.TabIndex = 22;
            this.labelState.Text = "STATE";
            this.labelState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // comboBoxCelloFirmware
            // 
            this.comboBoxCelloFirmware.AccessibleDescription = "S";
            this.comboBoxCelloFirmware.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxCelloFirmware.BackColor = System.Drawing.Color.Black;
            this.comboBoxCelloFirmware.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCelloFirmware.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBoxCelloFirmware.Font = new System.Drawing.Font("Roboto", 16F);
            this.comboBoxCelloFirmware.ForeColor = System.Drawing.Color.White;
            this.comboBoxCelloFirmware.FormattingEnabled = true;
            this.comboBoxCelloFirmware.Location = new System.Drawing.Point(198, 231);
            this.comboBoxCelloFirmware.MaxDropDownItems = 4;
            this.comboBoxCelloFirmware.Name = "comboBoxCelloFirmware";
            this.comboBoxCelloFirmware.Size = new System.Drawing.Size(401, 36);
            this.comboBoxCelloFirmware.TabIndex = 23;
            this.comboBoxCelloFirmware.SelectedIndexChanged += new System.EventHandler(this.comboBoxCelloFirmware_SelectedIndexChanged);
            // 
            // ButtonAbort
            // 
            this.ButtonAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonAbort.BackColor = System.Drawing.Color.Black;
            this.ButtonAbort.Color = System.Drawing.Color.Red;
            this.ButtonAbort.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAbort.Image = null;
            this.ButtonAbort.Location = new System.Drawing.Point(335, 296);
            this.ButtonAbort.Name = "ButtonAbort";
            this.ButtonAbort.PressColor = System.Drawing.Color.Empty;
            this.ButtonAbort.PressTextColor = System.Drawing.Color.Empty;
            this.ButtonAbort.Size = new System.Drawing.Size(100, 61);
            this.ButtonAbort.Symbol = null;
            this.ButtonAbort.TabIndex = 26;
            this.ButtonAbort.Text = "Neu Starten";
            this.ButtonAbort.TextColor = System.Drawing.Color.White;
            this.ButtonAbort.Click += new System.EventHandler(this.ButtonAbort_Click);
            // 
            // labelSoftwareVersion
            // 
            this.labelSoftwareVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSoftwareVersion.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelSoftwareVersion.Font = new System.Drawing.Font("Roboto", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSoftwareVersion.ForeColor = System.Drawing.Color.Gold;
            this.labelSoftwareVersion.Location = new System.Drawing.Point(6, 173);
            this.labelSoftwareVersion.Name = "labelSoftwareVersion";
            this.labelSoftwareVersion.Size = new System.Drawing.Size(794, 54);
            this.labelSoftwareVersion.TabIndex = 25;
            this.labelSoftwareVersion.Text = "Cello Software Version auswählen";
            this.labelSoftwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelSoftwareVersion.Click += new System.EventHandler(this.labelSoftwareVersion_Click);
            // 
            // ButtonNext
            // 
            this.ButtonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonNext.Color = System.Drawing.Color.Green;
            this.ButtonNext.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonNext.Image = null;
            this.ButtonNext.Location = new System.Drawing.Point(471, 296);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.PressColor = System.Drawing.Color.Empty;
            this.ButtonNext.PressTextColor = System.Drawing.Color.Empty;
            this.ButtonNext.Size = new System.Drawing.Size(128, 61);
            this.ButtonNext.Symbol = null;
            this.ButtonNext.TabIndex = 24;
            this.ButtonNext.Text = "Aktualisieren";
            this.ButtonNext.TextColor = System.Drawing.Color.White;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // ButtonBack
            // 
            this.ButtonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonBack.Color = System.Drawing.Color.Green;
            this.ButtonBack.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonBack.Image = null;
            this.ButtonBack.Location = new System.Drawing.Point(198, 296);
            this.ButtonBack.Name = "ButtonBack";
            this.ButtonBack.PressColor = System.Drawing.Color.Empty;
            this.ButtonBack.PressTextColor = System.Drawing.Color.Empty;
            this.ButtonBack.Size = new System.Drawing.Size(100, 61);
            this.ButtonBack.Symbol = null;
            this.ButtonBack.TabIndex = 27;
            this.ButtonBack.Text = "Zurück";
            this.ButtonBack.TextColor = System.Drawing.Color.White;
            this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
            // 
            // checkBoxUseTheOldUploader
            // 
            this.checkBoxUseTheOldUploader.AutoSize = true;
            this.checkBoxUseTheOldUploader.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.checkBoxUseTheOldUploader.Location = new System.Drawing.Point(198, 672);
            this.checkBoxUseTheOldUploader.Name = "checkBoxUseTheOldUploader";
            this.checkBoxUseTheOldUploader.Size = new System.Drawing.Size(238, 25);
            this.checkBoxUseTheOldUploader.TabIndex = 28;
            this.checkBoxUseTheOldUploader.Text = "Benutze alte upload Funktion";
            this.checkBoxUseTheOldUploader.UseVisualStyleBackColor = true;
            this.checkBoxUseTheOldUploader.Visible = false;
            this.checkBoxUseTheOldUploader.CheckedChanged += new System.EventHandler(this.checkBoxUseTheOldUploader_CheckedChanged);
            // 
            // labelFirmwarePath
            // 
            this.labelFirmwarePath.AutoSize = true;
            this.labelFirmwarePath.Font = new System.Drawing.Font("Roboto", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFirmwarePath.Location = new System.Drawing.Point(195, 270);
            this.labelFirmwarePath.Name = "labelFirmwarePath";
            this.labelFirmwarePath.Size = new System.Drawing.Size(77, 15);
            this.labelFirmwarePath.TabIndex = 29;
            this.labelFirmwarePath.Text = "FirmwarePath";
            // 
            // labelStateDescription
            // 
            this.labelStateDescription.Font = new System.Drawing.Font("Roboto", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStateDescription.Location = new System.Drawing.Point(0, 427);
            this.labelStateDescription.Name = "labelStateDescription";
            this.labelStateDescription.Size = new System.Drawing.Size(800, 44);
            this.labelStateDescription.TabIndex = 22;
            this.labelStateDescription.Text = "Desc";
            this.labelStateDescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // celloInfoControl
            // 
            this.celloInfoControl.BackColor = System.Drawing.Color.Black;
            this.celloInfoControl.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.celloInfoControl.ForeColor = System.Drawing.Color.White;
            this.celloInfoControl.Location = new System.Drawing.Point(198, 65);
            this.celloInfoControl.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
            this.celloInfoControl.Name = "celloInfoControl";
            this.celloInfoControl.Size = new System.Drawing.Size(401, 100);
            this.celloInfoControl.TabIndex = 21;
            // 
            // FirmwareUpdatePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 21F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.labelFirmwarePath);
            this.Controls.Add(this.checkBoxUseTheOldUploader);
            this.Controls.Add(this.ButtonBack);
            this.Controls.Add(this.comboBoxCelloFirmware);
            this.Controls.Add(this.ButtonAbort);
            this.Controls.Add(this.labelSoftwareVersion);
            this.Controls.Add(this.ButtonNext);
            this.Controls.Add(this.labelStateDescription);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.celloInfoControl);
            this.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "FirmwareUpdatePage";
            this.Size = new System.Drawing.Size(800, 800);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CelloInfoControl celloInfoControl;
        private System.Windows.Forms.Label labelState;
        private System.Windows.Forms.ComboBox comboBoxCelloFirmware;
        private InterfacesAndClasses2.Controls.AltaVioButton ButtonAbort;
        private System.Windows.Forms.Label labelSoftwareVersion;
        private InterfacesAndClasses2.Controls.AltaVioButton ButtonNext;
        private InterfacesAndClasses2.Controls.AltaVioButton ButtonBack;
        private System.Windows.Forms.CheckBox checkBoxUseTheOldUploader;
        private System.Windows.Forms.Label labelFirmwarePath;
        private System.Windows.Forms.Label labelStateDescription;
    }
}
