namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public partial class SET_PS_RECIPIENT_STORE {
        
        private SET_FOLDER_RS set_folderset_folder_rsField;
        
        private SET_PS_CONT_RS set_ps_contset_ps_cont_rsField;

        [System.Xml.Serialization.XmlElementAttribute("set_folder.set_folder_rs")]
        public SET_FOLDER_RS set_folderset_folder_rs {
            get {
                return this.set_folderset_folder_rsField;
            }
            set {
                this.set_folderset_folder_rsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("set_ps_cont.set_ps_cont_rs")]
        public SET_PS_CONT_RS set_ps_contset_ps_cont_rs {
            get {
                return this.set_ps_contset_ps_cont_rsField;
            }
            set {
                this.set_ps_contset_ps_cont_rsField = value;
            }
        }
    }
}
