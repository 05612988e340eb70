/*
 * Holds the settings for one import connection: the server URL and credentials, polling and
 * confirmation timing, an optional operating-time window, destination mappings, and the lists of
 * input sources (POP3 mailboxes, folders, fax configs, active imports). A freshly constructed
 * object leaves most references null, so callers run Default() or InitCommon() first, or assign
 * the lists themselves. Both methods read the default URL from BrandProviderRegistry. That
 * registry's IsPRINOLOR flag also decides which user and password GetServerUser and
 * GetServerPassword return. LiceneNeeded walks the input-source lists to work out which licensed
 * features an active connection uses. EventLogID groups the numeric event identifiers in the 38000
 * range.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    [Serializable]
    public class ConnectionConfig
    {
        /// <summary>
        /// One destination mapping. Subject, Originator and InputSourceName start as "*", while
        /// Service and Address start as null. Every setter except RecipientList returns early when
        /// the new value equals the stored one; no other work follows, so the result is the same as
        /// a plain assignment.
        /// </summary>
        public class ConnectionDestinationMapping
        {
            int _id;
            string _service = null;
            string _address = null;
            string _subject = "*";
            string _originator = "*";
            string _inputSourceName = "*";
            int _destinationid;
            /// <summary>
            /// Starts as null, and its setter stores the value with no equality check.
            /// </summary>
            string _recipientlist;

            public int Id
            {
                get { return _id; }
                set
                {
                    if (_id == value)
                        return;

                    _id = value;
                }
            }

            public string Service
            {
                get { return _service; }
                set
                {
                    // String == compares by value in C#, so an equal string held in a different
                    // instance is also skipped.
                    if (_service == value)
                        return;

                    _service = value;
                }
            }

            public string Address
            {
                get { return _address; }
                set
                {
                    if (_address == value)
                        return;

                    _address = value;
                }
            }

            public int DestinationId
            {
                get { return _destinationid; }
                set
                {
                    if (_destinationid == value)
                        return;

                    _destinationid = value;
                }
            }

            public string RecipientList
            {
                get { return _recipientlist; }
                set
                {
                    _recipientlist = value;
                }
            }

            public string Subject
            {
                get { return _subject; }
                set
                {
                    if (_subject == value)
                        return;

                    _subject = value;
                }
            }

            public string Originator
            {
                get { return _originator; }
                set
                {
                    if (_originator == value)
                        return;

                    _originator = value;
                }
            }
            public string InputSourceName
            {
                get { return _inputSourceName; }
                set
                {
                    if (_inputSourceName == value)
                        return;

                    _inputSourceName = value;
                }
            }
        };

        //general
        public int Id;

        /// <summary>
        /// Default() sets this to false; InitCommon() leaves it unchanged.
        /// </summary>
        public bool IsNew;

        // connection info
        string _connectionName;

        [XmlElement(ElementName = "TwsUrl")]
        string _twsUrl = null;

        [XmlElement(ElementName = "ValidateTLSCertificate")]
        bool _validateTLSCert;

        /// <summary>
        /// Both initialisation methods set this to 60.
        /// </summary>
        public int PollIntervalSeconds;

        /// <summary>
        /// The password and user start as string.Empty, unlike McPassword, which starts as null.
        /// </summary>
        string _twsPassword = string.Empty;
        string _twsUser = string.Empty;

        /// <summary>
        /// Both initialisation methods set UseOperatingTime to false but never assign the start and
        /// end times, so these keep DateTime's default value unless set elsewhere.
        /// </summary>
        public bool UseOperatingTime;
        public DateTime OperatingTimeStart;
        public DateTime OperatinTimeEnd;
        [XmlElement(ElementName = "IsActive")]
        bool _isActive = false;

        [XmlElement(ElementName = "TimeBasePRINOLOR")]
        string _timeBasePRINOLOR = null;

        /// <summary>
        /// Both initialisation methods set this to 3600 seconds, which is one hour.
        /// </summary>
        public int ConfirmationTimeoutSeconds;
        /// <summary>
        /// Stays null until an initialisation method or the DesinationMappings setter assigns a
        /// list.
        /// </summary>
        List<ConnectionDestinationMapping> _destinationMappings = null;
        /// <summary>
        /// The initialisation methods replace this with a new mapping whose filters are "*" and
        /// whose Service and Address are null.
        /// </summary>
        public ConnectionDestinationMapping DefaultDestination = null;

        /// <summary>
        /// All four lists are null after construction. LiceneNeeded iterates them whenever IsActive
        /// is true, so they must be assigned before it is called.
        /// </summary>
        public List<Pop3MailBox> Pop3MailboxList = null;
        public List<FolderImportConfig> FolderImportConfigList = null;
        public List<FaxImportConfig> FaxImportConfigList = null;
        public List<ActiveImport> ActiveImports = null;
        /// <summary>
        /// Neither initialisation method assigns this, so it stays null unless set directly.
        /// </summary>
        public SmtpOutboundMailBox SmtpOutboundMailbox = null;
        /// <summary>
        /// Not part of the brand logic; GetServerPassword() uses McPassword instead of TwsPassword
        /// only when the brand is not PRINOLOR.
        /// </summary>
        public List<string> QueueList = null;

        /// <summary>
        /// Only GetServerPassword reads this, and only when the brand is not PRINOLOR; the stored
        /// value is passed as-is to ConfigInfo.DecryptPassword.
        /// </summary>
        public String McPassword = null;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor. This one sets nothing, so the
        /// lists and DefaultDestination stay null.
        /// </summary>
        public ConnectionConfig()
        {
        }

        public string ConnectionName
        {
            get { return _connectionName; }
            set { _connectionName = value; }
        }

        public string TwsUrl
        {
            get { return _twsUrl; }
            set { _twsUrl = value; }
        }

        public bool ValidateTLSCertificate
        {
            get { return _validateTLSCert; }
            set { _validateTLSCert = value; }
        }


        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }


        public string TimeBasePRINOLOR
        {
            get { return _timeBasePRINOLOR; }
            set { _timeBasePRINOLOR = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so callers that add or remove entries change
        /// this configuration directly.
        /// </summary>
        public List<ConnectionDestinationMapping> DesinationMappings
        {
            get { return _destinationMappings; }
            set { _destinationMappings = value; }
        }


        /// <summary>
        /// The PRINOLOR brand uses the configured user; any other brand always logs in as the fixed
        /// account "process".
        /// </summary>
        public string GetServerUser()
        {
            // The brand flag is read on every call. If TwsUser was never set, the PRINOLOR branch
            // returns string.Empty.
            if (BrandProviderRegistry.IsPRINOLOR)
                return TwsUser;

            return "process";
        }

        /// <summary>
        /// The value to decrypt is chosen per call: TwsPassword (string.Empty unless set) for
        /// PRINOLOR, otherwise McPassword (null unless set). Whatever ConfigInfo.DecryptPassword
        /// returns is passed back unchanged.
        /// </summary>
        public GaltarixSecureString GetServerPassword()
        {
            if (BrandProviderRegistry.IsPRINOLOR)
                return ConfigInfo.DecryptPassword(TwsPassword);

            return ConfigInfo.DecryptPassword(McPassword);
        }


        public string TwsPassword
        {
            get { return _twsPassword; }
            set { _twsPassword = value; }
        }
        public string TwsUser
        {
            get { return _twsUser; }
            set { _twsUser = value; }
        }

        /// <summary>
        /// Resets the connection to defaults and replaces every list with a new empty one,
        /// discarding any existing entries. It differs from InitCommon() only in clearing IsNew and
        /// setting ConnectionName to string.Empty. It leaves alone Id, the credentials, McPassword,
        /// TimeBasePRINOLOR, ValidateTLSCertificate, the operating-time bounds and
        /// SmtpOutboundMailbox.
        /// </summary>
        public void Default()
        {

            IsNew = false;
            ConnectionName = string.Empty;

            // The URL comes from the registry instance, so the registry must be usable before this
            // method runs.
            TwsUrl = BrandProviderRegistry.Instance().GetDefaultUrl();

            PollIntervalSeconds = 60;
            ConfirmationTimeoutSeconds = 3600; 
            QueueList = new List<string>();

            IsActive = true;

            UseOperatingTime = false;


            DesinationMappings = new List<ConnectionDestinationMapping>();
            DefaultDestination = new ConnectionDestinationMapping();


            // POP3 setup
            Pop3MailboxList = new List<Pop3MailBox>();

            FolderImportConfigList = new List<FolderImportConfig>();

            FaxImportConfigList = new List<FaxImportConfig>();

            ActiveImports = new List<ActiveImport>();
        }

        /// <summary>
        /// Does the same work as Default() but names the connection "New Connection" and leaves
        /// IsNew as it was.
        /// </summary>
        public void InitCommon()
        {
            ConnectionName = "New Connection";

            TwsUrl = BrandProviderRegistry.Instance().GetDefaultUrl();

            PollIntervalSeconds = 60;
            ConfirmationTimeoutSeconds = 3600;
            QueueList = new List<string>();

            IsActive = true;

            UseOperatingTime = false;


            DesinationMappings = new List<ConnectionDestinationMapping>();
            DefaultDestination = new ConnectionDestinationMapping();


            // POP3 setup
            Pop3MailboxList = new List<Pop3MailBox>();

            FolderImportConfigList = new List<FolderImportConfig>();

            FaxImportConfigList = new List<FaxImportConfig>();

            ActiveImports = new List<ActiveImport>();
        }
        /// <summary>
        /// Returns an empty list when the connection itself is inactive. Otherwise it adds features
        /// from active imports first, then at most one Email for POP3, one Fax and one File.
        /// </summary>
        public List<eKICEDFeatures> LiceneNeeded()
        {
            var needed = new List<eKICEDFeatures>();
            if (IsActive)
            {
                // Each active import adds its feature with no duplicate check. For example, two
                // active FOIP imports and one active SMTP import give [Foip, Foip, Email]. Any
                // other connector value adds nothing.
                foreach (var active in ActiveImports)
                {
                    if (active.IsActive)
                    {
                        if (active.Connector == eActiveImportType.FOIP)
                            needed.Add(eKICEDFeatures.Foip);
                        if (active.Connector == eActiveImportType.SMTP)
                            needed.Add(eKICEDFeatures.Email);
                        if (active.Connector == eActiveImportType.WS)
                            needed.Add(eKICEDFeatures.Webservice);
                    }
                }

                // Email is added at most once here. With [Email] already collected from an SMTP
                // import, an active mailbox fails the Contains check and the loop runs on without
                // adding. With no Email yet, the first active mailbox adds it and the loop stops.
                foreach (Pop3MailBox pop in Pop3MailboxList)
                {
                    if (pop.IsActive && !needed.Contains(eKICEDFeatures.Email))
                    {
                        needed.Add(eKICEDFeatures.Email);
                        break;
                    }
                }
                // The loop stops at the first active fax config, so Fax appears at most once
                // however many are active.
                foreach (FaxImportConfig fco in FaxImportConfigList)
                {
                    if (fco.IsActive)
                    {
                        needed.Add(eKICEDFeatures.Fax);
                        break;
                    }
                }
                // Same rule for folders: one File entry for the first active folder config, none
                // if all are inactive.
                foreach (FolderImportConfig fco in FolderImportConfigList)
                {
                    if (fco.IsActive)
                    {
                        needed.Add(eKICEDFeatures.File);
                        break;
                    }
                }

            }
            return needed;
        }
        /// <summary>
        /// Returns "New Connection" after InitCommon(), an empty string after Default(), and null
        /// before either if no name was assigned.
        /// </summary>
        public override string ToString()
        {
              return ConnectionName;
        }
    }

    /// <summary>
    /// Event identifiers kept as static readonly ints rather than const, so callers read the values
    /// at run time instead of compiling them in.
    /// </summary>
    public class EventLogID
    {
        public static readonly int TCM_AEF_KC_PLUGIN_GENERAL_WARNING = 38000;
        public static readonly int TCM_AEF_SENDING_BATCH_2_QC_WARNING = 38002;
        public static readonly int TCM_AEF_LICENSE_EXPIRES_SOON_WARNING = 38003;
        public static readonly int TCM_AEF_PROC_DOCS_AS_INDEPENDENT_BATCHES_WARNING = 38009;
        public static readonly int TCM_AEF_DOC_CONVERSION_WARNING = 38010;
        //Error 
        public static readonly int TCM_AEF_KC_PLUGIN_STARTUP_ERROR = 38001;
        public static readonly int TCM_AEF_SYSTEM_ERROR_STOPPING_CONNECTION_ERROR = 38004;
        public static readonly int TCM_AEF_SYSTEM_ERROR_STOPPING_CONNECTION_WITH_RECOVERY_ERROR = 38005;
        public static readonly int TCM_AEF_SYSTEM_ERROR_RECOVRY_FAILED_ERROR = 38006;
        public static readonly int TCM_AEF_SYSTEM_ERROR_RECOVRY_SUCCESS_INFO = 38007;
        public static readonly int TCM_AEF_CANNOT_INIT_LICENSE_ERROR = 38008;
        public static readonly int TCM_AEF_CANNOT_LOAD_CONFIGURATION_ERROR = 38010;
        public static readonly int TCM_AEF_CANNOT_START_WEBSERVICES_ERROR = 38011;
        public static readonly int TCM_AEF_CANNOT_STOP_WEBSERVICES_ERROR = 38012;
        public static readonly int TCM_AEF_CANNOT_RESET_PASSIVE_INPUTS_ERROR = 38013;
        public static readonly int TCM_AEF_CANNOT_GET_PASSIVE_INPUT_STATUS = 38014;
        public static readonly int TCM_AEF_CANNOT_RETRIEVE_MESSAGE_HEADERS = 38015;
        public static readonly int TCM_AEF_CANNOT_CONFIRM_MESSAGE = 38016;
        public static readonly int TCM_AEF_RETRIEVE_MSGCONTENT_FAILED = 38017;
        public static readonly int TCM_AEF_KC_PLUGIN_TERMINATE_WITH_ERROR = 38018;
        public static readonly int TCM_AEF_KC_PLUGIN_EXCEPTION = 38019;
        public static readonly int TCM_AEF_KC_PLUGIN_VRS_ERROR = 38020;
        public static readonly int TCM_AEF_KC_PLUGIN_SENDNOTIF_ERROR = 38021;
        public static readonly int TCM_AEF_CANNOT_ADD_PASSIVE_INPUT = 38022;
        public static readonly int TCM_AEF_LOCK_STORE_ERROR = 38023;
        public static readonly int TCM_AEF_LOCK_STORE_TURNED_OFF = 38024;

        public static readonly int TCM_AEF_GENERAL_PASSIVE_INPUT_CONNECT_ERROR = 38030;

        public static readonly int TCM_AEF_SERVICE_STARTED_INFO = 38023;
        public static readonly int TCM_AEF_SERVICE_STOPPED_INFO = 38024;

        public static readonly int TCM_AEF_WEBSERVICE_STARTED_INFO = 38025;
        public static readonly int TCM_AEF_WEBSERVICE_STOPPED_INFO = 38026;
        public static readonly int TCM_AEF_GENERAL_INFO = 38027;
        public static readonly int TCM_AEF_LOCK_STORE_RECONNECT_CHECK_INFO = 38028;
        public static readonly int TCM_AEF_LOCK_STORE_RECONNECT_SUCCESS_INFO = 38029;

        public static readonly int TCM_AEF_KC_PLUGIN_ERR_LOGIN_KC = 38031;
        public static readonly int TCM_AEF_KC_PLUGIN_ERR_DOC_BUILDER_CREATE_DOCUMENT = 38032;
        public static readonly int TCM_AEF_KC_PLUGIN_ERR_DOC_BUILDER_IMPORT_IMAGE = 38033;
        public static readonly int TCM_AEF_KC_PLUGIN_OUT_OF_KFS_LICENSES = 38034;
        public static readonly int TCM_AEF_KC_MAX_FILE_LENGTH_REACHED = 38035;
        public static readonly int TCM_AEF_KC_PLUGIN_ERR_OPERATION_TIMEOUT = 38036;
        public static readonly int TCM_AEF_KC_PLUGIN_XMLAUTOIMPORT_MAPPING_INVALID = 38037;
        public static readonly int TCM_MSGBUILDER_FORMTYPE_NOT_FOUND = 38038;

    }
}
