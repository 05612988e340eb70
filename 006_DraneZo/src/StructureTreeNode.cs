/*
 * A tree node for element content that converts between three forms: a dynamic value held in an
 * address, a list of child entries, and an XML element. The address constructor turns owner
 * values, node arrays or key/value pairs into children. GetEntry folds the children back into a
 * value array stored on the node. GetXmlNode writes the entry and children as an element with one
 * content wrapper, named by the node kind. SetXmlNode reads such an element, rebuilds the children
 * and sets the kind from the wrapper name.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class StructureTreeNode : ItemCollection15, IItemSequence, IEntryCollection, IXmlNodeHolder, IItemCollection, IEnumerable<IEntryCollection>
{
    /// <summary>
    /// GetXmlNode uses this default kind unless the three-argument constructor or SetXmlNode sets
    /// another.
    /// </summary>
    private wph nodeKind = wph.ContentElementSequence;

    // Constructors

    public StructureTreeNode(Address2 address, IXmlNamespaceResolver2 resolver)
        : base(address, resolver, false)
    {
        // Only element or none-kind addresses are accepted; anything else throws before any child
        // is added.
        if (address.GetKind() != NodeKind4.Element && address.GetKind() != NodeKind4.None)
            throw new ArgumentException(StringDecoder2.GetString(1581220762));
        DynamicValue[] values = address.GetOwnerInfo().GetArray();
        Address2[] sequenceElements = address.GetOwnerInfo().GetNodeArray();
        KeyValuePair<string, DynamicValue>[] stringValuePairs = address.GetOwnerInfo().GetPairArray();
        // The three sources are tried in order and only the first non-null one is used. An address
        // with both an array and pairs therefore yields children from the array alone.
        if (null != values)
        {
            foreach (var n in values)
            {
                if (n.HasNode())
                {
                    // Nested nodes are built with the resolver passed in, while the pair and map
                    // branches below use this node's own source.
                    base.Add(NodeFactory4.CreateFromValue(n.GetNode(), resolver));
                }
                else if (n.HasPair())
                {
                    var keyValue = n.GetPair();
                    // Keys must look like "prefix:local". For example, "a:b" gives prefix "a",
                    // local name "b", and the namespace looked up for "a". A key without a colon
                    // throws IndexOutOfRangeException, and text after a second colon is dropped.
                    var nameSplit = keyValue.Key.ToString().Split(':');
                    var xmlElement = new Address2(nameSplit[0], nameSplit[1], this.GetSource().LookupNamespace(nameSplit[0]), keyValue.Value);
                    base.Add(NodeFactory4.CreateFromValue(xmlElement, this.GetSource()));
                }
                else if (n.HasMap())
                {
                    // Each map entry becomes a qualified element in enumeration order. The set is
                    // wrapped in one fixed sequence element, which is added as a single child.
                    var pairSequence = new Address2[n.GetMap().Count];
                    var index = 0;
                    foreach (KeyValuePair<string, DynamicValue> nestedPair in n.GetMap())
                    {
                        var nameSplit = nestedPair.Key.ToString().Split(':');
                        var xmlElement = new Address2(nameSplit[0], nameSplit[1], this.GetSource().LookupNamespace(nameSplit[0]), nestedPair.Value);
                        pairSequence[index++] = xmlElement;
                    }
                    var seqXmlElement = new Address2(StringDecoder2.GetString(1581220798), StringDecoder2.GetString(1580631168), StringDecoder2.GetString(1581220784), pairSequence);
                    base.Add(NodeFactory4.CreateFromValue(seqXmlElement, this.GetSource()));
                }
                else
                {
                    // Values that are not a node, pair or map become a text child made from their
                    // formatted value.
                    this.AddText(NodeFactory4.FormatValue(n));
                }
            }
        }
        else if (null != sequenceElements)
        {
            foreach (var sequenceElement in sequenceElements)
            {
                base.Add(NodeFactory4.CreateFromValue(sequenceElement, resolver));
            }
        }
        else if (null != stringValuePairs)
        {
            foreach (var stringValuePair in stringValuePairs)
            {
                var nameSplit = stringValuePair.Key.ToString().Split(':');
                var xmlElement = new Address2(nameSplit[0], nameSplit[1], this.GetSource().LookupNamespace(nameSplit[0]), stringValuePair.Value);
                base.Add(NodeFactory4.CreateFromValue(xmlElement, this.GetSource()));
            }
        }
    }

    public StructureTreeNode(Address2 address, IXmlNamespaceResolver2 resolver, wph kind) : this(address, resolver)
    {
        this.SetNodeKind(kind);
    }

    /// <summary>
    /// Creates a node with no children; the kind stays at its default.
    /// </summary>
    public StructureTreeNode(IXmlNamespaceResolver2 resolver) : base(resolver, false)
    {
    }

    /// <summary>
    /// Creates a new instance from the <see cref="XmlNode"/> object.
    /// </summary>
    /// <param name="xmlNode">The <see cref="XmlNode"/> to be used for initialization.</param>
    /// <param name="resolver">The namespace resolver used by this node.</param>
    public StructureTreeNode(XmlNode xmlNode, IXmlNamespaceResolver2 resolver) : base(xmlNode, resolver, false)
    {
    }

    /// <summary>
    /// Determines if <paramref name="node"/> has attributes that make it not an empty
    /// <see cref="XmlElement"/>.
    /// </summary>
    /// <param name="node">The <see cref="XmlNode"/>.</param>
    /// <returns>True if the node has at least one attribute to consider.</returns>
    private bool HasAttributes(XmlNode node)
    {
        // Attributes whose local name equals one fixed name are not counted, so a node whose only
        // attribute is that one counts as having none.
        var numAttributesToConsider = 0;
        if (null != node.Attributes)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (attribute.LocalName != StringDecoder2.GetString(1580674059))
                    ++numAttributesToConsider;
            }
        }
        return numAttributesToConsider > 0;
    }

    public override XmlNode GetXmlNode()
    {
        Address2 entry = this.GetEntry();
        // Building XML needs a non-empty entry. Calling GetEntry here also rebuilds the stored
        // value from the children first.
        if (entry == Address2.GetEmpty())
            throw new InvalidOperationException(StringDecoder2.GetString(1581220450));

        var xmlElement = NodeFactory4.GetDocument().CreateElement(entry.GetCode(), entry.GetDetail(), entry.GetLabel());
        // The content wrapper goes into the element returned by AppendToElement, but the method
        // returns the outer element created above.
        var element = this.AppendToElement(xmlElement);

        System.Xml.XmlElement elementForContent;
        // Each kind creates its wrapper with a different fixed name; any other kind value throws
        // ArgumentOutOfRangeException.
        switch (this.GetNodeKind())
        {
            case wph.ContentElement:
                {
                    elementForContent = NodeFactory4.GetDocument().CreateElement(this.GetSource().GetNamespaceUri(), StringDecoder2.GetString(1581220380), this.GetSource().GetLocalName());
                    break;
                }
            case wph.ContentElementSequence:
                {
                    elementForContent = NodeFactory4.GetDocument().CreateElement(this.GetSource().GetNamespaceUri(), StringDecoder2.GetString(1581220374), this.GetSource().GetLocalName());
                    break;
                }
            case wph.SimpleElement:
                {
                    elementForContent = NodeFactory4.GetDocument().CreateElement(this.GetSource().GetNamespaceUri(), StringDecoder2.GetString(1580722983), this.GetSource().GetLocalName());
                    break;
                }
            default:
                throw new ArgumentOutOfRangeException();
        }

        foreach (IEntryCollection n in this.__n2c66e8b30d78adec01efcb4d())
        {
            var childEntry = n.GetEntry();
            // A namespace child whose description equals the source namespace plus a fixed suffix
            // is appended to the wrapper directly, without an extra layer.
            if (n.GetKind() == NodeKind4.Namespace && childEntry.Describe() == this.GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581220392))
            {
                elementForContent.AppendChild(n.GetXmlNode());
            }
            else if (childEntry != Address2.GetEmpty())
            {
                var childNode = n.GetXmlNode();
                // A child already carrying the fixed name used for wrappers goes straight in. Any
                // other child is first put inside a new element of that name, so each such child
                // sits under exactly one wrapper.
                if (childNode.LocalName == StringDecoder2.GetString(1580631168))
                {
                    elementForContent.AppendChild(childNode);
                }
                else
                {
                    var topLevelElement = NodeFactory4.GetDocument().CreateElement(this.GetSource().GetNamespaceUri(), StringDecoder2.GetString(1580631168), this.GetSource().GetLocalName());
                    topLevelElement.AppendChild(n.GetXmlNode());
                    elementForContent.AppendChild(topLevelElement);
                }
            }
        }

        element.AppendChild(elementForContent);
        return xmlElement;
    }

    public override void SetXmlNode(XmlNode xmlNode)
    {
        // Input that the membership test rejects throws before anything is read.
        if (!this.__n78bafaf0be4c72c93b4dde0b(xmlNode))
            throw new ArgumentException(StringDecoder2.GetString(1581220386));

        XmlNode element = this.ReadNode(xmlNode);
        // Starts from the first child of any type, then switches to the first element child if one
        // exists. The content wrapper is therefore the first element under the read node.
        var child = element.FirstChild;
        foreach (XmlNode childNode in element.ChildNodes)
        {
            if (childNode.NodeType != XmlNodeType.Element)
                continue;
            child = childNode;
            break;
        }

        // Only text and element children are read; comments, whitespace and other node types are
        // ignored.
        foreach (XmlNode childNode in child.ChildNodes)
        {
            switch (childNode.NodeType)
            {
                case XmlNodeType.Text:
                    {
                        // Text directly inside the wrapper becomes a text element named after the
                        // wrapper itself. It also carries the default-key attribute when the
                        // wrapper has one.
                        var address = new Address2(child.Prefix, child.LocalName, child.NamespaceURI, (DynamicValue)childNode.InnerText);
                        var xmlElement = new XmlTextElement(address, this.GetSource());
                        var key = child.Attributes[Address2.GetDefault().Describe()];
                        if (null != key)
                        {
                            xmlElement.AddEntry(new Address2(Address2.GetDefault(), new DynamicValue(key.Value)));
                        }
                        base.Add(xmlElement);
                        break;
                    }
                case XmlNodeType.Element:
                    {
                        // The order of checks matters: an element whose first child is text is
                        // read as text, even if more children follow.
                        if (childNode.FirstChild != null && childNode.FirstChild.NodeType == XmlNodeType.Text)
                        {
                            //we have an element with string element inside
                            var address = new Address2(childNode.Prefix, childNode.LocalName, childNode.NamespaceURI, (DynamicValue)childNode.InnerText);
                            var xmlElement = new XmlTextElement(address, this.GetSource());
                            var key = childNode.Attributes[Address2.GetDefault().Describe()];
                            if (null != key)
                            {
                                xmlElement.AddEntry(new Address2(Address2.GetDefault(), new DynamicValue(key.Value)));
                            }
                            base.Add(xmlElement);
                        }
                        else if (childNode.ChildNodes.Count == 1 && childNode.FirstChild.LocalName != StringDecoder2.GetString(1580487018))
                        {
                            base.Add(NodeFactory4.CreateFromXml(childNode.FirstChild, this.GetSource()));
                        }
                        else if (childNode.ChildNodes.Count > 0 || this.HasAttributes(childNode))
                        {
                            base.Add(NodeFactory4.CreateFromXml(childNode, this.GetSource()));
                        }
                        break;
                    }
            }
        }

        var localName = child.LocalName;
        // The kind comes from the wrapper's local name. An unrecognised name throws after the
        // children have already been added.
        if (localName == StringDecoder2.GetString(1581220374))
        {
            this.SetNodeKind(wph.ContentElementSequence);
        }
        else if (localName == StringDecoder2.GetString(1581220380))
        {
            this.SetNodeKind(wph.ContentElement);
        }
        else if (localName == StringDecoder2.GetString(1580722983))
        {
            this.SetNodeKind(wph.SimpleElement);
        }
        else
        {
            throw new ArgumentException(StringDecoder2.GetString(1581220550));
        }

        // The stored value is reset to an empty array under the read node's name; GetEntry
        // rebuilds it from the children.
        this.SetValue(new Address2(xmlNode.Prefix, xmlNode.LocalName, xmlNode.NamespaceURI, new DynamicValue(new DynamicValue[0])));
    }

    /// <summary>
    /// Determines if node belongs to the element.
    /// </summary>
    /// <param name="xmlNode">The <see cref="XmlNode"/>.</param>
    /// <returns>True if belongs.</returns>
    public override bool __n78bafaf0be4c72c93b4dde0b(XmlNode xmlNode)
    {
        if (null == xmlNode)
            return false;
        // For a recognised node, the test recurses into the child found by the source namespace
        // plus a fixed suffix. If no such child exists, the recursive call receives null and
        // returns false.
        if (this.IsRecognized(xmlNode))
            return this.__n78bafaf0be4c72c93b4dde0b(NodeFactory4.FindChild(xmlNode.FirstChild, this.GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581220584)));

        // Otherwise an element belongs when any of three named children can be found under it.
        if (xmlNode.NodeType == XmlNodeType.Element && (
            NodeFactory4.FindChild(xmlNode, this.GetSource().GetNodeName()) != null ||
            NodeFactory4.FindChild(xmlNode, this.GetSource().__n58ac04be66c3bc89ffcab12e()) != null ||
            NodeFactory4.FindChild(xmlNode, this.GetSource().GetInnerXml()) != null))
            return true;
        return false;
    }

    public override NodeKind4 GetKind()
    {
        return NodeKind4.Element;
    }

    public override Address2 GetEntry()
    {
        // The lock keeps the rebuilt value in step with the child list while it is enumerated.
        lock (this.bylk())
        {
            Address2 entry;
            // The array is sized to the current child count, one slot per child.
            var contentElements = new DynamicValue[this.GetCount()];
            var numberOfElementsAdded = 0;
            foreach (IEntryCollection xe in this)
            {
                entry = xe.GetEntry();
                // Children whose description matches one of three source names contribute their
                // value directly. All others are stored as a pair keyed by their description, the
                // same pair form the address constructor reads.
                if (entry.Describe() == this.GetSource().GetValue() || entry.Describe() == this.GetSource().GetInnerXml() || entry.Describe() == this.GetSource().GetOuterXml())
                {
                    contentElements[numberOfElementsAdded++] = entry.GetOwnerInfo();
                    continue;
                }
                contentElements[numberOfElementsAdded++] = new DynamicValue(new KeyValuePair<string, DynamicValue>(entry.Describe(), entry.GetOwnerInfo()));
            }
            // Each call replaces the stored value with one rebuilt from the current children, then
            // returns it through the base getter.
            this.SetValue(new Address2(base.GetEntry(), new DynamicValue(contentElements)));
            return base.GetEntry();
        }
    }

    public wph GetNodeKind()
    {
        return this.nodeKind;
    }

    public void SetNodeKind(wph value)
    {
        this.nodeKind = value;
    }

    public void AddText(string value)
    {
        Address2 address = CreateTextAddress(this.GetSource(), value);
        IEntryCollection elt = new XmlTextElement(address, this.GetSource());

        base.Add(elt);
    }

    public DynamicValue[] __n7535d0428b4be4b2f722cfea()
    {
        // Goes through GetEntry, so reading the values also rebuilds and stores them.
        return this.GetEntry().GetOwnerInfo().GetArray();
    }

    private static Address2 CreateTextAddress(IXmlNamespaceResolver2 resolver, string value)
    {
        // Text children use the source namespace and local name and the same fixed element name
        // that GetXmlNode uses for wrappers.
        return new Address2(resolver.GetNamespaceUri(), StringDecoder2.GetString(1580631168), resolver.GetLocalName(), new DynamicValue(value));
    }
}
