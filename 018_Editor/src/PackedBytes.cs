/*
 * Four-byte value whose bytes overlay a single int through explicit layout, so that int serves
 * directly as the hash. Equality with itself, with Color2 and with arbitrary objects all routes
 * through ColorEquality.AreEqual. Conversions to and from Color2 carry only red, green and blue.
 * ToString gives a looked-up string when the value is empty, a name when it is named, and hex
 * otherwise.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Unicode)]
internal partial struct PackedBytes : IEquatable<PackedBytes>, IEquatable<Color2>, IBorder, IEquatable<IBorder>
{
    [FieldOffset(0)]
    private readonly byte first;
    [FieldOffset(1)]
    private readonly byte second;
    [FieldOffset(2)]
    private readonly byte third;
    [FieldOffset(3)]
    private readonly byte fourth;
    /// <summary>
    /// Shares offsets 0 to 3 with the four bytes, so setting any byte changes packed.
    /// </summary>
    [FieldOffset(0)]
    private readonly int packed;

    private PackedBytes(byte first, byte second, byte third, byte fourth)
    {
        // A struct constructor must assign every field. Packed is zeroed first, and then the four
        // bytes overwrite its storage.
        packed = 0;
        this.first = first;
        this.second = second;
        this.third = third;
        this.fourth = fourth;
    }

    /// <summary>
    /// Default is the same value as Empty, with all bytes zero.
    /// </summary>
    public static readonly PackedBytes Empty = default(PackedBytes);
    public static readonly PackedBytes Default = Empty;

    public override int GetHashCode()
    {
        return packed;
    }

    public override string ToString()
    {
        if (IsEmpty())
        {
            return StringTable.Lookup(2080186534);
        }
        if (IsNamed())
        {
            return GetName();
        }
        return ToHexString();
    }

    public static bool operator ==(PackedBytes a, PackedBytes b)
    {
        return ColorEquality.AreEqual(a, b);
    }

    public static bool operator !=(PackedBytes a, PackedBytes b)
    {
        return !ColorEquality.AreEqual(a, b);
    }

    public static bool operator ==(PackedBytes a, Color2 b)
    {
        return ColorEquality.AreEqual(a, b);
    }

    public static bool operator !=(PackedBytes a, Color2 b)
    {
        return !ColorEquality.AreEqual(a, b);
    }

    public bool Equals(PackedBytes other)
    {
        return ColorEquality.AreEqual(this, other);
    }

    public bool Equals(Color2 other)
    {
        return ColorEquality.AreEqual(this, other);
    }

    public override bool Equals(object obj)
    {
        return ColorEquality.AreEqual(this, obj);
    }

    /// <summary>
    /// Only red, green and blue are passed to Color2.Create.
    /// </summary>
    public static explicit operator Color2(PackedBytes value)
    {
        return Color2.Create(value.GetRed(), value.GetGreen(), value.GetBlue());
    }

    public static implicit operator PackedBytes(Color2 value)
    {
        return FromRgb(value.GetRed(), value.GetGreen(), value.GetBlue());
    }
}
