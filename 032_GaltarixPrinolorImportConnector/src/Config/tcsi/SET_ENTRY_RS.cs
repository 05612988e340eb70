namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_ENTRY_RS {

        private int int_activeField;

        private bool int_activeFieldSpecified;

        private int int_auto_terminationField;

        private bool int_auto_terminationFieldSpecified;

        private int int_changeField;

        private bool int_changeFieldSpecified;

        private int int_change_idxField;

        private bool int_change_idxFieldSpecified;

        private int int_del_typeField;

        private bool int_del_typeFieldSpecified;

        private int int_del_type_defField;

        private bool int_del_type_defFieldSpecified;

        private int int_dirsync_allowedField;

        private bool int_dirsync_allowedFieldSpecified;

        private int int_file_idField;

        private bool int_file_idFieldSpecified;

        private int int_file_sizeField;

        private bool int_file_sizeFieldSpecified;

        private int int_optionsField;

        private bool int_optionsFieldSpecified;

        private int int_ownertypeField;

        private bool int_ownertypeFieldSpecified;

        private int int_priorityField;

        private bool int_priorityFieldSpecified;

        private int int_terminationField;

        private bool int_terminationFieldSpecified;

        private int int_typeField;

        private bool int_typeFieldSpecified;

        private int int_usage_countField;

        private bool int_usage_countFieldSpecified;

        private L_RECEIVED l_receivedField;

        private SET_DL set_dl_parentset_dlField;

        private System.DateTime time_createdField;

        private bool time_createdFieldSpecified;

        private System.DateTime time_dateField;

        private bool time_dateFieldSpecified;

        private System.DateTime time_latestField;

        private bool time_latestFieldSpecified;

        private System.DateTime time_of_dayField;

        private bool time_of_dayFieldSpecified;

        private string ts_companyField;

        private string ts_correl_1Field;

        private string ts_correl_2Field;

        private string ts_correl_3Field;

        private string ts_correl_4Field;

        private string ts_correl_5Field;

        private string ts_correl_6Field;

        private string ts_cost_centerField;

        private string ts_deptmField;

        private string ts_free_addrField;

        private string ts_freetextField;

        private string ts_fullnameField;

        private string ts_recp_idField;

        private string ts_saluteField;

        private string ts_sectionField;

        private string ts_serviceField;

        private L_FULL_ADDR l_full_addrField;

        public int int_active {
            get {
                return this.int_activeField;
            }
            set {
                this.int_activeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_activeSpecified {
            get {
                return this.int_activeFieldSpecified;
            }
            set {
                this.int_activeFieldSpecified = value;
            }
        }

        public int int_auto_termination {
            get {
                return this.int_auto_terminationField;
            }
            set {
                this.int_auto_terminationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_auto_terminationSpecified {
            get {
                return this.int_auto_terminationFieldSpecified;
            }
            set {
                this.int_auto_terminationFieldSpecified = value;
            }
        }

        public int int_change {
            get {
                return this.int_changeField;
            }
            set {
                this.int_changeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_changeSpecified {
            get {
                return this.int_changeFieldSpecified;
            }
            set {
                this.int_changeFieldSpecified = value;
            }
        }

        public int int_change_idx {
            get {
                return this.int_change_idxField;
            }
            set {
                this.int_change_idxField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_change_idxSpecified {
            get {
                return this.int_change_idxFieldSpecified;
            }
            set {
                this.int_change_idxFieldSpecified = value;
            }
        }

        public int int_del_type {
            get {
                return this.int_del_typeField;
            }
            set {
                this.int_del_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_typeSpecified {
            get {
                return this.int_del_typeFieldSpecified;
            }
            set {
                this.int_del_typeFieldSpecified = value;
            }
        }

        public int int_del_type_def {
            get {
                return this.int_del_type_defField;
            }
            set {
                this.int_del_type_defField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_type_defSpecified {
            get {
                return this.int_del_type_defFieldSpecified;
            }
            set {
                this.int_del_type_defFieldSpecified = value;
            }
        }

        public int int_dirsync_allowed {
            get {
                return this.int_dirsync_allowedField;
            }
            set {
                this.int_dirsync_allowedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_dirsync_allowedSpecified {
            get {
                return this.int_dirsync_allowedFieldSpecified;
            }
            set {
                this.int_dirsync_allowedFieldSpecified = value;
            }
        }

        public int int_file_id {
            get {
                return this.int_file_idField;
            }
            set {
                this.int_file_idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_idSpecified {
            get {
                return this.int_file_idFieldSpecified;
            }
            set {
                this.int_file_idFieldSpecified = value;
            }
        }

        public int int_file_size {
            get {
                return this.int_file_sizeField;
            }
            set {
                this.int_file_sizeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_sizeSpecified {
            get {
                return this.int_file_sizeFieldSpecified;
            }
            set {
                this.int_file_sizeFieldSpecified = value;
            }
        }

        public int int_options {
            get {
                return this.int_optionsField;
            }
            set {
                this.int_optionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_optionsSpecified {
            get {
                return this.int_optionsFieldSpecified;
            }
            set {
                this.int_optionsFieldSpecified = value;
            }
        }

        public int int_ownertype {
            get {
                return this.int_ownertypeField;
            }
            set {
                this.int_ownertypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ownertypeSpecified {
            get {
                return this.int_ownertypeFieldSpecified;
            }
            set {
                this.int_ownertypeFieldSpecified = value;
            }
        }

        public int int_priority {
            get {
                return this.int_priorityField;
            }
            set {
                this.int_priorityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_prioritySpecified {
            get {
                return this.int_priorityFieldSpecified;
            }
            set {
                this.int_priorityFieldSpecified = value;
            }
        }

        public int int_termination {
            get {
                return this.int_terminationField;
            }
            set {
                this.int_terminationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_terminationSpecified {
            get {
                return this.int_terminationFieldSpecified;
            }
            set {
                this.int_terminationFieldSpecified = value;
            }
        }

        public int int_type {
            get {
                return this.int_typeField;
            }
            set {
                this.int_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_typeSpecified {
            get {
                return this.int_typeFieldSpecified;
            }
            set {
                this.int_typeFieldSpecified = value;
            }
        }

        public int int_usage_count {
            get {
                return this.int_usage_countField;
            }
            set {
                this.int_usage_countField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_usage_countSpecified {
            get {
                return this.int_usage_countFieldSpecified;
            }
            set {
                this.int_usage_countFieldSpecified = value;
            }
        }

        public L_RECEIVED l_received {
            get {
                return this.l_receivedField;
            }
            set {
                this.l_receivedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_dl_parent.set_dl")]
        public SET_DL set_dl_parentset_dl {
            get {
                return this.set_dl_parentset_dlField;
            }
            set {
                this.set_dl_parentset_dlField = value;
            }
        }

        public System.DateTime time_created {
            get {
                return this.time_createdField;
            }
            set {
                this.time_createdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified {
            get {
                return this.time_createdFieldSpecified;
            }
            set {
                this.time_createdFieldSpecified = value;
            }
        }

        public System.DateTime time_date {
            get {
                return this.time_dateField;
            }
            set {
                this.time_dateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_dateSpecified {
            get {
                return this.time_dateFieldSpecified;
            }
            set {
                this.time_dateFieldSpecified = value;
            }
        }

        public System.DateTime time_latest {
            get {
                return this.time_latestField;
            }
            set {
                this.time_latestField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_latestSpecified {
            get {
                return this.time_latestFieldSpecified;
            }
            set {
                this.time_latestFieldSpecified = value;
            }
        }

        public System.DateTime time_of_day {
            get {
                return this.time_of_dayField;
            }
            set {
                this.time_of_dayField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_of_daySpecified {
            get {
                return this.time_of_dayFieldSpecified;
            }
            set {
                this.time_of_dayFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_company {
            get {
                return this.ts_companyField;
            }
            set {
                this.ts_companyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_correl_1 {
            get {
                return this.ts_correl_1Field;
            }
            set {
                this.ts_correl_1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_correl_2 {
            get {
                return this.ts_correl_2Field;
            }
            set {
                this.ts_correl_2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_correl_3 {
            get {
                return this.ts_correl_3Field;
            }
            set {
                this.ts_correl_3Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_correl_4 {
            get {
                return this.ts_correl_4Field;
            }
            set {
                this.ts_correl_4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_correl_5 {
            get {
                return this.ts_correl_5Field;
            }
            set {
                this.ts_correl_5Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_correl_6 {
            get {
                return this.ts_correl_6Field;
            }
            set {
                this.ts_correl_6Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cost_center {
            get {
                return this.ts_cost_centerField;
            }
            set {
                this.ts_cost_centerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_deptm {
            get {
                return this.ts_deptmField;
            }
            set {
                this.ts_deptmField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_free_addr {
            get {
                return this.ts_free_addrField;
            }
            set {
                this.ts_free_addrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_freetext {
            get {
                return this.ts_freetextField;
            }
            set {
                this.ts_freetextField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_fullname {
            get {
                return this.ts_fullnameField;
            }
            set {
                this.ts_fullnameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recp_id {
            get {
                return this.ts_recp_idField;
            }
            set {
                this.ts_recp_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_salute {
            get {
                return this.ts_saluteField;
            }
            set {
                this.ts_saluteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_section {
            get {
                return this.ts_sectionField;
            }
            set {
                this.ts_sectionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_service {
            get {
                return this.ts_serviceField;
            }
            set {
                this.ts_serviceField = value;
            }
        }

        public L_FULL_ADDR l_full_addr {
            get {
                return this.l_full_addrField;
            }
            set {
                this.l_full_addrField = value;
            }
        }
    }
}
