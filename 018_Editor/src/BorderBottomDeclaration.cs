/*
 * Models the border-bottom shorthand as three parts in separate fields: a BorderBottomStyle, a
 * BorderBottomWidth and a BorderColor2. Getters and setters expose the parts, and ValueText joins
 * them for Serialize and SerializeTo in the order width-typed part, style-typed part, color. The
 * setters check each part before storing it, while the parameterized constructor stores its
 * arguments unchecked. Equality compares the three parts with their own == operators.
 */
using System;
using System.IO;

/// <summary>
/// border-bottom shorthand CSS Property null safe value
/// https://developer.mozilla.org/en-US/docs/Web/CSS/border-bottom
/// https://drafts.csswg.org/css-backgrounds/#border-shorthands
/// </summary>
internal sealed class BorderBottomDeclaration : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<BorderBottomDeclaration>
{
    public const string Name = "border-bottom";

    private BorderBottomStyle m_last;
    private BorderBottomWidth m_middle;
    private BorderColor2 m_first;

    public BorderBottomDeclaration()
    {
        // Starts from a style made from BorderStyle2.None, the same value HasNonDefaultWidth
        // compares against, plus the default width and color objects.
        m_last = BorderBottomStyle.FromLength(BorderStyle2.None);
        m_middle = BorderBottomWidth.Default;
        m_first = BorderColor2.Default;
    }


    /// <summary>
    /// The BorderBottomStyle goes to m_last, the BorderBottomWidth to m_middle and the color to
    /// m_first. Nothing is checked here, so values the setters would refuse can be stored this way.
    /// </summary>
    public BorderBottomDeclaration(BorderBottomStyle width, BorderBottomWidth lineStyle, BorderColor2 borderColor)
    {
        m_last = width;
        m_middle = lineStyle;
        m_first = borderColor;
    }


    [System.Runtime.CompilerServices.SpecialName]
    public string PropertyName() => Name;


    [System.Runtime.CompilerServices.SpecialName]
    public bool IsSerializable() => false;


    [System.Runtime.CompilerServices.SpecialName]
    public ValueKind NodeKind() => ValueKind.ShorthandNormal;


    /// <summary>
    /// True only when all three parts report their own default; changing any one part makes the
    /// whole declaration non-default.
    /// </summary>
    public bool IsDefault => m_last.IsDefault && m_middle.IsDefault && m_first.IsDefault;


    /// <summary>
    /// All three conditions must hold at once; each one is exactly the state that the matching
    /// setter refuses.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public bool IsValid() => m_last.IsKeyword() && m_middle.IsExplicit() && m_first.IsUnset();


    public BorderBottomStyle GetWidth() => m_last;


    public void SetWidth(BorderBottomStyle width)
    {
        // A style for which IsKeyword is true is refused with ArgumentException, and m_last keeps
        // its previous value.
        if (width.IsKeyword())
        {
            throw new ArgumentException(string.Format(Strings.UnsetMustExplicitlySetToUnset, Strings.ParamControlIntid_3), Strings.ParamControlIntid_3);
        }

        m_last = width;
    }


    public BorderBottomWidth GetStyle() => m_middle;


    public void SetStyle(BorderBottomWidth style)
    {
        // A width for which IsExplicit is true is refused the same way, and m_middle is left
        // unchanged.
        if (style.IsExplicit())
        {
            throw new ArgumentException(string.Format(Strings.UnsetMustExplicitlySetToUnset, Strings.ParamControlIntid_2), Strings.ParamControlIntid_2);
        }

        m_middle = style;
    }


    public BorderColor2 GetColor() => m_first;


    public void SetColor(BorderColor2 color)
    {
        // A color for which IsUnset is true is refused, and m_first is left unchanged.
        if (color.IsUnset())
        {
            throw new ArgumentException(string.Format(Strings.UnsetMustExplicitlySetToUnset, Strings.ParamControlIntid_1), Strings.ParamControlIntid_1);
        }

        m_first = color;
    }


    /// <summary>
    /// Returns false only when the style is a length form whose ToLengthUnit equals
    /// BorderStyle2.None; any style that is not a length counts as non-default.
    /// </summary>
    public bool HasNonDefaultWidth() => !m_last.IsLength() || !(m_last.ToLengthUnit() == BorderStyle2.None);


    /// <summary>
    /// Parts are joined with single spaces in the order m_middle, m_last, m_first, so parts giving
    /// "A", "B" and "C" produce "A B C".
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public string ValueText() =>
        $"{m_middle.ValueText()} {m_last.ValueText()} {m_first.ValueText()}";


    public string Serialize(ISerializationOptions options) => MarkupWriter.SerializeAttribute(PropertyName(), ValueText(), options);


    public void SerializeTo(ISerializationOptions options, TextWriter writer) => MarkupWriter.WriteAttribute(PropertyName(), ValueText(), options, writer);


    /// <summary>
    /// Null-aware comparison shared by both Equals overloads and both operators. The same
    /// reference, including two nulls, is equal; exactly one null is unequal; otherwise all three
    /// parts must match under their own ==.
    /// </summary>
    private static bool AreEqual(BorderBottomDeclaration left, BorderBottomDeclaration right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (right is null)
        {
            return false;
        }

        if (left is null)
        {
            return false;
        }

        return left.m_last == right.m_last &&
                left.m_middle == right.m_middle &&
                left.m_first == right.m_first;
    }


    public bool Equals(BorderBottomDeclaration other) => AreEqual(this, other);


    /// <summary>
    /// The argument is typed IOptionalValue, so this resolves to Equals(object). Any value that is
    /// not a BorderBottomDeclaration becomes null after the as-cast and compares unequal.
    /// </summary>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => Equals(other);


    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        // The as-cast yields null for any other type, and AreEqual then returns false because this
        // instance is never null.
        BorderBottomDeclaration other = obj as BorderBottomDeclaration;
        return AreEqual(this, other);
    }


    public static bool operator ==(BorderBottomDeclaration left, BorderBottomDeclaration right) => AreEqual(left, right);


    public static bool operator !=(BorderBottomDeclaration left, BorderBottomDeclaration right) => !(left == right);
}
