/*
 * Loads and saves the list of VRS profiles as XML in a file next to the brand's config file. Load
 * returns an empty set when the file is missing, empty or fails to deserialize, and shows a
 * message box in the last case. SaveConfig rewrites the file while keeping a .bkp copy of the old
 * one until the write finishes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

using Galtarix.PRINOLOR.ImportConnector.Config.Brand;
using Galtarix.PRINOLOR.ImportConnector.Config.Properties;

namespace Galtarix.PRINOLOR.ImportConnector.Config
{
    [XmlRoot("GARDANIX-ED-VRS")]
    public class VRSProfiles
    {
        [XmlArray("Profiles")] public List<VRSProfile> Profiles = new List<VRSProfile>();

        /// <summary>
        /// Computed once, when the type is first used, from the brand registry's config file
        /// directory and its VRS profile file name. Later changes to the registry do not move it.
        /// </summary>
        private static string _configPath = Path.Combine(Path.GetDirectoryName(BrandProviderRegistry.Instance().GetConfigFilePath()),
            BrandProviderRegistry.Instance().GetVRSProfileConfigurationFileName());

        private static string _configBkpFile = _configPath + ".bkp";

        public static VRSProfiles Load()
        {
            string configContents = string.Empty;
            if (File.Exists(_configPath))
            {
                configContents = File.ReadAllText(_configPath);
            }

            if (!string.IsNullOrEmpty(configContents))
            {
                return VRSProfiles.Deserialize(configContents);
            }

            return new VRSProfiles();
        }

        #region private methods
        /// <summary>
        /// The order of steps matters. Any old .bkp file is deleted first because File.Copy does
        /// not overwrite an existing target. The current file is then copied and deleted before the
        /// new one is written. If Serialize throws, the .bkp copy stays on disk.
        /// </summary>
        internal void SaveConfig()
        {
            // Keep a backup copy of the config file while it is being saved
            if (File.Exists(_configPath))
            {
                if (File.Exists(_configBkpFile))
                {
                    File.Delete(_configBkpFile);
                }
                File.Copy(_configPath, _configBkpFile);
                File.Delete(_configPath);
                this.Serialize();
                File.Delete(_configBkpFile);
            }
            else
            {
                this.Serialize();
            }
        }

        private static VRSProfiles Deserialize(string xml)
        {
            VRSProfiles profiles = null;
            Serializer mySerializer = new Serializer();
            
            try
            {
                profiles = (VRSProfiles)mySerializer.Deserialize(xml, typeof(VRSProfiles));
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("{0}:{1}", Resources.ErrorLoadingVRSProfiles, e.Message), BrandProviderRegistry.Instance().MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                profiles = new VRSProfiles();
            }

            return profiles;
        }

        private void Serialize()
        {
            Serializer mySerializer = new Serializer();
            // FileMode.Create truncates an existing file or creates a new one.
            FileStream myWriter = new FileStream(_configPath, FileMode.Create, FileAccess.Write);
            mySerializer.Serialize(myWriter, this, typeof(VRSProfiles));
            myWriter.Close();
        }
        #endregion
    }
}
