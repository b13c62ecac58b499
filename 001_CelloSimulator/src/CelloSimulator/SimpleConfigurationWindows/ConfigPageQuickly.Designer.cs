using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CelloSimulator.SimpleConfigurationWindows
{
    partial class ConfigPageQuickly
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.altaVioButtonBack = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.ButtonAbort = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.ButtonNext = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.blackComboBoxQuickConfig = new System.Windows.Forms.ComboBox();
            this.textBoxSettingName = new System.Windows.Forms.TextBox();
            this.altaVioButtonSaveSettingChanges = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.altaVioButtonReloadOldSettings = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.labelSettingsPath = new System.Windows.Forms.Label();
            this.dataGridViewConfig = new System.Windows.Forms.DataGridView();
            this.Text = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OldData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NewData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.altaVioButtonSaveSettingAll = new InterfacesAndClasses2.Controls.AltaVioButton();
            this.celloInfoControl1 = new CelloSimulator.CelloInfoControl();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // altaVioButtonBack
            // 
            this.altaVioButtonBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.altaVioButtonBack.Color = System.Drawing.Color.Green;
            this.altaVioButtonBack.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altaVioButtonBack.Image = null;
            this.altaVioButtonBack.Location = new System.Drawing.Point(201, 713);
            this.altaVioButtonBack.Name = "altaVioButtonBack";
            this.altaVioButtonBack.PressColor = System.Drawing.Color.Empty;
            this.altaVioButtonBack.PressTextColor = System.Drawing.Color.Empty;
            this.altaVioButtonBack.Size = new System.Drawing.Size(100, 61);
            this.altaVioButtonBack.Symbol = null;
            this.altaVioButtonBack.TabIndex = 2;
            this.altaVioButtonBack.Text = "Zurück";
            this.altaVioButtonBack.TextColor = System.Drawing.Color.White;
            this.altaVioButtonBack.Click += new System.EventHandler(this.altaVioButtonBack_Click);
            // 
            // ButtonAbort
            // 
            this.ButtonAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonAbort.BackColor = System.Drawing.Color.Black;
            this.ButtonAbort.Color = System.Drawing.Color.Red;
            this.ButtonAbort.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonAbort.Image = null;
            this.ButtonAbort.Location = new System.Drawing.Point(352, 713);
            this.ButtonAbort.Name = "ButtonAbort";
            this.ButtonAbort.PressColor = System.Drawing.Color.Empty;
            this.ButtonAbort.PressTextColor = System.Drawing.Color.Empty;
            this.ButtonAbort.Size = new System.Drawing.Size(100, 61);
            this.ButtonAbort.Symbol = null;
            this.ButtonAbort.TabIndex = 3;
            this.ButtonAbort.Text = "Neu Starten";
            this.ButtonAbort.TextColor = System.Drawing.Color.White;
            this.ButtonAbort.Click += new System.EventHandler(this.ButtonAbort_Click);
            // 
            // ButtonNext
            // 
            this.ButtonNext.AllowDrop = true;
            this.ButtonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.ButtonNext.Color = System.Drawing.Color.Green;
            this.ButtonNext.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ButtonNext.Image = null;
            this.ButtonNext.Location = new System.Drawing.Point(501, 713);
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.PressColor = System.Drawing.Color.Empty;
            this.ButtonNext.PressTextColor = System.Drawing.Color.Empty;
            this.ButtonNext.Size = new System.Drawing.Size(100, 61);
            this.ButtonNext.Symbol = null;
            this.ButtonNext.TabIndex = 1;
            this.ButtonNext.Text = "Weiter";
            this.ButtonNext.TextColor = System.Drawing.Color.White;
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // blackComboBoxQuickConfig
            // 
            this.blackComboBoxQuickConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.blackComboBoxQuickConfig.BackColor = System.Drawing.Color.Black;
            this.blackComboBoxQuickConfig.DropDownHeight = 300;
            this.blackComboBoxQuickConfig.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.blackComboBoxQuickConfig.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.blackComboBoxQuickConfig.Font = new System.Drawing.Font("Roboto", 16F);
            this.blackComboBoxQuickConfig.ForeColor = System.Drawing.Color.White;
            this.blackComboBoxQuickConfig.FormattingEnabled = true;
            this.blackComboBoxQuickConfig.IntegralHeight = false;
            this.blackComboBoxQuickConfig.Location = new System.Drawing.Point(201, 136);
            this.blackComboBoxQuickConfig.Name = "blackComboBoxQuickConfig";
            this.blackComboBoxQuickConfig.Size = new System.Drawing.Size(400, 36);
            this.blackComboBoxQuickConfig.TabIndex = 20;
            this.blackComboBoxQuickConfig.SelectedIndexChanged += new System.EventHandler(this.blackComboBoxQuickConfig_SelectedIndexChanged);
            // 
            // textBoxSettingName
            // 
            this.textBoxSettingName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.textBoxSettingName.BackColor = System.Drawing.Color.Black;
            this.textBoxSettingName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxSettingName.Font = new System.Drawing.Font("Roboto", 12F);
            this.textBoxSettingName.ForeColor = System.Drawing.Color.White;
            this.textBoxSettingName.Location = new System.Drawing.Point(201, 608);
            this.textBoxSettingName.Name = "textBoxSettingName";
            this.textBoxSettingName.Size = new System.Drawing.Size(402, 29);
            this.textBoxSettingName.TabIndex = 21;
            // 
            // altaVioButtonSaveSettingChanges
            // 
            this.altaVioButtonSaveSettingChanges.AllowDrop = true;
            this.altaVioButtonSaveSettingChanges.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.altaVioButtonSaveSettingChanges.Color = System.Drawing.Color.Green;
            this.altaVioButtonSaveSettingChanges.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altaVioButtonSaveSettingChanges.Image = null;
            this.altaVioButtonSaveSettingChanges.Location = new System.Drawing.Point(201, 656);
            this.altaVioButtonSaveSettingChanges.Name = "altaVioButtonSaveSettingChanges";
            this.altaVioButtonSaveSettingChanges.PressColor = System.Drawing.Color.Empty;
            this.altaVioButtonSaveSettingChanges.PressTextColor = System.Drawing.Color.Empty;
            this.altaVioButtonSaveSettingChanges.Size = new System.Drawing.Size(207, 25);
            this.altaVioButtonSaveSettingChanges.Symbol = null;
            this.altaVioButtonSaveSettingChanges.TabIndex = 1;
            this.altaVioButtonSaveSettingChanges.Text = "Speichern nur Änderungen";
            this.altaVioButtonSaveSettingChanges.TextColor = System.Drawing.Color.White;
            this.altaVioButtonSaveSettingChanges.Click += new System.EventHandler(this.altaVioButtonSaveSettingChanges_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Gold;
            this.label3.Location = new System.Drawing.Point(197, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(170, 21);
            this.label3.TabIndex = 22;
            this.label3.Text = "Einstellung auswählen";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Gold;
            this.label1.Location = new System.Drawing.Point(197, 584);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(245, 21);
            this.label1.TabIndex = 23;
            this.label1.Text = "Einstellung speichern mit Namen";
            // 
            // altaVioButtonReloadOldSettings
            // 
            this.altaVioButtonReloadOldSettings.AllowDrop = true;
            this.altaVioButtonReloadOldSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.altaVioButtonReloadOldSettings.Color = System.Drawing.Color.OrangeRed;
            this.altaVioButtonReloadOldSettings.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altaVioButtonReloadOldSettings.Image = null;
            this.altaVioButtonReloadOldSettings.Location = new System.Drawing.Point(387, 112);
            this.altaVioButtonReloadOldSettings.Name = "altaVioButtonReloadOldSettings";
            this.altaVioButtonReloadOldSettings.PressColor = System.Drawing.Color.Empty;
            this.altaVioButtonReloadOldSettings.PressTextColor = System.Drawing.Color.Empty;
            this.altaVioButtonReloadOldSettings.Size = new System.Drawing.Size(100, 21);
            this.altaVioButtonReloadOldSettings.Symbol = null;
            this.altaVioButtonReloadOldSettings.TabIndex = 24;
            this.altaVioButtonReloadOldSettings.Text = "Rückgängig";
            this.altaVioButtonReloadOldSettings.TextColor = System.Drawing.Color.White;
            this.altaVioButtonReloadOldSettings.Click += new System.EventHandler(this.altaVioButtonReloadOldSettings_Click);
            // 
            // labelSettingsPath
            // 
            this.labelSettingsPath.AutoSize = true;
            this.labelSettingsPath.Font = new System.Drawing.Font("Roboto", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSettingsPath.ForeColor = System.Drawing.Color.White;
            this.labelSettingsPath.Location = new System.Drawing.Point(198, 638);
            this.labelSettingsPath.Name = "labelSettingsPath";
            this.labelSettingsPath.Size = new System.Drawing.Size(72, 15);
            this.labelSettingsPath.TabIndex = 30;
            this.labelSettingsPath.Text = "SettingsPath";
            // 
            // dataGridViewConfig
            // 
            this.dataGridViewConfig.AllowUserToAddRows = false;
            this.dataGridViewConfig.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            this.dataGridViewConfig.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewConfig.BackgroundColor = System.Drawing.Color.Black;
            this.dataGridViewConfig.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewConfig.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewConfig.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewConfig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Text,
            this.OldData,
            this.NewData});
            this.dataGridViewConfig.Location = new System.Drawing.Point(201, 178);
            this.dataGridViewConfig.Name = "dataGridViewConfig";
            this.dataGridViewConfig.ReadOnly = true;
            this.dataGridViewConfig.RowHeadersVisible = false;
            this.dataGridViewConfig.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.Black;
            this.dataGridViewConfig.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.dataGridViewConfig.RowTemplate.ReadOnly = true;
            this.dataGridViewConfig.Size = new System.Drawing.Size(402, 403);
            this.dataGridViewConfig.TabIndex = 32;
            // 
            // Text
            // 
            this.Text.HeaderText = "Konfig";
            this.Text.Name = "Text";
            this.Text.ReadOnly = true;
            this.Text.Width = 200;
            // 
            // OldData
            // 
            this.OldData.HeaderText = "Alter Wert";
            this.OldData.Name = "OldData";
            this.OldData.ReadOnly = true;
            // 
            // NewData
            // 
            this.NewData.HeaderText = "Neuer Wert";
            this.NewData.Name = "NewData";
            this.NewData.ReadOnly = true;
            // 
            // altaVioButtonSaveSettingAll
            // 
            this.altaVioButtonSaveSettingAll.AllowDrop = true;
            this.altaVioButtonSaveSettingAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.altaVioButtonSaveSettingAll.Color = System.Drawing.Color.Green;
            this.altaVioButtonSaveSettingAll.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.altaVioButtonSaveSettingAll.Image = null;
            this.altaVioButtonSaveSettingAll.Location = new System.Drawing.Point(440, 656);
            this.altaVioButtonSaveSettingAll.Name = "altaVioButtonSaveSettingAll";
            this.altaVioButtonSaveSettingAll.PressColor = System.Drawing.Color.Empty;
            this.altaVioButtonSaveSettingAll.PressTextColor = System.Drawing.Color.Empty;
            this.altaVioButtonSaveSettingAll.Size = new System.Drawing.Size(163, 25);
            this.altaVioButtonSaveSettingAll.Symbol = null;
            this.altaVioButtonSaveSettingAll.TabIndex = 1;
            this.altaVioButtonSaveSettingAll.Text = "Speichern alle Werte";
            this.altaVioButtonSaveSettingAll.TextColor = System.Drawing.Color.White;
            this.altaVioButtonSaveSettingAll.Click += new System.EventHandler(this.altaVioButtonSaveSettingAll_Click);
            // 
            // celloInfoControl1
            // 
            this.celloInfoControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.celloInfoControl1.BackColor = System.Drawing.Color.Black;
            this.celloInfoControl1.Font = new System.Drawing.Font("Roboto", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.celloInfoControl1.ForeColor = System.Drawing.Color.White;
            this.celloInfoControl1.Location = new System.Drawing.Point(201, -3);
            this.celloInfoControl1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.celloInfoControl1.Name = "celloInfoControl1";
            this.celloInfoControl1.Size = new System.Drawing.Size(402, 122);
            this.celloInfoControl1.TabIndex = 18;
            this.celloInfoControl1.TabStop = false;
            this.celloInfoControl1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.celloInfoControl1_MouseDoubleClick);
            // 
            // ConfigPageQuickly
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.Controls.Add(this.dataGridViewConfig);
            this.Controls.Add(this.labelSettingsPath);
            this.Controls.Add(this.altaVioButtonReloadOldSettings);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxSettingName);
            this.Controls.Add(this.blackComboBoxQuickConfig);
            this.Controls.Add(this.celloInfoControl1);
            this.Controls.Add(this.altaVioButtonBack);
            this.Controls.Add(this.ButtonAbort);
            this.Controls.Add(this.altaVioButtonSaveSettingAll);
            this.Controls.Add(this.altaVioButtonSaveSettingChanges);
            this.Controls.Add(this.ButtonNext);
            this.Name = "ConfigPageQuickly"; 
            this.Size = new System.Drawing.Size(800, 821); 
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewConfig)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private InterfacesAndClasses2.Controls.AltaVioButton ButtonAbort;
        private InterfacesAndClasses2.Controls.AltaVioButton ButtonNext;
        private InterfacesAndClasses2.Controls.AltaVioButton altaVioButtonBack;
        private CelloInfoControl celloInfoControl1;
        private System.Windows.Forms.ComboBox blackComboBoxQuickConfig;
        private System.Windows.Forms.TextBox textBoxSettingName;
        private InterfacesAndClasses2.Controls.AltaVioButton altaVioButtonSaveSettingChanges;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private InterfacesAndClasses2.Controls.AltaVioButton altaVioButtonReloadOldSettings;
        private System.Windows.Forms.Label labelSettingsPath;
        private System.Windows.Forms.DataGridView dataGridViewConfig;
        private DataGridViewTextBoxColumn Text;
        private DataGridViewTextBoxColumn OldData;
        private DataGridViewTextBoxColumn NewData;
        private InterfacesAndClasses2.Controls.AltaVioButton altaVioButtonSaveSettingAll;
    }
}
