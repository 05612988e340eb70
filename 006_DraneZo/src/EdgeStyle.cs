/*
 * Value type holding a clip rectangle and an offset, both resolved from a style declaration
 * against node options, with equality over those two values.
 */
using System;

internal struct EdgeStyle : IEquatable<EdgeStyle>
{
    private RectangleQuad colors;

    private CssValue offset;

    private bool hasColors;

    public EdgeStyle(NodeOptions options, CssStyleDeclaration style)
    {
        CssValue3 clip = style.GetValueByKey(ValueKind2.Clip);
        hasColors = false;
        colors = default(RectangleQuad);
        // The sides are resolved in top, right, bottom, left order, and hasColors is set only when
        // the clip differs from this catalog value; otherwise colors stays default.
        if (clip != ValueCatalog.Palette.afnf)
        {
            RectValue rect = (RectValue)(object)clip;
            colors = new RectangleQuad(CssValue.Resolve(rect.GetTop(), options), CssValue.Resolve(rect.GetRight(), options), CssValue.Resolve(rect.GetBottom(), options), CssValue.Resolve(rect.GetLeft(), options));
            hasColors = true;
        }
        offset = CssValue.Resolve(style.GetValueByKey(ValueKind2.Offset), options);
    }

    internal RectangleQuad GetColors()
    {
        return colors;
    }

    internal void SetColors(RectangleQuad value)
    {
        colors = value;

        // Assigning colors marks them present even when the rectangle is default.
        hasColors = true;
    }

    internal CssValue GetOffset()
    {
        return offset;
    }

    internal void SetOffset(CssValue value)
    {
        offset = value;
    }

    internal bool HasColors()
    {
        return hasColors;
    }

    public override int GetHashCode()
    {
        // Hash and equality use colors and offset only, so two values that differ just in
        // hasColors compare equal.
        int hash = (391 + colors.GetHashCode()) * 23;
        return hash + offset.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (!(obj is EdgeStyle))
        {
            return false;
        }

        return Equals((EdgeStyle)obj);
    }

    public bool Equals(EdgeStyle other)
    {
        if (!object.Equals(colors, other.colors))
        {
            return false;
        }

        return offset == other.offset;
    }
}
