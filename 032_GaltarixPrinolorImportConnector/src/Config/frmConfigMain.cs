/*
 * Runs a single Windows Forms window for editing the import connector's configuration and for
 * starting or stopping its Windows service. On load it reads a ConfigInfo, then fills one grid
 * with connections and another with destinations, and each row's Tag holds the Id that edit,
 * remove and toggle handlers use to find the matching config object. Each add, edit, remove or
 * toggle opens a dialog or asks for confirmation, saves the whole configuration, and calls
 * LoadConfiguration, which reloads from storage and replaces _configuration. A System.Timers.Timer
 * polls the service status every 500 ms and marshals the status bar update back to the UI thread.
 * Closing the window goes through WndProc, which offers a service restart when the configuration
 * was altered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Configuration;
using Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Microsoft.Win32;
using System.Security.Principal;
using System.ServiceProcess;
using Galtarix.ACFaxShare;
using Galtarix.Common.DORVOLINLog;
using System.Globalization;
using System.Threading;
using System.Drawing.Imaging;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Main runs this form, so it is the tool's top-level window. Its fields hold the designer
    /// controls plus the loaded configuration, the status-polling timer and a lazily created
    /// service controller.
    /// </summary>
    public class frmConfigMain : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ContextMenuStrip SplitButtonDropDown;
        private System.Windows.Forms.ToolStripMenuItem toolStripNewDestination;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripSingleDoc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMultiDoc;

        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Used for the Info and Error entries about created, edited and deleted items. Entry and
        /// exit tracing goes through LogRegistry instead.
        /// </summary>
        private Logger _logger = Logger.GetLoggerInstance(typeof(frmConfigMain));
        private LanguageCombo cboLanguage;
        private Label lblLanguage;
        private TabControl tabControl1;
        private TabPage tabPageConnections;
        private DataGridView dgConnections;
        private TabPage tabPageDestinations;
        private Button btnRemoveConnection;
        private Button btnEditConnection;
        private SplitButton btnAddDestination;
        private Button btnAbout;
        private Button btnRemoveDestination;
        private Button btnEditDestination;
        private DataGridView dgDestinations;
        private Button btnAddConnection;
        private Button btnKCCredentials;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripSplitButton toolStripSplitButtonControl;
        /// <summary>
        /// Raises Elapsed on a thread-pool thread rather than the UI thread, which is why
        /// CheckSetServiceStatus may need BeginInvoke. StartServiceCheckTimer creates a new
        /// instance each time, and StopServiceCheckTimer disposes the current one.
        /// </summary>
        private System.Timers.Timer _serviceCheckTimer;
        /// <summary>
        /// Set only by RestartServiceAndClose, just before it closes the form. WndProc then lets
        /// that close message through without asking about a restart a second time.
        /// </summary>
        private bool _forceClose;
        private ToolStripMenuItem toolStripMenuItemStart;
        private ToolStripMenuItem toolStripMenuItemStop;
        /// <summary>
        /// Only its parity matters: FlashPendingStatus moves it between 0 and 1 on each call, so
        /// the status icon alternates.
        /// </summary>
        private int statusBarIconSemaphore;
        /// <summary>
        /// Created on first use by GetServiceController and reused afterwards.
        /// </summary>
        private ServiceControl.IServiceController _serviceController;
        /// <summary>
        /// Replaced on each LoadConfiguration. Any config object taken from an earlier instance is
        /// detached from the one that is saved next.
        /// </summary>
        private ConfigInfo _configuration;

        /// <summary>
        /// InitializeComponent must run first because it creates every control. The icon is
        /// replaced only for non-PRINOLOR brands; PRINOLOR keeps the icon applied from the form's
        /// resources.
        /// </summary>
        public frmConfigMain()
        {
            InitializeComponent();
            
            if (!BrandProviderRegistry.IsPRINOLOR)
            {
                this.Icon = Properties.Resources.Icon;
            }
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread. Application.Run blocks
        /// until this form closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmConfigMain());
        }

        /// <summary>
        /// The order of steps matters: the grid columns must exist before LoadConfiguration adds
        /// three-cell rows, and before LocalizeForm sets header texts by column index.
        /// </summary>
        private void frmConfigMain_Load(object sender, EventArgs e)
        {
            // Runs on the UI thread, so the status bar is updated directly. This first call also
            // creates the service controller.
            CheckSetServiceStatus();

            try
            {
                _configuration = ConfigInfo.Load(true);
                // The OAuth server list that the login dialogs take as already cached.
                OAuthServerConfig.LoadOAuthServers();
            }
            catch (Exception ex)
            {
                // The exception text is appended directly after the fixed sentence. The form then
                // closes, and the return keeps the remaining steps from running with no
                // configuration loaded.
                MessageBox.Show("Error loading configuration." + ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // The combo receives the loaded configuration before the handler is attached, so any
            // selection the combo makes during Init does not reach OnSelectedLanguageChanged.
            cboLanguage.Init(_configuration);
            cboLanguage.OnSelectedLanguageChanged += OnSelectedLanguageChanged;

            // Shown while the grids are built and filled; hidden again as the last step of Load.
            WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
            
            SetupConnectionsGridView();
            SetupDestinationssGridView();
            // Loads the configuration a second time, so _configuration ends up as the instance
            // read here rather than the one from the try block.
            LoadConfiguration();

            // Applies the stored language at startup by switching the UI culture and relabelling
            // every control, even when the combo is hidden.
            OnSelectedLanguageChanged(_configuration.LanguageId);

            // The language choice is shown only for the PRINOLOR brand. Other brands keep the
            // language stored in the configuration.
            cboLanguage.Visible = BrandProviderRegistry.IsPRINOLOR;
            lblLanguage.Visible = BrandProviderRegistry.IsPRINOLOR;

            // Polling starts only after a successful load. If loading fails, the method returns
            // before this line.
            StartServiceCheckTimer();
            // Several buttons carry DialogResult.Cancel and copy it to the form when clicked. The
            // handlers keep resetting it to None so a click never leaves a result that would close
            // the form if it were shown modally.
            DialogResult = DialogResult.None;
            WaitForm.HideMessage();
        }

        /// <summary>
        /// Also passed to the service controller as a callback, so that code can resume polling.
        /// Each call builds a fresh timer with a 500 ms interval.
        /// </summary>
        private void StartServiceCheckTimer()
        {
           _serviceCheckTimer = new System.Timers.Timer();
            _serviceCheckTimer.Interval = 500;
            _serviceCheckTimer.Elapsed += _serviceCheckTimer_Elapsed;
            _serviceCheckTimer.Start();
        }

        /// <summary>
        /// Disposes the timer as well as stopping it, so only StartServiceCheckTimer, which builds
        /// a new one, can resume polling.
        /// </summary>
        private void StopServiceCheckTimer()
        {
            _serviceCheckTimer.Stop();
            _serviceCheckTimer.Dispose();
        }

        /// <summary>
        /// The timer is stopped while the status is being queried, so a slow query cannot overlap
        /// with the next tick. Any exception is swallowed so polling keeps going. The timer
        /// restarts only while the form is not disposed, which stops the cycle once the window is
        /// gone.
        /// </summary>
        private void _serviceCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                _serviceCheckTimer.Stop();
                CheckSetServiceStatus();
            }
            catch { }
            finally
            {
                if (!this.IsDisposed)
                {
                    _serviceCheckTimer.Start();
                }
            }
        }

        /// <summary>
        /// Built on first use by ServiceControllerFactory. The factory receives this form's status
        /// refresh, the timer stop and start methods, and the form itself.
        /// </summary>
        private IServiceController GetServiceController()
        {
            if (_serviceController == null)
            {
                ServiceControllerFactory factory = new ServiceControllerFactory();
                _serviceController = factory.GetServiceController(CheckSetServiceStatus, StopServiceCheckTimer, StartServiceCheckTimer, this);

            }

            return _serviceController;
        }

        /// <summary>
        /// Queries the status on the calling thread, which may be the timer's thread. When that
        /// thread is not the UI thread, the UI update is posted with BeginInvoke, which does not
        /// wait, so the timer thread returns at once.
        /// </summary>
        private void CheckSetServiceStatus()
        {
            ServiceStatus status = GetServiceController().GetServiceStatus();

            if (this.InvokeRequired)
            {
                UpdateStatusBarUIHandler handler = new UpdateStatusBarUIHandler(UpdateStatusBarUI);
                this.BeginInvoke(handler, new object[] { status });
            }
            else
            {
                UpdateStatusBarUI(status);
            }   
        }



        /// <summary>
        /// Gives BeginInvoke a typed delegate that carries the ServiceStatus to UpdateStatusBarUI.
        /// </summary>
        internal delegate void UpdateStatusBarUIHandler(ServiceStatus status);

        /// <summary>
        /// newSetting is used as a culture name, and the CultureInfo constructor throws for a name
        /// it does not know. Setting CurrentUICulture on this thread makes later
        /// Properties.Resources lookups return strings in that language.
        /// </summary>
        private void OnSelectedLanguageChanged(string newSetting)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(newSetting);
            LocalizeForm();
        }

        /// <summary>
        /// Reassigns every visible text from resources after a culture change. The grid headers are
        /// addressed by position, so this must run after SetupConnectionsGridView and
        /// SetupDestinationssGridView.
        /// </summary>
        private void LocalizeForm()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "LocalizeForm");

            this.Text = BrandProviderRegistry.Instance().MAIN_SCREEN_TITLE;
            
            // Two first tabs
            btnEditConnection.Text = Properties.Resources.btnEditConnection;
            btnRemoveConnection.Text = Properties.Resources.btnRemoveConnection;
            btnEditDestination.Text = Properties.Resources.btnEditDestination;
            btnRemoveDestination.Text = Properties.Resources.btnRemoveDestination;

            //Buttons common to all tabs
            btnClose.Text = Properties.Resources.btnCloseMain;
            btnHelp.Text = Properties.Resources.btnHelpMain;
            btnAbout.Text = Properties.Resources.btnAboutMain;
            lblLanguage.Text = Properties.Resources.lblLanguageMain;

            // Tab one
            btnAddConnection.Text = Properties.Resources.btnAddConnection;

            // Tab two
            btnAddDestination.Text = Properties.Resources.btnAddDestination;

            // Positions 0 to 2 are the columns that the setup methods insert: the active check
            // box, the name and the URL for connections.
            dgConnections.Columns[0].HeaderText = Properties.Resources.ViewConnectionsColumn0Text;
            dgConnections.Columns[1].HeaderText = Properties.Resources.ViewConnectionsColumn1Text;
            dgConnections.Columns[2].HeaderText = Properties.Resources.ViewConnectionsColumn2Text;

            dgDestinations.Columns[0].HeaderText = Properties.Resources.ViewDestinationsColumn0Text;
            dgDestinations.Columns[1].HeaderText = Properties.Resources.ViewDestinationsColumn1Text;
            dgDestinations.Columns[2].HeaderText = Properties.Resources.ViewDestinationsColumn2Text;

            this.toolStripSingleDoc.Text = Properties.Resources.toolStripSingleDoc;
            this.toolStripMultiDoc.Text = Properties.Resources.toolStripMultiDoc;
            this.toolStripNewDestination.Text = Properties.Resources.toolStripNewDestination;

            this.btnKCCredentials.Text = Properties.Resources.btnKCCredentialsMain;

            tabPageConnections.Text = Properties.Resources.tabConnectionsMain;
            tabPageDestinations.Text = Properties.Resources.tabDestinationsMain;

            // The resource strings are format patterns that take the brand's service name.
            toolStripMenuItemStop.Text = string.Format(Properties.Resources.toolStripMenuItemStop, BrandProviderRegistry.Instance().GetServiceName());
            toolStripMenuItemStart.Text = string.Format(Properties.Resources.toolStripMenuItemStart, BrandProviderRegistry.Instance().GetServiceName());

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "LocalizeForm");
        }

        /// <summary>
        /// Rebuilds both grids from a fresh load rather than from the current _configuration, so
        /// after a save the grids show what was actually stored. Each row's Tag receives the Id,
        /// which the edit, remove and toggle handlers cast back to int.
        /// </summary>
        private void LoadConfiguration()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "LoadConfiguration");

            this.dgConnections.Rows.Clear();
            this.dgDestinations.Rows.Clear();

            _configuration = ConfigInfo.Load(true);

            int connectionCount = 0;
            foreach(ConnectionConfig conn in _configuration.Connections)
            {
                // Shows at most 20 connections. For example, with 22 stored connections, rows for
                // the first 20 are added, the error is shown, and the last two get no row,
                // although they remain in _configuration.
                if(this.dgConnections.Rows.Count == 20)
                {
                    MessageBox.Show(Properties.Resources.MessageMaxConnectionsReached,BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }

                // Adds an empty row, then fills the last row by index: the active flag, the name
                // and the URL.
                this.dgConnections.Rows.Add();
                this.dgConnections.Rows[this.dgConnections.Rows.Count - 1].Tag = conn.Id;
                this.dgConnections.Rows[this.dgConnections.Rows.Count - 1].Cells[0].Value = conn.IsActive;
                this.dgConnections.Rows[this.dgConnections.Rows.Count - 1].Cells[1].Value = conn.ConnectionName;
                this.dgConnections.Rows[this.dgConnections.Rows.Count - 1].Cells[2].Value = conn.TwsUrl;

                connectionCount++;
            }

            // Destinations have no row cap.
            foreach(DestinationConfig dst in _configuration.Destinations)
            {
                this.dgDestinations.Rows.Add();
                this.dgDestinations.Rows[this.dgDestinations.Rows.Count - 1].Tag = dst.Id;
                this.dgDestinations.Rows[this.dgDestinations.Rows.Count - 1].Cells[0].Value = dst.DestinationName;
                this.dgDestinations.Rows[this.dgDestinations.Rows.Count - 1].Cells[1].Value = dst.BatchClass;
                this.dgDestinations.Rows[this.dgDestinations.Rows.Count - 1].Cells[2].Value = dst.DestinationDescription;
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "LoadConfiguration");
        }

        /// <summary>
        /// The product is divided last, so only the result is truncated. Example: total 455,
        /// percent 30 gives 136.
        /// </summary>
        private int Percent(int total, int percent)
        {
            return (total * percent) / 100;
        }

        /// <summary>
        /// Uses 30% and 40% of the grid width, and the third column gets the rest minus 5 pixels.
        /// Example: width 455 gives 136, 182 and 455 - 136 - 182 - 5 = 132.
        /// </summary>
        private void SetupDestinationssGridView()
        {
            dgDestinations.MultiSelect = false;
            dgDestinations.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgDestinations.GridColor = System.Drawing.Color.White;
            dgDestinations.RowHeadersVisible = false;
            dgDestinations.AllowUserToAddRows = false;
            dgDestinations.AllowUserToDeleteRows = false;
            dgDestinations.AllowUserToResizeRows = false;

            int totalWidth = dgDestinations.Width;
            int column0 = Percent(totalWidth, 30);
            int column1 = Percent(totalWidth, 40);
            int column2 = dgDestinations.Width - column0 - column1 - 5 ;

            CreateColumn(dgDestinations, 0, Properties.Resources.ViewDestinationsColumn0Text, column0);
            CreateColumn(dgDestinations, 1, Properties.Resources.ViewDestinationsColumn1Text, column1);
            CreateColumn(dgDestinations, 2, Properties.Resources.ViewDestinationsColumn2Text, column2);
        }

        /// <summary>
        /// Uses 10% for the check box and 40% for the name, and the URL gets the rest minus 5
        /// pixels. Example: width 400 gives 40, 160 and 195.
        /// </summary>
        private void SetupConnectionsGridView()
        {
            dgConnections.MultiSelect = false;
            dgConnections.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgConnections.GridColor = System.Drawing.Color.White;
            dgConnections.RowHeadersVisible = false;
            dgConnections.AllowUserToAddRows = false;
            dgConnections.AllowUserToDeleteRows = false;
            dgConnections.AllowUserToResizeRows = false;

            int totalWidth = dgConnections.Width;
            int column0 = Percent(totalWidth, 10);
            int column1 = Percent(totalWidth, 40);
            int column2 = dgConnections.Width - column0 - column1 - 5;

            CreateCheckboxColumn(dgConnections, 0, Properties.Resources.ViewConnectionsColumn0Text, column0);
            CreateColumn(dgConnections, 1, Properties.Resources.ViewConnectionsColumn1Text, column1);
            CreateColumn(dgConnections, 2, Properties.Resources.ViewConnectionsColumn2Text, column2);
        }

        /// <summary>
        /// The column Name is set to the header text of the language in use at setup time. Columns
        /// are otherwise found by index, and LocalizeForm changes only HeaderText.
        /// </summary>
        private void CreateColumn(DataGridView grid, int index, string header, int width)
        {
            DataGridViewColumn col = new DataGridViewColumn();
            col.HeaderText = header;
            col.Name = header;
            col.Width = width;
            col.CellTemplate = new DataGridViewTextBoxCell();
            grid.Columns.Insert(index, col);
        }

        /// <summary>
        /// LoadConfiguration fills these cells with bool values, and dgConnections_CellClick casts
        /// Value back to bool.
        /// </summary>
        private void CreateCheckboxColumn(DataGridView grid, int index, string header, int width)
        {
            DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn();
            col.HeaderText = header;
            col.Name = header;
            col.Width = width;
            col.FlatStyle = FlatStyle.Standard;
            col.ThreeState = true;
            col.CellTemplate = new DataGridViewCheckBoxCell();
            grid.Columns.Insert(index, col);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The brand provider creates the dialog, and the cast to frmEditConnector throws if it
        /// returns any other form type. Setting Owner keeps the dialog tied to this window.
        /// HideMessage runs after the dialog closes, whatever the result.
        /// </summary>
        private DialogResult OpenConnectionDialog(ConnectionConfig connection)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "OpenConnectionDialog");
            LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Connection={0}, {1}", connection.Id.ToString(), connection.ConnectionName);

            frmEditConnector form = (frmEditConnector)BrandProviderRegistry.Instance().CreateNewEditConnectionForm(connection,_configuration);
            
            form.Owner = this;
            DialogResult result = form.ShowDialog();
            form.Dispose();
            WaitForm.HideMessage();

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "OpenConnectionDialog");
            return result;
        }

        /// <summary>
        /// Marks the connection as new before the dialog opens. The Id is assigned only after the
        /// dialog returns OK, in AddNewConnectionDialog.
        /// </summary>
        private void btnAddConnection_Click(object sender, EventArgs e)
        {
            ConnectionConfig connection = new ConnectionConfig();
            connection.Default();
            connection.IsNew = true;
            
            AddNewConnectionDialog(connection);            
        }

        /// <summary>
        /// When the sender implements IUpdateConnection, it receives the configuration as it stands
        /// after the add. This is needed because LoadConfiguration may have replaced the instance.
        /// Menu clicks pass the menu item, which skips this step.
        /// </summary>
        public void toolStripNewDEstination_Click(object sender, EventArgs e)
        {
            DestinationConfig destination = new DestinationConfig();
            destination.Default();
            AddNewDestinationDialog(destination);

            if(sender != null && typeof(IUpdateConnection).IsAssignableFrom(sender.GetType()))
            {
                ((IUpdateConnection)sender).Update(_configuration);
            }
        }

        /// <summary>
        /// A missing batch class only triggers a warning. The destination is still created from the
        /// single-document preset.
        /// </summary>
        public void toolStripSingleDoc_Click(object sender, EventArgs e)
        {
            if (ACMetadataWrapper.GetBatchClass(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_SINGLE_MSG_BATCH_CLASS) == null)
            {
                MessageBox.Show(string.Format(Properties.Resources.MessageWarnBatchClassNotExists, BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_SINGLE_MSG_BATCH_CLASS), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            DestinationConfig destination = new DestinationConfig();
            destination.SingleDoc();
            AddNewDestinationDialog(destination);

            if (sender != null && typeof(IUpdateConnection).IsAssignableFrom(sender.GetType()))
            {
                ((IUpdateConnection)sender).Update(_configuration);
            }
        }

        /// <summary>
        /// Same as the single-document path, but checks the multi-document batch class and uses the
        /// MultiDoc preset.
        /// </summary>
        public void toolStripMultiDoc_Click(object sender, EventArgs e)
        {
            if (ACMetadataWrapper.GetBatchClass(BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_MULTI_MSG_BATCH_CLASS) == null)
            {
                MessageBox.Show(string.Format(Properties.Resources.MessageWarnBatchClassNotExists, BrandProviderRegistry.Instance().MESSAGE_CONNECTOR_MULTI_MSG_BATCH_CLASS), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            
            DestinationConfig destination = new DestinationConfig();
            destination.MultiDoc();
            AddNewDestinationDialog(destination);

            if (sender != null && typeof(IUpdateConnection).IsAssignableFrom(sender.GetType()))
            {
                ((IUpdateConnection)sender).Update(_configuration);
            }
        }

        /// <summary>
        /// The limit of 20 is checked against grid rows, which matches the cap in
        /// LoadConfiguration.
        /// </summary>
        private void AddNewConnectionDialog(ConnectionConfig conn)
        {
            //Check if we reach the connections limit
            if (this.dgConnections.Rows.Count == 20)
            {
                MessageBox.Show(Properties.Resources.MessageMaxConnectionsReached, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }

            WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
            WaitForm.HideMessage();

            // Proposes a default name from the base "Connection" and the existing connections
            // before the user sees the dialog.
            conn.ConnectionName = _configuration.ProposeNewName<ConnectionConfig>("Connection", _configuration.Connections);
            if (System.Windows.Forms.DialogResult.OK == OpenConnectionDialog(conn))
            {
                try
                {
                    // The new Id is the highest existing Id plus one. For example, if the highest
                    // is 7, the new connection gets 8. The Id is assigned only after OK, so a
                    // cancelled dialog uses no Id.
                    conn.Id = _configuration.GetMaxConnectionId() + 1;
                    _configuration.Connections.Add(conn);
                    _configuration.SaveConfig();
                    _logger.Info(string.Format("Connection Name={0}, id={1} created", conn.ConnectionName, conn.Id));
                    LoadConfiguration();
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("Error creating configuration Name={0}", conn.ConnectionName), ex);
                    MessageBox.Show(Properties.Resources.MessageErrorCreatingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// The selected row index is remembered so the selection can be restored after the grids
        /// are rebuilt. A row that no longer exists is left unselected.
        /// </summary>
        private void btnEditConnection_Click(object sender, EventArgs e)
        {
            int selectedRow = this.dgConnections.CurrentRow == null ? -1 : this.dgConnections.CurrentRow.Index;

            if (selectedRow > -1)
            {
                WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
                int id = (int)this.dgConnections.CurrentRow.Tag;
                ConnectionConfig config = _configuration.GetConnection(id);
                WaitForm.HideMessage();
                // The dialog works on the object held by _configuration, and OK saves the whole
                // configuration.
                if (OpenConnectionDialog(config) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        _configuration.SaveConfig();
                        LoadConfiguration();
                        _logger.Info(string.Format("Configuration Name={0}, id={1} edited and saved.", config.ConnectionName, config.Id));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(string.Format("Error saving configuration Name={0}", config.ConnectionName), ex);
                        MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                
                // Runs after both OK and cancel. Reloading replaces _configuration, so any unsaved
                // change left on the config object is dropped.
                LoadConfiguration();
            }

            DialogResult = DialogResult.None;
            if (selectedRow > -1 && selectedRow < dgConnections.Rows.Count)
                dgConnections.CurrentCell = dgConnections[0, selectedRow];

        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Returns early when no row is selected. config starts as an empty object so the catch
        /// block can log a name even if GetConnection throws.
        /// </summary>
        private void btnRemoveConnection_Click(object sender, EventArgs e)
        {
            if (this.dgConnections.CurrentRow == null || this.dgConnections.CurrentRow.Index == -1)
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (MessageBox.Show(Properties.Resources.MessageConfirmRemoveConnection, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                ConnectionConfig config = new ConnectionConfig();
                try
                {
                    int id = (int)this.dgConnections.CurrentRow.Tag;
                    config = _configuration.GetConnection(id);
                    _configuration.Connections.Remove(config);
                    _configuration.SaveConfig();
                    _logger.Info(string.Format("Connection Name={0}, id={1} deleted", config.ConnectionName, config.Id));
                    LoadConfiguration();
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("Error removing configuration Name={0}", config.ConnectionName), ex);
                    MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DialogResult = DialogResult.None;
        }

        private void btnAbout_Click(object sender, EventArgs e)
        {
           AboutForm aboutForm = new AboutForm();
            aboutForm.ShowDialog();
        }

        /// <summary>
        /// Clicks on the header row (index -1) and on any column other than
        /// ConnectionColumns.IsEnabled are ignored.
        /// </summary>
        private void dgConnections_CellClick(object sender, DataGridViewCellEventArgs e)
        {
             if (e.RowIndex == -1)
                return;

            // only do it for the enabled column.
            if (e.ColumnIndex != (int)ConnectionColumns.IsEnabled)
                return;

            ConnectionConfig config = new ConnectionConfig();

            int selectedRow = e.RowIndex;

            try
            {
                // The Id comes from the current row's Tag, while the check box value is read from
                // the clicked row, e.RowIndex.
                int id = (int)this.dgConnections.CurrentRow.Tag;
                config = _configuration.GetConnection(id);

                // Toggle the state.
                DataGridViewCheckBoxCell checkbox = (DataGridViewCheckBoxCell)dgConnections.Rows[e.RowIndex].Cells[(int)ConnectionColumns.IsEnabled];
                // The grid is read-only, so the check box does not change itself. The new value is
                // the inverse of what the cell shows: a checked cell sets IsActive to false, and
                // after the save the reloaded row shows it unchecked.
                config.IsActive = !(bool)checkbox.Value;
                _configuration.SaveConfig();
                LoadConfiguration();
            }
            catch (Exception exc)
            {
                _logger.Error(string.Format("Error saving configuration Name={0}", config.ConnectionName), exc);
                MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Restores the selection to the clicked row when it still exists after the reload.
            if(selectedRow < dgConnections.Rows.Count)
                this.dgConnections.CurrentCell = dgConnections[0, selectedRow];

        }

        /// <summary>
        /// Unlike connections, destinations have no count limit. The default name is proposed from
        /// the base "Destination", and the Id is the highest existing destination Id plus one,
        /// assigned only after OK.
        /// </summary>
        private void AddNewDestinationDialog(DestinationConfig dest)
        {
            WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
            WaitForm.HideMessage();

            dest.DestinationName = _configuration.ProposeNewName<DestinationConfig>("Destination", _configuration.Destinations);
            if (System.Windows.Forms.DialogResult.OK == OpenDestinationDialog(dest))
            {
                try
                {
                    dest.Id = _configuration.GetMaxDestinationId() + 1;
                    _configuration.Destinations.Add(dest);
                    _configuration.SaveConfig();
                    _logger.Info(string.Format("Destination Name={0}, id={1} created", dest.DestinationName, dest.Id));
                    LoadConfiguration();
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("Error creating configuration Name={0}", dest.DestinationName), ex);
                    MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Unlike the connection dialog, no Owner is set here, and the form is built directly
        /// rather than through the brand provider.
        /// </summary>
        private DialogResult OpenDestinationDialog(DestinationConfig destination)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "OpenDestinationDialog");
            LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Destination={0}, {1}", destination.Id.ToString(), destination.DestinationName);

            frmEditDestination form = new frmEditDestination(destination, _configuration, null);
            DialogResult result = form.ShowDialog();
            form.Dispose();
            WaitForm.HideMessage();

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "OpenDestinationDialog");
            return result;
        }

        private void btnKCCredentials_Click(object sender, EventArgs e)
        {
            EditKCCredentialsDialog();
        }

        /// <summary>
        /// The credentials dialog receives the whole configuration. On OK, the whole configuration
        /// is saved and the grids are reloaded.
        /// </summary>
        private void EditKCCredentialsDialog()
        {
            WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
            WaitForm.HideMessage();

            frmCaptureCredentials form = new frmCaptureCredentials(_configuration);
            
            DialogResult result = form.ShowDialog();
            form.Dispose();
            if (System.Windows.Forms.DialogResult.OK == result)
            {
                try
                {
                    _configuration.SaveConfig();
                    _logger.Info(string.Format("Saved new Capture Credentials"));
                    LoadConfiguration();
                }
                catch (Exception ex)
                {
                    _logger.Error("Error saving Galtarix Capture Credentials", ex);
                    MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DialogResult = DialogResult.None;

        }

        /// <summary>
        /// Follows the same flow as btnEditConnection_Click: it remembers the row, saves on OK,
        /// reloads in every case and restores the selection if the row still exists.
        /// </summary>
        private void btnEditDestination_Click(object sender, EventArgs e)
        {
            int selectedRow = this.dgDestinations.CurrentRow == null ? -1 : this.dgDestinations.CurrentRow.Index;
            if (selectedRow > -1)
            {
                WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
                int id = (int)this.dgDestinations.CurrentRow.Tag;
                DestinationConfig config = _configuration.GetDestination(id);
                WaitForm.HideMessage();
                
                if (OpenDestinationDialog(config) == DialogResult.OK)
                {
                    try
                    {
                        _configuration.SaveConfig();
                        LoadConfiguration();
                        _logger.Info(string.Format("Destination Name={0}, id={1} edited and saved.", config.DestinationName, config.Id));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(string.Format("Error saving destination Name={0}", config.DestinationName), ex);
                        MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                LoadConfiguration();
            }
            DialogResult = DialogResult.None;
            if (selectedRow > -1 && selectedRow < dgDestinations.Rows.Count)
                dgDestinations.CurrentCell = dgDestinations[0, selectedRow];
        }

        /// <summary>
        /// Checks whether the destination is still referenced before asking for confirmation. A
        /// destination in use is never removed, and only a warning is shown.
        /// </summary>
        private void btnRemoveDestination_Click(object sender, EventArgs e)
        {
            if (this.dgDestinations.CurrentRow == null || this.dgDestinations.CurrentRow.Index == -1)
            {
                DialogResult = DialogResult.None;
                return;
            }

            int id = (int)this.dgDestinations.CurrentRow.Tag;
            
            DestinationConfig config = _configuration.GetDestination(id);
            if(IsUsedInMappings(config))
            {
                MessageBox.Show(Properties.Resources.MessageDestinationInUseCannotDelete, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }

            if (MessageBox.Show(Properties.Resources.MessageConfirmRemoveDestination, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    _configuration.Destinations.Remove(config);
                    _configuration.SaveConfig();
                    _logger.Info(string.Format("Destination Name={0}, id={1} deleted", config.DestinationName, config.Id));
                    LoadConfiguration();
                }
                catch (Exception ex)
                {
                    _logger.Error(string.Format("Error removing destination Name={0}", config.DestinationName), ex);
                    MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Scans every connection's default destination and its mapping list, returning at the
        /// first match. Example: for destination Id 3, a connection whose default is 1 and whose
        /// mappings are 2 and 3 returns true when it reaches mapping 3.
        /// </summary>
        private bool IsUsedInMappings(DestinationConfig cfg)
        {
            foreach (ConnectionConfig conn in _configuration.Connections)
            {
                if (conn.DefaultDestination.DestinationId == cfg.Id)
                {
                    return true;
                }

                foreach (ConnectionConfig.ConnectionDestinationMapping map in conn.DesinationMappings)
                {
                    if (map.DestinationId == cfg.Id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The edit handler reads neither argument, so passing null is enough.
        /// </summary>
        private void dgConnections_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btnEditConnection_Click(null, null);
        }

        /// <summary>
        /// The edit handler reads neither argument, so passing null is enough.
        /// </summary>
        private void dgDestinations_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            btnEditDestination_Click(null, null);
        }

        /// <summary>
        /// Asks only when ConfigInfo.IsConfigAltered is set, and returns true only for Yes. On No,
        /// or when nothing changed, it returns false and the close continues normally.
        /// </summary>
        private bool AskForServiceRestart()
        {
            //If config changed, do you want to restart the service?
            if (ConfigInfo.IsConfigAltered && MessageBox.Show(string.Format(Properties.Resources.MessageConfirmServiceRestart, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                return true;
            }

            DialogResult = DialogResult.None;

            return false;
        }

        /// <summary>
        /// Starting and Stopping hide both menu items and flash the icon. Any status other than
        /// Running, Starting or Stopping is shown as stopped, with only Start offered.
        /// </summary>
        private void UpdateStatusBarUI(ServiceStatus status)
        {
            if (status == ServiceStatus.Running)
            {
                toolStripStatusLabel.Text = string.Format(Properties.Resources.toolStripStatusLabelRunning, BrandProviderRegistry.Instance().GetServiceName());
                toolStripSplitButtonControl.Image = Properties.Resources.StatusbarConnected;
                toolStripMenuItemStart.Visible = false;
                toolStripMenuItemStop.Visible = true;
            }
            else if (status == ServiceStatus.Starting)
            {
                toolStripMenuItemStart.Visible = false;
                toolStripMenuItemStop.Visible = false;
                toolStripStatusLabel.Text = string.Format(Properties.Resources.MessageStartingService, BrandProviderRegistry.Instance().GetServiceName());
                FlashPendingStatus();
            }
            else if (status == ServiceStatus.Stopping)
            {
                toolStripMenuItemStart.Visible = false;
                toolStripMenuItemStop.Visible = false;
                toolStripStatusLabel.Text = string.Format(Properties.Resources.MessageStoppingService, BrandProviderRegistry.Instance().GetServiceName());
                FlashPendingStatus();
            }
            else
            {
                toolStripStatusLabel.Text = string.Format(Properties.Resources.toolStripStatusLabelStopped, BrandProviderRegistry.Instance().GetServiceName());
                toolStripSplitButtonControl.Image = Properties.Resources.StatusStopped;
                toolStripMenuItemStart.Visible = true;
                toolStripMenuItemStop.Visible = false;
            }
        }

        /// <summary>
        /// Because polling calls this about every 500 ms while the service is pending, the icon
        /// switches on each tick: an even count shows the connected image, an odd count the stopped
        /// image. Refresh repaints the strip immediately.
        /// </summary>
        private void FlashPendingStatus()
        {
            if (statusBarIconSemaphore % 2 == 0)
            {
                statusBarIconSemaphore++;
                toolStripSplitButtonControl.Image = Properties.Resources.StatusbarConnected;
                statusStrip1.Refresh();
            }
            else
            {
                statusBarIconSemaphore--;
                toolStripSplitButtonControl.Image = Properties.Resources.StatusStopped;
                statusStrip1.Refresh();
            }
        }

        /// <summary>
        /// The status bar is not set here. The next poll shows the service's new state.
        /// </summary>
        private void toolStripMenuItemStart_Click(object sender, EventArgs e)
        {
            try
            {
                GetServiceController().StartService();
                DialogResult = DialogResult.None;
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(Properties.Resources.MessageErrorStartingService, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripMenuItemStop_Click(object sender, EventArgs e)
        {
            try
            {
                GetServiceController().StopService();
                DialogResult = DialogResult.None;
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(Properties.Resources.MessageErrorStoppingService, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Stops and then starts the service through the same controller, and reports success or
        /// failure. The form closes either way. _forceClose is set first so the close message that
        /// Close sends is not intercepted again.
        /// </summary>
        private void RestartServiceAndClose()
        {
            try
            {
                IServiceController sc = GetServiceController();
                sc.StopService();
                sc.StartService();
                MessageBox.Show(string.Format(Properties.Resources.MessageServiceRestartedSuccess, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstance().LogError(this.GetType(), "There was an error restarting the service.", ex);
                MessageBox.Show(string.Format(Properties.Resources.MessageErrorRestartingService, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            _forceClose = true;
            Close();
        }

        /// <summary>
        /// 0x10 is the Win32 WM_CLOSE message, which also arrives when Close is called, as the
        /// Close button does. When the user accepts the restart, base handling is skipped for this
        /// message, and the form closes through RestartServiceAndClose instead.
        /// </summary>
        protected override void WndProc(ref Message m)
        {

            if (m.Msg == 0x10)
            {
                if (!_forceClose && AskForServiceRestart())
                {
                    RestartServiceAndClose();
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// Opens the destination-type menu just below the button's bottom edge.
        /// </summary>
        private void btnAddDestination_Click(object sender, EventArgs e)
        {
            SplitButtonDropDown.Show(btnAddDestination, 0, btnAddDestination.Height);
        }

        /// <summary>
        /// An empty handler stops the grid from raising its default error dialog when a cell value
        /// cannot be formatted or parsed.
        /// </summary>
        private void dgConnections_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        /// <summary>
        /// Raised by F1, so it opens the same help as the Help button.
        /// </summary>
        private void frmConfigMain_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            ShowHelp();
        }

        /// <summary>
        /// Picks the help topic from the selected tab: the connections tab gets one topic, and any
        /// other tab gets the other.
        /// </summary>
        private void ShowHelp()
        {
            int topicId = tabControl1.SelectedTab == tabPageConnections ? (int)HELPTOPICS.HELP_ALIAS__3_TWE_INTERNET_CONNECTION : (int)HELPTOPICS.HELP_ALIAS__2_EMAIL_ADDRESS_MAPPING_TABLE;
            ConfigInfo.HtmlHelp(this.Handle, BrandProviderRegistry.Instance().GetHelpPath(), (int)HELPCONTEXT.HELP_TOPIC__4_CONNECTOR_APPLICATION_CONFIGURATION_TOOL_USER_S_GUIDE, topicId);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the destination menu strip, which was created with it as its
            // container, so that menu is disposed here as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigMain));
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnAbout = new System.Windows.Forms.Button();
            this.SplitButtonDropDown = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripNewDestination = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSingleDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMultiDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageConnections = new System.Windows.Forms.TabPage();
            this.btnAddConnection = new System.Windows.Forms.Button();
            this.btnRemoveConnection = new System.Windows.Forms.Button();
            this.btnEditConnection = new System.Windows.Forms.Button();
            this.dgConnections = new System.Windows.Forms.DataGridView();
            this.tabPageDestinations = new System.Windows.Forms.TabPage();
            this.btnKCCredentials = new System.Windows.Forms.Button();
            this.btnRemoveDestination = new System.Windows.Forms.Button();
            this.btnEditDestination = new System.Windows.Forms.Button();
            this.dgDestinations = new System.Windows.Forms.DataGridView();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripSplitButtonControl = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItemStart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnAddDestination = new Galtarix.PRINOLOR.ImportConnector.Config.SplitButton();
            this.cboLanguage = new Galtarix.PRINOLOR.ImportConnector.Config.LanguageCombo();
            this.SplitButtonDropDown.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageConnections.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgConnections)).BeginInit();
            this.tabPageDestinations.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgDestinations)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnHelp
            // 
            resources.ApplyResources(this.btnHelp, "btnHelp");
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnAbout
            // 
            resources.ApplyResources(this.btnAbout, "btnAbout");
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.UseVisualStyleBackColor = true;
            this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
            // 
            // SplitButtonDropDown
            // 
            this.SplitButtonDropDown.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNewDestination,
            this.toolStripSeparator1,
            this.toolStripSingleDoc,
            this.toolStripMultiDoc});
            this.SplitButtonDropDown.Name = "SplitButtonDropDown";
            resources.ApplyResources(this.SplitButtonDropDown, "SplitButtonDropDown");
            // 
            // toolStripNewDestination
            // 
            this.toolStripNewDestination.Name = "toolStripNewDestination";
            resources.ApplyResources(this.toolStripNewDestination, "toolStripNewDestination");
            this.toolStripNewDestination.Click += new System.EventHandler(this.toolStripNewDEstination_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSingleDoc
            // 
            this.toolStripSingleDoc.Name = "toolStripSingleDoc";
            resources.ApplyResources(this.toolStripSingleDoc, "toolStripSingleDoc");
            this.toolStripSingleDoc.Click += new System.EventHandler(this.toolStripSingleDoc_Click);
            // 
            // toolStripMultiDoc
            // 
            this.toolStripMultiDoc.Name = "toolStripMultiDoc";
            resources.ApplyResources(this.toolStripMultiDoc, "toolStripMultiDoc");
            this.toolStripMultiDoc.Click += new System.EventHandler(this.toolStripMultiDoc_Click);
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageConnections);
            this.tabControl1.Controls.Add(this.tabPageDestinations);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPageConnections
            // 
            this.tabPageConnections.Controls.Add(this.btnAddConnection);
            this.tabPageConnections.Controls.Add(this.btnRemoveConnection);
            this.tabPageConnections.Controls.Add(this.btnEditConnection);
            this.tabPageConnections.Controls.Add(this.dgConnections);
            resources.ApplyResources(this.tabPageConnections, "tabPageConnections");
            this.tabPageConnections.Name = "tabPageConnections";
            this.tabPageConnections.UseVisualStyleBackColor = true;
            // 
            // btnAddConnection
            // 
            this.btnAddConnection.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnAddConnection, "btnAddConnection");
            this.btnAddConnection.Name = "btnAddConnection";
            this.btnAddConnection.UseVisualStyleBackColor = true;
            this.btnAddConnection.Click += new System.EventHandler(this.btnAddConnection_Click);
            // 
            // btnRemoveConnection
            // 
            this.btnRemoveConnection.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnRemoveConnection, "btnRemoveConnection");
            this.btnRemoveConnection.Name = "btnRemoveConnection";
            this.btnRemoveConnection.UseVisualStyleBackColor = true;
            this.btnRemoveConnection.Click += new System.EventHandler(this.btnRemoveConnection_Click);
            // 
            // btnEditConnection
            // 
            this.btnEditConnection.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnEditConnection, "btnEditConnection");
            this.btnEditConnection.Name = "btnEditConnection";
            this.btnEditConnection.UseVisualStyleBackColor = true;
            this.btnEditConnection.Click += new System.EventHandler(this.btnEditConnection_Click);
            // 
            // dgConnections
            // 
            this.dgConnections.AllowUserToAddRows = false;
            this.dgConnections.AllowUserToDeleteRows = false;
            this.dgConnections.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dgConnections, "dgConnections");
            this.dgConnections.MultiSelect = false;
            this.dgConnections.Name = "dgConnections";
            this.dgConnections.ReadOnly = true;
            this.dgConnections.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgConnections.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgConnections_CellDoubleClick);
            this.dgConnections.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgConnections_CellClick);
            this.dgConnections.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgConnections_DataError);
            // 
            // tabPageDestinations
            // 
            this.tabPageDestinations.Controls.Add(this.btnKCCredentials);
            this.tabPageDestinations.Controls.Add(this.btnRemoveDestination);
            this.tabPageDestinations.Controls.Add(this.btnEditDestination);
            this.tabPageDestinations.Controls.Add(this.dgDestinations);
            this.tabPageDestinations.Controls.Add(this.btnAddDestination);
            resources.ApplyResources(this.tabPageDestinations, "tabPageDestinations");
            this.tabPageDestinations.Name = "tabPageDestinations";
            this.tabPageDestinations.UseVisualStyleBackColor = true;
            // 
            // btnKCCredentials
            // 
            this.btnKCCredentials.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnKCCredentials, "btnKCCredentials");
            this.btnKCCredentials.Name = "btnKCCredentials";
            this.btnKCCredentials.UseVisualStyleBackColor = true;
            this.btnKCCredentials.Click += new System.EventHandler(this.btnKCCredentials_Click);
            // 
            // btnRemoveDestination
            // 
            this.btnRemoveDestination.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnRemoveDestination, "btnRemoveDestination");
            this.btnRemoveDestination.Name = "btnRemoveDestination";
            this.btnRemoveDestination.UseVisualStyleBackColor = true;
            this.btnRemoveDestination.Click += new System.EventHandler(this.btnRemoveDestination_Click);
            // 
            // btnEditDestination
            // 
            this.btnEditDestination.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnEditDestination, "btnEditDestination");
            this.btnEditDestination.Name = "btnEditDestination";
            this.btnEditDestination.UseVisualStyleBackColor = true;
            this.btnEditDestination.Click += new System.EventHandler(this.btnEditDestination_Click);
            // 
            // dgDestinations
            // 
            this.dgDestinations.AllowUserToAddRows = false;
            this.dgDestinations.AllowUserToDeleteRows = false;
            this.dgDestinations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dgDestinations, "dgDestinations");
            this.dgDestinations.MultiSelect = false;
            this.dgDestinations.Name = "dgDestinations";
            this.dgDestinations.ReadOnly = true;
            this.dgDestinations.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgDestinations.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgDestinations_CellDoubleClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonControl,
            this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // toolStripSplitButtonControl
            // 
            this.toolStripSplitButtonControl.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSplitButtonControl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemStart,
            this.toolStripMenuItemStop});
            this.toolStripSplitButtonControl.Image = global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.Galtarix32x32_16x16;
            resources.ApplyResources(this.toolStripSplitButtonControl, "toolStripSplitButtonControl");
            this.toolStripSplitButtonControl.Name = "toolStripSplitButtonControl";
            // 
            // toolStripMenuItemStart
            // 
            this.toolStripMenuItemStart.Name = "toolStripMenuItemStart";
            resources.ApplyResources(this.toolStripMenuItemStart, "toolStripMenuItemStart");
            this.toolStripMenuItemStart.Click += new System.EventHandler(this.toolStripMenuItemStart_Click);
            // 
            // toolStripMenuItemStop
            // 
            this.toolStripMenuItemStop.Name = "toolStripMenuItemStop";
            resources.ApplyResources(this.toolStripMenuItemStop, "toolStripMenuItemStop");
            this.toolStripMenuItemStop.Click += new System.EventHandler(this.toolStripMenuItemStop_Click);
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // btnAddDestination
            // 
            resources.ApplyResources(this.btnAddDestination, "btnAddDestination");
            this.btnAddDestination.ContextMenuStrip = this.SplitButtonDropDown;
            this.btnAddDestination.Name = "btnAddDestination";
            this.btnAddDestination.UseVisualStyleBackColor = true;
            this.btnAddDestination.Click += new System.EventHandler(this.btnAddDestination_Click);
            // 
            // cboLanguage
            // 
            this.cboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cboLanguage, "cboLanguage");
            this.cboLanguage.Name = "cboLanguage";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cboLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.btnAbout);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "frmConfigMain";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmConfigMain_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmConfigMain_HelpRequested);
            this.SplitButtonDropDown.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageConnections.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgConnections)).EndInit();
            this.tabPageDestinations.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgDestinations)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
