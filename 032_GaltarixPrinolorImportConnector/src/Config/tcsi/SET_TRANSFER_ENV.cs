namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_TRANSFER_ENV {
        
        private int int_doc_classField;
        
        private bool int_doc_classFieldSpecified;
        
        private L_CONT_TYPES l_cont_typesField;
        
        private L_ENV_CONT un_contentl_env_contField;
        
        private L_ENTRIES l_entriesField;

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
        
        public L_CONT_TYPES l_cont_types {
            get {
                return this.l_cont_typesField;
            }
            set {
                this.l_cont_typesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("un_content.l_env_cont")]
        public L_ENV_CONT un_contentl_env_cont {
            get {
                return this.un_contentl_env_contField;
            }
            set {
                this.un_contentl_env_contField = value;
            }
        }
        
        public L_ENTRIES l_entries {
            get {
                return this.l_entriesField;
            }
            set {
                this.l_entriesField = value;
            }
        }
    }
}
