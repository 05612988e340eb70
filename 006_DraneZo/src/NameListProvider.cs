/// <summary>
/// Config node whose name and twelve allowed child names come from decoded strings and from static
/// name methods on other node types.
/// </summary>
internal sealed class NameListProvider : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        // Returns a new instance on each call, with no state carried over.
        return new NameListProvider();
    }

    internal static string GetDefaultName()
    {
        return StringDecoder2.GetString(1580922392);
    }

    internal override string GetNodeName()
    {
        return GetDefaultName();
    }

    internal override string[] GetChildNames()
    {
        // The array is rebuilt on every call, so callers may change it without affecting later
        // results; entries keep this order.
        return new string[]
        {
            StringDecoder2.GetString(1580226420),
            StringDecoder2.GetString(1580670740),
            StringDecoder2.GetString(1580460384),
            StringDecoder2.GetString(1580449328),
            StringDecoder2.GetString(1580916829),
            StringDecoder2.GetString(1580695505),
            ImageElement6.GetElementName(),
            StringDecoder2.GetString(1580340959),
            PlainTextOptions.GetTypeName(),
            CatalogEntry.GetStaticTypeName(),
            StringDecoder2.GetString(1580669769),
            StringDecoder2.GetString(1580375630)
        };
    }
}
