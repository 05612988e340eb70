namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_HEADER {

        private int int_optionsField;

        private bool int_optionsFieldSpecified;

        private int int_priority_ccField;

        private bool int_priority_ccFieldSpecified;

        private int int_priority_toField;

        private bool int_priority_toFieldSpecified;

        private int int_sending_copyField;

        private bool int_sending_copyFieldSpecified;

        private int int_terminationField;

        private bool int_terminationFieldSpecified;

        private int int_usage_countField;

        private bool int_usage_countFieldSpecified;

        private L_ACTIONS l_actions_job_endl_actionsField;

        private L_EXTENSIONS l_extensionsField;

        private L_RECEIVED l_receivedField;

        private L_REFERENCES l_referencesField;

        private SET_ENTRY_RS set_entry_rs_originatorset_entry_rsField;

        private SET_KEYS set_keysField;

        private SET_ENTRY_RS set_reply_toset_entry_rsField;

        private SET_ENTRY_RS set_resent_fromset_entry_rsField;

        private SET_ENTRY_RS set_resent_reply_toset_entry_rsField;

        private SET_ENTRY_RS set_resent_senderset_entry_rsField;

        private SET_ENTRY_RS set_senderset_entry_rsField;

        private System.DateTime time_dateField;

        private bool time_dateFieldSpecified;

        private System.DateTime time_latestField;

        private bool time_latestFieldSpecified;

        private System.DateTime time_of_dayField;

        private bool time_of_dayFieldSpecified;

        private string ts_comments_1Field;

        private string ts_comments_2Field;

        private string ts_content_encodingField;

        private string ts_content_typeField;

        private string ts_correl_1Field;

        private string ts_correl_2Field;

        private string ts_correl_3Field;

        private string ts_correl_4Field;

        private string ts_cost_centerField;

        private string ts_encryptedField;

        private string ts_keywordsField;

        private string ts_message_idField;

        private string ts_refField;

        private string ts_resent_message_idField;

        private string ts_return_pathField;

        private string ts_send_timeField;

        private string ts_statusField;

        private L_RECIPIENTS l_recipientsField;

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

        public int int_sending_copy {
            get {
                return this.int_sending_copyField;
            }
            set {
                this.int_sending_copyField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_sending_copySpecified {
            get {
                return this.int_sending_copyFieldSpecified;
            }
            set {
                this.int_sending_copyFieldSpecified = value;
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

        [System.Xml.Serialization.XmlElementAttribute("l_actions_job_end.l_actions")]
        public L_ACTIONS l_actions_job_endl_actions {
            get {
                return this.l_actions_job_endl_actionsField;
            }
            set {
                this.l_actions_job_endl_actionsField = value;
            }
        }

        public L_EXTENSIONS l_extensions {
            get {
                return this.l_extensionsField;
            }
            set {
                this.l_extensionsField = value;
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

        public L_REFERENCES l_references {
            get {
                return this.l_referencesField;
            }
            set {
                this.l_referencesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_entry_rs_originator.set_entry_rs")]
        public SET_ENTRY_RS set_entry_rs_originatorset_entry_rs {
            get {
                return this.set_entry_rs_originatorset_entry_rsField;
            }
            set {
                this.set_entry_rs_originatorset_entry_rsField = value;
            }
        }

        public SET_KEYS set_keys {
            get {
                return this.set_keysField;
            }
            set {
                this.set_keysField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_reply_to.set_entry_rs")]
        public SET_ENTRY_RS set_reply_toset_entry_rs {
            get {
                return this.set_reply_toset_entry_rsField;
            }
            set {
                this.set_reply_toset_entry_rsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_resent_from.set_entry_rs")]
        public SET_ENTRY_RS set_resent_fromset_entry_rs {
            get {
                return this.set_resent_fromset_entry_rsField;
            }
            set {
                this.set_resent_fromset_entry_rsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_resent_reply_to.set_entry_rs")]
        public SET_ENTRY_RS set_resent_reply_toset_entry_rs {
            get {
                return this.set_resent_reply_toset_entry_rsField;
            }
            set {
                this.set_resent_reply_toset_entry_rsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_resent_sender.set_entry_rs")]
        public SET_ENTRY_RS set_resent_senderset_entry_rs {
            get {
                return this.set_resent_senderset_entry_rsField;
            }
            set {
                this.set_resent_senderset_entry_rsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_sender.set_entry_rs")]
        public SET_ENTRY_RS set_senderset_entry_rs {
            get {
                return this.set_senderset_entry_rsField;
            }
            set {
                this.set_senderset_entry_rsField = value;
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
        public string ts_comments_1 {
            get {
                return this.ts_comments_1Field;
            }
            set {
                this.ts_comments_1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_comments_2 {
            get {
                return this.ts_comments_2Field;
            }
            set {
                this.ts_comments_2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_content_encoding {
            get {
                return this.ts_content_encodingField;
            }
            set {
                this.ts_content_encodingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_content_type {
            get {
                return this.ts_content_typeField;
            }
            set {
                this.ts_content_typeField = value;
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
        public string ts_cost_center {
            get {
                return this.ts_cost_centerField;
            }
            set {
                this.ts_cost_centerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_encrypted {
            get {
                return this.ts_encryptedField;
            }
            set {
                this.ts_encryptedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_keywords {
            get {
                return this.ts_keywordsField;
            }
            set {
                this.ts_keywordsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_message_id {
            get {
                return this.ts_message_idField;
            }
            set {
                this.ts_message_idField = value;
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
        public string ts_resent_message_id {
            get {
                return this.ts_resent_message_idField;
            }
            set {
                this.ts_resent_message_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_return_path {
            get {
                return this.ts_return_pathField;
            }
            set {
                this.ts_return_pathField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_send_time {
            get {
                return this.ts_send_timeField;
            }
            set {
                this.ts_send_timeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_status {
            get {
                return this.ts_statusField;
            }
            set {
                this.ts_statusField = value;
            }
        }

        public L_RECIPIENTS l_recipients {
            get {
                return this.l_recipientsField;
            }
            set {
                this.l_recipientsField = value;
            }
        }
    }
}
