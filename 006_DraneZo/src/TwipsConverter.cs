/*
 * Converts pixel-based points, sizes and rectangles to twips by multiplying by 1440 over the DPI
 * of a 1×1 bitmap's graphics, read once when the class loads. At 96 DPI the factor is 15, so 10
 * pixels become 150. It also encodes images as BMP bytes and computes bounding sizes.
 */
using sysdi = System.Drawing;
using System.Drawing;
using System.IO;

internal sealed class TwipsConverter {
    private static Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
    public static readonly float DpiX = measureGraphics.DpiX;
    public static readonly float DpiY = measureGraphics.DpiY;
    public static sysdi::PointF ToTwips(sysdi::PointF a) { var d = new sysdi::PointF(0.0f, 0.0f) { X = 1440 / DpiX * a.X, Y = 1440 / DpiY * a.Y }; return d; }
    public static SizeF ToTwips(SizeF a) { var e = new SizeF(0f, 0f) { Width = 1440 / DpiX * a.Width, Height = 1440 / DpiY * a.Height }; return e; }
    public static RectangleF ToTwips(RectangleF a) { var r = new RectangleF(0f, 0f, 0f, 0f) { X = 1440 / DpiX * a.X, Y = 1440 / DpiY * a.Y, Width = 1440 / DpiX * a.Width, Height = 1440 / DpiY * a.Height }; return r; }
    public static SizeF GetBoundingSize(PointF a, PointF b, PointF c, PointF d) { return GetBoundingSize(new System.Collections.Generic.List<PointF>() { a, b, c, d }); }
    /// <summary>
    /// Takes the largest X and Y, starting from zero, so negative coordinates never lower the
    /// result and no minimum is subtracted.
    /// </summary>
    public static SizeF GetBoundingSize(System.Collections.Generic.List<PointF> a) { var b = new SizeF(0f, 0f); foreach (var c in a) { if (c.X > b.Width) b.Width = c.X; if (c.Y > b.Height) b.Height = c.Y;  } return b; }
    public static byte[] ToBmpBytes(Image a) {
        var ms = new MemoryStream();
        a.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
        byte[] r = ms.ToArray();
        return r;
    }
}
