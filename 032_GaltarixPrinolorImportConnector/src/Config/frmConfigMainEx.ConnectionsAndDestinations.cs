/*
 * Localizes the main configuration form and lets the user add, edit and remove connections and
 * destinations held in the shared `_configuration` object. Each add or edit opens a modal dialog.
 * Only an OK result changes the in-memory lists, calls SaveConfig and refreshes the grids. Ids are
 * assigned after OK as the current maximum plus one. After a change, the connection grid
 * re-expands master rows that have destination mappings so their detail views stay visible.
 * Cancelling a connection edit reloads the whole configuration and rebinds both grids. Cancelling
 * a new destination deletes any schema folder created for it.
 */
#region Includes


using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Galtarix.ACFaxShare;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Management;
using System.Net.Http;
using System.Net.Http.Headers;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Web.WebView2.Core;

#endregion Includes

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmConfigMainEx : Form
    {
        /// <summary>
        /// Copies every caption, tab text, grid header and hint from Resources onto the designer
        /// controls. All of these controls must already exist, because a null control here throws
        /// NullReferenceException. The text is read from Resources each time this runs, so calling
        /// it again picks up strings for a changed UI culture.
        /// </summary>
        public void LocalizeForm()
        {
            // The brand registry chooses between two window titles; every other text below is the
            // same for both brands.
            if (BrandProviderRegistry.IsPRINOLOR)
            {
                Text = Resources.frmConfigMainEx_KCC;
            }
            else
            {
                Text = Resources.frmConfigMainEx;
            }

            // Tab page texts; these must match the navbar groups set below so tabs and groups read
            // the same.
            xtraTabPageConfigMainExConnections.Text = Resources.xtraTabPageConfigMainExConnections;
            xtraTabPageConfigMainExXmlTypes.Text = Resources.xtraTabPageConfigMainExXmlTypes;
            xtraTabPageConfigMainExEDITypes.Text = Resources.xtraTabPageConfigMainExEDITypes;

            nbItConfigMainExTestLicense.Caption = Resources.nbItConfigMainExTestLicense;
            nbItConfigMainExConnectionAdd.Caption = Resources.nbItConfigMainExConnectionAdd;
            nbItConfigMainExConnectionEdit.Caption = Resources.nbItConfigMainExConnectionEdit;
            nbItConfigMainExConnectionRemove.Caption = Resources.nbItConfigMainExConnectionRemove;
            nbItConfigMainExDestimappingAdd.Caption = Resources.nbItConfigMainExDestimappingAdd;
            nbItConfigMainExDestimappingUp.Caption = Resources.nbItConfigMainExDestimappingUp;
            nbItConfigMainExDestimappingDown.Caption = Resources.nbItConfigMainExDestimappingDown;
            nbItConfigMainExDestimappingEdit.Caption = Resources.nbItConfigMainExDestimappingEdit;
            nbItConfigMainExDestimappingRemove.Caption = Resources.nbItConfigMainExDestimappingRemove;
            nbItConfigMainExXmlSchemaAdd.Caption = Resources.nbItConfigMainExXmlSchemaAdd;
            nbItConfigMainExXmlSchemaRemove.Caption = Resources.nbItConfigMainExXmlSchemaRemove;
            nbItConfigMainExXmlSchemaEditData.Caption = Resources.nbItConfigMainExXmlSchemaEditData;
            nbItConfigMainExEDISchemaAdd.Caption = Resources.nbItConfigMainExEDISchemaAdd;
            nbItConfigMainExEDISchemaRemove.Caption = Resources.nbItConfigMainExEDISchemaRemove;
            nbItConfigMainExEDISchemaEditData.Caption = Resources.nbItConfigMainExEDISchemaEditData;
            nbItConfigMainExDestinationAdd.Caption = Resources.nbItConfigMainExDestinationAdd;
            nbItConfigMainExDestinationEdit.Caption = Resources.nbItConfigMainExDestinationEdit;
            nbItConfigMainExDestinationRemove.Caption = Resources.nbItConfigMainExDestinationRemove;
            navbarGroupConfigMainExConnections.Caption = Resources.navbarGroupConfigMainExConnections;
            navbarGroupConfigMainExXmlTypes.Caption = Resources.navbarGroupConfigMainExXmlTypes;
            navbarGroupConfigMainExEDITypes.Caption = Resources.navbarGroupConfigMainExEDITypes;
            navbarGroupConfigMainExDestinations.Caption = Resources.navbarGroupConfigMainExDestinations;
            nbItConfigMainExAbout.Caption = Resources.nbItConfigMainExAbout;
            nbItConfigMainExStartService.Caption = Resources.nbItConfigMainExStartService;
            nbItConfigMainExStopService.Caption = Resources.nbItConfigMainExStopService;
            nbItConfigMainExRestartService.Caption = Resources.nbItConfigMainExRestartService;
            nbItConfigWebservices.Caption = Resources.nbItConfigWebservices;

            // Column headers for the connection grid, the destination mapping detail grid and the
            // destination grid.
            gridColumnConnectionIsActive.Caption = Resources.gridColumnConnectionIsActive;
            gridColumnConnectionUnbounded.Caption = Resources.gridColumnConnectionUnbounded;
            gridColumnConnectionDefaultDestination.Caption = Resources.gridColumnConnectionDefaultDestination;
            gridColumnDestinationMappingName.Caption = Resources.gridColumnDestinationMappingName;
            gridColumnDestinationMappingService.Caption = Resources.gridColumnDestinationMappingService;
            gridColumnDestinationMappingAddress.Caption = Resources.gridColumnDestinationMappingAddress;
            gridColumnDestinationMappingXmlType.Caption = Resources.gridColumnDestinationMappingXmlType;
            gridColumnDestinationMappingRecipientList.Caption = Resources.gridColumnDestinationMappingRecipientList;
            gridColumnDestinationDescription.Caption = Resources.gridColumnDestinationDescription;
            gridColumnDestinationBatchClass.Caption = Resources.gridColumnDestinationBatchClass;
            gridColumnDestinationName.Caption = Resources.gridColumnDestinationName;
            // Reuses the mapping XML type resource, so the destination grid and the mapping grid
            // show the same header text for their XML type columns.
            gridColumnDestinationXmlType.Caption = Resources.gridColumnDestinationMappingXmlType;
            gridColumnDestinationMappingSubject.Caption = Resources.gridColumnDestinationMappingSubject;
            gridColumnDestinationMappingOriginator.Caption = Resources.gridColumnDestinationMappingOriginator;
            gridColumnDestinationMappingInputSourceName.Caption = Resources.gridColumnDestinationMappingInputSourceName;
            gridColumnEDINamespace.Caption = Resources.gridColumnEDINamespace;
            gridColumnEDIRootElement.Caption = Resources.gridColumnEDIRootElement;

            gridColumnNamespace.Caption = Resources.gridColumnNamespace;
            gridColumnRootElement.Caption = Resources.gridColumnRootElement;
            gridColumnRenderingSupport.Caption = Resources.gridColumnRenderingSupport;

            // The help item takes its caption from the btnHelpMain resource rather than a resource
            // named after the item.
            nbItConfigMainExHelp.Caption = Resources.btnHelpMain;
            nbItConfigMainExGeneralSettings.Caption = Resources.nbItConfigMainExGeneralSettings;
            navBarGroupAssistance.Caption = Resources.navBarGroupAssistance;
            nbItConfigMainExDone.Caption = Resources.nbItConfigMainExDone;
            nbItConfigMainExLanguage.Caption = Resources.nbItConfigMainExLanguage;

            // String.Format puts the server product's friendly name into the resource's {0}
            // placeholder. If the resource has no placeholder the name is simply left out; a
            // placeholder numbered {1} or higher throws FormatException.
            nbItConfigMainExConnectionAdd.Hint                  = String.Format(Resources.Hint_nbItConfigMainExConnectionAdd, BrandProviderRegistry.Instance().GetServerProductFriendlyName());
            nbItConfigMainExConnectionEdit.Hint                 = String.Format(Resources.Hint_nbItConfigMainExConnectionEdit, BrandProviderRegistry.Instance().GetServerProductFriendlyName());
            nbItConfigMainExConnectionRemove.Hint               = String.Format(Resources.Hint_nbItConfigMainExConnectionRemove, BrandProviderRegistry.Instance().GetServerProductFriendlyName());
            nbItConfigMainExDestimappingAdd.Hint                = Resources.Hint_nbItConfigMainExDestimappingAdd;
            nbItConfigMainExDestimappingUp.Hint                 = Resources.Hint_nbItConfigMainExDestimappingUp;
            nbItConfigMainExDestimappingDown.Hint               = Resources.Hint_nbItConfigMainExDestimappingDown;
            nbItConfigMainExDestimappingEdit.Hint               = Resources.Hint_nbItConfigMainExDestimappingEdit;
            nbItConfigMainExDestimappingRemove.Hint             = Resources.Hint_nbItConfigMainExDestimappingRemove;
            nbItConfigMainExXmlSchemaAdd.Hint                   = Resources.Hint_nbItConfigMainExXmlSchemaAdd;
            nbItConfigMainExXmlSchemaRemove.Hint                = Resources.Hint_nbItConfigMainExXmlSchemaRemove;
            nbItConfigMainExXmlSchemaEditData.Hint              = Resources.Hint_nbItConfigMainExXmlSchemaEditData;
            nbItConfigMainExEDISchemaAdd.Hint                   = Resources.Hint_nbItConfigMainExEDISchemaAdd;
            nbItConfigMainExEDISchemaRemove.Hint                = Resources.Hint_nbItConfigMainExEDISchemaRemove;
            nbItConfigMainExEDISchemaEditData.Hint              = Resources.Hint_nbItConfigMainExEDISchemaEditData;
            nbItConfigMainExDestinationAdd.Hint                 = Resources.Hint_nbItConfigMainExDestinationAdd;
            nbItConfigMainExDestinationEdit.Hint                = Resources.Hint_nbItConfigMainExDestinationEdit;
            nbItConfigMainExDestinationRemove.Hint              = Resources.Hint_nbItConfigMainExDestinationRemove;
            navbarGroupConfigMainExDestinations.Hint            = Resources.Hint_navbarGroupConfigMainExDestinations;
            navbarGroupConfigMainExConnections.Hint             = String.Format(Resources.Hint_navbarGroupConfigMainExConnections, BrandProviderRegistry.Instance().GetServerProductFriendlyName());
            nbItConfigWebservices.Hint                          = Resources.Hint_nbItConfigWebservices;
            // This hint and the status label tooltip use GetProductFriendlyName, not the server
            // product name used for the connection hints.
            nbItConfigMainExService.Hint                        = String.Format(Resources.Hint_nbItConfigMainExService , BrandProviderRegistry.Instance().GetProductFriendlyName());
            nbItConfigMainExGeneralSettings.Hint                = Resources.Hint_nbItConfigMainExGeneralSettings;
            nbItConfigMainExAbout.Hint                          = Resources.Hint_nbItConfigMainExAbout;
            nbItConfigMainExHelp.Hint                           = Resources.Hint_nbItConfigMainExHelp;
            nbItConfigMainExDone.Hint                           = Resources.Hint_nbItConfigMainExDone;
            // The tooltip belongs to the status bar label that shows the service state, so it
            // names the product, not the server.
            toolStripStatusLabelServiceStatus.ToolTipText       = String.Format(Resources.Hint_toolStripStatusLabelServiceStatus, BrandProviderRegistry.Instance().GetProductFriendlyName());
        }
        
        /// <summary>
        /// Creates a connection through the dialog and appends it only on OK. The check runs before
        /// DebugEntry, so the early return leaves no entry or exit trace in the debug log.
        /// </summary>
        private void AddNewConnection()
        {
            if (gridViewConnections.RowCount == 20)
            {
                // Resetting the form's DialogResult to None keeps a modal form open if a button
                // with its own DialogResult triggered this call.
                MessageBox.Show(Resources.MessageMaxConnectionsReached, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                DialogResult = DialogResult.None;
                return;
            }
            
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "AddNewConnection");

            // The new object starts from Default values and is marked IsNew. ProposeNewName
            // derives a name from the "Connection" base and the names already in Connections.
            ConnectionConfig newConnection = new ConnectionConfig();
            newConnection.Default();
            newConnection.IsNew = true;
            newConnection.ConnectionName = _configuration.ProposeNewName<ConnectionConfig>("Connection", _configuration.Connections);

            // Hides any wait message so it does not stay on screen over the modal connection
            // dialog.
            WaitForm.HideMessage();
            // On any result other than OK the new object is dropped without being added, and no id
            // is used up.
            if (OpenConnectionDialog(newConnection) == DialogResult.OK)
            {
                try
                {
                    // The id is taken only after OK; with existing ids 1, 4 and 7 the new
                    // connection gets 8. Add runs before SaveConfig, so if saving throws, the
                    // connection stays in the in-memory list.
                    newConnection.Id = _configuration.GetMaxConnectionId() + 1;
                    _configuration.Connections.Add(newConnection);
                    _configuration.SaveConfig();
                    
                    _logger.Info(string.Format("Connection Name={0}, id={1} created", newConnection.ConnectionName, newConnection.Id));

                    // Both the data source and the view are refreshed so the appended object
                    // appears. The last row is focused because Add put the new entry at the end of
                    // the list.
                    gridConfigMainExConnections.RefreshDataSource();
                    gridViewConnections.RefreshData();
                    gridViewConnections.FocusedRowHandle = gridViewConnections.RowCount - 1;

                    // give the focus to the grid
                    gridConfigMainExConnections.Select();

                    // Expands every connection whose DesinationMappings list is not empty, so its
                    // mapping detail view shows; rows with no mappings are left as they are.
                    for (int i = 0; i < gridViewConnections.RowCount; i++)
                    {
                        ConnectionConfig row = (ConnectionConfig)gridViewConnections.GetRow(i);
                        if (row.DesinationMappings.Count > 0)
                            gridViewConnections.ExpandMasterRow(i);
                    }
                }
                catch (Exception e)
                {
                    // Only logs and informs the user; nothing added before the failure is undone.
                    _logger.Error(string.Format("Error creating configuration Name={0}", newConnection.ConnectionName), e);
                    MessageBox.Show(Resources.MessageErrorCreatingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Reached after both OK and cancel, but not after the early return at the limit.
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "AddNewConnection");
        }

        /// <summary>
        /// Records which master rows have an open detail view (level 0) before the dialog runs.
        /// Afterwards those same row indices are re-expanded, because a cancel rebinds the grid to
        /// freshly loaded lists.
        /// </summary>
        private void EditConnection()
        {
            ArrayList connectionsWithEXpandedDetailView = new ArrayList();
            
            for (int i = 0; i < gridViewConnections.RowCount; i++)
            {
                if (gridViewConnections.GetDetailView(i, 0) != null)
                    connectionsWithEXpandedDetailView.Add(i);
            }

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "EditConnection");

            // The focused grid row is the ConnectionConfig object inside the bound list, so any
            // change made to it in the dialog is a change to `_configuration`.
            ConnectionConfig connection = (ConnectionConfig)gridViewConnections.GetFocusedRow();

            if (OpenConnectionDialog(connection) == DialogResult.OK)
            {
                try
                {
                    // Warns when the grid is no longer bound to the current Connections list.
                    // SaveConfig still runs on the next line either way.
                    if (!gridConfigMainExConnections.DataSource.Equals(_configuration.Connections))
                    {
                        MessageBox.Show("Problem saving your connection occured, your changes will be not saved", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);                        
                    }

                    _configuration.SaveConfig();

                    gridConfigMainExConnections.RefreshDataSource();
                    gridViewConnections.RefreshData();

                    _logger.Info(string.Format("Configuration Name={0}, id={1} edited and saved.",
                        connection.ConnectionName, connection.Id));
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("Error saving configuration Name={0}", connection.ConnectionName), e);

                    MessageBox.Show(Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // On cancel, edits made to any loaded object are discarded by reloading the
                // configuration. Both grids are then rebound, because their old data sources
                // belong to the replaced object.
                _configuration = ConfigInfo.Load(true);
                gridConfigMainExConnections.DataSource = _configuration.Connections;
                gridConfigMainExDestinations.DataSource = _configuration.Destinations;
            }

            // The stored indices are reused as they are; if the reload changed the row order, a
            // different connection at the same position is the one expanded.
            foreach (int row in connectionsWithEXpandedDetailView)
            {
                gridViewConnections.ExpandMasterRow(row);
            }

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "EditConnection");
        }

        /// <summary>
        /// Deletes the focused connection after a Yes/No confirmation and saves the result.
        /// CustomizeGrid runs before the question, so it also takes effect when the user answers
        /// No.
        /// </summary>
        private void RemoveConnection()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "RemoveConnection");

            CustomizeGrid(gridViewConnections, true, false);

            if (MessageBox.Show(Resources.MessageConfirmRemoveConnection, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The focused row is read only after confirmation; the object itself is kept so
                // its name and id can still be logged after removal.
                ConnectionConfig connection = (ConnectionConfig)gridViewConnections.GetFocusedRow();

                // connection delete
                try
                {
                    _configuration.Connections.Remove(connection);
                    _configuration.SaveConfig();

                    gridConfigMainExConnections.RefreshDataSource();
                    gridViewConnections.RefreshData();

                    // Moves focus to the new last row. With zero rows left, focus is left as it is
                    // and the remove item is disabled on the next line.
                    if (gridViewConnections.RowCount > 0)
                    {
                        gridViewConnections.FocusedRowHandle = (gridViewConnections.RowCount - 1);
                    }

                    // Keeps the remove item enabled exactly while at least one connection remains,
                    // so a removal on an empty grid cannot be started from it.
                    nbItConfigMainExConnectionRemove.Enabled = gridViewConnections.RowCount > 0;

                    // give the focus to the grid
                    gridConfigMainExConnections.Select();

                    _logger.Info(string.Format("Connection Name={0}, id={1} deleted", connection.ConnectionName, connection.Id));

                    // After the rows shift, mapping detail views are expanded again for every
                    // connection that still has mappings.
                    for (int i = 0; i < gridViewConnections.RowCount; i++)
                    {
                        ConnectionConfig row = (ConnectionConfig)gridViewConnections.GetRow(i);
                        if (row.DesinationMappings.Count > 0)
                            gridViewConnections.ExpandMasterRow(i);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("Error removing configuration Name={0}", connection.ConnectionName), e);
                    
                    MessageBox.Show(Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "RemoveConnection");
        }

        /// <summary>
        /// Builds a destination with default values, proposes a name and lets the user finish it in
        /// the destination dialog. The object is added and saved only on OK.
        /// </summary>
        private void AddNewDestination()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "");
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "");

            // The wait message is shown only around creating the defaults and is hidden before the
            // modal dialog opens.
            WaitForm.ShowMessage(this, Resources.MessageLoadingConfiguration);

            DestinationConfig newDestination = new DestinationConfig();
            newDestination.Default();
            WaitForm.HideMessage();

            // Same naming scheme as for connections, using the "Destination" base and the existing
            // destination names.
            newDestination.DestinationName = _configuration.ProposeNewName<DestinationConfig>("Destination", _configuration.Destinations);

            // OK path: the id becomes the maximum existing destination id plus one, then the
            // object is appended and saved. Only the view is refreshed before the last row, where
            // Add put the entry, is focused.
            if (DialogResult.OK == OpenDestinationDialog(newDestination))
            {
                try
                {
                    newDestination.Id = _configuration.GetMaxDestinationId() + 1;
                    _configuration.Destinations.Add(newDestination);
                    _configuration.SaveConfig();

                    _logger.Info(string.Format("Destination Name={0}, id={1} created", newDestination.DestinationName, newDestination.Id));

                    // destination has been added successfully, let's refresh grid
                    gridViewDestinations.RefreshData();
                    gridViewDestinations.FocusedRowHandle = gridViewDestinations.RowCount - 1;

                    gridConfigMainExDestinations.Select();
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("Error creating configuration Name={0}", newDestination.DestinationName), e);
                    MessageBox.Show(Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // On cancel, a schema folder named by FolderID under the brand's schemas path is
                // deleted, so an abandoned destination leaves no folder behind. With a null or
                // empty FolderID nothing is deleted.
                if (!String.IsNullOrEmpty(newDestination.FolderID))
                {
                    Util.DeleteDirectory(Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(), newDestination.FolderID));
                }
            }
            // Runs after both paths, so finishing or cancelling this dialog never closes the main
            // form.
            DialogResult = DialogResult.None;

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "");
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "");
        }

        /// <summary>
        /// Edits the focused destination in place. If no row is focused, GetFocusedRow yields null,
        /// OpenDestinationDialog returns Cancel and nothing is saved. Unlike EditConnection, a
        /// cancel here does not reload the configuration.
        /// </summary>
        private void EditDestination()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "EditDestination");

            DestinationConfig destination = (DestinationConfig)gridViewDestinations.GetFocusedRow();

            DialogResult result = OpenDestinationDialog(destination);

            if (DialogResult.OK == result)
            {
                try
                {
                    // Same binding check as for connections; the warning does not stop the save
                    // below.
                    if (!gridConfigMainExDestinations.DataSource.Equals(_configuration.Destinations))
                    {
                        MessageBox.Show("Problem saving your destination occured, your changes will be not saved", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    _configuration.SaveConfig();
                    
                    _logger.Info(string.Format("Destination Name={0}, id={1} changed", 
                        destination.DestinationName, destination.Id));

                    // Mapping rows are shown under connections, so the connection grid and each
                    // open detail view are refreshed as well as the destination view.
                    gridConfigMainExConnections.RefreshDataSource();
                    gridViewDestinations.RefreshData();
                            
                    // For every connection row, an open mapping detail view is refreshed and rows
                    // with mappings are expanded; closed detail views are left closed unless the
                    // row has mappings.
                    for (int i=0; i< gridViewConnections.RowCount; i++)
                    {
                        ConnectionConfig row = (ConnectionConfig)gridViewConnections.GetRow(i);

                        GridView detailsView = (GridView)gridViewConnections.GetDetailView(i, 0);

                        if (detailsView != null)
                            detailsView.RefreshData();

                        if (row.DesinationMappings.Count > 0)
                            gridViewConnections.ExpandMasterRow(i);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("Error creating configuration Name={0}", destination.DestinationName), e);
                    MessageBox.Show(Resources.MessageErrorSavingConfiguration, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // give the focus to the grid
            gridConfigMainExDestinations.Select();

            // Focus goes back to the destination grid whatever the dialog result was, so this
            // trace runs after OK and cancel alike.
            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "EditDestination");
        }

        /// <summary>
        /// Returns Cancel for a null destination without logging or showing anything, which lets
        /// callers pass the focused row without checking it first.
        /// </summary>
        private DialogResult OpenDestinationDialog(DestinationConfig destination)
        {
            if (destination == null)
                return DialogResult.Cancel;

            LogRegistry.GetLoggerInstance().DebugEntry(GetType(), "OpenDestinationDialog");
            // Logs the destination's id and name before the dialog opens, so a failure inside the
            // dialog can be traced to the entry being edited.
            LogRegistry.GetLoggerInstance().LogDebug(GetType(), "Destination={0}, {1}", new string[] { destination.Id.ToString(), destination.DestinationName });

            // The dialog receives the destination, the whole configuration and `_xmlTypes`.
            // Dispose is called explicitly because a form shown with ShowDialog is not disposed
            // when it closes.
            frmEditDestination dest = new frmEditDestination(destination, _configuration, _xmlTypes);
            DialogResult result = dest.ShowDialog();
            dest.Dispose();

            LogRegistry.GetLoggerInstance().DebugExit(GetType(), "OpenDestinationDialog");
            return result;
        }
    }
}
