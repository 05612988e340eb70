/*
 * Drives the main configuration window's navigation bar, grid double-clicks and Windows service
 * control. SetNavBarItems recomputes which navigation items are usable from the selected tab, the
 * grid that has focus and the row counts of the grids. InitShortCuts pairs resource-named
 * shortcuts with the same handler methods the link-click and double-click handlers call. Service
 * status is polled by a half-second timer whose callbacks are handed to a lazily created service
 * controller. Each status result is marshalled onto the UI thread, where UpdateStatusBarUI sets
 * the start, stop, restart and license items and the status bar to match.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Diagnostics;
using System.Drawing;
using System.Timers;

using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.Diagnostics.Tracing;
using Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmConfigMainEx : Form
    {
        #region Navbar enable/disable
        /// <summary>
        /// Rebuilds the enabled state of every edit item from scratch: everything is switched off
        /// first, then only the items that fit the current tab and the grid named by gridId are
        /// switched back on. For example, on tab 0 with gridId equal to GRID_DESTINATIONS and 3
        /// destination rows, only destination add, edit and remove and connection add end up
        /// enabled.
        /// </summary>
        private void SetNavBarItems(string gridId)
        {
            // disable all in general
            nbItConfigMainExDestinationAdd.Enabled = false;
            nbItConfigMainExDestinationEdit.Enabled = false;
            nbItConfigMainExDestinationRemove.Enabled = false;

            nbItConfigMainExConnectionAdd.Enabled = false;
            nbItConfigMainExConnectionEdit.Enabled = false;
            nbItConfigMainExConnectionRemove.Enabled = false;

            nbItConfigMainExDestimappingAdd.Enabled = false;
            nbItConfigMainExDestimappingUp.Enabled = false;
            nbItConfigMainExDestimappingDown.Enabled = false;
            nbItConfigMainExDestimappingEdit.Enabled = false;
            nbItConfigMainExDestimappingRemove.Enabled = false;

            nbItConfigMainExXmlSchemaAdd.Enabled = false;
            nbItConfigMainExXmlSchemaEditData.Enabled = false;
            nbItConfigMainExXmlSchemaRemove.Enabled = false;

            nbItConfigMainExEDISchemaAdd.Enabled = false;
            nbItConfigMainExEDISchemaEditData.Enabled = false;
            nbItConfigMainExEDISchemaRemove.Enabled = false;

            // Tab index 0 holds the destinations, connections and destination mapping grids; every
            // other tab index falls into the schema branch below.
            if (xtraTabCtrlConfigMainEx.SelectedTabPageIndex == 0)
            {
                // A connection can only be added once at least one destination exists, because a
                // connection is checked against the destination count here and nowhere else.
                nbItConfigMainExConnectionAdd.Enabled = gridViewDestinations.RowCount > 0;
                nbItConfigMainExDestinationAdd.Enabled = true;

                if (gridId.Equals(GRID_CONNECTIONS))
                {
                    // Adding a mapping from the connections grid also needs a focused connection
                    // row, since FocusedRowHandle is Int32.MinValue when no row has focus.
                    nbItConfigMainExDestimappingAdd.Enabled = gridViewDestinations.RowCount > 0 && gridViewConnections.FocusedRowHandle != Int32.MinValue;

                    nbItConfigMainExConnectionRemove.Enabled = gridViewConnections.RowCount > 0;
                    nbItConfigMainExConnectionEdit.Enabled = gridViewConnections.RowCount > 0;
                }

                if (gridId.Equals(GRID_DESTINATIONMAPPING))
                {
                    // Inside the mapping grid a parent connection row is already implied, so only
                    // the destination count is checked; up, down, edit and remove are enabled
                    // without checking the row count.
                    nbItConfigMainExDestimappingAdd.Enabled = gridViewDestinations.RowCount > 0;
                    nbItConfigMainExDestimappingUp.Enabled = true;
                    nbItConfigMainExDestimappingDown.Enabled = true;
                    nbItConfigMainExDestimappingEdit.Enabled = true;
                    nbItConfigMainExDestimappingRemove.Enabled = true;
                }

                if (gridId.Equals(GRID_DESTINATIONS))
                {
                    nbItConfigMainExDestinationEdit.Enabled = gridViewDestinations.RowCount > 0;
                    nbItConfigMainExDestinationRemove.Enabled = gridViewDestinations.RowCount > 0;
                }
            }
            else
            {
                // Schema add items are always enabled on the schema tab; edit and remove wait
                // until their own grid has focus and holds at least one row.
                nbItConfigMainExXmlSchemaAdd.Enabled = true;

                if (gridId.Equals(GRID_XMLSCHEMAS))
                {
                    nbItConfigMainExXmlSchemaEditData.Enabled = gridViewXmlSchemas.RowCount > 0;
                    nbItConfigMainExXmlSchemaRemove.Enabled = gridViewXmlSchemas.RowCount > 0;
                }

                // Destination add is enabled on both tab branches, so it is never left disabled
                // after this method runs.
                nbItConfigMainExDestinationAdd.Enabled = true;

                if (gridId.Equals(GRID_DESTINATIONS))
                {
                    nbItConfigMainExDestinationRemove.Enabled = gridViewDestinations.RowCount > 0;
                    nbItConfigMainExDestinationEdit.Enabled = gridViewDestinations.RowCount > 0;
                }

                nbItConfigMainExEDISchemaAdd.Enabled = true;

                if (gridId.Equals(GRID_EDISCHEMAS))
                {
                    nbItConfigMainExEDISchemaEditData.Enabled = gridViewEDISchemas.RowCount > 0;
                    nbItConfigMainExEDISchemaRemove.Enabled = gridViewEDISchemas.RowCount > 0;
                }
            }
        }

        #endregion



        /// <summary>
        /// Linear search through the configured destinations that returns the first entry whose Id
        /// matches, or null when none does. The result feeds log messages through string
        /// formatting, where a null prints as empty text.
        /// </summary>
        private DestinationConfig GetDestinationConfig(int id)
        {
            DestinationConfig retVal = null;

            foreach (DestinationConfig config in _configuration.Destinations)
            {
                if (config.Id == id)
                {
                    retVal = config;
                    break;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Maps a data object back to its row handle by comparing each row handle from 0 to
        /// RowCount - 1 against the object by reference, since both are typed as object. A null
        /// object or one not shown in the view yields GridControl.InvalidRowHandle, so callers must
        /// check for that value before using the result.
        /// </summary>
        private int FindRowHandleByRow(DevExpress.XtraGrid.Views.Grid.GridView view, object o)
        {
            if (o != null)
            {
                for (int i = 0; i < view.RowCount; ++i)
                {
                    if (view.GetRow(i) == o)
                    {
                        return i;
                    }
                }
            }

            return DevExpress.XtraGrid.GridControl.InvalidRowHandle;
        }


        // Shortcuts
        #region ShortCuts

        public void InitShortCuts()
        {
            // Builds the shortcut list from scratch on each call, so repeated calls replace the
            // shortcuts instead of piling up duplicates.
            Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "InitShortCuts");

            ShortCuts.Clear();

            // Each row is a triple: the resource text that defines the shortcut, the handler to
            // run, and the navigation item the shortcut belongs to. The three columns are read by
            // position in the loop below, so a new row must keep that order.
            object[,] shortcutMap = 
            {
                {Config.Properties.Resources.nbItConfigMainExConnectionAdd, new ShorcutDelegate(AddNewConnection), this.nbItConfigMainExConnectionAdd},

                {Config.Properties.Resources.nbItConfigMainExConnectionEdit, new ShorcutDelegate(EditConnection), this.nbItConfigMainExConnectionEdit},
                {Config.Properties.Resources.nbItConfigMainExConnectionRemove, new ShorcutDelegate(RemoveConnection), this.nbItConfigMainExConnectionRemove},

                {Config.Properties.Resources.nbItConfigMainExDestimappingDown, new ShorcutDelegate(MoveDestinationMappingDown), this.nbItConfigMainExDestimappingDown},
                {Config.Properties.Resources.nbItConfigMainExDestimappingUp, new ShorcutDelegate(MoveDestinationMappingUp), this.nbItConfigMainExDestimappingUp},
                {Config.Properties.Resources.nbItConfigMainExDestimappingAdd, new ShorcutDelegate(AddNewDestinationMapping), this.nbItConfigMainExDestimappingAdd},
                {Config.Properties.Resources.nbItConfigMainExDestimappingRemove, new ShorcutDelegate(RemoveDestinationMapping), this.nbItConfigMainExDestimappingRemove},
                {Config.Properties.Resources.nbItConfigMainExDestimappingEdit, new ShorcutDelegate(EditDestinationMapping), this.nbItConfigMainExDestimappingEdit},

                {Config.Properties.Resources.nbItConfigMainExDestinationAdd, new ShorcutDelegate(AddNewDestination), this.nbItConfigMainExDestinationAdd},
                {Config.Properties.Resources.nbItConfigMainExDestinationEdit, new ShorcutDelegate(EditDestination), this.nbItConfigMainExDestinationEdit},
                {Config.Properties.Resources.nbItConfigMainExDestinationRemove, new ShorcutDelegate(RemoveDestination), this.nbItConfigMainExDestinationRemove},

                {Config.Properties.Resources.nbItConfigMainExXmlSchemaAdd, new ShorcutDelegate(AddNewXmlSchema), this.nbItConfigMainExXmlSchemaAdd},
                {Config.Properties.Resources.nbItConfigMainExXmlSchemaRemove, new ShorcutDelegate(RemoveXmlSchema), this.nbItConfigMainExXmlSchemaRemove},
                {Config.Properties.Resources.nbItConfigMainExXmlSchemaEditData, new ShorcutDelegate(EditXmlData), this.nbItConfigMainExXmlSchemaEditData},

                {Config.Properties.Resources.btnHelpMain, new ShorcutDelegate(ShowHelp), this.nbItConfigMainExHelp},
                {Config.Properties.Resources.btnKCCredentialsMain, new ShorcutDelegate(EditKCCredentialsDialog), this.nbItConfigMainExGeneralSettings},
                {Config.Properties.Resources.nbItConfigMainExDone, new ShorcutDelegate(Exit), this.nbItConfigMainExDone},
                {Config.Properties.Resources.nbItConfigMainExAbout, new ShorcutDelegate(ShowAbout), this.nbItConfigMainExAbout},

                {Config.Properties.Resources.nbItConfigMainExTestLicense, new ShorcutDelegate(TestFeatureLicenses), this.nbItConfigMainExTestLicense},
                {Config.Properties.Resources.nbItConfigMainExStartService, new ShorcutDelegate(StartService), this.nbItConfigMainExStartService},
                {Config.Properties.Resources.nbItConfigMainExStopService, new ShorcutDelegate(StopService), this.nbItConfigMainExStopService},
                {Config.Properties.Resources.nbItConfigMainExRestartService, new ShorcutDelegate(RestartServiceEx), this.nbItConfigMainExRestartService},
                
                {Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.nbItConfigWebservices, new ShorcutDelegate(this.ConfigureWs), this.nbItConfigWebservices },
        {Config.Properties.Resources.nbItConfigMainExLanguage, new ShorcutDelegate(ConfigLanguage), this.nbItConfigMainExLanguage }
            };

            // GetLength(0) is the number of rows in the map. Entries for which CreateShortCut
            // returns null are left out of ShortCuts without any error being raised.
            for (int ii = 0; ii < shortcutMap.GetLength(0); ++ii)
            {
                ShortCut shortCut = ShortCut.CreateShortCut((string)shortcutMap[ii, 0], (ShorcutDelegate)shortcutMap[ii, 1], shortcutMap[ii, 2]);
                if (shortCut != null)
                {
                    ShortCuts.Add(shortCut);
                }
            }

            Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "InitShortCuts");
        }

        /// <summary>
        /// Link clicks and shortcuts go through the same AddNewDestinationMapping and
        /// EditDestinationMapping methods, so both paths behave the same way.
        /// </summary>
        private void nbItConfigMainExDestimappingAdd_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "nbItConfigMainExDestimappingAdd_LinkClicked");
            this.AddNewDestinationMapping();
            Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "nbItConfigMainExDestimappingAdd_LinkClicked");
        }

        private void nbItConfigMainExDestimappingEdit_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "nbItConfigMainExDestimappingEdit_LinkClicked");
            this.EditDestinationMapping();
            Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "nbItConfigMainExDestimappingEdit_LinkClicked");
        }

        /// <summary>
        /// Opens the edit dialog for the destination mapping focused in the nested detail grid, and
        /// saves the whole configuration when the dialog returns OK.
        /// </summary>
        private void EditDestinationMapping()
        {
            Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "EditDestinationMapping");

            // The mapping grid is a detail view inside the connections grid control, so it is
            // taken from FocusedView. The name check makes the method do nothing when the master
            // connections view has focus instead.
            DevExpress.XtraGrid.Views.Grid.GridView gridViewDestimappings = (DevExpress.XtraGrid.Views.Grid.GridView)this.gridConfigMainExConnections.FocusedView;
            if (gridViewDestimappings.Name == GRID_DESTINATIONMAPPING)
            {
                // SourceRowHandle is the handle of the master row that owns this detail view, so
                // looking it up in the parent view gives the connection the mapping belongs to.
                DevExpress.XtraGrid.Views.Grid.GridView pView = (DevExpress.XtraGrid.Views.Grid.GridView)gridViewDestimappings.ParentView;
                int intRowHandle = gridViewDestimappings.SourceRowHandle;

                ConnectionConfig selectedConnection = (ConnectionConfig)pView.GetRow(intRowHandle);
                ConnectionConfig.ConnectionDestinationMapping destimapping = (ConnectionConfig.ConnectionDestinationMapping)gridViewDestimappings.GetFocusedRow();

                if (destimapping != null)
                {
                    // The dialog is created through the brand provider and cast to
                    // frmEditDestMapping. It is disposed as soon as it closes, and only the stored
                    // DialogResult is used after that.
                    frmEditDestMapping frmEditDestMapping = (frmEditDestMapping)BrandProviderRegistry.Instance().CreateNewDestMappingForm(selectedConnection, destimapping, _configuration);
                    DialogResult mappingResult = frmEditDestMapping.ShowDialog();
                    frmEditDestMapping.Dispose();
                    if (DialogResult.OK == mappingResult)
                    {
                        try
                        {
                            // The grid is refreshed and focused again only after the save
                            // succeeds. If SaveConfig throws, the exception is logged with the
                            // destination looked up by the mapping's Id, and an error box is
                            // shown.
                            this._configuration.SaveConfig();
                            gridViewDestimappings.RefreshData();
                            this.gridConfigMainExConnections.Select();
                            _logger.Debug(String.Format("Destination mapping changed destination={0} service={1}", GetDestinationConfig(destimapping.Id), destimapping.Service));
                        }
                        catch (Exception exc)
                        {
                            _logger.Error(String.Format("Error changing destination mapping destination={0}, service={1}", GetDestinationConfig(destimapping.Id), destimapping.Service), exc);
                            MessageBox.Show(Config.Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "EditDestinationMapping");
        }
        
        private void gridViewDestinationMappings_DoubleClick(object sender, EventArgs e)
        {
            Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "gridViewDestinationMappings_DoubleClick");                       
            this.EditDestinationMapping();
            Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "gridViewDestinationMappings_DoubleClick");                       
        }

        private void gridViewConnections_DoubleClick(object sender, EventArgs e)
        {
            // AbsoluteIndex 0 is the expansion column, so a double-click there expands the row and
            // does not open the connection editor.
            if (this.gridViewConnections.FocusedColumn.AbsoluteIndex > 0)   // avoids editing a connection on doublecek of the expansion-column
            {
                Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "gridViewConnections_DoubleClick");
                this.EditConnection();
                Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "gridViewConnections_DoubleClick");
            }
        }

        private void gridViewDestinations_DoubleClick(object sender, EventArgs e)
        {
            Logging.LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "");
            Logging.LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "");
            this.EditDestination();
        }


        private void gridViewDestinations_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            // Supplies the display text for the unbound "XmlTypeUnbound" column, and only when the
            // grid asks for a value (IsGetData). Values the grid writes back are ignored.
            if (e.Column.FieldName == "XmlTypeUnbound" && e.IsGetData)
            {
                // e.Row is the data source row of the cell, whatever the sort order of the view.
                DestinationConfig destConfig = (DestinationConfig)e.Row;

                if (destConfig != null)
                {
                    // With both parts set, the text is built from the XmlTypeDisplayStyle resource
                    // format with the namespace as {0} and the root element as {1}. With no
                    // namespace, the root element is shown alone. With no root element, e.Value is
                    // left as it is.
                    if (!String.IsNullOrEmpty(destConfig.XmlTypeNamespace) && !String.IsNullOrEmpty(destConfig.XmlTypeRootElement))
                    {
                        e.Value = String.Format(global::Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.XmlTypeDisplayStyle, destConfig.XmlTypeNamespace, destConfig.XmlTypeRootElement);
                    }
                    else if (String.IsNullOrEmpty(destConfig.XmlTypeNamespace) && !String.IsNullOrEmpty(destConfig.XmlTypeRootElement))
                    {
                        e.Value = destConfig.XmlTypeRootElement;
                    }
                }
                else
                {
                    e.Value = "";
                }
            }
        }

        #endregion

        #region service control

        /// <summary>
        /// Creates the service controller on first use and keeps it for later calls. The factory
        /// receives the status-check callback, the timer stop and start callbacks, and this form.
        /// </summary>
        private IServiceController GetServiceController()
        {
            if (_serviceController == null)
            {
                ServiceControllerFactory serviceControllerFactory = new ServiceControllerFactory();
                _serviceController = serviceControllerFactory.GetServiceController(
                    new CheckStatusHandler(this.CheckSetServiceStatus),
                    new StopTimerHandler(this.StopServiceCheckTimer),
                    new StartTimerHandler(this.StartServiceCheckTimer), this);
            }
            return _serviceController;
        }

        /// <summary>
        /// Queries the status on the calling thread, which can be the timer's thread-pool thread.
        /// It then hands the result to UpdateStatusBarUI on the UI thread; BeginInvoke returns at
        /// once, so the timer thread never waits for the UI to draw.
        /// </summary>
        private void CheckSetServiceStatus()
        {
            ServiceStatus status = GetServiceController().GetServiceStatus();
            if (this.InvokeRequired)
            {
                UpdateStatusBarUIHandler updateStatusBarUIHandler = new UpdateStatusBarUIHandler(this.UpdateStatusBarUI);
                this.BeginInvoke(updateStatusBarUIHandler, new object[] { status });
            }
            else
            {
                this.UpdateStatusBarUI(status);
            }
        }

        /// <summary>
        /// Running enables stop and restart, Starting and Stopping disable all three service
        /// commands, and any other status enables start and the license test. The Tag of the
        /// service item is set only for Running (1) and the fallback case (0), so during a
        /// transition it keeps its previous value.
        /// </summary>
        private void UpdateStatusBarUI(ServiceStatus status)
        {
            if (status == ServiceStatus.Running)
            {
                this.nbItConfigMainExTestLicense.Enabled = false;
                this.nbItConfigMainExRestartService.Enabled = true;
                this.nbItConfigMainExStopService.Enabled = true;
                this.nbItConfigMainExStartService.Enabled = false;
                this.nbItConfigMainExService.Tag = 1;
                this.nbItConfigMainExService.Enabled = true;
                // The last startup error is refreshed only in the Running and fallback branches,
                // so the error label does not change while a start or stop is still in progress.
                ShowLastServiceStartupError();
                toolStripStatusLabelServiceStatus.Image = Config.Properties.Resources.StatusbarConnected;
                toolStripStatusLabelServiceStatus.Text = Properties.Resources.messageServiceRunning;
            }
            else if (status == ServiceStatus.Starting)
            {
                this.nbItConfigMainExRestartService.Enabled = false;
                this.nbItConfigMainExStopService.Enabled = false;
                this.nbItConfigMainExStartService.Enabled = false;
                this.nbItConfigMainExTestLicense.Enabled = false;
                toolStripStatusLabelServiceStatus.Text = Properties.Resources.messageServiceStarting;
                toolStripStatusLabelServiceStatus.Image = Config.Properties.Resources.StatusStopping;
            }
            else if (status == ServiceStatus.Stopping)
            {
                this.nbItConfigMainExRestartService.Enabled = false;
                this.nbItConfigMainExStopService.Enabled = false;
                this.nbItConfigMainExStartService.Enabled = false;
                this.nbItConfigMainExTestLicense.Enabled = false;
                toolStripStatusLabelServiceStatus.Text = Properties.Resources.messageServiceStopping;
                toolStripStatusLabelServiceStatus.Image = Config.Properties.Resources.StatusStopping;
            }
            else
            {
                this.nbItConfigMainExRestartService.Enabled = false;
                this.nbItConfigMainExStopService.Enabled = false;
                this.nbItConfigMainExStartService.Enabled = true;
                this.nbItConfigMainExTestLicense.Enabled = true;
                this.nbItConfigMainExService.Tag = 0;
                this.nbItConfigMainExService.Enabled = true;
                ShowLastServiceStartupError();
                toolStripStatusLabelServiceStatus.Image = Config.Properties.Resources.StatusStopped;
                toolStripStatusLabelServiceStatus.Text = Properties.Resources.messageServiceStopped;
            }

            // For the PRINOLOR brand the license test item is hidden after the branch above has
            // set its Enabled state, whatever the service status is.
            if (BrandProviderRegistry.IsPRINOLOR)
            {
                this.nbItConfigMainExTestLicense.Visible = false;
            }
        }

        /// <summary>
        /// Creates a new 500 ms timer on each call. StopServiceCheckTimer stops and disposes the
        /// timer held in _serviceCheckTimer, so a start has to come before a stop.
        /// </summary>
        private void StartServiceCheckTimer()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "StartServiceCheckTimer");
            _serviceCheckTimer = new System.Timers.Timer();
            _serviceCheckTimer.Interval = 500;
            _serviceCheckTimer.Elapsed += new ElapsedEventHandler(_serviceCheckTimer_Elapsed);
            _serviceCheckTimer.Start();
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "StartServiceCheckTimer");
        }

        private void StopServiceCheckTimer()
        {
            _serviceCheckTimer.Stop();
            _serviceCheckTimer.Dispose();
        }

        /// <summary>
        /// Stopping the timer while the status is checked prevents ticks from overlapping when a
        /// status query takes longer than 500 ms. Any exception is swallowed, and because Start
        /// follows the check inside the try block, polling then stops until StartServiceCheckTimer
        /// runs again.
        /// </summary>
        private void _serviceCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                _serviceCheckTimer.Stop();
                this.CheckSetServiceStatus();
                _serviceCheckTimer.Start();
            }
            catch
            {
            }
        }


        /// <summary>
        /// obj is the navigation item that triggered the command. The restart item matches both
        /// blocks below, so a restart runs stop and then start. If the stop fails, the start is
        /// still attempted.
        /// </summary>
        private void StartOrStopService(object obj)
        {
            int LastErrorCode = 0;
            string LastErrorMessage = "";

            // All three service commands are disabled up front. They stay disabled until
            // UpdateStatusBarUI sets them again from a later status check.
            this.nbItConfigMainExStartService.Enabled = false;
            this.nbItConfigMainExRestartService.Enabled = false;
            this.nbItConfigMainExStopService.Enabled = false;

            // The brand's last error is cleared first, so the ShowLastServiceStartupError call at
            // the end reflects only this attempt.
            BrandProviderRegistry.Instance().SetLastError(0, "");

            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "StartOrStopService");

            if (obj == this.nbItConfigMainExStopService || obj == this.nbItConfigMainExRestartService)
            {
                try
                {
                    toolStripStatusLabelServiceStatus.Text = Properties.Resources.messageServiceStopping;
                    toolStripStatusLabelServiceStatus.Image = Config.Properties.Resources.StatusStopping;
                    GetServiceController().StopService();

                    // Resetting the form's own DialogResult to None keeps a result set during the
                    // command from closing the window when it is shown modally.
                    this.DialogResult = DialogResult.None;
                }
                catch (Exception)
                {
                    MessageBox.Show(string.Format(Properties.Resources.MessageErrorStoppingService, Config.Brand.BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            if (obj == this.nbItConfigMainExStartService || obj == this.nbItConfigMainExRestartService)
            {
                try
                {
                    toolStripStatusLabelServiceStatus.Text = Properties.Resources.messageServiceStarting;
                    toolStripStatusLabelServiceStatus.Image = Config.Properties.Resources.StatusStopping;
                    GetServiceController().StartService();
                    // The configuration counts as unaltered only after a successful start, because
                    // StartService throwing skips this line. AskForServiceRestart therefore keeps
                    // prompting until a start succeeds.
                    ConfigInfo.IsConfigAltered = false;
                }

                catch (Exception s)
                {
                    Config.Brand.BrandProviderRegistry.Instance().GetLastError(out LastErrorCode, out LastErrorMessage);
                    _logger.Error(s);

                    // The brand's recorded error message takes priority in the error box. The
                    // exception's own message is used only when no recorded message exists.
                    if (!String.IsNullOrEmpty(LastErrorMessage))
                    {
                        MessageBox.Show(string.Format(Properties.Resources.MessageErrorStartingService2, Config.Brand.BrandProviderRegistry.Instance().GetServiceName(), LastErrorMessage), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(Properties.Resources.MessageErrorStartingService2, Config.Brand.BrandProviderRegistry.Instance().GetServiceName(), s.Message), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            ShowLastServiceStartupError();
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "StartOrStopService");
        }



        /// <summary>
        /// Shows the brand's last service error in the status bar, prefixed with the label
        /// resource, when the error code is nonzero, and clears the label when the code is 0. The
        /// lock on _syncObject serializes reading and writing the label against any other code that
        /// locks the same object.
        /// </summary>
        private void ShowLastServiceStartupError()
        {
            lock (_syncObject)
            {
                int lastErrorCode = 0;
                string lastErrorMessage = "";

                Config.Brand.BrandProviderRegistry.Instance().GetLastError(out lastErrorCode, out lastErrorMessage);
                if (lastErrorCode != 0)
                {
                    toolStripStatusLabelLastError.Text = String.Format("{0}{1}", Properties.Resources.toolStripStatusLabelLastError, lastErrorMessage);
                }
                else
                {
                    toolStripStatusLabelLastError.Text = "";
                }
            }
        }


        #endregion

        #region komplete menu

        /// <summary>
        /// Opens the credentials dialog with this window's configuration and saves the
        /// configuration only when the dialog returns OK. The using block disposes the dialog
        /// whether or not the save succeeds.
        /// </summary>
        private void EditKCCredentialsDialog()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "EditKCCredentialsDialog");

            WaitForm.ShowMessage(this, Properties.Resources.MessageLoadingConfiguration);
            WaitForm.HideMessage();
            using (frmCaptureCredentials frm = new frmCaptureCredentials(_configuration))
            {
                DialogResult dr = frm.ShowDialog();

                if (DialogResult.OK == dr)
                {
                    try
                    {
                        _configuration.SaveConfig();
                        _logger.Info(String.Format("Saved new Capture Credentials"));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("Error saving Galtarix Capture Credentials", ex);
                        MessageBox.Show(Properties.Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "EditKCCredentialsDialog");
            // As in StartOrStopService, the form's DialogResult is set back to None so this window
            // stays open after the dialog closes.
            DialogResult = DialogResult.None;
        }

        private void ShowHelp()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "ShowHelp");

            BrandProviderRegistry.Instance().GetWebHelpPath();
            // The help page is a fixed file name appended with a backslash to the brand's web help
            // folder path.
            WebHelp.Instance.ShowHelp(
                    String.Format("{0}\\{1}", BrandProviderRegistry.Instance().GetWebHelpPath(), "c_kcpluginwindow.html")
                    );


            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "ShowHelp");

        }

        private void nbItConfigMainExGeneralSettings_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "nbItConfigMainExGeneralSettings_LinkClicked");
            EditKCCredentialsDialog();
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "nbItConfigMainExGeneralSettings_LinkClicked");
        }

        private void nbItConfigMainExHelp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "nbItConfigMainExHelp_LinkClicked");
            ShowHelp();
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "nbItConfigMainExHelp_LinkClicked");
        }

        /// <summary>
        /// Returns true only when the configuration has changed since the last successful service
        /// start and the user answers Yes. With no changes it returns false without showing the
        /// question.
        /// </summary>
        private bool AskForServiceRestart()
        {
            bool restartService = false;
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "AskForServiceRestart");
            if (ConfigInfo.IsConfigAltered)
            {
                restartService = MessageBox.Show(string.Format(Properties.Resources.MessageConfirmServiceRestart, Config.Brand.BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? true : false;
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "AskForServiceRestart");
            return restartService;
        }

        #endregion
    }
}
