/*
 * Base for pattern resources. It reports the Pattern category, writes two entries when prepared
 * (one of them taken from the subclass), and writes a Matrix built from the subclass transform and
 * a region matrix captured at construction. Create chooses the concrete brush from the paint type.
 */
using System;

internal abstract class BrushBase : ContentStreamWriter4
{
    protected ResourceManager2 State;

    protected ElementRenderer3 Painter;

    private readonly IPathBuilder4 regionTransform;

    internal override ResourceKind GetCategory()
    {
        return ResourceKind.Pattern;
    }

    internal override void OnPrepare(StreamTableWriter writer)
    {
        writer.WriteNameValue("DisabledAlternateObject", "false");
        writer.WriteNameInteger("PieceInfo", GetPaintValue());
    }

    protected void WriteTransform(StreamTableWriter writer)
    {
        IPathBuilder4 matrix;
        // Without a subclass transform, the matrix is a uniform scale by one pixel converted to
        // points, with no rotation or translation.
        if (GetTransform() == null)
        {
            float num = (float)UnitConverter6.PixelsToPoints(1.0);
            matrix = ((IGraphicsFactory)layoutHost.GetOptions()).SetMatrix(num, 0f, 0f, num, 0f, 0f);
        }
        else
        {
            // Otherwise the region matrix from the constructor is prepended to a clone of the
            // subclass transform.
            matrix = GetTransform().Clone();
            matrix.AppendPath(regionTransform, MatrixOrderKind.Prepend);
        }
        writer.WriteNameMatrix("Matrix", matrix);
    }

    protected abstract int GetPaintValue();

    protected abstract IPathBuilder4 GetTransform();

    internal BrushBase(RenderContext4 context)
        : base(context)
    {
        State = new ResourceManager2(context);
        Painter = new ElementRenderer3(layoutHost, State, this);
        // Computed once, from the environment region at the time the brush is built.
        regionTransform = ((IGraphicsFactory)layoutHost.GetOptions()).MultiplyMatrix(layoutHost.GetEnvironment().GetRegion().Clone());
    }

    internal static BrushBase Create(IPaint paint, RenderContext4 context)
    {
        switch (paint.Type)
        {
        case FillKind.Texture:
            return new ImageBrush(context, (IRasterImage)paint);
        case FillKind.LinearGradient:
            return new GradientPattern(context, (IBoundedElement)paint);
        // Only texture and linear gradient paints have brushes; any other type throws
        // NotSupportedException.
        default:
            throw new NotSupportedException("unknown pattern type");
        }
    }
}
