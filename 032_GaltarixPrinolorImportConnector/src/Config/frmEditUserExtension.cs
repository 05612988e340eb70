/*
 * Dialog for picking one or more fax server users and their extensions. Users are fetched through
 * albinService, either as a whole group with the search button or as a single typed user id with
 * OK. The fetched array is kept in users and shown in the list view, where each row's Tag holds
 * its UserListUser. Confirming builds one FaxFilter per selected row into _faxFilter, which the
 * caller reads through Faxfilter after the dialog closes with DialogResult.OK. The configured fax
 * server type decides how the group field is labelled, or whether it is disabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Galtarix.Common.DORVOLINLog;
using Galtarix.PRINOLOR.ImportConnector.Config.albin;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public class frmEditUserExtension : Form
	{        
        private ConnectionConfig _connection = null;
        private readonly FaxImportConfig _faxConfig;

        /// <summary>
        /// Result of the dialog. It stays null until GetSelectedUser finds at least one selected
        /// row, and a later call with no selection keeps the earlier array.
        /// </summary>
        private FaxFilter[] _faxFilter = null;
        public FaxFilter[] Faxfilter
        {
            get { return _faxFilter; }
        }

        /// <summary>
        /// Last user list returned by the server; shared by the fill, lookup and OK paths, and left
        /// unchanged when a request fails.
        /// </summary>
        UserListUser[] users = null;
        
        private Logger _logger = Logger.GetLoggerInstance(typeof(frmEditDestMapping));

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtGroup;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.Button btnUserExtensionCancel;
        private System.Windows.Forms.Button btnUserExtensionOK;
        private System.Windows.Forms.Button btnUserExtensionSearch;
        private System.Windows.Forms.ListView lvUserOrExtension;
        private System.Windows.Forms.ColumnHeader columnHeaderUser;
        private System.Windows.Forms.ColumnHeader columnHeaderExtension;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label lblUser;

		public frmEditUserExtension(ConnectionConfig connection, FaxImportConfig faxconfig)
		{	
			InitializeComponent();
            // The designer icon is kept for the PRINOLOR brand and replaced by the resource icon
            // for any other brand.
            if (!BrandProviderRegistry.IsPRINOLOR)
            {                
                Icon = Properties.Resources.Icon;
            }
			_connection = connection;
            _faxConfig = faxconfig;
			// For multiting:
		    // Any direct initializeComponent value will be overridden
			Text = Properties.Resources.frmUserExtension;
            lblGroup.Text = Properties.Resources.lblFaxImportGroup;
			txtGroup.Visible = true;
			btnUserExtensionOK.Text = Properties.Resources.btnPop3OK;
			btnUserExtensionCancel.Text = Properties.Resources.btnPop3Close;
			btnUserExtensionSearch.Text = Properties.Resources.btnUserExtensionSearch;
			columnHeaderExtension.Text = Properties.Resources.lblUserExtension2;
			columnHeaderUser.Text = Properties.Resources.lblUserExtension1;
            lblUser.Text = Properties.Resources.lblUser;

            // BISCOM servers get no group search, so the group field, its label and the search
            // button are disabled. RightFax and RightFaxRest relabel the field Group, CYROTO
            // relabels it User, and any other type keeps the resource label.
            switch (faxconfig.ServerType)
            {
                case ServerInfoTypeType.BISCOM:                                 
                    txtGroup.Enabled = false;
                    lblGroup.Enabled = false;
                    btnUserExtensionSearch.Enabled = false;
                break;
                case ServerInfoTypeType.RightFax:
                    lblGroup.Text = "Group";
                break;

                case ServerInfoTypeType.RightFaxRest:
                    lblGroup.Text = "Group";
                    break;

                case ServerInfoTypeType.CYROTO:
                    lblGroup.Text = "User";
                    break;


            }
		}

        /// <summary>
        /// True when any configured filter has the same user name after trimming both sides; the
        /// comparison is ordinal and case-sensitive.
        /// </summary>
        private bool UserExists(string user)
        {
            foreach(FaxFilter f in _faxConfig.FaxFilterList)
            {
                if (f.User.Trim().Equals(user.Trim()))
                    return true;                            
            }

            return false;
        }

        private void btnUserExtensionOK_Click(object sender, EventArgs e)
        {

            // A typed name takes precedence over any earlier list selection. The server is queried
            // for that user id alone, and the list is replaced by the single matching row, already
            // selected.
            if (!string.IsNullOrEmpty(textBoxUser.Text))
            {
                GetUserList("", textBoxUser.Text);

                // Matching ignores case, so typing ADMIN accepts a server user admin. If the
                // request failed, the lookup runs against the previously fetched list, if any.
                var user = UserExist(textBoxUser.Text);

                if(user == null)                
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageFaxImportUserNotExist, textBoxUser.Text),
                                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                FillListView(user);
                
            }

            if (lvUserOrExtension.SelectedItems == null || lvUserOrExtension.SelectedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.MessageFaxImportNoUserSelected, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }



            // Each call rebuilds _faxFilter from all selected rows, so the array ends up the same
            // as after one call.
            foreach (ListViewItem li in lvUserOrExtension.SelectedItems)
            {  
                GetSelectedUser();
            }

            if (_faxFilter == null || _faxFilter.Length == 0)
            {
                MessageBox.Show(Properties.Resources.MessageFaxImportNoUserSelected, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Setting DialogResult before Close lets the caller's ShowDialog return OK and then
            // read Faxfilter.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Joins the values with commas and drops the trailing one; for example, "100" and "101"
        /// give "100,101", and an empty array gives an empty string. The array must not be null.
        /// </summary>
        private static string ConvertStringArrayToString(string[] array)
        {
            // Concatenate all the elements into a StringBuilder.
            StringBuilder builder = new StringBuilder();
            foreach (string value in array)
            {
                builder.Append(value);
                builder.Append(',');
            }
            string output = builder.ToString();
            if (output.EndsWith(","))
            {
                output = output.Substring(0, output.Length - 1);
            }

            return output;
        }

        /// <summary>
        /// Queries the fax server, through the service at the connection's TwsUrl, for users in
        /// group, narrowed to user when that is not empty, and stores the answer in users. The
        /// request carries the configured server host and type, plus credentials built from the fax
        /// and Windows login settings.
        /// </summary>
        private void GetUserList(string group, string user)
        {
            String _tmplicName = "GetUserList";
            _logger.Debug("btnUserExtensionSearch_Click");
            albinService albinService = new albinService();            
            albinService.credentials = InternalLicense.GetAlbinLicenselement(_tmplicName, _faxConfig.UserName, _faxConfig.GetPassword(), _faxConfig.WindowsLogin.UserName, _faxConfig.WindowsLogin.GetPassword());

            albinService.Url = _connection.TwsUrl;

            GetUserList ul = new GetUserList();
            ul.faxserver = new GetUserListFaxserver();
            ul.faxserver.ServerInfo = new ServerInfoType();
            ul.faxserver.ServerInfo.Path = _faxConfig.Host;
            ul.faxserver.ServerInfo.Type = _faxConfig.ServerType;
            ul.faxserver.ServerInfo.TypeSpecified = true;
            ul.faxserver.Group = group;

            if(!string.IsNullOrEmpty(user))
                ul.faxserver.UserId = user;

            _logger.Debug(string.Format("Url = {0} , Fax-server = {1}", _connection.TwsUrl, _faxConfig.Host));

            // The wait cursor is reset before the error box appears and again in finally, so it
            // never stays on after the request returns or fails.
            try
            {
                Cursor = Cursors.WaitCursor;
                users = albinService.GetFaxUserList(ul);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;                                
                string errorMessage = string.Format(Properties.Resources.MessageUnableToRetreiveUserList2, _faxConfig.DisplayName, _faxConfig.Host, ex.Message);
                MessageBox.Show(errorMessage, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                _logger.Error(errorMessage, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Does nothing when users is null, so a failed first search leaves the list as it was.
        /// Otherwise each fetched user becomes a row with the user id, the joined extensions in the
        /// second column, and the UserListUser in Tag for GetSelectedUser.
        /// </summary>
        private void FillListView()
        {
            if (users != null)
            {
                lvUserOrExtension.Items.Clear();
                foreach (UserListUser user in users)
                {
                    ListViewItem item = new ListViewItem(user.UserId);
                    item.Tag = user;                    
                    item.SubItems.Add(new ListViewItem.ListViewSubItem());
                    item.SubItems[1].Text = ConvertStringArrayToString(user.ExtensionList);
                    lvUserOrExtension.Items.Add(item);
                }                
            }
        }

        /// <summary>
        /// Clears the list even when user is null. A found user becomes the only row and is
        /// selected, so the OK path finds a selection.
        /// </summary>
        private void FillListView(UserListUser user)
        {
            lvUserOrExtension.Items.Clear();

            if (user != null)
            {
                ListViewItem item = new ListViewItem(user.UserId);
                item.Tag = user;
                item.SubItems.Add(new ListViewItem.ListViewSubItem());
                item.SubItems[1].Text = ConvertStringArrayToString(user.ExtensionList);
                lvUserOrExtension.Items.Add(item);
                lvUserOrExtension.Items[0].Selected = true;
            }
        }

		private void btnUserExtensionSearch_Click(object sender, EventArgs e)
		{	
            // The search always asks for the whole group and no single user id.
            GetUserList(txtGroup.Text, "");
            FillListView();
		}

        /// <summary>
        /// Turns every selected row back into a FaxFilter, using the UserListUser kept in its Tag
        /// and copying each extension. Returns false and leaves _faxFilter untouched when nothing
        /// is selected.
        /// </summary>
        private bool GetSelectedUser()
        {
            if (lvUserOrExtension.SelectedItems != null && lvUserOrExtension.SelectedItems.Count > 0)
            {
                System.Collections.ArrayList arFilters = new System.Collections.ArrayList();
                foreach (ListViewItem li in lvUserOrExtension.SelectedItems)
                {
                    FaxFilter filter = new FaxFilter();
                    filter = new FaxFilter();
                    filter.User = ((UserListUser)li.Tag).UserId;
                    foreach (string s in ((UserListUser)li.Tag).ExtensionList)
                    {
                        filter.Extensionlist.Add(s);
                    }

                    arFilters.Add(filter);
                }

                if (arFilters.Count > 0)
                {
                    _faxFilter = (FaxFilter[])arFilters.ToArray(typeof (FaxFilter));
                    return true;
                }
                
            }
            return false;
        }

        private void lvUserOrExtension_DoubleClick(object sender, EventArgs e)
        {
            // With a selection, the double-click confirms the dialog at once, like OK but without
            // the typed-name lookup.
            if(GetSelectedUser())
            { 
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // Without a selection, the error appears only if no earlier result exists; otherwise
            // the dialog simply stays open.
            if (_faxFilter == null || _faxFilter.Length == 0)
            {
                MessageBox.Show(Properties.Resources.MessageFaxImportNoUserSelected, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
               
        }

        /// <summary>
        /// Returns the first fetched user whose id equals username, ignoring case under the
        /// invariant culture, or null when nothing has been fetched or none matches.
        /// </summary>
        private UserListUser UserExist(string username)
        {
            if (users != null)
            {
                foreach (UserListUser user in users)
                {
                    if (user.UserId.Equals(username, StringComparison.InvariantCultureIgnoreCase))
                        return user;                                            
                }
            }

            return null;
        }

        private void frmEditUserExtension_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Cursor = Cursors.Default;
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer component container, if one was created, before the base form
			// cleanup.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditUserExtension));
			this.txtGroup = new System.Windows.Forms.TextBox();
			this.lblGroup = new System.Windows.Forms.Label();
			this.btnUserExtensionCancel = new System.Windows.Forms.Button();
			this.btnUserExtensionOK = new System.Windows.Forms.Button();
			this.btnUserExtensionSearch = new System.Windows.Forms.Button();
			this.lvUserOrExtension = new System.Windows.Forms.ListView();
			this.columnHeaderUser = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderExtension = new System.Windows.Forms.ColumnHeader();
			this.textBoxUser = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// txtGroup
			// 
			this.txtGroup.Location = new System.Drawing.Point(12, 73);
			this.txtGroup.MaxLength = 128;
			this.txtGroup.Name = "txtGroup";
			this.txtGroup.Size = new System.Drawing.Size(242, 20);
			this.txtGroup.TabIndex = 3;
			// 
			// lblGroup
			// 
			this.lblGroup.AutoSize = true;
			this.lblGroup.Location = new System.Drawing.Point(12, 53);
			this.lblGroup.Name = "lblGroup";
			this.lblGroup.Size = new System.Drawing.Size(36, 13);
			this.lblGroup.TabIndex = 2;
			this.lblGroup.Text = "&Group";
			// 
			// btnUserExtensionCancel
			// 
			this.btnUserExtensionCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnUserExtensionCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnUserExtensionCancel.Location = new System.Drawing.Point(279, 290);
			this.btnUserExtensionCancel.Name = "btnUserExtensionCancel";
			this.btnUserExtensionCancel.Size = new System.Drawing.Size(75, 23);
			this.btnUserExtensionCancel.TabIndex = 7;
			this.btnUserExtensionCancel.Text = "#Cancel";
			this.btnUserExtensionCancel.UseVisualStyleBackColor = true;
			// 
			// btnUserExtensionOK
			// 
			this.btnUserExtensionOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnUserExtensionOK.Location = new System.Drawing.Point(199, 290);
			this.btnUserExtensionOK.Name = "btnUserExtensionOK";
			this.btnUserExtensionOK.Size = new System.Drawing.Size(75, 23);
			this.btnUserExtensionOK.TabIndex = 6;
			this.btnUserExtensionOK.Text = "#OK";
			this.btnUserExtensionOK.UseVisualStyleBackColor = true;
			this.btnUserExtensionOK.Click += new System.EventHandler(this.btnUserExtensionOK_Click);
			// 
			// btnUserExtensionSearch
			// 
			this.btnUserExtensionSearch.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnUserExtensionSearch.Location = new System.Drawing.Point(260, 73);
			this.btnUserExtensionSearch.Name = "btnUserExtensionSearch";
			this.btnUserExtensionSearch.Size = new System.Drawing.Size(95, 23);
			this.btnUserExtensionSearch.TabIndex = 4;
			this.btnUserExtensionSearch.Text = "#List users";
			this.btnUserExtensionSearch.UseVisualStyleBackColor = true;
			this.btnUserExtensionSearch.Click += new System.EventHandler(this.btnUserExtensionSearch_Click);
			// 
			// lvUserOrExtension
			// 
			this.lvUserOrExtension.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeaderUser,
				this.columnHeaderExtension});
			this.lvUserOrExtension.FullRowSelect = true;
			this.lvUserOrExtension.Location = new System.Drawing.Point(12, 104);
			this.lvUserOrExtension.Name = "lvUserOrExtension";
			this.lvUserOrExtension.Size = new System.Drawing.Size(341, 180);
			this.lvUserOrExtension.TabIndex = 5;
			this.lvUserOrExtension.UseCompatibleStateImageBehavior = false;
			this.lvUserOrExtension.View = System.Windows.Forms.View.Details;
			this.lvUserOrExtension.DoubleClick += new System.EventHandler(this.lvUserOrExtension_DoubleClick);
			// 
			// columnHeaderUser
			// 
			this.columnHeaderUser.Text = "#User";
			this.columnHeaderUser.Width = 182;
			// 
			// columnHeaderExtension
			// 
			this.columnHeaderExtension.Text = "#Extension";
			this.columnHeaderExtension.Width = 168;
			// 
			// textBoxUser
			// 
			this.textBoxUser.Location = new System.Drawing.Point(12, 28);
			this.textBoxUser.MaxLength = 128;
			this.textBoxUser.Name = "textBoxUser";
			this.textBoxUser.Size = new System.Drawing.Size(341, 20);
			this.textBoxUser.TabIndex = 1;
			// 
			// lblUser
			// 
			this.lblUser.AutoSize = true;
			this.lblUser.Location = new System.Drawing.Point(12, 9);
			this.lblUser.Name = "lblUser";
			this.lblUser.Size = new System.Drawing.Size(285, 13);
			this.lblUser.TabIndex = 0;
			this.lblUser.Text = "#Type user name or click List users and select from the list:";
			// 
			// frmEditUserExtension
			// 
			this.AcceptButton = this.btnUserExtensionOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(364, 323);
			this.Controls.Add(this.lblUser);
			this.Controls.Add(this.textBoxUser);
			this.Controls.Add(this.lvUserOrExtension);
			this.Controls.Add(this.btnUserExtensionSearch);
			this.Controls.Add(this.btnUserExtensionCancel);
			this.Controls.Add(this.btnUserExtensionOK);
			this.Controls.Add(this.lblGroup);
			this.Controls.Add(this.txtGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmEditUserExtension";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmEditUserOrExtension";
			this.Shown += new System.EventHandler(this.frmEditUserExtension_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
