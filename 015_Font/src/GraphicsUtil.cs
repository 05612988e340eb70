using System;
using System.Drawing;
using Aspose.Font;
using Aspose.Font.Exceptions;
using Aspose.Font.Glyphs;
using Aspose.Font.Renderers;
using Aspose.Font.Ttf;

internal static class GraphicsUtil
{
    /// <summary>
    /// Checks the GDI.
    /// </summary>
    public static void VerifyGdiPlus()
    {                                                               // test GDI+ availability
        try
        {
            var bitmap = new Bitmap(1, 1);
            bitmap.Dispose();
        }
        catch (Exception)
        {
            throw new FontException(StringDecoder.GetString(1905192079));
        }
    }

    /// <summary>
    /// Create bitmap image and graphics.
    /// </summary>
    public static Bitmap CreateBitmap(out Graphics graphics, int width, int height, double resolution)
    {
        var result = new Bitmap(width, height);
        result.SetResolution((float)resolution, (float)resolution);

        graphics = CreateGraphics(result);

        return result;
    }

    // clone existing image and extend with white
    public static Bitmap CreateBitmap(out Graphics gr, Bitmap src, int newHeight)
    {
        Bitmap dest = new Bitmap(src.Width, newHeight);
        dest.SetResolution(src.HorizontalResolution, src.VerticalResolution);

        gr = CreateGraphics(dest);

        gr.DrawImage(src, new Point(0, 0));

        return dest;
    }

    /// <summary>
    /// Creates graphics object and fills pixel area with white color and implement SmoothingMode function.
    /// </summary>
    /// <param name="bitmap">The bitmap.</param>
    /// <returns>Implemented SmoothingMode graphics object.</returns>
    public static Graphics CreateGraphics(Bitmap bitmap)
    {
        var gr = Graphics.FromImage(bitmap);
        gr.FillRectangle(System.Drawing.Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
        gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

        return gr;
    }

    /// <summary>
    /// Encoding to PNG
    /// </summary>
    /// <param name="bitmap">The bitmap.</param>
    /// <param name="flush">if set to <c>true</c> [flush].</param>
    /// <returns>Stream with png image.</returns>
    public static System.IO.Stream ToPngStream(Bitmap bitmap, bool flush)
    {
        // With flush false, nothing is encoded and null is returned. The returned stream is
        // rewound to 0 and belongs to the caller.
        if (flush)
        {
            var tmp = new System.IO.MemoryStream();

            bitmap.Save(tmp, System.Drawing.Imaging.ImageFormat.Png);
            tmp.Seek(0, System.IO.SeekOrigin.Begin);

            return tmp;
        }

        return null;
    }

    /// <summary>
    /// Renders the glyph onto the graphics object.
    /// </summary>
    /// <param name="gr">The output graphics.</param>
    /// <param name="f">The font.</param>
    /// <param name="gid">Glyph Id.</param>
    /// <param name="m">Transformation matrix.</param>
    public static void DrawGlyph(Graphics gr, Aspose.Font.Font f, GlyphId gid, TransformationMatrix m)
    {
        using (var path = new System.Drawing.Drawing2D.GraphicsPath())
        {
            new GlyphOutlineRenderer(new GlyphPathPainter(path)).RenderGlyph(f, gid, m);

            gr.FillPath(System.Drawing.Brushes.Black, path);
        }
    }

    /// <summary>
    /// Y is negated because font coordinates grow upward while bitmap rows grow downward; the
    /// offsets place the baseline origin.
    /// </summary>
    public static TransformationMatrix CreateTransform(double scale, double offsetX, double offsetY)
    {
        var data = new[]
            {
                scale, 0.0d,
                0.0d, -scale,
                offsetX, offsetY
            };

        return new TransformationMatrix(data);
    }

    public static bool IsNameValid(TtfFont font, string s)
    {
        ContentMode backchecking;

        string resultstring = FontFeatureResolver.ResolveFeatureForCharset(font, CMapTable.Unicode, s, out backchecking);

        // Every resolution outcome except these four counts as invalid.
        return backchecking == ContentMode.One ||
               backchecking == ContentMode.Multiple ||
               backchecking == ContentMode.FormatError ||
               backchecking == ContentMode.Ambiguous;
    }
}
