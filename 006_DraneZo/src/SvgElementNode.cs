/*
 * Wraps an SvgElement as a filter-tree node whose Viewport is the canvas it was built with, used
 * to work out how far the element's drawing reaches. ComputeFilterRegion walks the child nodes,
 * multiplying each child's transform into the parent matrix, and unions their regions. It then
 * grows the result by any referenced filter element's region and narrows it by any referenced clip
 * path through the clip callback. Clip-path and filter references are read from the Viewport's hit
 * target as Uri properties and resolved against the owner document by id.
 */
using System;
using System.Drawing;

internal class SvgElementNode : ItemCollection16
{
    /// <summary>
    /// The canvas cast to ImageElement4; it is used for surface position, property lookup, the
    /// owner document and the context passed to FilterNode.TransformBounds.
    /// </summary>
    public readonly ImageElement4 Viewport;

    /// <summary>
    /// The cast throws if canvas is not an ImageElement4; the node registers itself as both the
    /// primary and fallback transform on that viewport.
    /// </summary>
    public SvgElementNode(SvgElement element, Canvas canvas)
      : base(element)
    {
        this.Viewport = (ImageElement4) canvas;
        this.Viewport.SetPrimaryTransform(this);
        this.Viewport.SetFallbackTransform(this);
    }

    internal SvgElement GetOwnerElement()
    {
        object obj = base.GetContext();
        return (SvgElement) obj;
    }

    /// <summary>
    /// Only nodes owned by an SVGUseElement are shifted, by the viewport surface's X and Y resolved
    /// with TagKind.Option15; every other owner keeps the base transform unchanged.
    /// </summary>
    internal override SvgMatrix Transform
    {
        get
        {
            SvgMatrix transform = base.Transform;
            if (!(this.GetOwnerElement() is SVGUseElement))
                return transform;
            return transform.Translate((float) this.Viewport.GetSurface().GetX().Resolve(TagKind.Option15), (float) this.Viewport.GetSurface().GetY().Resolve(TagKind.Option15));
        }
    }

    /// <summary>
    /// Returns only the base render bounds, without the union with GetBounds that the override
    /// below adds.
    /// </summary>
    public RectangleF GetVisualBounds()
    {
        return base.GetRenderBounds();
    }

    public override RectangleF GetRenderBounds()
    {
        return RectangleF.Union(this.GetBounds(), base.GetRenderBounds());
    }

    /// <summary>
    /// The clip callback, when given, is wrapped so that every rectangle passed to it is first
    /// intersected with the referenced clip path's bounds; the wrapped callback goes to the
    /// children and is applied once more to this node's final region. With no callback, the clip
    /// path is never looked up.
    /// </summary>
    public override RectangleF ComputeFilterRegion(
      IGraphicsFactory factory,
      SvgMatrix parentMatrix,
      Func<RectangleF, FilterNode, RectangleF> clip,
      Func<SvgMatrix, FilterNode, SvgMatrix> adjustTransform)
    {
        SvgMatrix transform = adjustTransform(this.Transform, (FilterNode) this);
        Func<RectangleF, FilterNode, RectangleF> filter = clip;
        if (filter != null)
        {
            ClipPathElement clipPath = this.ResolveReferencedElement();
            if (clipPath != null)
            {
                RectangleF? clipBounds = UnionChildBounds(clipPath);
                if (clipBounds.HasValue)
                {
                    RectangleF clipRegion = FilterNode.TransformBounds(clipBounds.Value, parentMatrix.Multiply(transform), this.Viewport.GetContext());
                    // clipRegion is captured by the lambda, so it is computed once here and reused
                    // for every call the children make.
                    filter = (bounds, node) => clip(RectangleF.Intersect(clipRegion, bounds), node);
                }
            }
        }
        RectangleF empty = RectangleF.Empty;
        foreach (FilterNode current in this)
        {
            // The child representing this same element has already received this node's transform
            // through parentMatrix, so identity is used here to avoid applying it twice. The reset
            // applies to that child only.
            SvgMatrix childTransform = transform;
            if ((object) this.GetOwnerElement() == (object) current.GetContext())
                childTransform = GeometryFactory.CreateVector6(1f, 0f, 0f, 1f, 0f, 0f);
            RectangleF rectangleF = current.ComputeFilterRegion(factory, parentMatrix.Multiply(childTransform), filter, adjustTransform);
            // Children whose region has both zero width and zero height are skipped; one with only
            // a single zero dimension is still merged.
            if ((double) rectangleF.Width != 0.0 || (double) rectangleF.Height != 0.0)
                empty = !empty.IsEmpty ? RectangleF.Union(empty, rectangleF) : rectangleF;
        }
        SvgFilterElement filterElement = this.FindFilterElement();
        if (filterElement != null)
        {
            // The filter region is computed from the children's union, transformed like this node,
            // and unioned in, so a filter can only grow the result.
            Rectangle rectangle = FilterRegionCalculator.GetFilterRegion(filterElement, this.Viewport, empty);
            empty = RectangleF.Union(empty, FilterNode.TransformBounds(new RectangleF((float) rectangle.Left, (float) rectangle.Top, (float) rectangle.Width, (float) rectangle.Height), parentMatrix.Multiply(transform), this.Viewport.GetContext()));
        }
        return filter != null ? filter(empty, (FilterNode) this) : empty;
    }

    /// <summary>
    /// Returns null unless the property value is a Uri; the first character of its text is dropped
    /// and the rest is looked up as an element id, and a match of another type also gives null
    /// through the as cast.
    /// </summary>
    internal ClipPathElement ResolveReferencedElement()
    {
        CssPrimitiveValue value = (CssPrimitiveValue) this.Viewport.FindHitTarget().GetPropertyValue(StringDecoder2.GetString(1580376289));
        if (value.PrimitiveType != CssPrimitiveType.Uri)
            return (ClipPathElement) null;
        return this.Viewport.GetOwnerDocument().GetElementById(value.GetStringValue()[1..]) as ClipPathElement;
    }

    /// <summary>
    /// Returns null when the clip path has no SvgGraphicsElement children, otherwise the union of
    /// their bounding boxes; starting from the first box keeps the origin out of the union.
    /// </summary>
    internal static RectangleF? UnionChildBounds(ClipPathElement clipPath)
    {
        RectangleF? nullable = new RectangleF?();
        foreach (Element6 child in clipPath.Children)
        {
            if (child is SvgGraphicsElement graphicsElement && graphicsElement != null)
            {
                SvgRectangle box = graphicsElement.GetBBox();
                RectangleF r1 = new RectangleF(box.X, box.Y, box.Width, box.Height);
                if (!nullable.HasValue)
                {
                    nullable = new RectangleF?(r1);
                    continue;
                }
                nullable = new RectangleF?(RectangleF.Union(nullable.Value, r1));
            }
        }
        return nullable;
    }

    /// <summary>
    /// Builds a fresh node from the same owner element and viewport, so the constructor registers
    /// the clone as that viewport's primary and fallback transform.
    /// </summary>
    public override FilterNode Clone()
    {
        return (FilterNode) new SvgElementNode(this.GetOwnerElement(), this.Viewport);
    }

    public override string ToString()
    {
        return this.GetOwnerElement().TagName + StringDecoder2.GetString(1580445852) + this.GetBounds().ToString();
    }

    /// <summary>
    /// Resolved the same way as ResolveReferencedElement but from a different property, returning
    /// only an SvgFilterElement.
    /// </summary>
    private SvgFilterElement FindFilterElement()
    {
        CssPrimitiveValue value = (CssPrimitiveValue) this.Viewport.FindHitTarget().GetPropertyValue(StringDecoder2.GetString(1580726249));
        if (value.PrimitiveType != CssPrimitiveType.Uri)
            return (SvgFilterElement) null;
        return this.Viewport.GetOwnerDocument().GetElementById(value.GetStringValue()[1..]) as SvgFilterElement;
    }
}
