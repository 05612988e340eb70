using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Schema;
using System.IO;
using System.Windows.Forms;

using Galtarix.PRINOLOR.ImportConnector.Config;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

using Galtarix.PRINOLOR.ImportConnector.Config.XmlMapping;

using Galtarix.PRINOLOR.ImportConnector.Config.cyroto;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand
{
    /// <summary>
    /// Brand provider for the PRINOLOR Capture Connector. It supplies the connector's field names,
    /// service names, log, help and registry paths, and the connection test and validator the
    /// configuration tool uses.
    /// </summary>
    internal class PrinolorBrandProvider : IBrandProvider
    {
        #region Fields

        /// <summary>
        /// Built once in the constructor. Every path getter below delegates to it, so it must be
        /// set before any of them is called.
        /// </summary>
        PathInfo _pathInfo = null;
        XmlSchema _msgHeaderSchema;

        /// <summary>
        /// Common application data subfolder. PathInfo uses it to resolve config, log, help and
        /// schema paths.
        /// </summary>
        const string commonAppRoot = @"Galtarix\PRINOLOR\Capture Connector";
        /// <summary>
        /// Registry key opened for the last-error values. The trailing backslash is part of the
        /// constant as given to RegistryUtil.
        /// </summary>
        const string registryPath = @"SOFTWARE\Obdera\CaptureConnector\";

        /// <summary>
        /// Field names left out of GetMenuFields. Because it is a set, adding the same name twice
        /// has no effect.
        /// </summary>
        private HashSet<string> _hideMenuItems = new HashSet<string>();
        #endregion

        #region Constructor

        /// <summary>
        /// The order matters here. _pathInfo must exist before GetConfigFilePath is called, because
        /// the schema is loaded from the config file's directory.
        /// </summary>
        public PrinolorBrandProvider()
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            _pathInfo = new PathInfo(reg, commonAppRoot, "prinolor_kc", "PRINOLORConnector2.xml");
            // The message header schema is expected next to the config file. If the config path
            // has no directory part, Path.GetDirectoryName returns null and Path.Combine throws.
            _msgHeaderSchema = InputSchema.GetSchemaFromFile(Path.Combine( Path.GetDirectoryName(this.GetConfigFilePath()), InputSchema.MsgHeaderSchemaName), false);

            // These three names are hidden only from the menu. GetConnectorMessageFields never
            // contains them, so filtering them changes nothing there unless they are added to that
            // list.
            _hideMenuItems.Add(MESSAGE_MESSAGE_FIELD_ARCHIVE_LOCATION); // hidden from the lookup of all available fields
            _hideMenuItems.Add(MESSAGE_ARCHIVE_FIELD_NUMBER_OF_REMOVED_BLANK_PAGES); // hidden from the lookup of all available fields
            _hideMenuItems.Add(MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH); // hidden from the lookup of all available fields
        }

        #endregion

        #region Methods

        public int GetBreakCodeForMessageException()
        {
            return 4;
        }

        /// <summary>
        /// The custom log path gets this brand's subfolder suffix, so logs land under the PRINOLOR
        /// Capture Connector Log folder.
        /// </summary>
        public void SetCustomLogFilePath(string path)
        {
            _pathInfo.SetCustomLogFilePath(path, GetCustomLogPathSubfolderSuffix());
        }

        /// <summary>
        /// The description is written before the error number, so a reader that sees a new number
        /// also finds its description already stored.
        /// </summary>
        public void SetLastError(int error, string description)
        {
            RegistryUtil reg = new RegistryUtil(registryPath);
            reg.SetRegValue(BrandProviderCommon.REGISTRY_LAST_ERROR_DESCRIPTION, description);
            reg.SetRegValue(BrandProviderCommon.REGISTRY_LAST_ERROR, error);
        }

        /// <summary>
        /// If the values are missing, this returns an empty description and error 0, which callers
        /// can take as no error.
        /// </summary>
        public void GetLastError(out int errorNumber, out string description)
        {
            RegistryUtil reg = new RegistryUtil(registryPath);

            description = reg.ReadRegValue(BrandProviderCommon.REGISTRY_LAST_ERROR_DESCRIPTION, "");
            errorNumber = reg.ReadRegValueInt(BrandProviderCommon.REGISTRY_LAST_ERROR, 0);
        }

        public string GetGaltarixProductName()
        {
            return "";
        }
    
        public string GetGaltarixProductVersion()
        {
            return "";
        }

        public int GetDefaultPort()
        {
            return 25082;
        }

        /// <summary>
        /// Delegates to the PRINOLOR helper. Note that it takes the user and password after the out
        /// message, in a different order from this method's parameters.
        /// </summary>
        public bool TestConnection(string url, string user, GaltarixSecureString password, out string connectMessage)
        {
            return cyroto.tcsiHelper.TestPrinolorConnection(url, out connectMessage, user, password);
        }

        /// <summary>
        /// A null mapping opens the form for a new destination mapping; otherwise the given mapping
        /// is edited.
        /// </summary>
        public Form CreateNewDestMappingForm(ConnectionConfig connection, ConnectionConfig.ConnectionDestinationMapping mapping, ConfigInfo configuration)
        {
            if (mapping == null)
            {
                return new frmEditPrinolorDestMapping(connection, configuration);
            }
            else
            {
                return new frmEditPrinolorDestMapping(connection, mapping, configuration);
            }
        }

        public Form CreateNewEditConnectionForm(ConnectionConfig connection, ConfigInfo configuration)
        {
            return new frmEditPrinolorConnection(connection, configuration);
        }

        /// <summary>
        /// The PRINOLOR validator wraps the common validator, so brand-specific checks can be added on
        /// top of the common ones.
        /// </summary>
        public IConfigValidationProvider GetConfigValidator()
        {
            return new PrinolorSourceValidator(new CommonValidator());
        }

        public string GetHelpPath()
        {
            return Path.Combine(_pathInfo.GetHelpPath(),  "PrinolorCaptureConnector.chm");
        }

        public string GetWebHelpPath()
        {
            string relativeHelpPath = @"Web\WebHelp\kcc_help";
            // The online help link is passed along with the relative local path and the
            // configuration file name. PathInfo chooses which one is used.
            return _pathInfo.GetConfigWebHelpPath("https://help.example/capture-connector/kcc_help", relativeHelpPath, "KccConfiguration.xml");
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

        public string GetDefaultUrl()
        {
            return "http://localhost:" + GetDefaultPort().ToString();
        }

        public string MessageSelectContentOption()
        {
            return Resources.MessageSelectContentOption;
        }
        public string MessageSelectCoversionOption()
        {
            return Resources.MessageSelectCoversionOption; 
        }

        public string GetServiceName()
        {
            return "PRINOLOR Capture Connector";
        }

        public string GetMessageConnectorServiceName()
        {
            return "TWS";
        }

        public string GetServerWebServiceInterfaceFriendlyName()
        {
            return "TWS";
        }

        public string GetServiceDisplayName()
        {
            return "Galtarix Communication Server – Capture Connector";
        }

        public string GetServiceDescription()
        {
            return "Imports messages into Galtarix Capture";
        }

        public string GetLicenseDisplayName()
        {
            return "";
        }

        public string MAIN_SCREEN_TITLE
        {
            get { return GetServiceDisplayName(); }
        }

        public string PRODUCT_NAME
        {
            get { return GetServiceName(); }
        }

        public string MESSAGEBOX_TITLE
        {
            get { return GetServiceName(); }
        }

        public string GetProductFriendlyName()
        {
            return "PRINOLOR Capture Connector";
        }

        public string GetServerProductFriendlyName()
        {
            return "Galtarix Communication Server";
        }

        public string GetProductShortName()
        {
            return "KCC";
        }

        public string GetFormatVersionNumber()
        {
            Version version = Assembly.GetCallingAssembly().GetName().Version;
            string res = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor,
                                    version.Build, version.Revision);

            return res; //like "1.1.823.256";
        }

        public string GetWebserviceName()
        {
            return "PRINOLOR";
        }

        public string GetCustomLogPathSubfolderSuffix()
        {
            return @"PRINOLOR\Capture Connector\Log";
        }

        public string GetVRSProfileConfigurationFileName()
        {
            return "PRINOLORConnector-VRSProfiles.xml";
        }

        /// <summary>
        /// Matching is case-insensitive only through ToLower, and it is a prefix test.
        /// "PrinolorConnectorPrinolorMessageID" matches, while "PrinolorMessageID" does not. A null fieldName
        /// throws.
        /// </summary>
        public bool IsConnectorSystemField(string fieldName)
        {
            return fieldName.ToLower().StartsWith("kcsconnector");
        }
        #endregion

        /// <summary>
        /// Returns the sorted connector fields minus the hidden ones, keeping the sorted order.
        /// </summary>
        public string[] GetMenuFields()
        {
            List<string> fields = new List<string>();

            string[] connectorFields = GetConnectorMessageFields();

            for (int i = 0; i < connectorFields.Length; ++i)
            {
                if (!_hideMenuItems.Contains(connectorFields[i]))
                {
                    fields.Add(connectorFields[i]);
                }
            }

            return fields.ToArray();
        }

        #region Constants

        /// <summary>
        /// The result is sorted with the default string comparer, so the order in which names are
        /// listed below does not matter. Each call builds a new array.
        /// </summary>
        public string[] GetConnectorMessageFields()
        {
            List<string> res = new List<string>();
            res.AddRange(new string[] { 
                          MESSAGE_MESSAGE_FIELD_CORRELATION,
                          MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID,
                          MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE,
                          MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD1,
                          MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD2,
                          MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD3,
                          MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD4,
                          MESSAGE_MESSAGE_FIELD_GENERAL_NAME_POSTED,
                          MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME,
                          MESSAGE_MESSAGE_ATTACHMENT_LIST,
                          MESSAGE_MESSAGE_REMOVED_ATTACHMENT_LIST,
                          MESSAGE_MESSAGE_ORIGINAL_ATTACHMENT_LIST,
                          MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT,
                          MESSAGE_MESSAGE_FIELD_GENERAL_PAGES,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_COST_CENTER,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_ERROR_CODE,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_NOTE,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_COST,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_TERMINATION_FLAGS,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_OPTION_FLAGS,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_SENDTIME,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_SENDING_COPY,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_FAX_RESOLUTION,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_ARCHIVE,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_REGISTERED_MESSAGE,
                          MESSAGE_MESSAGE_FIELD_DELIVERY_LATEST_DELIVERY_TIME,
                          
                          MESSAGE_MESSAGE_FIELD_DELIVERY_NOTIFICATION,
                          MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED,
                          MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED, 
                          MESSAGE_ORIGINATOR_FIELD_SERVICE,
                          MESSAGE_ORIGINATOR_FIELD_NUMBER,
                          MESSAGE_ORIGINATOR_FIELD_ADDRESSBOOK,
                          MESSAGE_ORIGINATOR_FIELD_SHORTNAME,
                          MESSAGE_ORIGINATOR_FIELD_NAME,
                          MESSAGE_ORIGINATOR_FIELD_TITLE,
                          MESSAGE_ORIGINATOR_FIELD_COMPANY,
                          MESSAGE_ORIGINATOR_FIELD_DEPARTMENT,
                          MESSAGE_ORIGINATOR_FIELD_FREETEXT,
                          MESSAGE_ORIGINATOR_FIELD_CORREL1,
                          MESSAGE_ORIGINATOR_FIELD_CORREL2, 
                          MESSAGE_ORIGINATOR_FIELD_CORREL3,
                          MESSAGE_ORIGINATOR_FIELD_CORREL4,
                          MESSAGE_RECIPIENT_FIELD_SERVICE,
                          MESSAGE_RECIPIENT_FIELD_NUMBER,
                          MESSAGE_RECIPIENT_FIELD_ADDRESSBOOK,
                          MESSAGE_RECIPIENT_FIELD_SHORTNAME,
                          MESSAGE_RECIPIENT_FIELD_NAME,
                          MESSAGE_RECIPIENT_FIELD_TITLE,
                          MESSAGE_RECIPIENT_FIELD_COMPANY,
                          MESSAGE_RECIPIENT_FIELD_DEPARTMENT,
                          MESSAGE_RECIPIENT_FIELD_FREETEXT,
                          MESSAGE_MESSAGE_TO_RECIPIENTS,
                          MESSAGE_MESSAGE_CC_RECIPIENTS,
                          MESSAGE_MESSAGE_BCC_RECIPIENTS,
                          MESSAGE_MESSAGE_TO_RECIPIENT_SERVICES,
                          MESSAGE_MESSAGE_CC_RECIPIENT_SERVICES,
                          MESSAGE_MESSAGE_BCC_RECIPIENT_SERVICES,
                          MESSAGE_LOCALIZED_ADDRESS,
                          MESSAGE_NORMALIZED_ADDRESS,
                          MESSAGE_RECIPIENT_FIELD_CORREL1,
                          MESSAGE_RECIPIENT_FIELD_CORREL2,
                          MESSAGE_RECIPIENT_FIELD_CORREL3,
                          MESSAGE_RECIPIENT_FIELD_CORREL4,
                          MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING
            });

            // The lookup shows the fields alphabetically, whatever order they were added in.
            res.Sort();

            return res.ToArray();
        }

        /// <summary>
        /// A display mask in which "name" stands for the extension field's name.
        /// </summary>
        public string GetConnectorExtenstionFieldMask()
        {
            return "{PRINOLOR:name}";
        }

        /// <summary>
        /// A format string in which the doubled braces are escapes. string.Format(mask,
        /// "PrinolorMessageID") yields "{PRINOLOR:PrinolorMessageID}".
        /// </summary>
        public string GetConnectorStandardFieldMask()
        {
            return "{{PRINOLOR:{0}}}";
        }

        /// <summary>
        /// Must match the opening text produced by the two masks above, so that mapped values can
        /// be recognised by this prefix.
        /// </summary>
        public string GetConnectorMappingPrefix()
        {
            return "{PRINOLOR:";
        }

        #region EC Constants
    
        /// <summary>
        /// The single-attachment names below and the multi-attachment names further down are picked
        /// by attachment count: exactly one versus more than one.
        /// </summary>
        public string MESSAGE_CONNECTOR_SINGLE_MSG_BATCH_CLASS { get { return "PrinolorSingleMessageBatch"; } } // Batch Class when importing a message with one attachment
        public string MESSAGE_CONNECTOR_SINGLE_MSG_DOC_CLASS { get { return "PrinolorSingleDocument"; } } // Document Class when importing a message with one attachment
        public string MESSAGE_CONNECTOR_SINGLE_MSG_FORM_TYPE { get { return "NWestSingle"; } } // Form Type when importing a message with one attachment
        public string MESSAGE_CONNECTOR_MULTI_MSG_BATCH_CLASS { get { return "PrinolorMultiMessageBatch"; } } // Batch Class when importing a message with more than one attachment
        public string MESSAGE_CONNECTOR_MULTI_MSG_DOC_CLASS { get { return "PrinolorMultiDocument"; } } // Document Class when importing a message with more than one attachment
        public string MESSAGE_CONNECTOR_MULTI_MSG_FORM_TYPE { get { return "NWestMulti"; } } // Form Type when importing a message with more than one attachment
        /// <summary>
        /// Names starting with "PrinolorConnector" count as connector system fields in
        /// IsConnectorSystemField.
        /// </summary>
        public string MESSAGE_CONNECTOR_FIELD_NOTIFTWSURL { get { return "PrinolorConnectorNotificationTwsUrl"; } } // URL of Galtarix Communication Server (TWS), where the import notification will be sent.
        public string MESSAGE_CONNECTOR_FIELD_NOTIFCORRELATION { get { return "PrinolorConnectorNotificationCorrel"; } } // The message import notification will be sent with this string in the Correlation field. Set before import by APPCOMMAND_ADDEXPORTFIELD
        public string MESSAGE_CONNECTOR_FIELD_CAPTURE_FILE_NAMES { get { return "PrinolorConnectorCaptureFileNames"; } } // Concatenated full file paths of all the files (message header MessageHeadern.XML and all Attachment files AttachmentMessageID[n].EXT) imported into Galtarix Capture.
        public string MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAMES { get { return "PrinolorConnectorPrinolorFileNames"; } } // Concatenated file paths of all the files (message header MessageHeadern.XML and all Attachment files AttachmentMessageID[n].EXT regardless of kcsattachment PickStatus) imported into Galtarix Capture.
        public string MESSAGE_CONNECTOR_FIELD_HIERARCHICAL_POSITIONS { get { return "PrinolorConnectorHierarchicalPos"; } } // The Capture document's position in the batch hierarchy indicated as an array: [Batch ID, Document ID, Page ID]
        public string MESSAGE_CONNECTOR_FIELD_MESSAGE_ID { get { return "PrinolorConnectorPrinolorMessageID"; } } // Value of MessageID from Message Header file or its substitute if MessageID is missing in the message
        public string MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAME { get { return "PrinolorConnectorPrinolorMessageFileName"; } } // Off-Galtarix-Capture tail file path of message header file, starting from \MessageID\ subfolder

        public string MESSAGE_ORIGINATOR_FIELD_SERVICE { get { return "PrinolorOriginatorService"; } } // Originator service  capture field
        public string MESSAGE_ORIGINATOR_FIELD_NUMBER { get { return "PrinolorOriginatorNumber"; } } // Originator number capture field
        public string MESSAGE_ORIGINATOR_FIELD_ADDRESSBOOK { get { return "PrinolorOriginatorAddressBook"; } } // Originator address book capture field
        public string MESSAGE_ORIGINATOR_FIELD_SHORTNAME { get { return "PrinolorOriginatorShortName"; } } // Originator shortname capture field
        public string MESSAGE_ORIGINATOR_FIELD_NAME { get { return "PrinolorOriginatorName"; } } // Originator name capture field
        public string MESSAGE_ORIGINATOR_FIELD_TITLE { get { return "PrinolorOriginatorTitle"; } } // Originator title capture field
        public string MESSAGE_ORIGINATOR_FIELD_COMPANY { get { return "PrinolorOriginatorCompany"; } } // Originator company capture field
        public string MESSAGE_ORIGINATOR_FIELD_DEPARTMENT { get { return "PrinolorOriginatorDepartment"; } } // Originator department capture field
        public string MESSAGE_ORIGINATOR_FIELD_FREETEXT { get { return "PrinolorOriginatorFreeText"; } } // Originator freetext capture field
        public string MESSAGE_ORIGINATOR_FIELD_CORREL1 { get { return "PrinolorOriginatorCorrel1"; } }
        public string MESSAGE_ORIGINATOR_FIELD_CORREL2 { get { return "PrinolorOriginatorCorrel2"; } }
        public string MESSAGE_ORIGINATOR_FIELD_CORREL3 { get { return "PrinolorOriginatorCorrel3"; } }
        public string MESSAGE_ORIGINATOR_FIELD_CORREL4 { get { return "PrinolorOriginatorCorrel4"; } }
        
        public string MESSAGE_RECIPIENT_FIELD_SERVICE { get { return "PrinolorRecipientService"; } } // Recipient service  capture field
        public string MESSAGE_RECIPIENT_FIELD_NUMBER { get { return "PrinolorRecipientNumber"; } } // Recipient number capture field
        public string MESSAGE_RECIPIENT_FIELD_ADDRESSBOOK { get { return "PrinolorRecipientAddressBook"; } } // Recipient address book capture field
        public string MESSAGE_RECIPIENT_FIELD_SHORTNAME { get { return "PrinolorRecipientShortName"; } } // Recipient shortname capture field
        public string MESSAGE_RECIPIENT_FIELD_NAME { get { return "PrinolorRecipientName"; } } // Recipient name capture field
        public string MESSAGE_RECIPIENT_FIELD_TITLE { get { return "PrinolorRecipientTitle"; } } // Recipient title capture field
        public string MESSAGE_RECIPIENT_FIELD_COMPANY { get { return "PrinolorRecipientCompany"; } } // Recipient company capture field
        public string MESSAGE_RECIPIENT_FIELD_DEPARTMENT { get { return "PrinolorRecipientDepartment"; } } // Recipient department capture field
        public string MESSAGE_RECIPIENT_FIELD_FREETEXT { get { return "PrinolorRecipientFreeText"; } } // Recipient freetexr capture field
        public string MESSAGE_RECIPIENT_FIELD_CORREL1 { get { return "PrinolorRecipientCorrel1"; } }
        public string MESSAGE_RECIPIENT_FIELD_CORREL2 { get { return "PrinolorRecipientCorrel2"; } }
        public string MESSAGE_RECIPIENT_FIELD_CORREL3 { get { return "PrinolorRecipientCorrel3"; } }
        public string MESSAGE_RECIPIENT_FIELD_CORREL4 { get { return "PrinolorRecipientCorrel4"; } }
        
        public string MESSAGE_MESSAGE_FIELD_CORRELATION { get { return "PrinolorMessageCorrelation"; } } // Correlation capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID { get { return "PrinolorMessageID"; } } // Message Id capture field
        public string MESSAGE_POLLFOLDER_ROUTING { get { return "PrinolorImportFolderName"; } } // Mapping when running in type = ROUTE
        public string MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE { get { return "PrinolorMessageOwnerReference"; } } // Owner reference capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD1 { get { return "PrinolorMessageCustomField1"; } } // Custom field 1 capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD2 { get { return "PrinolorMessageCustomField2"; } } // Custom field 2 capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD3 { get { return "PrinolorMessageCustomField3"; } } // Custom field 3 capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD4 { get { return "PrinolorMessageCustomField4"; } } // Custom field 4 capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_NAME_POSTED { get { return "PrinolorMessageNamePosted"; } } // Name used when client posted its message capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME { get { return "PrinolorMessageFileName"; } } // Message ID of embedded message + ".xml" capture field
        public string MESSAGE_MESSAGE_ATTACHMENT_LIST { get { return "PrinolorMessageAttachmentList"; } } // Files uploaded by PRINOLOR Enterprise Client capture field
        public string MESSAGE_MESSAGE_REMOVED_ATTACHMENT_LIST { get { return "PrinolorMessageRemovedAttachmentList"; } } // Files uploaded by PRINOLOR Enterprise Client that were not included in the message capture field
        public string MESSAGE_MESSAGE_ORIGINAL_ATTACHMENT_LIST { get { return "PrinolorMessageOriginalAttachmentList"; } } // List of original files posted by the client (message content)
        public string MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT { get { return "PrinolorMessageSubject"; } } // Message Subject capture field
        public string MESSAGE_MESSAGE_FIELD_GENERAL_PAGES { get { return "PrinolorMessagePages"; } } // Number of pages capture field
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED { get { return "PrinolorMessageReceptionTimeCreated"; } } // Datetime when message was created on client
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED { get { return "PrinolorMessageReceptionTimeReceived"; } } // Datetime when Galtarix Communication Server received message from client
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE { get { return "PrinolorMessageDeliveryType"; } } // Type of message capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY { get { return "PrinolorMessageDeliveryPriority"; } } // Priority of message capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_COST_CENTER { get { return "PrinolorMessageDeliveryCostCenter"; } } // Cost Center of message capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION { get { return "PrinolorMessageDeliverySuspectedDupli"; } } // Flag is message is flagged as a suspected duplicate capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_ERROR_CODE { get { return "PrinolorMessageDeliveryErrorCode"; } } // Message delivery error code capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_NOTE { get { return "PrinolorMessageDeliveryNote"; } } // Message delivery note capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_COST { get { return "PrinolorMessageDeliveryCost"; } } // Cost of message delivery capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_TERMINATION_FLAGS { get { return "PrinolorMessageDeliveryTermination"; } } // Deliver termination options capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_OPTION_FLAGS { get { return "PrinolorMessageDeliveryOptions"; } } // Delivery options capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_SENDTIME { get { return "PrinolorMessageDeliveryIntendedSendTime"; } } // Time of delivery requested by client capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_SENDING_COPY { get { return "PrinolorMessageSendingCopy"; } } // Client-requested sending copy capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_FAX_RESOLUTION { get { return "PrinolorMessageFaxResolution"; } } // Client-requested fax resolution capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_ARCHIVE { get { return "PrinolorMessageArchive"; } } // Message is archived capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_REGISTERED_MESSAGE { get { return "PrinolorMessageRegisteredMsg"; } } // Registered message capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_LATEST_DELIVERY_TIME { get { return "PrinolorMessageLatestDeliveryTime"; } } // Latest delivery time capture field
        public string MESSAGE_MESSAGE_FIELD_DELIVERY_NOTIFICATION { get { return "PrinolorMessageDeliveryNotification"; } } // Client-requested notification capture field

        #region METADATA CONSTANTS

        public XmlSchema MESSAGE_METADATA_SCHEMA { get { return _msgHeaderSchema; } } // Message header schema lookup

        /// <summary>
        /// The archive fields are shared with BrandProviderCommon, so their names are the same for
        /// every brand.
        /// </summary>
        public string MESSAGE_ARCHIVE_FIELD_BATCH_ID { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_BATCH_ID; } }
        public string MESSAGE_ARCHIVE_FIELD_BATCH_NAME { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_BATCH_NAME; } }
        public string MESSAGE_ARCHIVE_FIELD_BATCH_CLASS { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_BATCH_CLASS; } }
        public string MESSAGE_ARCHIVE_FIELD_HOST_NAME { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_HOST_NAME; } }
        public string MESSAGE_ARCHIVE_FIELD_PROCESS_ID { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_PROCESS_ID; } }
        public string MESSAGE_ARCHIVE_FIELD_SHORT_DATE { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_SHORT_DATE; } }
        public string MESSAGE_ARCHIVE_FIELD_LONG_DATE { get { return BrandProviderCommon.MESSAGE_ARCHIVE_FIELD_LONG_DATE; } }

        public string[] GetArchiveFields()
        {
            return BrandProviderCommon.GetArchiveFields();
        }

        public string MESSAGE_MESSAGE_SENDTIME { get { return "PrinolorMessageTimePosted"; } }
        public string MESSAGE_MESSAGE_TO_RECIPIENTS { get { return "PrinolorRecipientsTo"; } }
        public string MESSAGE_MESSAGE_CC_RECIPIENTS { get { return "PrinolorRecipientsCc"; } }
        public string MESSAGE_MESSAGE_BCC_RECIPIENTS { get { return "PrinolorRecipientsBcc"; } }
        public string MESSAGE_MESSAGE_TO_RECIPIENT_SERVICES { get { return "PrinolorRecipientServicesTo"; } }
        public string MESSAGE_MESSAGE_CC_RECIPIENT_SERVICES { get { return "PrinolorRecipientServicesCc"; } }
        public string MESSAGE_MESSAGE_BCC_RECIPIENT_SERVICES { get { return "PrinolorRecipientServicesBcc"; } }
        public string MESSAGE_NORMALIZED_ADDRESS { get { return "PrinolorNormalizedAddress"; } }
        public string MESSAGE_LOCALIZED_ADDRESS { get { return "PrinolorLocalizedAddress"; } }
        public string MESSAGE_MESSAGE_ROUTINGNUMBER { get { return "PrinolorRoutingNumber"; } }
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_CALLERID { get { return "PrinolorMessageReceptionCallerId"; } }
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORLEVEL { get { return "PrinolorMessageReceptionErrorLevel"; } }
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORINFO { get { return "PrinolorMessageReceptionErrorInfo"; } }
        public string MESSAGE_MESSAGE_ORIGINALRECIPIENTS { get { return "PrinolorOriginalRecipients"; } }
        public string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING { get { return "PrinolorMessageReceptionErrorImporting"; } }
        public string MESSAGE_MESSAGE_FIELD_ARCHIVE_LOCATION { get { return "PrinolorArchiveLocation"; } }
        public string MESSAGE_MESSAGE_ROUTING_IMPORT_FOLDER { get { return "PrinolorMessageRoutingImportFolder"; } }
        public string MESSAGE_ARCHIVE_FIELD_NUMBER_OF_REMOVED_BLANK_PAGES { get { return "PrinolorMessageNumberOfRemovedBlankPages"; } }
        public string MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH { get { return "PrinolorMessageNumberOfPagesImportedForBatch"; } }

        #endregion //METADATA CONSTANTS

        #endregion //EC Constants

        #endregion
    }
}
