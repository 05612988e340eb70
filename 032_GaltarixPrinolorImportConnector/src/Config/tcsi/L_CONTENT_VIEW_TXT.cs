namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class L_CONTENT_VIEW_TXT {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("blk_txt", typeof(BLK_TXT))]
        [System.Xml.Serialization.XmlElementAttribute("blk_txt_seq", typeof(BLK_TXT_SEQ))]
        [System.Xml.Serialization.XmlElementAttribute("obj_body_part", typeof(OBJ_BODY_PART))]
        [System.Xml.Serialization.XmlElementAttribute("set_att_obj", typeof(SET_ATT_OBJ))]
        [System.Xml.Serialization.XmlElementAttribute("set_blk_img", typeof(SET_BLK_IMG))]
        [System.Xml.Serialization.XmlElementAttribute("set_blk_img_form", typeof(SET_BLK_IMG_FORM))]
        [System.Xml.Serialization.XmlElementAttribute("set_blk_txt", typeof(SET_BLK_TXT))]
        [System.Xml.Serialization.XmlElementAttribute("set_page", typeof(SET_PAGE))]
        [System.Xml.Serialization.XmlElementAttribute("set_signature", typeof(SET_SIGNATURE))]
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
