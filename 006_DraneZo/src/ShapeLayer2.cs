internal sealed partial class ShapeLayer2 : ScaledElement {
    /// <summary>
    /// Delegates to the index constructor with -1, then sets the path through SetPathElement so
    /// that the change is tracked.
    /// </summary>
    internal ShapeLayer2(ResourceRegistry4 registry, PathElement2 path) : this(registry, -1) {
        SetPathElement(path);
    }

    /// <summary>
    /// Starting values are opacity 0, miter limit 10 and line width 1, and the index defaults to
    /// -1.
    /// </summary>
    internal ShapeLayer2(ResourceRegistry4 registry, int index = -1) : base(registry, index, NodeFlags2.None) {
        opacity = 0f;
        miterLimit = 10f;
        lineWidth = 1f;
    }

    internal override void Accept(ContentVisitorBase visitor) {
        // When BeginImage returns false the whole layer is skipped, including its styles and path,
        // and OnImage is not called.
        bool skip = !visitor.BeginImage(this);
        if (skip) {
        } else {
            OnEmit(visitor);
            base.Visit(visitor);
            visitor.OnImage(this);
        }
    }

    internal override void OnEmit(ContentVisitorBase visitor) {
        // The base content is emitted first, then the shadow, stroke and path in that order, each
        // only if it is set.
        base.OnEmit(visitor);
        bool hasShadow = shadowStyle != null;
        if (hasShadow) {
            shadowStyle.Accept(visitor);
        }
        bool hasStroke = strokeStyle != null;
        if (hasStroke) {
            strokeStyle.Accept(visitor);
        }
        bool hasPath = pathElement != null;
        if (hasPath) {
            pathElement.Accept(visitor);
        }
    }

    internal override void ReleaseReferences(bool notify = true) {
        // The notify flag is passed on to the shadow and stroke releases before the base release
        // runs.
        bool hasShadow = shadowStyle != null;
        if (hasShadow) {
            shadowStyle.Release(notify);
        }
        bool hasStroke = strokeStyle != null;
        if (hasStroke) {
            strokeStyle.Release(notify);
        }
        base.ReleaseReferences(notify);
    }

    public void SetStrokeStyle(Fraction value) {
        // All three reference setters go through the context's ChangeTracker with a property name,
        // instead of assigning the field.
        ChangeTracker tracker = context3.contextHelper;
        tracker.SetReference<Fraction>(this, ref strokeStyle, StringDecoder2.GetString(1580238492), value);
    }

    public void SetPathElement(PathElement2 value) {
        ChangeTracker tracker = context3.contextHelper;
        tracker.SetReference<PathElement2>(this, ref pathElement, StringDecoder2.GetString(1580474588), value);
    }

    internal string GetPathName() {
        // Gives null when either the path reference or its target is missing; otherwise it gives
        // the target path's name, which becomes null after ApplyPendingName parses it.
        string name = pathElement == null || pathElement.GetTarget() == null ? null : pathElement.GetTarget().Name();
        return name;
    }

    public void SetShadowStyle(Fraction value) {
        ChangeTracker tracker = context3.contextHelper;
        tracker.SetReference<Fraction>(this, ref shadowStyle, StringDecoder2.GetString(1581224621), value);
    }

    public float[] DashPattern() {
        float[] pattern = dashPattern;
        return pattern;
    }

    /// <summary>
    /// Stores the caller's array itself, not a copy, so later changes the caller makes to it are
    /// seen here.
    /// </summary>
    public void DashPattern(float[] value) {
        dashPattern = value;
    }

    public LineCapStyle2 Transform() {
        LineCapStyle2 value = transform;
        return value;
    }

    public void Transform(LineCapStyle2 value) {
        transform = value;
    }

    public float Opacity() {
        float value = opacity;
        return value;
    }

    public void Opacity(float value) {
        opacity = value;
    }

    public LineEnding2 InnerPaint() {
        LineEnding2 value = outerPaint;
        return value;
    }

    public void InnerPaint(LineEnding2 value) {
        outerPaint = value;
    }

    public LineEnding2 OuterPaint() {
        LineEnding2 value = innerPaint;
        return value;
    }

    public void OuterPaint(LineEnding2 value) {
        innerPaint = value;
    }

    public LineJoinStyle ClipSettings() {
        LineJoinStyle value = clipSettings;
        return value;
    }

    public void ClipSettings(LineJoinStyle value) {
        clipSettings = value;
    }

    public float MiterLimit() {
        float value = miterLimit;
        return value;
    }

    public void MiterLimit(float value) {
        miterLimit = value;
    }

    public float LineWidth() {
        float value = lineWidth;
        return value;
    }

    public void LineWidth(float value) {
        lineWidth = value;
    }

    public ShapeLayer2 CloneShapeLayer() {
        // Instantiate is called with true, the current context, no container and index -1, and its
        // result must be a ShapeLayer2.
        ShapeLayer2 copy = (ShapeLayer2)Instantiate(true, context3, (ItemContainer)null, -1);
        return copy;
    }

    internal override void OnChildAdded(TreeNode4 node) {
        // Points this layer at the same stroke, path and shadow targets as the source, using null
        // where the source has none, and shares the source's dash array instead of copying it.
        ShapeLayer2 source = (ShapeLayer2)node;
        Fraction stroke = source.strokeStyle == null ? null : source.strokeStyle.GetTarget();
        SetStrokeStyle(stroke);
        PathElement2 path = source.pathElement == null ? null : source.pathElement.GetTarget();
        SetPathElement(path);
        Fraction shadow = source.shadowStyle == null ? null : source.shadowStyle.GetTarget();
        SetShadowStyle(shadow);
        dashPattern = source.dashPattern;
        base.OnChildAdded(node);
    }

    internal override void OnChildRemoved(TreeNode4 node) {
        // Each existing target is duplicated: the styles through CreateChild in this layer's
        // context and the path through CloneElement. The dash array is cloned, so later edits to
        // the source don't reach this layer. Where the source has no target, this layer's
        // reference is left unchanged.
        ShapeLayer2 source = (ShapeLayer2)node;
        bool hasStroke = source.strokeStyle != null && source.strokeStyle.GetTarget() != null;
        if (hasStroke) {
            SetStrokeStyle((Fraction)source.strokeStyle.GetTarget().CreateChild(true, context3));
        }
        bool hasPath = source.pathElement != null && source.pathElement.GetTarget() != null;
        if (hasPath) {
            SetPathElement(source.pathElement.GetTarget().CloneElement());
        }
        bool hasShadow = source.shadowStyle != null && source.shadowStyle.GetTarget() != null;
        if (hasShadow) {
            SetShadowStyle((Fraction)source.shadowStyle.GetTarget().CreateChild(true, context3));
        }
        bool hasDash = source.dashPattern != null;
        if (hasDash) {
            dashPattern = (float[])source.dashPattern.Clone();
        }
        base.OnChildRemoved(node);
    }

    internal override void AddChild(TreeNode4 node) {
        // Copies the plain value settings; references and the dash pattern are handled by
        // OnChildAdded or OnChildRemoved.
        ShapeLayer2 source = (ShapeLayer2)node;
        transform = source.transform;
        opacity = source.opacity;
        outerPaint = source.outerPaint;
        innerPaint = source.innerPaint;
        clipSettings = source.clipSettings;
        miterLimit = source.miterLimit;
        lineWidth = source.lineWidth;
        base.AddChild(node);
    }

    internal override void Reset() {
        // Drops the dash pattern and clears the path, shadow and stroke references before the base
        // reset.
        dashPattern = null;
        bool hasPath = pathElement != null;
        if (hasPath) {
            pathElement.Clear();
        }
        bool hasShadow = shadowStyle != null;
        if (hasShadow) {
            shadowStyle.Clear();
        }
        bool hasStroke = strokeStyle != null;
        if (hasStroke) {
            strokeStyle.Clear();
        }
        base.Reset();
    }
}
