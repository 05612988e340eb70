/*
 * Immutable key made of a name, an owning DetailLevel and a scope identifier, all of which must be
 * non-null. ToString returns the name.
 */
using System.Collections.Generic;

internal sealed class LookupKey
{
    public static readonly LookupKey Primary;
    public static readonly LookupKey Secondary;
    public static readonly LookupKey Tertiary;
    /// <summary>
    /// Maps a name to its key; ByScope below does the same for a scope identifier.
    /// </summary>
    internal static readonly IDictionary<string, LookupKey> ByName;

    internal static readonly IDictionary<ObjectIdentifier, LookupKey> ByScope;

    private readonly string name;
    private readonly DetailLevel owner;
    private readonly ObjectIdentifier scope;

    /// <summary>
    /// Private, so keys can only be created inside this class; each null argument throws
    /// ArgumentNullException.
    /// </summary>
    private LookupKey(string name, DetailLevel owner, ObjectIdentifier scope)
    {
        this.name = ((name != null) ? name : throw new System.ArgumentNullException(StringTable.xjd(-301849506)));
        this.owner = ((owner != null) ? owner : throw new System.ArgumentNullException(StringTable.xjd(-301849525)));
        this.scope = ((scope != null) ? scope : throw new System.ArgumentNullException(StringTable.xjd(-301849536)));
    }

    public string Name()
    {
        return this.name;
    }

    internal ObjectIdentifier Scope()
    {
        return this.scope;
    }

    public DetailLevel Owner()
    {
        return this.owner;
    }

    public override string ToString()
    {
        return this.Name();
    }
}
