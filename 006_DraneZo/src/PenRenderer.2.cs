/// <summary>
/// Turns pen, brush and image drawing requests into operators written through ColorTableWriter,
/// using Context5's operator helpers and ValueFormatter2 for pattern and image resources. ApplyPen
/// sets brush, width, cap, join, miter limit and dash in that order. It maps System.Drawing enums
/// to integer codes and scales fixed dash patterns by pen width. Each image draw wraps its matrix
/// and image operator in a save/restore pair, so the transform does not carry over to later
/// drawing.
/// </summary>
internal sealed class PenRenderer
{
    private readonly Context5 context;
    private readonly ValueFormatter2 resources;
    private readonly ColorTableWriter writer;
    private static readonly float[] SolidPattern = new float[0];
    /// <summary>
    /// Dash patterns are in multiples of pen width. These arrays are shared, so GetDashPattern
    /// clones them before scaling.
    /// </summary>
    private static readonly float[] DashPattern = new float[] { 3f, 1f };
    private static readonly float[] DotPattern = new float[] { 1f, 1f };
    private static readonly float[] DashDotPattern = new float[] { 3f, 1f, 1f, 1f };
    private static readonly float[] DashDotDotPattern = new float[] { 3f, 1f, 1f, 1f, 1f, 1f };

    internal PenRenderer(Context5 context, ValueFormatter2 resources, ColorTableWriter writer)
    {
        this.context = context;
        this.resources = resources;
        this.writer = writer;
    }

    internal void ApplyPen(PenSettings pen)
    {
        // The pen's brush is applied as a stroke color with no pattern matrix.
        this.SetBrush(pen.GetSource(), true, null);
        this.context.GetOperators().SetLineWidth(pen.GetWidth(), this.writer);
        int lineCap = PenRenderer.GetLineCap(pen);
        this.context.GetOperators().SetLineCap(lineCap, this.writer);
        int lineJoin = PenRenderer.GetLineJoin(pen);
        this.context.GetOperators().SetLineJoin(lineJoin, this.writer);
        // The miter limit is written only for MiterClipped. Plain Miter also maps to join code 0
        // but leaves the limit unset.
        if (pen.GetLineJoin() == System.Drawing.Drawing2D.LineJoin.MiterClipped)
        {
            this.context.GetOperators().SetMiterLimit(pen.GetMiterLimit(), this.writer);
        }
        if (pen.GetDashStyle() != System.Drawing.Drawing2D.DashStyle.Solid)
        {
            int dashCap = 0;
            // The dash cap can only replace a zero line cap. Example: Flat start and end caps with
            // DashCap.Round set cap 1 and turn on the end adjustment. A Round or Square line cap
            // keeps its code and also turns the adjustment on.
            if (lineCap == 0)
            {
                dashCap = PenRenderer.GetDashCap(pen);
                this.context.GetOperators().SetLineCap(dashCap, this.writer);
            }
            float[] pattern = PenRenderer.GetDashPattern(pen, lineCap != 0 || dashCap != 0);
            PenRenderer.WriteDashPattern(pattern, pen.GetStartOffset(), this.writer);
        }
    }

    /// <summary>
    /// Writes the array, then the phase between two fixed table strings, with the phase formatted
    /// by EventContext.FormatNumber.
    /// </summary>
    private static void WriteDashPattern(float[] pattern, float phase, ColorTableWriter writer)
    {
        writer.WriteArray(pattern);
        writer.Write(StringTable5.Lookup(-844756260));
        writer.Write(EventContext.FormatNumber(phase));
        writer.Write(StringTable5.Lookup(-845086776));
    }

    internal void SetBrush(BrushBase3 brush, bool stroke, TransformMatrix2 matrix)
    {
        // A solid brush becomes a plain color. Every other brush type becomes a pattern resource
        // built with the given matrix.
        BrushType type = brush.GetBrushType();
        if (type == BrushType.Solid)
        {
            this.SetSolidColor((ContextBinding)brush, stroke);
            return;
        }
        PatternResource pattern = this.resources.CreatePattern(brush, matrix);
        // The stroke flag goes to SetColorSpace and also picks which of two operator names follows
        // the pattern name.
        this.context.GetOperators().SetColorSpace(PdfFilter.GetNone(), stroke, this.writer);
        this.writer.WriteOperator(StringTable5.Lookup(-845086754), pattern.GetName(), stroke ? StringTable5.Lookup(-845086737) : StringTable5.Lookup(-844661757));
    }

    private void SetSolidColor(ContextBinding binding, bool stroke)
    {
        ColorValue6 color = binding.GetSource();
        // Only when the context requires opaque colors is a color with alpha below 255 blended
        // with opaque white through ColorValue6.Blend. Opaque colors pass unchanged.
        if (this.context.RequiresOpaqueColors())
        {
            if (binding.GetSource().GetAlpha() < 255)
            {
                color = ColorValue6.Blend(color, new ColorValue6(255, 255, 255, 255));
            }
        }
        this.context.GetOperators().SetColor(color, stroke, this.writer);
    }

    internal void DrawImage(byte[] data, CompileContext compileContext, System.Drawing.RectangleF bounds, DecodeRangeInfo decodeRange, bool flip, ImageElement5 image)
    {
        this.context.GetOperators().SaveState(this.writer);
        TransformMatrix2 matrix;
        // The matrix maps the unit square onto bounds. Example: bounds (10, 20, 100, 50) give
        // (100, 0, 0, 50, 10, 20). With flip they give (100, 0, 0, -50, 10, 70), which sends y 0
        // to 70 and y 1 to 20 and so turns the image upside down.
        if (flip)
        {
            matrix = new TransformMatrix2(bounds.Width, 0f, 0f, -bounds.Height, bounds.X, bounds.Y + bounds.Height);
        }
        else
        {
            matrix = new TransformMatrix2(bounds.Width, 0f, 0f, bounds.Height, bounds.X, bounds.Y);
        }
        this.context.GetOperators().ConcatMatrix(matrix, this.writer);
        ImageStreamEncoder encoder = this.resources.CreateImage(data, compileContext, decodeRange, image);
        this.writer.WriteOperator(StringTable5.Lookup(-845086731), encoder.GetName());
        this.context.GetOperators().RestoreState(this.writer);
    }

    /// <summary>
    /// Same steps as the single-array overload; only the data passed to CreateImage differs.
    /// </summary>
    internal void DrawImage(byte[][] data, CompileContext compileContext, System.Drawing.RectangleF bounds, DecodeRangeInfo decodeRange, bool flip, ImageElement5 image)
    {
        this.context.GetOperators().SaveState(this.writer);
        TransformMatrix2 matrix;
        if (flip)
        {
            matrix = new TransformMatrix2(bounds.Width, 0f, 0f, -bounds.Height, bounds.X, bounds.Y + bounds.Height);
        }
        else
        {
            matrix = new TransformMatrix2(bounds.Width, 0f, 0f, bounds.Height, bounds.X, bounds.Y);
        }
        this.context.GetOperators().ConcatMatrix(matrix, this.writer);
        ImageStreamEncoder encoder = this.resources.CreateImage(data, compileContext, decodeRange, image);
        this.writer.WriteOperator(StringTable5.Lookup(-845086731), encoder.GetName());
        this.context.GetOperators().RestoreState(this.writer);
    }

    internal void DrawCallbackImage(int id, System.Drawing.Size pixelSize, System.Drawing.SizeF size, System.Action<System.IO.Stream> writeImage, System.Action<System.IO.Stream> writeMask)
    {
        this.context.GetOperators().SaveState(this.writer);
        // Always flipped and anchored at the origin: size (40, 30) gives (40, 0, 0, -30, 0, 30).
        TransformMatrix2 matrix = new TransformMatrix2(size.Width, 0f, 0f, -size.Height, 0f, size.Height);
        this.context.GetOperators().ConcatMatrix(matrix, this.writer);
        CallbackImageResource resource = this.resources.CreateCallbackImage(id, pixelSize, writeImage, writeMask);
        this.writer.WriteOperator(StringTable5.Lookup(-845086731), resource.GetName());
        this.context.GetOperators().RestoreState(this.writer);
    }

    /// <summary>
    /// The start cap takes precedence, and the end cap is consulted only when the start cap is
    /// neither Round nor Square. Example: start Flat with end Square gives 2. If neither cap is
    /// Round or Square, the result is 0.
    /// </summary>
    private static int GetLineCap(PenSettings pen)
    {
        System.Drawing.Drawing2D.LineCap startCap = pen.GetStartCap();
        switch (startCap)
        {
        case System.Drawing.Drawing2D.LineCap.Round:
            return 1;
        case System.Drawing.Drawing2D.LineCap.Square:
            return 2;
        }
        switch (pen.GetEndCap())
        {
        case System.Drawing.Drawing2D.LineCap.Round:
            return 1;
        case System.Drawing.Drawing2D.LineCap.Square:
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Round gives 1, Bevel gives 2, and Miter, MiterClipped or anything else gives 0.
    /// </summary>
    private static int GetLineJoin(PenSettings pen)
    {
        switch (pen.GetLineJoin())
        {
        case System.Drawing.Drawing2D.LineJoin.Round:
            return 1;
        case System.Drawing.Drawing2D.LineJoin.Bevel:
            return 2;
        }
        return 0;
    }

    /// <summary>
    /// Only DashCap.Round yields 1; Flat and Triangle yield 0.
    /// </summary>
    private static int GetDashCap(PenSettings pen)
    {
        System.Drawing.Drawing2D.DashCap dashCap = pen.GetDashCap();
        if (dashCap == System.Drawing.Drawing2D.DashCap.Round)
        {
            return 1;
        }
        return 0;
    }

    private static float[] GetDashPattern(PenSettings pen, bool roundedEnds)
    {
        System.Drawing.Drawing2D.DashStyle style = pen.GetDashStyle();
        float[] pattern;
        switch (style)
        {
        case System.Drawing.Drawing2D.DashStyle.Solid:
            pattern = PenRenderer.SolidPattern;
            break;
        case System.Drawing.Drawing2D.DashStyle.Dash:
            pattern = PenRenderer.DashPattern;
            break;
        case System.Drawing.Drawing2D.DashStyle.Dot:
            pattern = PenRenderer.DotPattern;
            break;
        case System.Drawing.Drawing2D.DashStyle.DashDot:
            pattern = PenRenderer.DashDotPattern;
            break;
        case System.Drawing.Drawing2D.DashStyle.DashDotDot:
            pattern = PenRenderer.DashDotDotPattern;
            break;
        // Custom uses the pen's own array rather than a fixed one.
        case System.Drawing.Drawing2D.DashStyle.Custom:
            pattern = pen.GetDashPattern();
            break;
        default:
            throw new System.InvalidOperationException(StringTable5.Lookup(-844772493));
        }
        // Cloning keeps both the shared static arrays and the pen's custom array from being scaled
        // in place.
        float[] result = (float[])pattern.Clone();
        PenRenderer.ScaleDashPattern(pen, result, roundedEnds);
        return result;
    }

    private static void ScaleDashPattern(PenSettings pen, float[] pattern, bool roundedEnds)
    {
        // A width below 1 still scales by 1, so width 0.5 leaves {1, 1} as {1, 1} without the end
        // adjustment.
        float scale = System.Math.Max(pen.GetWidth(), 1f);
        for (int i = 0; i < pattern.Length; i++)
        {
            // Even entries are dashes and odd entries are gaps. With rounded ends a dash loses one
            // unit and a gap gains one, and dashes under 0.001 become 0. Dash {3, 1} at width 2
            // gives {4, 4} with rounded ends, or {6, 2} without.
            if (StreamCopier.IsEven(i))
            {
                float dash = pattern[i];
                if (roundedEnds)
                {
                    if (dash - 1f < 0.001f)
                    {
                        dash = 0f;
                    }
                    else
                    {
                        dash -= 1f;
                    }
                }
                pattern[i] = dash * scale;
            }
            else
            {
                float gap = pattern[i];
                if (roundedEnds)
                {
                    gap += 1f;
                }
                pattern[i] = gap * scale;
            }
        }
    }
}
