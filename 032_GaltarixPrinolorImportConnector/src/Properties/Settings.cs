// Application settings of the import connector service (Galtarix.Prinolor.CalreMex.exe.config,
// section applicationSettings/Galtarix.PRINOLOR.ImportConnector.Properties.Settings). The class
// stands here, next to the docconv proxy that both parts share and that reads its URL from it.
namespace Galtarix.PRINOLOR.ImportConnector.Properties {

    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:25086/soap/doc")]
        public string Galtarix_Prinolor_CalreMex_docconv_docconvService {
            get {
                return ((string)(this["Galtarix_Prinolor_CalreMex_docconv_docconvService"]));
            }
        }

        /// <summary>
        /// What to do with messages still queued when the service stops: 1 = import them,
        /// 2 = do nothing.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int Galtarix_CalreMex_RemainingMessages {
            get {
                return ((int)(this["Galtarix_CalreMex_RemainingMessages"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Galtarix_CalreMex_XmlMapping_Version_ {
            get {
                return ((bool)(this["Galtarix_CalreMex_XmlMapping_Version_"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Galtarix_EnableSecurityBoost {
            get {
                return ((bool)(this["Galtarix_EnableSecurityBoost"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Galtarix_Prinolor_CalreMex_OptimizedPageImport {
            get {
                return ((bool)(this["Galtarix_Prinolor_CalreMex_OptimizedPageImport"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Galtarix_RejectOnDuplicateBatchName {
            get {
                return ((bool)(this["Galtarix_RejectOnDuplicateBatchName"]));
            }
        }

        /// <summary>
        /// Seconds after which a kept capture import session is logged out and renewed; 0 or less
        /// turns recycling off.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Galtarix_Scan_Recycle_Timeout {
            get {
                return ((int)(this["Galtarix_Scan_Recycle_Timeout"]));
            }
        }
    }
}
