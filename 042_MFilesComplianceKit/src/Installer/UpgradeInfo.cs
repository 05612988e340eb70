/*
 * Records one install or upgrade run as indented JSON under a fixed key in the
 * extension-application named values. Save writes the current state under that key; Load returns
 * the stored record, or null when the key is missing, blank, not a string or unparseable. Fields
 * such as ScriptsBlocked and ModulesDisabled let a later run see what an earlier one changed.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

using Newtonsoft.Json;

namespace MFiles.ComplianceKit.Installer
{
    [DataContract]
    public class UpgradeInfo
    {
        public const MFilesAPI.MFNamedValueType NvsType = MFilesAPI.MFNamedValueType.MFNamedValueTypeMFExtensionApplication;
        public const string NvsNs = "M-Files.ComplianceKit.Installer";
        public const string NvsKey = "Upgrade";

        /// <summary>
        /// Set at construction; on Load a stored value replaces it, and a record without one keeps
        /// the load time.
        /// </summary>
        [DataMember]
        public DateTime Started { get; set; } = DateTime.UtcNow;
        [DataMember]
        public bool IsUpgrade { get; set; }
        [DataMember]
        public string FromVersion { get; set; }
        [DataMember]
        public string ToVersion { get; set; }
        [DataMember]
        public bool ScriptsBlocked { get; set; }
        [DataMember]
        public bool ModulesDisabled { get; set; }

        [DataMember]
        public long LatestBroadcastId { get; set; }
        [DataMember]
        public int AttachmentCount { get; set; }

        /// <summary>
        /// Omitted from the JSON while null, as is Debug below.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Error { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool? Debug { get; set; }

        public void Save(MFilesAPI.Vault vault)
        {
            var namedValues = new MFilesAPI.NamedValues();
            namedValues[NvsKey] = JsonConvert.SerializeObject(this, Formatting.Indented);

            vault.NamedValueStorageOperations.SetNamedValues(NvsType, NvsNs, namedValues);

        }

        public static UpgradeInfo Load(MFilesAPI.Vault vault)
        {
            var namedValues = vault.NamedValueStorageOperations.GetNamedValues(NvsType, NvsNs);
            if(namedValues.Contains(NvsKey))
            {
                // A value stored as anything but a string becomes null here and is treated like no
                // record.
                var serializedUpgradeInfo = namedValues[NvsKey] as string;
                if (!String.IsNullOrWhiteSpace(serializedUpgradeInfo))
                    try
                    {
                        // Any deserialization error is swallowed and falls through to return null,
                        // so a corrupt record looks the same as a missing one.
                        return JsonConvert.DeserializeObject<UpgradeInfo>(serializedUpgradeInfo);
                    }
                    catch (Exception)
                    {
                    }
            }

            return null;
        }
    }

}
