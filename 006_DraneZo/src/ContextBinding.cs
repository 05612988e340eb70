/*
 * Sets up a service whose cache key is built once per type, then creates a cache owner tied to
 * this instance and two bindings: a shared default one and an owner-scoped one.
 */
using System.Text;

internal sealed class ContextBinding : ServiceBase
{
    private static readonly KeyBuilder cacheKey;

    private CacheOwner owner;

    static ContextBinding()
    {
        cacheKey = new KeyBuilder(Lookup.GetString(1039073754));
    }

    public ContextBinding(HostContext host, ConfigSource source, ConfigStore store, Diagnostics2 diagnostics) : base(host, source, cacheKey)
    {
        configStore = store;
        // This must run before the owner-scoped binding below is built, since that binding reads
        // GetOwner(), which would otherwise still return null.
        SetOwner(new CacheOwner(host, source, this, diagnostics));
        defaultBinding = new Binding(DefaultSource.Instance, BindingFlags.Shared);
        ownerBinding = new Binding(GetOwner(), BindingFlags.OwnerScoped);
    }

    internal CacheOwner GetOwner()
    {
        return owner;
    }

    private void SetOwner(CacheOwner value)
    {
        owner = value;
    }
}
