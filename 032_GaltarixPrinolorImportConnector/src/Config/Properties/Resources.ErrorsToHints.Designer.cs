namespace Galtarix.PRINOLOR.ImportConnector.Config.Properties {
    internal partial class Resources {

        internal static string ErrorMessageProxyServerAddressNotInExpectedFormat {
            get {
                return ResourceManager.GetString("ErrorMessageProxyServerAddressNotInExpectedFormat", resourceCulture);
            }
        }

        internal static string ErrorMessageRedirectURIEmpty {
            get {
                return ResourceManager.GetString("ErrorMessageRedirectURIEmpty", resourceCulture);
            }
        }

        internal static string ErrorMessageRedirectUriNotInExpectedFormat {
            get {
                return ResourceManager.GetString("ErrorMessageRedirectUriNotInExpectedFormat", resourceCulture);
            }
        }

        internal static string ErrorMessageRedirectUriNotStartingWithHttpOrHttpsOrCustomScheme {
            get {
                return ResourceManager.GetString("ErrorMessageRedirectUriNotStartingWithHttpOrHttpsOrCustomScheme" +
                        "", resourceCulture);
            }
        }

        internal static string ErrorMessageScopesEmpty {
            get {
                return ResourceManager.GetString("ErrorMessageScopesEmpty", resourceCulture);
            }
        }

        internal static string ErrorMessageTenantIdEmpty {
            get {
                return ResourceManager.GetString("ErrorMessageTenantIdEmpty", resourceCulture);
            }
        }

        internal static string ErrorMessageThumbPrintEmpty {
            get {
                return ResourceManager.GetString("ErrorMessageThumbPrintEmpty", resourceCulture);
            }
        }

        internal static string ErrorMessageTokenEndpointURLInvalid {
            get {
                return ResourceManager.GetString("ErrorMessageTokenEndpointURLInvalid", resourceCulture);
            }
        }

        internal static string ErrorMessageTokenURLEmpty {
            get {
                return ResourceManager.GetString("ErrorMessageTokenURLEmpty", resourceCulture);
            }
        }

        internal static string ErrorSkipConvertingFile_Size {
            get {
                return ResourceManager.GetString("ErrorSkipConvertingFile_Size", resourceCulture);
            }
        }

        internal static string ErrorSkipImportFile_Size {
            get {
                return ResourceManager.GetString("ErrorSkipImportFile_Size", resourceCulture);
            }
        }

        internal static string ErrorUserNameInvalid {
            get {
                return ResourceManager.GetString("ErrorUserNameInvalid", resourceCulture);
            }
        }

        internal static string FolderImportDisplayNameNotUnique {
            get {
                return ResourceManager.GetString("FolderImportDisplayNameNotUnique", resourceCulture);
            }
        }

        internal static string frmConfigMainEx {
            get {
                return ResourceManager.GetString("frmConfigMainEx", resourceCulture);
            }
        }

        internal static string frmConfigMainEx_KCC {
            get {
                return ResourceManager.GetString("frmConfigMainEx_KCC", resourceCulture);
            }
        }

        internal static string frmDestMappingsTitle {
            get {
                return ResourceManager.GetString("frmDestMappingsTitle", resourceCulture);
            }
        }

        internal static string frmEditBaseImportlblDisplayName {
            get {
                return ResourceManager.GetString("frmEditBaseImportlblDisplayName", resourceCulture);
            }
        }

        internal static string frmEditBaseImportlblInfo {
            get {
                return ResourceManager.GetString("frmEditBaseImportlblInfo", resourceCulture);
            }
        }

        internal static string frmEditFaxImport {
            get {
                return ResourceManager.GetString("frmEditFaxImport", resourceCulture);
            }
        }

        internal static string frmEditOAuthAddServer {
            get {
                return ResourceManager.GetString("frmEditOAuthAddServer", resourceCulture);
            }
        }

        internal static string frmKcCredentialsTitle {
            get {
                return ResourceManager.GetString("frmKcCredentialsTitle", resourceCulture);
            }
        }

        internal static string frmLicenseCheck {
            get {
                return ResourceManager.GetString("frmLicenseCheck", resourceCulture);
            }
        }

        internal static string frmManageAuthServersTitle {
            get {
                return ResourceManager.GetString("frmManageAuthServersTitle", resourceCulture);
            }
        }

        internal static string frmOAuthLoginTitle {
            get {
                return ResourceManager.GetString("frmOAuthLoginTitle", resourceCulture);
            }
        }

        internal static string frmUserExtension {
            get {
                return ResourceManager.GetString("frmUserExtension", resourceCulture);
            }
        }

        internal static string frmVrsProfileDelete {
            get {
                return ResourceManager.GetString("frmVrsProfileDelete", resourceCulture);
            }
        }

        internal static string frmVrsProfileLoad {
            get {
                return ResourceManager.GetString("frmVrsProfileLoad", resourceCulture);
            }
        }

        internal static string frmVrsProfiles {
            get {
                return ResourceManager.GetString("frmVrsProfiles", resourceCulture);
            }
        }

        internal static string frmVrsProfilesSave {
            get {
                return ResourceManager.GetString("frmVrsProfilesSave", resourceCulture);
            }
        }

        internal static string frmWebservicesConfiguration {
            get {
                return ResourceManager.GetString("frmWebservicesConfiguration", resourceCulture);
            }
        }

        internal static string frmXmlRenderingTest {
            get {
                return ResourceManager.GetString("frmXmlRenderingTest", resourceCulture);
            }
        }

        internal static string grdFaxImportFilterCol0 {
            get {
                return ResourceManager.GetString("grdFaxImportFilterCol0", resourceCulture);
            }
        }

        internal static string grdFaxImportFilterCol1 {
            get {
                return ResourceManager.GetString("grdFaxImportFilterCol1", resourceCulture);
            }
        }

        internal static string grdPop3Col0 {
            get {
                return ResourceManager.GetString("grdPop3Col0", resourceCulture);
            }
        }

        internal static string grdPop3Col1 {
            get {
                return ResourceManager.GetString("grdPop3Col1", resourceCulture);
            }
        }

        internal static string grdPop3Col2 {
            get {
                return ResourceManager.GetString("grdPop3Col2", resourceCulture);
            }
        }

        internal static string grdPop3Col3 {
            get {
                return ResourceManager.GetString("grdPop3Col3", resourceCulture);
            }
        }

        internal static string grdPop3Col4 {
            get {
                return ResourceManager.GetString("grdPop3Col4", resourceCulture);
            }
        }

        internal static string grdPop3TypeFax {
            get {
                return ResourceManager.GetString("grdPop3TypeFax", resourceCulture);
            }
        }

        internal static string grdPop3TypeFolder {
            get {
                return ResourceManager.GetString("grdPop3TypeFolder", resourceCulture);
            }
        }

        internal static string grdPop3TypeMB {
            get {
                return ResourceManager.GetString("grdPop3TypeMB", resourceCulture);
            }
        }

        internal static string gridColumnConnectionDefaultDestination {
            get {
                return ResourceManager.GetString("gridColumnConnectionDefaultDestination", resourceCulture);
            }
        }

        internal static string gridColumnConnectionIsActive {
            get {
                return ResourceManager.GetString("gridColumnConnectionIsActive", resourceCulture);
            }
        }

        internal static string gridColumnConnectionUnbounded {
            get {
                return ResourceManager.GetString("gridColumnConnectionUnbounded", resourceCulture);
            }
        }

        internal static string gridColumnDestinationBatchClass {
            get {
                return ResourceManager.GetString("gridColumnDestinationBatchClass", resourceCulture);
            }
        }

        internal static string gridColumnDestinationDescription {
            get {
                return ResourceManager.GetString("gridColumnDestinationDescription", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingAddress {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingAddress", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingInputSourceName {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingInputSourceName", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingName {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingName", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingOriginator {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingOriginator", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingRecipientList {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingRecipientList", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingService {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingService", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingSubject {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingSubject", resourceCulture);
            }
        }

        internal static string gridColumnDestinationMappingXmlType {
            get {
                return ResourceManager.GetString("gridColumnDestinationMappingXmlType", resourceCulture);
            }
        }

        internal static string gridColumnDestinationName {
            get {
                return ResourceManager.GetString("gridColumnDestinationName", resourceCulture);
            }
        }

        internal static string gridColumnEDINamespace {
            get {
                return ResourceManager.GetString("gridColumnEDINamespace", resourceCulture);
            }
        }

        internal static string gridColumnEDIRootElement {
            get {
                return ResourceManager.GetString("gridColumnEDIRootElement", resourceCulture);
            }
        }

        internal static string gridColumnFileName {
            get {
                return ResourceManager.GetString("gridColumnFileName", resourceCulture);
            }
        }

        internal static string gridColumnNamespace {
            get {
                return ResourceManager.GetString("gridColumnNamespace", resourceCulture);
            }
        }

        internal static string gridColumnRenderingSupport {
            get {
                return ResourceManager.GetString("gridColumnRenderingSupport", resourceCulture);
            }
        }

        internal static string gridColumnRootElement {
            get {
                return ResourceManager.GetString("gridColumnRootElement", resourceCulture);
            }
        }

        internal static string gridViewFaxImport2Col0 {
            get {
                return ResourceManager.GetString("gridViewFaxImport2Col0", resourceCulture);
            }
        }

        internal static string gridViewFaxImport2Col1 {
            get {
                return ResourceManager.GetString("gridViewFaxImport2Col1", resourceCulture);
            }
        }

        internal static string grpAdvancedMessageSettings {
            get {
                return ResourceManager.GetString("grpAdvancedMessageSettings", resourceCulture);
            }
        }

        internal static string grpAuthMode {
            get {
                return ResourceManager.GetString("grpAuthMode", resourceCulture);
            }
        }

        internal static string grpBatchSettings {
            get {
                return ResourceManager.GetString("grpBatchSettings", resourceCulture);
            }
        }

        internal static string grpBx_RenderFlags {
            get {
                return ResourceManager.GetString("grpBx_RenderFlags", resourceCulture);
            }
        }

        internal static string grpBx_SmoothFlags {
            get {
                return ResourceManager.GetString("grpBx_SmoothFlags", resourceCulture);
            }
        }

        internal static string grpConnection {
            get {
                return ResourceManager.GetString("grpConnection", resourceCulture);
            }
        }

        internal static string grpDefaultDestination {
            get {
                return ResourceManager.GetString("grpDefaultDestination", resourceCulture);
            }
        }

        internal static string grpDestinationInfo {
            get {
                return ResourceManager.GetString("grpDestinationInfo", resourceCulture);
            }
        }

        internal static string grpDestMappingDestMappings {
            get {
                return ResourceManager.GetString("grpDestMappingDestMappings", resourceCulture);
            }
        }

        internal static string grpDocConvError {
            get {
                return ResourceManager.GetString("grpDocConvError", resourceCulture);
            }
        }

        internal static string grpDocConvOpt {
            get {
                return ResourceManager.GetString("grpDocConvOpt", resourceCulture);
            }
        }

        internal static string grpEDISettings {
            get {
                return ResourceManager.GetString("grpEDISettings", resourceCulture);
            }
        }

        internal static string grpErrorHandling {
            get {
                return ResourceManager.GetString("grpErrorHandling", resourceCulture);
            }
        }

        internal static string grpFaxAuth {
            get {
                return ResourceManager.GetString("grpFaxAuth", resourceCulture);
            }
        }

        internal static string grpFaxImportFilter {
            get {
                return ResourceManager.GetString("grpFaxImportFilter", resourceCulture);
            }
        }

        internal static string grpFaxServer {
            get {
                return ResourceManager.GetString("grpFaxServer", resourceCulture);
            }
        }

        internal static string grpFileFolderPrefix {
            get {
                return ResourceManager.GetString("grpFileFolderPrefix", resourceCulture);
            }
        }

        internal static string grpFileImportDetectionMode {
            get {
                return ResourceManager.GetString("grpFileImportDetectionMode", resourceCulture);
            }
        }

        internal static string grpFileImportMode {
            get {
                return ResourceManager.GetString("grpFileImportMode", resourceCulture);
            }
        }

        internal static string grpImportOpt {
            get {
                return ResourceManager.GetString("grpImportOpt", resourceCulture);
            }
        }

        internal static string grpJPGQuality_PDFtoTiffConv {
            get {
                return ResourceManager.GetString("grpJPGQuality_PDFtoTiffConv", resourceCulture);
            }
        }

        internal static string grpCalreMexSettings {
            get {
                return ResourceManager.GetString("grpCalreMexSettings", resourceCulture);
            }
        }

        internal static string grpPRINOLORQueuesConnection {
            get {
                return ResourceManager.GetString("grpPRINOLORQueuesConnection", resourceCulture);
            }
        }

        internal static string grpKfxConverter {
            get {
                return ResourceManager.GetString("grpKfxConverter", resourceCulture);
            }
        }

        internal static string grpGARDANIXInstance {
            get {
                return ResourceManager.GetString("grpGARDANIXInstance", resourceCulture);
            }
        }

        internal static string grpGARDANIXInstance_KCC {
            get {
                return ResourceManager.GetString("grpGARDANIXInstance_KCC", resourceCulture);
            }
        }

        internal static string grpLogConfiguration {
            get {
                return ResourceManager.GetString("grpLogConfiguration", resourceCulture);
            }
        }

        internal static string grpManageAuthServers {
            get {
                return ResourceManager.GetString("grpManageAuthServers", resourceCulture);
            }
        }

        internal static string grpManageAuthServersEndPointURLs {
            get {
                return ResourceManager.GetString("grpManageAuthServersEndPointURLs", resourceCulture);
            }
        }

        internal static string grpManageAuthServersProtocolScopes {
            get {
                return ResourceManager.GetString("grpManageAuthServersProtocolScopes", resourceCulture);
            }
        }

        internal static string grpMappings {
            get {
                return ResourceManager.GetString("grpMappings", resourceCulture);
            }
        }

        internal static string grpMessageContentOptions {
            get {
                return ResourceManager.GetString("grpMessageContentOptions", resourceCulture);
            }
        }

        internal static string grpMessageImportMode {
            get {
                return ResourceManager.GetString("grpMessageImportMode", resourceCulture);
            }
        }

        internal static string grpNotifError {
            get {
                return ResourceManager.GetString("grpNotifError", resourceCulture);
            }
        }

        internal static string grpNotifParital {
            get {
                return ResourceManager.GetString("grpNotifParital", resourceCulture);
            }
        }

        internal static string grpNotifSuccess {
            get {
                return ResourceManager.GetString("grpNotifSuccess", resourceCulture);
            }
        }

        internal static string grpOAuthLogin {
            get {
                return ResourceManager.GetString("grpOAuthLogin", resourceCulture);
            }
        }

        internal static string grpOAuthLoginConfigureProxySettings {
            get {
                return ResourceManager.GetString("grpOAuthLoginConfigureProxySettings", resourceCulture);
            }
        }

        internal static string grpOAuthLoginInputParams {
            get {
                return ResourceManager.GetString("grpOAuthLoginInputParams", resourceCulture);
            }
        }

        internal static string grpOAuthLoginPreConfiguredValues {
            get {
                return ResourceManager.GetString("grpOAuthLoginPreConfiguredValues", resourceCulture);
            }
        }

        internal static string grpPDFSettings {
            get {
                return ResourceManager.GetString("grpPDFSettings", resourceCulture);
            }
        }

        internal static string grpPop3Mailbox {
            get {
                return ResourceManager.GetString("grpPop3Mailbox", resourceCulture);
            }
        }

        internal static string grpPop3Mailboxes {
            get {
                return ResourceManager.GetString("grpPop3Mailboxes", resourceCulture);
            }
        }

        internal static string grpScripts {
            get {
                return ResourceManager.GetString("grpScripts", resourceCulture);
            }
        }

        internal static string grpTriggerMode {
            get {
                return ResourceManager.GetString("grpTriggerMode", resourceCulture);
            }
        }

        internal static string grpUserProfileKC {
            get {
                return ResourceManager.GetString("grpUserProfileKC", resourceCulture);
            }
        }

        internal static string grpWinAuth {
            get {
                return ResourceManager.GetString("grpWinAuth", resourceCulture);
            }
        }

        internal static string Hint_AcceptAllRevisions {
            get {
                return ResourceManager.GetString("Hint_AcceptAllRevisions", resourceCulture);
            }
        }

        internal static string Hint_AdvancedClarity {
            get {
                return ResourceManager.GetString("Hint_AdvancedClarity", resourceCulture);
            }
        }

        internal static string Hint_AdvancedClarityPerf {
            get {
                return ResourceManager.GetString("Hint_AdvancedClarityPerf", resourceCulture);
            }
        }

        internal static string Hint_ALCWebServiceTimeout {
            get {
                return ResourceManager.GetString("Hint_ALCWebServiceTimeout", resourceCulture);
            }
        }

        internal static string Hint_AllowedErrors {
            get {
                return ResourceManager.GetString("Hint_AllowedErrors", resourceCulture);
            }
        }

        internal static string Hint_AnalyzeColor {
            get {
                return ResourceManager.GetString("Hint_AnalyzeColor", resourceCulture);
            }
        }

        internal static string Hint_AutoBrightness {
            get {
                return ResourceManager.GetString("Hint_AutoBrightness", resourceCulture);
            }
        }

        internal static string Hint_AutoCrop {
            get {
                return ResourceManager.GetString("Hint_AutoCrop", resourceCulture);
            }
        }

        internal static string Hint_AutoDeskew {
            get {
                return ResourceManager.GetString("Hint_AutoDeskew", resourceCulture);
            }
        }

        internal static string Hint_AutoOrientation {
            get {
                return ResourceManager.GetString("Hint_AutoOrientation", resourceCulture);
            }
        }

        internal static string Hint_BGSmoothing {
            get {
                return ResourceManager.GetString("Hint_BGSmoothing", resourceCulture);
            }
        }

        internal static string Hint_BGSmoothingAggr {
            get {
                return ResourceManager.GetString("Hint_BGSmoothingAggr", resourceCulture);
            }
        }

        internal static string Hint_BGSmoothingColor {
            get {
                return ResourceManager.GetString("Hint_BGSmoothingColor", resourceCulture);
            }
        }

        internal static string Hint_BlackBG {
            get {
                return ResourceManager.GetString("Hint_BlackBG", resourceCulture);
            }
        }

        internal static string Hint_BlnkPgCtntSensitivity {
            get {
                return ResourceManager.GetString("Hint_BlnkPgCtntSensitivity", resourceCulture);
            }
        }

        internal static string Hint_BlnkPgDeletion {
            get {
                return ResourceManager.GetString("Hint_BlnkPgDeletion", resourceCulture);
            }
        }

        internal static string Hint_BOORTrapEnable {
            get {
                return ResourceManager.GetString("Hint_BOORTrapEnable", resourceCulture);
            }
        }

        internal static string Hint_BOORTrapThreshold {
            get {
                return ResourceManager.GetString("Hint_BOORTrapThreshold", resourceCulture);
            }
        }

        internal static string Hint_BottomMargin {
            get {
                return ResourceManager.GetString("Hint_BottomMargin", resourceCulture);
            }
        }

        internal static string Hint_btnAddOAuthServer {
            get {
                return ResourceManager.GetString("Hint_btnAddOAuthServer", resourceCulture);
            }
        }

        internal static string Hint_btnBrowse {
            get {
                return ResourceManager.GetString("Hint_btnBrowse", resourceCulture);
            }
        }

        internal static string Hint_btnCloseOAuthServer {
            get {
                return ResourceManager.GetString("Hint_btnCloseOAuthServer", resourceCulture);
            }
        }

        internal static string Hint_btnConnectionOpenMonitor {
            get {
                return ResourceManager.GetString("Hint_btnConnectionOpenMonitor", resourceCulture);
            }
        }

        internal static string Hint_btnCreateFilesForDesigner {
            get {
                return ResourceManager.GetString("Hint_btnCreateFilesForDesigner", resourceCulture);
            }
        }

        internal static string Hint_btnFaxImportAddFilter {
            get {
                return ResourceManager.GetString("Hint_btnFaxImportAddFilter", resourceCulture);
            }
        }

        internal static string Hint_btnFaxImportRemoveFilter {
            get {
                return ResourceManager.GetString("Hint_btnFaxImportRemoveFilter", resourceCulture);
            }
        }

        internal static string Hint_btnFaxImportTest {
            get {
                return ResourceManager.GetString("Hint_btnFaxImportTest", resourceCulture);
            }
        }

        internal static string Hint_btnFolderImportTest {
            get {
                return ResourceManager.GetString("Hint_btnFolderImportTest", resourceCulture);
            }
        }

        internal static string Hint_btnLoginUsingOAuth {
            get {
                return ResourceManager.GetString("Hint_btnLoginUsingOAuth", resourceCulture);
            }
        }

        internal static string Hint_btnManageAuthServersAdd {
            get {
                return ResourceManager.GetString("Hint_btnManageAuthServersAdd", resourceCulture);
            }
        }

        internal static string Hint_btnManageAuthServersCancel {
            get {
                return ResourceManager.GetString("Hint_btnManageAuthServersCancel", resourceCulture);
            }
        }

        internal static string Hint_btnManageAuthServersHelp {
            get {
                return ResourceManager.GetString("Hint_btnManageAuthServersHelp", resourceCulture);
            }
        }

        internal static string Hint_btnManageAuthServersOK {
            get {
                return ResourceManager.GetString("Hint_btnManageAuthServersOK", resourceCulture);
            }
        }

        internal static string Hint_btnManageAuthServersRemove {
            get {
                return ResourceManager.GetString("Hint_btnManageAuthServersRemove", resourceCulture);
            }
        }

        internal static string Hint_btnOAuthLoginCancel {
            get {
                return ResourceManager.GetString("Hint_btnOAuthLoginCancel", resourceCulture);
            }
        }

        internal static string Hint_btnOAuthLoginHelp {
            get {
                return ResourceManager.GetString("Hint_btnOAuthLoginHelp", resourceCulture);
            }
        }

        internal static string Hint_btnOAuthLoginLogin {
            get {
                return ResourceManager.GetString("Hint_btnOAuthLoginLogin", resourceCulture);
            }
        }

        internal static string Hint_btnOAuthLoginManageAuthServers {
            get {
                return ResourceManager.GetString("Hint_btnOAuthLoginManageAuthServers", resourceCulture);
            }
        }

        internal static string Hint_btnOAuthLoginOK {
            get {
                return ResourceManager.GetString("Hint_btnOAuthLoginOK", resourceCulture);
            }
        }

        internal static string Hint_btnPop3MBAdd {
            get {
                return ResourceManager.GetString("Hint_btnPop3MBAdd", resourceCulture);
            }
        }

        internal static string Hint_btnPop3MBDelete {
            get {
                return ResourceManager.GetString("Hint_btnPop3MBDelete", resourceCulture);
            }
        }

        internal static string Hint_btnPop3MBEdit {
            get {
                return ResourceManager.GetString("Hint_btnPop3MBEdit", resourceCulture);
            }
        }

        internal static string Hint_btnSmtpOutbound {
            get {
                return ResourceManager.GetString("Hint_btnSmtpOutbound", resourceCulture);
            }
        }

        internal static string Hint_btnSmtpOutboundClose {
            get {
                return ResourceManager.GetString("Hint_btnSmtpOutboundClose", resourceCulture);
            }
        }

        internal static string Hint_btnSmtpOutboundConfigureOAuth {
            get {
                return ResourceManager.GetString("Hint_btnSmtpOutboundConfigureOAuth", resourceCulture);
            }
        }

        internal static string Hint_btnSmtpOutboundHelp {
            get {
                return ResourceManager.GetString("Hint_btnSmtpOutboundHelp", resourceCulture);
            }
        }

        internal static string Hint_btnSmtpOutboundOK {
            get {
                return ResourceManager.GetString("Hint_btnSmtpOutboundOK", resourceCulture);
            }
        }

        internal static string Hint_btnTestArchiveFolder {
            get {
                return ResourceManager.GetString("Hint_btnTestArchiveFolder", resourceCulture);
            }
        }

        internal static string Hint_btnTestConn {
            get {
                return ResourceManager.GetString("Hint_btnTestConn", resourceCulture);
            }
        }

        internal static string Hint_btnTestKCCredentials {
            get {
                return ResourceManager.GetString("Hint_btnTestKCCredentials", resourceCulture);
            }
        }

        internal static string Hint_btnTestPop3Connection {
            get {
                return ResourceManager.GetString("Hint_btnTestPop3Connection", resourceCulture);
            }
        }

        internal static string Hint_btnTestSmtpOutboundConnection {
            get {
                return ResourceManager.GetString("Hint_btnTestSmtpOutboundConnection", resourceCulture);
            }
        }

        internal static string Hint_btnVrsSettings {
            get {
                return ResourceManager.GetString("Hint_btnVrsSettings", resourceCulture);
            }
        }

        internal static string Hint_btnXsltRenderEdit {
            get {
                return ResourceManager.GetString("Hint_btnXsltRenderEdit", resourceCulture);
            }
        }

        internal static string Hint_btnXsltRenderPreview {
            get {
                return ResourceManager.GetString("Hint_btnXsltRenderPreview", resourceCulture);
            }
        }

        internal static string Hint_BWBrightness {
            get {
                return ResourceManager.GetString("Hint_BWBrightness", resourceCulture);
            }
        }

        internal static string Hint_BWContrast {
            get {
                return ResourceManager.GetString("Hint_BWContrast", resourceCulture);
            }
        }

        internal static string Hint_cboAddServersList {
            get {
                return ResourceManager.GetString("Hint_cboAddServersList", resourceCulture);
            }
        }

        internal static string Hint_cboAuthLoginAuthServer {
            get {
                return ResourceManager.GetString("Hint_cboAuthLoginAuthServer", resourceCulture);
            }
        }

        internal static string Hint_cboBatchClass {
            get {
                return ResourceManager.GetString("Hint_cboBatchClass", resourceCulture);
            }
        }

        internal static string Hint_cboBodyWithMessageHeader {
            get {
                return ResourceManager.GetString("Hint_cboBodyWithMessageHeader", resourceCulture);
            }
        }

        internal static string Hint_cboConcatenateMultiplePDFFiles {
            get {
                return ResourceManager.GetString("Hint_cboConcatenateMultiplePDFFiles", resourceCulture);
            }
        }

        internal static string Hint_cboConnections {
            get {
                return ResourceManager.GetString("Hint_cboConnections", resourceCulture);
            }
        }

        internal static string Hint_cboConversionMode {
            get {
                return ResourceManager.GetString("Hint_cboConversionMode", resourceCulture);
            }
        }

        internal static string Hint_cboDefaultDestination {
            get {
                return ResourceManager.GetString("Hint_cboDefaultDestination", resourceCulture);
            }
        }

        internal static string Hint_cboDocClass {
            get {
                return ResourceManager.GetString("Hint_cboDocClass", resourceCulture);
            }
        }

        internal static string Hint_cboExtractNestedEmlMsg {
            get {
                return ResourceManager.GetString("Hint_cboExtractNestedEmlMsg", resourceCulture);
            }
        }

        internal static string Hint_cboFolderClass {
            get {
                return ResourceManager.GetString("Hint_cboFolderClass", resourceCulture);
            }
        }

        internal static string Hint_cboFormType {
            get {
                return ResourceManager.GetString("Hint_cboFormType", resourceCulture);
            }
        }

        internal static string Hint_cboImapMode {
            get {
                return ResourceManager.GetString("Hint_cboImapMode", resourceCulture);
            }
        }

        internal static string Hint_cboImgFormat {
            get {
                return ResourceManager.GetString("Hint_cboImgFormat", resourceCulture);
            }
        }

        internal static string Hint_cboImportContent {
            get {
                return ResourceManager.GetString("Hint_cboImportContent", resourceCulture);
            }
        }

        internal static string Hint_cboKCUserId {
            get {
                return ResourceManager.GetString("Hint_cboKCUserId", resourceCulture);
            }
        }

        internal static string Hint_cboLogLevel {
            get {
                return ResourceManager.GetString("Hint_cboLogLevel", resourceCulture);
            }
        }

        internal static string Hint_cboOAuthLoginGrantType {
            get {
                return ResourceManager.GetString("Hint_cboOAuthLoginGrantType", resourceCulture);
            }
        }

        internal static string Hint_cboOriginalsOption {
            get {
                return ResourceManager.GetString("Hint_cboOriginalsOption", resourceCulture);
            }
        }

        internal static string Hint_cboPDFANorm {
            get {
                return ResourceManager.GetString("Hint_cboPDFANorm", resourceCulture);
            }
        }

        internal static string Hint_cboPop3SSL {
            get {
                return ResourceManager.GetString("Hint_cboPop3SSL", resourceCulture);
            }
        }

        internal static string Hint_cboProtocol {
            get {
                return ResourceManager.GetString("Hint_cboProtocol", resourceCulture);
            }
        }

        internal static string Hint_cboRightFaxRestMode {
            get {
                return ResourceManager.GetString("Hint_cboRightFaxRestMode", resourceCulture);
            }
        }

        internal static string Hint_cboScaleTo {
            get {
                return ResourceManager.GetString("Hint_cboScaleTo", resourceCulture);
            }
        }

        internal static string Hint_cboScaleToMin {
            get {
                return ResourceManager.GetString("Hint_cboScaleToMin", resourceCulture);
            }
        }

        internal static string Hint_cboSmtpOutboundSSL {
            get {
                return ResourceManager.GetString("Hint_cboSmtpOutboundSSL", resourceCulture);
            }
        }

        internal static string Hint_cboType {
            get {
                return ResourceManager.GetString("Hint_cboType", resourceCulture);
            }
        }

        internal static string Hint_cboVrs {
            get {
                return ResourceManager.GetString("Hint_cboVrs", resourceCulture);
            }
        }

        internal static string Hint_cboxXmlType {
            get {
                return ResourceManager.GetString("Hint_cboxXmlType", resourceCulture);
            }
        }

        internal static string Hint_checkRecipientEnabled {
            get {
                return ResourceManager.GetString("Hint_checkRecipientEnabled", resourceCulture);
            }
        }

        internal static string Hint_chkAttachOriginalEMLMessage {
            get {
                return ResourceManager.GetString("Hint_chkAttachOriginalEMLMessage", resourceCulture);
            }
        }

        internal static string Hint_chkAttachSourceFile {
            get {
                return ResourceManager.GetString("Hint_chkAttachSourceFile", resourceCulture);
            }
        }

        internal static string Hint_chkBinary {
            get {
                return ResourceManager.GetString("Hint_chkBinary", resourceCulture);
            }
        }

        internal static string Hint_chkBoxImportTriggerFiles {
            get {
                return ResourceManager.GetString("Hint_chkBoxImportTriggerFiles", resourceCulture);
            }
        }

        internal static string Hint_chkCacheImport {
            get {
                return ResourceManager.GetString("Hint_chkCacheImport", resourceCulture);
            }
        }

        internal static string Hint_chkConvertTiff {
            get {
                return ResourceManager.GetString("Hint_chkConvertTiff", resourceCulture);
            }
        }

        internal static string Hint_chkConvertXFAFormUsingALC {
            get {
                return ResourceManager.GetString("Hint_chkConvertXFAFormUsingALC", resourceCulture);
            }
        }
    }
}
