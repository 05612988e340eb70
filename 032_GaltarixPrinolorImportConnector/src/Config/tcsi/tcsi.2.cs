namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_DL {
        
        private int int_activeField;
        
        private bool int_activeFieldSpecified;
        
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
        
        private int int_n_of_entriesField;
        
        private bool int_n_of_entriesFieldSpecified;
        
        private int int_ownertypeField;
        
        private bool int_ownertypeFieldSpecified;
        
        private int int_priority_ccField;
        
        private bool int_priority_ccFieldSpecified;
        
        private int int_priority_toField;
        
        private bool int_priority_toFieldSpecified;
        
        private int int_statusField;
        
        private bool int_statusFieldSpecified;
        
        private int int_typeField;
        
        private bool int_typeFieldSpecified;
        
        private int int_usage_countField;
        
        private bool int_usage_countFieldSpecified;
        
        private SET_DL set_dl_parentset_dlField;
        
        private System.DateTime time_createdField;
        
        private bool time_createdFieldSpecified;
        
        private string ts_companyField;
        
        private string ts_deptmField;
        
        private string ts_freetextField;
        
        private string ts_fullnameField;
        
        private string ts_recp_idField;
        
        private string ts_saluteField;
        
        private string ts_sectionField;
        
        private L_RECIPIENTS l_recipientsField;

        /// <remarks/>
        public int int_active {
            get {
                return this.int_activeField;
            }
            set {
                this.int_activeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_activeSpecified {
            get {
                return this.int_activeFieldSpecified;
            }
            set {
                this.int_activeFieldSpecified = value;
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
        public int int_del_type {
            get {
                return this.int_del_typeField;
            }
            set {
                this.int_del_typeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_typeSpecified {
            get {
                return this.int_del_typeFieldSpecified;
            }
            set {
                this.int_del_typeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int int_del_type_def {
            get {
                return this.int_del_type_defField;
            }
            set {
                this.int_del_type_defField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_del_type_defSpecified {
            get {
                return this.int_del_type_defFieldSpecified;
            }
            set {
                this.int_del_type_defFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int int_dirsync_allowed {
            get {
                return this.int_dirsync_allowedField;
            }
            set {
                this.int_dirsync_allowedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_dirsync_allowedSpecified {
            get {
                return this.int_dirsync_allowedFieldSpecified;
            }
            set {
                this.int_dirsync_allowedFieldSpecified = value;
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
        public int int_ownertype {
            get {
                return this.int_ownertypeField;
            }
            set {
                this.int_ownertypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_ownertypeSpecified {
            get {
                return this.int_ownertypeFieldSpecified;
            }
            set {
                this.int_ownertypeFieldSpecified = value;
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
        [System.Xml.Serialization.XmlElementAttribute("set_dl_parent.set_dl")]
        public SET_DL set_dl_parentset_dl {
            get {
                return this.set_dl_parentset_dlField;
            }
            set {
                this.set_dl_parentset_dlField = value;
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
        public string ts_freetext {
            get {
                return this.ts_freetextField;
            }
            set {
                this.ts_freetextField = value;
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
        public string ts_salute {
            get {
                return this.ts_saluteField;
            }
            set {
                this.ts_saluteField = value;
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

        /// <remarks/>
        public L_RECIPIENTS l_recipients {
            get {
                return this.l_recipientsField;
            }
            set {
                this.l_recipientsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class L_RECIPIENTS {
        
        private object[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_dl", typeof(SET_DL))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_rs", typeof(SET_ENTRY_RS))]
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
    public partial class L_FULL_ADDR {
        
        private SET_FULL_ADDRESS[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_full_address")]
        public SET_FULL_ADDRESS[] Items {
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
    public partial class SET_FULL_ADDRESS {
        
        private int int_activeField;
        
        private bool int_activeFieldSpecified;
        
        private string ts_serviceField;
        
        private object itemField;

        /// <remarks/>
        public int int_active {
            get {
                return this.int_activeField;
            }
            set {
                this.int_activeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_activeSpecified {
            get {
                return this.int_activeFieldSpecified;
            }
            set {
                this.int_activeFieldSpecified = value;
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
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_fax_address", typeof(SET_FAX_ADDRESS))]
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_free_address", typeof(SET_FREE_ADDRESS))]
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_postal_address", typeof(SET_POSTAL_ADDRESS))]
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_tc_address", typeof(SET_TC_ADDRESS))]
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_ttx_address", typeof(SET_TTX_ADDRESS))]
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_tx_address", typeof(SET_TX_ADDRESS))]
        [System.Xml.Serialization.XmlElementAttribute("un_public_address.set_x400_address", typeof(SET_X400_ADDRESS))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FAX_ADDRESS {
        
        private string ts_fax_answerbField;
        
        private string ts_fax_numberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_fax_answerb {
            get {
                return this.ts_fax_answerbField;
            }
            set {
                this.ts_fax_answerbField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_fax_number {
            get {
                return this.ts_fax_numberField;
            }
            set {
                this.ts_fax_numberField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_FREE_ADDRESS {
        
        private string ts_free_addrField;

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
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_POSTAL_ADDRESS {
        
        private string ts_letter1Field;
        
        private string ts_letter2Field;
        
        private string ts_letter3Field;
        
        private string ts_letter4Field;
        
        private string ts_letter5Field;
        
        private string ts_letter6Field;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_letter1 {
            get {
                return this.ts_letter1Field;
            }
            set {
                this.ts_letter1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_letter2 {
            get {
                return this.ts_letter2Field;
            }
            set {
                this.ts_letter2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_letter3 {
            get {
                return this.ts_letter3Field;
            }
            set {
                this.ts_letter3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_letter4 {
            get {
                return this.ts_letter4Field;
            }
            set {
                this.ts_letter4Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_letter5 {
            get {
                return this.ts_letter5Field;
            }
            set {
                this.ts_letter5Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_letter6 {
            get {
                return this.ts_letter6Field;
            }
            set {
                this.ts_letter6Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_TC_ADDRESS {
        
        private string ts_tc_nodeField;
        
        private string ts_tc_useridField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tc_node {
            get {
                return this.ts_tc_nodeField;
            }
            set {
                this.ts_tc_nodeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tc_userid {
            get {
                return this.ts_tc_useridField;
            }
            set {
                this.ts_tc_useridField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_TTX_ADDRESS {
        
        private string ts_ttx_answerbField;
        
        private string ts_ttx_numberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_ttx_answerb {
            get {
                return this.ts_ttx_answerbField;
            }
            set {
                this.ts_ttx_answerbField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_ttx_number {
            get {
                return this.ts_ttx_numberField;
            }
            set {
                this.ts_ttx_numberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_TX_ADDRESS {
        
        private string ts_tx_answerbField;
        
        private string ts_tx_numberField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tx_answerb {
            get {
                return this.ts_tx_answerbField;
            }
            set {
                this.ts_tx_answerbField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_tx_number {
            get {
                return this.ts_tx_numberField;
            }
            set {
                this.ts_tx_numberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_X400_ADDRESS {
        
        private SET_X400_DDA set_x400_d1set_x400_ddaField;
        
        private SET_X400_DDA set_x400_d2set_x400_ddaField;
        
        private SET_X400_DDA set_x400_d3set_x400_ddaField;
        
        private SET_X400_DDA set_x400_d4set_x400_ddaField;
        
        private string ts_x400_adField;
        
        private string ts_x400_addrField;
        
        private string ts_x400_cField;
        
        private string ts_x400_genqualField;
        
        private string ts_x400_gnameField;
        
        private string ts_x400_initlsField;
        
        private string ts_x400_orgField;
        
        private string ts_x400_ou1Field;
        
        private string ts_x400_ou2Field;
        
        private string ts_x400_ou3Field;
        
        private string ts_x400_ou4Field;
        
        private string ts_x400_pdField;
        
        private string ts_x400_snameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_x400_d1.set_x400_dda")]
        public SET_X400_DDA set_x400_d1set_x400_dda {
            get {
                return this.set_x400_d1set_x400_ddaField;
            }
            set {
                this.set_x400_d1set_x400_ddaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_x400_d2.set_x400_dda")]
        public SET_X400_DDA set_x400_d2set_x400_dda {
            get {
                return this.set_x400_d2set_x400_ddaField;
            }
            set {
                this.set_x400_d2set_x400_ddaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_x400_d3.set_x400_dda")]
        public SET_X400_DDA set_x400_d3set_x400_dda {
            get {
                return this.set_x400_d3set_x400_ddaField;
            }
            set {
                this.set_x400_d3set_x400_ddaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_x400_d4.set_x400_dda")]
        public SET_X400_DDA set_x400_d4set_x400_dda {
            get {
                return this.set_x400_d4set_x400_ddaField;
            }
            set {
                this.set_x400_d4set_x400_ddaField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_ad {
            get {
                return this.ts_x400_adField;
            }
            set {
                this.ts_x400_adField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_addr {
            get {
                return this.ts_x400_addrField;
            }
            set {
                this.ts_x400_addrField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_c {
            get {
                return this.ts_x400_cField;
            }
            set {
                this.ts_x400_cField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_genqual {
            get {
                return this.ts_x400_genqualField;
            }
            set {
                this.ts_x400_genqualField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_gname {
            get {
                return this.ts_x400_gnameField;
            }
            set {
                this.ts_x400_gnameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_initls {
            get {
                return this.ts_x400_initlsField;
            }
            set {
                this.ts_x400_initlsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_org {
            get {
                return this.ts_x400_orgField;
            }
            set {
                this.ts_x400_orgField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_ou1 {
            get {
                return this.ts_x400_ou1Field;
            }
            set {
                this.ts_x400_ou1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_ou2 {
            get {
                return this.ts_x400_ou2Field;
            }
            set {
                this.ts_x400_ou2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_ou3 {
            get {
                return this.ts_x400_ou3Field;
            }
            set {
                this.ts_x400_ou3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_ou4 {
            get {
                return this.ts_x400_ou4Field;
            }
            set {
                this.ts_x400_ou4Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_pd {
            get {
                return this.ts_x400_pdField;
            }
            set {
                this.ts_x400_pdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_x400_sname {
            get {
                return this.ts_x400_snameField;
            }
            set {
                this.ts_x400_snameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_X400_DDA {
        
        private string ts_dataField;
        
        private string ts_nameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_data {
            get {
                return this.ts_dataField;
            }
            set {
                this.ts_dataField = value;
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
    public partial class L_EXTENSIONS {
        
        private string[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ts_xfield", DataType="normalizedString")]
        public string[] Items {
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
    public partial class L_REFERENCES {
        
        private string[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ts_reference", DataType="normalizedString")]
        public string[] Items {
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
    public partial class SET_KEYS {
        
        private int int_id_sourceField;
        
        private bool int_id_sourceFieldSpecified;
        
        private L_AMOUNT l_amountField;
        
        private L_CURRENCY l_currencyField;
        
        private string ts_answerbackField;
        
        private string ts_cycleField;
        
        private string ts_doc_nrField;
        
        private string ts_languageField;
        
        private string ts_nodelistField;
        
        private string ts_serviceField;
        
        private string ts_tx_numberField;
        
        private string ts_wordField;
        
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
        public L_AMOUNT l_amount {
            get {
                return this.l_amountField;
            }
            set {
                this.l_amountField = value;
            }
        }

        /// <remarks/>
        public L_CURRENCY l_currency {
            get {
                return this.l_currencyField;
            }
            set {
                this.l_currencyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_answerback {
            get {
                return this.ts_answerbackField;
            }
            set {
                this.ts_answerbackField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_cycle {
            get {
                return this.ts_cycleField;
            }
            set {
                this.ts_cycleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_doc_nr {
            get {
                return this.ts_doc_nrField;
            }
            set {
                this.ts_doc_nrField = value;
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
        public string ts_nodelist {
            get {
                return this.ts_nodelistField;
            }
            set {
                this.ts_nodelistField = value;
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
        public string ts_tx_number {
            get {
                return this.ts_tx_numberField;
            }
            set {
                this.ts_tx_numberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_word {
            get {
                return this.ts_wordField;
            }
            set {
                this.ts_wordField = value;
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
    public partial class L_AMOUNT {
        
        private string[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ts_tx_number", DataType="normalizedString")]
        public string[] Items {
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
    public partial class L_CURRENCY {
        
        private string[] itemsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ts_language", DataType="normalizedString")]
        public string[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
