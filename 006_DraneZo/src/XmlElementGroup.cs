/*
 * Keeps configurable child nodes together with a prefix-to-namespace declaration table, and
 * converts between that model and XML. LoadFromXml reads a form-data element, bare or wrapped in
 * an outer root, and takes over its prefix, namespace and declarations. It also turns the
 * attributes and child nodes of each data element into children. ToXml writes every child into one
 * data element, while BuildGroupedXml writes one data element per declared prefix.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Data packet element that groups its data values by the namespaces declared for them.
/// </summary>
internal sealed class XmlElementGroup : XFABaseNode, INamedItemCollection, IChildCollection, IEnumerable<IConfigurable>, IEnumerable, IXmlElementAccessor, IConfigurable, IXmlNodeAccess
{
    /// <summary>
    /// Starts from a table value; LoadFromXml replaces it with the loaded element's prefix.
    /// </summary>
    private string _occurDescPrefix = StringTable5.Lookup(-844225232);
    /// <summary>
    /// Declarations keyed by prefix; each prefix keeps the first namespace registered for it.
    /// </summary>
    private readonly Dictionary<string, string> _occurDescAttributes = new Dictionary<string, string>();
    /// <summary>
    /// Returned by GetLocalName and used as the namespace of generated elements and the namespace
    /// MatchesXml requires.
    /// </summary>
    private string _occurDescNamespace = StringTable5.Lookup(-844225082);
    private System.Xml.XmlNamespaceManager _namespaceManager;
    private IMatcher _matcher;


    /// <summary>
    /// Creates an instance by XmlNode.
    /// </summary>
    /// <param name="xmlNode">Input param that should contain XML node.</param>
    public XmlElementGroup(System.Xml.XmlNode xmlNode)
        : base(xmlNode, null, true)
    {
    }

    /// <summary>
    /// Creates an empty instance.
    /// </summary>
    public XmlElementGroup()
        : base(null, true)
    {

    }

    /// <summary>
    ///  Returns the XML representation of this element containing its attributes and all nested elements.
    /// </summary>
    /// <returns>Node of type XmlNode</returns>
    public override XmlNode ToXml()
    {

        // Outer wrapper with fixed table names; the form-data element below uses this instance's
        // prefix and namespace.
        XmlElement xRoot = XmlBinding.GetDocument().CreateElement(StringTable5.Lookup(-844726322), StringTable5.Lookup(-844225981), StringTable5.Lookup(-844225963));
        XmlElement xFormData = XmlBinding.GetDocument().CreateElement(GetPrefix(), StringTable5.Lookup(-844225952), GetLocalName());
        xRoot.AppendChild(xFormData);
        var xData = XmlBinding.GetDocument().CreateElement(GetPrefix(), StringTable5.Lookup(-844764663), GetLocalName());
        // Marker attribute with an empty value; LoadFromXml recognises the same name and does not
        // turn it into a child.
        var occur = XmlBinding.GetDocument().CreateAttribute(GetPrefix(), StringTable5.Lookup(-844939767), GetLocalName());
        occur.Value = string.Empty;

        xData.Attributes.Append(occur);
        // Each declared prefix becomes an attribute named by a table prefix plus the key, holding
        // its namespace.
        foreach (KeyValuePair<string, string> item in _occurDescAttributes)
        {
            var xAttribute = XmlBinding.GetDocument().CreateAttribute(StringTable5.Lookup(-845110166) + item.Key);
            xAttribute.Value = item.Value.ToString();
            xData.Attributes.Append(xAttribute);
        }
        xFormData.AppendChild(xData);

        // All children go into this single data element, whatever their path.
        foreach (IConfigurable data in this)
        {
            xData.AppendChild(data.ToXml());
        }
        return xRoot;
    }

    /// <summary>
    /// Builds the data element with one data node per declared namespace.
    /// </summary>
    /// <returns> An instance of XmlNode</returns>
    public XmlNode BuildGroupedXml()
    {
        XmlElement xRoot = XmlBinding.GetDocument().CreateElement(StringTable5.Lookup(-844726322), StringTable5.Lookup(-844225981), StringTable5.Lookup(-844225963));

        var xFormData = XmlBinding.GetDocument().CreateElement(GetPrefix(), StringTable5.Lookup(-844225952), GetLocalName());
        // Counts the data elements written, so the fallback below runs only when no group produced
        // one.
        int counter = 0;
        XmlElement xData = null;
        foreach (KeyValuePair<string, string> item in _occurDescAttributes)
        {
            // The key equal to the prefix field's initial table value is not a group: its
            // namespace goes onto the form-data element as an attribute.
            if (item.Key == StringTable5.Lookup(-844225232)) {
                xFormData.SetAttribute(StringTable5.Lookup(-844225853), item.Value);
                continue;
            }
            // One data element per remaining prefix; for example, entries {p1: u1, p2: u2} give
            // two data elements, each declaring its own prefix.
            xData = XmlBinding.GetDocument().CreateElement(GetPrefix(), StringTable5.Lookup(-844764663), GetLocalName());
            var xDataAttribute = XmlBinding.GetDocument().CreateAttribute(GetPrefix(), StringTable5.Lookup(-844939767), GetLocalName());
            xDataAttribute.Value = string.Empty;
            xData.Attributes.Append(xDataAttribute);
            xData.SetAttribute(StringTable5.Lookup(-845110166) + item.Key, item.Value);
            foreach (IConfigurable data in this)
            {
                // Only children whose path equals this key go here; when at least one group
                // exists, a child whose path matches no key is not written.
                if (data.Current().GetPath().ToString() == item.Key.ToString())
                {
                    // One specific text node, picked by table-defined node name and path, is
                    // marked suppressed before serialising.
                    if (data.Current().GetNodeName() == StringTable5.Lookup(-844710474) && data.Current().GetPath() == StringTable5.Lookup(-844731965) && data is XmlTextNode)
                    {
                        (data as XmlTextNode).SetSuppressed(true);
                    }
                    xData.AppendChild(data.ToXml());
                }
            }

            xFormData.AppendChild(xData);
            counter++;
        }
        // With no groups, including the case where only the skipped key exists, one data element
        // collects the children whose path is empty.
        if (counter == 0)
        {
            xData = XmlBinding.GetDocument().CreateElement(GetPrefix(), StringTable5.Lookup(-844764663), GetLocalName());
            var xDataAttribute = XmlBinding.GetDocument().CreateAttribute(GetPrefix(), StringTable5.Lookup(-844939767), GetLocalName());
            xDataAttribute.Value = string.Empty;
            xData.Attributes.Append(xDataAttribute);
            foreach (IConfigurable data in this)
            {
                if (data.Current().GetPath().ToString() == string.Empty)
                    xData.AppendChild(data.ToXml());
            }
            xFormData.AppendChild(xData);
        }
        xRoot.AppendChild(xFormData);
        return xRoot;
    }

    /// <summary>
    /// Fills this instance using the given node.
    /// </summary>
    /// <param name="koreXFABaseNode">An instance of DOM XmlNode class.</param>
    /// <exception cref="ArgumentException">Supplied node does not represent valid data.</exception>
    public override void LoadFromXml(XmlNode koreXFABaseNode)
    {
        // Non-matching input raises ArgumentException, so the steps below can assume the form-data
        // element or its wrapper.
        if (!MatchesXml(koreXFABaseNode))
        {
            throw new ArgumentException(StringTable5.Lookup(-844225837));
        }

        // For the wrapper, MatchesXml has already checked that the first child is the form-data
        // element.
        if (koreXFABaseNode.LocalName == StringTable5.Lookup(-844225981))
        {
            koreXFABaseNode = koreXFABaseNode.FirstChild;
        }

        this._occurDescPrefix = koreXFABaseNode.Prefix;
        // Must follow the prefix assignment, because GetPrefix now returns the loaded prefix whose
        // namespace is resolved here.
        this._occurDescNamespace = koreXFABaseNode.GetNamespaceOfPrefix(GetPrefix());
        // Attributes with the table declaration prefix are registered as namespaces; a prefix
        // already known keeps its first value.
        foreach (XmlAttribute nsAttribute in koreXFABaseNode.Attributes) {
            if (nsAttribute.Prefix == StringTable5.Lookup(-844732482)) {
                this.AddOccurDescNamespace(nsAttribute.LocalName, nsAttribute.Value);
            }
        }

        foreach (XmlNode occurElement in koreXFABaseNode.ChildNodes)
        {
            // Non-element children such as text have null Attributes and are skipped here.
            if (occurElement.Attributes != null)
            {
                foreach (XmlAttribute occurAttr in occurElement.Attributes) {
                    if (occurAttr.Prefix == StringTable5.Lookup(-844732482)) {
                        AddOccurDescNamespace(occurAttr.LocalName, occurAttr.Value);
                    } else if (occurAttr.LocalName != StringTable5.Lookup(-844939767)) {

                        // Other attributes, apart from the marker, become attribute children; an
                        // unprefixed attribute takes its element's prefix.
                        string prefix = occurAttr.Prefix;
                        if (occurAttr.Prefix == string.Empty)
                        {
                            prefix = occurElement.Prefix;
                        }
                        // The key is the prefix, a table separator and the local name, so the same
                        // attribute on several data elements is added only once.
                        if (this[prefix + StringTable5.Lookup(-844756051) + occurAttr.LocalName] == null)
                        {
                            IConfigurable field = XmlBinding.Create(new AttributeEntry(prefix, occurAttr.LocalName, occurElement.GetNamespaceOfPrefix(prefix), (SettingValue)occurAttr.Value), this);
                            if (null != field)
                            {
                                Append(field);
                            }
                        }
                    }
                }
            }

            foreach (XmlNode childnode in occurElement.ChildNodes)
            {
                // Each child node goes through XmlBinding.Create, and null results are skipped.
                IConfigurable child = XmlBinding.Create(childnode, this);
                if (null != child)
                {
                    Append(child);
                }
            }
        }
    }

    protected override bool CanAddChild(IConfigurable data)
    {
        if (!base.CanAddChild(data))
        {
            return false;
        }

        // Refuses a second child with the same full name once the base checks pass.
        if (this[data.Current().GetFullName()] != null)
        {
            return false;
        }
        return true;
    }


    /// <summary>
    /// Determines whether the given node holds data that this instance can load.
    /// </summary>
    /// <param name="koreXFABaseNode">Input param.</param>
    /// <returns><c>true</c> if the node can be loaded, otherwise false</returns>
    public override bool MatchesXml(XmlNode koreXFABaseNode)
    {
        // Two shapes are accepted: the form-data element itself, or the table-named wrapper whose
        // first child node is the form-data element. In both, the form-data namespace must equal
        // the current GetLocalName value.
        XmlNode node = koreXFABaseNode;
        if (node == null || node.NodeType != XmlNodeType.Element)
        {
            return false;
        }
        if (node.LocalName == StringTable5.Lookup(-844225952)
            && node.GetNamespaceOfPrefix(node.Prefix) == GetLocalName())
        {
            return true;
        }
        return node.LocalName == StringTable5.Lookup(-844225981)
            && node.GetNamespaceOfPrefix(node.Prefix) == StringTable5.Lookup(-844225963)
            && node.HasChildNodes && node.FirstChild.LocalName == StringTable5.Lookup(-844225952)
            && node.FirstChild.GetNamespaceOfPrefix(node.FirstChild.Prefix) == GetLocalName();
    }

    public override MatchResult2 Footer()
    {
        return MatchResult2.Group;
    }

    public void AddOccurDescNamespace(string key, string keyValue)
    {
        lock (GetLock())
        {
            // The value is checked before the key, so when both are empty the value error is
            // thrown.
            if (keyValue == null || keyValue == string.Empty)
            {
                throw new ArgumentNullException(StringTable5.Lookup(-844225805));
            }
            if (key == null || key == string.Empty)
            {
                throw new ArgumentNullException(StringTable5.Lookup(-844225800));
            }
            // A known prefix is kept silently, with no error and no namespace manager update.
            if (_occurDescAttributes.ContainsKey(key))
            {
                return;
            }
            try
            {
                // A trial element creation validates the prefix and namespace pair; on failure
                // nothing is stored.
                XmlBinding.GetDocument().CreateElement(key, StringTable5.Lookup(-844709241), keyValue);
            }
            catch (Exception)
            {
                throw new ArgumentException(StringTable5.Lookup(-844225907));
            }
            _occurDescAttributes.Add(key, keyValue);
            GetNamespaceManager().AddNamespace(key, keyValue);
        }
    }

    public void AddOccurDescNamespace(string prefix, string value, string path)
    {
    }

    /// <summary>
    /// Maps a prefix to its declared namespace, or returns null when the prefix is unknown.
    /// </summary>
    public string LookupPrefix(string key)
    {
        return ResolveNamespaceCore(key, false);
    }

    internal string ResolveNamespaceCore(string key, bool strict)
    {
        if (_occurDescAttributes.ContainsKey(key))
        {
            return _occurDescAttributes[key];
        }
        return null;
    }

    /// <summary>
    /// Reverse lookup: when several prefixes share a namespace, the first one in dictionary
    /// enumeration order is returned.
    /// </summary>
    public string LookupNamespace(string keyValue)
    {
        foreach (var attribute in _occurDescAttributes)
        {
            if (attribute.Value == keyValue)
            {

                return attribute.Key;
            }
        }
        return null;
    }


    private System.Xml.XmlNamespaceManager DescriptionNsManager()
    {
        System.Xml.XmlNamespaceManager xmlNsManager = new System.Xml.XmlNamespaceManager(XmlBinding.GetDocument().NameTable);
        return xmlNsManager;
    }

    public System.Xml.XmlNamespaceManager GetNamespaceManager() {

        // Created once, so later AddOccurDescNamespace calls accumulate in the same manager.
        if (_namespaceManager == null)
        {
            _namespaceManager = DescriptionNsManager();
        }
        return _namespaceManager;

    }

    public string GetPrefix()
    {
        return _occurDescPrefix;
    }

    public string GetLocalName()
    {
        return _occurDescNamespace;
    }

    public IMatcher GetNode()
    {
        if (_matcher == null)
        {
            // Built once and cached: a chain of three matchers, each bound to this instance.
            _matcher = new ChainedMatcher(new XmlTextNode(this)).SetNext(new ChainedMatcher(new TextNode2(this)).SetNext(new ChainedMatcher(new ElementNode8(this))));
        }
        return _matcher;
    }

    public string GetXMLSchemaNamespaceUri()
    {
        // This and the getters below fill one table format string with the current prefix and a
        // different table name, so they follow the prefix loaded by LoadFromXml.
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844755475));
    }

    public string GetInnerText()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844686993));
    }

    public string GetOuterXml()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844225134));
    }

    public string GetValue()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844225128));
    }

    public string GetAttribute()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844740074));
    }

    public string GetXPath()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844764663));
    }

    public string GetSchemaType()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844225860));
    }

    public string GetBaseUri()
    {
        string xsDescriptor = StringTable5.Lookup(-845092961);

        return string.Format(xsDescriptor, GetPrefix(), StringTable5.Lookup(-844225716));
    }

    public override AttributeEntry Current()
    {
        lock (GetLock())
        {
            // Sized from Count before enumerating; each child adds one full-name and setting-value
            // pair, in enumeration order.
            var keys = new KeyValuePair<string, SettingValue>[Count()];
            int index = 0;
            AttributeEntry innerKeys = null;
            KeyValuePair<string, SettingValue> pair;
            foreach (IConfigurable node in this)
            {
                innerKeys = node.Current();
                pair = new KeyValuePair<string, SettingValue>(innerKeys.GetFullName(), innerKeys.GetSettingValue());
                keys[index++] = pair;
            }
            // Rebuilt on every call around the previous base entry, so the result reflects the
            // children at call time.
            SetCurrent(new AttributeEntry(base.Current(), new SettingValue(keys)));
            return base.Current();
        }
    }

    public IConfigurable this[string name]
    {
        get
        {
            // Linear search that returns the first child with this full name, or null; CanAddChild
            // and LoadFromXml treat null as absent.
            foreach (IConfigurable item in this)
            {
                if (item.Current().GetFullName() == name)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
