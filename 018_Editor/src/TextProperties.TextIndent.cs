/*
 * Models a text-indent kind as a small slot index plus an optional CSS value. The four named kinds
 * use indices 0 to 3 with an undefined value, and equality and hashing compare both fields.
 */
using System;

/// <summary>
/// Represents the text-indent style keyword value.
/// </summary>
internal struct TextIndentKind : IKeywordValue2, IKeywordValue, IEquatable<IKeywordValue2>, IEquatable<TextIndentKind>
{
    public const string Name = "text-indent";

    /// <summary>
    /// Indices 0 to 3 map to Auto, Pixels, Percent and Em; the value constructor also uses 0.
    /// </summary>
    readonly byte index;
    readonly CssValue value;

    TextIndentKind(byte index)
    {
        this.index = index;
        this.value = CssValue.Undefined;
    }

    TextIndentKind(CssValue value)
    {
        // Index 0 is shared with Auto, so a value-carrying kind is told apart from Auto only by
        // its value; one built from CssValue.Undefined equals Auto.
        this.index = 0;
        this.value = value;
    }

    /// <summary>
    /// Automatic indentation.
    /// </summary>
    public static readonly TextIndentKind Auto = new TextIndentKind(index: 0);

    /// <summary>
    /// Indentation in pixels.
    /// </summary>
    public static readonly TextIndentKind Pixels = new TextIndentKind(index: 1);

    /// <summary>
    /// Indentation in percent.
    /// </summary>
    public static readonly TextIndentKind Percent = new TextIndentKind(index: 2);

    /// <summary>
    /// Indentation in em units.
    /// </summary>
    public static readonly TextIndentKind Em = new TextIndentKind(index: 3);


    /// <inheritdoc />
    public bool Equals(TextIndentKind other)
    {
        // Pixels (1) and Percent (2) differ by index alone, since both hold CssValue.Undefined.
        return index == other.index && value == other.value;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        // Null and other types give false; a boxed TextIndentKind is unboxed and compared field by
        // field.
        return obj is TextIndentKind && Equals((TextIndentKind)obj);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        unchecked
        {
            // The unchecked block lets the multiply wrap; for example, Em hashes as 1191 (3 × 397)
            // XOR the value's hash.
            return (index.GetHashCode() * 397) ^ value.GetHashCode();
        }
    }

    /// <inheritdoc />
    public static bool operator ==(TextIndentKind left, TextIndentKind right)
    {
        return left.Equals(right);
    }

    /// <inheritdoc />
    public static bool operator !=(TextIndentKind left, TextIndentKind right)
    {
        return !left.Equals(right);
    }
}
