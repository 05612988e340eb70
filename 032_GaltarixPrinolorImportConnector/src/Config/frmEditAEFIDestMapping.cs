/*
 * An edit dialog for one destination mapping rule, built on a base mapping editor. It adds a
 * service choice and recipient, subject, originator and input source filters, and shows the chosen
 * destination's XML type. ChildInitConfig loads controls from _mapping, ChildGetConfig writes them
 * back, and ChildIsValidForm rejects an empty service. Empty filters are shown as "*". Changing
 * the service turns the recipient and subject filters on or off, and changing the destination
 * refreshes the read-only XML type box.
 */
using System;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config {
    public class frmEditAEFIDestMapping : frmEditDestMapping {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cboService;
        private System.Windows.Forms.Label lblXmlType;
        private System.Windows.Forms.TextBox txtXmlType;
        private System.Windows.Forms.Label lblRecipientFilter;
        private System.Windows.Forms.TextBox txtRecipientFilter;
        private System.Windows.Forms.Label lblOriginatorFilter;
        private System.Windows.Forms.Label lblSubjectFilter;
        private System.Windows.Forms.TextBox txtOriginatorFilter;
        private System.Windows.Forms.TextBox txtSubjectFilter;
        private System.Windows.Forms.Label lblSourceName;
        private System.Windows.Forms.TextBox txtSourceName;

        /// <summary>
        /// Builds the controls only: the service combo gets no items, and the icon is not changed.
        /// </summary>
        public frmEditAEFIDestMapping() {
            InitializeComponent();
        }

        public frmEditAEFIDestMapping(ConnectionConfig connection, ConfigInfo configuration)
            : base(connection, configuration) {
            InitializeComponent();
            // The icon from this project's resources is used only when the active brand is not
            // PRINOLOR.
            if (!BrandProviderRegistry.IsPRINOLOR)
                this.Icon = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Icon;
            // This must run after InitializeComponent, because cboService is created there.
            InitServiceCombo();
        }

        public frmEditAEFIDestMapping(ConnectionConfig connection, ConnectionConfig.ConnectionDestinationMapping mapping,
            ConfigInfo configuration) : base(connection, mapping, configuration) {
            InitializeComponent();
            if (!BrandProviderRegistry.IsPRINOLOR)
                this.Icon = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Icon;
            InitServiceCombo();
        }

        private void InitServiceCombo() {
            // Clearing first keeps a repeated call from adding each service twice.
            cboService.Items.Clear();
            cboService.Items.Add(new ComboItem("EMAIL", "EMAIL"));
            cboService.Items.Add(new ComboItem("FAX", "FAX"));
            cboService.Items.Add(new ComboItem("FOLDER", "FOLDER"));
            cboService.Items.Add(new ComboItem("WEB-SERVICE", "WEB-SERVICE"));
            // The key "*" is shown as "ANY"; cboService_SelectedIndexChanged tests this key, not
            // the display text.
            cboService.Items.Add(new ComboItem("*", "ANY"));
        }

        /// <summary>
        /// Each text box is copied even while disabled, so a greyed-out filter still saves whatever
        /// text it holds.
        /// </summary>
        protected override void ChildGetConfig(ConnectionConfig.ConnectionDestinationMapping config) {
            config.Service = GetComboValue(cboService.SelectedItem);
            config.RecipientList = txtRecipientFilter.Text;
            config.Subject = txtSubjectFilter.Text;
            config.Originator = txtOriginatorFilter.Text;
            config.InputSourceName = txtSourceName.Text;
        }

        protected override void ChildInitConfig() {
            SelectComboValue(cboService, _mapping.Service);
            txtSubjectFilter.Text = _mapping.Subject;
            txtOriginatorFilter.Text = _mapping.Originator;
            // A missing input source name is shown as "*", the same as the other filters.
            if (String.IsNullOrEmpty(_mapping.InputSourceName)) {
                txtSourceName.Text = "*";
            }
            else {
                txtSourceName.Text = _mapping.InputSourceName;
            }

            // If no destination matches the id, txtXmlType keeps its previous text. Here both XML
            // type parts are always formatted, even when one is empty.
            DestinationConfig destination = _configuration.GetDestination(_mapping.DestinationId);
            if (destination != null) {
                txtXmlType.Text = string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeDisplayStyle,
                    destination.XmlTypeNamespace, destination.XmlTypeRootElement);
            }
            // The recipient list is loaded whether or not the destination is found; an empty
            // value is filled by the "*" default below.
            txtRecipientFilter.Text = _mapping.RecipientList;

            if (String.IsNullOrEmpty(txtRecipientFilter.Text)) {
                txtRecipientFilter.Text = "*";
            }

            if (String.IsNullOrEmpty(txtSubjectFilter.Text)) {
                txtSubjectFilter.Text = "*";
            }

            if (String.IsNullOrEmpty(txtOriginatorFilter.Text)) {
                txtOriginatorFilter.Text = "*";
            }
        }

        /// <summary>
        /// Only the service is checked. The dialog shows a message, puts focus back on the combo,
        /// and returns false so the caller can keep the form open.
        /// </summary>
        protected override bool ChildIsValidForm(ConnectionConfig.ConnectionDestinationMapping mapping) {
            if (String.IsNullOrEmpty(mapping.Service)) {
                MessageBox.Show(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageEmptyDestinationMappingServiceFilter,
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                cboService.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Worked cases: namespace "ns" with root "Order" uses the XmlTypeDisplayStyle format, an
        /// empty namespace with root "Order" shows just "Order", and an empty root clears the box.
        /// If the id does not parse or no destination matches, the box is left as it was.
        /// </summary>
        private void cboDestinations_SelectedIndexChanged(object sender, EventArgs e) {
            int destinationId;
            if (Int32.TryParse(GetComboValue(cboDestinations.SelectedItem), out destinationId)) {
                DestinationConfig destination = _configuration.GetDestination(destinationId);
                if (destination != null) {
                    if (!String.IsNullOrEmpty(destination.XmlTypeNamespace) && !String.IsNullOrEmpty(destination.XmlTypeRootElement)) {
                        txtXmlType.Text = string.Format(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeDisplayStyle,
                            destination.XmlTypeNamespace, destination.XmlTypeRootElement);
                    }
                    else if (String.IsNullOrEmpty(destination.XmlTypeNamespace) && !String.IsNullOrEmpty(destination.XmlTypeRootElement)) {
                        txtXmlType.Text = destination.XmlTypeRootElement;
                    }
                    else {
                        txtXmlType.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder texts, such as "#XmlType", with resource strings
        /// once the form is shown.
        /// </summary>
        private void frmEditAEFIDestMapping_Shown(object sender, EventArgs e) {
            grpDestMapping.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.txtRule;
            this.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.txtRule;
            lblXmlType.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblXmlType;
            lblRecipientFilter.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblRecipientFilter;
            lblSubjectFilter.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblSubjectFilter;
            lblOriginatorFilter.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblOriginatorFilter;
            lblSourceName.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblSourceName;
        }

        /// <summary>
        /// Worked cases: EMAIL, FAX and ANY ("*") enable the recipient filter, while FOLDER and
        /// WEB-SERVICE disable it. Every service except WEB-SERVICE enables the subject filter.
        /// With nothing selected, both filters stay disabled.
        /// </summary>
        private void cboService_SelectedIndexChanged(object sender, EventArgs e) {
            bool canRecipients = false;
            bool canSubject = false;

            if (cboService.SelectedItem != null) {
                var combo = cboService.SelectedItem as ComboItem;

                //recipients
                canRecipients = combo.Key == "EMAIL" || combo.Key == "FAX" || combo.Key == "*";
                if (combo.Key == "FOLDER" || combo.Key == "WEB-SERVICE") {
                    canRecipients = false;
                }

                //subject
                canSubject = combo.Key != "WEB-SERVICE";
            }

            // Each label follows its text box, so the whole row looks greyed out together.
            txtRecipientFilter.Enabled = canRecipients;
            lblRecipientFilter.Enabled = canRecipients;

            txtSubjectFilter.Enabled = canSubject;
            lblSubjectFilter.Enabled = canSubject;
        }

        protected override void Dispose(bool disposing) {
            // Components are released only on an explicit dispose. The base class then releases
            // its own resources.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the extra controls and adds them to the base form's group box, then moves the
        /// base form's buttons and address and destination rows. The filter boxes start at "*". The
        /// label texts set here are replaced by the Shown handler.
        /// </summary>
        private void InitializeComponent() {
            this.cboService = new System.Windows.Forms.ComboBox();
            this.lblXmlType = new System.Windows.Forms.Label();
            this.txtXmlType = new System.Windows.Forms.TextBox();
            this.lblRecipientFilter = new System.Windows.Forms.Label();
            this.txtRecipientFilter = new System.Windows.Forms.TextBox();
            this.lblOriginatorFilter = new System.Windows.Forms.Label();
            this.lblSubjectFilter = new System.Windows.Forms.Label();
            this.txtOriginatorFilter = new System.Windows.Forms.TextBox();
            this.txtSubjectFilter = new System.Windows.Forms.TextBox();
            this.lblSourceName = new System.Windows.Forms.Label();
            this.txtSourceName = new System.Windows.Forms.TextBox();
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
            this.grpDestMapping.Controls.Add(this.txtSourceName);
            this.grpDestMapping.Controls.Add(this.lblSourceName);
            this.grpDestMapping.Controls.Add(this.txtOriginatorFilter);
            this.grpDestMapping.Controls.Add(this.lblOriginatorFilter);
            this.grpDestMapping.Controls.Add(this.txtSubjectFilter);
            this.grpDestMapping.Controls.Add(this.lblSubjectFilter);
            this.grpDestMapping.Controls.Add(this.txtRecipientFilter);
            this.grpDestMapping.Controls.Add(this.lblRecipientFilter);
            this.grpDestMapping.Controls.Add(this.lblXmlType);
            this.grpDestMapping.Controls.Add(this.cboService);
            this.grpDestMapping.Controls.Add(this.txtXmlType);
            this.grpDestMapping.Size = new System.Drawing.Size(429, 233);
            this.grpDestMapping.Text = "Destination mapping";
            this.grpDestMapping.Controls.SetChildIndex(this.lblServiceFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblAddressFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtAddressFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtXmlType, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblDestination, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.cboDestinations, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.cboService, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblXmlType, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblRecipientFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtRecipientFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblSubjectFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtSubjectFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblOriginatorFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtOriginatorFilter, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.lblSourceName, 0);
            this.grpDestMapping.Controls.SetChildIndex(this.txtSourceName, 0);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(204, 251);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(285, 251);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Cancel";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(366, 251);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "&Help";
            // 
            // lblDestination
            // 
            this.lblDestination.Location = new System.Drawing.Point(23, 100);
            this.lblDestination.TabIndex = 6;
            this.lblDestination.Text = "Destination";
            // 
            // cboDestinations
            // 
            this.cboDestinations.Location = new System.Drawing.Point(133, 97);
            this.cboDestinations.TabIndex = 7;
            this.cboDestinations.SelectedIndexChanged += new System.EventHandler(this.cboDestinations_SelectedIndexChanged);
            // 
            // txtAddressFilter
            // 
            this.txtAddressFilter.Location = new System.Drawing.Point(133, 71);
            this.txtAddressFilter.TabIndex = 5;
            this.txtAddressFilter.Text = "*";
            // 
            // lblAddressFilter
            // 
            this.lblAddressFilter.Location = new System.Drawing.Point(23, 74);
            this.lblAddressFilter.Size = new System.Drawing.Size(45, 13);
            this.lblAddressFilter.TabIndex = 4;
            this.lblAddressFilter.Text = "Address";
            // 
            // cboService
            // 
            this.cboService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboService.FormattingEnabled = true;
            this.cboService.Location = new System.Drawing.Point(133, 19);
            this.cboService.Name = "cboService";
            this.cboService.Size = new System.Drawing.Size(287, 21);
            this.cboService.TabIndex = 1;
            this.cboService.SelectedIndexChanged += new System.EventHandler(this.cboService_SelectedIndexChanged);
            // 
            // lblXmlType
            // 
            this.lblXmlType.AutoSize = true;
            this.lblXmlType.Location = new System.Drawing.Point(23, 127);
            this.lblXmlType.Name = "lblXmlType";
            this.lblXmlType.Size = new System.Drawing.Size(55, 13);
            this.lblXmlType.TabIndex = 8;
            this.lblXmlType.Text = "#XmlType";
            // 
            // txtXmlType
            // 
            this.txtXmlType.Location = new System.Drawing.Point(133, 124);
            this.txtXmlType.Name = "txtXmlType";
            this.txtXmlType.ReadOnly = true;
            this.txtXmlType.Size = new System.Drawing.Size(287, 20);
            this.txtXmlType.TabIndex = 9;
            // 
            // lblRecipientFilter
            // 
            this.lblRecipientFilter.AutoSize = true;
            this.lblRecipientFilter.Location = new System.Drawing.Point(23, 48);
            this.lblRecipientFilter.Name = "lblRecipientFilter";
            this.lblRecipientFilter.Size = new System.Drawing.Size(55, 13);
            this.lblRecipientFilter.TabIndex = 2;
            this.lblRecipientFilter.Text = "#XmlType";
            // 
            // txtRecipientFilter
            // 
            this.txtRecipientFilter.Location = new System.Drawing.Point(133, 45);
            this.txtRecipientFilter.Name = "txtRecipientFilter";
            this.txtRecipientFilter.Size = new System.Drawing.Size(287, 20);
            this.txtRecipientFilter.TabIndex = 3;
            // 
            // lblOriginatorFilter
            // 
            this.lblOriginatorFilter.AutoSize = true;
            this.lblOriginatorFilter.Location = new System.Drawing.Point(23, 179);
            this.lblOriginatorFilter.Name = "lblOriginatorFilter";
            this.lblOriginatorFilter.Size = new System.Drawing.Size(52, 13);
            this.lblOriginatorFilter.TabIndex = 12;
            this.lblOriginatorFilter.Text = "Originator";
            // 
            // lblSubjectFilter
            // 
            this.lblSubjectFilter.AutoSize = true;
            this.lblSubjectFilter.Location = new System.Drawing.Point(23, 153);
            this.lblSubjectFilter.Name = "lblSubjectFilter";
            this.lblSubjectFilter.Size = new System.Drawing.Size(43, 13);
            this.lblSubjectFilter.TabIndex = 10;
            this.lblSubjectFilter.Text = "Subject";
            // 
            // txtOriginatorFilter
            // 
            this.txtOriginatorFilter.Location = new System.Drawing.Point(133, 176);
            this.txtOriginatorFilter.Name = "txtOriginatorFilter";
            this.txtOriginatorFilter.Size = new System.Drawing.Size(287, 20);
            this.txtOriginatorFilter.TabIndex = 13;
            this.txtOriginatorFilter.Text = "*";
            // 
            // txtSubjectFilter
            // 
            this.txtSubjectFilter.Location = new System.Drawing.Point(133, 150);
            this.txtSubjectFilter.Name = "txtSubjectFilter";
            this.txtSubjectFilter.Size = new System.Drawing.Size(287, 20);
            this.txtSubjectFilter.TabIndex = 11;
            this.txtSubjectFilter.Text = "*";
            // 
            // lblSourceName
            // 
            this.lblSourceName.AutoSize = true;
            this.lblSourceName.Location = new System.Drawing.Point(23, 206);
            this.lblSourceName.Name = "lblSourceName";
            this.lblSourceName.Size = new System.Drawing.Size(99, 13);
            this.lblSourceName.TabIndex = 14;
            this.lblSourceName.Text = "Input Source Name";
            // 
            // txtSourceName
            // 
            this.txtSourceName.Location = new System.Drawing.Point(133, 202);
            this.txtSourceName.Name = "txtSourceName";
            this.txtSourceName.Size = new System.Drawing.Size(287, 20);
            this.txtSourceName.TabIndex = 15;
            this.txtSourceName.Text = "*";
            // 
            // frmEditAEFIDestMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 281);
            this.Name = "frmEditAEFIDestMapping";
            this.Text = "Destination mapping";
            this.Shown += new System.EventHandler(this.frmEditAEFIDestMapping_Shown);
            this.grpDestMapping.ResumeLayout(false);
            this.grpDestMapping.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
