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
    public class SET_CLIENT_SETUP {
        
        private SET_FAX_CL_SETUP set_fax_cl_setupField;
        
        private SET_MAP set_mapField;
        
        private SET_WS_CL_SETUP set_pro_cl_setupset_ws_cl_setupField;
        
        private SET_WS_CL_SETUP set_ws_cl_setupField;
        
        /// <remarks/>
        public SET_FAX_CL_SETUP set_fax_cl_setup {
            get {
                return this.set_fax_cl_setupField;
            }
            set {
                this.set_fax_cl_setupField = value;
            }
        }
        
        /// <remarks/>
        public SET_MAP set_map {
            get {
                return this.set_mapField;
            }
            set {
                this.set_mapField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("set_pro_cl_setup.set_ws_cl_setup")]
        public SET_WS_CL_SETUP set_pro_cl_setupset_ws_cl_setup {
            get {
                return this.set_pro_cl_setupset_ws_cl_setupField;
            }
            set {
                this.set_pro_cl_setupset_ws_cl_setupField = value;
            }
        }
        
        /// <remarks/>
        public SET_WS_CL_SETUP set_ws_cl_setup {
            get {
                return this.set_ws_cl_setupField;
            }
            set {
                this.set_ws_cl_setupField = value;
            }
        }
    }
}
