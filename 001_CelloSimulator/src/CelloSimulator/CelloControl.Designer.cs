namespace CelloSimulator
{
    partial class CelloControl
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.Label_Cello_Desc = new MainForm.LabelX();
            this.Label_Mac = new MainForm.LabelX();
            this.Label_IP = new MainForm.LabelX();
            this.Label_RSSI = new MainForm.LabelX();
            this.Label_Hardware = new MainForm.LabelX();
            this.Button_StressTest = new System.Windows.Forms.Button();
            this.button_Identify = new System.Windows.Forms.Button();
            this.Label_Latency_desc = new MainForm.LabelX();
            this.cartesianChart1 = new LiveCharts.WinForms.CartesianChart();
            this.Label_Send_Receive = new MainForm.LabelX();
            this.angularGauge1 = new LiveCharts.WinForms.AngularGauge();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 12;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 215F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.buttonUpdate, 11, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_Cello_Desc, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_Mac, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_IP, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_RSSI, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_Hardware, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.Button_StressTest, 10, 0);
            this.tableLayoutPanel1.Controls.Add(this.button_Identify, 9, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_Latency_desc, 8, 0);
            this.tableLayoutPanel1.Controls.Add(this.cartesianChart1, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.Label_Send_Receive, 7, 0);
            this.tableLayoutPanel1.Controls.Add(this.angularGauge1, 6, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5, 7, 0, 0);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1432, 67);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(1378, 10);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(51, 23);
            this.buttonUpdate.TabIndex = 13;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // Label_Cello_Desc
            // 
            this.Label_Cello_Desc.AutoSize = true;
            this.Label_Cello_Desc.Location = new System.Drawing.Point(8, 7);
            this.Label_Cello_Desc.Name = "Label_Cello_Desc";
            this.Label_Cello_Desc.Size = new System.Drawing.Size(32, 13);
            this.Label_Cello_Desc.TabIndex = 1;
            this.Label_Cello_Desc.Text = "Desc";
            // 
            // Label_Mac
            // 
            this.Label_Mac.AutoSize = true;
            this.Label_Mac.Location = new System.Drawing.Point(397, 7);
            this.Label_Mac.Name = "Label_Mac";
            this.Label_Mac.Size = new System.Drawing.Size(30, 13);
            this.Label_Mac.TabIndex = 2;
            this.Label_Mac.Text = "MAC";
            // 
            // Label_IP
            // 
            this.Label_IP.AutoSize = true;
            this.Label_IP.Location = new System.Drawing.Point(497, 7);
            this.Label_IP.Name = "Label_IP";
            this.Label_IP.Size = new System.Drawing.Size(17, 13);
            this.Label_IP.TabIndex = 3;
            this.Label_IP.Text = "IP";
            // 
            // Label_RSSI
            // 
            this.Label_RSSI.AutoSize = true;
            this.Label_RSSI.Location = new System.Drawing.Point(625, 7);
            this.Label_RSSI.Name = "Label_RSSI";
            this.Label_RSSI.Size = new System.Drawing.Size(32, 13);
            this.Label_RSSI.TabIndex = 4;
            this.Label_RSSI.Text = "RSSI";
            // 
            // Label_Hardware
            // 
            this.Label_Hardware.AutoSize = true;
            this.Label_Hardware.Location = new System.Drawing.Point(698, 7);
            this.Label_Hardware.Name = "Label_Hardware";
            this.Label_Hardware.Size = new System.Drawing.Size(31, 13);
            this.Label_Hardware.TabIndex = 5;
            this.Label_Hardware.Text = "Type";
            // 
            // Button_StressTest
            // 
            this.Button_StressTest.Location = new System.Drawing.Point(1304, 10);
            this.Button_StressTest.Name = "Button_StressTest";
            this.Button_StressTest.Size = new System.Drawing.Size(68, 23);
            this.Button_StressTest.TabIndex = 6;
            this.Button_StressTest.Text = "Stresstest";
            this.Button_StressTest.UseVisualStyleBackColor = true;
            this.Button_StressTest.Click += new System.EventHandler(this.Button_StressTest_Click);
            // 
            // button_Identify
            // 
            this.button_Identify.Location = new System.Drawing.Point(1238, 10);
            this.button_Identify.Name = "button_Identify";
            this.button_Identify.Size = new System.Drawing.Size(60, 23);
            this.button_Identify.TabIndex = 9;
            this.button_Identify.Text = "Identify";
            this.button_Identify.UseVisualStyleBackColor = true;
            this.button_Identify.Click += new System.EventHandler(this.button_Identify_Click);
            // 
            // Label_Latency_desc
            // 
            this.Label_Latency_desc.AutoSize = true;
            this.Label_Latency_desc.Location = new System.Drawing.Point(1144, 7);
            this.Label_Latency_desc.Name = "Label_Latency_desc";
            this.Label_Latency_desc.Size = new System.Drawing.Size(45, 13);
            this.Label_Latency_desc.TabIndex = 7;
            this.Label_Latency_desc.Text = "Latency";
            // 
            // cartesianChart1
            // 
            this.cartesianChart1.Location = new System.Drawing.Point(789, 10);
            this.cartesianChart1.Name = "cartesianChart1";
            this.cartesianChart1.Size = new System.Drawing.Size(188, 54);
            this.cartesianChart1.TabIndex = 11;
            this.cartesianChart1.Text = "cartesianChart1";
            // 
            // Label_Send_Receive
            // 
            this.Label_Send_Receive.AutoSize = true;
            this.Label_Send_Receive.Location = new System.Drawing.Point(1054, 7);
            this.Label_Send_Receive.Name = "Label_Send_Receive";
            this.Label_Send_Receive.Size = new System.Drawing.Size(83, 13);
            this.Label_Send_Receive.TabIndex = 8;
            this.Label_Send_Receive.Text = "Send / Receive";
            // 
            // angularGauge1
            // 
            this.angularGauge1.Location = new System.Drawing.Point(1001, 7);
            this.angularGauge1.Margin = new System.Windows.Forms.Padding(0);
            this.angularGauge1.Name = "angularGauge1";
            this.angularGauge1.Size = new System.Drawing.Size(50, 57);
            this.angularGauge1.TabIndex = 10;
            this.angularGauge1.Text = "Latency";
            // 
            // CelloControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "CelloControl";
            this.Size = new System.Drawing.Size(1438, 69);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private MainForm.LabelX Label_Cello_Desc;
        private MainForm.LabelX Label_Mac;
        private MainForm.LabelX Label_IP;
        private MainForm.LabelX Label_RSSI;
        private MainForm.LabelX Label_Hardware;
        private System.Windows.Forms.Button Button_StressTest;
        private MainForm.LabelX Label_Latency_desc;
        private MainForm.LabelX Label_Send_Receive;
        private System.Windows.Forms.Button button_Identify;
        private LiveCharts.WinForms.AngularGauge angularGauge1;
        private LiveCharts.WinForms.CartesianChart cartesianChart1;
        private System.Windows.Forms.Button buttonUpdate;
    }
}
