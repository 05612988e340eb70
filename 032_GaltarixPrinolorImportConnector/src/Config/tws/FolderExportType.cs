using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;


namespace Galtarix.PRINOLOR.ImportConnector.Config.tws {
    
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://www.microworkflows.example/2005/MicroWorkflows")]
    public class FolderExportType {
        
        private string pathPrefixField;
        
        private int exportFlagsField;
        
        public FolderExportType() {
            this.exportFlagsField = 1;
        }
        
        [XmlElementAttribute(DataType="normalizedString")]
        public string PathPrefix {
            get {
                return this.pathPrefixField;
            }
            set {
                this.pathPrefixField = value;
            }
        }
        
        [DefaultValueAttribute(1)]
        public int ExportFlags {
            get {
                return this.exportFlagsField;
            }
            set {
                this.exportFlagsField = value;
            }
        }
    }
}
