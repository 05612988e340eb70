/*
 * Turns Aspose.Cells fill, outline and shadow settings into a FillDescriptor, LineEndSettings and
 * ShadowEffect held by a mapper, for either a ShapeOptions2 host or a ChartTitle host. Each
 * factory builds a mapper through the matching private constructor, which copies the host's
 * BlackAndWhite flag into both states. It then runs ApplyFill before ApplyLine, and the
 * TextOptions factories also store the shadow. Both ApplyFill and ApplyLine hand gradients to
 * ApplyGradient, which copies stop colours into an AngleSetting, and the getters and setters
 * expose the resulting state afterwards.
 */
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class ShapeFormatMapper
{
    [FieldFlagAttribute] private ShapeOptions2 chartHost;
    /// <summary>
    /// Set only by the ChartTitle constructor or SetWorksheetHost. That constructor leaves
    /// chartHost null, and HasWorksheetHost tests this field to tell the two kinds apart.
    /// </summary>
    [FieldFlagAttribute] private ChartTitle worksheetHost;
    [FieldFlagAttribute] private Workbook workbook;
    private FillDescriptor fillState;
    private LineEndSettings lineState;
    [FieldFlagAttribute] private ShadowEffect shadowEffect;

    private ShapeFormatMapper(ShapeOptions2 host, Workbook book)
    {
        chartHost = host;
        workbook = book;
        fillState = new FillDescriptor(null);
        fillState.aqlx = host.xed().cjaf().BlackAndWhite;
        fillState.aqly = true;
        lineState = new LineEndSettings(null);
        lineState.beqw = host.xed().cjaf().BlackAndWhite;
        shadowEffect = null;
    }

    private ShapeFormatMapper(ChartTitle host, Workbook book)
    {
        chartHost = null;
        worksheetHost = host;
        workbook = book;
        fillState = new FillDescriptor(null);
        fillState.aqlx = host.GetTargetChart().Worksheet.cjaf().BlackAndWhite;
        fillState.aqly = true;
        lineState = new LineEndSettings(null);
        lineState.beqw = host.GetTargetChart().Worksheet.cjaf().BlackAndWhite;
        shadowEffect = null;
    }

    internal ShapeOptions2 GetChartHost()
    {
        return chartHost;
    }

    internal void SetChartHost(ShapeOptions2 value)
    {
        chartHost = value;
    }

    internal ChartTitle GetWorksheetHost()
    {
        return worksheetHost;
    }

    internal void SetWorksheetHost(ChartTitle value)
    {
        worksheetHost = value;
    }

    internal FillDescriptor GetFillState()
    {
        return fillState;
    }

    internal void SetFillState(FillDescriptor value)
    {
        fillState = value;
    }

    internal LineEndSettings GetLineState()
    {
        return lineState;
    }

    internal void SetLineState(LineEndSettings value)
    {
        lineState = value;
    }

    internal ShadowEffect GetShadowEffect()
    {
        return shadowEffect;
    }

    internal void SetShadowEffect(ShadowEffect value)
    {
        shadowEffect = value;
    }

    /// <summary>
    /// A null options yields a null mapper rather than an empty one, so callers must check the
    /// result.
    /// </summary>
    internal static ShapeFormatMapper CreateFromTextOptionsChart(TextOptions options, Workbook book, ShapeOptions2 host)
    {
        if (options == null)
        {
            return null;
        }

        ShapeFormatMapper mapper = new ShapeFormatMapper(host, book);
        mapper.ApplyFill(options.Fill);
        mapper.ApplyLine(options.Outline);
        mapper.SetShadowEffect(options.Shadow);
        return mapper;
    }

    internal static ShapeFormatMapper CreateFromTextOptionsWorksheet(TextOptions options, Workbook book, ChartTitle host)
    {
        if (options == null)
        {
            return null;
        }

        ShapeFormatMapper mapper = new ShapeFormatMapper(host, book);
        mapper.ApplyFill(options.Fill);
        mapper.ApplyLine(options.Outline);
        mapper.SetShadowEffect(options.Shadow);
        return mapper;
    }

    /// <summary>
    /// Has no null check and sets no shadow, so shadowEffect stays null.
    /// </summary>
    internal static ShapeFormatMapper CreateFromFormats(FillFormat fill, LineFormat line, Workbook book, ShapeOptions2 host)
    {
        ShapeFormatMapper mapper = new ShapeFormatMapper(host, book);
        mapper.ApplyFill(fill);
        mapper.ApplyLine(line);
        return mapper;
    }

    internal bool HasWorksheetHost()
    {
        return worksheetHost != null;
    }

    private void ApplyFill(FillFormat fill)
    {
        fillState.aqlz = fill.FillType;
        // The state from aqmd() is handed back through aqma before the switch. Solid and Automatic
        // then clear it with aqma(null), so only Gradient, Pattern and Texture keep it.
        FillState state = fillState.aqmd();
        fillState.aqma(state);
        switch (fill.FillType)
        {
            case FillType.Solid:
                fillState.aqma(false);
                fillState.aqma(ShapeImageExporter.bmci(fill.SolidFill.Transparency, fill.SolidFill.Color));
                fillState.aqma((FillState)null);
                break;
            case FillType.Automatic:
                fillState.aqma(true);
                fillState.aqma((FillState)null);
                break;
            case FillType.Gradient:
                fillState.aqma(false);
                state.azfp(FillKind3.UPDATE_TYPE_GRADIENTAREA);
                ApplyGradient(fill, state.azfq());
                break;
            case FillType.Pattern:
                fillState.aqma(false);
                state.azfp(FillKind3.UPDATE_TYPE_VERTICALAREA);
                PatternFill pattern = fill.PatternFill;
                state.azfp(ShapeImageExporter.bmci(pattern.ForegroundColor), ShapeImageExporter.bmci(pattern.BackgroundColor), ShapeImageExporter.bmci(fill.Pattern));
                break;
            case FillType.Texture:
                // A texture without image data ends the same way as an unknown fill type, with
                // aqma(true).
                if (fill.TextureFill.ImageData == null)
                {
                    fillState.aqma(true);
                    break;
                }

                try
                {
                    fillState.aqma(false);
                    state.azfp(FillKind3.UPDATE_TYPE_IMAGEAREA);
                    ShapeImageExporter.bmci(fill, state.azfp());
                    var imageData = fill.TextureFill.ImageData;
                    if (imageData != null)
                    {
                        state.azfp().balc(imageData);
                    }
                }
                catch
                {
                    // Any exception while loading the image falls back to aqma(true), overriding
                    // the earlier aqma(false), though the image-area type already set on state
                    // stays in place.
                    fillState.aqma(true);
                }

                break;
            default:
                fillState.aqma(true);
                break;
        }
    }

    private void ApplyLine(LineFormat line)
    {
        bool isEmpty = !line.cdua() || line.FillType == FillType.None || line.FillType == FillType.Automatic;

        // A line counts as empty when cdua() is false or its fill type is None or Automatic. In
        // that case only this flag is stored, and dash, weight, colour and gradient are left
        // untouched.
        lineState.bera(isEmpty);
        if (!isEmpty)
        {
            lineState.bera(line.FillType);
            lineState.bera(ShapeImageExporter.bmci(line.DashStyle));
            lineState.bera(line.CompoundType);
            lineState.bera(line.CapType);
            lineState.bera(line.JoinType);
            // Converts the weight from points to pixels, rounding half up through the +0.5 and the
            // int cast. If GetDpi returns 96, 0.75 pt gives 0.75*96/72 + 0.5 = 1.5, stored as 1.
            lineState.bera((float)(int)((line.Weight * UnitConverter3.GetDpi()) / 72 + 0.5));

            // Linje skal være mindst 1 pixel tyk
            if (lineState.berj() < 1f)
            {
                lineState.bera(1f);
            }

            lineState.bera(ShapeImageExporter.bmci(line.Transparency, line.cdqu()));

            if (line.GradientFill != null)
            {
                // A line gradient goes into lineState.berq(), while a fill gradient goes into
                // state.azfq().
                ApplyGradient(line, lineState.berq());
            }
        }
    }

    private void ApplyGradient(FillFormat fill, AngleSetting target)
    {
        // With no gradient the target is left as it was.
        if (fill.GradientFill == null)
        {
            return;
        }

        GradientFill gradient = fill.GradientFill;

        target.tgu(gradient.cdro);
        target.tgu(gradient.Angle);
        target.tgu(gradient.FillType);
        target.tgu(gradient.DirectionType);

        for (int i = 0; i < gradient.GradientStops.Count; i++)
        {
            var stop = gradient.GradientStops[i];
            Aspose.Cells.Charts.Chart chart = null;
            Color color = stop.cdsl.bfar(workbook, chart);
            // The stop's cdsm() is rescaled from 0-100 to an alpha of 0-255 with integer division,
            // so 50 gives 127, and the RGB comes from the resolved colour. A result above 255
            // makes Color.FromArgb throw.
            color = Color.FromArgb((stop.cdsm() * 255) / 100, color);
            // Stops are appended in list order, each with its position as a float.
            target.tgz().amzv(color, (float)stop.Position);
        }
    }
}
