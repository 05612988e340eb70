/*
 * Edits the settings of one PRINOLOR import connection, extending the shared connector editor with
 * a list of queues to poll, a time-base choice and server credentials. The overridden Child* hooks
 * move data between _connectionConfig and the controls: ChildInitConfig fills the controls,
 * ChildPrepareConfiguration writes them back, and ChildIsValidForm sends the user to the queue
 * list on queue errors. The constructor moves the default-destination controls into the connection
 * group and drops the destination-mappings tab. An extra OK handler keeps the dialog open when the
 * chosen default destination has an XML type.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;
using Galtarix.PRINOLOR.ImportConnector.Config.tws_fax;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;

#endregion Using Directives

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// allow user to define configuration.
    /// </summary>
    public class frmEditPrinolorConnection : frmEditConnector
    {
        #region Constructor
        /// <summary>
        /// Constructor for Add / Edit Connector frmEditConnection
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuration"></param>
        public frmEditPrinolorConnection(ConnectionConfig connection, ConfigInfo configuration)
            : base(connection, configuration)
        {
            // Must run before SetupPop3GridView, which positions controls from the locations and
            // sizes set here.
            InitializeComponent();

            SetupPop3GridView();

            // This handler can reset DialogResult to None, which keeps the dialog open after OK.
            btnSaveConnection.Click += new System.EventHandler(this.btnSaveConnection_Click);
        }

        private void SetupPop3GridView()
        { 
            // Stacks the label 12 pixels under the operating-time label inside grpConnection: with
            // Top 232 and Height 13 it lands at 232 + 13 + 12 = 257.
            lblDefaultDestination.Parent = grpConnection;
            lblDefaultDestination.Left = lblOperatingTime.Left;
            lblDefaultDestination.Top = lblOperatingTime.Top +
                    lblOperatingTime.Height + 12;

            cboDefaultDestination.Parent = grpConnection;
            cboDefaultDestination.Left = chkOperatingTime.Left;
            cboDefaultDestination.Top = lblDefaultDestination.Top;
            // Tab order places the combo right after the operating-time end picker.
            cboDefaultDestination.TabIndex = timeOperatingTo.TabIndex + 1;

            // Destination mappings are not edited for this connector type, so the tab is taken
            // off.
            tabMessageSource.TabPages.Remove(tabDestMappings);
        }

        private void btnSaveConnection_Click(object sender, EventArgs e)
        {
            // Setting DialogResult to None stops the OK button from closing the form.
            if (DefaultDestinationHasXMLType())
            {
                DialogResult = DialogResult.None;
                return;
            }
        }

        /// <summary>
        /// Returns true, after showing an error, only when the selected destination id matches a
        /// configured destination whose XmlTypeRootElement is non-empty. No selection or a negative
        /// id returns false without searching. int.Parse throws if the combo value is not an
        /// integer.
        /// </summary>
        private bool DefaultDestinationHasXMLType()
        {
            if(cboDefaultDestination.SelectedItem == null)
            {
                return false;
            }

            int destID = int.Parse(GetComboValue(cboDefaultDestination.SelectedItem));

            if (destID >= 0)
            {
                foreach (DestinationConfig dest in this._configuration.Destinations )
                {
                    if ((dest.Id == destID) && (!string.IsNullOrEmpty(dest.XmlTypeRootElement)))
                    {
                        MessageBox.Show("The default destination must not have a XML type", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion Constructor

        #region Custom Methods

        /// <summary>
        /// Rebuilds the list from scratch; each item's Name is set to its text so ContainsKey can
        /// detect duplicates when queues are added.
        /// </summary>
        private void LoadQueues(List<string> list)
        {
            lvQueues.Items.Clear();
            foreach (String s in list)
            {
                lvQueues.Items.Add(s).Name = s;
            }
        }

        #endregion Custom Methods

        /// <summary>
        /// Loads the server's user list with the current URL and credentials, lets the user pick
        /// queues in frmAddQueue, and copies over those not already listed. If loading fails, the
        /// error is shown and logged and the picker is never opened.
        /// </summary>
        private void btnAddQueue_Click(object sender, EventArgs e)
        {
            frmAddQueue form = new frmAddQueue();
            WaitForm.ShowMessage(this, Resources.MessageLoadingQueues);
            try
            {
                // must get our list of queues from TWS.
                tws_fax.UserListUser[] eqs = tcsiHelper.LoadPrinolorUsers(txtTwsUrl.Text,txtTWSUserName.Text, (txtTWSPassword.Modified) ? new GaltarixSecureString(txtTWSPassword.Text) : ConfigInfo.DecryptPassword(_connectionConfig.TwsPassword));
                // The picker only receives users after a successful load.
                form.Users = eqs;
                WaitForm.HideMessage();
            }
            catch (Exception ex)
            {
                // The wait message is hidden on both paths so it never stays up behind the error
                // box.
                WaitForm.HideMessage();
                MessageBox.Show(Resources.MessageUnableToRetreiveUserList, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error("Unable to retreive user list from PRINOLOR.", ex);
                form.Dispose();
                return;
            }

            if (form.ShowDialog() == DialogResult.OK)
            {
                foreach (ListViewItem item in form.lvQueues.SelectedItems)
                {
                    // check item is in list
                    if (lvQueues.Items.ContainsKey(item.Name) == false)
                    {
                        // A ListViewItem can belong to only one ListView, so it is taken out of
                        // the picker's list before being added here.
                        form.lvQueues.Items.Remove(item);
                        lvQueues.Items.Add(item);
                    }
                }
                // Marks the configuration changed after any OK, even if every selected queue was
                // already listed.
                _changeManager.SetDirty();
            }
            form.Dispose();
            // set to none as this is the DialogResult from return from frmAddQueue
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// After confirmation, removes the selected queues and rebuilds the list from the remaining
        /// texts, so each item is re-created with its Name set.
        /// </summary>
        private void btnRemoveQueue_Click(object sender, EventArgs e)
        {
            if (lvQueues.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(Resources.MessageConfirmRemoveQueue, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (ListViewItem item in lvQueues.SelectedItems)
                    {                        
                        lvQueues.Items.Remove(item);                        
                    }
                    List<string> list = GetQueues(lvQueues);
                    LoadQueues(list);
                    _changeManager.SetDirty();
                }
            }
        }

        private void SetupListViewQueues()
        {
            lvQueues.View = System.Windows.Forms.View.Details;
            lvQueues.MultiSelect = true;
            lvQueues.FullRowSelect = true;
            // One 295-pixel column fits inside the 300-pixel-wide list.
            lvQueues.Columns.Add(Resources.LvQueuesColumn1Text, 295);
        }

        #region IEditConnection Members

        /// <summary>
        /// Collects item texts in display order; this is the list stored in QueueList.
        /// </summary>
        private List<string> GetQueues(ListView lv)
        {
            List<string> list = new List<string>();
            foreach (ListViewItem item in lv.Items)
            {
                list.Add(item.Text);
            }
            return list;
        }
        #endregion IEditConnection Members

        #region IEditConnection Members

        /// <summary>
        /// The user name and password captions are fixed strings that replace the designer
        /// placeholders.
        /// </summary>
        protected override void ChildLocalize()
        {
            grpPRINOLORQueues.Text = Resources.grpPRINOLORQueuesConnection;

            lblQueues.Text = Resources.lblQueues;
            btnAddQueue.Text = Resources.btnAddQueue;
            btnRemoveQueue.Text = Resources.btnRemoveQueue;

            lblTimeBasePRINOLOR.Text = Resources.lblTimeBasePRINOLOR;
            toolTip1.SetToolTip(cboTimeBaseInPRINOLOR, Resources.Hint_cmbTimeBaseInPRINOLOR);
            lblTWSUserName.Text = "Server User name";
            lblTWSPassword.Text = "Server Password";

        }



        protected override void ChildInitConfig()
        {
            
            // Index 1 is "UTC" and index 0 is "Local", matching the combo's item order; any other
            // stored value, null included, shows as Local.
            cboTimeBaseInPRINOLOR.SelectedIndex = (_connectionConfig.TimeBasePRINOLOR == "UTC") ? 1 : 0;

            SetupListViewQueues();
            // Columns must exist before the queues are loaded in Details view.
            LoadQueues(_connectionConfig.QueueList);
            txtTWSUserName.Text = _connectionConfig.TwsUser;
        }

        /// <summary>
        /// For either queue-related result the source tab is shown with Add focused and the form is
        /// held invalid; every other result is accepted here.
        /// </summary>
        protected override bool ChildIsValidForm(eConnectionConfigValidationResult result)
        {
            if (result == eConnectionConfigValidationResult.NoPrinolorQueueDefined ||
                result == eConnectionConfigValidationResult.InvalidPrinolorUsersInDefinedQueues)
            {
                tabMessageSource.SelectedTab = tabSrc;
                btnAddQueue.Focus();
                return false;
            }
            return true;
        }

        protected override void ChildPrepareConfiguration()
        {
            _connectionConfig.QueueList = GetQueues(lvQueues);
            // Stores "Local" or "UTC", the same text that ChildInitConfig maps back to an index.
            _connectionConfig.TimeBasePRINOLOR = cboTimeBaseInPRINOLOR.SelectedItem.ToString();
            // The password is re-encrypted only when edited; otherwise the stored encrypted value
            // is kept unchanged.
            if (this.txtTWSPassword.Modified)
            {
                _connectionConfig.TwsPassword = ConfigInfo.EncryptPassword(txtTWSPassword.Text);
            }
            _connectionConfig.TwsUser = txtTWSUserName.Text;
        }

        protected override void btnTestConn_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // An unedited password box falls back to the stored password, decrypted, so a test
                // works without retyping it.
                CheckConnection(txtTWSUserName.Text,
                                (txtTWSPassword.Modified) ? new GaltarixSecureString(txtTWSPassword.Text) : ConfigInfo.DecryptPassword(_connectionConfig.TwsPassword));
            }
            finally
            {
                // Restored in finally so the wait cursor clears even if the check throws.
                this.Cursor = Cursors.Arrow;
            }
        }
        #endregion IEditConnection Members

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created helpers such as toolTip1 and is disposed only on
            // explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewColumn1 = new System.Windows.Forms.DataGridViewColumn();
            this.dataGridViewColumn2 = new System.Windows.Forms.DataGridViewColumn();
            this.dataGridViewColumn3 = new System.Windows.Forms.DataGridViewColumn();
            this.grpPRINOLORQueues = new System.Windows.Forms.GroupBox();
            this.lvQueues = new System.Windows.Forms.ListView();
            this.lblQueues = new System.Windows.Forms.Label();
            this.btnRemoveQueue = new System.Windows.Forms.Button();
            this.btnAddQueue = new System.Windows.Forms.Button();
            this.lblTimeBasePRINOLOR = new System.Windows.Forms.Label();
            this.cboTimeBaseInPRINOLOR = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblTWSUserName = new System.Windows.Forms.Label();
            this.lblTWSPassword = new System.Windows.Forms.Label();
            this.txtTWSUserName = new System.Windows.Forms.TextBox();
            this.txtTWSPassword = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPollingInterval)).BeginInit();
            this.tabSrc.SuspendLayout();
            this.tabMessageSource.SuspendLayout();
            this.tabDestMappings.SuspendLayout();
            this.grpConnection.SuspendLayout();
            this.grpPRINOLORQueues.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTestConn
            // 
            this.btnTestConn.Location = new System.Drawing.Point(191, 136);
            this.btnTestConn.Text = "&Test connection";
            // 
            // lblToTime
            // 
            this.lblToTime.Location = new System.Drawing.Point(416, 233);
            // 
            // timeOperatingFrom
            // 
            this.timeOperatingFrom.AccessibleDescription = "&From";
            this.timeOperatingFrom.CustomFormat = "HH:mm";
            this.timeOperatingFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeOperatingFrom.Location = new System.Drawing.Point(271, 228);
            this.timeOperatingFrom.ShowUpDown = true;
            // 
            // numConfirmationTimeout
            // 
            this.numConfirmationTimeout.AccessibleName = "Max &import timeminutes";
            this.numConfirmationTimeout.Location = new System.Drawing.Point(191, 200);
            this.numConfirmationTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numConfirmationTimeout.Visible = true;
            // 
            // numPollingInterval
            // 
            this.numPollingInterval.AccessibleName = "&Poll intervalseconds";
            this.numPollingInterval.Location = new System.Drawing.Point(191, 169);
            this.numPollingInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // lblConfirmationTimeoutSec
            // 
            this.lblConfirmationTimeoutSec.Location = new System.Drawing.Point(269, 202);
            this.lblConfirmationTimeoutSec.Size = new System.Drawing.Size(43, 13);
            this.lblConfirmationTimeoutSec.Text = "minutes";
            this.lblConfirmationTimeoutSec.Visible = true;
            // 
            // lblConfTimeout
            // 
            this.lblConfTimeout.Location = new System.Drawing.Point(11, 202);
            this.lblConfTimeout.Size = new System.Drawing.Size(80, 13);
            this.lblConfTimeout.Text = "Max &import time";
            this.lblConfTimeout.Visible = true;
            // 
            // tabSrc
            // 
            this.tabSrc.Controls.Add(this.grpPRINOLORQueues);
            this.tabSrc.Text = "Source";
            this.tabSrc.Controls.SetChildIndex(this.grpConnection, 0);
            this.tabSrc.Controls.SetChildIndex(this.grpPRINOLORQueues, 0);
            // 
            // tabDestMappings
            // 
            this.tabDestMappings.Text = "Destination mappings";
            // 
            // txtTwsUrl
            // 
            this.txtTwsUrl.Text = "http://localhost:25082";
            // 
            // grpConnection
            // 
            this.grpConnection.AccessibleDescription = "Connection settings";
            this.grpConnection.Controls.Add(this.txtTWSPassword);
            this.grpConnection.Controls.Add(this.txtTWSUserName);
            this.grpConnection.Controls.Add(this.lblTWSPassword);
            this.grpConnection.Controls.Add(this.lblTWSUserName);
            this.grpConnection.Controls.Add(this.cboTimeBaseInPRINOLOR);
            this.grpConnection.Controls.Add(this.lblTimeBasePRINOLOR);
            this.grpConnection.Size = new System.Drawing.Size(815, 327);
            this.grpConnection.Text = "Connection settings";
            this.grpConnection.Controls.SetChildIndex(this.lblPollIntervalSec, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblPollInterval, 0);
            this.grpConnection.Controls.SetChildIndex(this.btnTestConn, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtTwsUrl, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtConnectorName, 0);
            this.grpConnection.Controls.SetChildIndex(this.timeOperatingTo, 0);
            this.grpConnection.Controls.SetChildIndex(this.timeOperatingFrom, 0);
            this.grpConnection.Controls.SetChildIndex(this.chkOperatingTime, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblOperatingTime, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblToTime, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblConfTimeout, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblConfirmationTimeoutSec, 0);
            this.grpConnection.Controls.SetChildIndex(this.numPollingInterval, 0);
            this.grpConnection.Controls.SetChildIndex(this.numConfirmationTimeout, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblTimeBasePRINOLOR, 0);
            this.grpConnection.Controls.SetChildIndex(this.cboTimeBaseInPRINOLOR, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblTWSUserName, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblTWSPassword, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtTWSUserName, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtTWSPassword, 0);
            // 
            // lblOperatingTime
            // 
            this.lblOperatingTime.Location = new System.Drawing.Point(11, 232);
            this.lblOperatingTime.Size = new System.Drawing.Size(75, 13);
            this.lblOperatingTime.Text = "&Operating time";
            // 
            // chkOperatingTime
            // 
            this.chkOperatingTime.AccessibleDescription = "&Operating time";
            this.chkOperatingTime.Location = new System.Drawing.Point(191, 232);
            // 
            // lblDefaultDestination
            // 
            this.lblDefaultDestination.Size = new System.Drawing.Size(95, 13);
            this.lblDefaultDestination.Text = "&Default destination";
            // 
            // btnSaveConnection
            // 
            this.btnSaveConnection.Location = new System.Drawing.Point(529, 642);
            this.btnSaveConnection.Text = "&OK";
            // 
            // timeOperatingTo
            // 
            this.timeOperatingTo.AccessibleDescription = "&To";
            this.timeOperatingTo.CustomFormat = "HH:mm";
            this.timeOperatingTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeOperatingTo.Location = new System.Drawing.Point(480, 228);
            this.timeOperatingTo.ShowUpDown = true;
            // 
            // btnCancelConnection
            // 
            this.btnCancelConnection.Location = new System.Drawing.Point(646, 642);
            this.btnCancelConnection.Text = "&Cancel";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(763, 642);
            this.btnHelp.Text = "&Help";
            // 
            // lblPollInterval
            // 
            this.lblPollInterval.Location = new System.Drawing.Point(11, 171);
            this.lblPollInterval.Size = new System.Drawing.Size(61, 13);
            this.lblPollInterval.Text = "&Poll interval";
            // 
            // lblPollIntervalSec
            // 
            this.lblPollIntervalSec.Location = new System.Drawing.Point(269, 171);
            this.lblPollIntervalSec.Size = new System.Drawing.Size(47, 13);
            this.lblPollIntervalSec.Text = "seconds";
            // 
            // dataGridViewColumn1
            // 
            this.dataGridViewColumn1.HeaderText = "Destination name";
            this.dataGridViewColumn1.Name = "dataGridViewColumn1";
            this.dataGridViewColumn1.ReadOnly = true;
            this.dataGridViewColumn1.Width = 180;
            // 
            // dataGridViewColumn2
            // 
            this.dataGridViewColumn2.HeaderText = "Address filter";
            this.dataGridViewColumn2.Name = "dataGridViewColumn2";
            this.dataGridViewColumn2.ReadOnly = true;
            this.dataGridViewColumn2.Width = 180;
            // 
            // dataGridViewColumn3
            // 
            this.dataGridViewColumn3.HeaderText = "Service filter";
            this.dataGridViewColumn3.Name = "dataGridViewColumn3";
            this.dataGridViewColumn3.ReadOnly = true;
            this.dataGridViewColumn3.Width = 308;
            // 
            // grpPRINOLORQueues
            // 
            this.grpPRINOLORQueues.Controls.Add(this.lvQueues);
            this.grpPRINOLORQueues.Controls.Add(this.lblQueues);
            this.grpPRINOLORQueues.Controls.Add(this.btnRemoveQueue);
            this.grpPRINOLORQueues.Controls.Add(this.btnAddQueue);
            this.grpPRINOLORQueues.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpPRINOLORQueues.Location = new System.Drawing.Point(15, 362);
            this.grpPRINOLORQueues.Name = "grpPRINOLORQueues";
            this.grpPRINOLORQueues.Size = new System.Drawing.Size(815, 201);
            this.grpPRINOLORQueues.TabIndex = 50;
            this.grpPRINOLORQueues.TabStop = false;
            this.grpPRINOLORQueues.Text = "#PRINOLOR Queues";
            // 
            // lvQueues
            // 
            this.lvQueues.Location = new System.Drawing.Point(191, 35);
            this.lvQueues.Name = "lvQueues";
            this.lvQueues.Size = new System.Drawing.Size(300, 140);
            this.lvQueues.TabIndex = 60;
            this.lvQueues.UseCompatibleStateImageBehavior = false;
            // 
            // lblQueues
            // 
            this.lblQueues.AutoSize = true;
            this.lblQueues.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblQueues.Location = new System.Drawing.Point(11, 35);
            this.lblQueues.Name = "lblQueues";
            this.lblQueues.Size = new System.Drawing.Size(107, 13);
            this.lblQueues.TabIndex = 55;
            this.lblQueues.Text = "#PRINOLOR Queues to Poll";
            // 
            // btnRemoveQueue
            // 
            this.btnRemoveQueue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnRemoveQueue.Location = new System.Drawing.Point(502, 64);
            this.btnRemoveQueue.Name = "btnRemoveQueue";
            this.btnRemoveQueue.Size = new System.Drawing.Size(152, 23);
            this.btnRemoveQueue.TabIndex = 70;
            this.btnRemoveQueue.Text = "#Remove Queue";
            this.btnRemoveQueue.UseVisualStyleBackColor = true;
            this.btnRemoveQueue.Click += new System.EventHandler(this.btnRemoveQueue_Click);
            // 
            // btnAddQueue
            // 
            this.btnAddQueue.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAddQueue.Location = new System.Drawing.Point(502, 35);
            this.btnAddQueue.Name = "btnAddQueue";
            this.btnAddQueue.Size = new System.Drawing.Size(152, 23);
            this.btnAddQueue.TabIndex = 65;
            this.btnAddQueue.Text = "#Add Queue";
            this.btnAddQueue.UseVisualStyleBackColor = true;
            this.btnAddQueue.Click += new System.EventHandler(this.btnAddQueue_Click);
            // 
            // lblTimeBasePRINOLOR
            // 
            this.lblTimeBasePRINOLOR.AutoSize = true;
            this.lblTimeBasePRINOLOR.Location = new System.Drawing.Point(11, 290);
            this.lblTimeBasePRINOLOR.Name = "lblTimeBasePRINOLOR";
            this.lblTimeBasePRINOLOR.Size = new System.Drawing.Size(99, 13);
            this.lblTimeBasePRINOLOR.TabIndex = 81;
            this.lblTimeBasePRINOLOR.Text = "#Time Base in PRINOLOR";
            // 
            // cboTimeBaseInPRINOLOR
            // 
            this.cboTimeBaseInPRINOLOR.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimeBaseInPRINOLOR.FormattingEnabled = true;
            this.cboTimeBaseInPRINOLOR.Items.AddRange(new object[] {
            "Local",
            "UTC"});
            this.cboTimeBaseInPRINOLOR.Location = new System.Drawing.Point(191, 287);
            this.cboTimeBaseInPRINOLOR.Name = "cboTimeBaseInPRINOLOR";
            this.cboTimeBaseInPRINOLOR.Size = new System.Drawing.Size(121, 21);
            this.cboTimeBaseInPRINOLOR.TabIndex = 82;
            // 
            // lblTWSUserName
            // 
            this.lblTWSUserName.AutoSize = true;
            this.lblTWSUserName.Location = new System.Drawing.Point(11, 84);
            this.lblTWSUserName.Name = "lblTWSUserName";
            this.lblTWSUserName.Size = new System.Drawing.Size(89, 13);
            this.lblTWSUserName.TabIndex = 21;
            this.lblTWSUserName.Text = "#TWSUserName";
            // 
            // lblTWSPassword
            // 
            this.lblTWSPassword.AutoSize = true;
            this.lblTWSPassword.Location = new System.Drawing.Point(11, 113);
            this.lblTWSPassword.Name = "lblTWSPassword";
            this.lblTWSPassword.Size = new System.Drawing.Size(85, 13);
            this.lblTWSPassword.TabIndex = 23;
            this.lblTWSPassword.Text = "#TWSPassword";
            // 
            // txtTWSUserName
            // 
            this.txtTWSUserName.Location = new System.Drawing.Point(191, 84);
            this.txtTWSUserName.MaxLength = 255;
            this.txtTWSUserName.Name = "txtTWSUserName";
            this.txtTWSUserName.Size = new System.Drawing.Size(400, 20);
            this.txtTWSUserName.TabIndex = 22;
            // 
            // txtTWSPassword
            // 
            this.txtTWSPassword.Location = new System.Drawing.Point(191, 110);
            this.txtTWSPassword.MaxLength = 255;
            this.txtTWSPassword.Name = "txtTWSPassword";
            this.txtTWSPassword.PasswordChar = '*';
            this.txtTWSPassword.Size = new System.Drawing.Size(400, 20);
            this.txtTWSPassword.TabIndex = 24;
            // 
            // frmEditPrinolorConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(887, 688);
            this.Name = "frmEditPrinolorConnection";
            this.Text = "frmEditPrinolorConnection";
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPollingInterval)).EndInit();
            this.tabSrc.ResumeLayout(false);
            this.tabMessageSource.ResumeLayout(false);
            this.tabDestMappings.ResumeLayout(false);
            this.tabDestMappings.PerformLayout();
            this.grpConnection.ResumeLayout(false);
            this.grpConnection.PerformLayout();
            this.grpPRINOLORQueues.ResumeLayout(false);
            this.grpPRINOLORQueues.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code
        private IContainer components;
        private DataGridViewColumn dataGridViewColumn1;
        private DataGridViewColumn dataGridViewColumn2;
        private DataGridViewColumn dataGridViewColumn3;
        private GroupBox grpPRINOLORQueues;
        private ListView lvQueues;
        private Label lblQueues;
        private Button btnRemoveQueue;
        private Button btnAddQueue;
        private ComboBox cboTimeBaseInPRINOLOR;
        private Label lblTimeBasePRINOLOR;
        private ToolTip toolTip1;
        private TextBox txtTWSPassword;
        private TextBox txtTWSUserName;
        private Label lblTWSPassword;
        private Label lblTWSUserName;
    }
}
