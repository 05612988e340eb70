/*
 * Holds one CSS property value as a ValueKind tag plus either a keyword string or a Length, with
 * the unused slot left at null or Length.UnitlessZero. GetLength and GetKeyword check the tag and
 * throw InvalidOperationException on a mismatch. ToString writes the value by tag, resolving fixed
 * text for the global keywords and the important flag.
 */
using System;
using System.ComponentModel;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal sealed class CssPropertyValue
{
    private readonly ValueKind kind;

    private readonly Length length;

    private readonly string keyword;

    internal CssPropertyValue(string keyword)
    {
        this.kind = ValueKind.Keyword;
        this.length = Length.UnitlessZero;
        this.keyword = keyword;
    }

    internal CssPropertyValue(Length length)
    {
        this.kind = ValueKind.Length;
        this.length = length;
        this.keyword = null;
    }

    /// <summary>
    /// Accepts only the tag-only kinds 2 to 5, Inherit through ImportantFlag. Keyword or Length
    /// throw ArgumentOutOfRangeException, since those kinds need the constructors that also set a
    /// payload.
    /// </summary>
    internal CssPropertyValue(ValueKind kind)
    {
        if (kind < ValueKind.Inherit || kind > ValueKind.ImportantFlag)
        {
            throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069121972));
        }

        this.kind = kind;
        this.length = Length.UnitlessZero;
        this.keyword = null;
    }

    public ValueKind GetKind()
    {
        return kind;
    }

    public Length GetLength()
    {
        if (kind == ValueKind.Length)
        {
            return length;
        }

        // The message ends with the actual kind's name; for example, calling this on a keyword
        // value appends Keyword.
        throw new InvalidOperationException(StringResolver.Resolve(-1069121959) + kind.ToString());
    }

    public string GetKeyword()
    {
        if (kind == ValueKind.Keyword)
        {
            return keyword;
        }

        throw new InvalidOperationException(StringResolver.Resolve(-1069122030) + kind.ToString());
    }

    /// <summary>
    /// True for Inherit, Initial and Unset. ImportantFlag, value 5, is above Unset and so is
    /// excluded.
    /// </summary>
    public bool IsGlobalKeyword()
    {
        return kind >= ValueKind.Inherit && !(kind > ValueKind.Unset);
    }

    public override string ToString()
    {
        switch (kind)
        {
            case ValueKind.Keyword:
                return keyword;
            case ValueKind.Inherit:
                return StringResolver.Resolve(-1069031508);
            case ValueKind.Initial:
                return StringResolver.Resolve(-1069031580);
            case ValueKind.Unset:
                return StringResolver.Resolve(-1069031620);
            case ValueKind.Length:
                return length.SerializeDefault();
            case ValueKind.ImportantFlag:
                return StringResolver.Resolve(-1069086882);
            default:
                throw new InvalidEnumArgumentException(StringResolver.Resolve(-1069125142), (int)kind, kind.GetType());
        }
    }

    /// <summary>
    /// The range checks in the tag-only constructor and in IsGlobalKeyword rely on this numeric
    /// order, so inserting or reordering members changes which kinds they accept.
    /// </summary>
    internal enum ValueKind : byte
    {
        Keyword = 0,
        Length = 1,
        Inherit = 2,
        Initial = 3,
        Unset = 4,
        ImportantFlag = 5,
    }
}
