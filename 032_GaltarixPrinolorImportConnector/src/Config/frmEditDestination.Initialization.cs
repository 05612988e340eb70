/*
 * Fills the destination editing form from a destination config when the form opens, then adapts
 * the layout to the PRINOLOR edition. The Load handler calls InitForm, SetControlState and
 * SetKCSAEFDiffs in that order, and only afterwards hooks up change detection and marks the form
 * clean. InitForm first runs the Load* helpers to fill each combo box with key/text items and sets
 * up the three mapping list views. Only then does it pick saved values with SelectComboValue and
 * SelectListviewMappings, because both can only match items that already exist. The six
 * notification and archive settings are copied into new objects in notifSettings. SetHint4Folder
 * builds the watched-folder hint from the active connections.
 */
using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using static Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping.XmlTypes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
  public partial class frmEditDestination : Form
  {
    /// <summary>
    /// Every value set by InitForm, SetControlState and SetKCSAEFDiffs is in place before the dirty
    /// handlers are attached, so values put there by loading are not taken as user edits.
    /// </summary>
    private void frmEditConnector_Load(object sender, EventArgs e)
    {
      // Opens on the import settings tab with the whole name selected, so typing replaces the name
      // at once.
      tabControl1.SelectedTab = tabImportSettings;
      ActiveControl = txtDestinationName;
      txtDestinationName.SelectAll ();
      InitForm ();
      SetControlState ();
      SetKCSAEFDiffs ();
      // Set form dirty handlers to allow action buttons on the form to be enabled when change detected
      _changeDetector.SetIsDirtyHandlers (this);
      // Clean the form. This will reset the dirty state.
      _changeDetector.SetClean();
    }

    /// <summary>
    /// Adapts the layout for the PRINOLOR edition: it hides controls that edition does not use and moves
    /// the controls below them up to close the gaps. It runs once, after InitForm, and the shifts
    /// are relative, so calling it a second time would move the controls up again.
    /// </summary>
    private void SetKCSAEFDiffs()
    {
      // Other brands keep the designer layout unchanged.
      if (BrandProviderRegistry.IsPRINOLOR)
      {
        grpAdvancedMessageSettings.Visible = true;
        lblKeepMessageUnconfirmed.Visible = true;
        chkKeepMessageUnconfirmed.Visible = true;

        navBarGroup2.Visible = false;

        // sizeGap is the vertical spacing between stacked controls and is added to every removed
        // row height; smallGap only offsets the output PDF group.
        int sizeGap = 8;
        int smallGap = 4;

        // The group loses one row: the portfolio label's height plus 8. For example, a 13 px label
        // shrinks the group by 21 px, and the groups moved below use the same amount.
        grpPDFSettings.Height = grpPDFSettings.Height - (lblEnablePortfolioPDF.Height + sizeGap);
        lblEnablePortfolioPDF.Visible = false;
        chkPortfolioPDFExtraction.Visible = false;

        // Move up
        grpOutputPdf.Location = lblConcatenatePDF.Location;
        grpOutputPdf.Top = lblConcatenatePDF.Top + smallGap;
        // Each control takes the old slot of the row above before that row is itself moved:
        // concatenate goes to the XFA row, and XFA goes to the portfolio row. Reversing these
        // lines would copy positions that have already been changed.
        lblConcatenatePDF.Location = lblConvertXFAFormUsingALC.Location;
        cboConcatenatePDF.Location = chkConvertXFAFormUsingALC.Location;

        lblConvertXFAFormUsingALC.Location = lblEnablePortfolioPDF.Location;
        chkConvertXFAFormUsingALC.Location = chkPortfolioPDFExtraction.Location;

        grpEDISettings.Visible = false;

        // Every group below the hidden EDI group moves up by its height plus 8. For example, a 60
        // px EDI group gives a gap of 68.
        int gap = grpEDISettings.Height + sizeGap;

        grpErrorHandling.Top = grpErrorHandling.Top - gap;
        grpDocConvError.Top = grpDocConvError.Top - gap;
        // These groups sit under the shrunken PDF group and move up by the same one-row amount.
        grpJPGQuality_PDFtoTiffConv.Top = grpJPGQuality_PDFtoTiffConv.Top - (lblEnablePortfolioPDF.Height + sizeGap);
        grpDocConvOpt.Top = grpDocConvOpt.Top - (lblEnablePortfolioPDF.Height + sizeGap);
        grpImportOpt.Top = grpImportOpt.Top - (lblEnablePortfolioPDF.Height + sizeGap);

        // This group moves up by the EDI gap plus the label height, without a second sizeGap. With
        // a 60 px EDI group and a 13 px label, that is 68 + 13 = 81 px.
        grpAdvancedMessageSettings.Top = grpAdvancedMessageSettings.Top - (gap + lblEnablePortfolioPDF.Height);

        // Only the single recipient address remains; the Cc and Bcc fields and all three address
        // labels are hidden.
        lblTo.Visible = false;
        lblCc.Visible = false;
        lblBcc.Visible = false;
        txtCcRecipientAddress.Visible = false;
        txtBccRecipientAddress.Visible = false;

        checkRecipientEnabled.Text = "Send message to";

        // The notification controls are restacked from top to bottom. Each one is placed 8 px
        // below the Bottom of the control above, which has already been moved, so this order must
        // be kept.
        chkAttachOriginalEMLMessage.Top = checkRecipientEnabled.Bottom + sizeGap;
        chkAttachOriginalEMLMessage.Left = checkRecipientEnabled.Left;

        lblOriginator.Top = chkAttachOriginalEMLMessage.Bottom + sizeGap;
        txtOriginator.Top = chkAttachOriginalEMLMessage.Bottom + sizeGap;

        lblSubject.Top = lblOriginator.Bottom + sizeGap;
        txtSubject.Top = lblOriginator.Bottom + sizeGap;

        lblMsgText.Top = lblSubject.Bottom + sizeGap;
        txtMsgText.Top = lblSubject.Bottom + sizeGap;

        lblEmailFields.Top = txtMsgText.Bottom + sizeGap;
        lbMessageFields.Top = txtMsgText.Bottom + sizeGap;
        lblEmailFieldsDescription.Top = lbMessageFields.Bottom + sizeGap;
      }
    }

    /// <summary>
    /// Copies the destination config into the controls. A saved key that matches no combo item
    /// leaves the default index set by its loader.
    /// </summary>
    private void InitForm()
    {
      txtDestinationName.Text = _destinationConfig.DestinationName;
      txtDestinationDescription.Text = _destinationConfig.DestinationDescription;

      // The checkbox shows the inverse of TerminateMessages.
      chkKeepMessageUnconfirmed.Checked = !_destinationConfig.TerminateMessages;

      chkConvertPDF.Checked = _destinationConfig.DocumentConversionOptionPdf;
      chkConvertTiff.Checked = _destinationConfig.DocumentConversionOptionTiff;
      // The chained assignment sets both Enabled flags at once: with EDI to XML on, neither PDF
      // nor TIFF conversion can be changed.
      chkConvertPDF.Enabled = (chkConvertTiff.Enabled = !(_destinationConfig.EnableEdiToXML));

      chkIncludeOriginalContentEml.Checked = _destinationConfig.DocumentImportOptionEml;
      chkIncludeOriginalContentMSG.Checked = _destinationConfig.DocumentImportOptionMSG;

      chkAttachSourceFile.Enabled = false;
      chkIncludeOriginalContent.Checked = _destinationConfig.DocumentImportOptionOriginal;

      chkPortfolioPDFExtraction.Checked = _destinationConfig.doExtractPortfolioPDF;
      chkNormalizePDF.Checked = _destinationConfig.doNormalizePDF;
      chkAdvancedConversionDetails.Checked = _destinationConfig.doAdvConvDetails;
      chkConvertXFAFormUsingALC.Checked = _destinationConfig.doConvertXFAUsingALC;

      chk_RF_PDPageNoDither.Checked = _destinationConfig.renderFlags.PDPageNoDither;
      chk_SF_PDPageDrawSmoothLineText.Checked = _destinationConfig.smoothFlags.PDDrawSmoothLineText;
      chk_SF_PDPageDrawSmoothLineArt.Checked = _destinationConfig.smoothFlags.PDDrawSmoothLineArt;
      chk_SF_PDPageDrawSmoothImage.Checked = _destinationConfig.smoothFlags.PDDrawSmoothImage;

      // ScalingFlagValue is read as bit flags: bit 1 is auto orientation and bit 2 is keep aspect
      // ratio. For example, 3 checks both boxes, 2 checks only the aspect ratio, and 0 checks
      // neither.
      chkScaleAutoOrientation.Checked = (_destinationConfig.ScalingFlagValue & 1) == 1;
      chkScaleKeepAspRatio.Checked = (_destinationConfig.ScalingFlagValue & 2) == 2;

      txtBx_SkipConverting_FileType.Text = _destinationConfig.SkipConvertingFileTypes;
      txtBx_SkipImporting_FileType.Text = _destinationConfig.IgnoreTypes.ToString();
      txtBx_AllowImporting_FileType.Text = _destinationConfig.AllowedTypes;

      //Loading the static labels text
      lblHandleMessageOnMissingField.Text = Resources.lblHandleMessageOnMissingField;
      lblHandleMessagesWithReceptionError1.Text = Resources.lblHandleMessagesWithReceptionError1;

      lblViewMessageTimeout.Text = Resources.lblViewMessageTimeout;
      lblViewMessageTimeoutUnit.Text = Resources.lblBatchTimeoutUnit;
      lblImageQuality.Text = Resources.lblImageQuality;
      lblOriginalQuality.Text = Resources.lblOriginalQuality;
      lblVrsPdfFiles.Text = Resources.lblVrsPdfFiles;

      // These loaders create the combo items, so they must run before the SelectComboValue calls
      // below; LoadScaleToOptions fills two combos with the same list.
      LoadImageFormats ();
      LoadImportContents ();
      LoadScaleToOptions (cboScaleTo);
      LoadScaleToOptions (cboScaleToMin);
      LoadPDFANormOptions ();
      LoadConversionModes ();
      LoadBodyWithMesageHeader ();
      LoadExtractNestedEmlMsg ();
      LoadOriginalOptions ();
      LoadXmlTypes ();
      LoadMessageImportMode ();
      LoadReceptionErrorCombobox ();
      LoadConcatenatePDFCombobox ();
      LoadBatchClasses ();
      // Adds the columns and context menus; SelectListviewMappings later reads the first column of
      // each row and writes the third.
      SetupListViewIndexFields();

      SelectComboValue (cboBatchClass, _destinationConfig.BatchClass);
      SelectComboValue (cboDocClass, _destinationConfig.DocumentClass);
      SelectComboValue (cboFormType, _destinationConfig.FormType);
      SelectComboValue (cboFolderClass, _destinationConfig.FolderClass);
      // The bool becomes "True" or "False", the same strings LoadOriginalOptions uses as keys.
      SelectComboValue (cboOriginalsOption, _destinationConfig.SaveOriginals2Disk.ToString ());
      SelectComboValue (cboBodyWithMessageHeader, _destinationConfig.DocumentImportMessageHeader);
      SelectComboValue( cboExtractNestedEmlMsg , _destinationConfig.DocumentImportOptionExtractNestedEmlMsg );
      // A stored namespace and root element that no longer match any known XML type, or no XML
      // types at all (the main window passes none), leave the combo on its default and disable
      // auto import.
      XmlTypeItem xmlType = _xmlTypes?.GetXmlTypeByNspcAndRootElement(_destinationConfig.XmlTypeNamespace, _destinationConfig.XmlTypeRootElement);
      if (xmlType != null)
      {
        // The combo key is the type's id as a string, matching LoadXmlTypes. Auto import is
        // enabled only when the root element is exactly "ImportSession", compared
        // case-sensitively.
        SelectComboValue(cboxXmlType, xmlType._id.ToString());
        rbXmlMappingXmlAutoImport.Enabled = xmlType.RootElement.Equals("ImportSession");
      }
      else
      {
        // Disable the Xml Auto Import option (/w) if no ImportSessionnXml valid
        rbXmlMappingXmlAutoImport.Enabled = false;
      }

      // Mode None and any value not listed here check the None button.
      switch (_destinationConfig.XmlMappingMode)
      {
        case eXmlMappingMode.Generic:
          rbXmlMappingGeneric.Checked = true;
          break;
        case eXmlMappingMode.Simple:
          rbXmlMappingSimple.Checked = true;
          break;
        case eXmlMappingMode.XmlAutoImport:
          rbXmlMappingXmlAutoImport.Checked = true;
          break;
        default:
          rbXmlMappingNone.Checked = true;
          break;
      }

      // The enum value is used directly as an item index, so enum order must match the order in
      // which the items were added; an index outside the list makes the setter throw
      // ArgumentOutOfRangeException.
      cmbHandleMisMatchFields.SelectedIndex = (int)_destinationConfig.MsgImportMode;
      cmbHandleReceptionError.SelectedIndex = (int)_destinationConfig.MsgImportMode_ReceptionError;
      cboConcatenatePDF.SelectedIndex = (int)_destinationConfig.Concatenatefiles;
      chkRender.Checked = _destinationConfig.XmlRendering;
      // Creating designer files is possible only in Simple or Generic mode, and tabControl2 is
      // usable only when no XML mapping mode is set.
      btnCreateFilesForDesigner.Enabled = (_destinationConfig.XmlMappingMode == eXmlMappingMode.Simple || _destinationConfig.XmlMappingMode == eXmlMappingMode.Generic);
      tabControl2.Enabled = (_destinationConfig.XmlMappingMode == eXmlMappingMode.None);
      // NumericUpDown.Value throws ArgumentOutOfRangeException for a stored value outside the
      // control's Minimum and Maximum.
      numBatchSize.Value = _destinationConfig.BatchSize;
      numBatchTimeout.Value = _destinationConfig.BatchTimeOutSecnods;
      numPriority.Value = _destinationConfig.BatchPriority;

      SelectComboValue (cboImgFormat, _destinationConfig.ConversionImageFormatOption);
      SelectComboValue (cboImportContent, _destinationConfig.ImportContentOption);
      SelectComboValue (cboConversionMode, _destinationConfig.ConversionModeOption);
      SelectComboValue (cboScaleToMin, _destinationConfig.ConversionScaleToMinOption);
      SelectComboValue (cboScaleTo, _destinationConfig.ConversionScaleToOption);
      SelectComboValue(cboSelectPDFNormOption, _destinationConfig.PdfANormalizationOption);
      SelectListviewMappings(lvDocFieldMappings, _destinationConfig.IndexFieldMappings);
      SelectListviewMappings(lvBatchFieldMappings, _destinationConfig.BatchFieldMappings);
      SelectListviewMappings(lvFolderFieldMappings, _destinationConfig.FolderFieldMappings);
      txtBatchNamingScriptPath.Text = _destinationConfig.BatchNameScriptPath;
      txtDocumentScriptPath.Text = _destinationConfig.DocumentScriptPath;
      txtReRouteScriptPath.Text = _destinationConfig.reRouteScriptPath;
      chkDocPerAttachment.Checked = _destinationConfig.CreateDocPerAttachment;
      numImageQuality.Value = _destinationConfig.ImageQuality;
      chkVrsPdfFiles.Checked = _destinationConfig.DoVRSPdfFiles;
      chkVrsDeprecatedHandling.Checked = _destinationConfig.DoVRSDeprecatedHandling;
      chkImportExceptionPage.Checked = _destinationConfig.ImportExceptionPage;
      chkSend2QC.Checked = _destinationConfig.Send2QCOnError;
      chkEmptyBatchOnError.Checked = _destinationConfig.CreateEmptyAlertQCBatch;
      chkEdiToXMl.Checked = _destinationConfig.EnableEdiToXML;
      chkRejectOnDocConvError.Checked = _destinationConfig.RejectOnDocConvError;
      chkNormalizePDF.Checked = _destinationConfig.doNormalizePDF;
      chkPortfolioPDFExtraction.Checked = _destinationConfig.doExtractPortfolioPDF;
      chkConvertXFAFormUsingALC.Checked = _destinationConfig.doConvertXFAUsingALC;
      chkAttachSourceFile.Checked = _destinationConfig.bAttachSource;
      numViewMessageTimeout.Value = _destinationConfig.ViewMessageTimeOutSeconds;

      // Items are appended without clearing, so the lists hold the connector message fields
      // followed by the archive fields. The archive fields also fill the folder variables list.
      foreach (string field in BrandProviderRegistry.Instance().GetConnectorMessageFields())
        lbMessageFields.Items.Add (field);

      foreach (string cfField in BrandProviderRegistry.Instance().GetArchiveFields())
      {
        lbFolderFieldVars.Items.Add (cfField);
        lbMessageFields.Items.Add (cfField);
      }

      // Slots 0 to 2 hold the notifications for a successful, partial and failed import, and slots
      // 3 to 5 hold the archive settings for the same outcomes. Each slot is a new object, so the
      // form does not share the config's own instances.
      notifSettings[0] = CopyNotifSettings (_destinationConfig.ImportOkNotification);
      notifSettings[1] = CopyNotifSettings (_destinationConfig.ImportPartialNotification);
      notifSettings[2] = CopyNotifSettings (_destinationConfig.ImportFailedNotification);

      notifSettings[3] = CopyNotifSettings (_destinationConfig.ImportOkArchive);
      notifSettings[4] = CopyNotifSettings (_destinationConfig.ImportPartialArchive);
      notifSettings[5] = CopyNotifSettings (_destinationConfig.ImportFailedArchive);

      // Each connection is shown under its TwsUrl, and that item text is what SetHint4Folder later
      // passes on.
      foreach (ConnectionConfig conn in _configuration.Connections)
      {
        ComboBoxItem<ConnectionConfig> item = new ComboBoxItem<ConnectionConfig>(conn.TwsUrl, conn);
        cboConnections.Items.Add (item);
      }

      // With no connections the archive folder test is disabled; otherwise the first connection is
      // selected.
      if (cboConnections.Items.Count == 0)
        btnTestArchiveFolder.Enabled = false;
      else
        cboConnections.SelectedIndex = 0;

      // Resolves the local host through DNS; Dns.GetHostEntry throws SocketException if resolution
      // fails.
      this.localHostEntry = Dns.GetHostEntry(Dns.GetHostName());

      // Keys are the enum names, so VrsProcessing.ToString() below matches one of them.
      this.cboVrs.Items.Add(new ComboItem(eVRSProcessing.None.ToString(), Resources.lblVRSProcessingNone));
      this.cboVrs.Items.Add(new ComboItem(eVRSProcessing.AllImageAttachments.ToString(), Resources.lblVRSProcessingAllImageAttachments));
      this.cboVrs.Items.Add(new ComboItem(eVRSProcessing.AllOriginalImages.ToString(), Resources.lblVRSProcessingAllOriginalImages));

      SelectComboValue(this.cboVrs, _destinationConfig.VrsProcessing.ToString());

      this.SetHint4Folder();
    }

    /// <summary>
    /// Lists the computer of every active connection in lblFolderHint. The browse button stays
    /// visible only if there is at least one active connection and every active one passes
    /// MCisLocal. The wait cursor is shown while this runs.
    /// </summary>
    private void SetHint4Folder()
    {
      string szHint = "";

      this.Cursor = Cursors.WaitCursor;

      bool btnBrowseoo = true;

      if (cboConnections.Items.Count == 0)
      {
        btnBrowseoo = false;
      }

      // Inactive connections are skipped for both the hint and the browse check. For example, with
      // one active local connection and one active remote one, the hint has two lines and the
      // browse button is hidden.
      for (int i = 0; i < cboConnections.Items.Count; i++)
      {
        if (((ComboBoxItem<ConnectionConfig>) cboConnections.Items[i]).Value.IsActive)
        {
          szHint += "\r\n";
          szHint += this.GetComputer4WatchedFoder(cboConnections.Items[i].ToString());

          if (!this.MCisLocal(cboConnections.Items[i].ToString()))
          {
            btnBrowseoo = false;
          }
        }
      }

      // An empty hint means no connection is active, so the button is hidden even when connections
      // exist.
      if (!string.IsNullOrEmpty(szHint))
      {
        // Each listed computer already starts with a line break; the result is the heading
        // resource, those lines, a line break, and the closing resource.
        lblFolderHint.Text = String.Format("{0}{1}\r\n{2}", Resources.lblComputerName1, szHint, Resources.lblComputerName2);
      }
      else
      {
        lblFolderHint.Text = "";
        btnBrowseoo = false;
      }

      btnBrowse.Text = Resources.btnFolderImportBrowse;
      btnBrowse.Visible = btnBrowseoo;

      this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Chooses the branch by the exact runtime type of src, so anything other than ArchiveToFolder
    /// itself is treated as an EmailNotification. target must be the same kind, or a cast throws
    /// InvalidCastException.
    /// </summary>
    private void CopyEAValues (EABase src, EABase target)
    {
      Type type = typeof (ArchiveToFolder);

      if (src.GetType() == type)
      {
        ((ArchiveToFolder) target).Active = ((ArchiveToFolder) src).Active;
        ((ArchiveToFolder) target).Folder = ((ArchiveToFolder) src).Folder;
        ((ArchiveToFolder) target).Format = ((ArchiveToFolder) src).Format;
        ((ArchiveToFolder) target).Prefix = ((ArchiveToFolder) src).Prefix;
        ((ArchiveToFolder) target).DisableForcingUniqueName = ((ArchiveToFolder) src).DisableForcingUniqueName;
      }
      else
      {
        ((EmailNotification) target).Active = ((EmailNotification) src).Active;
        ((EmailNotification) target).BodyText = ((EmailNotification) src).BodyText;
        ((EmailNotification) target).Subject = ((EmailNotification) src).Subject;
        ((EmailNotification) target).Originator = ((EmailNotification) src).Originator;
        ((EmailNotification) target).RecipientEnabled = ((EmailNotification) src).RecipientEnabled;
        ((EmailNotification) target).RecipientAddress = ((EmailNotification) src).RecipientAddress;
        ((EmailNotification) target).DoAttachOriginalEML = ((EmailNotification) src).DoAttachOriginalEML;
        ((EmailNotification) target).IncludeAttachmentsInEML = ((EmailNotification) src).IncludeAttachmentsInEML;
        ((EmailNotification) target).BccRecipientAddress = ((EmailNotification) src).BccRecipientAddress;
        ((EmailNotification) target).CcRecipientAddress = ((EmailNotification) src).CcRecipientAddress;
      }
    }

    /// <summary>
    /// Creates an empty object of the same kind as src and copies each field into it. A null src
    /// throws NullReferenceException at GetType.
    /// </summary>
    private EABase CopyNotifSettings (EABase src)
    {

      EABase target = null;
      Type type = typeof (ArchiveToFolder);

      if (src.GetType() == type)
        target = new ArchiveToFolder();
      else
        target = new EmailNotification();

      CopyEAValues (src, target);
      return target;
    }

    /// <summary>
    /// The keys are bool.ToString() values, and index 0 (save originals) is the default until
    /// InitForm selects the stored value.
    /// </summary>
    private void LoadOriginalOptions()
    {
      cboOriginalsOption.Items.Clear();
      cboOriginalsOption.Items.Add(new ComboItem(true.ToString(), Resources.cboOriginalsOptionSave));
      cboOriginalsOption.Items.Add(new ComboItem(false.ToString(), Resources.cboOriginalsOptionImport));
      cboOriginalsOption.SelectedIndex = 0;
    }

    /// <summary>
    /// Builds the list as an empty line with key -1, then the type with id 0 shown as its root
    /// element in angle brackets, then all other types. If id 0 is missing, an error is logged and
    /// the list keeps only the empty line; if _xmlTypes is null, the list stays empty.
    /// </summary>
    private void LoadXmlTypes()
    {
      cboxXmlType.Items.Clear();

      if (_xmlTypes != null)
      {
        // Add an empty line
        cboxXmlType.Items.Add(new ComboItem("-1", Resources.XmlTypeCboEmptyLine));
        // Get xml type used to creat Xml mapping
        var xmlTypeDefault = _xmlTypes.GetXmlTypeById(0);

        if (xmlTypeDefault != null)
        {
          // Add xml type used to creat Xml mapping
          cboxXmlType.Items.Add(new ComboItem("0", "<" + xmlTypeDefault.RootElement + ">"));
        }
        else
        {
          _logger.Error("Error loading Xml Types, the Xml Type with Id=0 (ImportSession) is missing ");
          return;
        }

        foreach (XmlTypeItem item in _xmlTypes.GetDataSource())
        {
          // ignore item id = 0, already added
          if (item._id != 0)
          {
            // format the Namespace & Root element
            string dispString = "";
            // With both a namespace and a root element, the text comes from the
            // XmlTypeDisplayStyle resource; with a root element only, the root is shown alone;
            // without a root element, the item is still added with empty text.
            if ((!string.IsNullOrEmpty(item.Namespace)) && (!string.IsNullOrEmpty(item.RootElement)))
            {
              dispString = string.Format(Resources.XmlTypeDisplayStyle, item.Namespace, item.RootElement);
            }
            // if no Namespace provided then get the Root element only
            else if ((String.IsNullOrEmpty(item.Namespace)) && (!String.IsNullOrEmpty(item.RootElement)))
            {
              dispString = item.RootElement;
            }

            cboxXmlType.Items.Add(new ComboItem(item._id.ToString(), dispString));
          }
        }
      }
      else
        _logger.Error("Error loading Xml Types");
    }

    /// <summary>
    /// Looks up each row by the field name in its first column and writes the mapping's Source into
    /// the third column; rows with no mapping keep their text. Every row needs at least three
    /// subitems.
    /// </summary>
    private void SelectListviewMappings (FieldMappingListView lvFieldMappings, FieldMappings list)
    {
      int i = 1;
      foreach (ListViewItem item in lvFieldMappings.Items)
      {
        string indexField = item.SubItems[0].Text;
        FieldMapping fieldMapping = list.GetIndexField (indexField);
        if (fieldMapping != null)
        {
          item.SubItems[2].Text = fieldMapping.Source;
        }
        // Counting starts at 1, so the second, fourth and later even rows are shaded, including
        // all three cells.
        if ((i % 2) == 0)
        {
          item.BackColor = Color.LightGray;
          item.SubItems[0].BackColor = Color.LightGray;
          item.SubItems[1].BackColor = Color.LightGray;
          item.SubItems[2].BackColor = Color.LightGray;
        }
        i++;
      }
    }

    /// <summary>
    /// Scans in order and selects the first item whose key matches exactly and case-sensitively; if
    /// nothing matches, the selection stays as it was. Every item must be a ComboItem, or the
    /// foreach cast throws InvalidCastException.
    /// </summary>
    private void SelectComboValue (ComboBox cbo, string key)
    {
      foreach (ComboItem item in cbo.Items)
      {
        if (item.Key == key)
        {
          cbo.SelectedItem = item;
          return;
        }
      }
    }

    /// <summary>
    /// Configure ListView for metadata mapping
    /// </summary>
    private void SetupListViewIndexFields()
    {
      // All three mapping views get the same view settings and the same four context menu entries.
      lvDocFieldMappings.View = View.Details;
      lvDocFieldMappings.MultiSelect = false;
      lvDocFieldMappings.FullRowSelect = true;
      lvDocFieldMappings.GridLines = true;
      lvDocFieldMappings.AddMenuItem(
        Resources.ContextMenuIndexFields3Text,
        BrandProviderRegistry.Instance().GetMenuFields(),
        BrandProviderRegistry.Instance().GetConnectorStandardFieldMask());
      lvDocFieldMappings.AddMenuItem(
        Resources.ContextMenuIndexFields1Text,
        BrandProviderRegistry.Instance().GetConnectorExtenstionFieldMask());
      lvDocFieldMappings.AddMenuItem(Resources.ContextMenuIndexFields2Text, "");
      lvDocFieldMappings.AddMenuClearItem(Resources.ContextMenuIndexFields4Text);

      lvBatchFieldMappings.View = View.Details;
      lvBatchFieldMappings.MultiSelect = false;
      lvBatchFieldMappings.FullRowSelect = true;
      lvBatchFieldMappings.GridLines = true;
      lvBatchFieldMappings.AddMenuItem(
        Resources.ContextMenuIndexFields3Text,
        BrandProviderRegistry.Instance().GetMenuFields(),
        BrandProviderRegistry.Instance().GetConnectorStandardFieldMask());
      lvBatchFieldMappings.AddMenuItem(
        Resources.ContextMenuIndexFields1Text,
        BrandProviderRegistry.Instance().GetConnectorExtenstionFieldMask());
      lvBatchFieldMappings.AddMenuItem(Resources.ContextMenuIndexFields2Text, "");
      lvBatchFieldMappings.AddMenuClearItem(Resources.ContextMenuIndexFields4Text);

      lvFolderFieldMappings.View = View.Details;
      lvFolderFieldMappings.MultiSelect = false;
      lvFolderFieldMappings.FullRowSelect = true;
      lvFolderFieldMappings.GridLines = true;
      lvFolderFieldMappings.AddMenuItem(
        Resources.ContextMenuIndexFields3Text,
        BrandProviderRegistry.Instance().GetMenuFields(),
        BrandProviderRegistry.Instance().GetConnectorStandardFieldMask());
      lvFolderFieldMappings.AddMenuItem(
        Resources.ContextMenuIndexFields1Text,
        BrandProviderRegistry.Instance().GetConnectorExtenstionFieldMask());
      lvFolderFieldMappings.AddMenuItem(Resources.ContextMenuIndexFields2Text, "");
      lvFolderFieldMappings.AddMenuClearItem(Resources.ContextMenuIndexFields4Text);

      // Each view gets three columns, each a third of its own width less 7 px. For example, a 400
      // px view gets three 126 px columns: the field name, "Capture default", and the mapping.
      ColumnHeader header;
      header = new ColumnHeader ();
      header.Text = Resources.LvIndexFieldsColumn1Text;
      header.Width = lvDocFieldMappings.Width / 3 - 7;

      ColumnHeader secondHeader = new ColumnHeader();
      secondHeader.Text = "Capture default";
      secondHeader.Width = lvDocFieldMappings.Width / 3 - 7;

      ColumnHeader thirdHeader;
      thirdHeader = new ColumnHeader ();
      thirdHeader.Text = Resources.LvIndexFieldsColumn2Text;
      thirdHeader.Width = lvDocFieldMappings.Width / 3 - 7;

      lvDocFieldMappings.Columns.AddRange (new ColumnHeader[]
                                           {header, secondHeader, thirdHeader});

      header = new ColumnHeader();
      header.Text = Resources.LvBatchFieldsColumn1Text;
      header.Width = lvBatchFieldMappings.Width / 3 - 7;

      thirdHeader = new ColumnHeader ();
      thirdHeader.Text = Resources.LvBatchFieldsColumn2Text;
      thirdHeader.Width = lvBatchFieldMappings.Width / 3 - 7;

      secondHeader = new ColumnHeader();
      secondHeader.Text = "Capture default";
      secondHeader.Width = lvBatchFieldMappings.Width / 3 - 7;

      lvBatchFieldMappings.Columns.AddRange(new ColumnHeader[]
                                            {header, secondHeader, thirdHeader});

      header = new ColumnHeader();
      header.Text = Resources.LvFolderFieldsColumn1Text;
      header.Width = lvFolderFieldMappings.Width / 3 - 7;

      thirdHeader = new ColumnHeader ();
      thirdHeader.Text = Resources.LvFolderFieldsColumn2Text;
      thirdHeader.Width = lvFolderFieldMappings.Width / 3 - 7;

      secondHeader = new ColumnHeader();
      secondHeader.Text = "Capture default";
      secondHeader.Width = lvFolderFieldMappings.Width / 3 - 7;

      lvFolderFieldMappings.Columns.AddRange(new ColumnHeader[]
                                             {header, secondHeader, thirdHeader});


      #region setup special ToolButton images
      Image arrowImg= null;

      try
      {
        // GetObject returns null for a missing name, and then no button image is set. An exception
        // from the first base name makes the code try the second one, and that attempt is not
        // guarded.
        arrowImg = (Image)new System.Resources.ResourceManager("Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources", Assembly.GetExecutingAssembly()).GetObject("arrow");
      }
      catch
      {
        // Fall back to the resource name used by the executable build
        arrowImg = (Image)new System.Resources.ResourceManager("PRINOLORImportConnectorConfigExe.Properties.Resources", Assembly.GetExecutingAssembly()).GetObject("arrow");
      }

      if (arrowImg != null)
      {
        lvBatchFieldMappings.SetContextMenuButtonImae(arrowImg);
        lvDocFieldMappings.SetContextMenuButtonImae(arrowImg);
        lvFolderFieldMappings.SetContextMenuButtonImae(arrowImg);
      }
      #endregion
    }

    /// <summary>
    /// Index 1 makes NO_IMAGE_CONVERSION the default until InitForm selects the stored mode.
    /// </summary>
    private void LoadConversionModes ()
    {
      cboConversionMode.Items.Clear ();
      cboConversionMode.Items.Add (new ComboItem ("NO_IMAGE_CONVERSION_AND_NORAMLIZE_IMAGES",
        Resources.cboConversionModeNoImageConversionAndNormalizeImages));
      cboConversionMode.Items.Add (new ComboItem ("NO_IMAGE_CONVERSION",
        Resources.cboConversionModeNoImageConversion));
      cboConversionMode.Items.Add (new ComboItem ("CONVERT_ALL",
        Resources.cboConversionModeConvertAll));
      cboConversionMode.SelectedIndex = 1;
    }

    private void LoadBodyWithMesageHeader()
    {
      cboBodyWithMessageHeader.Items.Clear();
      cboBodyWithMessageHeader.Items.Add(new ComboItem("EMAIL_HEADER_EXCLUDE", Resources.cboBodyWithMessageHeader_exclude));
      cboBodyWithMessageHeader.Items.Add(new ComboItem("EMAIL_HEADER_INCLUDE", Resources.cboBodyWithMessageHeader_include));

      // The embedded e-mail header option is left out for PRINOLOR, so a stored
      // EMAIL_HEADER_INCLUDE_EMBEDDED would leave the combo on index 0.
      if (!BrandProviderRegistry.IsPRINOLOR)
      {
        cboBodyWithMessageHeader.Items.Add(new ComboItem("EMAIL_HEADER_INCLUDE_EMBEDDED", Resources.cboBodyWithMessageHeader_includeEmbeddedEmail));
      }
      
      cboBodyWithMessageHeader.SelectedIndex = 0;
    }

    /// <summary>
    /// Four options are offered, and the first, importing all attached e-mails as EML/MSG, is the
    /// default.
    /// </summary>
    private void LoadExtractNestedEmlMsg()
    {
      cboExtractNestedEmlMsg.Items.Clear();
      
      cboExtractNestedEmlMsg.Items.Add(new ComboItem("IMPORT_ALL_ATTACHED_EMAIL_AS_EML_MSG", Resources.cboExtractNestedEmlMsg_importAllAttEmailAsEMLMSG));
      cboExtractNestedEmlMsg.Items.Add(new ComboItem("EXTRACT_NESTED_EMAIL", Resources.cboExtractNestedEmlMsg_extractNested));
      cboExtractNestedEmlMsg.Items.Add(new ComboItem("EXTRACT_NESTED_EMAIL_EML", Resources.cboExtractNestedEmlMsg_extractNestedEML));
      cboExtractNestedEmlMsg.Items.Add(new ComboItem("EXTRACT_NESTED_EMAIL_EML_MSG", Resources.cboExtractNestedEmlMsg_extractNestedEMLMSG));
      
      cboExtractNestedEmlMsg.SelectedIndex = 0;
    }
  }
}
