/// <summary>
/// Runs an array of colour values through a style's curves, matrix and lookup table, between
/// forward and reverse adaptation steps. ComputeAdaptation must run first: it requires a
/// TableStyleBase source, resets and caches the three curve sets, and builds the table's offsets.
/// Transform picks its step order from the style's IsUseFirst flag, whether the style is a
/// VertexStreamReader or PaletteRecord, and which parts are present. Steps whose parts are null are
/// skipped. The post-processor exists only when a destination was given. Each curve step reads and
/// writes only the first count entries, so the array must be at least that long.
/// </summary>
internal sealed class ModifierStack : ColorTransform2
{
    private TableStyleBase style;
    private PostProcessor postProcessor;
    private CurveInterpolator2[] firstCurves;
    private CurveInterpolator2[] allCurves;
    private CurveInterpolator2[] secondCurves;
    private AffineTransform transform;

    public ModifierStack(RecordEntry4 source, RecordEntry4 destination)
    {
        style = source as TableStyleBase;
        firstCurves = null;
        allCurves = null;
        secondCurves = null;
        transform = null;
        if (destination != null)
        {
            postProcessor = new PostProcessor();
        }
    }

    public override void ComputeAdaptation()
    {
        base.ComputeAdaptation();
        if (style == null)
        {
            throw new InvalidStateException2();
        }
        firstCurves = PrepareCurves(style.GetFirstBorders());
        allCurves = PrepareCurves(style.GetAllBorders());
        secondCurves = PrepareCurves(style.GetSecondBorders());
        if (style.GetPadding() != null)
        {
            style.GetPadding().BuildOffsets();
        }
    }

    public override void Transform(float[] values)
    {
        ApplyAdaptationForward(values);
        if (postProcessor != null)
        {
            postProcessor.gjul(values);
        }

        bool isSpecial = style is VertexStreamReader || style is PaletteRecord;

        if (style.IsUseFirst())
        {
            if (isSpecial)
            {
                ApplyMatrix(values, style.GetTabStops());
                ApplyCurves(values, allCurves, style.GetFirstCount());
                ApplyLut(values, style.GetPadding());
                ApplyCurves(values, firstCurves, style.GetSecondCount());
            }
            else
            {
                bool hasFull = allCurves != null && style.GetTabStops() != null && secondCurves != null && style.GetPadding() != null && firstCurves != null;
                bool hasLut = !hasFull && allCurves != null && style.GetPadding() != null && firstCurves != null;

                if (hasFull)
                {
                    ApplyCurves(values, allCurves, style.GetFirstCount());
                    if (style.GetSecondCount() == 3 || secondCurves.Length == 3)
                    {
                        ApplyMatrix(values, style.GetTabStops());
                    }
                    ApplyCurves(values, secondCurves, style.GetFirstCount());
                    ApplyLut(values, style.GetPadding());
                    ApplyCurves(values, firstCurves, style.GetSecondCount());
                }
                else if (hasLut)
                {
                    ApplyCurves(values, allCurves, style.GetFirstCount());
                    ApplyLut(values, style.GetPadding());
                    ApplyCurves(values, firstCurves, style.GetSecondCount());
                }
                else if (style.GetSecondCount() <= 3)
                {
                    if (allCurves != null && style.GetTabStops() != null && secondCurves != null)
                    {
                        ApplyCurves(values, allCurves, style.GetFirstCount());
                        if (style.GetSecondCount() == 3 || secondCurves.Length == 3)
                        {
                            ApplyMatrix(values, style.GetTabStops());
                        }
                        ApplyCurves(values, secondCurves, style.GetSecondCount());
                    }
                    else if (allCurves != null)
                    {
                        ApplyCurves(values, allCurves, style.GetSecondCount());
                    }
                }
            }
        }
        else if (isSpecial)
        {
            ApplyMatrix(values, style.GetTabStops());
            ApplyCurves(values, firstCurves, style.GetFirstCount());
            ApplyLut(values, style.GetPadding());
            ApplyCurves(values, allCurves, style.GetSecondCount());
        }
        else
        {
            bool hasFull = allCurves != null && style.GetTabStops() != null && secondCurves != null && style.GetPadding() != null && firstCurves != null;
            bool hasLut = !hasFull && allCurves != null && style.GetPadding() != null && firstCurves != null;

            if (hasFull)
            {
                ApplyCurves(values, firstCurves, style.GetFirstCount());
                ApplyLut(values, style.GetPadding());
                ApplyCurves(values, secondCurves, style.GetSecondCount());
                if (style.GetSecondCount() == 3 || secondCurves.Length == 3)
                {
                    ApplyMatrix(values, style.GetTabStops());
                }
                ApplyCurves(values, allCurves, style.GetSecondCount());
            }
            else if (hasLut)
            {
                ApplyCurves(values, firstCurves, style.GetFirstCount());
                ApplyLut(values, style.GetPadding());
                ApplyCurves(values, allCurves, style.GetSecondCount());
            }
            else if (style.GetFirstCount() <= 3)
            {
                if (allCurves != null && style.GetTabStops() != null && secondCurves != null)
                {
                    ApplyCurves(values, secondCurves, style.GetFirstCount());
                    if (style.GetSecondCount() == 3 || secondCurves.Length == 3)
                    {
                        ApplyMatrix(values, style.GetTabStops());
                    }
                    ApplyCurves(values, allCurves, style.GetSecondCount());
                }
                else if (allCurves != null)
                {
                    ApplyCurves(values, allCurves, style.GetSecondCount());
                }
            }
        }

        ApplyAdaptationReverse(values);
    }

    private static CurveInterpolator2[] PrepareCurves(CurveInterpolator2[] curves)
    {
        if (curves != null)
        {
            for (int i = 0; i < curves.Length; i++)
            {
                curves[i].Reset();
            }
        }
        return curves;
    }

    private static void ApplyCurves(float[] values, CurveInterpolator2[] curves, int count)
    {
        if (curves != null)
        {
            for (int i = 0; i < count; i++)
            {
                values[i] = curves[i].Evaluate(values[i]);
            }
        }
    }

    private static void ApplyMatrix(float[] values, AffineTransform matrix)
    {
        if (matrix != null)
        {
            matrix.Transform(values);
        }
    }

    private static void ApplyLut(float[] values, CubeLut lut)
    {
        if (lut != null)
        {
            lut.Interpolate(values);
        }
    }

    public override bool UsesLabEncoding()
    {
        return style.HasDataKinds();
    }
}
