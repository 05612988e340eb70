#pragma warning disable 1591

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FILTER_US {
        
        private int int_account_lockedField;
        
        private bool int_account_lockedFieldSpecified;
        
        private int int_account_locked_uField;
        
        private bool int_account_locked_uFieldSpecified;
        
        private int int_actionsField;
        
        private bool int_actionsFieldSpecified;
        
        private int int_actions_uField;
        
        private bool int_actions_uFieldSpecified;
        
        private int int_auto_login_enableField;
        
        private bool int_auto_login_enableFieldSpecified;
        
        private int int_auto_login_enable_uField;
        
        private bool int_auto_login_enable_uFieldSpecified;
        
        private int int_days_pw_validField;
        
        private bool int_days_pw_validFieldSpecified;
        
        private int int_days_pw_valid_uField;
        
        private bool int_days_pw_valid_uFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_size_uField;
        
        private bool int_file_size_uFieldSpecified;
        
        private int int_n_of_unreadField;
        
        private bool int_n_of_unreadFieldSpecified;
        
        private int int_n_of_unread_uField;
        
        private bool int_n_of_unread_uFieldSpecified;
        
        private int int_queuelenField;
        
        private bool int_queuelenFieldSpecified;
        
        private int int_queuelen_uField;
        
        private bool int_queuelen_uFieldSpecified;
        
        private int int_rightsField;
        
        private bool int_rightsFieldSpecified;
        
        private int int_rights_applField;
        
        private bool int_rights_applFieldSpecified;
        
        private int int_rights_appl_uField;
        
        private bool int_rights_appl_uFieldSpecified;
        
        private int int_rights_rwField;
        
        private bool int_rights_rwFieldSpecified;
        
        private int int_rights_rw_uField;
        
        private bool int_rights_rw_uFieldSpecified;
        
        private int int_rights_uField;
        
        private bool int_rights_uFieldSpecified;
        
        private int int_rights_userprofField;
        
        private bool int_rights_userprofFieldSpecified;
        
        private int int_rights_userprof_uField;
        
        private bool int_rights_userprof_uFieldSpecified;
        
        private int int_rights_ynField;
        
        private bool int_rights_ynFieldSpecified;
        
        private int int_rights_yn_2Field;
        
        private bool int_rights_yn_2FieldSpecified;
        
        private int int_rights_yn_2_uField;
        
        private bool int_rights_yn_2_uFieldSpecified;
        
        private int int_rights_yn_uField;
        
        private bool int_rights_yn_uFieldSpecified;
        
        private int int_user_id_numField;
        
        private bool int_user_id_numFieldSpecified;
        
        private int int_user_id_num_uField;
        
        private bool int_user_id_num_uFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private System.DateTime time_created_uField;
        
        private bool time_created_uFieldSpecified;
        
        private string ts_cost_centerField;
        
        private string ts_deptmField;
        
        private string ts_file_nameField;
        
        private string ts_fis_prefixField;
        
        private string ts_free_addrField;
        
        private string ts_fullnameField;
        
        private string ts_groupField;
        
        private string ts_languageField;
        
        private string ts_locationField;
        
        private string ts_passwordField;
        
        private string ts_representativeField;
        
        private string ts_represents_1Field;
        
        private string ts_represents_2Field;
        
        private string ts_serviceField;
        
        private string ts_time_zoneField;
        
        private string ts_user_idField;
        
        /// <remarks/>
        public int int_account_locked {
            get {
                return this.int_account_lockedField;
            }
            set {
                this.int_account_lockedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_account_lockedSpecified {
            get {
                return this.int_account_lockedFieldSpecified;
            }
            set {
                this.int_account_lockedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_account_locked_u {
            get {
                return this.int_account_locked_uField;
            }
            set {
                this.int_account_locked_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_account_locked_uSpecified {
            get {
                return this.int_account_locked_uFieldSpecified;
            }
            set {
                this.int_account_locked_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_actions {
            get {
                return this.int_actionsField;
            }
            set {
                this.int_actionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_actionsSpecified {
            get {
                return this.int_actionsFieldSpecified;
            }
            set {
                this.int_actionsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_actions_u {
            get {
                return this.int_actions_uField;
            }
            set {
                this.int_actions_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_actions_uSpecified {
            get {
                return this.int_actions_uFieldSpecified;
            }
            set {
                this.int_actions_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_auto_login_enable {
            get {
                return this.int_auto_login_enableField;
            }
            set {
                this.int_auto_login_enableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_auto_login_enableSpecified {
            get {
                return this.int_auto_login_enableFieldSpecified;
            }
            set {
                this.int_auto_login_enableFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_auto_login_enable_u {
            get {
                return this.int_auto_login_enable_uField;
            }
            set {
                this.int_auto_login_enable_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_auto_login_enable_uSpecified {
            get {
                return this.int_auto_login_enable_uFieldSpecified;
            }
            set {
                this.int_auto_login_enable_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_days_pw_valid {
            get {
                return this.int_days_pw_validField;
            }
            set {
                this.int_days_pw_validField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_days_pw_validSpecified {
            get {
                return this.int_days_pw_validFieldSpecified;
            }
            set {
                this.int_days_pw_validFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_days_pw_valid_u {
            get {
                return this.int_days_pw_valid_uField;
            }
            set {
                this.int_days_pw_valid_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_days_pw_valid_uSpecified {
            get {
                return this.int_days_pw_valid_uFieldSpecified;
            }
            set {
                this.int_days_pw_valid_uFieldSpecified = value;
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
        public int int_n_of_unread {
            get {
                return this.int_n_of_unreadField;
            }
            set {
                this.int_n_of_unreadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_unreadSpecified {
            get {
                return this.int_n_of_unreadFieldSpecified;
            }
            set {
                this.int_n_of_unreadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_n_of_unread_u {
            get {
                return this.int_n_of_unread_uField;
            }
            set {
                this.int_n_of_unread_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_unread_uSpecified {
            get {
                return this.int_n_of_unread_uFieldSpecified;
            }
            set {
                this.int_n_of_unread_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_queuelen {
            get {
                return this.int_queuelenField;
            }
            set {
                this.int_queuelenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_queuelenSpecified {
            get {
                return this.int_queuelenFieldSpecified;
            }
            set {
                this.int_queuelenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_queuelen_u {
            get {
                return this.int_queuelen_uField;
            }
            set {
                this.int_queuelen_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_queuelen_uSpecified {
            get {
                return this.int_queuelen_uFieldSpecified;
            }
            set {
                this.int_queuelen_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights {
            get {
                return this.int_rightsField;
            }
            set {
                this.int_rightsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rightsSpecified {
            get {
                return this.int_rightsFieldSpecified;
            }
            set {
                this.int_rightsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_appl {
            get {
                return this.int_rights_applField;
            }
            set {
                this.int_rights_applField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_applSpecified {
            get {
                return this.int_rights_applFieldSpecified;
            }
            set {
                this.int_rights_applFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_appl_u {
            get {
                return this.int_rights_appl_uField;
            }
            set {
                this.int_rights_appl_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_appl_uSpecified {
            get {
                return this.int_rights_appl_uFieldSpecified;
            }
            set {
                this.int_rights_appl_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_rw {
            get {
                return this.int_rights_rwField;
            }
            set {
                this.int_rights_rwField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_rwSpecified {
            get {
                return this.int_rights_rwFieldSpecified;
            }
            set {
                this.int_rights_rwFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_rw_u {
            get {
                return this.int_rights_rw_uField;
            }
            set {
                this.int_rights_rw_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_rw_uSpecified {
            get {
                return this.int_rights_rw_uFieldSpecified;
            }
            set {
                this.int_rights_rw_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_u {
            get {
                return this.int_rights_uField;
            }
            set {
                this.int_rights_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_uSpecified {
            get {
                return this.int_rights_uFieldSpecified;
            }
            set {
                this.int_rights_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_userprof {
            get {
                return this.int_rights_userprofField;
            }
            set {
                this.int_rights_userprofField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_userprofSpecified {
            get {
                return this.int_rights_userprofFieldSpecified;
            }
            set {
                this.int_rights_userprofFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_userprof_u {
            get {
                return this.int_rights_userprof_uField;
            }
            set {
                this.int_rights_userprof_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_userprof_uSpecified {
            get {
                return this.int_rights_userprof_uFieldSpecified;
            }
            set {
                this.int_rights_userprof_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_yn {
            get {
                return this.int_rights_ynField;
            }
            set {
                this.int_rights_ynField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_ynSpecified {
            get {
                return this.int_rights_ynFieldSpecified;
            }
            set {
                this.int_rights_ynFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_yn_2 {
            get {
                return this.int_rights_yn_2Field;
            }
            set {
                this.int_rights_yn_2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_yn_2Specified {
            get {
                return this.int_rights_yn_2FieldSpecified;
            }
            set {
                this.int_rights_yn_2FieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_yn_2_u {
            get {
                return this.int_rights_yn_2_uField;
            }
            set {
                this.int_rights_yn_2_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_yn_2_uSpecified {
            get {
                return this.int_rights_yn_2_uFieldSpecified;
            }
            set {
                this.int_rights_yn_2_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_rights_yn_u {
            get {
                return this.int_rights_yn_uField;
            }
            set {
                this.int_rights_yn_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_rights_yn_uSpecified {
            get {
                return this.int_rights_yn_uFieldSpecified;
            }
            set {
                this.int_rights_yn_uFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_user_id_num {
            get {
                return this.int_user_id_numField;
            }
            set {
                this.int_user_id_numField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_user_id_numSpecified {
            get {
                return this.int_user_id_numFieldSpecified;
            }
            set {
                this.int_user_id_numFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_user_id_num_u {
            get {
                return this.int_user_id_num_uField;
            }
            set {
                this.int_user_id_num_uField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_user_id_num_uSpecified {
            get {
                return this.int_user_id_num_uFieldSpecified;
            }
            set {
                this.int_user_id_num_uFieldSpecified = value;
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
        public string ts_cost_center {
            get {
                return this.ts_cost_centerField;
            }
            set {
                this.ts_cost_centerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_deptm {
            get {
                return this.ts_deptmField;
            }
            set {
                this.ts_deptmField = value;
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
        public string ts_fis_prefix {
            get {
                return this.ts_fis_prefixField;
            }
            set {
                this.ts_fis_prefixField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_free_addr {
            get {
                return this.ts_free_addrField;
            }
            set {
                this.ts_free_addrField = value;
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
        public string ts_group {
            get {
                return this.ts_groupField;
            }
            set {
                this.ts_groupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_language {
            get {
                return this.ts_languageField;
            }
            set {
                this.ts_languageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_location {
            get {
                return this.ts_locationField;
            }
            set {
                this.ts_locationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_password {
            get {
                return this.ts_passwordField;
            }
            set {
                this.ts_passwordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_representative {
            get {
                return this.ts_representativeField;
            }
            set {
                this.ts_representativeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_represents_1 {
            get {
                return this.ts_represents_1Field;
            }
            set {
                this.ts_represents_1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_represents_2 {
            get {
                return this.ts_represents_2Field;
            }
            set {
                this.ts_represents_2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_service {
            get {
                return this.ts_serviceField;
            }
            set {
                this.ts_serviceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_time_zone {
            get {
                return this.ts_time_zoneField;
            }
            set {
                this.ts_time_zoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_user_id {
            get {
                return this.ts_user_idField;
            }
            set {
                this.ts_user_idField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_SU_GRIDVALS {
        
        private int[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("int_grid_width")]
        public int[] Items {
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
    public partial class L_WINDOW_STATE {
        
        private int[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("int_winpos")]
        public int[] Items {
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
    public partial class SET_SERV_ENTRY {
        
        private int int_id_sourceField;
        
        private bool int_id_sourceFieldSpecified;
        
        private int int_lockedField;
        
        private bool int_lockedFieldSpecified;
        
        private int int_session_hndlField;
        
        private bool int_session_hndlFieldSpecified;
        
        private int int_typeField;
        
        private bool int_typeFieldSpecified;
        
        private int int_x_posField;
        
        private bool int_x_posFieldSpecified;
        
        private int int_y_posField;
        
        private bool int_y_posFieldSpecified;
        
        private SET_SERVER_SESSION set_server_sessionField;
        
        private string ts_clearing_causeField;
        
        private string ts_passwordField;
        
        private string ts_password_newField;
        
        private string ts_pathField;
        
        private string ts_serv_idField;
        
        private string ts_user_idField;
        
        private string ts_workst_descrField;
        
        /// <remarks/>
        public int int_id_source {
            get {
                return this.int_id_sourceField;
            }
            set {
                this.int_id_sourceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_id_sourceSpecified {
            get {
                return this.int_id_sourceFieldSpecified;
            }
            set {
                this.int_id_sourceFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_locked {
            get {
                return this.int_lockedField;
            }
            set {
                this.int_lockedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_lockedSpecified {
            get {
                return this.int_lockedFieldSpecified;
            }
            set {
                this.int_lockedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_session_hndl {
            get {
                return this.int_session_hndlField;
            }
            set {
                this.int_session_hndlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_session_hndlSpecified {
            get {
                return this.int_session_hndlFieldSpecified;
            }
            set {
                this.int_session_hndlFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_type {
            get {
                return this.int_typeField;
            }
            set {
                this.int_typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_typeSpecified {
            get {
                return this.int_typeFieldSpecified;
            }
            set {
                this.int_typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_x_pos {
            get {
                return this.int_x_posField;
            }
            set {
                this.int_x_posField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_x_posSpecified {
            get {
                return this.int_x_posFieldSpecified;
            }
            set {
                this.int_x_posFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_y_pos {
            get {
                return this.int_y_posField;
            }
            set {
                this.int_y_posField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_y_posSpecified {
            get {
                return this.int_y_posFieldSpecified;
            }
            set {
                this.int_y_posFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public SET_SERVER_SESSION set_server_session {
            get {
                return this.set_server_sessionField;
            }
            set {
                this.set_server_sessionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_clearing_cause {
            get {
                return this.ts_clearing_causeField;
            }
            set {
                this.ts_clearing_causeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_password {
            get {
                return this.ts_passwordField;
            }
            set {
                this.ts_passwordField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_password_new {
            get {
                return this.ts_password_newField;
            }
            set {
                this.ts_password_newField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_path {
            get {
                return this.ts_pathField;
            }
            set {
                this.ts_pathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_serv_id {
            get {
                return this.ts_serv_idField;
            }
            set {
                this.ts_serv_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_user_id {
            get {
                return this.ts_user_idField;
            }
            set {
                this.ts_user_idField = value;
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_SERVER_SESSION {
        
        private int int_days_pw_validField;
        
        private bool int_days_pw_validFieldSpecified;
        
        private int int_license_typeField;
        
        private bool int_license_typeFieldSpecified;
        
        private int int_n_of_unreadField;
        
        private bool int_n_of_unreadFieldSpecified;
        
        private int int_queuelenField;
        
        private bool int_queuelenFieldSpecified;
        
        private int int_session_idField;
        
        private bool int_session_idFieldSpecified;
        
        private int int_session_nrField;
        
        private bool int_session_nrFieldSpecified;
        
        private SET_PS_ARCHIVE set_ps_archiveField;
        
        private SET_PS_LICENSE_STORE set_ps_license_storeField;
        
        private SET_PS_MAIL_ARCHIVE set_ps_mail_archiveField;
        
        private SET_PS_MAIL_SYSTEM set_ps_mail_systemField;
        
        private SET_PS_MESSAGE_STORE set_ps_message_storeField;
        
        private SET_PS_RECIPIENT_STORE set_ps_recipient_storeField;
        
        private SET_PS_REGISTRY_STORE set_ps_registry_storeField;
        
        private SET_PS_SERVICES_STORE set_ps_services_storeField;
        
        private SET_PS_USER_STORE set_ps_user_storeField;
        
        private SET_SYSTEM set_systemField;
        
        private SET_TIME_ZONE set_time_zoneField;
        
        private SET_XML_SERVER set_xml_serverField;
        
        private string ts_companyField;
        
        private string ts_program_versionField;
        
        /// <remarks/>
        public int int_days_pw_valid {
            get {
                return this.int_days_pw_validField;
            }
            set {
                this.int_days_pw_validField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_days_pw_validSpecified {
            get {
                return this.int_days_pw_validFieldSpecified;
            }
            set {
                this.int_days_pw_validFieldSpecified = value;
            }
        }
        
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
        public int int_n_of_unread {
            get {
                return this.int_n_of_unreadField;
            }
            set {
                this.int_n_of_unreadField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_n_of_unreadSpecified {
            get {
                return this.int_n_of_unreadFieldSpecified;
            }
            set {
                this.int_n_of_unreadFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_queuelen {
            get {
                return this.int_queuelenField;
            }
            set {
                this.int_queuelenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_queuelenSpecified {
            get {
                return this.int_queuelenFieldSpecified;
            }
            set {
                this.int_queuelenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_session_id {
            get {
                return this.int_session_idField;
            }
            set {
                this.int_session_idField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_session_idSpecified {
            get {
                return this.int_session_idFieldSpecified;
            }
            set {
                this.int_session_idFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_session_nr {
            get {
                return this.int_session_nrField;
            }
            set {
                this.int_session_nrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_session_nrSpecified {
            get {
                return this.int_session_nrFieldSpecified;
            }
            set {
                this.int_session_nrFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_ARCHIVE set_ps_archive {
            get {
                return this.set_ps_archiveField;
            }
            set {
                this.set_ps_archiveField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_LICENSE_STORE set_ps_license_store {
            get {
                return this.set_ps_license_storeField;
            }
            set {
                this.set_ps_license_storeField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_MAIL_ARCHIVE set_ps_mail_archive {
            get {
                return this.set_ps_mail_archiveField;
            }
            set {
                this.set_ps_mail_archiveField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_MAIL_SYSTEM set_ps_mail_system {
            get {
                return this.set_ps_mail_systemField;
            }
            set {
                this.set_ps_mail_systemField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_MESSAGE_STORE set_ps_message_store {
            get {
                return this.set_ps_message_storeField;
            }
            set {
                this.set_ps_message_storeField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_RECIPIENT_STORE set_ps_recipient_store {
            get {
                return this.set_ps_recipient_storeField;
            }
            set {
                this.set_ps_recipient_storeField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_REGISTRY_STORE set_ps_registry_store {
            get {
                return this.set_ps_registry_storeField;
            }
            set {
                this.set_ps_registry_storeField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_SERVICES_STORE set_ps_services_store {
            get {
                return this.set_ps_services_storeField;
            }
            set {
                this.set_ps_services_storeField = value;
            }
        }
        
        /// <remarks/>
        public SET_PS_USER_STORE set_ps_user_store {
            get {
                return this.set_ps_user_storeField;
            }
            set {
                this.set_ps_user_storeField = value;
            }
        }
        
        /// <remarks/>
        public SET_SYSTEM set_system {
            get {
                return this.set_systemField;
            }
            set {
                this.set_systemField = value;
            }
        }
        
        /// <remarks/>
        public SET_TIME_ZONE set_time_zone {
            get {
                return this.set_time_zoneField;
            }
            set {
                this.set_time_zoneField = value;
            }
        }
        
        /// <remarks/>
        public SET_XML_SERVER set_xml_server {
            get {
                return this.set_xml_serverField;
            }
            set {
                this.set_xml_serverField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_company {
            get {
                return this.ts_companyField;
            }
            set {
                this.ts_companyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_program_version {
            get {
                return this.ts_program_versionField;
            }
            set {
                this.ts_program_versionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_PS_ARCHIVE {
        
        private SET_FOLDER_ARCHIVE set_folderset_folder_archiveField;
        
        private SET_FOLDER_ARCVOL set_folder_arcvolField;
        
        private SET_PS_CONT_ARCHIVE set_ps_contset_ps_cont_archiveField;
        
        private SET_STATE_ARCHIVE set_state_archiveField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_archive")]
        public SET_FOLDER_ARCHIVE set_folderset_folder_archive {
            get {
                return this.set_folderset_folder_archiveField;
            }
            set {
                this.set_folderset_folder_archiveField = value;
            }
        }
        
        /// <remarks/>
        public SET_FOLDER_ARCVOL set_folder_arcvol {
            get {
                return this.set_folder_arcvolField;
            }
            set {
                this.set_folder_arcvolField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_archive")]
        public SET_PS_CONT_ARCHIVE set_ps_contset_ps_cont_archive {
            get {
                return this.set_ps_contset_ps_cont_archiveField;
            }
            set {
                this.set_ps_contset_ps_cont_archiveField = value;
            }
        }
        
        /// <remarks/>
        public SET_STATE_ARCHIVE set_state_archive {
            get {
                return this.set_state_archiveField;
            }
            set {
                this.set_state_archiveField = value;
            }
        }
    }
}

#pragma warning restore 1591
