/*
 * Key compared by its name using ordinal string equality, with shortcuts for null and for the same
 * reference. Equals and GetHashCode both depend only on the name.
 */
using System;

internal sealed class NameKey : NamedValue, IEquatable<NameKey>
{
    private readonly string name;

    public NameKey(string name)
    {
        this.name = name;
    }

    public bool Equals(NameKey other)
    {
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return string.Equals(name, other.name);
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
        return obj is NameKey && Equals((NameKey)obj);
    }

    public override int GetHashCode()
    {
        // A null name hashes to 0, which fits Equals, where two null names compare equal.
        if (name == null)
        {
            return 0;
        }
        return name.GetHashCode();
    }
}
