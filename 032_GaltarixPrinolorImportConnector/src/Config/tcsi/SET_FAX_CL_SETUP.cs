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
    public class SET_FAX_CL_SETUP {
        
        private SET_MANUAL_FAX set_manual_faxField;
        
        /// <remarks/>
        public SET_MANUAL_FAX set_manual_fax {
            get {
                return this.set_manual_faxField;
            }
            set {
                this.set_manual_faxField = value;
            }
        }
    }
}
