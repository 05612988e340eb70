/*
 * Keeps XMP-style metadata as a list of sections, each an INamedItemCollection, and exposes the
 * current section as a string-keyed dictionary of SettingValue entries. The constructors either
 * start with one empty section or parse an XmlDocument, a stream or a generated packet. Parsing
 * collects as sections the nodes marked by a preceding xpacket instruction. Every constructor that
 * returns normally leaves at least one section, with the first one current. All dictionary reads
 * and writes go through CurrentSection, so SetCurrentIndex changes what every later call sees. The
 * file also holds two evaluation-stack operators, an ellipse drawing element and small holder and
 * kind classes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Text;

/// <summary>
/// Implements IDictionary by passing each operation to the current section. Keys have the form
/// prefix:name, and the prefix must resolve through the section's namespace lookup before an entry
/// can be added.
/// </summary>
internal sealed class XmlSectionDictionary : IDictionary<string, SettingValue>
{
    /// <summary>
    /// Order matters: index 0 becomes current after loading, and SaveSectionToFile, WriteSection
    /// and SetCurrentIndex address sections by their position in this list.
    /// </summary>
    private readonly List<INamedItemCollection> sections = new List<INamedItemCollection>();
    private readonly object syncRoot = new object();
    private INamedItemCollection currentSection;

    /// <summary>
    /// Starts with a single empty section and selects it, so dictionary calls work before anything
    /// is loaded.
    /// </summary>
    public XmlSectionDictionary()
    {
        INamedItemCollection metadataXfa = new XmlElementGroup();
        this.sections.Add(metadataXfa);
        this.currentSection = this.sections[0];
    }

    /// <summary>
    /// The resolver is cleared before parsing, so later loads through this document do not resolve
    /// external resources; the document must already hold its content.
    /// </summary>
    public XmlSectionDictionary(XmlDocument xdp)
    {
        xdp.XmlResolver = null;
        this.ParseDocument(xdp);
    }

    /// <summary>
    /// Builds a minimal packet whose pdf:moddate holds the timestamp, then parses it like any
    /// loaded document. Convert.ToString formats the date with the current culture, so the stored
    /// text depends on the machine's culture settings.
    /// </summary>
    public XmlSectionDictionary(DateTime timestamp)
    {
        DocumentHolder xdp = new DocumentHolder();
        xdp.LoadXml(string.Format("<?xpacket begin='\ufeff' id='W5M0MpCehiHzreSzNTczkc9d'?><x:xmpmeta xmlns:x='adobe:ns:meta/'>\r\n    <rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#'>\r\n        <rdf:Description rdf:about='uuid:0a80407b-3865-11db-9195-000d93e0d978' \r\n            xmlns:pdf='http://ns.adobe.com/pdf/1.3/'>\r\n            <pdf:moddate>{0}</pdf:moddate>\r\n        </rdf:Description>\r\n    </rdf:RDF>\r\n</x:xmpmeta>"
        , Convert.ToString(timestamp)));
        this.ParseDocument(xdp);
    }

    public XmlSectionDictionary(Stream stream)
    {
        this.LoadFromStream(stream);
    }

    /// <summary>
    /// Loads the stream, parses its sections and then makes sure a current section exists.
    /// Exceptions from loading or parsing go to LogException, whose body is empty, so a bad stream
    /// yields one empty section instead of an error. Disposing the StreamReader at the end of the
    /// using block also closes the caller's stream.
    /// </summary>
    private void LoadFromStream(Stream xmlStream)
    {
        DocumentHolder xdp;
        using (StreamReader streamReader = new StreamReader(xmlStream, true))
        {
            xdp = new DocumentHolder();
            // With no resolver and whitespace dropped, the load does not fetch external DTDs or
            // entities and does not keep insignificant whitespace nodes.
            xdp.XmlResolver = null;
            xdp.PreserveWhitespace = false;
            try
            {
                this.LoadDocument(xdp, streamReader);
                this.ParseDocument(xdp);
                if (this.sections.Count == 0)
                {
                    foreach (XmlNode node in xdp.ChildNodes)
                    {
                        if (node.NodeType == XmlNodeType.Element)
                        {
                            try
                            {
                                this.sections.Add(new XmlElementGroup(node));
                            }
                            catch (Exception inner)
                            {
                                XmlSectionDictionary.LogException(inner);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                XmlSectionDictionary.LogException(ex);
            }
        }
        // Reached when loading threw before any section was added; the empty section keeps
        // CurrentSection non-null for every later call.
        if (this.sections.Count == 0)
        {
            this.sections.Add(new XmlElementGroup());
        }
        this.currentSection = this.sections[0];
    }

    /// <summary>
    /// Tries a plain load first. On an XmlException it rereads the raw bytes with
    /// backslash-parenthesis pairs rewritten and loads again. If that retry fails for any reason,
    /// the first XmlException is rethrown, so the caller sees the original parse error rather than
    /// the retry's.
    /// </summary>
    private void LoadDocument(XmlDocument xdp, StreamReader reader)
    {
        try
        {
            xdp.Load(reader);
        }
        catch (XmlException exception)
        {
            using (StreamReader escapedReader = this.CreateEscapedReader(reader))
            {
                try
                {
                    xdp.Load(escapedReader);
                }
                catch (Exception)
                {
                    throw exception;
                }
            }
        }
    }

    /// <summary>
    /// Needs a seekable stream: it rewinds BaseStream and reads it directly, ignoring anything the
    /// StreamReader already buffered. The bytes are always decoded as UTF-8. Each backslash before
    /// ( or ) becomes U+0098, so a\(b is stored as a, U+0098, (, b until RestoreEscapedBackslashes
    /// turns the marker back into a backslash.
    /// </summary>
    private StreamReader CreateEscapedReader(StreamReader reader)
    {
        reader.BaseStream.Position = 0L;
        byte[] buffer = new byte[reader.BaseStream.Length];
        reader.BaseStream.Read(buffer, 0, buffer.Length);
        string dirtyXmlString = System.Text.Encoding.UTF8.GetString(buffer);
        dirtyXmlString = dirtyXmlString.Replace("\\(", "\u0098(").Replace("\\)", "\u0098)");
        return new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(dirtyXmlString)), true);
    }

    /// <summary>
    /// Joins the GetStringValue result for the meta namespace string with xmpmeta; if that lookup
    /// yields x, the key is x:xmpmeta. GetRdfName builds the RDF key the same way.
    /// </summary>
    private string GetXmpMetaName()
    {
        string prefix = this.GetStringValue("adobe:ns:meta/");
        return string.Format("{0}:{1}", prefix, "xmpmeta");
    }

    private string GetRdfName()
    {
        string prefix = this.GetStringValue("http://www.w3.org/1999/02/22-rdf-syntax-ns#");
        return string.Format("{0}:{1}", prefix, "RDF");
    }

    /// <summary>
    /// Undoes the loading escape in one place only: the RDF entry inside the first array element of
    /// the current section's xmpmeta entry. (char)152 is the same U+0098 marker that
    /// CreateEscapedReader inserts. Markers anywhere else stay as they are. Nothing changes when
    /// the xmpmeta entry, its array or the RDF key is absent.
    /// </summary>
    private void RestoreEscapedBackslashes()
    {
        string text = this.GetXmpMetaName();
        if (this.ContainsSection(text)) {
            SettingValue value_xExtern = this[text];
            SettingValue[] array = value_xExtern.GetArray();
            if (array.Length > 0) {
                string key = this.GetRdfName();
                if (array[0].GetDictionary().ContainsKey(key)) {
                    SettingValue value = array[0].GetDictionary()[key];
                    value = (SettingValue)value.GetString().Replace((char)152, '\\');
                    array[0].GetDictionary()[key] = value;
                    // Assigning through the indexer removes the xmpmeta entry and adds it again,
                    // so the entry is rebuilt from the updated value.
                    this[text] = value_xExtern;
                }
            }
        }
    }

    public int IndexOfCurrentSection()
    {
        int num = this.sections.IndexOf(this.CurrentSection());
        return num;
    }

    public void SetValue(string uri, string prefix)
    {
        this.CurrentSection().AddNamespace(uri, prefix);
    }

    internal void SetValue(string uri, string prefix, string name)
    {
        this.CurrentSection().AddNamespace(uri, prefix, name);
    }

    public string GetValue(string uri)
    {
        string prefix = this.GetValue(uri, false);
        return prefix;
    }

    /// <summary>
    /// Only XmlElementGroup sections honour atomicAdd, through ResolveNamespaceCore; any other
    /// section type falls back to LookupPrefix and ignores the flag.
    /// </summary>
    internal string GetValue(string uri, bool atomicAdd)
    {
        if (this.CurrentSection() is XmlElementGroup)
        {
            XmlElementGroup group = this.CurrentSection() as XmlElementGroup;
            string prefix = group.ResolveNamespaceCore(uri, atomicAdd);
            return prefix;
        }
        return this.CurrentSection().LookupPrefix(uri);
    }

    /// <summary>
    /// Returns the current section's LookupNamespace result for the argument; GetXmpMetaName and
    /// GetRdfName pass namespace strings here.
    /// </summary>
    public string GetStringValue(string prefix)
    {
        string uri = this.CurrentSection().LookupNamespace(prefix);
        return uri;
    }

    public XmlNamespaceManager GetNamespaceManager()
    {
        XmlNamespaceManager namespaceManager = this.CurrentSection().GetNamespaceManager();
        return namespaceManager;
    }

    /// <summary>
    /// FileMode.Create truncates an existing file, and the file is closed as soon as WriteDocument
    /// returns.
    /// </summary>
    public void SaveToFile(string Xmlfile, string name)
    {
        using (FileStream xmpStream = new FileStream(Xmlfile, FileMode.Create, FileAccess.Write))
        {
            this.WriteDocument(xmpStream, name);
        }
    }

    /// <summary>
    /// Indexing the list first makes an out-of-range n throw ArgumentOutOfRangeException before the
    /// target file is created or truncated.
    /// </summary>
    public void SaveSectionToFile(string Xmlfile, int n)
    {
        _ = this.sections[n];
        using (FileStream xmpStream = new FileStream(Xmlfile, FileMode.Create, FileAccess.Write))
        {
            this.WriteSection(xmpStream, n);
        }
    }

    /// <summary>
    /// Writes all sections, each wrapped in its own xpacket begin/end pair, inside one root element
    /// named by name. Unlike WriteSection, it does not restore escaped backslashes first. The
    /// writer is flushed but not disposed, so the stream stays open for the caller.
    /// </summary>
    public void WriteDocument(Stream xmpStream, string name)
    {
        INamedItemCollection xmpMetadata = null;
        XmlWriter xWriter = new XmlTextWriter(xmpStream, Encoding.UTF8);
        xWriter.WriteStartElement(name);
        foreach (INamedItemCollection schema in this.sections)
        {
            xmpMetadata = schema;
            this.WritePacket(xWriter, xmpMetadata);
        }
        xWriter.WriteEndElement();
        xWriter.Flush();
    }

    /// <summary>
    /// Restores escaped backslashes in the current section, which may not be section n, and then
    /// writes section n alone with no enclosing root element.
    /// </summary>
    public void WriteSection(Stream xmpStream, int n)
    {
        this.RestoreEscapedBackslashes();
        INamedItemCollection schema = this.sections[n];
        XmlWriterSettings set = new XmlWriterSettings();
        set.Indent = true;
        set.OmitXmlDeclaration = true;
        set.IndentChars = "    ";
        set.NewLineChars = "\r\n";
        set.Encoding = new UTF8Encoding(false);
        // With CheckCharacters off, characters outside the XML character range reach the output
        // instead of raising an exception.
        set.CheckCharacters = false;
        set.NewLineOnAttributes = true;
        XmlWriter writer = XmlWriter.Create(xmpStream, set);
        this.WritePacket(writer, schema);
        writer.Flush();
    }

    /// <summary>
    /// Top-level processing instructions and whitespace are skipped. Every other child is searched
    /// for marked sections, and an empty section is added when none is found.
    /// </summary>
    private void ParseDocument(XmlDocument xdp)
    {
        XmlNode node = null;
        foreach (XmlNode tmpNode in xdp.ChildNodes)
        {
            node = tmpNode;
            if (node.NodeType == XmlNodeType.ProcessingInstruction)
            {
                continue;
            }
            if (node.NodeType != XmlNodeType.Whitespace)
            {
                this.CollectSections(node);
            }
        }
        if (this.sections.Count == 0)
        {
            this.sections.Add(new XmlElementGroup());
        }
        this.currentSection = this.sections[0];
    }

    /// <summary>
    /// A node becomes a section when its immediate previous sibling is an xpacket processing
    /// instruction whose markup contains the marker string; the descendants of a matched node are
    /// not searched. Unmatched children that have children of their own are searched recursively,
    /// so marked nodes at any depth are collected in document order.
    /// </summary>
    private void CollectSections(XmlNode node)
    {
        XmlNode previousSibling = node.PreviousSibling;
        if (previousSibling != null && previousSibling is XmlProcessingInstruction && ((XmlProcessingInstruction)previousSibling).Target == "xpacket" && StringUtil.Contains(previousSibling.OuterXml, "!CSGT\ufeff!")) {
            INamedItemCollection schema2 = new XmlElementGroup(node);
            this.sections.Add(schema2);
            return;
        }
        foreach (XmlNode subNode in node.ChildNodes)
        {
            previousSibling = subNode.PreviousSibling;
            if (previousSibling != null && previousSibling is XmlProcessingInstruction && ((XmlProcessingInstruction)previousSibling).Target == "xpacket" && StringUtil.Contains(previousSibling.OuterXml, "!CSGT\ufeff!")) {
                INamedItemCollection schema = new XmlElementGroup(subNode);
                this.sections.Add(schema);
            } else if (subNode.HasChildNodes) {
                this.CollectSections(subNode);
            }
        }
    }

    /// <summary>
    /// The begin instruction carries a U+FEFF character and a fixed id, the section's XML follows,
    /// and end='w' closes the packet. The throwaway document is used only to create the instruction
    /// nodes.
    /// </summary>
    private void WritePacket(XmlWriter xmpWriter, INamedItemCollection xmpMetadata)
    {
        DocumentHolder tempDoc = new DocumentHolder();
        XmlProcessingInstruction tempPi = tempDoc.CreateProcessingInstruction("xpacket", string.Format("begin='{0}' id='W5M0MpCehiHzreSzNTczkc9d'", '\ufeff'));
        tempPi.WriteTo(xmpWriter);
        xmpMetadata.ToXml().WriteTo(xmpWriter);
        tempPi = tempDoc.CreateProcessingInstruction("xpacket", "end='w'");
        tempPi.WriteTo(xmpWriter);
    }

    /// <summary>
    /// Scans the current section's entries one by one, comparing each key. Returns false when no
    /// section is selected. ContainsKey and Contains use this method, so Contains ignores the
    /// pair's value.
    /// </summary>
    public bool ContainsSection(string key)
    {
        if (this.CurrentSection() == null) {
            return false;
        }
        foreach (IConfigurable q in this.CurrentSection()) {
            if (q.Current().GetKey() == key) {
                return true;
            }
        }
        return false;
    }

    public void AddObject(string key, object xExtern2)
    {
        this.Add(key, new SettingValue(xExtern2));
    }

    /// <summary>
    /// A key must split on ':' into exactly two parts, and the first part must look up to a
    /// non-empty namespace in the current section. For example, pdf:moddate gives pdf and moddate,
    /// while moddate or a:b:c throw ArgumentException. Add itself does not check for an existing
    /// key; the indexer setter removes the old entry first.
    /// </summary>
    public void Add(string key, SettingValue value)
    {
        if (key == null) {
            throw new ArgumentNullException("key");
        }
        if (value == null) {
            throw new ArgumentNullException("value");
        }
        string[] parts = key.Split(new char[] { ':' });
        if (parts.Length != 2) {
            throw new ArgumentException("key");
        }
        string namespaceUri = this.CurrentSection().LookupPrefix(parts[0]);
        if (namespaceUri == null || namespaceUri == string.Empty) {
            throw new ArgumentException("Prefix is not binded to namespace");
        }
        AttributeEntry xmpProperty = new AttributeEntry(parts[0], parts[1], namespaceUri, value);
        this.CurrentSection().Append(XmlBinding.Create(xmpProperty, this.CurrentSection()));
    }

    /// <summary>
    /// Iterates a ToArray snapshot, so the section can change inside the loop without breaking the
    /// enumeration.
    /// </summary>
    public void Clear()
    {
        foreach (IConfigurable element in this.CurrentSection().ToArray())
        {
            this.CurrentSection().Prepend(element);
        }
    }

    /// <summary>
    /// Passes only the first entry whose key matches to Prepend and returns; any later entries with
    /// the same key are left untouched.
    /// </summary>
    public bool Remove(string key)
    {
        if (key == null) {
            throw new ArgumentNullException("Key is null");
        }
        foreach (IConfigurable item in this.CurrentSection()) {
            if (item.Current().GetKey() == key) {
                this.CurrentSection().Prepend(item);
                return true;
            }
        }
        return false;
    }

    public SettingValue this[string key]
    {
        get
        {
            // A missing key returns null rather than throwing KeyNotFoundException.
            if (key == null) {
                throw new ArgumentNullException("key is undefined type");
            }
            if (this.CurrentSection()[key] == null) {
                return null;
            }
            return this.CurrentSection()[key].Current().GetValue();
        }
        set
        {
            // Assignment is remove-then-add: null deletes the key, and any other value replaces
            // it, subject to Add's key and prefix rules.
            if (key == null) {
                throw new ArgumentNullException("key is undefined type");
            }
            this.Remove(key);
            if (value != null) {
                this.Add(key, value);
            }
        }
    }

    public ICollection<string> Keys
    {
        get
        {
            // Keys and Values build a new list on each call, so a list already returned does not
            // follow later changes to the section.
            List<string> keys = new List<string>();
            foreach (IConfigurable property in this.CurrentSection())
            {
                IConfigurable element = property;
                keys.Add(element.Current().GetKey());
            }
            return keys;
        }
    }

    public ICollection<SettingValue> Values
    {
        get
        {
            List<SettingValue> values = new List<SettingValue>();
            foreach (IConfigurable item in this.CurrentSection())
            {
                IConfigurable element = item;
                AttributeEntry property = element.Current();
                values.Add(property.GetValue());
            }
            return values;
        }
    }

    public bool IsReadOnly => false;

    public bool IsFixedSize()
    {
        return false;
    }

    public IEnumerator<KeyValuePair<string, SettingValue>> GetEnumerator()
    {
        IEnumerator<KeyValuePair<string, SettingValue>> enumerator = new SectionEnumerator(this.CurrentSection());
        return enumerator;
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        IEnumerator<KeyValuePair<string, SettingValue>> local = this.GetEnumerator();
        return local;
    }

    public void AddPairs(string key, KeyValuePair<string, SettingValue>[] xExtern2)
    {
        this.Add(key, new SettingValue(xExtern2));
    }

    public void AddValues(string key, SettingValue[] xExtern2)
    {
        this.Add(key, new SettingValue(xExtern2));
    }

    public void CopyValuesToArray(Array array, int index)
    {
        object exception = null;
        // Only an array whose exact type is object[] or KeyValuePair<string, SettingValue>[]
        // passes. Values are then set one by one, starting at index.
        if (array.GetType() != typeof(object[]) && array.GetType() != typeof(KeyValuePair<string, SettingValue>[])) {
            throw new ArgumentException("Wrong type of array");
        }
        foreach (SettingValue unconsumed in this.Values) {
            exception = unconsumed;
            array.SetValue(exception, index++);
        }
    }

    /// <summary>
    /// Copies from arrayIndex and stops as soon as the array is full, so extra entries are dropped
    /// without an error. An empty section writes nothing, but a non-empty one with arrayIndex equal
    /// to the array length throws IndexOutOfRangeException on the first write.
    /// </summary>
    public void CopyTo(KeyValuePair<string, SettingValue>[] array, int arrayIndex)
    {
        AttributeEntry property = null;
        int num = arrayIndex;
        foreach (IConfigurable property2 in this.CurrentSection())
        {
            IConfigurable element = property2;
            property = element.Current();
            array[num++] = new KeyValuePair<string, SettingValue>(property.GetKey(), property.GetValue());
            if (num >= array.Length) {
                break;
            }
        }
    }

    public int Count => this.CurrentSection().Count();

    public object SyncRoot()
    {
        return this.syncRoot;
    }

    public bool IsSynchronized()
    {
        return true;
    }

    public bool ContainsKey(string key)
    {
        bool contains = this.ContainsSection(key);
        return contains;
    }

    /// <summary>
    /// Scans for the key and then reads it through the indexer, so a hit costs two passes over the
    /// section.
    /// </summary>
    public bool TryGetValue(string key, out SettingValue value)
    {
        if (this.ContainsSection(key))
        {
            value = this[key];
            return true;
        }
        value = null;
        return false;
    }

    public void Add(KeyValuePair<string, SettingValue> item)
    {
        this.Add(item.Key, item.Value);
    }

    public bool Contains(KeyValuePair<string, SettingValue> item)
    {
        bool inIt = this.ContainsSection(item.Key);
        return inIt;
    }

    public bool Remove(KeyValuePair<string, SettingValue> item)
    {
        bool removed = this.Remove(item.Key);
        return removed;
    }

    internal INamedItemCollection CurrentSection()
    {
        return this.currentSection;
    }

    public int SectionCount()
    {
        return this.sections.Count;
    }

    /// <summary>
    /// Appends an empty section and returns its index; the current section does not change.
    /// </summary>
    public int AddNewSection()
    {
        INamedItemCollection schema = new XmlElementGroup();
        this.sections.Add(schema);
        return this.sections.IndexOf(schema);
    }

    /// <summary>
    /// Every dictionary member acts on the section chosen here. An out-of-range n throws
    /// ArgumentOutOfRangeException and leaves the current section as it was.
    /// </summary>
    public void SetCurrentIndex(int n)
    {
        this.currentSection = this.sections[n];
    }

    internal int GetSectionCount()
    {
        return this.sections.Count;
    }

    internal SettingValue GetValueByPair(string uri, string name)
    {
        SettingValue value = this[uri + ':' + name];
        return value;
    }

    /// <summary>
    /// Registers prefix for uri only when GetValue finds none. It then adds the value under
    /// uri:name only when that key reads as null, so an existing value is not overwritten.
    /// </summary>
    internal void AddIfMissing(string uri, string name, string value, string prefix)
    {
        if (this.GetValue(uri) == null) {
            this.SetValue(uri, prefix);
        }
        if (this[uri + ':' + name] == null) {
            this.Add(uri + ':' + name, new SettingValue(value));
        }
    }

    internal void RemoveKeyPair(string uri, string name)
    {
        this.Remove(uri + ':' + name);
    }

    /// <summary>
    /// Empty body: every exception routed here is discarded.
    /// </summary>
    internal static void LogException(Exception illegalValue)
    {
    }

    /// <summary>
    /// Turns the section's entry enumerator into key/value pairs, reading the key and value from
    /// each entry's Current() whenever Current is read. MoveNext and Reset pass straight through,
    /// and Dispose does nothing.
    /// </summary>
    private sealed class SectionEnumerator : IEnumerator<KeyValuePair<string, SettingValue>>, IDisposable, System.Collections.IEnumerator
    {
        private readonly IEnumerator<IConfigurable> inner;
        private readonly INamedItemCollection section;

        public SectionEnumerator(INamedItemCollection schema)
        {
            this.section = schema;
            this.inner = this.section.GetEnumerator();
        }

        public bool MoveNext()
        {
            bool next = this.inner.MoveNext();
            return next;
        }

        public void Reset()
        {
            this.inner.Reset();
        }

        object System.Collections.IEnumerator.Current => ((IEnumerator<KeyValuePair<string, SettingValue>>)this).Current;

        public KeyValuePair<string, SettingValue> Current
        {
            get
            {
                IConfigurable element = this.inner.Current;
                AttributeEntry property = element.Current();
                KeyValuePair<string, SettingValue> pair = new KeyValuePair<string, SettingValue>(property.GetKey(), property.GetValue());
                return pair;
            }
        }

        public void Dispose()
        {
        }
    }
}

/// <summary>
/// Reports the SyntaxError element kind.
/// </summary>
internal class ValueKindProvider : ColorTableWriter
{
    internal override ElementKind ValueKind()
    {
        return ElementKind.SyntaxError;
    }
}

/// <summary>
/// Holds one node and rejects null with ArgumentShapeException. The ObjectValue overload stores its
/// argument in the same Asn1Node field.
/// </summary>
internal sealed class TargetHolder
{
	private readonly Asn1Node target;

	public TargetHolder(Asn1Node inner)
	{
		if (inner == null) {
            throw new ArgumentShapeException("inner");
        }
		target = inner;
	}

	public TargetHolder(ObjectValue inner)
	{
		if (inner == null) {
            throw new ArgumentShapeException("inner");
        }
		target = inner;
    }
}

/// <summary>
/// Operator named selecteditems with one ActionTypeBase operand. It reads a value with
/// PeekAsStringValue, pushes that value's AsDouble result onto the engine's output stack, and
/// reports success every time.
/// </summary>
[Serializable]
internal sealed class ValuePushOperator : ActionRegistry3
{
    private bool initialized;

    public ValuePushOperator()
    {
        if (!initialized) {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string OperationName()
    {
        return "selecteditems";
    }

    private void InitializeOperandTypes()
    {
        base.OperandTypes = new Type[1] { typeof(ActionTypeBase) };
    }

    public override bool Execute(EvalStack engine)
    {
        ActionTypeBase opds = engine.PeekAsStringValue();
        engine.GetOutputStack().Push(opds.AsDouble());
        return true;
    }
}

/// <summary>
/// Less-than operator taking two DocumentItem operands and pushing a boolean result.
/// </summary>
[Serializable]
internal sealed class CompareOperator : ItemCatalog2
{
    private bool initialized;

    public CompareOperator()
    {
        if (!initialized) {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string OperationName()
    {
        return "lt";
    }

    private void InitializeOperandTypes()
    {
        base.OperandTypes = new Type[2]
        {
            typeof(DocumentItem),
            typeof(DocumentItem)
        };
    }

    public override bool Apply(EvalStack engine)
    {
        // The first value fetched is the right operand (digest) and the second is the left
        // (other); the result pushed is whether other is below digest.
        if (engine.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase))) {
            ActionTypeBase digest = engine.PeekAsStringValue();
            ActionTypeBase other = engine.PeekAsStringValue();
            // An integer-like left operand against a DoubleValue compares GetNumber results. For
            // example, IntegerValue 3 against DoubleValue 3.5 pushes true.
            if (other is IntegerValue || other is ComparableFlagB) {
                if (digest is DoubleValue) {
                    if (other.GetNumber() < digest.GetNumber()) {
                        engine.Push(true);
                    } else {
                        engine.Push(false);
                    }
                    return true;
                }
            }
            // Against a ComparableFlagB, the comparison uses AsInt64 on both sides.
            if (other is IntegerValue || other is ComparableFlagB) {
                if (digest is ComparableFlagB) {
                    if (other.AsInt64() < digest.AsInt64()) {
                        engine.Push(true);
                    } else {
                        engine.Push(false);
                    }
                    return true;
                }
            }
            // Every other pairing of these values falls back to CompareTo.
            if (other.CompareTo(digest) < 0) {
                engine.Push(true);
            } else {
                engine.Push(false);
            }
        } else if (engine.MatchesTypes(typeof(TextSegment6), typeof(TextSegment6))) {
            TextSegment6 digest2 = engine.PeekAsArrayRef();
            TextSegment6 other2 = engine.PeekAsArrayRef();
            if (other2.CompareTo(digest2) < 0) {
                engine.Push(true);
            } else {
                engine.Push(false);
            }
        } else {
            DocumentItem.ReportError(engine, new UnsupportedError());
        }
        return true;
    }
}

/// <summary>
/// Ellipse element that stores its bounding-box and dimension attributes as they are visited, draws
/// once both are present, and serializes them ahead of its operator code.
/// </summary>
internal sealed class EllipseShape : AttributeValue2
{
    private Attribute3 boundingBox;

    private Attribute3 ellipseDimension;

    public override void ApplyEntry(RenderContext2 shading)
    {
        // Does nothing unless both attributes are set. The four bounding floats are clamped into a
        // rectangle against the current graphics, and the two dimension floats are passed to
        // DrawEllipse with false.
        if (boundingBox != null && ellipseDimension != null) {
            float[] v2 = AttributeValue2.GetFloatQuad(boundingBox);
            RectangleF rect = AttributeValue2.GetClampedRectangle(v2, shading.GetGraphics());
            float[] vector = AttributeValue2.GetFloatPair(ellipseDimension);
            ((IDrawContext)shading.GetGraphics()).DrawEllipse(rect, vector[0], vector[1], false);
        }
    }

    public override string ElementName()
    {
        // Uses the same operator code 162 that Serialize writes, in hex form.
        return AttributeValue2.ToHexString(162);
    }

    public override void Serialize(Emitter4 writer)
    {
        // Operands are written before the operator, the box and then the dimension; a null
        // attribute is passed to WriteAttribute as is.
        AttributeValue2.WriteAttribute(boundingBox, writer);
        AttributeValue2.WriteAttribute(ellipseDimension, writer);
        writer.WriteOperator(162);
    }

    protected internal override void VisitNode(Attribute3 resource)
    {
        // Attributes with other names are ignored, and a second attribute with the same name
        // replaces the first.
        if (resource.GetName() == Aspose.Pcl.Creader.Attr.AttrName.BoundingBox) {
            boundingBox = resource;
        } else if (resource.GetName() == Aspose.Pcl.Creader.Attr.AttrName.EllipseDimension) {
            ellipseDimension = resource;
        }
    }

    public Attribute3 GetBoundingBox()
    {
        return boundingBox;
    }

    public void SetBoundingBox(Attribute3 value)
    {
        boundingBox = value;
    }

    public Attribute3 GetEllipseDimension()
    {
        return ellipseDimension;
    }

    public void SetEllipseDimension(Attribute3 value)
    {
        ellipseDimension = value;
    }
}
