/// <summary>
/// A configuration node whose ReadXml reads the node's value, discards it, and then defers to the
/// base class; it reports a fixed type name.
/// </summary>
internal sealed class LinkNode : ConfigNode
{
    internal override void ReadXml(XmlContext context, System.Xml.XmlNode node) {
        context.GetValue(node);
        base.ReadXml(context, node);
    }

    internal override ConfigNode ParentNode() {
        return new LinkNode();
    }

    internal static string GetStaticTypeName() {
        return "internalEndnoteID";
    }

    internal override string GetTypeName() {
        return LinkNode.GetStaticTypeName();
    }
}
