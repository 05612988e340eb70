namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FOLDER_ARCHIVE {
        
        private int int_folder_typeField;
        
        private bool int_folder_typeFieldSpecified;
        
        private int int_ind_x_posField;
        
        private bool int_ind_x_posFieldSpecified;
        
        private int int_maxdisp_dirField;
        
        private bool int_maxdisp_dirFieldSpecified;
        
        private int int_optionsField;
        
        private bool int_optionsFieldSpecified;
        
        private int int_sort_byField;
        
        private bool int_sort_byFieldSpecified;
        
        private int int_timeoutField;
        
        private bool int_timeoutFieldSpecified;
        
        private SET_FILTER_ARCHIVE set_disp_filterset_filter_archiveField;
        
        private SET_FOLDER_DISPLAY set_folder_displayField;
        
        private SET_ENTRY_ARCHIVE set_start_entryset_entry_archiveField;
        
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
        
        public int int_timeout {
            get {
                return this.int_timeoutField;
            }
            set {
                this.int_timeoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_timeoutSpecified {
            get {
                return this.int_timeoutFieldSpecified;
            }
            set {
                this.int_timeoutFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_disp_filter.set_filter_archive")]
        public SET_FILTER_ARCHIVE set_disp_filterset_filter_archive {
            get {
                return this.set_disp_filterset_filter_archiveField;
            }
            set {
                this.set_disp_filterset_filter_archiveField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("set_start_entry.set_entry_archive")]
        public SET_ENTRY_ARCHIVE set_start_entryset_entry_archive {
            get {
                return this.set_start_entryset_entry_archiveField;
            }
            set {
                this.set_start_entryset_entry_archiveField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FILTER_ARCHIVE {
        
        private L_TEXTFILTER l_textfilterField;
        
        private System.DateTime time_actionField;
        
        private bool time_actionFieldSpecified;
        
        private System.DateTime time_action_uField;
        
        private bool time_action_uFieldSpecified;
        
        public L_TEXTFILTER l_textfilter {
            get {
                return this.l_textfilterField;
            }
            set {
                this.l_textfilterField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_TEXTFILTER {
        
        private SET_ATTRIBUTE[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("set_attribute")]
        public SET_ATTRIBUTE[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FOLDER_DISPLAY {
        
        private int int_end_reachedField;
        
        private bool int_end_reachedFieldSpecified;
        
        private int int_errorField;
        
        private bool int_errorFieldSpecified;
        
        private int int_ind_x_posField;
        
        private bool int_ind_x_posFieldSpecified;
        
        private int int_ind_y_posField;
        
        private bool int_ind_y_posFieldSpecified;
        
        private int int_n_of_entriesField;
        
        private bool int_n_of_entriesFieldSpecified;
        
        private int int_n_of_unreadField;
        
        private bool int_n_of_unreadFieldSpecified;
        
        private int int_queuelenField;
        
        private bool int_queuelenFieldSpecified;
        
        private int int_x_posField;
        
        private bool int_x_posFieldSpecified;
        
        private L_FOLDER_DISPLAY l_folder_displayField;
        
        private SET_ENTRY_SS set_last_entryset_entry_ssField;
        
        private SET_ENTRY_MS set_last_entryset_entry_msField;
        
        private SET_ENTRY_US set_last_entryset_entry_usField;
        
        private SET_ENTRY_RS set_last_entryset_entry_rsField;
        
        private SET_DL set_last_entryset_dlField;
        
        private SET_ENTRY_REGS set_last_entryset_entry_regsField;
        
        private SET_ENTRY_LICENSE set_last_entryset_entry_licenseField;
        
        private SET_ENTRY_MS_MAIL set_last_entryset_entry_ms_mailField;
        
        private SET_ENTRY_MS_MAIL_ARC set_last_entryset_entry_ms_mail_arcField;
        
        private SET_ENTRY_ARCHIVE set_last_entryset_entry_archiveField;
        
        private SET_VOLUME set_last_entryset_volumeField;
        
        private SET_DIST_LIST set_last_entryset_dist_listField;
        
        private SET_TIME_ZONE set_last_entryset_time_zoneField;
        
        private SET_VOLUME set_volumeField;
        
        public int int_end_reached {
            get {
                return this.int_end_reachedField;
            }
            set {
                this.int_end_reachedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_end_reachedSpecified {
            get {
                return this.int_end_reachedFieldSpecified;
            }
            set {
                this.int_end_reachedFieldSpecified = value;
            }
        }
        
        public int int_error {
            get {
                return this.int_errorField;
            }
            set {
                this.int_errorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_errorSpecified {
            get {
                return this.int_errorFieldSpecified;
            }
            set {
                this.int_errorFieldSpecified = value;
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
        
        public int int_ind_y_pos {
            get {
                return this.int_ind_y_posField;
            }
            set {
                this.int_ind_y_posField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ind_y_posSpecified {
            get {
                return this.int_ind_y_posFieldSpecified;
            }
            set {
                this.int_ind_y_posFieldSpecified = value;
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
        
        public int int_n_of_unread {
            get {
                return this.int_n_of_unreadField;
            }
            set {
                this.int_n_of_unreadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_unreadSpecified {
            get {
                return this.int_n_of_unreadFieldSpecified;
            }
            set {
                this.int_n_of_unreadFieldSpecified = value;
            }
        }
        
        public int int_queuelen {
            get {
                return this.int_queuelenField;
            }
            set {
                this.int_queuelenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_queuelenSpecified {
            get {
                return this.int_queuelenFieldSpecified;
            }
            set {
                this.int_queuelenFieldSpecified = value;
            }
        }
        
        public int int_x_pos {
            get {
                return this.int_x_posField;
            }
            set {
                this.int_x_posField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_x_posSpecified {
            get {
                return this.int_x_posFieldSpecified;
            }
            set {
                this.int_x_posFieldSpecified = value;
            }
        }
        
        public L_FOLDER_DISPLAY l_folder_display {
            get {
                return this.l_folder_displayField;
            }
            set {
                this.l_folder_displayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_ss")]
        public SET_ENTRY_SS set_last_entryset_entry_ss {
            get {
                return this.set_last_entryset_entry_ssField;
            }
            set {
                this.set_last_entryset_entry_ssField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_ms")]
        public SET_ENTRY_MS set_last_entryset_entry_ms {
            get {
                return this.set_last_entryset_entry_msField;
            }
            set {
                this.set_last_entryset_entry_msField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_us")]
        public SET_ENTRY_US set_last_entryset_entry_us {
            get {
                return this.set_last_entryset_entry_usField;
            }
            set {
                this.set_last_entryset_entry_usField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_rs")]
        public SET_ENTRY_RS set_last_entryset_entry_rs {
            get {
                return this.set_last_entryset_entry_rsField;
            }
            set {
                this.set_last_entryset_entry_rsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_dl")]
        public SET_DL set_last_entryset_dl {
            get {
                return this.set_last_entryset_dlField;
            }
            set {
                this.set_last_entryset_dlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_regs")]
        public SET_ENTRY_REGS set_last_entryset_entry_regs {
            get {
                return this.set_last_entryset_entry_regsField;
            }
            set {
                this.set_last_entryset_entry_regsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_license")]
        public SET_ENTRY_LICENSE set_last_entryset_entry_license {
            get {
                return this.set_last_entryset_entry_licenseField;
            }
            set {
                this.set_last_entryset_entry_licenseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_ms_mail")]
        public SET_ENTRY_MS_MAIL set_last_entryset_entry_ms_mail {
            get {
                return this.set_last_entryset_entry_ms_mailField;
            }
            set {
                this.set_last_entryset_entry_ms_mailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_ms_mail_arc")]
        public SET_ENTRY_MS_MAIL_ARC set_last_entryset_entry_ms_mail_arc {
            get {
                return this.set_last_entryset_entry_ms_mail_arcField;
            }
            set {
                this.set_last_entryset_entry_ms_mail_arcField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_entry_archive")]
        public SET_ENTRY_ARCHIVE set_last_entryset_entry_archive {
            get {
                return this.set_last_entryset_entry_archiveField;
            }
            set {
                this.set_last_entryset_entry_archiveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_volume")]
        public SET_VOLUME set_last_entryset_volume {
            get {
                return this.set_last_entryset_volumeField;
            }
            set {
                this.set_last_entryset_volumeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_dist_list")]
        public SET_DIST_LIST set_last_entryset_dist_list {
            get {
                return this.set_last_entryset_dist_listField;
            }
            set {
                this.set_last_entryset_dist_listField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_last_entry.set_time_zone")]
        public SET_TIME_ZONE set_last_entryset_time_zone {
            get {
                return this.set_last_entryset_time_zoneField;
            }
            set {
                this.set_last_entryset_time_zoneField = value;
            }
        }
        
        public SET_VOLUME set_volume {
            get {
                return this.set_volumeField;
            }
            set {
                this.set_volumeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_FOLDER_DISPLAY {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("set_dist_list", typeof(SET_DIST_LIST))]
        [System.Xml.Serialization.XmlElementAttribute("set_dl", typeof(SET_DL))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_archive", typeof(SET_ENTRY_ARCHIVE))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_license", typeof(SET_ENTRY_LICENSE))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms", typeof(SET_ENTRY_MS))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms_mail", typeof(SET_ENTRY_MS_MAIL))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms_mail_arc", typeof(SET_ENTRY_MS_MAIL_ARC))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_regs", typeof(SET_ENTRY_REGS))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_rs", typeof(SET_ENTRY_RS))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ss", typeof(SET_ENTRY_SS))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_us", typeof(SET_ENTRY_US))]
        [System.Xml.Serialization.XmlElementAttribute("set_time_zone", typeof(SET_TIME_ZONE))]
        [System.Xml.Serialization.XmlElementAttribute("set_volume", typeof(SET_VOLUME))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_DIST_LIST {
        
        private int int_file_idField;
        
        private bool int_file_idFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_priority_ccField;
        
        private bool int_priority_ccFieldSpecified;
        
        private int int_priority_toField;
        
        private bool int_priority_toFieldSpecified;
        
        private int int_statusField;
        
        private bool int_statusFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private string ts_fullnameField;
        
        private string ts_recp_idField;
        
        private string ts_sectionField;
        
        private L_RECIPIENTS un_contentl_recipientsField;
        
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
        public string ts_section {
            get {
                return this.ts_sectionField;
            }
            set {
                this.ts_sectionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("un_content.l_recipients")]
        public L_RECIPIENTS un_contentl_recipients {
            get {
                return this.un_contentl_recipientsField;
            }
            set {
                this.un_contentl_recipientsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_ENTRY_LICENSE {
        
        private int int_file_idField;
        
        private bool int_file_idFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_license_typeField;
        
        private bool int_license_typeFieldSpecified;
        
        private int int_max_registrationsField;
        
        private bool int_max_registrationsFieldSpecified;
        
        private int int_n_of_entriesField;
        
        private bool int_n_of_entriesFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_key_validField;
        
        private bool time_key_validFieldSpecified;
        
        private string ts_cpu_keyField;
        
        private string ts_cpu_noField;
        
        private string ts_nameField;
        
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
        
        public int int_max_registrations {
            get {
                return this.int_max_registrationsField;
            }
            set {
                this.int_max_registrationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_registrationsSpecified {
            get {
                return this.int_max_registrationsFieldSpecified;
            }
            set {
                this.int_max_registrationsFieldSpecified = value;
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
        
        public System.DateTime time_key_valid {
            get {
                return this.time_key_validField;
            }
            set {
                this.time_key_validField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool time_key_validSpecified {
            get {
                return this.time_key_validFieldSpecified;
            }
            set {
                this.time_key_validFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cpu_key {
            get {
                return this.ts_cpu_keyField;
            }
            set {
                this.ts_cpu_keyField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_ENTRY_REGS {
        
        private int int_client_typeField;
        
        private bool int_client_typeFieldSpecified;
        
        private int int_file_idField;
        
        private bool int_file_idFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_license_typeField;
        
        private bool int_license_typeFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_last_loginField;
        
        private bool time_last_loginFieldSpecified;
        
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
}
