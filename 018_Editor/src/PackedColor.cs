using System;
using System.Runtime.InteropServices;

/// <summary>
/// Represents 4 byte components packed within a 32-bit value.
/// </summary>
[StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Unicode)]
internal partial struct PackedColor : IEquatable<PackedColor>, IComparable<PackedColor>
{
    /// <summary>
    /// These fields overlap value; byte0 sits at offset 0, so it is the lowest byte of value only
    /// on little-endian hardware.
    /// </summary>
    [FieldOffset(0)]
    readonly byte byte0;

    [FieldOffset(1)]
    readonly byte byte1;

    [FieldOffset(2)]
    readonly byte byte2;

    [FieldOffset(3)]
    readonly byte byte3;

    /// <summary>
    /// Equality, ordering, hashing and + all use this whole word, so on little-endian hardware
    /// byte3 weighs most: (1,0,0,0) is greater than (0,255,255,255). Addition carries between
    /// bytes, e.g. (0,0,0,255) + Unit0 gives (0,0,1,0).
    /// </summary>
    [FieldOffset(0)]
    readonly uint value;

    /// <summary>
    /// Initializes a new instance of the <see cref="PackedColor"/> struct.
    /// </summary>
    /// <param name="value">The 32-bit value. Can be optionally used instead of 4 separate <see cref="byte"/> values.</param>
    public PackedColor(uint value)
    {
        // Every field must be assigned before the constructor returns; the bytes are zeroed first
        // so the value written next, which shares their storage, is the one that stays.
        this.byte0 = this.byte1 = this.byte2 = this.byte3 = 0;
        this.value = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PackedColor"/> struct.
    /// </summary>
    /// <param name="byte3">The highest byte.</param>
    /// <param name="byte2">The third byte.</param>
    /// <param name="byte1">The second byte.</param>
    /// <param name="byte0">The lowest byte.</param>
    public PackedColor(byte byte3, byte byte2, byte byte1, byte byte0)
    {
        // This is the reverse of the other constructor: value is zeroed first, then the bytes
        // overwrite it; swapping the order would reset everything to zero.
        this.value = 0;
        this.byte3 = byte3;
        this.byte2 = byte2;
        this.byte1 = byte1;
        this.byte0 = byte0;
    }

    /// <summary>
    /// Represents the zero value.
    /// </summary>
    public static readonly PackedColor Zero = new(value: 0);

    /// <summary>
    /// Represents the value with the lowest byte equal to <c>1</c>.
    /// </summary>
    public static readonly PackedColor Unit0 = new(0, 0, 0, 1);

    /// <summary>
    /// Represents the value with the second byte equal to <c>1</c>.
    /// </summary>
    public static readonly PackedColor Unit1 = new(0, 0, 1, 0);

    /// <summary>
    /// Represents the value with the third byte equal to <c>1</c>.
    /// </summary>
    public static readonly PackedColor Unit2 = new(0, 1, 0, 0);

    /// <summary>
    /// Represents the value with the highest byte equal to <c>1</c>.
    /// </summary>
    public static readonly PackedColor Unit3 = new(1, 0, 0, 0);

    /// <summary>
    /// Adds two values.
    /// </summary>
    /// <param name="left">Left value.</param>
    /// <param name="right">Right value.</param>
    /// <returns>Result of adding.</returns>
    public static PackedColor operator +(PackedColor left, PackedColor right) => new(left.value + right.value);

    /// <summary>
    /// Multiplies each component by numeric factor.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Numeric multiplier.</param>
    /// <returns>Value x number.</returns>
    /// <exception cref="OverflowException">Value can't be multiplied.</exception>
    public static PackedColor operator *(PackedColor left, byte right)
    {
        // The products are computed as int, and the checked (byte) casts throw OverflowException
        // above 255: (0,0,0,100) * 2 gives (0,0,0,200), while (0,0,0,128) * 2 throws. Unlike +, no
        // carry passes between bytes.
        return checked(new PackedColor(
            (byte)(left.GetByte3() * right),
            (byte)(left.GetByte2() * right),
            (byte)(left.GetByte1() * right),
            (byte)(left.GetByte0() * right)));
    }

    /// <summary>
    /// Indicates whether left value equals right value.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Packed value.</param>
    /// <returns><c>true</c> when left equals right.</returns>
    public static bool operator ==(PackedColor left, PackedColor right) => left.value == right.value;

    /// <summary>
    /// Indicates whether left value is greater than right value.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Packed value.</param>
    /// <returns><c>true</c> when left is greater than right.</returns>
    public static bool operator >(PackedColor left, PackedColor right) => left.value > right.value;

    /// <summary>
    /// Indicates whether left value is greater or equal to right value.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Packed value.</param>
    /// <returns><c>true</c> when left is greater or equal to right.</returns>
    public static bool operator >=(PackedColor left, PackedColor right) => left.value >= right.value;

    /// <summary>
    /// Indicates whether left value is less than right value.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Packed value.</param>
    /// <returns><c>true</c> when left is less than right.</returns>
    public static bool operator <(PackedColor left, PackedColor right) => left.value < right.value;

    /// <summary>
    /// Indicates whether left value is less or equal to right value.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Packed value.</param>
    /// <returns><c>true</c> when left is less or equal to right.</returns>
    public static bool operator <=(PackedColor left, PackedColor right) => left.value <= right.value;

    /// <summary>
    /// Indicates whether left value differs from right value.
    /// </summary>
    /// <param name="left">Packed value.</param>
    /// <param name="right">Packed value.</param>
    /// <returns><c>true</c> when left differs from right.</returns>
    public static bool operator !=(PackedColor left, PackedColor right) => !(left.value == right.value);
    
    /// <inheritdoc />
    public bool Equals(PackedColor other) => this.value == other.value;

    /// <inheritdoc />
    public override bool Equals(object? obj) => obj is PackedColor other && this.Equals(other);

    /// <inheritdoc />
    public override int GetHashCode() => (int)this.value;

    /// <inheritdoc />
    public int CompareTo(PackedColor other) => this == other ? 0 : this > other ? 1 : -1;

    /// <inheritdoc />
    public override string ToString() => string.Format(StringTable.Lookup(2080282805), this.byte3, this.byte2, this.byte1, this.byte0);
}
