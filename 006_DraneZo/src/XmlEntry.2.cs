/*
 * Provider entry that passes each XML node to context.dhfe before the base class applies it.
 * CreateNew returns a fresh XmlEntry, and its display name is a fixed string-table label.
 */
using System.Xml;

internal sealed class XmlEntry : IProviderInstance
{
    internal override void ApplyXmlNode(XmlContext context, XmlNode node)
    {
        context.dhfe(node);
        base.ApplyXmlNode(context, node);
    }

    internal override IProviderInstance CreateNew()
    {
        return new XmlEntry();
    }

    internal static string GetXmlLabel()
    {
        return StringTable.bjbg(391828701);
    }

    internal override string GetDisplayName()
    {
        return GetXmlLabel();
    }
}
