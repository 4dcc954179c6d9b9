namespace FenneLia
{
    partial class FrmMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.lblPorts = new System.Windows.Forms.Label();
            this.cobPort = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblChangeLang = new System.Windows.Forms.Label();
            this.cmbLang = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAlert = new System.Windows.Forms.Label();
            this.lblFormatStatus = new System.Windows.Forms.Label();
            this.lblNotice = new System.Windows.Forms.Label();
            this.lblSendRate = new System.Windows.Forms.Label();
            this.progBarSendFile = new System.Windows.Forms.ProgressBar();
            this.btnSendFile = new System.Windows.Forms.Button();
            this.btnOpenFile = new System.Windows.Forms.Button();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.rboKeyUpdate = new System.Windows.Forms.RadioButton();
            this.chkSendInterval = new System.Windows.Forms.CheckBox();
            this.txtSendInterval = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.rdoE2Update = new System.Windows.Forms.RadioButton();
            this.rdoCommUpgrade = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lblEEPROMVer = new System.Windows.Forms.Label();
            this.lblProgVer = new System.Windows.Forms.Label();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.btnClear);
            this.groupBox4.Controls.Add(this.btnOpen);
            this.groupBox4.Controls.Add(this.lblPorts);
            this.groupBox4.Controls.Add(this.cobPort);
            this.groupBox4.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.groupBox4.Location = new System.Drawing.Point(10, -1);
            this.groupBox4.Margin = new System.Windows.Forms.Padding(1);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Padding = new System.Windows.Forms.Padding(1);
            this.groupBox4.Size = new System.Drawing.Size(554, 63);
            this.groupBox4.TabIndex = 2;
            this.groupBox4.TabStop = false;
            // 
            // btnClear
            // 
            this.btnClear.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.btnClear.Location = new System.Drawing.Point(421, 22);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(78, 26);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "检测端口";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Visible = false;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.btnOpen.Location = new System.Drawing.Point(334, 22);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(81, 27);
            this.btnOpen.TabIndex = 8;
            this.btnOpen.Text = "打开端口";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // lblPorts
            // 
            this.lblPorts.AutoSize = true;
            this.lblPorts.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.lblPorts.Location = new System.Drawing.Point(9, 26);
            this.lblPorts.Name = "lblPorts";
            this.lblPorts.Size = new System.Drawing.Size(64, 19);
            this.lblPorts.TabIndex = 6;
            this.lblPorts.Text = "选择端口:";
            // 
            // cobPort
            // 
            this.cobPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPort.Font = new System.Drawing.Font("微软雅黑", 9.75F);
            this.cobPort.FormattingEnabled = true;
            this.cobPort.Location = new System.Drawing.Point(77, 22);
            this.cobPort.Name = "cobPort";
            this.cobPort.Size = new System.Drawing.Size(222, 27);
            this.cobPort.TabIndex = 7;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.lblAlert);
            this.groupBox1.Controls.Add(this.lblFormatStatus);
            this.groupBox1.Controls.Add(this.lblNotice);
            this.groupBox1.Controls.Add(this.lblSendRate);
            this.groupBox1.Controls.Add(this.progBarSendFile);
            this.groupBox1.Controls.Add(this.btnSendFile);
            this.groupBox1.Controls.Add(this.btnOpenFile);
            this.groupBox1.Controls.Add(this.txtFile);
            this.groupBox1.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox1.Location = new System.Drawing.Point(10, 117);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(554, 209);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblChangeLang);
            this.panel1.Controls.Add(this.cmbLang);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(115, 77);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(433, 26);
            this.panel1.TabIndex = 51;
            // 
            // lblChangeLang
            // 
            this.lblChangeLang.AutoSize = true;
            this.lblChangeLang.ForeColor = System.Drawing.Color.Red;
            this.lblChangeLang.Location = new System.Drawing.Point(203, 6);
            this.lblChangeLang.Name = "lblChangeLang";
            this.lblChangeLang.Size = new System.Drawing.Size(0, 14);
            this.lblChangeLang.TabIndex = 55;
            // 
            // cmbLang
            // 
            this.cmbLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLang.FormattingEnabled = true;
            this.cmbLang.Items.AddRange(new object[] {
            "",
            "英文",
            "中文",
            "俄文",
            "法文",
            "西班牙文",
            "德文",
            "捷克文",
            "意大利文",
            "葡萄牙文",
            "泰语",
            "瑞典语"});
            this.cmbLang.Location = new System.Drawing.Point(72, 1);
            this.cmbLang.Name = "cmbLang";
            this.cmbLang.Size = new System.Drawing.Size(121, 22);
            this.cmbLang.TabIndex = 54;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 14);
            this.label1.TabIndex = 53;
            this.label1.Text = "设置语言";
            // 
            // lblAlert
            // 
            this.lblAlert.AutoSize = true;
            this.lblAlert.Font = new System.Drawing.Font("微软雅黑", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAlert.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblAlert.Location = new System.Drawing.Point(11, 149);
            this.lblAlert.Name = "lblAlert";
            this.lblAlert.Size = new System.Drawing.Size(0, 19);
            this.lblAlert.TabIndex = 49;
            // 
            // lblFormatStatus
            // 
            this.lblFormatStatus.AutoSize = true;
            this.lblFormatStatus.Location = new System.Drawing.Point(11, 181);
            this.lblFormatStatus.Name = "lblFormatStatus";
            this.lblFormatStatus.Size = new System.Drawing.Size(126, 14);
            this.lblFormatStatus.TabIndex = 48;
            this.lblFormatStatus.Text = "正在进行格式化...";
            this.lblFormatStatus.Visible = false;
            // 
            // lblNotice
            // 
            this.lblNotice.AutoSize = true;
            this.lblNotice.Location = new System.Drawing.Point(11, 123);
            this.lblNotice.Name = "lblNotice";
            this.lblNotice.Size = new System.Drawing.Size(224, 14);
            this.lblNotice.TabIndex = 47;
            this.lblNotice.Text = "注意:在升级过程中请不要切断电源";
            // 
            // lblSendRate
            // 
            this.lblSendRate.AutoSize = true;
            this.lblSendRate.Location = new System.Drawing.Point(509, 180);
            this.lblSendRate.Name = "lblSendRate";
            this.lblSendRate.Size = new System.Drawing.Size(21, 14);
            this.lblSendRate.TabIndex = 37;
            this.lblSendRate.Text = "0%";
            this.lblSendRate.Visible = false;
            // 
            // progBarSendFile
            // 
            this.progBarSendFile.Location = new System.Drawing.Point(11, 178);
            this.progBarSendFile.Name = "progBarSendFile";
            this.progBarSendFile.Size = new System.Drawing.Size(488, 18);
            this.progBarSendFile.TabIndex = 36;
            this.progBarSendFile.Visible = false;
            // 
            // btnSendFile
            // 
            this.btnSendFile.Enabled = false;
            this.btnSendFile.Location = new System.Drawing.Point(11, 74);
            this.btnSendFile.Name = "btnSendFile";
            this.btnSendFile.Size = new System.Drawing.Size(98, 32);
            this.btnSendFile.TabIndex = 4;
            this.btnSendFile.Text = "立即升级";
            this.btnSendFile.UseVisualStyleBackColor = true;
            this.btnSendFile.Click += new System.EventHandler(this.btnSendFile_Click);
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.Enabled = false;
            this.btnOpenFile.Location = new System.Drawing.Point(424, 28);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(75, 33);
            this.btnOpenFile.TabIndex = 2;
            this.btnOpenFile.Text = "选择文件";
            this.btnOpenFile.UseVisualStyleBackColor = true;
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // txtFile
            // 
            this.txtFile.Enabled = false;
            this.txtFile.Location = new System.Drawing.Point(11, 33);
            this.txtFile.Name = "txtFile";
            this.txtFile.ReadOnly = true;
            this.txtFile.Size = new System.Drawing.Size(407, 23);
            this.txtFile.TabIndex = 3;
            this.txtFile.Text = "文件名";
            // 
            // rboKeyUpdate
            // 
            this.rboKeyUpdate.AutoSize = true;
            this.rboKeyUpdate.Enabled = false;
            this.rboKeyUpdate.Location = new System.Drawing.Point(535, 76);
            this.rboKeyUpdate.Name = "rboKeyUpdate";
            this.rboKeyUpdate.Size = new System.Drawing.Size(71, 16);
            this.rboKeyUpdate.TabIndex = 46;
            this.rboKeyUpdate.TabStop = true;
            this.rboKeyUpdate.Text = "按键升级";
            this.rboKeyUpdate.UseVisualStyleBackColor = true;
            this.rboKeyUpdate.Visible = false;
            this.rboKeyUpdate.CheckedChanged += new System.EventHandler(this.rboKeyUpdate_CheckedChanged);
            // 
            // chkSendInterval
            // 
            this.chkSendInterval.AutoSize = true;
            this.chkSendInterval.Checked = true;
            this.chkSendInterval.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSendInterval.Enabled = false;
            this.chkSendInterval.Location = new System.Drawing.Point(535, 142);
            this.chkSendInterval.Name = "chkSendInterval";
            this.chkSendInterval.Size = new System.Drawing.Size(72, 16);
            this.chkSendInterval.TabIndex = 44;
            this.chkSendInterval.Text = "发送间隔";
            this.chkSendInterval.UseVisualStyleBackColor = true;
            this.chkSendInterval.Visible = false;
            this.chkSendInterval.CheckedChanged += new System.EventHandler(this.chkSendInterval_CheckedChanged);
            // 
            // txtSendInterval
            // 
            this.txtSendInterval.Enabled = false;
            this.txtSendInterval.Location = new System.Drawing.Point(618, 139);
            this.txtSendInterval.Name = "txtSendInterval";
            this.txtSendInterval.Size = new System.Drawing.Size(40, 21);
            this.txtSendInterval.TabIndex = 42;
            this.txtSendInterval.Text = "10";
            this.txtSendInterval.Visible = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(659, 143);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 43;
            this.label12.Text = "ms";
            this.label12.Visible = false;
            // 
            // rdoE2Update
            // 
            this.rdoE2Update.AutoSize = true;
            this.rdoE2Update.Enabled = false;
            this.rdoE2Update.Location = new System.Drawing.Point(535, 120);
            this.rdoE2Update.Name = "rdoE2Update";
            this.rdoE2Update.Size = new System.Drawing.Size(83, 16);
            this.rdoE2Update.TabIndex = 41;
            this.rdoE2Update.TabStop = true;
            this.rdoE2Update.Text = "更新EEPROM";
            this.rdoE2Update.UseVisualStyleBackColor = true;
            this.rdoE2Update.Visible = false;
            this.rdoE2Update.CheckedChanged += new System.EventHandler(this.rdoE2Update_CheckedChanged);
            // 
            // rdoCommUpgrade
            // 
            this.rdoCommUpgrade.AutoSize = true;
            this.rdoCommUpgrade.Enabled = false;
            this.rdoCommUpgrade.Location = new System.Drawing.Point(535, 98);
            this.rdoCommUpgrade.Name = "rdoCommUpgrade";
            this.rdoCommUpgrade.Size = new System.Drawing.Size(71, 16);
            this.rdoCommUpgrade.TabIndex = 39;
            this.rdoCommUpgrade.TabStop = true;
            this.rdoCommUpgrade.Text = "串口升级";
            this.rdoCommUpgrade.UseVisualStyleBackColor = true;
            this.rdoCommUpgrade.Visible = false;
            this.rdoCommUpgrade.CheckedChanged += new System.EventHandler(this.rdoCommUpgrade_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lblEEPROMVer);
            this.groupBox2.Controls.Add(this.lblProgVer);
            this.groupBox2.Location = new System.Drawing.Point(13, 66);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(551, 48);
            this.groupBox2.TabIndex = 47;
            this.groupBox2.TabStop = false;
            // 
            // lblEEPROMVer
            // 
            this.lblEEPROMVer.AutoSize = true;
            this.lblEEPROMVer.Location = new System.Drawing.Point(316, 21);
            this.lblEEPROMVer.Name = "lblEEPROMVer";
            this.lblEEPROMVer.Size = new System.Drawing.Size(0, 12);
            this.lblEEPROMVer.TabIndex = 1;
            // 
            // lblProgVer
            // 
            this.lblProgVer.AutoSize = true;
            this.lblProgVer.Location = new System.Drawing.Point(22, 21);
            this.lblProgVer.Name = "lblProgVer";
            this.lblProgVer.Size = new System.Drawing.Size(0, 12);
            this.lblProgVer.TabIndex = 0;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 331);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.rboKeyUpdate);
            this.Controls.Add(this.chkSendInterval);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtSendInterval);
            this.Controls.Add(this.rdoE2Update);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.rdoCommUpgrade);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Valnolio生产烧录工具";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Label lblPorts;
        private System.Windows.Forms.ComboBox cobPort;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblSendRate;
        private System.Windows.Forms.ProgressBar progBarSendFile;
        private System.Windows.Forms.Button btnSendFile;
        private System.Windows.Forms.Button btnOpenFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.RadioButton rdoE2Update;
        private System.Windows.Forms.RadioButton rdoCommUpgrade;
        private System.Windows.Forms.CheckBox chkSendInterval;
        private System.Windows.Forms.TextBox txtSendInterval;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.RadioButton rboKeyUpdate;
        private System.Windows.Forms.Label lblNotice;
        private System.Windows.Forms.Label lblFormatStatus;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblEEPROMVer;
        private System.Windows.Forms.Label lblProgVer;
        private System.Windows.Forms.Label lblAlert;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbLang;
        private System.Windows.Forms.Label lblChangeLang;
    }
}
