/*
 * Pairs a CssValue key with an optional flag. Both setters are private and only the constructor
 * calls them, so an instance never changes after creation. Equality and hashing both depend on
 * these two fields, which lets instances act as dictionary keys.
 */
using System;

internal sealed class LayoutKey : ICounter4, ICopyable2<LayoutKey>, ICloneable, IEquatable<LayoutKey>
{
    private bool isOptional;
    private CssValue key;

    public LayoutKey(CssValue key, bool isOptional)
    {
        SetIsOptional(isOptional);
        SetKey(key);
    }

    internal bool GetIsOptional()
    {
        return isOptional;
    }

    private void SetIsOptional(bool value)
    {
        isOptional = value;
    }

    internal CssValue GetKey()
    {
        return key;
    }

    private void SetKey(CssValue value)
    {
        key = value;
    }

    public LayoutKey Clone()
    {
        return new LayoutKey(GetKey(), GetIsOptional());
    }

    object ICloneable.Clone()
    {
        return Clone();
    }

    public int ComputeHash()
    {
        // For example, a key hash of 9 gives (391 + 9) × 23 = 9200, plus 1 when optional and 0
        // when not.
        int hash = (391 + GetKey().GetHashCode()) * 23;
        return hash + GetIsOptional().GetHashCode();
    }

    public override int GetHashCode()
    {
        return ComputeHash();
    }

    public bool Equals(LayoutKey other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // Keys are compared with CssValue's == operator.
        return GetKey() == other.GetKey() && GetIsOptional() == other.GetIsOptional();
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((LayoutKey)obj);
    }
}
