namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FOLDER_MAIL_SYS {
        
        private int int_count_entriesField;
        
        private bool int_count_entriesFieldSpecified;
        
        private int int_folder_typeField;
        
        private bool int_folder_typeFieldSpecified;
        
        private int int_ind_x_posField;
        
        private bool int_ind_x_posFieldSpecified;
        
        private int int_maxdisp_dirField;
        
        private bool int_maxdisp_dirFieldSpecified;
        
        private int int_sort_byField;
        
        private bool int_sort_byFieldSpecified;
        
        private SET_FILTER_MS_MAIL set_disp_filterset_filter_ms_mailField;
        
        private SET_FILTER_MS_MAIL_ARC set_disp_filterset_filter_ms_mail_arcField;
        
        private SET_FOLDER_DISPLAY set_folder_displayField;
        
        private SET_ENTRY_MS_MAIL set_start_entryset_entry_ms_mailField;
        
        private SET_ENTRY_MS_MAIL_ARC set_start_entryset_entry_ms_mail_arcField;

        public int int_count_entries {
            get {
                return this.int_count_entriesField;
            }
            set {
                this.int_count_entriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_count_entriesSpecified {
            get {
                return this.int_count_entriesFieldSpecified;
            }
            set {
                this.int_count_entriesFieldSpecified = value;
            }
        }
        
        public int int_folder_type {
            get {
                return this.int_folder_typeField;
            }
            set {
                this.int_folder_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_folder_typeSpecified {
            get {
                return this.int_folder_typeFieldSpecified;
            }
            set {
                this.int_folder_typeFieldSpecified = value;
            }
        }
        
        public int int_ind_x_pos {
            get {
                return this.int_ind_x_posField;
            }
            set {
                this.int_ind_x_posField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_x_posSpecified {
            get {
                return this.int_ind_x_posFieldSpecified;
            }
            set {
                this.int_ind_x_posFieldSpecified = value;
            }
        }
        
        public int int_maxdisp_dir {
            get {
                return this.int_maxdisp_dirField;
            }
            set {
                this.int_maxdisp_dirField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_maxdisp_dirSpecified {
            get {
                return this.int_maxdisp_dirFieldSpecified;
            }
            set {
                this.int_maxdisp_dirFieldSpecified = value;
            }
        }
        
        public int int_sort_by {
            get {
                return this.int_sort_byField;
            }
            set {
                this.int_sort_byField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sort_bySpecified {
            get {
                return this.int_sort_byFieldSpecified;
            }
            set {
                this.int_sort_byFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms_mail")]
        public SET_FILTER_MS_MAIL set_disp_filterset_filter_ms_mail {
            get {
                return this.set_disp_filterset_filter_ms_mailField;
            }
            set {
                this.set_disp_filterset_filter_ms_mailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms_mail_arc")]
        public SET_FILTER_MS_MAIL_ARC set_disp_filterset_filter_ms_mail_arc {
            get {
                return this.set_disp_filterset_filter_ms_mail_arcField;
            }
            set {
                this.set_disp_filterset_filter_ms_mail_arcField = value;
            }
        }
        
        public SET_FOLDER_DISPLAY set_folder_display {
            get {
                return this.set_folder_displayField;
            }
            set {
                this.set_folder_displayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_ms_mail")]
        public SET_ENTRY_MS_MAIL set_start_entryset_entry_ms_mail {
            get {
                return this.set_start_entryset_entry_ms_mailField;
            }
            set {
                this.set_start_entryset_entry_ms_mailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_ms_mail_arc")]
        public SET_ENTRY_MS_MAIL_ARC set_start_entryset_entry_ms_mail_arc {
            get {
                return this.set_start_entryset_entry_ms_mail_arcField;
            }
            set {
                this.set_start_entryset_entry_ms_mail_arcField = value;
            }
        }
    }
}
