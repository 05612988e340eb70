/*
 * Turns the values available through a ScopedValueReader into a brush object. TryReadBrush reads a
 * type keyword from a context scope it opens, then hands off to one private reader per recognised
 * keyword. Each of those readers fetches its required values first and returns false with a null
 * brush if any is missing. It then applies each optional value it finds through a setter, so
 * absent values leave the brush's own defaults in place. Every lookup after dispatch goes through
 * the single reader given to the constructor.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class BrushReader {
    /// <summary>
    /// Source of every named value read after dispatch; it is set once in the constructor and never
    /// replaced.
    /// </summary>
    private ScopedValueReader reader;
    public BrushReader(ScopedValueReader gphics) {
        this.reader = gphics;
    }
    /// <summary>
    /// The keyword does not come from the reader field: it comes from the context of a
    /// ContextScope3 built from gcaw(0) on the current scope. The using block disposes that scope
    /// after the chosen reader finishes, whether it returns or throws.
    /// </summary>
    public bool TryReadBrush(out ScaledSource brush) {
        using (ContextScope3 scope = new ContextScope3(ContextScope3.GetCurrent().GetContext().gcaw(0)))
        {
            string a = scope.GetContext().gcao();
            // Matching is an exact, case-sensitive string comparison, so "SolidBrush" falls to the
            // default case and yields false with a null brush.
            switch (a) {
                default:
                    brush = null;
                    return false;
                case "null":
                    return TryReadSolidFill(out brush);
                case "solidbrush":
                    return TryReadImageFill(out brush);
                case "texturebrush":
                    return TryReadHatchFill(out brush);
                case "lineargradientbrush":
                    return TryReadLinearGradient(out brush);
                case "pathgradientbrush":
                    return TryReadPathGradient(out brush);
            }
        }
    }
    /// <summary>
    /// Needs only the "color" hex value; without it nothing is built.
    /// </summary>
    private bool TryReadSolidFill(out ScaledSource brush) {
        ColorValue9 color;
        if (reader.TryGetHexColor("color", out color))
        {
            brush = new SolidFillBrush(color);
            return true;
        }
        brush = null;
        return false;
    }
    private bool TryReadImageFill(out ScaledSource brush) {
        // The integer "argbcolor" is the only required value. It is passed to gczm on the reader's
        // context to build the fill, and every later property is optional.
        if (reader.TryGetInt("argbcolor", out var value))
        {
            ImageFill2 imageFill = new ImageFill2(reader.GetContext().gczm(value));
            if (reader.TryGetAffineMatrix("transform", out var value2))
            {
                imageFill.SetTransform(value2);
            }
            // Starts at Tile only because a ref argument must be assigned first. SetWrapMode runs
            // only when "wrapmode" is present, so Tile is never forced onto the fill.
            System.Drawing.Drawing2D.WrapMode value3 = WrapMode.Tile;
            if (reader.TryGetEnum("wrapmode", ref value3))
            {
                imageFill.SetWrapMode(value3);
            }
            if (reader.TryGetFloat("focus", out var value4))
            {
                imageFill.SetScale(value4);
            }
            if (reader.TryGetScopedRectangle("bounds", out var value5))
            {
                imageFill.SetBounds(value5);
            }
            if (reader.TryGetColors("blends", out var value6))
            {
                imageFill.SetPoints(value6);
            }
            brush = imageFill;
            return true;
        }
        brush = null;
        return false;
    }
    private bool TryReadHatchFill(out ScaledSource brush) {
        HatchStyle value = HatchStyle.Cross;
        // The three lookups short-circuit: a missing "bitmap" skips the other two and returns
        // false. Cross is only the initial value the ref lookup requires, and a found "wrapmode"
        // overwrites it.
        if (reader.TryGetHexColor("bitmap", out var value2) && reader.TryGetHexColor("matrix", out var value3) && reader.TryGetEnum("wrapmode", ref value))
        {
            // The constructor receives the style first, then the "matrix" colour, then the
            // "bitmap" colour.
            brush = new HatchFill(value, value3, value2);
            return true;
        }
        brush = null;
        return false;
    }
    private bool TryReadLinearGradient(out ScaledSource brush) {
        // Rectangle, angle and the scalable flag are all required and go to the constructor;
        // everything after is optional. For example, input with rect and angle but no
        // isangleScalable yields false and a null brush.
        if (reader.TryGetScopedRectangle("rect", out var value) && reader.TryGetDouble("angle", out var value2) && reader.TryGetBool("isangleScalable", out var value3))
        {
            LinearGradientSource linearGradientBrush = new LinearGradientSource(value, value2, value3);
            if (reader.TryGetHexColor("startcolor", out var value4))
            {
                linearGradientBrush.fkio(value4);
            }
            // value4 is reused for the end colour and reaches fkiq only when this second lookup
            // succeeds.
            if (reader.TryGetHexColor("endcolor", out value4))
            {
                linearGradientBrush.fkiq(value4);
            }
            if (reader.TryGetAffineMatrix("transform", out var value5))
            {
                linearGradientBrush.SetTransform(value5);
            }
            WrapMode value6 = WrapMode.Tile;
            if (reader.TryGetEnum("wrapmode", ref value6))
            {
                linearGradientBrush.SetWrapMode(value6);
            }
            // The horizontal and vertical blend factors share value7; each is applied on its own
            // when present.
            if (reader.TryGetFloatArray("blendfactorsh", out var value7))
            {
                linearGradientBrush.bxdc(value7);
            }
            if (reader.TryGetFloatArray("blendfactorsv", out value7))
            {
                linearGradientBrush.bxda(value7);
            }
            LineStyle3[] value8;
            if (reader.TryGetColorStops("presetcolors", out value8))
            {
                linearGradientBrush.bxcy(value8);
            }
            System.Drawing.PointF point;
            if (reader.TryGetScopedPoint("startpoint", out point))
            {
                linearGradientBrush.fkiw(point);
            }
            System.Drawing.PointF point2;
            if (reader.TryGetScopedPoint("endpoint", out point2))
            {
                linearGradientBrush.fkiy(point2);
            }
            reader.TryGetScopedPoint("endpoint", out point2);
            brush = linearGradientBrush;
            return true;
        }
        brush = null;
        return false;
    }
    private bool TryReadPathGradient(out ScaledSource brush) {
        // Both "points" and "centerpoint" are required. Only the first element of the node content
        // is used, and the explicit cast throws InvalidCastException if that element is not a
        // GraphicsPath2.
        if (reader.TryGetNodeContent("points", out var value) && reader.TryGetScopedPoint("centerpoint", out var value2))
        {
            PathGradientSource pathGradientBrush = new PathGradientSource((GraphicsPath2)value[0], value2);
            if (reader.TryGetFloatArray("blendfactorsh", out var value3))
            {
                pathGradientBrush.bxdc(value3);
            }
            if (reader.TryGetFloatArray("blendfactorsv", out value3))
            {
                pathGradientBrush.bxda(value3);
            }
            if (reader.TryGetAffineMatrix("transform", out var value4))
            {
                pathGradientBrush.SetTransform(value4);
            }
            // As in the other readers, Tile is only the required initial value for the ref lookup.
            WrapMode value5 = WrapMode.Tile;
            if (reader.TryGetEnum("wrapmode", ref value5))
            {
                pathGradientBrush.SetWrapMode(value5);
            }
            LineStyle3[] value6;
            if (reader.TryGetColorStops("presetcolors", out value6))
            {
                pathGradientBrush.bxcy(value6);
            }
            System.Drawing.PointF point;
            if (reader.TryGetScopedPoint("focuspoint", out point))
            {
                pathGradientBrush.bheh(point);
            }
            brush = pathGradientBrush;
            return true;
        }
        brush = null;
        return false;
    }
}
