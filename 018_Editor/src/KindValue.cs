/*
 * A closed set of ten border-style kinds stored as one byte, from 0 Unknown to 9 Hidden. Equality,
 * hashing and both operators compare only that byte, and ToString returns GetName.
 */
using System;

internal readonly partial struct KindValue : IEquatable<KindValue>
{
    readonly byte kind;

    KindValue(byte imageType)
    {
        kind = imageType;
    }

    public override string ToString() => GetName();

    /// <summary>
    /// Unknown has kind 0, so it equals default(KindValue).
    /// </summary>
    public static readonly KindValue Unknown = new KindValue(0);
    public static readonly KindValue Solid = new KindValue(1);
    public static readonly KindValue Dashed = new KindValue(2);
    public static readonly KindValue Dotted = new KindValue(3);
    public static readonly KindValue Double = new KindValue(4);
    public static readonly KindValue Groove = new KindValue(5);
    public static readonly KindValue Ridge = new KindValue(6);
    public static readonly KindValue Inset = new KindValue(7);
    public static readonly KindValue Outset = new KindValue(8);
    public static readonly KindValue Hidden = new KindValue(9);

    public bool Equals(KindValue other)
    {
        return kind == other.kind;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        return obj is KindValue && Equals((KindValue)obj);
    }

    public override int GetHashCode()
    {
        // A byte hashes to its own value, so each kind hashes to a number from 0 to 9.
        return kind.GetHashCode();
    }

    public static bool operator ==(KindValue left, KindValue right)
    {
        return left.kind == right.kind;
    }

    public static bool operator !=(KindValue left, KindValue right)
    {
        return left.kind != right.kind;
    }
}
