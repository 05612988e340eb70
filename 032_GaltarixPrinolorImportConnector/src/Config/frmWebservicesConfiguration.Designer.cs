namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    partial class frmWebservicesConfiguration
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWebservicesConfiguration));
            this.btnWSConfigHelp = new System.Windows.Forms.Button();
            this.btnWSConfigCancel = new System.Windows.Forms.Button();
            this.btnWSConfigOK = new System.Windows.Forms.Button();
            this.lblWSConfigPort = new System.Windows.Forms.Label();
            this.lblWSConfigThumbprint = new System.Windows.Forms.Label();
            this.txtWSConfigThumbprint = new System.Windows.Forms.TextBox();
            this.btnFolderImportFrameTrigger = new System.Windows.Forms.Button();
            this.chkWSConfigUseSSL = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtWSConfigPort = new NumericTextBox();
            this.SuspendLayout();
            // 
            // btnWSConfigHelp
            // 
            this.btnWSConfigHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnWSConfigHelp.Location = new System.Drawing.Point(345, 227);
            this.btnWSConfigHelp.Name = "btnWSConfigHelp";
            this.btnWSConfigHelp.Size = new System.Drawing.Size(75, 23);
            this.btnWSConfigHelp.TabIndex = 7;
            this.btnWSConfigHelp.Text = "#Help";
            this.btnWSConfigHelp.UseVisualStyleBackColor = true;
            this.btnWSConfigHelp.Click += new System.EventHandler(this.btnWSConfigHelp_Click);
            // 
            // btnWSConfigCancel
            // 
            this.btnWSConfigCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnWSConfigCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnWSConfigCancel.Location = new System.Drawing.Point(264, 227);
            this.btnWSConfigCancel.Name = "btnWSConfigCancel";
            this.btnWSConfigCancel.Size = new System.Drawing.Size(75, 23);
            this.btnWSConfigCancel.TabIndex = 6;
            this.btnWSConfigCancel.Text = "#Cancel";
            this.btnWSConfigCancel.UseVisualStyleBackColor = true;
            // 
            // btnWSConfigOK
            // 
            this.btnWSConfigOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnWSConfigOK.Location = new System.Drawing.Point(182, 227);
            this.btnWSConfigOK.Name = "btnWSConfigOK";
            this.btnWSConfigOK.Size = new System.Drawing.Size(75, 23);
            this.btnWSConfigOK.TabIndex = 5;
            this.btnWSConfigOK.Text = "#OK";
            this.btnWSConfigOK.UseVisualStyleBackColor = true;
            this.btnWSConfigOK.Click += new System.EventHandler(this.btnWSConfigOK_Click);
            // 
            // lblWSConfigPort
            // 
            this.lblWSConfigPort.AutoSize = true;
            this.lblWSConfigPort.Location = new System.Drawing.Point(12, 19);
            this.lblWSConfigPort.Name = "lblWSConfigPort";
            this.lblWSConfigPort.Size = new System.Drawing.Size(33, 13);
            this.lblWSConfigPort.TabIndex = 0;
            this.lblWSConfigPort.Text = "#Port";
            // 
            // lblWSConfigThumbprint
            // 
            this.lblWSConfigThumbprint.AutoSize = true;
            this.lblWSConfigThumbprint.Location = new System.Drawing.Point(32, 79);
            this.lblWSConfigThumbprint.Name = "lblWSConfigThumbprint";
            this.lblWSConfigThumbprint.Size = new System.Drawing.Size(67, 13);
            this.lblWSConfigThumbprint.TabIndex = 3;
            this.lblWSConfigThumbprint.Text = "#Thumbprint";
            // 
            // txtWSConfigThumbprint
            // 
            this.txtWSConfigThumbprint.Enabled = false;
            this.txtWSConfigThumbprint.Location = new System.Drawing.Point(174, 79);
            this.txtWSConfigThumbprint.MaxLength = 4096;
            this.txtWSConfigThumbprint.Multiline = true;
            this.txtWSConfigThumbprint.Name = "txtWSConfigThumbprint";
            this.txtWSConfigThumbprint.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtWSConfigThumbprint.Size = new System.Drawing.Size(238, 127);
            this.txtWSConfigThumbprint.TabIndex = 4;
            // 
            // btnFolderImportFrameTrigger
            // 
            this.btnFolderImportFrameTrigger.Enabled = false;
            this.btnFolderImportFrameTrigger.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFolderImportFrameTrigger.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.btnFolderImportFrameTrigger.Location = new System.Drawing.Point(15, 60);
            this.btnFolderImportFrameTrigger.Name = "btnFolderImportFrameTrigger";
            this.btnFolderImportFrameTrigger.Size = new System.Drawing.Size(405, 154);
            this.btnFolderImportFrameTrigger.TabIndex = 14;
            this.btnFolderImportFrameTrigger.TabStop = false;
            this.btnFolderImportFrameTrigger.UseVisualStyleBackColor = true;
            this.btnFolderImportFrameTrigger.Paint += new System.Windows.Forms.PaintEventHandler(this.btnFolderImportFrameTrigger_Paint);
            // 
            // chkWSConfigUseSSL
            // 
            this.chkWSConfigUseSSL.AutoSize = true;
            this.chkWSConfigUseSSL.Location = new System.Drawing.Point(30, 53);
            this.chkWSConfigUseSSL.Name = "chkWSConfigUseSSL";
            this.chkWSConfigUseSSL.Size = new System.Drawing.Size(75, 17);
            this.chkWSConfigUseSSL.TabIndex = 2;
            this.chkWSConfigUseSSL.Text = "#Use SSL";
            this.chkWSConfigUseSSL.UseVisualStyleBackColor = true;
            this.chkWSConfigUseSSL.CheckedChanged += new System.EventHandler(this.chkWSConfigUseSSL_CheckedChanged);
            // 
            // txtWSConfigPort
            // 
            this.txtWSConfigPort.AllowSpace = false;
            this.txtWSConfigPort.Location = new System.Drawing.Point(132, 19);
            this.txtWSConfigPort.Name = "txtWSConfigPort";
            this.txtWSConfigPort.Size = new System.Drawing.Size(100, 20);
            this.txtWSConfigPort.TabIndex = 1;
            // 
            // frmWebservicesConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnWSConfigCancel;
            this.ClientSize = new System.Drawing.Size(434, 262);
            this.Controls.Add(this.txtWSConfigPort);
            this.Controls.Add(this.lblWSConfigThumbprint);
            this.Controls.Add(this.chkWSConfigUseSSL);
            this.Controls.Add(this.txtWSConfigThumbprint);
            this.Controls.Add(this.btnFolderImportFrameTrigger);
            this.Controls.Add(this.lblWSConfigPort);
            this.Controls.Add(this.btnWSConfigHelp);
            this.Controls.Add(this.btnWSConfigCancel);
            this.Controls.Add(this.btnWSConfigOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWebservicesConfiguration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "#Webservices Configuration";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmWebservicesConfiguration_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnWSConfigHelp;
        private System.Windows.Forms.Button btnWSConfigCancel;
        private System.Windows.Forms.Button btnWSConfigOK;
        private System.Windows.Forms.Label lblWSConfigPort;
        private System.Windows.Forms.Label lblWSConfigThumbprint;
        private System.Windows.Forms.TextBox txtWSConfigThumbprint;
        private System.Windows.Forms.Button btnFolderImportFrameTrigger;
        private System.Windows.Forms.CheckBox chkWSConfigUseSSL;
        private NumericTextBox txtWSConfigPort;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
