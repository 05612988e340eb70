/*
 * Turns a synthetic brush description into a GDI+ brush. CreateBrush reads the brush type and
 * hands the object, cast to its concrete class, to one builder per kind: solid, hatch, texture,
 * linear gradient or path gradient. The two gradient builders share ColorInterp, which uses
 * Validate and Normalize to turn color stops into a ColorBlend whose positions start at 0 and end
 * at 1. The texture builder fills an ImageAttributes with an optional color remap and, when
 * clipping is asked for, an alpha scale before it builds the brush.
 */
using System;
using System.Drawing;

/// <summary>
/// Defines the adapter for the .NET <see cref="Brush"/> class on a synthetic brush.
/// </summary>
internal static class BrushFactory
{
    /// <summary>
    /// The clip flag only matters for texture brushes. Each cast assumes the object's class matches
    /// the type it reports, so a mismatch fails with an InvalidCastException rather than reaching
    /// the default case.
    /// </summary>
    public static Brush CreateBrush(BrushBase3 a, bool clip)
    {
        switch (a.GetBrushType())
        {
            case BrushType.Solid:
                return CreateSolidBrush((ContextBinding)a);
            case BrushType.Hatch:
                return CreateHatchBrush((HatchBrush3)a);
            case BrushType.Texture:
                return CreateTextureBrush((ImageAsset)a, clip);
            case BrushType.LinearGradient:
                return CreateLinearBrush((BoundsProvider)a);
            case BrushType.PathGradient:
                return CreateMeshBrush((LinearGradient2)a);

            default:
                // Any brush type outside the five handled kinds ends here, so adding a kind needs
                // both a case and a builder.
                throw new InvalidOperationException(StringTable5.Lookup(-844911994));
        }
    }

    /// <summary>
    /// Builds a path gradient whose outline is the point list that a BoundsCalculator3 gathers
    /// while visiting the brush's shape. The center point, the transform, the wrap mode and any
    /// color stops are then applied in turn.
    /// </summary>
    private static Brush CreateMeshBrush(LinearGradient2 a)
    {
        BoundsCalculator3 calculator = new BoundsCalculator3();
        a.GetShape().Accept((ElementVisitor)calculator);
        System.Drawing.Drawing2D.PathGradientBrush brush = new System.Drawing.Drawing2D.PathGradientBrush(calculator.GetPoints());

        brush.CenterPoint = a.GetCenterPoint();
        // MultiplyTransform combines the brush's matrix with the brush's current transform instead
        // of replacing it.
        brush.MultiplyTransform(MatrixConverter.ToMatrix(a.GetMatrix()));
        brush.WrapMode = a.GetWrapMode();

        if (a.GetColorStops() != null)
            brush.InterpolationColors = ColorInterp(a, true);

        return brush;
    }

    /// <summary>
    /// Builds the gradient from the two end points when both are set, and from the rectangle and
    /// angle otherwise.
    /// </summary>
    private static Brush CreateLinearBrush(BoundsProvider a)
    {
        System.Drawing.Drawing2D.LinearGradientBrush brush = null;

        PointF first = a.GetStartPoint();
        // PointF.IsEmpty is true only when both X and Y are 0. A start point at the origin, such
        // as (0,0) to (100,0), therefore falls back to the rectangle form, and so does an end
        // point at the origin.
        if (!first.IsEmpty)
        {
            PointF second = a.GetEndPoint();
            if (!second.IsEmpty)
            {
                brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                    a.GetStartPoint(),
                    a.GetEndPoint(),
                    a.GetStartColor().ToColor(),
                    a.GetEndColor().ToColor());
            }
        }
        if (brush == null)
        {
            brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                a.GetRectangle(),
                a.GetStartColor().ToColor(),
                a.GetEndColor().ToColor(),
                (float)a.GetAngle(),
                a.IsAngleScalable());
        }

        brush.MultiplyTransform(MatrixConverter.ToMatrix(a.GetMatrix()));

        // LinearGradientBrush rejects WrapMode.Clamp, so a Clamp request leaves the brush on its
        // default wrap mode.
        if (a.GetWrapMode() != System.Drawing.Drawing2D.WrapMode.Clamp)
            brush.WrapMode = a.GetWrapMode();

        if (a.GetBlendFactors() != null)
        {
            // Blend factors are assigned before interpolation colors. When both are present, the
            // color stops are set last.
            brush.Blend = BlendBrush(a);
        }

        if (a.GetColorStops() != null)
            brush.InterpolationColors = ColorInterp(a, false);

        return brush;
    }

    /// <summary>
    /// Copies each stop's color and size into parallel arrays of equal length. The ispatrn argument
    /// is not read here. Example: sizes 0.2, 0.5 and 0.9 stay raw and end up as 0, 0.5 and 1. Sizes
    /// -1, 0.5 and 3 fail the range check and are normalized to 0, 0.375 and 1.
    /// </summary>
    private static System.Drawing.Drawing2D.ColorBlend ColorInterp(FillResult a, bool ispatrn)
    {
        System.Drawing.Color[] colours = new System.Drawing.Color[a.GetColorStops().Length];
        float[] position = new float[a.GetColorStops().Length];

        int i;
        for (i = 0; i < a.GetColorStops().Length; i ++)
        {
            colours[i] = a.GetColorStops()[i].GetStyle().ToColor();
            position[i] = a.GetColorStops()[i].GetSize();
        }

        // Raw sizes are kept when all of them lie within 0 to 1, apart from the ends, which are set
        // to 0 and 1. A single out-of-range size switches every position to the Normalize result.
        bool normalize = Validate(a.GetColorStops());
        if (normalize)
            position = Normalize(a.GetColorStops());
        // The guard skips the end pinning when there are no stops, where index 0 would be out of
        // range.
        if (position.Length > 0)
        {
            position[0] = 0f;
            position[position.Length - 1] = 1f;
        }

        System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend();
        colorBlend.Colors = colours;
        colorBlend.Positions = position;

        return colorBlend;
    }

    /// <summary>
    /// Returns true as soon as any stop's size falls outside 0 to 1, and false for an empty array.
    /// A true result is the signal to normalize.
    /// </summary>
    private static bool Validate(FontSpec[] breaks)
    {
        bool res = false;
        foreach (var item in breaks)
        {
            if (item.GetSize() < 0f || item.GetSize() > 1f)
                res = true;

            if (res == true)
                return res;

        }

        return res;

    }

    /// <summary>
    /// Reads a[0] without a length check, so it needs at least one stop. ColorInterp only calls it
    /// after Validate has found an out-of-range stop, so that holds. When every size is equal the
    /// range is 0, and all positions but the last become 0.
    /// </summary>
    private static float[] Normalize(FontSpec[] a)
    {
        float[] position;
        position = new float[a.Length];

        float min = a[0].GetSize();
        float max = min;
        foreach (var item in a)
        {
            min = Math.Min(min, item.GetSize());
            max = Math.Max(max, item.GetSize());
        }
        float range = max - min;

        for (int i = 0; i < a.Length; i++)
        {

            // Each size is mapped from the smallest-to-largest size range onto 0 to 1, and the last
            // position is forced to 1. Sizes 0, 2 and 5 give 0, 0.4 and 1.
            position[i] = range > 0f ? (a[i].GetSize() - min) / range : 0f;
            if (i == a.Length - 1)
                position[i] = 1;
        }

        return position;

    }

    /// <summary>
    /// Copies the factor and position arrays straight into a Blend with no checks. GDI+ expects the
    /// two arrays to have the same length.
    /// </summary>
    private static System.Drawing.Drawing2D.Blend BlendBrush(FillResult a)
    {
        System.Drawing.Drawing2D.Blend blend = new System.Drawing.Drawing2D.Blend();
        blend.Factors = a.GetBlendFactors();
        blend.Positions = a.GetBlendPositions();

        return blend;
    }

    /// <summary>
    /// The attributes are disposed right after the TextureBrush constructor that takes them. After
    /// that the brush's transform and wrap mode are set from the synthetic brush.
    /// </summary>
    private static Brush CreateTextureBrush(ImageAsset shader, bool clip)
    {
        System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();

        SetRemapTable(shader, imageAttributes);
        if (clip)
            SetTransparency(shader, imageAttributes);

        System.Drawing.Image image = shader.GetImage();
        System.Drawing.RectangleF srcRect = GetSourceRectangle(shader, image);

        System.Drawing.TextureBrush brush = new System.Drawing.TextureBrush(
            image,
            srcRect,
            imageAttributes);
        imageAttributes.Dispose();
        brush.Transform = MatrixConverter.ToMatrix(shader.GetMatrix());
        brush.WrapMode = shader.GetWrapMode();

        return brush;
    }

    /// <summary>
    /// The remap table is read as pairs of old color and new color. Integer division drops an
    /// unpaired last entry, so a table of 5 colors gives 2 mappings.
    /// </summary>
    private static void SetRemapTable(ImageAsset shader, System.Drawing.Imaging.ImageAttributes imageAttributes)
    {
        if (shader.GetRemapTable() == null)
            return;
        System.Drawing.Imaging.ColorMap[] remap = new System.Drawing.Imaging.ColorMap[shader.GetRemapTable().Length / 2];
        for (int i = 0; i < remap.Length; i ++)
        {
            System.Drawing.Imaging.ColorMap map = new System.Drawing.Imaging.ColorMap();
            map.OldColor = shader.GetRemapTable()[i * 2].ToColor();
            map.NewColor = shader.GetRemapTable()[i * 2 + 1].ToColor();
            remap[i] = map;
        }

        imageAttributes.SetRemapTable(remap);
    }

    /// <summary>
    /// float.MinValue marks "no transparency" and leaves the attributes unchanged. Otherwise a
    /// default identity ColorMatrix gets the value at [3,3], which scales alpha, so 0.5 halves each
    /// pixel's opacity in bitmaps.
    /// </summary>
    private static void SetTransparency(ImageAsset shader, System.Drawing.Imaging.ImageAttributes imageAttributes)
    {
        if (shader.GetTransparency() == float.MinValue)
            return;

        System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
        matrix[3, 3] = shader.GetTransparency();
        imageAttributes.SetColorMatrix(
            matrix,
            System.Drawing.Imaging.ColorMatrixFlag.Default,
            System.Drawing.Imaging.ColorAdjustType.Bitmap);
    }

    /// <summary>
    /// An empty source rectangle means the whole image, from (0,0) to its width and height.
    /// </summary>
    private static System.Drawing.RectangleF GetSourceRectangle(ImageAsset shader, System.Drawing.Image image)
    {
        if (shader.GetSourceRect() != System.Drawing.RectangleF.Empty)
            return shader.GetSourceRect();

        return new System.Drawing.RectangleF(0, 0, image.Width, image.Height);
    }

    private static Brush CreateHatchBrush(HatchBrush3 shader)
    {
        return new System.Drawing.Drawing2D.HatchBrush(
            shader.GetHatchStyle(),
            shader.GetForegroundColor().ToColor(),
            shader.GetBackgroundColor().ToColor());
    }

    private static Brush CreateSolidBrush(ContextBinding shader)
    {
        return new System.Drawing.SolidBrush(shader.GetSource().ToColor());
    }
}
