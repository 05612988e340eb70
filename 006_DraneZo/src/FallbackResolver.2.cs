/// <summary>
/// Splits work between two resolvers. Resolve sends names accepted by the diqz check to the primary
/// resolver and every other name to the fallback. Open tests the context's cacb value: diqz goes to
/// the primary, diqx goes to the fallback, and any other value gets a plain new Element6 built from
/// the context and document without asking either resolver. The remaining lookups, including both
/// Locate overloads, go only to the fallback resolver.
/// </summary>
internal sealed class FallbackResolver : ResourceResolver
{
    private readonly ResourceResolver primaryResolver;

    private readonly ResourceResolver fallbackResolver;

    public FallbackResolver(CreationContext context, ResourceResolver primary, ResourceResolver fallback)
        : base(context)
    {
        primaryResolver = primary;
        fallbackResolver = fallback;
    }

    public override DocumentContext Resolve(string name, string baseName, ResolveOptions options)
    {
        if (AttributeNames.StandardKeys.diqz.cobo(name))
        {
            return primaryResolver.Resolve(name, baseName, options);
        }
        return fallbackResolver.Resolve(name, baseName, options);
    }

    public override DocumentContext __nc5503cefc0a07147486543dc(string name)
    {
        return fallbackResolver.__nc5503cefc0a07147486543dc(name);
    }

    public override FontHandle2 Locate(EventListenerHost host, string name)
    {
        return fallbackResolver.Locate(host, name);
    }

    public override FontHandle2 Locate(EventListenerHost host, object key)
    {
        return fallbackResolver.Locate(host, key);
    }

    public override Element6 Open(ElementContext2 context, DocumentContext document)
    {
        if (AttributeNames.StandardKeys.diqz.cobo(context.cacb()))
        {
            return primaryResolver.Open(context, document);
        }
        if (AttributeNames.StandardKeys.diqx.cobo(context.cacb()))
        {
            return fallbackResolver.Open(context, document);
        }
        return new Element6(context, document);
    }
}
