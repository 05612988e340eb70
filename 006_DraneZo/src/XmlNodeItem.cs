/*
 * Wraps an XmlNode as a NodeFactory4 item of kind ViewerPreferences. GetXmlNode returns a deep
 * copy imported into the factory's shared document, and SetXmlNode stores a given node as an
 * Address2 value built from its name parts.
 */
using System.Xml;
using System.Runtime.CompilerServices;

internal sealed class XmlNodeItem : NodeFactory4
{
    private XmlNode sourceNode;

    public XmlNodeItem(XmlNode node, IXmlNamespaceResolver2 resolver, bool flag = false) : base(node, resolver, flag)
    {
        sourceNode = node;
    }

    public override XmlNode GetXmlNode()
    {
        // Deep import (true) copies every descendant into the NodeFactory4.GetDocument() document,
        // so callers get a copy rather than sourceNode itself.
        XmlNode imported = NodeFactory4.GetDocument().ImportNode(sourceNode, true);
        return imported;
    }

    public override void SetXmlNode(XmlNode node)
    {
        Address2 address = new(
            node.Prefix,
            node.LocalName,
            node.NamespaceURI,
            new DynamicValue(node));
        this.SetValue(address);
    }

    public override bool IsSupported(XmlNode node)
    {
        // Accepts every node, whatever its kind or name.
        return true;
    }

    [SpecialName]
    public override NodeKind4 GetKind()
    {
        return NodeKind4.ViewerPreferences;
    }
}
