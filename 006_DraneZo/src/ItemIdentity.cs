/*
 * Value key made of an owner set, a name and a key, with equality and hashing so it can be used as
 * a dictionary or set key; the fields are set only once, through private setters called from the
 * constructor.
 */
using System;

/// <summary>
/// Combines an owner set with a name and a key.
/// </summary>
internal sealed class ItemIdentity : IEquatable<ItemIdentity>
{
    private NamedSet _owner;
    private string _name;
    private string _key;

    public ItemIdentity(NamedSet owner, string name, string key)
    {
        SetOwner(owner);
        SetName(name);
        SetKey(key);
    }

    internal NamedSet GetOwner()
    {
        return _owner;
    }

    private void SetOwner(NamedSet value)
    {
        _owner = value;
    }

    internal string GetName()
    {
        return _name;
    }

    private void SetName(string value)
    {
        _name = value;
    }

    internal string GetKey()
    {
        return _key;
    }

    private void SetKey(string value)
    {
        _key = value;
    }

    public bool Equals(ItemIdentity other)
    {
        if (other == null)
            return false;
        if (ReferenceEquals(this, other))
            return true;

        // Owners are compared with NamedSet.Matches, and names and keys with string equality;
        // GetOwner must not return null here or in GetHashCode.
        return GetOwner().Matches(other.GetOwner()) && GetName() == other.GetName() && GetKey() == other.GetKey();
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as ItemIdentity);
    }

    public override int GetHashCode()
    {
        // The hash mixes the three parts with the multiplier 397, and a null name or key adds 0.
        // Owners that Matches treats as equal must share a hash code, or lookups will miss them.
        return (((GetOwner().GetHashCode() * 397) ^ (GetName() != null ? GetName().GetHashCode() : 0)) * 397) ^ (GetKey() != null ? GetKey().GetHashCode() : 0);
    }
}
