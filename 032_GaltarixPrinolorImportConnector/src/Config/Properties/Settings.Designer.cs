namespace Galtarix.PRINOLOR.ImportConnector.Config.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.9.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:25082/soap/fax")]
        public string PRINOLORImportConnectorConfig_tws_fax_faxService {
            get {
                return ((string)(this["PRINOLORImportConnectorConfig_tws_fax_faxService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:25082/soap/cyroto")]
        public string Galtarix_Prinolor_LanmeRa_tcsi_cyrotoService {
            get {
                return ((string)(this["Galtarix_Prinolor_LanmeRa_tcsi_cyrotoService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:25086/soap/tsl")]
        public string Galtarix_Prinolor_LanmeRa_tws_tsl1Service {
            get {
                return ((string)(this["Galtarix_Prinolor_LanmeRa_tws_tsl1Service"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:25086/soap/albin")]
        public string Galtarix_Prinolor_LanmeRa_albin_albinService {
            get {
                return ((string)(this["Galtarix_Prinolor_LanmeRa_albin_albinService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:25086/soap/doc")]
        public string Galtarix_Prinolor_LanmeRa_docconv_docconvService {
            get {
                return ((string)(this["Galtarix_Prinolor_LanmeRa_docconv_docconvService"]));
            }
        }
    }
}
