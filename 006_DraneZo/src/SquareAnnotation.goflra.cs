internal sealed partial class StyledShape : BaseShape
{
    /// <param name="document">document.</param>
    /// <param name="binding">Shading.</param>
    internal StyledShape(PageContext document, ElementBinding2 binding) : this(document, -1) => SetShading(binding);

    /// <param name="document">document.</param>
    internal StyledShape(PageContext document, int pageNumber = -1) : base(document, pageNumber, ShapeMode.None)
    {
        // These are the starting style values: no rotation, a width of 10 and a scale of 1;
        // `CopyStyleFrom` later overwrites all three.
        rotation = 0F;
        width = 10F;
        scale = 1F;
    }

    internal override void Accept(ShapeVisitor visitor)
    {
        // If the visitor reports a wrong state, nothing is detached or visited, so the paints and
        // shading are skipped as well.
        if (!visitor.IsCorrectState(this))
        {
            return;
        }

        // The order is detach first, so the bindings are assigned to the visitor, then the base
        // traversal, and only then the visit of this shape.
        Detach(visitor);
        base.AcceptCore(visitor);

        visitor.Visit(this);
    }

    internal override void Detach(ShapeVisitor visitor)
    {
        // The base part is detached first, then each binding that is not null, in the order
        // stroke, fill, shading.
        base.Detach(visitor);

        strokePaint?.Assign(visitor);

        fillPaint?.Assign(visitor);

        shading?.Assign(visitor);
    }

    internal override void SetEnabled(bool isNew = true)
    {
        // Only the two paints get the `isNew` flag before the base call; shading is left out here,
        // although `Detach` does include it.
        strokePaint?.AssignLoad(isNew);
        fillPaint?.AssignLoad(isNew);

        base.SetEnabled(isNew);
    }

    /// <summary>
    /// Sets the fill paint.
    /// </summary>
    /// <param name="paint"></param>
    public void SetFillPaint(Paint paint)
        => document.storage.AssignProp<Paint>(this, ref fillPaint, StringTable.GetString(619307520), paint);

    /// <summary>
    /// Sets the shading.
    /// </summary>
    /// <param name="binding"></param>
    public void SetShading(ElementBinding2 binding)
        => document.storage.AssignProp<ElementBinding2>(this, ref shading, StringTable.GetString(619542412), binding);

    internal string GetShadingName()
    {
        // Returns null when there is no shading or when its `Transform()` yields null; otherwise
        // `Transform()` is called a second time to read the name.
        return shading != null && shading.Transform() != null ? shading.Transform().GetName() : null;
    }

    /// <summary>
    /// Sets the stroke paint.
    /// </summary>
    /// <param name="paint"></param>
    public void SetStrokePaint(Paint paint)
        => document.storage.AssignProp<Paint>(this, ref strokePaint, StringTable.GetString(619106660), paint);

    /// <summary>
    /// Returns the dash array.
    /// </summary>
    public float[] GetDashArray() => dashArray;

    /// <summary>
    /// Sets the dash array.
    /// </summary>
    public void SetDashArray(float[] val) => dashArray = val;

    public LineCapStyle GetTransform() => transform;

    public void SetTransform(LineCapStyle val) => transform = val;

    public float GetRotation() => rotation;

    public void SetRotation(float val) => rotation = val;

    public ShapePoint GetOffset() => origin;

    public void SetOffset(ShapePoint val) => origin = val;

    public ShapePoint GetOrigin() => offset;

    public void SetOrigin(ShapePoint val) => offset = val;

    public ClipRegion GetClip() => clip;

    public void SetClip(ClipRegion val) => clip = val;

    public float GetWidth() => width;

    public void SetWidth(float val) => width = val;

    public float GetScale() => scale;

    public void SetScale(float val) => scale = val;

    /// <summary>
    /// Creates a deep copy of the instance.
    /// </summary>
    /// <returns>The deep copy of the instance.</returns>
    public StyledShape CloneStyle()
    {
        // A deep clone into the same document, with a null parent element and page -1.
        var styledShape =
            (StyledShape)Clone(true, document, (ReportElementBase)null, -1);
        return styledShape;
    }

    internal override void CopyFrom(AnchorBase entity)
    {
        // This is the shallow copy: the same `Transform()` targets of the source are bound again
        // through the setters, which route through `document.storage.AssignProp`.
        var styledShape = (StyledShape)entity;

        var fill = styledShape.fillPaint == null
            ? null
            : styledShape.fillPaint.Transform();
        SetFillPaint(fill);

        var shadingBinding = styledShape.shading == null
            ? null
            : styledShape.shading.Transform();
        SetShading(shadingBinding);

        var stroke = styledShape.strokePaint == null
            ? null
            : styledShape.strokePaint.Transform();
        SetStrokePaint(stroke);

        // The array reference is shared, so editing an element through either shape changes both.
        dashArray = styledShape.dashArray;

        base.CopyFrom(entity);
    }

    internal override void CopyDeep(AnchorBase entity)
    {
        var styledShape = (StyledShape)entity;

        // Each binding is cloned only when both it and its target exist; otherwise this shape
        // keeps its current value for that binding.
        if (styledShape.fillPaint != null
            && styledShape.fillPaint.Transform() != null)
        {
            // The fill is deep-cloned into this shape's `document`, not the source's; the stroke
            // is handled the same way below.
            SetFillPaint((Paint)styledShape.fillPaint.Transform()
                .Clone(true, document));
        }
        if (styledShape.shading != null
            && styledShape.shading.Transform() != null)
        {
            SetShading(styledShape.shading.Transform().Clone());
        }
        if (styledShape.strokePaint != null
            && styledShape.strokePaint.Transform() != null)
        {
            SetStrokePaint((Paint)styledShape.strokePaint.Transform()
                .Clone(true, document));
        }
        // `Array.Clone` gives an independent float array, so the copy's dashes can change without
        // touching the source.
        if (styledShape.dashArray != null) dashArray = (float[])styledShape.dashArray.Clone();

        base.CopyDeep(entity);
    }

    internal override void CopyStyleFrom(AnchorBase a)
    {
        var styledShape = (StyledShape)a;
        // Plain style values are copied by assignment here, separately from the binding copy done
        // in `CopyFrom`/`CopyDeep`, which is why `Clone` callers run both.
        transform = styledShape.transform;
        rotation = styledShape.rotation;
        origin = styledShape.origin;
        offset = styledShape.offset;
        clip = styledShape.clip;
        width = styledShape.width;
        scale = styledShape.scale;
        base.CopyStyleFrom(a);
    }

    internal override void RetrieveRemoved()
    {
        // The dash array is dropped, then shading, stroke and fill are each forwarded the call
        // when set, and the base runs last.
        dashArray = null;
        shading?.RetrieveRemoved();
        strokePaint?.RetrieveRemoved();
        fillPaint?.RetrieveRemoved();

        base.RetrieveRemoved();
    }
}
