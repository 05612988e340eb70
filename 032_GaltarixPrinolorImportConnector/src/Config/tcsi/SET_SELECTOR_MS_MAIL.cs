namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_SELECTOR_MS_MAIL {
        
        private int int_aspectsField;
        
        private bool int_aspectsFieldSpecified;
        
        private int int_max_entriesField;
        
        private bool int_max_entriesFieldSpecified;
        
        private int int_optionsField;
        
        private bool int_optionsFieldSpecified;
        
        private int int_timeoutField;
        
        private bool int_timeoutFieldSpecified;
        
        private string ts_recipientField;

        public int int_aspects {
            get {
                return this.int_aspectsField;
            }
            set {
                this.int_aspectsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_aspectsSpecified {
            get {
                return this.int_aspectsFieldSpecified;
            }
            set {
                this.int_aspectsFieldSpecified = value;
            }
        }
        
        public int int_max_entries {
            get {
                return this.int_max_entriesField;
            }
            set {
                this.int_max_entriesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_max_entriesSpecified {
            get {
                return this.int_max_entriesFieldSpecified;
            }
            set {
                this.int_max_entriesFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_recipient {
            get {
                return this.ts_recipientField;
            }
            set {
                this.ts_recipientField = value;
            }
        }
    }
}
