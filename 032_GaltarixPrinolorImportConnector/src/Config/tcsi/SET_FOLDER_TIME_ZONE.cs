namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FOLDER_TIME_ZONE {
        
        private int int_folder_typeField;
        
        private bool int_folder_typeFieldSpecified;
        
        private int int_ind_x_posField;
        
        private bool int_ind_x_posFieldSpecified;
        
        private int int_maxdisp_dirField;
        
        private bool int_maxdisp_dirFieldSpecified;
        
        private int int_sort_byField;
        
        private bool int_sort_byFieldSpecified;
        
        private SET_TIME_ZONE set_disp_filterset_time_zoneField;
        
        private SET_FOLDER_DISPLAY set_folder_displayField;
        
        private SET_TIME_ZONE set_start_entryset_time_zoneField;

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
        
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_time_zone")]
        public SET_TIME_ZONE set_disp_filterset_time_zone {
            get {
                return this.set_disp_filterset_time_zoneField;
            }
            set {
                this.set_disp_filterset_time_zoneField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_time_zone")]
        public SET_TIME_ZONE set_start_entryset_time_zone {
            get {
                return this.set_start_entryset_time_zoneField;
            }
            set {
                this.set_start_entryset_time_zoneField = value;
            }
        }
    }
}
