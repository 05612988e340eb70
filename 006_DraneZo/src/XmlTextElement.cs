/*
 * Converts a text-kind entry to and from an XML element. Writing creates an element from the
 * entry's code, detail and label. The owner value is then stored either as a namespaced attribute,
 * when it matches a pattern and attributes are not suppressed, or as inner text with a filler
 * string removed. Reading accepts three shapes: an element with text content, a childless element
 * with the value attribute, or a fully empty element. The value is taken from child text first,
 * then from the attribute, and otherwise is empty. A recognized wrapper node is accepted only if
 * its matching child is.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;

internal sealed class XmlTextElement : NodeFactory4, IElementWriter, IEntryCollection, IXmlNodeHolder
{
    private bool suppressAttribute = false;

    public XmlTextElement(Address2 entry, IXmlNamespaceResolver2 source) : base(entry, source, false)
    {
        // Only entries of the text kind are accepted; any other kind throws.
        bool kindMismatch = !(entry.GetKind() == NodeKind4.Text);
        if (kindMismatch)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581222363));
        }
    }

    public XmlTextElement(IXmlNamespaceResolver2 source) : base(source, false)
    {
    }

    public XmlTextElement(XmlNode node, IXmlNamespaceResolver2 source) : base(node, source, false)
    {
    }

    /// <summary>
    /// The pattern is compiled once and shared by all instances. ShouldWriteAsAttribute tests the
    /// owner value's string against it.
    /// </summary>
    private static readonly Regex valuePattern = new Regex(StringDecoder2.GetString(1581222394));

    public override XmlNode GetXmlNode()
    {
        string text;
        XmlElement element, target;
        XmlAttribute attribute;
        // An entry equal to the empty address cannot be written.
        bool isEmpty = GetEntry() == Address2.GetEmpty();
        if (isEmpty)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1581220450));
        }
        element = NodeFactory4.GetDocument().CreateElement(GetEntry().GetCode(), GetEntry().GetDetail(), GetEntry().GetLabel());
        // Content goes onto the node that AppendToElement returns, while the outer element is what
        // this method returns.
        target = AppendToElement(element);
        bool asAttribute = ShouldWriteAsAttribute();
        if (asAttribute)
        {
            attribute = NodeFactory4.GetDocument().CreateAttribute(GetSource().GetNamespaceUri(), StringDecoder2.GetString(1581222346), GetSource().GetLocalName());
            attribute.Value = GetEntry().GetOwnerInfo().ToString();
            target.Attributes.Append(attribute);
        }
        else
        {
            // The text form goes through FormatValue, unlike the attribute form, which uses
            // ToString directly.
            text = NodeFactory4.FormatValue(GetEntry().GetOwnerInfo());
            // Every occurrence of the filler string is removed before the inner text is set.
            bool containsFiller = text.Contains(StringDecoder2.GetString(1580726296));
            if (containsFiller)
            {
                text = text.Replace(StringDecoder2.GetString(1580726296), string.Empty);
            }
            target.InnerText = text;
        }
        XmlNode result = element;
        return result;
    }

    public override void SetXmlNode(XmlNode node)
    {
        XmlNode valueNode;
        XmlAttribute attribute;
        // Nodes that IsSuitableNode rejects throw here, so the branches below only see accepted
        // shapes.
        bool unsuitable = !IsSuitableNode(node);
        if (unsuitable)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581222001));
        }
        // ReadNode picks the node that holds the value. The new entry still takes its prefix, name
        // and namespace from the node passed in.
        valueNode = ReadNode(node);
        bool hasChildNodes = valueNode.HasChildNodes;
        if (hasChildNodes)
        {
            SetValue(new Address2(node.Prefix, node.LocalName, node.NamespaceURI, (DynamicValue)valueNode.InnerText));
        }
        else
        {
            // The attribute is looked up by the source namespace URI joined with a fixed suffix,
            // the same key that IsSuitableNode checks.
            bool hasAttribute = valueNode.Attributes != null && valueNode.Attributes[GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581221910)] != null;
            if (hasAttribute)
            {
                attribute = valueNode.Attributes[GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581221910)];
                bool isAttributeNull = attribute == null;
                if (isAttributeNull)
                {
                    throw new ArgumentException(StringDecoder2.GetString(1581223315));
                }
                SetValue(new Address2(node.Prefix, node.LocalName, node.NamespaceURI, (DynamicValue)attribute.Value));
            }
            else
            {
                // A childless node without the attribute yields an empty string value.
                SetValue(new Address2(node.Prefix, node.LocalName, node.NamespaceURI, (DynamicValue)string.Empty));
            }
        }
    }

    public override bool IsSuitableNode(XmlNode node)
    {
        bool isNodeEmpty = node == null;
        bool result;
        if (isNodeEmpty)
        {
            result = false;
        }
        else
        {
            // A recognized node is judged by its child found under the namespace-qualified name,
            // checked recursively; a missing child makes it unsuitable.
            bool recognized = IsRecognized(node);
            if (recognized)
            {
                bool childSuitable = IsSuitableNode(NodeFactory4.FindChild(node.FirstChild, GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581220584)));
                if (childSuitable)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                // Otherwise an element fits when its first child is text, when it has no children
                // but has the value attribute, or when it is empty and has no attributes.
                bool firstCheck = node.NodeType == XmlNodeType.Element && node.HasChildNodes && node.FirstChild.NodeType == XmlNodeType.Text;
                if (firstCheck)
                {
                    result = true;
                }
                else
                {
                    bool secondCheck = node.NodeType == XmlNodeType.Element && !node.HasChildNodes && node.Attributes != null && node.Attributes[GetSource().GetNamespaceUri() + StringDecoder2.GetString(1581221910)] != null;
                    if (secondCheck)
                    {
                        result = true;
                    }
                    else
                    {
                        bool thirdCheck = node.NodeType == XmlNodeType.Element && node.InnerXml == string.Empty && (node.Attributes == null || node.Attributes.Count == 0);
                        if (thirdCheck)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }
        }
        return result;
    }

    public override NodeKind4 GetKind()
    {
        return NodeKind4.Text;
    }

    public bool ShouldWriteAsAttribute()
    {
        // Suppression overrides the pattern test and forces inner-text output.
        bool suppressed = suppressAttribute;
        bool result;
        if (suppressed)
        {
            result = false;
        }
        else
        {
            result = valuePattern.IsMatch(GetEntry().GetOwnerInfo().ToString());
        }
        return result;
    }

    protected override bool IsAccepted(Address2 value)
    {
        // A value is rejected when the entry's description equals the source base URI. It is also
        // rejected when the description equals the source value and the candidate is not the
        // default address; anything else is accepted.
        bool isBase = GetEntry().Describe() == GetSource().GetBaseUri();
        bool result;
        if (isBase)
        {
            result = false;
        }
        else
        {
            bool isDefaultValue = GetEntry().Describe() == GetSource().GetValue() && value != Address2.GetDefault();
            if (isDefaultValue)
            {
                result = false;
            }
            else
            {
                result = true;
            }
        }
        return result;
    }

    public bool GetSuppressAttribute() => suppressAttribute;

    /// <summary>
    /// Setting this to true makes GetXmlNode always write inner text.
    /// </summary>
    public void SetSuppressAttribute(bool status)
    {
        suppressAttribute = status;
    }
}
