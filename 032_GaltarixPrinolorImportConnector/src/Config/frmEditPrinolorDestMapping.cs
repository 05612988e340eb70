/*
 * Extends the destination-mapping dialog with service, recipient, subject and originator filters
 * and a read-only XML type box. It plugs into the base through its three hooks: ChildInitConfig
 * fills the extra boxes, ChildGetConfig copies them into the mapping being saved, and
 * ChildIsValidForm requires a service filter. Choosing a destination updates the XML type text,
 * and the Shown handler relabels the title, group and extra labels from resources.
 */
using System;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public class frmEditPrinolorDestMapping : frmEditDestMapping
    {
        private System.ComponentModel.IContainer components;
        private TextBox txtServiceFilter;
        private TextBox txtXmlType;
        private Label lblXmlType;
        private TextBox txtRecipientFilter;
        private Label lblRecipientFilter;
        private TextBox txtOriginatorFilter;
        private TextBox txtSubjectFilter;
        private Label lblSubjectFilter;
        private Label lblOriginatorFilter;

        public frmEditPrinolorDestMapping()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base constructor builds the base controls and fills the destination list first; this
        /// InitializeComponent then adds the extra controls and hooks the combo box's
        /// SelectedIndexChanged.
        /// </summary>
        public frmEditPrinolorDestMapping(ConnectionConfig connection, ConfigInfo configuration)
            : base(connection, configuration)
        {
            InitializeComponent();
        }

        public frmEditPrinolorDestMapping(ConnectionConfig connection, 
            ConnectionConfig.ConnectionDestinationMapping mapping, ConfigInfo configuration)
            : base(connection, mapping, configuration)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called from the base GetConfig, so these values reach the edited mapping only after
        /// validation passes in btnSave_Click.
        /// </summary>
        protected override void ChildGetConfig(ConnectionConfig.ConnectionDestinationMapping config)
        {
            config.Service = txtServiceFilter.Text;
            config.RecipientList = txtRecipientFilter.Text;
            config.Subject = txtSubjectFilter.Text;
            config.Originator = txtOriginatorFilter.Text;
        }

        /// <summary>
        /// Runs inside the base InitForm before the destination is selected; that selection raises
        /// SelectedIndexChanged, which may rewrite the XML type set here.
        /// </summary>
        protected override void ChildInitConfig()
        {
            txtServiceFilter.Text = _mapping.Service;
            txtSubjectFilter.Text = _mapping.Subject;
            txtOriginatorFilter.Text = _mapping.Originator;

            // The XML type is shown only when the mapping's destination exists.
            txtRecipientFilter.Text = _mapping.RecipientList;
            DestinationConfig dest = _configuration.GetDestination(_mapping.DestinationId);
            if(dest != null)
            {
                txtXmlType.Text = string.Format(Resources.XmlTypeDisplayStyle, 
                    dest.XmlTypeNamespace, dest.XmlTypeRootElement);
            }
            if (string.IsNullOrEmpty(txtRecipientFilter.Text))
            {
                // Empty filters are shown as "*", matching the base address filter.
                txtRecipientFilter.Text = "*";
            }
            if (string.IsNullOrEmpty(txtSubjectFilter.Text))
            {
                txtSubjectFilter.Text = "*";
            }
            if (string.IsNullOrEmpty(txtOriginatorFilter.Text))
            {
                txtOriginatorFilter.Text = "*";
            }
        }
        protected override bool ChildIsValidForm(ConnectionConfig.ConnectionDestinationMapping mapping)
        {
            // Only the service filter is required; recipient, subject and originator may be empty,
            // and a false return here skips the base checks.
            if (string.IsNullOrEmpty(mapping.Service))
            {
                MessageBox.Show(
                Resources.MessageEmptyDestinationMappingServiceFilter,
                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                txtServiceFilter.Focus();
                txtServiceFilter.SelectAll();
                return false;
            }
            return true;
        }
        private void cboDestinations_SelectedIndexChanged(object sender, EventArgs e)
        {
            int destId;
            // With no selection the key is empty and the parse fails, leaving the XML type text
            // unchanged.
            if (Int32.TryParse(GetComboValue(cboDestinations.SelectedItem), out destId))
            {
                DestinationConfig dest = _configuration.GetDestination(destId);
                if (dest != null)
                {
                    // Namespace and root both set gives the formatted display; root only gives the
                    // bare root name; any other case, including a namespace without a root, clears
                    // the box.
                    if (!string.IsNullOrEmpty(dest.XmlTypeNamespace) &&
                        !string.IsNullOrEmpty(dest.XmlTypeRootElement))
                    {
                        txtXmlType.Text = string.Format(Resources.XmlTypeDisplayStyle,
                            dest.XmlTypeNamespace, dest.XmlTypeRootElement);
                    }
                    else if (string.IsNullOrEmpty(dest.XmlTypeNamespace) &&
                        !string.IsNullOrEmpty(dest.XmlTypeRootElement))
                    {
                        txtXmlType.Text = dest.XmlTypeRootElement;
                    }
                    else
                    {
                        txtXmlType.Text = "";
                    }
                }
            }
        }
        private void frmEditPRINOLORDestMapping_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load, so these captions replace the title and group text that
            // LocalizeForm set.
            this.grpDestMapping.Text = Resources.txtRule;
            this.Text = Resources.txtRule;
            this.lblXmlType.Text = Resources.lblXmlType;
            this.lblRecipientFilter.Text = Resources.lblRecipientFilter;
            this.lblSubjectFilter.Text = Resources.lblSubjectFilter;
            this.lblOriginatorFilter.Text = Resources.lblOriginatorFilter;
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.txtServiceFilter = new System.Windows.Forms.TextBox();
            this.lblRecipientFilter = new System.Windows.Forms.Label();
            this.txtRecipientFilter = new System.Windows.Forms.TextBox();
            this.lblXmlType = new System.Windows.Forms.Label();
            this.txtXmlType = new System.Windows.Forms.TextBox();
            this.txtSubjectFilter = new System.Windows.Forms.TextBox();
            this.txtOriginatorFilter = new System.Windows.Forms.TextBox();
            this.lblSubjectFilter = new System.Windows.Forms.Label();
            this.lblOriginatorFilter = new System.Windows.Forms.Label();
            this.grpDestMapping.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblServiceFilter
            // 
            this.lblServiceFilter.Size = new System.Drawing.Size(65, 13);
            this.lblServiceFilter.Text = "&Service filter";
            // 
            // grpDestMapping
            // 
            this.grpDestMapping.Controls.Add(this.lblOriginatorFilter);
            this.grpDestMapping.Controls.Add(this.lblSubjectFilter);
            this.grpDestMapping.Controls.Add(this.txtOriginatorFilter);
            this.grpDestMapping.Controls.Add(this.txtSubjectFilter);
            this.grpDestMapping.Controls.Add(this.txtXmlType);
            this.grpDestMapping.Controls.Add(this.lblXmlType);
            this.grpDestMapping.Controls.Add(this.txtRecipientFilter);
            this.grpDestMapping.Controls.Add(this.lblRecipientFilter);
            this.grpDestMapping.Controls.Add(this.txtServiceFilter);
            this.grpDestMapping.Size = new System.Drawing.Size(429, 209);
            this.grpDestMapping.Text = "Destination mapping";
            this.grpDestMapping.Controls.SetChildIndex(this.lblServiceFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblAddressFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblDestination, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.cboDestinations, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtAddressFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtServiceFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblRecipientFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtRecipientFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblXmlType, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtXmlType, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtSubjectFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtOriginatorFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblSubjectFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblOriginatorFilter, 0);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(204, 227);
            this.btnOK.Text = "&OK";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(285, 227);
            this.btnClose.Text = "&Cancel";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(366, 227);
            this.btnHelp.Text = "&Help";
            // 
            // lblDestination
            // 
            this.lblDestination.Location = new System.Drawing.Point(23, 97);
            this.lblDestination.Text = "Destination";
            // 
            // cboDestinations
            // 
            this.cboDestinations.Location = new System.Drawing.Point(133, 97);
            this.cboDestinations.SelectedIndexChanged += new System.EventHandler(this.cboDestinations_SelectedIndexChanged);
            // 
            // txtAddressFilter
            // 
            this.txtAddressFilter.Location = new System.Drawing.Point(133, 71);
            this.txtAddressFilter.Text = "*";
            // 
            // lblAddressFilter
            // 
            this.lblAddressFilter.Location = new System.Drawing.Point(23, 71);
            this.lblAddressFilter.Size = new System.Drawing.Size(45, 13);
            this.lblAddressFilter.Text = "&Address";
            // 
            // txtServiceFilter
            // 
            this.txtServiceFilter.Location = new System.Drawing.Point(133, 19);
            this.txtServiceFilter.MaxLength = 255;
            this.txtServiceFilter.Name = "txtServiceFilter";
            this.txtServiceFilter.Size = new System.Drawing.Size(287, 20);
            this.txtServiceFilter.TabIndex = 10;
            // 
            // lblRecipientFilter
            // 
            this.lblRecipientFilter.AutoSize = true;
            this.lblRecipientFilter.Location = new System.Drawing.Point(23, 45);
            this.lblRecipientFilter.Name = "lblRecipientFilter";
            this.lblRecipientFilter.Size = new System.Drawing.Size(67, 13);
            this.lblRecipientFilter.TabIndex = 31;
            this.lblRecipientFilter.Text = "Recipient list";
            // 
            // txtRecipientFilter
            // 
            this.txtRecipientFilter.Location = new System.Drawing.Point(133, 45);
            this.txtRecipientFilter.Name = "txtRecipientFilter";
            this.txtRecipientFilter.Size = new System.Drawing.Size(287, 20);
            this.txtRecipientFilter.TabIndex = 32;
            this.txtRecipientFilter.Text = "*";
            // 
            // lblXmlType
            // 
            this.lblXmlType.AutoSize = true;
            this.lblXmlType.Location = new System.Drawing.Point(23, 127);
            this.lblXmlType.Name = "lblXmlType";
            this.lblXmlType.Size = new System.Drawing.Size(52, 13);
            this.lblXmlType.TabIndex = 33;
            this.lblXmlType.Text = "XML type";
            // 
            // txtXmlType
            // 
            this.txtXmlType.Location = new System.Drawing.Point(133, 127);
            this.txtXmlType.Name = "txtXmlType";
            this.txtXmlType.ReadOnly = true;
            this.txtXmlType.Size = new System.Drawing.Size(287, 20);
            this.txtXmlType.TabIndex = 34;
            // 
            // txtSubjectFilter
            // 
            this.txtSubjectFilter.Location = new System.Drawing.Point(133, 153);
            this.txtSubjectFilter.Name = "txtSubjectFilter";
            this.txtSubjectFilter.Size = new System.Drawing.Size(287, 20);
            this.txtSubjectFilter.TabIndex = 35;
            this.txtSubjectFilter.Text = "*";
            // 
            // txtOriginatorFilter
            // 
            this.txtOriginatorFilter.Location = new System.Drawing.Point(133, 179);
            this.txtOriginatorFilter.Name = "txtOriginatorFilter";
            this.txtOriginatorFilter.Size = new System.Drawing.Size(287, 20);
            this.txtOriginatorFilter.TabIndex = 36;
            this.txtOriginatorFilter.Text = "*";
            // 
            // lblSubjectFilter
            // 
            this.lblSubjectFilter.AutoSize = true;
            this.lblSubjectFilter.Location = new System.Drawing.Point(23, 153);
            this.lblSubjectFilter.Name = "lblSubjectFilter";
            this.lblSubjectFilter.Size = new System.Drawing.Size(43, 13);
            this.lblSubjectFilter.TabIndex = 37;
            this.lblSubjectFilter.Text = "Subject";
            // 
            // lblOriginatorFilter
            // 
            this.lblOriginatorFilter.AutoSize = true;
            this.lblOriginatorFilter.Location = new System.Drawing.Point(23, 179);
            this.lblOriginatorFilter.Name = "lblOriginatorFilter";
            this.lblOriginatorFilter.Size = new System.Drawing.Size(52, 13);
            this.lblOriginatorFilter.TabIndex = 38;
            this.lblOriginatorFilter.Text = "Originator";
            // 
            // frmEditPrinolorDestMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 260);
            this.Name = "frmEditPrinolorDestMapping";
            this.Text = "frmEditKcDestMapping";
            this.Shown += new System.EventHandler(this.frmEditPRINOLORDestMapping_Shown);
            this.grpDestMapping.ResumeLayout(false);
            this.grpDestMapping.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
