/*
 * Loads an element from an XML node by first passing the node to the load context and then letting
 * the base class read it, with its tag name taken from the string table.
 */
using System.Xml;

/// <summary>
/// The class loads its settings from an XML node.
/// </summary>
internal sealed class XmlNodeSerializer : ConfigNode2
{
    /// <summary>
    /// Loads the node.
    /// </summary>
    /// <param name="context">The load context</param>
    /// <param name="node">node</param>
    internal override void LoadXml(LoadContext context, XmlNode node)
    {
        // The context sees the node before the base class loads it.
        context.gfyz(node);
        base.LoadXml(context, node);
    }

    internal override ConfigNode2 CloneTyped()
    {
        return new XmlNodeSerializer();
    }

    internal static string GetTagName()
    {
        return StringTable5.Lookup(-844419827);
    }

    /// <summary>
    /// Returns the same value as the static GetTagName, so code without an instance can match the
    /// tag.
    /// </summary>
    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetTagName();
    }
}
