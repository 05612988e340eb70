/*
 * Represents a 2D affine transform as six doubles in the same order as the elements of a
 * System.Drawing Matrix. It maps a point (x, y) to (x*m11 + y*m21 + dx, x*m12 + y*m22 + dy).
 * Translate, Rotate and Scale never modify the instance: each builds a primitive transform and
 * returns a new composite through Multiply. CreatePageTransform combines the box origin, a page
 * rotation and an edge-dependent quarter turn into one transform, and reports the oriented page
 * size through the context.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

sealed class GeometryFactory2
{
    private double m11;
    private double m12;
    private double m21;
    private double m22;
    private double dx;
    private double dy;

    public GeometryFactory2()
    {
        m11 = 1;
        m12 = 0;
        m21 = 0;
        m22 = 1;
        dx = 0;
        dy = 0;
    }

    public GeometryFactory2(double m11, double m12, double m21, double m22, double dx, double dy)
    {
        this.m11 = m11;
        this.m12 = m12;
        this.m21 = m21;
        this.m22 = m22;
        this.dx = dx;
        this.dy = dy;
    }

    public GeometryFactory2(double offsetX, double offsetY)
    {
        m11 = 1;
        m12 = 0;
        m21 = 0;
        m22 = 1;
        dx = offsetX;
        dy = offsetY;
    }

    protected GeometryFactory2(GeometryFactory2 other)
    {
        m11 = other.m11;
        m12 = other.m12;
        m21 = other.m21;
        m22 = other.m22;
        dx = other.dx;
        dy = other.dy;
    }

    public GeometryFactory2(Matrix matrix)
    {
        float[] elements = new float[6];
        elements = matrix.Elements;
        m11 = elements[0];
        m12 = elements[1];
        m21 = elements[2];
        m22 = elements[3];
        dx = elements[4];
        dy = elements[5];
    }

    /// <summary>
    /// The shared prototypes are only ever copied, so setters on a returned transform cannot change
    /// them. quarterTurn maps (1, 0) to (0, 1).
    /// </summary>
    static GeometryFactory2 defaultTransform = new GeometryFactory2(1, 0, 0, 1, 0, 0);
    static GeometryFactory2 alternateTransform = new GeometryFactory2(1, 0, 0, 1, 0, 0);
    static GeometryFactory2 quarterTurn = new GeometryFactory2(0, 1, -1, 0, 0, 0);

    internal double GetM11()
    {
        return m11;
    }

    internal void SetM11(double value)
    {
        m11 = value;
    }

    internal double GetM12()
    {
        return m12;
    }

    internal void SetM12(double value)
    {
        m12 = value;
    }

    internal double GetM21()
    {
        return m21;
    }

    internal void SetM21(double value)
    {
        m21 = value;
    }

    internal double GetM22()
    {
        return m22;
    }

    internal void SetM22(double value)
    {
        m22 = value;
    }

    internal double GetDx()
    {
        return dx;
    }

    internal void SetDx(double value)
    {
        dx = value;
    }

    internal double GetDy()
    {
        return dy;
    }

    internal void SetDy(double value)
    {
        dy = value;
    }

    public static GeometryFactory2 ForPageRotation(EdgeKind edge, int width, int height)
    {
        // Ids not listed below give null.
        PropertyId id = (PropertyId)edge.GetId();
        switch (id)
        {
            case PropertyId.FO_TABLE_ROW: return new GeometryFactory2(defaultTransform);
            case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT: return new GeometryFactory2(alternateTransform);
            case PropertyId.PR_LEFT:
            case PropertyId.PR_RETRIEVE_BOUNDARY:
                GeometryFactory2 result = new GeometryFactory2(quarterTurn);
                // With height 200 this maps (x, y) to (200 - y, x), so (0, 0) lands at (200, 0).
                result.dx = height;
                return result;
        }

        return null;
    }

    /// <summary>
    /// The result applies other first and this second, so result(p) equals this(other(p)). For
    /// example, a translation by (5, 0) multiplied by a scale of 2 gives (x, y) -&gt; (2x + 5, 2y).
    /// </summary>
    public GeometryFactory2 Multiply(GeometryFactory2 other)
    {
        return new GeometryFactory2
        (
            other.m11 * m11 + other.m12 * m21,
            other.m11 * m12 + other.m12 * m22,
            other.m21 * m11 + other.m22 * m21,
            other.m21 * m12 + other.m22 * m22,
            other.dx * m11 + other.dy * m21 + dx,
            other.dx * m12 + other.dy * m22 + dy
        );
    }

    public GeometryFactory2 Rotate(double degrees)
    {
        double cos, sin;
        {
            // Quarter and half turns use exact sine and cosine values, so these common page
            // rotations carry no rounding error.
            if (degrees == 90 || degrees == -270)
            {
                cos = 0;
                sin = 1;
            }
            else if (degrees == 270 || degrees == -90)
            {
                cos = 0;
                sin = -1;
            }
            else if (degrees == 180 || degrees == -180)
            {
                cos = -1;
                sin = 0;
            }
            else
            {
                double radians = degrees * Math.PI / 180;
                cos = Math.Cos(radians);
                sin = Math.Sin(radians);
            }
        }

        // For 90 degrees this is (0, -1, 1, 0), which maps (1, 0) to (0, -1). It is applied before
        // the existing transform.
        GeometryFactory2 rotation = new GeometryFactory2(cos, -sin, sin, cos, 0, 0);
        return Multiply(rotation);
    }

    public GeometryFactory2 Translate(double offsetX, double offsetY)
    {
        GeometryFactory2 translation = new GeometryFactory2(1, 0, 0, 1, offsetX, offsetY);
        return Multiply(translation);
    }

    public GeometryFactory2 Scale(double scaleX, double scaleY)
    {
        GeometryFactory2 scaling = new GeometryFactory2(scaleX, 0, 0, scaleY, 0, 0);
        return Multiply(scaling);
    }

    public RectangleF TransformRectangle(RectangleF rect)
    {
        // Only the top-left and bottom-right corners are mapped, and each coordinate is truncated
        // toward zero.
        int left = (int)(rect.X * m11 + rect.Y * m21 + dx);
        int top = (int)(rect.X * m12 + rect.Y * m22 + dy);
        int right = (int)((rect.X + rect.Width) * m11 + (rect.Y + rect.Height) * m21 + dx);
        int bottom = (int)((rect.X + rect.Width) * m12 + (rect.Y + rect.Height) * m22 + dy);
        // The swaps restore a positive size after a rotation flips an axis. With quarterTurn and
        // dx 200, the rectangle (10, 20, 30, 40) maps its corners to (180, 10) and (140, 40), and
        // the result is (140, 10, 40, 30).
        if (left > right) { int swap = right; right = left; left = swap; }
        if (top > bottom) { int swap = bottom; bottom = top; top = swap; }
        return new Rectangle(left, top, right - left, bottom - top);
    }

    public override string ToString()
    {
        return StringTable5.Lookup(-844752421) + m11 + StringTable5.Lookup(-844756260) +
                      m12 + StringTable5.Lookup(-844756260) +
                      m21 + StringTable5.Lookup(-844756260) +
                      m22 + StringTable5.Lookup(-844756260) +
                      dx + StringTable5.Lookup(-844756260) +
                      dy +
        StringTable5.Lookup(-844753667);
    }

    public double[] ToArray()
    {
        double[] values = new double[]
        {
            m11,
            m12,
            m21,
            m22,
            dx,
            dy
        };
        return values;
    }

    /// <summary>
    /// Values are narrowed to float, so any precision beyond single precision is lost.
    /// </summary>
    public Matrix ToGdiMatrix()
    {
        double[] values = ToArray();
        return new Matrix((float)values[0], (float)values[1], (float)values[2], (float)values[3], (float)values[4], (float)values[5]);
    }

    public static GeometryFactory2 CreatePageTransform(int rotation, EdgeKind edge, RectangleF box, BoxContext context)
    {
        int width, height;
        // For 90 or 270 degrees the box sides are swapped, so width and height describe the
        // rotated page.
        if (rotation % 180 == 0) { width = (int)box.Width; height = (int)box.Height; }
        else { height = (int)box.Width; width = (int)box.Height; }
        GeometryFactory2 transform = new GeometryFactory2(box.X, box.Y);
        // Rotation must be 0 or a multiple of 90 from -270 to 270. Any other value, including 360,
        // reaches the default case and throws.
        if (rotation != 0)
        {
            switch (rotation)
            {
                case 90:
                // Each translation runs after the rotation and before the box offset, and it
                // shifts the rotated content back into positive coordinates. For 90 degrees a
                // point (x, y) becomes (y, width - x) before the box offset is added.
                case -270: { transform = transform.Translate(0, width); break; }
                case 180:
                case -180: { transform = transform.Translate(width, height); break; }
                case 270:
                case -90: { transform = transform.Translate(height, 0); break; }
                default: { throw new Exception(); }
            }

            transform = transform.Rotate(rotation);
        }
        switch ((PropertyId)edge.GetId())
        {
            case PropertyId.PR_LEFT:
            // These two edges take the sizes swapped. The same context values feed
            // ForPageRotation, whose quarter turn offsets by context.Y.
            case PropertyId.PR_RETRIEVE_BOUNDARY: { context.X = height; context.Y = width; break; }
            default: { context.X = width; context.Y = height; break; }
        }

        // In the final transform the edge transform runs first, then the rotation, the translation
        // and the box offset.
        return transform.Multiply(ForPageRotation(edge, context.X, context.Y));
    }
}
