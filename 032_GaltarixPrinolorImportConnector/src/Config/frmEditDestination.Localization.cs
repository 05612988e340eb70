/*
 * Sets the display text of the destination editing form's tab pages, group boxes, labels, buttons,
 * check boxes, radio buttons, menu items and nav bar items from the project's resource strings,
 * then gives many of the controls tooltip hints through toolTipDestination. It also fills
 * _grpNotifText, keyed by eNotifEditState, with one group caption for each of the six email and
 * folder notification states. A few texts depend on the brand:
 * Brand.BrandProviderRegistry.IsPRINOLOR selects the _KCC resource variants, and several hints are
 * format strings completed with names supplied by the brand provider instance.
 */
using DevExpress.Skins;
using System;
using System.Runtime.CompilerServices;
using System.Web.Services.Description;
using System.Windows.Forms;
using System.Xml.XPath;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
	public partial class frmEditDestination : System.Windows.Forms.Form
	{
        /// <summary>
        /// Works only through assignments, so the resulting UI text is whatever the resource
        /// lookups return when it runs. Each assignment replaces the text set in the designer.
        /// Labels are set before the tooltips, and the AccessibleDescription copies further down
        /// need that order. The _grpNotifText entries are added rather than assigned, so the map is
        /// expected to be empty when this is called.
        /// </summary>
        private void LocalizeForm()
		{
            // The window title uses the fully qualified resource class. Every other line in the
            // method reaches its resources through the shorter Properties.Resources path.
            this.Text = Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.EditDestinationTitle;

			tabImportSettings.Text = Properties.Resources.tabImportSettings;
            tabImportMappings.Text = Properties.Resources.tabImportMappings;
            // The control name and the resource key differ here: tabAdditionalSettings takes its
            // caption from the tabImportAdvanced key. Search by the key when editing the
            // translated text.
            tabAdditionalSettings.Text = Properties.Resources.tabImportAdvanced;
            tabAdvancedConvAndImport.Text = Properties.Resources.tabAdvancedConvAndImport;

            btnSaveDest.Text = Properties.Resources.btnSaveDest;
            btnCancelDest.Text = Properties.Resources.btnCancelDest;

            grpDestinationInfo.Text = Properties.Resources.grpDestinationInfo;
            lblDestinationName.Text = Properties.Resources.lblDestinationName;
            lblDestinationDescription.Text = Properties.Resources.lblDestinationDescription;

            grpMessageContentOptions.Text = Properties.Resources.grpMessageContentOptions;
            lblImportContent.Text = Properties.Resources.lblImportContent;
            lblExtractNestedEmlMsg.Text = Properties.Resources.lblExtractNestedEmlMsg;
            lblIncludeOriginalContent.Text = Properties.Resources.lblIncludeOriginalContent;
			lblIncludeOriginalContentEml.Text = Properties.Resources.lblIncludeOriginalContentEml;
			lblIncludeOriginalContentMSG.Text = Properties.Resources.lblIncludeOriginalContentMSG;
			lblIncludeMessageHeader.Text = Properties.Resources.lblIncludeMessageHeader;


            grpMessageImportMode.Text = Properties.Resources.grpMessageImportMode;
            lblConvertTo.Text = Properties.Resources.lblConvertTo;
            // Copies the label text that was just assigned, not a separate resource, so the screen
            // reader description of the PDF check box always matches the visible "convert to"
            // label. If this line were moved above the lblConvertTo assignment, it would pick up
            // the designer text instead.
            chkConvertPDF.AccessibleDescription = lblConvertTo.Text;
            chkConvertTiff.Text = Properties.Resources.chkConvertTiff;
			// Same copy for the TIFF check box. It relies on lblConvertTo.Text having been
			// localized a few lines earlier.
			chkConvertTiff.AccessibleDescription = lblConvertTo.Text;
            chkConvertPDF.Text = Properties.Resources.chkConvertPdf;
            lblImageFormat.Text = Properties.Resources.lblImageFormat;
            lblScaleTo.Text = Properties.Resources.lblScaleTo;
            lblScaleToMin.Text = Properties.Resources.lblScaleToMin;
            lblScaleToMax.Text = Properties.Resources.lblScaleToMax;

            lblConversionMode.Text = Properties.Resources.lblConversionMode;
            lblOriginalsOption.Text = Properties.Resources.lblOriginalsOption;
            
            grpBatchSettings.Text = Properties.Resources.grpBatchSettings;
            lblBatchSize.Text = Properties.Resources.lblBatchSize;
            lblBatchTimeout.Text = Properties.Resources.lblBatchTimeout;
            // The two strings are joined directly, with no separator added. For example, resource
            // values "Timeout " and "sec" give the accessible name "Timeout sec", so any spacing
            // has to come from the resource text itself.
            numBatchTimeout.AccessibleName = Properties.Resources.lblBatchTimeout + Properties.Resources.lblBatchTimeoutUnit; //necessary for language changes in UI and when using a screen reader
            lblBatchTimeoutUnit.Text = Properties.Resources.lblBatchTimeoutUnit;
            lblBatchPriority.Text = Properties.Resources.lblBatchPriority;
            
            grpMappings.Text = Properties.Resources.grpMappings;
            lblBatchClass.Text = Properties.Resources.lblBatchClass;
            lblDocClass.Text = Properties.Resources.lblDocClass;
            lblDocPerAttachment.Text = Properties.Resources.lblDocPerAttachment;
            lblFolderClass.Text = Properties.Resources.lblFolderClass;
            lblFormType.Text = Properties.Resources.lblFormType;
            tabBatchFields.Text = Properties.Resources.tabBatchFields;
            tabFolderFields.Text = Properties.Resources.tabFolderFields;
            tabDocumentFields.Text = Properties.Resources.tabDocumentFields;

            grpScripts.Text = Properties.Resources.grpScripts;
            lblDocumentScriptPath.Text = Properties.Resources.lblDocumentScriptPath;
            lblBatchNamingScriptPath.Text = Properties.Resources.lblBatchNamingScriptPath;
            grpEDISettings.Text = Properties.Resources.grpEDISettings;
            lblEnableEdiToXml.Text = Properties.Resources.lblEnableEdiToXml;
            // The key for the rerouting script label is spelled lblReroutingScriptPath, which
            // differs in case and wording from the control name lblReRouteScriptPath.
            lblReRouteScriptPath.Text = Properties.Resources.lblReroutingScriptPath;

            grpErrorHandling.Text = Properties.Resources.grpErrorHandling;
			lblSend2QC.Text = Properties.Resources.lblSend2QC;
			lblImportExceptionPage.Text = Properties.Resources.lblImportExceptionPage;
			// The label name lblEmpyBatchOnError and its resource key share the same spelling.
			// Renaming one means renaming the other.
			lblEmpyBatchOnError.Text = Properties.Resources.lblEmpyBatchOnError;
			btnBrowseBatchNamingScript.Text = Properties.Resources.btnBrowseBatchNamingScript;
            btnBrowseDocumentScript.Text = Properties.Resources.btnBrowseDocumentScript;
            // The rerouting browse button takes its caption from the btnBrowseBeforeMappingScript
            // key, not from a key named after the button.
            btnReRouteScript.Text = Properties.Resources.btnBrowseBeforeMappingScript;
            btnHelp.Text = Properties.Resources.btnHelpDestination;
            grpAdvancedMessageSettings.Text = Properties.Resources.grpAdvancedMessageSettings;
            lblKeepMessageUnconfirmed.Text = Properties.Resources.lblKeepMessageUnconfirmed;
            lblXmlType.Text = Properties.Resources.lblXmlType;

            lblRender.Text = Properties.Resources.lblRender;
            btnXsltRenderEdit.Text = Properties.Resources.btnXsltRenderEdit;
            btnXsltRenderPreview.Text = Properties.Resources.btnXsltRenderPreview;

            // The XML mapping group box caption comes from the chkXmlMapping key, although the
            // control is a group box.
            grpXmlMapping.Text = Properties.Resources.chkXmlMapping;
            rbXmlMappingGeneric.Text = Properties.Resources.rbXmlMappingGeneric;
            rbXmlMappingNone.Text = Properties.Resources.rbXmlMappingNone;
            rbXmlMappingSimple.Text = Properties.Resources.rbXmlMappingSimple;
            rbXmlMappingXmlAutoImport.Text = Properties.Resources.rbXmlMappingXmlAutoImport;
            // The render and mapping XSLT menus share two resources. The Registered and Visual
            // items in each menu show identical text, so changing one resource changes both menus.
            toolStripMenuItemXsltRenderRegistered.Text = Properties.Resources.toolStripMenuItemXsltRegistered;
            toolStripMenuItemXsltRenderVisual.Text = Properties.Resources.toolStripMenuItemXsltVisual;
            toolStripMenuItemXsltMapVisual.Text = Properties.Resources.toolStripMenuItemXsltVisual;
            toolStripMenuItemXsltMapRegistered.Text = Properties.Resources.toolStripMenuItemXsltRegistered;
            btnCreateFilesForDesigner.Text = Properties.Resources.btnCreateFilesForDesigner;
            chkSendEmail.Text = Properties.Resources.chkSendEmail;
            chkAttachOriginalEMLMessage.Text = Properties.Resources.chkAttachOriginalEMLMessage;
            lblSubject.Text = Properties.Resources.lblSubject;
            lblMsgText.Text = Properties.Resources.lblMsgText;
            // Brand-specific tab caption. Only the PRINOLOR brand gets the _KCC variant, and every
            // other brand falls back to the generic text.
            if (Brand.BrandProviderRegistry.IsPRINOLOR)
            {
                tabEmailNotif.Text = Properties.Resources.tabEmailNotif_KCC;
            }
            else
            {
                tabEmailNotif.Text = Properties.Resources.tabEmailNotif;
            }
            // grpEmail starts with the success caption, which is the same string later stored for
            // the EmailOk state.
            grpEmail.Text = Properties.Resources.grpNotifSuccess;

            // Holds the group caption for each notification state. The email and folder variants
            // of success, partial and error map to the same three resource strings, so each
            // caption is stored twice under different keys. The partial key is spelled
            // grpNotifParital. If _grpNotifText is a Dictionary, a repeated key passed to Add
            // throws ArgumentException, so this block cannot run twice against the same instance
            // without clearing it first.
            _grpNotifText.Add(eNotifEditState.EmailOk, Properties.Resources.grpNotifSuccess);
            _grpNotifText.Add(eNotifEditState.EmailPartial, Properties.Resources.grpNotifParital);
            _grpNotifText.Add(eNotifEditState.EmailError, Properties.Resources.grpNotifError);
            _grpNotifText.Add(eNotifEditState.FolderOk, Properties.Resources.grpNotifSuccess);
            _grpNotifText.Add(eNotifEditState.FolderPartial, Properties.Resources.grpNotifParital);
            _grpNotifText.Add(eNotifEditState.FolderError, Properties.Resources.grpNotifError);

            chkSaveToFolder.Text = Properties.Resources.chkSaveToFolder;
            chkSaveFile.Text = Properties.Resources.chkSaveFile;
            chkSaveEml.Text = Properties.Resources.chkSaveEml;
            chkSaveXml.Text = Properties.Resources.chkSaveXml;
            lblFolderLocation.Text = Properties.Resources.lblFolderLocation;
            lblSubFolderFilePrefix.Text = Properties.Resources.lblSubFolderFilePrefix;
            lblEmailFieldsDescription.Text = Properties.Resources.lblEmailFieldsDescription;
            lblFolderFieldsDescription.Text = Properties.Resources.lblFolderFieldsDescription;
            lblEmailFields.Text = Properties.Resources.lblEmailFields;
            // The folder fields label reuses the lblEmailFields resource, so it shows the same
            // caption as the email fields label just above.
            lblFolderFields.Text = Properties.Resources.lblEmailFields;

            lblFormat.Text = Properties.Resources.lblFormat;

            lblRejectOnDocConvError.Text = Properties.Resources.lblRejectOnDocConvError;
            grpDocConvError.Text = Properties.Resources.grpDocConvError;
            lblNormalizePDF.Text = Properties.Resources.lblNormalizePDF;
            lblEnablePortfolioPDF.Text = Properties.Resources.lblEnablePortfolioPDF;
            lblConvertXFAFormUsingALC.Text = Properties.Resources.lblConvertXFAFormUsingALC;
            lblConcatenatePDF.Text = Properties.Resources.lblConcatenatePDF;
            lblPDFANorm.Text = Properties.Resources.lblPDFANorm;
            lblAttachSourceFile.Text = Properties.Resources.lblAttachSourceFile;
            // These three file-type labels pair with the text boxes txtBx_SkipConverting_FileType,
            // txtBx_SkipImporting_FileType and txtBx_AllowImporting_FileType, whose hints are set
            // near the end of the method.
            lblSkipConverting_FileType.Text = Properties.Resources.lblSkipConverting_FileType;
            lblSkipImporting_FileType.Text = Properties.Resources.lblSkipImporting_FileType;
            lblAllowImporting_FileType.Text = Properties.Resources.lblAllowImporting_FileType;
            grpPDFSettings.Text = Properties.Resources.grpPDFSettings;
            grpDocConvOpt.Text = Properties.Resources.grpDocConvOpt;

            grpImportOpt.Text = Properties.Resources.grpImportOpt;
            grpKfxConverter.Text = Properties.Resources.grpKfxConverter;
            lblKFXConverter.Text = Properties.Resources.lblKFXConverter;
            btnKfxSettings.Text = Properties.Resources.btnKfxSettings;

            // The PDF rendering flag labels sit inside grpBx_SmoothFlags and grpBx_RenderFlags.
            // The group boxes also receive their own tooltips further down.
            lbl_PDPageDrawSmoothLineText.Text = Properties.Resources.lbl_PDPageDrawSmoothLineText;
            lbl_PDPageDrawSmoothLineArt.Text = Properties.Resources.lbl_PDPageDrawSmoothLineArt;
            lbl_PDPageDrawSmoothLineImage.Text = Properties.Resources.lbl_PDPageDrawSmoothLineImage;
            lbl_PDPageNoDither.Text = Properties.Resources.lbl_PDPageNoDither;
            grpBx_SmoothFlags.Text = Properties.Resources.grpBx_SmoothFlags;
            grpBx_RenderFlags.Text = Properties.Resources.grpBx_RenderFlags;
            grpJPGQuality_PDFtoTiffConv.Text = Properties.Resources.grpJPGQuality_PDFtoTiffConv;

			lblOriginator.Text = Properties.Resources.lblOriginator;
            btnTestArchiveFolder.Text = Properties.Resources.btnTestArchiveFolder;
            lblVrs.Text = Properties.Resources.lblVrs;
            btnVrsSettings.Text = Properties.Resources.btnVrsSettings;
			// The resource key carries a chkBx_ prefix that the control name lacks.
			chkDisableForcingUniqueName.Text= Properties.Resources.chkBx_DisableForcingUniqueName;

			//Tool Tips
			toolTipDestination.SetToolTip(btnBrowse, Properties.Resources.Hint_btnBrowse);
            // ToolTip.SetToolTip replaces any hint already registered for the same control on
            // toolTipDestination. Calling this method again leaves one hint per control rather
            // than duplicates.
            toolTipDestination.SetToolTip(cboScaleToMin, Properties.Resources.Hint_cboScaleToMin);
            toolTipDestination.SetToolTip(cboScaleTo, Properties.Resources.Hint_cboScaleTo);
            toolTipDestination.SetToolTip(txtDestinationName, Properties.Resources.Hint_txtDestinationName);
            toolTipDestination.SetToolTip(txtDestinationDescription, Properties.Resources.Hint_txtDestinationDescription);
            toolTipDestination.SetToolTip(cboxXmlType, Properties.Resources.Hint_cboxXmlType);
            toolTipDestination.SetToolTip(cboImportContent, Properties.Resources.Hint_cboImportContent);
			toolTipDestination.SetToolTip(chkIncludeOriginalContent, Properties.Resources.Hint_chkIncludeOriginalContent);
			toolTipDestination.SetToolTip(chkIncludeOriginalContentEml, Properties.Resources.Hint_chkIncludeOriginalContentEml);
			toolTipDestination.SetToolTip(chkIncludeOriginalContentMSG, Properties.Resources.Hint_chkIncludeOriginalContentMSG);
			toolTipDestination.SetToolTip(cboOriginalsOption, Properties.Resources.Hint_cboOriginalsOption);
			toolTipDestination.SetToolTip(chkConvertTiff, Properties.Resources.Hint_chkConvertTiff);
			toolTipDestination.SetToolTip(cboConversionMode, Properties.Resources.Hint_cboConversionMode);
            toolTipDestination.SetToolTip(cboImgFormat, Properties.Resources.Hint_cboImgFormat);
            toolTipDestination.SetToolTip(chkRender, Properties.Resources.Hint_chkRender);
            toolTipDestination.SetToolTip(btnXsltRenderEdit, Properties.Resources.Hint_btnXsltRenderEdit);
            toolTipDestination.SetToolTip(btnXsltRenderPreview, Properties.Resources.Hint_btnXsltRenderPreview);
            toolTipDestination.SetToolTip(cboVrs, Properties.Resources.Hint_cboVrs);
            toolTipDestination.SetToolTip(btnVrsSettings, Properties.Resources.Hint_btnVrsSettings);
            toolTipDestination.SetToolTip(numBatchSize, Properties.Resources.Hint_numBatchSize);
            toolTipDestination.SetToolTip(numBatchTimeout, Properties.Resources.Hint_numBatchTimeout);
            toolTipDestination.SetToolTip(numPriority, Properties.Resources.Hint_numPriority);
            toolTipDestination.SetToolTip(cboBatchClass, Properties.Resources.Hint_cboBatchClass);
            toolTipDestination.SetToolTip(cboDocClass, Properties.Resources.Hint_cboDocClass);
            toolTipDestination.SetToolTip(chkDocPerAttachment, Properties.Resources.Hint_chkDocPerAttachment);
            toolTipDestination.SetToolTip(cboFolderClass, Properties.Resources.Hint_cboFolderClass);
            toolTipDestination.SetToolTip(cboFormType, Properties.Resources.Hint_cboFormType);
            // The hint is attached to the group box itself. The radio buttons inside it get their
            // own hints further down, and the group hint appears only over the group's own
            // surface.
            toolTipDestination.SetToolTip(grpXmlMapping, Properties.Resources.Hint_grpXmlMapping);
            toolTipDestination.SetToolTip(btnCreateFilesForDesigner, Properties.Resources.Hint_btnCreateFilesForDesigner);
            // tabControl2 gets a single hint for the whole tab control. Its pages tabBatchFields,
            // tabFolderFields and tabDocumentFields only get captions above.
            toolTipDestination.SetToolTip(tabControl2, Properties.Resources.Hint_tabControl2);
            toolTipDestination.SetToolTip(txtDocumentScriptPath, Properties.Resources.Hint_txtDocumentScriptPath);
            toolTipDestination.SetToolTip(chkVrsPdfFiles, Properties.Resources.Hint_chkVrsPdfFiles);
            toolTipDestination.SetToolTip(chkVrsDeprecatedHandling, Properties.Resources.Hint_chkVrsDeprecatedHandling);
            // Same brand switch as the notification tab caption. The PRINOLOR brand gets the _KCC
            // wording of the empty-batch hint, and every other brand gets the generic one.
            if (Brand.BrandProviderRegistry.IsPRINOLOR)
            {   
                toolTipDestination.SetToolTip(chkEmptyBatchOnError, Properties.Resources.Hint_chkEmptyBatchOnError_KCC);
            }
            else
            {
                toolTipDestination.SetToolTip(chkEmptyBatchOnError, Properties.Resources.Hint_chkEmptyBatchOnError);
            }
            toolTipDestination.SetToolTip(chkEdiToXMl, Properties.Resources.Hint_chkEdiToXML);
            toolTipDestination.SetToolTip(chkRejectOnDocConvError, Properties.Resources.Hint_chkRejectOnDocConvError);
            toolTipDestination.SetToolTip(chkNormalizePDF, Properties.Resources.Hint_chkNormalizePDF);
            toolTipDestination.SetToolTip(chkPortfolioPDFExtraction, Properties.Resources.Hint_chkPortfolioPDFExtraction);
            // The hint resource is a format string completed with the server web service
            // interface's friendly name from the brand provider. If a translation contains a
            // placeholder index above {0}, string.Format throws FormatException and the rest of
            // the method does not run. A translation with no placeholder simply leaves the name
            // out.
            toolTipDestination.SetToolTip(chkConvertXFAFormUsingALC, string.Format(Properties.Resources.Hint_chkConvertXFAFormUsingALC, Brand.BrandProviderRegistry.Instance().GetServerWebServiceInterfaceFriendlyName()));
            // The PDF/A option combo box takes its hint from the Hint_cboPDFANorm key. Its label
            // above uses lblPDFANorm.
            toolTipDestination.SetToolTip(cboSelectPDFNormOption, Properties.Resources.Hint_cboPDFANorm);
            toolTipDestination.SetToolTip(chkAttachSourceFile, Properties.Resources.Hint_chkAttachSourceFile);
            toolTipDestination.SetToolTip(chkSend2QC, Properties.Resources.Hint_chkSend2QC);
            toolTipDestination.SetToolTip(chkImportExceptionPage, Properties.Resources.Hint_chkImportExceptionPage);
            toolTipDestination.SetToolTip(rbXmlMappingNone, Properties.Resources.Hint_rbXmlMappingNone);
            toolTipDestination.SetToolTip(rbXmlMappingSimple, Properties.Resources.Hint_rbXmlMappingSimple);
            toolTipDestination.SetToolTip(rbXmlMappingGeneric, Properties.Resources.Hint_rbXmlMappingGeneric);
            toolTipDestination.SetToolTip(rbXmlMappingXmlAutoImport, Properties.Resources.Hint_rbXmlMappingXmlAutoImport);
            toolTipDestination.SetToolTip(txtBatchNamingScriptPath, Properties.Resources.Hint_txtBatchNamingScriptPath);
			// These hints go on the two PDF rendering flag group boxes, not on the individual flag
			// labels inside them.
			toolTipDestination.SetToolTip(grpBx_RenderFlags, Properties.Resources.Hint_RenderFlags);
			toolTipDestination.SetToolTip(grpBx_SmoothFlags, Properties.Resources.Hint_SmoothFlags);

			// The nav bar items have no tooltip through toolTipDestination. Their hover text is
			// set on their own Hint property, and their visible text on Caption.
			navBarItemEmailSuccess.Hint = Properties.Resources.Hint_navBarItemEmailSuccess;
            navBarItemEmailSuccess.Caption = Properties.Resources.navBarItemEmailSuccess;
            navBarItemEmailPartial.Hint = Properties.Resources.Hint_navBarItemEmailPartial;
            navBarItemEmailPartial.Caption = Properties.Resources.navBarItemEmailPartial;
            navBarItemEmailError.Caption = Properties.Resources.navBarItemEmailError;

            // The error item's Caption is assigned before its Hint, unlike the two items above.
            // The order has no effect because the two properties are independent.
            navBarItemEmailError.Hint = Properties.Resources.Hint_navBarItemEmailError;
            navBarItemFolderSuccess.Hint = Properties.Resources.Hint_navBarItemFolderSuccess;
            // The folder notification items reuse the email captions (navBarItemEmailSuccess,
            // navBarItemEmailPartial and navBarItemEmailError) but keep separate folder hints.
            // Only the hover text tells the email and folder items apart.
            navBarItemFolderSuccess.Caption = Properties.Resources.navBarItemEmailSuccess;
            // The control and its hint key are both spelled navBarItemFolderParial.
            navBarItemFolderParial.Hint = Properties.Resources.Hint_navBarItemFolderParial;
            navBarItemFolderParial.Caption = Properties.Resources.navBarItemEmailPartial;
            navBarItemFolderError.Hint = Properties.Resources.Hint_navBarItemFolderError;
            navBarItemFolderError.Caption = Properties.Resources.navBarItemEmailError;
            
            // From here the hints cover the notification tab: the email fields, recipient fields,
            // archive-folder fields and options.
            toolTipDestination.SetToolTip(chkSendEmail, Properties.Resources.Hint_chkSendEmail);
            toolTipDestination.SetToolTip(chkAttachOriginalEMLMessage, Properties.Resources.Hint_chkAttachOriginalEMLMessage);
            toolTipDestination.SetToolTip(chkIncludeAttachments, Properties.Resources.Hint_chkIncludeAttachments);
            toolTipDestination.SetToolTip(txtOriginator, Properties.Resources.Hint_txtOriginator);
            toolTipDestination.SetToolTip(txtSubject, Properties.Resources.Hint_txtSubject);
            toolTipDestination.SetToolTip(txtMsgText, Properties.Resources.Hint_txtMsgText);
            toolTipDestination.SetToolTip(lbMessageFields, Properties.Resources.Hint_lbMessageFields);
            toolTipDestination.SetToolTip(chkSaveToFolder, Properties.Resources.Hint_chkSaveToFolder);
            toolTipDestination.SetToolTip(txtFolderLocation, Properties.Resources.Hint_txtFolderLocation);
            toolTipDestination.SetToolTip(txtSubFolderFilePrefix, Properties.Resources.Hint_txtSubFolderFilePrefix);
            toolTipDestination.SetToolTip(cboConnections, Properties.Resources.Hint_cboConnections);
            toolTipDestination.SetToolTip(lbFolderFieldVars, Properties.Resources.Hint_lbFolderFieldVars);
            toolTipDestination.SetToolTip(btnTestArchiveFolder, Properties.Resources.Hint_btnTestArchiveFolder);
            toolTipDestination.SetToolTip(chkSaveFile, Properties.Resources.Hint_chkSaveFile);
            toolTipDestination.SetToolTip(chkSaveEml, Properties.Resources.Hint_chkSaveEml);
            toolTipDestination.SetToolTip(chkSaveXml, Properties.Resources.Hint_chkSaveXml);
            toolTipDestination.SetToolTip(checkRecipientEnabled, Properties.Resources.Hint_checkRecipientEnabled);
            toolTipDestination.SetToolTip(cboBodyWithMessageHeader, Properties.Resources.Hint_cboBodyWithMessageHeader);
            toolTipDestination.SetToolTip(chkDisableForcingUniqueName, Properties.Resources.Hint_DisableForcingUniqueName);
            toolTipDestination.SetToolTip(cboExtractNestedEmlMsg, Properties.Resources.Hint_cboExtractNestedEmlMsg);
            // This and the next two hints are format strings completed with the brand's product
            // short name. The same FormatException risk applies if a translation uses a
            // placeholder index above {0}.
            toolTipDestination.SetToolTip(cmbHandleMisMatchFields, String.Format(Properties.Resources.Hint_ImportMessage, Brand.BrandProviderRegistry.Instance().GetProductShortName()));
            // The reception error combo box takes its hint from the Hint_cmbReceptionErrorLevel1
            // key.
            toolTipDestination.SetToolTip(cmbHandleReceptionError,string.Format(Properties.Resources.Hint_cmbReceptionErrorLevel1, Brand.BrandProviderRegistry.Instance().GetProductShortName()));
            toolTipDestination.SetToolTip(cboConcatenatePDF, string.Format(Properties.Resources.Hint_cboConcatenateMultiplePDFFiles, Brand.BrandProviderRegistry.Instance().GetProductShortName()));
			// The image quality control's hint comes from Hint_ImageQuality, a key not named after
			// the control.
			toolTipDestination.SetToolTip(numImageQuality, Properties.Resources.Hint_ImageQuality);
			toolTipDestination.SetToolTip(txtBx_SkipConverting_FileType, Properties.Resources.Hint_txtBx_SkipConverting_FileType);
			toolTipDestination.SetToolTip(txtRecipientAddress, Properties.Resources.Hint_txtRecipientAddress);
			toolTipDestination.SetToolTip(txtCcRecipientAddress, Properties.Resources.Hint_txtCcRecipientAddress);
			toolTipDestination.SetToolTip(txtBccRecipientAddress, Properties.Resources.Hint_txtBccRecipientAddress);
			toolTipDestination.SetToolTip(txtBx_SkipImporting_FileType, Properties.Resources.Hint_txtBx_SkipImporting_FileType);
			toolTipDestination.SetToolTip(txtBx_AllowImporting_FileType, Properties.Resources.Hint_txtBx_AllowImporting_FileType);


			// The recipient check box caption is set last, after its tooltip was assigned in the
			// notification block. The caption and the tooltip do not depend on each other, so
			// their order does not matter.
			checkRecipientEnabled.Text = Properties.Resources.checkRecipientEnabled;
		}
	}
}
