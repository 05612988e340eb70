/*
 * Edits one folder-import entry of a connection in a modal dialog. On Load, InitForm copies a
 * FolderImportConfig into the controls, and the CheckedChanged handlers then enable or disable
 * dependent controls as options change. GetConfig builds a fresh config from the controls. The OK
 * and test buttons both use that config: OK validates it and only then copies its values into the
 * object passed to the constructor, while the test button sends it to the server at the
 * connection's TwsUrl. Nothing is written to the passed config before OK succeeds, so Cancel
 * leaves it unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using System.Text;

namespace Galtarix.PRINOLOR.ImportConnector.Config {
    /// <summary>
    /// Dialog that holds references to the whole configuration, the owning connection and the entry
    /// being edited, and writes back only through btnFolderImportOK_Click.
    /// </summary>
    public class frmEditFolderImport : Form {
        /// <summary>
        /// Logger shared by the DNS lookups, the path check and the test call to record exceptions
        /// they catch.
        /// </summary>
        private Common.DORVOLINLog.Logger _logger = Common.DORVOLINLog.Logger
            .GetLoggerInstance(typeof(frmEditFolderImport));

        /// <summary>
        /// Connection that owns the entry; its TwsUrl drives the host checks and the test call, and
        /// its FolderImportConfigList is searched for display names and receives new entries.
        /// </summary>
        private ConnectionConfig _connection;
        /// <summary>
        /// Entry being edited, changed in place on OK; an Id of 0 marks an entry that is not yet in
        /// the connection's list.
        /// </summary>
        private FolderImportConfig _folderImportConfig;
        /// <summary>
        /// Full configuration, used to scan other connections for host conflicts and to compute the
        /// next free Id.
        /// </summary>
        private ConfigInfo _configuration;
        /// <summary>
        /// Host name of the server, resolved once in InitForm and reused in both test result
        /// messages.
        /// </summary>
        private string computerName;

        private IContainer components;
        private Button btnHelp;
        private Button btnFolderImportClose;
        private Button btnFolderImportOK;
        private TextBox txtFolderImportFileExtensionMask;
        private TextBox txtFolderImportPassword;
        private Label lblFolderImportPassword;
        private TextBox txtFolderImportUser;
        private Label lblFolderImportUser;
        private Label lblFolderImportFileExtensionMask;
        private CheckBox chkFolderImportProcessSubfolders;
        private Label lblFolderImportProcessSubfolders;
        private Button btnFolderImportBrowse;
        private TextBox txtFolderImportWatchedFolder;
        private Label lblFolderImportWatchedFolder;
        private TextBox txtFolderImportDisplayName;
        private Label lblFolderImportDisplayName;
        private GroupBox grpFileImportDetectionMode;
        private GroupBox grpFileImportMode;
        private Panel panelFolderImport;
        private RadioButton rbtnFolderImportWait;
        private NumericUpDownEx numFolderImportWaitSeconds;
        private Label lblFolderImportWaitSeconds;
        private RadioButton rbtnFolderImportTriggerFile;
        private RadioButton rbtnFolderImportDeleteTrigger;
        private RadioButton rbtnFolderImportRenameTrigger;
        private Panel panel2FolderImport;
        /// <summary>
        /// Disabled flat button that only serves as a drawn frame around the trigger options,
        /// painted by btnFolderImportFrame1_Paint.
        /// </summary>
        private Button btnFolderImportFrameTrigger;
        private Label lblFolderImportBlank;
        private TextBox txtFolderImportExtensionRename;
        private Panel panelFolderImport2;
        private RadioButton rbtnFolderImportCustom;
        private RadioButton rbtnFolderImportAutomatic;
        /// <summary>
        /// Disabled flat button that frames the import-mode check boxes in the same way.
        /// </summary>
        private Button btnFolderImportFrameFiles;
        private Label lblFolderImportBlank2;
        private Button btnFolderImportTest;
        /// <summary>
        /// Read-only, borderless multiline TextBox used as a label, so the text naming the server
        /// computer can wrap.
        /// </summary>
        private TextBox lblComputerName;
        private NumericUpDownEx numPollCyle;
        private Label lblPollCycle;
        private GroupBox grpTriggerMode;
        private RadioButton rbTriggerMode3;
        private RadioButton rbTriggerMode2;
        private RadioButton rbTriggerMode1;
        public CheckBox chkIncludeWatched;
        private TextBox txtTriggerFileMask;
        private Label lblTriggerFileMask;
        private CheckBox chkBinary;
        private CheckBox chkCustomXml;
        private CheckBox chkKCXml;
        private ToolTip toolTip1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private CheckBox chkBoxImportTriggerFiles;
        private RadioButton rbTriggerMode4;
        private Label lblMaxsubfolderlevel;
        private NumericUpDownEx numericMaxsubfolderlevel;
        private CheckBox chkDeleteEmptyFolderStructures;
        private Label lblDeleteEmptyFolders;
        private Label lblIncludeWatchedFolders;

        public frmEditFolderImport(ConfigInfo configuration, ConnectionConfig connection,
            FolderImportConfig folderConfig) {
            // Designer controls must exist before LocalizeForm replaces their texts; control
            // values are filled later, in the Load handler.
            InitializeComponent();
            // The default icon is kept only for the PRINOLOR brand.
            if (!BrandProviderRegistry.IsPRINOLOR)
                Icon = Properties.Resources.Icon;
            LocalizeForm();
            // Only stores the references; InitForm reads them when the form loads, so they must be
            // set before the form is shown.
            InitMe(configuration, connection, folderConfig);
        }

        private void InitMe(ConfigInfo configuration, ConnectionConfig connection,
            FolderImportConfig folderConfig) {
            _connection = connection;
            _configuration = configuration;
            _folderImportConfig = folderConfig;
        }

        /// <summary>
        /// Runs from the Load handler. Setting Checked on check boxes and radio buttons here fires
        /// their CheckedChanged handlers, so the order of these steps decides which values survive.
        /// </summary>
        private void InitForm() {
            txtFolderImportDisplayName.Text = _folderImportConfig.DisplayName;
            txtFolderImportWatchedFolder.Text = _folderImportConfig.ImportFolder;
            // WATCHED means the watched folder only; SUB and BOTH both tick Process subfolders,
            // and only BOTH also ticks Include watched folder.
            if (_folderImportConfig.SubfolderProcessing == WatchedFolderTypeSubfolderProcessing.WATCHED) {
                chkFolderImportProcessSubfolders.Checked = false;
            } else {
                // Ticking the box fires chkFolderImportProcessSubfolders_CheckedChanged, which
                // resets the level to 1; the stored level is written back further down, after this
                // reset.
                chkFolderImportProcessSubfolders.Checked = true;
                if (_folderImportConfig.SubfolderProcessing == WatchedFolderTypeSubfolderProcessing.BOTH)
                    chkIncludeWatched.Checked = true;
            }

            // At most one trigger mode radio is set; for TIME none of the four is set here.
            // Checking rbTriggerMode3 fires SetSubFolderProcessing, which clears both subfolder
            // boxes ticked just above.
            if (_folderImportConfig.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TRIGGER_FILE)
                rbTriggerMode1.Checked = true;
            if (_folderImportConfig.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TRIGGER_FOLDER)
                rbTriggerMode2.Checked = true;
            if (_folderImportConfig.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TRIGGER_SUBFOLDER)
                rbTriggerMode3.Checked = true;
            if (_folderImportConfig.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TIME_SUBFOLDER)
                rbTriggerMode4.Checked = true;
            
            // The stored delete-empty-folders flag is loaded regardless of the subfolder setting.
            chkDeleteEmptyFolderStructures.Enabled = true;
            chkDeleteEmptyFolderStructures.Checked = _folderImportConfig.DeleteEmptyFolderStructures;

            txtFolderImportFileExtensionMask.Text = _folderImportConfig.FileExtensionMask;
            txtTriggerFileMask.Text = _folderImportConfig.TriggerMask;
            txtFolderImportUser.Text = _folderImportConfig.UserName;
            numFolderImportWaitSeconds.Value = _folderImportConfig.WaitTimeSecondes;
            // Written after the subfolder check box, so a stored level such as 3 replaces the 1
            // set by the check box handler.
            numericMaxsubfolderlevel.Value = _folderImportConfig.MaxSubfolderLevel;

            // Wait mode is already checked in the designer, so TIME fires no handler here; any
            // other mode checks the trigger file radio, whose handler enables the trigger
            // controls.
            if (_folderImportConfig.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TIME)
                rbtnFolderImportWait.Checked = true;
            else
                rbtnFolderImportTriggerFile.Checked = true;
            if (!_folderImportConfig.AutoMode) {
                rbtnFolderImportCustom.Checked = true;
                // ImportMode is a bit set: 0x01 binary, 0x02 custom XML, 0x04 KC XML. For example,
                // 5 ticks Binary and KC Xml and leaves Custom Xml clear.
                chkBinary.Checked = (_folderImportConfig.ImportMode & 0x01) == 0x01;
                chkKCXml.Checked = (_folderImportConfig.ImportMode & 0x04) == 0x04;
                chkCustomXml.Checked = (_folderImportConfig.ImportMode & 0x02) == 0x02;
            }
            else {
                rbtnFolderImportAutomatic.Checked = true;
            }

            if (_folderImportConfig.bIncludeTriggerFileContent)
                chkBoxImportTriggerFiles.Checked = true;

            // Applied explicitly, so the type boxes match the mode even when the radio state did
            // not change and no handler ran.
            chkCustomXml.Enabled = !rbtnFolderImportAutomatic.Checked;
            chkBinary.Enabled = !rbtnFolderImportAutomatic.Checked;
            chkKCXml.Enabled = !rbtnFolderImportAutomatic.Checked;

            // Delete is the designer default; choosing Rename fires the shared handler that
            // enables the extension text box.
            if (_folderImportConfig.TriggerFileHandling == eTriggerFileHandling.Rename)
                rbtnFolderImportRenameTrigger.Checked = true;
            else
                rbtnFolderImportDeleteTrigger.Checked = true;
            txtFolderImportExtensionRename.Text = _folderImportConfig.TriggerFileExtensionRename;

            // The folder browser lists this machine's file system, so it is hidden when the server
            // is not this computer. The dialog is then narrowed by the button width, and the
            // bottom buttons move left by the same amount to keep their spacing.
            if (!MCisLocal()) {
                btnFolderImportBrowse.Visible = false;
                Width -= btnFolderImportBrowse.Width;
                btnFolderImportClose.Left -= btnFolderImportBrowse.Width;
                btnFolderImportOK.Left -= btnFolderImportBrowse.Width;
                btnHelp.Left -= btnFolderImportBrowse.Width;
            }

            // Cached here for lblComputerName and for the messages of the test button.
            computerName = GetComputer4WatchedFoder();

            lblComputerName.Text =
                Properties.Resources.lblComputerName1 + @" " + computerName + @" " + Properties.Resources.lblComputerName2;

            // Set to 60 before the stored value is loaded; the designer limits this control to 5
            // through 86400 seconds.
            numPollCyle.DefaultValue = 60;
            numPollCyle.Value = _folderImportConfig.PollCycle;

        }

        /// <summary>
        /// Resolves both the TwsUrl host and the local host name through DNS and compares the
        /// canonical names exactly. Any exception, such as a malformed URL or a failed lookup, is
        /// logged and counts as not local.
        /// </summary>
        private bool MCisLocal() {
            try {
                var uri = new Uri(_connection.TwsUrl);
                var local = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                if (System.Net.Dns.GetHostEntry(uri.Host).HostName.Equals(local.HostName))
                    return true;
            }
            catch (Exception ex) {
                _logger.Error(ex.Message);
            }

            return false;
        }
        private string GetComputer4WatchedFoder() {
            string sURL = _connection.TwsUrl;
            // A position of -1 (no "//") or 0 leaves the string unchanged.
            int iPos = sURL.IndexOf("//");
            if (iPos > 0)
                sURL = sURL.Substring(iPos + 2);

            // Cuts at the last colon so that a port number is dropped.
            iPos = sURL.LastIndexOf(":");
            if (iPos > 0)
                sURL = sURL.Substring(0, iPos);

            // On success the DNS name overrides the string-cut result; on failure the error is
            // logged and the cut result is returned.
            try {
                var uri = new Uri(_connection.TwsUrl);
                sURL = System.Net.Dns.GetHostEntry(uri.Host).HostName;
            }
            catch (Exception e) {
                _logger.Error(e.Message);
            }

            return sURL;
        }


        /// <summary>
        /// Replaces every designer placeholder text and sets the tool tips. It runs in the
        /// constructor before InitForm and does not read any configuration values.
        /// </summary>
        private void LocalizeForm() {
            Text = Properties.Resources.EditFolderImportTitle;
            lblFolderImportDisplayName.Text = Properties.Resources.lblFolderImportDisplayName;
            lblFolderImportWatchedFolder.Text = Properties.Resources.lblFolderImportWatchedFolder;
            btnFolderImportBrowse.Text = Properties.Resources.btnFolderImportBrowse;
            lblFolderImportProcessSubfolders.Text = Properties.Resources.lblFolderImportProcessSubfolders;
            lblMaxsubfolderlevel.Text = Properties.Resources.lblMaxsubfolderlevel;
            lblFolderImportFileExtensionMask.Text = Properties.Resources.lblFolderImportFileExtensionMask;
            lblFolderImportUser.Text = Properties.Resources.lblFolderImportUser;
            lblFolderImportPassword.Text = Properties.Resources.lblFolderImportPassword;
            // The OK, Cancel and Help captions reuse the resource strings of the POP3 dialog.
            btnFolderImportOK.Text = Properties.Resources.btnPop3OK;
            btnFolderImportClose.Text = Properties.Resources.btnPop3Close;
            btnHelp.Text = Properties.Resources.btnHelpPOP3;
            grpFileImportMode.Text = Properties.Resources.grpFileImportMode;
            grpFileImportDetectionMode.Text = Properties.Resources.grpFileImportDetectionMode;
            rbtnFolderImportWait.Text = Properties.Resources.rbtnFolderImportWait;
            rbtnFolderImportTriggerFile.Text = Properties.Resources.rbtnFolderImportTriggerFile;
            lblFolderImportWaitSeconds.Text = Properties.Resources.lblFolderImportWaitSeconds;
            chkBoxImportTriggerFiles.Text = Properties.Resources.chkBoxImportTriggerFiles;
            rbtnFolderImportDeleteTrigger.Text = Properties.Resources.rbtnFolderImportDeleteTrigger;
            rbtnFolderImportRenameTrigger.Text = Properties.Resources.rbtnFolderImportRenameTrigger;
            rbtnFolderImportAutomatic.Text = Properties.Resources.rbtnFolderImportAutomatic;
            rbtnFolderImportCustom.Text = Properties.Resources.rbtnFolderImportCustom;
            lblPollCycle.Text = Properties.Resources.lblPollCycle;
            lblIncludeWatchedFolders.Text = Properties.Resources.lblIncludeWatched;
            lblDeleteEmptyFolders.Text = Properties.Resources.lblDeleteEmptyFolders;
            rbTriggerMode1.Text = Properties.Resources.rbTriggerMode1;
            rbTriggerMode2.Text = Properties.Resources.rbTriggerMode2;
            rbTriggerMode3.Text = Properties.Resources.rbTriggerMode3;
            rbTriggerMode4.Text = Properties.Resources.rbTriggerMode4;
            grpTriggerMode.Text = Properties.Resources.grpTriggerMode;
            lblTriggerFileMask.Text = Properties.Resources.lblTriggerFileMask;
            chkBinary.Text = Properties.Resources.chkBinary;
            chkKCXml.Text = Properties.Resources.chkKCXml;
            chkCustomXml.Text = Properties.Resources.chkCustomXml;

            // Each control's hint comes from a resource named Hint_ followed by the control name.
            toolTip1.SetToolTip(txtFolderImportDisplayName, Properties.Resources.Hint_txtFolderImportDisplayName);
            toolTip1.SetToolTip(numPollCyle, Properties.Resources.Hint_numPollCyleFolder);
            toolTip1.SetToolTip(txtFolderImportWatchedFolder,
                Properties.Resources.Hint_txtFolderImportWatchedFolder);
            toolTip1.SetToolTip(chkFolderImportProcessSubfolders,
                Properties.Resources.Hint_chkFolderImportProcessSubfolders);
            toolTip1.SetToolTip(numericMaxsubfolderlevel,
                Properties.Resources.Hint_numericMaxsubfolderlevel);
            toolTip1.SetToolTip(chkIncludeWatched, Properties.Resources.Hint_chkIncludeWatched);



            toolTip1.SetToolTip(txtFolderImportFileExtensionMask,
                Properties.Resources.Hint_txtFolderImportFileExtensionMask);
            toolTip1.SetToolTip(txtFolderImportUser, Properties.Resources.Hint_txtFolderImportUser);
            toolTip1.SetToolTip(txtFolderImportPassword,
                Properties.Resources.Hint_txtFolderImportPassword);

            toolTip1.SetToolTip(grpFileImportDetectionMode,
                Properties.Resources.Hint_grpFileImportDetectionMode);
            toolTip1.SetToolTip(rbtnFolderImportWait,
                Properties.Resources.Hint_rbtnFolderImportWait);
            toolTip1.SetToolTip(numFolderImportWaitSeconds,
                Properties.Resources.Hint_numFolderImportWaitSeconds);
            toolTip1.SetToolTip(rbtnFolderImportTriggerFile,
                Properties.Resources.Hint_rbtnFolderImportTriggerFile);
            toolTip1.SetToolTip(txtTriggerFileMask,
                Properties.Resources.Hint_txtTriggerFileMask);

            toolTip1.SetToolTip(rbTriggerMode1,
                Properties.Resources.Hint_rbTriggerMode1);
            toolTip1.SetToolTip(rbTriggerMode2,
                Properties.Resources.Hint_rbTriggerMode2);
            toolTip1.SetToolTip(rbTriggerMode3,
                Properties.Resources.Hint_rbTriggerMode3);
            toolTip1.SetToolTip(rbTriggerMode4,
                Properties.Resources.Hint_rbTriggerMode4);
            
            toolTip1.SetToolTip(rbtnFolderImportDeleteTrigger,
                Properties.Resources.Hint_rbtnFolderImportDeleteTrigger);

            toolTip1.SetToolTip(rbtnFolderImportRenameTrigger,
                Properties.Resources.Hint_rbtnFolderImportRenameTrigger);
            toolTip1.SetToolTip(txtFolderImportExtensionRename,
                Properties.Resources.Hint_txtFolderImportExtensionRename);

            toolTip1.SetToolTip(grpFileImportMode,
                Properties.Resources.Hint_grpFileImportMode);
            toolTip1.SetToolTip(rbtnFolderImportAutomatic,
                Properties.Resources.Hint_rbtnFolderImportAutomatic);
            toolTip1.SetToolTip(rbtnFolderImportCustom,
                Properties.Resources.Hint_rbtnFolderImportCustom);
            toolTip1.SetToolTip(chkKCXml, Properties.Resources.Hint_chkKCXml);
            toolTip1.SetToolTip(chkCustomXml, Properties.Resources.Hint_chkCustomXml);
            toolTip1.SetToolTip(chkBinary, Properties.Resources.Hint_chkBinary);

            toolTip1.SetToolTip(btnFolderImportTest, Properties.Resources.Hint_btnFolderImportTest);

            toolTip1.SetToolTip(chkBoxImportTriggerFiles,
                Properties.Resources.Hint_chkBoxImportTriggerFiles);
        }

        /// <summary>
        /// Constructing a FileInfo only checks the path's form, not whether it exists. Any
        /// exception from the constructor is shown in ErrorDialog with the invalid-path message,
        /// and false is returned.
        /// </summary>
        public bool IsValidFilePath(string path) {
            var blnResult = false;
            try {
                var info = new FileInfo(path);
                blnResult = true;
            }
            catch (Exception ex) {
                ErrorDialog.Show(Properties.Resources.MessageErrorPathInvalid, ex, _logger);
            }

            return blnResult;
        }

        /// <summary>
        /// Compares names exactly and case-sensitively against the other entries of the same
        /// connection. The entry being edited is skipped by reference, so saving it unchanged does
        /// not collide with itself.
        /// </summary>
        private bool IsFolderImportDisplayNameUnique(string displayName) {
            foreach (var passiveConnection in _connection.FolderImportConfigList) {
                if (_folderImportConfig == passiveConnection)
                    continue;
                if (passiveConnection.DisplayName == displayName)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Validation runs on a fresh copy from GetConfig, so a rejected input leaves the stored
        /// entry untouched and the dialog open.
        /// </summary>
        private void btnFolderImportOK_Click(object sender, EventArgs e) {
            FolderImportConfig iConfig;

            iConfig = GetConfig();

            if (ValidateInput(iConfig) == false)
                return;

            // The copy is field by field onto the existing object, so callers holding the
            // reference see the new values; Id and the active flag are not among the copied
            // fields.
            _folderImportConfig.DisplayName = iConfig.DisplayName;
            _folderImportConfig.TriggerMode = iConfig.TriggerMode;
            _folderImportConfig.bIncludeTriggerFileContent = iConfig.bIncludeTriggerFileContent;
            _folderImportConfig.FileExtensionMask = iConfig.FileExtensionMask;
            _folderImportConfig.TriggerMask = iConfig.TriggerMask;
            _folderImportConfig.AutoMode = iConfig.AutoMode;
            _folderImportConfig.ImportMode = iConfig.ImportMode;
            _folderImportConfig.ImportFolder = iConfig.ImportFolder;
            _folderImportConfig.MultipageTiff = iConfig.MultipageTiff;
            _folderImportConfig.Password = iConfig.Password;
            _folderImportConfig.SubfolderProcessing = iConfig.SubfolderProcessing;
            _folderImportConfig.TriggerFileExtensionRename = iConfig.TriggerFileExtensionRename;
            _folderImportConfig.TriggerFileHandling = iConfig.TriggerFileHandling;
            _folderImportConfig.UserName = iConfig.UserName;
            _folderImportConfig.WaitTimeSecondes = iConfig.WaitTimeSecondes;
            _folderImportConfig.PollCycle = iConfig.PollCycle;
            _folderImportConfig.MaxSubfolderLevel = iConfig.MaxSubfolderLevel;
            _folderImportConfig.DeleteEmptyFolderStructures = iConfig.DeleteEmptyFolderStructures;

            // A new entry gets the configuration's highest folder-import Id for this connection
            // plus one, and is added to the list only now, after validation passed.
            if (_folderImportConfig.Id == 0) {
                _folderImportConfig.Id = _configuration.GetMaxPassiveInputID(_connection,
                                             typeof(FolderImportConfig)) + 1;
                _connection.FolderImportConfigList.Add(_folderImportConfig);
            }

            // Setting DialogResult to OK tells the caller to keep the change; the Cancel button
            // carries DialogResult.Cancel from the designer.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// True only for the exact masks "*.*" and "*", which would let every file count as a
        /// trigger file.
        /// </summary>
        private bool FileMaskIsWildCard(string text) {
            var blnOpKay = false;

            if (text == "*.*" || text == "*")
                blnOpKay = true;

            return blnOpKay;
        }

        /// <summary>
        /// Returns true (reject) only when the mask ends in "*" and the user answers No. For "inv*"
        /// the user is asked; Yes accepts the mask, and a mask without a trailing star is accepted
        /// without asking.
        /// </summary>
        private bool FileMaskEndsWithWildCard(string text) {
            var blnOpKay = false;

            if (text.EndsWith("*"))
                if (DialogResult.No == MessageBox.Show(Properties.Resources.MessageFileMaskEndWildCard,
                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information)) blnOpKay = true;

            return blnOpKay;
        }

        /// <summary>
        /// Returns the server part of a UNC path, such as "srv" for \\srv\share\in. Local drive
        /// paths, relative paths and anything Uri cannot parse all give an empty string.
        /// </summary>
        private string HostName(string path) {
            try {
                var uri = new Uri(path);
                if (uri.IsUnc)
                    return uri.Host;
            }
            catch {
            }

            return "";
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, each with its own
        /// message: user-name conflict on a UNC host, import type selection, trigger mask, folder
        /// path, extension mask, rename extension, then display name.
        /// </summary>
        private bool ValidateInput(FolderImportConfig cfg) {
            // The cross-connection check runs only when this connection is active, and only for a
            // UNC folder. It compares against active entries of other active connections; entries
            // of this same connection are not compared.
            if (_connection.IsActive) {
                var host = HostName(cfg.ImportFolder);
                if (!string.IsNullOrEmpty(host)) {
                    foreach (var conn in _configuration.Connections)
                        if (conn.IsActive && _connection.Id != conn.Id)
                            foreach (var folderConfig in conn.FolderImportConfigList) {
                                if (folderConfig.IsActive == false)
                                    continue;
                                var hostOfOthers = HostName(folderConfig.ImportFolder);
                                // Host names are compared exactly. Two entries on the same host
                                // must use the same user name after trimming, and otherwise the OK
                                // is refused.
                                if (host.Equals(hostOfOthers)) {
                                    if (!folderConfig.UserName.Trim().Equals(cfg.UserName.Trim())) {
                                        // Placeholder {12} is the heading, {8} to {11} are the row
                                        // labels, {0} to {3} describe this entry and {4} to {7}
                                        // the conflicting one.
                                        MessageBox.Show(string.Format(
                                            "{12}\n\r\n\r{8}: {0}\n\r{9}: {1}\n\r{10}: {2}\n\r{11}: {3}\n\r\n\r{8}: {4}\n\r{9}: {5}\n\r{10}: {6}\n\r{11}: {7}",
                                                _connection.ConnectionName,
                                                cfg.DisplayName, cfg.ImportFolder, cfg.UserName,
                                                conn.ConnectionName, folderConfig.DisplayName, folderConfig.ImportFolder,
                                                folderConfig.UserName,
                                                Properties.Resources.MessageFolderImportConnection,
                                                Properties.Resources.MessageFolderImportFolder,
                                                Properties.Resources.MessageFolderImportUnc,
                                                Properties.Resources.MessageFolderImportUser,
                                                Properties.Resources.MessageFolderImportDifferentUser),
                                            BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Stop);
                                        return false;
                                    }
                                }
                            }
                }
            }
            // Reads the radio button and check boxes directly rather than cfg; custom mode with no
            // type ticked would give ImportMode 0.
            if (rbtnFolderImportCustom.Checked && (chkKCXml.Checked == false && chkCustomXml.Checked == false && chkBinary.Checked == false)) {
                MessageBox.Show(String.Format("For the custom file import mode at least 1 file type must be selected"), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            // The trigger mask is checked only in trigger-file mode; in wait mode the mask box is
            // disabled and its text is ignored.
            if (rbtnFolderImportTriggerFile.Checked) {
                if (FileMaskIsWildCard(txtTriggerFileMask.Text)) {
                    MessageBox.Show(Properties.Resources.MessageFileMaskEndWildCardTrigger,
                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK,
                        MessageBoxIcon.Stop);
                    return false;
                }

                if (FileMaskEndsWithWildCard(txtTriggerFileMask.Text))
                    return false;
            }

            // An empty folder fails with its own message; a non-empty folder only has to pass the
            // FileInfo form check.
            if (!string.IsNullOrEmpty(cfg.ImportFolder)) {
                if (IsValidFilePath(cfg.ImportFolder) == false)
                    return false;
            }
            else {
                MessageBox.Show(Properties.Resources.MessageErrorFolderImportNoPath,
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            if (string.IsNullOrEmpty(cfg.FileExtensionMask)) {
                MessageBox.Show(Properties.Resources.MessageErrorFolderImportNoExtensionmask,
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK,
                    MessageBoxIcon.Question);
                return false;
            }

            // Rename handling needs a target extension; Delete ignores the rename box entirely.
            if (cfg.TriggerFileHandling == eTriggerFileHandling.Rename &&
                string.IsNullOrEmpty(cfg.TriggerFileExtensionRename)) {
                MessageBox.Show(Properties.Resources.MessageErrorFolderImportNoExtensionForTrigger,
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK,
                    MessageBoxIcon.Stop);
                return false;
            }

            // Runs last and moves focus to the name box so the user can correct it directly.
            if (IsFolderImportDisplayNameUnique(cfg.DisplayName) == false) {
                MessageBox.Show(Properties.Resources.FolderImportDisplayNameNotUnique,
                    BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                txtFolderImportDisplayName.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fires both when wait mode is chosen and when it is left, so a single flag switches the
        /// whole group: wait mode uses the seconds and the file extension mask, and trigger mode
        /// uses the trigger mask, trigger modes and trigger handling.
        /// </summary>
        private void rbtnFolderImportWait_CheckedChanged(object sender, EventArgs e) {
            bool wait = rbtnFolderImportWait.Checked;

            numFolderImportWaitSeconds.Enabled = wait;
            txtFolderImportFileExtensionMask.Enabled = wait;
            panel2FolderImport.Enabled = !wait;
            txtTriggerFileMask.Enabled = !wait;
            chkBoxImportTriggerFiles.Enabled = !wait;
            grpTriggerMode.Enabled = !wait;
            lblTriggerFileMask.ForeColor = !wait ? SystemColors.MenuText : SystemColors.ControlDark;
            // Re-enables the subfolder box in both directions; SetSubFolderProcessing may disable
            // it again for trigger mode 3.
            chkFolderImportProcessSubfolders.Enabled = true;
            chkIncludeWatched.Enabled = chkFolderImportProcessSubfolders.Checked;
        }

        /// <summary>
        /// Builds a new config from the current control state. The stored config is read only for
        /// the unchanged password and the multipage TIFF option, which has no control. Both OK and
        /// the test button use this.
        /// </summary>
        private FolderImportConfig GetConfig() {
            // Auto mode always stores 0x07, meaning all three import types; custom mode ORs in one
            // bit per ticked box, so Binary plus Custom Xml gives 0x03.
            var cfg = new FolderImportConfig {AutoMode = rbtnFolderImportAutomatic.Checked};
            if (cfg.AutoMode)
                cfg.ImportMode = (0x01) | (0x02) | (0x04);
            else {
                cfg.ImportMode = 0;
                if (chkBinary.Checked)
                    cfg.ImportMode |= 0x01;
                if (chkCustomXml.Checked)
                    cfg.ImportMode |= 0x02;
                if (chkKCXml.Checked)
                    cfg.ImportMode |= 0x04;
            }
            cfg.PollCycle = (int)numPollCyle.Value;
            cfg.ImportFolder = txtFolderImportWatchedFolder.Text;
            cfg.DisplayName = txtFolderImportDisplayName.Text;
            cfg.FileExtensionMask = txtFolderImportFileExtensionMask.Text;
            cfg.TriggerMask = txtTriggerFileMask.Text;
            cfg.MaxSubfolderLevel = (int)numericMaxsubfolderlevel.Value;
            if (chkDeleteEmptyFolderStructures.Checked)
            {
                cfg.DeleteEmptyFolderStructures = true;
            }
            else 
            {
                cfg.DeleteEmptyFolderStructures = false;
            }

            // Levels 0 and 1 become 1 when subfolders are processed and 0 when they are not;
            // larger levels pass through unchanged, so an unticked box with level 3 still stores
            // 3.
            if (chkFolderImportProcessSubfolders.Checked) {
                if (cfg.MaxSubfolderLevel < 2)
                    cfg.MaxSubfolderLevel = 1;

                if (chkIncludeWatched.Checked)
                    cfg.SubfolderProcessing = WatchedFolderTypeSubfolderProcessing.BOTH;
                else
                    cfg.SubfolderProcessing = WatchedFolderTypeSubfolderProcessing.SUB;
            }
            else {
                if (cfg.MaxSubfolderLevel < 2)
                    cfg.MaxSubfolderLevel = 0;

                cfg.SubfolderProcessing = WatchedFolderTypeSubfolderProcessing.WATCHED;
            }

            cfg.WaitTimeSecondes = (int)numFolderImportWaitSeconds.Value;
            // Wait mode takes precedence over the trigger radios. Trigger modes 2, 3 and 4 are
            // tested in order, and the fallback TRIGGER_FILE also covers trigger mode 1 and the
            // case where no trigger radio is checked.
            if (rbtnFolderImportWait.Checked)
                cfg.TriggerMode = WatchedFolderTypeFileDetectionModeMode.TIME;
            else if (rbTriggerMode2.Checked)
                cfg.TriggerMode = WatchedFolderTypeFileDetectionModeMode.TRIGGER_FOLDER;
            else if (rbTriggerMode3.Checked)
                cfg.TriggerMode = WatchedFolderTypeFileDetectionModeMode.TRIGGER_SUBFOLDER;
            else if (rbTriggerMode4.Checked)
                cfg.TriggerMode = WatchedFolderTypeFileDetectionModeMode.TIME_SUBFOLDER;
            else
                cfg.TriggerMode = WatchedFolderTypeFileDetectionModeMode.TRIGGER_FILE;

            cfg.FileExtensionMask = txtFolderImportFileExtensionMask.Text;

            if (rbtnFolderImportDeleteTrigger.Checked)
                cfg.TriggerFileHandling = eTriggerFileHandling.Delete;
            else
                cfg.TriggerFileHandling = eTriggerFileHandling.Rename;

            cfg.TriggerFileExtensionRename = txtFolderImportExtensionRename.Text;
            cfg.bIncludeTriggerFileContent = chkBoxImportTriggerFiles.Checked;

            cfg.UserName = txtFolderImportUser.Text;
            cfg.MultipageTiff = _folderImportConfig.MultipageTiff;
            // The password box is never filled from the stored value, so Modified is true only
            // when the user typed in it; otherwise the stored password is carried over unchanged.
            if (txtFolderImportPassword.Modified)
                cfg.SetPassword(txtFolderImportPassword.Text);
            else
                cfg.Password = _folderImportConfig.Password;

            return cfg;
        }

        /// <summary>
        /// A cancelled dialog leaves the folder text as it was.
        /// </summary>
        private void btnFolderImportBrowse_Click(object sender, EventArgs e) {
            using (var dialog = new FolderBrowserDialog()) {
                dialog.Description = Properties.Resources.BrowseForFolderImportDescription;
                if (dialog.ShowDialog() == DialogResult.OK) {
                    txtFolderImportWatchedFolder.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Shared Paint handler of both frame buttons; it draws a 3D border over the button's
        /// client area.
        /// </summary>
        private void btnFolderImportFrame1_Paint(object sender, PaintEventArgs e) {
            ControlPaint.DrawBorder3D(e.Graphics, ((Button)sender).ClientRectangle);
        }

        /// <summary>
        /// Applies the trigger mode 3 subfolder rule first, then enables the three type boxes only
        /// outside automatic mode.
        /// </summary>
        private void rbtnFolderImportXmlFile_CheckedChanged(object sender, EventArgs e) {
            SetSubFolderProcessing();
            var importMode = !rbtnFolderImportAutomatic.Checked;

            chkKCXml.Enabled = importMode;
            chkBinary.Enabled = importMode;
            chkCustomXml.Enabled = importMode;
        }

        /// <summary>
        /// Filling controls here rather than in the constructor means the CheckedChanged handlers
        /// already run against fully created controls.
        /// </summary>
        private void frmEditFolderImport_Load(object sender, EventArgs e) {
            InitForm();
        }

        /// <summary>
        /// Wired to both the Delete and the Rename radio, so the extension box follows the Rename
        /// state whichever one changes.
        /// </summary>
        private void rbtnFolderImportRenameTrigger_CheckedChanged(object sender, EventArgs e) {
            txtFolderImportExtensionRename.Enabled = rbtnFolderImportRenameTrigger.Checked;
        }

        /// <summary>
        /// Tests the values currently in the form, not the saved entry, by translating them into
        /// the server's input-settings request and calling InputTest. No validation runs first, and
        /// any failure, including ones thrown below, ends in the catch block with the folder and
        /// computer name.
        /// </summary>
        private void btnFolderImportTest_Click(object sender, EventArgs e) {
            FolderImportConfig cfg = GetConfig();
            try {
                var folder = new WatchedFolderType {
                    WatchedPath = cfg.ImportFolder
                };
                folder.FileDetectionMode = new WatchedFolderTypeFileDetectionMode();

                folder.FileDetectionMode.Mode = cfg.TriggerMode;
                // In TIME mode the search mask is the file extension mask; in every trigger mode
                // it is the trigger mask.
                if (cfg.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TIME)
                    folder.FileSearchMask = cfg.FileExtensionMask;
                else 
                    folder.FileSearchMask = cfg.TriggerMask;
                
                folder.FileImportMode = new WatchedFolderTypeFileImportMode {};

                if (cfg.TriggerMode == WatchedFolderTypeFileDetectionModeMode.TIME)
                    folder.FileDetectionMode.SecondsToAllow = (uint) cfg.WaitTimeSecondes;

                // A rename extension is sent only for trigger modes with Rename handling; Delete
                // sends none.
                if (cfg.TriggerMode != WatchedFolderTypeFileDetectionModeMode.TIME) {
                    if (cfg.TriggerFileHandling == eTriggerFileHandling.Rename)
                        folder.FileDetectionMode.TriggerChangeToExtension = cfg.TriggerFileExtensionRename;
                }
                folder.SubfolderProcessing = cfg.SubfolderProcessing;

                var input = new InputSettingsType {
                    general = new InputSettingsTypeGeneral()
                };
                input.general.DisplayName = cfg.DisplayName;
                // The server field is a string, so the poll cycle in seconds is sent as text, for
                // example "60".
                input.general.IdlePollCycle = cfg.PollCycle.ToString();

                input.specific = new SpecificSettingsType();
                input.specific.Item = folder;

                // The service call is authorised with a license element built from the
                // connection's decrypted password, separate from the folder user's credentials
                // below.
                var service = new albinService {
                    Url = _connection.TwsUrl,
                    credentials = InternalLicense.GetAlbinLicenselement("input-test", "process",
                        ConfigInfo.DecryptPassword(_connection.McPassword))
                };

                var userPass = InternalLicense.GetAlbinLicenseElement("1", cfg.UserName, cfg.GetPassword()).Text;
                // The parts of the folder user's credential element are concatenated into the
                // single credentials string of the request.
                StringBuilder sb = new StringBuilder();
                foreach (string onePath in userPass)
                {
                     sb.Append(onePath);
                }
                input.general.credentials = sb.ToString();
                var response = service.InputTest(input);

                if (response.status != null && response.status.Status == MbStatusTypeStatus.OK)
                    MessageBox.Show(string.Format(Properties.Resources.MessageFolderImportTestServerOK, cfg.ImportFolder, computerName), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                else {
                    if (response != null && response.status != null) {
                        // An error string ending in "=<number>" is treated as a Win32 error code,
                        // and the system message for that code is appended. For "...=5" the text
                        // becomes the original string, a dot and error 5's message. A non-numeric
                        // tail makes int.Parse throw, which lands in the same catch block.
                        var errorIndex = response.status.ErrorString.LastIndexOf('=');
                        if (errorIndex > 0) {
                            var message =
                                new Win32Exception(int.Parse(response.status.ErrorString.Substring(errorIndex + 1)));
                            throw new Exception($"{response.status.ErrorString}.{message.Message}");
                        }

                        throw new Exception(response.status.ErrorString);
                    }

                    // Reached when the response carries no status at all.
                    throw new Exception(Properties.Resources.MessageErrorNoServerStatus);
                }
            }
            catch (Exception ex) {
                var message = string.Format(Properties.Resources.MessageFolderImportTestServerError, cfg.ImportFolder, computerName);
                // Restores the normal cursor before the error dialog is shown.
                Cursor = Cursors.Arrow;
                ErrorDialog.Show(message, ex, _logger);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e) {
            ShowHelp();
        }

        /// <summary>
        /// Help is offered only when the active brand provider is AEFIBrandProvider; for any other
        /// brand, both the button and F1 do nothing.
        /// </summary>
        private void ShowHelp() {
            if (!(BrandProviderRegistry.Instance() is AEFIBrandProvider)) return;

            // Opens the page c_folderimportsettingswindow.html in the Connections folder under the
            // brand's web help path.
            WebHelp.Instance.ShowHelp(
                $@"{BrandProviderRegistry.Instance().GetWebHelpPath()}\{"Connections\\"}{@"c_folderimportsettingswindow.html"}");
        }

        /// <summary>
        /// Include watched folder is usable only together with Process subfolders and is cleared
        /// when that box is unticked. Every toggle also resets the maximum level to 1 or 0, so a
        /// level typed earlier is lost.
        /// </summary>
        private void chkFolderImportProcessSubfolders_CheckedChanged(object sender, EventArgs e) {
            chkIncludeWatched.Enabled = chkFolderImportProcessSubfolders.Checked;
            if (!chkIncludeWatched.Enabled)
                chkIncludeWatched.Checked = false;

            if (chkFolderImportProcessSubfolders.Checked) {
                numericMaxsubfolderlevel.Enabled = true;
                numericMaxsubfolderlevel.Value = 1;
                lblMaxsubfolderlevel.Enabled = true;
            }
            else {
                numericMaxsubfolderlevel.Enabled = false;
                numericMaxsubfolderlevel.Value = 0;
                lblMaxsubfolderlevel.Enabled = false;
            }
        }

        /// <summary>
        /// Trigger mode 3 works on subfolders by itself, so subfolder processing is forced off and
        /// locked while it is selected. Any other state unlocks the box without ticking it again.
        /// </summary>
        private void SetSubFolderProcessing() {
            var bTriggerChecked = false;

            if (rbTriggerMode3.Checked)
                bTriggerChecked = true;
            if (bTriggerChecked) {
                chkIncludeWatched.Checked = false;
                chkFolderImportProcessSubfolders.Checked = false;
            }

            // Runs after the unticking above, so Include watched folder ends up disabled whenever
            // Process subfolders is clear.
            chkFolderImportProcessSubfolders.Enabled = !bTriggerChecked;
            chkIncludeWatched.Enabled = chkFolderImportProcessSubfolders.Checked;
        }

        /// <summary>
        /// CheckedChanged fires both when mode 3 is chosen and when another mode replaces it, so
        /// the lock is set and released here.
        /// </summary>
        private void rbTriggerMode3_CheckedChanged(object sender, EventArgs e) {
            SetSubFolderProcessing();
        }

        /// <summary>
        /// Acts only when trigger-file mode becomes checked; leaving it is handled by
        /// rbtnFolderImportWait_CheckedChanged.
        /// </summary>
        private void rbtnFolderImportTriggerFile_CheckedChanged(object sender, EventArgs e) {
            if (rbtnFolderImportTriggerFile.Checked) {
                txtFolderImportFileExtensionMask.Enabled = false;
                panel2FolderImport.Enabled = true;
                txtTriggerFileMask.Enabled = true;
                chkBoxImportTriggerFiles.Enabled = true;
                grpTriggerMode.Enabled = true;
                lblTriggerFileMask.ForeColor = SystemColors.MenuText;
                numFolderImportWaitSeconds.Enabled = false;

                SetSubFolderProcessing();
            }
        }

        private void rbtnFolderImportSingleFile_CheckedChanged(object sender, EventArgs e) {
        }

        private void chkBinary_CheckedChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Automatic mode disables the three import-type boxes but keeps their ticks; GetConfig
        /// ignores them while automatic is selected.
        /// </summary>
        private void rbtnFolderImportAutomatic_CheckedChanged(object sender, EventArgs e) {
            var importMode = !rbtnFolderImportAutomatic.Checked;
            chkBinary.Enabled = importMode;
            chkKCXml.Enabled = importMode;
            chkCustomXml.Enabled = importMode;
        }


        private void frmEditFolderImport_HelpRequested(object sender, HelpEventArgs hlpevent) {
            ShowHelp();
        }

        private void chkBoxImportTriggerFiles_CheckedChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Disposes the designer container, which owns the tool tip and the three numeric controls
        /// created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It sets wait mode, Delete handling and ".processed" (at most 48
        /// characters) as defaults, and limits the poll cycle to 5 to 86400, the wait time to 1 to
        /// 3600 (initially 60) and the subfolder level to at most 30. Texts starting with "#" are
        /// placeholders that LocalizeForm replaces, and Escape maps to the Cancel button.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(frmEditFolderImport));
            chkBoxImportTriggerFiles = new CheckBox();
            btnHelp = new Button();
            btnFolderImportClose = new Button();
            btnFolderImportOK = new Button();
            txtFolderImportFileExtensionMask = new TextBox();
            txtFolderImportPassword = new TextBox();
            lblFolderImportPassword = new Label();
            txtFolderImportUser = new TextBox();
            lblFolderImportUser = new Label();
            lblFolderImportFileExtensionMask = new Label();
            chkFolderImportProcessSubfolders = new CheckBox();
            lblFolderImportProcessSubfolders = new Label();
            btnFolderImportBrowse = new Button();
            txtFolderImportWatchedFolder = new TextBox();
            lblFolderImportWatchedFolder = new Label();
            txtFolderImportDisplayName = new TextBox();
            lblFolderImportDisplayName = new Label();
            grpFileImportDetectionMode = new GroupBox();
            panelFolderImport = new Panel();
            txtTriggerFileMask = new TextBox();
            lblTriggerFileMask = new Label();
            grpTriggerMode = new GroupBox();
            rbTriggerMode4 = new RadioButton();
            rbTriggerMode3 = new RadioButton();
            rbTriggerMode2 = new RadioButton();
            rbTriggerMode1 = new RadioButton();
            panel2FolderImport = new Panel();
            txtFolderImportExtensionRename = new TextBox();
            rbtnFolderImportDeleteTrigger = new RadioButton();
            rbtnFolderImportRenameTrigger = new RadioButton();
            rbtnFolderImportTriggerFile = new RadioButton();
            lblFolderImportWaitSeconds = new Label();
            rbtnFolderImportWait = new RadioButton();
            lblFolderImportBlank = new Label();
            btnFolderImportFrameTrigger = new Button();
            grpFileImportMode = new GroupBox();
            panelFolderImport2 = new Panel();
            chkBinary = new CheckBox();
            chkCustomXml = new CheckBox();
            chkKCXml = new CheckBox();
            rbtnFolderImportCustom = new RadioButton();
            rbtnFolderImportAutomatic = new RadioButton();
            lblFolderImportBlank2 = new Label();
            btnFolderImportFrameFiles = new Button();
            btnFolderImportTest = new Button();
            lblComputerName = new TextBox();
            lblPollCycle = new Label();
            chkIncludeWatched = new CheckBox();
            toolTip1 = new ToolTip(components);
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            tabPage2 = new TabPage();
            chkDeleteEmptyFolderStructures = new CheckBox();
            lblDeleteEmptyFolders = new Label();
            lblIncludeWatchedFolders = new Label();
            lblMaxsubfolderlevel = new Label();
            numPollCyle = new NumericUpDownEx(components);
            numFolderImportWaitSeconds = new NumericUpDownEx(components);
            numericMaxsubfolderlevel = new NumericUpDownEx(components);
            grpFileImportDetectionMode.SuspendLayout();
            panelFolderImport.SuspendLayout();
            grpTriggerMode.SuspendLayout();
            panel2FolderImport.SuspendLayout();
            grpFileImportMode.SuspendLayout();
            panelFolderImport2.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            ((ISupportInitialize)numPollCyle).BeginInit();
            ((ISupportInitialize)numFolderImportWaitSeconds).BeginInit();
            ((ISupportInitialize)numericMaxsubfolderlevel).BeginInit();
            SuspendLayout();
            // 
            // chkBoxImportTriggerFiles
            // 
            chkBoxImportTriggerFiles.AutoSize = true;
            chkBoxImportTriggerFiles.Enabled = false;
            chkBoxImportTriggerFiles.Location = new Point(23, 252);
            chkBoxImportTriggerFiles.Name = "chkBoxImportTriggerFiles";
            chkBoxImportTriggerFiles.Size = new Size(110, 17);
            chkBoxImportTriggerFiles.TabIndex = 12;
            chkBoxImportTriggerFiles.Text = "#Import trigger file";
            chkBoxImportTriggerFiles.UseVisualStyleBackColor = true;
            chkBoxImportTriggerFiles.CheckedChanged += chkBoxImportTriggerFiles_CheckedChanged;
            // 
            // btnHelp
            // 
            btnHelp.ImeMode = ImeMode.NoControl;
            btnHelp.Location = new Point(733, 539);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new Size(75, 23);
            btnHelp.TabIndex = 4;
            btnHelp.Text = "#Help";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;
            // 
            // btnFolderImportClose
            // 
            btnFolderImportClose.DialogResult = DialogResult.Cancel;
            btnFolderImportClose.ImeMode = ImeMode.NoControl;
            btnFolderImportClose.Location = new Point(653, 539);
            btnFolderImportClose.Name = "btnFolderImportClose";
            btnFolderImportClose.Size = new Size(75, 23);
            btnFolderImportClose.TabIndex = 3;
            btnFolderImportClose.Text = "#Cancel";
            btnFolderImportClose.UseVisualStyleBackColor = true;
            // 
            // btnFolderImportOK
            // 
            btnFolderImportOK.ImeMode = ImeMode.NoControl;
            btnFolderImportOK.Location = new Point(573, 539);
            btnFolderImportOK.Name = "btnFolderImportOK";
            btnFolderImportOK.Size = new Size(75, 23);
            btnFolderImportOK.TabIndex = 2;
            btnFolderImportOK.Text = "#OK";
            btnFolderImportOK.UseVisualStyleBackColor = true;
            btnFolderImportOK.Click += btnFolderImportOK_Click;
            // 
            // txtFolderImportFileExtensionMask
            // 
            txtFolderImportFileExtensionMask.Location = new Point(139, 114);
            txtFolderImportFileExtensionMask.Name = "txtFolderImportFileExtensionMask";
            txtFolderImportFileExtensionMask.Size = new Size(573, 20);
            txtFolderImportFileExtensionMask.TabIndex = 16;
            // 
            // txtFolderImportPassword
            // 
            txtFolderImportPassword.Location = new Point(222, 175);
            txtFolderImportPassword.Name = "txtFolderImportPassword";
            txtFolderImportPassword.PasswordChar = '*';
            txtFolderImportPassword.Size = new Size(414, 20);
            txtFolderImportPassword.TabIndex = 16;
            // 
            // lblFolderImportPassword
            // 
            lblFolderImportPassword.AutoSize = true;
            lblFolderImportPassword.ImeMode = ImeMode.NoControl;
            lblFolderImportPassword.Location = new Point(8, 179);
            lblFolderImportPassword.Name = "lblFolderImportPassword";
            lblFolderImportPassword.Size = new Size(60, 13);
            lblFolderImportPassword.TabIndex = 15;
            lblFolderImportPassword.Text = "#Password";
            // 
            // txtFolderImportUser
            // 
            txtFolderImportUser.Location = new Point(222, 149);
            txtFolderImportUser.Name = "txtFolderImportUser";
            txtFolderImportUser.Size = new Size(414, 20);
            txtFolderImportUser.TabIndex = 14;
            // 
            // lblFolderImportUser
            // 
            lblFolderImportUser.AutoSize = true;
            lblFolderImportUser.ImeMode = ImeMode.NoControl;
            lblFolderImportUser.Location = new Point(8, 153);
            lblFolderImportUser.Name = "lblFolderImportUser";
            lblFolderImportUser.Size = new Size(36, 13);
            lblFolderImportUser.TabIndex = 13;
            lblFolderImportUser.Text = "#User";
            // 
            // lblFolderImportFileExtensionMask
            // 
            lblFolderImportFileExtensionMask.AutoSize = true;
            lblFolderImportFileExtensionMask.ImeMode = ImeMode.NoControl;
            lblFolderImportFileExtensionMask.Location = new Point(18, 118);
            lblFolderImportFileExtensionMask.Name = "lblFolderImportFileExtensionMask";
            lblFolderImportFileExtensionMask.Size = new Size(58, 13);
            lblFolderImportFileExtensionMask.TabIndex = 15;
            lblFolderImportFileExtensionMask.Text = "#File mask";
            // 
            // chkFolderImportProcessSubfolders
            // 
            chkFolderImportProcessSubfolders.AutoSize = true;
            chkFolderImportProcessSubfolders.Location = new Point(174, 15);
            chkFolderImportProcessSubfolders.Name = "chkFolderImportProcessSubfolders";
            chkFolderImportProcessSubfolders.Size = new Size(15, 14);
            chkFolderImportProcessSubfolders.TabIndex = 8;
            chkFolderImportProcessSubfolders.UseVisualStyleBackColor = true;
            chkFolderImportProcessSubfolders.CheckedChanged += chkFolderImportProcessSubfolders_CheckedChanged;
            // 
            // lblFolderImportProcessSubfolders
            // 
            lblFolderImportProcessSubfolders.AutoSize = true;
            lblFolderImportProcessSubfolders.ImeMode = ImeMode.NoControl;
            lblFolderImportProcessSubfolders.Location = new Point(14, 16);
            lblFolderImportProcessSubfolders.Name = "lblFolderImportProcessSubfolders";
            lblFolderImportProcessSubfolders.Size = new Size(103, 13);
            lblFolderImportProcessSubfolders.TabIndex = 7;
            lblFolderImportProcessSubfolders.Text = "#Process subfolders";
            // 
            // btnFolderImportBrowse
            // 
            btnFolderImportBrowse.ImeMode = ImeMode.NoControl;
            btnFolderImportBrowse.Location = new Point(643, 81);
            btnFolderImportBrowse.Name = "btnFolderImportBrowse";
            btnFolderImportBrowse.Size = new Size(75, 23);
            btnFolderImportBrowse.TabIndex = 6;
            btnFolderImportBrowse.Text = "#Browse...";
            btnFolderImportBrowse.UseVisualStyleBackColor = true;
            btnFolderImportBrowse.Click += btnFolderImportBrowse_Click;
            // 
            // txtFolderImportWatchedFolder
            // 
            txtFolderImportWatchedFolder.Location = new Point(223, 82);
            txtFolderImportWatchedFolder.Name = "txtFolderImportWatchedFolder";
            txtFolderImportWatchedFolder.Size = new Size(414, 20);
            txtFolderImportWatchedFolder.TabIndex = 5;
            // 
            // lblFolderImportWatchedFolder
            // 
            lblFolderImportWatchedFolder.AutoSize = true;
            lblFolderImportWatchedFolder.ImeMode = ImeMode.NoControl;
            lblFolderImportWatchedFolder.Location = new Point(9, 86);
            lblFolderImportWatchedFolder.Name = "lblFolderImportWatchedFolder";
            lblFolderImportWatchedFolder.Size = new Size(87, 13);
            lblFolderImportWatchedFolder.TabIndex = 4;
            lblFolderImportWatchedFolder.Text = "#Watched folder";
            // 
            // txtFolderImportDisplayName
            // 
            txtFolderImportDisplayName.Location = new Point(223, 29);
            txtFolderImportDisplayName.Name = "txtFolderImportDisplayName";
            txtFolderImportDisplayName.Size = new Size(414, 20);
            txtFolderImportDisplayName.TabIndex = 1;
            // 
            // lblFolderImportDisplayName
            // 
            lblFolderImportDisplayName.AutoSize = true;
            lblFolderImportDisplayName.ImeMode = ImeMode.NoControl;
            lblFolderImportDisplayName.Location = new Point(9, 33);
            lblFolderImportDisplayName.Name = "lblFolderImportDisplayName";
            lblFolderImportDisplayName.Size = new Size(77, 13);
            lblFolderImportDisplayName.TabIndex = 0;
            lblFolderImportDisplayName.Text = "#Display name";
            // 
            // grpFileImportDetectionMode
            // 
            grpFileImportDetectionMode.Controls.Add(panelFolderImport);
            grpFileImportDetectionMode.Location = new Point(17, 150);
            grpFileImportDetectionMode.Name = "grpFileImportDetectionMode";
            grpFileImportDetectionMode.Size = new Size(505, 307);
            grpFileImportDetectionMode.TabIndex = 17;
            grpFileImportDetectionMode.TabStop = false;
            grpFileImportDetectionMode.Text = "#File Detection Mode";
            // 
            // panelFolderImport
            // 
            panelFolderImport.BackColor = SystemColors.Control;
            panelFolderImport.Controls.Add(chkBoxImportTriggerFiles);
            panelFolderImport.Controls.Add(txtTriggerFileMask);
            panelFolderImport.Controls.Add(lblTriggerFileMask);
            panelFolderImport.Controls.Add(grpTriggerMode);
            panelFolderImport.Controls.Add(panel2FolderImport);
            panelFolderImport.Controls.Add(rbtnFolderImportTriggerFile);
            panelFolderImport.Controls.Add(lblFolderImportWaitSeconds);
            panelFolderImport.Controls.Add(numFolderImportWaitSeconds);
            panelFolderImport.Controls.Add(rbtnFolderImportWait);
            panelFolderImport.Controls.Add(lblFolderImportBlank);
            panelFolderImport.Controls.Add(btnFolderImportFrameTrigger);
            panelFolderImport.Location = new Point(6, 19);
            panelFolderImport.Name = "panelFolderImport";
            panelFolderImport.Size = new Size(492, 282);
            panelFolderImport.TabIndex = 0;
            // 
            // txtTriggerFileMask
            // 
            txtTriggerFileMask.Enabled = false;
            txtTriggerFileMask.Location = new Point(250, 55);
            txtTriggerFileMask.Name = "txtTriggerFileMask";
            txtTriggerFileMask.Size = new Size(217, 20);
            txtTriggerFileMask.TabIndex = 6;
            // 
            // lblTriggerFileMask
            // 
            lblTriggerFileMask.AutoSize = true;
            lblTriggerFileMask.ImeMode = ImeMode.NoControl;
            lblTriggerFileMask.Location = new Point(20, 59);
            lblTriggerFileMask.Name = "lblTriggerFileMask";
            lblTriggerFileMask.Size = new Size(58, 13);
            lblTriggerFileMask.TabIndex = 5;
            lblTriggerFileMask.Text = "#File mask";
            // 
            // grpTriggerMode
            // 
            grpTriggerMode.Controls.Add(rbTriggerMode4);
            grpTriggerMode.Controls.Add(rbTriggerMode3);
            grpTriggerMode.Controls.Add(rbTriggerMode2);
            grpTriggerMode.Controls.Add(rbTriggerMode1);
            grpTriggerMode.Enabled = false;
            grpTriggerMode.Location = new Point(19, 81);
            grpTriggerMode.Name = "grpTriggerMode";
            grpTriggerMode.Size = new Size(450, 105);
            grpTriggerMode.TabIndex = 7;
            grpTriggerMode.TabStop = false;
            grpTriggerMode.Text = "#Mode";
            // 
            // rbTriggerMode4
            // 
            rbTriggerMode4.AutoSize = true;
            rbTriggerMode4.Location = new Point(6, 83);
            rbTriggerMode4.Name = "rbTriggerMode4";
            rbTriggerMode4.Size = new Size(234, 17);
            rbTriggerMode4.TabIndex = 7;
            rbTriggerMode4.Text = "#Import all files in a folder matching file mask";
            rbTriggerMode4.UseVisualStyleBackColor = true;
            // 
            // rbTriggerMode3
            // 
            rbTriggerMode3.AutoSize = true;
            rbTriggerMode3.Location = new Point(6, 62);
            rbTriggerMode3.Name = "rbTriggerMode3";
            rbTriggerMode3.Size = new Size(249, 17);
            rbTriggerMode3.TabIndex = 5;
            rbTriggerMode3.Text = "#All files in subfolders with the same base name";
            rbTriggerMode3.UseVisualStyleBackColor = true;
            rbTriggerMode3.CheckedChanged += rbTriggerMode3_CheckedChanged;
            // 
            // rbTriggerMode2
            // 
            rbTriggerMode2.AutoSize = true;
            rbTriggerMode2.Location = new Point(6, 41);
            rbTriggerMode2.Name = "rbTriggerMode2";
            rbTriggerMode2.Size = new Size(164, 17);
            rbTriggerMode2.TabIndex = 4;
            rbTriggerMode2.Text = "#All files in the same directory";
            rbTriggerMode2.UseVisualStyleBackColor = true;
            // 
            // rbTriggerMode1
            // 
            rbTriggerMode1.AutoSize = true;
            rbTriggerMode1.Location = new Point(6, 19);
            rbTriggerMode1.Name = "rbTriggerMode1";
            rbTriggerMode1.Size = new Size(276, 17);
            rbTriggerMode1.TabIndex = 3;
            rbTriggerMode1.Text = "#Files in the same directory with the same base name";
            rbTriggerMode1.UseVisualStyleBackColor = true;
            // 
            // panel2FolderImport
            // 
            panel2FolderImport.Controls.Add(txtFolderImportExtensionRename);
            panel2FolderImport.Controls.Add(rbtnFolderImportDeleteTrigger);
            panel2FolderImport.Controls.Add(rbtnFolderImportRenameTrigger);
            panel2FolderImport.Enabled = false;
            panel2FolderImport.Location = new Point(19, 195);
            panel2FolderImport.Name = "panel2FolderImport";
            panel2FolderImport.Size = new Size(450, 52);
            panel2FolderImport.TabIndex = 8;
            // 
            // txtFolderImportExtensionRename
            // 
            txtFolderImportExtensionRename.Enabled = false;
            txtFolderImportExtensionRename.Location = new Point(204, 29);
            txtFolderImportExtensionRename.MaxLength = 48;
            txtFolderImportExtensionRename.Name = "txtFolderImportExtensionRename";
            txtFolderImportExtensionRename.Size = new Size(92, 20);
            txtFolderImportExtensionRename.TabIndex = 2;
            txtFolderImportExtensionRename.Text = ".processed";
            // 
            // rbtnFolderImportDeleteTrigger
            // 
            rbtnFolderImportDeleteTrigger.AutoSize = true;
            rbtnFolderImportDeleteTrigger.Checked = true;
            rbtnFolderImportDeleteTrigger.Location = new Point(3, 10);
            rbtnFolderImportDeleteTrigger.Name = "rbtnFolderImportDeleteTrigger";
            rbtnFolderImportDeleteTrigger.Size = new Size(63, 17);
            rbtnFolderImportDeleteTrigger.TabIndex = 0;
            rbtnFolderImportDeleteTrigger.TabStop = true;
            rbtnFolderImportDeleteTrigger.Text = "#Delete";
            rbtnFolderImportDeleteTrigger.UseVisualStyleBackColor = true;
            rbtnFolderImportDeleteTrigger.CheckedChanged += rbtnFolderImportRenameTrigger_CheckedChanged;
            // 
            // rbtnFolderImportRenameTrigger
            // 
            rbtnFolderImportRenameTrigger.AutoSize = true;
            rbtnFolderImportRenameTrigger.Location = new Point(3, 33);
            rbtnFolderImportRenameTrigger.Name = "rbtnFolderImportRenameTrigger";
            rbtnFolderImportRenameTrigger.Size = new Size(132, 17);
            rbtnFolderImportRenameTrigger.TabIndex = 1;
            rbtnFolderImportRenameTrigger.Text = "#Rename extension to";
            rbtnFolderImportRenameTrigger.UseVisualStyleBackColor = true;
            rbtnFolderImportRenameTrigger.CheckedChanged += rbtnFolderImportRenameTrigger_CheckedChanged;
            // 
            // rbtnFolderImportTriggerFile
            // 
            rbtnFolderImportTriggerFile.AutoSize = true;
            rbtnFolderImportTriggerFile.Location = new Point(20, 32);
            rbtnFolderImportTriggerFile.Name = "rbtnFolderImportTriggerFile";
            rbtnFolderImportTriggerFile.Size = new Size(99, 17);
            rbtnFolderImportTriggerFile.TabIndex = 1;
            rbtnFolderImportTriggerFile.TabStop = true;
            rbtnFolderImportTriggerFile.Text = "#Use trigger file";
            rbtnFolderImportTriggerFile.UseVisualStyleBackColor = true;
            rbtnFolderImportTriggerFile.CheckedChanged += rbtnFolderImportTriggerFile_CheckedChanged;
            // 
            // lblFolderImportWaitSeconds
            // 
            lblFolderImportWaitSeconds.AutoSize = true;
            lblFolderImportWaitSeconds.Location = new Point(340, 11);
            lblFolderImportWaitSeconds.Name = "lblFolderImportWaitSeconds";
            lblFolderImportWaitSeconds.Size = new Size(54, 13);
            lblFolderImportWaitSeconds.TabIndex = 3;
            lblFolderImportWaitSeconds.Text = "#seconds";
            // 
            // rbtnFolderImportWait
            // 
            rbtnFolderImportWait.AutoSize = true;
            rbtnFolderImportWait.Checked = true;
            rbtnFolderImportWait.Location = new Point(20, 9);
            rbtnFolderImportWait.Name = "rbtnFolderImportWait";
            rbtnFolderImportWait.Size = new Size(136, 17);
            rbtnFolderImportWait.TabIndex = 0;
            rbtnFolderImportWait.TabStop = true;
            rbtnFolderImportWait.Text = "#File not modified since";
            rbtnFolderImportWait.UseVisualStyleBackColor = true;
            rbtnFolderImportWait.CheckedChanged += rbtnFolderImportWait_CheckedChanged;
            // 
            // lblFolderImportBlank
            // 
            lblFolderImportBlank.Location = new Point(16, 36);
            lblFolderImportBlank.Name = "lblFolderImportBlank";
            lblFolderImportBlank.Size = new Size(19, 11);
            lblFolderImportBlank.TabIndex = 9;
            lblFolderImportBlank.Text = " ";
            // 
            // btnFolderImportFrameTrigger
            // 
            btnFolderImportFrameTrigger.Enabled = false;
            btnFolderImportFrameTrigger.FlatStyle = FlatStyle.Flat;
            btnFolderImportFrameTrigger.ForeColor = SystemColors.ControlDark;
            btnFolderImportFrameTrigger.Location = new Point(10, 41);
            btnFolderImportFrameTrigger.Name = "btnFolderImportFrameTrigger";
            btnFolderImportFrameTrigger.Size = new Size(476, 238);
            btnFolderImportFrameTrigger.TabIndex = 4;
            btnFolderImportFrameTrigger.TabStop = false;
            btnFolderImportFrameTrigger.Text = "button1";
            btnFolderImportFrameTrigger.UseVisualStyleBackColor = true;
            btnFolderImportFrameTrigger.Paint += btnFolderImportFrame1_Paint;
            // 
            // grpFileImportMode
            // 
            grpFileImportMode.Controls.Add(panelFolderImport2);
            grpFileImportMode.Location = new Point(540, 150);
            grpFileImportMode.Name = "grpFileImportMode";
            grpFileImportMode.Size = new Size(240, 307);
            grpFileImportMode.TabIndex = 18;
            grpFileImportMode.TabStop = false;
            grpFileImportMode.Text = "#File Import Mode";
            // 
            // panelFolderImport2
            // 
            panelFolderImport2.Controls.Add(chkBinary);
            panelFolderImport2.Controls.Add(chkCustomXml);
            panelFolderImport2.Controls.Add(chkKCXml);
            panelFolderImport2.Controls.Add(rbtnFolderImportCustom);
            panelFolderImport2.Controls.Add(rbtnFolderImportAutomatic);
            panelFolderImport2.Controls.Add(lblFolderImportBlank2);
            panelFolderImport2.Controls.Add(btnFolderImportFrameFiles);
            panelFolderImport2.Location = new Point(6, 19);
            panelFolderImport2.Name = "panelFolderImport2";
            panelFolderImport2.Size = new Size(228, 282);
            panelFolderImport2.TabIndex = 0;
            // 
            // chkBinary
            // 
            chkBinary.AutoSize = true;
            chkBinary.Location = new Point(24, 107);
            chkBinary.Name = "chkBinary";
            chkBinary.Size = new Size(62, 17);
            chkBinary.TabIndex = 7;
            chkBinary.Text = "#Binary";
            chkBinary.UseVisualStyleBackColor = true;
            chkBinary.CheckedChanged += chkBinary_CheckedChanged;
            // 
            // chkCustomXml
            // 
            chkCustomXml.AutoSize = true;
            chkCustomXml.Location = new Point(24, 84);
            chkCustomXml.Name = "chkCustomXml";
            chkCustomXml.Size = new Size(88, 17);
            chkCustomXml.TabIndex = 6;
            chkCustomXml.Text = "#Custom Xml";
            chkCustomXml.UseVisualStyleBackColor = true;
            // 
            // chkKCXml
            // 
            chkKCXml.AutoSize = true;
            chkKCXml.Location = new Point(24, 59);
            chkKCXml.Name = "chkKCXml";
            chkKCXml.Size = new Size(67, 17);
            chkKCXml.TabIndex = 5;
            chkKCXml.Text = "#KC Xml";
            chkKCXml.UseVisualStyleBackColor = true;
            // 
            // rbtnFolderImportCustom
            // 
            rbtnFolderImportCustom.AutoSize = true;
            rbtnFolderImportCustom.Checked = true;
            rbtnFolderImportCustom.Location = new Point(21, 34);
            rbtnFolderImportCustom.Name = "rbtnFolderImportCustom";
            rbtnFolderImportCustom.Size = new Size(67, 17);
            rbtnFolderImportCustom.TabIndex = 2;
            rbtnFolderImportCustom.TabStop = true;
            rbtnFolderImportCustom.Text = "#Custom";
            rbtnFolderImportCustom.UseVisualStyleBackColor = true;
            rbtnFolderImportCustom.CheckedChanged += rbtnFolderImportSingleFile_CheckedChanged;
            // 
            // rbtnFolderImportAutomatic
            // 
            rbtnFolderImportAutomatic.AutoSize = true;
            rbtnFolderImportAutomatic.Checked = true;
            rbtnFolderImportAutomatic.Location = new Point(21, 11);
            rbtnFolderImportAutomatic.Name = "rbtnFolderImportAutomatic";
            rbtnFolderImportAutomatic.Size = new Size(79, 17);
            rbtnFolderImportAutomatic.TabIndex = 1;
            rbtnFolderImportAutomatic.TabStop = true;
            rbtnFolderImportAutomatic.Text = "#Automatic";
            rbtnFolderImportAutomatic.UseVisualStyleBackColor = true;
            rbtnFolderImportAutomatic.CheckedChanged += rbtnFolderImportAutomatic_CheckedChanged;
            // 
            // lblFolderImportBlank2
            // 
            lblFolderImportBlank2.Location = new Point(14, 38);
            lblFolderImportBlank2.Name = "lblFolderImportBlank2";
            lblFolderImportBlank2.Size = new Size(19, 11);
            lblFolderImportBlank2.TabIndex = 2;
            lblFolderImportBlank2.Text = " ";
            // 
            // btnFolderImportFrameFiles
            // 
            btnFolderImportFrameFiles.Enabled = false;
            btnFolderImportFrameFiles.FlatStyle = FlatStyle.Flat;
            btnFolderImportFrameFiles.ForeColor = SystemColors.ControlDark;
            btnFolderImportFrameFiles.Location = new Point(8, 42);
            btnFolderImportFrameFiles.Name = "btnFolderImportFrameFiles";
            btnFolderImportFrameFiles.Size = new Size(217, 98);
            btnFolderImportFrameFiles.TabIndex = 1;
            btnFolderImportFrameFiles.TabStop = false;
            btnFolderImportFrameFiles.UseVisualStyleBackColor = true;
            btnFolderImportFrameFiles.Paint += btnFolderImportFrame1_Paint;
            // 
            // btnFolderImportTest
            // 
            btnFolderImportTest.Location = new Point(12, 536);
            btnFolderImportTest.Name = "btnFolderImportTest";
            btnFolderImportTest.Size = new Size(179, 26);
            btnFolderImportTest.TabIndex = 1;
            btnFolderImportTest.Text = "&Test folder import";
            btnFolderImportTest.UseVisualStyleBackColor = true;
            btnFolderImportTest.Click += btnFolderImportTest_Click;
            // 
            // lblComputerName
            // 
            lblComputerName.BorderStyle = BorderStyle.None;
            lblComputerName.Location = new Point(223, 108);
            lblComputerName.Multiline = true;
            lblComputerName.Name = "lblComputerName";
            lblComputerName.ReadOnly = true;
            lblComputerName.Size = new Size(413, 35);
            lblComputerName.TabIndex = 4;
            lblComputerName.TabStop = false;
            lblComputerName.Text = " # a local folder on computer testcomputer.testdomain.example or an UNC path\r\n # a local folder on computer testcomputer.testdomain.example or an UNC path";
            // 
            // lblPollCycle
            // 
            lblPollCycle.AutoSize = true;
            lblPollCycle.ImeMode = ImeMode.NoControl;
            lblPollCycle.Location = new Point(9, 58);
            lblPollCycle.Name = "lblPollCycle";
            lblPollCycle.Size = new Size(113, 13);
            lblPollCycle.TabIndex = 2;
            lblPollCycle.Text = "#Poll cycle in seconds";
            // 
            // chkIncludeWatched
            // 
            chkIncludeWatched.AutoSize = true;
            chkIncludeWatched.Enabled = false;
            chkIncludeWatched.Location = new Point(174, 49);
            chkIncludeWatched.Name = "chkIncludeWatched";
            chkIncludeWatched.Size = new Size(15, 14);
            chkIncludeWatched.TabIndex = 12;
            chkIncludeWatched.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location = new Point(12, 10);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(800, 498);
            tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(txtFolderImportDisplayName);
            tabPage1.Controls.Add(lblFolderImportDisplayName);
            tabPage1.Controls.Add(lblComputerName);
            tabPage1.Controls.Add(lblPollCycle);
            tabPage1.Controls.Add(numPollCyle);
            tabPage1.Controls.Add(txtFolderImportWatchedFolder);
            tabPage1.Controls.Add(txtFolderImportPassword);
            tabPage1.Controls.Add(lblFolderImportWatchedFolder);
            tabPage1.Controls.Add(lblFolderImportPassword);
            tabPage1.Controls.Add(btnFolderImportBrowse);
            tabPage1.Controls.Add(txtFolderImportUser);
            tabPage1.Controls.Add(lblFolderImportUser);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(792, 472);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "General";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(chkDeleteEmptyFolderStructures);
            tabPage2.Controls.Add(lblDeleteEmptyFolders);
            tabPage2.Controls.Add(lblIncludeWatchedFolders);
            tabPage2.Controls.Add(lblMaxsubfolderlevel);
            tabPage2.Controls.Add(txtFolderImportFileExtensionMask);
            tabPage2.Controls.Add(chkIncludeWatched);
            tabPage2.Controls.Add(grpFileImportMode);
            tabPage2.Controls.Add(lblFolderImportProcessSubfolders);
            tabPage2.Controls.Add(grpFileImportDetectionMode);
            tabPage2.Controls.Add(chkFolderImportProcessSubfolders);
            tabPage2.Controls.Add(lblFolderImportFileExtensionMask);
            tabPage2.Controls.Add(numericMaxsubfolderlevel);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(792, 472);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Advanced";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // chkDeleteEmptyFolderStructures
            // 
            chkDeleteEmptyFolderStructures.AutoSize = true;
            chkDeleteEmptyFolderStructures.Location = new Point(174, 83);
            chkDeleteEmptyFolderStructures.Name = "chkDeleteEmptyFolderStructures";
            chkDeleteEmptyFolderStructures.Size = new Size(15, 14);
            chkDeleteEmptyFolderStructures.TabIndex = 14;
            chkDeleteEmptyFolderStructures.UseVisualStyleBackColor = true;
            // 
            // lblDeleteEmptyFolders
            // 
            lblDeleteEmptyFolders.AutoSize = true;
            lblDeleteEmptyFolders.ImeMode = ImeMode.NoControl;
            lblDeleteEmptyFolders.Location = new Point(14, 84);
            lblDeleteEmptyFolders.Name = "lblDeleteEmptyFolders";
            lblDeleteEmptyFolders.Size = new Size(154, 13);
            lblDeleteEmptyFolders.TabIndex = 13;
            lblDeleteEmptyFolders.Text = "#Delete empty folder structures";
            // 
            // lblIncludeWatchedFolders
            // 
            lblIncludeWatchedFolders.AutoSize = true;
            lblIncludeWatchedFolders.ImeMode = ImeMode.NoControl;
            lblIncludeWatchedFolders.Location = new Point(14, 50);
            lblIncludeWatchedFolders.Name = "lblIncludeWatchedFolders";
            lblIncludeWatchedFolders.Size = new Size(122, 13);
            lblIncludeWatchedFolders.TabIndex = 11;
            lblIncludeWatchedFolders.Text = "#Inlcude watched folder";
            // 
            // lblMaxsubfolderlevel
            // 
            lblMaxsubfolderlevel.AutoSize = true;
            lblMaxsubfolderlevel.Enabled = false;
            lblMaxsubfolderlevel.ImeMode = ImeMode.NoControl;
            lblMaxsubfolderlevel.Location = new Point(219, 16);
            lblMaxsubfolderlevel.Name = "lblMaxsubfolderlevel";
            lblMaxsubfolderlevel.Size = new Size(129, 13);
            lblMaxsubfolderlevel.TabIndex = 9;
            lblMaxsubfolderlevel.Text = "#Maximum subfolder level";
            // 
            // numPollCyle
            // 
            numPollCyle.DefaultValue = new decimal(new int[] {1, 0, 0, 0});
            numPollCyle.Location = new Point(223, 56);
            numPollCyle.Maximum = new decimal(new int[] {86400, 0, 0, 0});
            numPollCyle.Minimum = new decimal(new int[] {5, 0, 0, 0});
            numPollCyle.Name = "numPollCyle";
            numPollCyle.Size = new Size(69, 20);
            numPollCyle.TabIndex = 3;
            numPollCyle.Value = new decimal(new int[] {5, 0, 0, 0});
            // 
            // numFolderImportWaitSeconds
            // 
            numFolderImportWaitSeconds.DefaultValue = new decimal(new int[] {1, 0, 0, 0});
            numFolderImportWaitSeconds.InterceptArrowKeys = false;
            numFolderImportWaitSeconds.Location = new Point(270, 6);
            numFolderImportWaitSeconds.Maximum = new decimal(new int[] {3600, 0, 0, 0});
            numFolderImportWaitSeconds.Minimum = new decimal(new int[] {1, 0, 0, 0});
            numFolderImportWaitSeconds.Name = "numFolderImportWaitSeconds";
            numFolderImportWaitSeconds.Size = new Size(67, 20);
            numFolderImportWaitSeconds.TabIndex = 1;
            numFolderImportWaitSeconds.Value = new decimal(new int[] {60, 0, 0, 0});
            // 
            // numericMaxsubfolderlevel
            // 
            numericMaxsubfolderlevel.DefaultValue = new decimal(new int[] {1, 0, 0, 0});
            numericMaxsubfolderlevel.Enabled = false;
            numericMaxsubfolderlevel.Location = new Point(354, 12);
            numericMaxsubfolderlevel.Maximum = new decimal(new int[] {30, 0, 0, 0});
            numericMaxsubfolderlevel.Name = "numericMaxsubfolderlevel";
            numericMaxsubfolderlevel.Size = new Size(69, 20);
            numericMaxsubfolderlevel.TabIndex = 10;
            numericMaxsubfolderlevel.Value = new decimal(new int[] {1, 0, 0, 0});
            // 
            // frmEditFolderImport
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnFolderImportClose;
            ClientSize = new Size(815, 574);
            Controls.Add(tabControl1);
            Controls.Add(btnFolderImportTest);
            Controls.Add(btnHelp);
            Controls.Add(btnFolderImportClose);
            Controls.Add(btnFolderImportOK);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEditFolderImport";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "frmEditFolderImport";
            Load += frmEditFolderImport_Load;
            HelpRequested += frmEditFolderImport_HelpRequested;
            grpFileImportDetectionMode.ResumeLayout(false);
            panelFolderImport.ResumeLayout(false);
            panelFolderImport.PerformLayout();
            grpTriggerMode.ResumeLayout(false);
            grpTriggerMode.PerformLayout();
            panel2FolderImport.ResumeLayout(false);
            panel2FolderImport.PerformLayout();
            grpFileImportMode.ResumeLayout(false);
            panelFolderImport2.ResumeLayout(false);
            panelFolderImport2.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            ((ISupportInitialize)numPollCyle).EndInit();
            ((ISupportInitialize)numFolderImportWaitSeconds).EndInit();
            ((ISupportInitialize)numericMaxsubfolderlevel).EndInit();
            ResumeLayout(false);
        }
    }
}
