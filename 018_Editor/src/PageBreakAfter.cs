/*
 * Represents a page-break-after value as a single byte: 0 to 6 are the property's own keywords,
 * from Auto to Column, and 7 to 9 are the Inherit, Initial and Unset fields. Keyword turns each
 * byte into resolved text, TryFromKeyword maps text back to one of the first seven values, and
 * Serialize and SerializeTo write the property name with that text. Equality, hashing and both
 * operators depend only on the byte.
 */
using System;
using System.IO;

internal struct PageBreakAfter : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<PageBreakAfter>
{
    public const string Name = "page-break-after";
    /// <summary>
    /// Only 0 to 9 are produced by the static fields; any other byte makes Keyword and the
    /// serialize methods throw.
    /// </summary>
    private readonly byte _value;

    private PageBreakAfter(byte value)
    {
        _value = value;
    }

    public static readonly PageBreakAfter Auto = new PageBreakAfter(0);

    public static readonly PageBreakAfter Always = new PageBreakAfter(1);

    public static readonly PageBreakAfter Avoid = new PageBreakAfter(2);

    public static readonly PageBreakAfter Left = new PageBreakAfter(3);

    public static readonly PageBreakAfter Right = new PageBreakAfter(4);

    public static readonly PageBreakAfter Page = new PageBreakAfter(5);

    public static readonly PageBreakAfter Column = new PageBreakAfter(6);

    public static readonly PageBreakAfter Inherit = new PageBreakAfter(7);

    public static readonly PageBreakAfter Initial = new PageBreakAfter(8);

    public static readonly PageBreakAfter Unset = new PageBreakAfter(9);

    public string CssName
    {
        get { return StringResolver.Resolve(-1069136606); }
    }

    public bool IsSerializable
    {
        get { return false; }
    }

    public ValueKind Kind
    {
        get { return ValueKind.Keyword; }
    }

    /// <summary>
    /// Byte 0 is Auto, so only Auto counts as the default.
    /// </summary>
    public bool IsDefault
    {
        get { return _value == 0; }
    }

    public bool IsGlobalKeyword
    {
        // True only for bytes 7, 8 and 9.
        get { return _value==Inherit._value || _value==Initial._value || _value==Unset._value; }
    }

    public string Keyword
    {
        get
        {
            switch (_value)
            {
                case 0:
                    return StringResolver.Resolve(-1069072309);
                
                case 1:
                    return StringResolver.Resolve(-1069110656);

                case 2:
                    return StringResolver.Resolve(-1069110637);

                case 3:
                    return StringResolver.Resolve(-1069068612);

                case 4:
                    return StringResolver.Resolve(-1069068648);

                case 5:
                    return StringResolver.Resolve(-1069110609);

                case 6:
                    return StringResolver.Resolve(-1069110597);

                case 7:
                    return StringResolver.Resolve(-1069031508);

                case 8:
                    return StringResolver.Resolve(-1069031580);

                case 9:
                    return StringResolver.Resolve(-1069031620);

                default:
                    // The message includes the unexpected byte.
                    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), _value));
            }
        }
    }
    
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136606), Keyword, options);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136606), Keyword, options, writer);
    }

    public bool Equals(PageBreakAfter other)
    {
        return _value == other._value;
    }
    
    /// <summary>
    /// The argument is typed as an interface, so this resolves to Equals(object) and is true only
    /// for a boxed PageBreakAfter holding the same byte.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals(other);
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }

        return other is PageBreakAfter && Equals((PageBreakAfter)other);
    }

    public override int GetHashCode()
    {
        return _value.GetHashCode();
    }
    
    /// <summary>
    /// Both operators go through Equals(PageBreakAfter), which compares the byte.
    /// </summary>
    public static bool operator ==(PageBreakAfter value1, PageBreakAfter value2)
    {
        return value1.Equals(value2);
    }

    public static bool operator !=(PageBreakAfter value1, PageBreakAfter value2)
    {
        return !value1.Equals(value2);
    }
    
    /// <summary>
    /// Tests Auto through Column in order, comparing case-insensitively, and resolves each Keyword
    /// again on every call. The global keywords are never matched here, and null or unmatched text
    /// returns null, because string.Equals with a null argument returns false.
    /// </summary>
    public static PageBreakAfter? TryFromKeyword(string value)
    {
        if (Auto.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Auto;
        }

        if (Always.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Always;
        }

        if (Avoid.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Avoid;
        }

        if (Left.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Left;
        }

        if (Right.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Right;
        }

        if (Page.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Page;
        }

        if (Column.Keyword.Equals(value, StringComparison.OrdinalIgnoreCase))
        {
            return Column;
        }

        return null;
    }
}
