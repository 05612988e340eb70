/*
 * Bundles a TypeMapping preset, an optional ResourceSource2 and a reader over an embedded resource
 * archive. Instances come only from the static factories, each of which pairs one preset with a
 * source or with null. Only the public Create replaces a null source, using
 * ResourceSource2.CreateDefault.
 */
using System.Reflection;

internal sealed class ResourceContext2
{
    private readonly TypeMapping mapping;
    private readonly ResourceSource2 source;
    private readonly IConnectionFactory reader;

    private ResourceContext2(TypeMapping mapping, ResourceSource2 source)
    {
        this.mapping = mapping;
        this.source = source;
        // Each construction opens the resource stream again from CurrentAssembly and gives it to a
        // new ArchiveReader2, so every factory call gets its own reader.
        System.IO.Stream stream = Environment2.OpenResource(StringDecoder2.GetString(1579611815), StringDecoder2.GetString(1579582985), CurrentAssembly);
        reader = new ArchiveReader2(stream, StringDecoder2.GetString(1580713008));
    }

    /// <summary>
    /// The constructor reads this field, and C# initializes it before that first access, so its
    /// position below the constructor does not matter.
    /// </summary>
    internal static readonly Assembly CurrentAssembly = Assembly.GetExecutingAssembly();

    internal TypeMapping GetTarget()
    {
        return mapping;
    }

    internal LookupTables3 GetProfile()
    {
        return mapping.GetFactory();
    }

    internal ResourceSource2 GetSource()
    {
        return source;
    }

    internal IConnectionFactory GetReader()
    {
        return reader;
    }

    internal static ResourceContext2 CreateEmpty()
    {
        return new ResourceContext2(TypeMapping.GenericDefault, null);
    }

    internal static ResourceContext2 CreateBare()
    {
        return new ResourceContext2(TypeMapping.ExtendedDefault, null);
    }

    internal static ResourceContext2 CreateFromSource(ResourceSource2 source)
    {
        return new ResourceContext2(TypeMapping.ExtendedWithTable, source);
    }

    public static ResourceContext2 CreateDefault()
    {
        return new ResourceContext2(TypeMapping.SimpleDefault, null);
    }

    /// <summary>
    /// Goes through Create, so a null fallback source would still be replaced by the default
    /// source.
    /// </summary>
    public static ResourceContext2 CreateFromDefaultSource()
    {
        return Create(ResourceSource2.CreateFallback());
    }

    internal static ResourceContext2 CreateWithSource(ResourceSource2 source)
    {
        return new ResourceContext2(TypeMapping.GenericWithTable, source);
    }

    public static ResourceContext2 Create(ResourceSource2 source)
    {
        return new ResourceContext2(TypeMapping.SimpleWithTable,
            source == null ? ResourceSource2.CreateDefault() : source);
    }
}
