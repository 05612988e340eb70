namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_PS_MESSAGE_STORE {
        
        private SET_FOLDER_MS set_folderset_folder_msField;
        
        private SET_PS_CONT_MS set_ps_contset_ps_cont_msField;

        [System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_ms")]
        public SET_FOLDER_MS set_folderset_folder_ms {
            get {
                return this.set_folderset_folder_msField;
            }
            set {
                this.set_folderset_folder_msField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_ms")]
        public SET_PS_CONT_MS set_ps_contset_ps_cont_ms {
            get {
                return this.set_ps_contset_ps_cont_msField;
            }
            set {
                this.set_ps_contset_ps_cont_msField = value;
            }
        }
    }
}
