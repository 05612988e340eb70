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
    public class SET_MAP {
        
        private int int_codepageField;
        
        private bool int_codepageFieldSpecified;
        
        private L_KEY l_keyField;
        
        private L_VALUE l_valueField;
        
        /// <remarks/>
        public int int_codepage {
            get {
                return this.int_codepageField;
            }
            set {
                this.int_codepageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_codepageSpecified {
            get {
                return this.int_codepageFieldSpecified;
            }
            set {
                this.int_codepageFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public L_KEY l_key {
            get {
                return this.l_keyField;
            }
            set {
                this.l_keyField = value;
            }
        }
        
        /// <remarks/>
        public L_VALUE l_value {
            get {
                return this.l_valueField;
            }
            set {
                this.l_valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class L_VALUE {
        
        private object[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("int_value", typeof(int))]
        [System.Xml.Serialization.XmlElementAttribute("set_att_obj", typeof(SET_ATT_OBJ))]
        [System.Xml.Serialization.XmlElementAttribute("set_blk_img", typeof(SET_BLK_IMG))]
        [System.Xml.Serialization.XmlElementAttribute("set_blk_txt", typeof(SET_BLK_TXT))]
        [System.Xml.Serialization.XmlElementAttribute("set_entry_ms", typeof(SET_ENTRY_MS))]
        [System.Xml.Serialization.XmlElementAttribute("set_map", typeof(SET_MAP))]
        [System.Xml.Serialization.XmlElementAttribute("ts_value", typeof(string), DataType="normalizedString")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
