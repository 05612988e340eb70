using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

using Galtarix.PRINOLOR.ImportConnector.Config.tws_fax;

using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// This form displays a list of the available queues. The user can select one or more
    /// queues to be added to the PRINOLOR Import Connector configuration.
    /// It takes the list of queues from the Users array and displays it in a ListView.
    /// </summary>
    public class frmAddQueue : Form
    {
        /// <summary>
        /// Must be set before the form loads. If it is still null, the list stays empty.
        /// </summary>
        internal UserListUser[]    Users = null;

        private System.ComponentModel.IContainer components = null;
        private Button btnOK;
        private Button btnCancel;
        internal ListView lvQueues;
        private Label lblAddQueueHeader;
        internal TextBox txtSearchUser;
        private Button btnFilterQueues;

        private Logger _logger = Logger.GetLoggerInstance(typeof(frmAddQueue));

        /// <summary>
        /// Default constructor
        /// </summary>
        public frmAddQueue()
        {
            // Controls must exist before LocalizeForm sets their texts.
            InitializeComponent();

            // Setup the Icon, brand dependent
            //
            if (!Brand.BrandProviderRegistry.IsPRINOLOR)
            {
                     // Set the RemoteCapture icons
                     this.Icon = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Icon;
            }

            LocalizeForm();
        }

        /// <summary>
        /// This event handler is invoked when the form is first loaded. 
        /// It sets up the list view and invokes the LoadUsers() method
        /// to populate the list of queues.
        /// </summary>
        private void fmrAddQueue_Load(object sender, EventArgs e)
        {
            // Set ListView details view
            lvQueues.View = View.Details;
            // Several queues can be picked and added in one pass.
            lvQueues.MultiSelect = true;
            lvQueues.FullRowSelect = true;

            // Define single column in list view
            lvQueues.Columns.Add(Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.LvQueuesColumn1Text,
                                 lvQueues.Width - 5);

            // Texts are reapplied at load, replacing whatever the designer resources set.
            LocalizeForm();

            LoadUsers("");
        }

        /// <summary>
        /// This method is invoked to load the list of users from the
        /// Users array, keeping those whose id starts with the filter.
        /// </summary>
        private void LoadUsers(string filter)
        {
            List<ListViewItem>  items = new List<ListViewItem>();

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "LoadUsers");
            LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Filter={0}", filter);

            lvQueues.Items.Clear();

            // A null Users array leaves the list empty and skips the wait message. The list is
            // cleared first so that results from an earlier filter do not stay visible.
            if (Users == null) return;

            //
            // Display a message while reading the users
            WaitForm.ShowMessage(this, Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageLoadingQueues);

            foreach (UserListUser user in Users)
            {
                // An empty filter keeps every user. Otherwise this is a case-sensitive prefix
                // match using the current culture, so "ab" does not match "ABC".
                if (string.IsNullOrEmpty(filter) || user.UserId.StartsWith(filter))
                {
                    ListViewItem    item = new ListViewItem(user.UserId);

                    // The user id doubles as the item key, so an item can be looked up through
                    // Items by id.
                    item.Name = user.UserId;
                    items.Add(item);
                }
            }

            // Add items all at one. Takes far less time then one at a time.
            lvQueues.BeginUpdate();
            lvQueues.Items.AddRange(items.ToArray());
            lvQueues.EndUpdate();

            WaitForm.HideMessage();

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "LoadUsers");
        }

        /// <summary>
        /// Localization
        /// </summary>
        private void LocalizeForm()
        {
            this.Text                               = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.AddQueueTitle;
            lblAddQueueHeader.Text                  = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.lblAddQueueHeader;
            btnOK.Text                              = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnOKQueues;
            btnCancel.Text                          = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnCancelQueues;
            btnFilterQueues.Text                    = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.btnFilterQueues;
        }

        /// <summary>
        /// This event handler is invoked when the user clicks the OK
        /// button to accept the selected queues.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // When shown with ShowDialog, this closes the form. The selection stays in lvQueues,
            // which is internal so the caller can read it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// This event handler is invoked when the user clicks the "Cancel" button
        /// to cancel the Add Queues operation.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Esc reaches this too, because btnCancel is the form's CancelButton.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Filter queue list when this button is clicked.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            // The box text is passed untrimmed. An empty box lists all users again.
            LoadUsers(txtSearchUser.Text);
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

        /// <summary>
        /// Designer layout of the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddQueue));
            this.lvQueues = new ListView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.txtSearchUser = new TextBox();
            this.lblAddQueueHeader = new Label();
            this.btnFilterQueues = new Button();
            this.SuspendLayout();
            //
            // lvQueues
            //
            this.lvQueues.FullRowSelect = true;
            resources.ApplyResources(this.lvQueues, "lvQueues");
            this.lvQueues.Name = "lvQueues";
            this.lvQueues.UseCompatibleStateImageBehavior = false;
            //
            // btnOK
            //
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // txtSearchUser
            //
            resources.ApplyResources(this.txtSearchUser, "txtSearchUser");
            this.txtSearchUser.Name = "txtSearchUser";
            //
            // lblAddQueueHeader
            //
            resources.ApplyResources(this.lblAddQueueHeader, "lblAddQueueHeader");
            this.lblAddQueueHeader.Name = "lblAddQueueHeader";
            //
            // btnFilterQueues
            //
            resources.ApplyResources(this.btnFilterQueues, "btnFilterQueues");
            this.btnFilterQueues.Name = "btnFilterQueues";
            this.btnFilterQueues.UseVisualStyleBackColor = true;
            this.btnFilterQueues.Click += new EventHandler(this.btnFilter_Click);
            //
            // frmAddQueue
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnFilterQueues);
            this.Controls.Add(this.lblAddQueueHeader);
            this.Controls.Add(this.txtSearchUser);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lvQueues);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmAddQueue";
            this.Load += new EventHandler(this.fmrAddQueue_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
