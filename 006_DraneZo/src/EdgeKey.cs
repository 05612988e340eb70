/*
 * Immutable value key for an edge between two grid positions with an optional label. Equals and
 * GetHashCode agree on all three fields, so it works as a dictionary or set key.
 */
using System;

internal struct EdgeKey : IEquatable<EdgeKey>
{
    private readonly GridPosition3 origin;
    private readonly GridPosition3 target;
    private readonly ItemMeta label;

    public EdgeKey(GridPosition3 origin, GridPosition3 target, ItemMeta label)
    {
        this.origin = origin;
        this.target = target;
        this.label = label;
    }

    internal GridPosition3 Origin()
    {
        return origin;
    }

    internal GridPosition3 Target()
    {
        return target;
    }

    internal ItemMeta Label()
    {
        return label;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is EdgeKey))
        {
            return false;
        }
        return Equals((EdgeKey)obj);
    }

    public bool Equals(EdgeKey other)
    {
        // The label is compared with object.Equals, so two keys with null labels are equal and a
        // null label never equals a non-null one.
        return Origin().Equals(other.Origin())
            && Target().Equals(other.Target())
            && object.Equals(Label(), other.Label());
    }

    public override int GetHashCode()
    {
        // Multiplication binds before XOR, and both positions use 397. Swapping origin and target
        // therefore gives the same hash, while Equals still tells such keys apart.
        int hash = Origin().GetHashCode() * 397 ^ Target().GetHashCode() * 397;
        int labelHash = Label() != null ? Label().GetHashCode() : 0;
        return hash ^ labelHash;
    }

    public override string ToString()
    {
        // A missing label gives null, which string.Format renders as empty text.
        string labelText = Label() != null
            ? string.Concat(StringDecoder2.GetString(1580445852), Label().DebugLabel())
            : null;
        return string.Format(StringDecoder2.GetString(1580464180), Origin(), Target(), labelText);
    }

    public static bool operator ==(EdgeKey left, EdgeKey right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(EdgeKey left, EdgeKey right)
    {
        return !left.Equals(right);
    }
}
