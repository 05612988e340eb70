/*
 * Maps part of a design file's XML to classes for XmlSerializer, following the same pattern as the
 * Mapforce2011Design model: XmlAttribute and XmlElement sit on public __-prefixed fields, and
 * XmlIgnore sits on the wrapping properties. Element children are created on first read of their
 * property. Navigating the tree, for example globaltemplate.children.documentsection.properties,
 * builds every node along the way, and all of them are then written out. children and
 * globaltemplate refer to each other, so the tree can nest to any depth. None of these classes has
 * Specified flags or constructors, so attributes stay null until assigned, and the page-layout
 * values in properties are kept as strings.
 */
namespace StyleVision2011Design {
    
    /// <summary>
    /// Maps &lt;scripts&gt; with a single &lt;script&gt; child. The field is one object, not a
    /// collection, so only one script is held.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="scripts", IsNullable=false)]
    public class scripts {
        /// <summary>
        /// Form Qualified requests a namespace-qualified element name. The element is serialized
        /// whenever non-null, and IsNullable=false omits it when null rather than writing xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(script), ElementName="script", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public script __script;
        
        /// <summary>
        /// The first read creates an empty script whose language is null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public script script {
            get {
                if ((this.__script == null)) {
                    this.__script = new script();
                }
                return this.__script;
            }
            set {
                this.__script = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="script", IsNullable=false)]
    public class script {
        /// <summary>
        /// Declared as XSD NCName, a name without colons or spaces, but held as a plain string. The
        /// setter below stores any value without checking it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="language", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __language;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string language {
            get {
                return this.__language;
            }
            set {
                this.__language = value;
            }
        }
    }
    
    /// <summary>
    /// Maps an empty &lt;globalparts&gt; element with no attributes or children.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="globalparts", IsNullable=false)]
    public class globalparts {
    }
    
    /// <summary>
    /// Maps an empty &lt;designfragments&gt; element with no attributes or children.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="designfragments", IsNullable=false)]
    public class designfragments {
    }
    
    /// <summary>
    /// Maps &lt;children&gt;, holding one globaltemplate and one documentsection. globaltemplate
    /// itself holds a children, so the two types nest alternately.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="children", IsNullable=false)]
    public class children {
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(globaltemplate), ElementName="globaltemplate", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public globaltemplate __globaltemplate;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(documentsection), ElementName="documentsection", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public documentsection __documentsection;
        
        /// <summary>
        /// The first read creates the globaltemplate, which then appears in the output. The new
        /// template's own children stays null until read, so construction does not recurse.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public globaltemplate globaltemplate {
            get {
                if ((this.__globaltemplate == null)) {
                    this.__globaltemplate = new globaltemplate();
                }
                return this.__globaltemplate;
            }
            set {
                this.__globaltemplate = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public documentsection documentsection {
            get {
                if ((this.__documentsection == null)) {
                    this.__documentsection = new documentsection();
                }
                return this.__documentsection;
            }
            set {
                this.__documentsection = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="globaltemplate", IsNullable=false)]
    public class globaltemplate {
        /// <summary>
        /// match is a plain string attribute with no DataType, unlike subtype, which is declared
        /// NCName.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="match")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __match;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="subtype", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __subtype;
        
        /// <summary>
        /// C# names cannot contain a hyphen, so the field and type use document_properties while
        /// ElementName keeps the XML name document-properties.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(document_properties), ElementName="document-properties", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public document_properties __document_properties;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(children), ElementName="children", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public children __children;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string match {
            get {
                return this.__match;
            }
            set {
                this.__match = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string subtype {
            get {
                return this.__subtype;
            }
            set {
                this.__subtype = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public document_properties document_properties {
            get {
                if ((this.__document_properties == null)) {
                    this.__document_properties = new document_properties();
                }
                return this.__document_properties;
            }
            set {
                this.__document_properties = value;
            }
        }
        
        /// <summary>
        /// Reading this creates a nested children node, and reading that node's globaltemplate
        /// creates another level. Each created level is written on serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public children children {
            get {
                if ((this.__children == null)) {
                    this.__children = new children();
                }
                return this.__children;
            }
            set {
                this.__children = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="document-properties", IsNullable=false)]
    public class document_properties {
    }
    
    /// <summary>
    /// Maps &lt;documentsection&gt; with one properties child. This properties is the class
    /// declared below in this namespace, not the Mapforce2011Design class of the same name; both
    /// are rooted as &lt;properties&gt; but carry different attributes.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="documentsection", IsNullable=false)]
    public class documentsection {
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(properties), ElementName="properties", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public properties __properties;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public properties properties {
            get {
                if ((this.__properties == null)) {
                    this.__properties = new properties();
                }
                return this.__properties;
            }
            set {
                this.__properties = value;
            }
        }
    }
    
    /// <summary>
    /// Holds page-layout attributes, all kept as strings with no defaults, so each is omitted until
    /// assigned a non-null value.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="properties", IsNullable=false)]
    public class properties {
        /// <summary>
        /// XSD integer has no fixed range, so XmlSerializer maps it to string. The caller supplies
        /// the digits as text, for example "2".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="columncount", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __columncount;
        
        /// <summary>
        /// NMTOKEN allows name characters without spaces, so a value such as 1cm fits as a single
        /// token.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="columngap", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __columngap;
        
        /// <summary>
        /// Declared NCName, so the value must start with a letter or underscore. A value beginning
        /// with a digit does not satisfy the type.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="headerfooterheight", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __headerfooterheight;
        
        /// <summary>
        /// Another XSD integer kept as a string, like columncount; pagenumberingformat below is
        /// declared the same way.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="pagemultiplepages", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __pagemultiplepages;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="pagenumberingformat", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __pagenumberingformat;
        
        /// <summary>
        /// pagenumberingstartat and pagestart are declared NCName, so, like headerfooterheight,
        /// they cannot hold a value that starts with a digit.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="pagenumberingstartat", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __pagenumberingstartat;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="pagestart", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __pagestart;
        
        /// <summary>
        /// The paper size and margin attributes from here down all use NMTOKEN strings and are
        /// written as given.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="paperheight", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __paperheight;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="papermarginbottom", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __papermarginbottom;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="papermarginfooter", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __papermarginfooter;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="papermarginheader", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __papermarginheader;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="papermarginleft", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __papermarginleft;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="papermarginright", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __papermarginright;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="papermargintop", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __papermargintop;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="paperwidth", DataType="NMTOKEN")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __paperwidth;
        
        /// <summary>
        /// The properties from here on pass straight through to their fields. They carry XmlIgnore
        /// so each value is serialized only once, through its field.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string columncount {
            get {
                return this.__columncount;
            }
            set {
                this.__columncount = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string columngap {
            get {
                return this.__columngap;
            }
            set {
                this.__columngap = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string headerfooterheight {
            get {
                return this.__headerfooterheight;
            }
            set {
                this.__headerfooterheight = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string pagemultiplepages {
            get {
                return this.__pagemultiplepages;
            }
            set {
                this.__pagemultiplepages = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string pagenumberingformat {
            get {
                return this.__pagenumberingformat;
            }
            set {
                this.__pagenumberingformat = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string pagenumberingstartat {
            get {
                return this.__pagenumberingstartat;
            }
            set {
                this.__pagenumberingstartat = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string pagestart {
            get {
                return this.__pagestart;
            }
            set {
                this.__pagestart = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string paperheight {
            get {
                return this.__paperheight;
            }
            set {
                this.__paperheight = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string papermarginbottom {
            get {
                return this.__papermarginbottom;
            }
            set {
                this.__papermarginbottom = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string papermarginfooter {
            get {
                return this.__papermarginfooter;
            }
            set {
                this.__papermarginfooter = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string papermarginheader {
            get {
                return this.__papermarginheader;
            }
            set {
                this.__papermarginheader = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string papermarginleft {
            get {
                return this.__papermarginleft;
            }
            set {
                this.__papermarginleft = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string papermarginright {
            get {
                return this.__papermarginright;
            }
            set {
                this.__papermarginright = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string papermargintop {
            get {
                return this.__papermargintop;
            }
            set {
                this.__papermargintop = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string paperwidth {
            get {
                return this.__paperwidth;
            }
            set {
                this.__paperwidth = value;
            }
        }
    }
}
