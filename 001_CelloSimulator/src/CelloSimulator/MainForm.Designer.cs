namespace CelloSimulator
{
    partial class MainForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanelTop = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.labelInterval = new System.Windows.Forms.Label();
            this.numericUpDownInterval = new System.Windows.Forms.NumericUpDown();
            this.labelPayload = new System.Windows.Forms.Label();
            this.numericUpDownPayload = new System.Windows.Forms.NumericUpDown();
            this.checkBoxDisableAnimation = new System.Windows.Forms.CheckBox();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonDebugInfo = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageCellos = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelCellos = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageWlan = new System.Windows.Forms.TabPage();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.flowLayoutPanelCelloConfig = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxAutoUpdate = new System.Windows.Forms.CheckBox();
            this.listBoxConsole = new System.Windows.Forms.ListBox();
            this.timerUpdateUI = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPayload)).BeginInit();
            this.flowLayoutPanelTop.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageCellos.SuspendLayout();
            this.tabPageWlan.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanelTop
            // 
            this.flowLayoutPanelTop.AutoSize = true;
            this.flowLayoutPanelTop.Controls.Add(this.buttonSearch);
            this.flowLayoutPanelTop.Controls.Add(this.labelInterval);
            this.flowLayoutPanelTop.Controls.Add(this.numericUpDownInterval);
            this.flowLayoutPanelTop.Controls.Add(this.labelPayload);
            this.flowLayoutPanelTop.Controls.Add(this.numericUpDownPayload);
            this.flowLayoutPanelTop.Controls.Add(this.checkBoxDisableAnimation);
            this.flowLayoutPanelTop.Controls.Add(this.buttonReset);
            this.flowLayoutPanelTop.Controls.Add(this.buttonDebugInfo);
            this.flowLayoutPanelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.flowLayoutPanelTop.Name = "flowLayoutPanelTop";
            // 
            // buttonSearch
            // 
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(90, 23);
            this.buttonSearch.Text = "Search Cellos";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.labelInterval.Text = "Interval [ms]";
            // 
            // numericUpDownInterval
            // 
            this.numericUpDownInterval.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numericUpDownInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownInterval.Name = "numericUpDownInterval";
            this.numericUpDownInterval.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownInterval.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.numericUpDownInterval.ValueChanged += new System.EventHandler(this.numericUpDownInterval_ValueChanged);
            // 
            // labelPayload
            // 
            this.labelPayload.AutoSize = true;
            this.labelPayload.Name = "labelPayload";
            this.labelPayload.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.labelPayload.Text = "Payload size";
            // 
            // numericUpDownPayload
            // 
            this.numericUpDownPayload.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.numericUpDownPayload.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownPayload.Name = "numericUpDownPayload";
            this.numericUpDownPayload.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownPayload.Value = new decimal(new int[] { 2, 0, 0, 0 });
            this.numericUpDownPayload.ValueChanged += new System.EventHandler(this.numericUpDownPayload_ValueChanged);
            // 
            // checkBoxDisableAnimation
            // 
            this.checkBoxDisableAnimation.AutoSize = true;
            this.checkBoxDisableAnimation.Name = "checkBoxDisableAnimation";
            this.checkBoxDisableAnimation.Text = "Disable animation";
            this.checkBoxDisableAnimation.CheckedChanged += new System.EventHandler(this.checkBoxDisableAnimation_CheckedChanged);
            // 
            // buttonReset
            // 
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.Text = "Reset all";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonDebugInfo
            // 
            this.buttonDebugInfo.Name = "buttonDebugInfo";
            this.buttonDebugInfo.Size = new System.Drawing.Size(75, 23);
            this.buttonDebugInfo.Text = "Debug info";
            this.buttonDebugInfo.Click += new System.EventHandler(this.buttonDebugInfo_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageCellos);
            this.tabControl.Controls.Add(this.tabPageWlan);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Name = "tabControl";
            // 
            // tabPageCellos
            // 
            this.tabPageCellos.Controls.Add(this.flowLayoutPanelCellos);
            this.tabPageCellos.Name = "tabPageCellos";
            this.tabPageCellos.Text = "Cellos (UDP)";
            // 
            // flowLayoutPanelCellos
            // 
            this.flowLayoutPanelCellos.AutoScroll = true;
            this.flowLayoutPanelCellos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelCellos.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelCellos.Name = "flowLayoutPanelCellos";
            this.flowLayoutPanelCellos.WrapContents = false;
            // 
            // tabPageWlan
            // 
            this.tabPageWlan.Controls.Add(this.webBrowser);
            this.tabPageWlan.Controls.Add(this.flowLayoutPanelCelloConfig);
            this.tabPageWlan.Name = "tabPageWlan";
            this.tabPageWlan.Text = "Cello configuration (WLAN)";
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            // 
            // flowLayoutPanelCelloConfig
            // 
            this.flowLayoutPanelCelloConfig.AutoScroll = true;
            this.flowLayoutPanelCelloConfig.Controls.Add(this.checkBoxAutoUpdate);
            this.flowLayoutPanelCelloConfig.Dock = System.Windows.Forms.DockStyle.Left;
            this.flowLayoutPanelCelloConfig.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelCelloConfig.Name = "flowLayoutPanelCelloConfig";
            this.flowLayoutPanelCelloConfig.Size = new System.Drawing.Size(800, 100);
            this.flowLayoutPanelCelloConfig.WrapContents = false;
            // 
            // checkBoxAutoUpdate
            // 
            this.checkBoxAutoUpdate.AutoSize = true;
            this.checkBoxAutoUpdate.Name = "checkBoxAutoUpdate";
            this.checkBoxAutoUpdate.Text = "Upload firmware automatically when connected";
            // 
            // listBoxConsole
            // 
            this.listBoxConsole.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listBoxConsole.HorizontalScrollbar = true;
            this.listBoxConsole.Name = "listBoxConsole";
            this.listBoxConsole.Size = new System.Drawing.Size(1460, 160);
            // 
            // timerUpdateUI
            // 
            this.timerUpdateUI.Interval = 200;
            this.timerUpdateUI.Tick += new System.EventHandler(this.timerUpdateUI_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1490, 700);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.listBoxConsole);
            this.Controls.Add(this.flowLayoutPanelTop);
            this.Name = "MainForm";
            this.Text = "Cello Simulator";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPayload)).EndInit();
            this.flowLayoutPanelTop.ResumeLayout(false);
            this.flowLayoutPanelTop.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPageCellos.ResumeLayout(false);
            this.tabPageWlan.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelTop;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.Label labelInterval;
        private System.Windows.Forms.NumericUpDown numericUpDownInterval;
        private System.Windows.Forms.Label labelPayload;
        private System.Windows.Forms.NumericUpDown numericUpDownPayload;
        private System.Windows.Forms.CheckBox checkBoxDisableAnimation;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonDebugInfo;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageCellos;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCellos;
        private System.Windows.Forms.TabPage tabPageWlan;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelCelloConfig;
        private System.Windows.Forms.CheckBox checkBoxAutoUpdate;
        private System.Windows.Forms.ListBox listBoxConsole;
        private System.Windows.Forms.Timer timerUpdateUI;
    }
}
