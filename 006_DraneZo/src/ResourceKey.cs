/*
 * Value key made of a name and two integers, compared field by field with ordinal string equality
 * and hashed to match that comparison.
 */
using System;
using System.Drawing.Drawing2D;

internal sealed class ResourceKey : IEquatable<ResourceKey>
{
    private string name;
    private int major;
    private int minor;

    public ResourceKey(string name, int major, int minor)
    {
        SetName(name);
        SetMajor(major);
        SetMinor(minor);
    }

    internal string GetName()
    {
        return this.name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    internal int GetMajor()
    {
        return major;
    }

    private void SetMajor(int value)
    {
        major = value;
    }

    internal int GetMinor()
    {
        return minor;
    }

    private void SetMinor(int value)
    {
        minor = value;
    }

    public bool Equals(ResourceKey other)
    {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return GetName() == other.GetName() && GetMajor() == other.GetMajor() && GetMinor() == other.GetMinor();
    }

    public static bool operator ==(ResourceKey left, ResourceKey right)
    {
        // Two null operands are equal, and a null left operand never equals a non-null right one;
        // otherwise the instance Equals decides.
        return ReferenceEquals(left, null) ? ReferenceEquals(right, null) : left.Equals(right);
    }

    public static bool operator !=(ResourceKey left, ResourceKey right)
    {
        return !(left == right);
    }

    public override bool Equals(object obj)
    {
        ResourceKey key = obj as ResourceKey;

        // obj is typed object here, so this comparison is by reference and does not use the
        // overloaded operator.
        if (this == obj)
        {
            return true;
        }
        if (key != null)
        {
            return this.Equals(key);
        }
        return false;
    }

    public override int GetHashCode()
    {
        int hash;
        if (GetName() != null)
        {
            hash = GetName().GetHashCode();
        }
        else
        {
            hash = 0;
        }

        // A null name hashes as 0. For example, a null name with major 1 and minor 2 gives (0 ^ 1)
        // * 397 ^ 2 = 399.
        return (hash * 397 ^ GetMajor()) * 397 ^ GetMinor();
    }
}
