using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

/// <summary>
/// Represents a radial gradient in PDF "Shading Pattern" format
/// </summary>
internal sealed class RadialBrushPainter : BrushSourceBase
{
    /// <summary>
    /// Holds six values read in this order: x0, y0, inner radius, x1, y1, outer radius.
    /// </summary>
    private float[] m_coordinates;
    private float[] m_mesh;
    private GradientSource m_access;
    private bool[] m_extend;

    #region Constructor
    /// <summary>
    /// Initializes a new instance of the Radial.
    /// </summary>
    /// <param name="coordinates">
    /// The six element radial parameter array.
    /// </param>
    /// <param name="access">
    /// The gradient source.
    /// </param>
    /// <param name="mesh">
    /// The mesh array.
    /// </param>
    /// <param name="extend">
    /// The extend parameter array.
    /// </param>
    internal RadialBrushPainter(float[] coordinates, GradientSource access, float[] mesh, bool[] extend)
    {
        this.m_coordinates = coordinates;
        m_access = access;

        this.m_mesh = mesh;
        m_extend = extend;
    }
    #endregion

    #region Public Methods

    /* Computes color bands for lightscape and returns a texture brush */
    // The function performs two subtasks:
    // 1) Computes the entire number of the bands to be drawn in the gradient
    // 2) Fills all bands with appropriate colours

    public override TextureBrush CreateBrush(RectangleF r, bool reconversion_rgb_to_cmyk, EvalStack ice, float value)
    {
        // This overload forwards its EvalStack as the tint and passes 0 for the float; its own
        // float argument is not used.
        return CreateBrush(r, reconversion_rgb_to_cmyk, 0.0f,
            ice);
    }

    // Other Signatures

    public override TextureBrush CreateBrush(RectangleF r, bool reconversion_rgb_to_cmyk, float ice, EvalStack tint)
    {
        // The flag is set to true here whatever the caller passed; only the format check below can
        // clear it, which makes FillBand swap red and blue.
        reconversion_rgb_to_cmyk = true;
        float s, resolution, resultd, distance;

        float[] mesh;
        Graphics graphics = null;
        float mult;
        int i;

        float[] unified;

        float resultss;

        Bitmap bmp2 = null;
        GraphicsPath inner_circle2;
        GraphicsPath path;
        GraphicsPath pathd;

        //-- Init parameters for color/alpha
        float x0 = m_coordinates[0];
        float y0 = m_coordinates[1];
        distance = m_coordinates[2];
        float x1 = m_coordinates[3];
        float y1 = m_coordinates[4];
        resultd = m_coordinates[5];

        // Do not draw if distance and display_distance are <= 0
        //
        if (distance <= 0f && resultd <= 0f)
            return null;

        Initialize();

        m_access.__nae8839917031a7697ab32025(BlockSize);

        //-- Get func info for separation component/alpha
        unified = m_access.__n749957741497379133e65544();
        mesh = m_access.__n8a881ec487e94db30cb6e780();

        // Each stop in unified owns an equal block of mesh values, so the mesh must split evenly;
        // for example, 4 stops and 12 values give 3 components per stop.
        if (mesh.Length % unified.Length != 0)
        {
            throw new Exception(StringTable5.Lookup(-845033756));
        }

        // The filter runs before any band is sampled, so every band reads filtered values.
        mesh = ApplyKernelFilter(mesh, tint);

        s = Math.Max(r.Width, r.Height);
        resolution = 1f;
        // Small targets are upscaled so the bitmap is never under 32 pixels; for example, a 10 by
        // 20 rect gives s = 20, resolution 1.6 and a 32 pixel bitmap, while s = 100 keeps
        // resolution 1 and a 100 pixel bitmap.
        resultss = 32f; // magic: minimal size of bitmap for gradient

        if (s < resultss) // if gradient consists of few pixels
            resolution = resultss / s; // correct resolution to obtain enough number of queues

        int size = (int)Math.Round(s * resolution);

        bmp2 = new Bitmap(size, size, PixelFormat.Format24bppRgb);
        try
        {
            graphics = Graphics.FromImage(bmp2);

            // Under this scale, resolution world units span the whole bitmap, which is why the
            // extend rectangle below is resolution by resolution.
            graphics.Transform = new Matrix(s, 0f, 0f, s, 0f, 0f);
            if (cfse)
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
            }

            // If nonspecial, switch gradient direction
            //
            if (!HasKnownFormat() && cfry.Equals(StringTable5.Lookup(-844685094)))
            {
                reconversion_rgb_to_cmyk = !reconversion_rgb_to_cmyk;
            }

            // Draw the infinite cone extended from the inner circle
            // to the outer circle in case m_extend[1] is true.
            // Do it before drawing the circles to let the gradient
            // smoothly continue out of the outer circle
            if (resultd > 0f && m_extend[1])
            {
                // When extending past the outer circle, the whole bitmap is first filled with the
                // last stop's color, and the rings are then painted over it.
                RectangleF rect = new RectangleF(0f, 0f, resolution, resolution);

                path = new GraphicsPath();
                path.AddRectangle(rect);

                FillBand(graphics, mesh,
                    OutputBlockSize * (unified.Length - 1),
                    path, reconversion_rgb_to_cmyk);
            }

            // Draw the rings between the circles
            for (i = unified.Length - 1; i > -1; i--)
            {
                // Function value
                mult = resolution * unified[i] / 2f;

                // Center point
                float x = resolution * (x1 + resultd / 2f) - mult;
                float y = resolution * (y1 + resultd / 2f) - mult;
                // Circle size
                float width = 2f * mult;
                float height = 2f * mult;

                // Rings go from the last stop to the first, so each later fill covers the earlier
                // one where they overlap; every ring is centred on (x1 + resultd / 2, y1 + resultd
                // / 2) times resolution, with diameter resolution * unified[i].
                var rect = new RectangleF(x, y, width, height);

                pathd = new GraphicsPath();
                pathd.AddEllipse(rect);

                FillBand(graphics, mesh, i * OutputBlockSize,
                    pathd, reconversion_rgb_to_cmyk);
            }

            // Draw inner circle - from i = 0 to m if m_extend[0] is true
            //
            if (distance > 0f && m_extend[0])
            {
                // The inner circle is painted last with the first block's color, so it covers the
                // rings where they overlap.
                float inner_x = resolution * (x0 + resultd / 2f - distance);
                float inner_y = resolution * (y0 + resultd / 2f - distance);
                float inner_width = 2f * resolution * distance;
                float inner_height = 2f * resolution * distance;
                var inner_circle_rect2 = new RectangleF(inner_x, inner_y, inner_width, inner_height);

                inner_circle2 = new GraphicsPath();
                inner_circle2.AddEllipse(inner_circle_rect2);
                inner_circle2.CloseFigure();

                FillBand(graphics, mesh, 0, inner_circle2,
                    reconversion_rgb_to_cmyk);
            }

            // Return a texture brush with the gradient
            //

            TextureBrush brush = new TextureBrush(bmp2, System.Drawing.Drawing2D.WrapMode.Tile);

            // This undoes the upscale and flips the y axis, anchored at the rect origin; with
            // resolution 1.6 the scale is 0.625 and -0.625.
            var matrix1D = new Matrix(1f / resolution, 0f, 0f, -1f / resolution,
                r.X, r.Y);
            brush.Transform = matrix1D;

            return brush;
        }
        finally
        {
            // The bitmap is disposed on every path, including after the brush has been built from
            // it.
            if (graphics != null)
                graphics.Dispose();
            bmp2.Dispose();
        }
    }

    #endregion

    #region Private Methods

    private void FillBand(Graphics a, float[] b, int position, GraphicsPath path, bool reconversion_rgb_to_cmyk)
    {
        // Clearing first leaves any buffer slots past one block at zero, so they do not hold a
        // previous band's values.
        Array.Clear(OutputBuffer, 0, OutputBuffer.Length);
        Array.Copy(b, position, OutputBuffer, 0, OutputBlockSize);

        float[] colorComp = ColorConvert.ConvertToRgb(OutputBuffer, ResolvedFormat);

        // Components are expected in 0 to 1, where 1 maps to 255; anything that scales past 255 or
        // below 0 makes Color.FromArgb throw ArgumentException.
        var brush = new SolidBrush(Color.FromArgb(
            (int)(colorComp[0] * 255.0f),
            (int)(colorComp[1] * 255.0f),
            (int)(colorComp[2] * 255.0f)));

        // When the flag is false, the first and third channels trade places.
        if (!reconversion_rgb_to_cmyk)
        {
            brush.Dispose();
            brush = new SolidBrush(Color.FromArgb(
                (int)(colorComp[2] * 255.0f),
                (int)(colorComp[1] * 255.0f),
                (int)(colorComp[0] * 255.0f)));

        }

        a.FillPath(brush, path);
        brush.Dispose();
        path.Dispose();
    }
    #endregion
}
