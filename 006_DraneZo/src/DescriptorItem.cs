/// <summary>
/// Container config node whose element name comes from DefaultLabel and whose only child element
/// name comes from XmlNodeBuilder. ParentNode returns a fresh instance.
/// </summary>
internal sealed class DescriptorItem : ContainerNode2
{
    internal override ConfigNode ParentNode()
    {
        return new DescriptorItem();
    }
    internal static string DefaultLabel()
    {
        return StringDecoder2.GetString(1580921907);
    }
    internal override string GetElementName()
    {
        return DefaultLabel();
    }
    internal override string[] GetChildNames()
    {
        return new string[1]
        {
            XmlNodeBuilder.ElementNameValue()
        };
    }
}
