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
    public class SET_SU_FORM {
        
        private int int_activeField;
        
        private bool int_activeFieldSpecified;
        
        private int int_form_typeField;
        
        private bool int_form_typeFieldSpecified;
        
        private L_SU_GRID l_su_gridField;
        
        private L_WINDOW_STATE l_window_stateField;
        
        private SET_SERV_ENTRY set_serv_entryField;
        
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
        public int int_form_type {
            get {
                return this.int_form_typeField;
            }
            set {
                this.int_form_typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_form_typeSpecified {
            get {
                return this.int_form_typeFieldSpecified;
            }
            set {
                this.int_form_typeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public L_SU_GRID l_su_grid {
            get {
                return this.l_su_gridField;
            }
            set {
                this.l_su_gridField = value;
            }
        }
        
        /// <remarks/>
        public L_WINDOW_STATE l_window_state {
            get {
                return this.l_window_stateField;
            }
            set {
                this.l_window_stateField = value;
            }
        }
        
        /// <remarks/>
        public SET_SERV_ENTRY set_serv_entry {
            get {
                return this.set_serv_entryField;
            }
            set {
                this.set_serv_entryField = value;
            }
        }
    }
}
