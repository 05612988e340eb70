/*
 * Adds a transform to an image asset so that it is drawn into a target rectangle with clamped
 * wrapping. The rectangle comes from the bounds source, passed through a Margins5 transform that
 * is created on first use.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class ClampedTransformPaint : INodeBuilder
{
    private Margins5 transform;

    public INodeBuilder Clone()
    {
        ClampedTransformPaint copy = new ClampedTransformPaint();
        // GetTransform creates the transform if none is set, so the copy always receives the
        // result of Clone on a non-null transform.
        copy.SetTransform(GetTransform().Clone());
        return copy;
    }

    public void Render(ImageAsset asset, BoundsSource bounds, ImageData2 data)
    {
        asset.SetWrapMode(WrapMode.Clamp);
        RectangleF sourceRect = UnitConverter2.ToRectangle(bounds.GetBounds());
        RectangleF targetRect = GetTransform().Apply(sourceRect);
        // The matrix maps the asset's image bounds onto the target rectangle and is appended to
        // the matrix the asset already holds.
        TransformMatrix2 matrix = TransformMatrix2.FromRectangles(asset.GetImageBounds(), targetRect);
        asset.GetMatrix().Multiply(matrix, MatrixOrder.Append);
    }

    public Margins5 GetTransform()
    {
        if (transform == null)
        {
            transform = new Margins5();
        }
        return transform;
    }

    public void SetTransform(Margins5 value)
    {
        transform = value;
    }
}
