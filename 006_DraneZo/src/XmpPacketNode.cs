/*
 * Wraps the XmlNode it was built from as a packet-type XMP node. ReadNode returns a deep import of
 * that node into the document from XmpNode.GetDocument. WriteNode stores a given node as a field
 * keyed by its prefix, local name and namespace, and IsSupported accepts any node.
 */
using System.Xml;
using DraneZo;

internal sealed class XmpPacketNode : XmpNode
{
    private XmlNode node;

    public XmpPacketNode(XmlNode a, INamespaceResolver2 b, bool c = false) : base(a, b, c)
    {
        node = a;
    }

    public override XmlNode ReadNode()
    {
        XmlDocument xmlDocument = XmpNode.GetDocument();
        // Importing deep copies the whole subtree, so edits to the returned node leave the stored
        // node unchanged.
        return xmlDocument.ImportNode(node, deep: true);
    }

    public override void WriteNode(XmlNode a)
    {
        SetField(new XmpField(a.Prefix, a.LocalName, a.NamespaceURI, new XmpValue(a)));
    }

    public override bool IsSupported(XmlNode a)
    {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override XmpFieldType FieldType()
    {
        return XmpFieldType.Packet;
    }
}
