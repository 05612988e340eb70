/*
 * Loads the converter settings from the current user's registry, repairs them and keeps them in
 * memory so that named conversion profiles can be looked up, cloned and saved again. The
 * constructor builds the path provider, the settings builder and the printer helper, then loads
 * the settings at once. Loading reads the stored data through migration storage, forces the
 * language to "zh-Hans", and falls back to builder defaults when no profile was loaded. It then
 * ensures a default profile, printer mappings and title replacements, and renames the built-in
 * profiles. Saving writes a copy without shared profiles back to the same registry path.
 */
using pdfforge.PDFCreator.Conversion.Settings;
using pdfforge.PDFCreator.Core.Printing.Printer;
using pdfforge.PDFCreator.Core.SettingsManagement;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using pdfforge.DataStorage.Storage;
using pdfforge.Utilities.MigrationUtility;
using pdfforge.DataStorage;

namespace PdfVirtaulPrinter
{
    class LoaderSettings
    {
        /// <summary>
        /// Assigned only in the constructor; CreateProfile adds to it and SaveSettings writes a
        /// copy of it, so changes made through the object are kept until saved.
        /// </summary>
        public PdfCreatorSettings _Settings { get; }
        protected IDefaultSettingsBuilder DefaultSettingsBuilder;
        IInstallationPathProvider InstallationPathProvider;
        IPrinterHelper _printerHelper;

        public LoaderSettings(string regPath)
        {
            DefaultSettingsBuilder = new CreatorDefaultSettingsBuilder();
            InstallationPathProvider = new InstallationPathProvider(regPath, regPath + "\\Settings", "{0001B4FD-9EA3-4D90-A79E-FD14BA3AB01D}", RegistryHive.CurrentUser);
            _printerHelper = new PrinterHelper(new SystemPrinterProvider());
            _Settings = LoadPdfCreatorSettings();
        }

        public PdfCreatorSettings LoadPdfCreatorSettings()
        {
            var migrationStorage = new CreatorSettingsMigrationStorage(BuildStorage(), CreatorAppSettings.ApplicationSettingsVersion);

            //Load general setting first for language
            var settings = (PdfCreatorSettings)DefaultSettingsBuilder.CreateEmptySettings();
            // When the key is missing, the empty settings have no profiles, so CheckValidSettings
            // fails and defaults are built below.
            if (UserSettingsExist())
            {
                var migrationStorage2 = new CreatorSettingsMigrationStorage(migrationStorage, CreatorAppSettings.ApplicationSettingsVersion);
                settings.LoadData(migrationStorage2);
            }

            // Set after loading, so any stored language is replaced; the same value is handed to
            // CreateDefaultSettings.
            settings.ApplicationSettings.Language = "zh-Hans";

            if (!CheckValidSettings(settings))
                settings = CreateDefaultSettings(FindPrimaryPrinter(), settings.ApplicationSettings.Language);

            // The default profile is ensured before printer mappings are fixed, because new
            // mappings point at "DefaultGuid".
            CheckAndAddMissingDefaultProfile(settings, DefaultSettingsBuilder);
            CheckPrinterMappings(settings);
            CheckTitleReplacement(settings);
            new DefaultSettingsProvider().UpdateSettings(settings);

            // Runs last so that profiles added by the default builder or
            // CheckAndAddMissingDefaultProfile are renamed too.
            TranslateProfileList(settings.ConversionProfiles);

            return settings;
        }
        public void SaveSettings()
        {
            // Works on a copy, so shared profiles are left out of the saved data but stay in
            // _Settings for lookups.
            var settingsToSave = _Settings.Copy();

            // remove guidlines stuff
            var conversionProfiles = settingsToSave.ConversionProfiles.Where(p => p.Properties.IsShared).ToArray();
            foreach (var p in conversionProfiles)
            {
                settingsToSave.ConversionProfiles.Remove(p);
            }

            // Runs after the removal, so guids are checked only among the profiles that are
            // written.
            CheckGuids(settingsToSave);

            var storage = BuildStorage();
            Console.WriteLine("Saving settings");
            settingsToSave.SaveData(storage);
        }

        /// <summary>
        /// Returns the first profile whose name matches exactly (ordinal, case-sensitive), or null
        /// when none does.
        /// </summary>
        public ConversionProfile GetConversionProfile(string name)
        {

            foreach (var p in _Settings.ConversionProfiles)
            {
                if (p.Name == name)
                    return p;
            }

            return null;
        }

        public void CreateProfile(string name, string modeName)
        {
            ConversionProfile p;
            // modeName names a template profile; when no profile has that name, a blank profile is
            // used instead.
            ConversionProfile cp = GetConversionProfile(modeName);
            if (cp == null)
            {
                p = new ConversionProfile();
            }
            else
            {
                p = cp.Copy();
            }
            // A fresh guid keeps the copy from sharing its template's guid, which CheckGuids would
            // otherwise replace on save.
            p.Guid = Guid.NewGuid().ToString();
            p.Name = name;
            p.Properties.Deletable = true;
            p.Properties.Renamable = true;
            // Not shared, so SaveSettings keeps it; it is only added in memory and reaches the
            // registry on the next SaveSettings call.
            p.Properties.IsShared = false;
            _Settings.ConversionProfiles.Add(p);
        }

        private void TranslateProfileList(IList<ConversionProfile> profiles)
        {
            foreach (var profile in profiles)
            {
                var name = "";
                if (profile.Guid == "DefaultGuid")
                {
                    name = "<默认配置>";
                }
                else if (profile.Guid == "HighCompressionGuid")
                {
                    name = "高压缩比 (文件较小)";
                }
                else if (profile.Guid == "HighQualityGuid")
                {
                    name = "高质量 (文件较大)";
                }
                else if (profile.Guid == "JpegGuid")
                {
                    name = "JPEG(图形文件)";
                }
                else if (profile.Guid == "PdfaGuid")
                {
                    name = "PDF/A (长期保存)";
                }
                else if (profile.Guid == "PrintGuid")
                {
                    name = "保存后打印";
                }
                else if (profile.Guid == "PngGuid")
                {
                    name = "PNG (图形文件)";
                }
                else if (profile.Guid == "TiffGuid")
                {
                    name = "TIFF (多页图片)";
                }
                // An empty name means the guid matched none of the cases, so a user profile keeps
                // its own name.
                if (!String.IsNullOrEmpty(name))
                    profile.Name = name;
            }
        }
        /// <summary>
        /// Assign every profile a new guid, if guids are null or used twice in the profile list
        /// </summary>
        /// <param name="settings"></param>
        private void CheckGuids(PdfCreatorSettings settings)
        {
            // The first profile with a guid keeps it; for guids "A", null, "A", the first stays
            // "A" and the second and third get new guids.
            var usedGuids = new List<string>();
            foreach (var profile in settings.ConversionProfiles)
            {
                if (String.IsNullOrWhiteSpace(profile.Guid) || usedGuids.Contains(profile.Guid))
                {
                    profile.Guid = Guid.NewGuid().ToString();
                }

                usedGuids.Add(profile.Guid);
            }
        }

        private IStorage BuildStorage()
        {
            return new RegistryStorage(RegistryHive.CurrentUser, InstallationPathProvider.SettingsRegistryPath, true);
        }

        private bool UserSettingsExist()
        {
            // OpenSubKey yields null for a missing key, so the answer depends only on whether the
            // settings key exists.
            using (var key = Registry.CurrentUser.OpenSubKey(InstallationPathProvider.SettingsRegistryPath))
            {
                return key != null;
            }
        }

        private bool CheckValidSettings(PdfCreatorSettings settings)
        {
            // The only check is that at least one conversion profile was loaded.
            return settings.ConversionProfiles.Count > 0;
        }

        private string FindPrimaryPrinter()
        {
            // The WOW6432Node uninstall key is tried first, then the native one; a missing or
            // empty "Printername" moves on to the next key, and "PDFCreator" is returned if
            // neither gives a name.
            var keyString = new List<string>
            {
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\" +
                InstallationPathProvider.ApplicationGuid,
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" +
                InstallationPathProvider.ApplicationGuid
            };

            string printer = null;

            foreach (var key in keyString)
            {
                if (String.IsNullOrEmpty(printer))
                {
                    var value = Registry.GetValue(key, "Printername", null);
                    if (value != null)
                    {
                        printer = value.ToString();
                        if (!String.IsNullOrEmpty(printer))
                            return printer;
                    }
                }
            }

            return "PDFCreator";
        }

        protected PdfCreatorSettings CreateDefaultSettings(string primaryPrinter, string defaultLanguage)
        {
            return (PdfCreatorSettings)DefaultSettingsBuilder.CreateDefaultSettings(primaryPrinter, defaultLanguage);
        }

        private void CheckAndAddMissingDefaultProfile(PdfCreatorSettings settings, IDefaultSettingsBuilder settingsBuilder)
        {
            // An existing default profile is made non-deletable; a missing one is replaced by the
            // builder's default profile, appended at the end of the list.
            var defaultProfile = settings.GetProfileByGuid("DefaultGuid");
            if (defaultProfile == null)
            {
                defaultProfile = settingsBuilder.CreateDefaultProfile();
                settings.ConversionProfiles.Add(defaultProfile);
            }
            else
            {
                // make default non deletable
                defaultProfile.Properties.Deletable = false;
            }
        }

        private void CheckPrinterMappings(PdfCreatorSettings settings)
        {
            // Printer mapping for non-existing printers
            var availablePrinters = _printerHelper.GetPDFCreatorPrinters();

            // With no printers found, mappings and the primary printer are left untouched.
            if (!availablePrinters.Any())
                return;

            foreach (var printer in availablePrinters)
            {
                // Each installed printer without a mapping is mapped to the default profile.
                if (settings.ApplicationSettings.PrinterMappings.All(o => o.PrinterName != printer))
                {
                    settings.ApplicationSettings.PrinterMappings.Add(new PrinterMapping(printer, "DefaultGuid"));
                }
            }

            // Iterates a snapshot so mappings can be removed from the live collection; mappings
            // for printers that are not installed are dropped.
            var mappingsToDelete = settings.ApplicationSettings.PrinterMappings.ToArray();
            foreach (var mapping in mappingsToDelete)
            {
                if (availablePrinters.All(o => o != mapping.PrinterName))
                {
                    settings.ApplicationSettings.PrinterMappings.Remove(mapping);
                }
            }

            // After the pruning above, a primary printer without a mapping is not installed, so it
            // is replaced by the helper's choice or by an empty string.
            if (settings.ApplicationSettings.PrinterMappings.All(o => o.PrinterName != settings.CreatorAppSettings.PrimaryPrinter))
            {
                settings.CreatorAppSettings.PrimaryPrinter = _printerHelper.GetApplicablePDFCreatorPrinter("PDFCreator", "PDFCreator") ?? "";
            }
        }

        private void CheckTitleReplacement(PdfCreatorSettings settings)
        {
            // Invalid entries are dropped and the rest sorted by Search text in descending order,
            // ignoring case; "abc" therefore comes before "ab".
            var titleReplacementList = settings.ApplicationSettings.TitleReplacement.ToList();
            titleReplacementList.RemoveAll(x => !x.IsValid());
            titleReplacementList.Sort((a, b) => string.Compare(b.Search, a.Search, StringComparison.InvariantCultureIgnoreCase));

            settings.ApplicationSettings.TitleReplacement = new System.Collections.ObjectModel.ObservableCollection<TitleReplacement>(titleReplacementList);
        }

        /// <summary>
        /// Adds an inactive viewer with empty path and parameters for each default viewer format
        /// that has no entry yet; existing entries are left as they are.
        /// </summary>
        private void CheckDefaultViewers(PdfCreatorSettings settings)
        {
            var viewerFormats = PdfCreatorSettings.GetDefaultViewerFormats();
            foreach (var format in viewerFormats)
            {
                if (settings.DefaultViewers.Any(v => v.OutputFormat == format))
                    continue;

                settings.DefaultViewers.Add(new DefaultViewer
                {
                    IsActive = false,
                    OutputFormat = format,
                    Parameters = "",
                    Path = ""
                });
            }
        }
    }
}
