/*
 * Record of a resource's lowercased name and namespace, its owning data source, a timestamp and a
 * size, all fixed at construction.
 */
using System;


internal class ResourceKey2
{
    private string name;

    private string ns;

    private IDataSource2 owner;

    private long timestamp;

    private long size;

    /// <summary>
    /// A size of -1 means unspecified: with a non-null owner it becomes the owner's GetLength(),
    /// otherwise -1 stays; a null name or namespace stays null.
    /// </summary>
    private ResourceKey2(string a, string b, IDataSource2 c, long d, long e = -1) : base()
    {
        { timestamp = d; name = a?.ToLower(); ns = b?.ToLower(); owner = c; size = e == -1 && c != null ? c.GetLength() : e; }
    }

    public string GetName() => name;

    public string GetNamespace() => ns;

    public IDataSource2 GetOwner() => owner;

    public long GetTimestamp() => timestamp;

    public long GetSize() => size;
}
