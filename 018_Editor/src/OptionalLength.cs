/*
 * Pairs a PackedColor keyword with an optional length. The kind byte is 1 when a length is present
 * and 0 when it is not, and without a length the stored length is a unitless zero. Equality
 * compares kind, keyword and length, and serialization writes the keyword followed by the length
 * when there is one.
 */
using System;

struct OptionalLength : IDefaultValue, IEquatable<IDefaultValue>, IEquatable<OptionalLength>
{
    private readonly byte kind;
    private readonly PackedColor keyword;
    private readonly GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length;

    private OptionalLength(byte type, PackedColor value, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length len)
    {
        kind = type;
        keyword = value;
        length = len;
    }

    /// <summary>
    /// True only when there is no length and the keyword itself is default.
    /// </summary>
    public bool IsDefault => kind == 0 && keyword.IsDefault;

    public PackedColor GetKeyword() => keyword;

    internal bool HasLength() => kind == 1;

    internal GalnoRas.Editor.HtmlCss.Css.DataTypes.Length GetLength()
    {
        if (!HasLength())
        {
            throw new InvalidOperationException(StringResolver.Resolve(-1069051563));
        }
        return length;
    }


    /// <summary>
    /// A default value prints as a fixed resolved string. Otherwise the output is the keyword text,
    /// followed by a separator and the length text when a length is present.
    /// </summary>
    public string SerializeDefault() => IsDefault ? StringResolver.Resolve(-1069061323) : (keyword.SerializeDefault() + (HasLength() ? StringResolver.Resolve(-1069069169) + length.SerializeDefault() : string.Empty));

    public override string ToString() => SerializeDefault();

    private static bool AreEqual(OptionalLength a, OptionalLength b) => a.kind == b.kind && a.keyword == b.keyword && a.length == b.length;

    /// <summary>
    /// Any object that is not an OptionalLength compares unequal, including other IDefaultValue
    /// types.
    /// </summary>
    private static bool AreEqual(OptionalLength a, object obj) => !(obj is OptionalLength) ? false : AreEqual(a, (OptionalLength)obj);

    public static bool operator ==(OptionalLength a, OptionalLength b) => AreEqual(a, b);

    public static bool operator !=(OptionalLength a, OptionalLength b) => !AreEqual(a, b);

    public bool Equals(OptionalLength other) => AreEqual(this, other);

    bool IEquatable<IDefaultValue>.Equals(IDefaultValue other) => AreEqual(this, other);

    public override bool Equals(object obj) => AreEqual(this, obj);

    /// <summary>
    /// The length is hashed only when present. Without a length the stored length is always the
    /// unitless zero, so equal values still get equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        byte b = kind;
        int ret = b.GetHashCode();
        ret = ret * 397 ^ keyword.GetHashCode();
        if (HasLength())
        {
            ret = ret * 397 ^ length.GetHashCode();
        }
        return ret;
    }

    public static OptionalLength FromKeyword(PackedColor value) => new OptionalLength(0, value, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.UnitlessZero);

    /// <summary>
    /// Rejects unitless non-zero lengths; a unitless zero and lengths with a unit are accepted.
    /// </summary>
    public static OptionalLength FromKeywordAndLength(PackedColor value, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length length)
    {
        if (length.IsUnitlessNonZero)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069051617), length.FloatValue, StringResolver.Resolve(-1069051628));
        }
        return new OptionalLength(1, value, length);
    }
}
