/// <summary>
/// Container node whose child element names are fixed to the nine listed below.
/// </summary>
internal sealed class ProviderFactory : ContainerNode2
{
    /// <summary>
    /// Returns a new instance rather than an existing parent.
    /// </summary>
    internal override ConfigNode ParentNode()
    {
        return new ProviderFactory();
    }

    internal static string DefaultName()
    {
        return StringDecoder2.GetString(1580726249);
    }

    internal override string GetName()
    {
        return DefaultName();
    }

    internal override string[] GetChildNames()
    {
        return new string[9]
        {
            MetricsXmlElement.GetElementName(),
            CatalogDescriptor.GetDefaultTypeName(),
            LinkNode.GetStaticTypeName(),
            PrimaryDescriptor.DefaultName(),
            ItemDescriptor.GetDisplayName(),
            EmptyDescriptor.GetLabel(),
            EmptyNode2.GetDefaultName(),
            DescriptorItem.DefaultLabel(),
            TextElement2.GetDefaultName()
        };
    }
}
