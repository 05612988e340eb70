using System;

/// <summary>
/// Represents the relative distance from the top margin edge.
/// </summary>
internal struct LengthOrAuto : IAnchorToken, IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<LengthOrAuto>
{
    /// <summary>
    /// Keyword instances use kinds 0, 2, 3 and 4 with CssValue.czj as the length. Kind 1 is
    /// reserved for lengths.
    /// </summary>
    public static readonly LengthOrAuto Auto = new LengthOrAuto((byte)0);
    public static readonly LengthOrAuto Start = new LengthOrAuto((byte)2);

    public static readonly LengthOrAuto Center = new LengthOrAuto((byte)3);

    public static readonly LengthOrAuto End = new LengthOrAuto((byte)4);

    /// <summary>
    /// The name of the property
    /// </summary>
    public const string Name = "top";

    private readonly byte kind;
    private readonly CssValue length;

    private LengthOrAuto(byte value)
    {
        kind = value;
        length = CssValue.czj;
    }

    private LengthOrAuto(CssValue value)
    {
        // Kind 1 marks a length, so a length value never equals one of the keywords above.
        kind = 1;
        length = value;
    }

    /// <summary>
    /// Indicates whether this object is equal to another one.
    /// </summary>
    /// <param name="other">The other object to test.</param>
    public bool Equals(LengthOrAuto other)
    {
        // Both kind and length must match. For keywords the length is always CssValue.czj, so only
        // the kind decides.
        return kind == other.kind && length == other.length;
    }

    /// <summary>
    /// Indicates whether this instance and a specified object are equal
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>True if obj and this instance are the same type and represent the same value; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        return obj is LengthOrAuto && Equals((LengthOrAuto)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Multiplication binds before XOR. For example, Center gives 3 * 397 = 1191, which is then
        // XORed with the hash of CssValue.czj.
        return kind.GetHashCode() * 397 ^ length.GetHashCode();
    }

    /// <summary>
    /// Indicates whether left LengthOrAuto equal the right one.
    /// </summary>
    /// <param name="left">The Left value.</param>
    /// <param name="right">The Right value.</param>
    public static bool operator ==(LengthOrAuto left, LengthOrAuto right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether left LengthOrAuto not equal the right one.
    /// </summary>
    /// <param name="left">The Left value.</param>
    /// <param name="right">The Right value.</param>
    public static bool operator !=(LengthOrAuto left, LengthOrAuto right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Gets an inset from a position at the left top corner of parent block.
    /// </summary>
    /// <param name="position">The inset from the left top corner of parent block.</param>
    public static LengthOrAuto FromLength(CssValue position)
    {
        // A position whose jjk() result, cast to byte, equals 0 is rejected with
        // ArgumentOutOfRangeException. Every other position is wrapped as kind 1.
        if ((byte)position.jjk() == 0)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(2080277675));

        return new LengthOrAuto(position);
    }
}
