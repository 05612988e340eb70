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
    public class SET_MANUAL_FAX {
        
        private string ts_accessnrField;
        
        private string ts_fax_numberField;
        
        private string ts_passwordField;
        
        private string ts_pin_codeField;
        
        private string ts_prefixField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_accessnr {
            get {
                return this.ts_accessnrField;
            }
            set {
                this.ts_accessnrField = value;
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
        public string ts_pin_code {
            get {
                return this.ts_pin_codeField;
            }
            set {
                this.ts_pin_codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_prefix {
            get {
                return this.ts_prefixField;
            }
            set {
                this.ts_prefixField = value;
            }
        }
    }
}
