namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FILTER_MS_MAIL {
        
        private int int_cif_idField;
        
        private bool int_cif_idFieldSpecified;
        
        private int int_cif_id_uField;
        
        private bool int_cif_id_uFieldSpecified;
        
        private int int_del_typeField;
        
        private bool int_del_typeFieldSpecified;
        
        private int int_del_type_uField;
        
        private bool int_del_type_uFieldSpecified;
        
        private int int_doc_classField;
        
        private bool int_doc_classFieldSpecified;
        
        private int int_doc_class_uField;
        
        private bool int_doc_class_uFieldSpecified;
        
        private int int_er_alt_addr_leftField;
        
        private bool int_er_alt_addr_leftFieldSpecified;
        
        private int int_er_alt_addr_left_uField;
        
        private bool int_er_alt_addr_left_uFieldSpecified;
        
        private int int_er_recipientField;
        
        private bool int_er_recipientFieldSpecified;
        
        private int int_er_recipient_uField;
        
        private bool int_er_recipient_uFieldSpecified;
        
        private int int_event_typesField;
        
        private bool int_event_typesFieldSpecified;
        
        private int int_event_types_uField;
        
        private bool int_event_types_uFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_size_uField;
        
        private bool int_file_size_uFieldSpecified;
        
        private int int_last_user_actionField;
        
        private bool int_last_user_actionFieldSpecified;
        
        private int int_last_user_action_uField;
        
        private bool int_last_user_action_uFieldSpecified;
        
        private int int_msg_typeField;
        
        private bool int_msg_typeFieldSpecified;
        
        private int int_msg_type_uField;
        
        private bool int_msg_type_uFieldSpecified;
        
        private int int_npagField;
        
        private bool int_npagFieldSpecified;
        
        private int int_npag_uField;
        
        private bool int_npag_uFieldSpecified;
        
        private int int_open_retriesField;
        
        private bool int_open_retriesFieldSpecified;
        
        private int int_open_retries_uField;
        
        private bool int_open_retries_uFieldSpecified;
        
        private int int_optionsField;
        
        private bool int_optionsFieldSpecified;
        
        private int int_options_uField;
        
        private bool int_options_uFieldSpecified;
        
        private int int_pages_sentField;
        
        private bool int_pages_sentFieldSpecified;
        
        private int int_pages_sent_totalField;
        
        private bool int_pages_sent_totalFieldSpecified;
        
        private int int_pages_sent_total_uField;
        
        private bool int_pages_sent_total_uFieldSpecified;
        
        private int int_pages_sent_uField;
        
        private bool int_pages_sent_uFieldSpecified;
        
        private int int_priorityField;
        
        private bool int_priorityFieldSpecified;
        
        private int int_priority_uField;
        
        private bool int_priority_uFieldSpecified;
        
        private int int_skip_typeField;
        
        private bool int_skip_typeFieldSpecified;
        
        private int int_stateField;
        
        private bool int_stateFieldSpecified;
        
        private int int_state_maskedField;
        
        private bool int_state_maskedFieldSpecified;
        
        private int int_state_masked_uField;
        
        private bool int_state_masked_uFieldSpecified;
        
        private int int_state_uField;
        
        private bool int_state_uFieldSpecified;
        
        private int int_statusField;
        
        private bool int_statusFieldSpecified;
        
        private int int_status_uField;
        
        private bool int_status_uFieldSpecified;
        
        private int int_susp_duplField;
        
        private bool int_susp_duplFieldSpecified;
        
        private int int_susp_dupl_uField;
        
        private bool int_susp_dupl_uFieldSpecified;
        
        private int int_terminationField;
        
        private bool int_terminationFieldSpecified;
        
        private int int_termination_uField;
        
        private bool int_termination_uFieldSpecified;
        
        private int int_usage_countField;
        
        private bool int_usage_countFieldSpecified;
        
        private int int_usage_count_uField;
        
        private bool int_usage_count_uFieldSpecified;
        
        private SET_ENTRY_MS set_entry_ms_brset_entry_msField;
        
        private SET_ENTRY_MS_MAIL set_entry_ms_mail_origset_entry_ms_mailField;
        
        private System.DateTime time_actionField;
        
        private bool time_actionFieldSpecified;
        
        private System.DateTime time_action_uField;
        
        private bool time_action_uFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_created_uField;
        
        private bool time_created_uFieldSpecified;
        
        private System.DateTime time_intendedField;
        
        private bool time_intendedFieldSpecified;
        
        private System.DateTime time_intended_uField;
        
        private bool time_intended_uFieldSpecified;
        
        private System.DateTime time_latestField;
        
        private bool time_latestFieldSpecified;
        
        private System.DateTime time_latest_uField;
        
        private bool time_latest_uFieldSpecified;
        
        private System.DateTime time_rec_endField;
        
        private bool time_rec_endFieldSpecified;
        
        private System.DateTime time_rec_end_uField;
        
        private bool time_rec_end_uFieldSpecified;
        
        private System.DateTime time_scheduledField;
        
        private bool time_scheduledFieldSpecified;
        
        private System.DateTime time_scheduled_uField;
        
        private bool time_scheduled_uFieldSpecified;
        
        private System.DateTime time_selectedField;
        
        private bool time_selectedFieldSpecified;
        
        private System.DateTime time_selected_uField;
        
        private bool time_selected_uFieldSpecified;
        
        private string ts_channelField;
        
        private string ts_correl_1Field;
        
        private string ts_correl_2Field;
        
        private string ts_correl_3Field;
        
        private string ts_correl_4Field;
        
        private string ts_costField;
        
        private string ts_cost_centerField;
        
        private string ts_doc_nrField;
        
        private string ts_document_errField;
        
        private string ts_durationField;
        
        private string ts_env_name_postedField;
        
        private string ts_file_nameField;
        
        private string ts_last_mda_actionField;
        
        private string ts_last_mda_noteField;
        
        private string ts_localized_addrField;
        
        private string ts_nodelistField;
        
        private string ts_normalized_addrField;
        
        private string ts_normalized_origField;
        
        private string ts_originatorField;
        
        private string ts_originator_groupField;
        
        private string ts_originator_infoField;
        
        private string ts_originator_serviceField;
        
        private string ts_rec_channelField;
        
        private string ts_rec_info_origField;
        
        private string ts_rec_queueField;
        
        private string ts_rec_serv_idField;
        
        private string ts_recipientField;
        
        private string ts_recipient_fullnameField;
        
        private string ts_recipient_groupField;
        
        private string ts_recipient_infoField;
        
        private string ts_recipient_serviceField;
        
        private string ts_refField;
        
        private string ts_serv_idField;
        
        private string ts_tc_msg_idField;
        
        private string ts_tos_folderField;
        
        public int int_cif_id {
            get {
                return this.int_cif_idField;
            }
            set {
                this.int_cif_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_idSpecified {
            get {
                return this.int_cif_idFieldSpecified;
            }
            set {
                this.int_cif_idFieldSpecified = value;
            }
        }
        
        public int int_cif_id_u {
            get {
                return this.int_cif_id_uField;
            }
            set {
                this.int_cif_id_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_id_uSpecified {
            get {
                return this.int_cif_id_uFieldSpecified;
            }
            set {
                this.int_cif_id_uFieldSpecified = value;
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
        
        public int int_er_alt_addr_left {
            get {
                return this.int_er_alt_addr_leftField;
            }
            set {
                this.int_er_alt_addr_leftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_er_alt_addr_leftSpecified {
            get {
                return this.int_er_alt_addr_leftFieldSpecified;
            }
            set {
                this.int_er_alt_addr_leftFieldSpecified = value;
            }
        }
        
        public int int_er_alt_addr_left_u {
            get {
                return this.int_er_alt_addr_left_uField;
            }
            set {
                this.int_er_alt_addr_left_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_er_alt_addr_left_uSpecified {
            get {
                return this.int_er_alt_addr_left_uFieldSpecified;
            }
            set {
                this.int_er_alt_addr_left_uFieldSpecified = value;
            }
        }
        
        public int int_er_recipient {
            get {
                return this.int_er_recipientField;
            }
            set {
                this.int_er_recipientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_er_recipientSpecified {
            get {
                return this.int_er_recipientFieldSpecified;
            }
            set {
                this.int_er_recipientFieldSpecified = value;
            }
        }
        
        public int int_er_recipient_u {
            get {
                return this.int_er_recipient_uField;
            }
            set {
                this.int_er_recipient_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_er_recipient_uSpecified {
            get {
                return this.int_er_recipient_uFieldSpecified;
            }
            set {
                this.int_er_recipient_uFieldSpecified = value;
            }
        }
        
        public int int_event_types {
            get {
                return this.int_event_typesField;
            }
            set {
                this.int_event_typesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_event_typesSpecified {
            get {
                return this.int_event_typesFieldSpecified;
            }
            set {
                this.int_event_typesFieldSpecified = value;
            }
        }
        
        public int int_event_types_u {
            get {
                return this.int_event_types_uField;
            }
            set {
                this.int_event_types_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_event_types_uSpecified {
            get {
                return this.int_event_types_uFieldSpecified;
            }
            set {
                this.int_event_types_uFieldSpecified = value;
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
        
        public int int_last_user_action {
            get {
                return this.int_last_user_actionField;
            }
            set {
                this.int_last_user_actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_last_user_actionSpecified {
            get {
                return this.int_last_user_actionFieldSpecified;
            }
            set {
                this.int_last_user_actionFieldSpecified = value;
            }
        }
        
        public int int_last_user_action_u {
            get {
                return this.int_last_user_action_uField;
            }
            set {
                this.int_last_user_action_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_last_user_action_uSpecified {
            get {
                return this.int_last_user_action_uFieldSpecified;
            }
            set {
                this.int_last_user_action_uFieldSpecified = value;
            }
        }
        
        public int int_msg_type {
            get {
                return this.int_msg_typeField;
            }
            set {
                this.int_msg_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_msg_typeSpecified {
            get {
                return this.int_msg_typeFieldSpecified;
            }
            set {
                this.int_msg_typeFieldSpecified = value;
            }
        }
        
        public int int_msg_type_u {
            get {
                return this.int_msg_type_uField;
            }
            set {
                this.int_msg_type_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_msg_type_uSpecified {
            get {
                return this.int_msg_type_uFieldSpecified;
            }
            set {
                this.int_msg_type_uFieldSpecified = value;
            }
        }
        
        public int int_npag {
            get {
                return this.int_npagField;
            }
            set {
                this.int_npagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_npagSpecified {
            get {
                return this.int_npagFieldSpecified;
            }
            set {
                this.int_npagFieldSpecified = value;
            }
        }
        
        public int int_npag_u {
            get {
                return this.int_npag_uField;
            }
            set {
                this.int_npag_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_npag_uSpecified {
            get {
                return this.int_npag_uFieldSpecified;
            }
            set {
                this.int_npag_uFieldSpecified = value;
            }
        }
        
        public int int_open_retries {
            get {
                return this.int_open_retriesField;
            }
            set {
                this.int_open_retriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_open_retriesSpecified {
            get {
                return this.int_open_retriesFieldSpecified;
            }
            set {
                this.int_open_retriesFieldSpecified = value;
            }
        }
        
        public int int_open_retries_u {
            get {
                return this.int_open_retries_uField;
            }
            set {
                this.int_open_retries_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_open_retries_uSpecified {
            get {
                return this.int_open_retries_uFieldSpecified;
            }
            set {
                this.int_open_retries_uFieldSpecified = value;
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
        
        public int int_pages_sent {
            get {
                return this.int_pages_sentField;
            }
            set {
                this.int_pages_sentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_pages_sentSpecified {
            get {
                return this.int_pages_sentFieldSpecified;
            }
            set {
                this.int_pages_sentFieldSpecified = value;
            }
        }
        
        public int int_pages_sent_total {
            get {
                return this.int_pages_sent_totalField;
            }
            set {
                this.int_pages_sent_totalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_pages_sent_totalSpecified {
            get {
                return this.int_pages_sent_totalFieldSpecified;
            }
            set {
                this.int_pages_sent_totalFieldSpecified = value;
            }
        }
        
        public int int_pages_sent_total_u {
            get {
                return this.int_pages_sent_total_uField;
            }
            set {
                this.int_pages_sent_total_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_pages_sent_total_uSpecified {
            get {
                return this.int_pages_sent_total_uFieldSpecified;
            }
            set {
                this.int_pages_sent_total_uFieldSpecified = value;
            }
        }
        
        public int int_pages_sent_u {
            get {
                return this.int_pages_sent_uField;
            }
            set {
                this.int_pages_sent_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_pages_sent_uSpecified {
            get {
                return this.int_pages_sent_uFieldSpecified;
            }
            set {
                this.int_pages_sent_uFieldSpecified = value;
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
        
        public int int_skip_type {
            get {
                return this.int_skip_typeField;
            }
            set {
                this.int_skip_typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_skip_typeSpecified {
            get {
                return this.int_skip_typeFieldSpecified;
            }
            set {
                this.int_skip_typeFieldSpecified = value;
            }
        }
        
        public int int_state {
            get {
                return this.int_stateField;
            }
            set {
                this.int_stateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_stateSpecified {
            get {
                return this.int_stateFieldSpecified;
            }
            set {
                this.int_stateFieldSpecified = value;
            }
        }
        
        public int int_state_masked {
            get {
                return this.int_state_maskedField;
            }
            set {
                this.int_state_maskedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_state_maskedSpecified {
            get {
                return this.int_state_maskedFieldSpecified;
            }
            set {
                this.int_state_maskedFieldSpecified = value;
            }
        }
        
        public int int_state_masked_u {
            get {
                return this.int_state_masked_uField;
            }
            set {
                this.int_state_masked_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_state_masked_uSpecified {
            get {
                return this.int_state_masked_uFieldSpecified;
            }
            set {
                this.int_state_masked_uFieldSpecified = value;
            }
        }
        
        public int int_state_u {
            get {
                return this.int_state_uField;
            }
            set {
                this.int_state_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_state_uSpecified {
            get {
                return this.int_state_uFieldSpecified;
            }
            set {
                this.int_state_uFieldSpecified = value;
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
        
        public int int_susp_dupl {
            get {
                return this.int_susp_duplField;
            }
            set {
                this.int_susp_duplField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_susp_duplSpecified {
            get {
                return this.int_susp_duplFieldSpecified;
            }
            set {
                this.int_susp_duplFieldSpecified = value;
            }
        }
        
        public int int_susp_dupl_u {
            get {
                return this.int_susp_dupl_uField;
            }
            set {
                this.int_susp_dupl_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_susp_dupl_uSpecified {
            get {
                return this.int_susp_dupl_uFieldSpecified;
            }
            set {
                this.int_susp_dupl_uFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms_br.set_entry_ms")]
        public SET_ENTRY_MS set_entry_ms_brset_entry_ms {
            get {
                return this.set_entry_ms_brset_entry_msField;
            }
            set {
                this.set_entry_ms_brset_entry_msField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms_mail_orig.set_entry_ms_mail")]
        public SET_ENTRY_MS_MAIL set_entry_ms_mail_origset_entry_ms_mail {
            get {
                return this.set_entry_ms_mail_origset_entry_ms_mailField;
            }
            set {
                this.set_entry_ms_mail_origset_entry_ms_mailField = value;
            }
        }
        
        public System.DateTime time_action {
            get {
                return this.time_actionField;
            }
            set {
                this.time_actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_actionSpecified {
            get {
                return this.time_actionFieldSpecified;
            }
            set {
                this.time_actionFieldSpecified = value;
            }
        }
        
        public System.DateTime time_action_u {
            get {
                return this.time_action_uField;
            }
            set {
                this.time_action_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_action_uSpecified {
            get {
                return this.time_action_uFieldSpecified;
            }
            set {
                this.time_action_uFieldSpecified = value;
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
        
        public System.DateTime time_intended {
            get {
                return this.time_intendedField;
            }
            set {
                this.time_intendedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_intendedSpecified {
            get {
                return this.time_intendedFieldSpecified;
            }
            set {
                this.time_intendedFieldSpecified = value;
            }
        }
        
        public System.DateTime time_intended_u {
            get {
                return this.time_intended_uField;
            }
            set {
                this.time_intended_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_intended_uSpecified {
            get {
                return this.time_intended_uFieldSpecified;
            }
            set {
                this.time_intended_uFieldSpecified = value;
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
        
        public System.DateTime time_rec_end {
            get {
                return this.time_rec_endField;
            }
            set {
                this.time_rec_endField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_rec_endSpecified {
            get {
                return this.time_rec_endFieldSpecified;
            }
            set {
                this.time_rec_endFieldSpecified = value;
            }
        }
        
        public System.DateTime time_rec_end_u {
            get {
                return this.time_rec_end_uField;
            }
            set {
                this.time_rec_end_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_rec_end_uSpecified {
            get {
                return this.time_rec_end_uFieldSpecified;
            }
            set {
                this.time_rec_end_uFieldSpecified = value;
            }
        }
        
        public System.DateTime time_scheduled {
            get {
                return this.time_scheduledField;
            }
            set {
                this.time_scheduledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_scheduledSpecified {
            get {
                return this.time_scheduledFieldSpecified;
            }
            set {
                this.time_scheduledFieldSpecified = value;
            }
        }
        
        public System.DateTime time_scheduled_u {
            get {
                return this.time_scheduled_uField;
            }
            set {
                this.time_scheduled_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_scheduled_uSpecified {
            get {
                return this.time_scheduled_uFieldSpecified;
            }
            set {
                this.time_scheduled_uFieldSpecified = value;
            }
        }
        
        public System.DateTime time_selected {
            get {
                return this.time_selectedField;
            }
            set {
                this.time_selectedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_selectedSpecified {
            get {
                return this.time_selectedFieldSpecified;
            }
            set {
                this.time_selectedFieldSpecified = value;
            }
        }
        
        public System.DateTime time_selected_u {
            get {
                return this.time_selected_uField;
            }
            set {
                this.time_selected_uField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_selected_uSpecified {
            get {
                return this.time_selected_uFieldSpecified;
            }
            set {
                this.time_selected_uFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_channel {
            get {
                return this.ts_channelField;
            }
            set {
                this.ts_channelField = value;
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
        public string ts_cost {
            get {
                return this.ts_costField;
            }
            set {
                this.ts_costField = value;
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
        public string ts_doc_nr {
            get {
                return this.ts_doc_nrField;
            }
            set {
                this.ts_doc_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_document_err {
            get {
                return this.ts_document_errField;
            }
            set {
                this.ts_document_errField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_duration {
            get {
                return this.ts_durationField;
            }
            set {
                this.ts_durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_env_name_posted {
            get {
                return this.ts_env_name_postedField;
            }
            set {
                this.ts_env_name_postedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_file_name {
            get {
                return this.ts_file_nameField;
            }
            set {
                this.ts_file_nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_last_mda_action {
            get {
                return this.ts_last_mda_actionField;
            }
            set {
                this.ts_last_mda_actionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_last_mda_note {
            get {
                return this.ts_last_mda_noteField;
            }
            set {
                this.ts_last_mda_noteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_localized_addr {
            get {
                return this.ts_localized_addrField;
            }
            set {
                this.ts_localized_addrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_nodelist {
            get {
                return this.ts_nodelistField;
            }
            set {
                this.ts_nodelistField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_normalized_addr {
            get {
                return this.ts_normalized_addrField;
            }
            set {
                this.ts_normalized_addrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_normalized_orig {
            get {
                return this.ts_normalized_origField;
            }
            set {
                this.ts_normalized_origField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_originator {
            get {
                return this.ts_originatorField;
            }
            set {
                this.ts_originatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_originator_group {
            get {
                return this.ts_originator_groupField;
            }
            set {
                this.ts_originator_groupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_originator_info {
            get {
                return this.ts_originator_infoField;
            }
            set {
                this.ts_originator_infoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_originator_service {
            get {
                return this.ts_originator_serviceField;
            }
            set {
                this.ts_originator_serviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_channel {
            get {
                return this.ts_rec_channelField;
            }
            set {
                this.ts_rec_channelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_info_orig {
            get {
                return this.ts_rec_info_origField;
            }
            set {
                this.ts_rec_info_origField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_queue {
            get {
                return this.ts_rec_queueField;
            }
            set {
                this.ts_rec_queueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_rec_serv_id {
            get {
                return this.ts_rec_serv_idField;
            }
            set {
                this.ts_rec_serv_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recipient {
            get {
                return this.ts_recipientField;
            }
            set {
                this.ts_recipientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recipient_fullname {
            get {
                return this.ts_recipient_fullnameField;
            }
            set {
                this.ts_recipient_fullnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recipient_group {
            get {
                return this.ts_recipient_groupField;
            }
            set {
                this.ts_recipient_groupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recipient_info {
            get {
                return this.ts_recipient_infoField;
            }
            set {
                this.ts_recipient_infoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recipient_service {
            get {
                return this.ts_recipient_serviceField;
            }
            set {
                this.ts_recipient_serviceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_ref {
            get {
                return this.ts_refField;
            }
            set {
                this.ts_refField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_serv_id {
            get {
                return this.ts_serv_idField;
            }
            set {
                this.ts_serv_idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tc_msg_id {
            get {
                return this.ts_tc_msg_idField;
            }
            set {
                this.ts_tc_msg_idField = value;
            }
        }
        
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
