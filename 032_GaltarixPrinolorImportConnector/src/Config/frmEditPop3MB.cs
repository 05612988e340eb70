/*
 * Lets the user edit one mail-input definition (POP3, IMAP, EWS or MS Graph) that belongs to a
 * connection, test it against that connection's web service, and save it back. Load runs InitForm,
 * which copies the stored mailbox into the controls. Selecting a protocol and ticking OAuth2 fire
 * cboProtocol_SelectedIndexChanged and SetupOAuth2Controls, which enable, clear and prefill
 * dependent controls. GetConfig reads the controls into a fresh Pop3MailBox, and both the Save
 * path and TestMailbox work on that copy. OAuth settings take a separate route: the login dialog
 * writes them straight onto _mailBox, and GetConfig copies them from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using Galtarix.Common.DORVOLINLog;
using System.Text.RegularExpressions;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public partial class frmEditPop3MB : Form
	{
		/// <summary>
		/// Writes the token-cache diagnostics from InitForm and SetupOAuth2Controls, and is handed
		/// to ErrorDialog when a connection test fails.
		/// </summary>
		private Galtarix.Common.DORVOLINLog.Logger _logger = Galtarix.Common.DORVOLINLog.Logger.GetLoggerInstance(typeof(frmEditDestMapping));

		/// <summary>
		/// The connection that owns the edited mailbox. A new mailbox is appended to its
		/// Pop3MailboxList, and its TwsUrl and McPassword drive the connection test.
		/// </summary>
		private ConnectionConfig _connection;
		/// <summary>
		/// The instance being edited. It is updated in place on save, and an Id of 0 marks it as
		/// not yet part of the connection. SaveOAuthConfig also writes the OAuth settings here
		/// while the dialog is still open.
		/// </summary>
		private Pop3MailBox _mailBox;
		private ConfigInfo _configuration;
		/// <summary>
		/// Placeholder put into the host box for EWS when it is empty. The
		/// "&lt;host&gt;:&lt;port&gt;" part is then selected so the user can type over it.
		/// </summary>
		private const string _ewsUrlFormat = "https://<host>:<port>/ews/exchange.asmx";
		/// <summary>
		/// True until the end of InitForm. While it is set, SetupOAuth2Controls takes the user name
		/// from the stored mailbox instead of the text box, and cboProtocol_SelectedIndexChanged
		/// skips its post-load EWS adjustments.
		/// </summary>
		private bool onInit = true;
		/// <summary>
		/// Static, so all instances of this form in the process share it. It supplies a
		/// PassiveInputId for OAuth tests when the mailbox has none, starting at "1" and increasing
		/// with each such test.
		/// </summary>
		private static int _PassiveInputIdCounter = 1;
		private Regex _regExProcessedFolder;
		/// <summary>
		/// Matches an empty string or one made only of characters from 0x20 (space) through 0x7F.
		/// The processed-folder key filter uses the same range.
		/// </summary>
		public static readonly string REGEX_FOLDER = @"^[\x20-\x7F]*$";

		/// <summary>
		/// The icon is replaced only when the brand is not PRINOLOR. InitMe must run after
		/// InitializeComponent because it fills controls that the designer creates.
		/// </summary>
		public frmEditPop3MB(ConfigInfo configuration, ConnectionConfig connection, Pop3MailBox mailBox)
		{
			InitializeComponent();
			if (!BrandProviderRegistry.IsPRINOLOR)
			{
				this.Icon = Resources.Icon;
			}
			InitMe(configuration, connection, mailBox);
		}

		/// <summary>
		/// Stores the three references and fills the combo boxes. Each item's Key is the enum name
		/// and its text is what the user sees, so SelectComboValue and GetComboValue always work by
		/// enum name.
		/// </summary>
		private void InitMe(ConfigInfo configuration, ConnectionConfig connection, Pop3MailBox mailBox)
		{
			LocalizeForm();
			_configuration = configuration;
			_connection = connection;
			_mailBox = mailBox;

			// The SSL and protocol lists are cleared before filling. The IMAP mode list is only
			// appended to, with Single Instance first, which cboProtocol_SelectedIndexChanged
			// relies on when it picks index 0.
			cboPop3SSL.Items.Clear();
			cboPop3SSL.Items.Add(new ComboItem(Pop3MailBox.eUseSSL.NO.ToString(), Resources.cboPop3SSLOptionNo));
			cboPop3SSL.Items.Add(new ComboItem(Pop3MailBox.eUseSSL.YES.ToString(), Resources.cboPop3SSLOptionYes));
			cboPop3SSL.Items.Add(new ComboItem(Pop3MailBox.eUseSSL.STARTTSL.ToString(), Resources.cboPop3SSLOptionStartTsl));
			cboProtocol.Items.Clear();
			cboProtocol.Items.Add(new ComboItem(Pop3MailBox.eProtocol.POP3.ToString(), Pop3MailBox.eProtocol.POP3.ToString()));
            cboProtocol.Items.Add(new ComboItem(Pop3MailBox.eProtocol.IMAP.ToString(), Pop3MailBox.eProtocol.IMAP.ToString()));
			cboProtocol.Items.Add(new ComboItem(Pop3MailBox.eProtocol.EWS.ToString(), Pop3MailBox.eProtocol.EWS.ToString()));
			cboProtocol.Items.Add(new ComboItem(Pop3MailBox.eProtocol.MSGraph.ToString(), "MS Graph"));
			cboImapMode.Items.Add(new ComboItem(Pop3MailBox.eIMAPMode.SingleInstance.ToString(), "Single Instance"));
			cboImapMode.Items.Add(new ComboItem(Pop3MailBox.eIMAPMode.MultiInstance.ToString(), "Multi Instance"));

			_regExProcessedFolder = new Regex(REGEX_FOLDER);
			// Replaces the designer's default of 1. The designer limits the control to 5 through
			// 86400.
			numPollCyle.DefaultValue = 60;
		}

		/// <summary>
		/// Runs from the Load event, so every control already exists and the combos are filled.
		/// Selecting a combo value here fires its SelectedIndexChanged handler while onInit is
		/// still true.
		/// </summary>
		private void InitForm()
		{
			txtPop3DisplayName.Text = _mailBox.DisplayName;
			txtPop3Host.Text = _mailBox.Host;
			txtPop3UserName.Text = _mailBox.UserName;
			// SSL is selected before the protocol. Selecting the protocol can reach
			// cboImapMode_SelectedIndexChanged, which calls GetConfig, and GetConfig parses the
			// SSL selection.
			SelectComboValue(cboPop3SSL, _mailBox.SSL.ToString());
			SelectComboValue(cboProtocol, _mailBox.Protocol.ToString());
			SelectComboValue(cboImapMode, _mailBox.ImapMode.ToString());
			txtPop3ProcessedFolderName.Text = _mailBox.ProcessedFolderName;
			txtPollMailBox.Text = _mailBox.PollFolderName;
			chkPop3KeepMsg.Checked = _mailBox.KeepOnServer;
			chkPop3Impersonation.Checked = _mailBox.EnableImpersonation;
			chkPollSubFolders.Checked = _mailBox.PollSubFolders;
			numPollCyle.Value = _mailBox.PollCycle;
			chkEwsEnableNTLM.Checked = _mailBox.EwsEnableNTLM;
			// Changing Checked here fires chkEnableOAuth2_CheckedChanged, and SetupOAuth2Controls
			// then overwrites the port and SSL fields. The blocks below run afterwards and restore
			// the stored values.
			chkEnableOAuth2.Checked = _mailBox.EnableOAuth2;
			chkLeaveMessagesUnread.Checked = _mailBox.LeaveMessagesUnread;
			

			// Port and SSL are not used for EWS, MS Graph or any OAuth2 mailbox, so they are
			// cleared and locked. For example, IMAP with OAuth2 ends with an empty, disabled port
			// box here.
			if (_mailBox.Protocol == Pop3MailBox.eProtocol.EWS ||
					_mailBox.Protocol == Pop3MailBox.eProtocol.MSGraph ||
					chkEnableOAuth2.Checked)
			{
				txtPop3Port.Text = string.Empty;
				lblPop3Port.Enabled = txtPop3Port.Enabled = lblPop3SSL.Enabled = cboPop3SSL.Enabled = false;
			}
			else
			{
				lblPop3Port.Enabled = txtPop3Port.Enabled = lblPop3SSL.Enabled = cboPop3SSL.Enabled = true;
				SelectComboValue(cboPop3SSL, _mailBox.SSL.ToString());
				txtPop3Port.Text = Convert.ToString(_mailBox.Port);
			}

			// Decides whether the test button starts enabled. MS Graph with client credentials
			// uses the password and can always be tested. Other OAuth2 mailboxes need a cached,
			// unexpired token for the stored user, client id and protocol name.
			if (_mailBox.Protocol == Pop3MailBox.eProtocol.IMAP ||
				_mailBox.Protocol == Pop3MailBox.eProtocol.POP3 ||
				_mailBox.Protocol == Pop3MailBox.eProtocol.MSGraph)
			{
				// Uses the grant type stored on the mailbox, which only SaveOAuthConfig sets in
				// this form.
				if (_mailBox.Protocol == Pop3MailBox.eProtocol.MSGraph && _mailBox.GrantType == frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS)
				{
					txtPop3Password.Enabled = btnTestPop3Connection.Enabled = true;
				}
				else if (_mailBox.EnableOAuth2)
				{
					txtPop3Password.Enabled = false;
					var tokenInfoResult = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(_mailBox.UserName, _mailBox.ClientId, _mailBox.Protocol.ToString()));
					if (tokenInfoResult == null)
					{
						_logger.Info($"GetCachedTokenInfo, no existing cached token entries found for the user '{_mailBox.UserName}'");
						btnTestPop3Connection.Enabled = false;
					} else
					if (tokenInfoResult.Item1 != null)
					{
						if (!OAuth2TokenManager.ValidateTokenExpiration(tokenInfoResult.Item1.ExpiresOn))
						{
							_logger.Info($"Existing access token already expired for the user '{_mailBox.UserName}'");
							btnTestPop3Connection.Enabled = false;
						}
						else
						{
							_logger.Info($"Existing access token is alive and can be used for the user '{_mailBox.UserName}'");
							btnTestPop3Connection.Enabled = true;
						}

					}
				}
			}
			// Sets the port text last. MS Graph shows none, EWS keeps the cleared box, and POP3
			// and IMAP show the stored port even when OAuth2 emptied it above.
			if (_mailBox.Protocol == Pop3MailBox.eProtocol.MSGraph)
			{
				txtPop3Port.Text = "";
			}
			else if (_mailBox.Protocol != Pop3MailBox.eProtocol.EWS)
			{
				txtPop3Port.Text = _mailBox.Port.ToString();
			}
			// From here on, protocol and OAuth2 changes come from the user, so handlers read the
			// typed user name and apply the post-load EWS settings.
			onInit = false;
		}

		/// <summary>
		/// Sets every caption and tooltip from the resource strings. It uses no mailbox data, so
		/// InitMe can call it before storing the references.
		/// </summary>
		private void LocalizeForm()
		{
			this.Text = Resources.EditPop3MBTitle;
			grpPop3Mailbox.Text = Resources.grpPop3Mailbox;
			lblPop3DisplayName.Text = Resources.lblPop3DisplayName;
			lblPop3Host.Text = Resources.lblPop3Host;
			lblEwsUrl.Text = Resources.lblEwsUrl;
			lblPop3UserName.Text = Resources.lblPop3UserName;
			lblPop3Password.Text = Resources.lblPop3Password;
			lblPop3Port.Text = Resources.lblPop3Port;
			lblPop3SSL.Text = Resources.lblPop3SSL;
			btnPop3OK.Text = Resources.btnPop3OK;
			btnPop3Close.Text = Resources.btnPop3Close;
			btnTestPop3Connection.Text = Resources.btnTestPop3Connection;
			btnHelp.Text = Resources.btnHelpPOP3;
			lblPop3Protocol.Text = Resources.lblPop3Protocol;
			lblPop3KeepMsg.Text = Resources.lblPop3KeepMsg;
			lblImpersoantion.Text = Resources.lblImpersoantion;
			lblPop3ProcessFolder.Text = Resources.lblPop3ProcessFolder;
			lblImapMode.Text = Resources.lblImapMode;
			lblPollCycle.Text = Resources.lblPollCycle;
			lblPollMailBox.Text = Resources.lblPollMailBox;
			lblPollSubFolders.Text = Resources.lblPollSubFolders;
			lblEnableOAuth2.Text = Resources.lblEnableOAuth2;
			btnLoginUsingOAuth.Text = Resources.btnLoginUsingOAuth;
			lblLeaveMessagesUnread.Text = Resources.lblLeaveMessagesUnread;

			toolTip1.SetToolTip(this.txtPop3DisplayName, Resources.Hint_txtPop3DisplayName);
			toolTip1.SetToolTip(this.numPollCyle, Resources.Hint_numPollCyle);
			toolTip1.SetToolTip(this.txtPop3Host, Resources.Hint_txtPop3Host);
			toolTip1.SetToolTip(this.cboProtocol, Resources.Hint_cboProtocol);
			toolTip1.SetToolTip(this.chkPop3KeepMsg, Resources.Hint_chkPop3KeepMsg);
			toolTip1.SetToolTip(this.txtPop3ProcessedFolderName, Resources.Hint_txtPop3ProcessedFolderName);
			toolTip1.SetToolTip(this.txtPollMailBox, Resources.Hint_txtPollMailBox);
			toolTip1.SetToolTip(this.chkPollSubFolders, Resources.Hint_chkPollSubFolders);
			toolTip1.SetToolTip(this.cboImapMode, Resources.Hint_cboImapMode);
			toolTip1.SetToolTip(this.cboPop3SSL, Resources.Hint_cboPop3SSL);
			toolTip1.SetToolTip(this.txtPop3Port, Resources.Hint_txtPop3Port);
			toolTip1.SetToolTip(this.txtPop3UserName, Resources.Hint_txtPop3UserName);
			toolTip1.SetToolTip(this.txtPop3Password, Resources.Hint_txtPop3Password);
			toolTip1.SetToolTip(this.btnTestPop3Connection, Resources.Hint_btnTestPop3Connection);
			toolTip1.SetToolTip(this.chkEnableOAuth2, Resources.Hint_chkPop3EnableOAuth2);
			toolTip1.SetToolTip(this.btnLoginUsingOAuth, Resources.Hint_btnLoginUsingOAuth);			
			toolTip1.SetToolTip(this.chkLeaveMessagesUnread, Resources.Hint_chkLeaveMessagesUnread);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Save button handler. It builds a candidate from the controls and stops at the first
		/// validation error without changing anything. Otherwise it copies the candidate field by
		/// field onto _mailBox, so callers holding that reference see the edits, and closes with
		/// OK.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			var configuredPop3MailBox = GetConfig();
			if (!ValidateInput(configuredPop3MailBox))
				return;

			_mailBox.PollCycle = configuredPop3MailBox.PollCycle;

			_mailBox.DisplayName = configuredPop3MailBox.DisplayName;
			_mailBox.Host = configuredPop3MailBox.Host;
			_mailBox.Port = configuredPop3MailBox.Port;
			_mailBox.UserName = configuredPop3MailBox.UserName;
			_mailBox.Password = configuredPop3MailBox.Password;
			_mailBox.SSL = configuredPop3MailBox.SSL;
			_mailBox.Protocol = configuredPop3MailBox.Protocol;
			_mailBox.KeepOnServer = configuredPop3MailBox.KeepOnServer;
			_mailBox.EnableImpersonation = configuredPop3MailBox.EnableImpersonation;
			_mailBox.LeaveMessagesUnread = configuredPop3MailBox.LeaveMessagesUnread;
			
			_mailBox.EwsEnableNTLM = configuredPop3MailBox.EwsEnableNTLM;
			_mailBox.ProcessedFolderName = configuredPop3MailBox.ProcessedFolderName;
			_mailBox.ImapMode = configuredPop3MailBox.ImapMode;
			_mailBox.PollFolderName = configuredPop3MailBox.PollFolderName;
			_mailBox.PollSubFolders = configuredPop3MailBox.PollSubFolders;

			// GrantType, AuthorizationServer, AuthenticationMode and Thumbprint are not copied
			// here. SaveOAuthConfig already wrote them to _mailBox, and GetConfig only mirrored
			// them back.
			_mailBox.ClientId = configuredPop3MailBox.ClientId;
			_mailBox.TenantId = configuredPop3MailBox.TenantId;
			_mailBox.ClientSecret = configuredPop3MailBox.ClientSecret;
			_mailBox.EnableOAuth2 = configuredPop3MailBox.EnableOAuth2;
			_mailBox.RedirectUri = configuredPop3MailBox.RedirectUri;
			_mailBox.AuthCodeUrl = configuredPop3MailBox.AuthCodeUrl;
			_mailBox.TokenUrl = configuredPop3MailBox.TokenUrl;
			_mailBox.Scopes = configuredPop3MailBox.Scopes;
			_mailBox.ProxyServerAddress = configuredPop3MailBox.ProxyServerAddress;
			_mailBox.ProxyUserName = configuredPop3MailBox.ProxyUserName;
			_mailBox.ProxyPassword = configuredPop3MailBox.ProxyPassword;			

			// An Id of 0 means the mailbox is new. It gets one more than the largest id on the
			// connection (for example 5 when the largest is 4) and only then joins the list, so an
			// edited mailbox is never added twice.
			if (_mailBox.Id == 0)
			{
				_mailBox.Id = _configuration.GetMaxPop3MailboxId(_connection) + 1;

				_connection.Pop3MailboxList.Add(_mailBox);
			}
			
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Reports whether the password holds any of the five characters that XML escapes. The scan
		/// visits every character even after a match, and an empty string returns false.
		/// </summary>
		private bool pwdContainsXmlEntities(string password)
		{
			bool containsHtmlEntity = false;

			for (int i = 0; i <= password.Length - 1; i++)
			{
				if (password[i] == '<' ||
					password[i] == '>' ||
					password[i] == '&' ||
					password[i] == '\"' ||
					password[i] == '\'')
				{
					containsHtmlEntity = true;
				}
			}

			return containsHtmlEntity;
		}

		/// <summary>
		/// Escapes XML special characters in a single pass. For example, a&lt;b&amp;"c becomes
		/// a&amp;lt;b&amp;amp;&amp;quot;c. Null or empty input comes back unchanged.
		/// </summary>
		private static string ReplaceXmlEntity(string password)
		{
			if (string.IsNullOrEmpty(password))
				return password;
			
			var xmlEntityReplacements = new Dictionary<string, string>
			{
				{ "&", "&amp;" },
				{ "\'", "&apos;" },
				{ "<", "&lt;" },
				{ ">", "&gt;" },
				{ "\"", "&quot;" }
			};

			// Builds the alternation &|'|<|>|" from the keys. Regex.Replace scans the original
			// input only once, so the & inside an inserted entity is never escaped again.
			var regexUnescape = new Regex(string.Join("|", xmlEntityReplacements.Keys.Select(k => k.ToString()).ToArray()));

			return regexUnescape.Replace(password, m => xmlEntityReplacements[m.Value]);
		}

		/// <summary>
		/// Produces a detached Pop3MailBox from the current control values. OAuth, proxy and
		/// client-secret settings come from _mailBox, because only the OAuth login dialog edits
		/// them. Both saving and testing start here.
		/// </summary>
		private Pop3MailBox GetConfig()
		{
			var pop3MailBox = new Pop3MailBox();
			pop3MailBox.DisplayName = txtPop3DisplayName.Text;
			pop3MailBox.Host = txtPop3Host.Text;
			int port;
			// An empty, non-numeric or out-of-range entry leaves port at 0. ValidateInput rejects
			// that for POP3 and IMAP, while EWS and MS Graph ignore the port.
			Int32.TryParse(txtPop3Port.Text, out port);
			pop3MailBox.Port = port;
			pop3MailBox.UserName = txtPop3UserName.Text;
			// Modified is true only after the user edits the box. An untouched field keeps the
			// stored password value as it is, and an edited one is XML-escaped before SetPassword
			// stores it.
			if (txtPop3Password.Modified)
			{
				var password = txtPop3Password.Text;
				string newPwd = password; 
				if (pwdContainsXmlEntities(password))
				{
					newPwd = ReplaceXmlEntity(password);
				}
				pop3MailBox.SetPassword(newPwd);
			}
			else
				pop3MailBox.Password = _mailBox.Password;
			// A missing selection gives an empty key, so Enum.Parse throws. Both combos must
			// therefore have a selection whenever GetConfig runs, including from
			// cboImapMode_SelectedIndexChanged.
			pop3MailBox.SSL = (Pop3MailBox.eUseSSL)Enum.Parse(typeof(Pop3MailBox.eUseSSL), GetComboValue(cboPop3SSL.SelectedItem));
			pop3MailBox.Protocol = (Pop3MailBox.eProtocol)Enum.Parse(typeof(Pop3MailBox.eProtocol), GetComboValue(cboProtocol.SelectedItem));
			pop3MailBox.KeepOnServer = chkPop3KeepMsg.Checked;
			pop3MailBox.EnableImpersonation = chkPop3Impersonation.Checked;
			pop3MailBox.LeaveMessagesUnread = chkLeaveMessagesUnread.Checked;
			pop3MailBox.EwsEnableNTLM = chkEwsEnableNTLM.Checked;
			pop3MailBox.ProcessedFolderName = txtPop3ProcessedFolderName.Text;
			pop3MailBox.PollFolderName = txtPollMailBox.Text;
			pop3MailBox.PollSubFolders = chkPollSubFolders.Checked;
            pop3MailBox.AuthorizationServer = _mailBox.AuthorizationServer;
            pop3MailBox.GrantType = _mailBox.GrantType;
            pop3MailBox.TenantId = _mailBox.TenantId;
            pop3MailBox.ClientId = _mailBox.ClientId;
            pop3MailBox.ClientSecret = _mailBox.ClientSecret;
            pop3MailBox.AuthenticationMode = _mailBox.AuthenticationMode;
		    pop3MailBox.Thumbprint = _mailBox.Thumbprint;
            pop3MailBox.RedirectUri = _mailBox.RedirectUri;
            pop3MailBox.AuthCodeUrl = _mailBox.AuthCodeUrl;
            pop3MailBox.TokenUrl = _mailBox.TokenUrl;
            pop3MailBox.Scopes = _mailBox.Scopes;
            pop3MailBox.ProxyServerAddress = _mailBox.ProxyServerAddress;
            pop3MailBox.ProxyUserName = _mailBox.ProxyUserName;
            pop3MailBox.ProxyPassword = _mailBox.ProxyPassword;
            // The passive input id carries over only for OAuth2. Without OAuth2 the new object
            // keeps its own default.
            pop3MailBox.EnableOAuth2 = chkEnableOAuth2.Checked ? true : false;
			if (pop3MailBox.EnableOAuth2)
			{
				pop3MailBox.PassiveInputId = _mailBox.PassiveInputId;
			}

			// The IMAP mode is optional here. With no selection the candidate keeps Pop3MailBox's
			// default mode.
			var imapMode = GetComboValue(cboImapMode.SelectedItem);
			if (!String.IsNullOrEmpty(imapMode))
			{
				pop3MailBox.ImapMode = (Pop3MailBox.eIMAPMode)Enum.Parse(typeof(Pop3MailBox.eIMAPMode), imapMode);
			}

			pop3MailBox.PollCycle = (int)numPollCyle.Value;
			return pop3MailBox;
		}

		/// <summary>
		/// Returns the enum-name key of a ComboItem, or an empty string when nothing is selected.
		/// </summary>
		protected string GetComboValue(object selectedItem)
		{
			if (selectedItem == null)
				return string.Empty;
			return ((ComboItem)selectedItem).Key;
		}

		/// <summary>
		/// Selects the first item whose key equals the given enum name. If none matches, the
		/// current selection stays as it is.
		/// </summary>
		protected void SelectComboValue(ComboBox cbo, string key)
		{
			foreach (ComboItem item in cbo.Items)
			{
				if (item.Key == key)
				{
					cbo.SelectedItem = item;
					break;
				}
			}
		}

		/// <summary>
		/// Checks the candidate in a fixed order and stops at the first failure. Each failure shows
		/// a message and, for most checks, focuses the field to correct. It returns true only when
		/// every check passes.
		/// </summary>
		private bool ValidateInput(Pop3MailBox mailBox)
		{
			if (String.IsNullOrEmpty(mailBox.DisplayName))
			{
				MessageBox.Show(Resources.MessagePOP3DisplayNameEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtPop3DisplayName.Focus();
				return false;
			}
			if (!IsDisplayNameUnique(mailBox.DisplayName))
			{
				MessageBox.Show(Resources.MessagePOP3DisplayNameNotUnique, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtPop3DisplayName.Focus();
				return false;
			}
            // MS Graph is exempt because its host box is cleared and disabled.
            if (mailBox.Protocol != Pop3MailBox.eProtocol.MSGraph && string.IsNullOrEmpty(mailBox.Host))
			{
				MessageBox.Show(Resources.MessagePOP3HostEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtPop3Host.Focus();
				return false;
			}
            // Only POP3 and IMAP use the port. A value of 0, which also comes from an empty or
            // unparsable entry, or anything above 65535 is refused.
            if (mailBox.Protocol == Pop3MailBox.eProtocol.POP3 ||
                mailBox.Protocol == Pop3MailBox.eProtocol.IMAP)
			{
				if (mailBox.Port == 0 || mailBox.Port > 65535)
				{
					MessageBox.Show(Resources.MessagePOP3InvalidPort, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtPop3Port.Focus();
					return false;
				}
			}
			// don't allow more than two domains for exchange
			if (mailBox.Protocol == Pop3MailBox.eProtocol.EWS &&
					mailBox.UserName.Split('\\').Length - 1 > 2)
			{
				// For example, a\b\c\d has three backslashes, splits into four parts and is
				// rejected, while a\b\c has two and passes.
				MessageBox.Show(Resources.ErrorUserNameInvalid, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
				return false;
			}
			
			// Compares against mailboxes on every connection, not just this one. That is why the
			// display-name check above is separate and runs first.
			if (!IsMailBoxUnique(mailBox))
			{
				MessageBox.Show(Resources.MessagePOP3MailboxNotUnique, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtPop3DisplayName.Focus();
				return false;
			}
			// Reads the text box directly. An empty folder name is allowed, and any character
			// outside the space-to-0x7F range fails.
			if (txtPop3ProcessedFolderName.Text.Length > 0 && !_regExProcessedFolder.IsMatch(txtPop3ProcessedFolderName.Text))
			{
				MessageBox.Show(Resources.MessagePOP3MailboxErrorProcessFolderName, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			// Multi-instance IMAP may only poll Inbox, compared without regard to case, so "INBOX"
			// passes.
			if (mailBox.Protocol == Pop3MailBox.eProtocol.IMAP &&
				mailBox.ImapMode == Pop3MailBox.eIMAPMode.MultiInstance &&
				!mailBox.PollFolderName.Equals("Inbox", StringComparison.InvariantCultureIgnoreCase))
			{
				MessageBox.Show(Resources.MessagePOP3MailboxErrorMultiInstanceFolderName, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
				txtPollMailBox.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Two mailboxes clash when their connections' service URLs match after NormalizeUrl
		/// (ignoring case), both user names are non-empty and equal, and their poll folders are
		/// equal. User names and folders are compared with case. The edited instance is skipped by
		/// reference.
		/// </summary>
		private bool IsMailBoxUnique(Pop3MailBox mailBox)
		{
			foreach (var connection in _configuration.Connections)
			{
				foreach (var box in connection.Pop3MailboxList)
				{
					if (_mailBox != box)
					{
						if (String.Compare(NormalizeUrl(_connection.TwsUrl), NormalizeUrl(connection.TwsUrl), StringComparison.InvariantCultureIgnoreCase) == 0 &&
							!String.IsNullOrEmpty(box.UserName) &&
							!String.IsNullOrEmpty(mailBox.UserName) &&
							box.UserName == mailBox.UserName)
						{
							if (box.PollFolderName == mailBox.PollFolderName)
							{
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Appends one trailing slash when it is missing, so "x" and "x/" compare equal. It expects
		/// a non-null URL.
		/// </summary>
		private string NormalizeUrl(string url)
		{
			if (!url.EndsWith("/"))
				url += "/";

			return url;
		}

		/// <summary>
		/// Display names only need to be unique within the owning connection, and the comparison is
		/// exact, including case.
		/// </summary>
		private bool IsDisplayNameUnique(string displayName)
		{
			foreach (var box in _connection.Pop3MailboxList)
			{
				if (_mailBox != box)
				{
					if (box.DisplayName == displayName)
					{
						return false;
					}
				}
			}

			return true;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Field population waits for Load so that the handlers fired by InitForm find a fully
		/// built form.
		/// </summary>
		private void frmEditDestMapping_Load(object sender, EventArgs e)
		{
			InitForm();
		}

		private void txtPop3Port_TextChanged(object sender, EventArgs e)
		{
			string newPort = txtPop3Port.Text;
			foreach(char c in txtPop3Port.Text)
			{
				if (!char.IsDigit(c))
					newPort = txtPop3Port.Text.Replace(c.ToString(), "");
			}
			txtPop3Port.Text = newPort;
		}

		private void txtPop3Port_KeyPress(object sender, KeyPressEventArgs e)
		{
			//only numbers and backspace
			if (!Char.IsNumber(e.KeyChar))
			{
				if (e.KeyChar.Equals(Convert.ToChar(Keys.Back)))
				{
					e.Handled = false;
				}
				else
					e.Handled = true;
			}
		}

		private void btnTestPop3Connection_Click(object sender, EventArgs e)
		{
			TestMailbox();
		}

		/// <summary>
		/// Tests the current, unsaved control values through the connection's web service. It
		/// repeats some of ValidateInput's rules as exceptions, builds the request with credentials
		/// that depend on the authentication route, and reports the outcome. Every exception ends
		/// in the catch block, which shows ErrorDialog.
		/// </summary>
		private void TestMailbox()
		{
			var configuredMailBox = GetConfig();
			try
			{
				// The same more-than-two-backslashes rule that ValidateInput applies to EWS user
				// names.
				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.EWS &&
						configuredMailBox.UserName.Split('\\').Length - 1 > 2)
				{
					throw new Exception(Resources.ErrorUserNameInvalid);
				}
				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.IMAP &&
						configuredMailBox.ImapMode == Pop3MailBox.eIMAPMode.MultiInstance &&
						!configuredMailBox.PollFolderName.Equals("Inbox", StringComparison.InvariantCultureIgnoreCase))
				{
					throw new Exception(Resources.MessagePOP3MailboxErrorMultiInstanceFolderName);
				}

				// Delegated OAuth2 logins take a plain user name, so any backslash is refused.
				// Only the client-credentials grant may use a domain-style name.
				if (configuredMailBox.EnableOAuth2 && configuredMailBox.GrantType != frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS && configuredMailBox.UserName.Contains(@"\"))
				{
					throw new Exception(Resources.ErrorUserNameInvalid);
				}

				Cursor = Cursors.WaitCursor;

				MbMailServerType mailServer = new MbMailServerType();
				mailServer.Host = configuredMailBox.Host;
				mailServer.Port = configuredMailBox.Port.ToString();
				mailServer.ClientId = _mailBox.ClientId;
				mailServer.TenantId = _mailBox.TenantId;
				// Maps between enums by member name. A name that does not exist in the Mb type
				// makes Enum.Parse throw, and the catch block reports it.
				mailServer.Protocol = (MbMailServerTypeProtocol)Enum.Parse(typeof(MbMailServerTypeProtocol), configuredMailBox.Protocol.ToString());
				mailServer.Tsl = (MbMailServerTypeTsl)Enum.Parse(typeof(MbMailServerTypeTsl), configuredMailBox.SSL.ToString());

				// IMAP and EWS send the folder options and impersonation. The processed folder is
				// sent only when messages stay on the server.
				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.IMAP
					|| configuredMailBox.Protocol == Pop3MailBox.eProtocol.EWS)
				{
					mailServer.Mode = (MbMailServerTypeMode)Enum.Parse(typeof(MbMailServerTypeMode), configuredMailBox.ImapMode.ToString());
					mailServer.KeepOnServer = configuredMailBox.KeepOnServer;
					mailServer.EnableImpersonation = configuredMailBox.EnableImpersonation;
					mailServer.PollFolder = configuredMailBox.PollFolderName;
					if (mailServer.KeepOnServer)
					{
						mailServer.ProcessedFolder = configuredMailBox.ProcessedFolderName;
					}
				}

				// MS Graph sends the same folder options as IMAP and EWS but never impersonation.
				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph)
				{
					mailServer.Mode = (MbMailServerTypeMode)Enum.Parse(typeof(MbMailServerTypeMode), configuredMailBox.ImapMode.ToString());
					mailServer.KeepOnServer = configuredMailBox.KeepOnServer;
					mailServer.PollFolder = configuredMailBox.PollFolderName;
					if (mailServer.KeepOnServer)
					{
						mailServer.ProcessedFolder = configuredMailBox.ProcessedFolderName;
					}
				}

				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.EWS)
				{
					mailServer.EwsEnableNTLM = configuredMailBox.EwsEnableNTLM;
				}
				// Only MS Graph and EWS carry the leave-unread flag, matching the controls that
				// enable that checkbox.
				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph ||
						 configuredMailBox.Protocol == Pop3MailBox.eProtocol.EWS)
				{
					mailServer.LeaveMessagesUnread = configuredMailBox.LeaveMessagesUnread;
				}

				albinService service = new albinService();
				service.Url = _connection.TwsUrl;
				// Service credentials come from the connection's stored password after
				// ConfigInfo.DecryptPassword, not from the mailbox being tested.
				service.credentials = InternalLicense.GetAlbinLicenselement("input-test", "process", ConfigInfo.DecryptPassword(_connection.McPassword));
				InputSettingsType inputSettings = new InputSettingsType();
				inputSettings.general = new InputSettingsTypeGeneral();
				inputSettings.general.DisplayName = configuredMailBox.DisplayName;
				inputSettings.general.IdlePollCycle = configuredMailBox.PollCycle.ToString();
				inputSettings.general.EnableOAuth2 = configuredMailBox.EnableOAuth2;
				// EnableOAuth2Specified tells the serializer to emit EnableOAuth2 even when it is
				// false.
				inputSettings.general.EnableOAuth2Specified = true;
				inputSettings.specific = new SpecificSettingsType();
				inputSettings.specific.Item = mailServer;

				string[] encryptedCredsArray;
				// Three credential routes are possible. MS Graph with client credentials uses the
				// password plus the client secret when one is stored. Other OAuth2 mailboxes send
				// a cached access token. Everything else sends the plain password.
				if (configuredMailBox.EnableOAuth2)
				{
					if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph &&
							_mailBox.GrantType == frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS)
					{
						// This route authenticates with the password and secret, so the request is
						// sent as non-OAuth2 even though the mailbox has OAuth2 on.
						inputSettings.general.EnableOAuth2 = false;
						if (string.IsNullOrEmpty(_mailBox.ClientSecret))
						{
							encryptedCredsArray = InternalLicense.GetAlbinLicenseElement("1", configuredMailBox.UserName, configuredMailBox.GetPassword()).Text;
						}
						else
						{
							encryptedCredsArray = InternalLicense.GetAlbinLicenseElement("1", configuredMailBox.UserName, configuredMailBox.GetPassword(), configuredMailBox.GetClientSecret()).Text;
						}
					}
					else
					{
						var clientId = _mailBox.ClientId;
						// The cache key must be built from the same user, client id and protocol
						// name as the login that stored the token. A different user name in the
						// box means no token is found.
						var cachedTokenInfo = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(configuredMailBox.UserName, clientId, configuredMailBox.Protocol.ToString()));
						if (cachedTokenInfo == null || cachedTokenInfo.Item1 == null )
						{
							btnTestPop3Connection.Enabled = false;
							throw new Exception(string.Format(Resources.ErrorMessageAccessTokenUnAvailable, configuredMailBox.UserName));
						}
						else
						{
							if (string.IsNullOrEmpty(cachedTokenInfo.Item1.AccessToken))
							{
								throw new Exception(string.Format(Resources.ErrorMessageAccessTokenUnAvailable, configuredMailBox.UserName));
							}
							if (!OAuth2TokenManager.ValidateTokenExpiration(cachedTokenInfo.Item1.ExpiresOn))
							{
								btnTestPop3Connection.Enabled = false;
								throw new Exception(string.Format(Resources.ErrorMessageAccessTokenExpired, configuredMailBox.UserName));
							}
						}
						// Reuses the mailbox's id when it has one. Otherwise it takes the next
						// value of the shared static counter, for example "1" for the first such
						// test in the process and "2" for the next.
						inputSettings.general.PassiveInputId = string.IsNullOrEmpty(configuredMailBox.PassiveInputId) ? Convert.ToString(_PassiveInputIdCounter++) : configuredMailBox.PassiveInputId;
						encryptedCredsArray = InternalLicense.GetAlbinLicenseElement("1", configuredMailBox.UserName, new GaltarixSecureString(cachedTokenInfo.Item1.AccessToken)).Text;
					}
				}
				else
				{
					encryptedCredsArray = InternalLicense.GetAlbinLicenseElement("1", configuredMailBox.UserName, (configuredMailBox.GetPassword())).Text;
				}

				// The credential element is an array of strings, and the request carries them
				// joined in order with no separator.
				StringBuilder strBuilder = new StringBuilder();
				foreach (var encItem in encryptedCredsArray)
				{
					strBuilder.Append(encItem);
				}

				inputSettings.general.credentials = strBuilder.ToString();
				// Logs the full request before sending.
				LogRegistry.GetLoggerInstance().DumpSerializable(this.GetType(), inputSettings, typeof(InputSettingsType), "request");
				inputtestres InputTestResult = service.InputTest(inputSettings);

				// A status of OK with a non-empty ErrorString still counts as connected. The
				// success text plus the server's remark is shown as a warning rather than an
				// error.
				if (InputTestResult.status != null && InputTestResult.status.Status == MbStatusTypeStatus.OK)
				{
					if (!string.IsNullOrEmpty(InputTestResult.status.ErrorString))
					{
						string MessagePOP3MailboxTestError;

						if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph)
						{
							MessagePOP3MailboxTestError = Resources.MessageMSGraphTestOK;
						}
						else
						{
							MessagePOP3MailboxTestError = string.Format(Resources.MessagePOP3MailboxTestOK, configuredMailBox.Protocol.ToString(), configuredMailBox.Host);
						}

						MessagePOP3MailboxTestError = MessagePOP3MailboxTestError + "\n" + InputTestResult.status.ErrorString;

						MessageBox.Show(
							MessagePOP3MailboxTestError,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK,
							MessageBoxIcon.Warning);
					}
					else
					{
						string MessagePOP3MailboxTestOK;

						if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph)
						{
							MessagePOP3MailboxTestOK = Resources.MessageMSGraphTestOK;
						}
						else
						{
							MessagePOP3MailboxTestOK = string.Format(Resources.MessagePOP3MailboxTestOK, configuredMailBox.Protocol.ToString(), configuredMailBox.Host);
						}

						MessageBox.Show(
							MessagePOP3MailboxTestOK,
							BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
							MessageBoxButtons.OK,
							MessageBoxIcon.Information);
					}
				}
				else if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph &&
						 _mailBox.GrantType == frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS)
				{
					// Client-credentials MS Graph failures get an error box with the server's text
					// instead of the exception path below.
					MessageBox.Show($"{Resources.MessageMSGraphTestError}\r\n\r\n{InputTestResult.status.ErrorString}",
						BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				else
				{
					// Turning a failed status into an exception routes it through the shared
					// catch-block reporting.
					if (InputTestResult != null && InputTestResult.status != null)
					{
						throw new Exception(InputTestResult.status.ErrorString);
					}
					else
					{
						throw new Exception(Resources.MessageErrorNoServerStatus);
					}
				}
			}
			catch (Exception ex)
			{
				// The header names the protocol and host, except for MS Graph, which has no host.
				// The cursor is reset before the modal dialog so it does not show the wait cursor.
				string MessagePOP3MailboxTestError;

				if (configuredMailBox.Protocol == Pop3MailBox.eProtocol.MSGraph)
				{
					MessagePOP3MailboxTestError = Resources.MessageMSGraphTestError;
				}
				else
				{
					MessagePOP3MailboxTestError = string.Format(Resources.MessagePOP3MailboxTestError, configuredMailBox.Protocol.ToString(), configuredMailBox.Host);
				}

				Cursor = Cursors.Arrow;
				ErrorDialog.Show(
						MessagePOP3MailboxTestError,
						ex, _logger);
			}
			finally
			{
				// Runs after both success and failure, so the wait cursor never outlives the test.
				Cursor = Cursors.Arrow;
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			ShowHelp();
		}

		/// <summary>
		/// The AEFI brand opens the web page Connections\c_pop3mailboxsettingswindow.html under its
		/// web help path. Other brands go through ConfigInfo.HtmlHelp with the window handle.
		/// </summary>
		private void ShowHelp()
		{
			if (BrandProviderRegistry.Instance() is AEFIBrandProvider)
			{
				var helpfile = string.Format("{0}\\{1}{2}", BrandProviderRegistry.Instance().GetWebHelpPath(), "Connections\\", "c_pop3mailboxsettingswindow.html");
				WebHelp.Instance.ShowHelp(helpfile);
			}
			else
			{
				ConfigInfo.HtmlHelp(this.Handle, BrandProviderRegistry.Instance().GetHelpPath(), 15, 6);
			}
		}

		private void frmEditPop3MB_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			ShowHelp();
		}

		/// <summary>
		/// Casts the selected item directly, so it expects a protocol to be selected.
		/// </summary>
		private Pop3MailBox.eProtocol GetSelectedProtocol()
		{
			return (Pop3MailBox.eProtocol)Enum.Parse(typeof(Pop3MailBox.eProtocol), ((ComboItem)cboProtocol.SelectedItem).Key);
		}

		/// <summary>
		/// Reconfigures the dependent controls for the chosen protocol in stages. Later stages
		/// override earlier ones, so their order matters. During InitForm it runs with onInit true,
		/// and InitForm then corrects the port and SSL fields.
		/// </summary>
		private void cboProtocol_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboItem o = (ComboItem)cboProtocol.SelectedItem;
			if (o != null)
			{
				var protocol = (Pop3MailBox.eProtocol)Enum.Parse(typeof(Pop3MailBox.eProtocol), o.Key);
				// OAuth2 starts out locked for every protocol. SetupOAuth2Controls unlocks it for
				// POP3 and IMAP.
				lblEnableOAuth2.Enabled = chkEnableOAuth2.Enabled = false;

				if (protocol == Pop3MailBox.eProtocol.EWS)
				{
					cboImapMode.Enabled = true;
					cboPop3SSL.Enabled = false;
					txtPop3Port.Enabled = false;
					txtPop3Port.Text = "";
					lblEwsUrl.Visible = true;
					lblPop3Host.Visible = false;
					toolTip1.SetToolTip(txtPop3Host, Resources.Hint_txtEwsUrl);
					lblImpersoantion.Enabled = true;
					chkPop3Impersonation.Enabled = true;
					chkEwsEnableNTLM.Enabled = true;
					chkPollSubFolders.Enabled = true;
				}
				else
				{
					cboImapMode.Enabled = true;
					cboPop3SSL.Enabled = true;
					txtPop3Port.Enabled = true;
					lblEwsUrl.Visible = false;
					lblPop3Host.Visible = true;
					toolTip1.SetToolTip(txtPop3Host, Resources.Hint_txtPop3Host);
					lblImpersoantion.Enabled = false;
					chkPop3Impersonation.Enabled = false;
					chkPop3Impersonation.Checked = false;
					chkEwsEnableNTLM.Enabled = false;
				}
				// POP3 has no folders. The keep, processed-folder, poll-folder and impersonation
				// fields are reset, and Inbox is filled in as the poll folder.
				if (protocol == Pop3MailBox.eProtocol.POP3)
				{
					btnPop3OK.Enabled = true;
					chkPop3KeepMsg.Checked = false;
					txtPop3ProcessedFolderName.Text = "";
					txtPollMailBox.Text = "Inbox";
					lblImpersoantion.Enabled = false;
					chkPop3Impersonation.Enabled = false;
					chkPop3Impersonation.Checked = false;
					chkPollSubFolders.Enabled = false;

				}
				// MS Graph needs no host, port or SSL. The host label swaps for the URL label, and
				// the host box is cleared and locked.
				if (protocol == Pop3MailBox.eProtocol.MSGraph)
				{
					lblPop3SSL.Enabled = cboPop3SSL.Enabled = false;
					lblPop3Port.Enabled = txtPop3Port.Enabled = false;
					txtPop3Port.Text = "";
					lblEwsUrl.Visible = true;
					lblPop3Host.Visible = false;
					lblPop3Host.Enabled = txtPop3Host.Enabled = false;
					txtPop3Host.Text = "";
					chkPollSubFolders.Enabled = true;
				}
				else
				{
					lblPop3Host.Enabled = txtPop3Host.Enabled = true;
				}
				if (protocol == Pop3MailBox.eProtocol.MSGraph || protocol == Pop3MailBox.eProtocol.EWS)
				{
					chkLeaveMessagesUnread.Enabled = true;
				}
				else
				{
					chkLeaveMessagesUnread.Enabled = false;
				}

				// Disabling the panel disables every folder and mode control inside it, so POP3
				// gets none of them.
				panelPop3Imap.Enabled = protocol == Pop3MailBox.eProtocol.IMAP || protocol == Pop3MailBox.eProtocol.EWS|| protocol == Pop3MailBox.eProtocol.MSGraph;
				if (protocol == Pop3MailBox.eProtocol.IMAP)
				{
					// Index 0 is Single Instance. Selecting it fires
					// cboImapMode_SelectedIndexChanged.
					if (cboImapMode.SelectedIndex < 0)
					{
						cboImapMode.SelectedIndex = 0;
					}
					setEnabledPollSubFolders();
				}

				// With keep-on-server on, IMAP needs a processed folder name before Save and Test
				// are allowed. Other protocols allow both at once.
				if (chkPop3KeepMsg.Checked)
				{
					if (GetSelectedProtocol() == Pop3MailBox.eProtocol.IMAP)
					{
						btnPop3OK.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
						btnTestPop3Connection.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
					}
					else
					{
						btnPop3OK.Enabled = true;
						btnTestPop3Connection.Enabled = true;
					}
				}

				// Restores the stored OAuth2 choice. When the value changes,
				// chkEnableOAuth2_CheckedChanged runs SetupOAuth2Controls.
				chkEnableOAuth2.Checked = _mailBox.EnableOAuth2;
				if (protocol == Pop3MailBox.eProtocol.EWS)
				{
					// EWS never uses OAuth2 here. The box is cleared and locked, and the password
					// and login controls return to password mode.
					lblEnableOAuth2.Enabled = chkEnableOAuth2.Enabled = chkEnableOAuth2.Checked = false;
					lblPop3Password.Enabled = txtPop3Password.Enabled = true;
					btnLoginUsingOAuth.Visible = false;
					if(cboPop3SSL.Enabled != true)
					{
						cboPop3SSL.Enabled = true;
					}
					if (txtPop3Port.Enabled != true)
					{
						txtPop3Port.Enabled = true;
					}
					if (string.IsNullOrEmpty(txtPop3Host.Text))
					{
						txtPop3Host.Text = _ewsUrlFormat;
						txtPop3Host.SelectionStart = txtPop3Host.Text.IndexOf('<');
						txtPop3Host.SelectionLength = txtPop3Host.Text.LastIndexOf('>') + 1 - txtPop3Host.Text.IndexOf('<');
						txtPop3Host.Focus();
					}
				}
				
				// Runs for every protocol. For EWS it only re-enables the test button.
				SetupOAuth2Controls();
				// After load, EWS settings are applied again because SetupOAuth2Controls may have
				// changed them. Port and SSL end up cleared and locked, matching InitForm's EWS
				// branch.
				if (!onInit)
				{
					SetupOAuth2Controls();
					if (protocol == Pop3MailBox.eProtocol.EWS)
					{
						lblEnableOAuth2.Enabled = chkEnableOAuth2.Enabled = chkEnableOAuth2.Checked = false;
						lblPop3Password.Enabled = txtPop3Password.Enabled = true;
						btnLoginUsingOAuth.Visible = false;
						txtPop3Port.Text = string.Empty;
						lblPop3SSL.Enabled = cboPop3SSL.Enabled = lblPop3Port.Enabled = txtPop3Port.Enabled = false;
						if (string.IsNullOrEmpty(txtPop3Host.Text))
						{
							txtPop3Host.Text = _ewsUrlFormat;
							txtPop3Host.SelectionStart = txtPop3Host.Text.IndexOf('<');
							txtPop3Host.SelectionLength = txtPop3Host.Text.LastIndexOf('>') + 1 - txtPop3Host.Text.IndexOf('<');
							txtPop3Host.Focus();
						}
					}
				}
			}
		}

		/// <summary>
		/// Only keep-on-server needs a processed folder, so the box is enabled just when the box is
		/// ticked. Unticking clears the folder name and releases the Save and Test gating.
		/// </summary>
		private void chkPop3KeepMsg_CheckedChanged(object sender, EventArgs e)
		{
			txtPop3ProcessedFolderName.Enabled = chkPop3KeepMsg.Checked;
			if (!chkPop3KeepMsg.Checked)
			{
				btnPop3OK.Enabled = true;
				btnTestPop3Connection.Enabled = true;
				txtPop3ProcessedFolderName.Text = "";
			}
			else
			{
				if (GetSelectedProtocol() == Pop3MailBox.eProtocol.IMAP)
				{
					btnPop3OK.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
					btnTestPop3Connection.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
				}
				else
				{
					btnPop3OK.Enabled = true;
					btnTestPop3Connection.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Re-evaluates the IMAP gating on each edit, so typing the first character of a folder
		/// name enables Save and Test.
		/// </summary>
		private void txtPop3ProcessedFolderName_TextChanged(object sender, EventArgs e)
		{
			if (chkPop3KeepMsg.Checked)
			{
				if (GetSelectedProtocol() == Pop3MailBox.eProtocol.IMAP)
				{
					btnPop3OK.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
					btnTestPop3Connection.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
				}
				else
				{
					btnPop3OK.Enabled = true;
					btnTestPop3Connection.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Lets through backspace (8) and codes from space to 127 and suppresses all other keys.
		/// ValidateInput checks the same range again with the regex.
		/// </summary>
		private void txtPop3ProcessedFolderName_KeyPress(object sender, KeyPressEventArgs e)
		{
			char ch = e.KeyChar;

			// Allow all valid characters including backspaces
			if ((ch == 8) || ((e.KeyChar >= ' ') && (e.KeyChar <= 127)))
			{
				// do nothing.
			}
			else
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Applies the same button gating and folder clearing as the keep-on-server box, but driven
		/// by the impersonation box.
		/// </summary>
		private void chkPop3Impersonation_CheckedChanged(object sender, EventArgs e)
		{
			if (!chkPop3Impersonation.Checked)
			{
				btnPop3OK.Enabled = true;
				btnTestPop3Connection.Enabled = true;
				txtPop3ProcessedFolderName.Text = "";
			}
			else
			{
				if (GetSelectedProtocol() == Pop3MailBox.eProtocol.IMAP)
				{
					btnPop3OK.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
					btnTestPop3Connection.Enabled = !String.IsNullOrEmpty(txtPop3ProcessedFolderName.Text);
				}
				else
				{
					btnPop3OK.Enabled = true;
					btnTestPop3Connection.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Multi-instance IMAP cannot poll subfolders, so the box is cleared and locked. Single
		/// instance unlocks it without ticking it.
		/// </summary>
		private void setEnabledPollSubFolders()
		{
			ComboItem o = (ComboItem)cboImapMode.SelectedItem;
			if (o != null)
			{
				Pop3MailBox.eIMAPMode imapMode = (Pop3MailBox.eIMAPMode)Enum.Parse(typeof(Pop3MailBox.eIMAPMode), o.Key);
				if (imapMode == Pop3MailBox.eIMAPMode.MultiInstance)
				{
					chkPollSubFolders.Checked = false;
					chkPollSubFolders.Enabled = false;
				}
				else
				{
					chkPollSubFolders.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Reads the protocol through GetConfig, which parses the SSL and protocol combos, so both
		/// need a selection at this point.
		/// </summary>
		private void cboImapMode_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (GetConfig().Protocol == Pop3MailBox.eProtocol.IMAP)
			{
				setEnabledPollSubFolders();
			}
		}

		/// <summary>
		/// Sets the OAuth2, password, port, SSL and test-button state for POP3, IMAP and MS Graph.
		/// EWS only gets the test button enabled. It returns as soon as it knows whether a usable
		/// cached token exists.
		/// </summary>
		private void SetupOAuth2Controls()
		{
			btnTestPop3Connection.Enabled = true;
			var protocol = GetSelectedProtocol();
			var userName = string.Empty;

			if (protocol == Pop3MailBox.eProtocol.IMAP ||
				 protocol == Pop3MailBox.eProtocol.POP3 ||
				 protocol == Pop3MailBox.eProtocol.MSGraph)
			{

				// MS Graph is always OAuth2, so the box is forced on and locked. If the value
				// changes, the CheckedChanged handler runs this method again before the outer call
				// continues.
				if (protocol == Pop3MailBox.eProtocol.MSGraph)
				{
					chkEnableOAuth2.Checked = true;
					lblEnableOAuth2.Enabled = chkEnableOAuth2.Enabled = false;
					// The OAuth2 branch below switches the password and test controls off again.
					// InitForm and btnLoginUsingOAuth_Click re-enable them for this grant type.
					if (_mailBox.GrantType == frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS)
					{
						txtPop3Password.Enabled = btnTestPop3Connection.Enabled = true;
					}
				}
				else
				{
					lblEnableOAuth2.Enabled = chkEnableOAuth2.Enabled = true;
				}
				// Before load finishes, the text box may not yet reflect the stored user, so the
				// stored name is used for the token lookup.
				if (onInit)
				{
					userName = _mailBox.UserName;
				}
				else
				{
					userName = txtPop3UserName.Text.Trim();
				}

				// OAuth2 mode hides the password, shows the login button and keeps Test off until
				// a live token is found.
				if (chkEnableOAuth2.Checked)
				{

					{
						lblImapMode.Enabled = cboImapMode.Enabled = true;
						SelectComboValue(cboImapMode, _mailBox.ImapMode.ToString());
					}
					lblPop3Password.Enabled = txtPop3Password.Enabled = false;
					btnLoginUsingOAuth.Visible = true;
					btnTestPop3Connection.Enabled = false;

					
					if (protocol == Pop3MailBox.eProtocol.MSGraph)
					{
						txtPop3Port.Text = string.Empty;
						lblPop3Port.Enabled = txtPop3Port.Enabled = false;
						
					}
					else
					{
						// Replaces any typed port with a default: 993 for IMAP and 995 for POP3.
						txtPop3Port.Text = protocol == Pop3MailBox.eProtocol.IMAP ? "993" : "995";
						lblPop3Port.Enabled = txtPop3Port.Enabled = true;
						
					}

					// The combo is enabled only long enough to select YES and then locked, so
					// OAuth2 always uses SSL.
					lblPop3SSL.Enabled = cboPop3SSL.Enabled = true;
					SelectComboValue(cboPop3SSL, Pop3MailBox.eUseSSL.YES.ToString());
					lblPop3SSL.Enabled = cboPop3SSL.Enabled = false;

					var clientId = _mailBox.ClientId;					
					// The lookup uses the stored client id with the current user and protocol, so
					// the token must come from a login with those values.
					var tokenInfoResult = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(userName, clientId, protocol.ToString()));
				  
					if (tokenInfoResult == null)
					{
						_logger.Info($"GetCachedTokenInfo, no existing cached token entries found for the user '{userName}'");
						btnTestPop3Connection.Enabled = false;
						return;
					}

					// A cache entry without token info leaves Test disabled, because of the
					// earlier assignment.
					if (tokenInfoResult.Item1 != null)
					{
						if (!OAuth2TokenManager.ValidateTokenExpiration(tokenInfoResult.Item1.ExpiresOn))
						{
							_logger.Info($"Existing access token already expied for the user '{userName}'");
							btnTestPop3Connection.Enabled = false;
							return;
						}
						
						_logger.Info($"Existing access token is alive and can be used for the user '{_mailBox.UserName}'");
						btnTestPop3Connection.Enabled = true;
						return;
					}
				}
				else
				{
					{
						lblImapMode.Enabled = cboImapMode.Enabled = true;
						SelectComboValue(cboImapMode, _mailBox.ImapMode.ToString());
					}
					lblPop3Password.Enabled = txtPop3Password.Enabled = true;
					btnLoginUsingOAuth.Visible = false;
					btnTestPop3Connection.Enabled = true;
					if (protocol == Pop3MailBox.eProtocol.MSGraph)
					{
						lblPop3SSL.Enabled = cboPop3SSL.Enabled = true;
						SelectComboValue(cboPop3SSL, Pop3MailBox.eUseSSL.YES.ToString());
						lblPop3SSL.Enabled = cboPop3SSL.Enabled = false;
						txtPop3Port.Text = string.Empty;
						lblPop3Port.Enabled = txtPop3Port.Enabled = false;
					}
					else
					{
						lblPop3SSL.Enabled = cboPop3SSL.Enabled = true;
						SelectComboValue(cboPop3SSL, _mailBox.SSL.ToString());

						lblPop3Port.Enabled = txtPop3Port.Enabled = true;
						// Without OAuth2 the port resets to 143 for IMAP or 110 for POP3, and SSL
						// returns to the stored choice.
						txtPop3Port.Text = protocol == Pop3MailBox.eProtocol.IMAP ? "143" : "110";
					}
				}
			}
		}

		/// <summary>
		/// Also fires when code sets Checked to a new value, including from
		/// cboProtocol_SelectedIndexChanged, InitForm and SetupOAuth2Controls itself.
		/// </summary>
		private void chkEnableOAuth2_CheckedChanged(object sender, EventArgs e)
		{
			SetupOAuth2Controls();
		}

		/// <summary>
		/// Copies the login dialog's accepted values straight onto _mailBox. They take effect there
		/// even before Save, and GetConfig later reads them back from _mailBox.
		/// </summary>
		private void SaveOAuthConfig(frmEditOAuthLogin frmOAuthLogin)
		{
			_mailBox.AuthorizationServer = frmOAuthLogin._AuthorizationServer;
			_mailBox.GrantType = frmOAuthLogin._GrantType;
			_mailBox.TenantId = frmOAuthLogin._TenantId;
			_mailBox.ClientId = frmOAuthLogin._ClientId;
			_mailBox.RedirectUri = frmOAuthLogin._RedirectUri;
			_mailBox.AuthCodeUrl = frmOAuthLogin._AuthCodeUrl;
			_mailBox.TokenUrl = frmOAuthLogin._TokenUrl;
			_mailBox.Scopes = frmOAuthLogin._Scopes;
			_mailBox.ProxyServerAddress = frmOAuthLogin._ProxyServerAddress;
			_mailBox.ProxyUserName = frmOAuthLogin._ProxyUserName;
			_mailBox.SetProxyPassword(frmOAuthLogin._ProxyPassword);
			_mailBox.AuthenticationMode = frmOAuthLogin._AuthenticationMode;
			SaveAuthenticationModeParams(frmOAuthLogin);
		}

		/// <summary>
		/// Keeps only the credential that matches the chosen authentication mode. A client secret
		/// is stored only for CLIENT_SECRET and a thumbprint only for CERTIFICATE_BASED, and the
		/// other is set to empty.
		/// </summary>
		private void SaveAuthenticationModeParams(frmEditOAuthLogin frmOAuthLogin)
		{
			//ClientSecret or Thumbprint if required
			if (frmOAuthLogin._AuthenticationMode == frmEditOAuthLogin.AuthenticationMode.CLIENT_SECRET)
			{
				_mailBox.SetClientSecret(frmOAuthLogin._ClientSecret);
			}
			else
			{
				_mailBox.ClientSecret = string.Empty;
			}

			if (frmOAuthLogin._AuthenticationMode == frmEditOAuthLogin.AuthenticationMode.CERTIFICATE_BASED)
			{
				_mailBox.Thumbprint = frmOAuthLogin._Thumbprint;
			}
			else
			{
				_mailBox.Thumbprint = string.Empty;
			}
		}

		/// <summary>
		/// Opens the OAuth login dialog for the typed user and protocol. After it succeeds, the
		/// test button is re-evaluated against the token cache.
		/// </summary>
		private void btnLoginUsingOAuth_Click(object sender, EventArgs e)
		{
			try
			{
				var userName = txtPop3UserName.Text.Trim();
				var protocol = GetSelectedProtocol();
				if (string.IsNullOrEmpty(userName))
				{
					MessageBox.Show(Resources.MessagePOP3UserNameEmpty, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtPop3UserName.Focus();
					return;
				}
				// Checks the grant type already stored on the mailbox, from the previous login,
				// because the dialog has not run yet.
				if (!(GetSelectedProtocol() == Pop3MailBox.eProtocol.MSGraph && _mailBox.GrantType == frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS) && userName.Contains(@"\"))
				{
					MessageBox.Show(Resources.ErrorUserNameInvalid, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtPop3UserName.Focus();
					return;
				}


				frmEditOAuthLogin frmOAuthLogin = new frmEditOAuthLogin(_mailBox.AuthorizationServer, _mailBox.GrantType, protocol, userName);
				// Pre-fills the dialog with the stored settings. The client secret and proxy
				// password are passed as plain strings from ToStringAndClear.
				frmOAuthLogin.SetConfiguredImportConnectorParams(
					_mailBox.TenantId,
					_mailBox.ClientId,
					_mailBox.GetClientSecret().ToStringAndClear(),
					_mailBox.RedirectUri,
					_mailBox.AuthCodeUrl,
					_mailBox.TokenUrl,
					_mailBox.Scopes,
					_mailBox.AuthenticationMode,
					_mailBox.Thumbprint,
					_mailBox.ProxyServerAddress,
					_mailBox.ProxyUserName,
					_mailBox.GetProxyPassword().ToStringAndClear());

				// Settings are saved only when the dialog returns OK. Cancelling leaves _mailBox
				// and the controls as they were.
				if (DialogResult.OK == frmOAuthLogin.ShowDialog(this))
				{
					SaveOAuthConfig(frmOAuthLogin);
					if (protocol == Pop3MailBox.eProtocol.MSGraph && _mailBox.GrantType == frmEditOAuthLogin.GrantType.CLIENT_CREDENTIALS)
					{
						txtPop3Password.Enabled = btnTestPop3Connection.Enabled = true;
					}
					else
					{
						txtPop3Password.Enabled = btnTestPop3Connection.Enabled = false;
						// Test is enabled only when the fresh login left an unexpired token under
						// the same user, client id and protocol key.
						var cachedTokenInfo = OAuth2TokenCacheHelper.GetCachedTokenInfo(OAuth2TokenCacheHelper.ConstructTokenCacheKey(userName, _mailBox.ClientId, protocol.ToString()));
						if (cachedTokenInfo != null && cachedTokenInfo.Item1 != null)
						{
							btnTestPop3Connection.Enabled = OAuth2TokenManager.ValidateTokenExpiration(cachedTokenInfo.Item1.ExpiresOn);
						}
					}
				}
				frmOAuthLogin.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void chkLeaveMessagesUnread_CheckedChanged(object sender, EventArgs e)
		{
		}
	}
}
