/*
 * Builds a restyled cursor and installs it on the given options during construction. It copies the
 * current cursor and its font set, wraps each of the focus, fill, stroke and hover brushes in a
 * ColorOffsetStyle whose offset is reset to CssValue.Initial, and replaces the text brush with a
 * RectangleQuad whose four sides are all Initial. MeasureValue ignores its value argument, and
 * ResolveRange returns a fixed pair.
 */
using System;

internal abstract class CellLayout : FilterPrimitive
{
    protected readonly bool flag;

    protected CellLayout(NodeOptions options, bool flag)
    {
        this.flag = flag;

        Cursor3 cursor = new Cursor3(options.GetCursor());
        ShapeStyle2 style = new ShapeStyle2(options.GetCursor().GetFontSet());
        ShapeStyle2 source;
        ColorOffsetStyle brush;

        // Each brush is read again from the options' original cursor, not from the copy in
        // `style`, so every wrapper starts from the unmodified brush.
        source = options.GetCursor().GetFontSet();
        brush = new ColorOffsetStyle(source.GetFocusBrush());
        brush.SetOffset(CssValue.Initial);
        style.SetFocusBrush(brush);

        source = options.GetCursor().GetFontSet();
        brush = new ColorOffsetStyle(source.GetFillBrush());
        brush.SetOffset(CssValue.Initial);
        style.SetFillBrush(brush);

        source = options.GetCursor().GetFontSet();
        brush = new ColorOffsetStyle(source.GetStrokeBrush());
        brush.SetOffset(CssValue.Initial);
        style.SetStrokeBrush(brush);

        source = options.GetCursor().GetFontSet();
        brush = new ColorOffsetStyle(source.GetHoverBrush());
        brush.SetOffset(CssValue.Initial);
        style.SetHoverBrush(brush);

        cursor.SetFontSet(style);

        RectangleQuad quad = new RectangleQuad(options.GetCursor().GetTextBrush());
        quad.SetBottom(CssValue.Initial);
        quad.SetLeft(CssValue.Initial);
        quad.SetRight(CssValue.Initial);
        quad.SetTop(CssValue.Initial);
        cursor.SetTextBrush(quad);

        // The options keep their old cursor until this point, which is why the earlier reads of
        // options.GetCursor() all see the original.
        options.SetCursor(cursor);
    }

    public override float MeasureValue(IPropertySet properties, float value)
    {
        // The value argument is unused; the result is Velocity2 minus Depth, cast to float.
        return (float)(properties.Velocity2() - properties.Depth());
    }

    public override Tuple<float?, float?> ResolveRange(float value)
    {
        // Both bounds are the same constant whatever value is passed.
        return new Tuple<float?, float?>(9.75f, 9.75f);
    }
}
