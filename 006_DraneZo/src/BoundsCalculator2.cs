/*
 * Walks a node tree as a NodeVisitor8 and merges every visited item into one axis-aligned
 * rectangle in root coordinates. Elements and paths push their transform, composed with the ones
 * above, and paths also push half their pen width. AddBounds then inflates, transforms and unions
 * each leaf rectangle or point. Clipped elements measure their content on their own and merge only
 * its overlap with the clip's measured bounds. Each Enter push must be matched by its Leave pop,
 * since the stacks are shared by the whole walk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
internal class BoundsCalculator2 : NodeVisitor8 {
    private BezierBounds bezierBounds;
    private RectangleF bounds;
    /// <summary>
    /// False until the first rectangle is merged, so the starting RectangleF.Empty at the origin is
    /// never unioned in and cannot stretch the result toward (0,0).
    /// </summary>
    private bool hasBounds;
    private readonly Stack<TransformMatrix4> transforms = new Stack<TransformMatrix4>();
    private readonly Stack<float> inflations = new Stack<float>();
    /// <summary>
    /// Holds the enclosing result while a clipped element's content is measured on its own;
    /// LeaveRwd pops it back.
    /// </summary>
    private readonly Stack<RectangleF> savedBounds = new Stack<RectangleF>();
    private readonly Stack<bool> savedHasBounds = new Stack<bool>();
    public BoundsCalculator2() {
    }
    public override void EnterEos(SizedItem item) {
    }
    public override void LeaveEos(SizedItem item) {
    }
    public override void EnterRwd(StyledElement3 element) {
        PushTransform(element);
        if (element.GetClip() != null) {
            savedBounds.Push(bounds);
            savedHasBounds.Push(hasBounds);
            bounds = RectangleF.Empty;
            hasBounds = false;
        }
    }
    public override void LeaveRwd(StyledElement3 element) {
        if (element.GetClip() != null) {
            // MeasureBounds overwrites bounds, so the content result is copied out first and the
            // outer state is restored only after the clip is measured. PopTransform comes last so
            // the clip is measured under the element's own transform.
            RectangleF content = bounds;
            RectangleF clip = MeasureBounds(element.GetClip());
            bounds = savedBounds.Pop();
            hasBounds = savedHasBounds.Pop();
            // Content lying wholly outside the clip adds nothing to the outer bounds.
            if (clip.IntersectsWith(content)) {
                clip.Intersect(content);
                if (!clip.IsEmpty) {
                    if (hasBounds) {
                        bounds = RectangleF.Union(bounds, clip);
                    } else {
                        bounds = clip;
                        hasBounds = true;
                    }
                }
            }
        }
        PopTransform();
    }
    private void PushTransform(IDocumentHolder2 holder) {
        // A holder without its own transform contributes an identity matrix. With Append order the
        // local matrix is applied before the accumulated parent matrix, so the top of the stack
        // maps local points to root coordinates.
        TransformMatrix4 local = holder.GetTree() ?? new TransformMatrix4();
        if (transforms.Count > 0) {
            TransformMatrix4 parent = transforms.Peek();
            TransformMatrix4 combined = local.Clone();
            combined.Multiply(parent, System.Drawing.Drawing2D.MatrixOrder.Append);
            transforms.Push(combined);
            return;
        }
        transforms.Push(local);
    }
    private void PopTransform() {
        transforms.Pop();
    }
    public override void VisitZkg(TextBlock2 block) {
        PushTransform(block);
        AddBounds(block.GetBounds());
        PopTransform();
    }
    public override void EnterAajf(GraphicsPath2 path) {
        PushTransform(path);
        if (path.GetPen() != null) {
            // Half the pen width, because a stroke reaches that far on each side of the outline.
            // Unstroked paths push 0 so that LeaveAajf can pop unconditionally.
            inflations.Push(path.GetPen().GetWidth() / 2f);
            return;
        }
        inflations.Push(0f);
    }
    public override void LeaveAajf(GraphicsPath2 path) {
        inflations.Pop();
        PopTransform();
    }
    public override void EnterDwp(ClosedPath path) {
    }
    public override void LeaveDwp(ClosedPath path) {
    }
    public override void VisitUby(PointPath path) {
        // Points use the transform and inflation already on the stacks, because this node pushes
        // none of its own.
        foreach (System.Drawing.PointF point in path.GetPoints()) {
            AddBounds(point);
        }
    }
    public override void VisitWzo(PathShape3 shape) {
        RectangleF shapeBounds = GetBezierBounds().GetBounds(shape);
        AddBounds(shapeBounds);
    }
    public override void VisitHk(EditableImage image) {
        AddBounds(image.GetBounds());
    }
    public override void VisitPty(LabeledPoint point) {
        AddBounds(point.GetPosition());
    }
    public override void VisitVqw(PositionedLabel label) {
        AddBounds(label.GetLocation());
    }
    public override void VisitMzu(TextBlock block) {
        AddBounds(block.GetBounds());
    }
    public override void VisitWfc(TextLabel label) {
        AddBounds(label.GetBounds());
    }
    public override void VisitXhb(MultiLineLabel label) {
        AddBounds(label.GetBounds());
    }
    public override void VisitVem(VisitorAcceptor2 acceptor) {
        AddBounds(acceptor.GetBounds());
    }
    public override void VisitYt(LabelShape2 shape) {
        AddBounds(shape.GetBounds());
    }
    public override bool ShouldVisitUrh(ElementNode6 node) {
        return true;
    }
    public RectangleF MeasureBounds(Node5 node) {
        // Resets the shared state on every call. LeaveRwd calls this during a walk, which is why
        // it first saves the outer result on its own stacks.
        bounds = RectangleF.Empty;
        hasBounds = false;
        if (node == null) {
            return RectangleF.Empty;
        }
        node.Accept(this);
        return bounds;
    }
    protected virtual RectangleF Normalize(RectangleF rect) {
        // A mirroring transform can leave Right to the left of Left. For Left 10 and Right 4, this
        // returns a rectangle spanning 4 to 10.
        return RectangleF.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom), Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
    }
    private void AddBounds(RectangleF rect) {
        // Inflation comes before the transform, so it is scaled along with the shape. A pen 4 wide
        // turns (0,0,10,10) into (-2,-2,14,14) before mapping.
        if (inflations.Count > 0) {
            float inflation = inflations.Peek();
            rect = RectangleF.Inflate(rect, inflation, inflation);
        }
        if (transforms.Count > 0) {
            TransformMatrix4 transform = transforms.Peek();
            rect = Normalize(transform.TransformBounds(rect));
        }
        if (hasBounds) {
            bounds = RectangleF.Union(bounds, rect);
            return;
        }
        bounds = rect;
        hasBounds = true;
    }
    private void AddBounds(PointF point) {
        // A zero-size rectangle still widens the union to take in the point.
        AddBounds(new RectangleF(point, SizeF.Empty));
    }
    private BezierBounds GetBezierBounds() {
        // Created on first use and reused for later shapes.
        if (bezierBounds == null) {
            bezierBounds = new BezierBounds();
        }
        return bezierBounds;
    }
}
