/*
 * Copies a node tree into a new tree while flipping the vertical axis by the page height.
 * nodeStack holds the current parent in the output tree: Enter and ShouldVisit methods attach a
 * copy to the top and push it, Leave methods pop it, and leaf visits attach to the top. EnterEos
 * sets flipMatrix and pageHeight from each page-sized item, so it must run before any path or text
 * below it is copied. Refresh drains a queued pool, runs a separate builder on each item and
 * writes each result into a bounded cache.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed partial class TreeBuilder : NodeVisitor8, ICollectionHolder<SizedItem>, IBufferPool<SizedItem>
{
    private QueuedPool<SizedItem> collection;

    private BoundedCache<SizedItem> entries;

    private readonly Stack<Node5> nodeStack = new Stack<Node5>();

    private ElementNode6 currentRoot;

    private TransformMatrix4 flipMatrix;

    private float pageHeight;

    public QueuedPool<SizedItem> GetCollection()
    {
        return collection;
    }

    public void SetCollection(QueuedPool<SizedItem> A_0)
    {
        collection = A_0;
    }

    public BoundedCache<SizedItem> GetEntries()
    {
        return entries;
    }

    public void SetEntries(BoundedCache<SizedItem> A_0)
    {
        entries = A_0;
    }

    public int Order()
    {
        return int.MaxValue;
    }

    public void OnPageSaved(int A_0)
    {
    }

    public void Refresh()
    {
        // Both SetCollection and SetEntries must be called before Refresh.
        if (collection == null)
        {
            throw new ArgumentException("Target template does not exist. Probably you have a bug in your code.");
        }
        if (entries == null)
        {
            throw new ArgumentException("Target mapping does not exist. Probably you have a bug in your code.");
        }
        try
        {
            TraceLog.WriteEntry("SzPDF", this);
            using TreeBuilder builder = new TreeBuilder();
            {
                KeyValuePair<int, SizedItem> keyValuePair;
                // The loop ends when TakeNext returns key -1 or a null value.
                while ((keyValuePair = collection.TakeNext()).Key != -1 && keyValuePair.Value != null)
                {
                    // Each item is wrapped as the only child of a new root and visited by the
                    // inner builder. The cast expects the first child of the returned root to be
                    // the SizedItem that EnterEos adds. Key 7 is written under AnnotationId(7)
                    // with the label "Template-7".
                    entries.Write(new AnnotationId(keyValuePair.Key), (SizedItem)builder.VisitChildren(new ElementNode6(new Node5[] { keyValuePair.Value }))[0], "Template-" + keyValuePair.Key, this);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure goes to the cache's error handler and stops the loop; the finally block
            // still closes the cache and writes the closing trace entry.
            entries.OnError(ex);
            return;
        }
        finally
        {
            entries.Close();
            TraceLog.WriteEntry("EzPDF", this);
        }
    }

    public ElementNode6 VisitChildren(ElementNode6 A_0)
    {
        // A fresh empty root is pushed so that top-level children attach to it, and that root is
        // what the method returns.
        currentRoot = new ElementNode6(Array.Empty<Node5>());
        nodeStack.Push(currentRoot);
        for (int i = 0; i < A_0.GetChildCount(); i++)
        {
            A_0[i].AcceptVisitor(this);
        }
        return currentRoot;
    }

    public override void EnterEos(SizedItem A_0)
    {
        SizedItem sizedItem = new SizedItem(A_0.GetWidth(), A_0.GetHeight());
        sizedItem.SetName(A_0.GetName());
        // The page copy goes directly under currentRoot rather than under the top of the stack,
        // and it then becomes the parent of everything inside the page.
        currentRoot.AddChild(sizedItem);
        nodeStack.Push(sizedItem);
        // With height h, the matrix maps y to h - y. For example, h = 800 turns y = 100 into 700.
        flipMatrix = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, A_0.GetHeight());
        pageHeight = A_0.GetHeight();
    }

    public override void LeaveEos(SizedItem A_0)
    {
        nodeStack.Pop();
    }

    public override void EnterRwd(StyledElement3 A_0)
    {
        StyledElement3 styledElement = CopyStyledElement(A_0);
        ((CompositeNode4)nodeStack.Peek()).AddChild(styledElement);
        nodeStack.Push(styledElement);
        // When the only child is an EditableImage, that image is attached to the copy right away
        // and the copy is then updated for it.
        if (A_0.GetChildCount() == 1 && A_0[0] is EditableImage image)
        {
            AddToCurrent(image);
            UpdateImageElement(styledElement);
        }
    }

    public override void LeaveRwd(StyledElement3 A_0)
    {
        nodeStack.Pop();
    }

    public override void VisitZkg(TextBlock2 A_0)
    {
        TextBlock2 textBlock = new TextBlock2(A_0.GetFont(), A_0.GetStyleSource(), A_0.GetTextRun(), A_0.GetLeading(), A_0.GetLocation(), A_0.GetText(), A_0.GetSize(), A_0.GetTolerance());
        textBlock.SetBorder(A_0.GetBorder());
        textBlock.SetPadding(A_0.GetPadding());
        textBlock.SetResource(A_0.GetResource());
        textBlock.SetAnnotation(A_0.GetTree());
        textBlock.SetTag(A_0.GetTag());
        textBlock.SetStyleSource(A_0.GetStyleSource());
        textBlock.SetFrame(A_0.GetNode());
        textBlock.SetName(A_0.GetName());
        // The copy is flipped before it is attached; its own location is folded into its matrix.
        FlipTextBlock(textBlock);
        AddToCurrent(textBlock);
    }

    public override void EnterAajf(GraphicsPath2 A_0)
    {
        GraphicsPath2 graphicsPath = CopyGraphicsPath(A_0);
        AddToCurrent(graphicsPath);
        nodeStack.Push(graphicsPath);
    }

    public override void LeaveAajf(GraphicsPath2 A_0)
    {
        nodeStack.Pop();
    }

    public override void EnterDwp(ClosedPath A_0)
    {
        ClosedPath closedPath = CopyClosedPath(A_0);
        AddToCurrent(closedPath);
        nodeStack.Push(closedPath);
    }

    public override void LeaveDwp(ClosedPath A_0)
    {
        nodeStack.Pop();
    }

    public override void VisitUby(PointPath A_0)
    {
        // Leaf nodes like this one are attached as the same instance, not copied, unlike paths and
        // text blocks.
        AddToCurrent(A_0);
    }

    public override void VisitWzo(PathShape3 A_0)
    {
        AddToCurrent(A_0);
    }

    public override void VisitPty(LabeledPoint A_0)
    {
        AddToCurrent(A_0);
    }

    public override void VisitVqw(PositionedLabel A_0)
    {
        AddToCurrent(A_0);
    }

    public override void VisitMzu(TextBlock A_0)
    {
        AddToCurrent(A_0);
    }

    public override void VisitXhb(MultiLineLabel A_0)
    {
        AddToCurrent(A_0);
    }

    public override void VisitWfc(TextLabel A_0)
    {
        AddToCurrent(A_0);
    }

    public override bool ShouldVisitUrh(ElementNode6 A_0)
    {
        // The clone becomes the parent of the group's children until LeaveUrh pops it.
        ElementNode6 elementNode = A_0.Clone();
        ((CompositeNode4)nodeStack.Peek()).AddChild(elementNode);
        nodeStack.Push(elementNode);
        return true;
    }

    public override void LeaveUrh(ElementNode6 A_0)
    {
        nodeStack.Pop();
    }

    private GraphicsPath2 CopyGraphicsPath(GraphicsPath2 A_0)
    {
        GraphicsPath2 graphicsPath = new GraphicsPath2(A_0.GetPathData());
        graphicsPath.SetFillRule(A_0.GetFillRule());
        graphicsPath.SetStrokePaint(A_0.GetStrokePaint());
        graphicsPath.SetNode(A_0.GetNode());
        // The path keeps its data, fill rule, stroke, node and clip, but its matrix becomes its
        // own transform followed by the page flip.
        graphicsPath.SetMatrix(ToFlippedMatrix(A_0.GetTree()));
        graphicsPath.SetClipPath(A_0.GetClipPath());
        return graphicsPath;
    }

    private TransformMatrix4 ToFlippedMatrix(TransformMatrix4 A_0)
    {
        // Starts from identity, appends the source matrix if there is one, then appends the flip.
        // A source of (1,0,0,-1,0,800) on an 800-high page combines to identity, so null is
        // returned.
        TransformMatrix4 matrix = new TransformMatrix4();
        if (A_0 != null)
        {
            matrix.Multiply(A_0, MatrixOrder.Append);
        }
        matrix.Multiply(flipMatrix, MatrixOrder.Append);
        if (IsIdentity(matrix))
        {
            return null;
        }
        return matrix;
    }

    private void FlipTextBlock(TextBlock2 A_0)
    {
        TransformMatrix4 matrix = A_0.GetTree();
        if (matrix == null)
        {
            matrix = new TransformMatrix4();
        }
        PointF location = A_0.GetLocation();
        float m11 = matrix.GetM11();
        float m12 = matrix.GetM12();
        float m21 = 0f - matrix.GetM21();
        float m22 = 0f - matrix.GetM22();
        // The block's location is mapped through its original matrix to become the new offset, and
        // the y axis is negated. With no matrix, location (10,20) and a page height of 800, this
        // gives (1,0,0,-1,10,20); after the flip it becomes (1,0,0,1,10,780).
        float offsetX = matrix.GetM11() * location.X + matrix.GetM21() * location.Y + matrix.GetDx();
        float offsetY = matrix.GetM12() * location.X + matrix.GetM22() * location.Y + matrix.GetDy();
        A_0.SetAnnotation(new TransformMatrix4(m11, m12, m21, m22, offsetX, offsetY));
        // Appends the page flip to the matrix just stored; when the result is close to identity it
        // is cleared to null.
        A_0.GetTree().Multiply(new TransformMatrix4(1f, 0f, 0f, -1f, 0f, pageHeight), MatrixOrder.Append);
        A_0.SetAnnotation(IsIdentity(A_0.GetTree()) ? null : A_0.GetTree());
        // The location is reset to the origin because it is now carried by the matrix offset.
        A_0.SetLocation(new PointF(0f, 0f));
    }

    private bool IsIdentity(TransformMatrix4 A_0)
    {
        // Each of the six entries must lie within 0.01 of identity.
        if (Math.Abs(A_0.GetM11() - 1f) <= 0.01f
            && Math.Abs(A_0.GetM22() - 1f) <= 0.01f
            && Math.Abs(A_0.GetM12()) <= 0.01f
            && Math.Abs(A_0.GetM21()) <= 0.01f
            && Math.Abs(A_0.GetDx()) <= 0.01f)
        {
            return Math.Abs(A_0.GetDy()) <= 0.01f;
        }
        return false;
    }

    private void AddToCurrent(Node5 A_0)
    {
        ((CompositeNode4)nodeStack.Peek()).AddChild(A_0);
    }

    private ClosedPath CopyClosedPath(ClosedPath A_0)
    {
        // Only the closed flag is carried over to the new path.
        ClosedPath closedPath = new ClosedPath();
        closedPath.SetClosed(A_0.IsClosed());
        return closedPath;
    }

    public override void Dispose()
    {
        // Clears the stack; Refresh disposes its inner builder through the using statement.
        nodeStack.Clear();
    }
}
