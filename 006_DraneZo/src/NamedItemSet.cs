using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// Groups three lists of ProviderBase3 under a name and exposes them as IIdentityProvider lists and
/// as tree children. Getters hand out new lists built by ConvertAll, so callers who edit them leave
/// the stored lists unchanged. Setters copy their input, casting each element to ProviderBase3, and
/// treat null as empty. GetChildren joins entries, aliases and extras in that order.
/// </summary>
[ComVisible(true)]
[ScopeAttribute(ElementKind.Container)]
internal sealed class NamedItemSet : TreeNode6
{
    private List<ProviderBase3> entries;
    private List<ProviderBase3> aliases;
    private List<ProviderBase3> extras;
    private string name;

    internal NamedItemSet(string id, string name) : base(id)
    {
        this.SetName(name);
        entries = new List<ProviderBase3>();
        aliases = new List<ProviderBase3>();
        extras = new List<ProviderBase3>();
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string name)
    {
        this.name = name;
    }

    public IList<IIdentityProvider> GetEntries() =>
        this.entries.ConvertAll<IIdentityProvider>(a => a);

    internal void SetEntries(IList<IIdentityProvider> entries)
    {
        // ToList runs the casts at once, so an element that is not a ProviderBase3 throws
        // InvalidCastException here and the old list stays in place.
        if (entries != null)
            this.entries = entries.Select<IIdentityProvider, ProviderBase3>(kv => (ProviderBase3)kv).ToList<ProviderBase3>();
        else
            this.entries = new List<ProviderBase3>();
    }

    public IList<IIdentityProvider> GetAliases() =>
        this.aliases.ConvertAll<IIdentityProvider>(a => a);

    internal void SetAliases(IList<IIdentityProvider> aliases)
    {
        if (aliases != null)
            this.aliases = aliases.Select<IIdentityProvider, ProviderBase3>(kv => (ProviderBase3)kv).ToList<ProviderBase3>();
        else
            this.aliases = new List<ProviderBase3>();
    }

    public IList<IIdentityProvider> GetExtras() =>
        this.extras.ConvertAll<IIdentityProvider>(a => a);

    internal void SetExtras(IList<IIdentityProvider> extras)
    {
        if (extras != null)
            this.extras = extras.Select<IIdentityProvider, ProviderBase3>(kv => (ProviderBase3)kv).ToList<ProviderBase3>();
        else
            this.extras = new List<ProviderBase3>();
    }

    internal override IList<TreeNode6> GetChildren()
    {
        // Cast checks each element only as the array is built, so any stored item that is not a
        // TreeNode6 makes this call throw.
        var items = (this.entries
                        .Concat(this.aliases)
                        .Concat(this.extras))
                    .Cast<TreeNode6>()
                    .ToArray();

        return items;
    }
}
