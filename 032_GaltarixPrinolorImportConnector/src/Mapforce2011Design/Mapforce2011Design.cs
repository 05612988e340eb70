/*
 * Defines the object model that XmlSerializer maps to and from a design file's XML. Each class
 * stands for one element. Its public __-prefixed fields carry the XmlAttribute and XmlElement
 * mappings, and the matching properties are marked XmlIgnore so only the fields reach the XML.
 * Value properties write through to their field and, where one exists, raise the companion
 * __xxxSpecified flag, which XmlSerializer reads to decide whether the attribute is written.
 * Child-element properties create their child on first read, so merely reading one puts that
 * element into the output. Constructors preload defaults such as mapping version 17, and the two
 * ArrayList subclasses give typed access to repeated elements.
 */
namespace Mapforce2011Design {
    
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class namespaceCollection : System.Collections.ArrayList {
        
        /// <summary>
        /// Appends obj and returns the same reference, so a caller can add an item and keep
        /// configuring it in one expression. Null is accepted, since ArrayList allows null entries.
        /// </summary>
        public @namespace Add(@namespace obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        public @namespace Add() {
            return this.Add(new @namespace());
        }
        
        /// <summary>
        /// Inserts at index and shifts later items up. The index must lie between 0 and Count
        /// inclusive, or ArrayList throws ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, @namespace obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(@namespace obj) {
            base.Remove(((object)(obj)));
        }
        
        public new @namespace this[int index] {
            get {
                return ((@namespace)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// The same typed ArrayList wrapper as namespaceCollection, for component items, with the same
    /// Add, Insert, Remove and indexer behaviour.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class componentCollection : System.Collections.ArrayList {
        
        public component Add(component obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        /// <summary>
        /// Relies on component having a public parameterless constructor. The new item is appended
        /// and returned.
        /// </summary>
        public component Add() {
            return this.Add(new component());
        }
        
        public void Insert(int index, component obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(component obj) {
            base.Remove(((object)(obj)));
        }
        
        /// <summary>
        /// The getter cast throws InvalidCastException if something other than a component was
        /// stored through ArrayList's object-typed members.
        /// </summary>
        public new component this[int index] {
            get {
                return ((component)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Maps an empty &lt;wsdl&gt; element. With no members, it serializes with no attributes or
    /// children.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="wsdl", IsNullable=false)]
    public class wsdl {
    }
    
    /// <summary>
    /// Maps &lt;view&gt; with four short coordinate attributes. Each is paired with a Specified
    /// flag that XmlSerializer checks before writing it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="view", IsNullable=false)]
    public class view {
        /// <summary>
        /// Written as the XML attribute rby with XSD type short, so values must fit -32768..32767.
        /// The attribute appears only while __rbySpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="rby", DataType="short")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public short __rby;
        
        /// <summary>
        /// XmlSerializer pairs a public bool named after a member plus Specified with that member.
        /// False omits the attribute on write, and reading a document sets the flag true when the
        /// attribute is present. XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rbySpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="rbx", DataType="short")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public short __rbx;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rbxSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ltx", DataType="short")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public short __ltx;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ltxSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="lty", DataType="short")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public short __lty;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ltySpecified;

        /// <summary>
        /// Setting through this property marks rby as specified. Writing __rby directly does not,
        /// so the attribute keeps whatever the flag already was.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public short rby {
            get {
                return this.__rby;
            }
            set {
                this.__rby = value;
                this.__rbySpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public short rbx {
            get {
                return this.__rbx;
            }
            set {
                this.__rbx = value;
                this.__rbxSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public short ltx {
            get {
                return this.__ltx;
            }
            set {
                this.__ltx = value;
                this.__ltxSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public short lty {
            get {
                return this.__lty;
            }
            set {
                this.__lty = value;
                this.__ltySpecified = true;
            }
        }

        /// <summary>
        /// Flags rby and rbx as specified without giving them values, so a new view writes rby="0"
        /// and rbx="0". ltx and lty stay out until set through their properties.
        /// </summary>
        public view() {
            this.__rbySpecified = true;
            this.__rbxSpecified = true;
        }
    }
    
    /// <summary>
    /// Maps an empty &lt;vertices&gt; element, reached through graph.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="vertices", IsNullable=false)]
    public class vertices {
    }
    
    /// <summary>
    /// Maps &lt;structure&gt;, holding one children element and one graph element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="structure", IsNullable=false)]
    public class structure {
        /// <summary>
        /// Serialized as the child element &lt;children&gt; whenever non-null. IsNullable=false
        /// means a null field is left out instead of being written as xsi:nil.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(children), ElementName="children", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public children __children;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(graph), ElementName="graph", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public graph __graph;
        
        /// <summary>
        /// Creates the child on first read, so even a read-only access makes __children non-null
        /// and puts an empty &lt;children&gt; element into the next serialization. Assigning null
        /// removes it again.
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
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public graph graph {
            get {
                if ((this.__graph == null)) {
                    this.__graph = new graph();
                }
                return this.__graph;
            }
            set {
                this.__graph = value;
            }
        }
    }
    
    /// <summary>
    /// Maps &lt;root&gt;: a scrollposition attribute plus one header child and one entry child.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="root", IsNullable=false)]
    public class root {
        /// <summary>
        /// XSD byte is signed, so the value is held in an sbyte with range -128..127. The attribute
        /// is written only while __scrollpositionSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="scrollposition", DataType="byte")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public sbyte __scrollposition;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __scrollpositionSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(header), ElementName="header", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public header __header;
        
        /// <summary>
        /// Top of the entry tree. Each entry can hold one nested entry in turn.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(entry), ElementName="entry", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public entry __entry;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sbyte scrollposition {
            get {
                return this.__scrollposition;
            }
            set {
                this.__scrollposition = value;
                this.__scrollpositionSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public header header {
            get {
                if ((this.__header == null)) {
                    this.__header = new header();
                }
                return this.__header;
            }
            set {
                this.__header = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public entry entry {
            get {
                if ((this.__entry == null)) {
                    this.__entry = new entry();
                }
                return this.__entry;
            }
            set {
                this.__entry = value;
            }
        }

        /// <summary>
        /// Sets scrollposition through the property, so the flag is raised and a new root writes
        /// scrollposition="1".
        /// </summary>
        public root() {
            this.scrollposition = ((sbyte)1);
        }
    }
    
    /// <summary>
    /// Maps &lt;properties&gt; with two string attributes that have no Specified flags, so each is
    /// written whenever its value is non-null.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="properties", IsNullable=false)]
    public class properties {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="XSLTTargetEncoding", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __XSLTTargetEncoding;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="SelectedLanguage", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __SelectedLanguage;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string XSLTTargetEncoding {
            get {
                return this.__XSLTTargetEncoding;
            }
            set {
                this.__XSLTTargetEncoding = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string SelectedLanguage {
            get {
                return this.__SelectedLanguage;
            }
            set {
                this.__SelectedLanguage = value;
            }
        }

        /// <summary>
        /// Preloads XSLTTargetEncoding as UTF-8 and SelectedLanguage as xslt. A document that
        /// carries these attributes overwrites them on deserialization, and one without them keeps
        /// the defaults.
        /// </summary>
        public properties() {
            this.XSLTTargetEncoding = "UTF-8";
            this.SelectedLanguage = "xslt";
        }
    }
    
    /// <summary>
    /// Maps &lt;namespaces&gt; and wraps a namespaceCollection with list-style members, so callers
    /// can add, index, count and enumerate the &lt;namespace&gt; children without touching the
    /// collection directly.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="namespaces", IsNullable=false)]
    public class namespaces {
        /// <summary>
        /// XmlElement on a collection field makes each item a direct &lt;namespace&gt; child of
        /// &lt;namespaces&gt;, with no extra wrapper element. An empty or null collection writes no
        /// children.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(@namespace), ElementName="namespace", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public namespaceCollection __namespaceCollection;
        
        /// <summary>
        /// DispId -4 marks this as the COM enumerator. It also lets a C# foreach walk the items,
        /// since foreach only needs a public GetEnumerator. Going through the namespaceCollection
        /// property creates the store if none exists yet.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.namespaceCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Delegates to the typed Add and returns obj, allowing chained setup.
        /// </summary>
        public @namespace Add(@namespace obj) {
            return this.namespaceCollection.Add(obj);
        }
        
        /// <summary>
        /// Read-only here; replacing an item goes through namespaceCollection's own setter.
        /// Out-of-range indexes throw ArgumentOutOfRangeException.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public @namespace this[int index] {
            get {
                return this.namespaceCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int Count {
            get {
                return this.namespaceCollection.Count;
            }
        }
        
        public void Clear() {
            this.namespaceCollection.Clear();
        }
        
        /// <summary>
        /// Fetches the item at index first, which throws for an index outside 0..Count-1. It then
        /// removes the item by value, which drops the first slot holding that same reference, and
        /// returns the removed item.
        /// </summary>
        public @namespace Remove(int index) {
            @namespace res = this.namespaceCollection[index];
            this.namespaceCollection.Remove(res);
            return res;
        }
        
        /// <summary>
        /// Casting to ArrayList reaches the object-typed Remove, so any object can be passed. One
        /// that is not in the list, or is of another type, is ignored.
        /// </summary>
        public void Remove(object obj) {
            ((System.Collections.ArrayList)(this.namespaceCollection)).Remove(obj);
        }
        
        /// <summary>
        /// Uses the same lazy creation as the other child properties. Setting null drops every
        /// &lt;namespace&gt; child from the output, and the next read starts an empty collection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public namespaceCollection namespaceCollection {
            get {
                if ((this.__namespaceCollection == null)) {
                    this.__namespaceCollection = new namespaceCollection();
                }
                return this.__namespaceCollection;
            }
            set {
                this.__namespaceCollection = value;
            }
        }
    }
    
    /// <summary>
    /// Maps a single &lt;namespace&gt; element with one optional uid attribute.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="namespace", IsNullable=false)]
    public class @namespace {
        /// <summary>
        /// No DataType is given, so XmlSerializer uses the sbyte default (XSD byte, -128..127). The
        /// attribute is written only while __uidSpecified is true, which the uid setter raises.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="uid")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public sbyte __uid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __uidSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sbyte uid {
            get {
                return this.__uid;
            }
            set {
                this.__uid = value;
                this.__uidSpecified = true;
            }
        }
    }
    
    /// <summary>
    /// Maps &lt;mapping&gt;: a version attribute and one component child.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="mapping", IsNullable=false)]
    public class mapping {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="version", DataType="byte")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public sbyte __version;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __versionSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(component), ElementName="component", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public component __component;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sbyte version {
            get {
                return this.__version;
            }
            set {
                this.__version = value;
                this.__versionSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public component component {
            get {
                if ((this.__component == null)) {
                    this.__component = new component();
                }
                return this.__component;
            }
            set {
                this.__component = value;
            }
        }

        /// <summary>
        /// A new mapping writes version="17", because the property setter also raises
        /// __versionSpecified.
        /// </summary>
        public mapping() {
            this.version = ((sbyte)17);
        }
    }
    
    /// <summary>
    /// Maps &lt;header&gt;, holding the namespaces list element, which is created on first read of
    /// the namespaces property.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="header", IsNullable=false)]
    public class header {
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(namespaces), ElementName="namespaces", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public namespaces __namespaces;
        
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
    }
    
    /// <summary>
    /// Maps &lt;graph&gt;: a directed attribute and one vertices child.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="graph", IsNullable=false)]
    public class graph {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="directed", DataType="byte")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public sbyte __directed;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __directedSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(vertices), ElementName="vertices", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public vertices __vertices;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sbyte directed {
            get {
                return this.__directed;
            }
            set {
                this.__directed = value;
                this.__directedSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public vertices vertices {
            get {
                if ((this.__vertices == null)) {
                    this.__vertices = new vertices();
                }
                return this.__vertices;
            }
            set {
                this.__vertices = value;
            }
        }

        /// <summary>
        /// Starts with directed=1 and its flag raised, so the attribute is written unless the flag
        /// is cleared.
        /// </summary>
        public graph() {
            this.directed = ((sbyte)1);
        }
    }
    
    /// <summary>
    /// Maps &lt;entry&gt;, which nests recursively. Each entry may hold one child &lt;entry&gt;,
    /// forming a chain downward from root.entry.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="entry", IsNullable=false)]
    public class entry {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ns", DataType="byte")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public sbyte __ns;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __nsSpecified;
        
        /// <summary>
        /// A plain string attribute. Its Specified flag decides whether it is considered for
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="name")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __name;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __nameSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="expanded", DataType="byte")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public sbyte __expanded;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __expandedSpecified;
        
        /// <summary>
        /// Has no Specified flag, so it is written whenever non-null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="casttotargettypemode", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __casttotargettypemode;
        
        /// <summary>
        /// The recursive child field. It stays null in a new entry, which keeps construction from
        /// recursing without end.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Type=typeof(entry), ElementName="entry", IsNullable=false)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public entry __entry;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sbyte ns {
            get {
                return this.__ns;
            }
            set {
                this.__ns = value;
                this.__nsSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string name {
            get {
                return this.__name;
            }
            set {
                this.__name = value;
                this.__nameSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public sbyte expanded {
            get {
                return this.__expanded;
            }
            set {
                this.__expanded = value;
                this.__expandedSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string casttotargettypemode {
            get {
                return this.__casttotargettypemode;
            }
            set {
                this.__casttotargettypemode = value;
            }
        }

        /// <summary>
        /// Named _entry because a C# member cannot share its enclosing type's name. The getter
        /// creates a child on first read, so each read of _entry on a fresh node adds one level to
        /// the tree that will be serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public entry _entry {
            get {
                if ((this.__entry == null)) {
                    this.__entry = new entry();
                }
                return this.__entry;
            }
            set {
                this.__entry = value;
            }
        }

        /// <summary>
        /// Defaults: ns=1 and expanded=1, both set through their setters so their flags are raised,
        /// and casttotargettypemode is cast-in-subtree.
        /// </summary>
        public entry() {
            this.ns = ((sbyte)1);
            // Raises the name flag directly while name itself stays null until assigned.
            this.__nameSpecified = true;
            this.expanded = ((sbyte)1);
            this.casttotargettypemode = "cast-in-subtree";
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute(ElementName="document", IsNullable=false)]
    public class document {
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="schema", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __schema;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="outputinstance", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __outputinstance;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="inputinstance", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __inputinstance;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="instanceroot", DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __instanceroot;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string schema {
            get {
                return this.__schema;
            }
            set {
                this.__schema = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string outputinstance {
            get {
                return this.__outputinstance;
            }
            set {
                this.__outputinstance = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string inputinstance {
            get {
                return this.__inputinstance;
            }
            set {
                this.__inputinstance = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string instanceroot {
            get {
                return this.__instanceroot;
            }
            set {
                this.__instanceroot = value;
            }
        }

        /// <summary>
        /// schema, outputinstance and instanceroot start as empty strings, while inputinstance is
        /// left null until set.
        /// </summary>
        public document() {
            this.schema = string.Empty;
            this.outputinstance = string.Empty;
            this.instanceroot = string.Empty;
        }
    }
}
