/*
 * Holds a collection of config nodes and a prefix-to-URI namespace table, and converts between
 * them and XML. SetNode reads an element, either bare or inside an outer wrapper element. It takes
 * that element's prefix and namespace, registers namespace attributes, and turns child attributes
 * and grandchild elements into nodes through abqy.hahf. GetNode and BuildGroupedXml write the
 * collection back out inside the same wrapper, either flat or grouped per registered prefix. The
 * indexer and CanContain keep child names, as given by clqf(), unique, and RegisterNamespace and
 * GetNodeInfo share the lock from hahb().
 */
using DraneZo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

internal sealed class ConfigSection : NamespacedNodeBase, IElementCollection, INodeSerializable, System.Collections.Generic.IEnumerable<IConfigNode>, System.Collections.IEnumerable, INodeContext, IConfigNode, IXmlNodeHolder
{
    /// <summary>
    /// Built on the first Rules() call and reused after that.
    /// </summary>
    private IXmlConverter converter;
    /// <summary>
    /// These initial values are replaced by SetNode with the prefix and namespace of the element it
    /// reads.
    /// </summary>
    private string currentNamespaceUri = StringTable2.GetString2(-1500188668);
    /// <summary>
    /// Maps prefix to URI; keys are unique and the first registration of a prefix is kept.
    /// </summary>
    private readonly NamespaceDictionary<string, string> namespaceMap = new NamespaceDictionary<string, string>();
    private string currentPrefix = StringTable2.GetString2(-1500188662);
    /// <summary>
    /// Created lazily by NamespaceManager() and kept in step with namespaceMap by
    /// RegisterNamespace.
    /// </summary>
    private System.Xml.XmlNamespaceManager namespaceManager = null;

    public ConfigSection(XmlNode xmlNode) : base(xmlNode, null, true)
    {
    }

    public ConfigSection() : base(null, true)
    {
    }

    public override XmlNode GetNode()
    {
        XmlElement xmlElement;
        // Builds the wrapper, then an element in this section's prefix and namespace, then one
        // content element holding the namespace attributes and every child's XML; the wrapper is
        // what is returned.
        System.Xml.XmlElement xmlElement2 = abqy.hahd().CreateElement(StringTable2.GetString2(-1499687813), StringTable2.GetString2(-1500197959), StringTable2.GetString2(-1500197961));
        System.Xml.XmlElement xmlElement3 = abqy.hahd().CreateElement(Prefix(), StringTable2.GetString2(-1500198054), NamespaceUri());
        xmlElement2.AppendChild(xmlElement3);
        xmlElement = abqy.hahd().CreateElement(Prefix(), StringTable2.GetString2(-1499528874), NamespaceUri());
        // An attribute with an empty value; SetNode skips an attribute of this local name when
        // reading back.
        System.Xml.XmlAttribute xmlAttribute = abqy.hahd().CreateAttribute(Prefix(), StringTable2.GetString2(-1499867585), NamespaceUri());
        xmlAttribute.Value = string.Empty;
        xmlElement.Attributes.Append(xmlAttribute);
        // Adds one attribute per registered prefix, named by a fixed string followed by the prefix
        // and holding its URI.
        foreach (System.Collections.Generic.KeyValuePair<string, string> item in namespaceMap)
        {
            System.Xml.XmlAttribute xmlAttribute2 = abqy.hahd().CreateAttribute(StringTable2.GetString2(-1499828116) + item.Key);
            xmlAttribute2.Value = item.Value.ToString();
            xmlElement.Attributes.Append(xmlAttribute2);
        }

        xmlElement3.AppendChild(xmlElement);
        foreach (IConfigNode item2 in this)
        {
            xmlElement.AppendChild(item2.GetNode());
        }

        return xmlElement2;
    }

    /// <summary>
    /// Returns the children whose clpw() text equals prefix, in enumeration order, or an empty list
    /// when none match.
    /// </summary>
    private System.Collections.Generic.List<IConfigNode> GetNodesWithPrefix(string prefix)
    {
        IConfigNode item = null;
        var list = new System.Collections.Generic.List<IConfigNode>();
        foreach (var item2 in this)
        {
            if (item2.GetNodeInfo().clpw().ToString() != prefix) continue;
            item = item2;
            list.Add(item);
        }

        return list;
    }

    public System.Xml.XmlNode BuildGroupedXml()
    {
        System.Xml.XmlElement xmlElement;
        int num;
        // Uses the same wrapper as GetNode plus one extra attribute, but splits children into one
        // group element per registered prefix instead of a single content element.
        System.Xml.XmlElement xmlElement2 = abqy.hahd().CreateElement(StringTable2.GetString2(-1499687813), StringTable2.GetString2(-1500197959), StringTable2.GetString2(-1500197961));
        System.Xml.XmlAttribute xmlAttribute = abqy.hahd().CreateAttribute(StringTable2.GetString2(-1499687813), StringTable2.GetString2(-1500198060), StringTable2.GetString2(-1500197961));
        xmlAttribute.Value = StringTable2.GetString2(-1500198080);
        xmlElement2.Attributes.Append(xmlAttribute);
        xmlElement = abqy.hahd().CreateElement(Prefix(), StringTable2.GetString2(-1500198054), NamespaceUri());
        xmlElement2.AppendChild(xmlElement);
        num = 0;
        System.Xml.XmlElement xmlElement3 = null;
        foreach (var item in namespaceMap)
        {
            // The entry whose key equals the initial currentPrefix value gets no group; its URI
            // becomes an attribute on the middle element and it is not counted in num.
            if (item.Key == StringTable2.GetString2(-1500188662))
            {
                xmlElement.SetAttribute(StringTable2.GetString2(-1500198087), item.Value);
                continue;
            }

            xmlElement3 = abqy.hahd().CreateElement(Prefix(), StringTable2.GetString2(-1499528874), NamespaceUri());
            System.Xml.XmlAttribute xmlAttribute2 = abqy.hahd().CreateAttribute(Prefix(), StringTable2.GetString2(-1499867585), NamespaceUri());
            xmlAttribute2.Value = string.Empty;
            xmlElement3.Attributes.Append(xmlAttribute2);
            xmlElement3.SetAttribute(StringTable2.GetString2(-1499828116) + item.Key, item.Value);
            // Each child goes into the group whose key matches its clpw(); while at least one
            // group is written, children matching no key are left out.
            foreach (IConfigNode item2 in this)
            {
                if (item2.GetNodeInfo().clpw().ToString() == item.Key.ToString())
                {
                    // Children with this clqc()/clpw() pair that are ElementNode get feve(true)
                    // before their XML is built.
                    if (item2.GetNodeInfo().clqc() == StringTable2.GetString2(-1499703812) && item2.GetNodeInfo().clpw() == StringTable2.GetString2(-1499692476) && item2 is ElementNode)
                    {
                        ((ElementNode)item2).feve(true);
                    }

                    xmlElement3.AppendChild(item2.GetNode());
                }
            }

            xmlElement.AppendChild(xmlElement3);
            num++;
        }

        // num stays 0 when the map is empty or holds only the special key; one group without
        // namespace attributes then collects the children whose clpw() is empty.
        if (num == 0)
        {
            xmlElement3 = abqy.hahd().CreateElement(Prefix(), StringTable2.GetString2(-1499528874), NamespaceUri());
            System.Xml.XmlAttribute xmlAttribute3 = abqy.hahd().CreateAttribute(Prefix(), StringTable2.GetString2(-1499867585), NamespaceUri());
            xmlAttribute3.Value = string.Empty;
            xmlElement3.Attributes.Append(xmlAttribute3);
            foreach (IConfigNode item3 in this)
            {
                if (item3.GetNodeInfo().clpw().ToString() == string.Empty)
                {
                    xmlElement3.AppendChild(item3.GetNode());
                }
            }

            xmlElement.AppendChild(xmlElement3);
        }

        return xmlElement2;
    }

    public override void SetNode(System.Xml.XmlNode xmlNode)
    {
        // Accepts either the wrapper or the inner element; anything else throws ArgumentException.
        if (!__n816f82253b76ae9939abea19(xmlNode))
        {
            throw new System.ArgumentException(StringTable2.GetString2(-1500198103));
        }

        // A wrapper is stepped over to its first child, which the check above has shown to be the
        // inner element.
        if (xmlNode.LocalName == StringTable2.GetString2(-1500197959))
        {
            xmlNode = xmlNode.FirstChild;
        }

        // currentPrefix must be set first, because the URI lookup on the next line reads it
        // through Prefix().
        currentPrefix = xmlNode.Prefix;
        currentNamespaceUri = xmlNode.GetNamespaceOfPrefix(Prefix());
        foreach (System.Xml.XmlAttribute attribute in xmlNode.Attributes)
        {
            // Attributes with this prefix are treated as namespace declarations and go into the
            // namespace table.
            if (attribute.Prefix == StringTable2.GetString2(-1499690037))
            {
                RegisterNamespace(attribute.LocalName, attribute.Value);
            }
        }

        string text = null;
        foreach (System.Xml.XmlNode childNode in xmlNode.ChildNodes)
        {
            // Attributes is null for non-element children, so only their own child nodes, if any,
            // are read.
            if (childNode.Attributes != null)
            {
                foreach (System.Xml.XmlAttribute attribute2 in childNode.Attributes)
                {
                    if (attribute2.Prefix == StringTable2.GetString2(-1499690037))
                    {
                        RegisterNamespace(attribute2.LocalName, attribute2.Value);
                        continue;
                    }

                    // Every other attribute, apart from the one GetNode writes empty, becomes a
                    // node named from prefix, separator and local name; an unprefixed attribute on
                    // element p:x takes the prefix p.
                    if (attribute2.LocalName != StringTable2.GetString2(-1499867585))
                    {
                        text = attribute2.Prefix;
                        if (attribute2.Prefix == string.Empty)
                        {
                            text = childNode.Prefix;
                        }

                        // A name that is already present is skipped, so a repeated attribute keeps
                        // its first value.
                        if (this[text + StringTable2.GetString2(-1499668464) + attribute2.LocalName] == null)
                        {
                            NodeInfo2 nodeInfo = new NodeInfo2(text, attribute2.LocalName, childNode.GetNamespaceOfPrefix(text), (NodeValue)attribute2.Value);
                            // abqy.hahf may return null, in which case nothing is added.
                            IConfigNode configNode = abqy.hahf(nodeInfo, this);
                            if (configNode != null)
                            {
                                __n823a61fa50e0980f7e626a30(configNode);
                            }
                        }
                    }
                }
            }

            // Child elements of each child, two levels below the inner element, become nodes
            // through abqy.hahf.
            foreach (System.Xml.XmlNode childNode2 in childNode.ChildNodes)
            {
                IConfigNode configNode2 = abqy.hahf(childNode2, this);
                if (configNode2 != null)
                {
                    __n823a61fa50e0980f7e626a30(configNode2);
                }
            }
        }
    }

    /// <summary>
    /// Returns true for the inner element in the current NamespaceUri(), or for the wrapper in its
    /// fixed namespace whose first child is such an element. Returns false for null and for
    /// non-elements.
    /// </summary>
    public override bool __n816f82253b76ae9939abea19(System.Xml.XmlNode xmlNode)
    {
        bool result;
        if (xmlNode == null || xmlNode.NodeType != XmlNodeType.Element)
        {
            result = false;
        }
        else if (xmlNode.LocalName == StringTable2.GetString2(-1500198054) && xmlNode.GetNamespaceOfPrefix(xmlNode.Prefix) == NamespaceUri())
        {
            result = true;
        }
        else
        {
            result = ((xmlNode.LocalName == StringTable2.GetString2(-1500197959) && xmlNode.GetNamespaceOfPrefix(xmlNode.Prefix) == StringTable2.GetString2(-1500197961) && xmlNode.HasChildNodes && xmlNode.FirstChild.LocalName == StringTable2.GetString2(-1500198054) && xmlNode.FirstChild.GetNamespaceOfPrefix(xmlNode.FirstChild.Prefix) == NamespaceUri()) ? true : false);
        }

        return result;
    }

    public override NodeKind Kind()
    {
        return NodeKind.Container;
    }

    public void RegisterNamespace(string prefix, string uri)
    {
        // Validation, the duplicate check and both additions all run under the same lock that
        // GetNodeInfo takes.
        lock (hahb())
        {
            // Empty strings are rejected like null, with ArgumentNullException, and the URI is
            // checked before the prefix.
            if (uri == null || uri == string.Empty)
            {
                throw new System.ArgumentNullException(StringTable2.GetString2(-1500198199));
            }

            if (prefix == null || prefix == string.Empty)
            {
                throw new System.ArgumentNullException(StringTable2.GetString2(-1500198206));
            }

            // A prefix that is already present is ignored, even with a different URI.
            if (namespaceMap.ContainsKey(prefix))
            {
                return;
            }

            try
            {
                // Creating an element that is not kept lets the XML document reject an invalid
                // prefix or URI; any failure is reported as ArgumentException.
                abqy.hahd().CreateElement(prefix, StringTable2.GetString2(-1499715270), uri);
            }
            catch (System.Exception)
            {
                throw new System.ArgumentException(StringTable2.GetString2(-1500198145));
            }

            // Both the map and the namespace manager get the pair, so lookups through either one
            // agree.
            namespaceMap.Add(prefix, uri);
            NamespaceManager().AddNamespace(prefix, uri);
        }
    }

    public void RegisterNamespaceAlias(string prefix, string uri, string name)
    {
    }

    public string GetNamespaceUri(string prefix)
    {
        string result = GetNamespaceUri(prefix, false);
        return result;
    }

    /// <summary>
    /// Returns null for a prefix that was never registered.
    /// </summary>
    internal string GetNamespaceUri(string prefix, bool flag)
    {
        string result;
        if (namespaceMap.ContainsKey(prefix))
        {
            result = namespaceMap[prefix];
        }
        else
        {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// Returns the first prefix in enumeration order whose URI matches, or null; several prefixes
    /// may share one URI, since only prefixes are checked for duplicates.
    /// </summary>
    public string GetPrefixForUri(string uri)
    {
        foreach (System.Collections.Generic.KeyValuePair<string, string> item in namespaceMap)
        {
            bool matches = item.Value == uri;
            if (!matches)
            {
                continue;
            }

            return item.Key;
        }

        return null;
    }

    private System.Xml.XmlNamespaceManager CreateNamespaceManager()
    {
        // Uses the document's NameTable, so the names it resolves are shared with that document.
        System.Xml.XmlNamespaceManager result = new System.Xml.XmlNamespaceManager(abqy.hahd().NameTable);
        return result;
    }

    public System.Xml.XmlNamespaceManager NamespaceManager()
    {
        if (namespaceManager == null)
        {
            namespaceManager = CreateNamespaceManager();
        }

        System.Xml.XmlNamespaceManager result = namespaceManager;
        return result;
    }

    public string Prefix()
    {
        string result = currentPrefix;
        return result;
    }

    public string NamespaceUri()
    {
        string result = currentNamespaceUri;
        return result;
    }

    public IXmlConverter Rules()
    {
        if (converter == null)
        {
            // Wraps ElementNode, GroupNode and ContentNode2, each bound to this section, in
            // NodeDecorator and joins them in that order with __nbd9b808f03e2095eb396b7ad.
            converter = new NodeDecorator(new ElementNode(this)).__nbd9b808f03e2095eb396b7ad(new NodeDecorator(new GroupNode(this)).__nbd9b808f03e2095eb396b7ad(new NodeDecorator(new ContentNode2(this))));
        }

        IXmlConverter result = converter;
        return result;
    }

    /// <summary>
    /// Each QualifiedName method formats the current prefix with a fixed local name, so results
    /// follow Prefix() after SetNode changes it. QualifiedNameSixth uses the same local name as the
    /// content element in GetNode.
    /// </summary>
    public string QualifiedNameFirst()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1499666344));
        return result;
    }

    public string QualifiedNameSecond()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1499598190));
        return result;
    }

    public string QualifiedNameThird()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1500196888));
        return result;
    }

    public string QualifiedNameFourth()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1500196894));
        return result;
    }

    public string QualifiedNameFifth()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1499684429));
        return result;
    }

    public string QualifiedNameSixth()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1499528874));
        return result;
    }

    public string QualifiedNameSeventh()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1500198258));
        return result;
    }

    public string QualifiedNameEighth()
    {
        string result = string.Format(StringTable2.GetString2(-1499853665), Prefix(), StringTable2.GetString2(-1500198210));
        return result;
    }

    public override NodeInfo2 GetNodeInfo()
    {
        lock (hahb())
        {
            // The snapshot is sized by __n334d9e58183116b063cc1734(), so that count must equal the
            // number of enumerated children for the fill loop to stay in bounds.
            System.Collections.Generic.KeyValuePair<string, NodeValue>[] array = new System.Collections.Generic.KeyValuePair<string, NodeValue>[__n334d9e58183116b063cc1734()];
            int num = 0;
            foreach (var item in this)
            {
                NodeInfo2 nodeInfo = item.GetNodeInfo();
                // Each pair is the child's clqf() name with its clqg() value.
                array[num++] = new System.Collections.Generic.KeyValuePair<string, NodeValue>(nodeInfo.clqf(), nodeInfo.clqg());
            }

            // A NodeInfo2 built from the base info and the snapshot is handed to
            // __n7696fc358a479d9d74c066ce before base.GetNodeInfo() is returned.
            __n7696fc358a479d9d74c066ce(new NodeInfo2(base.GetNodeInfo(), new NodeValue(array)));
            return base.GetNodeInfo();
        }
    }

    public IConfigNode this[string name]
    {
        get
        {
            // Searches linearly by clqf() and returns the first match, or null when there is none.
            foreach (var item2 in this)
            {
                bool matches = item2.GetNodeInfo().clqf() == name;
                if (!matches)
                {
                    continue;
                }

                return item2;
            }

            return null;
        }
    }

    /// <summary>
    /// Rejects items that the base rejects and any item whose clqf() name is already taken, which
    /// keeps child names unique.
    /// </summary>
    protected override bool CanContain(IConfigNode item)
    {
        bool result;
        if (!base.CanContain(item))
        {
            result = false;
        }
        else if (this[item.GetNodeInfo().clqf()] != null)
        {
            result = false;
        }
        else
        {
            result = true;
        }

        return result;
    }
}
