namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_FILTER_REGS {
        
        private int int_client_typeField;
        
        private bool int_client_typeFieldSpecified;
        
        private int int_client_type_uField;
        
        private bool int_client_type_uFieldSpecified;
        
        private int int_license_typeField;
        
        private bool int_license_typeFieldSpecified;
        
        private int int_license_type_uField;
        
        private bool int_license_type_uFieldSpecified;
        
        private System.DateTime time_last_loginField;
        
        private bool time_last_loginFieldSpecified;
        
        private System.DateTime time_last_login_uField;
        
        private bool time_last_login_uFieldSpecified;
        
        private string ts_cpu_noField;
        
        private string ts_nameField;
        
        private string ts_prefixField;
        
        private string ts_userid_last_loginField;
        
        private string ts_workst_descrField;
        
        public int int_client_type {
            get {
                return this.int_client_typeField;
            }
            set {
                this.int_client_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_client_typeSpecified {
            get {
                return this.int_client_typeFieldSpecified;
            }
            set {
                this.int_client_typeFieldSpecified = value;
            }
        }
        
        public int int_client_type_u {
            get {
                return this.int_client_type_uField;
            }
            set {
                this.int_client_type_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_client_type_uSpecified {
            get {
                return this.int_client_type_uFieldSpecified;
            }
            set {
                this.int_client_type_uFieldSpecified = value;
            }
        }
        
        public int int_license_type {
            get {
                return this.int_license_typeField;
            }
            set {
                this.int_license_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_license_typeSpecified {
            get {
                return this.int_license_typeFieldSpecified;
            }
            set {
                this.int_license_typeFieldSpecified = value;
            }
        }
        
        public int int_license_type_u {
            get {
                return this.int_license_type_uField;
            }
            set {
                this.int_license_type_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_license_type_uSpecified {
            get {
                return this.int_license_type_uFieldSpecified;
            }
            set {
                this.int_license_type_uFieldSpecified = value;
            }
        }
        
        public System.DateTime time_last_login {
            get {
                return this.time_last_loginField;
            }
            set {
                this.time_last_loginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_last_loginSpecified {
            get {
                return this.time_last_loginFieldSpecified;
            }
            set {
                this.time_last_loginFieldSpecified = value;
            }
        }
        
        public System.DateTime time_last_login_u {
            get {
                return this.time_last_login_uField;
            }
            set {
                this.time_last_login_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_last_login_uSpecified {
            get {
                return this.time_last_login_uFieldSpecified;
            }
            set {
                this.time_last_login_uFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cpu_no {
            get {
                return this.ts_cpu_noField;
            }
            set {
                this.ts_cpu_noField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_name {
            get {
                return this.ts_nameField;
            }
            set {
                this.ts_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_prefix {
            get {
                return this.ts_prefixField;
            }
            set {
                this.ts_prefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_userid_last_login {
            get {
                return this.ts_userid_last_loginField;
            }
            set {
                this.ts_userid_last_loginField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_workst_descr {
            get {
                return this.ts_workst_descrField;
            }
            set {
                this.ts_workst_descrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_FILTER_RS {
        
        private int int_activeField;
        
        private bool int_activeFieldSpecified;
        
        private int int_active_uField;
        
        private bool int_active_uFieldSpecified;
        
        private int int_auto_terminationField;
        
        private bool int_auto_terminationFieldSpecified;
        
        private int int_auto_termination_uField;
        
        private bool int_auto_termination_uFieldSpecified;
        
        private int int_del_typeField;
        
        private bool int_del_typeFieldSpecified;
        
        private int int_del_type_defField;
        
        private bool int_del_type_defFieldSpecified;
        
        private int int_del_type_def_uField;
        
        private bool int_del_type_def_uFieldSpecified;
        
        private int int_del_type_uField;
        
        private bool int_del_type_uFieldSpecified;
        
        private int int_dirsync_allowedField;
        
        private bool int_dirsync_allowedFieldSpecified;
        
        private int int_dirsync_allowed_uField;
        
        private bool int_dirsync_allowed_uFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_size_uField;
        
        private bool int_file_size_uFieldSpecified;
        
        private int int_n_of_entriesField;
        
        private bool int_n_of_entriesFieldSpecified;
        
        private int int_n_of_entries_uField;
        
        private bool int_n_of_entries_uFieldSpecified;
        
        private int int_optionsField;
        
        private bool int_optionsFieldSpecified;
        
        private int int_options_uField;
        
        private bool int_options_uFieldSpecified;
        
        private int int_ownertypeField;
        
        private bool int_ownertypeFieldSpecified;
        
        private int int_ownertype_uField;
        
        private bool int_ownertype_uFieldSpecified;
        
        private int int_priorityField;
        
        private bool int_priorityFieldSpecified;
        
        private int int_priority_ccField;
        
        private bool int_priority_ccFieldSpecified;
        
        private int int_priority_cc_uField;
        
        private bool int_priority_cc_uFieldSpecified;
        
        private int int_priority_toField;
        
        private bool int_priority_toFieldSpecified;
        
        private int int_priority_to_uField;
        
        private bool int_priority_to_uFieldSpecified;
        
        private int int_priority_uField;
        
        private bool int_priority_uFieldSpecified;
        
        private int int_statusField;
        
        private bool int_statusFieldSpecified;
        
        private int int_status_uField;
        
        private bool int_status_uFieldSpecified;
        
        private int int_terminationField;
        
        private bool int_terminationFieldSpecified;
        
        private int int_termination_uField;
        
        private bool int_termination_uFieldSpecified;
        
        private int int_typeField;
        
        private bool int_typeFieldSpecified;
        
        private int int_type_uField;
        
        private bool int_type_uFieldSpecified;
        
        private int int_usage_countField;
        
        private bool int_usage_countFieldSpecified;
        
        private int int_usage_count_uField;
        
        private bool int_usage_count_uFieldSpecified;
        
        private L_FULL_ADDR l_full_addrField;
        
        private SET_DL set_dl_parentset_dlField;
        
        private SET_ENTRY_RS set_entry_rsField;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_created_uField;
        
        private bool time_created_uFieldSpecified;
        
        private System.DateTime time_dateField;
        
        private bool time_dateFieldSpecified;
        
        private System.DateTime time_date_uField;
        
        private bool time_date_uFieldSpecified;
        
        private System.DateTime time_latestField;
        
        private bool time_latestFieldSpecified;
        
        private System.DateTime time_latest_uField;
        
        private bool time_latest_uFieldSpecified;
        
        private System.DateTime time_of_dayField;
        
        private bool time_of_dayFieldSpecified;
        
        private System.DateTime time_of_day_uField;
        
        private bool time_of_day_uFieldSpecified;
        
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
        
        private string ts_fullname_vanityField;
        
        private string ts_recp_idField;
        
        private string ts_saluteField;
        
        private string ts_sectionField;
        
        private string ts_serviceField;
        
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
        
        public int int_active_u {
            get {
                return this.int_active_uField;
            }
            set {
                this.int_active_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_active_uSpecified {
            get {
                return this.int_active_uFieldSpecified;
            }
            set {
                this.int_active_uFieldSpecified = value;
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
        
        public int int_auto_termination_u {
            get {
                return this.int_auto_termination_uField;
            }
            set {
                this.int_auto_termination_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_auto_termination_uSpecified {
            get {
                return this.int_auto_termination_uFieldSpecified;
            }
            set {
                this.int_auto_termination_uFieldSpecified = value;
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
        
        public int int_del_type_def_u {
            get {
                return this.int_del_type_def_uField;
            }
            set {
                this.int_del_type_def_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_type_def_uSpecified {
            get {
                return this.int_del_type_def_uFieldSpecified;
            }
            set {
                this.int_del_type_def_uFieldSpecified = value;
            }
        }
        
        public int int_del_type_u {
            get {
                return this.int_del_type_uField;
            }
            set {
                this.int_del_type_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_type_uSpecified {
            get {
                return this.int_del_type_uFieldSpecified;
            }
            set {
                this.int_del_type_uFieldSpecified = value;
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
        
        public int int_dirsync_allowed_u {
            get {
                return this.int_dirsync_allowed_uField;
            }
            set {
                this.int_dirsync_allowed_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_dirsync_allowed_uSpecified {
            get {
                return this.int_dirsync_allowed_uFieldSpecified;
            }
            set {
                this.int_dirsync_allowed_uFieldSpecified = value;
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
        
        public int int_file_size_u {
            get {
                return this.int_file_size_uField;
            }
            set {
                this.int_file_size_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_size_uSpecified {
            get {
                return this.int_file_size_uFieldSpecified;
            }
            set {
                this.int_file_size_uFieldSpecified = value;
            }
        }
        
        public int int_n_of_entries {
            get {
                return this.int_n_of_entriesField;
            }
            set {
                this.int_n_of_entriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified {
            get {
                return this.int_n_of_entriesFieldSpecified;
            }
            set {
                this.int_n_of_entriesFieldSpecified = value;
            }
        }
        
        public int int_n_of_entries_u {
            get {
                return this.int_n_of_entries_uField;
            }
            set {
                this.int_n_of_entries_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entries_uSpecified {
            get {
                return this.int_n_of_entries_uFieldSpecified;
            }
            set {
                this.int_n_of_entries_uFieldSpecified = value;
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
        
        public int int_options_u {
            get {
                return this.int_options_uField;
            }
            set {
                this.int_options_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_options_uSpecified {
            get {
                return this.int_options_uFieldSpecified;
            }
            set {
                this.int_options_uFieldSpecified = value;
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
        
        public int int_ownertype_u {
            get {
                return this.int_ownertype_uField;
            }
            set {
                this.int_ownertype_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ownertype_uSpecified {
            get {
                return this.int_ownertype_uFieldSpecified;
            }
            set {
                this.int_ownertype_uFieldSpecified = value;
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
        
        public int int_priority_cc {
            get {
                return this.int_priority_ccField;
            }
            set {
                this.int_priority_ccField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_ccSpecified {
            get {
                return this.int_priority_ccFieldSpecified;
            }
            set {
                this.int_priority_ccFieldSpecified = value;
            }
        }
        
        public int int_priority_cc_u {
            get {
                return this.int_priority_cc_uField;
            }
            set {
                this.int_priority_cc_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_cc_uSpecified {
            get {
                return this.int_priority_cc_uFieldSpecified;
            }
            set {
                this.int_priority_cc_uFieldSpecified = value;
            }
        }
        
        public int int_priority_to {
            get {
                return this.int_priority_toField;
            }
            set {
                this.int_priority_toField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_toSpecified {
            get {
                return this.int_priority_toFieldSpecified;
            }
            set {
                this.int_priority_toFieldSpecified = value;
            }
        }
        
        public int int_priority_to_u {
            get {
                return this.int_priority_to_uField;
            }
            set {
                this.int_priority_to_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_to_uSpecified {
            get {
                return this.int_priority_to_uFieldSpecified;
            }
            set {
                this.int_priority_to_uFieldSpecified = value;
            }
        }
        
        public int int_priority_u {
            get {
                return this.int_priority_uField;
            }
            set {
                this.int_priority_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_uSpecified {
            get {
                return this.int_priority_uFieldSpecified;
            }
            set {
                this.int_priority_uFieldSpecified = value;
            }
        }
        
        public int int_status {
            get {
                return this.int_statusField;
            }
            set {
                this.int_statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_statusSpecified {
            get {
                return this.int_statusFieldSpecified;
            }
            set {
                this.int_statusFieldSpecified = value;
            }
        }
        
        public int int_status_u {
            get {
                return this.int_status_uField;
            }
            set {
                this.int_status_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_status_uSpecified {
            get {
                return this.int_status_uFieldSpecified;
            }
            set {
                this.int_status_uFieldSpecified = value;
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
        
        public int int_termination_u {
            get {
                return this.int_termination_uField;
            }
            set {
                this.int_termination_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_termination_uSpecified {
            get {
                return this.int_termination_uFieldSpecified;
            }
            set {
                this.int_termination_uFieldSpecified = value;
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
        
        public int int_type_u {
            get {
                return this.int_type_uField;
            }
            set {
                this.int_type_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_type_uSpecified {
            get {
                return this.int_type_uFieldSpecified;
            }
            set {
                this.int_type_uFieldSpecified = value;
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
        
        public int int_usage_count_u {
            get {
                return this.int_usage_count_uField;
            }
            set {
                this.int_usage_count_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_usage_count_uSpecified {
            get {
                return this.int_usage_count_uFieldSpecified;
            }
            set {
                this.int_usage_count_uFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("set_dl_parent.set_dl")]
        public SET_DL set_dl_parentset_dl {
            get {
                return this.set_dl_parentset_dlField;
            }
            set {
                this.set_dl_parentset_dlField = value;
            }
        }
        
        public SET_ENTRY_RS set_entry_rs {
            get {
                return this.set_entry_rsField;
            }
            set {
                this.set_entry_rsField = value;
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
        
        public System.DateTime time_created_u {
            get {
                return this.time_created_uField;
            }
            set {
                this.time_created_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_created_uSpecified {
            get {
                return this.time_created_uFieldSpecified;
            }
            set {
                this.time_created_uFieldSpecified = value;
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
        
        public System.DateTime time_date_u {
            get {
                return this.time_date_uField;
            }
            set {
                this.time_date_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_date_uSpecified {
            get {
                return this.time_date_uFieldSpecified;
            }
            set {
                this.time_date_uFieldSpecified = value;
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
        
        public System.DateTime time_latest_u {
            get {
                return this.time_latest_uField;
            }
            set {
                this.time_latest_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_latest_uSpecified {
            get {
                return this.time_latest_uFieldSpecified;
            }
            set {
                this.time_latest_uFieldSpecified = value;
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
        
        public System.DateTime time_of_day_u {
            get {
                return this.time_of_day_uField;
            }
            set {
                this.time_of_day_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_of_day_uSpecified {
            get {
                return this.time_of_day_uFieldSpecified;
            }
            set {
                this.time_of_day_uFieldSpecified = value;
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
        public string ts_fullname_vanity {
            get {
                return this.ts_fullname_vanityField;
            }
            set {
                this.ts_fullname_vanityField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_FILTER_SS {
        
        private int int_address_typeField;
        
        private bool int_address_typeFieldSpecified;
        
        private int int_address_type_uField;
        
        private bool int_address_type_uFieldSpecified;
        
        private int int_doc_classField;
        
        private bool int_doc_classFieldSpecified;
        
        private int int_doc_class_uField;
        
        private bool int_doc_class_uFieldSpecified;
        
        private string ts_descriptionField;
        
        private string ts_nameField;
        
        private string ts_prefixField;
        
        public int int_address_type {
            get {
                return this.int_address_typeField;
            }
            set {
                this.int_address_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_address_typeSpecified {
            get {
                return this.int_address_typeFieldSpecified;
            }
            set {
                this.int_address_typeFieldSpecified = value;
            }
        }
        
        public int int_address_type_u {
            get {
                return this.int_address_type_uField;
            }
            set {
                this.int_address_type_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_address_type_uSpecified {
            get {
                return this.int_address_type_uFieldSpecified;
            }
            set {
                this.int_address_type_uFieldSpecified = value;
            }
        }
        
        public int int_doc_class {
            get {
                return this.int_doc_classField;
            }
            set {
                this.int_doc_classField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_classSpecified {
            get {
                return this.int_doc_classFieldSpecified;
            }
            set {
                this.int_doc_classFieldSpecified = value;
            }
        }
        
        public int int_doc_class_u {
            get {
                return this.int_doc_class_uField;
            }
            set {
                this.int_doc_class_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_class_uSpecified {
            get {
                return this.int_doc_class_uFieldSpecified;
            }
            set {
                this.int_doc_class_uFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_description {
            get {
                return this.ts_descriptionField;
            }
            set {
                this.ts_descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_name {
            get {
                return this.ts_nameField;
            }
            set {
                this.ts_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_prefix {
            get {
                return this.ts_prefixField;
            }
            set {
                this.ts_prefixField = value;
            }
        }
    }
}
