namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    partial class frmEditDestMapping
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditDestMapping));
            this.grpDestMapping = new System.Windows.Forms.GroupBox();
            this.lblServiceFilter = new System.Windows.Forms.Label();
            this.txtAddressFilter = new System.Windows.Forms.TextBox();
            this.cboDestinations = new System.Windows.Forms.ComboBox();
            this.lblDestination = new System.Windows.Forms.Label();
            this.lblAddressFilter = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.grpDestMapping.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDestMapping
            // 
            this.grpDestMapping.Controls.Add(this.lblServiceFilter);
            this.grpDestMapping.Controls.Add(this.txtAddressFilter);
            this.grpDestMapping.Controls.Add(this.cboDestinations);
            this.grpDestMapping.Controls.Add(this.lblDestination);
            this.grpDestMapping.Controls.Add(this.lblAddressFilter);
            this.grpDestMapping.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.grpDestMapping, "grpDestMapping");
            this.grpDestMapping.Name = "grpDestMapping";
            this.grpDestMapping.TabStop = false;
            // 
            // lblServiceFilter
            // 
            resources.ApplyResources(this.lblServiceFilter, "lblServiceFilter");
            this.lblServiceFilter.Name = "lblServiceFilter";
            // 
            // txtAddressFilter
            // 
            resources.ApplyResources(this.txtAddressFilter, "txtAddressFilter");
            this.txtAddressFilter.Name = "txtAddressFilter";
            // 
            // cboDestinations
            // 
            this.cboDestinations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDestinations.FormattingEnabled = true;
            resources.ApplyResources(this.cboDestinations, "cboDestinations");
            this.cboDestinations.Name = "cboDestinations";
            // 
            // lblDestination
            // 
            resources.ApplyResources(this.lblDestination, "lblDestination");
            this.lblDestination.Name = "lblDestination";
            // 
            // lblAddressFilter
            // 
            resources.ApplyResources(this.lblAddressFilter, "lblAddressFilter");
            this.lblAddressFilter.Name = "lblAddressFilter";
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // frmEditDestMapping
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grpDestMapping);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmEditDestMapping";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmEditDestMapping_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmEditDestMapping_HelpRequested);
            this.grpDestMapping.ResumeLayout(false);
            this.grpDestMapping.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.Label lblServiceFilter;
        protected System.Windows.Forms.GroupBox grpDestMapping;
        protected System.Windows.Forms.Button btnOK;
        protected System.Windows.Forms.Button btnClose;
        protected System.Windows.Forms.Button btnHelp;
        protected System.Windows.Forms.Label lblDestination;
        protected System.Windows.Forms.ComboBox cboDestinations;
        protected System.Windows.Forms.TextBox txtAddressFilter;
        protected System.Windows.Forms.Label lblAddressFilter;

    }
}
