/*
 * Holds a resolved layout style as four interned parts: the Top/Right/Bottom/Left offsets, the
 * four margins, the four paddings, and one item combining four border sides with four corner
 * radii. The style constructor reads each value from a CSS declaration, resolves lengths through
 * ElementAlignment against the chart context, and interns each group through its provider. The
 * getters unwrap the interned values, and the setters intern again only when the new value differs
 * from the current one. Equality compares the interned handles, while hashing combines the
 * unwrapped values.
 */
using System;

internal struct BorderStyle2 : IEquatable<BorderStyle2>
{
    private InternedValue<Edges> topBorder;
    private InternedValue<Edges> rightBorder;
    private InternedValue<Edges> bottomBorder;
    private InternedValue<XsyItem> labelStyle;

    /// <summary>
    /// Copies the four handles as they are, so nothing is interned again.
    /// </summary>
    public BorderStyle2(BorderStyle2 primary)
    {
        this.topBorder = primary.topBorder;
        this.rightBorder = primary.rightBorder;
        this.bottomBorder = primary.bottomBorder;
        this.labelStyle = primary.labelStyle;
    }

    public BorderStyle2(ChartContext context, CssStyleDeclaration style)
    {
        // Despite its name, this field holds the Top, Right, Bottom and Left offsets, in that
        // order.
        this.topBorder = EdgesProvider.GetInstance().Intern(new Edges(
            ElementAlignment.Resolve(style.GetValue(ValueKind.Top), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.Right), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.Bottom), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.Left), context, true)));
        // Holds the four margins in top, right, bottom, left order.
        this.rightBorder = EdgesProvider.GetInstance().Intern(new Edges(
            ElementAlignment.Resolve(style.GetValue(ValueKind.MarginTop), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.MarginRight), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.MarginBottom), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.MarginLeft), context, true)));
        // Holds the four paddings in the same order.
        this.bottomBorder = EdgesProvider.GetInstance().Intern(new Edges(
            ElementAlignment.Resolve(style.GetValue(ValueKind.PaddingTop), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.PaddingRight), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.PaddingBottom), context, true),
            ElementAlignment.Resolve(style.GetValue(ValueKind.PaddingLeft), context, true)));
        // Border sides are passed in left, right, top, bottom order, and radii in top-left,
        // top-right, bottom-left, bottom-right order. Each color value must be a PrimitiveValue or
        // the cast throws.
        this.labelStyle = XsyProvider.GetInstance().Intern(new XsyItem(
            new BorderSide(
                ChartContext.ToBorderStyle(style.GetValue(ValueKind.BorderLeftStyle)),
                ((PrimitiveValue)style.GetValue(ValueKind.BorderLeftColor)).GetRgbColor().ToColor(),
                ElementAlignment.Resolve(ChartContext.ToBorderWidth(style.GetValue(ValueKind.BorderLeftWidth)), context, true)),
            new BorderSide(
                ChartContext.ToBorderStyle(style.GetValue(ValueKind.BorderRightStyle)),
                ((PrimitiveValue)style.GetValue(ValueKind.BorderRightColor)).GetRgbColor().ToColor(),
                ElementAlignment.Resolve(ChartContext.ToBorderWidth(style.GetValue(ValueKind.BorderRightWidth)), context, true)),
            new BorderSide(
                ChartContext.ToBorderStyle(style.GetValue(ValueKind.BorderTopStyle)),
                ((PrimitiveValue)style.GetValue(ValueKind.BorderTopColor)).GetRgbColor().ToColor(),
                ElementAlignment.Resolve(ChartContext.ToBorderWidth(style.GetValue(ValueKind.BorderTopWidth)), context, true)),
            new BorderSide(
                ChartContext.ToBorderStyle(style.GetValue(ValueKind.BorderBottomStyle)),
                ((PrimitiveValue)style.GetValue(ValueKind.BorderBottomColor)).GetRgbColor().ToColor(),
                ElementAlignment.Resolve(ChartContext.ToBorderWidth(style.GetValue(ValueKind.BorderBottomWidth)), context, true)),
            ParseRadius(style.GetValue(ValueKind.BorderTopLeftRadius), context),
            ParseRadius(style.GetValue(ValueKind.BorderTopRightRadius), context),
            ParseRadius(style.GetValue(ValueKind.BorderBottomLeftRadius), context),
            ParseRadius(style.GetValue(ValueKind.BorderBottomRightRadius), context)));
    }

    public Edges GetTopBorder()
    {
        return this.topBorder.GetValue();
    }

    public void SetTopBorder(Edges value)
    {
        // The comparison skips the provider lookup when the value is unchanged, and every setter
        // below follows the same pattern.
        if (!this.topBorder.GetValue().Equals(value))
        {
            this.topBorder = EdgesProvider.GetInstance().Intern(value);
        }
    }

    public Edges GetRightBorder()
    {
        return this.rightBorder.GetValue();
    }

    public void SetRightBorder(Edges value)
    {
        if (!this.rightBorder.GetValue().Equals(value))
        {
            this.rightBorder = EdgesProvider.GetInstance().Intern(value);
        }
    }

    public Edges GetBottomBorder()
    {
        return this.bottomBorder.GetValue();
    }

    public void SetBottomBorder(Edges value)
    {
        if (!this.bottomBorder.GetValue().Equals(value))
        {
            this.bottomBorder = EdgesProvider.GetInstance().Intern(value);
        }
    }

    public XsyItem GetLabelStyle()
    {
        return this.labelStyle.GetValue();
    }

    public void SetLabelStyle(XsyItem value)
    {
        if (!this.labelStyle.GetValue().Equals(value))
        {
            this.labelStyle = XsyProvider.GetInstance().Intern(value);
        }
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (obj is BorderStyle2 other)
        {
            return this.Equals(other);
        }

        return false;
    }

    /// <summary>
    /// Compares the InternedValue handles themselves rather than the values they wrap.
    /// </summary>
    public bool Equals(BorderStyle2 other)
    {
        return this.topBorder.Equals(other.topBorder)
            && this.rightBorder.Equals(other.rightBorder)
            && this.bottomBorder.Equals(other.bottomBorder)
            && this.labelStyle.Equals(other.labelStyle);
    }

    public override int GetHashCode()
    {
        // Folds each part's hash in as (hash + part) * 23 and adds the last part without
        // multiplying. If every part hashes to 0, the result is 391 * 23 * 23 * 23 = 4757297. In
        // the default unchecked context, large values wrap instead of throwing.
        int hash = 391;
        hash = (hash + this.topBorder.GetValue().GetHashCode()) * 23;
        hash = (hash + this.rightBorder.GetValue().GetHashCode()) * 23;
        hash = (hash + this.bottomBorder.GetValue().GetHashCode()) * 23;
        return hash + this.labelStyle.GetValue().GetHashCode();
    }

    /// <summary>
    /// Expects a CssValueList and resolves its first two items as the two radius components. Any
    /// other value type makes the cast throw.
    /// </summary>
    private static CornerRadius ParseRadius(CssValue value, ChartContext context)
    {
        CssValueList list = (CssValueList)value;
        return new CornerRadius(ElementAlignment.Resolve(list[0], context), ElementAlignment.Resolve(list[1], context));
    }
}
