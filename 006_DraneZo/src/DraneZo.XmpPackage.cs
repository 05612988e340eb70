/*
 * Represents an XMP packet as a collection of fields that can be filled from, and written back to,
 * an x:xmpmeta/rdf:RDF XML tree. WriteNode parses an incoming tree: it records the RDF prefix and
 * URI, registers xmlns declarations in staticNamespaces, turns each Description's attributes and
 * child elements into fields, and loads any pdfaExtension:schemas block into _addedNamespaces.
 * ReadNode rebuilds the tree with one rdf:Description per static mapping holding that prefix's
 * fields. It then adds the extension schema block and one values element per extension schema
 * whose prefix is not static. Resolve, Lookup and the extension-object methods all read the same
 * two namespace dictionaries.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DraneZo;

/// <summary>
/// Fields are unique by qualified name, because CanAdd refuses a child whose Name matches a field
/// already held.
/// </summary>
internal sealed class XmpPacketWrapper : ItemCollection10, IElementMap, IItemList4, IEnumerable<IXmpMetadataField>, IEnumerable, INamespaceResolver2, IXmpMetadataField, IXmlNodeStore {
    private IXmpValue _resolver;
    private XmlNamespaceManager _nsManager;
    /// <summary>
    /// Holds the RDF namespace URI used for every RDF element built here; WriteNode replaces it
    /// with the URI bound to the parsed node's prefix.
    /// </summary>
    private string _name = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
    /// <summary>
    /// Prefix-to-URI mappings registered through AddMapping; ReadNode emits one Description per
    /// entry, in this dictionary's enumeration order.
    /// </summary>
    private readonly DefaultValueDictionary<string, string> staticNamespaces = new DefaultValueDictionary<string, string>();
    /// <summary>
    /// Extension schemas keyed by prefix. Entries may be null, so readers check the value.
    /// WriteNode replaces the whole dictionary when it meets a pdfaExtension:schemas element.
    /// </summary>
    private DefaultValueDictionary<string, XmpPdfAExtensionSchema> _addedNamespaces = new DefaultValueDictionary<string, XmpPdfAExtensionSchema>();

    /// <summary>
    /// Prefix used for RDF elements and attributes; WriteNode replaces it with the prefix of the
    /// parsed RDF node.
    /// </summary>
    private string _nsPrefix = "rdf";

    public XmpPacketWrapper(XmlNode node)
        : base(node, null, true) {

    }
    public XmpPacketWrapper()
        : base(null, true) {

    }


    #region XmpEntity Members
    /// <summary>
    /// Builds a flat packet. Every static mapping is declared on rdf:RDF, and every field, whatever
    /// its prefix, goes into a single rdf:Description with an empty rdf:about. Unlike ReadNode, no
    /// extension schema block is written.
    /// </summary>
    public XmlNode BuildPacket() {
        XmlElement packet, xmpMeta;
        XmlElement result = XmpNode.GetDocument().CreateElement("x", "xmpmeta", "adobe:ns:meta/");

        xmpMeta = XmpNode.GetDocument().CreateElement(GetPrefix(), "RDF", GetNamespaceUri());
        result.AppendChild(xmpMeta);
        #region declare namespaces were predefined
        XmlAttribute attr;
        foreach (var item in staticNamespaces) {
            attr = XmpNode.GetDocument().CreateAttribute("xmlns:" + item.Key);
            attr.Value = item.Value.ToString();
            xmpMeta.Attributes.Append(attr);
        }
        #endregion
        packet = XmpNode.GetDocument().CreateElement(GetPrefix(), "Description", GetNamespaceUri());
        XmlAttribute attr1 = XmpNode.GetDocument().CreateAttribute(GetPrefix(), "about", GetNamespaceUri());
        attr1.Value = string.Empty;
        packet.Attributes.Append(attr1);
        xmpMeta.AppendChild(packet);
        #region append xml tree of added fields
        foreach (IXmpMetadataField field in this) {
            packet.AppendChild(field.ReadNode());
        }
        #endregion
        return result;
    }
    /// <summary>
    /// Gets the fields of the package whose prefix equals the given one.
    /// </summary>
    /// <param name="prefix">Prefix of scheme.</param>
    /// <returns>List of matching fields.</returns>
    private List<IXmpMetadataField> removeOthers(string prefix) {
        var res = new List<IXmpMetadataField>();
        foreach (IXmpMetadataField field in this) {
            if (field.Field().Prefix.ToString() == prefix)
                res.Add(field);
        }
        return res;
    }
    /// <summary>
    /// Example: with mappings dc and xmp, fields dc:title and xmp:CreateDate end up in two separate
    /// Description elements, each declaring only its own xmlns.
    /// </summary>
    public override XmlNode ReadNode() {
        XmlElement packet, xmpMeta;
        XmlElement result = XmpNode.GetDocument().CreateElement("x", "xmpmeta", "adobe:ns:meta/");
        XmlAttribute attr2 = XmpNode.GetDocument().CreateAttribute("x", "x", "adobe:ns:meta/");
        attr2.Value = "adobe:ns:meta/";
        xmpMeta = XmpNode.GetDocument().CreateElement(GetPrefix(), "RDF", GetNamespaceUri());
        result.AppendChild(xmpMeta);
        // Counts the elements appended to rdf:RDF; if it is still 0 after both passes, the
        // fallback Description at the end is written.
        int index = 0;
        packet = null;
        List<KeyValuePair<string, string>> keylst = new List<KeyValuePair<string, string>>();
        keylst.AddRange(this.staticNamespaces);
        foreach (KeyValuePair<string, string> pref in keylst) {
            // The pdfaid mapping is also declared on the RDF element.
            if (pref.Key == "pdfaid") {
                xmpMeta.SetAttribute("xmlns:" + pref.Key, pref.Value);
            }
            // A fresh Description is created for every mapping, so fields of different prefixes
            // never share one.
            packet = XmpNode.GetDocument().CreateElement(GetPrefix(), "Description", GetNamespaceUri());
            XmlAttribute att2 = XmpNode.GetDocument().CreateAttribute(GetPrefix(), "about", GetNamespaceUri());
            att2.Value = string.Empty;
            packet.Attributes.Append(att2);
            packet.SetAttribute("xmlns:" + pref.Key, pref.Value);
            // Fields are matched by exact prefix, so fields whose prefix has no static mapping are
            // not written in this loop.
            foreach (IXmpMetadataField field in this) {
                if (field.Field().Prefix.ToString() == pref.Key.ToString()) {
                    if (field.Field().LocalName == "History" && field.Field().Prefix == "stEvt" && field is XmpTextField)
                        ((XmpTextField)field).SetSuppressed(true);
                    packet.AppendChild(field.ReadNode());
                }
            }
            xmpMeta.AppendChild(packet);
            index++;
        }
        // The extension block is written whenever any key is registered; a key whose schema is
        // null still triggers the block but adds no XML.
        if (_addedNamespaces.Count > 0) {
            XmlElement schemas = XmpPdfAExtensionSchema.hmzw(XmpNode.GetDocument());
            // This overload takes a qualified name plus a URI, producing pdfaExtension:schemas in
            // the PDF/A extension namespace.
            XmlElement schema = XmpNode.GetDocument().CreateElement("pdfaExtension:schemas", "http://www.aiim.org/pdfa/ns/extension/");
            // Built the same way as the Description elements above.
            XmlElement desc = XmpNode.GetDocument().CreateElement(GetPrefix(), "Description", GetNamespaceUri());

            // Every non-null schema appends its schema description to the one Description wrapped
            // by pdfaExtension:schemas.
            foreach (var pref in _addedNamespaces) {
                var scheme = pref.Value;
                if (scheme != null)
                    desc.AppendChild(scheme.GetSchemaXml(XmpNode.GetDocument()));
            }

            schema.AppendChild(desc);
            schemas.AppendChild(schema);

            xmpMeta.AppendChild(schemas);
            index++;
            // Second pass writes values only for extension schemas whose prefix is not also a
            // static mapping; static prefixes were already written as ordinary Description
            // elements, so they are not emitted twice.
            foreach (var pref in _addedNamespaces) {
                var scheme = pref.Value;
                if (scheme != null && !this.staticNamespaces.ContainsKey(scheme.Description.Prefix)) {
                    var xmlDescription = XmpPdfAExtensionSchema.hmzv(XmpNode.GetDocument());
                    // Copies the value of each field with this schema's prefix into the schema
                    // property of the same local name; fields without such a property are ignored.
                    var propertyEnumerable = removeOthers(pref.Key);
                    foreach (var property in propertyEnumerable) {
                        var schemeProperty = scheme.GetProperty(property.Field().LocalName);
                        if (schemeProperty != null)
                            schemeProperty.Value = property.Field().Value.ToString();
                    }
                    // xmlDescription, the element returned by hmzv, is passed to GetValuesXml and
                    // then appended to rdf:RDF.
                    scheme.GetValuesXml(XmpNode.GetDocument(), xmlDescription);
                    xmpMeta.AppendChild(xmlDescription);
                    index++;
                }
            }
        }

        // Fallback when there is no mapping and no extension schema: a single Description holding
        // only fields with an empty prefix, so rdf:RDF always gets at least one child.
        if (index == 0) {
            packet = XmpNode.GetDocument().CreateElement(GetPrefix(), "Description", GetNamespaceUri());
            XmlAttribute att2 = XmpNode.GetDocument().CreateAttribute(GetPrefix(), "about", GetNamespaceUri());
            att2.Value = string.Empty;
            packet.Attributes.Append(att2);

            foreach (IXmpMetadataField field in this) {
                if (field.Field().Prefix.ToString() == string.Empty) {
                    packet.AppendChild(field.ReadNode());
                }
            }
            xmpMeta.AppendChild(packet);
        }
        return result;
    }

    /// <summary>
    /// Accepts either rdf:RDF or x:xmpmeta wrapping it, and throws ArgumentException otherwise.
    /// Fields already held are kept, and an attribute-derived field is added only when no field of
    /// that qualified name exists.
    /// </summary>
    public override void WriteNode(XmlNode xmlnode) {

        if (!isCorrectXmp(xmlnode))
            throw new ArgumentException("Illegally Xmp Schema");
        // The first child of xmpmeta is the RDF element, as isCorrectXmp has already confirmed.
        if (xmlnode.LocalName == "xmpmeta")
            xmlnode = xmlnode.FirstChild;

        _nsPrefix = xmlnode.Prefix;
        // Must come after _nsPrefix is set, since GetPrefix reads it.
        _name = xmlnode.GetNamespaceOfPrefix(GetPrefix());

        // xmlns declarations on rdf:RDF become static mappings; AddMapping ignores prefixes it
        // already has.
        foreach (XmlAttribute item in xmlnode.Attributes) {
            if (item.Prefix != "xmlns")
                continue;
            this.AddMapping(item.LocalName, item.Value);
        }
        // Each child of RDF is handled as a Description. Its attributes are read first (xmlns
        // declarations and shorthand properties), then its child elements.
        foreach (XmlNode schemaNode in xmlnode.ChildNodes) {
            if (schemaNode.Attributes != null)
                foreach (XmlAttribute attr in schemaNode.Attributes) {
                    if (attr.Prefix == "xmlns") {
                        // Prefixes already registered as extension schemas, or for which hmzo
                        // returns true, are not added as static mappings.
                        if (!_addedNamespaces.ContainsKey(attr.LocalName) && !XmpPdfAExtensionSchema.hmzo(attr.LocalName)) {
                            this.AddMapping(attr.LocalName, attr.Value);
                        }
                    } else if (attr.LocalName != "about") {
                        string pref = attr.Prefix;
                        if (attr.Prefix == string.Empty)
                            pref = schemaNode.Prefix;
                        // Example: attribute xmp:CreatorTool gives the key "xmp:CreatorTool"; if a
                        // field of that name exists, the attribute is skipped.
                        if (this[pref + ":" + attr.LocalName] == null) {
                            var newField = XmpNode.CreateFieldFromField(new XmpField(pref, attr.LocalName, schemaNode.GetNamespaceOfPrefix(pref), (XmpValue)attr.Value), this);
                            if (newField != null)
                                this.Add(newField);
                        }
                    }

                }
            foreach (XmlNode node1 in schemaNode.ChildNodes) {
                // Replaces _addedNamespaces wholesale with what hmzp returns. Sibling elements met
                // before it are routed using the dictionary as it stood then.
                if (node1.Name == "pdfaExtension:schemas") {
                    _addedNamespaces = XmpPdfAExtensionSchema.hmzp(node1);
                }
                else if (_addedNamespaces.Count > 0 && _addedNamespaces.ContainsKey(node1.Prefix) && !staticNamespaces.ContainsKey(node1.Prefix)) {
                    var schema = _addedNamespaces[node1.Prefix];
                    if (schema != null)
                        XmpPdfAExtensionSchema.hmzq(node1, schema);
                } else {
                    // All remaining elements go through CreateFieldFromNode; a null result is
                    // dropped.
                    var obj = XmpNode.CreateFieldFromNode(node1, this);
                    if (obj != null)
                        this.Add(obj);
                }

            }
        }

    }
    /// <summary>
    /// Only the very first child of xmpmeta is checked, so a whitespace or comment node before
    /// rdf:RDF makes that form return false.
    /// </summary>
    public override bool isCorrectXmp(XmlNode node) {
        if (node == null || node.NodeType != XmlNodeType.Element)
            return false;
        if (node.LocalName == "RDF" && node.GetNamespaceOfPrefix(node.Prefix) == GetNamespaceUri())
            return true;
        if (node.LocalName == "xmpmeta" && node.GetNamespaceOfPrefix(node.Prefix) == "adobe:ns:meta/" && node.HasChildNodes && node.FirstChild.LocalName == "RDF" && node.FirstChild.GetNamespaceOfPrefix(node.FirstChild.Prefix) == GetNamespaceUri())
            return true;
        return false;
    }
    public override XmpFieldType FieldType() {
        return XmpFieldType.Packet;
    }
    #region Namespace Management
    /// <summary>
    /// Adds new namespace to this XMP package.
    /// </summary>
    /// <param name="namespacePrefix">Prefix of new namespace.</param>
    /// <param name="namespaceURI">URI of new namespace.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="namespaceURI"/>==null
    /// || <paramref name="namespaceURI"/> = string.Empty
    /// || <paramref name="namespacePrefix"/>==null 
    /// || <paramref name="namespacePrefix"/> = string.Empty
    /// </exception>
    /// <exception cref="System.ArgumentException">No element can be created with <paramref name="namespacePrefix"/> and <paramref name="namespaceURI"/></exception>
    public void AddMapping(string namespacePrefix, string namespaceURI) {
        // Validation and both insertions happen inside the lock on GetSyncRoot().
        lock (GetSyncRoot()) {
            if (namespaceURI == null || namespaceURI == string.Empty)
                throw new ArgumentNullException("namespaceUri");
            if (namespacePrefix == null || namespacePrefix == string.Empty)
                throw new ArgumentNullException("namespacePrefix");
            // A prefix that is already mapped is ignored even if the URI differs, so the first
            // mapping wins.
            if (staticNamespaces.ContainsKey(namespacePrefix))
                return;
            try {
                // Creates a throwaway element only to test whether XmlDocument accepts the prefix
                // and URI; on any exception nothing is registered.
                XmpNode.GetDocument().CreateElement(namespacePrefix, "_", namespaceURI);
            } catch (Exception) {
                throw new ArgumentException("Xml string must be escaped");
            }

            staticNamespaces.Add(namespacePrefix, namespaceURI);
            // Keeps the shared XmlNamespaceManager in step with staticNamespaces.
            GetManager().AddNamespace(namespacePrefix, namespaceURI);
        }
    }
    /// <summary>
    /// Registers a new extension schema under namespacePrefix and ignores a prefix already present;
    /// unlike AddMapping it takes no lock and checks no arguments.
    /// </summary>
    public void AddMappingWithScope(string namespacePrefix, string namespaceURI, string schemaNamespace) {
        if (_addedNamespaces.ContainsKey(namespacePrefix))
            return;
        XmpPdfAExtensionSchema scheme = new XmpPdfAExtensionSchema(new XmpPdfAExtensionSchemaDescription(namespacePrefix, namespaceURI, schemaNamespace));
        _addedNamespaces.Add(namespacePrefix, scheme);
    }

    /// <summary>
    /// Gets URI of namespace from its prefix.
    /// </summary>
    /// <param name="key">prefix of namespace</param>
    /// <returns></returns>
    public string Resolve(string key) {
        return Resolve(key, false);
    }
    /// <summary>
    /// Static mappings win. Extension schemas are consulted only when staticOnly is false and the
    /// entry is non-null. Returns null when neither holds the prefix.
    /// </summary>
    internal string Resolve(string key, bool staticOnly) {
        if (staticNamespaces.ContainsKey(key))
            return this.staticNamespaces[key];
        if (!staticOnly && _addedNamespaces.ContainsKey(key) && _addedNamespaces[key] != null) {
            return _addedNamespaces[key].Description.NamespaceURI;
        }
        return null;
    }
    /// <summary>
    /// Gets prefix of namespace from its URI.
    /// </summary>
    /// <param name="namespaceUri">URI of namespace.</param>
    /// <returns></returns>
    public string Lookup(string namespaceUri) {
        // Static mappings are searched first, so a URI present in both dictionaries yields the
        // static prefix.
        foreach (var pair in staticNamespaces) {
            if (pair.Value == namespaceUri) {
                return pair.Key;
            }
        }
        foreach (XmpPdfAExtensionSchema scheme in _addedNamespaces.Values) {
            if (scheme.Description.NamespaceURI == namespaceUri) {
                return scheme.Description.Prefix;
            }
        }
        return null;
    }

    XmlNamespaceManager provideNsManager() {
        return new XmlNamespaceManager(XmpNode.GetDocument().NameTable);
    }
    /// <summary>
    /// Creates the manager once, on the shared document's NameTable, and reuses it afterwards.
    /// </summary>
    public XmlNamespaceManager GetManager() {
        if (_nsManager == null)
            _nsManager = provideNsManager();
        return _nsManager;
    }
    #endregion
    #endregion
    #region TypeSetting
    /// <summary>
    /// Built once and cached: three XmpFieldResolver instances, wrapping XmpTextField, ArrayField
    /// and XmpRuleList, are linked through SetNext.
    /// </summary>
    public IXmpValue GetDocument2() {
        if (_resolver == null)
            _resolver = new XmpFieldResolver(new XmpTextField(this)).SetNext(new XmpFieldResolver(new ArrayField(this)).SetNext(new XmpFieldResolver(new XmpRuleList(this))));
        return _resolver;
    }
    #endregion
    #region XmpField Members
    /// <summary>
    /// Gets prefix of the data namespace of the package.
    /// </summary>
    public string GetPrefix() {
        return _nsPrefix;
    }
    /// <summary>
    /// Gets URI of the data namespace of the package.
    /// </summary>
    public string GetNamespaceUri() {
        return this._name;
    }
    /// <summary>
    /// These getters all format the same pattern with the current RDF prefix and a fixed RDF term,
    /// so they follow any prefix change made by WriteNode.
    /// </summary>
    public string GetLocalName() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "Bag");
        return namespaceFound;

    }
    public string GetQualifiedName() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "Seq");
        return namespaceFound;
    }
    public string GetBaseUri() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "Alt");
        return namespaceFound;
    }
    public string GetListItemName() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "li");
        return namespaceFound;
    }
    public string GetValue() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "Value");
        return namespaceFound;
    }
    public string GetTitle() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "Description");
        return namespaceFound;

    }
    public string GetResourceName() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "resource");
        return namespaceFound;
    }
    public string GetEncoding() {
        string namespaceFound = string.Format(StringDecoder2.GetString(1580289442), GetPrefix(), "parseType");
        return namespaceFound;
    }

    #endregion
    #region Field
    /// <summary>
    /// Rebuilds the composite value on every call. Under the lock, each child's Name and Value are
    /// gathered into an XmpValue, stored with SetField, and the stored field is returned.
    /// </summary>
    public override XmpField Field() {
        lock (GetSyncRoot()) {
            KeyValuePair<string, XmpValue>[] outvalues = new KeyValuePair<string, XmpValue>[Count()];
            int i = 0;
            foreach (IXmpMetadataField field in this) {
                var cloneField = field.Field();
                outvalues[i++] = new KeyValuePair<string, XmpValue>(cloneField.Name, cloneField.Value);
            }

            SetField(new XmpField(base.Field(), new XmpValue(outvalues)));
            return base.Field();
        }
    }
    #endregion
    #region XmpContainer Members

    /// <summary>
    /// Linear search by qualified name, returning the first match or null.
    /// </summary>
    public IXmpMetadataField this[string fieldName] {
        get {
            foreach (IXmpMetadataField field in this)
                if (field.Field().Name == fieldName)
                    return field;
            return null;
        }
    }
    protected override bool CanAdd(IXmpMetadataField child) {
        if (base.CanAdd(child))
            if (this[child.Field().Name] == null)
                return true;
        return false;
    }
    #endregion
    #region PDFA Extension
    /// <summary>
    /// Returns the dictionary object itself. WriteNode can replace _addedNamespaces, so a reference
    /// kept from an earlier call may not be the one in use.
    /// </summary>
    internal IDictionary<string, XmpPdfAExtensionSchema> GetExtensionSchemas() {
        return _addedNamespaces;
    }
    /// <summary>
    /// Throws PdfException for an unknown schema key and for an object already present; a null
    /// schema entry makes the call do nothing.
    /// </summary>
    internal void AddExtensionObject(string schemaNamespace, XmpPdfAExtensionObject obj) {
        if (!_addedNamespaces.ContainsKey(schemaNamespace))
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581139532));
        var schema = _addedNamespaces[schemaNamespace];
        if (schema != null) {
            if (schema.Contains(obj))
                throw new DraneZo.PdfException(StringDecoder2.GetString(1581139537));
            schema.Add(obj);
        }
    }
    internal bool ContainsExtensionObject(string schemaNamespace, XmpPdfAExtensionObject obj) {
        if (!_addedNamespaces.ContainsKey(schemaNamespace))
            return false;
        var schema = _addedNamespaces[schemaNamespace];
        return schema != null && schema.Contains(obj);
    }
    /// <summary>
    /// Removing an absent object does nothing, but an unknown schema key still throws.
    /// </summary>
    internal void RemoveExtensionObject(string schemaNamespace, XmpPdfAExtensionObject obj) {
        if (!_addedNamespaces.ContainsKey(schemaNamespace))
            throw new DraneZo.PdfException(StringDecoder2.GetString(1581139532));
        var schema = _addedNamespaces[schemaNamespace];
        if (schema != null) {
            if (schema.Contains(obj)) {
                schema.Remove(obj);
            }
        }
    }
    /// <summary>
    /// Clears only extension schemas; static mappings and fields stay.
    /// </summary>
    internal void ClearExtensionSchemas() {
        _addedNamespaces.Clear();
    }

    #endregion
}
