/*
 * Represents a vertical-align value as a small code plus an optional CSS length. Predefined static
 * instances stand for the keyword forms, and a private constructor builds a length form.
 * TryFromKeyword maps a keyword string to a predefined instance by case-insensitive comparison.
 * Equality and hashing combine both fields.
 */
using System;

/// <summary>
/// The CSS 'vertical-align' property.
/// Values: baseline | sub | super | top | text-top | middle | bottom | text-bottom | <percentage> | <length>
/// Initial: baseline
/// Inheritable: no
/// Applies to: inline elements and table cells
/// </summary>
internal readonly partial struct VerticalAlignKeyword : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<VerticalAlignKeyword>
{
    public const string Name = "vertical-align";

    /// <summary>
    /// Code selecting the form: 0 to 7 and 9 to 11 belong to the predefined instances below, and 8
    /// is set only by the length constructor.
    /// </summary>
    private readonly byte mPercentage;
    private readonly CssValue mLength;

    private VerticalAlignKeyword(byte percentage)
    {
        // Keyword forms always carry CssValue.Empty, so equality between them depends only on the
        // code.
        mPercentage = percentage;
        mLength = CssValue.Empty;
    }

    private VerticalAlignKeyword(CssValue length)
    {
        // Because no predefined instance uses code 8, a length value never compares equal to a
        // keyword, even when its length is empty.
        mPercentage = 8;
        mLength = length;
    }

    #region Predefined keywords

    public static readonly VerticalAlignKeyword Baseline = new VerticalAlignKeyword((byte)0);
    public static readonly VerticalAlignKeyword Sub = new VerticalAlignKeyword((byte)1);
    public static readonly VerticalAlignKeyword Super = new VerticalAlignKeyword((byte)2);
    public static readonly VerticalAlignKeyword Top = new VerticalAlignKeyword((byte)3);
    public static readonly VerticalAlignKeyword TextTop = new VerticalAlignKeyword((byte)4);
    public static readonly VerticalAlignKeyword Middle = new VerticalAlignKeyword((byte)5);
    public static readonly VerticalAlignKeyword Bottom = new VerticalAlignKeyword((byte)6);
    public static readonly VerticalAlignKeyword TextBottom = new VerticalAlignKeyword((byte)7);
    public static readonly VerticalAlignKeyword Inherit = new VerticalAlignKeyword((byte)9);
    public static readonly VerticalAlignKeyword Initial = new VerticalAlignKeyword((byte)10);
    public static readonly VerticalAlignKeyword Unset = new VerticalAlignKeyword((byte)11);

    #endregion

    public bool Equals(VerticalAlignKeyword other)
    {
        return mPercentage == other.mPercentage && mLength == other.mLength;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        return obj is VerticalAlignKeyword && Equals((VerticalAlignKeyword)obj);
    }

    public override int GetHashCode()
    {
        // Uses the same scheme as ValuePair5; e.g. Middle hashes as (5 * 397) ^ the hash of
        // CssValue.Empty, since a byte hashes to its own value.
        return (mPercentage.GetHashCode() * 397) ^ mLength.GetHashCode();
    }

    public static bool operator ==(VerticalAlignKeyword a, VerticalAlignKeyword b)
    {
        return a.Equals(b);
    }

    public static bool operator !=(VerticalAlignKeyword a, VerticalAlignKeyword b)
    {
        return !a.Equals(b);
    }

    /// <summary>
    /// Returns null for a null or empty string and for text matching none of the eight looked-up
    /// entries. Only Baseline through TextBottom can come back, never Inherit, Initial, Unset or a
    /// length form.
    /// </summary>
    public static VerticalAlignKeyword? TryFromKeyword(string keyword)
    {
        if (StringUtil.IsNullOrEmpty(keyword))
            return null;
        // Checks run in a fixed order, and the first ordinal case-insensitive match wins.
        if (StringTable.Lookup(2080261390).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Baseline;
        if (StringTable.Lookup(2080306505).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Sub;
        if (StringTable.Lookup(2080306519).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Super;
        if (StringTable.Lookup(2080306531).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Top;
        if (StringTable.Lookup(2080306546).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return TextTop;
        if (StringTable.Lookup(2080306560).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Middle;
        if (StringTable.Lookup(2080134864).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return Bottom;
        if (StringTable.Lookup(2080187955).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            return TextBottom;
        // Unrecognised text yields null; this method throws nothing of its own.
        return null;
    }
}
