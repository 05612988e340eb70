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
    public class SET_WS_CL_SETUP {
        
        private L_SETUP_WS_CLIENT l_setup_ws_clientField;
        
        private SET_SIGNATURE set_signatureField;
        
        private SET_WS_CL_RIGHTS set_ws_cl_rightsField;
        
        /// <remarks/>
        public L_SETUP_WS_CLIENT l_setup_ws_client {
            get {
                return this.l_setup_ws_clientField;
            }
            set {
                this.l_setup_ws_clientField = value;
            }
        }
        
        /// <remarks/>
        public SET_SIGNATURE set_signature {
            get {
                return this.set_signatureField;
            }
            set {
                this.set_signatureField = value;
            }
        }
        
        /// <remarks/>
        public SET_WS_CL_RIGHTS set_ws_cl_rights {
            get {
                return this.set_ws_cl_rightsField;
            }
            set {
                this.set_ws_cl_rightsField = value;
            }
        }
    }
}
