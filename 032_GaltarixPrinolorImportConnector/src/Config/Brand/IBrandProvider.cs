/*
 * Declares what a brand provider must supply to the configuration side. It covers product and
 * service names, titles and versions, file and folder locations, the default URL and port, a
 * configuration validator, connection testing, Windows Forms dialogs for connections and
 * destination mappings, and a last-error slot. Most members are parameterless getters that return
 * the name of one message, originator, recipient, archive or routing field. The interface holds no
 * data of its own, so every value comes from whichever IBrandProvider instance the caller holds.
 * TestConnection reports success as a bool and passes user text back through an out string.
 */
using System.Xml.Schema;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand.ConfigValidation;
using System.Windows.Forms;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand
{
    public interface IBrandProvider
    {
        void SetCustomLogFilePath(string path);
        /// <summary>
        /// Returns the default port as an int; the matching default address comes separately from
        /// GetDefaultUrl as a string.
        /// </summary>
        int GetDefaultPort();
        /// <summary>
        /// Hands out the validator whose IsValidConnection, TestConnection and IsValidDestination
        /// return enum codes; that validator's two GetErrorDesc overloads turn those codes into
        /// text.
        /// </summary>
        IConfigValidationProvider GetConfigValidator();

        /// <summary>
        /// Returns a System.Windows.Forms.Form for the given connection; the whole ConfigInfo is
        /// passed too, so the form receives more than that one connection.
        /// </summary>
        Form CreateNewEditConnectionForm(ConnectionConfig connection, ConfigInfo configuration);
        /// <summary>
        /// Same pattern for a single destination mapping; the mapping type is nested in
        /// ConnectionConfig, and its owning connection is passed along with it.
        /// </summary>
        Form CreateNewDestMappingForm(ConnectionConfig connection, ConnectionConfig.ConnectionDestinationMapping mapping, ConfigInfo configuration);

        /// <summary>
        /// SetLastError takes a code and a description, and GetLastError hands a code and a
        /// description back through two out parameters, so the two calls work as a set and get
        /// pair.
        /// </summary>
        void SetLastError(int error, string description);
        void GetLastError(out int error, out string description);
        int GetBreakCodeForMessageException();

        string GetGaltarixProductName();
        string GetGaltarixProductVersion();
        /// <summary>
        /// Returns true on success. connectMessage carries text for the user in either case. The
        /// password stays in GaltarixSecureString so it is not passed around as a plain string.
        /// </summary>
        bool TestConnection(string url, string user, GaltarixSecureString password, out string connectMessage);
        
        /// <summary>
        /// Each location is its own parameterless getter returning a plain string, and there are
        /// four distinct log-related paths: panel log, config log, log file and logger file.
        /// </summary>
        string GetPanelLogFilePath();
        string GetConfigLogFilePath();
        string GetLogFilePath();
        string GetLoggerFilePath();
        string GetConfigFilePath();
        string GetXmlTypesPath();
        string GetSchemasPath();
        string GetHelpPath();
        string GetLicenseDisplayName();
        string GetDefaultUrl();
        string GetWebHelpPath();
        string GetFormatVersionNumber();
        string GetServiceName();
        string GetServiceDisplayName();
        string GetServiceDescription();
        string GetMessageConnectorServiceName();
        string GetServerWebServiceInterfaceFriendlyName();

        /// <summary>
        /// These three are read-only properties rather than Get methods; MESSAGEBOX_TITLE and
        /// MAIN_SCREEN_TITLE supply window captions.
        /// </summary>
        string PRODUCT_NAME { get; }
        string MESSAGEBOX_TITLE { get; }
        string MAIN_SCREEN_TITLE { get; }
        string GetProductFriendlyName();
        string GetServerProductFriendlyName();
        string GetProductShortName();
        string GetWebserviceName();
        string GetCustomLogPathSubfolderSuffix();
        string GetVRSProfileConfigurationFileName();
        /// <summary>
        /// Answers, for one field name, whether it is one of the connector's own fields;
        /// GetConnectorMessageFields returns names as an array, while the two masks and the prefix
        /// below are single strings.
        /// </summary>
        bool IsConnectorSystemField(string fieldName);
        string[] GetConnectorMessageFields();
        string GetConnectorExtenstionFieldMask();
        string GetConnectorStandardFieldMask();
        string GetConnectorMappingPrefix();
        /// <summary>
        /// Both return a message string used when the user must choose a content option or a
        /// conversion option.
        /// </summary>
        string MessageSelectContentOption();
        string MessageSelectCoversionOption();
        string[] GetArchiveFields();
        string[] GetMenuFields();

        /// <summary>
        /// Returned as a System.Xml.Schema.XmlSchema object rather than a path, which is why this
        /// file imports System.Xml.Schema; such an object can be added to an XmlSchemaSet for
        /// validation.
        /// </summary>
        XmlSchema MESSAGE_METADATA_SCHEMA { get; }
        /// <summary>
        /// Three names per mode, namely batch class, document class and form type, given once for
        /// single-message batches and once for multi-message batches.
        /// </summary>
        string MESSAGE_CONNECTOR_SINGLE_MSG_BATCH_CLASS { get; }
        string MESSAGE_CONNECTOR_SINGLE_MSG_DOC_CLASS { get; }
        string MESSAGE_CONNECTOR_SINGLE_MSG_FORM_TYPE { get; }
        string MESSAGE_CONNECTOR_MULTI_MSG_BATCH_CLASS { get; }
        string MESSAGE_CONNECTOR_MULTI_MSG_DOC_CLASS { get; }
        string MESSAGE_CONNECTOR_MULTI_MSG_FORM_TYPE { get; }

        string MESSAGE_CONNECTOR_FIELD_NOTIFTWSURL { get; }
        string MESSAGE_CONNECTOR_FIELD_NOTIFCORRELATION { get; }
        string MESSAGE_CONNECTOR_FIELD_CAPTURE_FILE_NAMES { get; }
        string MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAMES { get; }
        
        string MESSAGE_CONNECTOR_FIELD_HIERARCHICAL_POSITIONS { get; }
        
        string MESSAGE_CONNECTOR_FIELD_MESSAGE_ID { get; }
        
        string MESSAGE_CONNECTOR_FIELD_MESSAGE_FILE_NAME { get; } 

        /// <summary>
        /// Thirteen originator field names; the recipient block below uses the same thirteen
        /// suffixes in the same order, so the two lists mirror each other.
        /// </summary>
        string MESSAGE_ORIGINATOR_FIELD_SERVICE { get; }
        string MESSAGE_ORIGINATOR_FIELD_NUMBER { get; }
        string MESSAGE_ORIGINATOR_FIELD_ADDRESSBOOK { get; }
        string MESSAGE_ORIGINATOR_FIELD_SHORTNAME { get; }
        string MESSAGE_ORIGINATOR_FIELD_NAME { get; }
        string MESSAGE_ORIGINATOR_FIELD_TITLE { get; }
        string MESSAGE_ORIGINATOR_FIELD_COMPANY { get; }
        string MESSAGE_ORIGINATOR_FIELD_DEPARTMENT { get; }
        string MESSAGE_ORIGINATOR_FIELD_FREETEXT { get; }
        string MESSAGE_ORIGINATOR_FIELD_CORREL1 { get; }
        string MESSAGE_ORIGINATOR_FIELD_CORREL2 { get; }
        string MESSAGE_ORIGINATOR_FIELD_CORREL3 { get; }
        string MESSAGE_ORIGINATOR_FIELD_CORREL4 { get; }

        string MESSAGE_RECIPIENT_FIELD_SERVICE { get; }
        string MESSAGE_RECIPIENT_FIELD_NUMBER { get; }
        string MESSAGE_RECIPIENT_FIELD_ADDRESSBOOK { get; }
        string MESSAGE_RECIPIENT_FIELD_SHORTNAME { get; }
        string MESSAGE_RECIPIENT_FIELD_NAME { get; }
        string MESSAGE_RECIPIENT_FIELD_TITLE { get; }
        string MESSAGE_RECIPIENT_FIELD_COMPANY { get; }
        string MESSAGE_RECIPIENT_FIELD_DEPARTMENT { get; }
        string MESSAGE_RECIPIENT_FIELD_FREETEXT { get; }
        string MESSAGE_RECIPIENT_FIELD_CORREL1 { get; }
        string MESSAGE_RECIPIENT_FIELD_CORREL2 { get; }
        string MESSAGE_RECIPIENT_FIELD_CORREL3 { get; }
        string MESSAGE_RECIPIENT_FIELD_CORREL4 { get; }

        /// <summary>
        /// Message field names split into GENERAL, RECEPTION and DELIVERY groups by their middle
        /// word, with three attachment lists (current, removed, original) placed among them.
        /// </summary>
        string MESSAGE_MESSAGE_FIELD_CORRELATION { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_MESSAGE_ID { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_OWNER_REFERENCE { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD1 { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD2 { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD3 { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_CUSTOM_FIELD4 { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_NAME_POSTED { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_FILENAME { get; }
        string MESSAGE_MESSAGE_ATTACHMENT_LIST { get; }
        string MESSAGE_MESSAGE_REMOVED_ATTACHMENT_LIST { get; }
        string MESSAGE_MESSAGE_ORIGINAL_ATTACHMENT_LIST { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_SUBJECT { get; }
        string MESSAGE_MESSAGE_FIELD_GENERAL_PAGES { get; }
        string MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_CREATED { get; }
        string MESSAGE_MESSAGE_FIELD_RECEPTION_TIME_RECEIVED { get; }
        string MESSAGE_MESSAGE_FIELD_RECEPTION_CALLERID { get; }
        string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORLEVEL { get; }
        string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORIMPORTING { get; }
        string MESSAGE_MESSAGE_FIELD_RECEPTION_ERRORINFO { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_TYPE { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_PRIORITY { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_COST_CENTER { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_SUSPECT_DUPLICATION { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_ERROR_CODE { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_NOTE { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_COST { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_TERMINATION_FLAGS { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_OPTION_FLAGS { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_SENDTIME { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_SENDING_COPY { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_FAX_RESOLUTION { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_ARCHIVE { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_REGISTERED_MESSAGE { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_LATEST_DELIVERY_TIME { get; }
        string MESSAGE_MESSAGE_FIELD_DELIVERY_NOTIFICATION { get; }

        /// <summary>
        /// Archive field names cover the batch ID, name and class, the host name, the process ID,
        /// and short and long dates; the block then continues with recipient and routing names.
        /// </summary>
        string MESSAGE_ARCHIVE_FIELD_BATCH_ID { get; }
        string MESSAGE_ARCHIVE_FIELD_BATCH_NAME { get; }
        string MESSAGE_ARCHIVE_FIELD_BATCH_CLASS { get; }
        string MESSAGE_ARCHIVE_FIELD_HOST_NAME { get; }
        string MESSAGE_ARCHIVE_FIELD_PROCESS_ID { get; }
        string MESSAGE_ARCHIVE_FIELD_SHORT_DATE { get; }
        string MESSAGE_ARCHIVE_FIELD_LONG_DATE { get; }
        /// <summary>
        /// Recipient lists and their services come in TO, CC and BCC triples, six getters in all.
        /// </summary>
        string MESSAGE_MESSAGE_SENDTIME { get; }
        string MESSAGE_MESSAGE_TO_RECIPIENTS { get; }
        string MESSAGE_MESSAGE_CC_RECIPIENTS { get; }
        string MESSAGE_MESSAGE_BCC_RECIPIENTS { get; }
        string MESSAGE_MESSAGE_TO_RECIPIENT_SERVICES { get; }
        string MESSAGE_MESSAGE_CC_RECIPIENT_SERVICES { get; }
        string MESSAGE_MESSAGE_BCC_RECIPIENT_SERVICES { get; }
        string MESSAGE_LOCALIZED_ADDRESS { get; }
        string MESSAGE_NORMALIZED_ADDRESS { get; }
        string MESSAGE_MESSAGE_ROUTINGNUMBER { get; }
        string MESSAGE_POLLFOLDER_ROUTING { get; }
        string MESSAGE_MESSAGE_ORIGINALRECIPIENTS { get; }
        string MESSAGE_MESSAGE_FIELD_ARCHIVE_LOCATION { get; }
        string MESSAGE_MESSAGE_ROUTING_IMPORT_FOLDER { get; }
        /// <summary>
        /// The list ends with two page counts: blank pages removed, and pages imported for a batch.
        /// </summary>
        string MESSAGE_ARCHIVE_FIELD_NUMBER_OF_REMOVED_BLANK_PAGES { get; }
        string MESSAGE_NUMBER_OF_PAGES_IMPORTED_FOR_BATCH { get; }
    }
}
