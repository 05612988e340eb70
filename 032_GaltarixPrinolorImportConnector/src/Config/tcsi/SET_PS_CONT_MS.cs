namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_PS_CONT_MS {
        
        private SET_DIST_LIST set_dist_listField;
        
        private SET_ENTRY_ARCHIVE set_entry_archiveField;
        
        private SET_ENTRY_MS set_entry_msField;
        
        private SET_ENTRY_MS_MAIL set_entry_ms_mailField;
        
        private SET_ENTRY_MS_MAIL_ARC set_entry_ms_mail_arcField;

        public SET_DIST_LIST set_dist_list {
            get {
                return this.set_dist_listField;
            }
            set {
                this.set_dist_listField = value;
            }
        }
        
        public SET_ENTRY_ARCHIVE set_entry_archive {
            get {
                return this.set_entry_archiveField;
            }
            set {
                this.set_entry_archiveField = value;
            }
        }
        
        public SET_ENTRY_MS set_entry_ms {
            get {
                return this.set_entry_msField;
            }
            set {
                this.set_entry_msField = value;
            }
        }
        
        public SET_ENTRY_MS_MAIL set_entry_ms_mail {
            get {
                return this.set_entry_ms_mailField;
            }
            set {
                this.set_entry_ms_mailField = value;
            }
        }
        
        public SET_ENTRY_MS_MAIL_ARC set_entry_ms_mail_arc {
            get {
                return this.set_entry_ms_mail_arcField;
            }
            set {
                this.set_entry_ms_mail_arcField = value;
            }
        }
    }
}
