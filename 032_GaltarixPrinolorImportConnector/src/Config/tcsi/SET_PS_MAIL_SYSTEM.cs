namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_PS_MAIL_SYSTEM {
        
        private SET_FOLDER_MAIL_SYS set_folderset_folder_mail_sysField;
        
        private SET_FOLDER_TIME_ZONE set_folder_time_zoneField;
        
        private SET_PS_CONT_MAIL_SYS set_ps_contset_ps_cont_mail_sysField;
        
        [System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_mail_sys")]
        public SET_FOLDER_MAIL_SYS set_folderset_folder_mail_sys {
            get {
                return this.set_folderset_folder_mail_sysField;
            }
            set {
                this.set_folderset_folder_mail_sysField = value;
            }
        }
        
        public SET_FOLDER_TIME_ZONE set_folder_time_zone {
            get {
                return this.set_folder_time_zoneField;
            }
            set {
                this.set_folder_time_zoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_mail_sys")]
        public SET_PS_CONT_MAIL_SYS set_ps_contset_ps_cont_mail_sys {
            get {
                return this.set_ps_contset_ps_cont_mail_sysField;
            }
            set {
                this.set_ps_contset_ps_cont_mail_sysField = value;
            }
        }
    }
}
