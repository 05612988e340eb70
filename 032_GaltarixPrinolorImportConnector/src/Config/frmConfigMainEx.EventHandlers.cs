/*
 * Partial of a WinForms configuration form. On a user close it saves a pending edit to the
 * connections grid. For brands other than PRINOLOR it then offers to switch the brand's service to
 * automatic start and to restart it. It also keeps the connections grid's detail views indented to
 * its first column, and moves focus and selection styling among several grids as focus changes.
 * Nav bar links open modal dialogs or call StartOrStopService. The shared _configuration object is
 * saved through SaveConfig, and ConfigInfo.IsConfigAltered is cleared once the prompts are
 * handled.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using System.ServiceProcess;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.ServiceControl;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

using Galtarix.Common.DORVOLINLog;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmConfigMainEx : Form
    {
        #region _eventHandlers_


        /// <summary>
        /// Runs its steps in a fixed order: commit any pending row edit, then ask about the startup
        /// mode, then offer a restart. Only CloseReason.UserClosing gets this handling; any other
        /// close reason goes straight to e.Cancel = false.
        /// </summary>
        private void frmConfigMainEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "frmConfigMainEx_FormClosing");

            if (e.CloseReason == CloseReason.UserClosing)
            {
                var view = gridConfigMainExConnections.FocusedView as ColumnView;

                // FocusedRowModified is true while the focused row holds edits that have not been
                // posted to its data source.
                if (view.FocusedRowModified)
                {
                    // CloseEditor first moves the value from an open in-place editor into the row,
                    // so UpdateCurrentRow posts it; without this, the last typed value would be
                    // dropped.
                    view.CloseEditor();
                    // UpdateCurrentRow returns false when the row fails validation or cannot be
                    // posted, and in that case nothing is saved.
                    if (gridViewConnections.UpdateCurrentRow())
                        UpdateConfiguration();
                }

                // For the PRINOLOR brand the altered flag is cleared and the startup-mode and restart
                // prompts are never shown.
                if (BrandProviderRegistry.IsPRINOLOR)
                {
                    ConfigInfo.IsConfigAltered = false;
                    // This early return also skips the e.Cancel assignment and the exit trace at
                    // the end of the handler.
                    return;
                }

                var serviceName = BrandProviderRegistry.Instance().GetServiceName();

                // Check the service's startup mode
                try
                {
                    var svcInfo = ServiceHelper.GetServiceInfo(serviceName);
                    // The && short-circuits, so the Yes/No question appears only when the reported
                    // start type differs from ServiceStartMode.Automatic compared as an integer.
                    if (svcInfo.startType != (int)ServiceStartMode.Automatic &&
                        DialogResult.Yes == // ask to change startup mode
                            MessageBox.Show(String.Format(Resources.MessageServiceStartupType, serviceName),
                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question))
                    {
                        var startMode = ServiceStartMode.Automatic;
                        try
                        {
                            // A failure here is caught by the inner handler, so the user sees the
                            // modify-startup error and not the get-info error below.
                            ServiceHelper.ChangeStartMode(serviceName, startMode);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show(
                                String.Format(Resources.MessageErrorServiceModifyStartupType, serviceName),
                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }

                }
                catch (Exception)
                {
                    // If reading the service info fails, the startup question is skipped, but the
                    // restart prompt below still runs.
                    MessageBox.Show(String.Format(Resources.MessageErrorServiceGetInfo, serviceName),
                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (AskForServiceRestart())
                {
                    RestartService();
                    // RestartService catches its own exceptions, so the altered flag is cleared
                    // once the user accepts the restart, even if the restart itself failed.
                    ConfigInfo.IsConfigAltered = false;
                }
            }
 
            // Reached on every path except the PRINOLOR return above, so the close always goes
            // ahead.
            e.Cancel = false;

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "frmConfigMainEx_FormClosing");
        }

        /// <summary>
        /// Stops and then starts the service through the controller returned by
        /// GetServiceController. An exception from either call is logged and shown as an error and
        /// is not rethrown. The success message appears only when both calls return.
        /// </summary>
        private void RestartService()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "RestartService");

            try
            {
                var sc = GetServiceController();
                sc.StopService();
                sc.StartService();
                MessageBox.Show(this, String.Format(Resources.MessageServiceRestartedSuccess, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogRegistry.GetLoggerInstance().LogError(GetType(), "There was an error restarting the service.", ex);
                MessageBox.Show(String.Format(Resources.MessageErrorRestartingService, BrandProviderRegistry.Instance().GetServiceName()), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "RestartService");
        }

        /// <summary>
        /// Only a change in the IsActive column saves the configuration at once; edits to other
        /// columns do not trigger a save here.
        /// </summary>
        private void gridViewConnections_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "IsActive")
            {
                UpdateConfiguration();
            }
        }

        /// <summary>
        /// Writes _configuration through SaveConfig. A failure is logged with its message text and
        /// shown to the user but not rethrown, so callers carry on as if the save had succeeded.
        /// </summary>
        private void UpdateConfiguration()
        {
            try
            {
                _configuration.SaveConfig();
            }
            catch (Exception ex)
            {
                _logger.Error(String.Format("Error saving configuration {0}", ex.Message));
                MessageBox.Show(Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// For cells in the first visible column, a master row with no detail rows gets an empty
        /// button rectangle, so no expand button is drawn for it.
        /// </summary>
        private void gridViewConnections_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {

            DevExpress.XtraGrid.Views.Grid.GridView currentView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            if (e.Column.VisibleIndex == 0)
            {
                if (currentView.IsMasterRowEmpty(e.RowHandle))
                {
                    (e.Cell as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo).CellButtonRect = Rectangle.Empty;
                }
            }
        }

        void UpdateDetailIndent(DevExpress.XtraGrid.Views.Grid.GridView gv)
        {
            // Sets the detail level indent to the first column's visible width, so nested views
            // start where the second column starts; a first column 20 pixels wide gives an indent
            // of 20.
            gv.LevelIndent = gv.Columns[0].VisibleWidth;
        }
        private void gridViewConnections_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            // Resizing any other column leaves the detail indent unchanged.
            if (e.Column != gv.Columns[0]) return;
            UpdateDetailIndent(gv);
        }
        private void gridConfigMainExConnections_SizeChanged(object sender, EventArgs e)
        {
            // A resize of the grid control can change the first column's visible width, so the
            // indent is recomputed from the main view.
            DevExpress.XtraGrid.Views.Grid.GridView gv = ((DevExpress.XtraGrid.GridControl)sender).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            UpdateDetailIndent(gv);
        }

        private void gridConfigMainExConnections_ViewRegistered(object sender, DevExpress.XtraGrid.ViewOperationEventArgs e)
        {
            // Recomputes the indent whenever the grid registers a view, for example when a detail
            // view is created.
            DevExpress.XtraGrid.Views.Grid.GridView gv = ((DevExpress.XtraGrid.GridControl)sender).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            UpdateDetailIndent(gv);
        }

        #endregion //_eventHandlers_

        private void frmConfigMainEx_Shown(object sender, EventArgs e)
        {
            // The destinations and XML schema grids start without focused-row styling until one of
            // them receives focus.
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewXmlSchemas, false);
        }

        private void nbItConfigMainExDone_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            Exit();
        }

        #region private methods
        /// <summary>
        /// With isGridFocused true, the grid shows a row focus rectangle, focused-row appearance
        /// and hide-selection appearance; with false, all three are off. Focused-cell appearance is
        /// turned off in both cases. A null grid is ignored.
        /// </summary>
        private void CustomizeGrid(DevExpress.XtraGrid.Views.Grid.GridView gridView, bool isGridFocused)
        {
            if (gridView == null)
                return;
            gridView.FocusRectStyle = (isGridFocused ? DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus : DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None);
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.EnableAppearanceFocusedRow = (isGridFocused ? true : false);
            gridView.OptionsSelection.EnableAppearanceHideSelection = (isGridFocused ? true : false);
        }

        /// <summary>
        /// Works like the two-argument overload, except that hide-selection appearance is set from
        /// its own argument instead of following isGridFocused.
        /// </summary>
        private void CustomizeGrid(DevExpress.XtraGrid.Views.Grid.GridView gridView, bool isGridFocused, bool hideSelection)
        {
            if (gridView == null)
                return;
            gridView.FocusRectStyle = (isGridFocused ? DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus : DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None);
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.EnableAppearanceFocusedRow = isGridFocused;
            gridView.OptionsSelection.EnableAppearanceHideSelection = hideSelection;
        }

        private void nbItConfigMainExAbout_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ShowAbout();
        }

        private void ShowAbout()
        {
            // The About dialog is shown modally, so the form waits until it closes.
            AboutForm aboutForm = new AboutForm();
            aboutForm.StartPosition=FormStartPosition.CenterParent;
            aboutForm.ShowDialog();
        }
        #endregion

        private void Exit()
        {
            // Close raises FormClosing, so leaving through the Done link runs the same save and
            // service prompts as closing the window.
            Close();
        }

        private void gridViewDestinationMappings_GotFocus(object sender, EventArgs e)
        {
            // Focusing a detail mapping view turns off column moving, updates the nav bar items
            // for that view's name, traces the name, and applies focused styling to this view
            // while removing it from the destinations grid.
            DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            gridView.OptionsCustomization.AllowColumnMoving = false;
            SetNavBarItems(((DevExpress.XtraGrid.Views.Grid.GridView)sender).Name);
            System.Diagnostics.Trace.WriteLine("GotFocus:" + gridView.Name);
            CustomizeGrid(gridView, true);
            CustomizeGrid(gridViewDestinations, false);
        }

        private void gridViewDestinationMappings_LostFocus(object sender, EventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            CustomizeGrid(gridView, false);
        }

        private void gridViewDestinationMappings_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gridView = (DevExpress.XtraGrid.Views.Grid.GridView)sender;
            // SourceRowHandle is the handle of the master row that owns this detail view, so every
            // row of one detail block gets the same color as its master row's stripe. Handles are
            // zero-based: master handle 0, the first row, takes the OddRow color, and handle 1
            // takes the EvenRow color.
            if (gridView.SourceRowHandle % 2 == 0)
            {
                e.Appearance.BackColor = this.gridViewConnections.Appearance.OddRow.BackColor;
            }
            else
            {
                e.Appearance.BackColor = this.gridViewConnections.Appearance.EvenRow.BackColor;
            }
        }

        private void gridViewDestinations_GotFocus(object sender, EventArgs e)
        {
            // Gives the destinations grid the focused styling, removes it from the connections and
            // XML schema grids, and then updates the nav bar items for the focused view.
            CustomizeGrid(gridViewDestinations, true);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewXmlSchemas, false);
            SetNavBarItems(((DevExpress.XtraGrid.Views.Grid.GridView)sender).Name);
        }


        private void navbarConfigMainEx_Enter(object sender, EventArgs e)
        {
            // Focus moving to the nav bar clears focused styling from the destinations,
            // connections and XML schema grids.
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewXmlSchemas, false);
        }

        private void split2ConfigMainEx_GotFocus(object sender, EventArgs e)
        {
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewXmlSchemas, false);
        }

        private void gridViewXmlSchemas_GotFocus(object sender, EventArgs e)
        {
            // The XML schema and EDI schema handlers both clear styling from the other three grids
            // before updating the nav bar items.
            CustomizeGrid(gridViewXmlSchemas, true);
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewEDISchemas, false);
            SetNavBarItems(((DevExpress.XtraGrid.Views.Grid.GridView)sender).Name);
        }

        private void gridViewEDISchemas_GotFocus(object sender, EventArgs e)
        {
            CustomizeGrid(gridViewEDISchemas, true);
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewXmlSchemas, false);
            SetNavBarItems(((DevExpress.XtraGrid.Views.Grid.GridView)sender).Name);
        }

        private void xtraTabPageConfigMainExXmlTypes_GotFocus(object sender, EventArgs e)
        {
            // The tab page and tab control handlers reset the same three grids as the nav bar and
            // splitter handlers.
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewXmlSchemas, false);
        }

        private void xtraTabCtrlConfigMainEx_GotFocus(object sender, EventArgs e)
        {
            CustomizeGrid(gridViewDestinations, false);
            CustomizeGrid(gridViewConnections, false);
            CustomizeGrid(gridViewXmlSchemas, false);
        }

        void ConfigureWs()
        {
            // The web services dialog receives _configuration, and the configuration is saved only
            // when that dialog returns OK.
            frmWebservicesConfiguration ws = new frmWebservicesConfiguration(_configuration);
            if (DialogResult.OK == ws.ShowDialog())
            {
                _configuration.SaveConfig();
            }
        }

        private void nbItConfigWebservices_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ConfigureWs();
        }

        private void nbItConfigMainExStartService_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // The start, stop and restart links all pass the clicked item to StartOrStopService,
            // which uses it to decide which action to take.
            StartOrStopService(sender);
        }

        private void nbItConfigMainExStopService_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            StartOrStopService(sender);
        }

        private void nbItConfigMainExRestartService_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            StartOrStopService(sender);
        }

        private void TestFeatureLicenses()
        {
            frmLicenseCheck lic = new frmLicenseCheck(_configuration);
            lic.ShowDialog();
        }

        private void nbItConfigMainExTestLicense_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            TestFeatureLicenses();
        }

        private void StartService()
        {
            // The programmatic wrappers pass the matching nav bar item, so they follow the same
            // path as a click on that link.
            StartOrStopService(nbItConfigMainExStartService);
        }

        private void StopService()
        {
            StartOrStopService(nbItConfigMainExStopService);
        }


        private void RestartServiceEx()
        {
            StartOrStopService(nbItConfigMainExRestartService);
        }

        private void frmConfigMainEx_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 on the form raises HelpRequested and opens help through ShowHelp.
            ShowHelp();
        }

        private void ConfigLanguage()
        {
            // The language dialog receives both the configuration and this form, and it is shown
            // modally.
            LanguageForm lf = new LanguageForm(_configuration, this);
            lf.ShowDialog();
        }

        private void nbItConfigMainExLanguage_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ConfigLanguage();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on the managed path, when disposing is true;
            // base.Dispose runs in every case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
