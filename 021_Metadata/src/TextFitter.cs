/*
 * Measures a text once, using a 100-point font on a 96 DPI surface. From that measurement it
 * derives the scale that fits the text into a box, along with the box's half sizes.
 */
using System.Drawing;

/// <summary>
/// Computes the scale and centre needed to fit a text into a box.
/// </summary>
internal sealed class TextFitter
{
    private float halfWidth;
    private float halfHeight;
    private float scale;

    internal TextFitter(string text, float width, float height)
    {
        SizeF size = MeasureText(text);
        float widthRatio = width / size.Width;
        float heightRatio = height / size.Height;
        // The smaller ratio is used so the text fits both ways. For example, a 200x50 box and a
        // 400x25 measurement give ratios 0.5 and 2, so the scale is 50. Multiplying by 100 matches
        // the 100-point measuring font.
        scale = 100f * (widthRatio < heightRatio ? widthRatio : heightRatio);
        halfWidth = width / 2f;
        halfHeight = height / 2f;
    }

    internal float GetHalfWidth()
    {
        return halfWidth;
    }

    internal float GetHalfHeight()
    {
        return halfHeight;
    }

    internal float GetScale()
    {
        return scale;
    }

    internal string GetFontName()
    {
        return StringTable.GetTagName(-510361190);
    }

    private static SizeF MeasureText(string text)
    {
        // The 1x1 bitmap only supplies a Graphics with a fixed 96 DPI resolution. GetFontName
        // returns the same font name that is used here.
        using (var bitmap = new Bitmap(1, 1))
        {
            bitmap.SetResolution(96f, 96f);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(StringTable.GetTagName(-510361190), 100f, FontStyle.Regular))
            using (var format = new StringFormat())
            {
                return graphics.MeasureString(text, font, default(PointF), format);
            }
        }
    }
}
