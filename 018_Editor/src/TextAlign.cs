/*
 * Models the text-align keywords as a struct that holds one byte code, with one shared static
 * instance per value. Equality, hashing and both operators compare only that byte. TryFromKeyword
 * turns keyword text into an instance. Only eight keywords map to instances; Initial, Inherit and
 * Unset exist but no keyword here returns them.
 */
using System;

internal struct TextAlign : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<TextAlign>
{
    public const string Name = "text-align";

    public static readonly TextAlign Start = new TextAlign(types: 0);

    public static readonly TextAlign End = new TextAlign(types: 1);

    public static readonly TextAlign Left = new TextAlign(types: 2);

    public static readonly TextAlign Right = new TextAlign(types: 3);

    public static readonly TextAlign Center = new TextAlign(types: 4);

    public static readonly TextAlign Justify = new TextAlign(types: 5);

    public static readonly TextAlign MatchParent = new TextAlign(types: 6);

    public static readonly TextAlign JustifyAll = new TextAlign(types: 7);

    public static readonly TextAlign Initial = new TextAlign(types: 8);

    public static readonly TextAlign Inherit = new TextAlign(types: 9);

    public static readonly TextAlign Unset = new TextAlign(types: 10);

    /// <summary>
    /// Code from 0 to 10 that alone defines identity; default(TextAlign) holds 0 and so equals
    /// Start.
    /// </summary>
    private readonly byte types;

    /// <summary>
    /// Private, so outside code gets values only from the static fields or from default.
    /// </summary>
    private TextAlign(byte types)
    {
        this.types = types;
    }

    public bool Equals(TextAlign other)
    {
        return this.types == other.types;
    }

    public override bool Equals(object obj)
    {
        if (Guard.ObjectIsNull(obj)) return false;

        // A boxed TextAlign is compared by byte; any other type, even one holding the same byte,
        // gives false.
        return obj is TextAlign && Equals((TextAlign)obj);
    }

    public override int GetHashCode()
    {
        return types.GetHashCode();
    }

    public static bool operator ==(TextAlign left, TextAlign right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(TextAlign left, TextAlign right)
    {
        return !left.Equals(right);
    }

    /// <summary>
    /// Matches ignore case, so "Center" returns Center. Unknown text gives null, and so does a null
    /// keyword, because string.Equals returns false for it.
    /// </summary>
    public static TextAlign? TryFromKeyword(string keyword)
    {
        if (@"start".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.Start;
        }

        if (@"end".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.End;
        }

        if (@"left".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.Left;
        }

        if (@"right".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.Right;
        }

        if (@"center".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.Center;
        }

        if (@"justify".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.Justify;
        }

        if (@"match-parent".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.MatchParent;
        }

        if (@"justify-all".Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return TextAlign.JustifyAll;
        }

        // The global keywords and any other text end here.
        return null;
    }
}
