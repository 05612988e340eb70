/*
 * Windows Forms dialog that edits one fax-server import entry belonging to a connection. The
 * constructor receives the entry, its connection and the overall configuration, and fills the two
 * combo boxes. On Load the stored values are copied into the controls, and the user list is bound
 * to a grid as a working copy. GetConfig builds a fresh FaxImportConfig from the controls whenever
 * one is needed: the Test button sends it unsaved to the web service, Add filter passes it to the
 * extension dialog, and OK validates it before writing it back. For a new entry (Id 0), OK also
 * assigns an Id and appends the entry to the connection's list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// The form ends with DialogResult.OK only through btnFaxImportOK_Click. The Close button is
    /// the form's CancelButton and carries DialogResult.Cancel, so Escape also dismisses the dialog
    /// and nothing is written back.
    /// </summary>
    public class frmEditFaxImport : System.Windows.Forms.Form
    {
        #region designer fields
        private System.ComponentModel.IContainer components;
        private Button btnHelp;
        private Button btnFaxImportClose;
        private Button btnFaxImportOK;
        private TextBox txtFaxImportPassword;
        private Label lblFaxImportPassword;
        private TextBox txtFaxImportUser;
        private Label lblFaxImportUser;
        private TextBox txtFaxImportDisplayName;
        private Label lblFaxImportDisplayName;
        private TextBox txtFaxImportHost;
        private Label lblFaxImportHost;
        private GroupBox grpFaxImportFilter;
        private Button btnFaxImportRemoveFilter;
        private Button btnFaxImportTest;
        private Button btnFaxImportAddFilter;
        private GridControl grdFaxImportFilter;
        private GridView gridViewFaxImport1;
        private GridView gridViewFaxImport2;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GroupBox grpWinAuth;
        private TextBox txtWinPassword;
        private Label lblWinPassword;
        private TextBox txtWinUser;
        private Label lblWinUser;
        private GroupBox grpFaxAuth;
        private GroupBox grpFaxServer;
        private ComboBox cboType;
        private Label lblFaxServerType;
        private NumericUpDownEx numPollCyle;
        private Label lblPollCycle;
        private ToolTip toolTip1;

        private Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditFolderImport));

        /// <summary>
        /// Working copy of the user filters and the grid's DataSource. Add and Remove change this
        /// list in place, and only OK copies it into _faxconfiguration, so a cancelled dialog
        /// leaves the stored filters unchanged.
        /// </summary>
        private List<FaxFilter> faxFilter = new List<FaxFilter>();
        /// <summary>
        /// Supplies the web service URL and credentials for the Test button and owns
        /// FaxImportConfigList, which a new entry is appended to on OK.
        /// </summary>
        private ConnectionConfig _connection;
        /// <summary>
        /// The caller's entry, edited in place by OK. An Id of 0 marks an entry not yet in the
        /// connection's list.
        /// </summary>
        private FaxImportConfig _faxconfiguration;
        /// <summary>
        /// Used only to obtain the highest existing passive input ID when a new entry needs one.
        /// </summary>
        private ConfigInfo _configuration;

        private GroupBox grpRightFaxRest;

        private ComboBox cboRightFaxRestMode;

        private Label lblRightFaxRestMode;
        /// <summary>
        /// Template placed in the host box when RightFax REST is chosen and the host is empty or
        /// "localhost".
        /// </summary>
        const string _rightfaxrestUrlFormat = "http[s]://<serverhostname>/rightfax/api";
        #endregion

        #region constructor
        public frmEditFaxImport(ConfigInfo configuration, ConnectionConfig connection, FaxImportConfig faxconfig)
        {
            // Must run first: SetupGrid and LocalizeForm below both touch controls that
            // InitializeComponent creates.
            InitializeComponent();

            // Brands other than PRINOLOR replace the icon set by the designer with the resource
            // icon.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                this.Icon = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Icon;
            }

            SetupGrid();
            LocalizeForm();

            // These fields are stored here and read only from Load onward, so InitForm sees them
            // already set.
            _faxconfiguration = faxconfig;

            _connection = connection;
            _configuration = configuration;

            // Each item's key is the enum member's ToString() text, so Enum.Parse in GetConfig and
            // the Test handler can turn the key back into the enum value. For example,
            // "RightFaxRest" parses to ServerInfoTypeType.RightFaxRest.
            cboType.Items.Add(new ComboItem(ServerInfoTypeType.BISCOM.ToString(), "Biscom"));
            cboType.Items.Add(new ComboItem(ServerInfoTypeType.CYROTO.ToString(), "Galtarix Communication Server"));
            cboType.Items.Add(new ComboItem(ServerInfoTypeType.RightFax.ToString(), "RightFax"));
            cboType.Items.Add(new ComboItem(ServerInfoTypeType.RightFaxRest.ToString(), "RightFax Rest WebAPI"));

            // Items are added in the constructor so they already exist when InitForm selects the
            // stored mode on Load.
            cboRightFaxRestMode.Items.Add(new ComboItem(ServerInfoTypeMode.SingleInstance.ToString(), "Single Instance"));
            cboRightFaxRestMode.Items.Add(new ComboItem(ServerInfoTypeMode.MultiInstance.ToString(), "Multi Instance"));
        }
        #endregion

        #region init Controls
        /// <summary>
        /// Copies the stored entry into the controls. The two password boxes are deliberately left
        /// empty, and GetConfig relies on that to keep the stored passwords.
        /// </summary>
        private void InitForm()
        {
            //General
            txtFaxImportDisplayName.Text = _faxconfiguration.DisplayName;
            txtFaxImportHost.Text = _faxconfiguration.Host;
            txtFaxImportUser.Text = _faxconfiguration.UserName;
            // The designer gives this control a range of 5 to 86400 seconds.
            numPollCyle.Value = _faxconfiguration.PollCycle;
            
            // Filter
            faxFilter = new List<FaxFilter>(_faxconfiguration.FaxFilterList);
            grdFaxImportFilter.DataSource = faxFilter;
            // Remove is only useful with at least one row, so it starts disabled for an empty
            // list.
            btnFaxImportRemoveFilter.Enabled = faxFilter.Count > 0;

            //advanced
            txtWinUser.Text = _faxconfiguration.WindowsLogin.UserName;
            // Selecting an item raises SelectedIndexChanged, which enables the matching groups and
            // may replace an empty or "localhost" host with the REST URL template, after the host
            // was filled above. If no key matches, nothing is selected and the handler does not
            // run.
            SelectComboValue(cboType, _faxconfiguration.ServerType.ToString());
            SelectComboValue(cboRightFaxRestMode, _faxconfiguration.ServerMode.ToString());
            numPollCyle.DefaultValue = Convert.ToDecimal(60);
        }
        #endregion

        #region UI helper functions

        /// <summary>
        /// Splits the grid's width between the main view's two columns. It runs once from the
        /// constructor, using the width set in InitializeComponent.
        /// </summary>
        private void SetupGrid()
        {
            int totalWidth = grdFaxImportFilter.Width;
            // For the designer width 381: 381*50/100 = 190, and column 2 gets 381-190-5 = 186.
            int col1Width = Percent(totalWidth, 50);
            int col2Width = totalWidth - col1Width - 5;

            gridViewFaxImport1.Columns[0].Width = col1Width;
            gridViewFaxImport1.Columns[1].Width = col2Width;
        }

        /// <summary>
        /// Replaces the placeholder captions set in InitializeComponent with resource strings and
        /// attaches the tooltips. Several captions come from resource entries shared with other
        /// dialogs.
        /// </summary>
        private void LocalizeForm()
        {
            base.Text = Properties.Resources.frmEditFaxImport;

            lblFaxImportDisplayName.Text = Properties.Resources.lblFolderImportDisplayName;
            lblFaxImportUser.Text = Properties.Resources.lblFolderImportUser;
            lblFaxImportPassword.Text = Properties.Resources.lblFolderImportPassword;
            lblFaxImportHost.Text = Properties.Resources.lblPop3Host;

            grpFaxImportFilter.Text = Properties.Resources.grpFaxImportFilter;
            gridViewFaxImport1.Columns[0].Caption = Properties.Resources.grdFaxImportFilterCol0;
            gridViewFaxImport1.Columns[1].Caption = Properties.Resources.grdFaxImportFilterCol1;

            btnFaxImportOK.Text = Properties.Resources.btnPop3OK;
            btnFaxImportClose.Text = Properties.Resources.btnPop3Close;
            btnHelp.Text = Properties.Resources.btnHelpPOP3;
            btnFaxImportAddFilter.Text = Properties.Resources.btnFaxImportAddFilter;
            btnFaxImportTest.Text = Properties.Resources.btnFaxImportTest;
            btnFaxImportRemoveFilter.Text = Properties.Resources.btnFaxImportRemoveFilter;

            grpFaxAuth.Text = Properties.Resources.grpFaxAuth;
            grpWinAuth.Text = Properties.Resources.grpWinAuth;
            lblWinUser.Text = Properties.Resources.lblFolderImportUser;
            lblWinPassword.Text = Properties.Resources.lblFolderImportPassword;
            grpFaxServer.Text = Properties.Resources.grpFaxServer;
            lblFaxServerType.Text = Properties.Resources.lblFaxServerType;
            lblPollCycle.Text = Properties.Resources.lblPollCycle;
            toolTip1.SetToolTip(cboType, Properties.Resources.Hint_cboType);
            toolTip1.SetToolTip(txtFaxImportDisplayName, Properties.Resources.Hint_txtFaxImportDisplayName);
            toolTip1.SetToolTip(cboRightFaxRestMode, Properties.Resources.Hint_cboRightFaxRestMode);
            toolTip1.SetToolTip(numPollCyle, Properties.Resources.Hint_numPollCyle);
            toolTip1.SetToolTip(txtFaxImportHost, Properties.Resources.Hint_txtFaxImportHost);
            toolTip1.SetToolTip(grpFaxAuth, Properties.Resources.Hint_grpFaxAuth);
            toolTip1.SetToolTip(txtFaxImportUser, Properties.Resources.Hint_txtFaxImportUser);
            toolTip1.SetToolTip(txtFaxImportPassword, Properties.Resources.Hint_txtFaxImportPassword);
            toolTip1.SetToolTip(grpWinAuth, Properties.Resources.Hint_grpWinAuth);
            toolTip1.SetToolTip(txtWinUser, Properties.Resources.Hint_txtWinUser);
            toolTip1.SetToolTip(txtWinPassword, Properties.Resources.Hint_txtWinPassword);
            toolTip1.SetToolTip(btnFaxImportAddFilter, Properties.Resources.Hint_btnFaxImportAddFilter);
            toolTip1.SetToolTip(btnFaxImportRemoveFilter, Properties.Resources.Hint_btnFaxImportRemoveFilter);
            toolTip1.SetToolTip(btnFaxImportTest, Properties.Resources.Hint_btnFaxImportTest);
        }

        /// <summary>
        /// Percent of total; only the result is rounded down.
        /// </summary>
        protected int Percent(int total, int percent)
        {
            // The product is formed in int before the division, so Percent(199, 50) gives 9950 /
            // 100 = 99.
            return ((total * percent) / 100);
        }

        #endregion UI

        #region Events
        private void frmEditFaxImport_Load(object sender, EventArgs e)
        {
            // Runs after the constructor has stored the configuration objects and filled the combo
            // boxes, both of which InitForm depends on.
            InitForm();
        }

        /// <summary>
        /// Checks run in this order: server type selected, user name present, host present, at
        /// least one filter (or the user accepts none), operation mode selected. Each failure shows
        /// an error box and returns false, and the display name is not checked. Callers must pass
        /// the result of GetConfig, but the type and mode are read from the combo boxes directly.
        /// </summary>
        private bool ValidateInput(FaxImportConfig config)
        {
            if (cboType.SelectedIndex == -1)
            {
                MessageBox.Show(Properties.Resources.MessageNoFaxServerType, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(config.UserName))
            {
                MessageBox.Show(Properties.Resources.MessageFaxImportUser, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (string.IsNullOrEmpty(config.Host))
            {
                MessageBox.Show(Properties.Resources.MessageFaxImportHost, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (faxFilter.Count == 0)
            {
                // With no filters the user is asked Yes/No, and that answer is returned directly
                // as the validation result.
                return (MessageBox.Show(Properties.Resources.MessageFaxImportFilter, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes);
            }
            if (cboRightFaxRestMode.SelectedIndex == -1)
            {
                MessageBox.Show(Properties.Resources.MessageNoRightFaxRestMode, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tests the current, unsaved form settings against the server through the web service,
        /// then reports success or shows the error dialog.
        /// </summary>
        private void btnFaxImportTest_Click(object sender, EventArgs e)
        {
            // The same two selections are required here as in ValidateInput, because both keys are
            // parsed below and a missing item would leave nothing to parse.
            if (cboType.SelectedIndex == -1)
            {
                MessageBox.Show(Properties.Resources.MessageNoFaxServerType, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (cboRightFaxRestMode.SelectedIndex == -1)
            {
                MessageBox.Show(Properties.Resources.MessageNoRightFaxRestMode, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ComboItem iSelectItem = (ComboItem)cboType.SelectedItem;
            FaxImportConfig faxconfig = GetConfig();


            string requestChannel = "input-test";
            _logger.Debug("btnUserExtensionSearch_Click");
            albinService webservice = new albinService();
            // The service credentials are built from the request channel and the connection's
            // McPassword after ConfigInfo.DecryptPassword. The service URL is also taken from the
            // connection.
            webservice.credentials = InternalLicense.GetAlbinLicenselement(requestChannel, "process", ConfigInfo.DecryptPassword(_connection.McPassword));
            webservice.Url = _connection.TwsUrl;

            InputSettingsType config = new InputSettingsType();

            config.general = new InputSettingsTypeGeneral();
            config.general.DisplayName = faxconfig.DisplayName;
            // The poll cycle is sent as text, for example "60".
            config.general.IdlePollCycle = faxconfig.PollCycle.ToString();

            config.specific = new SpecificSettingsType();
            
            FaxServerType faxserver = new FaxServerType();
            faxserver.ServerInfo = new ServerInfoType();
            faxserver.ServerInfo.Path = faxconfig.Host;
            // Both key parses round-trip because the keys were created from the enum names in the
            // constructor.
            faxserver.ServerInfo.Type = (ServerInfoTypeType)Enum.Parse(typeof(ServerInfoTypeType), iSelectItem.Key.ToString());
            faxserver.ServerInfo.TypeSpecified = true;


            ComboItem iSelectModeItem = (ComboItem)cboRightFaxRestMode.SelectedItem;
            faxserver.ServerInfo.Mode = (ServerInfoTypeMode)Enum.Parse(typeof(ServerInfoTypeMode), iSelectModeItem.Key.ToString());


            faxserver.Filter = new FilterType();
            // Only the user names go into the request, not their extension numbers. An empty
            // filter list yields an empty array.
            System.Collections.ArrayList arrTemp = new System.Collections.ArrayList();
            foreach (FaxFilter defRow in faxconfig.FaxFilterList)
                arrTemp.Add(defRow.User);

            faxserver.Filter.UserIdList = arrTemp.ToArray(typeof(string)) as string[];

            config.specific.Item = faxserver;

            # region AEFI_KCSASVICE_SECURITY_MODEL

            // The second license call returns a string array whose parts are joined with no
            // separator to form the request's credentials text.
            string[] dd = InternalLicense.GetAlbinLicenseElement("1", faxconfig.UserName, faxconfig.GetPassword(), faxconfig.WindowsLogin.UserName, faxconfig.WindowsLogin.GetPassword()).Text;
            var str = new StringBuilder();
            foreach (var d in dd) str.Append(d);
            config.general.credentials = str.ToString();

            #endregion
            try
            {
                // The request is written to the log before the call, so it is recorded even when
                // the call fails.
                LogRegistry.GetLoggerInstance().DumpSerializable(GetType(), config, config.GetType(), "request");
                inputtestres result = webservice.InputTest(config);

                // A missing result, a missing status or any status other than OK is turned into an
                // exception. The server's error text is used when a status exists, otherwise a
                // resource message. The catch below then handles these the same way as transport
                // errors.
                if (result == null || result.status == null || result.status.Status != MbStatusTypeStatus.OK)
                {
                    if (result != null && result.status != null)
                    {
                        throw new Exception(result.status.ErrorString);
                    }
                    else
                    {
                        throw new Exception(Properties.Resources.MessageErrorNoServerStatus);
                    }
                }
                MessageBox.Show(string.Format(Properties.Resources.MessageFaxImportFilterTestServerOK, faxconfig.DisplayName, faxconfig.Host), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The error message names the display name and host that were tested, taken from
                // the unsaved form values.
                string msg = string.Format(Properties.Resources.MessageFaxImportFilterTestServerError, faxconfig.DisplayName, faxconfig.Host);
                Cursor = Cursors.Arrow;
                ErrorDialog.Show(msg, ex, _logger);
            }
        }

        /// <summary>
        /// Returns a new FaxImportConfig built from the controls and leaves _faxconfiguration
        /// untouched. Fields in disabled groups are still read, so Windows login and mode values
        /// are included whatever server type is selected.
        /// </summary>
        private FaxImportConfig GetConfig()
        {
            FaxImportConfig retValue = new FaxImportConfig();
            retValue.Host = txtFaxImportHost.Text;
            retValue.DisplayName = txtFaxImportDisplayName.Text;
            retValue.UserName = txtFaxImportUser.Text;
            // Modified becomes true only after the user types in the box. An untouched, empty box
            // therefore keeps the stored Password value as-is, while typed text goes through
            // SetPassword.
            if (txtFaxImportPassword.Modified == true)
            {
                retValue.SetPassword(txtFaxImportPassword.Text);
            }
            else
            {
                retValue.Password = _faxconfiguration.Password;
            }
            // Copied so the returned object does not share the working list with the grid.
            retValue.FaxFilterList = new List<FaxFilter>(faxFilter);

            retValue.WindowsLogin.UserName = txtWinUser.Text;
            if (txtWinPassword.Modified == true)
            {
                retValue.WindowsLogin.SetPassword(txtWinPassword.Text);
            }
            else
            {
                retValue.WindowsLogin.Password = _faxconfiguration.WindowsLogin.Password;
            }

            retValue.PollCycle = (int)numPollCyle.Value;

            ComboItem iSelectItem = (ComboItem)cboType.SelectedItem;
            // With nothing selected, ServerType and ServerMode keep whatever a new FaxImportConfig
            // holds by default.
            if (iSelectItem != null)
            {
                retValue.ServerType = (ServerInfoTypeType)Enum.Parse(typeof(ServerInfoTypeType), iSelectItem.Key);
            }

            ComboItem iSelectModeItem = (ComboItem)cboRightFaxRestMode.SelectedItem;
            if (iSelectModeItem != null)
            {
                retValue.ServerMode = (ServerInfoTypeMode)Enum.Parse(typeof(ServerInfoTypeMode), iSelectModeItem.Key);
            }

            return retValue;
        }

        /// <summary>
        /// Builds and validates a config from the controls. On failure it returns with
        /// _faxconfiguration unchanged; on success it copies every field into the caller's entry
        /// and closes with OK.
        /// </summary>
        private void btnFaxImportOK_Click(object sender, EventArgs e)
        {
            FaxImportConfig tmp = GetConfig();
            if (!ValidateInput(tmp))
            {
                return;
            }
            _faxconfiguration.DisplayName = tmp.DisplayName;
            _faxconfiguration.UserName = tmp.UserName;
            _faxconfiguration.Password = tmp.Password;
            _faxconfiguration.Host = tmp.Host;
            _faxconfiguration.FaxFilterList = new List<FaxFilter>(tmp.FaxFilterList);
            // A new entry gets the next free ID and is added to the connection exactly once. For
            // example, if the highest passive input ID is 7, the entry becomes 8, and later saves
            // skip this branch because Id is no longer 0.
            if (_faxconfiguration.Id == 0)
            {
                _faxconfiguration.Id = _configuration.GetMaxPassiveInputID(_connection, typeof(FaxImportConfig)) + 1;
                _connection.FaxImportConfigList.Add(_faxconfiguration);
            }

            _faxconfiguration.WindowsLogin.UserName = tmp.WindowsLogin.UserName;
            _faxconfiguration.WindowsLogin.Password = tmp.WindowsLogin.Password;
            _faxconfiguration.ServerType = tmp.ServerType;
            _faxconfiguration.ServerMode = tmp.ServerMode;
            _faxconfiguration.PollCycle = tmp.PollCycle;


            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Opens the extension dialog with the current unsaved settings. Each returned filter whose
        /// user is not already listed is appended, and the others are collected for one error
        /// message.
        /// </summary>
        private void btnFaxImportAddFilter_Click(object sender, EventArgs e)
        {
            frmEditUserExtension dlg = new frmEditUserExtension(_connection, GetConfig());
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                StringBuilder existingUser = new StringBuilder();
                foreach (FaxFilter filter in dlg.Faxfilter)
                {
                    if (!UserExist(filter.User))
                    {
                        faxFilter.Add(filter);
                    }
                    else
                    {
                        // Each rejected user is listed as name(extensions), for example
                        // "smith(100,101)", using the same comma-joined text as the grid column.
                        existingUser.Append("\r\n");
                        existingUser.Append(filter.User);
                        existingUser.Append("(");
                        existingUser.Append(GetExtensionNumbers(filter));
                        existingUser.Append(")\r\n");
                    }
                }
                // The grid is bound to this same list object, so only a refresh is needed, not a
                // rebind.
                gridViewFaxImport1.RefreshData();
                string existingUsers = existingUser.ToString();
                if (!String.IsNullOrEmpty(existingUsers))
                {
                    MessageBox.Show(Properties.Resources.MessageFaxImportFilterUserNotAdded + "\r\n" + existingUsers, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // With three rows this focuses row handle 2, the last row. With no rows it is -1.
                int lastrow = gridViewFaxImport1.RowCount - 1;
                gridViewFaxImport1.FocusedRowHandle = lastrow;
                btnFaxImportRemoveFilter.Enabled = true;
            }
        }

        /// <summary>
        /// Compares names after trimming both sides, with case-sensitive equality, so " smith "
        /// matches "smith" but "Smith" does not.
        /// </summary>
        private bool UserExist(String user)
        {
            bool retValue = false;
            foreach (FaxFilter filter in faxFilter)
            {
                if (filter.User.Trim().Equals(user.Trim()))
                {
                    return true;
                }
            }
            return retValue;
        }

        private void btnFaxImportRemoveFilter_Click(object sender, EventArgs e)
        {
            // Converts the focused grid row into an index into faxFilter, which is valid because
            // faxFilter is the grid's DataSource. A negative value means no data row is focused,
            // and nothing is removed.
            int row = gridViewFaxImport1.GetFocusedDataSourceRowIndex();
            if (row >= 0)
            {
                faxFilter.Remove(faxFilter[row]);
                gridViewFaxImport1.RefreshData();
            }
            // Disables Remove again once the last filter is gone.
            btnFaxImportRemoveFilter.Enabled = faxFilter.Count > 0;
        }

        /// <summary>
        /// gridColumn2 is an unbound string column, so the grid calls this handler to get each
        /// row's extension text. ListSourceRowIndex indexes faxFilter only because faxFilter is the
        /// bound list, so the two must stay the same object.
        /// </summary>
        private void gridViewFaxImport1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column.FieldName == "ExtensionUnbound")
            {
                FaxFilter filter = faxFilter[e.ListSourceRowIndex];
                e.Value = GetExtensionNumbers(filter);
            }
        }

        /// <summary>
        /// Joins the extensions with commas and trims the final comma. For example, ["100","101"]
        /// gives "100,101" and an empty list gives "".
        /// </summary>
        private String GetExtensionNumbers(FaxFilter filter)
        {
            StringBuilder sb = new StringBuilder();
            foreach (String entry in filter.Extensionlist)
            {
                sb.Append(entry);
                sb.Append(",");
            }
            String retValue = sb.ToString();
            if (retValue.EndsWith(","))
            {
                retValue = retValue.Substring(0, retValue.Length - 1);
            }
            return retValue;
        }

        private string GetServerProperties()
        {
            FaxImportConfig config = GetConfig();
            String requestChannel = "GetServerProperties";
            _logger.Debug("GetServerProperties");
            albinService webservice = new albinService();
            webservice.credentials = InternalLicense.GetAlbinLicenselement(requestChannel, config.UserName, config.GetPassword(), config.WindowsLogin.UserName, config.WindowsLogin.GetPassword());
            webservice.Url = _connection.TwsUrl;
            GetServerProperties request = new GetServerProperties();
            request.faxserver = new GetServerPropertiesFaxserver();
            request.faxserver.ServerInfo = new ServerInfoType();
            request.faxserver.ServerInfo.Path = config.Host;
            ServerProperties result = null;
            try
            {
                result = webservice.GetFaxServerProperties(request);
            }
            catch (Exception)
            {
                this.Cursor = Cursors.Default;
            }
            if (result != null)
            {
                return result.Type;
            }
            return "Unknown";
        }

        private void frmEditFaxImport_Shown(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Both optional groups are disabled first, then re-enabled only for their own server type:
        /// Windows authentication for Biscom, operation mode for RightFax REST. All other types
        /// leave both disabled.
        /// </summary>
        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboItem iSelectItem = (ComboItem)cboType.SelectedItem;
            grpWinAuth.Enabled = false;
            grpRightFaxRest.Enabled = false;
            if (iSelectItem != null)
            {
                if (iSelectItem.Key == ServerInfoTypeType.BISCOM.ToString())
                {
                    grpWinAuth.Enabled = true;
                }
                if (iSelectItem.Key == ServerInfoTypeType.RightFaxRest.ToString())
                {
                    // Only an empty host or exactly "localhost" is replaced with the URL template,
                    // so a host the user already entered is kept.
                    if (string.IsNullOrEmpty(txtFaxImportHost.Text) || txtFaxImportHost.Text == "localhost")
                    {
                        txtFaxImportHost.Text = _rightfaxrestUrlFormat;
                    }
                    grpRightFaxRest.Enabled = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// select value in combobox
        /// </summary>
        /// <param name="cbo">combo box reference</param>
        /// <param name="key">key value to be search</param>
        protected void SelectComboValue(ComboBox cbo, String key)
        {
            // Compares keys by string equality and selects the first match. If there is no match,
            // the current selection stays as it was.
            foreach (ComboItem item in cbo.Items)
            {
                if (item.Key == key)
                {
                    cbo.SelectedItem = item;
                    break;
                }
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Help opens only under the AEFI brand provider, and does nothing under any other brand.
        /// The path has the form "&lt;web help
        /// path&gt;\Connections\c_faxserverimportsettingswindow.html".
        /// </summary>
        private void ShowHelp()
        {
            if (BrandProviderRegistry.Instance() is AEFIBrandProvider)
            {
                WebHelp.Instance.ShowHelp(string.Format("{0}\\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(),
                                 @"Connections\", @"c_faxserverimportsettingswindow.html"));
            }
        }

        /// <summary>
        /// Raised when the user presses F1 on the form. It shows the same page as the Help button.
        /// </summary>
        private void frmEditFaxImport_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the tooltip and the poll-cycle control that were
            // registered with it in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Galtarix.PRINOLOR.ImportConnector.Config.frmEditFaxImport));
            this.gridViewFaxImport2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdFaxImportFilter = new DevExpress.XtraGrid.GridControl();
            this.gridViewFaxImport1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnFaxImportClose = new System.Windows.Forms.Button();
            this.btnFaxImportOK = new System.Windows.Forms.Button();
            this.txtFaxImportPassword = new System.Windows.Forms.TextBox();
            this.lblFaxImportPassword = new System.Windows.Forms.Label();
            this.txtFaxImportUser = new System.Windows.Forms.TextBox();
            this.lblFaxImportUser = new System.Windows.Forms.Label();
            this.txtFaxImportDisplayName = new System.Windows.Forms.TextBox();
            this.lblFaxImportDisplayName = new System.Windows.Forms.Label();
            this.txtFaxImportHost = new System.Windows.Forms.TextBox();
            this.lblFaxImportHost = new System.Windows.Forms.Label();
            this.grpFaxImportFilter = new System.Windows.Forms.GroupBox();
            this.btnFaxImportAddFilter = new System.Windows.Forms.Button();
            this.btnFaxImportRemoveFilter = new System.Windows.Forms.Button();
            this.btnFaxImportTest = new System.Windows.Forms.Button();
            this.grpWinAuth = new System.Windows.Forms.GroupBox();
            this.txtWinPassword = new System.Windows.Forms.TextBox();
            this.lblWinPassword = new System.Windows.Forms.Label();
            this.txtWinUser = new System.Windows.Forms.TextBox();
            this.lblWinUser = new System.Windows.Forms.Label();
            this.grpFaxAuth = new System.Windows.Forms.GroupBox();
            this.grpFaxServer = new System.Windows.Forms.GroupBox();
            this.numPollCyle = new Galtarix.PRINOLOR.ImportConnector.Config.NumericUpDownEx(this.components);
            this.lblPollCycle = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.lblFaxServerType = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpRightFaxRest = new System.Windows.Forms.GroupBox();
            this.cboRightFaxRestMode = new System.Windows.Forms.ComboBox();
            this.lblRightFaxRestMode = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFaxImport2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFaxImportFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFaxImport1)).BeginInit();
            this.grpFaxImportFilter.SuspendLayout();
            this.grpWinAuth.SuspendLayout();
            this.grpFaxAuth.SuspendLayout();
            this.grpFaxServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPollCyle)).BeginInit();
            this.grpRightFaxRest.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridViewFaxImport2
            // 
            this.gridViewFaxImport2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn3,
            this.gridColumn4});
            this.gridViewFaxImport2.GridControl = this.grdFaxImportFilter;
            this.gridViewFaxImport2.Name = "gridViewFaxImport2";
            this.gridViewFaxImport2.OptionsCustomization.AllowFilter = false;
            this.gridViewFaxImport2.OptionsCustomization.AllowGroup = false;
            this.gridViewFaxImport2.OptionsMenu.EnableColumnMenu = false;
            this.gridViewFaxImport2.OptionsMenu.EnableFooterMenu = false;
            this.gridViewFaxImport2.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewFaxImport2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn3
            // 
            this.gridColumn3.Caption = "gridColumnNumber";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 0;
            // 
            // gridColumn4
            // 
            this.gridColumn4.Caption = "gridColumnActive";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 1;
            // 
            // grdFaxImportFilter
            // 
            this.grdFaxImportFilter.Location = new System.Drawing.Point(6, 17);
            this.grdFaxImportFilter.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.grdFaxImportFilter.LookAndFeel.UseDefaultLookAndFeel = false;
            this.grdFaxImportFilter.MainView = this.gridViewFaxImport1;
            this.grdFaxImportFilter.Name = "grdFaxImportFilter";
            this.grdFaxImportFilter.Size = new System.Drawing.Size(381, 215);
            this.grdFaxImportFilter.TabIndex = 0;
            this.grdFaxImportFilter.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewFaxImport1,
            this.gridViewFaxImport2});
            // 
            // gridViewFaxImport1
            // 
            this.gridViewFaxImport1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
            this.gridViewFaxImport1.GridControl = this.grdFaxImportFilter;
            this.gridViewFaxImport1.Name = "gridViewFaxImport1";
            this.gridViewFaxImport1.OptionsCustomization.AllowFilter = false;
            this.gridViewFaxImport1.OptionsCustomization.AllowGroup = false;
            this.gridViewFaxImport1.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewFaxImport1.OptionsDetail.ShowDetailTabs = false;
            this.gridViewFaxImport1.OptionsMenu.EnableColumnMenu = false;
            this.gridViewFaxImport1.OptionsMenu.EnableFooterMenu = false;
            this.gridViewFaxImport1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewFaxImport1.OptionsNavigation.UseTabKey = false;
            this.gridViewFaxImport1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridViewFaxImport1.OptionsView.ShowGroupPanel = false;
            this.gridViewFaxImport1.OptionsView.ShowIndicator = false;
            this.gridViewFaxImport1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridViewFaxImport1_CustomUnboundColumnData);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "#User";
            this.gridColumn1.FieldName = "User";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 82;
            // 
            // gridColumn2
            // 
            this.gridColumn2.Caption = "#Extension";
            this.gridColumn2.FieldName = "ExtensionUnbound";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 277;
            // 
            // btnHelp
            // 
            this.btnHelp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnHelp.Location = new System.Drawing.Point(436, 677);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 7;
            this.btnHelp.Text = "#Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnFaxImportClose
            // 
            this.btnFaxImportClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnFaxImportClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFaxImportClose.Location = new System.Drawing.Point(356, 677);
            this.btnFaxImportClose.Name = "btnFaxImportClose";
            this.btnFaxImportClose.Size = new System.Drawing.Size(75, 23);
            this.btnFaxImportClose.TabIndex = 6;
            this.btnFaxImportClose.Text = "#Cancel";
            this.btnFaxImportClose.UseVisualStyleBackColor = true;
            // 
            // btnFaxImportOK
            // 
            this.btnFaxImportOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnFaxImportOK.Location = new System.Drawing.Point(276, 677);
            this.btnFaxImportOK.Name = "btnFaxImportOK";
            this.btnFaxImportOK.Size = new System.Drawing.Size(75, 23);
            this.btnFaxImportOK.TabIndex = 5;
            this.btnFaxImportOK.Text = "#OK";
            this.btnFaxImportOK.UseVisualStyleBackColor = true;
            this.btnFaxImportOK.Click += new System.EventHandler(this.btnFaxImportOK_Click);
            // 
            // txtFaxImportPassword
            // 
            this.txtFaxImportPassword.Location = new System.Drawing.Point(160, 53);
            this.txtFaxImportPassword.Name = "txtFaxImportPassword";
            this.txtFaxImportPassword.PasswordChar = '*';
            this.txtFaxImportPassword.Size = new System.Drawing.Size(350, 20);
            this.txtFaxImportPassword.TabIndex = 3;
            // 
            // lblFaxImportPassword
            // 
            this.lblFaxImportPassword.AutoSize = true;
            this.lblFaxImportPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFaxImportPassword.Location = new System.Drawing.Point(7, 56);
            this.lblFaxImportPassword.Name = "lblFaxImportPassword";
            this.lblFaxImportPassword.Size = new System.Drawing.Size(53, 13);
            this.lblFaxImportPassword.TabIndex = 2;
            this.lblFaxImportPassword.Text = "Pa&ssword";
            // 
            // txtFaxImportUser
            // 
            this.txtFaxImportUser.Location = new System.Drawing.Point(160, 27);
            this.txtFaxImportUser.Name = "txtFaxImportUser";
            this.txtFaxImportUser.Size = new System.Drawing.Size(350, 20);
            this.txtFaxImportUser.TabIndex = 1;
            // 
            // lblFaxImportUser
            // 
            this.lblFaxImportUser.AutoSize = true;
            this.lblFaxImportUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFaxImportUser.Location = new System.Drawing.Point(7, 30);
            this.lblFaxImportUser.Name = "lblFaxImportUser";
            this.lblFaxImportUser.Size = new System.Drawing.Size(29, 13);
            this.lblFaxImportUser.TabIndex = 0;
            this.lblFaxImportUser.Text = "U&ser";
            // 
            // txtFaxImportDisplayName
            // 
            this.txtFaxImportDisplayName.Location = new System.Drawing.Point(180, 52);
            this.txtFaxImportDisplayName.Name = "txtFaxImportDisplayName";
            this.txtFaxImportDisplayName.Size = new System.Drawing.Size(332, 20);
            this.txtFaxImportDisplayName.TabIndex = 3;
            // 
            // lblFaxImportDisplayName
            // 
            this.lblFaxImportDisplayName.AutoSize = true;
            this.lblFaxImportDisplayName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFaxImportDisplayName.Location = new System.Drawing.Point(7, 56);
            this.lblFaxImportDisplayName.Name = "lblFaxImportDisplayName";
            this.lblFaxImportDisplayName.Size = new System.Drawing.Size(70, 13);
            this.lblFaxImportDisplayName.TabIndex = 2;
            this.lblFaxImportDisplayName.Text = "&Display name";
            // 
            // txtFaxImportHost
            // 
            this.txtFaxImportHost.Location = new System.Drawing.Point(180, 104);
            this.txtFaxImportHost.Name = "txtFaxImportHost";
            this.txtFaxImportHost.Size = new System.Drawing.Size(332, 20);
            this.txtFaxImportHost.TabIndex = 7;
            // 
            // lblFaxImportHost
            // 
            this.lblFaxImportHost.AutoSize = true;
            this.lblFaxImportHost.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFaxImportHost.Location = new System.Drawing.Point(7, 108);
            this.lblFaxImportHost.Name = "lblFaxImportHost";
            this.lblFaxImportHost.Size = new System.Drawing.Size(29, 13);
            this.lblFaxImportHost.TabIndex = 6;
            this.lblFaxImportHost.Text = "&Host";
            // 
            // grpFaxImportFilter
            // 
            this.grpFaxImportFilter.Controls.Add(this.grdFaxImportFilter);
            this.grpFaxImportFilter.Controls.Add(this.btnFaxImportAddFilter);
            this.grpFaxImportFilter.Controls.Add(this.btnFaxImportRemoveFilter);
            this.grpFaxImportFilter.Location = new System.Drawing.Point(18, 396);
            this.grpFaxImportFilter.Name = "grpFaxImportFilter";
            this.grpFaxImportFilter.Size = new System.Drawing.Size(530, 238);
            this.grpFaxImportFilter.TabIndex = 3;
            this.grpFaxImportFilter.TabStop = false;
            this.grpFaxImportFilter.Text = "#Fax filter";
            // 
            // btnFaxImportAddFilter
            // 
            this.btnFaxImportAddFilter.Location = new System.Drawing.Point(393, 17);
            this.btnFaxImportAddFilter.Name = "btnFaxImportAddFilter";
            this.btnFaxImportAddFilter.Size = new System.Drawing.Size(100, 25);
            this.btnFaxImportAddFilter.TabIndex = 1;
            this.btnFaxImportAddFilter.Text = "#Add";
            this.btnFaxImportAddFilter.UseVisualStyleBackColor = true;
            this.btnFaxImportAddFilter.Click += new System.EventHandler(this.btnFaxImportAddFilter_Click);
            // 
            // btnFaxImportRemoveFilter
            // 
            this.btnFaxImportRemoveFilter.Enabled = false;
            this.btnFaxImportRemoveFilter.Location = new System.Drawing.Point(393, 48);
            this.btnFaxImportRemoveFilter.Name = "btnFaxImportRemoveFilter";
            this.btnFaxImportRemoveFilter.Size = new System.Drawing.Size(100, 25);
            this.btnFaxImportRemoveFilter.TabIndex = 2;
            this.btnFaxImportRemoveFilter.Text = "#Remove";
            this.btnFaxImportRemoveFilter.UseVisualStyleBackColor = true;
            this.btnFaxImportRemoveFilter.Click += new System.EventHandler(this.btnFaxImportRemoveFilter_Click);
            // 
            // btnFaxImportTest
            // 
            this.btnFaxImportTest.Location = new System.Drawing.Point(158, 641);
            this.btnFaxImportTest.Name = "btnFaxImportTest";
            this.btnFaxImportTest.Size = new System.Drawing.Size(235, 25);
            this.btnFaxImportTest.TabIndex = 4;
            this.btnFaxImportTest.Text = "#Edit";
            this.btnFaxImportTest.UseVisualStyleBackColor = true;
            this.btnFaxImportTest.Click += new System.EventHandler(this.btnFaxImportTest_Click);
            // 
            // grpWinAuth
            // 
            this.grpWinAuth.Controls.Add(this.txtWinPassword);
            this.grpWinAuth.Controls.Add(this.lblWinPassword);
            this.grpWinAuth.Controls.Add(this.txtWinUser);
            this.grpWinAuth.Controls.Add(this.lblWinUser);
            this.grpWinAuth.Location = new System.Drawing.Point(16, 234);
            this.grpWinAuth.Name = "grpWinAuth";
            this.grpWinAuth.Size = new System.Drawing.Size(530, 86);
            this.grpWinAuth.TabIndex = 2;
            this.grpWinAuth.TabStop = false;
            this.grpWinAuth.Text = "#Windows authentication";
            // 
            // txtWinPassword
            // 
            this.txtWinPassword.Location = new System.Drawing.Point(160, 53);
            this.txtWinPassword.Name = "txtWinPassword";
            this.txtWinPassword.PasswordChar = '*';
            this.txtWinPassword.Size = new System.Drawing.Size(350, 20);
            this.txtWinPassword.TabIndex = 3;
            // 
            // lblWinPassword
            // 
            this.lblWinPassword.AutoSize = true;
            this.lblWinPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblWinPassword.Location = new System.Drawing.Point(6, 57);
            this.lblWinPassword.Name = "lblWinPassword";
            this.lblWinPassword.Size = new System.Drawing.Size(53, 13);
            this.lblWinPassword.TabIndex = 2;
            this.lblWinPassword.Text = "Pass&word";
            // 
            // txtWinUser
            // 
            this.txtWinUser.Location = new System.Drawing.Point(160, 27);
            this.txtWinUser.Name = "txtWinUser";
            this.txtWinUser.Size = new System.Drawing.Size(350, 20);
            this.txtWinUser.TabIndex = 1;
            // 
            // lblWinUser
            // 
            this.lblWinUser.AutoSize = true;
            this.lblWinUser.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblWinUser.Location = new System.Drawing.Point(7, 30);
            this.lblWinUser.Name = "lblWinUser";
            this.lblWinUser.Size = new System.Drawing.Size(29, 13);
            this.lblWinUser.TabIndex = 0;
            this.lblWinUser.Text = "Us&er";
            // 
            // grpFaxAuth
            // 
            this.grpFaxAuth.Controls.Add(this.txtFaxImportPassword);
            this.grpFaxAuth.Controls.Add(this.lblFaxImportUser);
            this.grpFaxAuth.Controls.Add(this.txtFaxImportUser);
            this.grpFaxAuth.Controls.Add(this.lblFaxImportPassword);
            this.grpFaxAuth.Location = new System.Drawing.Point(16, 142);
            this.grpFaxAuth.Name = "grpFaxAuth";
            this.grpFaxAuth.Size = new System.Drawing.Size(530, 86);
            this.grpFaxAuth.TabIndex = 1;
            this.grpFaxAuth.TabStop = false;
            this.grpFaxAuth.Text = "#Fax server authentication";
            // 
            // grpFaxServer
            // 
            this.grpFaxServer.Controls.Add(this.numPollCyle);
            this.grpFaxServer.Controls.Add(this.lblPollCycle);
            this.grpFaxServer.Controls.Add(this.cboType);
            this.grpFaxServer.Controls.Add(this.lblFaxServerType);
            this.grpFaxServer.Controls.Add(this.txtFaxImportDisplayName);
            this.grpFaxServer.Controls.Add(this.lblFaxImportDisplayName);
            this.grpFaxServer.Controls.Add(this.lblFaxImportHost);
            this.grpFaxServer.Controls.Add(this.txtFaxImportHost);
            this.grpFaxServer.Location = new System.Drawing.Point(16, 3);
            this.grpFaxServer.Name = "grpFaxServer";
            this.grpFaxServer.Size = new System.Drawing.Size(530, 133);
            this.grpFaxServer.TabIndex = 0;
            this.grpFaxServer.TabStop = false;
            this.grpFaxServer.Text = "#Fax server";
            // 
            // numPollCyle
            // 
            this.numPollCyle.DefaultValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPollCyle.Location = new System.Drawing.Point(180, 78);
            this.numPollCyle.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numPollCyle.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numPollCyle.Name = "numPollCyle";
            this.numPollCyle.Size = new System.Drawing.Size(69, 20);
            this.numPollCyle.TabIndex = 5;
            this.numPollCyle.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lblPollCycle
            // 
            this.lblPollCycle.AutoSize = true;
            this.lblPollCycle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblPollCycle.Location = new System.Drawing.Point(7, 80);
            this.lblPollCycle.Name = "lblPollCycle";
            this.lblPollCycle.Size = new System.Drawing.Size(113, 13);
            this.lblPollCycle.TabIndex = 4;
            this.lblPollCycle.Text = "#Poll cycle in seconds";
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(180, 26);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(206, 21);
            this.cboType.TabIndex = 1;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // lblFaxServerType
            // 
            this.lblFaxServerType.AutoSize = true;
            this.lblFaxServerType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFaxServerType.Location = new System.Drawing.Point(7, 30);
            this.lblFaxServerType.Name = "lblFaxServerType";
            this.lblFaxServerType.Size = new System.Drawing.Size(38, 13);
            this.lblFaxServerType.TabIndex = 0;
            this.lblFaxServerType.Text = "#Type";
            // 
            // grpRightFaxRest
            // 
            this.grpRightFaxRest.Controls.Add(this.cboRightFaxRestMode);
            this.grpRightFaxRest.Controls.Add(this.lblRightFaxRestMode);
            this.grpRightFaxRest.Location = new System.Drawing.Point(18, 326);
            this.grpRightFaxRest.Name = "grpRightFaxRest";
            this.grpRightFaxRest.Size = new System.Drawing.Size(530, 64);
            this.grpRightFaxRest.TabIndex = 4;
            this.grpRightFaxRest.TabStop = false;
            this.grpRightFaxRest.Text = "Operation mode";
            // 
            // cboRightFaxRestMode
            // 
            this.cboRightFaxRestMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRightFaxRestMode.FormattingEnabled = true;
            this.cboRightFaxRestMode.Location = new System.Drawing.Point(158, 28);
            this.cboRightFaxRestMode.Name = "cboRightFaxRestMode";
            this.cboRightFaxRestMode.Size = new System.Drawing.Size(206, 21);
            this.cboRightFaxRestMode.TabIndex = 2;
            // 
            // lblRightFaxRestMode
            // 
            this.lblRightFaxRestMode.AutoSize = true;
            this.lblRightFaxRestMode.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblRightFaxRestMode.Location = new System.Drawing.Point(7, 28);
            this.lblRightFaxRestMode.Name = "lblRightFaxRestMode";
            this.lblRightFaxRestMode.Size = new System.Drawing.Size(107, 13);
            this.lblRightFaxRestMode.TabIndex = 0;
            this.lblRightFaxRestMode.Text = "Single/Multi Instance";
            // 
            // frmEditFaxImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnFaxImportClose;
            this.ClientSize = new System.Drawing.Size(560, 707);
            this.Controls.Add(this.grpRightFaxRest);
            this.Controls.Add(this.grpFaxServer);
            this.Controls.Add(this.grpFaxAuth);
            this.Controls.Add(this.grpWinAuth);
            this.Controls.Add(this.grpFaxImportFilter);
            this.Controls.Add(this.btnFaxImportTest);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnFaxImportClose);
            this.Controls.Add(this.btnFaxImportOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditFaxImport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmEditFaxImport";
            this.Load += new System.EventHandler(this.frmEditFaxImport_Load);
            this.Shown += new System.EventHandler(this.frmEditFaxImport_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmEditFaxImport_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFaxImport2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdFaxImportFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewFaxImport1)).EndInit();
            this.grpFaxImportFilter.ResumeLayout(false);
            this.grpWinAuth.ResumeLayout(false);
            this.grpWinAuth.PerformLayout();
            this.grpFaxAuth.ResumeLayout(false);
            this.grpFaxAuth.PerformLayout();
            this.grpFaxServer.ResumeLayout(false);
            this.grpFaxServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPollCyle)).EndInit();
            this.grpRightFaxRest.ResumeLayout(false);
            this.grpRightFaxRest.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
