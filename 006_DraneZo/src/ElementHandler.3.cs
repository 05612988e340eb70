/*
 * Handles one kind of XML element. It pushes each node onto the context before the base class
 * reads it, creates fresh instances of itself, and takes its element name from the string table.
 */
using System;
using System.Xml;

internal sealed class ElementHandler : IProviderInstance
{
    internal override void ReadXml(XmlContext context, XmlNode node)
    {
        // The push comes before the base read, so the node is already on the context while
        // base.ReadXml runs.
        context.PushNode(node);

        base.ReadXml(context, node);
    }

    internal override IProviderInstance CreateHandler()
    {
        return new ElementHandler();
    }

    internal static String ElementName()
    {
        return StringTable.Get(391827236);
    }

    internal override String GetElementName()
    {
        return ElementName();
    }
}
