namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_CONTENT_VIEWS {
        
        private int int_npagField;
        
        private bool int_npagFieldSpecified;
        
        private L_CONTENT_VIEW_IMG l_content_view_imgField;
        
        private L_CONTENT_VIEW_TXT l_content_view_txtField;
        
        private L_IDX_PGNR l_idx_pgnrField;
        
        public int int_npag {
            get {
                return this.int_npagField;
            }
            set {
                this.int_npagField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool int_npagSpecified {
            get {
                return this.int_npagFieldSpecified;
            }
            set {
                this.int_npagFieldSpecified = value;
            }
        }
        
        public L_CONTENT_VIEW_IMG l_content_view_img {
            get {
                return this.l_content_view_imgField;
            }
            set {
                this.l_content_view_imgField = value;
            }
        }
        
        public L_CONTENT_VIEW_TXT l_content_view_txt {
            get {
                return this.l_content_view_txtField;
            }
            set {
                this.l_content_view_txtField = value;
            }
        }
        
        public L_IDX_PGNR l_idx_pgnr {
            get {
                return this.l_idx_pgnrField;
            }
            set {
                this.l_idx_pgnrField = value;
            }
        }
    }
}
