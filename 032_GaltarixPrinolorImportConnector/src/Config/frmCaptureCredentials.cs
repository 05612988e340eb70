/*
 * Shows a settings dialog that loads capture user credentials, import caching, UTC time, instance
 * count and logging options from a ConfigInfo object, lets the user edit them, and writes them
 * back. The constructor fills each control from the configuration and from the logger XML file,
 * creating that file with defaults when it is absent. For one brand it also hides the instance
 * group and moves the controls below it up. Save and Test both go through ValidateInput, which
 * checks the chosen user's password against the capture metadata and then the log folder. Only
 * Save copies the values into the configuration, calls SaveConfig and rewrites the log level in
 * the XML. A ChangeDetector attached on Load tracks edits so that the close handling in WndProc
 * can trigger a save.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Galtarix.ACFaxShare.AscentCaptureData;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public class frmCaptureCredentials : Form
	{
		/// <summary>
		/// Settings object passed to the constructor; it is read into the controls there and
		/// written back only by btnSave_Click.
		/// </summary>
		private ConfigInfo _configuration;

		/// <summary>
		/// Read once in the constructor; it decides whether users are loaded, whether the user
		/// controls are enabled and whether ValidateInput checks credentials at all.
		/// </summary>
		private bool _userProfilesEnabled;

		private Logger _logger = Logger.GetLoggerInstance(typeof(frmCaptureCredentials));

		/// <summary>
		/// Hooked to the form's controls on Load, marked clean after a successful save, and asked
		/// in WndProc whether to save before closing.
		/// </summary>
		private ChangeDetector _changeDetector = new ChangeDetector();

		private const string DEFAULT_LOG_LEVEL = "INFO";

		private const string LOG_LEVEL_XPATH = "logger/root/level";

		private const string LOG_LEVEL_ATTRIBUTE_NAME = "value";

		private System.ComponentModel.IContainer components;

		private GroupBox grpKCUserProfile;

		private Button btnTestKCCredentials;

		private TextBox txtKCPassword;

		private ComboBox cboKCUserId;

		private Label lblKCUserId;

		private Label lblKCPassword;

		private Button btnSave;

		private Button btnClose;

		private GroupBox grpCalreMexSettings;

		private NumericUpDown numCacheImport;

		private CheckBox chkCacheImport;

		private Label lblKCPoolSize;

		private Label lblCacheImport;

		private Button btnHelp;

		private ToolTip toolTip1;

		private GroupBox grpTimeConversion;

		private CheckBox chkUseUtcTime;

		private Label lblUseUtcTime;

		private GroupBox grpGARDANIXInstance;

		private Label lblInstanceCount;

		private NumericUpDown numInstanceCount;

		private GroupBox grpLogConfiguration;

		private Label lblLogPath;

		private Label lblLogLevel;

		private ComboBox cboLogLevel;

		private TextBox txtLogPath;

		private Button btnBrowseLogPath;

		public frmCaptureCredentials(ConfigInfo configuration)
		{
			// InitializeComponent must run first, because SetKCSAEFDiff and LocalizeForm read and
			// move the controls it creates.
			InitializeComponent();
			if (!BrandProviderRegistry.IsPRINOLOR)
			{
				base.Icon = Resources.Icon;
			}
			SetKCSAEFDiff();
			LocalizeForm();
			_configuration = configuration;
			_userProfilesEnabled = ConfigInfo.IsKCUserProfilesEnabled();
			// The log levels must be loaded before SelectLogLevel, which can only select an item
			// that already exists in the combo.
			LoadLoglevels();
			SelectLogLevel();
			if (_userProfilesEnabled)
			{
				try
				{
					LoadUsers();
				}
				catch (Exception value)
				{
					MessageBox.Show(Resources.MessageErrorLoadingKcUsers, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_logger.Error("Error loading KC users", value);
				}
				SelectComboValue(cboKCUserId, _configuration.CaptureUserId);
				cboKCUserId.Focus();
			}
			else
			{
				chkCacheImport.Focus();
			}
			chkCacheImport.Checked = _configuration.CaptureCacheImportInstance;
			// NumericUpDown throws ArgumentOutOfRangeException for values outside the Minimum and
			// Maximum set in InitializeComponent (1 to 5 here, 1 to 8 for the instance count), so
			// the configuration must stay in those ranges.
			numCacheImport.Value = _configuration.CaptureCacheImportPoolSize;
			chkUseUtcTime.Checked = _configuration.CaptureUseUtcTime;
			numInstanceCount.Value = _configuration.InstanceConfiguration.Count;
			// Removes the custom subfolder suffix from the log file path and keeps only its
			// folder; for example, D:\Logs\Sub\app.log with suffix \Sub becomes D:\Logs\app.log,
			// so the box shows D:\Logs.
			txtLogPath.Text = Path.GetDirectoryName(BrandProviderRegistry.Instance().GetLogFilePath().Replace(BrandProviderRegistry.Instance().GetCustomLogPathSubfolderSuffix(), ""));
			UpdateControls();
			base.AcceptButton = btnSave;
		}

		private void LoadLoglevels()
		{
			// Clear drops the plain strings the designer added, so that every item is a ComboItem;
			// GetComboValue casts the selected item to ComboItem.
			cboLogLevel.Items.Clear();
			cboLogLevel.Items.Add(new ComboItem("INFO", "INFO"));
			cboLogLevel.Items.Add(new ComboItem("DEBUG", "DEBUG"));
		}

		private void SelectLogLevel()
		{
			string loggerFilePath = BrandProviderRegistry.Instance().GetLoggerFilePath();
			// A missing logger file is first written with level INFO, so the Load call below
			// always has a file to read.
			if (!File.Exists(loggerFilePath))
			{
				CreateDefaultLogConfig(loggerFilePath, "INFO");
			}
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(loggerFilePath);
			XmlNode xmlNode = xmlDocument.SelectSingleNode("logger/root/level");
			// INFO is used when the level node or its value attribute is missing, or when the
			// value does not match a combo item.
			string logLevel = "INFO";
			if (xmlNode != null && xmlNode.Attributes["value"] != null)
			{
				string value = xmlNode.Attributes["value"].Value;
				if (cboLogLevel.Items.Contains(value))
				{
					logLevel = value;
				}
			}
			SelectComboValue(cboLogLevel, logLevel);
		}

		private void SaveLogLevel()
		{
			string loggerFilePath = BrandProviderRegistry.Instance().GetLoggerFilePath();
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(loggerFilePath);
			XmlNode xmlNode = xmlDocument.SelectSingleNode("logger/root/level");
			// When the level node or its attribute is missing, nothing is changed and the file is
			// saved back as it was loaded.
			if (xmlNode != null && xmlNode.Attributes["value"] != null)
			{
				xmlNode.Attributes["value"].Value = GetComboValue(cboLogLevel.SelectedItem);
			}
			xmlDocument.Save(loggerFilePath);
		}

		private void CreateDefaultLogConfig(string logConfigFilePath, string defaultLogLevel)
		{
			// Builds the default logger XML as text, parses it, and writes it indented with two
			// spaces, CRLF line ends and UTF-8 encoding.
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("<logger>");
			stringBuilder.Append("<maxDayRollBackups value = \"3\" /> ");
			stringBuilder.Append("<maximumFileSize value = \"1\" />");
			stringBuilder.Append("<root>");
			stringBuilder.Append($"<level value=\"{defaultLogLevel}\" />");
			stringBuilder.Append("<appender-ref ref=\"RollingFileAppender\" />");
			stringBuilder.Append("</root>");
			stringBuilder.Append("</logger>");
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.LoadXml(stringBuilder.ToString());
			XmlWriterSettings settings = new XmlWriterSettings
			{
				Indent = true,
				IndentChars = "  ",
				NewLineChars = "\r\n",
				NewLineHandling = NewLineHandling.Replace,
				Encoding = Encoding.UTF8
			};
			XmlWriter xmlWriter = XmlWriter.Create(logConfigFilePath, settings);
			xmlDocument.Save(xmlWriter);
			xmlWriter.Close();
		}

		private void SetKCSAEFDiff()
		{
			// For this brand the instance group is hidden and the form shrinks by its height; the
			// time group takes its place, the log group follows 10 pixels below it, and the three
			// buttons go 10 pixels below the log group at fixed x positions.
			if (BrandProviderRegistry.IsPRINOLOR)
			{
				base.Height -= grpGARDANIXInstance.Height;
				grpGARDANIXInstance.Visible = false;
				grpTimeConversion.Location = grpGARDANIXInstance.Location;
				grpLogConfiguration.Top = grpTimeConversion.Top + grpTimeConversion.Height + 10;
				Point location = new Point(548, grpLogConfiguration.Top + grpLogConfiguration.Height + 10);
				btnSave.Location = location;
				location = new Point(629, grpLogConfiguration.Top + grpLogConfiguration.Height + 10);
				btnClose.Location = location;
				location = new Point(708, grpLogConfiguration.Top + grpLogConfiguration.Height + 10);
				btnHelp.Location = location;
			}
		}

		private void LocalizeForm()
		{
			base.Text = Resources.frmKcCredentialsTitle;
			grpKCUserProfile.Text = Resources.grpUserProfileKC;
			lblKCUserId.Text = Resources.lblUserIdKC;
			lblKCPassword.Text = Resources.lblPasswordKC;
			btnSave.Text = Resources.btnSaveKC;
			btnClose.Text = Resources.btnCloseKC;
			btnTestKCCredentials.Text = Resources.btnTestKCCredentials;
			lblCacheImport.Text = Resources.lblCacheImport;
			lblKCPoolSize.Text = Resources.lblKCPoolSize;
			lblUseUtcTime.Text = Resources.lblUseUtcTime;
			grpCalreMexSettings.Text = Resources.grpCalreMexSettings;
			btnHelp.Text = Resources.btnHelpKCSettings;
			toolTip1.SetToolTip(cboKCUserId, Resources.Hint_cboKCUserId);
			toolTip1.SetToolTip(txtKCPassword, Resources.Hint_txtKCPassword);
			toolTip1.SetToolTip(btnTestKCCredentials, Resources.Hint_btnTestKCCredentials);
			// The hint texts are format strings that are filled with the brand's product names.
			toolTip1.SetToolTip(chkCacheImport, string.Format(Resources.Hint_chkCacheImport, BrandProviderRegistry.Instance().GetProductFriendlyName()));
			toolTip1.SetToolTip(numCacheImport, string.Format(Resources.Hint_numCacheImport, BrandProviderRegistry.Instance().GetProductFriendlyName(), BrandProviderRegistry.Instance().GetServerProductFriendlyName(), BrandProviderRegistry.Instance().GetProductShortName()));
			if (BrandProviderRegistry.IsPRINOLOR)
			{
				toolTip1.SetToolTip(chkUseUtcTime, Resources.Hint_chkUseUtcTime_PRINOLOR);
			}
			else
			{
				toolTip1.SetToolTip(chkUseUtcTime, Resources.Hint_chkUseUtcTime);
			}
			grpGARDANIXInstance.Text = Resources.grpGARDANIXInstance;
			lblInstanceCount.Text = Resources.lblInstanceCount;
			toolTip1.SetToolTip(numInstanceCount, string.Format(Resources.Hint_numInstanceCount, BrandProviderRegistry.Instance().GetProductShortName()));
			grpLogConfiguration.Text = Resources.grpLogConfiguration;
			lblLogLevel.Text = Resources.lblLogLevel;
			lblLogPath.Text = Resources.lblLogPath;
			btnBrowseLogPath.Text = Resources.btnBrowseLogPath;
			toolTip1.SetToolTip(txtLogPath, Resources.Hint_txtLogPath);
			toolTip1.SetToolTip(cboLogLevel, Resources.Hint_cboLogLevel);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void cboUserId_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateControls();
		}

		private void btnTestKCCredentials_Click(object sender, EventArgs e)
		{
			if (ValidateInput())
			{
				MessageBox.Show(Resources.MessageKCTestConnectionOK, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			if (!ValidateInput())
			{
				return;
			}
			// The dirty flag is only logged here; the save goes ahead whether or not it is set.
			if (_changeDetector.GetDirty())
			{
				_logger.Info($"Changes in the credentials detected by Dirty flag");
			}
			_configuration.CaptureUserId = GetComboValue(cboKCUserId.SelectedItem);
			// The password is stored only when the text box was edited, so an untouched empty box
			// keeps the password already saved in the configuration.
			if (txtKCPassword.Modified)
			{
				_configuration.SetCapturePassword(txtKCPassword.Text);
			}
			_configuration.CaptureCacheImportInstance = chkCacheImport.Checked;
			_configuration.CaptureCacheImportPoolSize = (int)numCacheImport.Value;
			_configuration.CaptureUseUtcTime = chkUseUtcTime.Checked;
			_configuration.InstanceConfiguration.Count = (int)numInstanceCount.Value;
			_configuration.CustomLogFilePath = txtLogPath.Text.Trim();
			// The configuration is saved before the logger file; if SaveConfig throws, the log
			// level is not written.
			_configuration.SaveConfig();
			SaveLogLevel();
			base.DialogResult = DialogResult.OK;
			// The detector is marked clean only after both saves have succeeded.
			_changeDetector.SetClean();
			Close();
		}

		private void LoadUsers()
		{
			User[] allUsers = ACMetadataWrapper.GetAllUsers();
			cboKCUserId.Items.Clear();
			foreach (User user in allUsers)
			{
				if (string.IsNullOrEmpty(user.DomainID))
				{
					cboKCUserId.Items.Add(new ComboItem(user.UserID, user.UserID));
					continue;
				}
				string domainUserId = user.DomainID + "\\" + user.UserID;
				cboKCUserId.Items.Add(new ComboItem(domainUserId, domainUserId));
			}
		}

		private string GetComboValue(object selectedItem)
		{
			// Returns an empty string when nothing is selected, which ValidateInput treats as a
			// missing user.
			if (selectedItem == null)
			{
				return string.Empty;
			}
			return ((ComboItem)selectedItem).Key;
		}

		private void SelectComboValue(ComboBox cbo, string key)
		{
			// Selects the first item whose Key matches; when no item matches, the current
			// selection is left as it was.
			foreach (ComboItem item in cbo.Items)
			{
				if (item.Key == key)
				{
					cbo.SelectedItem = item;
					break;
				}
			}
		}

		private void UpdateControls()
		{
			cboKCUserId.Enabled = _userProfilesEnabled;
			txtKCPassword.Enabled = _userProfilesEnabled;
			btnTestKCCredentials.Enabled = _userProfilesEnabled;
			if (cboKCUserId.SelectedIndex > -1)
			{
				txtKCPassword.Enabled = (GetComboValue(cboKCUserId.SelectedItem).IndexOf("\\") < 0);
				btnTestKCCredentials.Enabled = txtKCPassword.Enabled;
				if (!txtKCPassword.Enabled)
				{
					txtKCPassword.Text = string.Empty;
				}
			}
		}

		private bool ValidateInput()
		{
			if (_userProfilesEnabled)
			{
				try
				{
					string comboValue = GetComboValue(cboKCUserId.SelectedItem);
					if (string.IsNullOrEmpty(comboValue))
					{
						WaitForm.HideMessage();
						MessageBox.Show(Resources.MessageEmptyKCUserName, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						cboKCUserId.Focus();
						return false;
					}
					// Only IDs without a backslash are checked against the capture metadata;
					// domain accounts pass without a password check.
					if (comboValue.LastIndexOf("\\") < 0)
					{
						// An edited password is wrapped from the text box; otherwise the password
						// already stored in the configuration is used, and it is cleared on both
						// the failure and the success path.
						GaltarixSecureString password = txtKCPassword.Modified ? new GaltarixSecureString(txtKCPassword.Text) : _configuration.GetCapturePassword();
						if (!ACMetadataWrapper.IsValidUserPwd(comboValue, password))
						{
							WaitForm.HideMessage();
							MessageBox.Show(Resources.MessageKCLoginFailed, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							cboKCUserId.Focus();
							password.SecureClear();
							return false;
						}
						password.SecureClear();
					}
				}
				catch (Exception value)
				{
					MessageBox.Show(Resources.MessageErrorValidatingKCUserId, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					_logger.Error("Error validating KC UserId and password", value);
					return false;
				}
			}
			try
			{
				// Exceptions from the path checks, such as those thrown by Path.GetFullPath for
				// invalid characters, are shown to the user with their own message, and validation
				// fails.
				return IsValidLogPath(txtLogPath.Text.Trim());
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				WaitForm.HideMessage();
				txtLogPath.Focus();
				txtLogPath.SelectAll();
				return false;
			}
		}

		private bool IsValidLogPath(string pathToValidate)
		{
			pathToValidate = pathToValidate.Trim();
			// An empty path is accepted and saved as an empty custom path.
			if (string.IsNullOrEmpty(pathToValidate))
			{
				return true;
			}
			if (pathToValidate.StartsWith("\\\\") || pathToValidate.StartsWith("//"))
			{
				WaitForm.HideMessage();
				MessageBox.Show(Resources.MessageErrorUNCPathNotSupported, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				txtLogPath.Focus();
				txtLogPath.SelectAll();
				return false;
			}
			string fullPath = Path.GetFullPath(pathToValidate);
			// Rejects paths whose root drive does not exist, before the form checks are run.
			if (!Directory.Exists(Directory.GetDirectoryRoot(pathToValidate)))
			{
				WaitForm.HideMessage();
				MessageBox.Show(Resources.MessageErrorInvalidLogPathDrive, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				txtLogPath.Focus();
				txtLogPath.SelectAll();
				return false;
			}
			// The path must already be absolute and in canonical form; for example, C:\logs\..\x
			// becomes C:\x, so it is rejected, and a relative path such as logs is rejected as
			// well.
			if (pathToValidate != fullPath || !Path.IsPathRooted(pathToValidate))
			{
				WaitForm.HideMessage();
				MessageBox.Show(Resources.MessageErrorInvalidLogFilePathConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				txtLogPath.Focus();
				txtLogPath.SelectAll();
				return false;
			}
			// A folder that does not exist yet only brings up an information message; the path is
			// still accepted.
			if (!Directory.Exists(pathToValidate))
			{
				WaitForm.HideMessage();
				MessageBox.Show(Resources.MessageInfoNonExistingLogPath, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return true;
			}
			return true;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		private void ShowHelp()
		{
			WebHelp.Instance.ShowHelp($"{BrandProviderRegistry.Instance().GetWebHelpPath()}\\{"c_kofaxcapturesettingswindow.html"}");
		}

		private void frmCaptureCredentials_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		private void frmCaptureCredentials_Load(object sender, EventArgs e)
		{
			_changeDetector.SetIsDirtyHandlers(this);
		}

		protected override void WndProc(ref Message m)
		{
			// For message 16, when PromptSaveIfDirty returns true, the save handler runs and the
			// message is not passed on to the base form; every other message gets the normal
			// handling.
			if (m.Msg == 16 && _changeDetector.PromptSaveIfDirty())
			{
				btnSave_Click(null, null);
			}
			else
			{
				base.WndProc(ref m);
			}
		}

		private void btnBrowseLogPath_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.ShowNewFolderButton = true;
			folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			// The browser opens at the current text, and the text box is updated only when the
			// user confirms with OK.
			folderBrowserDialog.SelectedPath = txtLogPath.Text;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txtLogPath.Text = folderBrowserDialog.SelectedPath;
			}
			folderBrowserDialog.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and sets the ranges 1 to 5 for the pool size and 1 to
		/// 8 for the instance count; the log level items added here are replaced by LoadLoglevels.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCaptureCredentials));
			grpKCUserProfile = new System.Windows.Forms.GroupBox();
			btnTestKCCredentials = new System.Windows.Forms.Button();
			txtKCPassword = new System.Windows.Forms.TextBox();
			cboKCUserId = new System.Windows.Forms.ComboBox();
			lblKCUserId = new System.Windows.Forms.Label();
			lblKCPassword = new System.Windows.Forms.Label();
			btnSave = new System.Windows.Forms.Button();
			btnClose = new System.Windows.Forms.Button();
			grpCalreMexSettings = new System.Windows.Forms.GroupBox();
			numCacheImport = new System.Windows.Forms.NumericUpDown();
			chkCacheImport = new System.Windows.Forms.CheckBox();
			lblKCPoolSize = new System.Windows.Forms.Label();
			lblCacheImport = new System.Windows.Forms.Label();
			btnHelp = new System.Windows.Forms.Button();
			toolTip1 = new System.Windows.Forms.ToolTip(components);
			grpTimeConversion = new System.Windows.Forms.GroupBox();
			lblUseUtcTime = new System.Windows.Forms.Label();
			chkUseUtcTime = new System.Windows.Forms.CheckBox();
			grpGARDANIXInstance = new System.Windows.Forms.GroupBox();
			lblInstanceCount = new System.Windows.Forms.Label();
			numInstanceCount = new System.Windows.Forms.NumericUpDown();
			grpLogConfiguration = new System.Windows.Forms.GroupBox();
			btnBrowseLogPath = new System.Windows.Forms.Button();
			cboLogLevel = new System.Windows.Forms.ComboBox();
			txtLogPath = new System.Windows.Forms.TextBox();
			lblLogPath = new System.Windows.Forms.Label();
			lblLogLevel = new System.Windows.Forms.Label();
			grpKCUserProfile.SuspendLayout();
			grpCalreMexSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)numCacheImport).BeginInit();
			grpTimeConversion.SuspendLayout();
			grpGARDANIXInstance.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)numInstanceCount).BeginInit();
			grpLogConfiguration.SuspendLayout();
			SuspendLayout();
			grpKCUserProfile.Controls.Add(btnTestKCCredentials);
			grpKCUserProfile.Controls.Add(txtKCPassword);
			grpKCUserProfile.Controls.Add(cboKCUserId);
			grpKCUserProfile.Controls.Add(lblKCUserId);
			grpKCUserProfile.Controls.Add(lblKCPassword);
			grpKCUserProfile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(grpKCUserProfile, "grpKCUserProfile");
			grpKCUserProfile.Name = "grpKCUserProfile";
			grpKCUserProfile.TabStop = false;
			resources.ApplyResources(btnTestKCCredentials, "btnTestKCCredentials");
			btnTestKCCredentials.Name = "btnTestKCCredentials";
			btnTestKCCredentials.UseVisualStyleBackColor = true;
			btnTestKCCredentials.Click += new System.EventHandler(btnTestKCCredentials_Click);
			resources.ApplyResources(txtKCPassword, "txtKCPassword");
			txtKCPassword.Name = "txtKCPassword";
			cboKCUserId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboKCUserId.FormattingEnabled = true;
			resources.ApplyResources(cboKCUserId, "cboKCUserId");
			cboKCUserId.Name = "cboKCUserId";
			cboKCUserId.SelectedIndexChanged += new System.EventHandler(cboUserId_SelectedIndexChanged);
			resources.ApplyResources(lblKCUserId, "lblKCUserId");
			lblKCUserId.Name = "lblKCUserId";
			resources.ApplyResources(lblKCPassword, "lblKCPassword");
			lblKCPassword.Name = "lblKCPassword";
			resources.ApplyResources(btnSave, "btnSave");
			btnSave.Name = "btnSave";
			btnSave.UseVisualStyleBackColor = true;
			btnSave.Click += new System.EventHandler(btnSave_Click);
			btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(btnClose, "btnClose");
			btnClose.Name = "btnClose";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new System.EventHandler(btnClose_Click);
			grpCalreMexSettings.Controls.Add(numCacheImport);
			grpCalreMexSettings.Controls.Add(chkCacheImport);
			grpCalreMexSettings.Controls.Add(lblKCPoolSize);
			grpCalreMexSettings.Controls.Add(lblCacheImport);
			grpCalreMexSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(grpCalreMexSettings, "grpCalreMexSettings");
			grpCalreMexSettings.Name = "grpCalreMexSettings";
			grpCalreMexSettings.TabStop = false;
			resources.ApplyResources(numCacheImport, "numCacheImport");
			numCacheImport.Maximum = new decimal(new int[4]
			{
				5,
				0,
				0,
				0
			});
			numCacheImport.Minimum = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			numCacheImport.Name = "numCacheImport";
			numCacheImport.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			resources.ApplyResources(chkCacheImport, "chkCacheImport");
			chkCacheImport.Name = "chkCacheImport";
			chkCacheImport.UseVisualStyleBackColor = true;
			resources.ApplyResources(lblKCPoolSize, "lblKCPoolSize");
			lblKCPoolSize.Name = "lblKCPoolSize";
			resources.ApplyResources(lblCacheImport, "lblCacheImport");
			lblCacheImport.Name = "lblCacheImport";
			resources.ApplyResources(btnHelp, "btnHelp");
			btnHelp.Name = "btnHelp";
			btnHelp.UseVisualStyleBackColor = true;
			btnHelp.Click += new System.EventHandler(btnHelp_Click);
			grpTimeConversion.Controls.Add(lblUseUtcTime);
			grpTimeConversion.Controls.Add(chkUseUtcTime);
			resources.ApplyResources(grpTimeConversion, "grpTimeConversion");
			grpTimeConversion.Name = "grpTimeConversion";
			grpTimeConversion.TabStop = false;
			resources.ApplyResources(lblUseUtcTime, "lblUseUtcTime");
			lblUseUtcTime.Name = "lblUseUtcTime";
			resources.ApplyResources(chkUseUtcTime, "chkUseUtcTime");
			chkUseUtcTime.Name = "chkUseUtcTime";
			chkUseUtcTime.UseVisualStyleBackColor = true;
			grpGARDANIXInstance.Controls.Add(lblInstanceCount);
			grpGARDANIXInstance.Controls.Add(numInstanceCount);
			resources.ApplyResources(grpGARDANIXInstance, "grpGARDANIXInstance");
			grpGARDANIXInstance.Name = "grpGARDANIXInstance";
			grpGARDANIXInstance.TabStop = false;
			resources.ApplyResources(lblInstanceCount, "lblInstanceCount");
			lblInstanceCount.Name = "lblInstanceCount";
			resources.ApplyResources(numInstanceCount, "numInstanceCount");
			numInstanceCount.Maximum = new decimal(new int[4]
			{
				8,
				0,
				0,
				0
			});
			numInstanceCount.Minimum = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			numInstanceCount.Name = "numInstanceCount";
			numInstanceCount.Value = new decimal(new int[4]
			{
				1,
				0,
				0,
				0
			});
			grpLogConfiguration.Controls.Add(btnBrowseLogPath);
			grpLogConfiguration.Controls.Add(cboLogLevel);
			grpLogConfiguration.Controls.Add(txtLogPath);
			grpLogConfiguration.Controls.Add(lblLogPath);
			grpLogConfiguration.Controls.Add(lblLogLevel);
			grpLogConfiguration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			resources.ApplyResources(grpLogConfiguration, "grpLogConfiguration");
			grpLogConfiguration.Name = "grpLogConfiguration";
			grpLogConfiguration.TabStop = false;
			resources.ApplyResources(lblLogPath, "lblLogPath");
			lblLogPath.Name = "lblLogPath";
			resources.ApplyResources(lblLogLevel, "lblLogLevel");
			lblLogLevel.Name = "lblLogLevel";
			resources.ApplyResources(txtLogPath, "txtLogPath");
			txtLogPath.Name = "txtLogPath";
			cboLogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cboLogLevel.FormattingEnabled = true;
			cboLogLevel.Items.AddRange(new object[2]
			{
				resources.GetString("cboLogLevel.Items"),
				resources.GetString("cboLogLevel.Items1")
			});
			resources.ApplyResources(cboLogLevel, "cboLogLevel");
			cboLogLevel.Name = "cboLogLevel";
			resources.ApplyResources(btnBrowseLogPath, "btnBrowseLogPath");
			btnBrowseLogPath.Name = "btnBrowseLogPath";
			btnBrowseLogPath.UseVisualStyleBackColor = true;
			btnBrowseLogPath.Click += new System.EventHandler(btnBrowseLogPath_Click);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = btnClose;
			base.Controls.Add(grpLogConfiguration);
			base.Controls.Add(grpGARDANIXInstance);
			base.Controls.Add(grpTimeConversion);
			base.Controls.Add(btnHelp);
			base.Controls.Add(grpCalreMexSettings);
			base.Controls.Add(btnClose);
			base.Controls.Add(btnSave);
			base.Controls.Add(grpKCUserProfile);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			base.MaximizeBox = false;
			base.Name = "frmCaptureCredentials";
			base.Load += new System.EventHandler(frmCaptureCredentials_Load);
			base.HelpRequested += new System.Windows.Forms.HelpEventHandler(frmCaptureCredentials_HelpRequested);
			grpKCUserProfile.ResumeLayout(false);
			grpKCUserProfile.PerformLayout();
			grpCalreMexSettings.ResumeLayout(false);
			grpCalreMexSettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)numCacheImport).EndInit();
			grpTimeConversion.ResumeLayout(false);
			grpTimeConversion.PerformLayout();
			grpGARDANIXInstance.ResumeLayout(false);
			grpGARDANIXInstance.PerformLayout();
			((System.ComponentModel.ISupportInitialize)numInstanceCount).EndInit();
			grpLogConfiguration.ResumeLayout(false);
			grpLogConfiguration.PerformLayout();
			ResumeLayout(false);
		}
	}
}
