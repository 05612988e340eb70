using System;
using System.IO;

/// <summary>
/// The CSS margin shorthand, held either as one of three keyword kinds or as four side widths.
/// </summary>
internal sealed class MarginStyle : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<MarginStyle>
{
    public const string Name = "margin";

    /// <summary>
    /// Kind 0 means the four widths are used; kinds 1 to 3 are the keyword instances.
    /// </summary>
    public static readonly MarginStyle Zero = new MarginStyle(0);

    public static readonly MarginStyle One = new MarginStyle(1);

    public static readonly MarginStyle Two = new MarginStyle(2);

    public static readonly MarginStyle Three = new MarginStyle(3);

    private readonly byte kind = 0;

    private WidthValue top = WidthValue.Zero;

    private WidthValue right = WidthValue.Zero;

    private WidthValue bottom = WidthValue.Zero;

    private WidthValue left = WidthValue.Zero;

    public MarginStyle()
    {
        this.kind = 0;
    }

    private MarginStyle(byte m)
    {
        this.kind = m;
    }

    private MarginStyle(WidthValue t, WidthValue rt, WidthValue b, WidthValue l)
    {
        this.kind = 0;
        this.top = t;
        this.right = rt;
        this.bottom = b;
        this.left = l;
    }

    /// <summary>
    /// Makes this margin shorthand value with the children values.
    /// </summary>
    public MarginStyle(MarginTop t, MarginRightValue rt, MarginBottomValue b, MarginLeft l)
    {
        this.kind = 0;
        // Custom defaults are refused because the shorthand stores only the underlying widths.
        if (t.IsCustomDefault() || rt.IsCustomDefault() || l.IsCustomDefault() || b.IsCustomDefault())
            throw new ArgumentException("Shorthand style value doesn't accept custom defaults as its children.");

        // Already is granted that t, b, l, r are not special.
        top = t.GetValue();
        right = rt.GetValue();
        bottom = b.GetValue();
        left = l.GetValue();
    }

    public string GetPropertyName() => "margin";

    public bool IsSerializable() => false;

    public ValueKind GetValueKind() => ValueKind.Margin;

    public bool IsDefault
    {
        get
        {
            // Default only when no keyword kind is set and all four sides are zero.
            return kind == 0
                   && top.IsZero()
                   && right.IsZero()
                   && bottom.IsZero()
                   && left.IsZero();
        }
    }

    public bool IsKindValid()
    {
        // Only kinds 1, 2 and 3 map to a keyword.
        return kind >= 1 && kind <= 3;
    }

    public bool HasValues()
    {
        // True only when every side is the full-percent value.
        return top.IsFullPercent() && right.IsFullPercent() && bottom.IsFullPercent() && left.IsFullPercent();
    }

    public MarginTop GetTop()
    {
        return MarginTop.FromValue(top);
    }

    public void SetTop(MarginTop value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "top");
        top = value.GetValue();
    }

    public MarginRightValue GetRight()
    {
        return MarginRightValue.FromValue(right);
    }

    public void SetRight(MarginRightValue value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "right");
        right = value.GetValue();
    }

    public MarginBottomValue GetBottom()
    {
        return MarginBottomValue.FromKeyword(bottom);
    }

    public void SetBottom(MarginBottomValue value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "left");
        bottom = value.GetValue();
    }

    public MarginLeft GetLeft()
    {
        return MarginLeft.FromValue(left);
    }

    public void SetLeft(MarginLeft value)
    {
        if (value.IsCustomDefault())
            throw new ArgumentException(string.Format("Cannot set shorthand style longhand '{0}', its custom default.",
                                    "PlaceHolder"), "bottom");
        left = value.GetValue();
    }

    /// <summary>
    /// Returns the parseable string representation of this shorthand style value.
    /// </summary>
    public string GetCssText()
    {
        // A default margin prints as 0px.
        if (this.IsDefault)
            return "0px";

        if (this.IsKindValid())
        {
            // Kind 1 prints medium, 2 thick and 3 thin.
            switch (kind)
            {
                case 1:
                    return "medium";
                case 2:
                    return "thick";
                case 3:
                    return "thin";
                default:
                    throw new InvalidOperationException(string.Format("That value ({0}) was not expected here ", kind));
            }
        }

        // When all four sides are full-percent, only the top value is printed.
        if (!this.HasValues())
        {
            // When no side is full-percent and all four are equal, one value is enough, for
            // example 5px instead of four copies.
            if (!top.IsFullPercent()
                && !right.IsFullPercent()
                && !bottom.IsFullPercent()
                && !left.IsFullPercent()
                && ValueValidator2.AllEqual(new WidthValue[] { top, right, bottom, left }))
            {
                return top.SerializeValue();
            }

            // Otherwise the four sides are printed in top, right, bottom, left order, separated by
            // spaces.
            return top.SerializeValue() + " " + right.SerializeValue() + " " + bottom.SerializeValue() + " " + left.SerializeValue();
        }
        else
        {
            return top.SerializeValue();
        }
    }

    /// <summary>
    /// Returns the style value formatted for use in CSS parser.
    /// </summary>
    public string Serialize(ISerializationOptions options)
    {
        return MarkupWriter.SerializeAttribute("margin", this.GetCssText(), options);
    }

    /// <summary>
    /// Writes the style value to the specified text writer.
    /// </summary>
    public void SerializeTo(ISerializationOptions options, TextWriter textWriter)
    {
        MarkupWriter.WriteAttribute("margin", this.GetCssText(), options, textWriter);
    }

    private static bool AreEqual(MarginStyle a, MarginStyle b)
    {
        if ((object)a == (object)b)
            return true;
        if ((object)b == null)
            return false;
        if ((object)a == null)
            return false;
        // Equality compares the kind and the four widths.
        return a.kind == b.kind && a.top == b.top && a.right == b.right && a.bottom == b.bottom && a.left == b.left;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the other parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    public bool Equals(MarginStyle other)
    {
        return AreEqual(this, other);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the other parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    bool IEquatable<IOptionalValue>.Equals(IOptionalValue other)
    {
        return Equals((object)other);
    }

    /// <summary>
    /// Returns a new margin shorthand value with the specified width on every side.
    /// </summary>
    public static MarginStyle FromUniform(WidthValue l)
    {
        return new MarginStyle(l, l, l, l);
    }

    public static MarginStyle FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length l)
    {
        var width = WidthValue.FromLength(l);
        return new MarginStyle(width, width, width, width);
    }

    /// <summary>
    /// Creates a margin with the full-percent width on all four sides.
    /// </summary>
    public static MarginStyle CreateInitial()
    {
        var length = WidthValue.FullPercent;
        return new MarginStyle(length, length, length, length);
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        var that = obj as MarginStyle;
        return AreEqual(this, that);
    }

    public override int GetHashCode()
    {
        return GetCssText().GetHashCode();
    }

    public static bool operator ==(MarginStyle left, MarginStyle right)
    {
        return AreEqual(left, right);
    }

    public static bool operator !=(MarginStyle left, MarginStyle right)
    {
        return !AreEqual(left, right);
    }
}
