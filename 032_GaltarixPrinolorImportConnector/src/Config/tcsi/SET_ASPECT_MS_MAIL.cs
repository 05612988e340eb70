namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_ASPECT_MS_MAIL {
        
        private int int_aspectsField;
        
        private bool int_aspectsFieldSpecified;
        
        private int int_cif_idField;
        
        private bool int_cif_idFieldSpecified;
        
        private int int_cif_nrField;
        
        private bool int_cif_nrFieldSpecified;
        
        private int int_optionsField;
        
        private bool int_optionsFieldSpecified;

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
        
        public int int_cif_nr {
            get {
                return this.int_cif_nrField;
            }
            set {
                this.int_cif_nrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_cif_nrSpecified {
            get {
                return this.int_cif_nrFieldSpecified;
            }
            set {
                this.int_cif_nrFieldSpecified = value;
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
    }
}
