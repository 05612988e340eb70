/*
 * Handles the form's grid actions for destination mappings, destinations, XML and EDI types, and
 * opening the connection editor. A mapping action first reads the focused view's Name to tell the
 * connection grid from a mapping detail grid, and from that finds the owning connection row. It
 * then changes that connection's mapping list, saves the shared _configuration, refreshes the
 * master-detail grid and expands or collapses connection rows to match. XML and EDI type actions
 * go through _xmlTypes and then rebind both type grids from it. Reordering mappings relies on the
 * static destinationSearchId, which the move method sets just before its FindIndex predicate reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraVerticalGrid.Rows;
using Galtarix.PRINOLOR.ImportConnector.Config.Logging;
using DevExpress.XtraGrid;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System.Data;


namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmConfigMainEx : Form
    {

        #region GridHelper methods

        // add destination mapping
        private void AddNewDestinationMapping()
        {
            // Finds the connection from whichever grid level has focus, then opens the mapping
            // editor for it. On OK it saves the configuration, focuses the last row of that
            // connection's detail grid and expands every connection that has mappings.
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "AddNewDestinationMapping");

            GridView gridViewCurrent;

            gridViewCurrent = (GridView)gridConfigMainExConnections.FocusedView;

            GridView gridViewConnection = null;
            GridView gridViewDestination = null;
            // int.MinValue means no connection row was found. It stays so when the focused view is
            // neither the connection grid nor a mapping grid, and then no dialog is shown.
            int connectionRowHandle = int.MinValue;

            if (gridViewCurrent.Name == GRID_DESTINATIONMAPPING)
            {
                // From a mapping detail view, the owning connection is the parent view's row that
                // this detail hangs from, given by SourceRowHandle.
                gridViewDestination = gridViewCurrent;
                gridViewConnection = (GridView)gridViewDestination.ParentView;
                connectionRowHandle = gridViewDestination.SourceRowHandle;
            }
            else if (gridViewCurrent.Name == GRID_CONNECTIONS)
            {
                // From the connection grid, the focused row itself is the connection.
                gridViewConnection = gridViewCurrent;
                connectionRowHandle = gridViewConnection.FocusedRowHandle;

                // realize detail view:
                gridViewConnection.RefreshData();

                gridViewDestination = (GridView)gridViewConnection.GetDetailView(gridViewConnection.FocusedRowHandle, 0);
            }

            if (gridViewConnection != null)
            {
                if (int.MinValue != connectionRowHandle)
                {
                    ConnectionConfig connectionConfig = (ConnectionConfig)gridViewConnection.GetRow(connectionRowHandle);

                    // The brand provider builds the editor for this connection and the shared
                    // _configuration. The result is cast to frmEditDestMapping, so a form of any
                    // other type throws InvalidCastException here.
                    frmEditDestMapping frm = (frmEditDestMapping)BrandProviderRegistry.Instance().CreateNewDestMappingForm(connectionConfig, null, _configuration);

                    DialogResult mappingResult = frm.ShowDialog();
                    // ShowDialog does not dispose the form when it closes, so it is disposed here
                    // once its result has been read into mappingResult.
                    frm.Dispose();
                    if (DialogResult.OK == mappingResult)
                    {
                        // Add destination mapping to the grid.
                        try
                        {
                            // Saving comes first. If SaveConfig throws, the grid refresh and
                            // refocus below are skipped and only the error message is shown.
                            _configuration.SaveConfig();

                            // expand master row for current connection and refresh all detail grids
                            gridViewConnection.SetMasterRowExpanded(connectionRowHandle, true);

                            // After RefreshDataSource the detail view is looked up again rather
                            // than reusing the reference found before the dialog opened.
                            gridConfigMainExConnections.RefreshDataSource();
                            gridViewDestination = (GridView)gridViewConnection.GetDetailView(connectionRowHandle, 0);

                            if (gridViewDestination == null)
                            {
                                // FocusedRowHandle is used here rather than connectionRowHandle;
                                // both are the same only when the call started from the connection
                                // grid.
                                gridViewDestination = (GridView)gridViewConnection.GetDetailView(gridViewConnection.FocusedRowHandle, 0);
                            }

                            if (gridViewDestination != null)
                            {
                                gridViewDestination.RefreshData();

                                // The new mapping is taken to be the last detail row. With three
                                // mappings RowCount is 3, so handle 2 gets focus and is scrolled
                                // into view.
                                int newRow = gridViewDestination.RowCount - 1;

                                gridViewDestination.FocusedRowHandle = newRow;
                                gridViewDestination.MakeRowVisible(newRow, false);


                                // Select gives keyboard focus back to the grid control after the
                                // modal dialog has closed.
                                gridConfigMainExConnections.Select();
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(string.Format("Error saving destination mapping: {0}", ex));

                            System.Windows.Forms.MessageBox.Show(Resources.MessageErrorSavingConfiguration,
                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                        }
                    }

                    // Runs whether the dialog returned OK or not. Every connection row with at
                    // least one mapping is expanded; rows with none are left as they are.
                    for (int i = 0; i < gridViewConnection.RowCount; i++)
                    {
                        ConnectionConfig connectionConfigCurrent = (ConnectionConfig)gridViewConnection.GetRow(i);
                        if (connectionConfigCurrent.DesinationMappings.Count > 0)
                        {
                            gridViewConnection.ExpandMasterRow(i);
                        }
                    }
                }
            }

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "AddNewDestinationMapping");
        }

        /// <summary>
        /// Returns true at the first connection whose default destination, or any of whose
        /// mappings, points at this destination's Id. Returns false when nothing refers to it,
        /// including when there are no connections.
        /// </summary>
        private bool IsUsedInMappings(DestinationConfig cfg)
        {
            foreach (ConnectionConfig connCfg in _configuration.Connections)
            {
                if (connCfg.DefaultDestination.DestinationId == cfg.Id)
                {
                    return true;
                }
                foreach (ConnectionConfig.ConnectionDestinationMapping mapping in connCfg.DesinationMappings)
                {
                    if (mapping.DestinationId == cfg.Id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //remove destination
        private void RemoveDestination()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "");
            // GetFocusedRow gives null when no destination row is focused. The null check below
            // then skips everything except reselecting the grid.
            DestinationConfig cfg = (DestinationConfig)gridViewDestinations.GetFocusedRow();

            CustomizeGrid(gridViewDestinations, true, false);
            if (cfg != null)
            {
                // check to see if the destination is being used in mapping
                if (IsUsedInMappings(cfg))
                {
                    // The in-use check comes before the confirmation, so a destination that
                    // connections still refer to by Id is refused without asking.
                    System.Windows.Forms.MessageBox.Show(Resources.MessageDestinationInUseCannotDelete,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Exclamation
                               );
                    gridConfigMainExDestinations.Select();
                    return;
                }

                if (System.Windows.Forms.MessageBox.Show(Resources.MessageConfirmRemoveDestination,
                                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                                   MessageBoxButtons.YesNo,
                                                   MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    // Answering anything but Yes leaves the destination, its folder and the
                    // configuration untouched.
                    gridConfigMainExDestinations.Select();
                    return;
                }

                // if remove folder id from configuration folder structure exists, remove it
                if (!String.IsNullOrEmpty(cfg.FolderID))
                {
                    string folderPath = string.Empty;

                    try
                    {
                        // The destination's schema files sit in a subfolder named by its FolderID
                        // under the brand's schemas path. Destinations without a FolderID skip the
                        // folder step entirely.
                        folderPath = Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(), cfg.FolderID);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Path could not be created",
                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                    }

                    // A non-null return from Util.DeleteDirectory is treated as failure. The
                    // message is shown, but removing the destination still goes ahead.
                    if (null != Util.DeleteDirectory(folderPath))
                    {
                        System.Windows.Forms.MessageBox.Show("Could not delete directory",
                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                    }
                }

                // The destination is removed from the in-memory list before saving. If SaveConfig
                // throws below, that removal is not undone.
                _configuration.Destinations.Remove(cfg);
                gridViewDestinations.RefreshData();

                // Edit and remove are enabled only while at least one destination row remains.
                nbItConfigMainExDestinationEdit.Enabled = (gridViewDestinations.RowCount > 0);
                nbItConfigMainExDestinationRemove.Enabled = (gridViewDestinations.RowCount > 0); ;
                gridConfigMainExDestinations.Select();

                try
                {
                    // The save result is only logged or reported. Either way the method ends by
                    // reselecting the destination grid.
                    _configuration.SaveConfig();
                    _logger.Debug(String.Format("destination {0} saved", cfg.DestinationName));
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.MessageErrorSavingConfiguration,
                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                    _logger.Error(String.Format("Error saving configuration for destination {0}. {1}", cfg.DestinationName, ex.ToString()));
                }
            }
            gridConfigMainExDestinations.Select();
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "");
        }

        // remove selected destination mapping for the selected connection
        private void RemoveDestinationMapping()
        {
            // The confirmation is asked before the focused view is checked. Removal only happens
            // when a mapping detail view has focus and a row in it is focused.
            CustomizeGrid((GridView)gridConfigMainExConnections.FocusedView, true, false);
            if (System.Windows.Forms.MessageBox.Show(Resources.MessageConfirmDestMapping,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.YesNo,
                               MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "RemoveDestinationMapping");

            GridView gridViewCurrent;

            gridViewCurrent = (GridView)gridConfigMainExConnections.FocusedView;

            if (gridViewCurrent.Name == GRID_DESTINATIONMAPPING)
            {
                GridView gridViewConnection = (GridView)gridViewCurrent.ParentView;
                // SourceRowHandle is the handle of this detail view's master row in the parent
                // connection view. It identifies which connection's mapping list to change.
                int connectionRowHandle = gridViewCurrent.SourceRowHandle;

                ConnectionConfig connectionConfig = (ConnectionConfig)gridViewConnection.GetRow(connectionRowHandle);

                // A null focused row skips removal and saving; the grid is just reselected.
                ConnectionConfig.ConnectionDestinationMapping destinationMapping = (ConnectionConfig.ConnectionDestinationMapping)gridViewCurrent.GetFocusedRow();

                if (destinationMapping != null)
                {
                    connectionConfig.DesinationMappings.Remove(destinationMapping);

                    // Remove destination mapping from the grid.
                    gridConfigMainExConnections.RefreshDataSource();
                    // Refreshing the data source, the connection view and the current detail view
                    // makes the removed mapping disappear from the detail rows.
                    gridViewConnection.RefreshData();
                    gridViewCurrent.RefreshData();

                    // Each connection row is collapsed if it has no mappings left and expanded
                    // otherwise. A connection whose last mapping was removed therefore shows no
                    // empty detail level.
                    for (int i = 0; i < gridViewConnection.RowCount; i++)
                    {
                        ConnectionConfig connectionConfigCurrent = (ConnectionConfig)gridViewConnection.GetRow(i);
                        if (connectionConfigCurrent.DesinationMappings.Count == 0)
                        {
                            gridViewConnection.CollapseMasterRow(i);
                        }
                        else
                        {
                            gridViewConnection.ExpandMasterRow(i);
                        }
                    }

                    try
                    {
                        _configuration.SaveConfig();
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged with the mapping's DestinationId. The mapping
                        // stays removed in memory.
                        _logger.Error(String.Format("Error removing destination mapping id={0}", destinationMapping.DestinationId), ex);

                        System.Windows.Forms.MessageBox.Show(Resources.MessageErrorSavingConfiguration,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                    }
                }

                gridConfigMainExConnections.Select();
            }

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "RemoveDestinationMapping");
        }

        /// <summary>
        /// Move selected destination mapping Up in the grid.
        /// </summary>
        private void MoveDestinationMappingUp()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "");

            // Logging aside, both wrappers only pass a direction to MoveDestinationMapping, which
            // does the work.
            MoveDestinationMapping(eDirection.Up);

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "");
        }

        /// <summary>
        /// Move selected destination mapping Down in the grid.
        /// </summary>
        private void MoveDestinationMappingDown()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "MoveDestinationMappingDown");

            MoveDestinationMapping(eDirection.Down);

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "MoveDestinationMappingDown");
        }


        /// <summary>
        /// Predicate for List.FindIndex that compares against the static destinationSearchId. The
        /// caller must set that field right before each search, and being static, the field is
        /// shared by every instance of the form.
        /// </summary>
        private static bool FindDestinationMapping(ConnectionConfig.ConnectionDestinationMapping destinationMapping)
        {
            // Matches on the mapping's own Id, not its DestinationId, so two mappings to the same
            // destination stay distinct.
            if (destinationMapping.Id == destinationSearchId)
            {
                return true;
            }

            return false;
        }

        // move selected destination mapping up or down in the grid
        private void MoveDestinationMapping(eDirection direction)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), string.Format("MoveDestinationMapping {0}", direction.ToString()));

            GridView gridViewCurrent;

            gridViewCurrent = (GridView)gridConfigMainExConnections.FocusedView;

            if (gridViewCurrent.Name == GRID_DESTINATIONMAPPING)
            {
                int connectionRowHandle = gridViewCurrent.SourceRowHandle;

                // The connection is read from the gridViewConnections field using the detail
                // view's SourceRowHandle. A null result skips the move.
                ConnectionConfig connectionConfig = (ConnectionConfig)gridViewConnections.GetRow(connectionRowHandle);

                bool needToMove = false;

                if (connectionConfig != null)
                {
                    ConnectionConfig.ConnectionDestinationMapping destinationMapping = (ConnectionConfig.ConnectionDestinationMapping)gridViewCurrent.GetFocusedRow();

                    if (destinationMapping != null)
                    {
                        // Must be set before FindIndex, because FindDestinationMapping reads this
                        // field and not an argument.
                        destinationSearchId = destinationMapping.Id;
                        int currentPosition = connectionConfig.DesinationMappings.FindIndex(FindDestinationMapping);
                        // Example: mappings [A,B,C] with C focused at index 2. Up gives position
                        // 1. Down is refused because 2 is not below Count - 1 = 2. Up from index 0
                        // is refused too, so needToMove stays false and nothing is saved.
                        if (direction == eDirection.Up)
                        {
                            if (currentPosition > 0)
                            {
                                currentPosition--;
                                needToMove = true;
                            }
                        }
                        else
                        {
                            if (currentPosition < connectionConfig.DesinationMappings.Count - 1)
                            {
                                currentPosition++;
                                needToMove = true;
                            }
                        }

                        if (needToMove)
                        {
                            // Remove then Insert at the new index. Moving A down in [A,B,C]
                            // removes it to leave [B,C], then inserting at 1 gives [B,A,C].
                            connectionConfig.DesinationMappings.Remove(destinationMapping);
                            connectionConfig.DesinationMappings.Insert(currentPosition, destinationMapping);

                            gridViewCurrent.RefreshData();
                            // After the refresh the row handles follow the new list order. The
                            // handle is looked up by the mapping object so focus follows the moved
                            // mapping.
                            int newRow = FindRowHandleByRow(gridViewCurrent, destinationMapping);
                            gridViewCurrent.FocusedRowHandle = newRow;
                            try
                            {
                                _configuration.SaveConfig();
                            }
                            catch (Exception ex)
                            {
                                // The list order has already changed in memory when saving fails;
                                // only the error is logged and shown.
                                _logger.Error(String.Format("Error moving destination mapping id={0}", destinationMapping.DestinationId), ex);

                                System.Windows.Forms.MessageBox.Show(Resources.MessageErrorSavingConfiguration,
                                          BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                          MessageBoxButtons.OK,
                                          MessageBoxIcon.Error);
                            }
                        }
                    }
                }

                gridConfigMainExConnections.Select();
            }

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), string.Format("MoveDestinationMapping {0}", direction.ToString()));
        }

        #endregion

        #region Methods for XML and EDI types

        /// <summary>
        /// Adds a type through _xmlTypes, where false asks for the XML kind; AddNewEDISchema passes
        /// true. The message of any exception is shown and logged.
        /// </summary>
        void AddNewXmlSchema()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "AddNewXmlSchema");
            try
            {
                _xmlTypes.AddXmlType(false);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                _logger.Error(String.Format("{0}", ex.Message));
            }

            // Both grids are rebound after the attempt, success or failure, so each shows what
            // _xmlTypes now holds for its kind.
            gridConfigMainExXmlTypes.DataSource = _xmlTypes.GetDataSource(false);
            gridConfigMainExEDITypes.DataSource = _xmlTypes.GetDataSource(true);
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "AddNewXmlSchema");
        }

        void AddNewEDISchema()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "AddNewEDISchema");
            try
            {
                _xmlTypes.AddXmlType(true);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                _logger.Error(String.Format("{0}", ex.Message));
            }

            gridConfigMainExXmlTypes.DataSource = _xmlTypes.GetDataSource(false);
            gridConfigMainExEDITypes.DataSource = _xmlTypes.GetDataSource(true);
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "AddNewEDISchema");
        }

        void RemoveXmlSchema()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "RemoveXmlSchema");
            // The row comes from the XML types grid. RemoveEDISchema does the same steps on the
            // EDI grid, with its own confirmation text.
            XmlMapping.XmlTypes.XmlTypeItem tmp = (XmlMapping.XmlTypes.XmlTypeItem)gridViewXmlSchemas.GetFocusedRow();

            //built in can not be removed
            if (tmp._id == 0)
            {
                System.Windows.Forms.MessageBox.Show(Resources.MessageCannotRemoveBuiltInXmlType,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                return;
            }

            //check to see if this type is used in any destination configs
            List<DestinationConfig> arr = _configuration.GetDestinationByXmlType(tmp.Namespace, tmp.RootElement);
            // The type counts as in use when any destination has the same namespace and root
            // element. The warning then reports how many destinations that is, and nothing is
            // removed.
            if (arr.Count == 0)
            {
                if (System.Windows.Forms.MessageBox.Show(Resources.MessageConfirmRemovingXmlType,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.YesNo,
                               MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                try
                {
                    // Runs only after a Yes. A failure is formatted into the removal error
                    // resource, shown and logged.
                    _xmlTypes.RemoveXmlType(tmp);
                }
                catch (Exception ex)
                {
                    string error = String.Format(Resources.MessageErrorRemovingXmlTypes, ex.Message);
                    System.Windows.Forms.MessageBox.Show(error,
                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                    _logger.Error(String.Format("{0}", error));
                }
                // Both grids are rebound even after a failed removal, so they match what _xmlTypes
                // still holds.
                gridConfigMainExXmlTypes.DataSource = _xmlTypes.GetDataSource(false);
                gridConfigMainExEDITypes.DataSource = _xmlTypes.GetDataSource(true);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(String.Format( Resources.MessageWarnXmlTypesRemove, arr.Count),
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Warning);
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "RemoveXmlSchema");
        }

        void RemoveEDISchema()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "RemoveEDISchema");
            // Same steps as RemoveXmlSchema, but reading the focused row of the EDI grid.
            XmlMapping.XmlTypes.XmlTypeItem tmp = (XmlMapping.XmlTypes.XmlTypeItem)gridViewEDISchemas.GetFocusedRow();

            //built in can not be removed
            if (tmp._id == 0)
            {
                System.Windows.Forms.MessageBox.Show(Resources.MessageCannotRemoveBuiltInXmlType,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Information);
                return;
            }

            //check to see if this type is used in any destination configs
            List<DestinationConfig> arr = _configuration.GetDestinationByXmlType(tmp.Namespace, tmp.RootElement);
            // EDI types are checked against destinations with the same namespace and root element
            // lookup used for XML types.
            if (arr.Count == 0)
            {
                if (System.Windows.Forms.MessageBox.Show(Resources.MessageConfirmRemovingEDIType,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.YesNo,
                               MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                try
                {
                    // The removal goes through the same _xmlTypes.RemoveXmlType call as for XML
                    // types.
                    _xmlTypes.RemoveXmlType(tmp);
                }
                catch (Exception ex)
                {
                    // The removal error is formatted with the same error-removing resource used
                    // for XML types.
                    string error = String.Format(Resources.MessageErrorRemovingXmlTypes, ex.Message);
                    System.Windows.Forms.MessageBox.Show(error,
                                   BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                   MessageBoxButtons.OK,
                                   MessageBoxIcon.Error);
                    _logger.Error(String.Format("{0}", error));
                }
                gridConfigMainExXmlTypes.DataSource = _xmlTypes.GetDataSource(false);
                gridConfigMainExEDITypes.DataSource = _xmlTypes.GetDataSource(true);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(String.Format(Resources.MessageWarnXmlTypesRemove, arr.Count),
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Warning);
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "RemoveEDISchema");
        }

        void EditXmlData()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "EditXmlData");
            // Nothing happens when _xmlTypes is null or no row is focused. Built-in types, with id
            // 0, are refused with a message.
            if (_xmlTypes != null)
            {
                XmlMapping.XmlTypes.XmlTypeItem tmp = (XmlMapping.XmlTypes.XmlTypeItem)gridViewXmlSchemas.GetFocusedRow();
                if (tmp != null)
                {
                    if (tmp._id == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.MessageCannotEditBuiltInXmlType,
                                       BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                        return;
                    }
                    try
                    {

                        // The data file sits in a folder named by the type id padded to four
                        // digits. For example, id 7 gives XmlTypesPath\0007, followed by
                        // XmlDataFileName.
                        string xmlGridFileName = Path.Combine(Path.Combine(_xmlTypes.XmlTypesPath, tmp._id.ToString("D4")), tmp.XmlDataFileName);
                        // The wait cursor is shown only while Process.Start runs. Both the normal
                        // path and the catch block reset it to the default.
                        this.Cursor = Cursors.WaitCursor;
                        // Process.Start receives the data file's path and returns without waiting
                        // for the started program to exit.
                        Process.Start(xmlGridFileName);
                        // If Process.Start throws, this line is skipped and the catch block resets
                        // the cursor.
                        this.Cursor = Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        // Any exception from building the path or starting the process is shown by
                        // its message only and is not logged.
                        this.Cursor = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show(ex.Message,
                                       BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "EditXmlData");
        }

        void EditEDIData()
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "EditEDIData");
            if (_xmlTypes != null)
            {
                // Same steps as EditXmlData, but reading the focused row of the EDI grid.
                XmlMapping.XmlTypes.XmlTypeItem tmp = (XmlMapping.XmlTypes.XmlTypeItem)gridViewEDISchemas.GetFocusedRow();
                if (tmp != null)
                {
                    if (tmp._id == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.MessageCannotEditBuiltInXmlType,
                                       BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);
                        return;
                    }
                    try
                    {

                        // Same four-digit id folder layout under XmlTypesPath as the XML types
                        // use.
                        string xmlGridFileName = Path.Combine(Path.Combine(_xmlTypes.XmlTypesPath, tmp._id.ToString("D4")), tmp.XmlDataFileName);
                        this.Cursor = Cursors.WaitCursor;
                        Process.Start(xmlGridFileName);
                        this.Cursor = Cursors.Default;
                    }
                    catch (Exception ex)
                    {
                        this.Cursor = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show(ex.Message,
                                       BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Error);
                    }
                }
            }
            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "EditEDIData");
        }


        #endregion Methods for XML and EDI types

        /// <summary>
        /// Opens the connection editor modally for the given connection and returns its
        /// DialogResult, so the caller decides what to do with the outcome.
        /// </summary>
        System.Windows.Forms.DialogResult OpenConnectionDialog(ConnectionConfig connection)
        {
            LogRegistry.GetLoggerInstance().DebugEntry(this.GetType(), "OpenConnectionDialog");
            // connection.Id and ConnectionName are read here, so connection must not be null.
            LogRegistry.GetLoggerInstance().LogDebug(this.GetType(), "Connection={0}, {1}", new string[] { connection.Id.ToString(), connection.ConnectionName });

            frmEditConnector frmEdit = (frmEditConnector)BrandProviderRegistry.Instance().CreateNewEditConnectionForm(connection, _configuration);

            // Setting Owner ties the dialog to this form, so it stays in front of the main window
            // while it is open.
            frmEdit.Owner = this;
            DialogResult dr = frmEdit.ShowDialog();
            // ShowDialog does not dispose the form, so it is disposed here once its result is
            // stored in dr.
            frmEdit.Dispose();

            // Hide wait a bit
            WaitForm.HideMessage();

            LogRegistry.GetLoggerInstance().DebugExit(this.GetType(), "OpenConnectionDialog");

            return dr;
        }
    }
}
