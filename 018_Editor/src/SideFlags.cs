using System;
using System.ComponentModel;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

/// <summary>
/// Represents a set of box sides (top, right, bottom, left) stored as bit flags.
/// </summary>
internal struct SideFlags : IEquatable<SideFlags> {
    /// <summary>
    /// Only the low four bits are ever set by the shown members: Top=1, Right=2, Bottom=4, Left=8,
    /// so All=15 and every value stays in 0..15.
    /// </summary>
    private readonly byte _value;

    private SideFlags(byte value) {
        _value = value;
    }

    internal static readonly SideFlags None = new SideFlags(0);
    internal static readonly SideFlags Top = new SideFlags(1);
    internal static readonly SideFlags Right = new SideFlags(2);
    internal static readonly SideFlags Bottom = new SideFlags(4);
    internal static readonly SideFlags Left = new SideFlags(8);
    internal static readonly SideFlags All = new SideFlags(15);

    private static int BitCount(int x) {
        // Parallel popcount: each step sums bit counts in wider groups (pairs, then nibbles, then
        // bytes). Example: x=13 (1101b) gives 3.
        x = x - ((x >> 1) & 0x55555555);
        x = (x & 0x33333333) + ((x >> 2) & 0x33333333);
        // Multiplying by 0x1010101 adds all four byte counts into the top byte, which the shift by
        // 24 extracts.
        return (((x + (x >> 4)) & 0xF0F0F0F) * 0x1010101) >> 24;
    }

    /// <summary>
    /// Returns a boolean result indicating whether the current instance is equal to the specified <paramref name="other"/> sides.
    /// </summary>
    /// <param name="other">The <see cref="SideFlags"/> to compare with.</param>
    /// <returns>True if the current instance is equal to the other instance; otherwise false.</returns>
    public bool Equals(SideFlags other) => _value == other._value;

    /// <summary>
    /// Returns a boolean result indicating whether the current instance is equal to the specified object.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with.</param>
    /// <returns>True if the current instance is equal to the other instance; otherwise false.</returns>
    public override bool Equals(object obj) {
        // A null object can never equal a value type, so this returns false before the type test.
        if (object.ReferenceEquals(obj, null))
            return false;

        return obj is SideFlags && Equals((SideFlags)obj);
    }

    /// <summary>
    /// Returns a hash code of the current instance.
    /// </summary>
    /// <returns>Returns a hash code of the current instance.</returns>
    public override int GetHashCode() => _value.GetHashCode();

    public static bool operator ==(SideFlags first, SideFlags second) {
        return first._value == second._value;
    }

    public static bool operator !=(SideFlags first, SideFlags second) {
        return first._value != second._value;
    }

    /// <summary>
    /// Gets the value of the specified side.
    /// </summary>
    /// <param name="side">Identifies the side of the shape to check.</param>
    /// <returns>True if the specified side is part of the instance, otherwise false.</returns>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public bool this[Side side] {
        get {
            switch (side) {
                case Side.Top: return (_value & 0x01) == 0x01;
                case Side.Right: return (_value & 0x02) == 0x02;
                case Side.Bottom: return (_value & 0x04) == 0x04;
                case Side.Left: return (_value & 0x08) == 0x08;
                default:
                    // Any Side value outside the four named members is rejected here rather than
                    // being read as false.
                    throw new InvalidEnumArgumentException(StringResolver.bsm(-1069062327), (int)(byte)side, side.GetType());
            }
        }
    }

    /// <summary>
    /// Gets the number of box-sides the instance contains.
    /// </summary>
    public byte Count() {
        // The result always fits in a byte because at most four bits are set.
        return (byte)BitCount(_value);
    }

    /// <summary>
    /// Gets a value indicating whether the instance is not empty.
    /// </summary>
    public bool HasAny() {
        return _value > 0;
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents the <see cref="SideFlags"/> instance.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the <see cref="SideFlags"/> instance.</returns>
    public override string ToString() {
        // The empty set gets its own fixed text instead of an empty string.
        if (!HasAny())
            return StringResolver.bsm(-1069120873);

        // Each present side appends its own piece in the fixed order Top, Right, Bottom, Left, so
        // equal sets always give equal text.
        String res = String.Empty;

        if (this[Side.Top])
            res += StringResolver.bsm(-1069120863);

        if (this[Side.Right])
            res += StringResolver.bsm(-1069120835);

        if (this[Side.Bottom])
            res += StringResolver.bsm(-1069120945);

        if (this[Side.Left])
            res += StringResolver.bsm(-1069120936);

        if (res == String.Empty)
            return StringResolver.bsm(-1069120873);

        // The trailing separator left after the last appended side is removed here.
        return StringHelpers.TrimSuffix(res, StringResolver.bsm(-1069084250), StringComparison.Ordinal);
    }

    /// <summary>
    /// Combines the sides of both values into a new value.
    /// </summary>
    /// <param name="first">The first set of sides.</param>
    /// <param name="second">The second set of sides.</param>
    /// <returns>A value containing the sides of both values.</returns>
    public static SideFlags Union(SideFlags first, SideFlags second) {
        return new SideFlags((byte)(first._value | second._value));
    }

    /// <summary>
    /// Removes the sides of the second value from the first value.
    /// </summary>
    /// <param name="first">The set of sides to be subtracted from.</param>
    /// <param name="second">The set of sides to be removed.</param>
    /// <returns>The subtraction of both values.</returns>
    public static SideFlags Difference(SideFlags first, SideFlags second) {
        // Clears in first every bit that is set in second; sides only in second are ignored.
        // Example: All(15) - Top(1) = 14.
        return new SideFlags((byte)(first._value & ~(second._value)));
    }

    /// <summary>
    /// Intersects two sets of sides and returns a new value.
    /// </summary>
    /// <param name="first">The first set of sides.</param>
    /// <param name="second">The second set of sides.</param>
    /// <returns>The intersection of both values.</returns>
    public static SideFlags Intersection(SideFlags first, SideFlags second) {
        return new SideFlags((byte)(first._value & second._value));
    }

    /// <summary>
    /// Returns a new value containing the sides (of the 4 sides) that are not in the specified value.
    /// </summary>
    /// <param name="first">The value with the current sides.</param>
    /// <returns>The value which contains the remaining sides.</returns>
    public static SideFlags Complement(SideFlags first) {
        // The mask 0x0f keeps the inverted byte inside the four side bits; without it ~0 would
        // give 255. Example: !Top(1) = 14.
        return new SideFlags((byte)(~(first._value) & 0x0f));
    }

    /// <summary>
    /// The plus operator, returns a new instance containing a combination of both values.
    /// </summary>
    /// <param name="first">The first <see cref="SideFlags"/>.</param>
    /// <param name="second">The second <see cref="SideFlags"/>.</param>
    /// <returns>The sum of both values with elements from both values.</returns>
    public static SideFlags operator +(SideFlags first, SideFlags second) {
        return Union(first, second);
    }

    /// <summary>
    /// The minus operator, returns a new instance without the items from the second value.
    /// </summary>
    /// <param name="first">The first <see cref="SideFlags"/>.</param>
    /// <param name="second">The second <see cref="SideFlags"/>.</param>
    /// <returns>The subtraction of both values.</returns>
    public static SideFlags operator -(SideFlags first, SideFlags second) {
        return Difference(first, second);
    }

    /// <summary>
    /// The multiplication operator, returns a new instance containing the elements both values have in common.
    /// </summary>
    /// <param name="first">The first <see cref="SideFlags"/>.</param>
    /// <param name="second">The second <see cref="SideFlags"/>.</param>
    /// <returns>The intersection of both values.</returns>
    public static SideFlags operator *(SideFlags first, SideFlags second) {
        return Intersection(first, second);
    }

    /// <summary>
    /// The inversion operator, returns a new instance with the opposite sides of the specified value.
    /// </summary>
    /// <param name="first">The <see cref="SideFlags"/> instance.</param>
    /// <returns>The value which contains the opposite sides.</returns>
    public static SideFlags operator !(SideFlags first) {
        return Complement(first);
    }
}
