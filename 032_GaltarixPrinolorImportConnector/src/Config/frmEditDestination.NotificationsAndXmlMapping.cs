/*
 * Edits the notification and XML-mapping parts of the destination editor form. It moves email and
 * archive-folder notification settings between the notifSettings collection and one shared set of
 * controls. It also writes the schema, sample XML and designer project files used for XML mapping
 * and rendering, and cleans up folder and prefix text. Switching notification pages first saves
 * the current page's controls into notifSettings, then loads the next page, and txtCurrent tracks
 * which text box receives inserted field placeholders. CreateDesignerFiles and the rendering
 * preview both call VerifyFolder, which fixes _destinationConfig.FolderID and _schemaFilesFolder
 * before any file in that folder is read or written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraNavBar;
using DevExpress.XtraVerticalGrid;
using Galtarix.PRINOLOR.ImportConnector.docconv;
using System.Xml.Schema;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto.Licensing;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.tws;
using System.Xml;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using System.Text;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using System.ComponentModel;
namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public partial class frmEditDestination : Form
	{
        /// <summary>
        /// Returns false when the folder can't be prepared, when the user cancels the
        /// incompatibility warning, or when any step throws (the exception message is shown first).
        /// Returns true after writing files, or right away when neither rendering nor mapping is
        /// enabled.
        /// </summary>
        private bool CreateDesignerFiles(DestinationConfig newConfig)
        {
            try
            {
                if ((newConfig.XmlRendering == true) || (newConfig.XmlMappingMode != eXmlMappingMode.None))
                {
                    // VerifyFolder fills _destinationConfig.FolderID when it is empty, and the
                    // folder path built below depends on it, so this call must come before that
                    // line.
                    if (VerifyFolder() == false)
                        return false;

                    XmlMapping.XmlTypes.XmlTypeItem xmlItem = _xmlTypes.GetXmlTypeByNspcAndRootElement(newConfig.XmlTypeNamespace, newConfig.XmlTypeRootElement);
                    // The folder comes from _destinationConfig.FolderID, not from newConfig, so it
                    // always matches the folder VerifyFolder just created.
                    string folder = Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(), _destinationConfig.FolderID);
                    string mapForceProject = System.IO.Path.Combine(folder, "MapForce2011.mfd");
                    string styleVisionSps = System.IO.Path.Combine(folder, "StyleVision2011.sps");
                    string inputXmlSampleFilePath = Path.Combine(folder, XmlMapping.InputSchema.XmlSampleName);
                    string mappingXsltFilePath = Path.Combine(folder, XmlMapping.InputSchema.MappingXsltName);
                    // Passed by ref to GetRootElement. It starts true, so skipping the check below
                    // counts as a valid root.
                    bool bValidRoot = true;

                    if ((newConfig.XmlMappingMode == eXmlMappingMode.Simple) || (newConfig.XmlMappingMode == eXmlMappingMode.Generic))
                    {
                        // The root check only runs when an earlier sample and mapping XSLT both
                        // exist, because those files would no longer fit a regenerated input
                        // schema. The dialog's default button is Cancel, which aborts before
                        // anything is overwritten.
                        if (File.Exists(inputXmlSampleFilePath) && File.Exists(mappingXsltFilePath))
                        {
                            XmlMapping.XmlTypes.GetRootElement(inputXmlSampleFilePath, ref bValidRoot);
                            if (bValidRoot == false)
                            {
                                if (MessageBox.Show(
                                  String.Format(Properties.Resources.MessageXmlmappingIncompatible, BrandProviderRegistry.Instance().GetProductShortName()),
                                  BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                                    return false;
                            }
                        }
                    }

                    _xmlTypes.CreateDirectory(folder);
                    Batch2Schema batch2Schema = new Batch2Schema();
                    // Both the schema and the sample are derived from the batch, document and
                    // folder classes for the chosen mapping mode. They are rewritten on every
                    // call, unlike the designer projects further down.
                    batch2Schema.BuildSchema(newConfig.BatchClass, newConfig.DocumentClass, newConfig.FolderClass, newConfig.XmlMappingMode);
                    batch2Schema.BuildSampleXmlData(newConfig.BatchClass, newConfig.XmlMappingMode);

                    string batch2SchemaFilePath = Path.Combine(folder, XmlMapping.Batch2Schema.SchemaName);
                    string batchXmlSampleFilePath = Path.Combine(folder, XmlMapping.Batch2Schema.XmlSampleName);
                    batch2Schema.Save(batch2SchemaFilePath, batchXmlSampleFilePath);

                    InputSchema inputSchema = new InputSchema();
                    // The input schema and sample templates are read from the directory holding
                    // the config file, combined with the XML types path and the selected type
                    // item.
                    inputSchema.BuildSchema(Path.Combine(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), InputSchema.SchemaName), _xmlTypes.XmlTypesPath, xmlItem);
                    inputSchema.BuildSampleXmlData(Path.Combine(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()),InputSchema.XmlSampleName), _xmlTypes.XmlTypesPath, xmlItem);
                    string inputSchemaFilePath = Path.Combine(folder, XmlMapping.InputSchema.SchemaName);
                    // The sample is written to the same path that was checked for compatibility
                    // above, so the warning always comes before the overwrite.
                    inputSchema.Save(inputSchemaFilePath, inputXmlSampleFilePath);

                    if (newConfig.XmlRendering == true)
                    { // copy default xslt source for rendering to asset files folder
                        string renderXsltDefaultFilePath = Path.Combine(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()), InputSchema.RENDER_XSLT_DEFAULT);
                        if (File.Exists(renderXsltDefaultFilePath))
                        {
                            // The default rendering XSLT is copied only when the folder has none
                            // yet, so a copy already in the folder is never replaced.
                            if (!File.Exists(Path.Combine(folder, XmlMapping.InputSchema.RENDER_XSLT_DEFAULT)))
                            {
                                File.Copy(renderXsltDefaultFilePath, Path.Combine(folder, InputSchema.RENDER_XSLT_DEFAULT));
                            }
                        }
                    }


                    // Created once per folder. It maps the input schema and sample (source) onto
                    // the batch schema and sample (target), and an existing project file is left
                    // as it is.
                    if ((newConfig.XmlMappingMode != eXmlMappingMode.None) && (!File.Exists(mapForceProject)))
                    {
                        Mapforce2011Creator mfCreator = new Mapforce2011Creator("MapForceProject");
                        mfCreator.SourceSchema = inputSchemaFilePath;
                        mfCreator.TargetSchema = batch2SchemaFilePath;
                        mfCreator.SourceXml = inputXmlSampleFilePath;
                        mfCreator.TargetXml = batchXmlSampleFilePath;
                        mfCreator.Save(mapForceProject);
                    }

                    // Created whenever rendering or mapping is active and the file is missing. The
                    // ".\" relative paths make the project refer to the schema and sample that sit
                    // next to it in the same folder.
                    if (!File.Exists(styleVisionSps))
                    { 
                        StyleVision2011Creator svCreator = new StyleVision2011Creator();
                        svCreator.SourceSchema = Path.Combine(".\\", Path.GetFileName(inputSchemaFilePath));
                        svCreator.SourceXml = Path.Combine(".\\", Path.GetFileName(inputXmlSampleFilePath));
                        svCreator.Save(styleVisionSps);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// When the user moves from a text box to a field list, this handler records that box, so a
        /// double-click on the list inserts into it.
        /// </summary>
        private void txtControlLeave(object sender, EventArgs e)
        {
            txtCurrent = (TextBox)sender;
        }
        private void lbMessageFields_DoubleClick(object sender, EventArgs e)
        {
            if (lbMessageFields.SelectedIndex > -1)
                InsertField(lbMessageFields.SelectedItem.ToString());
        }
        /// <summary>
        /// Inserts the field as "{name}" at the caret and places the caret after it. Example: caret
        /// 5 and field "Batch-Id" gives "{Batch-Id}", 10 characters, so the caret ends at 15.
        /// </summary>
        private void InsertField(String field)
        {
            // Read before Text is reassigned, because assigning Text resets the selection.
            int sel = txtCurrent.SelectionStart;
            // The doubled braces are String.Format escapes that produce literal "{" and "}".
            String fieldName= String.Format("{{{0}}}", field);
            txtCurrent.Text = txtCurrent.Text.Insert(txtCurrent.SelectionStart, fieldName);
            sel += fieldName.Length;
            txtCurrent.Select(sel, 0);
            txtCurrent.ScrollToCaret();
        }
        /// <summary>
        /// Hides both groups and shows one filling the panel. The three Email states select the
        /// email group with the subject box as insert target. Every other state, Undefined
        /// included, selects the folder group with the prefix box as target.
        /// </summary>
        private void NotifConfigSwitchGui(eNotifEditState state)
        {
            grpEmail.Visible = false;
            grpSaveToFolder.Visible = false;
            GroupBox gbActivated = grpSaveToFolder;
            switch (state)
            {
                case eNotifEditState.EmailOk: 
                case eNotifEditState.EmailPartial:
                case eNotifEditState.EmailError:
                    gbActivated = grpEmail;
                    txtCurrent = txtSubject;
                    break;
                default:
                    // must be folder
                    txtCurrent = txtSubFolderFilePrefix;
                    break;
            }
            // The group title is looked up per state in _grpNotifText, so every state passed here
            // needs an entry there.
            gbActivated.Text = _grpNotifText[state].ToString();
            gbActivated.Location = new Point(3, 3);
            gbActivated.Visible = true;
            gbActivated.Dock = DockStyle.Fill;
        }
        /// <summary>
        /// Copies the control values back into the notifSettings entry for editState. Undefined
        /// returns without touching anything, which is the case before the notification tab has
        /// ever been shown.
        /// </summary>
        private void GetGuiData4NotifConfiguration(eNotifEditState editState)
        {
            EABase setting = null;
            if (editState == eNotifEditState.Undefined)
                return;
            setting = notifSettings[(int)editState];

            if (setting != null)
            {
                // The exact-type comparison means only these two concrete types are handled; an
                // entry of any other type, or a null entry, leaves the collection unchanged.
                if (setting.GetType() == typeof(EmailNotification))
                {
                    ((EmailNotification)setting).Active = chkSendEmail.Checked;
                    ((EmailNotification)setting).BodyText = txtMsgText.Text;
                    ((EmailNotification)setting).Subject = txtSubject.Text;
                    ((EmailNotification)setting).Originator = txtOriginator.Text;
                    ((EmailNotification)setting).RecipientAddress = txtRecipientAddress.Text;
                    ((EmailNotification)setting).RecipientEnabled = checkRecipientEnabled.Checked;
                    ((EmailNotification)setting).DoAttachOriginalEML = chkAttachOriginalEMLMessage.Checked;
                    ((EmailNotification)setting).IncludeAttachmentsInEML = chkIncludeAttachments.Checked;
                    ((EmailNotification)setting).CcRecipientAddress = txtCcRecipientAddress.Text;
                    ((EmailNotification)setting).BccRecipientAddress = txtBccRecipientAddress.Text;
                }
                else if (setting.GetType() == typeof(ArchiveToFolder))
                {
                    ((ArchiveToFolder)setting).Active = chkSaveToFolder.Checked;
                    ((ArchiveToFolder)setting).Folder = txtFolderLocation.Text;
                    ((ArchiveToFolder)setting).Prefix = txtSubFolderFilePrefix.Text;
                    ((ArchiveToFolder)setting).Format = 0;
                    // Format is rebuilt from zero as bit flags. Example: EML and XML checked gives
                    // EML|XML, and with nothing checked the fallback below stores FILE.
                    if (chkSaveEml.Checked)
                        ((ArchiveToFolder)setting).Format |= (uint)ArchiveFormat.EML;
                    if (chkSaveFile.Checked)
                        ((ArchiveToFolder)setting).Format |= (uint)ArchiveFormat.FILE;
					if (chkSaveXml.Checked)
						((ArchiveToFolder)setting).Format |= (uint)ArchiveFormat.XML;
					// no format selected: default to FILE
					if (((ArchiveToFolder)setting).Format == 0)
						((ArchiveToFolder)setting).Format = (uint)ArchiveFormat.FILE;
                    ((ArchiveToFolder)setting).DisableForcingUniqueName = chkDisableForcingUniqueName.Checked;
                }
            }
        }
        /// <summary>
        /// The reverse of GetGuiData4NotifConfiguration: fills the shared controls from the entry
        /// for editState. Callers never pass Undefined; the tab handler replaces it with EmailOk
        /// first.
        /// </summary>
        private void LoadNotifConfigurationToGui(eNotifEditState editState)
        {
            EABase setting = null;
            setting = notifSettings[(int)editState];

            if (setting != null)
            {
                // Paired with ResetIgnore below, so the change detector ignores the control
                // assignments made in between.
                _changeDetector.SetIgnore();
                if (setting.GetType() == typeof(EmailNotification))
                {
                    chkSendEmail.Checked = ((EmailNotification)setting).Active;
                    txtMsgText.Text = ((EmailNotification)setting).BodyText;
                    txtSubject.Text = ((EmailNotification)setting).Subject;
                    txtOriginator.Text = ((EmailNotification)setting).Originator;
                    txtRecipientAddress.Text = ((EmailNotification)setting).RecipientAddress;
                    checkRecipientEnabled.Checked = ((EmailNotification)setting).RecipientEnabled;
                    chkAttachOriginalEMLMessage.Checked = ((EmailNotification)setting).DoAttachOriginalEML;
                    chkIncludeAttachments.Checked = ((EmailNotification)setting).IncludeAttachmentsInEML;
                    txtCcRecipientAddress.Text = ((EmailNotification)setting).CcRecipientAddress;
                    txtBccRecipientAddress.Text = ((EmailNotification)setting).BccRecipientAddress;
                }
                else if (setting.GetType() == typeof(ArchiveToFolder))
                {
                    chkSaveToFolder.Checked = ((ArchiveToFolder)setting).Active;
                    txtFolderLocation.Text = ((ArchiveToFolder)setting).Folder;
                    txtSubFolderFilePrefix.Text = ((ArchiveToFolder)setting).Prefix;
                    chkDisableForcingUniqueName.Checked = ((ArchiveToFolder)setting).DisableForcingUniqueName;
                    // Shows the "{Batch-Id}" prefix only when the stored prefix is null and
                    // unique-name forcing is on. An empty stored prefix is kept empty.
                    if (!chkDisableForcingUniqueName.Checked && (((ArchiveToFolder)setting).Prefix == null))
                        txtSubFolderFilePrefix.Text = "{Batch-Id}";
                    // The checkboxes are cleared first because the controls are shared. Without
                    // this, flags left over from the previously shown page would remain checked.
                    chkSaveEml.Checked = false;
                    chkSaveFile.Checked = false;
                    chkSaveXml.Checked = false;
                    // Each flag is tested separately. Example: a Format of EML|FILE checks the EML
                    // and FILE boxes and leaves XML unchecked.
                    if ((((ArchiveToFolder)setting).Format & (uint)ArchiveFormat.EML) == (uint)ArchiveFormat.EML)
                        chkSaveEml.Checked = true;
                    if ((((ArchiveToFolder)setting).Format & (uint)ArchiveFormat.FILE) == (uint)ArchiveFormat.FILE)
                        chkSaveFile.Checked = true;
					if ((((ArchiveToFolder)setting).Format & (uint)ArchiveFormat.XML) == (uint)ArchiveFormat.XML)
						chkSaveXml.Checked = true;
				}
				_changeDetector.ResetIgnore();
            }
        }
        /// <summary>
        /// Each navigation item maps to exactly one edit state and goes through
        /// SwitchNotifConfiguration.
        /// </summary>
        private void navBarItemEmailSuccess_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SwitchNotifConfiguration(eNotifEditState.EmailOk);
        }
        private void navBarItemEmailPartial_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SwitchNotifConfiguration(eNotifEditState.EmailPartial);
        }
        private void navBarItemEmailError_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SwitchNotifConfiguration(eNotifEditState.EmailError);
        }
        private void navBarItemFolderSuccess_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SwitchNotifConfiguration(eNotifEditState.FolderOk);
        }
        private void navBarItemFolderParial_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SwitchNotifConfiguration(eNotifEditState.FolderPartial);
        }
        private void navBarItemFolderError_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            SwitchNotifConfiguration(eNotifEditState.FolderError);
        }
        /// <summary>
        /// The order matters. The controls are saved into the entry for the old state before
        /// notifEditState changes; saving afterwards would write one page's values into another
        /// page's setting.
        /// </summary>
        private void SwitchNotifConfiguration(eNotifEditState newState)
        {
            // save actual state
            GetGuiData4NotifConfiguration(notifEditState);

            // change state
            notifEditState = newState;
            LoadNotifConfigurationToGui(notifEditState);
            NotifConfigSwitchGui(notifEditState);
        }
        /// <summary>
        /// On entering the notification tab, an Undefined state becomes EmailOk and that page is
        /// shown. On any other tab change, the current page is saved (a no-op while still
        /// Undefined).
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabEmailNotif)
            {
                if (eNotifEditState.Undefined == notifEditState)
                    notifEditState = eNotifEditState.EmailOk;
                NotifConfigSwitchGui(notifEditState);
                LoadNotifConfigurationToGui(notifEditState);

                // Resets the insert target to the subject box, even when the folder page is shown,
                // overriding the choice made in NotifConfigSwitchGui.
                txtCurrent = txtSubject;
            }
            else
                GetGuiData4NotifConfiguration(notifEditState);
        }
        private void lbFolderFieldVars_DoubleClick(object sender, EventArgs e)
        {
            if (lbFolderFieldVars.SelectedIndex > -1)
                InsertField(lbFolderFieldVars.SelectedItem.ToString());
        }
        private void lbMessageFields_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter on the list inserts the selected field just like a double-click.
            if(e.KeyChar == (char)Keys.Enter && lbMessageFields.SelectedIndex > -1) // =Enter
                InsertField(lbMessageFields.SelectedItem.ToString());
        }
        /// <summary>
        /// Rejecting on a conversion error rules out the exception page and QC options, so they are
        /// unchecked and disabled. Unchecking rejection enables them again but leaves them
        /// unchecked.
        /// </summary>
        private void chkRejectOnDocConvError_CheckedChanged(object sender, EventArgs e)
        {
            if (chkRejectOnDocConvError.Checked == true)
            {
                chkImportExceptionPage.Checked = false;
                chkSend2QC.Checked = false;
            }
            chkImportExceptionPage.Enabled = !chkRejectOnDocConvError.Checked;
            chkSend2QC.Enabled = !chkRejectOnDocConvError.Checked;
        }
        #region XML mapping
        /// <summary>
        /// Stores the mode in _destinationConfig right away. Designer files can be created only for
        /// Simple or Generic, and tabControl2 is usable only when mapping is None.
        /// </summary>
        private void chkXmlMapping_CheckedChanged(object sender, EventArgs e)
        {
            _destinationConfig.XmlMappingMode = GetXmlMappingMode();
            btnCreateFilesForDesigner.Enabled = (_destinationConfig.XmlMappingMode == eXmlMappingMode.Simple) || (_destinationConfig.XmlMappingMode == eXmlMappingMode.Generic);
            tabControl2.Enabled = _destinationConfig.XmlMappingMode == eXmlMappingMode.None;
        }
        /// <summary>
        /// When several radio buttons read as checked, the first match wins in the order Generic,
        /// Simple, XmlAutoImport; with none checked the result is None.
        /// </summary>
        private eXmlMappingMode GetXmlMappingMode()
        {
            eXmlMappingMode mode;
            if (rbXmlMappingGeneric.Checked)
                mode = eXmlMappingMode.Generic;
            else if (rbXmlMappingSimple.Checked)
                mode = eXmlMappingMode.Simple;
            else if (rbXmlMappingXmlAutoImport.Checked)
                mode = eXmlMappingMode.XmlAutoImport;
            else
                mode = eXmlMappingMode.None;
            return mode;
        }
        private void chkRender_CheckedChanged(object sender, EventArgs e)
        {
            // Both rendering buttons follow the checkbox, so they are usable only while rendering
            // is on.
            _destinationConfig.XmlRendering = chkRender.Checked;
            btnXsltRenderEdit.Enabled = chkRender.Checked;
            btnXsltRenderPreview.Enabled = chkRender.Checked;
        }
        private void ComposeSchemaFilesFolderName()
        {
            // When FolderID is empty it is set to the destination name from GetConfig, and the
            // value stays in _destinationConfig for every later call.
            if (String.IsNullOrEmpty(_destinationConfig.FolderID))
            { // for backward compatibility of older versions
                DestinationConfig config = GetConfig();
                _destinationConfig.FolderID = config.DestinationName;
            }
            // An exception raised here, for example by a destination name that can't form a path,
            // is caught by VerifyFolder and reported as an invalid destination name.
            _schemaFilesFolder = Path.Combine(BrandProviderRegistry.Instance().GetSchemasPath(), _destinationConfig.FolderID);
        }
        /// <summary>
        /// Composes _schemaFilesFolder and creates the directory if it is missing. Each failure
        /// shows its own message and returns false, so callers only need to check the result.
        /// </summary>
        private bool VerifyFolder()
        {
            try
            {
                ComposeSchemaFilesFolderName();
            }
            catch (Exception e)
            {
                MessageBox.Show(String.Format(Properties.Resources.MessageDestinationNameInvalid, _destinationConfig.DestinationName, e.Message), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            try
            {
                if (!Directory.Exists(_schemaFilesFolder))
                {
                    Directory.CreateDirectory(_schemaFilesFolder);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(String.Format(Properties.Resources.MessageErrorCreateFolder, _schemaFilesFolder, e.Message), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Rewrites image SrcUrl attributes in the XSLT. Wherever a CopyHelper's Source text
        /// occurs, it is replaced by its Target, but only for helpers whose XsltLinkImage is set.
        /// PreserveWhitespace keeps the file's layout when it is saved back as UTF-8.
        /// </summary>
        private void ReplaceImageLinks(string xsltFile, List<CopyHelper> list)
        {
            bool changed = false;

            XmlDocument xmldoc = new XmlDocument();

            xmldoc.PreserveWhitespace = true;
            xmldoc.Load(xsltFile);
            XmlNamespaceManager nsmgr = GetXmlNsManager4Altova(xmldoc);

            XmlNodeList imageNodes = xmldoc.SelectNodes("//altova:image", nsmgr);
            foreach (XmlNode node in imageNodes)
            {

                // The attribute is looked up by its prefixed name as written in the file, so a
                // file that uses another prefix for the same namespace yields null here.
                XmlNode src = node.Attributes.GetNamedItem("altova:SrcUrl");
                if (src != null)
                {
                    foreach (CopyHelper ch in list)
                    {
                        if (!String.IsNullOrEmpty(ch.XsltLinkImage))
                        {
                            if (src.Value.Contains(ch.Source))
                            {
                                src.Value = src.Value.Replace(ch.Source, ch.Target);
                                changed = true;
                            }
                        }
                    }
                }
                if (changed)
                { // save again
                    using (XmlTextWriter xw = new XmlTextWriter(xsltFile, Encoding.UTF8))
                    {
                        xmldoc.Save(xw);
                    }
                }
            }
        }
        /// <summary>
        /// Registers the prefixes used in the XPath queries. Queries match by namespace URI, so the
        /// prefixes chosen inside the file don't matter for SelectNodes.
        /// </summary>
        private XmlNamespaceManager GetXmlNsManager4Altova(XmlDocument xmldoc)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmldoc.NameTable);
            nsmgr.AddNamespace("xsl", "http://www.w3.org/1999/XSL/Transform");
            nsmgr.AddNamespace("altova", "http://www.altova.com");
            return nsmgr;
        }
        /// <summary>
        /// Returns the image links of all image elements. It also reports, through ref parameters,
        /// whether any link is an absolute path and whether the stylesheet embeds images.
        /// xsltVersion keeps the caller's value when the stylesheet has no version attribute.
        /// </summary>
        private string[] CollectImageFilesNamesFromXSLT(string filePath, ref string xsltVersion, ref bool embededImages, ref bool absPathUsed)
        {
            XmlDocument xmldoc = new XmlDocument();


            xmldoc.Load(filePath);
            embededImages = false;
            absPathUsed = false;
            List<string> list = new List<string>();
            XmlNamespaceManager nsmgr = GetXmlNsManager4Altova(xmldoc);
            {
                XmlNodeList imageNodes = xmldoc.SelectNodes("//altova:image", nsmgr);
                foreach (XmlNode node in imageNodes)
                {

                    XmlNode src = node.Attributes.GetNamedItem("altova:SrcUrl");
                    if (src != null)
                    {
                        string strImageLink = src.Value;
                        if (!String.IsNullOrEmpty(strImageLink))
                        {
                            // Links may be written as XPath string literals. Example:
                            // "{'logo.png'}" loses "{'" and "'}" and becomes "logo.png".
                            if (strImageLink.StartsWith("{'"))
                                strImageLink = strImageLink.Substring(2);
                            if (strImageLink.EndsWith("'}"))
                                strImageLink = strImageLink.Substring(0, strImageLink.Length - 2);
                            list.Add(strImageLink);
                            // GetFullPath returns an already absolute, normalized path unchanged.
                            // Example: "C:\img\a.png" matches and sets absPathUsed, while
                            // "img\a.png" is resolved against the current directory and does not
                            // match.
                            if (Path.GetFullPath(strImageLink) == strImageLink)
                                absPathUsed = true;
                        }
                    }
                }
            }
            // Embedding counts as on when the variable's select expression contains the text
            // "true".
            XmlNode xmlSettings = xmldoc.SelectSingleNode("/xsl:stylesheet/xsl:variable[@name=\"altova:bEmbedImages\"]", nsmgr);
            if (xmlSettings != null)
            {
                XmlAttribute attr = xmlSettings.Attributes["select"];
                if (attr != null)
                {
                    embededImages = attr.Value.Contains("true");
                }
            }

            xmlSettings = xmldoc.SelectSingleNode("/xsl:stylesheet", nsmgr);
            if (xmlSettings != null)
            {
                XmlAttribute attr = xmlSettings.Attributes["version"];
                if (attr != null)
                {
                    xsltVersion = attr.Value;
                }
            }


            return list.ToArray();
        }

        /// <summary>
        /// Regenerates the designer files, then confirms the folder so _schemaFilesFolder is set.
        /// It prefers a custom rendering XSLT, falls back to the default copy, and refuses to open
        /// the preview without an XSLT or a sample XML.
        /// </summary>
        private void btnXsltRenderPreview_Click(object sender, EventArgs e)
        {
            DestinationConfig config = GetConfig();
            if (CreateDesignerFiles(config) && VerifyFolder())
            {
                string inputXmlSampleFilePath = Path.Combine(_schemaFilesFolder, XmlMapping.InputSchema.INPUT_XMLSAMPLE_FILENAME);
                string xsltRenderFilePath = Path.Combine(_schemaFilesFolder, XmlMapping.InputSchema.RENDER_XSLT);

                // use default rendering if none is selected
                if (!File.Exists(xsltRenderFilePath))
                {
                    xsltRenderFilePath = Path.Combine(_schemaFilesFolder, XmlMapping.InputSchema.RENDER_XSLT_DEFAULT);
                    if (!File.Exists(xsltRenderFilePath))
                    {
                        MessageBox.Show(String.Format(Properties.Resources.MessagePreviewNoXslt, xsltRenderFilePath), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                if (!File.Exists(inputXmlSampleFilePath))
                {
                    MessageBox.Show(String.Format(Properties.Resources.MessagePreviewNoSampleXml, inputXmlSampleFilePath), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                frmXmlRenderingTest frmTest = new frmXmlRenderingTest(_configuration);
                frmTest.Arguments.XmlFile = inputXmlSampleFilePath;
                frmTest.Arguments.XsltFile = xsltRenderFilePath;
                // The conversion details come from the current config, so the preview uses the
                // options shown in the form, including any not yet saved.
                frmTest.Arguments.ConversionDetails = CreateConversionDetails(config.ConversionImageFormatOption, config.PdfANormalizationOption, config.bAttachSource);

                frmTest.ShowDialog(this);
            }
        }

        /// <summary>
        /// The setting must be exactly two space-separated tokens, resolution then coding, e.g.
        /// "300 &lt;coding&gt;" gives ImageResolution 300. Any other shape returns an object with
        /// no fields set. A bad number or enum name makes Parse throw to the caller.
        /// </summary>
        private docconv.ConversionDetailsType CreateConversionDetails(string setting, string PdfANormalizationOption, bool bAttachSource)
        {
            docconv.ConversionDetailsType conversionDetails = new docconv.ConversionDetailsType();
            String[] resolutionTypeAndCoding = setting.Split(' ');
            if (resolutionTypeAndCoding != null && resolutionTypeAndCoding.Length == 2)
            {
                conversionDetails.ImageResolution = Int32.Parse(resolutionTypeAndCoding[0]);
                // The coding is parsed with the tws enum type and then cast to the docconv enum,
                // so the two enums are matched by their numeric values.
                conversionDetails.ImageCoding = (docconv.ConversionDetailsTypeImageCoding)Enum.Parse(typeof(Galtarix.PRINOLOR.ImportConnector.Config.tws.ConversionDetailsTypeImageCoding), resolutionTypeAndCoding[1]);
                conversionDetails.PDFACompliance = (docconv.ConversionDetailsTypePDFACompliance)Enum.Parse(typeof(docconv.ConversionDetailsTypePDFACompliance), PdfANormalizationOption);
                conversionDetails.AttachSourceFile = (bAttachSource == true) ? 1 : 0;
            }
            return conversionDetails;
        }

        /// <summary>
        /// Blocks typed characters that appear in pathConstraints. Pasted text is handled by the
        /// TextChanged handler instead.
        /// </summary>
        private void txtFolderLocation_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (pathConstraints.IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = true;
            }
        }

        private void txtFolderLocation_TextChanged(object sender, EventArgs e)
        {
            // The assignment inside CheckPathValue fires TextChanged again, but the second pass
            // finds no forbidden character and stops.
            CheckPathValue(txtFolderLocation, pathConstraints);
        }

        private void txtSubFolderFilePrefix_TextChanged(object sender, EventArgs e)
        {
            // The prefix set has no backslash, so a prefix may include subfolders, which
            // Path.Combine keeps when the test path is built.
            CheckPathValue(txtSubFolderFilePrefix, "/*?<>|\":");
        }
        /// <summary>
        /// Only checks that FileInfo accepts the path syntax; it does not check that the file
        /// exists. On failure it shows an error dialog and returns false.
        /// </summary>
        public bool IsValidFilePath(string path)
        {
            bool retval = false;
            try
            {
                FileInfo fInfo = new FileInfo(path);
                retval = true;
            }
            catch (Exception Ex)
            {
                ErrorDialog.Show(Properties.Resources.MessageErrorPathInvalid, Ex, _logger);
            }
            return retval;
        }


        /// <summary>
        /// Stops at the first forbidden character found and then replaces every forbidden character
        /// in one pass. Example: "a?b:c" with "?" and ":" forbidden becomes "a_b_c".
        /// </summary>
        private void CheckPathValue(TextBox control, string constraints)
        {
            foreach (char inValidCharacter in constraints)
            {
                if (control.Text.IndexOf(inValidCharacter) >= 0)
                {
                    control.Text = ReplaceInvalidPathChars(control.Text, constraints);
                    break;
                }
            }
        }

        private string ReplaceInvalidPathChars(string text, string constraints)
        {
            string result = text;
            foreach (char inValidCharacter in constraints)
            {
                result = result.Replace(inValidCharacter, '_');
            }
            return result;
        }

        /// <summary>
        /// The prefix box also rejects ":", which pathConstraints alone does not block here.
        /// </summary>
        private void txtSubFolderFilePrefix_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (pathConstraints.IndexOf(e.KeyChar) >= 0 || ":".IndexOf(e.KeyChar) >= 0)
            {
                e.Handled = true;
            }
        }
        #endregion XML mapping.

        /// <summary>
        /// Asks the service behind the selected connection to test writing to folder plus prefix. A
        /// non-null reply shows "Test OK". A null reply shows nothing. A thrown error is shown with
        /// its message, and the cursor is reset on every path.
        /// </summary>
        private void btnTestArchiveFolder_Click(object sender, EventArgs e)
        {
            Galtarix.PRINOLOR.ImportConnector.Config.tws.tsl1Service s1 = new tws.tsl1Service();
            ComboBoxItem<ConnectionConfig> connection = (ComboBoxItem<ConnectionConfig>)this.cboConnections.SelectedItem;
            s1.Url = connection.Value.TwsUrl;

            TestFolderExport test = new TestFolderExport();
            test.FolderExport = new FolderExportType(); 
            // The prefix is passed as typed, so placeholders such as "{Batch-Id}" reach the
            // service without being substituted.
            test.FolderExport.PathPrefix = Path.Combine(txtFolderLocation.Text, txtSubFolderFilePrefix.Text);
            test.FolderExport.ExportFlags = 1;

            // Credentials are attached only when the connection has a stored password, which is
            // decrypted before it is used.
            if (!String.IsNullOrEmpty(connection.Value.McPassword))
            {
				GaltarixSecureString kss = ConfigInfo.DecryptPassword(connection.Value.McPassword);
				s1.credentials = InternalLicense.GetTwsLicenselement("TestFolderExport", "process", kss);
			}
            this.Cursor = Cursors.WaitCursor;
            try
            {
                ok k = s1.TestFolderExport(test);
                if (k != null)
                {
                    MessageBox.Show("Test OK", BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex) 
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Test failed with error:" + ex.Message, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
        }

        private void cboVrs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means no entry is selected, which disables the PDF option and the settings
            // button.
            chkVrsPdfFiles.Enabled = btnVrsSettings.Enabled = cboVrs.SelectedIndex > 0;
            // Deprecated handling also needs original content to be included, and it is unchecked
            // whenever it becomes disabled, so no hidden checked state remains.
            chkVrsDeprecatedHandling.Enabled = (cboVrs.SelectedIndex > 0) && chkIncludeOriginalContent.Checked;
            if (!chkVrsDeprecatedHandling.Enabled)
                chkVrsDeprecatedHandling.Checked = false;
        }

        /// <summary>
        /// The dialog receives _destinationConfig. Only a dirty result marks this form changed and
        /// flags the configuration as altered.
        /// </summary>
        private void btnVrsSettings_Click(object sender, EventArgs e)
        {
            using (frmVrsSettings frm = new frmVrsSettings(_destinationConfig, _configuration))
            {
                frm.ShowDialog();
                if (frm.IsDirty)
                {
                    _changeDetector.SetDirty();
                    ConfigInfo.IsConfigAltered = true;
                }
            }
        }

        private void pbXmlTypeInfo_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Properties.Resources.MessageXmlTypeDisabledDefaultDestination2, BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private void numBatchSize_ValueChanged(object sender, EventArgs e)
        {
            SetControlState();
        }
        #region Installation
        /// <summary>
        /// Resolves the URI's host through DNS and compares the canonical name with the local host
        /// entry, case-sensitively. A parse or DNS failure is logged and treated as not local.
        /// </summary>
        private bool MCisLocal(string uri)
        {
            try
            {
                Uri u = new Uri(uri);

                    if (Dns.GetHostEntry(u.Host).HostName.Equals(localHostEntry.HostName))
                    {
                        return true;
                    }
            }                
            catch (Exception e)
            {
                _logger.Error(e.Message);
            }
            
            return false;
        }

        private string GetComputer4WatchedFoder(string uri)
        {
            string retVal = uri;

            int idx = retVal.IndexOf("//");
            if (idx > 0)
            {
                retVal = retVal.Substring(idx + 2);
            }

            idx = retVal.LastIndexOf(":");
            if (idx > 0)
            {
                retVal = retVal.Substring(0, idx - 1);    
            }

            try
            {
                Uri u = new Uri(uri);
                retVal = u.Host;
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
            }

            return retVal;
        }
        #endregion
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.ShowNewFolderButton = true;
            folderBrowserDialog1.SelectedPath = txtFolderLocation.Text;
            folderBrowserDialog1.Description = Properties.Resources.BrowseArchiveDescr;

            // The selected folder always gets a trailing backslash, so the stored value ends with
            // a separator.
            if (DialogResult.OK == folderBrowserDialog1.ShowDialog())
            {
                txtFolderLocation.Text = folderBrowserDialog1.SelectedPath;
                if (!txtFolderLocation.Text.EndsWith("\\"))
                    txtFolderLocation.Text += "\\";
            }
        }
        /// <summary>
        /// Message header options apply only to body-based import keys. For any other key, the
        /// header combo is disabled and reset to EMAIL_HEADER_EXCLUDE. A selection that is not a
        /// ComboItem changes nothing.
        /// </summary>
        private void cboImportContent_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboItem item = cboImportContent.SelectedItem as ComboItem;
            if (item != null)
            {
                if (item.Key == "ALL_BODY_FIRST"
                    || item.Key == "ALL_BODY_LAST"
                    || item.Key == "BODY")
                {
                    cboBodyWithMessageHeader.Enabled = true;
                }
                else
                {
                    cboBodyWithMessageHeader.Enabled = false;
                    SelectComboValue(cboBodyWithMessageHeader, "EMAIL_HEADER_EXCLUDE");
                }
            }
        }
    }
}
