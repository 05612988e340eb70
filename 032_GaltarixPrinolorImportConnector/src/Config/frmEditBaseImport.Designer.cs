namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    partial class frmEditBaseImport
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button btnBaseImportOK;
        private System.Windows.Forms.Button btnBaseImportCancel;
        private System.Windows.Forms.Label frmEditBaseImportlblDisplayName;
        public System.Windows.Forms.TextBox frmBaseImportTxtDisplayName;
        private System.Windows.Forms.Label frmEditBaseImportlblInfo;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditBaseImport));
            this.btnBaseImportOK = new System.Windows.Forms.Button();
            this.btnBaseImportCancel = new System.Windows.Forms.Button();
            this.frmEditBaseImportlblDisplayName = new System.Windows.Forms.Label();
            this.frmBaseImportTxtDisplayName = new System.Windows.Forms.TextBox();
            this.frmEditBaseImportlblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnBaseImportOK
            // 
            this.btnBaseImportOK.Location = new System.Drawing.Point(234, 129);
            this.btnBaseImportOK.Name = "btnBaseImportOK";
            this.btnBaseImportOK.Size = new System.Drawing.Size(75, 23);
            this.btnBaseImportOK.TabIndex = 2;
            this.btnBaseImportOK.Text = "#OK";
            this.btnBaseImportOK.UseVisualStyleBackColor = true;
            this.btnBaseImportOK.Click += new System.EventHandler(this.btnBaseImportOK_Click);
            // 
            // btnBaseImportCancel
            // 
            this.btnBaseImportCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnBaseImportCancel.Location = new System.Drawing.Point(315, 129);
            this.btnBaseImportCancel.Name = "btnBaseImportCancel";
            this.btnBaseImportCancel.Size = new System.Drawing.Size(75, 23);
            this.btnBaseImportCancel.TabIndex = 3;
            this.btnBaseImportCancel.Text = "#Cancel";
            this.btnBaseImportCancel.UseVisualStyleBackColor = true;
            // 
            // frmEditBaseImportlblDisplayName
            // 
            this.frmEditBaseImportlblDisplayName.AutoSize = true;
            this.frmEditBaseImportlblDisplayName.Location = new System.Drawing.Point(12, 25);
            this.frmEditBaseImportlblDisplayName.Name = "frmEditBaseImportlblDisplayName";
            this.frmEditBaseImportlblDisplayName.Size = new System.Drawing.Size(79, 13);
            this.frmEditBaseImportlblDisplayName.TabIndex = 0;
            this.frmEditBaseImportlblDisplayName.Text = "#Display Name";
            // 
            // frmBaseImportTxtDisplayName
            // 
            this.frmBaseImportTxtDisplayName.Location = new System.Drawing.Point(146, 25);
            this.frmBaseImportTxtDisplayName.Name = "frmBaseImportTxtDisplayName";
            this.frmBaseImportTxtDisplayName.Size = new System.Drawing.Size(281, 20);
            this.frmBaseImportTxtDisplayName.TabIndex = 1;
            // 
            // frmEditBaseImportlblInfo
            // 
            this.frmEditBaseImportlblInfo.Location = new System.Drawing.Point(12, 57);
            this.frmEditBaseImportlblInfo.Name = "frmEditBaseImportlblInfo";
            this.frmEditBaseImportlblInfo.Size = new System.Drawing.Size(412, 55);
            this.frmEditBaseImportlblInfo.TabIndex = 4;
            this.frmEditBaseImportlblInfo.Text = "#Note: Here you can configure the display name of the import connector. Additiona" +
                "lly configuration for the import connector must be done with the Message Connect" +
                "or configuration tool.";
            // 
            // frmEditBaseImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnBaseImportCancel;
            this.ClientSize = new System.Drawing.Size(440, 164);
            this.Controls.Add(this.frmEditBaseImportlblInfo);
            this.Controls.Add(this.frmBaseImportTxtDisplayName);
            this.Controls.Add(this.frmEditBaseImportlblDisplayName);
            this.Controls.Add(this.btnBaseImportCancel);
            this.Controls.Add(this.btnBaseImportOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditBaseImport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmEditBaseImport";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
