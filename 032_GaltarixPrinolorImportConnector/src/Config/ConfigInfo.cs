using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.Security;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    /// <summary>
    /// Root of the connector configuration: connections, destinations and the global Capture,
    /// instance, logging and web service settings. It is stored with XmlSerializer in the brand's
    /// configuration file; the configuration tool saves it and the service loads it.
    /// </summary>
    [Serializable]
    [XmlRoot("ConfigInfo")]
    public class ConfigInfo
    {
        /// <summary>
        /// Set by the configuration tool whenever a change was saved that the running service
        /// has not seen yet.
        /// </summary>
        public static bool IsConfigAltered;

        /// <summary>
        /// After VRS, single TIFF pages are merged back into one file.
        /// </summary>
        public static bool MergeSingelTiffPagesAfterVRS = true;

        public List<ConnectionConfig> Connections = new List<ConnectionConfig>();
        public List<DestinationConfig> Destinations = new List<DestinationConfig>();
        public InstanceConfiguration InstanceConfiguration = new InstanceConfiguration();
        public WebServicesConfiguration WebservicesConfiguration = new WebServicesConfiguration();

        public string LanguageId = "en-US";
        public string CustomLogFilePath = string.Empty;

        public string CaptureUserId = string.Empty;
        public string CapturePassword = string.Empty;
        public bool CaptureUseUtcTime;
        public bool CaptureCacheImportInstance;
        public int CaptureCacheImportPoolSize = 1;

        public bool LockStoreEnabled;

        /// <summary>
        /// Shared folder that holds the message locks of all nodes; empty means the "Locks"
        /// folder next to the configuration file.
        /// </summary>
        public string LockStorePath = string.Empty;

        /// <summary>
        /// Minutes after which the lock delete worker removes lock files in state OK, and those
        /// still in an action state; whether it retries failed confirmations.
        /// </summary>
        public int LockStoreOKTimeoutMin = 60;
        public int LockStoreActionTimeoutMin = 60;
        public bool LockStoreAllowDeleteWorkerConfirmation;
        public bool VRSMultiThreadingSupport;
        public int MaxPassiveInputs = 20;

        /// <summary>
        /// Path the configuration was loaded from; SaveConfig writes back to it.
        /// </summary>
        [XmlIgnore]
        public string FilePath;

        public enum GHTMLHelpCommands
        {
            HH_DISPLAY_TOPIC = 0x0000,
            HH_HELP_CONTEXT = 0x000F,
        }

        public enum GHelpTopics
        {
            TechAssistance = 1,
        }

        /// <summary>
        /// Loads the configuration from the brand's configuration file. When the file does not
        /// exist and createIfMissing is set, an empty configuration is returned (and saved by the
        /// first SaveConfig); otherwise null.
        /// </summary>
        public static ConfigInfo Load(bool createIfMissing)
        {
            return Load(BrandProviderRegistry.Instance().GetConfigFilePath(), createIfMissing);
        }

        public static ConfigInfo Load(string path, bool createIfMissing)
        {
            ConfigInfo config;
            if (File.Exists(path))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigInfo));
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    config = (ConfigInfo)serializer.Deserialize(stream);
                }
            }
            else if (createIfMissing)
            {
                config = new ConfigInfo();
            }
            else
            {
                return null;
            }
            config.FilePath = path;
            return config;
        }

        /// <summary>
        /// Writes the configuration to the file it was loaded from and marks it as altered for the
        /// running service.
        /// </summary>
        public void SaveConfig()
        {
            if (string.IsNullOrEmpty(FilePath))
            {
                FilePath = BrandProviderRegistry.Instance().GetConfigFilePath();
            }
            string folder = Path.GetDirectoryName(FilePath);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigInfo));
            string tempPath = FilePath + ".tmp";
            using (FileStream stream = new FileStream(tempPath, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, this);
            }
            if (File.Exists(FilePath))
            {
                File.Delete(FilePath);
            }
            File.Move(tempPath, FilePath);
            IsConfigAltered = true;
        }

        public string GetlockStorePath()
        {
            if (!string.IsNullOrEmpty(LockStorePath))
            {
                return LockStorePath;
            }
            string configFile = string.IsNullOrEmpty(FilePath) ? BrandProviderRegistry.Instance().GetConfigFilePath() : FilePath;
            return Path.Combine(Path.GetDirectoryName(configFile), "Locks");
        }

        public ConnectionConfig GetConnection(int id)
        {
            return Connections.Find(c => c.Id == id);
        }

        public DestinationConfig GetDestination(int id)
        {
            return Destinations.Find(d => d.Id == id);
        }

        public List<DestinationConfig> GetDestinationByXmlType(string xmlNamespace, string rootElement)
        {
            return Destinations.FindAll(d => d.XmlTypeNamespace == xmlNamespace && d.XmlTypeRootElement == rootElement);
        }

        public int GetMaxConnectionId()
        {
            return Connections.Count == 0 ? 0 : Connections.Max(c => c.Id);
        }

        public int GetMaxDestinationId()
        {
            return Destinations.Count == 0 ? 0 : Destinations.Max(d => d.Id);
        }

        public int GetMaxMappingId(ConnectionConfig connection)
        {
            int max = 0;
            if (connection.DesinationMappings != null)
            {
                foreach (ConnectionConfig.ConnectionDestinationMapping mapping in connection.DesinationMappings)
                {
                    max = Math.Max(max, mapping.Id);
                }
            }
            if (connection.DefaultDestination != null)
            {
                max = Math.Max(max, connection.DefaultDestination.Id);
            }
            return max;
        }

        public int GetMaxPop3MailboxId(ConnectionConfig connection)
        {
            return GetMaxPassiveInputID(connection, typeof(Pop3MailBox));
        }

        /// <summary>
        /// Highest id among the connection's passive inputs of the given type.
        /// </summary>
        public int GetMaxPassiveInputID(ConnectionConfig connection, Type inputType)
        {
            IEnumerable<BaseInput> inputs;
            if (inputType == typeof(Pop3MailBox))
                inputs = connection.Pop3MailboxList;
            else if (inputType == typeof(FolderImportConfig))
                inputs = connection.FolderImportConfigList;
            else if (inputType == typeof(FaxImportConfig))
                inputs = connection.FaxImportConfigList;
            else
                inputs = connection.ActiveImports;
            int max = 0;
            if (inputs != null)
            {
                foreach (BaseInput input in inputs)
                {
                    max = Math.Max(max, input.Id);
                }
            }
            return max;
        }

        /// <summary>
        /// First name "prefixN" (N = 1, 2, ...) that no item of the list shows.
        /// </summary>
        public string ProposeNewName<T>(string prefix, List<T> items)
        {
            HashSet<string> names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (items != null)
            {
                foreach (T item in items)
                {
                    if (item != null) names.Add(item.ToString());
                }
            }
            int index = 1;
            while (names.Contains(prefix + index))
            {
                index++;
            }
            return prefix + index;
        }

        public void SetCapturePassword(string password)
        {
            CapturePassword = EncryptPassword(password);
        }

        public GaltarixSecureString GetCapturePassword()
        {
            return DecryptPassword(CapturePassword);
        }

        public static string EncryptPassword(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                return string.Empty;
            }
            string encrypted;
            Encryption.EncryptString(password, out encrypted);
            return encrypted;
        }

        public static GaltarixSecureString DecryptPassword(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
            {
                return new GaltarixSecureString();
            }
            char[] decrypted;
            Encryption.DecryptAsCharArray(encrypted, out decrypted);
            return new GaltarixSecureString(decrypted);
        }

        /// <summary>
        /// Capture user profiles are enabled in the Capture system's settings.
        /// </summary>
        public static bool IsKCUserProfilesEnabled()
        {
            return ACMetadataWrapper.UserProfileEnabled;
        }

        /// <summary>
        /// The batch class processes its documents as independent batches.
        /// </summary>
        public static bool IsDocumentLevelProcesing(string batchClass)
        {
            var bc = ACMetadataWrapper.GetBatchClass(batchClass);
            return bc != null && bc.ProcessDocumentsAsIndependentBatches == "1";
        }

        /// <summary>
        /// EDI XML types are those whose root element names an EDI interchange.
        /// </summary>
        public static bool IsEDIType(string xmlTypeRootElement)
        {
            return !string.IsNullOrEmpty(xmlTypeRootElement) && xmlTypeRootElement.StartsWith("EDI", StringComparison.OrdinalIgnoreCase);
        }

        [DllImport("hhctrl.ocx", CharSet = CharSet.Unicode, EntryPoint = "HtmlHelpW")]
        private static extern IntPtr NativeHtmlHelp(IntPtr hwndCaller, string pszFile, int uCommand, int dwData);

        public static void HtmlHelp(IntPtr handle, string helpFile, int command, int topic)
        {
            NativeHtmlHelp(handle, helpFile, command, topic);
        }
    }
}
