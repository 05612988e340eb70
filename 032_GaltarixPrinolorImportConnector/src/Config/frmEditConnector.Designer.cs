using System;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    partial class frmEditConnector
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Label lblTwsUrl;
        protected Button btnTestConn;
        private Label lblConnectionName;
        protected Label lblToTime;
        protected DateTimePicker timeOperatingFrom;
        public NumericUpDown numConfirmationTimeout;
        protected NumericUpDown numPollingInterval;
        protected Label lblConfirmationTimeoutSec;
        protected Label lblConfTimeout;
        protected TabPage tabSrc;
        protected TabControl tabMessageSource;
        protected TabPage tabDestMappings;
        protected TextBox txtConnectorName;
        protected TextBox txtTwsUrl;
        protected GroupBox grpConnection;
        protected Label lblOperatingTime;
        protected CheckBox chkOperatingTime;
        protected Label lblDefaultDestination;
        protected ComboBox cboDefaultDestination;
        protected Button btnSaveConnection;
        protected DateTimePicker timeOperatingTo;
        protected Button btnCancelConnection;
        protected Button btnHelp;
        protected Label lblPollInterval;
        protected Label lblPollIntervalSec;
        protected CheckBox chkVerifyTLSCert;
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditConnector));
            this.tabMessageSource = new System.Windows.Forms.TabControl();
            this.tabSrc = new System.Windows.Forms.TabPage();
            this.grpConnection = new System.Windows.Forms.GroupBox();
            this.chkVerifyTLSCert = new System.Windows.Forms.CheckBox();
            this.lblPollInterval = new System.Windows.Forms.Label();
            this.numConfirmationTimeout = new System.Windows.Forms.NumericUpDown();
            this.lblPollIntervalSec = new System.Windows.Forms.Label();
            this.numPollingInterval = new System.Windows.Forms.NumericUpDown();
            this.lblConfirmationTimeoutSec = new System.Windows.Forms.Label();
            this.lblConfTimeout = new System.Windows.Forms.Label();
            this.lblToTime = new System.Windows.Forms.Label();
            this.lblOperatingTime = new System.Windows.Forms.Label();
            this.chkOperatingTime = new System.Windows.Forms.CheckBox();
            this.timeOperatingFrom = new System.Windows.Forms.DateTimePicker();
            this.timeOperatingTo = new System.Windows.Forms.DateTimePicker();
            this.txtConnectorName = new System.Windows.Forms.TextBox();
            this.txtTwsUrl = new System.Windows.Forms.TextBox();
            this.lblTwsUrl = new System.Windows.Forms.Label();
            this.lblConnectionName = new System.Windows.Forms.Label();
            this.btnTestConn = new System.Windows.Forms.Button();
            this.tabDestMappings = new System.Windows.Forms.TabPage();
            this.lblDefaultDestination = new System.Windows.Forms.Label();
            this.cboDefaultDestination = new System.Windows.Forms.ComboBox();
            this.btnSaveConnection = new System.Windows.Forms.Button();
            this.btnCancelConnection = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tabMessageSource.SuspendLayout();
            this.tabSrc.SuspendLayout();
            this.grpConnection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPollingInterval)).BeginInit();
            this.tabDestMappings.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabMessageSource
            // 
            this.tabMessageSource.Controls.Add(this.tabSrc);
            this.tabMessageSource.Controls.Add(this.tabDestMappings);
            resources.ApplyResources(this.tabMessageSource, "tabMessageSource");
            this.tabMessageSource.Name = "tabMessageSource";
            this.tabMessageSource.SelectedIndex = 0;
            // 
            // tabSrc
            // 
            this.tabSrc.Controls.Add(this.grpConnection);
            resources.ApplyResources(this.tabSrc, "tabSrc");
            this.tabSrc.Name = "tabSrc";
            this.tabSrc.UseVisualStyleBackColor = true;
            // 
            // grpConnection
            // 
            this.grpConnection.Controls.Add(this.chkVerifyTLSCert);
            this.grpConnection.Controls.Add(this.lblPollInterval);
            this.grpConnection.Controls.Add(this.numConfirmationTimeout);
            this.grpConnection.Controls.Add(this.lblPollIntervalSec);
            this.grpConnection.Controls.Add(this.numPollingInterval);
            this.grpConnection.Controls.Add(this.lblConfirmationTimeoutSec);
            this.grpConnection.Controls.Add(this.lblConfTimeout);
            this.grpConnection.Controls.Add(this.lblToTime);
            this.grpConnection.Controls.Add(this.lblOperatingTime);
            this.grpConnection.Controls.Add(this.chkOperatingTime);
            this.grpConnection.Controls.Add(this.timeOperatingFrom);
            this.grpConnection.Controls.Add(this.timeOperatingTo);
            this.grpConnection.Controls.Add(this.txtConnectorName);
            this.grpConnection.Controls.Add(this.txtTwsUrl);
            this.grpConnection.Controls.Add(this.lblTwsUrl);
            this.grpConnection.Controls.Add(this.lblConnectionName);
            this.grpConnection.Controls.Add(this.btnTestConn);
            this.grpConnection.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grpConnection, "grpConnection");
            this.grpConnection.Name = "grpConnection";
            this.grpConnection.TabStop = false;
            // 
            // chkVerifyTLSCert
            // 
            resources.ApplyResources(this.chkVerifyTLSCert, "chkVerifyTLSCert");
            this.chkVerifyTLSCert.Name = "chkVerifyTLSCert";
            this.chkVerifyTLSCert.UseVisualStyleBackColor = true;
            this.chkVerifyTLSCert.CheckedChanged += new System.EventHandler(this.chkVerifyTLSCert_CheckedChanged);
            // 
            // lblPollInterval
            // 
            resources.ApplyResources(this.lblPollInterval, "lblPollInterval");
            this.lblPollInterval.Name = "lblPollInterval";
            // 
            // numConfirmationTimeout
            // 
            this.numConfirmationTimeout.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(this.numConfirmationTimeout, "numConfirmationTimeout");
            this.numConfirmationTimeout.Maximum = new decimal(new int[] {
            2592000,
            0,
            0,
            0});
            this.numConfirmationTimeout.Name = "numConfirmationTimeout";
            this.numConfirmationTimeout.TabStop = false;
            this.numConfirmationTimeout.Value = new decimal(new int[] {
            7,
            0,
            0,
            0});
            // 
            // lblPollIntervalSec
            // 
            resources.ApplyResources(this.lblPollIntervalSec, "lblPollIntervalSec");
            this.lblPollIntervalSec.Name = "lblPollIntervalSec";
            // 
            // numPollingInterval
            // 
            this.numPollingInterval.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            resources.ApplyResources(this.numPollingInterval, "numPollingInterval");
            this.numPollingInterval.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numPollingInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPollingInterval.Name = "numPollingInterval";
            this.numPollingInterval.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // lblConfirmationTimeoutSec
            // 
            resources.ApplyResources(this.lblConfirmationTimeoutSec, "lblConfirmationTimeoutSec");
            this.lblConfirmationTimeoutSec.Name = "lblConfirmationTimeoutSec";
            // 
            // lblConfTimeout
            // 
            resources.ApplyResources(this.lblConfTimeout, "lblConfTimeout");
            this.lblConfTimeout.Name = "lblConfTimeout";
            // 
            // lblToTime
            // 
            resources.ApplyResources(this.lblToTime, "lblToTime");
            this.lblToTime.Name = "lblToTime";
            // 
            // lblOperatingTime
            // 
            resources.ApplyResources(this.lblOperatingTime, "lblOperatingTime");
            this.lblOperatingTime.Name = "lblOperatingTime";
            // 
            // chkOperatingTime
            // 
            resources.ApplyResources(this.chkOperatingTime, "chkOperatingTime");
            this.chkOperatingTime.Name = "chkOperatingTime";
            this.chkOperatingTime.UseVisualStyleBackColor = true;
            this.chkOperatingTime.CheckedChanged += new System.EventHandler(this.chkOperatingTime_CheckedChanged);
            // 
            // timeOperatingFrom
            // 
            resources.ApplyResources(this.timeOperatingFrom, "timeOperatingFrom");
            this.timeOperatingFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timeOperatingFrom.Name = "timeOperatingFrom";
            this.timeOperatingFrom.Value = new System.DateTime(2009, 10, 9, 0, 0, 0, 0);
            // 
            // timeOperatingTo
            // 
            resources.ApplyResources(this.timeOperatingTo, "timeOperatingTo");
            this.timeOperatingTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timeOperatingTo.Name = "timeOperatingTo";
            this.timeOperatingTo.Value = new System.DateTime(2009, 10, 9, 23, 59, 0, 0);
            // 
            // txtConnectorName
            // 
            resources.ApplyResources(this.txtConnectorName, "txtConnectorName");
            this.txtConnectorName.Name = "txtConnectorName";
            // 
            // txtTwsUrl
            // 
            resources.ApplyResources(this.txtTwsUrl, "txtTwsUrl");
            this.txtTwsUrl.Name = "txtTwsUrl";
            this.txtTwsUrl.TextChanged += new System.EventHandler(this.txtTwsUrl_TextChanged);
            // 
            // lblTwsUrl
            // 
            resources.ApplyResources(this.lblTwsUrl, "lblTwsUrl");
            this.lblTwsUrl.Name = "lblTwsUrl";
            // 
            // lblConnectionName
            // 
            resources.ApplyResources(this.lblConnectionName, "lblConnectionName");
            this.lblConnectionName.Name = "lblConnectionName";
            // 
            // btnTestConn
            // 
            resources.ApplyResources(this.btnTestConn, "btnTestConn");
            this.btnTestConn.Name = "btnTestConn";
            this.btnTestConn.UseVisualStyleBackColor = true;
            this.btnTestConn.Click += new System.EventHandler(this.btnTestConn_Click);
            // 
            // tabDestMappings
            // 
            this.tabDestMappings.Controls.Add(this.lblDefaultDestination);
            this.tabDestMappings.Controls.Add(this.cboDefaultDestination);
            resources.ApplyResources(this.tabDestMappings, "tabDestMappings");
            this.tabDestMappings.Name = "tabDestMappings";
            this.tabDestMappings.UseVisualStyleBackColor = true;
            // 
            // lblDefaultDestination
            // 
            resources.ApplyResources(this.lblDefaultDestination, "lblDefaultDestination");
            this.lblDefaultDestination.Name = "lblDefaultDestination";
            // 
            // cboDefaultDestination
            // 
            this.cboDefaultDestination.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefaultDestination.FormattingEnabled = true;
            resources.ApplyResources(this.cboDefaultDestination, "cboDefaultDestination");
            this.cboDefaultDestination.Name = "cboDefaultDestination";
            // 
            // btnSaveConnection
            // 
            this.btnSaveConnection.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnSaveConnection, "btnSaveConnection");
            this.btnSaveConnection.Name = "btnSaveConnection";
            this.btnSaveConnection.UseVisualStyleBackColor = true;
            this.btnSaveConnection.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancelConnection
            // 
            this.btnCancelConnection.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancelConnection, "btnCancelConnection");
            this.btnCancelConnection.Name = "btnCancelConnection";
            this.btnCancelConnection.UseVisualStyleBackColor = true;
            this.btnCancelConnection.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmEditConnector
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancelConnection;
            this.Controls.Add(this.tabMessageSource);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnCancelConnection);
            this.Controls.Add(this.btnSaveConnection);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "frmEditConnector";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmEditConnector_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmEditConnector_HelpRequested);
            this.tabMessageSource.ResumeLayout(false);
            this.tabSrc.ResumeLayout(false);
            this.grpConnection.ResumeLayout(false);
            this.grpConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPollingInterval)).EndInit();
            this.tabDestMappings.ResumeLayout(false);
            this.tabDestMappings.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
