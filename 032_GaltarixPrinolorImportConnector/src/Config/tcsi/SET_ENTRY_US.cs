using System;
using System.Xml.Serialization;

namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_ENTRY_US {
        
        private int int_account_lockedField;
        
        private bool int_account_lockedFieldSpecified;
        
        private int int_actionsField;
        
        private bool int_actionsFieldSpecified;
        
        private int int_auto_login_enableField;
        
        private bool int_auto_login_enableFieldSpecified;
        
        private int int_changeField;
        
        private bool int_changeFieldSpecified;
        
        private int int_change_idxField;
        
        private bool int_change_idxFieldSpecified;
        
        private int int_days_pw_validField;
        
        private bool int_days_pw_validFieldSpecified;
        
        private int int_file_idField;
        
        private bool int_file_idFieldSpecified;
        
        private int int_file_sizeField;
        
        private bool int_file_sizeFieldSpecified;
        
        private int int_file_uidField;
        
        private bool int_file_uidFieldSpecified;
        
        private int int_n_of_unreadField;
        
        private bool int_n_of_unreadFieldSpecified;
        
        private int int_queueageField;
        
        private bool int_queueageFieldSpecified;
        
        private int int_queuelenField;
        
        private bool int_queuelenFieldSpecified;
        
        private int int_queuepagField;
        
        private bool int_queuepagFieldSpecified;
        
        private int int_rightsField;
        
        private bool int_rightsFieldSpecified;
        
        private int int_rights_applField;
        
        private bool int_rights_applFieldSpecified;
        
        private int int_rights_rwField;
        
        private bool int_rights_rwFieldSpecified;
        
        private int int_rights_userprofField;
        
        private bool int_rights_userprofFieldSpecified;
        
        private int int_rights_ynField;
        
        private bool int_rights_ynFieldSpecified;
        
        private int int_rights_yn_2Field;
        
        private bool int_rights_yn_2FieldSpecified;
        
        private int int_user_id_numField;
        
        private bool int_user_id_numFieldSpecified;
        
        private int int_x_posField;
        
        private bool int_x_posFieldSpecified;
        
        private int int_y_posField;
        
        private bool int_y_posFieldSpecified;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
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
        
        private SET_US_CONTENT un_contentset_us_contentField;
        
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
        public int int_change {
            get {
                return this.int_changeField;
            }
            set {
                this.int_changeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_changeSpecified {
            get {
                return this.int_changeFieldSpecified;
            }
            set {
                this.int_changeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int int_change_idx {
            get {
                return this.int_change_idxField;
            }
            set {
                this.int_change_idxField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_change_idxSpecified {
            get {
                return this.int_change_idxFieldSpecified;
            }
            set {
                this.int_change_idxFieldSpecified = value;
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
        public int int_file_uid {
            get {
                return this.int_file_uidField;
            }
            set {
                this.int_file_uidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_file_uidSpecified {
            get {
                return this.int_file_uidFieldSpecified;
            }
            set {
                this.int_file_uidFieldSpecified = value;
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
        public int int_queueage {
            get {
                return this.int_queueageField;
            }
            set {
                this.int_queueageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_queueageSpecified {
            get {
                return this.int_queueageFieldSpecified;
            }
            set {
                this.int_queueageFieldSpecified = value;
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
        public int int_queuepag {
            get {
                return this.int_queuepagField;
            }
            set {
                this.int_queuepagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_queuepagSpecified {
            get {
                return this.int_queuepagFieldSpecified;
            }
            set {
                this.int_queuepagFieldSpecified = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("un_content.set_us_content")]
        public SET_US_CONTENT un_contentset_us_content {
            get {
                return this.un_contentset_us_contentField;
            }
            set {
                this.un_contentset_us_contentField = value;
            }
        }
    }
}
