/// <summary>
/// Value-type style record holding a line width, an enabled flag and an interned ColorOffsetStyle
/// that bundles font, color and margin. Setters for those three swap the interned entry rather than
/// storing raw fields, and equality and hashing combine the interned handle with the width and
/// flag.
/// </summary>
internal struct ColorStyle : System.IEquatable<ColorStyle>
{
    private CssValue lineWidth;
    private bool enabled;
    private CachedResult<ColorOffsetStyle> style;
    public ColorStyle(bool a, CssValue b, Border2 c, System.Drawing.Color d, CssValue e)
    {
        enabled = a;
        // Interning through the shared RwjSingleton lets equal font, color and margin combinations
        // share one CachedResult, which Equals then compares.
        style = RwjSingleton.GetShared().Intern(new ColorOffsetStyle(c, d, e));
        lineWidth = b;
    }

    internal CssValue GetLineWidth()
    {
        return lineWidth;
    }
    internal void SetLineWidth(CssValue a)
    {
        lineWidth = a;
    }
    internal bool IsEnabled()
    {
        return enabled;
    }

    internal System.Drawing.Color GetColor()
    {
        return style.GetValue().GetTint();
    }

    internal void SetColor(System.Drawing.Color a)
    {
        // Re-interns only when the tint really changes; otherwise the current handle is kept.
        if (!style.GetValue().GetTint().Equals(a))
        {
            // Copies the current value, changes one field and interns the result, so style moves
            // to the entry for the new combination; SetMargin and SetFont follow the same steps.
            var b = style.GetValue();
            b.SetTint(a);
            style = RwjSingleton.GetShared().Intern(b);
        }
    }

    internal CssValue GetMargin()
    {
        return style.GetValue().GetOffset();
    }

    internal void SetMargin(CssValue a)
    {
        if (!style.GetValue().GetOffset().Equals(a))
        {
            var b = style.GetValue();
            b.SetOffset(a);
            style = RwjSingleton.GetShared().Intern(b);
        }
    }

    internal Border2 GetFont()
    {
        return style.GetValue().GetStyle();
    }

    internal void SetFont(Border2 a)
    {
        if (!style.GetValue().GetStyle().Equals(a))
        {
            var b = style.GetValue();
            b.SetStyle(a);
            style = RwjSingleton.GetShared().Intern(b);
        }
    }
    public override int GetHashCode()
    {
        return (style.GetHashCode() * 23 + lineWidth.GetHashCode()) * 23 + enabled.GetHashCode();
    }
    public override bool Equals(object a)
    {
        if (a == null)
        {
            return false;
        }

        if (!(a is ColorStyle))
        {
            return false;
        }

        return Equals((ColorStyle)a);
    }

    public bool Equals(ColorStyle a)
    {
        if (style.Equals(a.style) && lineWidth.Equals(a.lineWidth))
        {
            return enabled == a.enabled;
        }

        return false;
    }
}
