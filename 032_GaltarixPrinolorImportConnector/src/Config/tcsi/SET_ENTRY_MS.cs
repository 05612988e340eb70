namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_ENTRY_MS {
        
        private int int_doc_classField;
        
        private bool int_doc_classFieldSpecified;
        
        private int int_er_alt_addr_leftField;
        
        private bool int_er_alt_addr_leftFieldSpecified;
        
        private int int_er_recipientField;
        
        private bool int_er_recipientFieldSpecified;
        
        private int int_file_idField;
        
        private bool int_file_idFieldSpecified;
        
        private int int_file_nrField;
        
        private bool int_file_nrFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_uidField;
        
        private bool int_file_uidFieldSpecified;
        
        private int int_linelenField;
        
        private bool int_linelenFieldSpecified;
        
        private int int_npagField;
        
        private bool int_npagFieldSpecified;
        
        private int int_usage_countField;
        
        private bool int_usage_countFieldSpecified;
        
        private int int_valid_pgnoField;
        
        private bool int_valid_pgnoFieldSpecified;
        
        private L_ATTRIBUTES l_attributesField;
        
        private SET_CONTENT_VIEWS set_content_viewsField;
        
        private SET_PAGE set_pageField;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_rec_endField;
        
        private bool time_rec_endFieldSpecified;
        
        private string ts_commentField;
        
        private string ts_document_errField;
        
        private string ts_file_nameField;
        
        private string ts_rec_channelField;
        
        private string ts_rec_queueField;
        
        private string ts_rec_serv_idField;
        
        private string ts_refField;
        
        private string ts_tc_msg_idField;
        
        private string ts_tos_folderField;
        
        private object itemField;
        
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
        
        public int int_file_nr {
            get {
                return this.int_file_nrField;
            }
            set {
                this.int_file_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_nrSpecified {
            get {
                return this.int_file_nrFieldSpecified;
            }
            set {
                this.int_file_nrFieldSpecified = value;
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
        
        public int int_file_uid {
            get {
                return this.int_file_uidField;
            }
            set {
                this.int_file_uidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_uidSpecified {
            get {
                return this.int_file_uidFieldSpecified;
            }
            set {
                this.int_file_uidFieldSpecified = value;
            }
        }
        
        public int int_linelen {
            get {
                return this.int_linelenField;
            }
            set {
                this.int_linelenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_linelenSpecified {
            get {
                return this.int_linelenFieldSpecified;
            }
            set {
                this.int_linelenFieldSpecified = value;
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
        
        public int int_valid_pgno {
            get {
                return this.int_valid_pgnoField;
            }
            set {
                this.int_valid_pgnoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_valid_pgnoSpecified {
            get {
                return this.int_valid_pgnoFieldSpecified;
            }
            set {
                this.int_valid_pgnoFieldSpecified = value;
            }
        }
        
        public L_ATTRIBUTES l_attributes {
            get {
                return this.l_attributesField;
            }
            set {
                this.l_attributesField = value;
            }
        }
        
        public SET_CONTENT_VIEWS set_content_views {
            get {
                return this.set_content_viewsField;
            }
            set {
                this.set_content_viewsField = value;
            }
        }
        
        public SET_PAGE set_page {
            get {
                return this.set_pageField;
            }
            set {
                this.set_pageField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_comment {
            get {
                return this.ts_commentField;
            }
            set {
                this.ts_commentField = value;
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
        public string ts_file_name {
            get {
                return this.ts_file_nameField;
            }
            set {
                this.ts_file_nameField = value;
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
        public string ts_ref {
            get {
                return this.ts_refField;
            }
            set {
                this.ts_refField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_binary", typeof(BLK_BINARY))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_huf", typeof(BLK_HUF))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_tci", typeof(BLK_TCI))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_txt", typeof(BLK_TXT))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_txt_seq", typeof(BLK_TXT_SEQ))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.l_env_cont", typeof(L_ENV_CONT))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.set_att_obj", typeof(SET_ATT_OBJ))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.set_blk_img", typeof(SET_BLK_IMG))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.set_blk_txt", typeof(SET_BLK_TXT))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
}
