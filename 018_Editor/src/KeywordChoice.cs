/*
 * Represents one of four fixed keyword choices, each a static instance that wraps a byte from 0 to
 * 3. GetKeyword maps the byte to its resolved keyword string, and ToString puts a prefix in front
 * of it. Parse turns text back into the matching instance using the same four strings. Equality
 * compares the byte directly, or defers to StyleValueComparer when the other value is seen as an
 * ISelector.
 */
using System;

internal struct KeywordChoice : ISelector, IEquatable<ISelector>, IEquatable<KeywordChoice>
{
    public static readonly KeywordChoice FirstOption = new KeywordChoice(0);

    public static readonly KeywordChoice SecondOption = new KeywordChoice(1);

    public static readonly KeywordChoice ThirdOption = new KeywordChoice(2);

    public static readonly KeywordChoice FourthOption = new KeywordChoice(3);

    /// <summary>
    /// Holds a code from 0 to 3; a default-constructed struct holds 0 and so equals FirstOption.
    /// </summary>
    private readonly byte value;

    private KeywordChoice(byte value)
    {
        this.value = value;
    }

    public string GetKeyword()
    {
        switch (value)
        {
            case 0:
                return StringResolver.GetString(-1069113558);
            case 1:
                return StringResolver.GetString(-1069113543);
            case 2:
                return StringResolver.GetString(-1069113650);
            case 3:
                return StringResolver.GetString(-1069113639);
            default:
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069114007), value));
        }
    }

    public bool Equals(KeywordChoice obj)
    {
        return value == obj.value;
    }

    public override string ToString()
    {
        return StringResolver.GetString(-1069113643) + GetKeyword();
    }

    public bool Equals(ISelector obj)
    {
        return new StyleValueComparer().Equals((ISelector)this, obj);
    }

    /// <summary>
    /// Every choice reports the same fixed specifier.
    /// </summary>
    public PackedBytes GetSpecifier()
    {
        return PackedBytes.Byte0Unit;
    }

    public static KeywordChoice? Parse(string text)
    {
        if (StringHelpers.IsBlank(text))
        {
            return null;
        }

        // Surrounding whitespace is trimmed first and then any number of leading colons, so "
        // ::text " is matched as "text", ignoring case.
        string keyword = text.Trim().TrimStart(':');

        if (StringResolver.GetString(-1069113558).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return FirstOption;
        }

        if (StringResolver.GetString(-1069113543).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return SecondOption;
        }

        if (StringResolver.GetString(-1069113650).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return ThirdOption;
        }

        if (StringResolver.GetString(-1069113639).Equals(keyword, StringComparison.OrdinalIgnoreCase))
        {
            return FourthOption;
        }

        // Blank input and unmatched text both give null rather than throwing.
        return null;
    }
}
