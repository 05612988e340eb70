/*
 * Config node whose XML load first registers the node with the load context and then defers to
 * base loading; its element name comes from a string-table lookup.
 */
using System.Xml;

internal sealed class CategoryNodeReader : ConfigNode2
{
    internal override void LoadXml(LoadContext context, XmlNode xmlNode)
    {
        context.RegisterNode(xmlNode);
        base.LoadXml(context, xmlNode);
    }

    internal override ConfigNode2 CloneTyped()
    {
        return new CategoryNodeReader();
    }

    internal static string GetCategoryName()
    {
        return StringTable5.Lookup(-844424719);
    }

    internal override string GetElementName()
    {
        return GetCategoryName();
    }
}
