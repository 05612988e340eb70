/*
 * Maps a "structure" XML document and its nested elements onto objects for
 * System.Xml.Serialization.XmlSerializer. Each class keeps its XML attributes and child elements
 * in public fields whose names start with two underscores, and only those fields take part in
 * reading and writing. The matching properties are marked XmlIgnore and forward to the fields.
 * Properties for child elements create an empty child object on first read when the field is null,
 * so callers can chain through the tree without null checks. Several classes have no members and
 * only give an element a name. With a serializer built for typeof(structure), a document is read
 * into this graph, changed through the properties, and written back.
 */
namespace StyleVision2011Design {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Root type for the serializer: the element it reads and writes is named "structure", and
    /// since no Namespace is given it sits in no namespace, as do all the qualified child elements
    /// declared below.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("structure", IsNullable=false)]
    public class structure {
        
        /// <summary>
        /// The serializer maps xsd:integer to a string member, so the attribute text, for example
        /// "1", is kept as written and never parsed into a number. A null field leaves the
        /// attribute out of the output. The attribute name has hyphens, which a C# identifier
        /// cannot hold, so AttributeName carries the real name. EditorBrowsable Advanced hides
        /// these raw fields from completion lists in favour of the properties below.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="authentic-scripts-in-debug-mode-external", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __authentic_scripts_in_debug_mode_external;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="embed-images", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __embed_images;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="enable-authentic-scripts", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __enable_authentic_scripts;
        
        /// <summary>
        /// NCName in the schema sense is a single XML name with no colon and no spaces; the value
        /// is held as plain text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="encodinghtml", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __encodinghtml;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="encodingpdf", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __encodingpdf;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="encodingrtf", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __encodingrtf;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="generated-file-location", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __generated_file_location;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="htmlmode", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __htmlmode;
        
        /// <summary>
        /// No DataType is given, so any string is accepted here, unlike the NCName and integer
        /// attributes around it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="relativeto")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __relativeto;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="useimportschema", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __useimportschema;
        
        /// <summary>
        /// This version attribute belongs to structure only; Project further down has its own
        /// version attribute in a separate field.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="version", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __version;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="xsltversion", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __xsltversion;
        
        /// <summary>
        /// For these child elements IsNullable=false means a null field is left out of the output
        /// altogether rather than written as a nil element, and an element absent from the input
        /// leaves its field null after reading.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="parameters", Type=typeof(parameters), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public parameters __parameters;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="schemasources", Type=typeof(schemasources), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public schemasources __schemasources;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="modules", Type=typeof(modules), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public modules __modules;
        
        /// <summary>
        /// The flags element has its own class, whose members reuse the scripts, globalparts and
        /// designfragments types that also appear directly under structure.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="flags", Type=typeof(flags), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public flags __flags;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="scripts", Type=typeof(scripts), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public scripts __scripts;
        
        /// <summary>
        /// The element name "script-project" has a hyphen, so the type and field use an underscore
        /// and ElementName keeps the XML spelling.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="script-project", Type=typeof(script_project), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public script_project __script_project;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="importedxslt", Type=typeof(importedxslt), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public importedxslt __importedxslt;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="globalstyles", Type=typeof(globalstyles), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public globalstyles __globalstyles;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="mainparts", Type=typeof(mainparts), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public mainparts __mainparts;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="globalparts", Type=typeof(globalparts), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public globalparts __globalparts;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="designfragments", Type=typeof(designfragments), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public designfragments __designfragments;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="xmltables", Type=typeof(xmltables), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public xmltables __xmltables;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="authentic-custom-toolbar-buttons", Type=typeof(authentic_custom_toolbar_buttons), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public authentic_custom_toolbar_buttons __authentic_custom_toolbar_buttons;
        
        /// <summary>
        /// Public read/write properties are serialized by default, so without XmlIgnore each of
        /// these would also be written as an extra child element named after the property. This
        /// getter has no lazy creation and returns null when the attribute was absent from the
        /// input.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string authentic_scripts_in_debug_mode_external {
            get {
                return this.__authentic_scripts_in_debug_mode_external;
            }
            set {
                this.__authentic_scripts_in_debug_mode_external = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string embed_images {
            get {
                return this.__embed_images;
            }
            set {
                this.__embed_images = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string enable_authentic_scripts {
            get {
                return this.__enable_authentic_scripts;
            }
            set {
                this.__enable_authentic_scripts = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string encodinghtml {
            get {
                return this.__encodinghtml;
            }
            set {
                this.__encodinghtml = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string encodingpdf {
            get {
                return this.__encodingpdf;
            }
            set {
                this.__encodingpdf = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string encodingrtf {
            get {
                return this.__encodingrtf;
            }
            set {
                this.__encodingrtf = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string generated_file_location {
            get {
                return this.__generated_file_location;
            }
            set {
                this.__generated_file_location = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string htmlmode {
            get {
                return this.__htmlmode;
            }
            set {
                this.__htmlmode = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string relativeto {
            get {
                return this.__relativeto;
            }
            set {
                this.__relativeto = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string useimportschema {
            get {
                return this.__useimportschema;
            }
            set {
                this.__useimportschema = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string version {
            get {
                return this.__version;
            }
            set {
                this.__version = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string xsltversion {
            get {
                return this.__xsltversion;
            }
            set {
                this.__xsltversion = value;
            }
        }
        
        /// <summary>
        /// Reading this property on a structure whose input had no parameters element stores a new
        /// empty object, so a later serialization writes an empty parameters element that was not
        /// in the input. To test whether the element was present without that effect, read
        /// __parameters directly.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public parameters parameters {
            get {
                if ((this.__parameters == null)) {
                    this.__parameters = new parameters();
                }
                return this.__parameters;
            }
            // The setter stores whatever it is given; assigning null makes the element drop out of
            // the next serialization again.
            set {
                this.__parameters = value;
            }
        }
        
        /// <summary>
        /// Same lazy creation as parameters: a read turns an absent schemasources element into an
        /// empty one on output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public schemasources schemasources {
            get {
                if ((this.__schemasources == null)) {
                    this.__schemasources = new schemasources();
                }
                return this.__schemasources;
            }
            set {
                this.__schemasources = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public modules modules {
            get {
                if ((this.__modules == null)) {
                    this.__modules = new modules();
                }
                return this.__modules;
            }
            set {
                this.__modules = value;
            }
        }
        
        /// <summary>
        /// Reading structure.flags and then one of its properties creates two levels at once, each
        /// of which is then written on output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public flags flags {
            get {
                if ((this.__flags == null)) {
                    this.__flags = new flags();
                }
                return this.__flags;
            }
            set {
                this.__flags = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public scripts scripts {
            get {
                if ((this.__scripts == null)) {
                    this.__scripts = new scripts();
                }
                return this.__scripts;
            }
            set {
                this.__scripts = value;
            }
        }
        
        /// <summary>
        /// Worked case: on a structure with neither element, reading s.script_project.Project.app
        /// returns null but leaves both __script_project and its __Project set, so serialization
        /// then writes a script-project element holding an empty Project element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public script_project script_project {
            get {
                if ((this.__script_project == null)) {
                    this.__script_project = new script_project();
                }
                return this.__script_project;
            }
            set {
                this.__script_project = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public importedxslt importedxslt {
            get {
                if ((this.__importedxslt == null)) {
                    this.__importedxslt = new importedxslt();
                }
                return this.__importedxslt;
            }
            set {
                this.__importedxslt = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public globalstyles globalstyles {
            get {
                if ((this.__globalstyles == null)) {
                    this.__globalstyles = new globalstyles();
                }
                return this.__globalstyles;
            }
            set {
                this.__globalstyles = value;
            }
        }
        
        /// <summary>
        /// A chain such as s.mainparts.children likewise creates mainparts and its children object
        /// on the first read if the input had neither.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public mainparts mainparts {
            get {
                if ((this.__mainparts == null)) {
                    this.__mainparts = new mainparts();
                }
                return this.__mainparts;
            }
            set {
                this.__mainparts = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public globalparts globalparts {
            get {
                if ((this.__globalparts == null)) {
                    this.__globalparts = new globalparts();
                }
                return this.__globalparts;
            }
            set {
                this.__globalparts = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public designfragments designfragments {
            get {
                if ((this.__designfragments == null)) {
                    this.__designfragments = new designfragments();
                }
                return this.__designfragments;
            }
            set {
                this.__designfragments = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public xmltables xmltables {
            get {
                if ((this.__xmltables == null)) {
                    this.__xmltables = new xmltables();
                }
                return this.__xmltables;
            }
            set {
                this.__xmltables = value;
            }
        }
        
        /// <summary>
        /// The hyphenated element name authentic-custom-toolbar-buttons is kept in ElementName on
        /// the field; the property only forwards with the same lazy creation.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public authentic_custom_toolbar_buttons authentic_custom_toolbar_buttons {
            get {
                if ((this.__authentic_custom_toolbar_buttons == null)) {
                    this.__authentic_custom_toolbar_buttons = new authentic_custom_toolbar_buttons();
                }
                return this.__authentic_custom_toolbar_buttons;
            }
            set {
                this.__authentic_custom_toolbar_buttons = value;
            }
        }
    }
    
    /// <summary>
    /// Has no members, so any attributes or content inside the parameters element are skipped on
    /// read, and XmlSerializer reports them through its UnknownNode family of events; the element
    /// is written back empty.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("parameters", IsNullable=false)]
    public class parameters {
    }
    
    /// <summary>
    /// Like parameters: content of the modules element is not kept, and a round trip writes it as
    /// an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("modules", IsNullable=false)]
    public class modules {
    }
    
    /// <summary>
    /// Holds five optional child elements. Instances here are separate from those held directly by
    /// structure, even where the type is the same.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("flags", IsNullable=false)]
    public class flags {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="scripts", Type=typeof(scripts), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public scripts __scripts;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="globalparts", Type=typeof(globalparts), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public globalparts __globalparts;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="designfragments", Type=typeof(designfragments), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public designfragments __designfragments;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="pagelayouts", Type=typeof(pagelayouts), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public pagelayouts __pagelayouts;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="xpath-functions", Type=typeof(xpath_functions), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public xpath_functions __xpath_functions;
        
        /// <summary>
        /// A read of flags.scripts creates a scripts object under flags only; structure.scripts
        /// stays untouched and is created on its own first read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public scripts scripts {
            get {
                if ((this.__scripts == null)) {
                    this.__scripts = new scripts();
                }
                return this.__scripts;
            }
            set {
                this.__scripts = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public globalparts globalparts {
            get {
                if ((this.__globalparts == null)) {
                    this.__globalparts = new globalparts();
                }
                return this.__globalparts;
            }
            set {
                this.__globalparts = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public designfragments designfragments {
            get {
                if ((this.__designfragments == null)) {
                    this.__designfragments = new designfragments();
                }
                return this.__designfragments;
            }
            set {
                this.__designfragments = value;
            }
        }
        
        /// <summary>
        /// Lazy creation here means that reading flags.pagelayouts adds an empty pagelayouts
        /// element inside flags on the next write.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public pagelayouts pagelayouts {
            get {
                if ((this.__pagelayouts == null)) {
                    this.__pagelayouts = new pagelayouts();
                }
                return this.__pagelayouts;
            }
            set {
                this.__pagelayouts = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public xpath_functions xpath_functions {
            get {
                if ((this.__xpath_functions == null)) {
                    this.__xpath_functions = new xpath_functions();
                }
                return this.__xpath_functions;
            }
            set {
                this.__xpath_functions = value;
            }
        }
    }
    
    /// <summary>
    /// No members: any page layout content inside this element is skipped on read and lost on
    /// write.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("pagelayouts", IsNullable=false)]
    public class pagelayouts {
    }
    
    /// <summary>
    /// The XML name "xpath-functions" has a hyphen, so the class is named with an underscore; like
    /// pagelayouts it has no members and keeps no content.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("xpath-functions", IsNullable=false)]
    public class xpath_functions {
    }
    
    /// <summary>
    /// Wraps exactly one optional Project child element, with the same lazy creation on read as the
    /// other element properties.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("script-project", IsNullable=false)]
    public class script_project {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="Project", Type=typeof(Project), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Project __Project;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public Project Project {
            get {
                if ((this.__Project == null)) {
                    this.__Project = new Project();
                }
                return this.__Project;
            }
            set {
                this.__Project = value;
            }
        }
    }
    
    /// <summary>
    /// Carries two attributes and no child elements; any child content of a Project element is
    /// skipped on read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("Project", IsNullable=false)]
    public class Project {

        /// <summary>
        /// The app value is an NCName, so a single name with no spaces or colon.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="app", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __app;

        /// <summary>
        /// Kept as the literal integer text, like the integer attributes on structure, and
        /// independent of structure's own version attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="version", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __version;

        /// <summary>
        /// Plain forwarders without lazy creation: both return null when the attribute was absent
        /// from the input.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string app {
            get {
                return this.__app;
            }
            set {
                this.__app = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string version {
            get {
                return this.__version;
            }
            set {
                this.__version = value;
            }
        }
    }
    
    /// <summary>
    /// No members: the content of an importedxslt element is not kept, and a round trip writes it
    /// empty.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("importedxslt", IsNullable=false)]
    public class importedxslt {
    }
    
    /// <summary>
    /// No members, so globalstyles content is dropped on read and written back as an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("globalstyles", IsNullable=false)]
    public class globalstyles {
    }
    
    /// <summary>
    /// Holds a single optional children element; reading the children property creates it on
    /// demand.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("mainparts", IsNullable=false)]
    public class mainparts {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="children", Type=typeof(children), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public children __children;
        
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
    
    /// <summary>
    /// No members: xmltables content is skipped on read and written back as an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("xmltables", IsNullable=false)]
    public class xmltables {
    }
    
    /// <summary>
    /// No members: any toolbar button entries inside this element are not kept across a round trip.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("authentic-custom-toolbar-buttons", IsNullable=false)]
    public class authentic_custom_toolbar_buttons {
    }
    
    /// <summary>
    /// The type can contain an element of its own type, so nested schemasources elements of any
    /// depth read into a chain of linked instances, alongside optional namespaces and
    /// xsdschemasource children.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("schemasources", IsNullable=false)]
    public class schemasources {
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="namespaces", Type=typeof(namespaces), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public namespaces __namespaces;
        
        /// <summary>
        /// The recursive member: its field is named like the others, and ElementName keeps the XML
        /// name "schemasources".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(ElementName="schemasources", Type=typeof(schemasources), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public schemasources __schemasources;
        
        [System.Xml.Serialization.XmlElementAttribute(ElementName="xsdschemasource", Type=typeof(xsdschemasource), Form=System.Xml.Schema.XmlSchemaForm.Qualified, IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public xsdschemasource __xsdschemasource;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public namespaces namespaces {
            get {
                if ((this.__namespaces == null)) {
                    this.__namespaces = new namespaces();
                }
                return this.__namespaces;
            }
            set {
                this.__namespaces = value;
            }
        }
        
        /// <summary>
        /// Named schemasources_ because C# does not allow a member to share the name of its
        /// enclosing type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public schemasources schemasources_ {
            // Because this getter always returns a node, code that walks the nesting must stop
            // when __schemasources is null. A loop such as x = x.schemasources_ until null never
            // ends and adds a new empty level on each step, each of which would then be written
            // out.
            get {
                if ((this.__schemasources == null)) {
                    this.__schemasources = new schemasources();
                }
                return this.__schemasources;
            }
            set {
                this.__schemasources = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public xsdschemasource xsdschemasource {
            get {
                if ((this.__xsdschemasource == null)) {
                    this.__xsdschemasource = new xsdschemasource();
                }
                return this.__xsdschemasource;
            }
            set {
                this.__xsdschemasource = value;
            }
        }
    }
    
    /// <summary>
    /// No members: any namespace entries inside this element are skipped on read and not written
    /// back.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("namespaces", IsNullable=false)]
    public class namespaces {
    }
    
    /// <summary>
    /// Describes one schema source through four attributes and no child elements.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("xsdschemasource", IsNullable=false)]
    public class xsdschemasource {

        /// <summary>
        /// Integer-typed, so the text is kept as written, for example "1", without conversion.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="main", DataType="integer")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __main;

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name", DataType="NCName")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        /// <summary>
        /// No DataType here or on workingxmlfile, so paths containing slashes or spaces are
        /// accepted, where the NCName typing of name would not allow them.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="schemafile")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __schemafile;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="workingxmlfile")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __workingxmlfile;

        /// <summary>
        /// These forwarders have no lazy creation and return null for an attribute that was absent,
        /// which on output leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string main {
            get {
                return this.__main;
            }
            set {
                this.__main = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string schemafile {
            get {
                return this.__schemafile;
            }
            set {
                this.__schemafile = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string workingxmlfile {
            get {
                return this.__workingxmlfile;
            }
            set {
                this.__workingxmlfile = value;
            }
        }
    }
}
