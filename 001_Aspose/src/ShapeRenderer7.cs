/*
 * Builds and draws an outline for one predefined shape, and declares a set of fixed identifiers.
 * CreateOutlinePaths turns the shape's first adjustment, or a default, into a custom geometry made
 * from constant tables. It then asks that geometry for GDI+ paths fitted to a rectangle. Draw
 * calls it with the shape's size placed at the renderer's offset, strokes each path and then draws
 * the shape's text, all inside a saved graphics state. ReservedNames holds static identifiers
 * built as children of one root identifier.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ShapeRenderer7 : ShapeBase
{
    internal ShapeRenderer7(RenderContext context, float x, float y, ShapeOptions2 options) : base(context, x, y, options)
    {
    }

    /// <summary>
    /// Returns paths for the given bounds. The shape's first frame adjustment is the only input
    /// that varies; everything else in the geometry is constant.
    /// </summary>
    internal static GraphicsPath[] CreateOutlinePaths(ShapeObject shape, RectangleF bounds)
    {
        long adjustValue;
        if (shape.GetFrame() != null)
        {
            if (shape.GetFrame().Adjustments.Count > 0)
            {
                // Only the first adjustment is used. Convert.ToInt64 throws if it cannot be
                // converted.
                adjustValue = Convert.ToInt64(shape.GetFrame().Adjustments[0]);
            }
            else
            {
                // With no adjustments, or no frame at all, the default 50000 is used.
                adjustValue = 50000L;
            }
        }
        else
        {
            adjustValue = 50000L;
        }

        // For a shape taller than it is wide whose inner shape width is below 1, the value is cut
        // by integer division, so 50000 becomes 2.
        if (shape.GetWidth() < shape.GetHeight() && shape.shape.Width < 1)
        {
            adjustValue /= 20000L;
        }

        ShapeGeometry3 geometry = new ShapeGeometry3(new Dimension[] {
            new Dimension(StringTable.GetString(-301429113), adjustValue)},
            new ColorStop[] {
            new ColorStop(StringTable.GetString(-301236449), BorderStyle.MultiplyDivide, -27273042329602L, 27273042316901L, 100000L, false),
            new ColorStop(StringTable.GetString(-301288831), BorderStyle.AddDivide, -27273042329608L, -27273042329612L, 2L, false),
            new ColorStop(StringTable.GetString(-300964306), BorderStyle.AddDivide, -27273042329610L, -27273042329612L, 2L, false),
            new ColorStop(StringTable.GetString(-300964022), BorderStyle.MultiplyDivide, -27273042329603L, 3L, 4L, false),
            new ColorStop(StringTable.GetString(-300964342), BorderStyle.MultiplyDivide, -27273042329603L, 1L, 4L, true)}, (ShapePath3[])null,
            new GradientPoint[] {
            new GradientPoint(false, 27273042316901L, -2147483647L, 2147483647L, long.MaxValue, long.MaxValue, long.MaxValue, -27273042329612L, -27273042329607L)},
            new PathDefinition[] {new PathDefinition(
                new FormulaOperator[] { FormulaOperator.MoveTo, FormulaOperator.CubicBezierTo, FormulaOperator.CubicBezierTo }, new long[] {
                -27273042329608L, -27273042329609L,
                -27273042329613L, -27273042329609L, -27273042329612L, -27273042329616L,
                -27273042329612L, -27273042329607L,
                -27273042329612L, -27273042329615L, -27273042329614L, -27273042329611L,
                -27273042329610L, -27273042329611L}, 0L, 0L, ArcDirection.Normal, true, true)},
            new BoundPair(-27273042329608L, -27273042329609L), new BoundPair(-27273042329610L, -27273042329611L));
        // The geometry is marked custom before any paths are computed from it.
        geometry.SetKind(CustomKind.Custom);
        GraphicsPath[] paths;
        // Paths come out in the coordinates of the given rectangle.
        paths = geometry.GetPaths(bounds.X, bounds.Y, bounds.Width, bounds.Height);
        return paths;
    }

    internal override void Draw()
    {
        // Keeps the shape's own width and height but places it at the renderer's offset.
        RectangleF frame = TargetShape.GetRectangle();
        RectangleF bounds = new RectangleF(OffsetX, OffsetY, frame.Width, frame.Height);
        GraphicsPath[] paths = CreateOutlinePaths(TargetShape, bounds);
        int count = paths.Length;
        // When no paths come back, nothing is drawn, text included.
        if (count > 0)
        {
            // The state is saved so that antialiasing stays local to this shape; it is restored
            // after the text is drawn.
            GraphicsState state = Canvas.Save();
            Canvas.ApplySmoothing(SmoothingMode.AntiAlias, true);
            GraphicsPath boundsPath = new GraphicsPath();
            boundsPath.AddRectangle(bounds);
            // The fill brush is made over the bounds rectangle from one handle, while the pen
            // comes from the other handle.
            ShapeGeometry.CreateFillBrush(TargetShape.GetLeftHandle(), boundsPath);
            LinePen pen = ShapeGeometry.CreatePen(TargetShape.GetRightHandle());
            for (int i = 0; i < count; i++)
            {
                // The pen is created even when the line handle is none; this check skips only the
                // stroking.
                if (!TargetShape.GetRightHandle().IsNone())
                {
                    Canvas.DrawPath(pen, paths[i]);
                }
            }
            // Text is drawn before the state is restored, so it is also antialiased.
            base.DrawText();
            Canvas.RestoreState(state);
            boundsPath.Dispose();
        }
    }
}

/// <summary>
/// RootNamespace must stay above the other fields. Static initializers run in text order and each
/// other field calls CreateChild on it, so if it were moved below them it would still be null at
/// that point and the call would throw.
/// </summary>
internal abstract class ReservedNames
{
    protected ReservedNames()
    {
    }

    public static readonly ObjectIdentifier RootNamespace = new ObjectIdentifier(StringTable.GetString(-301970066));

    /// <summary>
    /// Each child is made from the root, using a name taken from the string table.
    /// </summary>
    public static readonly ObjectIdentifier SubNamespaceA = RootNamespace.CreateChild(StringTable.GetString(-301970096));

    public static readonly ObjectIdentifier SubNamespaceB = RootNamespace.CreateChild(StringTable.GetString(-301970099));

    public static readonly ObjectIdentifier SubNamespaceC = RootNamespace.CreateChild(StringTable.GetString(-301972806));

    public static readonly ObjectIdentifier SubNamespaceD = RootNamespace.CreateChild(StringTable.GetString(-301972809));

    public static readonly ObjectIdentifier SubNamespaceE = RootNamespace.CreateChild(StringTable.GetString(-301972820));

    public static readonly ObjectIdentifier SubNamespaceF = RootNamespace.CreateChild(StringTable.GetString(-301972839));

    public static readonly ObjectIdentifier SubNamespaceG = RootNamespace.CreateChild(StringTable.GetString(-301972843));
}
