/*
 * Keeps a collection of entries together with a prefix-to-URI namespace map and converts both to
 * and from XML. SetXmlNode reads an element, or a wrapper whose first child is that element, and
 * adopts its prefix and namespace as XFA_Prefix and XFA_URI. It also registers declared namespaces
 * through AddNamespace3 and turns attributes and grandchildren into entries. GetXmlNode writes the
 * reverse shape with all entries under one group element, while BuildGroupedXml writes one group
 * per registered prefix. Namespace registration and entry snapshots run under the object lock, and
 * the namespace manager and path node are built on first use and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;

internal sealed class XmlNodeContainer : ItemCollection15, IStyleCollection, IItemCollection, IEnumerable<IEntryCollection>, System.Collections.IEnumerable, IXmlNamespaceResolver2, IEntryCollection, IXmlNodeHolder
{
    /// <summary>
    /// Built on first call to GetNodeKind and reused afterwards.
    /// </summary>
    private IPathNode nodeKind;
    /// <summary>
    /// Starts from a decoded default; SetXmlNode replaces it with the namespace of the loaded
    /// element, and IsValidNode compares against the current value.
    /// </summary>
    private string XFA_URI = StringDecoder2.GetString(1581220784);
    /// <summary>
    /// Maps prefix to namespace URI; the first URI registered for a prefix is kept, and later
    /// duplicates are ignored.
    /// </summary>
    private readonly DefaultingDictionary<string, string> m_namespaceMap = new DefaultingDictionary<string, string>();
    private string XFA_Prefix = StringDecoder2.GetString(1581220798);
    /// <summary>
    /// Created on demand by GetNamespaceManager and kept in step with m_namespaceMap by
    /// AddNamespace3.
    /// </summary>
    private XmlNamespaceManager nameSpace = null;
    public XmlNodeContainer(XmlNode node)
       : base(node, null, true) { }
    public XmlNodeContainer() : base(null, true) { }

    /// <summary>
    /// Builds an outer element, an inner element in XFA_URI, and a single group element that holds
    /// every entry's XML. The group also carries one attribute per namespace map entry, named by a
    /// decoded prefix plus the map key. All nodes come from NodeFactory4's shared document, so
    /// entries must return nodes from that same document for AppendChild to accept them.
    /// </summary>
    public override XmlNode GetXmlNode()
    {
        XmlElement xmlElement;
        XmlElement xmlElement1 = NodeFactory4.GetDocument().CreateElement(StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1581223629), StringDecoder2.GetString(1581223619));
        XmlElement xmlElement2 = NodeFactory4.GetDocument().CreateElement(XFA_Prefix, StringDecoder2.GetString(1581223662), XFA_URI);
        xmlElement1.AppendChild(xmlElement2);
        xmlElement = NodeFactory4.GetDocument().CreateElement(XFA_Prefix, StringDecoder2.GetString(1580487018), XFA_URI);
        XmlAttribute xmlAttribute = NodeFactory4.GetDocument().CreateAttribute(XFA_Prefix, StringDecoder2.GetString(1580374728), XFA_URI);
        // The group element always gets this attribute with an empty value; SetXmlNode skips an
        // attribute with this same decoded name when reading back.
        xmlAttribute.Value = string.Empty;
        xmlElement.Attributes.Append(xmlAttribute);
        XmlAttribute xmlAttribute2;
        foreach (KeyValuePair<string, string> keyValuePair in m_namespaceMap)
        {
            xmlAttribute2 = NodeFactory4.GetDocument().CreateAttribute(StringDecoder2.GetString(1580269599) + keyValuePair.Key);
            xmlAttribute2.Value = keyValuePair.Value.ToString();
            xmlElement.Attributes.Append(xmlAttribute2);
        }
        xmlElement2.AppendChild(xmlElement);
        foreach (IEntryCollection node in this)
        {
            xmlElement.AppendChild(node.GetXmlNode());
        }
        return xmlElement1;
    }

    /// <summary>
    /// Collects entries whose entry code, as a string, equals formName, keeping collection order;
    /// it returns an empty list when none match.
    /// </summary>
    private List<IEntryCollection> GetNodeList(string formName)
    {
        IEntryCollection node = null;
        List<IEntryCollection> list = new List<IEntryCollection>();
        foreach (IEntryCollection node2 in this)
        {
            node = node2;
            if (node.GetEntry().GetCode().ToString() == formName)
            {
                list.Add(node);
            }
        }
        return list;
    }

    /// <summary>
    /// Writes one group element per registered prefix except one special key, which becomes an
    /// attribute on the inner element instead. Each group holds only the entries whose code equals
    /// that prefix, so entries matching no prefix are left out. If no groups were written, one
    /// fallback group holds the entries whose code is empty; this includes the case where the map
    /// holds only the special key.
    /// </summary>
    public XmlNode BuildGroupedXml()
    {
        XmlElement xmlElement = null;
        int groupCount = 0;
        XmlElement xmlElement1 = NodeFactory4.GetDocument().CreateElement(StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1581223629), StringDecoder2.GetString(1581223619));
        XmlAttribute rootAttribute = NodeFactory4.GetDocument().CreateAttribute(StringDecoder2.GetString(1580719855), StringDecoder2.GetString(1581223648), StringDecoder2.GetString(1581223619));
        rootAttribute.Value = StringDecoder2.GetString(1581223668);
        XmlElement xmlElement2 = NodeFactory4.GetDocument().CreateElement(XFA_Prefix, StringDecoder2.GetString(1581223662), XFA_URI);
        xmlElement1.AppendChild(xmlElement2);
        foreach (KeyValuePair<string, string> keyValuePair in m_namespaceMap)
        {
            // The compared string is decoded from the same id as XFA_Prefix's initial value.
            if (keyValuePair.Key == StringDecoder2.GetString(1581220798))
            {
                xmlElement2.SetAttribute(StringDecoder2.GetString(1581222221), keyValuePair.Value);
                continue;
            }
            xmlElement = NodeFactory4.GetDocument().CreateElement(XFA_Prefix, StringDecoder2.GetString(1580487018), XFA_URI);
            XmlAttribute xmlAttribute = NodeFactory4.GetDocument().CreateAttribute(XFA_Prefix, StringDecoder2.GetString(1580374728), XFA_URI);
            xmlAttribute.Value = string.Empty;
            xmlElement.Attributes.Append(xmlAttribute);
            xmlElement.SetAttribute(StringDecoder2.GetString(1580269599) + keyValuePair.Key, keyValuePair.Value);
            foreach (IEntryCollection node in this)
            {
                if (node.GetEntry().GetCode().ToString() == keyValuePair.Key.ToString())
                {
                    // Entries with this particular detail and code that are XmlTextElement
                    // instances are switched to suppress an attribute before serializing. The flag
                    // is set on the stored entry itself and is not reset here.
                    if (node.GetEntry().GetDetail() == StringDecoder2.GetString(1580670824) && node.GetEntry().GetCode() == StringDecoder2.GetString(1580714192) && node is XmlTextElement)
                    {
                        ((XmlTextElement)node).SetSuppressAttribute(true);
                    }
                    xmlElement.AppendChild(node.GetXmlNode());
                }
            }
            xmlElement2.AppendChild(xmlElement);
            // Counts written groups so the fallback below runs only when the loop produced none.
            groupCount++;
        }
        if (groupCount == 0)
        {
            xmlElement = NodeFactory4.GetDocument().CreateElement(XFA_Prefix, StringDecoder2.GetString(1580487018), XFA_URI);
            XmlAttribute xmlAttribute3 = NodeFactory4.GetDocument().CreateAttribute(XFA_Prefix, StringDecoder2.GetString(1580374728), XFA_URI);
            xmlAttribute3.Value = string.Empty;
            xmlElement.Attributes.Append(xmlAttribute3);
            foreach (IEntryCollection node in this)
            {
                if (node.GetEntry().GetCode().ToString() == string.Empty)
                {
                    xmlElement.AppendChild(node.GetXmlNode());
                }
            }
            xmlElement2.AppendChild(xmlElement);
        }
        return xmlElement1;
    }

    /// <summary>
    /// Throws ArgumentException unless IsValidNode accepts the node, so it must match the current
    /// XFA_URI. Nothing existing is removed; loaded namespaces and entries are added to what the
    /// container already holds.
    /// </summary>
    public override void SetXmlNode(XmlNode node)
    {
        XmlAttribute xmlAttribute = default(XmlAttribute);
        if (!IsValidNode(node))
        {
            throw new ArgumentException(StringDecoder2.GetString(1581222237));
        }
        if (node.LocalName == StringDecoder2.GetString(1581223629))
        {
            node = node.FirstChild;
        }
        // The prefix and URI must be taken from the loaded node here, before the attribute loop,
        // because GetXmlNode and the name-formatting methods reuse them.
        XFA_Prefix = node.Prefix;
        XFA_URI = node.GetNamespaceOfPrefix(XFA_Prefix);
        foreach (XmlAttribute xmlAttribute2 in node.Attributes)
        {
            xmlAttribute = xmlAttribute2;
            if (xmlAttribute.Prefix == StringDecoder2.GetString(1580712287))
            {
                string localName = xmlAttribute.LocalName;
                string value = xmlAttribute.Value;
                // AddNamespace3 throws on an empty value, so a declaration with an empty URI
                // aborts the load partway through.
                AddNamespace3(localName, value);
            }
        }
        foreach (XmlNode xmlNode in node.ChildNodes)
        {
            if (xmlNode.Attributes != null)
            {
                foreach (XmlAttribute xmlAttribute3 in xmlNode.Attributes)
                {
                    if (xmlAttribute3.Prefix == StringDecoder2.GetString(1580712287))
                    {
                        AddNamespace3(xmlAttribute3.LocalName, xmlAttribute3.Value);
                    }
                    else if (xmlAttribute3.LocalName != StringDecoder2.GetString(1580374728))
                    {
                        string text = xmlAttribute3.Prefix;
                        if (xmlAttribute3.Prefix == string.Empty)
                        {
                            // An unprefixed attribute takes its element's prefix, so its key and
                            // namespace follow the group it sits in.
                            text = xmlNode.Prefix;
                        }
                        // An attribute becomes an entry only when no entry with that prefixed name
                        // exists yet, so repeated attributes keep the first value.
                        if (this[text + StringDecoder2.GetString(1580706436) + xmlAttribute3.LocalName] == null)
                        {
                            Address2 address = new Address2(text, xmlAttribute3.LocalName, xmlNode.GetNamespaceOfPrefix(text), (DynamicValue)xmlAttribute3.Value);
                            IEntryCollection entry = NodeFactory4.CreateFromValue(address, this);
                            if (entry != null)
                            {
                                Add(entry);
                            }
                        }
                    }
                }
            }
            foreach (XmlNode xmlNode2 in xmlNode.ChildNodes)
            {
                // Each grandchild becomes an entry through NodeFactory4; null results are nodes
                // the factory does not turn into an entry, and they are dropped.
                IEntryCollection entry2 = NodeFactory4.CreateFromXml(xmlNode2, this);
                if (entry2 != null)
                {
                    Add(entry2);
                }
            }
        }
    }

    /// <summary>
    /// Accepts either the inner element itself in XFA_URI, or the wrapper element in its own
    /// namespace whose first child is that inner element. Null and non-element nodes return false.
    /// </summary>
    public override bool IsValidNode(XmlNode node)
    {
        bool flag = node == null || node.NodeType != XmlNodeType.Element;
        bool flag2;
        if (flag)
        {
            flag2 = false;
        }
        else
        {
            bool flag3 = node.LocalName == StringDecoder2.GetString(1581223662) && node.GetNamespaceOfPrefix(node.Prefix) == XFA_URI;
            if (flag3)
            {
                flag2 = true;
            }
            else
            {
                bool flag4 = node.LocalName == StringDecoder2.GetString(1581223629) && node.GetNamespaceOfPrefix(node.Prefix) == StringDecoder2.GetString(1581223619) && node.HasChildNodes && node.FirstChild.LocalName == StringDecoder2.GetString(1581223662) && node.FirstChild.GetNamespaceOfPrefix(node.FirstChild.Prefix) == XFA_URI;
                if (flag4)
                {
                    flag2 = true;
                }
                else
                {
                    flag2 = false;
                }
            }
        }
        return flag2;
    }

    public override NodeKind4 GetKind()
    {
        return NodeKind4.Container;
    }

    /// <summary>
    /// Runs under the object lock and is released only if the lock was taken. Empty URI or prefix
    /// throws ArgumentNullException, with the URI checked first. An already known prefix returns
    /// silently, keeping the original URI. The prefix and URI are tried on a throwaway
    /// CreateElement call; any failure there becomes ArgumentException before either map is
    /// changed.
    /// </summary>
    public void AddNamespace3(string prefix, string uri)
    {
        object objectLock = _GetObjectLock();
        bool flag = false;
        try
        {
            Monitor.Enter(objectLock, ref flag);
            if (uri == null || uri == string.Empty)
            {
                throw new ArgumentNullException(StringDecoder2.GetString(1581222269));
            }
            if (prefix == null || prefix == string.Empty)
            {
                throw new ArgumentNullException(StringDecoder2.GetString(1581222262));
            }
            if (m_namespaceMap.ContainsKey(prefix))
            {
                return;
            }
            try
            {
                NodeFactory4.GetDocument().CreateElement(prefix, StringDecoder2.GetString(1580690984), uri);
            }
            catch (Exception)
            {
                throw new ArgumentException(StringDecoder2.GetString(1581222155));
            }
            m_namespaceMap.Add(prefix, uri);
            GetNamespaceManager().AddNamespace(prefix, uri);
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(objectLock);
            }
        }
    }

    public void AddNamespace2(string prefix, string uri, string location) { }

    /// <summary>
    /// Returns null for an unknown prefix; the bool argument passed to GetNamespaceUri does not
    /// affect the lookup.
    /// </summary>
    public string LookupNamespace(string prefix)
    {
        string text = GetNamespaceUri(prefix, false);
        return text;
    }

    internal string GetNamespaceUri(string prefix, bool option)
    {
        bool flag = m_namespaceMap.ContainsKey(prefix);
        string text;
        if (flag)
        {
            text = m_namespaceMap[prefix];
        }
        else
        {
            text = null;
        }
        return text;
    }

    /// <summary>
    /// Linear scan that returns the first prefix mapped to uri, or null if none is.
    /// </summary>
    public string LookupPrefix(string uri)
    {
        foreach (KeyValuePair<string, string> keyValuePair in m_namespaceMap)
        {
            if (keyValuePair.Value == uri)
            {
                return keyValuePair.Key;
            }
        }
        return null;
    }

    private XmlNamespaceManager _CreateNameSpace()
    {
        // Shares the factory document's NameTable.
        XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(NodeFactory4.GetDocument().NameTable);
        return xmlNamespaceManager;
    }

    public XmlNamespaceManager GetNamespaceManager()
    {
        bool flag = nameSpace == null;
        if (flag)
        {
            nameSpace = _CreateNameSpace();
        }
        XmlNamespaceManager xmlNamespaceManager = nameSpace;
        return xmlNamespaceManager;
    }

    public string GetNamespaceUri()
    {
        string text = XFA_Prefix;
        return text;
    }

    public string GetLocalName()
    {
        string text = XFA_URI;
        return text;
    }

    public IPathNode GetNodeKind()
    {
        bool flag = nodeKind == null;
        if (flag)
        {
            // Chains three resolvers, for text, structure-tree and element nodes, each wrapping
            // this container; the chain is built once and cached.
            nodeKind = new SuccessorResolver(new XmlTextElement(this)).Combine(new SuccessorResolver(new StructureTreeNode(this)).Combine(new SuccessorResolver(new ElementNode(this))));
        }
        IPathNode pathNode = nodeKind;
        return pathNode;
    }

    public string GetBaseUri()
    {
        // This method and the seven after it each fill the same decoded format string with
        // GetNamespaceUri() and a different decoded name. GetNamespaceUri() returns XFA_Prefix, so
        // every result changes after SetXmlNode loads a node with another prefix.
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1580704460));
        return text;
    }

    public string GetValue()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1580631168));
        return text;
    }

    public string GetNodeName()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1581220380));
        return text;
    }

    public string GetEventNS()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1581220374));
        return text;
    }

    public string GetInnerXml()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1580722983));
        return text;
    }

    public string GetOuterXml()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1580487018));
        return text;
    }

    public string GetCompositeEvent()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1581222202));
        return text;
    }

    public string GetDefaultNamespace()
    {
        string text = string.Format(StringDecoder2.GetString(1580289442), GetNamespaceUri(), StringDecoder2.GetString(1581222346));
        return text;
    }

    /// <summary>
    /// Under the object lock, it snapshots each entry's description and owner info into an array
    /// sized by GetCount(). It then stores that array as a new value wrapping the base entry and
    /// returns the refreshed base entry. Every call rebuilds the snapshot.
    /// </summary>
    public override Address2 GetEntry()
    {
        object objectLock = _GetObjectLock();
        KeyValuePair<string, DynamicValue>[] array;
        int num;
        Address2 entry;
        bool flag = false;
        try
        {
            Monitor.Enter(objectLock, ref flag);
            array = new KeyValuePair<string, DynamicValue>[GetCount()];
            num = 0;
            foreach (IEntryCollection node in this)
            {
                entry = node.GetEntry();
                array[num++] = new KeyValuePair<string, DynamicValue>(entry.Describe(), entry.GetOwnerInfo());
            }
            SetValue(new Address2(base.GetEntry(), new DynamicValue(array)));
            return base.GetEntry();
        }
        finally
        {
            if (flag)
            {
                Monitor.Exit(objectLock);
            }
        }
    }

    /// <summary>
    /// Linear search by each entry's Describe() text, returning the first match, or null when no
    /// entry has that name.
    /// </summary>
    public IEntryCollection this[string name]
    {
        get
        {
            foreach (IEntryCollection node in this)
            {
                bool flag = node.GetEntry().Describe() == name;
                if (flag)
                {
                    return node;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Besides the base checks, it rejects any item whose Describe() name is already present, which
    /// keeps entry names unique in the collection.
    /// </summary>
    protected override bool IsValidItem(IEntryCollection item)
    {
        bool flag = !base.IsValidItem(item);
        bool flag2;
        if (flag)
        {
            flag2 = false;
        }
        else
        {
            bool flag3 = this[item.GetEntry().Describe()] != null;
            if (flag3)
            {
                flag2 = false;
            }
            else
            {
                flag2 = true;
            }
        }
        return flag2;
    }
}
