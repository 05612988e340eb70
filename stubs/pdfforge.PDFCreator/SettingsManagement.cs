// Stand-in for the PDFCreator core library (not served): default settings, the registry places
// settings are kept in, and the storage that brings stored settings up to the current version.
using System.Collections.Generic;
using Microsoft.Win32;
using pdfforge.DataStorage;
using pdfforge.DataStorage.Storage;
using pdfforge.PDFCreator.Conversion.Settings;
using pdfforge.PDFCreator.Conversion.Settings.Enums;
using pdfforge.PDFCreator.Core.SettingsManagement;

namespace pdfforge.PDFCreator.Core.SettingsManagement
{
    public interface IDefaultSettingsBuilder
    {
        PdfCreatorSettings CreateEmptySettings();
        PdfCreatorSettings CreateDefaultSettings(string primaryPrinter, string defaultLanguage);
        ConversionProfile CreateDefaultProfile();
    }

    public class CreatorDefaultSettingsBuilder : IDefaultSettingsBuilder
    {
        public PdfCreatorSettings CreateEmptySettings()
        {
            return new PdfCreatorSettings();
        }

        /// <summary>The built-in profiles, the primary printer and its mapping to the default profile.</summary>
        public PdfCreatorSettings CreateDefaultSettings(string primaryPrinter, string defaultLanguage)
        {
            var settings = CreateEmptySettings();
            settings.ApplicationSettings.Language = defaultLanguage;
            settings.CreatorAppSettings.PrimaryPrinter = primaryPrinter;
            settings.ApplicationSettings.PrinterMappings.Add(new PrinterMapping(primaryPrinter, "DefaultGuid"));
            settings.ConversionProfiles.Add(CreateDefaultProfile());
            settings.ConversionProfiles.Add(Profile("HighCompressionGuid", "High Compression (small files)", OutputFormat.Pdf));
            settings.ConversionProfiles.Add(Profile("HighQualityGuid", "High Quality (large files)", OutputFormat.Pdf));
            settings.ConversionProfiles.Add(Profile("JpegGuid", "JPEG (graphic file)", OutputFormat.Jpeg));
            settings.ConversionProfiles.Add(Profile("PdfaGuid", "PDF/A (long term preservation)", OutputFormat.PdfA2B));
            var print = Profile("PrintGuid", "Print after saving", OutputFormat.Pdf);
            print.Printing.Enabled = true;
            settings.ConversionProfiles.Add(print);
            settings.ConversionProfiles.Add(Profile("PngGuid", "PNG (graphic file)", OutputFormat.Png));
            settings.ConversionProfiles.Add(Profile("TiffGuid", "TIFF (multipage graphic file)", OutputFormat.Tif));
            return settings;
        }

        public ConversionProfile CreateDefaultProfile()
        {
            var profile = Profile("DefaultGuid", "<Default Profile>", OutputFormat.Pdf);
            profile.Properties.Deletable = false;
            profile.Properties.Renamable = false;
            return profile;
        }

        private static ConversionProfile Profile(string guid, string name, OutputFormat format)
        {
            return new ConversionProfile { Guid = guid, Name = name, OutputFormat = format };
        }
    }

    public interface IInstallationPathProvider
    {
        string ApplicationRegistryPath { get; }
        string SettingsRegistryPath { get; }
        string ApplicationGuid { get; }
        RegistryHive RegistryHive { get; }
    }

    public class InstallationPathProvider : IInstallationPathProvider
    {
        public InstallationPathProvider(string applicationRegistryPath, string settingsRegistryPath, string applicationGuid, RegistryHive registryHive)
        {
            ApplicationRegistryPath = applicationRegistryPath;
            SettingsRegistryPath = settingsRegistryPath;
            ApplicationGuid = applicationGuid;
            RegistryHive = registryHive;
        }

        public string ApplicationRegistryPath { get; private set; }
        public string SettingsRegistryPath { get; private set; }
        public string ApplicationGuid { get; private set; }
        public RegistryHive RegistryHive { get; private set; }
    }

    /// <summary>Holds the settings in use, for the parts of the library that read them.</summary>
    public class DefaultSettingsProvider
    {
        public static PdfCreatorSettings Settings { get; private set; }

        public void UpdateSettings(PdfCreatorSettings settings)
        {
            Settings = settings;
        }
    }

}

namespace pdfforge.Utilities.MigrationUtility
{
    /// <summary>
    /// Reads through another storage and brings data of an older settings version up to the
    /// current one (the stand-in has no older layouts, so only the version number changes);
    /// writes stamp the current version.
    /// </summary>
    public class CreatorSettingsMigrationStorage : IStorage
    {
        private const string VersionKey = @"ApplicationSettings\SettingsVersion";
        private readonly IStorage storage;
        private readonly int version;

        public CreatorSettingsMigrationStorage(IStorage baseStorage, int targetVersion)
        {
            storage = baseStorage;
            version = targetVersion;
        }

        public void ReadData(Data data)
        {
            storage.ReadData(data);
            int stored;
            if (!int.TryParse(data.GetValue(VersionKey), out stored) || stored < version)
                data.SetValue(VersionKey, version.ToString());
        }

        public void WriteData(Data data)
        {
            data.SetValue(VersionKey, version.ToString());
            storage.WriteData(data);
        }
    }
}
