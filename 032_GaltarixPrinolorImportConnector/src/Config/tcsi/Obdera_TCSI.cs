namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_SU_GRIDSEL {
        
        private object[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_dist_list", typeof(SET_FILTER_DIST_LIST))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_license", typeof(SET_FILTER_LICENSE))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms", typeof(SET_FILTER_MS))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms_mail", typeof(SET_FILTER_MS_MAIL))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ms_mail_arc", typeof(SET_FILTER_MS_MAIL_ARC))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_regs", typeof(SET_FILTER_REGS))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_rs", typeof(SET_FILTER_RS))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_ss", typeof(SET_FILTER_SS))]
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_us", typeof(SET_FILTER_US))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FILTER_DIST_LIST {
        
        private int int_file_idField;
        
        private bool int_file_idFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_size_uField;
        
        private bool int_file_size_uFieldSpecified;
        
        private int int_priority_ccField;
        
        private bool int_priority_ccFieldSpecified;
        
        private int int_priority_cc_uField;
        
        private bool int_priority_cc_uFieldSpecified;
        
        private int int_priority_toField;
        
        private bool int_priority_toFieldSpecified;
        
        private int int_priority_to_uField;
        
        private bool int_priority_to_uFieldSpecified;
        
        private int int_statusField;
        
        private bool int_statusFieldSpecified;
        
        private int int_status_uField;
        
        private bool int_status_uFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_created_uField;
        
        private bool time_created_uFieldSpecified;
        
        private string ts_fullnameField;
        
        private string ts_recp_idField;
        
        private string ts_sectionField;
        
        /// <remarks/>
        public int int_file_id {
            get {
                return this.int_file_idField;
            }
            set {
                this.int_file_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_idSpecified {
            get {
                return this.int_file_idFieldSpecified;
            }
            set {
                this.int_file_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_file_size {
            get {
                return this.int_file_sizeField;
            }
            set {
                this.int_file_sizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_sizeSpecified {
            get {
                return this.int_file_sizeFieldSpecified;
            }
            set {
                this.int_file_sizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_file_size_u {
            get {
                return this.int_file_size_uField;
            }
            set {
                this.int_file_size_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_size_uSpecified {
            get {
                return this.int_file_size_uFieldSpecified;
            }
            set {
                this.int_file_size_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_priority_cc {
            get {
                return this.int_priority_ccField;
            }
            set {
                this.int_priority_ccField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_ccSpecified {
            get {
                return this.int_priority_ccFieldSpecified;
            }
            set {
                this.int_priority_ccFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_priority_cc_u {
            get {
                return this.int_priority_cc_uField;
            }
            set {
                this.int_priority_cc_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_cc_uSpecified {
            get {
                return this.int_priority_cc_uFieldSpecified;
            }
            set {
                this.int_priority_cc_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_priority_to {
            get {
                return this.int_priority_toField;
            }
            set {
                this.int_priority_toField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_toSpecified {
            get {
                return this.int_priority_toFieldSpecified;
            }
            set {
                this.int_priority_toFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_priority_to_u {
            get {
                return this.int_priority_to_uField;
            }
            set {
                this.int_priority_to_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_priority_to_uSpecified {
            get {
                return this.int_priority_to_uFieldSpecified;
            }
            set {
                this.int_priority_to_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_status {
            get {
                return this.int_statusField;
            }
            set {
                this.int_statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_statusSpecified {
            get {
                return this.int_statusFieldSpecified;
            }
            set {
                this.int_statusFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_status_u {
            get {
                return this.int_status_uField;
            }
            set {
                this.int_status_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_status_uSpecified {
            get {
                return this.int_status_uFieldSpecified;
            }
            set {
                this.int_status_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_created {
            get {
                return this.time_createdField;
            }
            set {
                this.time_createdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified {
            get {
                return this.time_createdFieldSpecified;
            }
            set {
                this.time_createdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_created_u {
            get {
                return this.time_created_uField;
            }
            set {
                this.time_created_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_created_uSpecified {
            get {
                return this.time_created_uFieldSpecified;
            }
            set {
                this.time_created_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_fullname {
            get {
                return this.ts_fullnameField;
            }
            set {
                this.ts_fullnameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recp_id {
            get {
                return this.ts_recp_idField;
            }
            set {
                this.ts_recp_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_section {
            get {
                return this.ts_sectionField;
            }
            set {
                this.ts_sectionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FILTER_LICENSE {
        
        private int int_license_typeField;
        
        private bool int_license_typeFieldSpecified;
        
        private int int_license_type_uField;
        
        private bool int_license_type_uFieldSpecified;
        
        private int int_max_registrationsField;
        
        private bool int_max_registrationsFieldSpecified;
        
        private int int_max_registrations_uField;
        
        private bool int_max_registrations_uFieldSpecified;
        
        private int int_n_of_entriesField;
        
        private bool int_n_of_entriesFieldSpecified;
        
        private int int_n_of_entries_uField;
        
        private bool int_n_of_entries_uFieldSpecified;
        
        private System.DateTime time_key_validField;
        
        private bool time_key_validFieldSpecified;
        
        private System.DateTime time_key_valid_uField;
        
        private bool time_key_valid_uFieldSpecified;
        
        private string ts_cpu_keyField;
        
        private string ts_cpu_noField;
        
        private string ts_nameField;
        
        /// <remarks/>
        public int int_license_type {
            get {
                return this.int_license_typeField;
            }
            set {
                this.int_license_typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_license_typeSpecified {
            get {
                return this.int_license_typeFieldSpecified;
            }
            set {
                this.int_license_typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_license_type_u {
            get {
                return this.int_license_type_uField;
            }
            set {
                this.int_license_type_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_license_type_uSpecified {
            get {
                return this.int_license_type_uFieldSpecified;
            }
            set {
                this.int_license_type_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_max_registrations {
            get {
                return this.int_max_registrationsField;
            }
            set {
                this.int_max_registrationsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_registrationsSpecified {
            get {
                return this.int_max_registrationsFieldSpecified;
            }
            set {
                this.int_max_registrationsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_max_registrations_u {
            get {
                return this.int_max_registrations_uField;
            }
            set {
                this.int_max_registrations_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_registrations_uSpecified {
            get {
                return this.int_max_registrations_uFieldSpecified;
            }
            set {
                this.int_max_registrations_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_n_of_entries {
            get {
                return this.int_n_of_entriesField;
            }
            set {
                this.int_n_of_entriesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entriesSpecified {
            get {
                return this.int_n_of_entriesFieldSpecified;
            }
            set {
                this.int_n_of_entriesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_n_of_entries_u {
            get {
                return this.int_n_of_entries_uField;
            }
            set {
                this.int_n_of_entries_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_entries_uSpecified {
            get {
                return this.int_n_of_entries_uFieldSpecified;
            }
            set {
                this.int_n_of_entries_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_key_valid {
            get {
                return this.time_key_validField;
            }
            set {
                this.time_key_validField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_key_validSpecified {
            get {
                return this.time_key_validFieldSpecified;
            }
            set {
                this.time_key_validFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_key_valid_u {
            get {
                return this.time_key_valid_uField;
            }
            set {
                this.time_key_valid_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_key_valid_uSpecified {
            get {
                return this.time_key_valid_uFieldSpecified;
            }
            set {
                this.time_key_valid_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cpu_key {
            get {
                return this.ts_cpu_keyField;
            }
            set {
                this.ts_cpu_keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cpu_no {
            get {
                return this.ts_cpu_noField;
            }
            set {
                this.ts_cpu_noField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_name {
            get {
                return this.ts_nameField;
            }
            set {
                this.ts_nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FILTER_MS {
        
        private int int_doc_classField;
        
        private bool int_doc_classFieldSpecified;
        
        private int int_doc_class_uField;
        
        private bool int_doc_class_uFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_size_uField;
        
        private bool int_file_size_uFieldSpecified;
        
        private int int_npagField;
        
        private bool int_npagFieldSpecified;
        
        private int int_npag_uField;
        
        private bool int_npag_uFieldSpecified;
        
        private int int_usage_countField;
        
        private bool int_usage_countFieldSpecified;
        
        private int int_usage_count_uField;
        
        private bool int_usage_count_uFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_created_uField;
        
        private bool time_created_uFieldSpecified;
        
        private System.DateTime time_rec_endField;
        
        private bool time_rec_endFieldSpecified;
        
        private System.DateTime time_rec_end_uField;
        
        private bool time_rec_end_uFieldSpecified;
        
        private string ts_document_errField;
        
        private string ts_file_nameField;
        
        private string ts_rec_channelField;
        
        private string ts_rec_queueField;
        
        private string ts_rec_serv_idField;
        
        private string ts_refField;
        
        private string ts_tc_msg_idField;
        
        private string ts_tos_folderField;
        
        /// <remarks/>
        public int int_doc_class {
            get {
                return this.int_doc_classField;
            }
            set {
                this.int_doc_classField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_classSpecified {
            get {
                return this.int_doc_classFieldSpecified;
            }
            set {
                this.int_doc_classFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_doc_class_u {
            get {
                return this.int_doc_class_uField;
            }
            set {
                this.int_doc_class_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_class_uSpecified {
            get {
                return this.int_doc_class_uFieldSpecified;
            }
            set {
                this.int_doc_class_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_file_size {
            get {
                return this.int_file_sizeField;
            }
            set {
                this.int_file_sizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_sizeSpecified {
            get {
                return this.int_file_sizeFieldSpecified;
            }
            set {
                this.int_file_sizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_file_size_u {
            get {
                return this.int_file_size_uField;
            }
            set {
                this.int_file_size_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_size_uSpecified {
            get {
                return this.int_file_size_uFieldSpecified;
            }
            set {
                this.int_file_size_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_npag {
            get {
                return this.int_npagField;
            }
            set {
                this.int_npagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_npagSpecified {
            get {
                return this.int_npagFieldSpecified;
            }
            set {
                this.int_npagFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_npag_u {
            get {
                return this.int_npag_uField;
            }
            set {
                this.int_npag_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_npag_uSpecified {
            get {
                return this.int_npag_uFieldSpecified;
            }
            set {
                this.int_npag_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_usage_count {
            get {
                return this.int_usage_countField;
            }
            set {
                this.int_usage_countField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_usage_countSpecified {
            get {
                return this.int_usage_countFieldSpecified;
            }
            set {
                this.int_usage_countFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_usage_count_u {
            get {
                return this.int_usage_count_uField;
            }
            set {
                this.int_usage_count_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_usage_count_uSpecified {
            get {
                return this.int_usage_count_uFieldSpecified;
            }
            set {
                this.int_usage_count_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_created {
            get {
                return this.time_createdField;
            }
            set {
                this.time_createdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified {
            get {
                return this.time_createdFieldSpecified;
            }
            set {
                this.time_createdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_created_u {
            get {
                return this.time_created_uField;
            }
            set {
                this.time_created_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_created_uSpecified {
            get {
                return this.time_created_uFieldSpecified;
            }
            set {
                this.time_created_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_rec_end {
            get {
                return this.time_rec_endField;
            }
            set {
                this.time_rec_endField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_rec_endSpecified {
            get {
                return this.time_rec_endFieldSpecified;
            }
            set {
                this.time_rec_endFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime time_rec_end_u {
            get {
                return this.time_rec_end_uField;
            }
            set {
                this.time_rec_end_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_rec_end_uSpecified {
            get {
                return this.time_rec_end_uFieldSpecified;
            }
            set {
                this.time_rec_end_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_document_err {
            get {
                return this.ts_document_errField;
            }
            set {
                this.ts_document_errField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_file_name {
            get {
                return this.ts_file_nameField;
            }
            set {
                this.ts_file_nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_channel {
            get {
                return this.ts_rec_channelField;
            }
            set {
                this.ts_rec_channelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_queue {
            get {
                return this.ts_rec_queueField;
            }
            set {
                this.ts_rec_queueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_serv_id {
            get {
                return this.ts_rec_serv_idField;
            }
            set {
                this.ts_rec_serv_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_ref {
            get {
                return this.ts_refField;
            }
            set {
                this.ts_refField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tc_msg_id {
            get {
                return this.ts_tc_msg_idField;
            }
            set {
                this.ts_tc_msg_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tos_folder {
            get {
                return this.ts_tos_folderField;
            }
            set {
                this.ts_tos_folderField = value;
            }
        }
    }
}
