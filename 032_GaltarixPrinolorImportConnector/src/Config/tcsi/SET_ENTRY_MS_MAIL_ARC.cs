using System;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.8.3752.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlType(Namespace = "http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_ENTRY_MS_MAIL_ARC
    {
        private BLK_BINARY blk_binaryField;
        private int int_cif_idField;
        private bool int_cif_idFieldSpecified;
        private int int_cif_nrField;
        private bool int_cif_nrFieldSpecified;
        private int int_cif_uidField;
        private bool int_cif_uidFieldSpecified;
        private int int_cif_vidField;
        private bool int_cif_vidFieldSpecified;
        private int int_del_typeField;
        private bool int_del_typeFieldSpecified;
        private int int_doc_classField;
        private bool int_doc_classFieldSpecified;
        private int int_doc_nrField;
        private bool int_doc_nrFieldSpecified;
        private int int_er_alt_addr_leftField;
        private bool int_er_alt_addr_leftFieldSpecified;
        private int int_er_recipientField;
        private bool int_er_recipientFieldSpecified;
        private int int_event_typesField;
        private bool int_event_typesFieldSpecified;
        private int int_file_idField;
        private bool int_file_idFieldSpecified;
        private int int_file_nrField;
        private bool int_file_nrFieldSpecified;
        private int int_file_sizeField;
        private bool int_file_sizeFieldSpecified;
        private int int_file_uidField;
        private bool int_file_uidFieldSpecified;
        private int int_last_user_actionField;
        private bool int_last_user_actionFieldSpecified;
        private int int_linelenField;
        private bool int_linelenFieldSpecified;
        private int int_msg_typeField;
        private bool int_msg_typeFieldSpecified;
        private int int_npagField;
        private bool int_npagFieldSpecified;
        private int int_open_retriesField;
        private bool int_open_retriesFieldSpecified;
        private int int_optionsField;
        private bool int_optionsFieldSpecified;
        private int int_pages_sentField;
        private bool int_pages_sentFieldSpecified;
        private int int_pages_sent_totalField;
        private bool int_pages_sent_totalFieldSpecified;
        private int int_priorityField;
        private bool int_priorityFieldSpecified;
        private int int_search_idField;
        private bool int_search_idFieldSpecified;
        private int int_stateField;
        private bool int_stateFieldSpecified;
        private int int_state_maskedField;
        private bool int_state_maskedFieldSpecified;
        private int int_statusField;
        private bool int_statusFieldSpecified;
        private int int_susp_duplField;
        private bool int_susp_duplFieldSpecified;
        private int int_terminationField;
        private bool int_terminationFieldSpecified;
        private int int_usage_countField;
        private bool int_usage_countFieldSpecified;
        private int int_valid_pgnoField;
        private bool int_valid_pgnoFieldSpecified;
        private L_ATTRIBUTES l_attributesField;
        private SET_CONTENT_VIEWS set_content_viewsField;
        private SET_ENTRY_MS set_entry_ms_brset_entry_msField;
        private SET_ENTRY_MS_MAIL set_entry_ms_mail_origset_entry_ms_mailField;
        private SET_PAGE set_pageField;
        private SET_TIME_ZONE set_time_zoneField;
        private System.DateTime time_actionField;
        private bool time_actionFieldSpecified;
        private System.DateTime time_createdField;
        private bool time_createdFieldSpecified;
        private System.DateTime time_intendedField;
        private bool time_intendedFieldSpecified;
        private System.DateTime time_latestField;
        private bool time_latestFieldSpecified;
        private System.DateTime time_rec_endField;
        private bool time_rec_endFieldSpecified;
        private System.DateTime time_scheduledField;
        private bool time_scheduledFieldSpecified;
        private System.DateTime time_selectedField;
        private bool time_selectedFieldSpecified;
        private string ts_channelField;
        private string ts_commentField;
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
        private string ts_log_userField;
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
        private object itemField;

        public BLK_BINARY blk_binary
        {
            get
            {
                return this.blk_binaryField;
            }
            set
            {
                this.blk_binaryField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_cif_id
        {
            get
            {
                return this.int_cif_idField;
            }
            set
            {
                this.int_cif_idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_idSpecified
        {
            get
            {
                return this.int_cif_idFieldSpecified;
            }
            set
            {
                this.int_cif_idFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_cif_nr
        {
            get
            {
                return this.int_cif_nrField;
            }
            set
            {
                this.int_cif_nrField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_nrSpecified
        {
            get
            {
                return this.int_cif_nrFieldSpecified;
            }
            set
            {
                this.int_cif_nrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_cif_uid
        {
            get
            {
                return this.int_cif_uidField;
            }
            set
            {
                this.int_cif_uidField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_uidSpecified
        {
            get
            {
                return this.int_cif_uidFieldSpecified;
            }
            set
            {
                this.int_cif_uidFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_cif_vid
        {
            get
            {
                return this.int_cif_vidField;
            }
            set
            {
                this.int_cif_vidField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_vidSpecified
        {
            get
            {
                return this.int_cif_vidFieldSpecified;
            }
            set
            {
                this.int_cif_vidFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_del_type
        {
            get
            {
                return this.int_del_typeField;
            }
            set
            {
                this.int_del_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_typeSpecified
        {
            get
            {
                return this.int_del_typeFieldSpecified;
            }
            set
            {
                this.int_del_typeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_doc_class
        {
            get
            {
                return this.int_doc_classField;
            }
            set
            {
                this.int_doc_classField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_classSpecified
        {
            get
            {
                return this.int_doc_classFieldSpecified;
            }
            set
            {
                this.int_doc_classFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_doc_nr
        {
            get
            {
                return this.int_doc_nrField;
            }
            set
            {
                this.int_doc_nrField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_doc_nrSpecified
        {
            get
            {
                return this.int_doc_nrFieldSpecified;
            }
            set
            {
                this.int_doc_nrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_er_alt_addr_left
        {
            get
            {
                return this.int_er_alt_addr_leftField;
            }
            set
            {
                this.int_er_alt_addr_leftField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_er_alt_addr_leftSpecified
        {
            get
            {
                return this.int_er_alt_addr_leftFieldSpecified;
            }
            set
            {
                this.int_er_alt_addr_leftFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_er_recipient
        {
            get
            {
                return this.int_er_recipientField;
            }
            set
            {
                this.int_er_recipientField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_er_recipientSpecified
        {
            get
            {
                return this.int_er_recipientFieldSpecified;
            }
            set
            {
                this.int_er_recipientFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_event_types
        {
            get
            {
                return this.int_event_typesField;
            }
            set
            {
                this.int_event_typesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_event_typesSpecified
        {
            get
            {
                return this.int_event_typesFieldSpecified;
            }
            set
            {
                this.int_event_typesFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_file_id
        {
            get
            {
                return this.int_file_idField;
            }
            set
            {
                this.int_file_idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_idSpecified
        {
            get
            {
                return this.int_file_idFieldSpecified;
            }
            set
            {
                this.int_file_idFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_file_nr
        {
            get
            {
                return this.int_file_nrField;
            }
            set
            {
                this.int_file_nrField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_nrSpecified
        {
            get
            {
                return this.int_file_nrFieldSpecified;
            }
            set
            {
                this.int_file_nrFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_file_size
        {
            get
            {
                return this.int_file_sizeField;
            }
            set
            {
                this.int_file_sizeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_sizeSpecified
        {
            get
            {
                return this.int_file_sizeFieldSpecified;
            }
            set
            {
                this.int_file_sizeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_file_uid
        {
            get
            {
                return this.int_file_uidField;
            }
            set
            {
                this.int_file_uidField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_uidSpecified
        {
            get
            {
                return this.int_file_uidFieldSpecified;
            }
            set
            {
                this.int_file_uidFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_last_user_action
        {
            get
            {
                return this.int_last_user_actionField;
            }
            set
            {
                this.int_last_user_actionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_last_user_actionSpecified
        {
            get
            {
                return this.int_last_user_actionFieldSpecified;
            }
            set
            {
                this.int_last_user_actionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_linelen
        {
            get
            {
                return this.int_linelenField;
            }
            set
            {
                this.int_linelenField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_linelenSpecified
        {
            get
            {
                return this.int_linelenFieldSpecified;
            }
            set
            {
                this.int_linelenFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_msg_type
        {
            get
            {
                return this.int_msg_typeField;
            }
            set
            {
                this.int_msg_typeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_msg_typeSpecified
        {
            get
            {
                return this.int_msg_typeFieldSpecified;
            }
            set
            {
                this.int_msg_typeFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_npag
        {
            get
            {
                return this.int_npagField;
            }
            set
            {
                this.int_npagField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_npagSpecified
        {
            get
            {
                return this.int_npagFieldSpecified;
            }
            set
            {
                this.int_npagFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_open_retries
        {
            get
            {
                return this.int_open_retriesField;
            }
            set
            {
                this.int_open_retriesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_open_retriesSpecified
        {
            get
            {
                return this.int_open_retriesFieldSpecified;
            }
            set
            {
                this.int_open_retriesFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_options
        {
            get
            {
                return this.int_optionsField;
            }
            set
            {
                this.int_optionsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_optionsSpecified
        {
            get
            {
                return this.int_optionsFieldSpecified;
            }
            set
            {
                this.int_optionsFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_pages_sent
        {
            get
            {
                return this.int_pages_sentField;
            }
            set
            {
                this.int_pages_sentField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_pages_sentSpecified
        {
            get
            {
                return this.int_pages_sentFieldSpecified;
            }
            set
            {
                this.int_pages_sentFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_pages_sent_total
        {
            get
            {
                return this.int_pages_sent_totalField;
            }
            set
            {
                this.int_pages_sent_totalField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_pages_sent_totalSpecified
        {
            get
            {
                return this.int_pages_sent_totalFieldSpecified;
            }
            set
            {
                this.int_pages_sent_totalFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_priority
        {
            get
            {
                return this.int_priorityField;
            }
            set
            {
                this.int_priorityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_prioritySpecified
        {
            get
            {
                return this.int_priorityFieldSpecified;
            }
            set
            {
                this.int_priorityFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_search_id
        {
            get
            {
                return this.int_search_idField;
            }
            set
            {
                this.int_search_idField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_search_idSpecified
        {
            get
            {
                return this.int_search_idFieldSpecified;
            }
            set
            {
                this.int_search_idFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_state
        {
            get
            {
                return this.int_stateField;
            }
            set
            {
                this.int_stateField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_stateSpecified
        {
            get
            {
                return this.int_stateFieldSpecified;
            }
            set
            {
                this.int_stateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_state_masked
        {
            get
            {
                return this.int_state_maskedField;
            }
            set
            {
                this.int_state_maskedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_state_maskedSpecified
        {
            get
            {
                return this.int_state_maskedFieldSpecified;
            }
            set
            {
                this.int_state_maskedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_status
        {
            get
            {
                return this.int_statusField;
            }
            set
            {
                this.int_statusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_statusSpecified
        {
            get
            {
                return this.int_statusFieldSpecified;
            }
            set
            {
                this.int_statusFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_susp_dupl
        {
            get
            {
                return this.int_susp_duplField;
            }
            set
            {
                this.int_susp_duplField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_susp_duplSpecified
        {
            get
            {
                return this.int_susp_duplFieldSpecified;
            }
            set
            {
                this.int_susp_duplFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_termination
        {
            get
            {
                return this.int_terminationField;
            }
            set
            {
                this.int_terminationField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_terminationSpecified
        {
            get
            {
                return this.int_terminationFieldSpecified;
            }
            set
            {
                this.int_terminationFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_usage_count
        {
            get
            {
                return this.int_usage_countField;
            }
            set
            {
                this.int_usage_countField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_usage_countSpecified
        {
            get
            {
                return this.int_usage_countFieldSpecified;
            }
            set
            {
                this.int_usage_countFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public int int_valid_pgno
        {
            get
            {
                return this.int_valid_pgnoField;
            }
            set
            {
                this.int_valid_pgnoField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_valid_pgnoSpecified
        {
            get
            {
                return this.int_valid_pgnoFieldSpecified;
            }
            set
            {
                this.int_valid_pgnoFieldSpecified = value;
            }
        }

        public L_ATTRIBUTES l_attributes
        {
            get
            {
                return this.l_attributesField;
            }
            set
            {
                this.l_attributesField = value;
            }
        }

        public SET_CONTENT_VIEWS set_content_views
        {
            get
            {
                return this.set_content_viewsField;
            }
            set
            {
                this.set_content_viewsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms_br.set_entry_ms")]
        public SET_ENTRY_MS set_entry_ms_brset_entry_ms
        {
            get
            {
                return this.set_entry_ms_brset_entry_msField;
            }
            set
            {
                this.set_entry_ms_brset_entry_msField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms_mail_orig.set_entry_ms_mail")]
        public SET_ENTRY_MS_MAIL set_entry_ms_mail_origset_entry_ms_mail
        {
            get
            {
                return this.set_entry_ms_mail_origset_entry_ms_mailField;
            }
            set
            {
                this.set_entry_ms_mail_origset_entry_ms_mailField = value;
            }
        }

        public SET_PAGE set_page
        {
            get
            {
                return this.set_pageField;
            }
            set
            {
                this.set_pageField = value;
            }
        }

        public SET_TIME_ZONE set_time_zone
        {
            get
            {
                return this.set_time_zoneField;
            }
            set
            {
                this.set_time_zoneField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_action
        {
            get
            {
                return this.time_actionField;
            }
            set
            {
                this.time_actionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_actionSpecified
        {
            get
            {
                return this.time_actionFieldSpecified;
            }
            set
            {
                this.time_actionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_created
        {
            get
            {
                return this.time_createdField;
            }
            set
            {
                this.time_createdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_createdSpecified
        {
            get
            {
                return this.time_createdFieldSpecified;
            }
            set
            {
                this.time_createdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_intended
        {
            get
            {
                return this.time_intendedField;
            }
            set
            {
                this.time_intendedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_intendedSpecified
        {
            get
            {
                return this.time_intendedFieldSpecified;
            }
            set
            {
                this.time_intendedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_latest
        {
            get
            {
                return this.time_latestField;
            }
            set
            {
                this.time_latestField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_latestSpecified
        {
            get
            {
                return this.time_latestFieldSpecified;
            }
            set
            {
                this.time_latestFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_rec_end
        {
            get
            {
                return this.time_rec_endField;
            }
            set
            {
                this.time_rec_endField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_rec_endSpecified
        {
            get
            {
                return this.time_rec_endFieldSpecified;
            }
            set
            {
                this.time_rec_endFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_scheduled
        {
            get
            {
                return this.time_scheduledField;
            }
            set
            {
                this.time_scheduledField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_scheduledSpecified
        {
            get
            {
                return this.time_scheduledFieldSpecified;
            }
            set
            {
                this.time_scheduledFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute()]
        public System.DateTime time_selected
        {
            get
            {
                return this.time_selectedField;
            }
            set
            {
                this.time_selectedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_selectedSpecified
        {
            get
            {
                return this.time_selectedFieldSpecified;
            }
            set
            {
                this.time_selectedFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_channel
        {
            get
            {
                return this.ts_channelField;
            }
            set
            {
                this.ts_channelField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_comment
        {
            get
            {
                return this.ts_commentField;
            }
            set
            {
                this.ts_commentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_correl_1
        {
            get
            {
                return this.ts_correl_1Field;
            }
            set
            {
                this.ts_correl_1Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_correl_2
        {
            get
            {
                return this.ts_correl_2Field;
            }
            set
            {
                this.ts_correl_2Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_correl_3
        {
            get
            {
                return this.ts_correl_3Field;
            }
            set
            {
                this.ts_correl_3Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_correl_4
        {
            get
            {
                return this.ts_correl_4Field;
            }
            set
            {
                this.ts_correl_4Field = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_cost
        {
            get
            {
                return this.ts_costField;
            }
            set
            {
                this.ts_costField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_cost_center
        {
            get
            {
                return this.ts_cost_centerField;
            }
            set
            {
                this.ts_cost_centerField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_doc_nr
        {
            get
            {
                return this.ts_doc_nrField;
            }
            set
            {
                this.ts_doc_nrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_document_err
        {
            get
            {
                return this.ts_document_errField;
            }
            set
            {
                this.ts_document_errField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_duration
        {
            get
            {
                return this.ts_durationField;
            }
            set
            {
                this.ts_durationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_env_name_posted
        {
            get
            {
                return this.ts_env_name_postedField;
            }
            set
            {
                this.ts_env_name_postedField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_file_name
        {
            get
            {
                return this.ts_file_nameField;
            }
            set
            {
                this.ts_file_nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_last_mda_action
        {
            get
            {
                return this.ts_last_mda_actionField;
            }
            set
            {
                this.ts_last_mda_actionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_last_mda_note
        {
            get
            {
                return this.ts_last_mda_noteField;
            }
            set
            {
                this.ts_last_mda_noteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_localized_addr
        {
            get
            {
                return this.ts_localized_addrField;
            }
            set
            {
                this.ts_localized_addrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_log_user
        {
            get
            {
                return this.ts_log_userField;
            }
            set
            {
                this.ts_log_userField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_nodelist
        {
            get
            {
                return this.ts_nodelistField;
            }
            set
            {
                this.ts_nodelistField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_normalized_addr
        {
            get
            {
                return this.ts_normalized_addrField;
            }
            set
            {
                this.ts_normalized_addrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_normalized_orig
        {
            get
            {
                return this.ts_normalized_origField;
            }
            set
            {
                this.ts_normalized_origField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_originator
        {
            get
            {
                return this.ts_originatorField;
            }
            set
            {
                this.ts_originatorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_originator_group
        {
            get
            {
                return this.ts_originator_groupField;
            }
            set
            {
                this.ts_originator_groupField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_originator_info
        {
            get
            {
                return this.ts_originator_infoField;
            }
            set
            {
                this.ts_originator_infoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_originator_service
        {
            get
            {
                return this.ts_originator_serviceField;
            }
            set
            {
                this.ts_originator_serviceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_rec_channel
        {
            get
            {
                return this.ts_rec_channelField;
            }
            set
            {
                this.ts_rec_channelField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_rec_info_orig
        {
            get
            {
                return this.ts_rec_info_origField;
            }
            set
            {
                this.ts_rec_info_origField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_rec_queue
        {
            get
            {
                return this.ts_rec_queueField;
            }
            set
            {
                this.ts_rec_queueField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_rec_serv_id
        {
            get
            {
                return this.ts_rec_serv_idField;
            }
            set
            {
                this.ts_rec_serv_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_recipient
        {
            get
            {
                return this.ts_recipientField;
            }
            set
            {
                this.ts_recipientField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_recipient_fullname
        {
            get
            {
                return this.ts_recipient_fullnameField;
            }
            set
            {
                this.ts_recipient_fullnameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_recipient_group
        {
            get
            {
                return this.ts_recipient_groupField;
            }
            set
            {
                this.ts_recipient_groupField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_recipient_info
        {
            get
            {
                return this.ts_recipient_infoField;
            }
            set
            {
                this.ts_recipient_infoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_recipient_service
        {
            get
            {
                return this.ts_recipient_serviceField;
            }
            set
            {
                this.ts_recipient_serviceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_ref
        {
            get
            {
                return this.ts_refField;
            }
            set
            {
                this.ts_refField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_serv_id
        {
            get
            {
                return this.ts_serv_idField;
            }
            set
            {
                this.ts_serv_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_tc_msg_id
        {
            get
            {
                return this.ts_tc_msg_idField;
            }
            set
            {
                this.ts_tc_msg_idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "normalizedString")]
        public string ts_tos_folder
        {
            get
            {
                return this.ts_tos_folderField;
            }
            set
            {
                this.ts_tos_folderField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("un_content.blk_binary", typeof(BLK_BINARY))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.l_env_cont", typeof(L_ENV_CONT))]
        [System.Xml.Serialization.XmlElementAttribute("un_content.set_attribute", typeof(SET_ATTRIBUTE))]
        public object Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }
}
