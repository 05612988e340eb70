/*
 * Writes a fill brush through the handler's session, choosing a writer from the kind that the fill
 * reports. Each writer opens one named group with BeginName, writes properties and sections, and
 * closes it with EndName. Nested lists such as texture points and gradient runs open an inner
 * group for each item, so every BeginName must be matched by its EndName in order. Optional values
 * are skipped when null instead of being written empty.
 */
using System;

internal sealed class FillSerializer
{
    /// <summary>
    /// Supplies the session that receives every group and property, and the context that turns a
    /// texture's encoded image into an index; it is set only in the constructor.
    /// </summary>
    private StreamHandler handler;

    public FillSerializer(StreamHandler handler)
    {
        this.handler = handler;
    }

    /// <summary>
    /// The direct casts depend on GetSource matching the runtime type: a fill that reports Solid
    /// but is not a SolidFillBrush throws InvalidCastException before anything is written.
    /// </summary>
    public void WriteFill(ScaledSource fill)
    {
        switch (fill.GetSource())
        {
            case BrushKind.Solid:
                WriteSolid((SolidFillBrush)fill);
                break;
            case BrushKind.Texture:
                WriteTexture((ImageFill2)fill);
                break;
            case BrushKind.Hatch:
                WriteHatch((HatchFill)fill);
                break;
            case BrushKind.LinearGradient:
                WriteLinearGradient((LinearGradientSource)fill);
                break;
            case BrushKind.PathGradient:
                WritePathGradient((PathGradientSource)fill);
                break;
            case BrushKind.Tiling:
                WriteTiling((TilingBrush)fill);
                break;
            case BrushKind.RadialGradient:
                WriteRadialGradient(fill as RadialGradientPaint);
                break;
            default:
                // Reached for any BrushKind value without a case, including integers cast to the
                // enum; nothing has been written yet, so no group is left open.
                throw new NotSupportedException(StringDecoder2.GetString(1580335273));
        }
    }

    private void WriteTiling(TilingBrush fill)
    {
    }

    private void WriteRadialGradient(RadialGradientPaint fill)
    {
    }

    private void WriteSolid(SolidFillBrush fill)
    {
        handler.GetSession().BeginName(StringDecoder2.GetString(1580886278));
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580723133), fill.GetSource3());
        handler.GetSession().EndName();
    }

    private void WriteTexture(ImageFill2 fill)
    {
        handler.GetSession().BeginName(StringDecoder2.GetString(1580886289));
        // The encoded image goes to the context's gczl, and only the index it returns is written.
        var imageIndex = handler.GetContext().gczl(fill.EncodeImage());
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580888041), imageIndex);
        // Transform is the only optional value here. For a texture with a null transform and two
        // points, the output is the index, wrap mode, scale, bounds, and then a points group
        // holding two inner groups.
        if (fill.GetTransform() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580252708), fill.GetTransform());
        }

        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886485), fill.GetWrapMode());
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1581224696), fill.GetScale());
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580886506), fill.GetBounds());

        var points = fill.GetPoints();
        // Null points skip the whole points group, while an empty list still writes an empty group
        // that is opened and then closed.
        if (points != null)
        {
            handler.GetSession().BeginName(StringDecoder2.GetString(1580886522));
            foreach (var item in points)
            {
                handler.GetSession().BeginName(StringDecoder2.GetString(1580723133));
                handler.GetSession().WriteProperty(StringDecoder2.GetString(1580725621), item);
                handler.GetSession().EndName();
            }

            handler.GetSession().EndName();
        }

        handler.GetSession().EndName();
    }

    private void WriteHatch(HatchFill fill)
    {
        handler.GetSession().BeginName(StringDecoder2.GetString(1580886306));
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580218882), fill.GetForeground());
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580906786), fill.GetBackground());
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886411), fill.GetStyle());
        handler.GetSession().EndName();
    }

    /// <summary>
    /// Widths, heights, fkip, fkin and transform are each skipped when null, while fkit, fkir, the
    /// wrap mode and the fkil section are always written.
    /// </summary>
    private void WriteLinearGradient(LinearGradientSource fill)
    {
        handler.GetSession().BeginName(StringDecoder2.GetString(1580252883));
        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580380531), fill.fkit());

        if (fill.GetWidths() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886091), fill.GetWidths());
        }

        if (fill.GetHeights() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886100), fill.GetHeights());
        }

        if (fill.fkip() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886458), fill.fkip());
        }

        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886426), fill.fkir());

        if (fill.fkin() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886443), fill.fkin());
        }

        if (fill.GetTransform() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580252708), fill.GetTransform());
        }

        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886485), fill.GetWrapMode());
        handler.GetSession().WriteSection(StringDecoder2.GetString(1581159512), fill.fkil());

        // The two sections are written as a pair only when both fkiv and fkix are non-empty; for
        // example, a non-empty fkiv with an empty fkix writes neither.
        if (!fill.fkiv().IsEmpty)
        {
            if (!fill.fkix().IsEmpty)
            {
                handler.GetSession().WriteSection(StringDecoder2.GetString(1580252807), fill.fkiv());
                handler.GetSession().WriteSection(StringDecoder2.GetString(1580252822), fill.fkix());
            }
        }

        // Each run becomes an inner group holding its line cap and line width; null runs leave out
        // the runs group entirely, while an empty list writes it empty.
        var runs = fill.GetRuns();
        if (runs != null)
        {
            handler.GetSession().BeginName(StringDecoder2.GetString(1580886115));
            foreach (var item in runs)
            {
                handler.GetSession().BeginName(StringDecoder2.GetString(1580723133));
                handler.GetSession().WriteProperty(StringDecoder2.GetString(1580723133), item.GetLineCap());
                handler.GetSession().WriteProperty(StringDecoder2.GetString(1580950262), item.GetLineWidth());
                handler.GetSession().EndName();
            }

            handler.GetSession().EndName();
        }

        handler.GetSession().EndName();
    }

    /// <summary>
    /// Skips null widths, heights and transform as the linear writer does, but always writes the
    /// bhee and bheg sections and has no fkit, fkir or fkiv/fkix values.
    /// </summary>
    private void WritePathGradient(PathGradientSource fill)
    {
        handler.GetSession().BeginName(StringDecoder2.GetString(1580886477));

        if (fill.GetWidths() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886091), fill.GetWidths());
        }

        if (fill.GetHeights() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886100), fill.GetHeights());
        }

        if (fill.GetTransform() != null)
        {
            handler.GetSession().WriteProperty(StringDecoder2.GetString(1580252708), fill.GetTransform());
        }

        handler.GetSession().WriteProperty(StringDecoder2.GetString(1580886485), fill.GetWrapMode());
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580886021), fill.bhee());
        handler.GetSession().WriteSection(StringDecoder2.GetString(1580886039), fill.bheg());

        var runs = fill.GetRuns();
        if (runs != null)
        {
            handler.GetSession().BeginName(StringDecoder2.GetString(1580886115));
            foreach (var item in runs)
            {
                handler.GetSession().BeginName(StringDecoder2.GetString(1580723133));
                handler.GetSession().WriteProperty(StringDecoder2.GetString(1580723133), item.GetLineCap());
                handler.GetSession().WriteProperty(StringDecoder2.GetString(1580950262), item.GetLineWidth());
                handler.GetSession().EndName();
            }

            handler.GetSession().EndName();
        }

        // This section is written last and only when bhea is non-null; the direct cast throws
        // InvalidCastException if bhea returns something other than a Node5.
        if (fill.bhea() != null)
        {
            handler.GetSession().WriteSection(StringDecoder2.GetString(1580238528), (Node5)fill.bhea());
        }

        handler.GetSession().EndName();
    }
}
