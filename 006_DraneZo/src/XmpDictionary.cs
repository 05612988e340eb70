/*
 * Keeps a list of XMP packets, each wrapped as an IElementMap, and presents the currently selected
 * packet as a dictionary of XmpValue fields keyed by "prefix:name". The constructors fill the list
 * by parsing XML. FindPackets turns each element that follows an xpacket processing instruction
 * containing "begin=" into an XmpPacketWrapper. Every dictionary, namespace and extension call
 * goes through GetCurrentSchema, which selects index 0 on first use; SelectSchema and AddSchema
 * change which packet is in view. Saving writes packets back inside new xpacket begin/end
 * instructions, either all under a caller-named root element or one at a time with indentation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using DraneZo;

/// <summary>
/// Only the current schema is read or changed by the dictionary members; the other packets stay
/// untouched until SelectSchema points at them.
/// </summary>
internal sealed class XmpDictionary : IDictionary<string, XmpValue>
{
    /// <summary>
    /// Stays null until SelectSchema runs, either directly or lazily from GetCurrentSchema.
    /// </summary>
    private IElementMap currentSchema;
    /// <summary>
    /// Packets in the order they were found or added; this position is the index that SelectSchema,
    /// SaveSchema and SaveSchemaToFile take.
    /// </summary>
    private readonly List<IElementMap> schemas = new List<IElementMap>();
    /// <summary>
    /// Handed out by GetSyncRoot.
    /// </summary>
    private readonly object syncRoot = new object();

    /// <summary>
    /// Starts with one empty wrapper, so index 0 exists and GetCurrentSchema returns it.
    /// </summary>
    public XmpDictionary()
    {
        IElementMap schema = new XmpPacketWrapper();
        schemas.Add(schema);
    }

    /// <summary>
    /// Packets are taken from the nodes the document already holds. If no xpacket-marked element is
    /// found, the list stays empty and GetCurrentSchema returns null, because this path adds no
    /// empty wrapper.
    /// </summary>
    public XmpDictionary(XmlDocument xmlDoc)
    {
        xmlDoc.XmlResolver = null;
        LoadDocument(xmlDoc);
    }

    /// <summary>
    /// Builds a starter packet from a template picked by format category. The date is written with
    /// ToString under the invariant culture, so its text does not depend on the current thread
    /// culture.
    /// </summary>
    public XmpDictionary(DateTime utcDate, PdfFormat PdfFormat)
    {
        SafeXmlDocument document = new SafeXmlDocument();
        string value = utcDate.ToString(CultureInfo.InvariantCulture);
        switch (PdfConverter2.GetFormatCategory(PdfFormat))
        {
            // Archive packets carry create, modify and metadata dates, PDF version 1.7, and pdfaid
            // part and conformance taken from the PdfConverter2 helpers.
            case PdfFormatCategory.Archive:
                {
                    string text = PdfConverter2.GetPdfaPartName(PdfFormat);
                    string text2 = PdfConverter2.GetConformanceName(PdfFormat);
                    document.LoadXml($"<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreateDate>{value}</xmp:CreateDate><xmp:ModifyDate>{value}</xmp:ModifyDate><xmp:MetadataDate>{value}</xmp:MetadataDate></rdf:Description><rdf:Description xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\"><pdf:PDFVersion>1.7</pdf:PDFVersion></rdf:Description><rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"><pdfaid:part>{text}</pdfaid:part><pdfaid:conformance>{text2}</pdfaid:conformance></rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>");
                    break;
                }
            // Extended packets put the format name into PDFVersion and fix pdfaid part 3 with
            // conformance B.
            case PdfFormatCategory.Extended:
                {
                    string text = PdfFormatNames.GetFormatName(PdfFormat);
                    document.LoadXml($"<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreateDate>{value}</xmp:CreateDate></rdf:Description><rdf:Description xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\"><pdf:PDFVersion>{text}</pdf:PDFVersion>\r\n          </rdf:Description><rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\"><pdfaid:part>3</pdfaid:part>\r\n            <pdfaid:conformance>B</pdfaid:conformance>\r\n          </rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>");
                    break;
                }
            // Every other category gets only the CreateDate.
            default:
                document.LoadXml($"<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreateDate>{value}</xmp:CreateDate></rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>");
                break;
        }
        // Each template is an xpacket begin instruction, one x:xmpmeta element and an end
        // instruction. LoadDocument skips both instructions, and FindPackets sees the begin
        // instruction as the element's previous sibling, so exactly one schema is added.
        LoadDocument(document);
    }

    public XmpDictionary(Stream stream)
    {
        LoadFromStream(stream);
    }

    /// <summary>
    /// Appends a packet that holds only a CreateDate. Existing packets and the current selection
    /// are kept, so the new packet sits last and is reached only through SelectSchema.
    /// </summary>
    public void LoadDate(DateTime utcDate)
    {
        SafeXmlDocument document = new SafeXmlDocument();
        document.LoadXml($"<?xpacket begin=\"<BOM>\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?><x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"><rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"><xmp:CreateDate>{utcDate.ToString(CultureInfo.InvariantCulture)}</xmp:CreateDate></rdf:Description></rdf:RDF></x:xmpmeta><?xpacket end=\"w\"?>");
        LoadDocument(document);
    }

    /// <summary>
    /// Encoding is detected from a byte order mark. Disposing the StreamReader also closes the
    /// caller's stream. Parse errors are swallowed, leaving whatever schemas were added before the
    /// failure.
    /// </summary>
    private void LoadFromStream(Stream stream)
    {
        using (StreamReader streamReader = new StreamReader(stream, detectEncodingFromByteOrderMarks: true))
        {
            SafeXmlDocument document = new SafeXmlDocument();
            try
            {
                document.Load(streamReader);
                LoadDocument(document);
                // No xpacket-marked element was found, so each top-level element is wrapped as a
                // packet of its own. Elements the wrapper rejects are skipped.
                if (schemas.Count == 0)
                {
                    foreach (XmlNode childNode in document.ChildNodes)
                    {
                        if (childNode.NodeType == XmlNodeType.Element)
                        {
                            try
                            {
                                schemas.Add(new XmpPacketWrapper(childNode));
                            }
                            catch (Exception ex)
                            {
                                CommonHelpers.IgnoreException(ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                CommonHelpers.IgnoreException(ex2);
            }
        }
        // Guarantees at least one schema after stream loading, even for empty or malformed input.
        if (schemas.Count == 0)
        {
            schemas.Add(new XmpPacketWrapper());
        }
    }

    /// <summary>
    /// Returns -1 when there is no current schema, since IndexOf finds no null entry in the list.
    /// </summary>
    public int GetCurrentIndex()
    {
        return schemas.IndexOf(GetCurrentSchema());
    }

    /// <summary>
    /// The current schema must implement INamespaceResolver2, or the cast throws
    /// InvalidCastException.
    /// </summary>
    public void RegisterNamespace(string namespaceURI, string prefix)
    {
        ((INamespaceResolver2)GetCurrentSchema()).AddMapping(namespaceURI, prefix);
    }

    internal void RegisterNamespace(string namespaceURI, string prefix, string description)
    {
        ((INamespaceResolver2)GetCurrentSchema()).AddMappingWithScope(namespaceURI, prefix, description);
    }

    public string FindNamespace(string namespaceURI)
    {
        return FindNamespace(namespaceURI, emptyPrefixIsSpaceIdentifier: false);
    }

    /// <summary>
    /// Only an XmpPacketWrapper receives the emptyPrefixIsSpaceIdentifier flag; other map types use
    /// the plain Resolve.
    /// </summary>
    internal string FindNamespace(string namespaceURI, bool emptyPrefixIsSpaceIdentifier)
    {
        if (GetCurrentSchema() is XmpPacketWrapper)
        {
            return (GetCurrentSchema() as XmpPacketWrapper).Resolve(namespaceURI, emptyPrefixIsSpaceIdentifier);
        }
        return GetCurrentSchema().Resolve(namespaceURI);
    }

    public string GetNamespace(string prefix)
    {
        return GetCurrentSchema().Lookup(prefix);
    }

    public XmlNamespaceManager GetNamespaceManager()
    {
        return GetCurrentSchema().GetManager();
    }

    /// <summary>
    /// Returns null when the current schema is missing or is not an XmpPacketWrapper.
    /// </summary>
    public IDictionary<string, XmpPdfAExtensionSchema> GetExtensionSchemas()
    {
        if ((GetCurrentSchema() as XmpPacketWrapper) is XmpPacketWrapper wrapper)
        {
            return wrapper.GetExtensionSchemas();
        }
        return null;
    }

    /// <summary>
    /// FileMode.Create truncates an existing file before anything is written.
    /// </summary>
    public void SaveToFile(string path, string rootNodeName)
    {
        using FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write);
        SaveToStream(stream, rootNodeName);
    }

    public void SaveSchemaToFile(string path, int index)
    {
        // Reads the entry before the file is opened, so a bad index throws
        // ArgumentOutOfRangeException without creating or truncating the file.
        _ = schemas[index];
        using FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write);
        SaveSchema(stream, index);
    }

    public void SaveToStream(Stream stream, string rootNodeName)
    {
        // XmlTextWriter writes no XML declaration unless WriteStartDocument is called.
        // Encoding.UTF8 emits a byte order mark. The writer is only flushed and never disposed, so
        // the stream stays open.
        XmlWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
        xmlWriter.WriteStartElement(rootNodeName);
        foreach (IElementMap item in schemas)
        {
            WritePacket(xmlWriter, item);
        }
        xmlWriter.WriteEndElement();
        xmlWriter.Flush();
    }

    /// <summary>
    /// Writes one packet with no declaration, two-space indent, LF line ends and UTF-8 without a
    /// BOM. CheckCharacters is false, so characters that XML disallows are written through
    /// unchecked. XmlWriter.Create leaves the stream open when the writer is disposed.
    /// </summary>
    public void SaveSchema(Stream stream, int index)
    {
        IElementMap schema = schemas[index];
        XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
        xmlWriterSettings.Indent = true;
        xmlWriterSettings.OmitXmlDeclaration = true;
        xmlWriterSettings.IndentChars = "  ";
        xmlWriterSettings.NewLineChars = "\n";
        xmlWriterSettings.Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false);
        xmlWriterSettings.CheckCharacters = false;
        using XmlWriter xmlWriter = XmlWriter.Create(stream, xmlWriterSettings);
        WritePacket(xmlWriter, schema);
        xmlWriter.Flush();
    }

    /// <summary>
    /// Top-level processing instructions are skipped, because the packet start is found from the
    /// element that follows one.
    /// </summary>
    private void LoadDocument(XmlDocument document)
    {
        foreach (XmlNode childNode in document.ChildNodes)
        {
            if (childNode.NodeType != XmlNodeType.ProcessingInstruction)
            {
                FindPackets(childNode);
            }
        }
    }

    /// <summary>
    /// Recursive search. An element counts as a packet when its previous sibling is an xpacket
    /// instruction whose text contains "begin="; an end instruction does not match. A matched
    /// element is not searched further, so nested packets inside it are not collected. For example,
    /// in &lt;root&gt;&lt;?xpacket begin=...?&gt;&lt;x:xmpmeta/&gt;&lt;/root&gt;, root does not
    /// match, but its child x:xmpmeta does.
    /// </summary>
    private void FindPackets(XmlNode entry)
    {
        XmlNode previousSibling = entry.PreviousSibling;
        if (previousSibling != null)
        {
            // This check only matters for the node passed in; children are checked in the loop
            // below.
            if (previousSibling is XmlProcessingInstruction && ((XmlProcessingInstruction)previousSibling).Target == "xpacket" && PdfUtility.ContainsText(previousSibling.OuterXml, "begin="))
            {
                IElementMap item = new XmpPacketWrapper(entry);
                schemas.Add(item);
                return;
            }
        }
        foreach (XmlNode childNode in entry.ChildNodes)
        {
            previousSibling = childNode.PreviousSibling;
            if (previousSibling != null && previousSibling is XmlProcessingInstruction && ((XmlProcessingInstruction)previousSibling).Target == "xpacket" && PdfUtility.ContainsText(previousSibling.OuterXml, "begin="))
            {
                IElementMap item2 = new XmpPacketWrapper(childNode);
                schemas.Add(item2);
            }
            else if (childNode.HasChildNodes)
            {
                FindPackets(childNode);
            }
        }
    }

    /// <summary>
    /// A throwaway document is created just to build the processing instruction nodes. The begin
    /// mark carries a U+FEFF character, and ReadNode supplies the packet element written between
    /// the two instructions.
    /// </summary>
    private void WritePacket(XmlWriter writer, IElementMap objectNode)
    {
        SafeXmlDocument xmlDocument = new SafeXmlDocument();
        XmlProcessingInstruction xmlProcessingInstruction = 
            xmlDocument.CreateProcessingInstruction("xpacket", $"begin=\"{'\uFEFF'}\"");
        xmlProcessingInstruction.WriteTo(writer);
        XmlNode node = objectNode.ReadNode();
        node.WriteTo(writer);
        xmlDocument.CreateProcessingInstruction("xpacket", "end=\"w\"").WriteTo(writer);
    }

    /// <summary>
    /// A linear scan comparing each field's full "prefix:name"; it returns false when no schema
    /// exists.
    /// </summary>
    public bool HasField(string name)
    {
        if (GetCurrentSchema() == null)
        {
            return false;
        }
        foreach (IXmpMetadataField item in GetCurrentSchema())
        {
            if (item.Field().Name == name)
            {
                return true;
            }
        }
        return false;
    }

    internal bool HasExtension(string namespaceURI, XmpPdfAExtensionObject extensionObject)
    {
        if (GetCurrentSchema() == null)
        {
            return false;
        }
        if ((GetCurrentSchema() as XmpPacketWrapper) is XmpPacketWrapper wrapper)
        {
            return wrapper.ContainsExtensionObject(namespaceURI, extensionObject);
        }
        return false;
    }

    public void AddValue(string name, object value)
    {
        Add(name, new XmpValue(value));
    }

    /// <summary>
    /// The name must split on ':' into exactly two parts. "dc:title" passes, while "title" or
    /// "a:b:c" throw. The first part is resolved through the current schema, and the result becomes
    /// the field's namespace. Duplicates are not checked here; the indexer setter removes the old
    /// field before adding.
    /// </summary>
    public void Add(string name, XmpValue value)
    {
        if (name == null)
        {
            throw new ArgumentNullException("name");
        }
        if (value == null)
        {
            throw new ArgumentNullException("value");
        }
        string[] array = name.Split(':');
        if (array.Length != 2)
        {
            throw new ArgumentException("Invalid name of new XMP field");
        }
        string text = GetCurrentSchema().Resolve(array[0]);
        if (string.IsNullOrEmpty(text))
        {
            throw new ArgumentException("The prefix is not registered");
        }
        XmpField xmpField = new XmpField(array[0], array[1], text, value);
        GetCurrentSchema().Add(XmpNode.CreateFieldFromField(xmpField, (INamespaceResolver2)GetCurrentSchema()));
    }

    /// <summary>
    /// Does nothing when the current schema is not an XmpPacketWrapper.
    /// </summary>
    internal void AddExtension(string namespaceURI, XmpPdfAExtensionObject extensionObject)
    {
        if (extensionObject == null)
        {
            throw new ArgumentNullException("extensionObject");
        }
        if ((GetCurrentSchema() as XmpPacketWrapper) is XmpPacketWrapper wrapper)
        {
            wrapper.AddExtensionObject(namespaceURI, extensionObject);
        }
    }

    /// <summary>
    /// Removes from a copy of the items so the live collection is not changed while it is being
    /// enumerated. Extension schemas are cleared only on wrappers.
    /// </summary>
    public void Clear()
    {
        foreach (IXmpMetadataField item in GetCurrentSchema().CopyItems())
        {
            GetCurrentSchema().Remove(item);
        }
        (GetCurrentSchema() as XmpPacketWrapper)?.ClearExtensionSchemas();
    }

    /// <summary>
    /// Removes only the first field with a matching name and returns at once, before the changed
    /// collection is enumerated again.
    /// </summary>
    public bool Remove(string name)
    {
        if (name == null)
        {
            throw new ArgumentNullException("name");
        }
        foreach (IXmpMetadataField item in (IEnumerable<IXmpMetadataField>)GetCurrentSchema())
        {
            if (item.Field().Name == name)
            {
                GetCurrentSchema().Remove(item);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty namespace URI is rejected like a null one.
    /// </summary>
    internal void RemoveExtension(string namespaceURI, XmpPdfAExtensionObject extensionObject)
    {
        if (string.IsNullOrEmpty(namespaceURI))
        {
            throw new ArgumentNullException("namespaceURI");
        }
        if ((GetCurrentSchema() as XmpPacketWrapper) is XmpPacketWrapper wrapper)
        {
            wrapper.RemoveExtensionObject(namespaceURI, extensionObject);
        }
    }

    /// <summary>
    /// The getter returns null for a missing field. The setter always removes first, so assigning
    /// null deletes the field and a non-null value replaces it.
    /// </summary>
    public XmpValue this[string name]
    {
        get
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            if (GetCurrentSchema()[name] != null)
            {
                return GetCurrentSchema()[name].Field().Value;
            }
            return null;
        }
        set
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            Remove(name);
            if (value != null)
            {
                Add(name, value);
            }
        }
    }

    /// <summary>
    /// A new list on every call; later changes to the schema are not reflected in it.
    /// </summary>
    public ICollection<string> Keys
    {
        get
        {
            List<string> res = new List<string>();
            foreach(var item in this.GetCurrentSchema())
            {
                res.Add(item.Field().Name); 
            }
            return res;
        }
    }


    /// <summary>
    /// Each entry is an XmpValue wrapping a name/value KeyValuePair, not the bare field value.
    /// </summary>
    public ICollection<XmpValue> Values
    {
        get
        {
            List<XmpValue> res = new List<XmpValue>();
            foreach(var item in this.GetCurrentSchema())
            {
                var info = item.Field();
                res.Add(new XmpValue(new KeyValuePair<string, XmpValue>(info.Name, info.Value)));
            }
            return res;            
        }
    }

    public bool IsReadOnly => false;

    public bool IsFixedSize()
    {
        return false;
    }

    /// <summary>
    /// The enumerator reads the live schema, so removing fields while iterating depends on that
    /// schema's own enumerator.
    /// </summary>
    public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
    {
        return new XmpEnumerator(GetCurrentSchema());
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    public void AddPairs(string name, KeyValuePair<string, XmpValue>[] value)
    {
        Add(name, new XmpValue(value));
    }

    public void AddValues(string name, XmpValue[] value)
    {
        Add(name, new XmpValue(value));
    }

    public void CopyValuesTo(Array array, int arrayIndex)
    {
        // Only object[] or pair arrays are accepted; a pair array gets the pairs, an object[]
        // the wrapped pairs from Values.
        if (array.GetType() != typeof(object[]) && array.GetType() != typeof(KeyValuePair<string, XmpValue>[]))
        {
            throw new ArgumentException("Invalid type of array");
        }
        // Nothing checks for space: SetValue throws once arrayIndex runs past the end of the
        // array.
        if (array is KeyValuePair<string, XmpValue>[])
        {
            foreach (KeyValuePair<string, XmpValue> pair in this)
            {
                array.SetValue(pair, arrayIndex++);
            }
            return;
        }
        foreach (XmpValue item in (IEnumerable<XmpValue>)Values)
        {
            XmpValue value = item;
            array.SetValue(value, arrayIndex++);
        }
    }

    /// <summary>
    /// Stops when the array is full. With a length of 3, an arrayIndex of 1 and five fields, slots
    /// 1 and 2 are filled, num reaches 3 and the loop breaks. If arrayIndex is already past the
    /// end, the first write throws.
    /// </summary>
    public void CopyTo(KeyValuePair<string, XmpValue>[] array, int arrayIndex)
    {
        int num = arrayIndex;
        foreach (IXmpMetadataField item in (IEnumerable<IXmpMetadataField>)GetCurrentSchema())
        {
            XmpField xmpField = item.Field();
            array[num++] = new KeyValuePair<string, XmpValue>(xmpField.Name, xmpField.Value);
            if (num >= array.Length)
            {
                break;
            }
        }
    }

    /// <summary>
    /// LINQ Count walks the whole schema on every call.
    /// </summary>
    public int Count => GetCurrentSchema().Count();

    public object GetSyncRoot()
    {
        return syncRoot;
    }

    public bool IsSynchronized()
    {
        return true;
    }

    public bool ContainsKey(string key)
    {
        return HasField(key);
    }

    /// <summary>
    /// Looks the name up twice: once in HasField's scan and again through the indexer.
    /// </summary>
    public bool TryGetValue(string key, out XmpValue value)
    {
        if (HasField(key))
        {
            value = this[key];
            return true;
        }
        value = null;
        return false;
    }

    public void Add(KeyValuePair<string, XmpValue> item)
    {
        Add(item.Key, item.Value);
    }

    /// <summary>
    /// Compares only the key; the pair's value is ignored.
    /// </summary>
    public bool Contains(KeyValuePair<string, XmpValue> item)
    {
        return HasField(item.Key);
    }

    public bool Remove(KeyValuePair<string, XmpValue> item)
    {
        return Remove(item.Key);
    }

    /// <summary>
    /// The first call picks index 0 when schemas exist. With an empty list, it returns null.
    /// </summary>
    internal IElementMap GetCurrentSchema()
    {
        if (currentSchema == null && schemas.Count > 0)
        {
            SelectSchema(0);
        }
        return currentSchema;
    }

    public int GetSchemaCount()
    {
        return schemas.Count;
    }

    /// <summary>
    /// The new packet goes last and its index is returned, but it is not selected.
    /// </summary>
    public int AddSchema()
    {
        IElementMap schema = new XmpPacketWrapper();
        schemas.Add(schema);
        return schemas.IndexOf(schema);
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException for an index outside the list.
    /// </summary>
    public void SelectSchema(int index)
    {
        currentSchema = schemas[index];
    }

    internal int CountSchemas()
    {
        return schemas.Count;
    }

    /// <summary>
    /// First tries a plain field keyed "namespaceURI:name". If that finds nothing, it looks for a
    /// property with the same name in the extension schema registered for that URI and wraps its
    /// stored value.
    /// </summary>
    internal XmpValue GetExtensionValue(string namespaceURI, string name)
    {
        XmpValue xmpValue = this[namespaceURI + ":" + name];
        if (xmpValue == null && GetExtensionSchemas() != null && GetExtensionSchemas().ContainsKey(namespaceURI))
        {
            foreach (XmpPdfAExtensionObject @object in GetExtensionSchemas()[namespaceURI].Objects)
            {
                if (@object is XmpPdfAExtensionProperty xmpPdfAExtensionProperty && xmpPdfAExtensionProperty.Name == name)
                {
                    xmpValue = new XmpValue((@object as XmpPdfAExtensionProperty).Value);
                    break;
                }
            }
        }

        return xmpValue;
    }

    /// <summary>
    /// When an extension schema exists for the URI, a property with this name gets its text
    /// replaced, or a new Internal property is appended. Otherwise the namespace is registered
    /// under prefered_prefix if unknown, and the plain field is replaced. Both branches call
    /// value.ToString() or Add, so value must not be null.
    /// </summary>
    internal void SetExtensionValue(string namespaceURI, string name, XmpValue value, string prefered_prefix)
    {
        if (GetExtensionSchemas() != null && GetExtensionSchemas().ContainsKey(namespaceURI))
        {
            XmpPdfAExtensionProperty xmpPdfAExtensionProperty = null;
            {
                foreach (XmpPdfAExtensionObject @object in GetExtensionSchemas()[namespaceURI].Objects)
                {
                    if (@object is XmpPdfAExtensionProperty xmpPdfAExtensionProperty2 && xmpPdfAExtensionProperty2.Name == name)
                    {
                        xmpPdfAExtensionProperty = (@object as XmpPdfAExtensionProperty);
                        break;
                    }
                }
            }
            if (xmpPdfAExtensionProperty != null)
            {
                xmpPdfAExtensionProperty.Value = value.ToString();
                return;
            }
            xmpPdfAExtensionProperty = new XmpPdfAExtensionProperty(name, value.ToString(), "internal", XmpPdfAExtensionCategoryType.Internal, name);
            GetExtensionSchemas()[namespaceURI].Add(xmpPdfAExtensionProperty);
            return;
        }
        if (FindNamespace(namespaceURI) == null)
        {
            RegisterNamespace(namespaceURI, prefered_prefix);
        }
        string name2 = namespaceURI + ":" + name;
        Remove(name2);
        Add(name2, value);
    }

    /// <summary>
    /// Clears both forms a value can take: the plain field and any matching extension property.
    /// </summary>
    internal void RemoveExtensionValue(string namespaceURI, string name)
    {
        Remove(namespaceURI + ":" + name);
        if (GetExtensionSchemas() != null && GetExtensionSchemas().ContainsKey(namespaceURI))
        {
            XmpPdfAExtensionObject xmpPdfAExtensionObject = null;
            foreach (XmpPdfAExtensionObject @object in GetExtensionSchemas()[namespaceURI].Objects)
            {
                if (@object is XmpPdfAExtensionProperty xmpPdfAExtensionProperty && xmpPdfAExtensionProperty.Name == name)
                {
                    xmpPdfAExtensionObject = @object;
                    break;
                }
            }
            if (xmpPdfAExtensionObject != null)
            {
                RemoveExtension(namespaceURI, xmpPdfAExtensionObject);
            }
        }
    }

    /// <summary>
    /// Joins the parts with a colon and does no checking, for example "dc" and "title" give
    /// "dc:title".
    /// </summary>
    public static string MakeKey(string prefix, string name)
    {
        return prefix + ":" + name;
    }

    /// <summary>
    /// Adapts the schema's field enumerator into name/value pairs, building a new pair from Field()
    /// on each read of Current. Dispose does nothing.
    /// </summary>
    private sealed class XmpEnumerator : IEnumerator<KeyValuePair<string, XmpValue>>, IEnumerator, IDisposable
    {
        private readonly IEnumerator<IXmpMetadataField> enumerator;

        private readonly IElementMap schema;

        public XmpEnumerator(IElementMap schema)
        {
            this.schema = schema;
            enumerator = this.schema.GetEnumerator();
        }

        public bool MoveNext()
        {
            return enumerator.MoveNext();
        }

        public void Reset()
        {
            enumerator.Reset();
        }

        /// <summary>
        /// The non-generic Current boxes the pair built by the generic one.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return ((IEnumerator<KeyValuePair<string, XmpValue>>)this).Current;
            }
        }

        public KeyValuePair<string, XmpValue> Current
        {
            get
            {
                XmpField xmpField = enumerator.Current.Field();
                return new KeyValuePair<string, XmpValue>(xmpField.Name, xmpField.Value);
            }
        }

        public void Dispose()
        {
        }
    }
}
