namespace Galtarix.PRINOLOR.ImportConnector.Config.Properties {
    internal partial class Resources {
        
        internal static string lblDestinationDestMappings {
            get {
                return ResourceManager.GetString("lblDestinationDestMappings", resourceCulture);
            }
        }
        
        internal static string lblDestinationName {
            get {
                return ResourceManager.GetString("lblDestinationName", resourceCulture);
            }
        }
        
        internal static string lblDocClass {
            get {
                return ResourceManager.GetString("lblDocClass", resourceCulture);
            }
        }
        
        internal static string lblDocPerAttachment {
            get {
                return ResourceManager.GetString("lblDocPerAttachment", resourceCulture);
            }
        }
        
        internal static string lblDocumentScriptPath {
            get {
                return ResourceManager.GetString("lblDocumentScriptPath", resourceCulture);
            }
        }
        
        internal static string lblEmailFields {
            get {
                return ResourceManager.GetString("lblEmailFields", resourceCulture);
            }
        }
        
        internal static string lblEmailFieldsDescription {
            get {
                return ResourceManager.GetString("lblEmailFieldsDescription", resourceCulture);
            }
        }
        
        internal static string lblEmpyBatchOnError {
            get {
                return ResourceManager.GetString("lblEmpyBatchOnError", resourceCulture);
            }
        }
        
        internal static string lblEnableEdiToXml {
            get {
                return ResourceManager.GetString("lblEnableEdiToXml", resourceCulture);
            }
        }
        
        internal static string lblEnableOAuth2 {
            get {
                return ResourceManager.GetString("lblEnableOAuth2", resourceCulture);
            }
        }
        
        internal static string lblEnablePortfolioPDF {
            get {
                return ResourceManager.GetString("lblEnablePortfolioPDF", resourceCulture);
            }
        }
        
        internal static string lblEwsUrl {
            get {
                return ResourceManager.GetString("lblEwsUrl", resourceCulture);
            }
        }
        
        internal static string lblExtractNestedEmlMsg {
            get {
                return ResourceManager.GetString("lblExtractNestedEmlMsg", resourceCulture);
            }
        }
        
        internal static string lblFaxImportGroup {
            get {
                return ResourceManager.GetString("lblFaxImportGroup", resourceCulture);
            }
        }
        
        internal static string lblFaxServerType {
            get {
                return ResourceManager.GetString("lblFaxServerType", resourceCulture);
            }
        }
        
        internal static string lblFolderClass {
            get {
                return ResourceManager.GetString("lblFolderClass", resourceCulture);
            }
        }
        
        internal static string lblFolderFieldsDescription {
            get {
                return ResourceManager.GetString("lblFolderFieldsDescription", resourceCulture);
            }
        }
        
        internal static string lblFolderImportDisplayName {
            get {
                return ResourceManager.GetString("lblFolderImportDisplayName", resourceCulture);
            }
        }
        
        internal static string lblFolderImportFileExtensionMask {
            get {
                return ResourceManager.GetString("lblFolderImportFileExtensionMask", resourceCulture);
            }
        }
        
        internal static string lblFolderImportMPTiff {
            get {
                return ResourceManager.GetString("lblFolderImportMPTiff", resourceCulture);
            }
        }
        
        internal static string lblFolderImportPassword {
            get {
                return ResourceManager.GetString("lblFolderImportPassword", resourceCulture);
            }
        }
        
        internal static string lblFolderImportProcessSubfolders {
            get {
                return ResourceManager.GetString("lblFolderImportProcessSubfolders", resourceCulture);
            }
        }
        
        internal static string lblFolderImportUser {
            get {
                return ResourceManager.GetString("lblFolderImportUser", resourceCulture);
            }
        }
        
        internal static string lblFolderImportWaitSeconds {
            get {
                return ResourceManager.GetString("lblFolderImportWaitSeconds", resourceCulture);
            }
        }
        
        internal static string lblFolderImportWatchedFolder {
            get {
                return ResourceManager.GetString("lblFolderImportWatchedFolder", resourceCulture);
            }
        }
        
        internal static string lblFolderLocation {
            get {
                return ResourceManager.GetString("lblFolderLocation", resourceCulture);
            }
        }
        
        internal static string lblFormat {
            get {
                return ResourceManager.GetString("lblFormat", resourceCulture);
            }
        }
        
        internal static string lblFormType {
            get {
                return ResourceManager.GetString("lblFormType", resourceCulture);
            }
        }
        
        internal static string lblHandleMessageOnMissingField {
            get {
                return ResourceManager.GetString("lblHandleMessageOnMissingField", resourceCulture);
            }
        }
        
        internal static string lblHandleMessagesWithReceptionError1 {
            get {
                return ResourceManager.GetString("lblHandleMessagesWithReceptionError1", resourceCulture);
            }
        }
        
        internal static string lblImageFormat {
            get {
                return ResourceManager.GetString("lblImageFormat", resourceCulture);
            }
        }
        
        internal static string lblImageQuality {
            get {
                return ResourceManager.GetString("lblImageQuality", resourceCulture);
            }
        }
        
        internal static string lblImapMode {
            get {
                return ResourceManager.GetString("lblImapMode", resourceCulture);
            }
        }
        
        internal static string lblImpersoantion {
            get {
                return ResourceManager.GetString("lblImpersoantion", resourceCulture);
            }
        }
        
        internal static string lblImportContent {
            get {
                return ResourceManager.GetString("lblImportContent", resourceCulture);
            }
        }
        
        internal static string lblImportExceptionPage {
            get {
                return ResourceManager.GetString("lblImportExceptionPage", resourceCulture);
            }
        }
        
        internal static string lblIncludeMessageHeader {
            get {
                return ResourceManager.GetString("lblIncludeMessageHeader", resourceCulture);
            }
        }
        
        internal static string lblIncludeOriginalContent {
            get {
                return ResourceManager.GetString("lblIncludeOriginalContent", resourceCulture);
            }
        }
        
        internal static string lblIncludeOriginalContentEml {
            get {
                return ResourceManager.GetString("lblIncludeOriginalContentEml", resourceCulture);
            }
        }
        
        internal static string lblIncludeOriginalContentMSG {
            get {
                return ResourceManager.GetString("lblIncludeOriginalContentMSG", resourceCulture);
            }
        }
        
        internal static string lblIncludeWatched {
            get {
                return ResourceManager.GetString("lblIncludeWatched", resourceCulture);
            }
        }
        
        internal static string lblInstanceCount {
            get {
                return ResourceManager.GetString("lblInstanceCount", resourceCulture);
            }
        }
        
        internal static string lblInstanceCount_KCC {
            get {
                return ResourceManager.GetString("lblInstanceCount_KCC", resourceCulture);
            }
        }
        
        internal static string lblKCPoolSize {
            get {
                return ResourceManager.GetString("lblKCPoolSize", resourceCulture);
            }
        }
        
        internal static string lblKeepMessageUnconfirmed {
            get {
                return ResourceManager.GetString("lblKeepMessageUnconfirmed", resourceCulture);
            }
        }
        
        internal static string lblKFXConverter {
            get {
                return ResourceManager.GetString("lblKFXConverter", resourceCulture);
            }
        }
        
        internal static string lblLanguageMain {
            get {
                return ResourceManager.GetString("lblLanguageMain", resourceCulture);
            }
        }
        
        internal static string lblLeaveMessagesUnread {
            get {
                return ResourceManager.GetString("lblLeaveMessagesUnread", resourceCulture);
            }
        }
        
        internal static string lblLogLevel {
            get {
                return ResourceManager.GetString("lblLogLevel", resourceCulture);
            }
        }
        
        internal static string lblLogPath {
            get {
                return ResourceManager.GetString("lblLogPath", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersAuthCodeURL {
            get {
                return ResourceManager.GetString("lblManageAuthServersAuthCodeURL", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersIMAPScopes {
            get {
                return ResourceManager.GetString("lblManageAuthServersIMAPScopes", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersMSGraphScopes {
            get {
                return ResourceManager.GetString("lblManageAuthServersMSGraphScopes", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersPOP3Scopes {
            get {
                return ResourceManager.GetString("lblManageAuthServersPOP3Scopes", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersServerName {
            get {
                return ResourceManager.GetString("lblManageAuthServersServerName", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersSMTPScopes {
            get {
                return ResourceManager.GetString("lblManageAuthServersSMTPScopes", resourceCulture);
            }
        }
        
        internal static string lblManageAuthServersTokenURL {
            get {
                return ResourceManager.GetString("lblManageAuthServersTokenURL", resourceCulture);
            }
        }
        
        internal static string lblMaxsubfolderlevel {
            get {
                return ResourceManager.GetString("lblMaxsubfolderlevel", resourceCulture);
            }
        }
        
        internal static string lblMessageFields {
            get {
                return ResourceManager.GetString("lblMessageFields", resourceCulture);
            }
        }
        
        internal static string lblMsgText {
            get {
                return ResourceManager.GetString("lblMsgText", resourceCulture);
            }
        }
        
        internal static string lblNormalizePDF {
            get {
                return ResourceManager.GetString("lblNormalizePDF", resourceCulture);
            }
        }
        
        internal static string lblOAuthAuthCodeResult {
            get {
                return ResourceManager.GetString("lblOAuthAuthCodeResult", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginAuthCodeUrl {
            get {
                return ResourceManager.GetString("lblOAuthLoginAuthCodeUrl", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginAuthServer {
            get {
                return ResourceManager.GetString("lblOAuthLoginAuthServer", resourceCulture);
            }
        }

        internal static string lblOAuthLoginClientId {
            get {
                return ResourceManager.GetString("lblOAuthLoginClientId", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginClientSecret {
            get {
                return ResourceManager.GetString("lblOAuthLoginClientSecret", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginConfiguredProtocol {
            get {
                return ResourceManager.GetString("lblOAuthLoginConfiguredProtocol", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginConfiguredUserName {
            get {
                return ResourceManager.GetString("lblOAuthLoginConfiguredUserName", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginGrantType {
            get {
                return ResourceManager.GetString("lblOAuthLoginGrantType", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginProxyPassword {
            get {
                return ResourceManager.GetString("lblOAuthLoginProxyPassword", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginProxyServerAddress {
            get {
                return ResourceManager.GetString("lblOAuthLoginProxyServerAddress", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginProxyUsername {
            get {
                return ResourceManager.GetString("lblOAuthLoginProxyUsername", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginRedirectUri {
            get {
                return ResourceManager.GetString("lblOAuthLoginRedirectUri", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginScopes {
            get {
                return ResourceManager.GetString("lblOAuthLoginScopes", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginTenantId {
            get {
                return ResourceManager.GetString("lblOAuthLoginTenantId", resourceCulture);
            }
        }
        
        internal static string lblOAuthLoginTokenUrl {
            get {
                return ResourceManager.GetString("lblOAuthLoginTokenUrl", resourceCulture);
            }
        }
        
        internal static string lblOperatingTimeConnection {
            get {
                return ResourceManager.GetString("lblOperatingTimeConnection", resourceCulture);
            }
        }
        
        internal static string lblOriginalQuality {
            get {
                return ResourceManager.GetString("lblOriginalQuality", resourceCulture);
            }
        }
        
        internal static string lblOriginalsOption {
            get {
                return ResourceManager.GetString("lblOriginalsOption", resourceCulture);
            }
        }
        
        internal static string lblOriginator {
            get {
                return ResourceManager.GetString("lblOriginator", resourceCulture);
            }
        }
        
        internal static string lblOriginatorFilter {
            get {
                return ResourceManager.GetString("lblOriginatorFilter", resourceCulture);
            }
        }
        
        internal static string lblPasswordKC {
            get {
                return ResourceManager.GetString("lblPasswordKC", resourceCulture);
            }
        }
        
        internal static string lblPasswordProcess {
            get {
                return ResourceManager.GetString("lblPasswordProcess", resourceCulture);
            }
        }
        
        internal static string lblPDFANorm {
            get {
                return ResourceManager.GetString("lblPDFANorm", resourceCulture);
            }
        }
        
        internal static string lblPollCycle {
            get {
                return ResourceManager.GetString("lblPollCycle", resourceCulture);
            }
        }
        
        internal static string lblPollingIntervalConnection {
            get {
                return ResourceManager.GetString("lblPollingIntervalConnection", resourceCulture);
            }
        }
        
        internal static string lblPollingIntervalUnitConnection {
            get {
                return ResourceManager.GetString("lblPollingIntervalUnitConnection", resourceCulture);
            }
        }
        
        internal static string lblPollMailBox {
            get {
                return ResourceManager.GetString("lblPollMailBox", resourceCulture);
            }
        }
        
        internal static string lblPollSubFolders {
            get {
                return ResourceManager.GetString("lblPollSubFolders", resourceCulture);
            }
        }
        
        internal static string lblPop3DisplayName {
            get {
                return ResourceManager.GetString("lblPop3DisplayName", resourceCulture);
            }
        }
        
        internal static string lblPop3Host {
            get {
                return ResourceManager.GetString("lblPop3Host", resourceCulture);
            }
        }
        
        internal static string lblPop3KeepMsg {
            get {
                return ResourceManager.GetString("lblPop3KeepMsg", resourceCulture);
            }
        }
        
        internal static string lblPop3Password {
            get {
                return ResourceManager.GetString("lblPop3Password", resourceCulture);
            }
        }
        
        internal static string lblPop3Port {
            get {
                return ResourceManager.GetString("lblPop3Port", resourceCulture);
            }
        }
        
        internal static string lblPop3ProcessFolder {
            get {
                return ResourceManager.GetString("lblPop3ProcessFolder", resourceCulture);
            }
        }
        
        internal static string lblPop3Protocol {
            get {
                return ResourceManager.GetString("lblPop3Protocol", resourceCulture);
            }
        }
        
        internal static string lblPop3SSL {
            get {
                return ResourceManager.GetString("lblPop3SSL", resourceCulture);
            }
        }
        
        internal static string lblPop3UserName {
            get {
                return ResourceManager.GetString("lblPop3UserName", resourceCulture);
            }
        }
        
        internal static string lblQueues {
            get {
                return ResourceManager.GetString("lblQueues", resourceCulture);
            }
        }
        
        internal static string lblRecipientFilter {
            get {
                return ResourceManager.GetString("lblRecipientFilter", resourceCulture);
            }
        }
        
        internal static string lblRejectOnDocConvError {
            get {
                return ResourceManager.GetString("lblRejectOnDocConvError", resourceCulture);
            }
        }
        
        internal static string lblRender {
            get {
                return ResourceManager.GetString("lblRender", resourceCulture);
            }
        }
        
        internal static string lblReroutingScriptPath {
            get {
                return ResourceManager.GetString("lblReroutingScriptPath", resourceCulture);
            }
        }
        
        internal static string lblScaleTo {
            get {
                return ResourceManager.GetString("lblScaleTo", resourceCulture);
            }
        }
        
        internal static string lblScaleToMax {
            get {
                return ResourceManager.GetString("lblScaleToMax", resourceCulture);
            }
        }
        
        internal static string lblScaleToMin {
            get {
                return ResourceManager.GetString("lblScaleToMin", resourceCulture);
            }
        }
        
        internal static string lblSend2QC {
            get {
                return ResourceManager.GetString("lblSend2QC", resourceCulture);
            }
        }
        
        internal static string lblServiceFilterDestMappings {
            get {
                return ResourceManager.GetString("lblServiceFilterDestMappings", resourceCulture);
            }
        }
        
        internal static string lblSkipConverting_FileType {
            get {
                return ResourceManager.GetString("lblSkipConverting_FileType", resourceCulture);
            }
        }
        
        internal static string lblSkipConverting_Size {
            get {
                return ResourceManager.GetString("lblSkipConverting_Size", resourceCulture);
            }
        }
        
        internal static string lblSkipImporting_FileType {
            get {
                return ResourceManager.GetString("lblSkipImporting_FileType", resourceCulture);
            }
        }
        
        internal static string lblSkipImporting_Size {
            get {
                return ResourceManager.GetString("lblSkipImporting_Size", resourceCulture);
            }
        }
        
        internal static string lblSmtpOutboundEnableOAuth2 {
            get {
                return ResourceManager.GetString("lblSmtpOutboundEnableOAuth2", resourceCulture);
            }
        }
        
        internal static string lblSmtpOutboundHostName {
            get {
                return ResourceManager.GetString("lblSmtpOutboundHostName", resourceCulture);
            }
        }
        
        internal static string lblSmtpOutboundPassword {
            get {
                return ResourceManager.GetString("lblSmtpOutboundPassword", resourceCulture);
            }
        }
        
        internal static string lblSmtpOutboundPort {
            get {
                return ResourceManager.GetString("lblSmtpOutboundPort", resourceCulture);
            }
        }
        
        internal static string lblSmtpOutboundSSL {
            get {
                return ResourceManager.GetString("lblSmtpOutboundSSL", resourceCulture);
            }
        }
        
        internal static string lblSmtpOutboundUserName {
            get {
                return ResourceManager.GetString("lblSmtpOutboundUserName", resourceCulture);
            }
        }
        
        internal static string lblSourceName {
            get {
                return ResourceManager.GetString("lblSourceName", resourceCulture);
            }
        }
        
        internal static string lblSubFolderFilePrefix {
            get {
                return ResourceManager.GetString("lblSubFolderFilePrefix", resourceCulture);
            }
        }
        
        internal static string lblSubject {
            get {
                return ResourceManager.GetString("lblSubject", resourceCulture);
            }
        }
        
        internal static string lblSubjectFilter {
            get {
                return ResourceManager.GetString("lblSubjectFilter", resourceCulture);
            }
        }
        
        internal static string lblThumbprint {
            get {
                return ResourceManager.GetString("lblThumbprint", resourceCulture);
            }
        }
        
        internal static string lblTimeBasePRINOLOR {
            get {
                return ResourceManager.GetString("lblTimeBasePRINOLOR", resourceCulture);
            }
        }
        
        internal static string lblToTimeConnection {
            get {
                return ResourceManager.GetString("lblToTimeConnection", resourceCulture);
            }
        }
        
        internal static string lblTriggerFileMask {
            get {
                return ResourceManager.GetString("lblTriggerFileMask", resourceCulture);
            }
        }
        
        internal static string lblTwsUrlConnection {
            get {
                return ResourceManager.GetString("lblTwsUrlConnection", resourceCulture);
            }
        }
        
        internal static string lblTwsUrlConnection_KCC {
            get {
                return ResourceManager.GetString("lblTwsUrlConnection_KCC", resourceCulture);
            }
        }
        
        internal static string lblUser {
            get {
                return ResourceManager.GetString("lblUser", resourceCulture);
            }
        }
        
        internal static string lblUserExtension1 {
            get {
                return ResourceManager.GetString("lblUserExtension1", resourceCulture);
            }
        }
        
        internal static string lblUserExtension2 {
            get {
                return ResourceManager.GetString("lblUserExtension2", resourceCulture);
            }
        }
        
        internal static string lblUserIdKC {
            get {
                return ResourceManager.GetString("lblUserIdKC", resourceCulture);
            }
        }
        
        internal static string lblUseUtcTime {
            get {
                return ResourceManager.GetString("lblUseUtcTime", resourceCulture);
            }
        }
        
        internal static string lblViewMessageTimeout {
            get {
                return ResourceManager.GetString("lblViewMessageTimeout", resourceCulture);
            }
        }
        
        internal static string lblVrs {
            get {
                return ResourceManager.GetString("lblVrs", resourceCulture);
            }
        }
        
        internal static string lblVrsPdfFiles {
            get {
                return ResourceManager.GetString("lblVrsPdfFiles", resourceCulture);
            }
        }
        
        internal static string lblVRSProcessingAllImageAttachments {
            get {
                return ResourceManager.GetString("lblVRSProcessingAllImageAttachments", resourceCulture);
            }
        }
        
        internal static string lblVRSProcessingAllOriginalImages {
            get {
                return ResourceManager.GetString("lblVRSProcessingAllOriginalImages", resourceCulture);
            }
        }
        
        internal static string lblVRSProcessingNone {
            get {
                return ResourceManager.GetString("lblVRSProcessingNone", resourceCulture);
            }
        }
        
        internal static string lblWSConfigPort {
            get {
                return ResourceManager.GetString("lblWSConfigPort", resourceCulture);
            }
        }
        
        internal static string lblWSConfigThumbprint {
            get {
                return ResourceManager.GetString("lblWSConfigThumbprint", resourceCulture);
            }
        }
        
        internal static string lblXmlType {
            get {
                return ResourceManager.GetString("lblXmlType", resourceCulture);
            }
        }
        
        internal static string LvBatchFieldsColumn1Text {
            get {
                return ResourceManager.GetString("LvBatchFieldsColumn1Text", resourceCulture);
            }
        }
        
        internal static string LvBatchFieldsColumn2Text {
            get {
                return ResourceManager.GetString("LvBatchFieldsColumn2Text", resourceCulture);
            }
        }
        
        internal static string LvFolderFieldsColumn1Text {
            get {
                return ResourceManager.GetString("LvFolderFieldsColumn1Text", resourceCulture);
            }
        }
        
        internal static string LvFolderFieldsColumn2Text {
            get {
                return ResourceManager.GetString("LvFolderFieldsColumn2Text", resourceCulture);
            }
        }
        
        internal static string LvIndexFieldsColumn1Text {
            get {
                return ResourceManager.GetString("LvIndexFieldsColumn1Text", resourceCulture);
            }
        }
        
        internal static string LvIndexFieldsColumn2Text {
            get {
                return ResourceManager.GetString("LvIndexFieldsColumn2Text", resourceCulture);
            }
        }
        
        internal static string LvQueuesColumn1Text {
            get {
                return ResourceManager.GetString("LvQueuesColumn1Text", resourceCulture);
            }
        }
        
        internal static string MessageBoxNoDestinationsDefined {
            get {
                return ResourceManager.GetString("MessageBoxNoDestinationsDefined", resourceCulture);
            }
        }
        
        internal static string MessageCannotEditBuiltInXmlType {
            get {
                return ResourceManager.GetString("MessageCannotEditBuiltInXmlType", resourceCulture);
            }
        }
        
        internal static string MessageCannotRemoveBuiltInXmlType {
            get {
                return ResourceManager.GetString("MessageCannotRemoveBuiltInXmlType", resourceCulture);
            }
        }
        
        internal static string MessageCannotVerifyQueues {
            get {
                return ResourceManager.GetString("MessageCannotVerifyQueues", resourceCulture);
            }
        }
        
        internal static string MessageCheckingServiceStatus {
            get {
                return ResourceManager.GetString("MessageCheckingServiceStatus", resourceCulture);
            }
        }
        
        internal static string MessageConfirmDeleteMailbox {
            get {
                return ResourceManager.GetString("MessageConfirmDeleteMailbox", resourceCulture);
            }
        }
        
        internal static string MessageConfirmDestMapping {
            get {
                return ResourceManager.GetString("MessageConfirmDestMapping", resourceCulture);
            }
        }
        
        internal static string MessageConfirmRemoveConnection {
            get {
                return ResourceManager.GetString("MessageConfirmRemoveConnection", resourceCulture);
            }
        }
        
        internal static string MessageConfirmRemoveDestination {
            get {
                return ResourceManager.GetString("MessageConfirmRemoveDestination", resourceCulture);
            }
        }
        
        internal static string MessageConfirmRemoveQueue {
            get {
                return ResourceManager.GetString("MessageConfirmRemoveQueue", resourceCulture);
            }
        }
        
        internal static string MessageConfirmRemovingEDIType {
            get {
                return ResourceManager.GetString("MessageConfirmRemovingEDIType", resourceCulture);
            }
        }
        
        internal static string MessageConfirmRemovingXmlType {
            get {
                return ResourceManager.GetString("MessageConfirmRemovingXmlType", resourceCulture);
            }
        }
        
        internal static string MessageConfirmSaveConfiguration {
            get {
                return ResourceManager.GetString("MessageConfirmSaveConfiguration", resourceCulture);
            }
        }
        
        internal static string MessageConfirmServiceRestart {
            get {
                return ResourceManager.GetString("MessageConfirmServiceRestart", resourceCulture);
            }
        }
        
        internal static string MessageConnectionNameEmpty {
            get {
                return ResourceManager.GetString("MessageConnectionNameEmpty", resourceCulture);
            }
        }
        
        internal static string MessageDefineQueue {
            get {
                return ResourceManager.GetString("MessageDefineQueue", resourceCulture);
            }
        }
        
        internal static string MessageDestinationInUseCannotDelete {
            get {
                return ResourceManager.GetString("MessageDestinationInUseCannotDelete", resourceCulture);
            }
        }
        
        internal static string MessageDestinationNameEmpty {
            get {
                return ResourceManager.GetString("MessageDestinationNameEmpty", resourceCulture);
            }
        }
        
        internal static string MessageDestinationNameInvalid {
            get {
                return ResourceManager.GetString("MessageDestinationNameInvalid", resourceCulture);
            }
        }
        
        internal static string MessageDestinationNameTooLong {
            get {
                return ResourceManager.GetString("MessageDestinationNameTooLong", resourceCulture);
            }
        }
        
        internal static string MessageEDocumentsNotEnabled {
            get {
                return ResourceManager.GetString("MessageEDocumentsNotEnabled", resourceCulture);
            }
        }
        
        internal static string MessageEmptyDestinationMappingAddressFilter {
            get {
                return ResourceManager.GetString("MessageEmptyDestinationMappingAddressFilter", resourceCulture);
            }
        }
        
        internal static string MessageEmptyDestinationMappingDestination {
            get {
                return ResourceManager.GetString("MessageEmptyDestinationMappingDestination", resourceCulture);
            }
        }
        
        internal static string MessageEmptyDestinationMappingServiceFilter {
            get {
                return ResourceManager.GetString("MessageEmptyDestinationMappingServiceFilter", resourceCulture);
            }
        }
        
        internal static string MessageEmptyDestinationMappingSubjectFilter {
            get {
                return ResourceManager.GetString("MessageEmptyDestinationMappingSubjectFilter", resourceCulture);
            }
        }
        
        internal static string MessageEmptyKCUserName {
            get {
                return ResourceManager.GetString("MessageEmptyKCUserName", resourceCulture);
            }
        }
        
        internal static string MessageEmptyUrl {
            get {
                return ResourceManager.GetString("MessageEmptyUrl", resourceCulture);
            }
        }
        
        internal static string MessageErrorAddingXMLType {
            get {
                return ResourceManager.GetString("MessageErrorAddingXMLType", resourceCulture);
            }
        }
        
        internal static string MessageErrorConversionModeConfigInvalid {
            get {
                return ResourceManager.GetString("MessageErrorConversionModeConfigInvalid", resourceCulture);
            }
        }
        
        internal static string MessageErrorCreateFolder {
            get {
                return ResourceManager.GetString("MessageErrorCreateFolder", resourceCulture);
            }
        }
        
        internal static string MessageErrorCreatingConfiguration {
            get {
                return ResourceManager.GetString("MessageErrorCreatingConfiguration", resourceCulture);
            }
        }
        
        internal static string MessageErrorCreatingDirectory {
            get {
                return ResourceManager.GetString("MessageErrorCreatingDirectory", resourceCulture);
            }
        }
        
        internal static string MessageErrorDetails {
            get {
                return ResourceManager.GetString("MessageErrorDetails", resourceCulture);
            }
        }
        
        internal static string MessageErrorFolderImportNoExtensionForTrigger {
            get {
                return ResourceManager.GetString("MessageErrorFolderImportNoExtensionForTrigger", resourceCulture);
            }
        }
        
        internal static string MessageErrorFolderImportNoExtensionmask {
            get {
                return ResourceManager.GetString("MessageErrorFolderImportNoExtensionmask", resourceCulture);
            }
        }
        
        internal static string MessageErrorFolderImportNoPath {
            get {
                return ResourceManager.GetString("MessageErrorFolderImportNoPath", resourceCulture);
            }
        }
        
        internal static string MessageErrorInvalidLogFilePathConfiguration {
            get {
                return ResourceManager.GetString("MessageErrorInvalidLogFilePathConfiguration", resourceCulture);
            }
        }
        
        internal static string MessageErrorInvalidLogPathDrive {
            get {
                return ResourceManager.GetString("MessageErrorInvalidLogPathDrive", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingBatchClasses {
            get {
                return ResourceManager.GetString("MessageErrorLoadingBatchClasses", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingBatchFields {
            get {
                return ResourceManager.GetString("MessageErrorLoadingBatchFields", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingConfiguration {
            get {
                return ResourceManager.GetString("MessageErrorLoadingConfiguration", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingDocumentClasses {
            get {
                return ResourceManager.GetString("MessageErrorLoadingDocumentClasses", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingFolderClasses {
            get {
                return ResourceManager.GetString("MessageErrorLoadingFolderClasses", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingFolderFields {
            get {
                return ResourceManager.GetString("MessageErrorLoadingFolderFields", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingFormTypes {
            get {
                return ResourceManager.GetString("MessageErrorLoadingFormTypes", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingIndexFields {
            get {
                return ResourceManager.GetString("MessageErrorLoadingIndexFields", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingKcUsers {
            get {
                return ResourceManager.GetString("MessageErrorLoadingKcUsers", resourceCulture);
            }
        }
        
        internal static string MessageErrorLoadingXmlTypes {
            get {
                return ResourceManager.GetString("MessageErrorLoadingXmlTypes", resourceCulture);
            }
        }
        
        internal static string MessageErrorNoServerStatus {
            get {
                return ResourceManager.GetString("MessageErrorNoServerStatus", resourceCulture);
            }
        }
        
        internal static string MessageErrorPathInvalid {
            get {
                return ResourceManager.GetString("MessageErrorPathInvalid", resourceCulture);
            }
        }
        
        internal static string MessageErrorRemovingXmlTypes {
            get {
                return ResourceManager.GetString("MessageErrorRemovingXmlTypes", resourceCulture);
            }
        }
        
        internal static string MessageErrorRestartingService {
            get {
                return ResourceManager.GetString("MessageErrorRestartingService", resourceCulture);
            }
        }
        
        internal static string MessageErrorSavingConfiguration {
            get {
                return ResourceManager.GetString("MessageErrorSavingConfiguration", resourceCulture);
            }
        }
        
        internal static string MessageErrorServiceGetInfo {
            get {
                return ResourceManager.GetString("MessageErrorServiceGetInfo", resourceCulture);
            }
        }
        
        internal static string MessageErrorServiceModifyStartupType {
            get {
                return ResourceManager.GetString("MessageErrorServiceModifyStartupType", resourceCulture);
            }
        }
        
        internal static string MessageErrorStartingService {
            get {
                return ResourceManager.GetString("MessageErrorStartingService", resourceCulture);
            }
        }
        
        internal static string MessageErrorStartingService2 {
            get {
                return ResourceManager.GetString("MessageErrorStartingService2", resourceCulture);
            }
        }
        
        internal static string MessageErrorStoppingService {
            get {
                return ResourceManager.GetString("MessageErrorStoppingService", resourceCulture);
            }
        }
        
        internal static string MessageErrorSubFolderPrefixPathInvalid {
            get {
                return ResourceManager.GetString("MessageErrorSubFolderPrefixPathInvalid", resourceCulture);
            }
        }
    }
}
