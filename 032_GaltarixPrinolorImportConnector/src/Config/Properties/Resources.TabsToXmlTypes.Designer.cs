namespace Galtarix.PRINOLOR.ImportConnector.Config.Properties {
    using System;
    
    
    internal partial class Resources {
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced Conversions &amp; Import.
        /// </summary>
        internal static string tabAdvancedConvAndImport {
            get {
                return ResourceManager.GetString("tabAdvancedConvAndImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch Fields.
        /// </summary>
        internal static string tabBatchFields {
            get {
                return ResourceManager.GetString("tabBatchFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections.
        /// </summary>
        internal static string tabConnectionsMain {
            get {
                return ResourceManager.GetString("tabConnectionsMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Default Destination.
        /// </summary>
        internal static string tabDefaultDestination {
            get {
                return ResourceManager.GetString("tabDefaultDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destinations.
        /// </summary>
        internal static string tabDestinationsMain {
            get {
                return ResourceManager.GetString("tabDestinationsMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document Fields.
        /// </summary>
        internal static string tabDocumentFields {
            get {
                return ResourceManager.GetString("tabDocumentFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Notification.
        /// </summary>
        internal static string tabEmailNotif {
            get {
                return ResourceManager.GetString("tabEmailNotif", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email Notification (KCC).
        /// </summary>
        internal static string tabEmailNotif_KCC {
            get {
                return ResourceManager.GetString("tabEmailNotif_KCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder Fields.
        /// </summary>
        internal static string tabFolderFields {
            get {
                return ResourceManager.GetString("tabFolderFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Advanced.
        /// </summary>
        internal static string tabImportAdvanced {
            get {
                return ResourceManager.GetString("tabImportAdvanced", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mappings.
        /// </summary>
        internal static string tabImportMappings {
            get {
                return ResourceManager.GetString("tabImportMappings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string tabImportSettings {
            get {
                return ResourceManager.GetString("tabImportSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual.
        /// </summary>
        internal static string tabPageVRSManual {
            get {
                return ResourceManager.GetString("tabPageVRSManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result.
        /// </summary>
        internal static string tabPageVRSResult {
            get {
                return ResourceManager.GetString("tabPageVRSResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string tabPageVRSSettings {
            get {
                return ResourceManager.GetString("tabPageVRSSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        internal static string tabSrcConnection {
            get {
                return ResourceManager.GetString("tabSrcConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Certificate (recommended).
        /// </summary>
        internal static string Text_AuthenticationMode_Certificate {
            get {
                return ResourceManager.GetString("Text_AuthenticationMode_Certificate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client Secret.
        /// </summary>
        internal static string Text_AuthenticationMode_ClientSecret {
            get {
                return ResourceManager.GetString("Text_AuthenticationMode_ClientSecret", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Authorization Code.
        /// </summary>
        internal static string Text_AuthorizationCodeGrantName {
            get {
                return ResourceManager.GetString("Text_AuthorizationCodeGrantName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Client Credentials.
        /// </summary>
        internal static string Text_ClientCredentialsGrantName {
            get {
                return ResourceManager.GetString("Text_ClientCredentialsGrantName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resource Owner Password Credentials.
        /// </summary>
        internal static string Text_ROPCGrantName {
            get {
                return ResourceManager.GetString("Text_ROPCGrantName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tiff files (*.tif)|*.tif.
        /// </summary>
        internal static string TIFFilterDescr {
            get {
                return ResourceManager.GetString("TIFFilterDescr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax.
        /// </summary>
        internal static string toolStripMenuItemFaxServer {
            get {
                return ResourceManager.GetString("toolStripMenuItemFaxServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fax Server.
        /// </summary>
        internal static string toolStripMenuItemFaxServerToolTipText {
            get {
                return ResourceManager.GetString("toolStripMenuItemFaxServerToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FOIP.
        /// </summary>
        internal static string toolStripMenuItemFOIP {
            get {
                return ResourceManager.GetString("toolStripMenuItemFOIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to FOIP Protocol.
        /// </summary>
        internal static string toolStripMenuItemFOIPToolTipText {
            get {
                return ResourceManager.GetString("toolStripMenuItemFOIPToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        internal static string toolStripMenuItemFolder {
            get {
                return ResourceManager.GetString("toolStripMenuItemFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Folder.
        /// </summary>
        internal static string toolStripMenuItemFolderToolTipText {
            get {
                return ResourceManager.GetString("toolStripMenuItemFolderToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail.
        /// </summary>
        internal static string toolStripMenuItemMailbox {
            get {
                return ResourceManager.GetString("toolStripMenuItemMailbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to E-Mail.
        /// </summary>
        internal static string toolStripMenuItemMailboxToolTipText {
            get {
                return ResourceManager.GetString("toolStripMenuItemMailboxToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP.
        /// </summary>
        internal static string toolStripMenuItemSMTP {
            get {
                return ResourceManager.GetString("toolStripMenuItemSMTP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SMTP.
        /// </summary>
        internal static string toolStripMenuItemSMTPToolTipText {
            get {
                return ResourceManager.GetString("toolStripMenuItemSMTPToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        internal static string toolStripMenuItemStart {
            get {
                return ResourceManager.GetString("toolStripMenuItemStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stop.
        /// </summary>
        internal static string toolStripMenuItemStop {
            get {
                return ResourceManager.GetString("toolStripMenuItemStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Service.
        /// </summary>
        internal static string toolStripMenuItemWebservice {
            get {
                return ResourceManager.GetString("toolStripMenuItemWebservice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Web Service.
        /// </summary>
        internal static string toolStripMenuItemWebserviceToolTipText {
            get {
                return ResourceManager.GetString("toolStripMenuItemWebserviceToolTipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registered XLST.
        /// </summary>
        internal static string toolStripMenuItemXsltRegistered {
            get {
                return ResourceManager.GetString("toolStripMenuItemXsltRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Command XSLT.
        /// </summary>
        internal static string toolStripMenuItemXsltVisual {
            get {
                return ResourceManager.GetString("toolStripMenuItemXsltVisual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multi-file Document.
        /// </summary>
        internal static string toolStripMultiDoc {
            get {
                return ResourceManager.GetString("toolStripMultiDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New Destination (use empty Name to autocreate a unique new name).
        /// </summary>
        internal static string toolStripNewDestination {
            get {
                return ResourceManager.GetString("toolStripNewDestination", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single-file Document.
        /// </summary>
        internal static string toolStripSingleDoc {
            get {
                return ResourceManager.GetString("toolStripSingleDoc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Error:.
        /// </summary>
        internal static string toolStripStatusLabelLastError {
            get {
                return ResourceManager.GetString("toolStripStatusLabelLastError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRINOLOR Import Connector running.
        /// </summary>
        internal static string toolStripStatusLabelRunning {
            get {
                return ResourceManager.GetString("toolStripStatusLabelRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PRINOLOR Import Connector stopped.
        /// </summary>
        internal static string toolStripStatusLabelStopped {
            get {
                return ResourceManager.GetString("toolStripStatusLabelStopped", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your evaluation period ends on {0}.
        /// </summary>
        internal static string txtEvalLicense {
            get {
                return ResourceManager.GetString("txtEvalLicense", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Type.
        /// </summary>
        internal static string txtHeaderLicenseName {
            get {
                return ResourceManager.GetString("txtHeaderLicenseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licenses Required.
        /// </summary>
        internal static string txtHeaderLicenseNeeded {
            get {
                return ResourceManager.GetString("txtHeaderLicenseNeeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unique Item.
        /// </summary>
        internal static string txtHeaderLicenseType {
            get {
                return ResourceManager.GetString("txtHeaderLicenseType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License Status.
        /// </summary>
        internal static string txtHeaderLicenseVerified {
            get {
                return ResourceManager.GetString("txtHeaderLicenseVerified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use: {OriginatorName}, {OriginatorAddress}, {OriginatorFax}, {OriginatorTel}, {OriginatorMobile}, {OriginatorEmail}, {OriginatorVIP} (e.g.: {OriginatorName#1}: when in xml find first), {OriginatorAddress#0}. Supported Connections: Mail, FOIP, Fax.
        ///
        ///if no XML option is found (filename to Connection in batchfield/batchproperty Originator or originator defined by OriginatorName ..), in the message it tries to convert {###} into the corresponding value from &lt;TCAdminProperties&gt;&lt;ADDataClass&gt;&lt;Persons&gt;&lt;Person &gt;&lt;ADMFQN VersionNumber=&quot;0&quot;  ADMfolderFQN=&quot;[CurrentFolder.Path]&quot;/&gt;&lt;ADMProperties&gt;&lt;ADMProperty DataType=&quot;String&quot;  PropertyName=&quot;[PropertyName]&quot; Value=&quot;[PropertyValue]&quot; /&gt; (numbers are the oth [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string txtOriginatorTooltip {
            get {
                return ResourceManager.GetString("txtOriginatorTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If your AC Server require password change after initial login you must say yes.
        ///
        ///Set the value to &apos;Yes Strong Password&apos; if the value is mandatory.
        ///Set to &apos;Yes Password&apos; if it is optional..
        /// </summary>
        internal static string txtPasswordProcessToolTip {
            get {
                return ResourceManager.GetString("txtPasswordProcessToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rule.
        /// </summary>
        internal static string txtRule {
            get {
                return ResourceManager.GetString("txtRule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Galtarix quavalior dll is missing.
        /// </summary>
        internal static string UnableToLoadKCPlugin {
            get {
                return ResourceManager.GetString("UnableToLoadKCPlugin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string ViewConnectionsColumn0Text {
            get {
                return ResourceManager.GetString("ViewConnectionsColumn0Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Source.
        /// </summary>
        internal static string ViewConnectionsColumn1Text {
            get {
                return ResourceManager.GetString("ViewConnectionsColumn1Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remarks.
        /// </summary>
        internal static string ViewConnectionsColumn2Text {
            get {
                return ResourceManager.GetString("ViewConnectionsColumn2Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string ViewDestinationsColumn0Text {
            get {
                return ResourceManager.GetString("ViewDestinationsColumn0Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Destination.
        /// </summary>
        internal static string ViewDestinationsColumn1Text {
            get {
                return ResourceManager.GetString("ViewDestinationsColumn1Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remarks.
        /// </summary>
        internal static string ViewDestinationsColumn2Text {
            get {
                return ResourceManager.GetString("ViewDestinationsColumn2Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Result Field.
        /// </summary>
        internal static string ViewDestMappingsCol1Text {
            get {
                return ResourceManager.GetString("ViewDestMappingsCol1Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rule.
        /// </summary>
        internal static string ViewDestMappingsCol2Text {
            get {
                return ResourceManager.GetString("ViewDestMappingsCol2Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string ViewDestMappingsCol3Text {
            get {
                return ResourceManager.GetString("ViewDestMappingsCol3Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black.
        /// </summary>
        internal static string VRSBackgroundColorBlack {
            get {
                return ResourceManager.GetString("VRSBackgroundColorBlack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to White.
        /// </summary>
        internal static string VRSBackgroundColorWhite {
            get {
                return ResourceManager.GetString("VRSBackgroundColorWhite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic.
        /// </summary>
        internal static string VRSBackgroundSmoothingColorAutomatic {
            get {
                return ResourceManager.GetString("VRSBackgroundSmoothingColorAutomatic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black.
        /// </summary>
        internal static string VRSBackgroundSmoothingColorBlack {
            get {
                return ResourceManager.GetString("VRSBackgroundSmoothingColorBlack", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to White.
        /// </summary>
        internal static string VRSBackgroundSmoothingColorWhite {
            get {
                return ResourceManager.GetString("VRSBackgroundSmoothingColorWhite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black/White.
        /// </summary>
        internal static string VRSColorModeBlackandWhite {
            get {
                return ResourceManager.GetString("VRSColorModeBlackandWhite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color.
        /// </summary>
        internal static string VRSColorModeColor {
            get {
                return ResourceManager.GetString("VRSColorModeColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grayscale.
        /// </summary>
        internal static string VRSColorModeGrayScale {
            get {
                return ResourceManager.GetString("VRSColorModeGrayScale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fill Breaks &amp; Preserve.
        /// </summary>
        internal static string VRSFilterFillBreaksAndPreserve {
            get {
                return ResourceManager.GetString("VRSFilterFillBreaksAndPreserve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fill Line Breaks.
        /// </summary>
        internal static string VRSFilterFillLineBreaks {
            get {
                return ResourceManager.GetString("VRSFilterFillLineBreaks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Light Thicken.
        /// </summary>
        internal static string VRSFilterLightThicken {
            get {
                return ResourceManager.GetString("VRSFilterLightThicken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        internal static string VRSFilterNone {
            get {
                return ResourceManager.GetString("VRSFilterNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smooth &amp; Clean.
        /// </summary>
        internal static string VRSFilterSmoothAndClean {
            get {
                return ResourceManager.GetString("VRSFilterSmoothAndClean", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Smooth &amp; Clean &amp; Preserve.
        /// </summary>
        internal static string VRSFilterSmoothAndCleanAndPreserve {
            get {
                return ResourceManager.GetString("VRSFilterSmoothAndCleanAndPreserve", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thicken.
        /// </summary>
        internal static string VRSFilterThicken {
            get {
                return ResourceManager.GetString("VRSFilterThicken", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Thin.
        /// </summary>
        internal static string VRSFilterThinning {
            get {
                return ResourceManager.GetString("VRSFilterThinning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color Clarity Enhancement.
        /// </summary>
        internal static string VRSParameterAdvancedClarity {
            get {
                return ResourceManager.GetString("VRSParameterAdvancedClarity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color Clarity Enhancement Performance.
        /// </summary>
        internal static string VRSParameterAdvancedClarityPerf {
            get {
                return ResourceManager.GetString("VRSParameterAdvancedClarityPerf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Analyze Color.
        /// </summary>
        internal static string VRSParameterAnalyzeColor {
            get {
                return ResourceManager.GetString("VRSParameterAnalyzeColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto-detect Brightness.
        /// </summary>
        internal static string VRSParameterAutoBrigthtness {
            get {
                return ResourceManager.GetString("VRSParameterAutoBrigthtness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic Crop.
        /// </summary>
        internal static string VRSParameterAutoCrop {
            get {
                return ResourceManager.GetString("VRSParameterAutoCrop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic Deskew.
        /// </summary>
        internal static string VRSParameterAutoDeskew {
            get {
                return ResourceManager.GetString("VRSParameterAutoDeskew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic Orientation.
        /// </summary>
        internal static string VRSParameterAutoOrientation {
            get {
                return ResourceManager.GetString("VRSParameterAutoOrientation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Background Color Smoothing.
        /// </summary>
        internal static string VRSParameterBGSmoothing {
            get {
                return ResourceManager.GetString("VRSParameterBGSmoothing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggressiveness.
        /// </summary>
        internal static string VRSParameterBGSmoothingAggr {
            get {
                return ResourceManager.GetString("VRSParameterBGSmoothingAggr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Background Color.
        /// </summary>
        internal static string VRSParameterBGSmoothingColor {
            get {
                return ResourceManager.GetString("VRSParameterBGSmoothingColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black Background.
        /// </summary>
        internal static string VRSParameterBlackBG {
            get {
                return ResourceManager.GetString("VRSParameterBlackBG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blank Page Detection Sensitivity.
        /// </summary>
        internal static string VRSParameterBlnkPgCtntSensitivity {
            get {
                return ResourceManager.GetString("VRSParameterBlnkPgCtntSensitivity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blank Page Detection Switch.
        /// </summary>
        internal static string VRSParameterBlnkPgDeletion {
            get {
                return ResourceManager.GetString("VRSParameterBlnkPgDeletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOOR Trap Enable.
        /// </summary>
        internal static string VRSParameterBOORTrapEnable {
            get {
                return ResourceManager.GetString("VRSParameterBOORTrapEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOOR Trap Threshold.
        /// </summary>
        internal static string VRSParameterBOORTrapThreshold {
            get {
                return ResourceManager.GetString("VRSParameterBOORTrapThreshold", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black/White Brightness.
        /// </summary>
        internal static string VRSParameterBWBrightness {
            get {
                return ResourceManager.GetString("VRSParameterBWBrightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black/White Contrast.
        /// </summary>
        internal static string VRSParameterBWContrast {
            get {
                return ResourceManager.GetString("VRSParameterBWContrast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BOOR Trap.
        /// </summary>
        internal static string VRSParameterCategoryBOOR {
            get {
                return ResourceManager.GetString("VRSParameterCategoryBOOR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color.
        /// </summary>
        internal static string VRSParameterCategoryColor {
            get {
                return ResourceManager.GetString("VRSParameterCategoryColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File.
        /// </summary>
        internal static string VRSParameterCategoryFile {
            get {
                return ResourceManager.GetString("VRSParameterCategoryFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General.
        /// </summary>
        internal static string VRSParameterCategoryGeneral {
            get {
                return ResourceManager.GetString("VRSParameterCategoryGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Brightness.
        /// </summary>
        internal static string VRSParameterColorBrightness {
            get {
                return ResourceManager.GetString("VRSParameterColorBrightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggressiveness.
        /// </summary>
        internal static string VRSParameterColorContentAggr {
            get {
                return ResourceManager.GetString("VRSParameterColorContentAggr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrast.
        /// </summary>
        internal static string VRSParameterColorContrast {
            get {
                return ResourceManager.GetString("VRSParameterColorContrast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Detect Color Content.
        /// </summary>
        internal static string VRSParameterColorDetect {
            get {
                return ResourceManager.GetString("VRSParameterColorDetect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gamma.
        /// </summary>
        internal static string VRSParameterColorGamma {
            get {
                return ResourceManager.GetString("VRSParameterColorGamma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Color Mode.
        /// </summary>
        internal static string VRSParameterColorMode {
            get {
                return ResourceManager.GetString("VRSParameterColorMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove Small Objects.
        /// </summary>
        internal static string VRSParameterColorSmallObject {
            get {
                return ResourceManager.GetString("VRSParameterColorSmallObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggressiveness.
        /// </summary>
        internal static string VRSParameterColorSmallObjectAggr {
            get {
                return ResourceManager.GetString("VRSParameterColorSmallObjectAggr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to JPEG Compression Quality.
        /// </summary>
        internal static string VRSParameterCompressionQuality {
            get {
                return ResourceManager.GetString("VRSParameterCompressionQuality", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Despeckle Enable.
        /// </summary>
        internal static string VRSParameterDespeckleEnable {
            get {
                return ResourceManager.GetString("VRSParameterDespeckleEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Despeckle Height.
        /// </summary>
        internal static string VRSParameterDespeckleHeight {
            get {
                return ResourceManager.GetString("VRSParameterDespeckleHeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Despeckle Width.
        /// </summary>
        internal static string VRSParameterDespeckleWidth {
            get {
                return ResourceManager.GetString("VRSParameterDespeckleWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drop Background Color for Bitonal Foreground Color.
        /// </summary>
        internal static string VRSParameterDropBGColorForBitonalFG {
            get {
                return ResourceManager.GetString("VRSParameterDropBGColorForBitonalFG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aggressiveness.
        /// </summary>
        internal static string VRSParameterEdgeAggr {
            get {
                return ResourceManager.GetString("VRSParameterEdgeAggr", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Clean Edges.
        /// </summary>
        internal static string VRSParameterEdgeCleanup {
            get {
                return ResourceManager.GetString("VRSParameterEdgeCleanup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fill Black Punch Holes.
        /// </summary>
        internal static string VRSParameterFillHoles {
            get {
                return ResourceManager.GetString("VRSParameterFillHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Algorithms.
        /// </summary>
        internal static string VRSParameterFilterAlg {
            get {
                return ResourceManager.GetString("VRSParameterFilterAlg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filtering Enable.
        /// </summary>
        internal static string VRSParameterFilterEnable {
            get {
                return ResourceManager.GetString("VRSParameterFilterEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grayscale Brightness.
        /// </summary>
        internal static string VRSParameterGrayBrightness {
            get {
                return ResourceManager.GetString("VRSParameterGrayBrightness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grayscale Contrast.
        /// </summary>
        internal static string VRSParameterGrayContrast {
            get {
                return ResourceManager.GetString("VRSParameterGrayContrast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grayscale Gamma.
        /// </summary>
        internal static string VRSParameterGrayGamma {
            get {
                return ResourceManager.GetString("VRSParameterGrayGamma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore Holes.
        /// </summary>
        internal static string VRSParameterIgnoreHoles {
            get {
                return ResourceManager.GetString("VRSParameterIgnoreHoles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ignore Pictures.
        /// </summary>
        internal static string VRSParameterIgnorePictures {
            get {
                return ResourceManager.GetString("VRSParameterIgnorePictures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Intelligent Background Correction Performance.
        /// </summary>
        internal static string VRSParameterIntelligentContrastPerf {
            get {
                return ResourceManager.GetString("VRSParameterIntelligentContrastPerf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to New File Format.
        /// </summary>
        internal static string VRSParameterNewFileFormant {
            get {
                return ResourceManager.GetString("VRSParameterNewFileFormant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retain File Format.
        /// </summary>
        internal static string VRSParameterRetainFileFormat {
            get {
                return ResourceManager.GetString("VRSParameterRetainFileFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Skip Auto Crop of E-mail Body.
        /// </summary>
        internal static string VRSParameterSkipAutoCropOfEmailBody {
            get {
                return ResourceManager.GetString("VRSParameterSkipAutoCropOfEmailBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;none&gt;.
        /// </summary>
        internal static string XmlTypeCboEmptyLine {
            get {
                return ResourceManager.GetString("XmlTypeCboEmptyLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PDF.
        /// </summary>
        internal static string XmlTypeDisplayStyle {
            get {
                return ResourceManager.GetString("XmlTypeDisplayStyle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML-Schema files|*.xsd|All files|*.*.
        /// </summary>
        internal static string XmlTypeOpenSchemaDialogFilter {
            get {
                return ResourceManager.GetString("XmlTypeOpenSchemaDialogFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a schema.
        /// </summary>
        internal static string XmlTypeOpenSchemaDialogTitle {
            get {
                return ResourceManager.GetString("XmlTypeOpenSchemaDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XML files|*.xml|All files|*.*.
        /// </summary>
        internal static string XmlTypeOpenXmlDataDialogFilter {
            get {
                return ResourceManager.GetString("XmlTypeOpenXmlDataDialogFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select the xml data for the preview.
        /// </summary>
        internal static string XmlTypeOpenXmlDataDialogTitle {
            get {
                return ResourceManager.GetString("XmlTypeOpenXmlDataDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a path to the schema.
        ///
        ///For EDIFACT documents this could be &lt;AC Server&gt;\CommandISAPI\RuleMaker\Schemas\EDIFACT.
        ///.
        /// </summary>
        internal static string XmlTypeSchemaUpdateInfo {
            get {
                return ResourceManager.GetString("XmlTypeSchemaUpdateInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you specify sample xml data, you’ll be able to preview how the schema will look in the XML Viewer.
        /// </summary>
        internal static string XmlTypeXmlDataInfo {
            get {
                return ResourceManager.GetString("XmlTypeXmlDataInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please select a command xslt.
        /// </summary>
        internal static string XsltTypeOpenSchemaDialogTitle {
            get {
                return ResourceManager.GetString("XsltTypeOpenSchemaDialogTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to XLST files|*.xslt|All files|*.*.
        /// </summary>
        internal static string XsltTypeOpenXmlDataDialogFilter {
            get {
                return ResourceManager.GetString("XsltTypeOpenXmlDataDialogFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Connections configurations (see Connections tab below).
        /// </summary>
        internal static string xtraTabPageConfigMainExConnections {
            get {
                return ResourceManager.GetString("xtraTabPageConfigMainExConnections", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Document type configuration (see Document Types tab below).
        /// </summary>
        internal static string xtraTabPageConfigMainExEDITypes {
            get {
                return ResourceManager.GetString("xtraTabPageConfigMainExEDITypes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EDIFACT/XML configuration (see EDIFACT/XML tab below).
        /// </summary>
        internal static string xtraTabPageConfigMainExXmlTypes {
            get {
                return ResourceManager.GetString("xtraTabPageConfigMainExXmlTypes", resourceCulture);
            }
        }
    }
}
