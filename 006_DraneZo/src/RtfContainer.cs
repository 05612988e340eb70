/// <summary>
/// Wraps a ReadableTag, built from a name and optionally a value, whose owner is set to this
/// container. It also gathers TextDefaults items and ReadableTag hosts in insertion order.
/// BuildEntries and BuildLinkEntries return new arrays of those lists. The implicit conversion lets
/// a container be passed wherever its ReadableTag is expected.
/// </summary>
internal sealed class RtfContainer : IResources
{
    private ReadableTag tag;

    private global::System.Collections.Generic.List<TextDefaults> items = new global::System.Collections.Generic.List<TextDefaults>();

    private global::System.Collections.Generic.List<ReadableTag> hosts = new global::System.Collections.Generic.List<ReadableTag>();

    internal RtfContainer(string name, string value)
    {
        tag = new ReadableTag(name, value);
        tag.SetOwner(this);
    }

    internal RtfContainer(string name)
    {
        tag = new ReadableTag(name, this);
    }

    internal void AddItem(TextDefaults item)
    {
        items.Add(item);
    }

    internal void AddHost(ReadableTag host)
    {
        hosts.Add(host);
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return items.ToArray();
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return hosts.ToArray();
    }

    public static implicit operator ReadableTag(RtfContainer container)
    {
        return container.tag;
    }
}
