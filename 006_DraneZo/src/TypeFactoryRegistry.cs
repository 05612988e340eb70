/*
 * Registers, under a decoded type key, two transforms that each wrap a Node10 in a new node: the
 * primary name yields an ImageSizeMeasurer and the catalog's default name yields a
 * LazyInitRenderer. The filter table is built on the first InitializeFilters call and reused while
 * it is non-null.
 */
using System.Collections.Generic;

/// <summary>
/// Registry of node factories
/// </summary>
internal sealed class TypeFactoryRegistry : ResourceCatalog3
{
    public TypeFactoryRegistry()
    {
        catalogName = TypeKey;
    }

    /// <summary>
    /// Static field initializers run before the type is first used, so the constructor sees TypeKey
    /// already set.
    /// </summary>
    public static string TypeKey = StringDecoder2.GetString(1580722650);

    protected override void InitializeFilters()
    {
        if (filters == null)
        {
            filters = new Dictionary<string, ResourceCatalog3.ResourceTransform>();
            // Uses the same decoded key that GetPrimaryName returns.
            filters.Add(StringDecoder2.GetString(1580724941), new TypeFactoryRegistry.CqkFactory());
            filters.Add(ResourceCatalog3.DefaultName, new TypeFactoryRegistry.YutFactory());
        }
    }

    public override string GetPrimaryName()
    {
        return StringDecoder2.GetString(1580724941);
    }

    private sealed class CqkFactory : ResourceCatalog3.ResourceTransform
    {
        public override Node10 Transform(Node10 node)
        {
            return new ImageSizeMeasurer(node);
        }
    }

    private sealed class YutFactory : ResourceCatalog3.ResourceTransform
    {
        public override Node10 Transform(Node10 node)
        {
            return new LazyInitRenderer(node);
        }
    }
}
