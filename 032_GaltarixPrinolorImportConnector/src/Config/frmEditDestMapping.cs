/*
 * Provides a dialog that edits one destination mapping of a connection: an address filter and a
 * destination chosen from the configuration's destinations. Every constructor goes through InitMe,
 * which builds the controls and fills the destination list before the form loads. The Load handler
 * then applies localized captions and copies the mapping into the controls. On OK, the controls
 * are read into a fresh mapping, validated, and copied onto the mapping object the caller passed
 * in; a new mapping is also added to the connection. Derived forms extend the dialog through three
 * virtual hooks called during loading, reading and validation.
 */
using System;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmEditDestMapping : Form
    {
        /// <summary>
        /// Protected so derived forms can look up destinations in it; it also supplies the
        /// destination list and the next mapping id.
        /// </summary>
        protected ConfigInfo _configuration;

        Logger _logger = Logger.GetLoggerInstance(typeof(frmEditDestMapping));
        ConnectionConfig _connection;
        /// <summary>
        /// The mapping being edited; btnSave_Click writes the accepted values into this same
        /// object, so the caller's reference sees the changes.
        /// </summary>
        protected ConnectionConfig.ConnectionDestinationMapping _mapping;
        /// <summary>
        /// Works on freshly created objects, so saving touches none of the caller's data.
        /// </summary>
        public frmEditDestMapping()
        {
            InitMe(new ConnectionConfig(), new ConfigInfo(),
                new ConnectionConfig.ConnectionDestinationMapping());
        }

        /// <summary>
        /// Edits a freshly created mapping; on save it is numbered and appended to the connection
        /// when its Id is 0.
        /// </summary>
        public frmEditDestMapping(ConnectionConfig connection, ConfigInfo configuration)
        {
            InitMe(connection, configuration, new ConnectionConfig.ConnectionDestinationMapping());
        }

        /// <summary>
        /// Edits the given mapping in place.
        /// </summary>
        public frmEditDestMapping(ConnectionConfig connection, 
            ConnectionConfig.ConnectionDestinationMapping mapping, ConfigInfo configuration)
        {
            InitMe(connection, configuration, mapping);
        }

        /// <summary>
        /// Called at the start of InitForm, before the base controls are filled, so overrides can
        /// load their own controls from _mapping.
        /// </summary>
        protected virtual void ChildInitConfig()
        {
            //to be overriden by children controls
        }

        /// <summary>
        /// Runs first in ValidateInput; returning false stops the save before the base address and
        /// destination checks.
        /// </summary>
        protected virtual bool ChildIsValidForm(ConnectionConfig.ConnectionDestinationMapping mapping)
        {
            return true;
        }

        /// <summary>
        /// Called by GetConfig after the destination and address are set, so overrides can copy
        /// their own controls into the new mapping.
        /// </summary>
        protected virtual void ChildGetConfig(ConnectionConfig.ConnectionDestinationMapping config)
        {
            //to be overriden by children controls
        }

        private void InitMe(ConnectionConfig connection, 
            ConfigInfo configuration, ConnectionConfig.ConnectionDestinationMapping mapping)
        {
            // Controls must exist before LoadDestinations fills the combo box, and filling it
            // here, ahead of the Load event, lets InitForm select the stored destination.
            InitializeComponent();    
            _configuration = configuration;
            _connection = connection;
            _mapping = mapping;
            LoadDestinations();
        }

        private void InitForm()
        {
            //post initialization
            ChildInitConfig();
            txtAddressFilter.Text = _mapping.Address;
            // Selects the item whose key equals the stored id as text; if no key matches, the
            // selection is left as it was.
            SelectComboValue(cboDestinations, _mapping.DestinationId.ToString());
            //make sure it is not empty
            if (string.IsNullOrEmpty(txtAddressFilter.Text))
            {
                // An empty stored address is shown as "*", so the non-empty address check passes
                // unless the user clears the box.
                txtAddressFilter.Text = "*";
            }
        }
        private void LocalizeForm()
        {
            // Runs from the Load handler before InitForm; captions set here replace those applied
            // from resources in InitializeComponent.
            this.Text = Resources.frmDestMappingsTitle;
            grpDestMapping.Text = Resources.grpDestMappingDestMappings;
            lblDestination.Text = Resources.lblDestinationDestMappings;
            lblAddressFilter.Text = Resources.lblAddressFilterDestMappings;
            lblServiceFilter.Text = Resources.lblServiceFilterDestMappings;
            btnOK.Text = Resources.btnOKDestMappings;
            btnClose.Text = Resources.btnCloseDestMappings;
            btnHelp.Text = Resources.btnHelpDestMappings;
        }

        #region Button Control Events

        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Reads the controls into a separate object so a failed validation leaves _mapping
            // untouched.
            ConnectionConfig.ConnectionDestinationMapping config = GetConfig();
            if (ValidateInput(config) == false) 
                return;
            _mapping.DestinationId = config.DestinationId;
            _mapping.Service = config.Service;
            _mapping.Address = config.Address;
            _mapping.RecipientList = config.RecipientList;
            _mapping.Subject = config.Subject;
            _mapping.Originator = config.Originator;
            _mapping.InputSourceName = config.InputSourceName;
            // An Id of 0 marks a mapping not yet in the connection: it gets the largest existing
            // id plus one (highest 4 gives 5) and is appended, so re-saving an existing mapping
            // does not add it again.
            if (_mapping.Id == 0)
            {
                _mapping.Id = _configuration.GetMaxMappingId(_connection) + 1;
                _connection.DesinationMappings.Add(_mapping);
            }
            // Setting DialogResult already ends a modal dialog; Close also ends a form shown
            // modelessly.
            DialogResult = DialogResult.OK;
            Close();
        }

        private ConnectionConfig.ConnectionDestinationMapping GetConfig()
        {
            int id = 0;
            ConnectionConfig.ConnectionDestinationMapping config = new ConnectionConfig.ConnectionDestinationMapping();
            // The selected item's key is the destination id as text; with no selection the key is
            // empty, TryParse fails and id stays 0, which ValidateInput rejects.
            Int32.TryParse(GetComboValue(cboDestinations.SelectedItem), out id);
            config.DestinationId = id;
            config.Address = txtAddressFilter.Text;
            ChildGetConfig(config);
            return config;
        }

        private void LoadDestinations()
        {
            cboDestinations.Items.Clear();
            foreach (DestinationConfig dest in _configuration.Destinations)
            {
                // Each item holds the id as its key and the destination name as display text; the
                // Clear above keeps repeated calls from duplicating entries.
                cboDestinations.Items.Add(new ComboItem(dest.Id.ToString(), dest.DestinationName));
            }
        }
        #endregion

        #region Combo Box Methods
        protected string GetComboValue(object selectedItem)
        {
            if (selectedItem == null) return string.Empty;
            // Items are added only as ComboItem by LoadDestinations, so the cast holds for this
            // combo box.
            return ((ComboItem)selectedItem).Key;
        }
        protected void SelectComboValue(ComboBox cbo, string key)
        {
            // Keys are compared as exact strings, so "5" matches only a key of "5"; the first
            // match wins.
            foreach (ComboItem item in cbo.Items)
            {
                if (item.Key == key)
                {
                    cbo.SelectedItem = item;
                    break;
                }
            }
        }
        #endregion

        private bool ValidateInput(ConnectionConfig.ConnectionDestinationMapping mapping)
        {
            // The derived check runs first, so its message appears before the address and
            // destination messages; each failed check shows one message, focuses its control and
            // stops.
            if (ChildIsValidForm(mapping) == false) return false;
            if (string.IsNullOrEmpty(mapping.Address))
            {
                MessageBox.Show(
                Resources.MessageEmptyDestinationMappingAddressFilter,
                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                txtAddressFilter.Focus();
                return false;
            }
            // Zero means no destination id could be parsed from the combo box.
            if (mapping.DestinationId == 0)
            {
                MessageBox.Show(
                Resources.MessageEmptyDestinationMappingDestination,
                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                cboDestinations.Focus();
                return false;
            }
            return true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmEditDestMapping_Load(object sender, EventArgs e)
        {
            // Localization precedes InitForm, and both run after the constructor has filled the
            // destination list.
            LocalizeForm();
            InitForm();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void ShowHelp()
        {
            // The help button and F1 both end here; the page path is joined to the brand's web
            // help root with a backslash.
            WebHelp.Instance.ShowHelp(string.Format(@"{0}\{1}",
                BrandProviderRegistry.Instance().GetWebHelpPath(),
                @"Connections\c_destinationmappingwindow.html"));
        }

        private void frmEditDestMapping_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

    }

}
