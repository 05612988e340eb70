/*
 * Builds a GDI+ linear gradient brush from two end points, a list of color stops and a transform.
 * AddColorStop resolves each color string through the injected resolver and stores the stop in the
 * shared gradient wrapper. CreateBrush later turns the collected stops into a ColorBlend and
 * applies the current transform.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class LinearGradientFill : IMatrixBrush, IShaderSupport, IPaint, IDisposable, IGradientBuilder
{
    /// <summary>
    /// The coordinates arrive as doubles and are narrowed to float for PointF. A new
    /// TransformMatrix is assigned here, so the transform is never null until a caller replaces it.
    /// </summary>
    internal LinearGradientFill(double startX, double startY, double endX, double endY, GradientBrushWrapper gradient, Func<string, Color> colorResolver)
    {
        this.startPoint = new PointF((float)startX, (float)startY);
        this.endPoint = new PointF((float)endX, (float)endY);
        this.TransformMatrix = new TransformMatrix();
        this.gradient = gradient;
        this.colorResolver = colorResolver;
    }

    public FillKind Type
    {
        get
        {
            return FillKind.LinearGradient;
        }
    }

    public IPathBuilder4 TransformMatrix
    {
        get
        {
            return this.transformMatrix;
        }
        set
        {
            this.transformMatrix = value;
        }
    }

    public bool SupportsShader
    {
        get
        {
            return false;
        }
    }

    public void AddColorStop(double offset, string color)
    {
        // The offset becomes the stop's float position. The stop is appended to the wrapper's own
        // list, so it is shared with anything else holding that wrapper.
        this.gradient.GetColorStops().Add(new Tuple<Color, float>(this.colorResolver(color), (float)offset));
    }

    public void Dispose()
    {
    }

    public Brush CreateBrush()
    {
        // The two Color.Empty end colors are placeholders, because setting InterpolationColors
        // replaces the two-color blend. GDI+ rejects a blend whose positions do not start at 0 and
        // end at 1. Each call returns a new brush, which the caller must dispose.
        LinearGradientBrush linearGradientBrush = new LinearGradientBrush(this.startPoint, this.endPoint, Color.Empty, Color.Empty);
        linearGradientBrush.InterpolationColors = this.gradient.ToColorBlend();
        linearGradientBrush.Transform = DrawingConverter.ToMatrix(this.TransformMatrix);
        return linearGradientBrush;
    }

    private PointF startPoint;

    private PointF endPoint;

    private GradientBrushWrapper gradient;

    private Func<string, Color> colorResolver;

    private IPathBuilder4 transformMatrix;
}
