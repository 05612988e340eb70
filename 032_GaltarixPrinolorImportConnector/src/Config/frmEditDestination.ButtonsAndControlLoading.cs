/*
 * Handles the destination editor's buttons, the loading of its combo boxes and list views, and the
 * enabling of dependent controls. On OK, a config is built from the controls and checked. The
 * designer files are then written, a renamed destination's schema folder is moved, and the mapping
 * and rendering stylesheets are checked. Only after all that is the config prepared and the form
 * closed with OK. Combo selections cascade: a batch class loads its document classes, folder
 * classes and batch fields; a document class loads its form types; a form type or folder class
 * loads its fields. After each field load, the saved mappings from _destinationConfig are
 * reapplied. SetControlState reads only the current control values and works out which options may
 * be edited.
 */
using Galtarix.ACFaxShare.AscentCaptureData;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    public partial class frmEditDestination : Form
    {
        #region Methods

        #region -- Buttons --

        /// <summary>
        /// Select a script for naming the batch and update the
        /// text box accordingly.
        /// </summary>
        private void btnBrowseBatchNamingScript_Click(object sender, EventArgs e)
        {
            // The dialog is disposed by the using block. The text box changes only when the user
            // confirms with OK, so cancelling keeps the path already entered.
            using (OpenFileDialog ofdFile = new OpenFileDialog())
            {
                ofdFile.Filter = BROWSE_CSHARP_FILES_PATTERN;
                if (ofdFile.ShowDialog() == DialogResult.OK)
                {
                    txtBatchNamingScriptPath.Text = ofdFile.FileName;
                }
            }
        }

        /// <summary>
        /// Same pattern as the batch naming browse button, using the same C# file filter, but the
        /// chosen file fills the document script path box.
        /// </summary>
        private void btnBrowseFieldMappingScript_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofdFile = new OpenFileDialog())
            {
                ofdFile.Filter = BROWSE_CSHARP_FILES_PATTERN;
                if (ofdFile.ShowDialog() == DialogResult.OK)
                {
                    txtDocumentScriptPath.Text = ofdFile.FileName;
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the code that showed this form modally see
            // that the edit was cancelled.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Returns true when no rename applies or the rename succeeded, and false after it has
        /// shown an error. A rename applies when FolderID is set and differs from DestinationName.
        /// The schema folder named by FolderID is then moved to a folder named by DestinationName
        /// under the same schemas path. Example: FolderID "Inbox" and DestinationName "Invoices"
        /// move schemas\Inbox to schemas\Invoices and set FolderID to "Invoices".
        /// </summary>
        private bool Check4RenamedName(DestinationConfig newConfig)
        {
            if (!string.IsNullOrEmpty(newConfig.FolderID)
                && (newConfig.FolderID != newConfig.DestinationName))
            {
                //target renamed 
                var config_path = "";
                // If the schemas path lookup throws, config_path stays empty and Directory.Exists
                // below is false for it. The rename is then skipped and the method returns true
                // with FolderID unchanged.
                try
                {
                    config_path = Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(),
                                                                newConfig.FolderID);
                }
                catch (Exception)
                {

                }

                // When no folder exists under the old name, nothing is moved and the method still
                // returns true.
                if (Directory.Exists(config_path))
                {
                    var ret_path = string.Empty;
                    // outputPath is updated before each validation step, so the
                    // PathTooLongException handler can show the path that was being checked when
                    // the limit was hit.
                    var outputPath = ret_path;//avoid warnings
                    try
                    {
                        outputPath = newConfig.DestinationName;
                        // The bare destination name is validated first. Characters not allowed in
                        // file names surface as ArgumentException before any path is composed.
                        Util.ValidateFileName(outputPath);

                        // This backslash-joined text is only used for the error message; ret_path,
                        // built with Path.Combine below, is the real target folder.
                        outputPath = string.Format("{0}\\{1}"
                                                   , BrandProviderRegistry.Instance().GetSchemasPath(),
                                                            newConfig.DestinationName);

                        ret_path = Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(),
                            newConfig.DestinationName);

                        Util.ValidatePathName(ret_path);

                        // Every file of the old folder is checked under its future path. A file
                        // name that would exceed the path limit after the move is reported before
                        // anything on disk changes.
                        var files = Directory.GetFiles(config_path);
                        foreach (var file in files)
                        {
                            outputPath = Path.Combine(ret_path, Path.GetFileName(file));
                            Util.ValidatePathName(outputPath);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // The message lists the characters that are not accepted in a destination
                        // name.
                        MessageBox.Show(string.Format("{0}\n\r{1}",
                                Resources.MessageInvalidCharacterForPath,
                                "\\/:*?\"<>|"),
                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // Resetting DialogResult to None keeps the modal form open so the user can
                        // correct the name.
                        DialogResult = DialogResult.None;
                        return false;

                    }
                    catch (PathTooLongException pathe)
                    {
                        MessageBox.Show(string.Format("{0}\n\n\r{1}\n\n\r{2}",
                                                Resources.MessageDestinationNameTooLong,
                                                outputPath,
                                                pathe.Message),
                                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        DialogResult = DialogResult.None;
                        return false;
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message,
                                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);

                        DialogResult = DialogResult.None;
                        return false;
                    }

                    // Second phase: the paths have passed validation, so the folder is actually
                    // moved here.
                    try
                    {
                        //before move folder, do check. 
                        var render_file = Array.Find(Directory.GetFiles(config_path), file_name => file_name.Contains(InputSchema.RENDER_XSLT));
                        if (!string.IsNullOrEmpty(render_file))
                        {
                            string render_contents = "";
                            bool disable_rendering = false;
                            bool is_unknow_version = false;

                            // Only is_unknow_version is read after this call. An unrecognised
                            // stylesheet raises a warning but does not stop the move.
                            CollectImageFilesNamesFromXSLT(render_file, ref render_contents, ref disable_rendering, ref is_unknow_version);
                            //if unknow format, ignore it, keep the same behavior as previous

                            if (is_unknow_version)
                            {
                                MessageBox.Show(Resources.MessageWarnRecreateRenderingXslt,
                                        BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                        // An existing folder under the new name is deleted first, because
                        // Directory.Move throws when the target directory already exists.
                        if (Directory.Exists(ret_path))
                        {
                            Util.DeleteDirectory(ret_path);
                        }

                        Directory.Move(config_path, ret_path);
                        Util.DeleteDirectory(config_path);

                    }
                    catch (Exception e )
                    {
                        // Any failure while moving shows the exception text and returns false.
                        // btnOK_Click then resets DialogResult so the form stays open.
                        MessageBox.Show(e.Message,
                            BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    // After a successful move, FolderID follows the new name, so the saved config
                    // points at the moved folder.
                    newConfig.FolderID = newConfig.DestinationName;
                }
            }

            return true;
        }

        /// <summary>
        /// Check if the form is valid and fail if the form is not valid.
        /// </summary>
        /// <remarks>
        /// A valid form at least contains a destination name and select folder path.
        /// </remarks>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // GetConfig builds a fresh config from the controls. The original Id is copied so the
            // edited destination keeps its identity instead of becoming a new one.
            DestinationConfig newConfig = GetConfig();
            newConfig.Id = _destinationConfig.Id;

            // Order matters: the form is validated before designer files are written, and both
            // happen before any schema folder is renamed.
            if (IsValidForm(newConfig) == false)
            {
                DialogResult = DialogResult.None;
                return;	// don't close the window
            }

            // When CreateDesignerFiles fails, the method returns without touching DialogResult
            // here.
            if (CreateDesignerFiles(newConfig) == false)
            {
                return;	// don't close the window
            }

            //folder id is for shown for readonly only
            newConfig.FolderID = _destinationConfig.FolderID;

            // FolderID is taken from the original config because the form only displays it.
            // Check4RenamedName can then compare the stored folder name with the newly entered
            // destination name.
            if (!Check4RenamedName(newConfig))
            {
                DialogResult = DialogResult.None;
                return;
            }

            // Both stylesheet checks run even when the first fails, so the user sees every
            // stylesheet problem at once before anything is saved.
            var is_proceeding = true;

            // The mapping stylesheet is checked against version "1.0" only for mapping modes other
            // than None and XmlAutoImport. The rendering stylesheet below is checked against "2.0"
            // only when rendering is on.
            if (newConfig.XmlMappingMode != eXmlMappingMode.None &&
                newConfig.XmlMappingMode != eXmlMappingMode.XmlAutoImport &&
                IsValidXsltFileAvailable(newConfig, InputSchema.MappingXsltName, "1.0", false) == false)
            {
                DialogResult = DialogResult.None;
                is_proceeding = false;
            }

            if (newConfig.XmlRendering == true &&
                IsValidXsltFileAvailable(newConfig, InputSchema.RENDER_XSLT, "2.0", true ) == false)
            {
                DialogResult = DialogResult.None;
                is_proceeding = false;
            }

            if (is_proceeding == true)
            {
                // With canSwitchEOB set to 1, the save branch below runs whenever both stylesheet
                // checks passed.
                int canSwitchEOB = 1;

                // The dirty flag is only logged here; it does not decide whether the configuration
                // is saved.
                if(_changeDetector.GetDirty())
                {
                    _logger.Info(string.Format("Changes in the destination {0} detected by Dirty flag",_destinationConfig.DestinationName));
                }

                if (canSwitchEOB != 0)
                {
                    // The configuration is prepared before DialogResult becomes OK. The change
                    // detector is marked clean only after that, just before the form closes.
                    PrepareConfiguration(newConfig);

                    DialogResult = DialogResult.OK;
                    _changeDetector.SetClean();
                    Close();
                }
            }
        }

        #endregion -- Buttons --


        #region -- Control Loading --

        /// <summary>
        /// Load all batch class names into the combo box.
        /// </summary>
        /// <remarks>
        /// This needs to stay private for now until we decide what to do about
        /// the other destinations which are able to import fields, like Exchange
        /// and Documentum (and maybe more).
        /// </remarks>
        private void LoadBatchClasses()
        {
            // When user profiles are enabled, only the batch classes for the configured capture
            // user are listed. An empty user id returns right after the clear, leaving the combo
            // empty without a message.
            try
            {
                this.cboBatchClass.Items.Clear();
                Galtarix.ACFaxShare.AscentCaptureData.BatchClassItem[] batchClasses = null;
                if (ConfigInfo.IsKCUserProfilesEnabled() == true)
                {
                    var userid = _configuration.CaptureUserId;
                    if (string.IsNullOrEmpty(userid))
                    {
                        return ;
                    }
                    batchClasses = ACMetadataWrapper.GetAllBatchClassesByUserID(userid);
                }
                else
                {
                    batchClasses = ACMetadataWrapper.GetAllBatchClasses();
                }

                // A null result leaves the combo empty. Each entry uses the batch class name as
                // both value and display text.
                if (batchClasses != null)
                {
                    foreach (Galtarix.ACFaxShare.AscentCaptureData.BatchClassItem bcItem in batchClasses)
                    {
                        this.cboBatchClass.Items.Add(new ComboItem(bcItem.Name, bcItem.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the user sees a resource message while the exception goes to the
                // log. Items added before the failure stay in the combo.
                MessageBox.Show(Resources.MessageErrorLoadingBatchClasses,
                                BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                this._logger.Error("Error loading batch classes", ex);
            }
        }


        /// <summary>
        /// Load all folder classes for the given batch class into the combo box.
        /// </summary>
        private void LoadFolderClasses(string batchClass)
        {
            try
            {
                // The "$Undefined$" placeholder is inserted and selected before the lookup, so the
                // combo has a selection even when the lookup fails or returns null.
                // cboFolderClass_SelectedIndexChanged and SetControlState compare against this
                // value.
                this.cboFolderClass.Items.Clear();
                this.cboFolderClass.Items.Add(new ComboItem("$Undefined$", Resources.CboFolderClassUndefined));
                this.cboFolderClass.SelectedIndex = 0;
                Galtarix.ACFaxShare.AscentCaptureData.FolderClass[] folderClasses = ACMetadataWrapper.GetAllFolderClassesByBatchClass(batchClass);

                if (folderClasses != null)
                {
                    foreach (Galtarix.ACFaxShare.AscentCaptureData.FolderClass folderClass in folderClasses)
                    {
                        this.cboFolderClass.Items.Add(new ComboItem(folderClass.Name, folderClass.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageErrorLoadingFolderClasses,
                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                this._logger.Error("Error loading folder classes", ex);
            }
        }


        /// <summary>
        /// Load all document classes for the given batch class into the combo box.
        /// </summary>
        private void LoadDocumentClasses(string batchClass)
        {
            try
            {
                // Two placeholders, "$Unclasified$" and "$Loose$", come before the real document
                // classes, and index 0 selects "$Unclasified$". SetControlState treats "$Loose$"
                // specially, disabling folder classes and one document per attachment.
                this.cboDocClass.Items.Clear();
                this.cboDocClass.Items.Add(new ComboItem("$Unclasified$", Resources.CboDocClassUnclassifiedText));
                this.cboDocClass.Items.Add(new ComboItem("$Loose$", Resources.CboDocClassLoosePagesText));
                this.cboDocClass.SelectedIndex = 0;
                Galtarix.ACFaxShare.AscentCaptureData.DocumentClass[] documentClasses;

                documentClasses = ACMetadataWrapper.GetAllDocumentClasses(batchClass);

                if (documentClasses != null)
                {
                    foreach (Galtarix.ACFaxShare.AscentCaptureData.DocumentClass documentClass in documentClasses)
                    {
                        this.cboDocClass.Items.Add(new ComboItem(documentClass.Name, documentClass.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageErrorLoadingDocumentClasses,
                                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
                this._logger.Error("Error loading document classes", ex);
            }
        }


        /// <summary>
        /// Load all form types for the given document class into the combo box.== Document Type
        /// </summary>
        private void LoadFormTypes(string batchClass, string docClass)
        {
            try
            {
                // The "$Undefined$" placeholder stays first and selected. When no document class
                // is returned for the pair, the method returns with only the placeholder listed.
                this.cboFormType.Items.Clear();
                this.cboFormType.Items.Add(new ComboItem("$Undefined$", Resources.CboFormTypeUndefined));
                this.cboFormType.SelectedIndex = 0;

                Galtarix.ACFaxShare.AscentCaptureData.DocumentClass dc = ACMetadataWrapper.GetDocumentClass(batchClass, docClass);
                if (dc == null)
                {
                    return;
                }

                Galtarix.ACFaxShare.AscentCaptureData.FormType[] formTypes = dc.FormTypes;
                if (formTypes != null)
                {
                    foreach (Galtarix.ACFaxShare.AscentCaptureData.FormType f in formTypes)
                    {
                        this.cboFormType.Items.Add(new ComboItem(f.Name, f.Name));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageErrorLoadingFormTypes,
                                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
                this._logger.Error("Error loading form types", ex);
            }
        }


        /// <summary>
        /// Loads all field names for the given Folder Class.
        /// </summary>
        private void LoadFolderFields(string batchClass, string folder)
        {
            try
            {
                // The list is cleared first, so a missing folder class or a failed lookup leaves
                // it empty rather than showing the previous class's fields.
                this.lvFolderFieldMappings.Items.Clear();

                Galtarix.ACFaxShare.AscentCaptureData.FolderClass folderClass = ACMetadataWrapper.GetFolderClass(batchClass, folder);
                if (folderClass != null)
                {
                    Galtarix.ACFaxShare.AscentCaptureData.IndexFieldDefinition[] folderFieldDefinitions = ACMetadataWrapper.GetAllFolderFieldDefinitions(folderClass);
                    if (folderFieldDefinitions != null)
                    {
                        foreach (Galtarix.ACFaxShare.AscentCaptureData.IndexFieldDefinition currFolderFieldDef in folderFieldDefinitions)
                        {
                            // Fields the brand provider reports as connector system fields are
                            // skipped, so only fields the user can map appear. Each row starts
                            // with the field's default value and an empty third column.
                            if (BrandProviderRegistry.Instance().IsConnectorSystemField(currFolderFieldDef.Name) == false)
                            {
                                this.lvFolderFieldMappings.AddIndexField(currFolderFieldDef.Name, currFolderFieldDef.DefaultValue, string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageErrorLoadingFolderFields,
                                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
                this._logger.Error("Error loading folder fields", ex);
            }
        }



        /// <summary>
        /// Load all index field names for the given batch class and doc class into the list view.
        /// Document Property = IndexField
        /// </summary>
        private void LoadIndexFields(string batchClass, string docClass)
        {
            try
            {
                // Clears the previous document class's fields before loading. The same
                // system-field filter applies as for folder fields.
                this.lvDocFieldMappings.Items.Clear();

                Galtarix.ACFaxShare.AscentCaptureData.DocumentClass dc = ACMetadataWrapper.GetDocumentClass(batchClass, docClass);

                if (dc != null)
                {
                    Galtarix.ACFaxShare.AscentCaptureData.IndexFieldDefinition[] hier = ACMetadataWrapper.GetAllIndexFieldDefinitions(dc);
                    if (hier != null)
                    {
                        foreach (Galtarix.ACFaxShare.AscentCaptureData.IndexFieldDefinition indexFieldDef in hier)
                        {
                            if (BrandProviderRegistry.Instance().IsConnectorSystemField(indexFieldDef.Name) == false)
                            {
                                this.lvDocFieldMappings.AddIndexField(indexFieldDef.Name, indexFieldDef.DefaultValue, string.Empty);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageErrorLoadingIndexFields,
                                               BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                               MessageBoxButtons.OK,
                                               MessageBoxIcon.Error);
                this._logger.Error("Error loading index fields", ex);
            }
        }

        /// <summary>
        /// Load all batch field names for the given batch class into the list view.
        /// </summary>
        private void LoadBatchFields(string batchClass)
        {
            try
            {
                this.lvBatchFieldMappings.Items.Clear();

                // Batch fields take their initial value from DefaultValMacro, whereas folder and
                // index fields use DefaultValue.
                Galtarix.ACFaxShare.AscentCaptureData.BatchClass bc = ACMetadataWrapper.GetBatchClass(batchClass);

                Galtarix.ACFaxShare.AscentCaptureData.BatchFieldDefinition[] hier = ACMetadataWrapper.GetBatchFieldDefinitions(bc);
                foreach (Galtarix.ACFaxShare.AscentCaptureData.BatchFieldDefinition batchFieldDef in hier)
                {
                    // Connector system fields are left out here too, keeping the three field lists
                    // consistent.
                    if (BrandProviderRegistry.Instance().IsConnectorSystemField(batchFieldDef.Name) == false)
                    {
                        this.lvBatchFieldMappings.AddIndexField(batchFieldDef.Name, batchFieldDef.DefaultValMacro, string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.MessageErrorLoadingBatchFields,
                                              BrandProviderRegistry.Instance().MESSAGEBOX_TITLE,
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error);
                this._logger.Error("Error loading batch fields", ex);
            }
        }
        #endregion -- Control loading --

        #endregion

        #region Events

        /// <summary>
        /// Performs the postoculation of information when an item is selected from
        /// the batch class combo box. Also updates the doc class combo box.
        /// </summary>
        private void cboBatchClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new batch class reloads document classes, folder classes and batch fields. The
            // saved batch field mappings from the original config are then reapplied to the
            // refreshed list.
            if (this.cboBatchClass.SelectedIndex > -1)
            {
                ComboItem item = (ComboItem)this.cboBatchClass.SelectedItem;
                this.LoadDocumentClasses(item.Value);
                this.LoadFolderClasses(item.Value);
                this.LoadBatchFields(this.cboBatchClass.SelectedItem.ToString());
                SelectListviewMappings(lvBatchFieldMappings, _destinationConfig.BatchFieldMappings);
            }

            //Clear out Document Level Mappings
            this.lvDocFieldMappings.Items.Clear();
        }


        /// <summary>
        /// Performs the postoculation of information when an item is selected from
        /// the doc class combo box. Also updates the doc type combo box.
        /// </summary>
        private void cboDocClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The guard tests the batch class combo because form types are looked up by batch
            // class and document class together. The document field list is then cleared, since it
            // belonged to the previous document class.
            if (this.cboBatchClass.SelectedIndex > -1)
            {
                ComboItem item = (ComboItem)this.cboDocClass.SelectedItem;
                this.LoadFormTypes(this.cboBatchClass.SelectedItem.ToString(), item.Value);
            }

            this.lvDocFieldMappings.Items.Clear();

            // The document class choice decides whether the folder class and one document per
            // attachment can be used, so the control state is recomputed.
            SetControlState();
        }




        private void cboFormType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting the "$Undefined$" placeholder only empties the index field list. Any real
            // form type loads the index fields of the selected batch and document class, since the
            // form type itself is not passed on. The saved index field mappings are reapplied
            // afterwards.
            if (this.cboFormType.SelectedIndex > -1)
            {
                string formType = GetComboValue(this.cboFormType.SelectedItem);
                if (formType == "$Undefined$")
                {
                    this.lvDocFieldMappings.Items.Clear();
                    return;
                }
                ComboItem item = (ComboItem)this.cboFormType.SelectedItem;

                this.LoadIndexFields(this.cboBatchClass.SelectedItem.ToString(), this.cboDocClass.SelectedItem.ToString());
                SelectListviewMappings(this.lvDocFieldMappings, _destinationConfig.IndexFieldMappings);
            }
        }


        private void cboFolderClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mirrors the form type handler. The placeholder empties the folder field list; a real
            // folder class loads its fields and reapplies the saved folder field mappings.
            if (this.cboFolderClass.SelectedIndex > -1)
            {
                string folderClass = GetComboValue(this.cboFolderClass.SelectedItem);

                if (folderClass == "$Undefined$")
                {
                    this.lvFolderFieldMappings.Items.Clear();
                    return;
                }

                ComboItem item = (ComboItem)this.cboFolderClass.SelectedItem;

                this.LoadFolderFields(this.cboBatchClass.SelectedItem.ToString(), this.cboFolderClass.SelectedItem.ToString());
                SelectListviewMappings(this.lvFolderFieldMappings, _destinationConfig.FolderFieldMappings);
            }
        }

        #endregion

        #region utility

        /// <summary>
        /// Takes the combo as a parameter so the same page size list can fill more than one
        /// scale-to combo. Values are stored codes and display texts come from resources;
        /// "DISABLED" at index 0 is the default.
        /// </summary>
        private void LoadScaleToOptions(ComboBox cboScaleToGeneric)
        {
            cboScaleToGeneric.Items.Clear();
            cboScaleToGeneric.Items.Add(new ComboItem("DISABLED", Resources.cboScaleToUnlimited));
            cboScaleToGeneric.Items.Add(new ComboItem("LEDGER", Resources.cboScaleToLedger));
            cboScaleToGeneric.Items.Add(new ComboItem("LEGAL", Resources.cboScaleToLegal));
            cboScaleToGeneric.Items.Add(new ComboItem("LETTER", Resources.cboScaleToLetter));
            cboScaleToGeneric.Items.Add(new ComboItem("EXECUTIVE", Resources.cboScaleToExecutive));
            cboScaleToGeneric.Items.Add(new ComboItem("HALF_LETTER", Resources.cboScaleToHalfLetter));
            cboScaleToGeneric.Items.Add(new ComboItem("A3", Resources.cboScaleToA3));
            cboScaleToGeneric.Items.Add(new ComboItem("A4", Resources.cboScaleToA4));
            cboScaleToGeneric.Items.Add(new ComboItem("A5", Resources.cboScaleToA5));
            cboScaleToGeneric.Items.Add(new ComboItem("A6", Resources.cboScaleToA6));
            cboScaleToGeneric.Items.Add(new ComboItem("B3", Resources.cboScaleToB3));
            cboScaleToGeneric.Items.Add(new ComboItem("B4", Resources.cboScaleToB4));
            cboScaleToGeneric.Items.Add(new ComboItem("B5", Resources.cboScaleToB5));
            cboScaleToGeneric.Items.Add(new ComboItem("B6", Resources.cboScaleToB6));
            cboScaleToGeneric.Items.Add(new ComboItem("JIS_B3", Resources.cboScaleToJisB3));
            cboScaleToGeneric.Items.Add(new ComboItem("JIS_B4", Resources.cboScaleToJisB4));
            cboScaleToGeneric.Items.Add(new ComboItem("JIS_B5", Resources.cboScaleToJisB5));
            cboScaleToGeneric.Items.Add(new ComboItem("JIS_B6", Resources.cboScaleToJisB6));
            cboScaleToGeneric.Items.Add(new ComboItem("C3", Resources.cboScaleToC3));
            cboScaleToGeneric.Items.Add(new ComboItem("C4", Resources.cboScaleToC4));
            cboScaleToGeneric.Items.Add(new ComboItem("C5", Resources.cboScaleToC5));
            cboScaleToGeneric.Items.Add(new ComboItem("C6", Resources.cboScaleToC6));
            cboScaleToGeneric.Items.Add(new ComboItem("BEST_MATCH", Resources.cboScaleToBestMatch));
            cboScaleToGeneric.Items.Add(new ComboItem("BEST_EURO_MATCH", Resources.cboScaleToMatchEuro));
            cboScaleToGeneric.Items.Add(new ComboItem("BEST_US_MATCH", Resources.cboScaleToMatchUS));
            cboScaleToGeneric.SelectedIndex = 0;
        }


        /// <summary>
        /// Display text and value differ only in formatting. SetControlState enables attaching the
        /// source file only for values containing "PDFA3", such as "PDFA3b".
        /// </summary>
        private void LoadPDFANormOptions()
        {
            cboSelectPDFNormOption.Items.Clear();

            cboSelectPDFNormOption.Items.Add(new ComboItem("PDF", "PDF"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA1a", "PDF/A-1a"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA1b", "PDF/A-1b"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA2a", "PDF/A-2a"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA2b", "PDF/A-2b"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA2u", "PDF/A-2u"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA3a", "PDF/A-3a"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA3b", "PDF/A-3b"));
            cboSelectPDFNormOption.Items.Add(new ComboItem("PDFA3u", "PDF/A-3u"));

            // Index 2 is the "PDFA1b" entry in the order added above.
            cboSelectPDFNormOption.SelectedIndex = 2;//ConvertToPDFOptions.PDFA1b/
        }

        /// <summary>
        /// "ALL_BODY_FIRST" at index 0 is the default. Selecting "ATTACHMENT" makes SetControlState
        /// disable the body-with-message-header option.
        /// </summary>
        private void LoadImportContents()
        {
            cboImportContent.Items.Clear();
            cboImportContent.Items.Add(new ComboItem("ALL_BODY_FIRST", Resources.cboImportContentAllBodyFirst));
            cboImportContent.Items.Add(new ComboItem("ALL_BODY_LAST", Resources.cboImportContentAllBodyLast));
            cboImportContent.Items.Add(new ComboItem("ATTACHMENT", Resources.cboImportContentAttachments));
            cboImportContent.Items.Add(new ComboItem("BODY", Resources.cboImportContentBody));
            cboImportContent.Items.Add(new ComboItem("$None$", Resources.cboImportContentNone));
            cboImportContent.SelectedIndex = 0;
        }

        /// <summary>
        /// Each value combines a resolution and an encoding. SetControlState disables image quality
        /// for the two "T6" entries and enables it for the JPEG ones while conversion is on.
        /// </summary>
        private void LoadImageFormats()
        {
            cboImgFormat.Items.Clear();
            cboImgFormat.Items.Add(new ComboItem("200 T6", Resources.cboImgFormat200T6));
            cboImgFormat.Items.Add(new ComboItem("200 JPEG", Resources.cboImgFormat200JPEG));
            cboImgFormat.Items.Add(new ComboItem("200 JPEGGRAYSCALE", Resources.cboImgFormat200JPEG_GRAYSCALE));
            cboImgFormat.Items.Add(new ComboItem("300 T6", Resources.cboImgFormat300T6));
            cboImgFormat.Items.Add(new ComboItem("300 JPEG", Resources.cboImgFormat300JPEG));
            cboImgFormat.Items.Add(new ComboItem("300 JPEGGRAYSCALE", Resources.cboImgFormat300JPEG_GRAYSCALE));
            cboImgFormat.SelectedIndex = 0;
        }

        /// <summary>
        /// The items are plain resource strings rather than ComboItems, so they carry no separate
        /// stored value; the order is import, reject, import to QC.
        /// </summary>
        private void LoadMessageImportMode()
        {
            cmbHandleMisMatchFields.Items.Clear();
            cmbHandleMisMatchFields.Items.Add(Resources.CboImportFieldOptionImportMessage);
            cmbHandleMisMatchFields.Items.Add(Resources.CboImportFieldOptionRejectMessage);
            cmbHandleMisMatchFields.Items.Add(Resources.CboImportFieldOptionImportMessageToQC);
            cmbHandleMisMatchFields.SelectedItem = 2;

        }
        /// <summary>
        /// Uses the same three options, in the same order, as the mismatched-fields combo.
        /// </summary>
        private void LoadReceptionErrorCombobox()
        {
            cmbHandleReceptionError.Items.Clear();
            cmbHandleReceptionError.Items.Add(Resources.CboImportFieldOptionImportMessage);
            cmbHandleReceptionError.Items.Add(Resources.CboImportFieldOptionRejectMessage);
            cmbHandleReceptionError.Items.Add(Resources.CboImportFieldOptionImportMessageToQC);
            cmbHandleReceptionError.SelectedItem = 0;

        }

        /// <summary>
        /// Load all concatenate options into the combo box.
        /// 
        /// This needs to stay private for now until we decide what to do about
        /// the other destinations which are able to import pdfs, like Exchange
        /// and Documentum (and maybe more).
        /// </summary>
        private void LoadConcatenatePDFCombobox()
        {
            // Three plain-string options: individual files, concatenated PDFs, or both. The combo
            // is enabled only while PDF conversion is checked.
            cboConcatenatePDF.Items.Clear();
            cboConcatenatePDF.Items.Add(Resources.cboConcatenatePDF_ImportIndividualFiles);
            cboConcatenatePDF.Items.Add(Resources.cboConcatenatePDF_ImportConcatenatedPDFFiles);
            cboConcatenatePDF.Items.Add(Resources.cboConcatenatePDF_ImportConcatenatedAndIndividualPDFFiles);
            cboConcatenatePDF.SelectedItem = 0;

        }

        /// <summary>
        /// Works only from current control values and writes only enabled or checked states.
        /// EDI-to-XML mode overrides most choices: it disables conversion, the reroute script and
        /// the import content choice, and forces original content to be included.
        /// </summary>
        private void SetControlState()
        {
            chkConvertTiff.Enabled = chkConvertPDF.Enabled = !chkEdiToXMl.Checked;
            this.txtReRouteScriptPath.Enabled = this.btnReRouteScript.Enabled = !chkEdiToXMl.Checked;
            cboImportContent.Enabled = !chkEdiToXMl.Checked;
            
            string importContent = GetComboValue(cboImportContent.SelectedItem);
            // The body-with-message-header option is disabled in EDI mode or when only attachments
            // are imported. For example, "BODY" enables it and "ATTACHMENT" disables it.
            if (chkEdiToXMl.Checked || importContent == "ATTACHMENT")
            {
                cboBodyWithMessageHeader.Enabled = false;
            }
            else
            {
                cboBodyWithMessageHeader.Enabled = true;
            }

            if (chkEdiToXMl.Checked)
            {
                chkIncludeOriginalContent.Checked = true;
            }

            chkIncludeOriginalContent.Enabled = !chkEdiToXMl.Checked;
            cboSelectPDFNormOption.Enabled = (chkConvertPDF.Checked | chkConvertTiff.Checked);
            chkNormalizePDF.Enabled = (chkConvertPDF.Checked | chkConvertTiff.Checked);
            // Example: converting to PDF with "PDFA3b" selected enables attaching the source file,
            // while "PDFA1b" or no conversion disables it.
            chkAttachSourceFile.Enabled = cboSelectPDFNormOption.Enabled & (GetComboValue(cboSelectPDFNormOption.SelectedItem).Contains("PDFA3"));

            string docClass = GetComboValue(cboDocClass.SelectedItem);
            // An empty document class or "$Loose$" disables the folder class and one document per
            // attachment. The folder class is then reset to "$Undefined$" and the attachment
            // option is unchecked.
            cboFolderClass.Enabled = !string.IsNullOrEmpty(docClass) && docClass != "$Loose$";

            chkDocPerAttachment.Enabled = !string.IsNullOrEmpty(docClass) && docClass != "$Loose$";
            if (cboFolderClass.Enabled == false)
            {
                SelectComboValue(cboFolderClass, "$Undefined$");
            }

            if (chkDocPerAttachment.Enabled == false)
            {
                chkDocPerAttachment.Checked = false;
            }

            if (cboFolderClass.Enabled == false)
            {
                SelectComboValue(cboFolderClass, "$Undefined$");
            }

            // The image format and conversion mode are editable only while a conversion is checked
            // and EDI mode is off.
            cboImgFormat.Enabled = (chkConvertTiff.Checked || chkConvertPDF.Checked) && !chkEdiToXMl.Checked;
            cboConversionMode.Enabled = (chkConvertTiff.Checked || chkConvertPDF.Checked) && !chkEdiToXMl.Checked;
            cboOriginalsOption.Enabled = (chkIncludeOriginalContent.Checked || chkIncludeOriginalContentEml.Checked || chkIncludeOriginalContentMSG.Checked) && !chkEdiToXMl.Checked;
            // With original content excluded, the deprecated handling option is cleared and
            // disabled. With it included and a cboVrs index above 0, the option is enabled; index
            // 0 leaves its enabled state as it was.
            if (chkIncludeOriginalContent.Checked == false)
            {
                chkVrsDeprecatedHandling.Checked = false;
                chkVrsDeprecatedHandling.Enabled = false;
            } 
            else if (cboVrs.SelectedIndex > 0)
            {
                chkVrsDeprecatedHandling.Enabled = true;
            }

            // Rendering needs a TIFF or PDF conversion. When neither is checked, rendering is also
            // unchecked, so a hidden rendering choice does not linger.
            chkRender.Enabled = chkConvertTiff.Checked || chkConvertPDF.Checked;
            if (chkRender.Enabled == false)
            {
                chkRender.Checked = false; 
            }
            // The batch timeout is editable only for batch sizes above 1; for example, a size of 1
            // disables it.
            numBatchTimeout.Enabled = (this.numBatchSize.Value > 1);

            string imgFormat = GetComboValue(this.cboImgFormat.SelectedItem);
            // Example: converting with "300 JPEG" outside EDI mode enables image quality, while
            // "200 T6", EDI mode or no conversion disables it.
            if (chkConvertTiff.Checked || chkConvertPDF.Checked)
            {
                if (imgFormat == "200 T6" || imgFormat == "300 T6" || chkEdiToXMl.Checked)
                {
                    this.numImageQuality.Enabled = false;
                }
                else
                {
                    this.numImageQuality.Enabled = true;
                }
            }
            else
            {
                this.numImageQuality.Enabled = false;
            }
            cboConcatenatePDF.Enabled = (chkConvertPDF.Checked);
        }

        #region Path Check
        /// <summary>
        /// Returns 0 when the paths are acceptable and 1 when the folder is empty or invalid, or
        /// the prefix is invalid. A prefix without "{Batch-Id}" gives 2 while unique names are
        /// forced and 11 when forcing is disabled. Example: a valid folder with prefix "Arch_"
        /// gives 2, or 11 with forcing disabled; "Arch_{Batch-Id}" gives 0.
        /// </summary>
        private int ArchivePathCheck(string folder, string prefix, bool disableForcingUniqueName)
        {
            if (string.IsNullOrEmpty(folder) || !IsValidFilePath(folder))
            {
                return 1;
            }

            // An empty prefix skips this validity check but then fails the "{Batch-Id}" test
            // below, giving 2 or 11.
            if (!string.IsNullOrEmpty(prefix) && !IsValidFilePath(prefix))
            {
                return 1;
            }

            if (!prefix.Contains("{Batch-Id}"))
            {
               if(disableForcingUniqueName == false)
               {
                    return 2;
               }

               return 11;
            }

            return 0;
        }

        #endregion Path Check

        #endregion utility

    }
}
