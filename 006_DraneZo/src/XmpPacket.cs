/*
 * Holds the fields of an XMP packet as a collection of IXmpField items and converts between them
 * and an x:xmpmeta/RDF XML tree. AppendNode reads an incoming tree: it records the RDF prefix and
 * namespace, collects xmlns declarations into xmlnsCollection, turns the attributes and child
 * elements of each Description into fields, and routes PDF/A extension schema blocks into
 * extensionSchemaCollection. GetNode works the other way: it emits one Description per registered
 * namespace, then an extension schema block, then value descriptions for extension schemas that
 * have no plain xmlns entry. Both maps are shared by the namespace lookups, the extension-schema
 * editing methods and both serializers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DraneZo;

/// <summary>
/// IsValidItem refuses a field whose Name is already present, so names are kept unique within the
/// packet.
/// </summary>
internal sealed class XmpPacket : ItemCollection12, IXmpContainer, IItemList2, IEnumerable<IXmpField>, IEnumerable, INamespaceResolver, IXmpField, IXmlNodeHolder
{
    /// <summary>
    /// Built on the first call to GetNodeType and then reused.
    /// </summary>
    private IXmpValue validatorChain;
    /// <summary>
    /// Created lazily over the shared document's NameTable. AddXmlnsCollectionItem adds every
    /// prefix it accepts, so this manager mirrors xmlnsCollection.
    /// </summary>
    private XmlNamespaceManager namespaceManager;
    /// <summary>
    /// Returned by GetNamespaceUri. AppendNode overwrites it with the namespace bound to the
    /// incoming RDF element's prefix.
    /// </summary>
    private string xmlnsRdf = StringTable5.Lookup(-844225082);
    /// <summary>
    /// Maps each prefix to its namespace URI for plain declarations. Keys are unique, and the first
    /// value registered for a key is the one kept.
    /// </summary>
    private readonly ResourceMap<string, string> xmlnsCollection = new ResourceMap<string, string>();
    /// <summary>
    /// Maps each prefix to its extension schema. Values may be null, and every reader skips null
    /// values. AppendNode replaces the whole map when it meets an extension block.
    /// </summary>
    private ResourceMap<string, XmpPdfAExtensionSchema> extensionSchemaCollection = new ResourceMap<string, XmpPdfAExtensionSchema>();
    /// <summary>
    /// Prefix used for the RDF and Description elements. AppendNode replaces it with the prefix of
    /// the incoming RDF element.
    /// </summary>
    private string xmlnsX = StringTable5.Lookup(-844225232);

    public XmpPacket(XmlNode node)
        : base(node, null, true)
    {
    }
    public XmpPacket() : base(null, true) { }

    #region overrides

    /// <summary>
    /// A flatter form than GetNode: one Description holds every field, and all xmlns declarations
    /// sit on the RDF element. Extension schemas are not written. Each call builds new, unattached
    /// elements from the shared document.
    /// </summary>
    public XmlNode ToXml()
    {
        var packet = XmpNodeBase.GetDocument().CreateElement(@"x", @"xmpmeta", @"adobe:ns:meta/");
        var rdf = XmpNodeBase.GetDocument().CreateElement(GetPrefix(), @"RDF", GetNamespaceUri());
        packet.AppendChild(rdf);
        foreach (var item in xmlnsCollection)
        {
            var attr = XmpNodeBase.GetDocument().CreateAttribute(@"xmlns:" + item.Key);
            attr.Value = item.Value.ToString();
            rdf.Attributes.Append(attr);
        }
        var desc = XmpNodeBase.GetDocument().CreateElement(GetPrefix(), @"Description", GetNamespaceUri());
        XmlAttribute attrAbout = XmpNodeBase.GetDocument().CreateAttribute(GetPrefix(), @"about", GetNamespaceUri());
        // An empty about value makes the description apply to the resource that contains the
        // packet.
        attrAbout.Value = string.Empty;
        desc.Attributes.Append(attrAbout);
        rdf.AppendChild(desc);
        foreach (IXmpField field in this)
        {
            desc.AppendChild(field.GetNode());
        }
        return packet;
    }

    /// <summary>
    /// Returns the fields whose prefix equals the argument, in collection order. The list is empty
    /// when nothing matches.
    /// </summary>
    private List<IXmpField> GetChildren(string prefix)
    {
        IXmpField xmpField = null;
        List<IXmpField> fields = new List<IXmpField>();
        foreach (IXmpField item in this)
        {
            if (item.GetField().Prefix.ToString() == prefix)
            {
                xmpField = item;
                fields.Add(xmpField);
            }
        }
        return fields;
    }

    /// <summary>
    /// Emits one Description for each plain namespace, holding the fields with that prefix. Fields
    /// whose prefix has no xmlns entry are not written by this loop.
    /// </summary>
    public override XmlNode GetNode()
    {
        var packet = XmpNodeBase.GetDocument().CreateElement(@"x", @"xmpmeta", @"adobe:ns:meta/");
        var rdf = XmpNodeBase.GetDocument().CreateElement(GetPrefix(), @"RDF", GetNamespaceUri());
        packet.AppendChild(rdf);
        int schemaCount = 0;
        XmlElement schema = null;
        List<KeyValuePair<string, string>> xmlnsCollectionlist = new List<KeyValuePair<string, string>>();
        // The loop runs over a snapshot, so entries added to xmlnsCollection while fields render
        // are not visited in this pass.
        xmlnsCollectionlist.AddRange(xmlnsCollection);
        foreach (var item in xmlnsCollectionlist)
        {
            // The entry with this key gets no Description. Its URI is set as an attribute on the
            // RDF element instead.
            if (item.Key == StringTable5.Lookup(-844225232))
            {
                rdf.SetAttribute(StringTable5.Lookup(-844225853), item.Value);
                continue;
            }
            schema = XmpNodeBase.GetDocument().CreateElement(GetPrefix(), @"Description", GetNamespaceUri());
            XmlAttribute attrAbout = XmpNodeBase.GetDocument().CreateAttribute(GetPrefix(), @"about", GetNamespaceUri());
            attrAbout.Value = string.Empty;
            schema.Attributes.Append(attrAbout);
            schema.SetAttribute("xmlns:" + item.Key, item.Value);
            // Scans every field for each namespace, so the cost is namespaces × fields.
            foreach (IXmpField field in this)
            {
                if (field.GetField().Prefix.ToString() == item.Key.ToString())
                {
                    // A PdfaIdentification field with this name and prefix has ahri(true) called
                    // on it before its node is generated.
                    if (field.GetField().LocalName == "xmpNote" && field.GetField().Prefix == "xmp" && field is PdfaIdentification)
                    {
                        ((PdfaIdentification)field).ahri(true);
                    }
                    schema.AppendChild(field.GetNode());
                }
            }
            rdf.AppendChild(schema);
            // Counts the blocks written. The check further down uses it to decide whether a
            // fallback Description is needed.
            schemaCount++;
        }
        // The extension block appears only when at least one extension schema is registered.
        if (extensionSchemaCollection.Count > 0)
        {
            var xmpExtension = XmpPdfAExtensionSchema.CreateSchemaRootElement(XmpNodeBase.GetDocument());
            var refDesc = XmpNodeBase.GetDocument().CreateElement(StringTable5.Lookup(-844121878), StringTable5.Lookup(-844121970));
            var xmpMetaDes = XmpNodeBase.GetDocument().CreateElement(GetPrefix() + StringTable5.Lookup(-844121935), GetNamespaceUri());
            foreach (var schema_ in extensionSchemaCollection)
            {
                var xmpExtSchema = schema_.Value;
                if (xmpExtSchema != null)
                {
                    xmpMetaDes.AppendChild(xmpExtSchema.GetSchemaXml(XmpNodeBase.GetDocument()));
                }
            }
            refDesc.AppendChild(xmpMetaDes);
            xmpExtension.AppendChild(refDesc);
            rdf.AppendChild(xmpExtension);
            schemaCount++;
            // A second pass over the same map writes property values. It handles only schemas
            // whose prefix lacks a plain xmlns entry, because fields for the others were already
            // written in the namespace loop. For example, a prefix present in both maps is written
            // once, through xmlnsCollection.
            foreach (var schema_ in extensionSchemaCollection)
            {
                var xmpExtSchema = schema_.Value;

                if (xmpExtSchema != null && xmlnsCollection.ContainsKey(xmpExtSchema.Description.Prefix) == false)
                {
                    var xml = XmpPdfAExtensionSchema.CreateRdfDescriptionElement(XmpNodeBase.GetDocument());
                    // Copies each field value into the schema property with the same local name.
                    // Fields with no matching property do not appear in the output.
                    foreach (var item in GetChildren(schema_.Key))
                    {
                        var attrItrm = xmpExtSchema.GetProperty(item.GetField().LocalName);
                        if (attrItrm != null)
                        {
                            attrItrm.Value = item.GetField().Value.ToString();
                        }
                    }
                    xmpExtSchema.GetValuesXml(XmpNodeBase.GetDocument(), xml);
                    rdf.AppendChild(xml);
                    schemaCount++;
                }

            }
        }
        // When nothing was written, a single Description is emitted holding only the fields with
        // an empty prefix. It is emitted even if it ends up empty, so RDF always gets a child.
        if (schemaCount == 0)
        {
            schema = XmpNodeBase.GetDocument().CreateElement(GetPrefix(), @"Description", GetNamespaceUri());
            XmlAttribute attrAbout = XmpNodeBase.GetDocument().CreateAttribute(GetPrefix(), @"about", GetNamespaceUri());
            attrAbout.Value = string.Empty;
            schema.Attributes.Append(attrAbout);
            foreach (var item in this)
            {
                if (item.GetField().Prefix.ToString() == string.Empty)
                {
                    schema.AppendChild(item.GetNode());
                }
            }
            rdf.AppendChild(schema);
        }
        return packet;
    }
    #endregion overrides

    /// <summary>
    /// Accepts either an RDF element or an xmpmeta element wrapping one, as checked by HasChild.
    /// Anything else throws ArgumentException.
    /// </summary>
    public override void AppendNode(XmlNode node)
    {
        if (!HasChild(node))
            throw new ArgumentException("Invalid node");

        // HasChild has already confirmed that the first child is the RDF element.
        if (node.LocalName == "xmpmeta")node = node.FirstChild;

        // The prefix must be stored before the next line, because GetPrefix reads it there to
        // resolve the RDF namespace.
        xmlnsX = node.Prefix;
        this.xmlnsRdf = node.GetNamespaceOfPrefix(GetPrefix());
        XmlAttribute packetAttr;

        // Only xmlns declarations on the RDF element are kept. Its other attributes are ignored.
        foreach (IEnumerable attr in node.Attributes)
        {
            packetAttr = attr as XmlAttribute;      
            if (packetAttr.Prefix != "xmlns")
                continue;
            this.AddXmlnsCollectionItem(packetAttr.LocalName, packetAttr.Value);	
        }
        foreach (XmlNode subNode in node.ChildNodes)
        {
            if (subNode.Attributes != null)
            {
                foreach (XmlAttribute packetAttr1 in subNode.Attributes)
                {
                    if (packetAttr1.Prefix == "xmlns")
                    {
                        // Prefixes already known as extension schemas, or reserved by
                        // XmpPdfAExtensionSchema, are kept out of xmlnsCollection so their content
                        // still takes the extension path. The declarations on an element are read
                        // before its children.
                        if (!extensionSchemaCollection.ContainsKey(packetAttr1.LocalName) && XmpPdfAExtensionSchema.IsReservedPrefix(packetAttr1.LocalName) == false)
                        {
                            this.AddXmlnsCollectionItem(packetAttr1.LocalName, packetAttr1.Value); 
                        }
                    }
                    else if (packetAttr1.LocalName != "about")
                    {
                        // Handles a property written as an attribute. An unprefixed attribute
                        // takes its element's prefix; for example, Title on an element with prefix
                        // "a" becomes field "a:Title".
                        string prefix = packetAttr1.Prefix;
                        if (packetAttr1.Prefix == string.Empty)
                        {
                            prefix = subNode.Prefix;
                        }
                        // If a field with this qualified name already exists, it is kept and the
                        // later attribute is ignored.
                        if (this[prefix + ":" + packetAttr1.LocalName] == null)
                        {
                            var field = XmpNodeBase.CreateNode(new XmpField(prefix, packetAttr1.LocalName, subNode.GetNamespaceOfPrefix(prefix), (XmpValue)packetAttr1.Value), this);
                            if (field != null)
                            {
                                this.Add(field);
                            }
                        }
                    }
                }
            }
            foreach (XmlNode subSubNode in subNode.ChildNodes)
            {
                // An extension block replaces the whole map. Schemas registered earlier, or by an
                // earlier block, are discarded.
                if (subSubNode.Name == StringTable5.Lookup(-844121878))
                {
                    extensionSchemaCollection = XmpPdfAExtensionSchema.ReadSchemas(subSubNode);
                }
                else if (extensionSchemaCollection.Count > 0 && extensionSchemaCollection.ContainsKey(subSubNode.Prefix) && xmlnsCollection.ContainsKey(subSubNode.Prefix) == false)
                {
                    // A child whose prefix names an extension schema, with no plain xmlns entry,
                    // is read into that schema's properties instead of becoming a field.
                    var xmpExtSchema = extensionSchemaCollection[subSubNode.Prefix];
                    if (xmpExtSchema != null)
                    {
                        XmpPdfAExtensionSchema.ReadPropertyValue(subSubNode, xmpExtSchema);
                    }
                }
                else
                {
                    // Every other child becomes a field through CreateNode. A null result is
                    // dropped.
                    var field = XmpNodeBase.CreateNode(subSubNode, this);
                    if (field != null)
                    {
                        this.Add(field);
                    }
                }
            }
        }
    }

    public override bool HasChild(XmlNode node)
    {
        if (node == null) return false;
        if (node.NodeType != XmlNodeType.Element) return false;
        // RDF is recognised by comparing the namespace bound to its prefix with the current
        // GetNamespaceUri, so the result depends on xmlnsRdf at call time.
        if (node.LocalName == "RDF" && node.GetNamespaceOfPrefix(node.Prefix) == GetNamespaceUri())
            return true;
        if (node.LocalName == "xmpmeta" && node.GetNamespaceOfPrefix(node.Prefix) == "adobe:ns:meta/")
        {
            // Only the first child is examined, so the RDF element must come first inside xmpmeta.
            if (node.HasChildNodes && node.FirstChild.LocalName == "RDF" && node.FirstChild.GetNamespaceOfPrefix(node.FirstChild.Prefix) == GetNamespaceUri())
                return true;
        }
        return false;
    }

    public override XmpFieldType GetFieldType()
    {
        return XmpFieldType.Packet;
    }

    public void AddXmlnsCollectionItem(string key, string value)
    {
        // Runs under the lock object returned by amma(), the same one GetField takes.
        lock (amma())
        {
            if (value == null || value == string.Empty) throw new ArgumentNullException("value");
            if (key == null || key == string.Empty) throw new ArgumentNullException("key");
            // A repeated key returns silently, and the first URI stays in place.
            if (xmlnsCollection.ContainsKey(key)) return;
            try
            {
                // Checks the pair by creating a throwaway element with this prefix and URI. Any
                // failure becomes ArgumentException, and nothing is stored.
                XmpNodeBase.GetDocument().CreateElement(key, "dummyTmp", value);
            }
            catch (Exception)
            {
                throw new ArgumentException("the xmlns is rejected");
            }
            xmlnsCollection.Add(key, value);
            GetNamespaceManager().AddNamespace(key, value);
        }
    }

    /// <summary>
    /// Registers an extension schema under the key and ignores a key that already exists.
    /// xmlnsCollection is not touched, so LookupNamespace finds this URI through its extension
    /// branch.
    /// </summary>
    public void AddXmlnsCollectionItem(string key, string value, string schemaDescriptionSchema)
    {
        if (extensionSchemaCollection.ContainsKey(key)) return;           
        var xmpPdfAExtensionSchemaDescription = new XmpPdfAExtensionSchemaDescription(key, value, schemaDescriptionSchema);
        var xmpPdfAExtensionSchema = new XmpPdfAExtensionSchema(xmpPdfAExtensionSchemaDescription);
        extensionSchemaCollection.Add(key, xmpPdfAExtensionSchema);
    }

    public string LookupNamespace(string prefix)
    {
        return LookupNamespace(prefix, false);
    }

    /// <summary>
    /// A plain xmlns entry wins over an extension schema. Passing true limits the search to plain
    /// entries. Returns null when the prefix is unknown.
    /// </summary>
    internal string LookupNamespace(string prefix, bool isExtensionSchema)
    {
        if (xmlnsCollection.ContainsKey(prefix))
        {
            return xmlnsCollection[prefix];
        }
        if (isExtensionSchema == false && extensionSchemaCollection.ContainsKey(prefix) && extensionSchemaCollection[prefix] != null)
        {
            return extensionSchemaCollection[prefix].Description.NamespaceURI;
        }
        return null; 
    }

    /// <summary>
    /// Searches plain declarations first, then the extension schema descriptions, and returns the
    /// first prefix bound to the URI, or null if none is.
    /// </summary>
    public string LookupPrefix(string ns)
    {
        foreach (KeyValuePair<string, string> item in xmlnsCollection)
        {
            if (item.Value == ns)
            {
                return item.Key;
            }
        }
        foreach (XmpPdfAExtensionSchema item in extensionSchemaCollection.Values)
        {
            if (item != null && item.Description.NamespaceURI == ns)
            {
                return item.Description.Prefix;
            }
        }
        return null;
    }

    private XmlNamespaceManager CreateNamespaceManager()
    {
        return new XmlNamespaceManager(XmpNodeBase.GetDocument().NameTable);
    }

    public XmlNamespaceManager GetNamespaceManager()
    {
        if (namespaceManager == null)
        {
            namespaceManager = CreateNamespaceManager();
        }
        return namespaceManager;
    }

    public string GetPrefix()
    {
        return xmlnsX;
    }

    public string GetNamespaceUri()
    {
        return xmlnsRdf;
    }

    /// <summary>
    /// Merges three validator chains into one, each built around this packet, and caches the result
    /// for later calls.
    /// </summary>
    public IXmpValue GetNodeType()
    {
        if (validatorChain == null)
        {
            validatorChain = new ValidatorChain(new PdfaIdentification(this)).Merge(new ValidatorChain(new XmpExtensionValidator(this)).Merge(new ValidatorChain(new XmpStructField(this))));
        }
        return validatorChain;
    }

    /// <summary>
    /// This method and the similar ones below join the current prefix with a fixed name through one
    /// format string. Their results change when AppendNode replaces the prefix.
    /// </summary>
    public string GetQualifiedName()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844755475));
    }

    public string GetValue2()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844686993));
    }

    public string GetLocalName()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844225134));
    }

    public string GetLookupPrefix()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844225128));
    }

    public string GetXmlLang()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844740074));
    }

    public string GetXmlSpace()
    {
        // The only one of these methods that passes a literal local name.
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), "Description");
    }

    public string GetDocumentUri()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844225860));
    }

    public string GetAttribute()
    {
        return string.Format(StringTable5.Lookup(-845092961), GetPrefix(), StringTable5.Lookup(-844225716));
    }

    /// <summary>
    /// Rebuilds the packet's own value on each call as name/value pairs taken from the children.
    /// The array is sized by GetCount(), so enumeration must yield exactly that many items.
    /// </summary>
    public override XmpField GetField()
    {
        lock (amma())
        {
            var value = new KeyValuePair<string, XmpValue>[GetCount()];
            int i = 0;
            foreach (var field in this)
            {
                var innerField = field.GetField();
                value[i++] = new KeyValuePair<string, XmpValue>(innerField.Name, innerField.Value);
            }
            SetField(new XmpField(base.GetField(), new XmpValue(value)));
            return base.GetField();
        }
    }

    /// <summary>
    /// Linear search by qualified Name that returns the first match, or null when there is none.
    /// </summary>
    public IXmpField this[string name]
    {
        get
        {
            IXmpField ret = null;
            foreach (var item in this)
            {
                if (item.GetField().Name == name)
                {
                    ret = item;
                    break;
                }
            }
            return ret;
        }
    }

    protected override bool IsValidItem(IXmpField field)
    {
        if (!base.IsValidItem(field))
        {
            return false;
        }
        // Rejects duplicates. Because this check uses the indexer, every validation scans the
        // whole collection.
        if (this[field.GetField().Name] != null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the live map, not a copy, so changes made by callers affect serialization.
    /// AppendNode may swap in a new map, which leaves a reference obtained earlier stale.
    /// </summary>
    internal IDictionary<string, XmpPdfAExtensionSchema> GetExtensionSchemaCollection()
    {
        return this.extensionSchemaCollection;
    }

    /// <summary>
    /// Throws if the key is unknown or the object is already present. A key mapped to null is a
    /// silent no-op.
    /// </summary>
    internal void AddExtensionSchemaItem(string key, XmpPdfAExtensionObject obj)
    {
        if (!extensionSchemaCollection.ContainsKey(key))
        {
            throw new PdfException(StringTable5.Lookup(-844121776));
        }
        var xmpExtSchema = extensionSchemaCollection[key];
        if (xmpExtSchema != null)
        {
            if (xmpExtSchema.Contains(obj))
            {
                throw new PdfException(StringTable5.Lookup(-844121739));
            }
            xmpExtSchema.Add(obj);
        }
    }

    /// <summary>
    /// Returns false for an unknown key or a null schema, and never throws.
    /// </summary>
    internal bool ExtensionSchemaItemContains(string key, XmpPdfAExtensionObject obj)
    {
        if (!extensionSchemaCollection.ContainsKey(key))
        {
            return false;
        }
        var xmpExtSchema = extensionSchemaCollection[key];
        return xmpExtSchema != null && xmpExtSchema.Contains(obj);
    }

    /// <summary>
    /// An unknown key throws, while an object that is not present is ignored.
    /// </summary>
    internal void RemoveExtensionSchemaItem(string key, XmpPdfAExtensionObject obj)
    {
        if (!extensionSchemaCollection.ContainsKey(key))
        {
            throw new PdfException(StringTable5.Lookup(-844121776));
        }
        var xmpExtSchema = extensionSchemaCollection[key];
        if (xmpExtSchema != null)
        {
            if (xmpExtSchema.Contains(obj))
            {
                xmpExtSchema.Remove(obj);   
            }
        }
    }

    /// <summary>
    /// Clears only the extension schemas. Plain xmlns entries stay, and GetNode then writes no
    /// extension block.
    /// </summary>
    internal void ClearExtensionSchemaCollectionItem()
    {
        extensionSchemaCollection.Clear();
    }
}
