/*
 * Exposes a resource source as a single named table entry whose value is the converted source,
 * with no glyphs.
 */
using System;

internal sealed partial class ResourceAttributeProvider : IBlockProvider
{
    private ResourceAttributeProvider.ResourceSource source;
    internal ResourceAttributeProvider(ResourceAttributeProvider.ResourceSource resourceSource)
    {
        source = resourceSource;
    }

    public QualifiedName2[] GetTables()
    {
        QualifiedName2[] result = new QualifiedName2[1];
        result[0] = new QualifiedName2(StringTable5.Lookup(-844727135), ValueConverter4.Convert(source));
        return result;
    }

    public ChildNode[] GetGlyphs()
    {
        // Returns a new empty array on every call, never null.
        return new ChildNode[0];
    }
}
