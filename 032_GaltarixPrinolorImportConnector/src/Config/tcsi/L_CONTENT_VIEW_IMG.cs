namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class L_CONTENT_VIEW_IMG {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("obj_body_part", typeof(OBJ_BODY_PART))]
        [System.Xml.Serialization.XmlElementAttribute("set_blk_img", typeof(SET_BLK_IMG))]
        [System.Xml.Serialization.XmlElementAttribute("set_page", typeof(SET_PAGE))]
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
