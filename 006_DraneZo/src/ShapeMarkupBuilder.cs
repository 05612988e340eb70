/*
 * Produces markup text for a ChangeEvent shape by joining fragments from StringTable5.Lookup with
 * the shape's measurements. RenderCell is the broadest entry: it sends a non-floating shape with
 * image data to RenderElement and gives every other shape an inline block, positioned by
 * RenderLabelPosition. RenderElement picks one of three layouts (path, floating or inline) and
 * nests either RenderShapeOutline or RenderMarker, which use the helpers FormatPoint, WrapContent
 * and BuildTransformAttribute. No state is shared: each call builds a fresh TextBuilderWrapper,
 * with computed pieces passed through ObjectFormatter.Format and fixed fragments appended
 * directly.
 */
using System;

internal sealed class ShapeMarkupBuilder : MemberAccessor
{
    public ShapeMarkupBuilder()
    {
        InitializeMarkup(this);
    }

    protected static void InitializeMarkup(ShapeMarkupBuilder builder)
    {
    }

    /// <summary>
    /// Floors each coordinate and size before the int cast, so 10.7 becomes 10 and -0.2 becomes -1.
    /// The id and the color's converted text follow in a fixed order, so equal floored values, id
    /// and color always give equal strings.
    /// </summary>
    public static string BuildKey(double x, double y, double width, double height, ColorSpec color, int id)
    {
        string prefix = StringTable5.Lookup(-843964124) + StringTable5.Lookup(-843964107);
        return prefix + (int)Math.Floor(x) + StringTable5.Lookup(-843963935)
            + (int)Math.Floor(y) + StringTable5.Lookup(-843963908)
            + (int)Math.Floor(width) + StringTable5.Lookup(-843964020)
            + (int)Math.Floor(height) + StringTable5.Lookup(-844735924)
            + StringTable5.Lookup(-843964005) + id + StringTable5.Lookup(-844737767)
            + StringTable5.Lookup(-843963791) + color.GetConvertedText()
            + StringTable5.Lookup(-843963888) + StringTable5.Lookup(-843963849)
            + StringTable5.Lookup(-843963702) + StringTable5.Lookup(-843963668)
            + StringTable5.Lookup(-843963652);
    }

    /// <summary>
    /// Passes a default Tolerance, whose Value only matters when RenderElement takes the non-path
    /// branch and hands it to RenderMarker as the index.
    /// </summary>
    public static TextBuilderWrapper RenderDefault(ChangeEvent shape)
    {
        return RenderElement(shape, default(Tolerance<int>));
    }

    /// <summary>
    /// Emits a size header and then the path, with every point shifted so the shape's floored Left
    /// and Top become the origin. Only the first segment contributes a start point; each segment
    /// then adds two control points and an end point, so N segments write 3N+1 points. An empty
    /// segment list writes only the header and the closing color fragments.
    /// </summary>
    public static TextBuilderWrapper RenderShapeOutline(ChangeEvent shape)
    {
        var output = new TextBuilderWrapper();
        // The line color is used when it is set; otherwise the shape's own Color is used.
        string color = shape.GetLineColor() != null ? shape.GetLineColor().GetConvertedText() : shape.Color.GetConvertedText();
        int width = DoubleComparer.ToEmu(shape.GetWidth());
        int height = DoubleComparer.ToEmu(shape.GetHeight());

        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843963764) + StringTable5.Lookup(-843714982) + StringTable5.Lookup(-843963743)));
        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843963552) + width + StringTable5.Lookup(-843963522) + height + StringTable5.Lookup(-844754352)));

        // Example: Left 100.6 floors to 100, so a point at X 150.2 is written as ToEmu(50.2).
        int left = (int)Math.Floor(shape.Left);
        int top = (int)Math.Floor(shape.Top);

        ElementList3<object> segments = shape.Path.Segments;
        for (int index = 0; index < segments.Count; index++)
        {
            // Every segment must be a PropertyHolderB; any other element makes this cast throw
            // InvalidCastException.
            var segment = (PropertyHolderB)segments[index];

            if (index == 0)
            {
                output.Builder.Append(StringTable5.Lookup(-843963646));
                string start = FormatPoint(segment.StartPoint.X - left, segment.StartPoint.Y - top);
                output.Builder.Append(ObjectFormatter.Format(start));
                output.Builder.Append(StringTable5.Lookup(-843963631));
            }

            output.Builder.Append(StringTable5.Lookup(-843963601));
            string first = FormatPoint(segment.ControlPointA.X - left, segment.ControlPointA.Y - top);
            output.Builder.Append(ObjectFormatter.Format(first));
            string second = FormatPoint(segment.ControlPointB.X - left, segment.ControlPointB.Y - top);
            output.Builder.Append(ObjectFormatter.Format(second));
            string end = FormatPoint(segment.EndPoint.X - left, segment.EndPoint.Y - top);
            output.Builder.Append(ObjectFormatter.Format(end));
            output.Builder.Append(StringTable5.Lookup(-843963590));
        }

        output.Builder.Append(StringTable5.Lookup(-843963436));
        string content = WrapContent(color);
        output.Builder.Append(ObjectFormatter.Format(content));
        // The color is written twice: once through WrapContent above and again inside the
        // transform attribute.
        string transform = BuildTransformAttribute(color);
        output.Builder.Append(ObjectFormatter.Format(transform));
        output.Builder.Append(StringTable5.Lookup(-843963397));
        return output;
    }

    /// <summary>
    /// Multiplies by 100000 before rounding with Equality.RoundToInt, so a crop value of 0.25
    /// becomes 25000.
    /// </summary>
    public static int ScaleToInt(double value) => Equality.RoundToInt(value * 100000d);

    /// <summary>
    /// Writes the marker block for non-path shapes. The index and shape.Id are its only
    /// identifiers, and width and height use the same ToEmu conversion as RenderElement.
    /// </summary>
    public static TextBuilderWrapper RenderMarker(ChangeEvent shape, int index)
    {
        int width = DoubleComparer.ToEmu(shape.GetWidth());
        int height = DoubleComparer.ToEmu(shape.GetHeight());

        var output = new TextBuilderWrapper();

        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843963764) + StringTable5.Lookup(-845107405) + StringTable5.Lookup(-843961274) + StringTable5.Lookup(-845107405) + StringTable5.Lookup(-844754352)));
        output.Builder.Append(StringTable5.Lookup(-843961255));
        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843961227) + shape.Id + StringTable5.Lookup(-843720722)));
        output.Builder.Append(StringTable5.Lookup(-843961313));
        output.Builder.Append(StringTable5.Lookup(-843961303));
        output.Builder.Append(StringTable5.Lookup(-843961148));
        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843961121) + index + StringTable5.Lookup(-843720722)));

        // The crop fragment is added only when at least one side is nonzero. Its values are always
        // written in left, top, right, bottom order, which differs from the order tested here.
        if (shape.CropTop != 0d || shape.CropRight != 0d || shape.CropBottom != 0d || shape.CropLeft != 0d)
        {
            string crop = StringTable5.Lookup(-843961100) + ScaleToInt(shape.CropLeft)
                + StringTable5.Lookup(-843961201) + ScaleToInt(shape.CropTop)
                + StringTable5.Lookup(-843961197) + ScaleToInt(shape.CropRight)
                + StringTable5.Lookup(-843961177) + ScaleToInt(shape.CropBottom)
                + StringTable5.Lookup(-843720722);
            output.Builder.Append(ObjectFormatter.Format(crop));
        }

        output.Builder.Append(StringTable5.Lookup(-843961173));
        output.Builder.Append(StringTable5.Lookup(-843961008));
        output.Builder.Append(StringTable5.Lookup(-843960982));
        output.Builder.Append(StringTable5.Lookup(-843960967));

        // A negative ScaleX and a negative ScaleY each add an independent fragment, so a shape
        // that is negative on both axes gets both.
        if (shape.ScaleX < 0d)
        {
            output.Builder.Append(StringTable5.Lookup(-843961077));
        }

        if (shape.ScaleY < 0d)
        {
            output.Builder.Append(StringTable5.Lookup(-843961062));
        }

        // This is appended after the optional scale fragments, so those fragments must stay above
        // this character to land before it.
        output.Builder.Append('>');
        // The offset is always the literal pair 0, 0, whatever shape.Left and shape.Top are.
        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843961047) + 0 + StringTable5.Lookup(-843961032) + 0 + StringTable5.Lookup(-843720722)));
        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843960884) + width + StringTable5.Lookup(-843960870) + height + StringTable5.Lookup(-843720722)));
        output.Builder.Append(StringTable5.Lookup(-843960851));
        output.Builder.Append(StringTable5.Lookup(-843960835));
        output.Builder.Append(StringTable5.Lookup(-843960905));
        output.Builder.Append(StringTable5.Lookup(-843960763));
        return output;
    }

    /// <summary>
    /// Chooses one of three layouts from two flags: IsPath first, then IsFloating, otherwise
    /// inline, so IsPath wins even when IsFloating is also set. The opening and closing fragments
    /// are chosen by the same three-way test, so the branches at the start and the end must be kept
    /// in step.
    /// </summary>
    public static TextBuilderWrapper RenderElement(ChangeEvent shape, Tolerance<int> tolerance)
    {
        int width = DoubleComparer.ToEmu(shape.GetWidth());
        int height = DoubleComparer.ToEmu(shape.GetHeight());
        // This is the space left below the shape: the page height minus the shape height for
        // floating shapes, otherwise the owning frame box height minus the shape height. Example:
        // page height 792 and shape height 200 give 592, which is positive and so adds the
        // fragment at 348; zero or a negative value adds nothing.
        double offset = shape.IsFloating
            ? shape.Page.Height - shape.GetHeight()
            : shape.Owner.Frame.GetBox().GetHeight() - shape.GetHeight();

        var output = new TextBuilderWrapper();
        // wrap is true only for shapes that are not floating, not in a frame and not in a cell. It
        // gates the outer fragments only for path shapes; non-path inline shapes get them
        // unconditionally.
        bool wrap = !shape.IsFloating && !shape.IsInFrame && !shape.IsInCell;

        if (shape.IsPath)
        {
            if (wrap)
            {
                output.Builder.Append(StringTable5.Lookup(-843715762));
            }
        }
        else if (shape.IsFloating)
        {
            output.Builder.Append(StringTable5.Lookup(-843960732));
        }
        else
        {
            output.Builder.Append(StringTable5.Lookup(-843715762));
        }

        output.Builder.Append(StringTable5.Lookup(-843960717));

        if (shape.IsPath)
        {
            output.Builder.Append(StringTable5.Lookup(-843960831));
        }
        else if (shape.IsFloating)
        {
            output.Builder.Append(StringTable5.Lookup(-843960801));
            output.Builder.Append(StringTable5.Lookup(-843960588));
            output.Builder.Append(StringTable5.Lookup(-843960654));
            output.Builder.Append(StringTable5.Lookup(-843960496));
            string horizontal = StringTable5.Lookup(-843960569) + DoubleComparer.ToEmu(shape.Left) + StringTable5.Lookup(-843960558);
            output.Builder.Append(ObjectFormatter.Format(horizontal));
            output.Builder.Append(StringTable5.Lookup(-843960532));
            output.Builder.Append(StringTable5.Lookup(-843960378));
            // The vertical position is measured from the page height: page height 792 and Top 700
            // write ToEmu(92).
            string vertical = StringTable5.Lookup(-843960569) + DoubleComparer.ToEmu(shape.Page.Height - shape.Top) + StringTable5.Lookup(-843960558);
            output.Builder.Append(ObjectFormatter.Format(vertical));
            output.Builder.Append(StringTable5.Lookup(-843960339));
            output.Builder.Append(StringTable5.Lookup(-843960441));
        }
        else
        {
            output.Builder.Append(StringTable5.Lookup(-843960831));
        }

        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843962259) + width + StringTable5.Lookup(-843960870) + height + StringTable5.Lookup(-843720722)));

        if (offset > 0d)
        {
            string effect = StringTable5.Lookup(-843962361) + DoubleComparer.ToEmu(offset) + StringTable5.Lookup(-843720722);
            output.Builder.Append(ObjectFormatter.Format(effect));
        }

        if (!shape.IsPath)
        {
            output.Builder.Append(StringTable5.Lookup(-843962326));
        }

        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843962171) + shape.Id + StringTable5.Lookup(-843962160)));

        if (!shape.IsPath)
        {
            output.Builder.Append(StringTable5.Lookup(-843962124));
            output.Builder.Append(StringTable5.Lookup(-843962217));
            output.Builder.Append(StringTable5.Lookup(-843962041));
        }

        output.Builder.Append(StringTable5.Lookup(-843962023));

        if (shape.IsPath)
        {
            TextBuilderWrapper outline = RenderShapeOutline(shape);
            output.Builder.Append(ObjectFormatter.Format(outline));
        }
        else
        {
            // tolerance.Value is used as the marker index; RenderCell supplies its index here, and
            // RenderDefault supplies a default Tolerance.
            TextBuilderWrapper marker = RenderMarker(shape, tolerance.Value);
            output.Builder.Append(ObjectFormatter.Format(marker));
        }

        output.Builder.Append(StringTable5.Lookup(-843961993));

        if (shape.IsPath)
        {
            output.Builder.Append(StringTable5.Lookup(-843962108));
        }
        else if (shape.IsFloating)
        {
            output.Builder.Append(StringTable5.Lookup(-843962095));
        }
        else
        {
            output.Builder.Append(StringTable5.Lookup(-843962108));
        }

        output.Builder.Append(StringTable5.Lookup(-843962066));

        if (shape.IsPath)
        {
            if (wrap)
            {
                output.Builder.Append(StringTable5.Lookup(-843715731));
            }
        }
        else if (shape.IsFloating)
        {
            output.Builder.Append(StringTable5.Lookup(-843962053));
        }
        else
        {
            output.Builder.Append(StringTable5.Lookup(-843715731));
        }

        return output;
    }

    public static string FormatPoint(double x, double y) =>
        StringTable5.Lookup(-843961912) + DoubleComparer.ToEmu(x) + StringTable5.Lookup(-843961032) + DoubleComparer.ToEmu(y) + StringTable5.Lookup(-843720722);

    /// <summary>
    /// Inserts the color wrapped by WrapContent and the fixed integer 12700 between looked-up
    /// fragments.
    /// </summary>
    public static string BuildTransformAttribute(string color) =>
        StringTable5.Lookup(-843961896) + WrapContent(color) + StringTable5.Lookup(-843961877) + 12700 + StringTable5.Lookup(-843961864);

    public static string WrapContent(string content) =>
        StringTable5.Lookup(-843961961) + content + StringTable5.Lookup(-843961933);

    /// <summary>
    /// Writes a position only for floating shapes (page-relative, minus margins, with order) or for
    /// shapes in a frame or cell (the owner frame's left and top, without order); other shapes get
    /// only width and height. Sizes here are rounded with Equality.RoundToInt rather than converted
    /// with ToEmu.
    /// </summary>
    public static TextBuilderWrapper RenderLabelPosition(ChangeEvent shape, int order)
    {
        var output = new TextBuilderWrapper();

        if (shape.IsFloating)
        {
            // Example: page height 792, Top 700 and top margin 72 give 20; Left 100 and left
            // margin 72 give 28. Both are floored before writing.
            double top = shape.Page.Height - shape.Top - shape.Page.GetTopMargin();
            double left = shape.Left - shape.Page.GetLeftMargin();
            string horizontal = StringTable5.Lookup(-843961781) + (int)Math.Floor(left);
            output.Builder.Append(ObjectFormatter.Format(horizontal));
            string vertical = StringTable5.Lookup(-843963935) + (int)Math.Floor(top) + StringTable5.Lookup(-843961738) + order + StringTable5.Lookup(-844749501);
            output.Builder.Append(ObjectFormatter.Format(vertical));
        }
        else if (shape.IsInFrame || shape.IsInCell)
        {
            string horizontal = StringTable5.Lookup(-843961781) + (int)Math.Floor(shape.Owner.Frame.GetLeft());
            output.Builder.Append(ObjectFormatter.Format(horizontal));
            string vertical = StringTable5.Lookup(-844707100) + (int)Math.Floor(shape.Owner.Frame.GetTop()) + StringTable5.Lookup(-844749501);
            output.Builder.Append(ObjectFormatter.Format(vertical));
        }

        string width = StringTable5.Lookup(-844735887) + Equality.RoundToInt(shape.GetWidth()) + StringTable5.Lookup(-844735924);
        output.Builder.Append(ObjectFormatter.Format(width));
        string height = StringTable5.Lookup(-844735996) + Equality.RoundToInt(shape.GetHeight()) + StringTable5.Lookup(-844752525);
        output.Builder.Append(ObjectFormatter.Format(height));

        if (shape.ScaleX < 0d)
        {
            output.Builder.Append(StringTable5.Lookup(-843961853));
        }

        if (shape.ScaleY < 0d)
        {
            output.Builder.Append(StringTable5.Lookup(-843961836));
        }

        return output;
    }

    public static TextBuilderWrapper RenderCell(ChangeEvent shape, int index, int order)
    {
        // A non-floating shape with non-null image data is handed whole to RenderElement, with the
        // index carried in the Tolerance so that it reaches RenderMarker.
        if (shape.Image != null && shape.Image.GetData() != null && !shape.IsFloating)
        {
            return RenderElement(shape, new Tolerance<int>(index, true));
        }

        var output = new TextBuilderWrapper();
        bool wrap = !shape.IsFloating && !shape.IsInFrame && !shape.IsInCell;

        if (wrap)
        {
            output.Builder.Append(StringTable5.Lookup(-843715762));
        }

        output.Builder.Append(StringTable5.Lookup(-843964124));
        output.Builder.Append(StringTable5.Lookup(-843961819));
        TextBuilderWrapper position = RenderLabelPosition(shape, order);
        output.Builder.Append(ObjectFormatter.Format(position));
        // The quote and the '>' follow the position text, so RenderLabelPosition's fragments sit
        // between the fragment at 479 and this quote.
        output.Builder.Append('"');
        output.Builder.Append('>');
        output.Builder.Append(ObjectFormatter.Format(StringTable5.Lookup(-843961639) + index + StringTable5.Lookup(-843961604) + shape.Id + StringTable5.Lookup(-843720722)));

        // The clip fragment applies only to non-floating shapes whose ClipHeight is smaller than
        // their height.
        if (!shape.IsFloating)
        {
            if (shape.ClipHeight < shape.GetHeight())
            {
                output.Builder.Append(StringTable5.Lookup(-843961707));
            }
        }

        output.Builder.Append(StringTable5.Lookup(-843961675));
        output.Builder.Append(StringTable5.Lookup(-843963652));

        // This closing fragment matches the opening one appended under the same wrap test above.
        if (wrap)
        {
            output.Builder.Append(StringTable5.Lookup(-843715731));
        }

        return output;
    }
}
