namespace Galtarix.PRINOLOR.ImportConnector.Config.Properties {
    internal partial class Resources {

        internal static string Hint_rbTriggerMode2 {
            get {
                return ResourceManager.GetString("Hint_rbTriggerMode2", resourceCulture);
            }
        }

        internal static string Hint_rbTriggerMode3 {
            get {
                return ResourceManager.GetString("Hint_rbTriggerMode3", resourceCulture);
            }
        }

        internal static string Hint_rbTriggerMode4 {
            get {
                return ResourceManager.GetString("Hint_rbTriggerMode4", resourceCulture);
            }
        }

        internal static string Hint_rbXmlMappingGeneric {
            get {
                return ResourceManager.GetString("Hint_rbXmlMappingGeneric", resourceCulture);
            }
        }

        internal static string Hint_rbXmlMappingNone {
            get {
                return ResourceManager.GetString("Hint_rbXmlMappingNone", resourceCulture);
            }
        }

        internal static string Hint_rbXmlMappingSimple {
            get {
                return ResourceManager.GetString("Hint_rbXmlMappingSimple", resourceCulture);
            }
        }

        internal static string Hint_rbXmlMappingXmlAutoImport {
            get {
                return ResourceManager.GetString("Hint_rbXmlMappingXmlAutoImport", resourceCulture);
            }
        }

        internal static string Hint_RemoveBlankPages {
            get {
                return ResourceManager.GetString("Hint_RemoveBlankPages", resourceCulture);
            }
        }

        internal static string Hint_RemoveComments {
            get {
                return ResourceManager.GetString("Hint_RemoveComments", resourceCulture);
            }
        }

        internal static string Hint_RemovePDFSecurity {
            get {
                return ResourceManager.GetString("Hint_RemovePDFSecurity", resourceCulture);
            }
        }

        internal static string Hint_RenderFlags {
            get {
                return ResourceManager.GetString("Hint_RenderFlags", resourceCulture);
            }
        }

        internal static string Hint_ResizeLargeImages {
            get {
                return ResourceManager.GetString("Hint_ResizeLargeImages", resourceCulture);
            }
        }

        internal static string Hint_ResizeScaleFactorPercent {
            get {
                return ResourceManager.GetString("Hint_ResizeScaleFactorPercent", resourceCulture);
            }
        }

        internal static string Hint_RetainFileFormat {
            get {
                return ResourceManager.GetString("Hint_RetainFileFormat", resourceCulture);
            }
        }

        internal static string Hint_RetainPDFFormState {
            get {
                return ResourceManager.GetString("Hint_RetainPDFFormState", resourceCulture);
            }
        }

        internal static string Hint_RightMargin {
            get {
                return ResourceManager.GetString("Hint_RightMargin", resourceCulture);
            }
        }

        internal static string Hint_SkipAutoCropOfEmailBody {
            get {
                return ResourceManager.GetString("Hint_SkipAutoCropOfEmailBody", resourceCulture);
            }
        }

        internal static string Hint_SmoothFlags {
            get {
                return ResourceManager.GetString("Hint_SmoothFlags", resourceCulture);
            }
        }

        internal static string Hint_tabControl2 {
            get {
                return ResourceManager.GetString("Hint_tabControl2", resourceCulture);
            }
        }

        internal static string Hint_tabPageVRSManual {
            get {
                return ResourceManager.GetString("Hint_tabPageVRSManual", resourceCulture);
            }
        }

        internal static string Hint_TextToPdfBottomMargin {
            get {
                return ResourceManager.GetString("Hint_TextToPdfBottomMargin", resourceCulture);
            }
        }

        internal static string Hint_TextToPdfFontSize {
            get {
                return ResourceManager.GetString("Hint_TextToPdfFontSize", resourceCulture);
            }
        }

        internal static string Hint_TextToPdfLeftMargin {
            get {
                return ResourceManager.GetString("Hint_TextToPdfLeftMargin", resourceCulture);
            }
        }

        internal static string Hint_TextToPdfLineSpacing {
            get {
                return ResourceManager.GetString("Hint_TextToPdfLineSpacing", resourceCulture);
            }
        }

        internal static string Hint_TextToPdfPageSize {
            get {
                return ResourceManager.GetString("Hint_TextToPdfPageSize", resourceCulture);
            }
        }

        internal static string Hint_TextTopdfRightMargin {
            get {
                return ResourceManager.GetString("Hint_TextTopdfRightMargin", resourceCulture);
            }
        }

        internal static string Hint_TextToPdfTopMargin {
            get {
                return ResourceManager.GetString("Hint_TextToPdfTopMargin", resourceCulture);
            }
        }

        internal static string Hint_timeOperatingFrom {
            get {
                return ResourceManager.GetString("Hint_timeOperatingFrom", resourceCulture);
            }
        }

        internal static string Hint_toolStripStatusLabelServiceStatus {
            get {
                return ResourceManager.GetString("Hint_toolStripStatusLabelServiceStatus", resourceCulture);
            }
        }

        internal static string Hint_TopMargin {
            get {
                return ResourceManager.GetString("Hint_TopMargin", resourceCulture);
            }
        }

        internal static string Hint_TryFlatteningXFAWithoutALC {
            get {
                return ResourceManager.GetString("Hint_TryFlatteningXFAWithoutALC", resourceCulture);
            }
        }

        internal static string Hint_txtAddOAuthServerName {
            get {
                return ResourceManager.GetString("Hint_txtAddOAuthServerName", resourceCulture);
            }
        }

        internal static string Hint_txtAddServerAuthCodeURL {
            get {
                return ResourceManager.GetString("Hint_txtAddServerAuthCodeURL", resourceCulture);
            }
        }

        internal static string Hint_txtAddServerIMAPScopes {
            get {
                return ResourceManager.GetString("Hint_txtAddServerIMAPScopes", resourceCulture);
            }
        }

        internal static string Hint_txtAddServerMSGraphScopes {
            get {
                return ResourceManager.GetString("Hint_txtAddServerMSGraphScopes", resourceCulture);
            }
        }

        internal static string Hint_txtAddServerPOP3Scopes {
            get {
                return ResourceManager.GetString("Hint_txtAddServerPOP3Scopes", resourceCulture);
            }
        }

        internal static string Hint_txtAddServerSMTPScopes {
            get {
                return ResourceManager.GetString("Hint_txtAddServerSMTPScopes", resourceCulture);
            }
        }

        internal static string Hint_txtAddServerTokenUrl {
            get {
                return ResourceManager.GetString("Hint_txtAddServerTokenUrl", resourceCulture);
            }
        }

        internal static string Hint_txtBatchNamingScriptPath {
            get {
                return ResourceManager.GetString("Hint_txtBatchNamingScriptPath", resourceCulture);
            }
        }

        internal static string Hint_txtBccRecipientAddress {
            get {
                return ResourceManager.GetString("Hint_txtBccRecipientAddress", resourceCulture);
            }
        }

        internal static string Hint_txtBx_AllowImporting_FileType {
            get {
                return ResourceManager.GetString("Hint_txtBx_AllowImporting_FileType", resourceCulture);
            }
        }

        internal static string Hint_txtBx_SkipConverting_FileSize {
            get {
                return ResourceManager.GetString("Hint_txtBx_SkipConverting_FileSize", resourceCulture);
            }
        }

        internal static string Hint_txtBx_SkipConverting_FileType {
            get {
                return ResourceManager.GetString("Hint_txtBx_SkipConverting_FileType", resourceCulture);
            }
        }

        internal static string Hint_txtBx_SkipImporting_FileSize {
            get {
                return ResourceManager.GetString("Hint_txtBx_SkipImporting_FileSize", resourceCulture);
            }
        }

        internal static string Hint_txtBx_SkipImporting_FileType {
            get {
                return ResourceManager.GetString("Hint_txtBx_SkipImporting_FileType", resourceCulture);
            }
        }

        internal static string Hint_txtCcRecipientAddress {
            get {
                return ResourceManager.GetString("Hint_txtCcRecipientAddress", resourceCulture);
            }
        }

        internal static string Hint_txtConnectorName {
            get {
                return ResourceManager.GetString("Hint_txtConnectorName", resourceCulture);
            }
        }

        internal static string Hint_txtDestinationDescription {
            get {
                return ResourceManager.GetString("Hint_txtDestinationDescription", resourceCulture);
            }
        }

        internal static string Hint_txtDestinationName {
            get {
                return ResourceManager.GetString("Hint_txtDestinationName", resourceCulture);
            }
        }

        internal static string Hint_txtDocumentScriptPath {
            get {
                return ResourceManager.GetString("Hint_txtDocumentScriptPath", resourceCulture);
            }
        }

        internal static string Hint_txtEwsUrl {
            get {
                return ResourceManager.GetString("Hint_txtEwsUrl", resourceCulture);
            }
        }

        internal static string Hint_txtFaxImportDisplayName {
            get {
                return ResourceManager.GetString("Hint_txtFaxImportDisplayName", resourceCulture);
            }
        }

        internal static string Hint_txtFaxImportHost {
            get {
                return ResourceManager.GetString("Hint_txtFaxImportHost", resourceCulture);
            }
        }

        internal static string Hint_txtFaxImportPassword {
            get {
                return ResourceManager.GetString("Hint_txtFaxImportPassword", resourceCulture);
            }
        }

        internal static string Hint_txtFaxImportUser {
            get {
                return ResourceManager.GetString("Hint_txtFaxImportUser", resourceCulture);
            }
        }

        internal static string Hint_txtFolderImportDisplayName {
            get {
                return ResourceManager.GetString("Hint_txtFolderImportDisplayName", resourceCulture);
            }
        }

        internal static string Hint_txtFolderImportExtensionRename {
            get {
                return ResourceManager.GetString("Hint_txtFolderImportExtensionRename", resourceCulture);
            }
        }

        internal static string Hint_txtFolderImportFileExtensionMask {
            get {
                return ResourceManager.GetString("Hint_txtFolderImportFileExtensionMask", resourceCulture);
            }
        }

        internal static string Hint_txtFolderImportPassword {
            get {
                return ResourceManager.GetString("Hint_txtFolderImportPassword", resourceCulture);
            }
        }

        internal static string Hint_txtFolderImportUser {
            get {
                return ResourceManager.GetString("Hint_txtFolderImportUser", resourceCulture);
            }
        }

        internal static string Hint_txtFolderImportWatchedFolder {
            get {
                return ResourceManager.GetString("Hint_txtFolderImportWatchedFolder", resourceCulture);
            }
        }

        internal static string Hint_txtFolderLocation {
            get {
                return ResourceManager.GetString("Hint_txtFolderLocation", resourceCulture);
            }
        }

        internal static string Hint_txtKCPassword {
            get {
                return ResourceManager.GetString("Hint_txtKCPassword", resourceCulture);
            }
        }

        internal static string Hint_txtLogPath {
            get {
                return ResourceManager.GetString("Hint_txtLogPath", resourceCulture);
            }
        }

        internal static string Hint_txtMsgText {
            get {
                return ResourceManager.GetString("Hint_txtMsgText", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthAuthCodeResult {
            get {
                return ResourceManager.GetString("Hint_txtOAuthAuthCodeResult", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginAuthCodeUrl {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginAuthCodeUrl", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginClientId {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginClientId", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginClientSecret {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginClientSecret", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginConfiguredProtocol {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginConfiguredProtocol", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginConfiguredUserName {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginConfiguredUserName", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginProxyPassword {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginProxyPassword", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginProxyServerAddress {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginProxyServerAddress", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginProxyUsername {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginProxyUsername", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginRedirectUri {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginRedirectUri", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginScopes {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginScopes", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginTenantId {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginTenantId", resourceCulture);
            }
        }

        internal static string Hint_txtOAuthLoginTokenUrl {
            get {
                return ResourceManager.GetString("Hint_txtOAuthLoginTokenUrl", resourceCulture);
            }
        }

        internal static string Hint_txtOriginator {
            get {
                return ResourceManager.GetString("Hint_txtOriginator", resourceCulture);
            }
        }

        internal static string Hint_txtPollMailBox {
            get {
                return ResourceManager.GetString("Hint_txtPollMailBox", resourceCulture);
            }
        }

        internal static string Hint_txtPop3DisplayName {
            get {
                return ResourceManager.GetString("Hint_txtPop3DisplayName", resourceCulture);
            }
        }

        internal static string Hint_txtPop3Host {
            get {
                return ResourceManager.GetString("Hint_txtPop3Host", resourceCulture);
            }
        }

        internal static string Hint_txtPop3Password {
            get {
                return ResourceManager.GetString("Hint_txtPop3Password", resourceCulture);
            }
        }

        internal static string Hint_txtPop3Port {
            get {
                return ResourceManager.GetString("Hint_txtPop3Port", resourceCulture);
            }
        }

        internal static string Hint_txtPop3ProcessedFolderName {
            get {
                return ResourceManager.GetString("Hint_txtPop3ProcessedFolderName", resourceCulture);
            }
        }

        internal static string Hint_txtPop3UserName {
            get {
                return ResourceManager.GetString("Hint_txtPop3UserName", resourceCulture);
            }
        }

        internal static string Hint_txtRecipientAddress {
            get {
                return ResourceManager.GetString("Hint_txtRecipientAddress", resourceCulture);
            }
        }

        internal static string Hint_txtSmtpOutboundHostName {
            get {
                return ResourceManager.GetString("Hint_txtSmtpOutboundHostName", resourceCulture);
            }
        }

        internal static string Hint_txtSmtpOutboundPassword {
            get {
                return ResourceManager.GetString("Hint_txtSmtpOutboundPassword", resourceCulture);
            }
        }

        internal static string Hint_txtSmtpOutboundPort {
            get {
                return ResourceManager.GetString("Hint_txtSmtpOutboundPort", resourceCulture);
            }
        }

        internal static string Hint_txtSmtpOutboundUserName {
            get {
                return ResourceManager.GetString("Hint_txtSmtpOutboundUserName", resourceCulture);
            }
        }

        internal static string Hint_txtSubFolderFilePrefix {
            get {
                return ResourceManager.GetString("Hint_txtSubFolderFilePrefix", resourceCulture);
            }
        }

        internal static string Hint_txtSubject {
            get {
                return ResourceManager.GetString("Hint_txtSubject", resourceCulture);
            }
        }

        internal static string Hint_txtThumbprint {
            get {
                return ResourceManager.GetString("Hint_txtThumbprint", resourceCulture);
            }
        }

        internal static string Hint_txtTriggerFileMask {
            get {
                return ResourceManager.GetString("Hint_txtTriggerFileMask", resourceCulture);
            }
        }

        internal static string Hint_txtTwsUrl {
            get {
                return ResourceManager.GetString("Hint_txtTwsUrl", resourceCulture);
            }
        }

        internal static string Hint_txtWinPassword {
            get {
                return ResourceManager.GetString("Hint_txtWinPassword", resourceCulture);
            }
        }

        internal static string Hint_txtWinUser {
            get {
                return ResourceManager.GetString("Hint_txtWinUser", resourceCulture);
            }
        }

        internal static string Hint_txtWSConfigPort {
            get {
                return ResourceManager.GetString("Hint_txtWSConfigPort", resourceCulture);
            }
        }

        internal static string Hint_txtWSConfigThumbprint {
            get {
                return ResourceManager.GetString("Hint_txtWSConfigThumbprint", resourceCulture);
            }
        }

        internal static string Hint_UnderlineHiddenText {
            get {
                return ResourceManager.GetString("Hint_UnderlineHiddenText", resourceCulture);
            }
        }

        internal static System.Drawing.Icon Icon {
            get {
                object obj = ResourceManager.GetObject("Icon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static string JPGFilterDescr {
            get {
                return ResourceManager.GetString("JPGFilterDescr", resourceCulture);
            }
        }

        internal static string KFXParameterAcceptAllRevisions {
            get {
                return ResourceManager.GetString("KFXParameterAcceptAllRevisions", resourceCulture);
            }
        }

        internal static string KFXParameterALCWebServiceTimeout {
            get {
                return ResourceManager.GetString("KFXParameterALCWebServiceTimeout", resourceCulture);
            }
        }

        internal static string KFXParameterAllowDowngrade {
            get {
                return ResourceManager.GetString("KFXParameterAllowDowngrade", resourceCulture);
            }
        }

        internal static string KFXParameterAllowedErrors {
            get {
                return ResourceManager.GetString("KFXParameterAllowedErrors", resourceCulture);
            }
        }

        internal static string KFXParameterBottomMargin {
            get {
                return ResourceManager.GetString("KFXParameterBottomMargin", resourceCulture);
            }
        }

        internal static string KFXParameterConvertSheets {
            get {
                return ResourceManager.GetString("KFXParameterConvertSheets", resourceCulture);
            }
        }

        internal static string KFXParameterDateFormat {
            get {
                return ResourceManager.GetString("KFXParameterDateFormat", resourceCulture);
            }
        }

        internal static string KFXParameterDebugLog {
            get {
                return ResourceManager.GetString("KFXParameterDebugLog", resourceCulture);
            }
        }

        internal static string KFXParameterDisableVMLSupport {
            get {
                return ResourceManager.GetString("KFXParameterDisableVMLSupport", resourceCulture);
            }
        }

        internal static string KFXParameterEmbedFonts {
            get {
                return ResourceManager.GetString("KFXParameterEmbedFonts", resourceCulture);
            }
        }

        internal static string KFXParameterEmbedImages {
            get {
                return ResourceManager.GetString("KFXParameterEmbedImages", resourceCulture);
            }
        }

        internal static string KFXParameterEnableAttachmentList {
            get {
                return ResourceManager.GetString("KFXParameterEnableAttachmentList", resourceCulture);
            }
        }

        internal static string KFXParameterEnableAutoFitColumns {
            get {
                return ResourceManager.GetString("KFXParameterEnableAutoFitColumns", resourceCulture);
            }
        }

        internal static string KFXParameterEnableBookmarks {
            get {
                return ResourceManager.GetString("KFXParameterEnableBookmarks", resourceCulture);
            }
        }

        internal static string KFXParameterEnableFontSize {
            get {
                return ResourceManager.GetString("KFXParameterEnableFontSize", resourceCulture);
            }
        }

        internal static string KFXParameterEnableFontType {
            get {
                return ResourceManager.GetString("KFXParameterEnableFontType", resourceCulture);
            }
        }

        internal static string KFXParameterEnableLegacyConversion {
            get {
                return ResourceManager.GetString("KFXParameterEnableLegacyConversion", resourceCulture);
            }
        }

        internal static string KFXParameterEnableMargin {
            get {
                return ResourceManager.GetString("KFXParameterEnableMargin", resourceCulture);
            }
        }

        internal static string KFXParameterEnablePageHeader {
            get {
                return ResourceManager.GetString("KFXParameterEnablePageHeader", resourceCulture);
            }
        }

        internal static string KFXParameterEnablePageNumber {
            get {
                return ResourceManager.GetString("KFXParameterEnablePageNumber", resourceCulture);
            }
        }

        internal static string KFXParameterEnableTableLayout {
            get {
                return ResourceManager.GetString("KFXParameterEnableTableLayout", resourceCulture);
            }
        }

        internal static string KFXParameterEncodingType {
            get {
                return ResourceManager.GetString("KFXParameterEncodingType", resourceCulture);
            }
        }

        internal static string KFXParameterExtractHiddenText {
            get {
                return ResourceManager.GetString("KFXParameterExtractHiddenText", resourceCulture);
            }
        }

        internal static string KFXParameterFallBackToPDF {
            get {
                return ResourceManager.GetString("KFXParameterFallBackToPDF", resourceCulture);
            }
        }

        internal static string KFXParameterFitAllColumnsToOnePage {
            get {
                return ResourceManager.GetString("KFXParameterFitAllColumnsToOnePage", resourceCulture);
            }
        }

        internal static string KFXParameterFitTablesToWindow {
            get {
                return ResourceManager.GetString("KFXParameterFitTablesToWindow", resourceCulture);
            }
        }

        internal static string KFXParameterFitTableWidthToPage {
            get {
                return ResourceManager.GetString("KFXParameterFitTableWidthToPage", resourceCulture);
            }
        }

        internal static string KFXParameterFixedColumnWidths {
            get {
                return ResourceManager.GetString("KFXParameterFixedColumnWidths", resourceCulture);
            }
        }

        internal static string KFXParameterFontSize {
            get {
                return ResourceManager.GetString("KFXParameterFontSize", resourceCulture);
            }
        }

        internal static string KFXParameterFontType {
            get {
                return ResourceManager.GetString("KFXParameterFontType", resourceCulture);
            }
        }

        internal static string KFXParameterIncludeSheetName {
            get {
                return ResourceManager.GetString("KFXParameterIncludeSheetName", resourceCulture);
            }
        }

        internal static string KFXParameterInputPDFhasAttachments {
            get {
                return ResourceManager.GetString("KFXParameterInputPDFhasAttachments", resourceCulture);
            }
        }

        internal static string KFXParameterInputPDFhasUnknownFonts {
            get {
                return ResourceManager.GetString("KFXParameterInputPDFhasUnknownFonts", resourceCulture);
            }
        }

        internal static string KFXParameterInputPDFisaValidPDFA {
            get {
                return ResourceManager.GetString("KFXParameterInputPDFisaValidPDFA", resourceCulture);
            }
        }

        internal static string KFXParameterInputPDFisSigned {
            get {
                return ResourceManager.GetString("KFXParameterInputPDFisSigned", resourceCulture);
            }
        }

        internal static string KFXParameterItalicizeHiddenText {
            get {
                return ResourceManager.GetString("KFXParameterItalicizeHiddenText", resourceCulture);
            }
        }

        internal static string KFXParameterLeftMargin {
            get {
                return ResourceManager.GetString("KFXParameterLeftMargin", resourceCulture);
            }
        }

        internal static string KFXParameterLineSpacing {
            get {
                return ResourceManager.GetString("KFXParameterLineSpacing", resourceCulture);
            }
        }

        internal static string KFXParameterLoadExternalResources {
            get {
                return ResourceManager.GetString("KFXParameterLoadExternalResources", resourceCulture);
            }
        }

        internal static string KFXParameterMakeHiddenTextBold {
            get {
                return ResourceManager.GetString("KFXParameterMakeHiddenTextBold", resourceCulture);
            }
        }

        internal static string KFXParameterOriginalDocumentFolder {
            get {
                return ResourceManager.GetString("KFXParameterOriginalDocumentFolder", resourceCulture);
            }
        }

        internal static string KFXParameterOriginalImageUrls {
            get {
                return ResourceManager.GetString("KFXParameterOriginalImageUrls", resourceCulture);
            }
        }

        internal static string KFXParameterPageOrientation {
            get {
                return ResourceManager.GetString("KFXParameterPageOrientation", resourceCulture);
            }
        }

        internal static string KFXParameterPageSize {
            get {
                return ResourceManager.GetString("KFXParameterPageSize", resourceCulture);
            }
        }

        internal static string KFXParameterPaperOrientation {
            get {
                return ResourceManager.GetString("KFXParameterPaperOrientation", resourceCulture);
            }
        }

        internal static string KFXParameterPaperSize {
            get {
                return ResourceManager.GetString("KFXParameterPaperSize", resourceCulture);
            }
        }

        internal static string KFXParameterPgNmDistFromHeader {
            get {
                return ResourceManager.GetString("KFXParameterPgNmDistFromHeader", resourceCulture);
            }
        }

        internal static string KFXParameterPreserveOriginalDate {
            get {
                return ResourceManager.GetString("KFXParameterPreserveOriginalDate", resourceCulture);
            }
        }

        internal static string KFXParameterPrintArea {
            get {
                return ResourceManager.GetString("KFXParameterPrintArea", resourceCulture);
            }
        }

        internal static string KFXParameterProcessHTMLTable {
            get {
                return ResourceManager.GetString("KFXParameterProcessHTMLTable", resourceCulture);
            }
        }

        internal static string KFXParameterRemoveBlankPages {
            get {
                return ResourceManager.GetString("KFXParameterRemoveBlankPages", resourceCulture);
            }
        }

        internal static string KFXParameterRemoveComments {
            get {
                return ResourceManager.GetString("KFXParameterRemoveComments", resourceCulture);
            }
        }

        internal static string KFXParameterRemovePDFSecurity {
            get {
                return ResourceManager.GetString("KFXParameterRemovePDFSecurity", resourceCulture);
            }
        }

        internal static string KFXParameterRemoveRedundantObjects {
            get {
                return ResourceManager.GetString("KFXParameterRemoveRedundantObjects", resourceCulture);
            }
        }

        internal static string KFXParameterResizeLargeImages {
            get {
                return ResourceManager.GetString("KFXParameterResizeLargeImages", resourceCulture);
            }
        }

        internal static string KFXParameterResizeScaleFactorPercent {
            get {
                return ResourceManager.GetString("KFXParameterResizeScaleFactorPercent", resourceCulture);
            }
        }

        internal static string KFXParameterRetainPDFFormState {
            get {
                return ResourceManager.GetString("KFXParameterRetainPDFFormState", resourceCulture);
            }
        }

        internal static string KFXParameterRightMargin {
            get {
                return ResourceManager.GetString("KFXParameterRightMargin", resourceCulture);
            }
        }

        internal static string KFXParameterTopMargin {
            get {
                return ResourceManager.GetString("KFXParameterTopMargin", resourceCulture);
            }
        }

        internal static string KFXParameterTryFlatteningXFAWithoutALC {
            get {
                return ResourceManager.GetString("KFXParameterTryFlatteningXFAWithoutALC", resourceCulture);
            }
        }

        internal static string KFXParameterUnderlineHiddenText {
            get {
                return ResourceManager.GetString("KFXParameterUnderlineHiddenText", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Galtarix32x32_16x16 {
            get {
                object obj = ResourceManager.GetObject("Galtarix32x32_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string lbl_PDPageDrawSmoothLineArt {
            get {
                return ResourceManager.GetString("lbl_PDPageDrawSmoothLineArt", resourceCulture);
            }
        }

        internal static string lbl_PDPageDrawSmoothLineImage {
            get {
                return ResourceManager.GetString("lbl_PDPageDrawSmoothLineImage", resourceCulture);
            }
        }

        internal static string lbl_PDPageDrawSmoothLineText {
            get {
                return ResourceManager.GetString("lbl_PDPageDrawSmoothLineText", resourceCulture);
            }
        }

        internal static string lbl_PDPageNoDither {
            get {
                return ResourceManager.GetString("lbl_PDPageNoDither", resourceCulture);
            }
        }

        internal static string lblAddQueueHeader {
            get {
                return ResourceManager.GetString("lblAddQueueHeader", resourceCulture);
            }
        }

        internal static string lblAddressFilterDestMappings {
            get {
                return ResourceManager.GetString("lblAddressFilterDestMappings", resourceCulture);
            }
        }

        internal static string lblAllowImporting_FileType {
            get {
                return ResourceManager.GetString("lblAllowImporting_FileType", resourceCulture);
            }
        }

        internal static string lblAttachSourceFile {
            get {
                return ResourceManager.GetString("lblAttachSourceFile", resourceCulture);
            }
        }

        internal static string lblAuthMode {
            get {
                return ResourceManager.GetString("lblAuthMode", resourceCulture);
            }
        }

        internal static string lblBatchClass {
            get {
                return ResourceManager.GetString("lblBatchClass", resourceCulture);
            }
        }

        internal static string lblBatchNamingScriptPath {
            get {
                return ResourceManager.GetString("lblBatchNamingScriptPath", resourceCulture);
            }
        }

        internal static string lblBatchPriority {
            get {
                return ResourceManager.GetString("lblBatchPriority", resourceCulture);
            }
        }

        internal static string lblBatchSize {
            get {
                return ResourceManager.GetString("lblBatchSize", resourceCulture);
            }
        }

        internal static string lblBatchTimeout {
            get {
                return ResourceManager.GetString("lblBatchTimeout", resourceCulture);
            }
        }

        internal static string lblBatchTimeoutUnit {
            get {
                return ResourceManager.GetString("lblBatchTimeoutUnit", resourceCulture);
            }
        }

        internal static string lblCacheImport {
            get {
                return ResourceManager.GetString("lblCacheImport", resourceCulture);
            }
        }

        internal static string lblComputerName1 {
            get {
                return ResourceManager.GetString("lblComputerName1", resourceCulture);
            }
        }

        internal static string lblComputerName2 {
            get {
                return ResourceManager.GetString("lblComputerName2", resourceCulture);
            }
        }

        internal static string lblConcatenatePDF {
            get {
                return ResourceManager.GetString("lblConcatenatePDF", resourceCulture);
            }
        }

        internal static string lblConfTimeoutConnection {
            get {
                return ResourceManager.GetString("lblConfTimeoutConnection", resourceCulture);
            }
        }

        internal static string lblConfTimeoutUnitConnection {
            get {
                return ResourceManager.GetString("lblConfTimeoutUnitConnection", resourceCulture);
            }
        }

        internal static string lblConnectionName {
            get {
                return ResourceManager.GetString("lblConnectionName", resourceCulture);
            }
        }

        internal static string lblConversionMode {
            get {
                return ResourceManager.GetString("lblConversionMode", resourceCulture);
            }
        }

        internal static string lblConvertTo {
            get {
                return ResourceManager.GetString("lblConvertTo", resourceCulture);
            }
        }

        internal static string lblConvertXFAFormUsingALC {
            get {
                return ResourceManager.GetString("lblConvertXFAFormUsingALC", resourceCulture);
            }
        }

        internal static string lblCopyright {
            get {
                return ResourceManager.GetString("lblCopyright", resourceCulture);
            }
        }

        internal static string lblCopyWarning {
            get {
                return ResourceManager.GetString("lblCopyWarning", resourceCulture);
            }
        }

        internal static string lblDefaultDestination {
            get {
                return ResourceManager.GetString("lblDefaultDestination", resourceCulture);
            }
        }

        internal static string lblDeleteEmptyFolders {
            get {
                return ResourceManager.GetString("lblDeleteEmptyFolders", resourceCulture);
            }
        }

        internal static string lblDestinationDescription {
            get {
                return ResourceManager.GetString("lblDestinationDescription", resourceCulture);
            }
        }
    }
}
