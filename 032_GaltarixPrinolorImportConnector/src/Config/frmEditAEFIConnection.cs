/*
 * Edits one connection of the configuration in a form derived from frmEditConnector, adding a
 * process password, a monitor button, an SMTP outbound button and a grid of the connection's
 * folder, mailbox, fax and active imports. LoadPop3Mailboxes rebuilds the grid from the
 * _connectionConfig lists, and each row's Tag points back at its config object. Add, edit, delete
 * and the active checkbox therefore change that object or list, mark _changeManager dirty and
 * reload the grid. Passive inputs share one count limit taken from
 * _configuration.MaxPassiveInputs, while each active import type may exist only once. The password
 * is encrypted into the config only when its text box was edited, and OK is refused while the
 * default destination has an XML type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Connection editor that overrides the Child* hooks of frmEditConnector; the shared connection
    /// controls such as txtTwsUrl, cboDefaultDestination and btnSaveConnection come from the base
    /// form.
    /// </summary>
    public class frmEditAEFIConnection : frmEditConnector
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpPop3Mailboxes;
        private System.Windows.Forms.Button btnPop3MBEdit;
        private System.Windows.Forms.Button btnPop3MBDelete;
        /// <summary>
        /// Hidden in the designer; its Click is wired to the same handler as btnPop3MBAdd, so it
        /// would also open the add menu.
        /// </summary>
        private System.Windows.Forms.Button btnPop3MBAddx;
        private System.Windows.Forms.DataGridView grdPop3;
        private System.Windows.Forms.Button btnConnectionOpenMonitor;
        /// <summary>
        /// Opens contextMenuStripPassiveInputs beside itself; that menu holds three passive input
        /// items (mailbox, fax server, folder) and three active ones (FOIP, SMTP, Webservice).
        /// </summary>
        private SplitButton btnPop3MBAdd;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPassiveInputs;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMailbox;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFaxServer;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFolder;
        /// <summary>
        /// Hidden in the designer; when clicked it shows the passive input limit message, and its
        /// tooltip carries the same text.
        /// </summary>
        private System.Windows.Forms.Button btnAddInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        /// <summary>
        /// Masked input limited to 256 characters. Its Modified flag alone decides whether the
        /// typed text or the stored encrypted McPassword is used.
        /// </summary>
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSMTP;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWebservice;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemFOIP;
        private System.Windows.Forms.Button btnSmtpOutbound;


        public frmEditAEFIConnection(ConnectionConfig connection, ConfigInfo configuration)
            : base(connection, configuration)
        {
            // The controls must exist before SetupPop3GridView and the resource texts below touch
            // them.
            InitializeComponent();
            // Branded builds other than PRINOLOR use this project's own icon.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                Icon = Properties.Resources.Icon;
            }
            // additional constructor code
            SetupPop3GridView();
            // Runs when OK is pressed; it can only stop the form from closing by resetting
            // DialogResult.
            btnSaveConnection.Click += new System.EventHandler(btnSaveConnection_Click);

            // The password label, its tooltip and the three active import menu items are localized
            // here; the other captions are set in ChildLocalize.
            this.lblPassword.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblPasswordProcess;
            this.toolTip1.SetToolTip(this.txtPassword, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.txtPasswordProcessToolTip);
            this.toolStripMenuItemFOIP.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemFOIP;
            this.toolStripMenuItemWebservice.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemWebservice;
            this.toolStripMenuItemSMTP.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemSMTP;

            toolStripMenuItemFOIP.ToolTipText = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemFOIPToolTipText;
            toolStripMenuItemSMTP.ToolTipText = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemSMTPToolTipText;
            toolStripMenuItemWebservice.ToolTipText = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemWebserviceToolTipText;
            toolStripMenuItemMailbox.ToolTipText = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemMailboxToolTipText;
            toolStripMenuItemFaxServer.ToolTipText = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemFaxServerToolTipText;
            toolStripMenuItemFolder.ToolTipText = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemFolderToolTipText;

        }



        /// <summary>
        /// This method is called when the OK button is pressed.
        /// It keeps the form open if the default destination has a XML type.
        /// </summary>
        /// <param name="sender">Reference to the object (the button) passing the event</param>
        /// <param name="e">Argument containing eventual parameters</param>
        private void btnSaveConnection_Click(object sender, EventArgs e)
        {
            // Resetting DialogResult to None keeps the modal form open so the user can pick
            // another default destination; the check has already shown its own error box.
            if (DefaultDestinationHasXMLType())
            {
                DialogResult = DialogResult.None;
                return;
            }
        }

        /// <summary>
        /// Layout the grid view for being filled with mailbox data
        /// </summary>
        private void SetupPop3GridView()
        {
            // The grid is read-only with single full-row selection and no user-added or
            // user-deleted rows. It only shows rows built by LoadPop3Mailboxes, and every change
            // goes through the buttons and the checkbox handler.
            grdPop3.MultiSelect = false;
            grdPop3.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grdPop3.GridColor = Color.White;
            grdPop3.RowHeadersVisible = false;
            grdPop3.AllowUserToAddRows = false;
            grdPop3.AllowUserToDeleteRows = false;
            grdPop3.AllowUserToResizeRows = false;
            // Widths are computed once, from the grid width at construction time (897 in the
            // designer).
            int gridWidth = grdPop3.Width;
            int colWidth0 = Percent(gridWidth, 10);
            int colWidth1 = Percent(gridWidth, 20);
            int colWidth2 = Percent(gridWidth, 30);
            int colWidth3 = Percent(gridWidth, 30);
            // The last column takes whatever remains, so the five widths add up to the grid width
            // minus 5 pixels however Percent rounds. For example, if the first four came to 89,
            // 179, 269 and 269 of 897, column 4 gets 86.
            int colWidth4 = grdPop3.Width - colWidth0 - colWidth1 - colWidth2 - colWidth3 - 5;

            // Column 0 is the checkbox that grdPop3_CellClick reacts to; columns 1 to 4 hold the
            // name, the host or folder, the user name and the type.
            CreateCheckboxColumn(grdPop3, 0, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3Col0, colWidth0);
            CreateColumn(grdPop3, 1, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3Col1, colWidth1);
            CreateColumn(grdPop3, 2, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3Col2, colWidth2);
            CreateColumn(grdPop3, 3, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3Col3, colWidth3);
            CreateColumn(grdPop3, 4, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3Col4, colWidth4);
            // Only the display position changes. The type column is shown second but is still
            // addressed as Columns[4] and Cells[4].
            grdPop3.Columns[4].DisplayIndex = 1;
            for (int i = 0; i < grdPop3.Columns.Count; i++)
            {
                // Automatic sorting lets users sort by clicking a header; LoadPop3Mailboxes
                // applies that sort again after each rebuild.
                grdPop3.Columns[i].SortMode = DataGridViewColumnSortMode.Automatic;
            }
            // place the multiline controls under the single line ones
            lblDefaultDestination.Parent = grpConnection;
            // Moves the default destination label and combo into grpConnection. They sit one row
            // below the operating time row with a 12 pixel gap, aligned with the operating time
            // label and checkbox.
            lblDefaultDestination.Left = lblOperatingTime.Left;
            lblDefaultDestination.Top = lblOperatingTime.Top + lblOperatingTime.Height + 12;
            cboDefaultDestination.Parent = grpConnection;
            cboDefaultDestination.Left = chkOperatingTime.Left;
            cboDefaultDestination.Top = lblDefaultDestination.Top;
            // Keeps keyboard order so the combo comes right after the operating time To picker.
            cboDefaultDestination.TabIndex = timeOperatingTo.TabIndex + 1;
            // The destination mappings tab is removed from this form.
            tabMessageSource.TabPages.Remove(tabDestMappings);
        }

        /// <summary>
        /// This method is called when the OK button is pressed.
        /// It simply validates whether the default destination has a XML type
        /// </summary>
        /// <returns>
        /// Returns true if the destination has a XML type; otherwise false.
        /// </returns>
        private bool DefaultDestinationHasXMLType()
        {
            // With no selection there is nothing to check, so saving goes on.
            if (cboDefaultDestination.SelectedItem == null)
            {   // no default destination to check
                return false;
            }
            // The combo value must be an integer string, since int.Parse throws otherwise.
            // Negative values skip the lookup and count as having no XML type.
            int defaultDestValue = int.Parse(GetComboValue(cboDefaultDestination.SelectedItem));
            if (defaultDestValue >= 0)
            {
                foreach (DestinationConfig destConfig in _configuration.Destinations)
                {
                    // A destination counts as XML-typed when XmlTypeRootElement is non-empty. For
                    // example, selecting Id 3 whose root element is set shows the error and
                    // returns true.
                    if (destConfig.Id == defaultDestValue && !String.IsNullOrEmpty(destConfig.XmlTypeRootElement))
                    {
                        MessageBox.Show(
                            "The default destination must not have a XML type"
                            , BrandProviderRegistry.Instance().MESSAGEBOX_TITLE
                            , MessageBoxButtons.OK
                            , MessageBoxIcon.Error);
                        return true;
                    }
                }
            }
            return false;
        }



        protected override void ChildLocalize()
        {
            this.grpPop3Mailboxes.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grpPop3Mailboxes;
            this.btnPop3MBAddx.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnPop3MBAdd;
            this.btnPop3MBDelete.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnPop3MBDelete;
            this.btnPop3MBEdit.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnPop3MBEdit;
            this.btnPop3MBAdd.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnPop3MBAdd;
            this.btnConnectionOpenMonitor.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnConnectionOpenMonitor;
            this.btnSmtpOutbound.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnSmtpOutbound;
            this.toolStripMenuItemFaxServer.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemFaxServer;
            this.toolStripMenuItemFolder.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemFolder;
            this.toolStripMenuItemMailbox.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.toolStripMenuItemMailbox;

            // The info button's tooltip repeats the passive input limit message.
            toolTip1.SetToolTip(btnAddInfo, Properties.Resources.MessagePassiveImportLimitReached);

            // Hints
            this.toolTip1.SetToolTip(txtConnectorName, Properties.Resources.Hint_txtConnectorName);
            this.toolTip1.SetToolTip(txtTwsUrl, Properties.Resources.Hint_txtTwsUrl);
            this.toolTip1.SetToolTip(chkVerifyTLSCert, Properties.Resources.Hint_chkValidateMCTLSCertificate);
            this.toolTip1.SetToolTip(btnTestConn, Properties.Resources.Hint_btnTestConn);
            this.toolTip1.SetToolTip(btnConnectionOpenMonitor, Properties.Resources.Hint_btnConnectionOpenMonitor);
            this.toolTip1.SetToolTip(btnSmtpOutbound, Properties.Resources.Hint_btnSmtpOutbound);
            this.toolTip1.SetToolTip(numPollingInterval, Properties.Resources.Hint_numPollingInterval);
            this.toolTip1.SetToolTip(chkOperatingTime, Properties.Resources.Hint_timeOperatingFrom);
            this.toolTip1.SetToolTip(cboDefaultDestination, Properties.Resources.Hint_cboDefaultDestination);
            this.toolTip1.SetToolTip(btnPop3MBAdd, Properties.Resources.Hint_btnPop3MBAdd);
            this.toolTip1.SetToolTip(btnPop3MBEdit, Properties.Resources.Hint_btnPop3MBEdit);
            this.toolTip1.SetToolTip(btnPop3MBDelete, Properties.Resources.Hint_btnPop3MBDelete);
        }



        /// <summary>
        /// The child-specific part of initializing the config
        /// </summary>
        protected override void ChildInitConfig()
        {
            // Fills the grid from the input lists of _connectionConfig.
            LoadPop3Mailboxes();
        }

        /// <summary>
        /// Adds no checks of its own; this part always reports valid.
        /// </summary>
        protected override bool ChildIsValidForm(Brand.ConfigValidation.eConnectionConfigValidationResult result)
        {
            return true;
        }

        /// <summary>
        /// The child-specific part of preparing the config
        /// This method is invoked during validation, and so nothing should result in an exception.
        /// </summary>
        protected override void ChildPrepareConfiguration()
        {
            // An untouched box leaves the stored McPassword as it is; only typed text is encrypted
            // and stored.
            if (txtPassword.Modified)
            {
                _connectionConfig.McPassword = ConfigInfo.EncryptPassword(txtPassword.Text);
            }
        }



        #region GridView Events
        private void btnPop3MBAdd_Click(object sender, EventArgs e)
        {
            // Drops the menu at the button's right edge, aligned with its top.
            contextMenuStripPassiveInputs.Show(btnPop3MBAdd, btnPop3MBAdd.Width, 0);
        }

        private void btnPop3MBEdit_Click(object sender, EventArgs e)
        {
            // A value of -1 and null stand for no current row. The tag is kept so the same object
            // can be found again after the grid is rebuilt and possibly re-sorted.
            int activeRowIndex = grdPop3.CurrentRow == null ? -1 : grdPop3.CurrentRow.Index;
            object activeTag = grdPop3.CurrentRow == null ? null : grdPop3.CurrentRow.Tag;
            DialogResult dialogResultValue = DialogResult.Cancel;

            if (activeRowIndex > -1)
            {
                // PrepareConfiguration is run before any child dialog is given _connectionConfig.
                PrepareConfiguration();
                if (grdPop3.CurrentRow.Tag.GetType() == typeof(Pop3MailBox))
                {
                    Pop3MailBox os = (Pop3MailBox)grdPop3.CurrentRow.Tag;
                    // A mailbox still at Id 0 gets the next number first. For example, with
                    // GetMaxPop3MailboxId returning 4 it becomes 5.
                    if (os.Id == 0)
                    {
                        os.Id = _configuration.GetMaxPop3MailboxId(_connectionConfig) + 1;
                    }
                    frmEditPop3MB editOs = new frmEditPop3MB(_configuration, _connectionConfig, os);
                    dialogResultValue = editOs.ShowDialog();
                }
                else if (grdPop3.CurrentRow.Tag.GetType() == typeof(ActiveImport))
                {
                    ActiveImport os = (ActiveImport)grdPop3.CurrentRow.Tag;

                    // Active imports only have a display name to edit. The dialog title is the
                    // connector's enum description plus " import", and the name is copied back
                    // only on OK.
                    var myBaseImportForm = new frmEditBaseImport(os.DisplayName);
                    myBaseImportForm.Text = Util.GetEnumDescription(os.Connector) + " import";
                    dialogResultValue = myBaseImportForm.ShowDialog();
                    if (dialogResultValue == DialogResult.OK)
                    {
                        os.DisplayName = myBaseImportForm.DisplayName;
                    }

                }
                // Exact type checks mean at most one branch matches each row's tag; a tag of any
                // other type leaves the result at Cancel, so nothing is reloaded.
                if (grdPop3.CurrentRow.Tag.GetType() == typeof(FolderImportConfig))
                {
                    FolderImportConfig os = (FolderImportConfig)grdPop3.CurrentRow.Tag;
                    frmEditFolderImport editOs = new frmEditFolderImport(_configuration, _connectionConfig, os);
                    dialogResultValue = editOs.ShowDialog();
                }
                if (grdPop3.CurrentRow.Tag.GetType() == typeof(FaxImportConfig))
                {
                    FaxImportConfig os = (FaxImportConfig)grdPop3.CurrentRow.Tag;
                    frmEditFaxImport editOs = new frmEditFaxImport(_configuration, _connectionConfig, os);
                    dialogResultValue = editOs.ShowDialog();
                }


                // Only OK marks the form dirty and rebuilds the grid.
                if (dialogResultValue == DialogResult.OK)
                {
                    _changeManager.SetDirty();
                    LoadPop3Mailboxes();
                }
            }
            // The selection is restored to the same input after the rebuild. The bounds check covers a
            // grid that now has fewer rows.
            if (activeRowIndex > -1 && activeRowIndex < grdPop3.Rows.Count)
            {
                SelectRowByTag(activeTag);
            }
        }

        private void btnPop3MBDelete_Click(object sender, EventArgs e)
        {
            // Needs a current row; the question is asked with Yes/No buttons, and any answer but
            // Yes does nothing.
            if (grdPop3.CurrentRow != null && grdPop3.CurrentRow.Index > -1)
            {
                var confirmResult = System.Windows.Forms.MessageBox.Show(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageConfirmDeleteMailbox,
                                         BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                         System.Windows.Forms.MessageBoxButtons.YesNo,
                           System.Windows.Forms.MessageBoxIcon.Question);
                if (confirmResult == System.Windows.Forms.DialogResult.Yes)
                {
                    // The form is marked dirty first; the row's Tag type then decides which of the
                    // four lists loses the object.
                    _changeManager.SetDirty();
                    if (grdPop3.CurrentRow.Tag.GetType().Equals(typeof(Pop3MailBox)))
                    {
                        Pop3MailBox os = (Pop3MailBox)grdPop3.CurrentRow.Tag;
                        _connectionConfig.Pop3MailboxList.Remove(os);

                        //Remove OAuth 2.0 cache entries for pop3 mailbox
                        if (os.EnableOAuth2)
                        {
                            // Cached OAuth2 tokens are keyed by user name, client id and protocol;
                            // an empty key skips the cleanup.
                            var tokenCacheKey = OAuth2TokenCacheHelper.ConstructTokenCacheKey(os.UserName, os.ClientId, os.Protocol.ToString());
                            if (!String.IsNullOrEmpty(tokenCacheKey))
                            {
                                Tuple<bool, String> result = OAuth2TokenCacheHelper.RemoveCacheEntry(tokenCacheKey);
                                // A null result means no cached entry existed, while false in
                                // Item1 means a failed removal with Item2 as the message. Both are
                                // only logged, and the mailbox stays deleted.
                                if (result == null)
                                {
                                    _logger.Info(string.Format("btnPop3MBDelete_Click, RemoveCacheEntry, no existing cached token entries found for for the user '{0}'", os.UserName));
                                }
                                else if (result != null && !result.Item1)
                                {
                                    _logger.Info(string.Format("btnPop3MBDelete_Click, RemoveCacheEntry failed for the user '{0}'. Error message is '{1}'", os.UserName, result.Item2));
                                }
                            }
                        }
                    }
                    if (grdPop3.CurrentRow.Tag.GetType().Equals(typeof(FaxImportConfig)))
                    {
                        FaxImportConfig os = (FaxImportConfig)grdPop3.CurrentRow.Tag;
                        _connectionConfig.FaxImportConfigList.Remove(os);
                    }
                    if (grdPop3.CurrentRow.Tag.GetType().Equals(typeof(FolderImportConfig)))
                    {
                        FolderImportConfig os = (FolderImportConfig)grdPop3.CurrentRow.Tag;
                        _connectionConfig.FolderImportConfigList.Remove(os);
                    }
                    if (grdPop3.CurrentRow.Tag.GetType().Equals(typeof(ActiveImport)))
                    {
                        ActiveImport os = (ActiveImport)grdPop3.CurrentRow.Tag;
                        _connectionConfig.ActiveImports.Remove(os);
                    }
                    // Rebuilds the grid so the deleted row disappears.
                    LoadPop3Mailboxes();
                }
            }
        }

        /// <summary>
        /// Loads the GriView with mailboxes from configuration
        /// </summary>
        private void LoadPop3Mailboxes()
        {
            // Rows are rebuilt in a fixed order: folders, mailboxes, fax servers, then active
            // imports. A column sort chosen by the user is applied again afterwards. Each row's Tag
            // holds the config object it shows.
            grdPop3.Rows.Clear();

            // Each loop appends an empty row and fills the last row. For folders, cell 2 shows the
            // import folder; for mailboxes and fax servers it shows the host.
            foreach (FolderImportConfig os in _connectionConfig.FolderImportConfigList)
            {
                grdPop3.Rows.Add();
                grdPop3.Rows[grdPop3.Rows.Count - 1].Tag = os;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[0].Value = os.IsActive;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[1].Value = os.DisplayName;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[2].Value = os.ImportFolder;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[3].Value = os.UserName;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[4].Value = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3TypeFolder;
            }
            foreach (Pop3MailBox os in _connectionConfig.Pop3MailboxList)
            {
                grdPop3.Rows.Add();
                grdPop3.Rows[grdPop3.Rows.Count - 1].Tag = os;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[0].Value = os.IsActive;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[1].Value = os.DisplayName;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[2].Value = os.Host;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[3].Value = os.UserName;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[4].Value = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3TypeMB;
            }
            foreach (FaxImportConfig os in _connectionConfig.FaxImportConfigList)
            {
                grdPop3.Rows.Add();
                grdPop3.Rows[grdPop3.Rows.Count - 1].Tag = os;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[0].Value = os.IsActive;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[1].Value = os.DisplayName;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[2].Value = os.Host;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[3].Value = os.UserName;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[4].Value = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.grdPop3TypeFax;
            }
            // Active imports leave cells 2 and 3 empty. The type label is fixed text per
            // connector, and a connector other than SMTP, FOIP or WS gets no label.
            foreach (ActiveImport os in _connectionConfig.ActiveImports)
            {
                grdPop3.Rows.Add();
                grdPop3.Rows[grdPop3.Rows.Count - 1].Tag = os;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[0].Value = os.IsActive;
                grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[1].Value = os.DisplayName;
                if (os.Connector == eActiveImportType.SMTP) {
                    grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[4].Value = "SMTP";
                }
                if (os.Connector == eActiveImportType.FOIP)
                {
                    grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[4].Value = "FOIP";
                }
                if (os.Connector == eActiveImportType.WS)
                {
                    grdPop3.Rows[grdPop3.Rows.Count - 1].Cells[4].Value = "Webservice";
                }
            }
            // When a sorted column is set, the same sort is applied again in the same direction so
            // the rebuilt rows keep the user's ordering.
            if (grdPop3.SortedColumn != null)
            {
                grdPop3.Sort(grdPop3.SortedColumn, grdPop3.SortOrder == SortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Gets the initial data from the configuration and displays the mailbox askwise
        /// </summary>
        private void AddMailBoxDialog()
        {
            PrepareConfiguration();
            Pop3MailBox os = new Pop3MailBox();
            // The proposed name is built from "MailBox" and the existing mailbox list.
            os.DisplayName = _configuration.ProposeNewName<Pop3MailBox>(@"MailBox", _connectionConfig.Pop3MailboxList);
            frmEditPop3MB editOs = new frmEditPop3MB(_configuration, _connectionConfig, os);
            if (DialogResult.OK == editOs.ShowDialog())
            {
                LoadPop3Mailboxes();
                _changeManager.SetDirty();
            }
            // Resetting DialogResult keeps this connection form open after the child dialog
            // closes.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Gets the initial data from the configuration and displays the folder askwise
        /// </summary>
        private void AddFolderImportDialog()
        {
            FolderImportConfig os = new FolderImportConfig();
            // The proposed name is built from "FolderImport" and the existing folder import list.
            os.DisplayName = _configuration.ProposeNewName<FolderImportConfig>(@"FolderImport", _connectionConfig.FolderImportConfigList);
            frmEditFolderImport editOs = new frmEditFolderImport(_configuration, _connectionConfig, os);
            if (DialogResult.OK == editOs.ShowDialog())
            {
                LoadPop3Mailboxes();
                _changeManager.SetDirty();
            }
        }

        /// <summary>
        /// Gets the initial data from the configuration and displays the fax import askwise
        /// </summary>
        private void AddFaxImportDialog()
        {
            FaxImportConfig os = new FaxImportConfig();
            // The proposed name is built from "FaxImport" and the existing fax import list.
            os.DisplayName = _configuration.ProposeNewName<FaxImportConfig>(@"FaxImport", _connectionConfig.FaxImportConfigList);
            frmEditFaxImport editOs = new frmEditFaxImport(_configuration, _connectionConfig, os);
            if (DialogResult.OK == editOs.ShowDialog())
            {
                LoadPop3Mailboxes();
                _changeManager.SetDirty();
            }
        }

        /// <summary>
        /// When button is pressed open url of monitor
        /// </summary>
        private void btnConnectionOpenMonitor_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor stays until the finally block restores the arrow, including on
                // the early return or an exception.
                Cursor = System.Windows.Forms.Cursors.WaitCursor;

                IConfigValidationProvider configValidator = BrandProviderRegistry.Instance().GetConfigValidator();
                var result = Brand.ConfigValidation.eConnectionConfigValidationResult.ConnectionFailed;

                // Uses the same password choice as btnTestConn_Click: the typed text when the box
                // was edited, else the stored McPassword decrypted. The user name is always
                // "process" here.
                result = configValidator.TestConnection(txtTwsUrl.Text, "process", this.txtPassword.Modified ? new GaltarixSecureString(txtPassword.Text) : ConfigInfo.DecryptPassword(_connectionConfig.McPassword));
                if (result != Brand.ConfigValidation.eConnectionConfigValidationResult.OK)
                {
                    MessageBox.Show(configValidator.GetErrorDesc(result), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Only reached when the test returned OK; Process.Start with the URL hands it to
                // the system's default handler.
                System.Diagnostics.Process.Start(txtTwsUrl.Text);
            }
            finally
            {
                Cursor = System.Windows.Forms.Cursors.Arrow;
            }
        }

        private void grdPop3_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on any cell behaves like Edit for the current row; Edit ignores its
            // sender and args, so null is passed.
            btnPop3MBEdit_Click(null, null);
        }

        private void grdPop3_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Test for CheckBox: only change active status, if no "toggle" event occurred
            if (e.RowIndex == -1 || e.ColumnIndex != 0)
            {
                // Header row clicks and clicks outside column 0 do nothing here.
                return;
            }
            int activeRowIndex = grdPop3.CurrentRow == null ? -1 : grdPop3.CurrentRow.Index;
            object activeTag = grdPop3.CurrentRow == null ? null : grdPop3.CurrentRow.Tag;
            if (activeRowIndex > -1)
            {
                // The grid is read-only, so the click itself does not change the cell. The config
                // object's IsActive is set to the opposite of the shown value, e.g. a checked box
                // gives false, and the rebuild shows the new state.
                DataGridViewCheckBoxCell dgs_active = (DataGridViewCheckBoxCell)grdPop3.Rows[e.RowIndex].Cells[0];
                ((BaseInput)grdPop3.CurrentRow.Tag).IsActive = !((bool)dgs_active.Value);
                // mark as modified, because IsActive is changed
                _changeManager.SetDirty();
                LoadPop3Mailboxes();
            }
            // Reselects the same object, which a re-applied sort may have moved.
            if (activeRowIndex > -1 && activeRowIndex < grdPop3.Rows.Count)
            {
                SelectRowByTag(activeTag);
            }
        }

        /// <summary>
        /// Having a handler attached, even an empty one, stops the grid from showing its default
        /// data error dialog.
        /// </summary>
        private void grdPop3_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Makes the row that shows the given config object the current row.
        /// </summary>
        private void SelectRowByTag(object tag)
        {
            foreach (DataGridViewRow row in grdPop3.Rows)
            {
                // Compares by reference; if no row carries the tag, the current cell stays where
                // the grid left it.
                if (row.Tag == tag)
                {
                    grdPop3.CurrentCell = row.Cells[0];
                    return;
                }
            }
        }
        #endregion

        #region ContextMenuStrip Add new mailbox/folder Events

        private void contextMenuStripPassiveInputs_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            PrepareConfiguration();
            // Only passive inputs count toward the limit; active imports are limited by
            // AddActiveImportDialog instead.
            int TotalCount = _connectionConfig.FolderImportConfigList.Count + _connectionConfig.Pop3MailboxList.Count + _connectionConfig.FaxImportConfigList.Count;
            if (e.ClickedItem == toolStripMenuItemFaxServer || e.ClickedItem == toolStripMenuItemFolder || e.ClickedItem == toolStripMenuItemMailbox)
            {
                // For example, with MaxPassiveInputs 5 and 2 folders, 2 mailboxes and 1 fax
                // server, the count of 5 blocks any further passive input; the menu is closed
                // before the message is shown.
                if (TotalCount >= _configuration.MaxPassiveInputs)
                {
                    contextMenuStripPassiveInputs.Close();
                    System.Windows.Forms.MessageBox.Show(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessagePassiveImportLimitReached + " " + _configuration.MaxPassiveInputs,
                         BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                         System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Information);
                    return;
                }
            }
            // Each menu item maps to one add dialog; the three active types share
            // AddActiveImportDialog with their enum value.
            if (e.ClickedItem == toolStripMenuItemFaxServer)
            {
                AddFaxImportDialog();
            }
            if (e.ClickedItem == toolStripMenuItemFolder)
            {
                AddFolderImportDialog();
            }
            if (e.ClickedItem == toolStripMenuItemMailbox)
            {
                AddMailBoxDialog();
            }
            if (e.ClickedItem == toolStripMenuItemFOIP)
            {
                AddActiveImportDialog(eActiveImportType.FOIP);
            }
            if (e.ClickedItem == toolStripMenuItemSMTP)
            {
                AddActiveImportDialog(eActiveImportType.SMTP);
            }
            if (e.ClickedItem == toolStripMenuItemWebservice)
            {
                AddActiveImportDialog(eActiveImportType.WS);
            }

        }


        private BaseInput GetBaseInput(eActiveImportType inType)
        {
            // Returns the last active import of the given type, or null if there is none.
            BaseInput tmpBaseInput = null;

            foreach (ActiveImport tmpActiveImport in _connectionConfig.ActiveImports)
            {
                if (tmpActiveImport.Connector == inType)
                {
                    tmpBaseInput = tmpActiveImport;
                }
            }
            return tmpBaseInput;
        }

        /// <summary>
        /// Asks for the display name of a new active import and adds it to the configuration
        /// </summary>
        private void AddActiveImportDialog(eActiveImportType inType)
        {
            string strActiveType = String.Empty;
            string dlgTitle = String.Empty;
            string confirmationTxt = String.Empty;
            // Formatted with the type's enum description for the refusal message.
            string allowedConfirmationTxt = "Only 1 {0} import can be configured";
            ActiveImport os = new ActiveImport();
            os.Connector = inType;
            // The Id is the numeric enum value, so two imports of one type would share an Id; the
            // check below allows only one per type.
            os.Id = (int)inType;

            strActiveType = Util.GetEnumDescription(inType);
            dlgTitle = strActiveType + " import";
            confirmationTxt = String.Format(allowedConfirmationTxt, strActiveType);

            // check if there is already an input of this type
            BaseInput tmpFoip = GetBaseInput(inType);
            if (tmpFoip == null)
            {
                frmEditBaseImport myBaseImportForm = new frmEditBaseImport(strActiveType);
                myBaseImportForm.Text = dlgTitle;

                if (myBaseImportForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The name is read straight from the dialog's text box; nothing is added on
                    // Cancel.
                    os.DisplayName = myBaseImportForm.frmBaseImportTxtDisplayName.Text;
                    _connectionConfig.ActiveImports.Add(os);
                    LoadPop3Mailboxes();
                    _changeManager.SetDirty();
                }
            }
            else
            {
                // Refused because this type already exists; the menu is closed before the message
                // is shown.
                contextMenuStripPassiveInputs.Close();
                // Foip/SMTP/WS already exists can not be added
                System.Windows.Forms.MessageBox.Show(confirmationTxt,
                         BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                         System.Windows.Forms.MessageBoxButtons.OK,
                         System.Windows.Forms.MessageBoxIcon.Information);
            }
        }
        #endregion

        private void btnAddInfo_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessagePassiveImportLimitReached,
                     BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                     System.Windows.Forms.MessageBoxButtons.OK,
                     System.Windows.Forms.MessageBoxIcon.Information);
        }

        protected override void btnTestConn_Click(object sender, EventArgs e)
        {
            // Uses the typed text when the box was edited, otherwise the stored encrypted
            // McPassword decrypted.
            GaltarixSecureString clearPwd = this.txtPassword.Modified ? new GaltarixSecureString(txtPassword.Text) : ConfigInfo.DecryptPassword(_connectionConfig.McPassword);
            // An empty password sends an empty user name instead of "process"; for example, a
            // stored empty password has length 0 and gives "".
            string name = clearPwd.GetLength() > 0 ? "process" : "";

            this.CheckConnection(name, clearPwd);
        }

        /// <summary>
        /// Opens the dialog for the outbound SMTP mailbox
        /// </summary>
        private void btnSmtpOutbound_Click(object sender, EventArgs e)
        {
            // With no outbound mailbox configured, a new one is handed to the dialog. The dialog
            // result is ignored here and the form is not marked dirty, so whether the mailbox is
            // kept depends on frmEditSmtpOutbound.
            SmtpOutboundMailBox smtpOutbound = _connectionConfig.SmtpOutboundMailbox == null ? new SmtpOutboundMailBox() : _connectionConfig.SmtpOutboundMailbox;
            frmEditSmtpOutbound editSmtpOutbound = new frmEditSmtpOutbound(_configuration, _connectionConfig, smtpOutbound);
            editSmtpOutbound.ShowDialog();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Release the wired resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components, which hold the context menu and the tooltip, only
            // on an explicit dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditAEFIConnection));
            this.grpPop3Mailboxes = new System.Windows.Forms.GroupBox();
            this.btnAddInfo = new System.Windows.Forms.Button();
            this.btnPop3MBAdd = new Galtarix.PRINOLOR.ImportConnector.Config.SplitButton();
            this.btnPop3MBEdit = new System.Windows.Forms.Button();
            this.btnPop3MBDelete = new System.Windows.Forms.Button();
            this.btnPop3MBAddx = new System.Windows.Forms.Button();
            this.grdPop3 = new System.Windows.Forms.DataGridView();
            this.btnConnectionOpenMonitor = new System.Windows.Forms.Button();
            this.contextMenuStripPassiveInputs = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemMailbox = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFaxServer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFOIP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSMTP = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWebservice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnSmtpOutbound = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPollingInterval)).BeginInit();
            this.tabSrc.SuspendLayout();
            this.tabMessageSource.SuspendLayout();
            this.tabDestMappings.SuspendLayout();
            this.grpConnection.SuspendLayout();
            this.grpPop3Mailboxes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPop3)).BeginInit();
            this.contextMenuStripPassiveInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnTestConn
            // 
            this.btnTestConn.Location = new System.Drawing.Point(255, 125);
            this.btnTestConn.Margin = new System.Windows.Forms.Padding(5);
            this.btnTestConn.Size = new System.Drawing.Size(268, 28);
            this.btnTestConn.Text = "&Test connection";
            // 
            // lblToTime
            // 
            this.lblToTime.Location = new System.Drawing.Point(552, 214);
            // 
            // timeOperatingFrom
            // 
            this.timeOperatingFrom.AccessibleDescription = "From";
            this.timeOperatingFrom.CustomFormat = "HH:mm";
            this.timeOperatingFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeOperatingFrom.Location = new System.Drawing.Point(361, 209);
            this.timeOperatingFrom.ShowUpDown = true;
            // 
            // numConfirmationTimeout
            // 
            this.numConfirmationTimeout.AccessibleName = "Max &import timeminutes";
            this.numConfirmationTimeout.Margin = new System.Windows.Forms.Padding(12, 9, 12, 9);
            this.numConfirmationTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // numPollingInterval
            // 
            this.numPollingInterval.AccessibleName = "Poll intervalseconds";
            this.numPollingInterval.Location = new System.Drawing.Point(255, 164);
            this.numPollingInterval.Margin = new System.Windows.Forms.Padding(12, 9, 12, 9);
            this.numPollingInterval.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // lblConfirmationTimeoutSec
            // 
            this.lblConfirmationTimeoutSec.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblConfirmationTimeoutSec.Size = new System.Drawing.Size(57, 17);
            this.lblConfirmationTimeoutSec.Text = "minutes";
            // 
            // lblConfTimeout
            // 
            this.lblConfTimeout.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblConfTimeout.Size = new System.Drawing.Size(106, 17);
            this.lblConfTimeout.Text = "Max &import time";
            // 
            // tabSrc
            // 
            this.tabSrc.Controls.Add(this.grpPop3Mailboxes);
            this.tabSrc.Margin = new System.Windows.Forms.Padding(5);
            this.tabSrc.Padding = new System.Windows.Forms.Padding(5);
            this.tabSrc.Size = new System.Drawing.Size(1161, 712);
            this.tabSrc.Text = "Source";
            this.tabSrc.Controls.SetChildIndex(this.grpConnection, 0);
            this.tabSrc.Controls.SetChildIndex(this.grpPop3Mailboxes, 0);
            // 
            // tabMessageSource
            // 
            this.tabMessageSource.Margin = new System.Windows.Forms.Padding(5);
            this.tabMessageSource.Size = new System.Drawing.Size(1169, 741);
            // 
            // tabDestMappings
            // 
            this.tabDestMappings.Margin = new System.Windows.Forms.Padding(5);
            this.tabDestMappings.Size = new System.Drawing.Size(1161, 712);
            this.tabDestMappings.Text = "Destination mappings";
            // 
            // txtConnectorName
            // 
            this.txtConnectorName.Margin = new System.Windows.Forms.Padding(5);
            this.txtConnectorName.Size = new System.Drawing.Size(585, 22);
            // 
            // txtTwsUrl
            // 
            this.txtTwsUrl.Margin = new System.Windows.Forms.Padding(5);
            this.txtTwsUrl.Size = new System.Drawing.Size(585, 22);
            this.txtTwsUrl.Text = "http://localhost:25082";
            // 
            // grpConnection
            // 
            this.grpConnection.AccessibleDescription = "Connection settings";
            this.grpConnection.Controls.Add(this.btnSmtpOutbound);
            this.grpConnection.Controls.Add(this.btnConnectionOpenMonitor);
            this.grpConnection.Controls.Add(this.lblPassword);
            this.grpConnection.Controls.Add(this.txtPassword);
            this.grpConnection.Margin = new System.Windows.Forms.Padding(5);
            this.grpConnection.Padding = new System.Windows.Forms.Padding(5);
            this.grpConnection.Size = new System.Drawing.Size(1117, 298);
            this.grpConnection.Text = "Connection settings";
            this.grpConnection.Controls.SetChildIndex(this.chkVerifyTLSCert, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblPollIntervalSec, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblPollInterval, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblToTime, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblConfTimeout, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblConfirmationTimeoutSec, 0);
            this.grpConnection.Controls.SetChildIndex(this.numConfirmationTimeout, 0);
            this.grpConnection.Controls.SetChildIndex(this.btnTestConn, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtPassword, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblPassword, 0);
            this.grpConnection.Controls.SetChildIndex(this.timeOperatingTo, 0);
            this.grpConnection.Controls.SetChildIndex(this.timeOperatingFrom, 0);
            this.grpConnection.Controls.SetChildIndex(this.numPollingInterval, 0);
            this.grpConnection.Controls.SetChildIndex(this.chkOperatingTime, 0);
            this.grpConnection.Controls.SetChildIndex(this.lblOperatingTime, 0);
            this.grpConnection.Controls.SetChildIndex(this.btnConnectionOpenMonitor, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtTwsUrl, 0);
            this.grpConnection.Controls.SetChildIndex(this.txtConnectorName, 0);
            this.grpConnection.Controls.SetChildIndex(this.btnSmtpOutbound, 0);
            // 
            // lblOperatingTime
            // 
            this.lblOperatingTime.Location = new System.Drawing.Point(15, 214);
            this.lblOperatingTime.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblOperatingTime.Size = new System.Drawing.Size(101, 17);
            this.lblOperatingTime.Text = "Operating time";
            // 
            // chkOperatingTime
            // 
            this.chkOperatingTime.AccessibleDescription = "Operating time";
            this.chkOperatingTime.Location = new System.Drawing.Point(255, 214);
            this.chkOperatingTime.Text = "From";
            // 
            // lblDefaultDestination
            // 
            this.lblDefaultDestination.Location = new System.Drawing.Point(84, 62);
            this.lblDefaultDestination.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblDefaultDestination.Size = new System.Drawing.Size(126, 17);
            this.lblDefaultDestination.TabIndex = 0;
            this.lblDefaultDestination.Text = "Default destination";
            // 
            // cboDefaultDestination
            // 
            this.cboDefaultDestination.Location = new System.Drawing.Point(236, 52);
            this.cboDefaultDestination.Margin = new System.Windows.Forms.Padding(5);
            this.cboDefaultDestination.Size = new System.Drawing.Size(383, 24);
            this.cboDefaultDestination.TabIndex = 1;
            // 
            // btnSaveConnection
            // 
            this.btnSaveConnection.Location = new System.Drawing.Point(736, 777);
            this.btnSaveConnection.Margin = new System.Windows.Forms.Padding(5);
            this.btnSaveConnection.Text = "&OK";
            // 
            // timeOperatingTo
            // 
            this.timeOperatingTo.AccessibleDescription = "To";
            this.timeOperatingTo.CustomFormat = "HH:mm";
            this.timeOperatingTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timeOperatingTo.Location = new System.Drawing.Point(640, 209);
            this.timeOperatingTo.ShowUpDown = true;
            // 
            // btnCancelConnection
            // 
            this.btnCancelConnection.Location = new System.Drawing.Point(892, 777);
            this.btnCancelConnection.Margin = new System.Windows.Forms.Padding(5);
            this.btnCancelConnection.Text = "&Cancel";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(1048, 777);
            this.btnHelp.Margin = new System.Windows.Forms.Padding(5);
            this.btnHelp.Text = "&Help";
            // 
            // lblPollInterval
            // 
            this.lblPollInterval.Location = new System.Drawing.Point(15, 165);
            this.lblPollInterval.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPollInterval.Size = new System.Drawing.Size(81, 17);
            this.lblPollInterval.Text = "&Poll interval";
            // 
            // lblPollIntervalSec
            // 
            this.lblPollIntervalSec.Location = new System.Drawing.Point(337, 173);
            this.lblPollIntervalSec.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPollIntervalSec.Size = new System.Drawing.Size(61, 17);
            this.lblPollIntervalSec.Text = "seconds";
            // 
            // grpPop3Mailboxes
            // 
            this.grpPop3Mailboxes.Controls.Add(this.btnAddInfo);
            this.grpPop3Mailboxes.Controls.Add(this.btnPop3MBAdd);
            this.grpPop3Mailboxes.Controls.Add(this.btnPop3MBEdit);
            this.grpPop3Mailboxes.Controls.Add(this.btnPop3MBDelete);
            this.grpPop3Mailboxes.Controls.Add(this.btnPop3MBAddx);
            this.grpPop3Mailboxes.Controls.Add(this.grdPop3);
            this.grpPop3Mailboxes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpPop3Mailboxes.Location = new System.Drawing.Point(20, 324);
            this.grpPop3Mailboxes.Margin = new System.Windows.Forms.Padding(4);
            this.grpPop3Mailboxes.Name = "grpPop3Mailboxes";
            this.grpPop3Mailboxes.Padding = new System.Windows.Forms.Padding(4);
            this.grpPop3Mailboxes.Size = new System.Drawing.Size(1117, 354);
            this.grpPop3Mailboxes.TabIndex = 90;
            this.grpPop3Mailboxes.TabStop = false;
            this.grpPop3Mailboxes.Text = "#POP3 mailboxes";
            // 
            // btnAddInfo
            // 
            this.btnAddInfo.Image = ((System.Drawing.Image)(resources.GetObject("btnAddInfo.Image")));
            this.btnAddInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnAddInfo.Location = new System.Drawing.Point(1069, 36);
            this.btnAddInfo.Margin = new System.Windows.Forms.Padding(4);
            this.btnAddInfo.Name = "btnAddInfo";
            this.btnAddInfo.Size = new System.Drawing.Size(41, 28);
            this.btnAddInfo.TabIndex = 5;
            this.btnAddInfo.UseVisualStyleBackColor = true;
            this.btnAddInfo.Visible = false;
            this.btnAddInfo.Click += new System.EventHandler(this.btnAddInfo_Click);
            // 
            // btnPop3MBAdd
            // 
            this.btnPop3MBAdd.ClickedImage = "Clicked";
            this.btnPop3MBAdd.DisabledImage = "Disabled";
            this.btnPop3MBAdd.FocusedImage = "Focused";
            this.btnPop3MBAdd.HoverImage = "Hover";
            this.btnPop3MBAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPop3MBAdd.ImageKey = "Normal";
            this.btnPop3MBAdd.Location = new System.Drawing.Point(935, 36);
            this.btnPop3MBAdd.Margin = new System.Windows.Forms.Padding(4);
            this.btnPop3MBAdd.Name = "btnPop3MBAdd";
            this.btnPop3MBAdd.NormalImage = "Normal";
            this.btnPop3MBAdd.Size = new System.Drawing.Size(133, 28);
            this.btnPop3MBAdd.TabIndex = 4;
            this.btnPop3MBAdd.Text = "#Add";
            this.btnPop3MBAdd.UseVisualStyleBackColor = true;
            this.btnPop3MBAdd.Click += new System.EventHandler(this.btnPop3MBAdd_Click);
            // 
            // btnPop3MBEdit
            // 
            this.btnPop3MBEdit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPop3MBEdit.Location = new System.Drawing.Point(935, 71);
            this.btnPop3MBEdit.Margin = new System.Windows.Forms.Padding(4);
            this.btnPop3MBEdit.Name = "btnPop3MBEdit";
            this.btnPop3MBEdit.Size = new System.Drawing.Size(133, 28);
            this.btnPop3MBEdit.TabIndex = 6;
            this.btnPop3MBEdit.Text = "#Edit";
            this.btnPop3MBEdit.UseVisualStyleBackColor = true;
            this.btnPop3MBEdit.Click += new System.EventHandler(this.btnPop3MBEdit_Click);
            // 
            // btnPop3MBDelete
            // 
            this.btnPop3MBDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPop3MBDelete.Location = new System.Drawing.Point(935, 107);
            this.btnPop3MBDelete.Margin = new System.Windows.Forms.Padding(4);
            this.btnPop3MBDelete.Name = "btnPop3MBDelete";
            this.btnPop3MBDelete.Size = new System.Drawing.Size(133, 28);
            this.btnPop3MBDelete.TabIndex = 7;
            this.btnPop3MBDelete.Text = "#Delete";
            this.btnPop3MBDelete.UseVisualStyleBackColor = true;
            this.btnPop3MBDelete.Click += new System.EventHandler(this.btnPop3MBDelete_Click);
            // 
            // btnPop3MBAddx
            // 
            this.btnPop3MBAddx.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnPop3MBAddx.Location = new System.Drawing.Point(935, 143);
            this.btnPop3MBAddx.Margin = new System.Windows.Forms.Padding(4);
            this.btnPop3MBAddx.Name = "btnPop3MBAddx";
            this.btnPop3MBAddx.Size = new System.Drawing.Size(133, 28);
            this.btnPop3MBAddx.TabIndex = 8;
            this.btnPop3MBAddx.Text = "#Add";
            this.btnPop3MBAddx.UseVisualStyleBackColor = true;
            this.btnPop3MBAddx.Visible = false;
            this.btnPop3MBAddx.Click += new System.EventHandler(this.btnPop3MBAdd_Click);
            // 
            // grdPop3
            // 
            this.grdPop3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdPop3.Location = new System.Drawing.Point(27, 37);
            this.grdPop3.Margin = new System.Windows.Forms.Padding(4);
            this.grdPop3.Name = "grdPop3";
            this.grdPop3.ReadOnly = true;
            this.grdPop3.Size = new System.Drawing.Size(897, 281);
            this.grdPop3.StandardTab = true;
            this.grdPop3.TabIndex = 8;
            this.grdPop3.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdPop3_CellClick);
            this.grdPop3.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdPop3_CellDoubleClick);
            this.grdPop3.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.grdPop3_DataError);
            // 
            // btnConnectionOpenMonitor
            // 
            this.btnConnectionOpenMonitor.Location = new System.Drawing.Point(573, 125);
            this.btnConnectionOpenMonitor.Margin = new System.Windows.Forms.Padding(4);
            this.btnConnectionOpenMonitor.Name = "btnConnectionOpenMonitor";
            this.btnConnectionOpenMonitor.Size = new System.Drawing.Size(268, 28);
            this.btnConnectionOpenMonitor.TabIndex = 27;
            this.btnConnectionOpenMonitor.Text = "#Open Monitor";
            this.btnConnectionOpenMonitor.UseVisualStyleBackColor = true;
            this.btnConnectionOpenMonitor.Click += new System.EventHandler(this.btnConnectionOpenMonitor_Click);
            // 
            // contextMenuStripPassiveInputs
            // 
            this.contextMenuStripPassiveInputs.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStripPassiveInputs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMailbox,
            this.toolStripMenuItemFaxServer,
            this.toolStripMenuItemFolder,
            this.toolStripMenuItemFOIP,
            this.toolStripMenuItemSMTP,
            this.toolStripMenuItemWebservice});
            this.contextMenuStripPassiveInputs.Name = "contextMenuStripPassiveInputs";
            this.contextMenuStripPassiveInputs.Size = new System.Drawing.Size(203, 148);
            this.contextMenuStripPassiveInputs.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripPassiveInputs_ItemClicked);
            // 
            // toolStripMenuItemMailbox
            // 
            this.toolStripMenuItemMailbox.Name = "toolStripMenuItemMailbox";
            this.toolStripMenuItemMailbox.Size = new System.Drawing.Size(202, 24);
            this.toolStripMenuItemMailbox.Text = "#Mailbox Import";
            // 
            // toolStripMenuItemFaxServer
            // 
            this.toolStripMenuItemFaxServer.Name = "toolStripMenuItemFaxServer";
            this.toolStripMenuItemFaxServer.Size = new System.Drawing.Size(202, 24);
            this.toolStripMenuItemFaxServer.Text = "#Fax Server Import";
            // 
            // toolStripMenuItemFolder
            // 
            this.toolStripMenuItemFolder.Name = "toolStripMenuItemFolder";
            this.toolStripMenuItemFolder.Size = new System.Drawing.Size(202, 24);
            this.toolStripMenuItemFolder.Text = "Folder Import";
            // 
            // toolStripMenuItemFOIP
            // 
            this.toolStripMenuItemFOIP.Name = "toolStripMenuItemFOIP";
            this.toolStripMenuItemFOIP.Size = new System.Drawing.Size(202, 24);
            this.toolStripMenuItemFOIP.Text = "#FOIP";
            // 
            // toolStripMenuItemSMTP
            // 
            this.toolStripMenuItemSMTP.Name = "toolStripMenuItemSMTP";
            this.toolStripMenuItemSMTP.Size = new System.Drawing.Size(202, 24);
            this.toolStripMenuItemSMTP.Text = "#SMTP";
            // 
            // toolStripMenuItemWebservice
            // 
            this.toolStripMenuItemWebservice.Name = "toolStripMenuItemWebservice";
            this.toolStripMenuItemWebservice.Size = new System.Drawing.Size(202, 24);
            this.toolStripMenuItemWebservice.Text = "#Webservice";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(424, 173);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(124, 17);
            this.lblPassword.TabIndex = 45;
            this.lblPassword.Text = "&Process Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(644, 164);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(4);
            this.txtPassword.MaxLength = 256;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(195, 22);
            this.txtPassword.TabIndex = 46;
            // 
            // btnSmtpOutbound
            // 
            this.btnSmtpOutbound.Location = new System.Drawing.Point(846, 125);
            this.btnSmtpOutbound.Margin = new System.Windows.Forms.Padding(4);
            this.btnSmtpOutbound.Name = "btnSmtpOutbound";
            this.btnSmtpOutbound.Size = new System.Drawing.Size(268, 28);
            this.btnSmtpOutbound.TabIndex = 84;
            this.btnSmtpOutbound.Text = "#Configure SMTP Outbound";
            this.btnSmtpOutbound.UseVisualStyleBackColor = true;
            this.btnSmtpOutbound.Click += new System.EventHandler(this.btnSmtpOutbound_Click);
            // 
            // frmEditAEFIConnection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1212, 816);
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "frmEditAEFIConnection";
            this.Text = "frmEditAEFIConnection";
            this.Controls.SetChildIndex(this.tabMessageSource, 0);
            this.Controls.SetChildIndex(this.btnCancelConnection, 0);
            this.Controls.SetChildIndex(this.btnHelp, 0);
            this.Controls.SetChildIndex(this.btnSaveConnection, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numConfirmationTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numPollingInterval)).EndInit();
            this.tabSrc.ResumeLayout(false);
            this.tabMessageSource.ResumeLayout(false);
            this.tabDestMappings.ResumeLayout(false);
            this.tabDestMappings.PerformLayout();
            this.grpConnection.ResumeLayout(false);
            this.grpConnection.PerformLayout();
            this.grpPop3Mailboxes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPop3)).EndInit();
            this.contextMenuStripPassiveInputs.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
