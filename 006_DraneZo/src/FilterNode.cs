using System;
using System.Collections.Generic;
using System.Drawing;

internal abstract class FilterNode : IDisposable
{
    private Node4 context;

    /// <summary>Updates the context of the visual object.</summary>
    /// <param name="ctx">The canvas context with the device context.</param>
    /// <param name="ct">The cancellation token.</param>
    public abstract void Draw(IResourceSession ctx, System.Threading.CancellationToken ct);

    /// <summary>Gets the actual bounds of this visual object.</summary>
    /// <returns>Returns a rectangle that represents the actual bounds.</returns>
    public abstract RectangleF GetBounds();

    public abstract FilterNode Clone();

    /// <summary>Creates a new visual object for the given graphical element.</summary>
    protected FilterNode(Node4 graphicalElement) => this.SetContext(graphicalElement);

    public virtual List<GlyphInfo2> GetInputs() => (List<GlyphInfo2>)null;

    /// <summary>Gets the element that is visualized by this visual object.</summary>
    /// <returns>An instance of IGraphicalElement.</returns>
    public virtual Node4 GetContext() => this.context;

    private void SetContext(Node4 graphicalElement) => this.context = graphicalElement;

    internal virtual SvgMatrix GetLocalTransform()
    {
        // Starts from the identity matrix, so an element without transforms yields no change.
        SvgMatrix matrix = GeometryFactory.CreateVector6(1f, 0.0f, 0.0f, 1f, 0.0f, 0.0f);
        // Only SVG graphics elements carry a transform list; any other context keeps the identity.
        SvgGraphicsElement element = (object)this.GetContext() as SvgGraphicsElement;
        if (element != null)
        {
            // Transforms are multiplied in list order, each one onto the product so far.
            foreach (SvgTransform transform in element.Transform.AnimVal)
                matrix = matrix.Multiply(transform.Matrix);
        }
        return matrix;
    }

    /// <summary>
    /// Transforms the given rectangle and returns the integer bounding box of the result.
    /// </summary>
    /// <param name="graphicalElementRect">The rectangle to transform.</param>
    /// <param name="graphicElementTransform">A transform to be applied to the rectangle.</param>
    /// <param name="filterGeometry">The filter geometry used to apply the transform.</param>
    /// <returns>A rectangle, representing the visual area of the element extended with data provided on input</returns>
    protected static RectangleF TransformBounds(
      RectangleF graphicalElementRect,
      SvgMatrix graphicElementTransform,
      IGraphicsFactory filterGeometry)
    {
        IPathBuilder4 pathBuilder = filterGeometry.SetMatrix(graphicElementTransform.ScaleX, graphicElementTransform.SkewY, graphicElementTransform.SkewX, graphicElementTransform.ScaleY, graphicElementTransform.TranslateX, graphicElementTransform.TranslateY);
        RectangleF rectangleF = graphicalElementRect;
        // When the builder reports open, the rectangle comes back untransformed and unrounded.
        if (pathBuilder.IsOpen())
            return rectangleF;
        PointF[] pointFArray = {
      new PointF(rectangleF.Left, rectangleF.Top),
      new PointF(rectangleF.Right, rectangleF.Top),
      new PointF(rectangleF.Right, rectangleF.Bottom),
      new PointF(rectangleF.Left, rectangleF.Bottom)
    };
        // All four corners are transformed, because under rotation or skew any corner can become
        // the extreme one.
        pathBuilder.AddPoints(pointFArray);
        // The left edge is floored and the far edge is ceiled, so the box covers the whole
        // transformed area. For example, X 1.3 to 4.2 gives X 1 and width 4.
        rectangleF.X = (float)(int)Math.Floor((double)Math.Min(Math.Min(pointFArray[0].X, pointFArray[1].X), Math.Min(pointFArray[2].X, pointFArray[3].X)));
        rectangleF.Y = (float)(int)Math.Floor((double)Math.Min(Math.Min(pointFArray[0].Y, pointFArray[1].Y), Math.Min(pointFArray[2].Y, pointFArray[3].Y)));
        rectangleF.Width = (float)(int)Math.Ceiling((double)(Math.Max(Math.Max(pointFArray[0].X, pointFArray[1].X), Math.Max(pointFArray[2].X, pointFArray[3].X)) - rectangleF.X));
        rectangleF.Height = (float)(int)Math.Ceiling((double)(Math.Max(Math.Max(pointFArray[0].Y, pointFArray[1].Y), Math.Max(pointFArray[2].Y, pointFArray[3].Y)) - rectangleF.Y));
        return rectangleF;
    }

    /// <summary>
    /// Gets the bounds of this visual object transformed for the filter region.
    /// </summary>
    /// <returns>An instance of RectangleF.</returns>
    public virtual RectangleF ComputeFilterRegion(
      IGraphicsFactory filterGeometry,
      SvgMatrix graphicElementTransform,
      Func<RectangleF, FilterNode, RectangleF> boundsMutator,
      Func<SvgMatrix, FilterNode, SvgMatrix> visualTransform)
    {
        // The local transform goes through the caller's visualTransform, and the result is applied
        // after the element transform.
        RectangleF rectangleF = FilterNode.TransformBounds(this.GetBounds(), graphicElementTransform.Multiply(visualTransform(this.GetLocalTransform(), this)), filterGeometry);
        // A null mutator leaves the transformed bounds unchanged.
        return boundsMutator == null ? rectangleF : boundsMutator(rectangleF, this);
    }

    /// <summary>
    /// Retrieves the bounds of this visual object.
    /// </summary>
    /// <returns>A rectangle representing the bounds of this visual object.</returns>
    public virtual RectangleF GetLocalBounds() => this.GetBounds();

    public override string ToString()
    {
        RectangleF bounds = this.GetBounds();
        return StringDecoder2.GetString(1580445852) + bounds.ToString();
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Dispose4 is empty here; derived nodes override it to release resources.
        this.Dispose4(true);
        GC.SuppressFinalize((object)this);
    }

    protected virtual void Dispose4(bool disposing)
    {
    }
}
