namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_PS_CONT_MAIL_SYS {
        
        private SET_ASPECT_MS_MAIL set_aspect_ms_mailField;
        
        private SET_ENTRY_ARCHIVE set_entry_archiveField;
        
        private SET_ENTRY_MS set_entry_msField;
        
        private SET_ENTRY_MS_MAIL set_entry_ms_mailField;
        
        private SET_ENTRY_MS_MAIL_ARC set_entry_ms_mail_arcField;
        
        private SET_FILTER_MS_MAIL set_filter_ms_mailField;
        
        private SET_FULL_ADDRESS set_full_addressField;
        
        private SET_SELECTOR_MS_MAIL set_selector_ms_mailField;
        
        private SET_ENTRY_MS set_stream_envset_entry_msField;
        
        private SET_ENTRY_MS_MAIL set_stream_envset_entry_ms_mailField;
        
        private SET_ENTRY_MS_MAIL_ARC set_stream_envset_entry_ms_mail_arcField;
        
        private SET_ENTRY_ARCHIVE set_stream_envset_entry_archiveField;
        
        private SET_TRANSFER_ENV set_transfer_envField;

        public SET_ASPECT_MS_MAIL set_aspect_ms_mail {
            get {
                return this.set_aspect_ms_mailField;
            }
            set {
                this.set_aspect_ms_mailField = value;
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
        
        public SET_FILTER_MS_MAIL set_filter_ms_mail {
            get {
                return this.set_filter_ms_mailField;
            }
            set {
                this.set_filter_ms_mailField = value;
            }
        }
        
        public SET_FULL_ADDRESS set_full_address {
            get {
                return this.set_full_addressField;
            }
            set {
                this.set_full_addressField = value;
            }
        }
        
        public SET_SELECTOR_MS_MAIL set_selector_ms_mail {
            get {
                return this.set_selector_ms_mailField;
            }
            set {
                this.set_selector_ms_mailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_stream_env.set_entry_ms")]
        public SET_ENTRY_MS set_stream_envset_entry_ms {
            get {
                return this.set_stream_envset_entry_msField;
            }
            set {
                this.set_stream_envset_entry_msField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_stream_env.set_entry_ms_mail")]
        public SET_ENTRY_MS_MAIL set_stream_envset_entry_ms_mail {
            get {
                return this.set_stream_envset_entry_ms_mailField;
            }
            set {
                this.set_stream_envset_entry_ms_mailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_stream_env.set_entry_ms_mail_arc")]
        public SET_ENTRY_MS_MAIL_ARC set_stream_envset_entry_ms_mail_arc {
            get {
                return this.set_stream_envset_entry_ms_mail_arcField;
            }
            set {
                this.set_stream_envset_entry_ms_mail_arcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_stream_env.set_entry_archive")]
        public SET_ENTRY_ARCHIVE set_stream_envset_entry_archive {
            get {
                return this.set_stream_envset_entry_archiveField;
            }
            set {
                this.set_stream_envset_entry_archiveField = value;
            }
        }
        
        public SET_TRANSFER_ENV set_transfer_env {
            get {
                return this.set_transfer_envField;
            }
            set {
                this.set_transfer_envField = value;
            }
        }
    }
}
