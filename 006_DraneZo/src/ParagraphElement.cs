/*
 * A configuration node that passes its XML node to the context's gfyz before the base load,
 * reports its name from the string table and clones as an empty instance.
 */
using System.Xml;

internal sealed class ParagraphElement : ConfigNode2
{
    internal override void LoadXml(LoadContext context, XmlNode node)
    {
        context.gfyz(node);
        base.LoadXml(context, node);
    }

    internal override ConfigNode2 CloneTyped()
    {
        return new ParagraphElement();
    }

    internal static string GetElementName()
    {
        return StringTable5.Lookup(-844423956);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetElementName();
    }
}
