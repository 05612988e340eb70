/*
 * Keeps a length and an offset for a GraphicsPath. The constructor sets both to 0 without reading
 * the path, and no member changes the length, so both length getters return 0 and GetPointAt
 * returns the origin. The offset is only stored and read back.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;

internal sealed class PathMeasure
{
    private float length;
    private float offset;
    public PathMeasure(GraphicsPath path)
    {
        this.length = 0.0f;
        this.offset = 0.0f;
    }
    public float GetLength(float position)
    {
        return this.length;
    }

    public float GetLengthValue()
    {
        return this.length;
    }

    public PointF GetPointAt(float position)
    {
        return default(PointF);
    }

    public void SetOffset(float value)
    {
        this.offset = value;
    }

    public float GetOffset()
    {
        return this.offset;
    }
}
