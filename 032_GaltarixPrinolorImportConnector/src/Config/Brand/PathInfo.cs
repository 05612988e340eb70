using System;
using System.IO;

namespace Galtarix.PRINOLOR.ImportConnector.Config.Brand
{
    /// <summary>
    /// Resolves the brand's data, config, log, help and schema locations. The data root is the
    /// brand's folder under the common application data folder, unless the brand's registry key
    /// holds a "DataPath" value. Logs go to the "Log" subfolder, or to a custom log folder (plus
    /// the brand's suffix) once one is set.
    /// </summary>
    internal class PathInfo
    {
        private readonly string _dataRoot;
        private readonly string _productName;
        private readonly string _configFileName;
        private readonly RegistryUtil _reg;
        private string _logFolder;

        public PathInfo(RegistryUtil reg, string commonAppRoot, string productName, string configFileName)
        {
            _reg = reg;
            _productName = productName;
            _configFileName = configFileName;
            string defaultRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Local(commonAppRoot));
            _dataRoot = Local(reg.ReadRegValue("DataPath", defaultRoot));
            _logFolder = Path.Combine(_dataRoot, "Log");
        }

        private static string Local(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
        }

        public void SetCustomLogFilePath(string path, string subfolderSuffix)
        {
            _logFolder = Path.Combine(Local(path), Local(subfolderSuffix));
        }

        public string GetConfigFilePath()
        {
            return Path.Combine(_dataRoot, _configFileName);
        }

        public string GetLogFilePath()
        {
            return Path.Combine(_logFolder, _productName + ".log");
        }

        public string GetConfigLogFilePath()
        {
            return Path.Combine(_logFolder, _productName + "_config.log");
        }

        public string GetPanelLogFilePath()
        {
            return Path.Combine(_logFolder, _productName + "_panel.log");
        }

        public string GetLoggerFilePath()
        {
            return Path.Combine(_dataRoot, "logger.xml");
        }

        public string GetXmlTypesPath()
        {
            return Path.Combine(_dataRoot, "XmlTypes");
        }

        public string GetSchemasPath()
        {
            return Path.Combine(_dataRoot, "Schemas");
        }

        public string GetHelpPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help");
        }

        /// <summary>
        /// The local web help is used when its configuration file is installed below the help
        /// folder; otherwise the online help.
        /// </summary>
        public string GetConfigWebHelpPath(string onlineUrl, string relativePath, string configFileName)
        {
            string local = Path.Combine(GetHelpPath(), Local(relativePath));
            if (File.Exists(Path.Combine(local, configFileName)))
            {
                return local;
            }
            return onlineUrl;
        }
    }

    /// <summary>
    /// Values shared by both brand providers.
    /// </summary>
    internal static class BrandProviderCommon
    {
        public const string REGISTRY_LAST_ERROR = "LastError";
        public const string REGISTRY_LAST_ERROR_DESCRIPTION = "LastErrorDescription";
        public const string REGISTRY_GALTARIX_PRODUCT_NAME = "GaltarixProductName";
        public const string REGISTRY_GALTARIX_PRODUCT_VERSION = "GaltarixProductVersion";

        public const string MESSAGE_ARCHIVE_FIELD_BATCH_ID = "ArchiveBatchID";
        public const string MESSAGE_ARCHIVE_FIELD_BATCH_NAME = "ArchiveBatchName";
        public const string MESSAGE_ARCHIVE_FIELD_BATCH_CLASS = "ArchiveBatchClass";
        public const string MESSAGE_ARCHIVE_FIELD_HOST_NAME = "ArchiveHostName";
        public const string MESSAGE_ARCHIVE_FIELD_PROCESS_ID = "ArchiveProcessID";
        public const string MESSAGE_ARCHIVE_FIELD_SHORT_DATE = "ArchiveShortDate";
        public const string MESSAGE_ARCHIVE_FIELD_LONG_DATE = "ArchiveLongDate";

        public static string[] GetArchiveFields()
        {
            return new string[]
            {
                MESSAGE_ARCHIVE_FIELD_BATCH_ID,
                MESSAGE_ARCHIVE_FIELD_BATCH_NAME,
                MESSAGE_ARCHIVE_FIELD_BATCH_CLASS,
                MESSAGE_ARCHIVE_FIELD_HOST_NAME,
                MESSAGE_ARCHIVE_FIELD_PROCESS_ID,
                MESSAGE_ARCHIVE_FIELD_SHORT_DATE,
                MESSAGE_ARCHIVE_FIELD_LONG_DATE
            };
        }
    }
}
