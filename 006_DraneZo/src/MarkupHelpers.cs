/*
 * Builds markup text for a Glyph2 by appending fixed fragments from StringDecoder2 and numbers
 * taken from the glyph into a TextAccumulator's Buffer, or into a plain string for BuildTileKey.
 * BuildLabelMarkup is the widest entry point: it either hands off to BuildElementMarkup or writes
 * its own wrapper around BuildGeometryAttributes. BuildElementMarkup picks its fragments from
 * HasSource and IsActive, then nests BuildPathSegments when the glyph has a source or
 * BuildShapeMarkup when it does not. Most sizes and point coordinates pass through
 * PixelMath.ToEmu, and margins through ToFixedPoint. The builders share no state, so calls can
 * come in any order.
 */
using System;

internal sealed class MarkupHelpers : DynamicMemberBase
{
    public MarkupHelpers()
    {
        ResetState(this);
    }

    /// <summary>
    /// The body is empty, so the constructor's call sets nothing and every builder works the same
    /// without an instance.
    /// </summary>
    protected static void ResetState(MarkupHelpers helpers)
    {
    }

    /// <summary>
    /// Each coordinate is floored before it is written, so two tiles whose values differ only in
    /// their fractional part get the same text for those parts; index and the option's display name
    /// are also part of the key.
    /// </summary>
    public static string BuildTileKey(double left, double top, double width, double height, ColorMatchOption option, int index)
    {
        string key = StringOps.Concat(StringDecoder2.GetString(1579414872), StringDecoder2.GetString(1579414889));
        // Math.Floor rounds toward negative infinity before the cast, so left 3.9 gives 3 and left
        // -0.5 gives -1, not 0.
        key = StringOps.Concat(StringOps.Concat(key, StringOps.ToText((int)Math.Floor(left))), StringDecoder2.GetString(1579414805));
        key = StringOps.Concat(StringOps.Concat(key, StringOps.ToText((int)Math.Floor(top))), StringDecoder2.GetString(1579414816));
        key = StringOps.Concat(key, StringOps.ToText((int)Math.Floor(width)));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414832));
        key = StringOps.Concat(key, StringOps.ToText((int)Math.Floor(height)));
        key = StringOps.Concat(key, StringDecoder2.GetString(1580727145));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414979));
        key = StringOps.Concat(key, StringOps.ToText(index));
        key = StringOps.Concat(key, StringDecoder2.GetString(1580724794));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414949));
        key = StringOps.Concat(key, option.GetDisplayName());
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414596));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414639));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414642));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414544));
        key = StringOps.Concat(key, StringDecoder2.GetString(1579414560));
        return key;
    }

    /// <summary>
    /// Passes an unset OptionalValue; BuildElementMarkup reads its Value only on the branch where
    /// glyph.HasSource is false.
    /// </summary>
    public static TextAccumulator BuildDefault(Glyph2 glyph)
    {
        return BuildElementMarkup(glyph, default(OptionalValue<int>));
    }

    /// <summary>
    /// Writes a header carrying the glyph's size, then one run of fragments per BezierShape in
    /// glyph.Provider.Segments, then a url reference and transform built from the glyph's identity
    /// name. With zero segments, no start point and no segment fragments are written.
    /// </summary>
    public static TextAccumulator BuildPathSegments(Glyph2 glyph)
    {
        TextAccumulator markup = new TextAccumulator();
        // Uses the glyph's own identity when GetIdentity returns one and falls back to
        // DefaultIdentity otherwise; the same name feeds both BuildUrlReference and BuildTransform
        // further down.
        string reference = glyph.GetIdentity() != null ? glyph.GetIdentity().GetDisplayName() : glyph.DefaultIdentity.GetDisplayName();
        int width = PixelMath.ToEmu(glyph.Width());
        int height = PixelMath.ToEmu(glyph.Height());
        markup.Buffer.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579414576), StringDecoder2.GetString(1579397506)), StringDecoder2.GetString(1579414741))));
        string size = StringOps.Concat(StringDecoder2.GetString(1579414676), StringOps.ToText(width));
        size = StringOps.Concat(size, StringDecoder2.GetString(1579414694));
        size = StringOps.Concat(size, StringOps.ToText(height));
        size = StringOps.Concat(size, StringDecoder2.GetString(1580708027));
        markup.Buffer.Append(TextEscaper.DescribeValue(size));
        // The offsets are floored once and taken off every point, so coordinates are relative to
        // the glyph; e.g. OffsetX 10.7 becomes 10, and a Start.X of 25 is written as FormatPoint
        // of 15.
        int offsetX = (int)Math.Floor(glyph.OffsetX);
        int offsetY = (int)Math.Floor(glyph.OffsetY);
        DynamicArray<object> segments = glyph.Provider.Segments;
        for (int index = 0; index < segments.Count; index++)
        {
            // Each item is cast to BezierShape, so the Segments list is expected to hold only that
            // type.
            BezierShape segment = (BezierShape)segments[index];
            // The start point is written once, for the first segment only; later segments continue
            // from the previous end point and add only their two control points and end point.
            if (index == 0)
            {
                markup.Buffer.Append(StringDecoder2.GetString(1579414714));
                string start = FormatPoint(segment.Start.X - offsetX, segment.Start.Y - offsetY);
                markup.Buffer.Append(TextEscaper.DescribeValue(start));
                markup.Buffer.Append(StringDecoder2.GetString(1579415365));
            }
            markup.Buffer.Append(StringDecoder2.GetString(1579415383));
            string control1 = FormatPoint(segment.Control1.X - offsetX, segment.Control1.Y - offsetY);
            markup.Buffer.Append(TextEscaper.DescribeValue(control1));
            string control2 = FormatPoint(segment.Control2.X - offsetX, segment.Control2.Y - offsetY);
            markup.Buffer.Append(TextEscaper.DescribeValue(control2));
            string end = FormatPoint(segment.End.X - offsetX, segment.End.Y - offsetY);
            markup.Buffer.Append(TextEscaper.DescribeValue(end));
            markup.Buffer.Append(StringDecoder2.GetString(1579415394));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579415304));
        string urlReference = BuildUrlReference(reference);
        markup.Buffer.Append(TextEscaper.DescribeValue(urlReference));
        string transform = BuildTransform(reference);
        markup.Buffer.Append(TextEscaper.DescribeValue(transform));
        markup.Buffer.Append(StringDecoder2.GetString(1579415331));
        return markup;
    }

    /// <summary>
    /// Scales by 100000 and rounds with MathUtil2.RoundHalfAway; a margin of 0.05 gives 5000 and
    /// 0.125 gives 12500.
    /// </summary>
    public static int ToFixedPoint(double value)
    {
        return MathUtil2.RoundHalfAway(value * 100000d);
    }

    /// <summary>
    /// Writes the shape wrapper with glyph.Column and shapeIndex embedded, optional insets, flip
    /// fragments, an origin fixed at 0,0 and an extent from the glyph's width and height converted
    /// by ToEmu.
    /// </summary>
    public static TextAccumulator BuildShapeMarkup(Glyph2 glyph, int shapeIndex)
    {
        int width = PixelMath.ToEmu(glyph.Width());
        int height = PixelMath.ToEmu(glyph.Height());
        TextAccumulator markup = new TextAccumulator();
        string header = StringOps.Concat(StringDecoder2.GetString(1579414576), StringDecoder2.GetString(1580275156));
        header = StringOps.Concat(header, StringDecoder2.GetString(1579415550));
        header = StringOps.Concat(header, StringDecoder2.GetString(1580275156));
        header = StringOps.Concat(header, StringDecoder2.GetString(1580708027));
        markup.Buffer.Append(TextEscaper.DescribeValue(header));
        markup.Buffer.Append(StringDecoder2.GetString(1579415453));
        markup.Buffer.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415465), StringOps.ToText(glyph.Column)), StringDecoder2.GetString(1579440918))));
        markup.Buffer.Append(StringDecoder2.GetString(1579415111));
        markup.Buffer.Append(StringDecoder2.GetString(1579415149));
        markup.Buffer.Append(StringDecoder2.GetString(1579415160));
        markup.Buffer.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579415047), StringOps.ToText(shapeIndex)), StringDecoder2.GetString(1579440918))));
        // Insets are written only when at least one margin is non-zero; when any one is set, all
        // four are written in the order left, right, top, bottom.
        if (glyph.MarginRight != 0d || glyph.MarginTop != 0d || glyph.MarginBottom != 0d || glyph.MarginLeft != 0d)
        {
            string insets = StringOps.Concat(StringDecoder2.GetString(1579415080), StringOps.ToText(ToFixedPoint(glyph.MarginLeft)));
            insets = StringOps.Concat(insets, StringDecoder2.GetString(1579415095));
            insets = StringOps.Concat(insets, StringOps.ToText(ToFixedPoint(glyph.MarginRight)));
            insets = StringOps.Concat(insets, StringDecoder2.GetString(1579415243));
            insets = StringOps.Concat(insets, StringOps.ToText(ToFixedPoint(glyph.MarginTop)));
            insets = StringOps.Concat(insets, StringDecoder2.GetString(1579415263));
            insets = StringOps.Concat(insets, StringOps.ToText(ToFixedPoint(glyph.MarginBottom)));
            insets = StringOps.Concat(insets, StringDecoder2.GetString(1579440918));
            markup.Buffer.Append(TextEscaper.DescribeValue(insets));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579415251));
        markup.Buffer.Append(StringDecoder2.GetString(1579415172));
        markup.Buffer.Append(StringDecoder2.GetString(1579415186));
        markup.Buffer.Append(StringDecoder2.GetString(1579415229));
        // The two flip checks are independent, so a glyph negative on both axes gets both
        // fragments.
        if (glyph.ScaleX < 0d)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579415219));
        }
        if (glyph.ScaleY < 0d)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579413826));
        }
        markup.Buffer.Append('>');
        // The origin is always written as 0 and 0; the glyph's position is carried by whatever
        // surrounds this markup, not by this block.
        string origin = StringOps.Concat(StringDecoder2.GetString(1579413869), StringOps.ToText(0));
        origin = StringOps.Concat(origin, StringDecoder2.GetString(1579413884));
        origin = StringOps.Concat(origin, StringOps.ToText(0));
        origin = StringOps.Concat(origin, StringDecoder2.GetString(1579440918));
        markup.Buffer.Append(TextEscaper.DescribeValue(origin));
        string extent = StringOps.Concat(StringDecoder2.GetString(1579413872), StringOps.ToText(width));
        extent = StringOps.Concat(extent, StringDecoder2.GetString(1579413762));
        extent = StringOps.Concat(extent, StringOps.ToText(height));
        extent = StringOps.Concat(extent, StringDecoder2.GetString(1579440918));
        markup.Buffer.Append(TextEscaper.DescribeValue(extent));
        markup.Buffer.Append(StringDecoder2.GetString(1579413777));
        markup.Buffer.Append(StringDecoder2.GetString(1579413793));
        markup.Buffer.Append(StringDecoder2.GetString(1579413999));
        markup.Buffer.Append(StringDecoder2.GetString(1579414009));
        return markup;
    }

    /// <summary>
    /// Wraps either path markup (glyph has a source) or shape markup (it does not) in fragments
    /// chosen from HasSource, IsActive and the standalone flag. The opening fragment picked near
    /// the top and the closing one picked at the end follow the same branches, so they come in
    /// matching pairs.
    /// </summary>
    public static TextAccumulator BuildElementMarkup(Glyph2 glyph, OptionalValue<int> shapeIndex)
    {
        int width = PixelMath.ToEmu(glyph.Width());
        int height = PixelMath.ToEmu(glyph.Height());
        // How far the box reaches below the glyph's height: for an active glyph, Outline.Extent
        // 120 with Height 100 gives 20; otherwise the brush target box height is used in place of
        // the extent.
        double overflow = glyph.IsActive ? glyph.Outline.Extent - glyph.Height() : glyph.Brush.Target.GetBox().Height() - glyph.Height();
        TextAccumulator markup = new TextAccumulator();
        // Standalone means the glyph is neither active, hovered nor pressed; for a glyph with a
        // source, only a standalone one gets the outer opening and closing fragments.
        bool standalone = !glyph.IsActive && !glyph.IsHovered && !glyph.IsPressed;
        // A glyph without a source that is not active gets the outer wrapper even when hovered or
        // pressed; only glyphs with a source use the standalone test.
        if (glyph.HasSource)
        {
            if (standalone)
            {
                markup.Buffer.Append(StringDecoder2.GetString(1579400438));
            }
        }
        else if (glyph.IsActive)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579413912));
        }
        else
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579400438));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579413931));
        if (glyph.HasSource)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579413941));
        }
        else if (glyph.IsActive)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579413575));
            markup.Buffer.Append(StringDecoder2.GetString(1579413544));
            markup.Buffer.Append(StringDecoder2.GetString(1579413738));
            markup.Buffer.Append(StringDecoder2.GetString(1579413636));
            // Only an active glyph without a source gets explicit position fragments: horizontal
            // from OffsetX, vertical measured down from Outline.Extent, both through ToEmu.
            string horizontal = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579413695), StringOps.ToText(PixelMath.ToEmu(glyph.OffsetX))), StringDecoder2.GetString(1579414346));
            markup.Buffer.Append(TextEscaper.DescribeValue(horizontal));
            markup.Buffer.Append(StringDecoder2.GetString(1579414352));
            markup.Buffer.Append(StringDecoder2.GetString(1579414398));
            string vertical = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579413695), StringOps.ToText(PixelMath.ToEmu(glyph.Outline.Extent - glyph.OffsetY))), StringDecoder2.GetString(1579414346));
            markup.Buffer.Append(TextEscaper.DescribeValue(vertical));
            markup.Buffer.Append(StringDecoder2.GetString(1579414289));
            markup.Buffer.Append(StringDecoder2.GetString(1579414335));
        }
        else
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579413941));
        }
        string size = StringOps.Concat(StringDecoder2.GetString(1579414417), StringOps.ToText(width));
        size = StringOps.Concat(size, StringDecoder2.GetString(1579413762));
        size = StringOps.Concat(size, StringOps.ToText(height));
        size = StringOps.Concat(size, StringDecoder2.GetString(1579440918));
        markup.Buffer.Append(TextEscaper.DescribeValue(size));
        // Written only for a positive overflow, so a box no taller than the glyph adds nothing.
        if (overflow > 0d)
        {
            string extra = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579414463), StringOps.ToText(PixelMath.ToEmu(overflow))), StringDecoder2.GetString(1579440918));
            markup.Buffer.Append(TextEscaper.DescribeValue(extra));
        }
        if (!glyph.HasSource)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579414098));
        }
        markup.Buffer.Append(TextEscaper.DescribeValue(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579414137), StringOps.ToText(glyph.Column)), StringDecoder2.GetString(1579414020))));
        if (!glyph.HasSource)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579414056));
            markup.Buffer.Append(StringDecoder2.GetString(1579414223));
            markup.Buffer.Append(StringDecoder2.GetString(1579414271));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579414173));
        // The nested builder is chosen by HasSource alone; shapeIndex.Value is read only on the
        // BuildShapeMarkup side.
        if (glyph.HasSource)
        {
            TextAccumulator path = BuildPathSegments(glyph);
            markup.Buffer.Append(TextEscaper.DescribeValue(path));
        }
        else
        {
            TextAccumulator shape = BuildShapeMarkup(glyph, shapeIndex.Value);
            markup.Buffer.Append(TextEscaper.DescribeValue(shape));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579414191));
        if (glyph.HasSource)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579414200));
        }
        else if (glyph.IsActive)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579416901));
        }
        else
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579414200));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579416918));
        // Mirrors the opening branches above so each opening fragment gets its matching close.
        if (glyph.HasSource)
        {
            if (standalone)
            {
                markup.Buffer.Append(StringDecoder2.GetString(1579400337));
            }
        }
        else if (glyph.IsActive)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579416931));
        }
        else
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579400337));
        }
        return markup;
    }

    /// <summary>
    /// Converts both coordinates with ToEmu between fixed fragments; callers pass coordinates that
    /// already have the glyph offset taken off.
    /// </summary>
    public static string FormatPoint(double x, double y)
    {
        string point = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579416844), StringOps.ToText(PixelMath.ToEmu(x))), StringDecoder2.GetString(1579413884));
        return StringOps.Concat(StringOps.Concat(point, StringOps.ToText(PixelMath.ToEmu(y))), StringDecoder2.GetString(1579440918));
    }

    /// <summary>
    /// Embeds the url reference for the same name and the constant 12700 between fixed fragments.
    /// </summary>
    public static string BuildTransform(string reference)
    {
        string transform = StringOps.Concat(StringDecoder2.GetString(1579416860), BuildUrlReference(reference));
        transform = StringOps.Concat(transform, StringDecoder2.GetString(1579416851));
        transform = StringOps.Concat(transform, StringOps.ToText(12700));
        return StringOps.Concat(transform, StringDecoder2.GetString(1579416892));
    }

    public static string BuildUrlReference(string reference)
    {
        return StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579417039), reference), StringDecoder2.GetString(1579417067));
    }

    /// <summary>
    /// Writes position, size and flip fragments. An active glyph is positioned against its Outline
    /// and also carries zIndex; a hovered or pressed one takes the brush target's left and top; any
    /// other glyph gets no position and zIndex goes unused.
    /// </summary>
    public static TextAccumulator BuildGeometryAttributes(Glyph2 glyph, int zIndex)
    {
        TextAccumulator markup = new TextAccumulator();
        if (glyph.IsActive)
        {
            // With Outline.Extent 200, OffsetY 50 and an outline Y offset of 10, top is 140 and is
            // floored before it is written.
            double top = glyph.Outline.Extent - glyph.OffsetY - glyph.Outline.GetOffsetY();
            double left = glyph.OffsetX - glyph.Outline.GetOffsetX();
            string leftText = StringOps.Concat(StringDecoder2.GetString(1579417075), StringOps.ToText((int)Math.Floor(left)));
            markup.Buffer.Append(TextEscaper.DescribeValue(leftText));
            string topText = StringOps.Concat(StringDecoder2.GetString(1579414805), StringOps.ToText((int)Math.Floor(top)));
            topText = StringOps.Concat(topText, StringDecoder2.GetString(1579417006));
            topText = StringOps.Concat(topText, StringOps.ToText(zIndex));
            topText = StringOps.Concat(topText, StringDecoder2.GetString(1580697006));
            markup.Buffer.Append(TextEscaper.DescribeValue(topText));
        }
        else if (glyph.IsHovered || glyph.IsPressed)
        {
            string leftText = StringOps.Concat(StringDecoder2.GetString(1579417075), StringOps.ToText((int)Math.Floor(glyph.Brush.Target.GetLeft())));
            markup.Buffer.Append(TextEscaper.DescribeValue(leftText));
            string topText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580692997), StringOps.ToText((int)Math.Floor(glyph.Brush.Target.GetTop()))), StringDecoder2.GetString(1580697006));
            markup.Buffer.Append(TextEscaper.DescribeValue(topText));
        }
        // Width and height are rounded with RoundHalfAway rather than converted with ToEmu, so
        // these values stay in the glyph's own units, unlike the element and shape builders.
        string widthText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580727042), StringOps.ToText(MathUtil2.RoundHalfAway(glyph.Width()))), StringDecoder2.GetString(1580727145));
        markup.Buffer.Append(TextEscaper.DescribeValue(widthText));
        string heightText = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1580727057), StringOps.ToText(MathUtil2.RoundHalfAway(glyph.Height()))), StringDecoder2.GetString(1580709982));
        markup.Buffer.Append(TextEscaper.DescribeValue(heightText));
        if (glyph.ScaleX < 0d)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579417019));
        }
        if (glyph.ScaleY < 0d)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579416648));
        }
        return markup;
    }

    /// <summary>
    /// When the glyph's Style has a source and the glyph is not active, the full element markup is
    /// returned and zIndex is not used; otherwise this writes its own element whose attributes come
    /// from BuildGeometryAttributes.
    /// </summary>
    public static TextAccumulator BuildLabelMarkup(Glyph2 glyph, int shapeIndex, int zIndex)
    {
        if (glyph.Style != null && glyph.Style.GetSource() != null && !glyph.IsActive)
        {
            return BuildElementMarkup(glyph, new OptionalValue<int>(shapeIndex, true));
        }
        TextAccumulator markup = new TextAccumulator();
        bool standalone = !glyph.IsActive && !glyph.IsHovered && !glyph.IsPressed;
        if (standalone)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579400438));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579414872));
        markup.Buffer.Append(StringDecoder2.GetString(1579416665));
        TextAccumulator geometry = BuildGeometryAttributes(glyph, zIndex);
        markup.Buffer.Append(TextEscaper.DescribeValue(geometry));
        // Closes the attribute value that the fragment before the geometry opens, then ends the
        // opening tag.
        markup.Buffer.Append('"');
        markup.Buffer.Append('>');
        string label = StringOps.Concat(StringDecoder2.GetString(1579416605), StringOps.ToText(shapeIndex));
        label = StringOps.Concat(label, StringDecoder2.GetString(1579416608));
        label = StringOps.Concat(label, StringOps.ToText(glyph.Column));
        label = StringOps.Concat(label, StringDecoder2.GetString(1579440918));
        markup.Buffer.Append(TextEscaper.DescribeValue(label));
        // The extra fragment is added only for an inactive glyph whose Weight is smaller than its
        // Height.
        if (!glyph.IsActive && glyph.Weight < glyph.Height())
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579416777));
        }
        markup.Buffer.Append(StringDecoder2.GetString(1579416809));
        markup.Buffer.Append(StringDecoder2.GetString(1579414560));
        if (standalone)
        {
            markup.Buffer.Append(StringDecoder2.GetString(1579400337));
        }
        return markup;
    }
}
