namespace Galtarix.PRINOLOR.ImportConnector.Config.tcsi {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3752.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.obdera.com/XMLSchema/2004/tcsi")]
    public class SET_DIGI_SIGN {

        private string ts_xfieldField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="normalizedString")]
        public string ts_xfield {
            get {
                return this.ts_xfieldField;
            }
            set {
                this.ts_xfieldField = value;
            }
        }
    }
}
