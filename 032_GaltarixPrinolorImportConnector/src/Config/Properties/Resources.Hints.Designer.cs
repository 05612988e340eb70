namespace Galtarix.PRINOLOR.ImportConnector.Config.Properties {
    internal partial class Resources {
        
        internal static string Hint_chkCustomXml {
            get {
                return ResourceManager.GetString("Hint_chkCustomXml", resourceCulture);
            }
        }
        
        internal static string Hint_chkDocPerAttachment {
            get {
                return ResourceManager.GetString("Hint_chkDocPerAttachment", resourceCulture);
            }
        }
        
        internal static string Hint_chkEdiToXML {
            get {
                return ResourceManager.GetString("Hint_chkEdiToXML", resourceCulture);
            }
        }
        
        internal static string Hint_chkEmptyBatchOnError {
            get {
                return ResourceManager.GetString("Hint_chkEmptyBatchOnError", resourceCulture);
            }
        }
        
        internal static string Hint_chkEmptyBatchOnError_KCC {
            get {
                return ResourceManager.GetString("Hint_chkEmptyBatchOnError_KCC", resourceCulture);
            }
        }
        
        internal static string Hint_chkFolderImportProcessSubfolders {
            get {
                return ResourceManager.GetString("Hint_chkFolderImportProcessSubfolders", resourceCulture);
            }
        }
        
        internal static string Hint_chkImportExceptionPage {
            get {
                return ResourceManager.GetString("Hint_chkImportExceptionPage", resourceCulture);
            }
        }
        
        internal static string Hint_chkIncludeAttachments {
            get {
                return ResourceManager.GetString("Hint_chkIncludeAttachments", resourceCulture);
            }
        }
        
        internal static string Hint_chkIncludeOriginalContent {
            get {
                return ResourceManager.GetString("Hint_chkIncludeOriginalContent", resourceCulture);
            }
        }
        
        internal static string Hint_chkIncludeOriginalContentEml {
            get {
                return ResourceManager.GetString("Hint_chkIncludeOriginalContentEml", resourceCulture);
            }
        }
        
        internal static string Hint_chkIncludeOriginalContentMSG {
            get {
                return ResourceManager.GetString("Hint_chkIncludeOriginalContentMSG", resourceCulture);
            }
        }
        
        internal static string Hint_chkIncludeWatched {
            get {
                return ResourceManager.GetString("Hint_chkIncludeWatched", resourceCulture);
            }
        }
        
        internal static string Hint_chkKCXml {
            get {
                return ResourceManager.GetString("Hint_chkKCXml", resourceCulture);
            }
        }
        
        internal static string Hint_chkLeaveMessagesUnread {
            get {
                return ResourceManager.GetString("Hint_chkLeaveMessagesUnread", resourceCulture);
            }
        }
        
        internal static string Hint_chkNormalizePDF {
            get {
                return ResourceManager.GetString("Hint_chkNormalizePDF", resourceCulture);
            }
        }
        
        internal static string Hint_chkOverrideMCConfig {
            get {
                return ResourceManager.GetString("Hint_chkOverrideMCConfig", resourceCulture);
            }
        }
        
        internal static string Hint_chkPollSubFolders {
            get {
                return ResourceManager.GetString("Hint_chkPollSubFolders", resourceCulture);
            }
        }
        
        internal static string Hint_chkPop3EnableOAuth2 {
            get {
                return ResourceManager.GetString("Hint_chkPop3EnableOAuth2", resourceCulture);
            }
        }
        
        internal static string Hint_chkPop3KeepMsg {
            get {
                return ResourceManager.GetString("Hint_chkPop3KeepMsg", resourceCulture);
            }
        }
        
        internal static string Hint_chkPortfolioPDFExtraction {
            get {
                return ResourceManager.GetString("Hint_chkPortfolioPDFExtraction", resourceCulture);
            }
        }
        
        internal static string Hint_chkRejectOnDocConvError {
            get {
                return ResourceManager.GetString("Hint_chkRejectOnDocConvError", resourceCulture);
            }
        }
        
        internal static string Hint_chkRender {
            get {
                return ResourceManager.GetString("Hint_chkRender", resourceCulture);
            }
        }
        
        internal static string Hint_chkSaveEml {
            get {
                return ResourceManager.GetString("Hint_chkSaveEml", resourceCulture);
            }
        }
        
        internal static string Hint_chkSaveFile {
            get {
                return ResourceManager.GetString("Hint_chkSaveFile", resourceCulture);
            }
        }
        
        internal static string Hint_chkSaveToFolder {
            get {
                return ResourceManager.GetString("Hint_chkSaveToFolder", resourceCulture);
            }
        }
        
        internal static string Hint_chkSaveXml {
            get {
                return ResourceManager.GetString("Hint_chkSaveXml", resourceCulture);
            }
        }
        
        internal static string Hint_chkSend2QC {
            get {
                return ResourceManager.GetString("Hint_chkSend2QC", resourceCulture);
            }
        }
        
        internal static string Hint_chkSendEmail {
            get {
                return ResourceManager.GetString("Hint_chkSendEmail", resourceCulture);
            }
        }
        
        internal static string Hint_chkSmtpOutboundEnableOAuth2 {
            get {
                return ResourceManager.GetString("Hint_chkSmtpOutboundEnableOAuth2", resourceCulture);
            }
        }
        
        internal static string Hint_chkUseUtcTime {
            get {
                return ResourceManager.GetString("Hint_chkUseUtcTime", resourceCulture);
            }
        }
        
        internal static string Hint_chkUseUtcTime_PRINOLOR {
            get {
                return ResourceManager.GetString("Hint_chkUseUtcTime_PRINOLOR", resourceCulture);
            }
        }
        
        internal static string Hint_chkValidateMCTLSCertificate {
            get {
                return ResourceManager.GetString("Hint_chkValidateMCTLSCertificate", resourceCulture);
            }
        }
        
        internal static string Hint_chkVrsDeprecatedHandling {
            get {
                return ResourceManager.GetString("Hint_chkVrsDeprecatedHandling", resourceCulture);
            }
        }
        
        internal static string Hint_chkVrsPdfFiles {
            get {
                return ResourceManager.GetString("Hint_chkVrsPdfFiles", resourceCulture);
            }
        }
        
        internal static string Hint_chkWSConfigUseSSL {
            get {
                return ResourceManager.GetString("Hint_chkWSConfigUseSSL", resourceCulture);
            }
        }
        
        internal static string Hint_cmbReceptionErrorLevel1 {
            get {
                return ResourceManager.GetString("Hint_cmbReceptionErrorLevel1", resourceCulture);
            }
        }
        
        internal static string Hint_cmbTimeBaseInPRINOLOR {
            get {
                return ResourceManager.GetString("Hint_cmbTimeBaseInPRINOLOR", resourceCulture);
            }
        }
        
        internal static string Hint_ColorBrightness {
            get {
                return ResourceManager.GetString("Hint_ColorBrightness", resourceCulture);
            }
        }
        
        internal static string Hint_ColorContentAggr {
            get {
                return ResourceManager.GetString("Hint_ColorContentAggr", resourceCulture);
            }
        }
        
        internal static string Hint_ColorContrast {
            get {
                return ResourceManager.GetString("Hint_ColorContrast", resourceCulture);
            }
        }
        
        internal static string Hint_ColorDetect {
            get {
                return ResourceManager.GetString("Hint_ColorDetect", resourceCulture);
            }
        }
        
        internal static string Hint_ColorGamma {
            get {
                return ResourceManager.GetString("Hint_ColorGamma", resourceCulture);
            }
        }
        
        internal static string Hint_ColorMode {
            get {
                return ResourceManager.GetString("Hint_ColorMode", resourceCulture);
            }
        }
        
        internal static string Hint_ColorSmallObject {
            get {
                return ResourceManager.GetString("Hint_ColorSmallObject", resourceCulture);
            }
        }
        
        internal static string Hint_ColorSmallObjectAggr {
            get {
                return ResourceManager.GetString("Hint_ColorSmallObjectAggr", resourceCulture);
            }
        }
        
        internal static string Hint_comboAuthMode {
            get {
                return ResourceManager.GetString("Hint_comboAuthMode", resourceCulture);
            }
        }
        
        internal static string Hint_CompressionQuality {
            get {
                return ResourceManager.GetString("Hint_CompressionQuality", resourceCulture);
            }
        }
        
        internal static string Hint_ConvertSheets {
            get {
                return ResourceManager.GetString("Hint_ConvertSheets", resourceCulture);
            }
        }
        
        internal static string Hint_DateFormat {
            get {
                return ResourceManager.GetString("Hint_DateFormat", resourceCulture);
            }
        }
        
        internal static string Hint_DebugLog {
            get {
                return ResourceManager.GetString("Hint_DebugLog", resourceCulture);
            }
        }
        
        internal static string Hint_DespeckleEnable {
            get {
                return ResourceManager.GetString("Hint_DespeckleEnable", resourceCulture);
            }
        }
        
        internal static string Hint_DespeckleHeight {
            get {
                return ResourceManager.GetString("Hint_DespeckleHeight", resourceCulture);
            }
        }
        
        internal static string Hint_DespeckleWidth {
            get {
                return ResourceManager.GetString("Hint_DespeckleWidth", resourceCulture);
            }
        }
        
        internal static string Hint_DisableForcingUniqueName {
            get {
                return ResourceManager.GetString("Hint_DisableForcingUniqueName", resourceCulture);
            }
        }
        
        internal static string Hint_DisableVMLSupport {
            get {
                return ResourceManager.GetString("Hint_DisableVMLSupport", resourceCulture);
            }
        }
        
        internal static string Hint_DropBGColorForBitonalFG {
            get {
                return ResourceManager.GetString("Hint_DropBGColorForBitonalFG", resourceCulture);
            }
        }
        
        internal static string Hint_EdgeAggr {
            get {
                return ResourceManager.GetString("Hint_EdgeAggr", resourceCulture);
            }
        }
        
        internal static string Hint_EdgeCleanup {
            get {
                return ResourceManager.GetString("Hint_EdgeCleanup", resourceCulture);
            }
        }
        
        internal static string Hint_EmbedFonts {
            get {
                return ResourceManager.GetString("Hint_EmbedFonts", resourceCulture);
            }
        }
        
        internal static string Hint_EmbedImages {
            get {
                return ResourceManager.GetString("Hint_EmbedImages", resourceCulture);
            }
        }
        
        internal static string Hint_EnableAttachmentList {
            get {
                return ResourceManager.GetString("Hint_EnableAttachmentList", resourceCulture);
            }
        }
        
        internal static string Hint_EnableAutoFitColumns {
            get {
                return ResourceManager.GetString("Hint_EnableAutoFitColumns", resourceCulture);
            }
        }
        
        internal static string Hint_EnableBookmarks {
            get {
                return ResourceManager.GetString("Hint_EnableBookmarks", resourceCulture);
            }
        }
        
        internal static string Hint_EnableFontSize {
            get {
                return ResourceManager.GetString("Hint_EnableFontSize", resourceCulture);
            }
        }
        
        internal static string Hint_EnableFontType {
            get {
                return ResourceManager.GetString("Hint_EnableFontType", resourceCulture);
            }
        }
        
        internal static string Hint_EnableLegacyConversion {
            get {
                return ResourceManager.GetString("Hint_EnableLegacyConversion", resourceCulture);
            }
        }
        
        internal static string Hint_EnablePageHeader {
            get {
                return ResourceManager.GetString("Hint_EnablePageHeader", resourceCulture);
            }
        }
        
        internal static string Hint_EnablePageNumber {
            get {
                return ResourceManager.GetString("Hint_EnablePageNumber", resourceCulture);
            }
        }
        
        internal static string Hint_EnableTableLayout {
            get {
                return ResourceManager.GetString("Hint_EnableTableLayout", resourceCulture);
            }
        }
        
        internal static string Hint_EncodingType {
            get {
                return ResourceManager.GetString("Hint_EncodingType", resourceCulture);
            }
        }
        
        internal static string Hint_ExceltoPdfBottomMargin {
            get {
                return ResourceManager.GetString("Hint_ExceltoPdfBottomMargin", resourceCulture);
            }
        }
        
        internal static string Hint_ExceltoPdfEnableMargin {
            get {
                return ResourceManager.GetString("Hint_ExceltoPdfEnableMargin", resourceCulture);
            }
        }
        
        internal static string Hint_ExceltoPdfLeftMargin {
            get {
                return ResourceManager.GetString("Hint_ExceltoPdfLeftMargin", resourceCulture);
            }
        }
        
        internal static string Hint_ExceltoPdfRightMargin {
            get {
                return ResourceManager.GetString("Hint_ExceltoPdfRightMargin", resourceCulture);
            }
        }
        
        internal static string Hint_ExceltoPdfTopMargin {
            get {
                return ResourceManager.GetString("Hint_ExceltoPdfTopMargin", resourceCulture);
            }
        }
        
        internal static string Hint_ExtractHiddenText {
            get {
                return ResourceManager.GetString("Hint_ExtractHiddenText", resourceCulture);
            }
        }
        
        internal static string Hint_FallBackToPDF {
            get {
                return ResourceManager.GetString("Hint_FallBackToPDF", resourceCulture);
            }
        }
        
        internal static string Hint_FillHoles {
            get {
                return ResourceManager.GetString("Hint_FillHoles", resourceCulture);
            }
        }
        
        internal static string Hint_FilterAlg {
            get {
                return ResourceManager.GetString("Hint_FilterAlg", resourceCulture);
            }
        }
        
        internal static string Hint_FilterEnable {
            get {
                return ResourceManager.GetString("Hint_FilterEnable", resourceCulture);
            }
        }
        
        internal static string Hint_FitAllColumnsToOnePage {
            get {
                return ResourceManager.GetString("Hint_FitAllColumnsToOnePage", resourceCulture);
            }
        }
        
        internal static string Hint_FitTableWidthToPage {
            get {
                return ResourceManager.GetString("Hint_FitTableWidthToPage", resourceCulture);
            }
        }
        
        internal static string Hint_GrayBrightness {
            get {
                return ResourceManager.GetString("Hint_GrayBrightness", resourceCulture);
            }
        }
        
        internal static string Hint_GrayContrast {
            get {
                return ResourceManager.GetString("Hint_GrayContrast", resourceCulture);
            }
        }
        
        internal static string Hint_GrayGamma {
            get {
                return ResourceManager.GetString("Hint_GrayGamma", resourceCulture);
            }
        }
        
        internal static string Hint_grpFaxAuth {
            get {
                return ResourceManager.GetString("Hint_grpFaxAuth", resourceCulture);
            }
        }
        
        internal static string Hint_grpFileImportDetectionMode {
            get {
                return ResourceManager.GetString("Hint_grpFileImportDetectionMode", resourceCulture);
            }
        }
        
        internal static string Hint_grpFileImportMode {
            get {
                return ResourceManager.GetString("Hint_grpFileImportMode", resourceCulture);
            }
        }
        
        internal static string Hint_grpManageAuthServers {
            get {
                return ResourceManager.GetString("Hint_grpManageAuthServers", resourceCulture);
            }
        }
        
        internal static string Hint_grpManageAuthServersEndPointURLs {
            get {
                return ResourceManager.GetString("Hint_grpManageAuthServersEndPointURLs", resourceCulture);
            }
        }
        
        internal static string Hint_grpManageAuthServersProtocolScopes {
            get {
                return ResourceManager.GetString("Hint_grpManageAuthServersProtocolScopes", resourceCulture);
            }
        }
        
        internal static string Hint_grpOAuthLoginConfigureProxySettings {
            get {
                return ResourceManager.GetString("Hint_grpOAuthLoginConfigureProxySettings", resourceCulture);
            }
        }
        
        internal static string Hint_grpOAuthLoginPreConfiguredValues {
            get {
                return ResourceManager.GetString("Hint_grpOAuthLoginPreConfiguredValues", resourceCulture);
            }
        }
        
        internal static string Hint_grpWinAuth {
            get {
                return ResourceManager.GetString("Hint_grpWinAuth", resourceCulture);
            }
        }
        
        internal static string Hint_grpXmlMapping {
            get {
                return ResourceManager.GetString("Hint_grpXmlMapping", resourceCulture);
            }
        }
        
        internal static string Hint_HtmltoPdfBottomMargin {
            get {
                return ResourceManager.GetString("Hint_HtmltoPdfBottomMargin", resourceCulture);
            }
        }
        
        internal static string Hint_HtmltoPdfEnableMargin {
            get {
                return ResourceManager.GetString("Hint_HtmltoPdfEnableMargin", resourceCulture);
            }
        }
        
        internal static string Hint_HtmltoPdfLeftMargin {
            get {
                return ResourceManager.GetString("Hint_HtmltoPdfLeftMargin", resourceCulture);
            }
        }
        
        internal static string Hint_HtmltoPdfRightMargin {
            get {
                return ResourceManager.GetString("Hint_HtmltoPdfRightMargin", resourceCulture);
            }
        }
        
        internal static string Hint_HtmltoPdfTopMargin {
            get {
                return ResourceManager.GetString("Hint_HtmltoPdfTopMargin", resourceCulture);
            }
        }
        
        internal static string Hint_IgnoreHoles {
            get {
                return ResourceManager.GetString("Hint_IgnoreHoles", resourceCulture);
            }
        }
        
        internal static string Hint_IgnorePictures {
            get {
                return ResourceManager.GetString("Hint_IgnorePictures", resourceCulture);
            }
        }
        
        internal static string Hint_ImageQuality {
            get {
                return ResourceManager.GetString("Hint_ImageQuality", resourceCulture);
            }
        }
        
        internal static string Hint_ImportMessage {
            get {
                return ResourceManager.GetString("Hint_ImportMessage", resourceCulture);
            }
        }
        
        internal static string Hint_IncludeSheetName {
            get {
                return ResourceManager.GetString("Hint_IncludeSheetName", resourceCulture);
            }
        }
        
        internal static string Hint_InputPDFhasAttachments {
            get {
                return ResourceManager.GetString("Hint_InputPDFhasAttachments", resourceCulture);
            }
        }
        
        internal static string Hint_InputPDFhasUnknownFonts {
            get {
                return ResourceManager.GetString("Hint_InputPDFhasUnknownFonts", resourceCulture);
            }
        }
        
        internal static string Hint_InputPDFisaValidPDFA {
            get {
                return ResourceManager.GetString("Hint_InputPDFisaValidPDFA", resourceCulture);
            }
        }
        
        internal static string Hint_InputPDFisSigned {
            get {
                return ResourceManager.GetString("Hint_InputPDFisSigned", resourceCulture);
            }
        }
        
        internal static string Hint_IntelligentContrastPerf {
            get {
                return ResourceManager.GetString("Hint_IntelligentContrastPerf", resourceCulture);
            }
        }
        
        internal static string Hint_ItalicizeHiddenText {
            get {
                return ResourceManager.GetString("Hint_ItalicizeHiddenText", resourceCulture);
            }
        }
        
        internal static string Hint_lbFolderFieldVars {
            get {
                return ResourceManager.GetString("Hint_lbFolderFieldVars", resourceCulture);
            }
        }
        
        internal static string Hint_lbMessageFields {
            get {
                return ResourceManager.GetString("Hint_lbMessageFields", resourceCulture);
            }
        }
        
        internal static string Hint_LeftMargin {
            get {
                return ResourceManager.GetString("Hint_LeftMargin", resourceCulture);
            }
        }
        
        internal static string Hint_LoadExternalResources {
            get {
                return ResourceManager.GetString("Hint_LoadExternalResources", resourceCulture);
            }
        }
        
        internal static string Hint_MakeHiddenTextBold {
            get {
                return ResourceManager.GetString("Hint_MakeHiddenTextBold", resourceCulture);
            }
        }
        
        internal static string Hint_MhttoPdfBottomMargin {
            get {
                return ResourceManager.GetString("Hint_MhttoPdfBottomMargin", resourceCulture);
            }
        }
        
        internal static string Hint_MhttoPdfEnableMargin {
            get {
                return ResourceManager.GetString("Hint_MhttoPdfEnableMargin", resourceCulture);
            }
        }
        
        internal static string Hint_MhttoPdfLeftMargin {
            get {
                return ResourceManager.GetString("Hint_MhttoPdfLeftMargin", resourceCulture);
            }
        }
        
        internal static string Hint_MhttoPdfRightMargin {
            get {
                return ResourceManager.GetString("Hint_MhttoPdfRightMargin", resourceCulture);
            }
        }
        
        internal static string Hint_MhttopdfTopMargin {
            get {
                return ResourceManager.GetString("Hint_MhttopdfTopMargin", resourceCulture);
            }
        }
        
        internal static string Hint_navbarGroupConfigMainExConnections {
            get {
                return ResourceManager.GetString("Hint_navbarGroupConfigMainExConnections", resourceCulture);
            }
        }
        
        internal static string Hint_navbarGroupConfigMainExDestinations {
            get {
                return ResourceManager.GetString("Hint_navbarGroupConfigMainExDestinations", resourceCulture);
            }
        }
        
        internal static string Hint_navBarGroupView {
            get {
                return ResourceManager.GetString("Hint_navBarGroupView", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemDeleteProfile {
            get {
                return ResourceManager.GetString("Hint_navBarItemDeleteProfile", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemEmailError {
            get {
                return ResourceManager.GetString("Hint_navBarItemEmailError", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemEmailPartial {
            get {
                return ResourceManager.GetString("Hint_navBarItemEmailPartial", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemEmailSuccess {
            get {
                return ResourceManager.GetString("Hint_navBarItemEmailSuccess", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemExit {
            get {
                return ResourceManager.GetString("Hint_navBarItemExit", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemFolderError {
            get {
                return ResourceManager.GetString("Hint_navBarItemFolderError", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemFolderParial {
            get {
                return ResourceManager.GetString("Hint_navBarItemFolderParial", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemFolderSuccess {
            get {
                return ResourceManager.GetString("Hint_navBarItemFolderSuccess", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemFullPage {
            get {
                return ResourceManager.GetString("Hint_navBarItemFullPage", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemLoadFromProfile {
            get {
                return ResourceManager.GetString("Hint_navBarItemLoadFromProfile", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemOpen {
            get {
                return ResourceManager.GetString("Hint_navBarItemOpen", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemPageNext {
            get {
                return ResourceManager.GetString("Hint_navBarItemPageNext", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemPageOriginal {
            get {
                return ResourceManager.GetString("Hint_navBarItemPageOriginal", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemPagePrev {
            get {
                return ResourceManager.GetString("Hint_navBarItemPagePrev", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemReload {
            get {
                return ResourceManager.GetString("Hint_navBarItemReload", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemSave {
            get {
                return ResourceManager.GetString("Hint_navBarItemSave", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemSaveToProfile {
            get {
                return ResourceManager.GetString("Hint_navBarItemSaveToProfile", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemTestSettings {
            get {
                return ResourceManager.GetString("Hint_navBarItemTestSettings", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemZoomHeight {
            get {
                return ResourceManager.GetString("Hint_navBarItemZoomHeight", resourceCulture);
            }
        }
        
        internal static string Hint_navBarItemZoomWidth {
            get {
                return ResourceManager.GetString("Hint_navBarItemZoomWidth", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExAbout {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExAbout", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExConnectionAdd {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExConnectionAdd", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExConnectionEdit {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExConnectionEdit", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExConnectionRemove {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExConnectionRemove", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestimappingAdd {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestimappingAdd", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestimappingDown {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestimappingDown", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestimappingEdit {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestimappingEdit", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestimappingRemove {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestimappingRemove", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestimappingUp {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestimappingUp", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestinationAdd {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestinationAdd", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestinationEdit {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestinationEdit", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDestinationRemove {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDestinationRemove", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExDone {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExDone", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExEDISchemaAdd {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExEDISchemaAdd", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExEDISchemaEditData {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExEDISchemaEditData", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExEDISchemaRemove {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExEDISchemaRemove", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExGeneralSettings {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExGeneralSettings", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExHelp {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExHelp", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExService {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExService", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExXmlSchemaAdd {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExXmlSchemaAdd", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExXmlSchemaEditData {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExXmlSchemaEditData", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigMainExXmlSchemaRemove {
            get {
                return ResourceManager.GetString("Hint_nbItConfigMainExXmlSchemaRemove", resourceCulture);
            }
        }
        
        internal static string Hint_nbItConfigWebservices {
            get {
                return ResourceManager.GetString("Hint_nbItConfigWebservices", resourceCulture);
            }
        }
        
        internal static string Hint_NewFileFormat {
            get {
                return ResourceManager.GetString("Hint_NewFileFormat", resourceCulture);
            }
        }
        
        internal static string Hint_numBatchSize {
            get {
                return ResourceManager.GetString("Hint_numBatchSize", resourceCulture);
            }
        }
        
        internal static string Hint_numBatchTimeout {
            get {
                return ResourceManager.GetString("Hint_numBatchTimeout", resourceCulture);
            }
        }
        
        internal static string Hint_numCacheImport {
            get {
                return ResourceManager.GetString("Hint_numCacheImport", resourceCulture);
            }
        }
        
        internal static string Hint_numericMaxsubfolderlevel {
            get {
                return ResourceManager.GetString("Hint_numericMaxsubfolderlevel", resourceCulture);
            }
        }
        
        internal static string Hint_numFolderImportWaitSeconds {
            get {
                return ResourceManager.GetString("Hint_numFolderImportWaitSeconds", resourceCulture);
            }
        }
        
        internal static string Hint_numInstanceCount {
            get {
                return ResourceManager.GetString("Hint_numInstanceCount", resourceCulture);
            }
        }
        
        internal static string Hint_numPollCyle {
            get {
                return ResourceManager.GetString("Hint_numPollCyle", resourceCulture);
            }
        }
        
        internal static string Hint_numPollCyleFax {
            get {
                return ResourceManager.GetString("Hint_numPollCyleFax", resourceCulture);
            }
        }
        
        internal static string Hint_numPollCyleFolder {
            get {
                return ResourceManager.GetString("Hint_numPollCyleFolder", resourceCulture);
            }
        }
        
        internal static string Hint_numPollingInterval {
            get {
                return ResourceManager.GetString("Hint_numPollingInterval", resourceCulture);
            }
        }
        
        internal static string Hint_numPriority {
            get {
                return ResourceManager.GetString("Hint_numPriority", resourceCulture);
            }
        }
        
        internal static string Hint_OriginalDocumentFolder {
            get {
                return ResourceManager.GetString("Hint_OriginalDocumentFolder", resourceCulture);
            }
        }
        
        internal static string Hint_OriginalImageUrls {
            get {
                return ResourceManager.GetString("Hint_OriginalImageUrls", resourceCulture);
            }
        }
        
        internal static string Hint_PaperOrientation {
            get {
                return ResourceManager.GetString("Hint_PaperOrientation", resourceCulture);
            }
        }
        
        internal static string Hint_PaperSize {
            get {
                return ResourceManager.GetString("Hint_PaperSize", resourceCulture);
            }
        }
        
        internal static string Hint_PgNmDistFromHeader {
            get {
                return ResourceManager.GetString("Hint_PgNmDistFromHeader", resourceCulture);
            }
        }
        
        internal static string Hint_PreserveOriginalDate {
            get {
                return ResourceManager.GetString("Hint_PreserveOriginalDate", resourceCulture);
            }
        }
        
        internal static string Hint_PrintArea {
            get {
                return ResourceManager.GetString("Hint_PrintArea", resourceCulture);
            }
        }
        
        internal static string Hint_ProcessHTMLTable {
            get {
                return ResourceManager.GetString("Hint_ProcessHTMLTable", resourceCulture);
            }
        }
        
        internal static string Hint_rbtnFolderImportAutomatic {
            get {
                return ResourceManager.GetString("Hint_rbtnFolderImportAutomatic", resourceCulture);
            }
        }
        
        internal static string Hint_rbtnFolderImportCustom {
            get {
                return ResourceManager.GetString("Hint_rbtnFolderImportCustom", resourceCulture);
            }
        }
        
        internal static string Hint_rbtnFolderImportDeleteTrigger {
            get {
                return ResourceManager.GetString("Hint_rbtnFolderImportDeleteTrigger", resourceCulture);
            }
        }
        
        internal static string Hint_rbtnFolderImportRenameTrigger {
            get {
                return ResourceManager.GetString("Hint_rbtnFolderImportRenameTrigger", resourceCulture);
            }
        }
        
        internal static string Hint_rbtnFolderImportTriggerFile {
            get {
                return ResourceManager.GetString("Hint_rbtnFolderImportTriggerFile", resourceCulture);
            }
        }
        
        internal static string Hint_rbtnFolderImportWait {
            get {
                return ResourceManager.GetString("Hint_rbtnFolderImportWait", resourceCulture);
            }
        }
        
        internal static string Hint_rbTriggerMode1 {
            get {
                return ResourceManager.GetString("Hint_rbTriggerMode1", resourceCulture);
            }
        }
    }
}
