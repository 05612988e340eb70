/*
 * Supplies one brand's fixed service names, file paths, field identifiers, field masks and
 * configuration forms through IBrandProvider. RegistryUtil reads and writes named values under a
 * single subkey of HKEY_LOCAL_MACHINE, opening the key afresh on every call. The provider builds a
 * new RegistryUtil for each last-error or product lookup and hands another one to PathInfo, which
 * resolves every file and folder path the provider returns. The constructor loads the
 * message-header schema once, from the folder that holds the configuration file, and keeps it for
 * MESSAGE_METADATA_SCHEMA. GetConnectorMessageFields builds the sorted field list, and
 * GetMenuFields returns that list minus the names placed in _hideMenuItems at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;
using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;
using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;
using System.IO;
using System.Reflection;
namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand
{
    /// <summary>
    /// Thin wrapper over HKEY_LOCAL_MACHINE bound to one subkey path; it holds no open key, so each
    /// read or write opens and releases its own handle.
    /// </summary>
    class RegistryUtil
    {
        /// <summary>
        /// Subkey path relative to HKEY_LOCAL_MACHINE, set once in the constructor and used by
        /// every read and write.
        /// </summary>
        private string _registryPath;
        public RegistryUtil(string registryPath)
        {
            _registryPath = registryPath;
        }
        /// <summary>
        /// Returns the named string value, or strDefault when the subkey does not exist; when the
        /// subkey exists but the value is absent, GetValue already hands back strDefault.
        /// </summary>
        internal string ReadRegValue(string strName,string strDefault)
        {
            var oRes = (string)null;

            // OpenSubKey without a writable flag opens read-only and returns null when the subkey
            // is missing, which the null check below covers.
            using (var oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath))
            {
                if (oKey != null)
                {
                    oRes = (string)oKey.GetValue(strName, strDefault);

                }
            }

            // oRes stays null only when the subkey was missing or the default itself was null;
            // either way the caller gets strDefault.
            if (oRes != null) return oRes;

            return strDefault;
        }
        /// <summary>
        /// Unboxes the stored object as int; a registry DWORD comes back as an int, and a missing
        /// subkey or value yields iDefault boxed, so for example a missing last-error value gives
        /// 0.
        /// </summary>
        internal int ReadRegValueInt(string strName, int iDefault)
        {
            return (int)ReadRegValueObject(strName, iDefault);
        }
        /// <summary>
        /// Shared by the typed readers: the same missing-key and missing-value rules as
        /// ReadRegValue, but it returns the raw object so the caller chooses the type.
        /// </summary>
        private object ReadRegValueObject(string strName, object oDefault)
        {
            object oRes = null;

            using (var oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath))
            {
                if (oKey != null)
                {
                    oRes = oKey.GetValue(strName, oDefault);
                }
            }

            if (oRes != null) return oRes;

            return oDefault;
        }

        /// <summary>
        /// Writes the value, creating the subkey if it does not exist yet; with the object overload
        /// the registry kind follows the .NET type, so an int is stored as a DWORD and a string as
        /// a string value.
        /// </summary>
        internal void SetRegValue(string strName, object oValue)
        {
            try
            {
                // Opens with write access first; CreateSubKey is used only when the subkey is
                // missing.
                var oKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_registryPath, true);
                if (oKey == null) oKey = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(_registryPath);
                if (oKey != null)
                {
                    oKey.SetValue(strName, oValue);
                    oKey.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
    /// <summary>
    /// Brand provider for the KC plug-in flavour of the import connector; BrandProviderFactory
    /// returns it whenever BrandProviderRegistry.IsPRINOLOR is false.
    /// </summary>
    internal class AEFIBrandProvider : IBrandProvider
    {
        /// <summary>
        /// Resolves configuration, log, help, schema and types paths; the getters below pass
        /// through to it, so it must exist before any of them is called.
        /// </summary>
        private PathInfo _pathInfo;

        /// <summary>
        /// Message-header schema loaded once in the constructor and returned unchanged by
        /// MESSAGE_METADATA_SCHEMA.
        /// </summary>
        private XmlSchema _msgHeaderSchema;

        /// <summary>
        /// Root folder passed to PathInfo alongside the registry reader.
        /// </summary>
        const string commonAppRoot = @"Galtarix\GARDANIX-ED\KCPlugIn\";
        /// <summary>
        /// Subkey under HKEY_LOCAL_MACHINE used by every RegistryUtil this class creates, for
        /// last-error and product name and version values.
        /// </summary>
        const string registryPath = @"SOFTWARE\Galtarix\GARDANIX-ED\KCPlugIn\";
        /// <summary>
        /// Field names kept out of GetMenuFields although they stay in GetConnectorMessageFields.
        /// </summary>
        private HashSet<string> _hideMenuItems = new HashSet<string>();
        public AEFIBrandProvider()
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            // _pathInfo has to be assigned before the schema load below, because GetConfigFilePath
            // reads it; swapping the two statements would throw a NullReferenceException.
            _pathInfo = new PathInfo(reg,commonAppRoot
                , "GARDANIX_ED", "GARDANIX-ED-KCPlugIn.xml");
            // The schema is looked up in the same folder as the configuration file, by the file
            // name InputSchema.MsgHeaderSchemaName.
            _msgHeaderSchema = InputSchema.GetSchemaFromFile(
                                Path.Combine(Path.GetDirectoryName(GetConfigFilePath()),
                                InputSchema.MsgHeaderSchemaName),false);
            // These three names are hidden from the menu field list; each of them also appears in
            // GetConnectorMessageFields, so GetMenuFields returns three entries fewer.
            _hideMenuItems.Add(MESSAGE_MESSAGE_FIELD_ARCHIVE_LOCATION);
            _hideMenuItems.Add(MESSAGE_ARCHIVE_FIELD_NUMBER_OF_REMOVED_BLANK_PAGES);
            _hideMenuItems.Add(MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH);
        }
        /// <summary>
        /// Hands the custom log folder to PathInfo together with this brand's fixed subfolder
        /// suffix from GetCustomLogPathSubfolderSuffix.
        /// </summary>
        public void SetCustomLogFilePath(string path)
        {
            _pathInfo.SetCustomLogFilePath(path, GetCustomLogPathSubfolderSuffix());
        }

        /// <summary>
        /// Stores the error in the registry so that another process or a later call can read it
        /// with GetLastError; the description is written before the number, and a write failure is
        /// silently ignored by SetRegValue.
        /// </summary>
        public void SetLastError(int error, string description)
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            reg.SetRegValue(BrandProviderCommon.REGISTRY_LAST_ERROR_DESCRIPTION, description);
            reg.SetRegValue(BrandProviderCommon.REGISTRY_LAST_ERROR, error);
        }

        /// <summary>
        /// Reads back what SetLastError stored; with no stored values, or no subkey at all, it
        /// yields an empty description and error number 0.
        /// </summary>
        public void GetLastError(out int errorNumber, out string description)
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            description = reg.ReadRegValue(BrandProviderCommon.REGISTRY_LAST_ERROR_DESCRIPTION, "");
            errorNumber = reg.ReadRegValueInt(BrandProviderCommon.REGISTRY_LAST_ERROR, 0);
        }

        /// <summary>
        /// Product name read from the registry subkey; empty string when the value or the subkey is
        /// missing.
        /// </summary>
        public string GetGaltarixProductName()
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            return reg.ReadRegValue(BrandProviderCommon.REGISTRY_GALTARIX_PRODUCT_NAME, "");
        }

        /// <summary>
        /// Product version read from the same subkey; empty string when absent.
        /// </summary>
        public string GetGaltarixProductVersion()
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            return reg.ReadRegValue(BrandProviderCommon.REGISTRY_GALTARIX_PRODUCT_VERSION, "");
        }

        public int GetBreakCodeForMessageException()
        {
            return 5;
        }

        public int GetDefaultPort()
        {
            return 25086;
        }

        /// <summary>
        /// Delegates the connection check entirely to tcsiHelper.TestKCCConnection and passes its
        /// result and message straight through.
        /// </summary>
        public bool TestConnection(string url, string user, GaltarixSecureString password, out string connectMessage)
        {
            return tcsiHelper.TestKCCConnection(url, user, password, out connectMessage);
        }

        /// <summary>
        /// A null mapping selects the constructor for a new mapping; otherwise the form is opened
        /// on the existing mapping.
        /// </summary>
        public Form CreateNewDestMappingForm(ConnectionConfig connection, ConnectionConfig.ConnectionDestinationMapping mapping, ConfigInfo configuration)
        {
            if (mapping == null)
            {
                return new frmEditAEFIDestMapping(connection, configuration);
            }
            return new frmEditAEFIDestMapping(connection, mapping, configuration);
        }

        public Form CreateNewEditConnectionForm(ConnectionConfig connection, ConfigInfo configuration)
        {
            return new frmEditAEFIConnection(connection, configuration);
        }

        /// <summary>
        /// Combines the source-specific validator with a CommonValidator that is passed to it.
        /// </summary>
        public IConfigValidationProvider GetConfigValidator()
        {
            return new AEFISourceValidator(new CommonValidator());
        }

        /// <summary>
        /// Help file name appended to the help folder PathInfo resolves.
        /// </summary>
        public string GetHelpPath()
        {
            return Path.Combine(_pathInfo.GetHelpPath(), "KCPlug-In.chm");
        }

        /// <summary>
        /// Passes PathInfo an online location, a local relative web-help folder and a file name;
        /// which of them is returned is decided inside GetConfigWebHelpPath.
        /// </summary>
        public string GetWebHelpPath()
        {
            return _pathInfo.GetConfigWebHelpPath("https://help.example/GARDANIX/en_US/2.7.0-wxv16nxbqu/help/ICP/GARDANIX_plugin_help", @"Web\WebHelp\GARDANIX_plugin_help", "Configuration.xml");
        }

        public string GetPanelLogFilePath()
        {
            return _pathInfo.GetPanelLogFilePath();
        }

        public string GetConfigLogFilePath()
        {
            return _pathInfo.GetConfigLogFilePath();
        }

        public string GetLogFilePath()
        {
            return _pathInfo.GetLogFilePath();
        }

        public string GetLoggerFilePath()
        {
            return _pathInfo.GetLoggerFilePath();
        }

        /// <summary>
        /// Also used by the constructor to locate the message-header schema folder.
        /// </summary>
        public string GetConfigFilePath()
        {
            return _pathInfo.GetConfigFilePath();
        }

        public string GetXmlTypesPath()
        {
            return _pathInfo.GetXmlTypesPath();
        }

        public string GetSchemasPath()
        {
            return _pathInfo.GetSchemasPath();
        }

        /// <summary>
        /// Builds the default address from the http scheme, localhost and GetDefaultPort, so the
        /// port number appears after the colon; a change to GetDefaultPort changes this value too.
        /// </summary>
        public string GetDefaultUrl()
        {
            return "http://localhost:" + GetDefaultPort();
        }

        /// <summary>
        /// Text comes from the assembly resources, so it follows the resource culture.
        /// </summary>
        public string MessageSelectContentOption()
        {
            return Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageSelectContentOption;
        }

        public string MessageSelectCoversionOption()
        {
            return Galtarix.PRINOLOR.ImportConnector.Config.Properties.Resources.MessageSelectCoversionOption;
        }

        public string GetServiceName()
        {
            return "GARDANIX-ED-KCPlugIn";
        }
        public string GetMessageConnectorServiceName()
        {
            return "GARDANIX-ED-MC";
        }
        public string GetServerWebServiceInterfaceFriendlyName()
        {
            return "Message Connector";
        }

        public string GetServiceDescription()
        {
            return "Imports messages into Galtarix Capture";
        }
        
        public string GetServiceDisplayName()
        {
            return "Galtarix Import Connector - Electronic Documents - KC Plug-In";
        }
        
        public string GetLicenseDisplayName()
        {
            return "Galtarix Import Connector – Electronic Documents";
        }
        
        /// <summary>
        /// Uses the assembly that called this method, not necessarily the one defining it, so the
        /// result depends on the caller; the four parts are joined as Major.Minor.Build.Revision
        /// with dots and no padding.
        /// </summary>
        public string GetFormatVersionNumber()
        {
            Version vers = Assembly.GetCallingAssembly().GetName().Version;
            return string.Format("{0}.{1}.{2}.{3}", vers.Major, vers.Minor, vers.Build, vers.Revision);
        }
        
        /// <summary>
        /// Calls go through the IBrandProvider interface; the title equals GetServiceDisplayName.
        /// </summary>
        public string MAIN_SCREEN_TITLE
        {
            get { return ((IBrandProvider)this).GetServiceDisplayName(); }
        }

        /// <summary>
        /// Same value as MESSAGEBOX_TITLE: both return GetServiceName.
        /// </summary>
        public string PRODUCT_NAME
        {
            get { return ((IBrandProvider)this).GetServiceName(); }
        }

        public string MESSAGEBOX_TITLE
        {
            get { return ((IBrandProvider)this).GetServiceName(); }
        }
        
        public string GetProductFriendlyName()
        {
            return "KC Plug-In";
        }
        
        public string GetServerProductFriendlyName()
        {
            return "Message Connector";
        }
        
        public string GetProductShortName()
        {
            return "GARDANIX";
        }
        
        public string GetWebserviceName()
        {
            return "GARDANIX-Electronic-Documents";
        }

        /// <summary>
        /// Subfolder appended to a custom log path by SetCustomLogFilePath via PathInfo.
        /// </summary>
        public string GetCustomLogPathSubfolderSuffix()
        {
            return @"KCPlugIn\Log";
        }

        public string GetVRSProfileConfigurationFileName()
        {
            return "GARDANIX-ED-KCPlugIn-VRSProfiles.xml";
        }
        /// <summary>
        /// No field name counts as a connector system field for this brand, whatever is passed in.
        /// </summary>
        public bool IsConnectorSystemField(string fieldName)
        {
            return false;
        }
        /// <summary>
        /// Keeps the sorted order of GetConnectorMessageFields and drops each name found in
        /// _hideMenuItems; with the 35 names listed there and 3 hidden, 32 are returned.
        /// </summary>
        public string[] GetMenuFields()
        {
            List<string> fields = new List<string>();
            // Called through the interface, so it uses the same list GetConnectorMessageFields
            // returns.
            foreach (string field in ((IBrandProvider)this).GetConnectorMessageFields())
            {
                if (!_hideMenuItems.Contains(field))
                {
                    fields.Add(field);
                }
            }
            return fields.ToArray();
        }
        /// <summary>
        /// Returns the field names offered for mapping; only a subset of the field properties in
        /// this class is listed, for example the custom fields and most delivery fields are not.
        /// </summary>
        public string[] GetConnectorMessageFields()
        {
            List<string> fields = new List<string>();
            fields.Add(MESSAGE_MESSAGE_FIELD_CORRELATION);
            fields.Add(MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID);
            fields.Add(MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT);
            fields.Add(MESSAGE_MESSAGE_FIELD_GENERAL_PAGES);
            fields.Add(MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE);
            fields.Add(MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY);
            fields.Add(MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION);
            fields.Add(MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED);
            fields.Add(MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED);
            fields.Add(MESSAGE_MESSAGE_FIELD_RECEPTION_CALLERID);
            fields.Add(MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORLEVEL);
            fields.Add(MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING);
            fields.Add(MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORINFO);
            fields.Add(MESSAGE_ORIGINATOR_FIELD_SERVICE);
            fields.Add(MESSAGE_ORIGINATOR_FIELD_NUMBER);
            fields.Add(MESSAGE_ORIGINATOR_FIELD_NAME);
            fields.Add(MESSAGE_RECIPIENT_FIELD_SERVICE);
            fields.Add(MESSAGE_RECIPIENT_FIELD_NUMBER);
            fields.Add(MESSAGE_RECIPIENT_FIELD_NAME);
            fields.Add(MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE);
            fields.Add(MESSAGE_MESSAGE_SENDTIME);
            fields.Add(MESSAGE_MESSAGE_TO_RECIPIENTS);
            fields.Add(MESSAGE_MESSAGE_CC_RECIPIENTS);
            fields.Add(MESSAGE_MESSAGE_BCC_RECIPIENTS);
            fields.Add(MESSAGE_MESSAGE_ROUTINGNUMBER);
            fields.Add(MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME);
            fields.Add(MESSAGE_POLLFOLDER_ROUTING);
            fields.Add(MESSAGE_MESSAGE_ATTACHMENT_LIST);
            fields.Add(MESSAGE_MESSAGE_REMOVED_ATTACHMENT_LIST);
            fields.Add(MESSAGE_MESSAGE_ORIGINAL_ATTACHMENT_LIST);
            fields.Add(MESSAGE_MESSAGE_ORIGINALRECIPIENTS);
            fields.Add(MESSAGE_MESSAGE_FIELD_ARCHIVE_LOCATION);
            fields.Add(MESSAGE_RECIPIENT_FIELD_CORREL1);
            fields.Add(MESSAGE_ARCHIVE_FIELD_NUMBER_OF_REMOVED_BLANK_PAGES);
            fields.Add(MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH);

            // List.Sort uses the default culture-aware string comparison, so the result is ordered
            // by field name, not by the order of the Add calls above.
            fields.Sort();
            return fields.ToArray();
        }

        /// <summary>
        /// Literal mask with a fixed placeholder word, not a format string.
        /// </summary>
        public string GetConnectorExtenstionFieldMask()
        {
            return "{KFX:name}";
        }

        /// <summary>
        /// Composite format string where doubled braces are literal: formatting it with
        /// KfxMessageID gives {KFX:KfxMessageID}.
        /// </summary>
        public string GetConnectorStandardFieldMask()
        {
            return "{{KFX:{0}}}";
        }

        /// <summary>
        /// Matches the opening characters of both masks above, so a mapping value can be recognised
        /// as a connector field by this prefix.
        /// </summary>
        public string GetConnectorMappingPrefix()
        {
            return "{KFX:";
        }

        #region Message Connector Batch Fields
        /// <summary>
        /// Fixed batch class, document class and form type names for single-message and
        /// multi-message batches follow.
        /// </summary>
        public string MESSAGE_CONNECTOR_SINGLE_MSG_BATCH_CLASS
        {
            get { return "KfxSingleMessageBatch"; }
        }

        public string MESSAGE_CONNECTOR_SINGLE_MSG_DOC_CLASS
        {
            get { return "KfxSingleDocument"; }
        }
        public string MESSAGE_CONNECTOR_SINGLE_MSG_FORM_TYPE
        {
            get { return "NWestSingle"; }
        }

        public string MESSAGE_CONNECTOR_MULTI_MSG_BATCH_CLASS
        {
            get { return "KfxMultiMessageBatch"; }
        }

        public string MESSAGE_CONNECTOR_MULTI_MSG_DOC_CLASS
        {
            get { return "KfxMultiDocument"; }
        }
        public string MESSAGE_CONNECTOR_MULTI_MSG_FORM_TYPE
        {
            get { return "NWestMulti"; }
        }

        /// <summary>
        /// Names of the connector batch fields follow.
        /// </summary>
        public string MESSAGE_CONNECTOR_FIELD_NOTIFTWSURL
        {
            get { return "KfxConnectorNotificationTwsUrl"; }
        }
        public string MESSAGE_CONNECTOR_FIELD_NOTIFCORRELATION
        {
            get { return "KfxConnectorNotificationCorrel"; }
        }

        public string MESSAGE_CONNECTOR_FIELD_CAPTURE_FILE_NAMES
        {
            get { return "KfxConnectorCaptureFileNames"; }
        }

        public string MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAMES
        {
            get { return "KfxConnectorKfxFileNames"; }
        }

        public string MESSAGE_CONNECTOR_FIELD_HIERARCHICAL_POSITIONS
        {
            get { return "KfxConnectorHierarchicalPos"; }
        }

        public string MESSAGE_CONNECTOR_FIELD_MESSAGE_ID
        {
            get { return "KfxConnectorKfxMessageID"; }
        }

        public string MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAME
        {
            get { return "KfxConnectorKfxMessageFileName"; }
        }
        #endregion

        #region Message Sender Fields
        /// <summary>
        /// Originator field names; only service, number and name appear in
        /// GetConnectorMessageFields.
        /// </summary>
        public string MESSAGE_ORIGINATOR_FIELD_SERVICE
        {
            get { return "KfxOriginatorService"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_NUMBER
        {
            get { return "KfxOriginatorNumber"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_ADDRESSBOOK
        {
            get { return "KfxOriginatorAddressBook"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_SHORTNAME
        {
            get { return "KfxOriginatorShortName"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_NAME
        {
            get { return "KfxOriginatorName"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_TITLE
        {
            get { return "KfxOriginatorTitle"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_COMPANY
        {
            get { return "KfxOriginatorCompany"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_DEPARTMENT
        {
            get { return "KfxOriginatorDepartment"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_FREETEXT
        {
            get { return "KfxOriginatorFreeText"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_CORREL1
        {
            get { return "KfxOriginatorCorrel1"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_CORREL2
        {
            get { return "KfxOriginatorCorrel2"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_CORREL3
        {
            get { return "KfxOriginatorCorrel3"; }
        }

        public string MESSAGE_ORIGINATOR_FIELD_CORREL4
        {
            get { return "KfxOriginatorCorrel4"; }
        }
        #endregion

        #region Message Recipient Fields
        /// <summary>
        /// Recipient field names; service, number, name and CORREL1 appear in
        /// GetConnectorMessageFields.
        /// </summary>
        public string MESSAGE_RECIPIENT_FIELD_SERVICE
        {
            get { return "KfxRecipientService"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_NUMBER
        {
            get { return "KfxRecipientNumber"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_ADDRESSBOOK
        {
            get { return "KfxRecipientAddressBook"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_SHORTNAME
        {
            get { return "KfxRecipientShortName"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_NAME
        {
            get { return "KfxRecipientName"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_TITLE
        {
            get { return "KfxRecipientTitle"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_COMPANY
        {
            get { return "KfxRecipientCompany"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_DEPARTMENT
        {
            get { return "KfxRecipientDepartment"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_FREETEXT
        {
            get { return "KfxRecipientFreeText"; }
        }

        /// <summary>
        /// Returns KfxInputSourceName rather than a name in the KfxRecipientCorrel pattern of its
        /// siblings; this is the string GetConnectorMessageFields lists for it.
        /// </summary>
        public string MESSAGE_RECIPIENT_FIELD_CORREL1
        {
            get { return "KfxInputSourceName"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_CORREL2
        {
            get { return "KfxRecipientCorrel2"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_CORREL3
        {
            get { return "KfxRecipientCorrel3"; }
        }

        public string MESSAGE_RECIPIENT_FIELD_CORREL4
        {
            get { return "KfxRecipientCorrel4"; }
        }
        #endregion

        #region Message fields
        /// <summary>
        /// Message field names; most of those below are listed by GetConnectorMessageFields.
        /// </summary>
        public string MESSAGE_MESSAGE_FIELD_CORRELATION
        {
            get { return "KfxMessageCorrelation"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID
        {
            get { return "KfxMessageID"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE
        {
            get { return "KfxMessageOwnerReference"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD1
        {
            get { return "KfxMessageCustomField1"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD2
        {
            get { return "KfxMessageCustomField2"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD3
        {
            get { return "KfxMessageCustomField3"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD4
        {
            get { return "KfxMessageCustomField4"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_NAME_POSTED
        {
            get { return "KfxMessageNamePosted"; }
        }

        /// <summary>
        /// Value is KfxImportFolderName, which differs from the property name; the field list uses
        /// this value.
        /// </summary>
        public string MESSAGE_POLLFOLDER_ROUTING
        {
            get { return "KfxImportFolderName"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME
        {
            get { return "KfxMessageFileName"; }
        }

        public string MESSAGE_MESSAGE_ATTACHMENT_LIST
        {
            get { return "KfxMessageAttachmentList"; }
        }

        public string MESSAGE_MESSAGE_REMOVED_ATTACHMENT_LIST
        {
            get { return "KfxMessageRemovedAttachmentList"; }
        }

        public string MESSAGE_MESSAGE_ORIGINAL_ATTACHMENT_LIST
        {
            get { return "KfxMessageOriginalAttachmentList"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT
        {
            get { return "KfxMessageSubject"; }
        }

        public string MESSAGE_MESSAGE_FIELD_GENERAL_PAGES
        {
            get { return "KfxMessagePages"; }
        }

        public string MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED
        {
            get { return "KfxMessageReceptionTimeCreated"; }
        }

        public string MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED
        {
            get { return "KfxMessageReceptionTimeReceived"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE
        {
            get { return "KfxMessageDeliveryType"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY
        {
            get { return "KfxMessageDeliveryPriority"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_COST_CENTER
        {
            get { return "KfxMessageDeliveryCostCenter"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION
        {
            get { return "KfxMessageDeliverySuspectedDupli"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_ERROR_CODE
        {
            get { return "KfxMessageDeliveryErrorCode"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_NOTE
        {
            get { return "KfxMessageDeliveryNote"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_COST
        {
            get { return "KfxMessageDeliveryCost"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_TERMINATION_FLAGS
        {
            get { return "KfxMessageDeliveryTermination"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_OPTION_FLAGS
        {
            get { return "KfxMessageDeliveryOptions"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_SENDTIME
        {
            get { return "KfxMessageDeliveryIntendedSendTime"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_SENDING_COPY
        {
            get { return "KfxMessageSendingCopy"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_FAX_RESOLUTION
        {
            get { return "KfxMessageFaxResolution"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_ARCHIVE
        {
            get { return "KfxMessageArchive"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_REGISTERED_MESSAGE
        {
            get { return "KfxMessageRegisteredMsg"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_LATEST_DELIVERY_TIME
        {
            get { return "KfxMessageLatestDeliveryTime"; }
        }

        public string MESSAGE_MESSAGE_FIELD_DELIVERY_NOTIFICATION
        {
            get { return "KfxMessageDeliveryNotification"; }
        }
        #endregion

        /// <summary>
        /// Schema loaded once in the constructor; every call returns the same instance.
        /// </summary>
        public XmlSchema MESSAGE_METADATA_SCHEMA
        {
            get { return _msgHeaderSchema; }
        }

        /// <summary>
        /// Archive field names are shared with other brands and come from BrandProviderCommon.
        /// </summary>
        public string MESSAGE_ARCHIVE_FIELD_BATCH_ID
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_BATCH_ID; }
        }

        public string MESSAGE_ARCHIVE_FIELD_BATCH_NAME
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_BATCH_NAME; }
        }

        public string MESSAGE_ARCHIVE_FIELD_BATCH_CLASS
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_BATCH_CLASS; }
        }

        public string MESSAGE_ARCHIVE_FIELD_HOST_NAME
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_HOST_NAME; }
        }

        public string MESSAGE_ARCHIVE_FIELD_PROCESS_ID
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_PROCESS_ID; }
        }

        public string MESSAGE_ARCHIVE_FIELD_SHORT_DATE
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_SHORT_DATE; }
        }

        public string MESSAGE_ARCHIVE_FIELD_LONG_DATE
        {
            get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_LONG_DATE; }
        }

        /// <summary>
        /// Archive field list is taken entirely from BrandProviderCommon.
        /// </summary>
        public string[] GetArchiveFields()
        {
            return BrandProviderCommon.GetArchiveFields();
        }

        /// <summary>
        /// Value is KfxMessageTimePosted; it is listed as a message field, unlike
        /// MESSAGE_MESSAGE_FIELD_DELIVERY_SENDTIME.
        /// </summary>
        public string MESSAGE_MESSAGE_SENDTIME
        {
            get { return "KfxMessageTimePosted"; }
        }

        public string MESSAGE_MESSAGE_TO_RECIPIENTS
        {
            get { return "KfxRecipientsTo"; }
        }

        public string MESSAGE_MESSAGE_CC_RECIPIENTS
        {
            get { return "KfxRecipientsCc"; }
        }

        public string MESSAGE_MESSAGE_BCC_RECIPIENTS
        {
            get { return "KfxRecipientsBcc"; }
        }

        public string MESSAGE_MESSAGE_TO_RECIPIENT_SERVICES
        {
            get { return "KfxRecipientServicesTo"; }
        }

        public string MESSAGE_MESSAGE_CC_RECIPIENT_SERVICES
        {
            get { return "KfxRecipientServicesCc"; }
        }

        public string MESSAGE_MESSAGE_BCC_RECIPIENT_SERVICES
        {
            get { return "KfxRecipientServicesBcc"; }
        }

        public string MESSAGE_NORMALIZED_ADDRESS
        {
            get { return "KfxNormalizedAddress"; }
        }

        public string MESSAGE_LOCALIZED_ADDRESS
        {
            get { return "KfxLocalizedAddress"; }
        }

        public string MESSAGE_MESSAGE_ROUTINGNUMBER
        {
            get { return "KfxRoutingNumber"; }
        }

        public string MESSAGE_MESSAGE_FIELD_RECEPTION_CALLERID
        {
            get { return "KfxMessageReceptionCallerId"; }
        }

        public string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORLEVEL
        {
            get { return "KfxMessageReceptionErrorLevel"; }
        }

        public string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORINFO
        {
            get { return "KfxMessageReceptionErrorInfo"; }
        }

        public string MESSAGE_MESSAGE_ORIGINALRECIPIENTS
        {
            get { return "KfxOriginalRecipients"; }
        }
        
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING
        {
            get { return "KfxMessageReceptionErrorImporting"; }
        }
        /// <summary>
        /// Listed in GetConnectorMessageFields but hidden from GetMenuFields by the constructor.
        /// </summary>
        public string MESSAGE_MESSAGE_FIELD_ARCHIVE_LOCATION
        {
            get { return "KfxArchiveLocation"; }
        }
        public string MESSAGE_MESSAGE_ROUTING_IMPORT_FOLDER
        {
            get { return "KfxMessageRoutingImportFolder"; }
        }
        /// <summary>
        /// Listed as a message field and, like the next property, hidden from the menu fields by
        /// the constructor.
        /// </summary>
        public string MESSAGE_ARCHIVE_FIELD_NUMBER_OF_REMOVED_BLANK_PAGES
        {
            get { return "KfxMessageNumberOfRemovedBlankPages"; }
        }
        /// <summary>
        /// Listed as a message field but kept out of GetMenuFields through _hideMenuItems.
        /// </summary>
        public string MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH
        {
            get { return "KfxMessageNumberOfPagesImportedForBatch"; }
        }
    }
}
