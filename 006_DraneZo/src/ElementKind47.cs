/*
 * Exposes an SVG marker element's DOM properties, each backed by an attribute wrapper that is
 * built on first read and kept in a field for later reads. SvgBoundsElement is a bounds node for
 * an SVG element that is tied to a host ItemBinding. Its constructor attaches it to the host and
 * registers it there. TraverseBounds walks the child records under a combined transform and unions
 * their non-empty rectangles. When a marker-end target with graphics children exists, each
 * rectangle handed to the caller's callback is first intersected with those children's box. A
 * referenced filter's region then widens the result.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGMarkerElement")]
[Priority(PriorityLevel.High)]
internal sealed class ElementKind47 : SvgElement, ISvgFitElement
{
    /// <summary>
    /// Every wrapper field stays null until its property getter first runs, so an element whose
    /// properties are never read allocates no wrappers.
    /// </summary>
    private SvgAttribute viewBox;
    private AspectRatioAttribute preserveAspectRatio;
    private AnimatedLength2 refX;
    private AnimatedLength2 refY;
    private MarkerUnitsAttribute markerUnits;
    private AnimatedLength2 markerWidth;
    private AnimatedLength2 markerHeight;
    private OrientAttribute orient;
    public ViewBoxAttribute ViewBox
    {
        get
        {
            if (viewBox == null)
            {
                viewBox = new SvgAttribute(this, "viewBox");
            }

            return viewBox.GetValue();
        }
    }
    public AspectRatio PreserveAspectRatio
    {
        get
        {
            if (preserveAspectRatio == null)
            {
                preserveAspectRatio = new AspectRatioAttribute(this);
            }

            return preserveAspectRatio.GetValue();
        }
    }

    [DomName("refX")]
    public LengthValue4 RefX
    {
        get
        {
            if (refX == null)
            {
                refX = new AnimatedLength2(this, "refX");
            }

            return refX.GetValue();
        }
    }
    [DomName("refY")]
    public LengthValue4 RefY
    {
        get
        {
            if (refY == null)
            {
                refY = new AnimatedLength2(this, "refY");
            }

            return refY.GetValue();
        }
    }
    [DomName("markerUnits")]
    public AdjustValue MarkerUnits
    {
        get
        {
            if (markerUnits == null)
            {
                markerUnits = new MarkerUnitsAttribute(this);
            }

            return markerUnits.GetValue();
        }
    }
    [DomName("markerWidth")]
    public LengthValue4 MarkerWidth
    {
        get
        {
            if (markerWidth == null)
            {
                // The markerWidth and markerHeight wrappers get "3" as an extra constructor
                // argument, which refX and refY do not receive.
                markerWidth = new AnimatedLength2(this, "markerWidth", "3");
            }

            return markerWidth.GetValue();
        }
    }

    [DomName("markerHeight")]
    public LengthValue4 MarkerHeight
    {
        get
        {
            if (markerHeight == null)
            {
                markerHeight = new AnimatedLength2(this, "markerHeight", "3");
            }

            return markerHeight.GetValue();
        }
    }

    [DomName("orientType")]
    public AdjustValue OrientType
    {
        get
        {
            // OrientType and OrientAngle share this one OrientAttribute, whose GetValue yields a
            // pair: Item1 feeds OrientType and Item2 feeds OrientAngle. Whichever getter runs
            // first creates it.
            if (orient == null)
            {
                orient = new OrientAttribute(this);
            }

            return orient.GetValue().Item1;
        }
    }

    [DomName("orientAngle")]
    public AngleValue OrientAngle
    {
        get
        {
            if (orient == null)
            {
                orient = new OrientAttribute(this);
            }

            return orient.GetValue().Item2;
        }
    }

    [DomName("setOrientToAuto")]
    public void SetOrientToAuto()
    {
        // Writes 1 into the base value of the type half of the shared orient pair. The angle half
        // is left as it is.
        OrientType.BaseVal = 1;
    }

    [DomName("setOrientToAngle")]
    public void SetOrientToAngle(Angle a)
    {
        // Changes only the angle half of the shared orient pair and leaves the type half
        // unchanged.
        OrientAngle.BaseVal = a;
    }
}

internal class SvgBoundsElement : BoundsNodeBase
{
    /// <summary>
    /// Host binding for this node, also used for style lookups, the box offset and the border
    /// passed to rectangle transforms.
    /// </summary>
    public readonly ItemBinding hostElement;

    public SvgBoundsElement(SvgElement a, IRenderContext3 b) : base(a)
    {
        // The cast requires the render context to be an ItemBinding. Any other IRenderContext3
        // makes the constructor throw InvalidCastException.
        hostElement = (ItemBinding) b;
        hostElement.AttachBounds(this);
        hostElement.RegisterBounds(this);
    }

    internal SvgElement GetElement()
    {
        return (SvgElement) GetNode();
    }

    internal override AffineMatrix2 GetViewportTransform()
    {
        AffineMatrix2 matrix = base.GetViewportTransform();
        // Only ElementKind70 elements are shifted by the host box's X and Y, converted to pixels.
        // All other elements keep the base transform.
        if (GetElement() is ElementKind70)
        {
            matrix = matrix.Translate((float) hostElement.GetBox().GetX().ToValue(Unit.Pixel),
                (float) hostElement.GetBox().GetY().ToValue(Unit.Pixel));
        }

        return matrix;
    }

    /// <summary>
    /// Unlike GetBounds, this leaves out the node's own bounds and returns only the base result.
    /// </summary>
    public RectangleF GetBBox()
    {
        return base.GetBounds();
    }

    public override RectangleF GetBounds()
    {
        return RectangleF.Union(GetOwnBounds(), base.GetBounds());
    }

    public override RectangleF TraverseBounds(IGraphicsBackend a, AffineMatrix2 b,
        Func<RectangleF, IRecord, RectangleF> c, Func<AffineMatrix2, IRecord, AffineMatrix2> d)
    {
        Func<RectangleF, IRecord, RectangleF> evalFun = c;
        // The caller's d turns this node's viewport transform into ctm. Children are traversed
        // under b multiplied by ctm.
        AffineMatrix2 ctm = d(GetViewportTransform(), this);
        if (evalFun != null)
        {
            ElementKind32 maskTarget = FindMaskTarget();
            // The mask target is looked up only when a callback exists, because it only narrows
            // what the callback sees.
            if (maskTarget != null)
            {
                RectangleF? rectangleF = UnionChildBounds(maskTarget);
                if (rectangleF != null)
                {
                    RectangleF rectangleF2 = IRecord.TransformRect(rectangleF.Value,
                        b.Multiply(ctm), hostElement.GetBorder());
                    // Wraps the callback so that every rectangle it receives, from the children
                    // and from the final return, is first intersected with the target's
                    // transformed box.
                    evalFun = (r, node) => c(RectangleF.Intersect(rectangleF2, r), node);
                }
            }
        }

        RectangleF value = RectangleF.Empty;
        foreach (IRecord item in this)
        {
            // Once the record whose node is this element is reached, ctm becomes the identity
            // matrix. It stays that way for the remaining items and for the filter step, so they
            // use b alone.
            if (GetElement() == item.GetNode())
            {
                ctm = GeometryHelper.CreateMatrix(1f, 0f, 0f, 1f, 0f, 0f);
            }

            RectangleF result =
                item.TraverseBounds(a, b.Multiply(ctm), evalFun, d);
            // A result is skipped only when both its width and height are 0. A 0 by 5 rectangle is
            // still unioned.
            if (result.Width != 0f || result.Height != 0f)
            {
                // The first kept result replaces value instead of being unioned with it. Union
                // with the empty rectangle at 0,0 would stretch the box to the origin.
                value = !value.IsEmpty
                    ? RectangleF.Union(value, result)
                    : result;
            }
        }

        FilterElement filter = FindFilter();
        if (filter != null)
        {
            // The filter region is computed from the children's union, transformed the same way as
            // the children and merged into value.
            Rectangle rectangle = FilterRegionHelper.ComputeRegion(filter, hostElement, value);
            value = RectangleF.Union(value, IRecord.TransformRect(
                new RectangleF(rectangle.Left, rectangle.Top,
                    rectangle.Width, rectangle.Height), b.Multiply(ctm),
                hostElement.GetBorder()));
        }

        // With no callback, the raw union is returned.
        return evalFun?.Invoke(value, this) ?? value;
    }

    internal ElementKind32 FindMaskTarget()
    {
        // Only a computed marker-end of primitive type 22 leads to a lookup. Any other type, or an
        // element that is not ElementKind32, yields null.
        PrimitiveValue primitive = (PrimitiveValue) hostElement.GetCssStyle()
            .GetPropertyValue("marker-end");
        if (primitive.PrimitiveType == 22)
        {
            string value = primitive.GetStringValue();
            // Substring(1) drops the first character of the value, so "#m" is looked up as "m".
            return hostElement.GetStyle()
                .GetElementById(value.Substring(1)) as ElementKind32;
        }

        return null;
    }

    /// <summary>
    /// Returns null when a has no SvgGraphicsElement child. Otherwise the first graphics child's
    /// box seeds the result and each later one is unioned into it.
    /// </summary>
    internal static RectangleF? UnionChildBounds(ElementKind32 a)
    {
        SvgGraphicsElement graphics = default(SvgGraphicsElement);
        AnimatedRect box;
        RectangleF? rectangleF = default;
        rectangleF = null;
        foreach (Element6 child in a.Children)
        {
            // Children that are not SvgGraphicsElement are skipped and do not affect the result.
            if (child is SvgGraphicsElement candidate)
            {
                graphics = candidate;
            }
            else
            {
                continue;
            }

            box = graphics.GetBBox();
            if (!rectangleF.HasValue)
            {
                rectangleF = new RectangleF(box.X, box.Y,
                    box.Width, box.Height);
                continue;
            }

            rectangleF = RectangleF.Union(rectangleF.Value,
                new RectangleF(box.X, box.Y, box.Width, box.Height));
        }

        return rectangleF;
    }

    public override IRecord Clone()
    {
        // The clone shares the element and host, and its constructor attaches and registers it
        // with that host again.
        return new SvgBoundsElement(GetElement(), hostElement);
    }

    public override string ToString()
    {
        var rectangleF = default(RectangleF);
        return GetElement().TagName + " " + ((rectangleF = GetOwnBounds()).ToString());
    }

    /// <summary>
    /// Same lookup as FindMaskTarget, but on "filter", and it accepts only a FilterElement.
    /// </summary>
    private FilterElement FindFilter()
    {
        PrimitiveValue primitive = (PrimitiveValue) hostElement.GetCssStyle().GetPropertyValue("filter");
        if (primitive.PrimitiveType == 22)
        {
            string value = primitive.GetStringValue();
            // When the id names something other than a FilterElement, the result is null and
            // TraverseBounds adds no filter region.
            return hostElement.GetStyle().GetElementById(value.Substring(1)) as FilterElement;
        }

        return null;
    }
}
