using System;

/// <summary>
/// Specifies the line thicknesses for solid, dashed, dotted, and groove column rules
/// </summary>
internal struct ColumnRuleWidthValue : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<ColumnRuleWidthValue>
{
    /// <summary>
    /// The name of the property
    /// </summary>
    public const string Name = "column-rule-width";

    /// <summary>
    /// Default holds level 0 with ValueMode.Default, the same mode the numbered levels use, so only
    /// the level separates it from Level1 to Level3.
    /// </summary>
    public static readonly ColumnRuleWidthValue Default = new ColumnRuleWidthValue(ValueMode.Default);
    public static readonly ColumnRuleWidthValue Thin = new ColumnRuleWidthValue(ValueMode.Marker);

    public static readonly ColumnRuleWidthValue Thick = new ColumnRuleWidthValue(ValueMode.Flag);

    public static readonly ColumnRuleWidthValue Level1 = new ColumnRuleWidthValue(1);

    public static readonly ColumnRuleWidthValue Level2 = new ColumnRuleWidthValue(2);
    public static readonly ColumnRuleWidthValue Level3 = new ColumnRuleWidthValue(3);

    private readonly byte level;
    private readonly ValueMode mode;

    /// <summary>
    /// Called here only with 1, 2 and 3. A level of 0 with ValueMode.Default would equal Default.
    /// </summary>
    private ColumnRuleWidthValue(byte value)
    {
        level = value;
        mode = ValueMode.Default;
    }

    /// <summary>
    /// Values built from a mode always have level 0, so equality between them depends only on the
    /// mode.
    /// </summary>
    private ColumnRuleWidthValue(ValueMode value)
    {
        level = 0;
        mode = value;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type
    /// </summary>
    /// <param name="other">A ColumnRuleWidthValue to compare with this object.</param>
    /// <returns>True if this <paramref name="other"/> parameter is equal to this object; otherwise, False.</returns>
    public bool Equals(ColumnRuleWidthValue other)
    {
        return level == other.level && mode == other.mode;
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
        // A null or boxed value of any other type returns false before the unboxing cast runs.
        return obj is ColumnRuleWidthValue && Equals((ColumnRuleWidthValue)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
    public override int GetHashCode()
    {
        // Multiplication binds before XOR. For example, Level2 gives 2 * 397 = 794, which is then
        // XORed with the mode's hash.
        return level.GetHashCode() * 397 ^ mode.GetHashCode();
    }

    /// <summary>
    /// Indicates whether left ColumnRuleWidthValue equal the right one.
    /// </summary>
    /// <param name="left">The Left width.</param>
    /// <param name="right">The Right width.</param>
    public static bool operator ==(ColumnRuleWidthValue left, ColumnRuleWidthValue right)
    {
        return left.Equals(right);
    }

    /// <summary>
    /// Indicates whether left ColumnRuleWidthValue not equal the right one.
    /// </summary>
    /// <param name="left">The Left width.</param>
    /// <param name="right">The Right width.</param>
    public static bool operator !=(ColumnRuleWidthValue left, ColumnRuleWidthValue right)
    {
        return !left.Equals(right);
    }
}
