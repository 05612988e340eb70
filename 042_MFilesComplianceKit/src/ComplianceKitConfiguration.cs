/*
 * Keeps the per-vault choices of which applications to install and which modules to load, stored
 * as indented JSON under the single key "conf" in the vault's admin-configuration named values.
 * Load tries that storage, then a JSON file beside the running assembly, then defaults, and folds
 * the obsolete cache flag into its replacement. CanInstallApplication and CanLoadModule answer
 * from the lists and append a default entry for anything unknown. Every path that invents or
 * changes state sets Updated, which callers check before calling Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using MFiles.ComplianceKit.Common;

using Newtonsoft.Json;

namespace MFiles.ComplianceKit
{
    [DataContract]
    public class ComplianceKitConfiguration
    {
        const MFilesAPI.MFNamedValueType NamedValueType = MFilesAPI.MFNamedValueType.MFNamedValueTypeM_FilesAdminConfigurations;
        const string NamedValueKey = "conf";

        /// <summary>
        /// Path.ChangeExtension swaps the assembly's extension for this one, so an assembly named
        /// Kit.dll yields Kit.Configuration.json in the same folder.
        /// </summary>
        const string FileExt = "Configuration.json";

        [DataMember(Order = 1)]
        [DefaultValue(true)]
        public bool InstallVaultIcon { get; set; } = true;

        /// <summary>
        /// Kept so older stored JSON still deserializes; null is not written, and Load moves any
        /// non-null value into EnableMetadataStructureCacheEventHandlers.
        /// </summary>
        [Obsolete("Use EnableMetadataStructureCacheEventHandlers instead.")]
        [DataMember(Order = 2, EmitDefaultValue = false)]
        public bool? InstallCacheEventHandlers { get; set; } = null;

        [DataMember(Order = 2)]
        [DefaultValue(true)]
        public bool EnableMetadataStructureCacheEventHandlers { get; set; } = true;

        [DataMember(Order = 3, EmitDefaultValue = false)]
        [DefaultValue(true)]
        public bool KillProcessOnStartOperationsException { get; set; } = true;

        //Old setting, apps updated to never fast-browsing
        [DataMember(Order = 3, EmitDefaultValue = false)]
        [DefaultValue(true)]
        [Obsolete("Only Fast-Browsing compatible apps ship with CK.")]
        public bool InstallFastBrowsingCompatibleUixApps { get; set; } = true;

        [DataMember(Order = 4)]
        public List<ApplicationInstallSettings> Applications { get; set; }

        [DataMember(Order = 5)]
        public List<ModuleLoadSettings> Modules { get; set; }

        /// <summary>
        /// Has no DataMember, so it is never serialized; nothing here resets it, Save included.
        /// </summary>
        public bool Updated { get; private set; }

        public ComplianceKitConfiguration()
        {
            this.Applications = new List<ApplicationInstallSettings>();
            this.Modules = new List<ModuleLoadSettings>();
            this.Updated = false;
        }

        /// <summary>
        /// Source order is vault key, then the assembly-side file, then defaults; a null or
        /// whitespace ns falls back to GetNamespace. Malformed JSON from either source is not
        /// caught here, so the deserializer's exception reaches the caller.
        /// </summary>
        public static ComplianceKitConfiguration Load(MFilesAPI.Vault vault, string ns = null)
        {
            ComplianceKitConfiguration conf = null;

            if (String.IsNullOrWhiteSpace(ns))
                ns = GetNamespace();

            MFilesAPI.NamedValues allCkvValues = vault.NamedValueStorageOperations.GetNamedValues(NamedValueType, ns);
            if (allCkvValues.Contains(NamedValueKey))
            {
                // A key present with a blank value counts as absent, so the fallbacks still apply.
                string confSerialized = allCkvValues[NamedValueKey].ToString();
                if (!String.IsNullOrWhiteSpace(confSerialized))
                    conf = JsonConvert.DeserializeObject<ComplianceKitConfiguration>(confSerialized);
            }

            // Maybe it's on install-file only for quick testing...
            if (conf == null)
            {
                string confFile = Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, FileExt);
                if (File.Exists(confFile))
                {
                    conf = JsonConvert.DeserializeObject<ComplianceKitConfiguration>(File.ReadAllText(confFile));
                    // Flagged because this content is not yet in the vault; saving on Updated
                    // copies it there.
                    conf.Updated = true;
                }
            }

            // Should do only once per vault instance.
            if (conf == null)
            {
                conf = new ComplianceKitConfiguration();
                conf.Updated = true;
            }

            // A stored true or false overrides the replacement property, and clearing it means the
            // next Save omits the old name.
            if(conf.InstallCacheEventHandlers != null)
            {
                conf.EnableMetadataStructureCacheEventHandlers = conf.InstallCacheEventHandlers.Value;
                conf.InstallCacheEventHandlers = null;
                conf.Updated = true;
            }

            return conf;
        }

       
        /// <summary>
        /// Guids are compared as exact strings, so case and braces must match. A missing entry is
        /// created with the default, appended and returned, so later calls read the stored choice.
        /// </summary>
        public bool CanInstallApplication(ApplicationPackageInfo appInfo)
        {
            var app = this.Applications.FirstOrDefault(a => a.Guid == appInfo.Guid);
            if (app == null)
            {
                app = new ApplicationInstallSettings()
                {
                    Name = appInfo.Name,
                    Guid = appInfo.Guid,
                    Install = GetDefaultInstallSettingForApp(appInfo.Guid)
                };

                this.Applications.Add(app);
                this.Updated = true;
            }

            return app.Install;
        }

        /// <summary>
        /// The 2015 home screen defaults to off. The 2018 one copies the 2015 entry's Install
        /// value, or false when no 2015 entry exists yet, so its result depends on whether the 2015
        /// app was queried first. Any other guid defaults to on.
        /// </summary>
        bool GetDefaultInstallSettingForApp(string appGuid)
        {
            if (appGuid == Constants.Applications.CKHomeScreen2015)
                return false;

            if (appGuid == Constants.Applications.CKHomeScreen2018)
            {
                var hs = this.Applications.FirstOrDefault(a => a.Guid == Constants.Applications.CKHomeScreen2015);
                if (hs == null)
                    return false;
                return hs.Install;
            }
                
            return true;
        }

        public bool CanLoadModule(string configKey)
        {
            var module = this.Modules.FirstOrDefault(m => m.Key == configKey);
            if(module == null)
            {
                module = new ModuleLoadSettings()
                {
                    Key = configKey,
                    Load = true,
                };

                this.Modules.Add(module);
                this.Updated = true;
            }

            return module.Load;
        }



        /// <summary>
        /// Serializes the whole object as the only entry of a new NamedValues under the resolved
        /// namespace, using the same namespace rule as Load so the two round-trip.
        /// </summary>
        public void Save(MFilesAPI.Vault vault, string ns = null)
        {
            string confSerialized = JsonConvert.SerializeObject(this, Formatting.Indented);

            // Wrap it in named values
            MFilesAPI.NamedValues namedValues = new MFilesAPI.NamedValues();
            namedValues[NamedValueKey] = confSerialized;

            // And save as M-Files Admin Configuration named values
            if (String.IsNullOrWhiteSpace(ns))
                ns = GetNamespace();

            vault.NamedValueStorageOperations.SetNamedValues(NamedValueType, ns, namedValues);
        }

        static string GetNamespace()
        {
            // An assembly file named Kit.dll gives Kit, the same base name the fallback file uses.
            return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);
        }
    }

    public class ApplicationInstallSettings
    {
        [DataMember(Order = 1)]
        public string Name { get; set; }

        [DataMember(Order = 2)]
        public string Guid { get; set; }

        [DataMember(Order = 3)]
        [DefaultValue(true)]
        public bool Install { get; set; }

        public ApplicationInstallSettings()
        {
            this.Install = true;
        }
    }

    public class ModuleLoadSettings
    {
        [DataMember(Order = 1)]
        public string Key { get; set; }

        [DataMember(Order = 2)]
        [DefaultValue(true)]
        public bool Load { get; set; }

        /// <summary>
        /// Written only when true, since false is the bool default and EmitDefaultValue is off.
        /// </summary>
        [DataMember(Order = 3, EmitDefaultValue = false)]
        [DefaultValue(false)]
        public bool DisabledForUpgrade { get; set; }

        public ModuleLoadSettings()
        {
            this.Load = true;
        }
    }
}
