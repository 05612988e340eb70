using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DraneZo;

/// <summary>
/// Contains XMP metadata and provides methods for accessing and working with it.
/// </summary>
internal sealed class XmpMetadata : IDictionary<string, XmpValue>
{
    #region Fields

    // Active xmp package
    private IXmpContainer currentPackage;

    /// <summary>
    /// Index kept alongside currentPackage, which is the field that decides the active package.
    /// </summary>
    private int currentIndex;

    // List of packages
    private readonly List<IXmpContainer> packages = new List<IXmpContainer>();

    private readonly object syncRoot = new object();

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="XmpMetadata"/> class.
    /// </summary>
    public XmpMetadata()
    {
        // Default user constructor: create an XMP packet automatically
        IXmpContainer xmppackage = new XmpPacket();
        // currentPackage stays null here; GetCurrentNode selects this packet on first use.
        packages.Add(xmppackage);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmpMetadata"/> class.
    /// </summary>
    /// <param name="xml">The XML.</param>
    public XmpMetadata(XmlDocument xml)
    {
        // With no resolver, later loads into this document cannot fetch external resources such as
        // DTDs or entities. If the document holds no marked packet, packages stays empty and
        // GetCurrentNode returns null.
        xml.XmlResolver = null;
        FromNode(xml);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmpMetadata"/> class.
    /// </summary>
    /// <param name="creationDate">The creation date.</param>
    /// <param name="pdfFormat">The PDF format.</param>
    public XmpMetadata(DateTime creationDate, PdfFormat pdfFormat)
    {
        var xDoc = new SafeXmlDocument();

        // The invariant culture gives the pattern "MM/dd/yyyy HH:mm:ss" whatever the thread
        // culture is, so the template text does not change between machines.
        string dateString =
            creationDate.ToString(System.Globalization.CultureInfo.InvariantCulture);

        // generate necessary metadata for PDF/A compliance
        switch (ConverterBase3.GetComplianceType(pdfFormat))
        {
            case XmpDateFormat.PdfA:

                string pdfaPart = ConverterBase3.GetPdfAPart(pdfFormat);

                string pdfaConformanceLevel = ConverterBase3.GetPdfAConformance(pdfFormat);

                string sXmpxml =
                    String.Format(
                                  StringTable5.Lookup(-844125290),
                                  dateString,
                                  pdfaPart,
                                  pdfaConformanceLevel);
                xDoc.LoadXml(sXmpxml);
                break;

            case XmpDateFormat.PdfUA:

                string extensionConformanceString = PdfComplianceChecker.GetConformanceValue(pdfFormat);

                string sXmpxml2 =
                    String.Format(
                                  StringTable5.Lookup(-844122400),
                                  dateString,
                                  extensionConformanceString);

                xDoc.LoadXml(sXmpxml2);

                break;

            default:
                string sXmpxml3 =
                    String.Format(
                                  StringTable5.Lookup(-844123859),
                                  dateString);

                xDoc.LoadXml(sXmpxml3);

                break;
        }

        // Packets come from the parsed template through the same marker search used for loaded
        // documents.
        FromNode(xDoc);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="XmpMetadata"/> class.
    /// </summary>
    /// <param name="newDocXmp">The source input stream.</param>
    public XmpMetadata(Stream newDocXmp)
    {
        LoadFromStream(newDocXmp);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Loads metadata built for the given date.
    /// </summary>
    /// <param name="modified">The modified.</param>
    public void SetDate(DateTime modified)
    {
        var xDoc = new SafeXmlDocument();

        string dateString =
            modified.ToString(System.Globalization.CultureInfo.InvariantCulture);

        xDoc.LoadXml(String.Format(StringTable5.Lookup(-844123203), dateString));
        // FromNode appends to packages and never replaces them. Each call adds packets, and the
        // current package stays the same unless none was selected yet.
        FromNode(xDoc);
    }

    private void LoadFromStream(Stream input)
    {
        XmlDocument xDoc;
        // The reader detects the encoding from a byte order mark. Disposing it also closes the
        // caller's stream.
        using (var sr = new StreamReader(input, true))
        {
            xDoc = new SafeXmlDocument();
            // Parse or packet errors are swallowed. Packets added before the failure are kept.
            try
            {
                xDoc.Load(sr);
                FromNode(xDoc);
                // Fallback for XML with no marker instruction. An XmlDocument has at most one root
                // element, so this tries at most that element.
                if (packages.Count == 0)
                {
                    // if no XmpPackage are in the XmpMetadata
                    // try to find new XmpPackage in all child of the xml document
                    foreach (XmlNode node in xDoc.ChildNodes)
                    {
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            try
                            {
                                packages.Add(new XmpPacket(node));
                            }
                            catch (Exception ex)
                            {
                                PdfUtilities.IgnoreError(ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                PdfUtilities.IgnoreError(ex); // in case of bad xml formatting
            }
        }

        // If no package was found - create its own
        if (packages.Count == 0)
        {
            packages.Add(new XmpPacket());
        }
    }

    /// <summary>
    /// Finds current XmpPackage index
    /// </summary>
    /// <returns>Xmp Package index</returns>
    public int IndexOfCurrent()
    {
        // This can select package 0 as a side effect. It returns -1 when there are no packages.
        return packages.IndexOf(GetCurrentNode());
    }

    /// <summary>
    /// Registers a namespace prefix in the current package.
    /// </summary>
    /// <param name="nsPrefix">Namespace prefix.</param>
    /// <param name="nsUri">Namespace URI.</param>
    public void AddSchema(string nsPrefix, string nsUri)
    {
        ((INamespaceResolver)GetCurrentNode()).AddNamespace(nsPrefix, nsUri);
    }

    /// <summary>
    /// Registers a namespace prefix in the current package.
    /// </summary>
    /// <param name="nsPrefix">Namespace prefix.</param>
    /// <param name="nsUri">Namespace URI.</param>
    /// <param name="schemaValue">Schema value.</param>
    internal void AddSchema(string nsPrefix, string nsUri, string schemaValue)
    {
        ((INamespaceResolver)GetCurrentNode()).AddNamespace(nsPrefix, nsUri, schemaValue);
    }

    /// <summary>
    /// Gets the namespace URI bound to a prefix in CurrentPackage.</summary>
    /// <returns>
    /// The namespace URI bound to the prefix.</returns>
    public string GetProperty(string nsPrefix)
    {
        return GetProperty(nsPrefix, false);
    }

    /// <summary>
    /// Gets the namespace URI bound to a prefix in CurrentPackage.</summary>
    /// <param name="nsPrefix">
    /// String constant name of any standard namespace, or new custom namespace.</param>
    /// <param name="isPDFA"></param>
    /// <returns>
    /// The namespace URI bound to the prefix.</returns>
    internal string GetProperty(string nsPrefix, bool isPDFA)
    {
        // Only XmpPacket takes the isPDFA flag. Other containers use the plain lookup and ignore
        // it.
        if (GetCurrentNode() is XmpPacket)
        {
            return ((XmpPacket)GetCurrentNode()).LookupNamespace(nsPrefix, isPDFA);
        }
        else
        {
            return GetCurrentNode().LookupNamespace(nsPrefix);
        }
    }

    /// <summary>
    /// Gets the prefix bound to a namespace URI in CurrentPackage.</summary>
    /// <returns>
    /// The prefix bound to the namespace URI.</returns>
    public string ResolveNamespace(string nsUri)
    {
        return GetCurrentNode().LookupPrefix(nsUri);
    }

    /// <summary>
    /// Gets the namespace manager of CurrentPackage.</summary>
    public XmlNamespaceManager GetNamespaceManager()
    {
        return GetCurrentNode().GetNamespaceManager();
    }

    /// <summary>
    /// Gets the extension schemas of the CurrentPackage.
    /// </summary>
    /// <returns>
    /// The extension schemas by namespace prefix, or null.</returns>
    public IDictionary<string, XmpPdfAExtensionSchema> GetExtensionSchemas()
    {
        XmpPacket xmpPkg = GetCurrentNode() as XmpPacket;

        if (xmpPkg != null)
        {
            return xmpPkg.GetExtensionSchemas();
        }

        // Null when no package is selected or the current container is not an XmpPacket.
        return null;
    }

    /// <summary>
    /// Save XMP to file with given node name.
    /// </summary>
    /// <param name="filename">Output file</param>
    /// <param name="nodename">XML root node name</param>
    public void SaveToFile(string filename, string nodename)
    {
        // FileMode.Create truncates an existing file.
        using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
        {
            SaveToStream(fs, nodename);
        }
    }

    /// <summary>
    /// Save a single part of the XMP.
    /// </summary>
    /// <param name="filename">Output file</param>
    /// <param name="xPackageNumber">Xmp package number</param>
    public void SaveNodeToFile(string filename, int xPackageNumber)
    {
        // The index is read before the file is opened, so a bad index throws
        // ArgumentOutOfRangeException without creating or truncating the file.
        _ = packages[xPackageNumber];
        using (var fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
        {
            SaveNode(fs, xPackageNumber);
        }
    }

    /// <summary>
    /// Save XMP to stream with given node name.</summary>
    /// <param name="output">Output stream</param>
    /// <param name="nodename">XML root node name</param>
    public void SaveToStream(Stream output, string nodename)
    {
        // All packets go under one wrapper element named nodename, and each is framed by its own
        // marker instructions. Encoding.UTF8 carries a byte order mark, unlike the
        // UTF8Encoding(false) in SaveNode.
        XmlWriter xw = new XmlTextWriter(output, System.Text.Encoding.UTF8);
        xw.WriteStartElement(nodename);
        foreach (IXmpContainer item in packages)
        {
            WritePacket(xw, item);
        }

        xw.WriteEndElement();
        // The writer is flushed but not closed, so output stays open.
        xw.Flush();
    }

    /// <summary>
    /// Save given XMP metadata part to the stream
    /// </summary>
    /// <param name="output">Output stream</param>
    /// <param name="xPackageNumber">Xmp package number</param>
    public void SaveNode(Stream output, int xPackageNumber)
    {
        var package = packages[xPackageNumber];

        var settings = new XmlWriterSettings();

        settings.Indent = true;
        // Without the declaration, the output starts with the begin marker instruction.
        settings.OmitXmlDeclaration = true;
        settings.IndentChars = StringTable5.Lookup(-844756260);
        settings.NewLineChars = StringTable5.Lookup(-844753847);
        // false: no byte order mark is written before the packet.
        settings.Encoding = new System.Text.UTF8Encoding(false); // encoding of file
        // Characters that are not valid in XML are written out instead of raising an exception.
        settings.CheckCharacters = false;
        // CloseOutput defaults to false, so disposing the writer leaves output open.
        using (XmlWriter xmlWriter = XmlWriter.Create(output, settings))
        {
            WritePacket(xmlWriter, package);
            xmlWriter.Flush();
        }
    }

    #endregion

    #region Xml Methods

    private void FromNode(XmlDocument xNode)
    {
        foreach (XmlNode node in xNode.ChildNodes)
        {
            // Top-level instructions are the markers, not packets. The element after one is
            // matched through its PreviousSibling in FromNodeCore.
            if (node.NodeType == XmlNodeType.ProcessingInstruction)
            {
                continue;
            }

            FromNodeCore(node);
        }
    }

    /// <summary>
    /// Recursive method using to find all the metadata of Xmp.
    /// </summary>
    private void FromNodeCore(XmlNode node)
    {
        // A node counts as a packet only when its immediately preceding sibling is the marker
        // instruction with the expected target and content. Any node in between, such as preserved
        // whitespace or a comment, hides the packet.
        var piNode = node.PreviousSibling;
        if (piNode != null &&
            piNode is XmlProcessingInstruction &&
            ((XmlProcessingInstruction)piNode).Target == StringTable5.Lookup(-844226548) &&
            MathHelper.Contains(piNode.OuterXml, StringTable5.Lookup(-844226530)))
        {
            IXmpContainer xPackage = new XmpPacket(node);
            packages.Add(xPackage);
            // The subtree of a matched packet is not searched, so nested packets are not added
            // separately.
            return;
        }

        // Children are tested the same way. Matched children are added without descending, and
        // unmatched ones are searched recursively.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            var piChildNode = childNode.PreviousSibling;
            if (piChildNode != null &&
                piChildNode is XmlProcessingInstruction &&
                ((XmlProcessingInstruction)piChildNode).Target == StringTable5.Lookup(-844226548) &&
                MathHelper.Contains(piChildNode.OuterXml, StringTable5.Lookup(-844226530)))
            {
                IXmpContainer xPackage = new XmpPacket(childNode);
                packages.Add(xPackage);
            }
            else
            {
                // no valid xmp here...so may have child nodes
                // to look for
                if (childNode.HasChildNodes == true)
                {
                    // call recursive and look for for more xmp packets
                    FromNodeCore(childNode);
                }
            }
        }
    }

    // Saving methods
    private void WritePacket(XmlWriter xmlWriter, IXmpContainer element)
    {
        // The document only creates the two instructions; they are never attached to it.
        var document = new SafeXmlDocument();

        // as per PDF reference, this is recommended
        var zxpBeginProcessingInstruction = document.CreateProcessingInstruction(StringTable5.Lookup(-844226548), string.Format(StringTable5.Lookup(-844226497), '\uFEFF'));
        zxpBeginProcessingInstruction.WriteTo(xmlWriter);
        // The container's node is written unchanged between the begin and end markers.
        element.GetNode().WriteTo(xmlWriter);

        // as per PDF reference, this is recommended
        var zxpEndProcessingInstruction = document.CreateProcessingInstruction(StringTable5.Lookup(-844226548), StringTable5.Lookup(-844122110));
        zxpEndProcessingInstruction.WriteTo(xmlWriter);
    }

    #endregion

    #region User methods for setting any metadata reliable to standard

    /// <summary>
    /// Checking the given element existing in the CurrentPackage.
    /// </summary>
    /// <param name="element">The XmpValue key to see existing on it.</param>
    public bool HasProperty(string element)
    {
        // Null only when no package exists.
        if (GetCurrentNode() == null)
        {
            return false;
        }

        foreach (IXmpField xmpElement in GetCurrentNode())
        {
            // Exact, case-sensitive match on the full name. The first hit wins.
            if (xmpElement.GetField().Name == element)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checking the given extension object existing in the CurrentPackage.
    /// </summary>
    internal bool HasProperty(string nsPrefix, DraneZo.XmpPdfAExtensionObject pdfaObject)
    {
        if (GetCurrentNode() == null)
        {
            return false;
        }

        // Containers other than XmpPacket have no extension schemas, so the answer is false.
        var xmpPkg = GetCurrentNode() as XmpPacket;
        if (xmpPkg != null)
        {
            return xmpPkg.ContainsExtensionObject(nsPrefix, pdfaObject);
        }

        return false;
    }

    /// <summary>
    /// Adds the specified value into this XMP.
    /// </summary>
    public void AddValue(string nsPrefix, object value)
    {
        Add(nsPrefix, new XmpValue(value));
    }

    /// <summary>
    /// Adds a property with a "prefix:name" key into the CurrentPackage.
    /// </summary>
    /// <param name="nsPrefix">Property name with prefix</param>
    /// <param name="value">Value of the XMP property</param>
    public void Add(string nsPrefix, XmpValue value)
    {
        if (nsPrefix == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844122092));
        }

        if (value == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844122087));
        }

        // The key must hold exactly one colon. "dc:title" splits into "dc" and "title"; "title"
        // and "a:b:c" are rejected.
        string[] parts = nsPrefix.Split(':');
        if (parts.Length != 2)
        {
            throw new ArgumentException(StringTable5.Lookup(-844226421));
        }

        // The prefix must already be registered in the current package, for example through
        // AddSchema.
        string nsUri = GetCurrentNode().LookupNamespace(parts[0]);
        if (string.IsNullOrEmpty(nsUri))
        {
            throw new ArgumentException(StringTable5.Lookup(-844226397));
        }

        XmpField field = new XmpField(parts[0], parts[1], nsUri, value);
        // Nothing here removes an existing field with the same name first. The indexer setter and
        // SetFieldValue do that before calling Add.
        GetCurrentNode().Add(XmpNodeBase.CreateNode(field, (INamespaceResolver)GetCurrentNode()));
    }

    /// <summary>
    /// Adds an extension object into the CurrentPackage.
    /// </summary>
    /// <param name="nsPrefix">Namespace prefix</param>
    /// <param name="packageValue"></param>
    internal void AddExtensionObject(string nsPrefix, DraneZo.XmpPdfAExtensionObject packageValue)
    {
        if (packageValue == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844122066));
        }

        // Does nothing when the current container is not an XmpPacket.
        var xmpPkg = GetCurrentNode() as XmpPacket;
        if (xmpPkg != null)
        {
            xmpPkg.AddExtensionObject(nsPrefix, packageValue);
        }
    }

    /// <summary>
    /// Remove all properties from the XMP
    /// </summary>
    public void Clear()
    {
        // ToArray takes a snapshot, so removing fields does not change the sequence being
        // enumerated. Only the current package is cleared; other packages are untouched.
        foreach (IXmpField field in GetCurrentNode().ToArray())
        {
            GetCurrentNode().Remove(field);
        }

        var xmpPkg = GetCurrentNode() as XmpPacket;
        if (xmpPkg != null)
        {
            xmpPkg.ClearExtensionSchemas();
        }
    }

    /// <summary>
    /// Removes an extension object from the CurrentPackage.
    /// </summary>
    /// <param name="nsPrefix">Namespace prefix</param>
    /// <param name="pdfaObject"></param>
    internal void RemoveExtensionObject(string nsPrefix, DraneZo.XmpPdfAExtensionObject pdfaObject)
    {
        // An empty prefix is rejected too, also with ArgumentNullException.
        if (string.IsNullOrEmpty(nsPrefix))
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844122056));
        }

        var xmpPkg = GetCurrentNode() as XmpPacket;
        if (xmpPkg != null)
        {
            xmpPkg.RemoveExtensionObject(nsPrefix, pdfaObject);
        }
    }

    #endregion

    #region IDictionary<string, XmpValue> Members

    /// <summary>
    /// Returns or sets the metadata object by name.
    /// Setting null object will remove it from the XMP
    /// </summary>
    /// <param name="nsPrefix">Property name with prefix</param>
    /// <exception cref="ArgumentNullException">When a key is null</exception>
    public XmpValue this[string nsPrefix]
    {
        get
        {
            if (nsPrefix == null)
            {
                throw new ArgumentNullException(StringTable5.Lookup(-844121907));
            }

            // A missing key returns null instead of throwing KeyNotFoundException.
            if (GetCurrentNode()[nsPrefix] == null)
            {
                return null;
            }

            return GetCurrentNode()[nsPrefix].GetField().Value;
        }
        set
        {
            if (nsPrefix == null)
            {
                throw new ArgumentNullException(StringTable5.Lookup(-844121902));
            }

            // Remove runs first. If Add then throws (bad key or unregistered prefix), the old
            // value is already gone. A null value only removes.
            Remove(nsPrefix);

            if (value != null)
            {
                Add(nsPrefix, value);
            }
        }
    }

    /// <summary>
    /// Gets the list of property names.
    /// </summary>
    public ICollection<string> Keys
    {
        get
        {
            var result = new List<string>();
            foreach (IXmpField node in GetCurrentNode())
            {
                result.Add(node.GetField().Name);
            }

            return result;
        }
    }

    /// <summary>
    /// Gets the list of XMP Field object.
    /// </summary>
    public ICollection<XmpValue> Values
    {
        get
        {
            var result = new List<XmpValue>();
            foreach (IXmpField node in GetCurrentNode())
            {
                XmpField element = node.GetField();
                // Each entry wraps a name/value pair, not the bare field value.
                result.Add(new XmpValue(new KeyValuePair<string, XmpValue>(element.Name, element.Value)));
            }

            return result;
        }
    }

    /// <summary>
    /// Gets the read-only or non-read-only permission of metadata.
    /// </summary>
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the metadata has a fixed size.
    /// </summary>
    public bool IsFixedSize() => false;

    /// <summary>
    /// Returns the enumerator of XMP metadata.
    /// </summary>
    /// <returns></returns>
    public IEnumerator<KeyValuePair<string, XmpValue>> GetEnumerator()
    {
        // Enumerates only the package current at this call. A later SelectNode does not redirect
        // an enumerator that already exists.
        return new XmpMetadataEnumerator(GetCurrentNode());
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Adds the specified array into this XMP.
    /// </summary>
    /// <param name="nsPrefix"></param>
    /// <param name="value"></param>
    public void AddKeyValues(string nsPrefix, KeyValuePair<string, XmpValue>[] value)
    {
        Add(nsPrefix, new XmpValue(value));
    }

    /// <summary>
    /// Adds the specified collection into this XMP.
    /// </summary>
    /// <param name="nsPrefix"></param>
    /// <param name="value"></param>
    public void AddValues(string nsPrefix, XmpValue[] value)
    {
        Add(nsPrefix, new XmpValue(value));
    }

    /// <summary>
    /// Copies the values of this Xmp object into an array.
    /// </summary>
    /// <param name="array">The destination array.</param>
    /// <param name="index">The start index of array.</param>
    public void CopyToArray(Array array, int index)
    {
        // Exact type check: only object[] and KeyValuePair<string, XmpValue>[] are accepted, so
        // arrays of derived element types are rejected.
        if (array.GetType() != typeof(object[]) &&
            array.GetType() != typeof(KeyValuePair<string, XmpValue>[]))
        {
            throw new ArgumentException(StringTable5.Lookup(-844226301));
        }

        if (array is KeyValuePair<string, XmpValue>[])
        {
            foreach (KeyValuePair<string, XmpValue> pair in this)
            {
                array.SetValue(pair, index++);
            }

            return;
        }

        foreach (var item in Values)
        {
            array.SetValue(item, index++);
        }
    }

    /// <summary>
    /// For each metadata property in collection 
    /// copy it to array
    /// </summary>
    /// <param name="array">Array which should be filled with metadata</param>
    /// <param name="arrayIndex">Start index in the array</param>
    public void CopyTo(KeyValuePair<string, XmpValue>[] array, int arrayIndex)
    {
        int i = arrayIndex;
        foreach (IXmpField item in GetCurrentNode())
        {
            XmpField element = item.GetField();
            array[i++] = new KeyValuePair<string, XmpValue>(element.Name, element.Value);

            // Stops once the array is full. Remaining fields are dropped without an exception, but
            // an arrayIndex at or past Length throws on the first write.
            if (i >= array.Length)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Gets the count of current package's metadata 
    /// </summary>
    public int Count
    {
        get
        {
            // Counts only the current package.
            return GetCurrentNode().GetCount();
        }
    }

    /// <summary>
    /// Gets the XmpMetadata SyncRoot object.
    /// </summary>
    public object GetSyncRoot() => syncRoot;

    /// <summary>
    /// Gets a value indicating whether access to the XmpMetadata is synchronized (thread-safe).
    /// </summary>
    public bool IsSynchronized() => true;

    /// <summary>
    /// See if IDictionary contains the specified property name.
    /// </summary>
    /// <param name="key"></param>
    public bool ContainsKey(string key)
    {
        return HasProperty(key);
    }

    /// <summary>
    /// Gets the value by the given property name.
    /// </summary>
    /// <param name="key">Property name</param>
    public bool TryGetValue(string key, out XmpValue value)
    {
        if (HasProperty(key))
        {
            value = this[key];
            return true;
        }

        value = null;
        return false;
    }

    /// <summary>
    /// Adds the given key and value.
    /// </summary>
    /// <param name="value"></param>
    public void Add(KeyValuePair<string, XmpValue> value)
    {
        Add(value.Key, value.Value);
    }

    /// <summary>
    /// Tells whether the metadata contains the key.
    /// </summary>
    /// <param name="value"></param>
    public bool Contains(KeyValuePair<string, XmpValue> value)
    {
        return HasProperty(value.Key);
    }

    /// <summary>
    /// Performs a remove on XmpMetadata.
    /// </summary>
    /// <returns>Is the given value removed from XmpMetadata</returns>
    public bool Remove(KeyValuePair<string, XmpValue> value)
    {
        return Remove(value.Key);
    }

    /// <summary>
    /// Remove the XmpMetadata element in IDictionary.
    /// </summary>
    /// <param name="nsPrefix">Property name with prefix</param>
    ///<returns></returns>
    public bool Remove(string nsPrefix)
    {
        if (nsPrefix == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844122061));
        }

        foreach (IXmpField element in GetCurrentNode())
        {
            // Only the first field with this name is removed. Returning at once also stops the
            // enumeration of the container that was just changed.
            if (element.GetField().Name == nsPrefix)
            {
                GetCurrentNode().Remove(element);
                return true;
            }
        }

        return false;
    }

    #endregion

    #region Internal methods

    /// <summary>
    /// Current package getter (internal use only)
    /// </summary>
    /// <returns>Current XmpPackage</returns>
    internal IXmpContainer GetCurrentNode()
    {
        // The first package is selected lazily. The result is null only when packages is empty.
        if (currentPackage == null && packages.Count > 0)
        {
            SelectNode(0);
        }

        return currentPackage;
    }

    /// <summary>
    /// Number of packages in the document</summary>
    /// <returns>Number of packages</returns>
    public int GetNodeCount()
    {
        return packages.Count;
    }

    /// <summary>
    /// Create new package and return it's index</summary>
    /// <returns>The index of the new XMP package</returns>
    public int AddNewNode()
    {
        IXmpContainer xmpPackage = new XmpPacket();
        packages.Add(xmpPackage);
        // The new packet is not selected; its index is always Count - 1.
        return packages.IndexOf(xmpPackage);
    }

    /// <summary>
    /// Activates the package.
    /// </summary>
    /// <param name="index">The index of the attached package to be activated.</param>
    public void SelectNode(int index)
    {
        // An out-of-range index throws ArgumentOutOfRangeException and leaves the current package
        // unchanged.
        currentPackage = packages[index];
    }

    /// <summary>
    /// Number of packages in the document</summary>
    /// <returns>Number of packages</returns>
    internal int GetStoredNodeCount()
    {
        return packages.Count;
    }

    /// <summary>
    /// Looks up the ordinary property first, using the name built by CombineName. Only when that is
    /// null does it fall back to an extension schema property with the same name. That value comes
    /// back as a string wrapped in XmpValue.
    /// </summary>
    internal XmpValue GetFieldValue(string prefix, string property)
    {
        XmpValue result = this[CombineName(prefix, property)];
        if (result == null)
        {
            if (this.GetExtensionSchemas() != null && this.GetExtensionSchemas().ContainsKey(prefix))
            {
                foreach (DraneZo.XmpPdfAExtensionObject obj in this.GetExtensionSchemas()[prefix].Objects)
                {
                    if (obj is DraneZo.XmpPdfAExtensionProperty)
                    {
                        if (((DraneZo.XmpPdfAExtensionProperty)obj).Name == property)
                        {
                            result = new XmpValue(((DraneZo.XmpPdfAExtensionProperty)obj).Value);
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    internal void SetFieldValue(
        string prefix,
        string property,
        XmpValue xmpPdfValue,
        string nsUri)
    {
        // When the prefix has an extension schema, the value is stored as the extension property's
        // string and nsUri is not used. xmpPdfValue must not be null, because ToString is called
        // on it.
        if (this.GetExtensionSchemas() != null && this.GetExtensionSchemas().ContainsKey(prefix))
        {
            DraneZo.XmpPdfAExtensionProperty xmpProperty = null;
            foreach (DraneZo.XmpPdfAExtensionObject obj in this.GetExtensionSchemas()[prefix].Objects)
            {
                DraneZo.XmpPdfAExtensionProperty item = obj as DraneZo.XmpPdfAExtensionProperty;
                if (item != null)
                {
                    if (item.Name == property)
                    {
                        xmpProperty = obj as DraneZo.XmpPdfAExtensionProperty;
                        break;
                    }
                }
            }

            if (xmpProperty != null)
            {
                xmpProperty.Value = xmpPdfValue.ToString();
            }
            else
            {
                xmpProperty = new DraneZo.XmpPdfAExtensionProperty(
                                                                      property,
                                                                      xmpPdfValue.ToString(),
                                                                      StringTable5.Lookup(-844121881),
                                                                      DraneZo.XmpPdfAExtensionCategoryType.Internal,
                                                                      property);
                // Appended only when the schema has no property with this name.
                this.GetExtensionSchemas()[prefix].Add(xmpProperty);
            }
        }
        else
        {
            // A null URI means the prefix is unregistered, and Add would reject it.
            if (this.GetProperty(prefix) == null)
            {
                this.AddSchema(prefix, nsUri);
            }

            string fullPropertyName = CombineName(prefix, property);
            // Removing first keeps Add from leaving a second field with the same name.
            this.Remove(fullPropertyName);
            this.Add(fullPropertyName, xmpPdfValue);
        }
    }

    /// <summary>
    /// Remove a single XMP property from attached metadata.
    /// </summary>
    /// <param name="prefix">String constant name of any standard namespace or new custom namespace</param>
    /// <param name="property">The property's name</param>
    internal void RemoveFieldValue(string prefix, string property)
    {
        // Both the ordinary property and an extension property with the same name are removed, so
        // GetFieldValue cannot fall back to a stale copy.
        Remove(CombineName(prefix, property));

        if (this.GetExtensionSchemas() != null && this.GetExtensionSchemas().ContainsKey(prefix))
        {
            DraneZo.XmpPdfAExtensionObject xmpObject = null;
            foreach (DraneZo.XmpPdfAExtensionObject obj in this.GetExtensionSchemas()[prefix].Objects)
            {
                DraneZo.XmpPdfAExtensionProperty item = obj as DraneZo.XmpPdfAExtensionProperty;
                if (item != null)
                {
                    if (item.Name == property)
                    {
                        xmpObject = obj;
                        break;
                    }
                }
            }

            // Removed after the loop, so the schema's Objects is not changed while it is being
            // enumerated.
            if (xmpObject != null)
            {
                RemoveExtensionObject(prefix, xmpObject);
            }
        }
    }

    /// <summary>
    /// Combines a prefix and a property name.
    /// </summary>
    public static string CombineName(string prefix, string property)
    {
        return prefix + StringTable5.Lookup(-844756051) + property;
    }

    #endregion

    /// <summary>
    /// Adapts the container's field enumerator to name/value pairs. A new pair is built on each
    /// read of Current.
    /// </summary>
    private sealed class XmpMetadataEnumerator : IEnumerator<KeyValuePair<string, XmpValue>>
    {
        private readonly IEnumerator<IXmpField> fieldEnumerator;

        private readonly IXmpContainer container;

        public XmpMetadataEnumerator(IXmpContainer container)
        {
            this.container = container;
            fieldEnumerator = this.container.GetEnumerator();
        }

        public bool MoveNext()
        {
            return fieldEnumerator.MoveNext();
        }

        public void Reset()
        {
            // Whether Reset works depends on the container's enumerator.
            fieldEnumerator.Reset();
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public KeyValuePair<string, XmpValue> Current
        {
            get
            {
                XmpField field = fieldEnumerator.Current.GetField();
                return new KeyValuePair<string, XmpValue>(field.Name, field.Value);
            }
        }

        public void Dispose()
        {
        }
    }
}
