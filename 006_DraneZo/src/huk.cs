/*
 * Four unrelated types share this file. AnchorState is a plain holder for four points and a width.
 * RangeTracker keeps key/value buckets and tracks where the smallest key, the largest key and the
 * lowest value sit, plus a cursor; Advance moves the buckets into a pending list and Drain merges
 * them back. CanvasRecorder receives drawing callbacks and turns them into a tree of
 * StyledElement3 groups; while path mode is on, figures collect in currentPath until a fill,
 * stroke or clip call commits it. AsyncSequence exposes an operation from ContentNode3 as an
 * enumerable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

#nullable disable

/// <summary>
/// Four points and a width behind get/set pairs; no setter checks or changes its value.
/// </summary>
internal sealed class AnchorState
{
    private PointF start;
    private PointF end;
    private PointF control1;
    private PointF control2;
    private float width;

    internal PointF GetStart()
    {
        return start;
    }

    internal void SetStart(PointF value)
    {
        start = value;
    }

    internal PointF GetEnd()
    {
        return end;
    }

    internal void SetEnd(PointF value)
    {
        end = value;
    }

    internal PointF GetControl1()
    {
        return control1;
    }

    internal void SetControl1(PointF value)
    {
        control1 = value;
    }

    internal PointF GetControl2()
    {
        return control2;
    }

    internal void SetControl2(PointF value)
    {
        control2 = value;
    }

    internal float GetWidth()
    {
        return width;
    }

    internal void SetWidth(float value)
    {
        width = value;
    }
}

internal sealed class RangeTracker
{
    /// <summary>
    /// Buckets in list order; Add only appends, so keys need not be sorted. The four index fields
    /// below point into this list.
    /// </summary>
    private List<Bucket> entries;
    /// <summary>
    /// Buckets that Advance moved out, waiting for Drain to merge them back into entries.
    /// </summary>
    private List<Bucket> pending;
    private int minIndex;
    private int minValueIndex;
    private int maxIndex;
    private int cursor;
    /// <summary>
    /// Key that Drain uses to pick the min-value bucket; 0 means none, and then Drain picks by
    /// lowest value instead.
    /// </summary>
    private int anchorKey;

    public RangeTracker()
    {
        entries = new List<Bucket>();
        pending = new List<Bucket>();
        minValueIndex = -1;
    }

    /// <summary>
    /// The first bucket sets every index to 0. Later buckets move an index only on a strict
    /// improvement, so ties keep the earlier bucket. Example: Add(5,2.0), Add(3,1.0), Add(8,4.0)
    /// gives minIndex 1, minValueIndex 1, maxIndex 2 and cursor 1.
    /// </summary>
    public void Add(int key, double value)
    {
        entries.Add(new Bucket(key, value));
        if (entries.Count == 1)
        {
            minIndex = 0;
            minValueIndex = 0;
            maxIndex = 0;
            cursor = 0;
            return;
        }
        if (value < entries[minValueIndex].GetValue())
        {
            minValueIndex = entries.Count - 1;
            cursor = minValueIndex;
        }
        if (key < entries[minIndex].GetKey())
        {
            minIndex = entries.Count - 1;
        }
        if (key > entries[maxIndex].GetKey())
        {
            maxIndex = entries.Count - 1;
        }
    }

    /// <summary>
    /// The anchor key is read before the swap, while entries still holds the old buckets. The index
    /// fields are not reset, so they still hold positions from the old list.
    /// </summary>
    public void Advance(bool keepAnchor)
    {
        if (keepAnchor)
        {
            anchorKey = KeyAtMinValue();
        }
        else
        {
            anchorKey = 0;
        }
        pending = entries;
        entries = new List<Bucket>();
    }

    /// <summary>
    /// num is not reset between buckets, so an in-range key is searched from where the previous
    /// search stopped. MinKey and MaxKey read entries, which must already hold buckets before this
    /// runs.
    /// </summary>
    public void Drain()
    {
        int num = 0;
        while (pending.Count > 0)
        {
            Bucket bucket = pending[0];
            pending.RemoveAt(0);
            // A key below the minimum goes to the front, which moves every bucket one place, so
            // every stored index is shifted by one.
            if (bucket.GetKey() < MinKey())
            {
                entries.Insert(0, bucket);
                minIndex = 0;
                minValueIndex++;
                maxIndex++;
                cursor++;
            }
            else if (bucket.GetKey() <= MaxKey())
            {
                // Example: entry keys [2,4,6] and a pending key of 4. The scan goes from 2 to 4
                // and stops at index 1, and the match replaces that bucket. A pending key of 5
                // stops at the 6, does not match, and ends the drain.
                while (num < maxIndex && KeyAt(num) < bucket.GetKey())
                {
                    num++;
                }
                if (KeyAt(num) != bucket.GetKey())
                {
                    // Returning here leaves the rest of pending unprocessed.
                    return;
                }
                entries[num] = bucket;
            }
            else
            {
                // A key above the maximum is appended. num moves to the new last position, so a
                // later in-range search starts there.
                entries.Insert(entries.Count, bucket);
                maxIndex = entries.Count - 1;
                num = maxIndex;
            }
            // With no anchor, the bucket with the lower value wins. With an anchor, the bucket
            // whose key equals the anchor wins, whatever its value.
            if (anchorKey == 0 && ValueAt(minValueIndex) > bucket.GetValue() || anchorKey != 0 && bucket.GetKey() == anchorKey)
            {
                minValueIndex = num;
                cursor = minValueIndex;
            }
        }
    }

    /// <summary>
    /// Inserts at position 0 of the bucket's items, so the most recently added item is at index 0.
    /// </summary>
    public void AppendToBucket(NodeBase6 item, int index)
    {
        entries[index].PrependItem(item);
    }

    /// <summary>
    /// True only when the key at the min-value bucket is strictly below the largest key.
    /// </summary>
    public bool IsWithinUpperBound()
    {
        return KeyAtMinValue() < MaxKey();
    }

    public bool IsWithinLowerBound()
    {
        return MinKey() < KeyAtMinValue();
    }

    public int MinKey()
    {
        return KeyAt(minIndex);
    }

    public int KeyAtMinValue()
    {
        return KeyAt(minValueIndex);
    }

    public int MaxKey()
    {
        return KeyAt(maxIndex);
    }

    public int KeyAtCursor()
    {
        return KeyAt(cursor);
    }

    public int KeyAt(int index)
    {
        return entries[index].GetKey();
    }

    public double ValueAtCursor()
    {
        return ValueAt(cursor);
    }

    public double ValueAt(int index)
    {
        return entries[index].GetValue();
    }

    public int Count()
    {
        return entries.Count;
    }

    /// <summary>
    /// The bucket is chosen by the cursor; index picks an item inside that bucket.
    /// </summary>
    public NodeBase6 SampleAt(int index)
    {
        return entries[cursor].ItemAt(index);
    }

    /// <summary>
    /// The cursor moves only when the target position exists and holds exactly the current key plus
    /// step, which means the keys between are contiguous. Example: keys [3,4,5] with the cursor at
    /// 0 and step 2 pass every check, so the cursor goes to 2 and 2 is returned. The result is step
    /// on success and 0 otherwise.
    /// </summary>
    public int TryAdvance(int step)
    {
        if (step >= MinKey() - KeyAtCursor() && step <= MaxKey() - KeyAtCursor() && cursor + step >= 0 && cursor + step < entries.Count && KeyAt(cursor + step) == KeyAtCursor() + step)
        {
            cursor += step;
            return step;
        }
        return 0;
    }

    public void Reset()
    {
    }

    private sealed class Bucket
    {
        private int key;
        private double value;
        private List<NodeBase6> items;

        internal Bucket(int key, double value)
        {
            this.key = key;
            this.value = value;
            // The key is used as the initial capacity of the items list, so a negative key makes
            // the List constructor throw ArgumentOutOfRangeException.
            items = new List<NodeBase6>(key);
        }

        internal int GetKey()
        {
            return key;
        }

        internal double GetValue()
        {
            return value;
        }

        internal void PrependItem(NodeBase6 item)
        {
            items.Insert(0, item);
        }

        internal NodeBase6 ItemAt(int index)
        {
            return items[index];
        }
    }
}

internal sealed partial class CanvasRecorder : GraphicsRendererBase
{
    /// <summary>
    /// Position of the previous text call; AddText compares against it to decide whether to
    /// continue from the renderer's current location.
    /// </summary>
    private PointF lastTextPoint;
    private readonly ContentRenderer2 renderer;
    private GraphicsPath2 currentPath;
    /// <summary>
    /// While true, polyline, polygon and path calls add figures to currentPath instead of making
    /// standalone shapes.
    /// </summary>
    private bool pathMode;
    /// <summary>
    /// Figure being built in path mode; SetVisible moves it into currentPath and clears this field.
    /// </summary>
    private ClosedPath openFigure;
    private readonly StyledElement3 root;
    private StyledElement3 currentGroup;
    /// <summary>
    /// Parent groups saved by EndPage and restored by BeginBatch.
    /// </summary>
    private readonly Stack<StyledElement3> groupStack;

    public static StyledElement3 FromBytes(byte[] data, SizeF size, FlagHolder flags)
    {
        return Render(new PageBoxReader(data), size, flags);
    }

    /// <summary>
    /// The recorder is created before Initialize so that the renderer can be given it. The root is
    /// read after Initialize returns, so it holds whatever was recorded through this recorder
    /// during that call.
    /// </summary>
    public static StyledElement3 Render(PageBoxReader source, SizeF size, FlagHolder flags)
    {
        ContentRenderer2 contentRenderer = ContentRenderer2.CreateForMode(source.GetKind());
        CanvasRecorder recorder = new CanvasRecorder(source, contentRenderer, size);
        contentRenderer.Initialize(source, recorder, flags);
        return recorder.GetRoot();
    }

    internal override void BeginPage()
    {
        SizeF pageSize = renderer.GetSurface().GetSize();
        renderer.SetSize(pageSize);
        renderer.GetState().SetBoundsSize(pageSize);
    }

    internal override void DrawText(PointF point, string text)
    {
        AddText(point, text);
    }

    internal override void DrawString(PointF point, string text)
    {
        AddText(point, text);
    }

    private void AddText(PointF point, string text)
    {
        // Example with the flag set: the first text at (10,20) with a width of 30 moves the
        // location to (40,20). A second call, again at (10,20), matches lastTextPoint and is drawn
        // at (40,20).
        bool flag = (renderer.GetState().GetAlignment() & FontWeight.UpdateCurrentPosition) != 0;
        if (flag && point == lastTextPoint)
        {
            PointF location = renderer.GetLocation();
            point = location;
        }
        lastTextPoint = point;
        ShapeContext context = renderer.GetState();
        SizeF textSize = context.MeasureString(text);
        TextBlock2 block = new TextBlock2(context.GetMeasurer(), context.GetLineColor(), ColorValue9.Transparent, point, text, textSize, (float)context.GetOffset());
        // The point is passed in an array because BuildTransform may adjust it. The adjusted value
        // becomes the block's location.
        PointF[] array = new PointF[1] { point };
        block.SetAnnotation(context.BuildTransform(array, textSize, block.GetFont()));
        block.SetLocation(array[0]);
        // The background is added to the group before the text block, so it comes first among the
        // children.
        AddTextBackground(block);
        currentGroup.AddChild(block);
        if (flag)
        {
            renderer.SetLocation(new PointF(point.X + textSize.Width, point.Y));
        }
    }

    internal override void DrawGlyph(PointF point, ColorValue9 color)
    {
        // A zero-length line at the point, given the colour both through SetFillPaint on the path
        // and as the pen passed to AddShape.
        GraphicsPath2 path = GraphicsPath2.FromLine(point, point);
        path.SetFillPaint(new StrokeStyle5(color));
        AddShape(path, new StrokeStyle5(color), null);
    }

    internal override void DrawPoint(PointF point)
    {
        // In path mode the segment runs from the renderer's current location to the point and
        // joins the open figure. Otherwise the segment becomes a stroked standalone shape.
        if (pathMode)
        {
            EnsureFigure();
            PointF[] array = new PointF[2]
            {
                renderer.GetLocation(),
                point
            };
            openFigure.AddPointArray(array);
            return;
        }
        GraphicsPath2 path = GraphicsPath2.FromLine(renderer.GetLocation(), point);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void FillEllipse(RectangleF rect)
    {
        GraphicsPath2 path = GraphicsPath2.FromRectangle(rect);
        AddShape(path, stroke: true, fill: true);
    }

    internal void StrokeRect(RectangleF rect)
    {
        GraphicsPath2 path = GraphicsPath2.FromRectangle(rect);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void DrawRectangle(RectangleF rect)
    {
        GraphicsPath2 path = GraphicsPath2.FromRectangle(rect);
        AddShape(path, stroke: false, fill: true);
    }

    internal override void FillRectangleSolid(RectangleF rect)
    {
        GraphicsPath2 path = GraphicsPath2.FromRectangle(rect);
        AddShape(path, stroke: false, fill: true, bloat: true);
    }

    internal override void DrawImage(RegionMap regions, StrokeStyle5 pen, ScaledSource source)
    {
        GraphicsPath2 path = new GraphicsPath2();
        for (int i = 0; i < regions.GetRegions().Count; i++)
        {
            path.AddChild(ClosedPath.FromRectangle(regions.GetRegions()[i]));
        }
        AddShape(path, pen, source);
    }

    internal override void DrawPolyline(PointF[] points)
    {
        if (points.Length == 0)
        {
            return;
        }
        if (pathMode)
        {
            EnsureFigure();
            openFigure.AddPointArray(points);
            return;
        }
        GraphicsPath2 path = PathBuilder7.CreatePathFromPoints(points, close: false);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void DrawPolygon(PointF[] points)
    {
        if (points.Length == 0)
        {
            return;
        }
        if (pathMode)
        {
            EnsureFigure();
            // This adds the points to the figure with AddBeziers, while the polyline and fill
            // paths use AddPointArray.
            openFigure.AddBeziers(points);
            return;
        }
        GraphicsPath2 path = PathBuilder7.CreateClosedPath(points);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void FillPath(PointF[][] polygons)
    {
        if (polygons.Length == 0)
        {
            return;
        }
        if (pathMode)
        {
            PointF[][] array = polygons;
            // Each polygon becomes a separate figure that is left open. DrawPath does the same but
            // closes each one.
            foreach (PointF[] array2 in array)
            {
                EnsureFigure();
                openFigure.AddPointArray(array2);
                SetVisible(close: false);
            }
            return;
        }
        GraphicsPath2 path = PathBuilder7.CreatePathsFromPolygons(polygons, close: false);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void FillPolygon(PointF[] points)
    {
        if (points.Length == 0)
        {
            return;
        }
        if (pathMode)
        {
            EnsureFigure();
            openFigure.AddPointArray(points);
            SetVisible(close: true);
            return;
        }
        GraphicsPath2 path = PathBuilder7.CreatePathFromPoints(points, close: true);
        AddShape(path, stroke: true, fill: true);
    }

    internal void FillCurveOnly(PointF[] points)
    {
        if (points.Length != 0)
        {
            GraphicsPath2 path = PathBuilder7.CreatePathFromPoints(points, close: true);
            AddShape(path, stroke: false, fill: true);
        }
    }

    internal void StrokeCurveOnly(PointF[] points)
    {
        if (points.Length != 0)
        {
            GraphicsPath2 path = PathBuilder7.CreatePathFromPoints(points, close: true);
            AddShape(path, stroke: true, fill: false);
        }
    }

    internal override void DrawPath(PointF[][] polygons)
    {
        if (polygons.Length == 0)
        {
            return;
        }
        if (pathMode)
        {
            PointF[][] array = polygons;
            foreach (PointF[] array2 in array)
            {
                EnsureFigure();
                openFigure.AddPointArray(array2);
                SetVisible(close: true);
            }
            return;
        }
        GraphicsPath2 path = PathBuilder7.CreatePathsFromPolygons(polygons, close: true);
        AddShape(path, stroke: true, fill: true);
    }

    internal override void DrawArc(RectangleF rect, PointF startPoint, PointF endPoint)
    {
        GraphicsPath2 path = PathBuilder7.CreateCornerArcPath(rect, startPoint, endPoint);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void FillRectangle(RectangleF rect)
    {
        GraphicsPath2 path = PathBuilder7.CreateEllipsePath(rect);
        AddShape(path, stroke: true, fill: true);
    }

    internal void StrokeEllipse(RectangleF rect)
    {
        GraphicsPath2 path = PathBuilder7.CreateEllipsePath(rect);
        AddShape(path, stroke: true, fill: false);
    }

    internal void FillEllipse2(RectangleF rect)
    {
        GraphicsPath2 path = PathBuilder7.CreateEllipsePath(rect);
        AddShape(path, stroke: false, fill: true);
    }

    internal override void FillArc(RectangleF rect, PointF startPoint, PointF endPoint)
    {
        GraphicsPath2 path = PathBuilder7.CreateRoundedRectanglePath(rect, startPoint, endPoint);
        AddShape(path, stroke: true, fill: true);
    }

    internal void StrokeArc(RectangleF rect, float startAngle, float sweepAngle)
    {
        GraphicsPath2 path = PathBuilder7.CreateRoundedRectangleRadiusPath(rect, startAngle, sweepAngle);
        AddShape(path, stroke: true, fill: false);
    }

    internal override void DrawArcTo(RectangleF rect, PointF startPoint, PointF endPoint)
    {
        GraphicsPath2 path = PathBuilder7.CreateQuarterArcPath(rect, startPoint, endPoint);
        AddShape(path, stroke: true, fill: true);
    }

    internal override void DrawTiledRectangle(RectangleF rect, SizeF cornerSize)
    {
        GraphicsPath2 path = PathBuilder7.CreateBeveledRectPath(rect, cornerSize);
        AddShape(path, stroke: true, fill: true);
    }

    private void AddShape(GraphicsPath2 path, bool stroke, bool fill)
    {
        AddShape(path, stroke, fill, bloat: false);
    }

    /// <summary>
    /// stroke selects the state's pen and fill selects its layout brush. With bloat, a brush that
    /// exists is replaced by a solid brush in the state's fill colour; with no brush there is
    /// nothing to replace.
    /// </summary>
    private void AddShape(GraphicsPath2 path, bool stroke, bool fill, bool bloat)
    {
        ShapeContext context = renderer.GetState();
        StrokeStyle5 pen = (stroke ? context.GetPen() : null);
        ScaledSource brush = (fill ? context.GetLayout() : null);
        if (bloat && brush != null)
        {
            brush = new SolidFillBrush(context.GetFillColor());
        }
        AddShape(path, pen, brush);
    }

    private void AddShape(GraphicsPath2 path, StrokeStyle5 pen, ScaledSource brush)
    {
        // When neither a pen nor a brush is given, nothing is recorded.
        if (pen == null && brush == null)
        {
            return;
        }
        // The pen is stored through SetFillPaint and the brush through SetStrokePaint.
        path.SetFillPaint(pen);
        path.SetStrokePaint(brush);
        ShapeContext context = renderer.GetState();
        path.SetFillRule(ContentRenderer2.ToFillMode(context.GetDirection()));
        // The path is given a Clone() of the state's transform, not the state's instance itself.
        path.SetMatrix(context.GetTransform().Clone());
        currentGroup.AddChild(path);
    }

    /// <summary>
    /// The mode argument is not read. The fill rule comes from the state's direction and is applied
    /// only in path mode.
    /// </summary>
    internal override void SetBlendMode(FillRule2 mode)
    {
        if (pathMode)
        {
            currentPath.SetFillRule(ContentRenderer2.ToFillMode(renderer.GetState().GetDirection()));
        }
    }

    private void AddTextBackground(TextBlock2 block)
    {
        GraphicsPath2 path = GraphicsPath2.FromRectangle(new RectangleF(block.GetLocation(), block.GetSize()));
        path.SetStrokePaint(new SolidFillBrush(renderer.GetState().GetFillColor()));
        path.SetMatrix(block.GetTree().Clone());
        // The matrix change is prepended, which moves the rectangle up by the font ascent in the
        // text's own coordinates before the block's matrix applies, so it starts above the text
        // location.
        path.GetTree().Translate(0f, 0f - block.GetFont()
.GetAscent(), MatrixOrder.Prepend);
        currentGroup.AddChild(path);
    }

    internal StyledElement3 GetRoot()
    {
        return root;
    }

    private void EnsureFigure()
    {
        // The figure is created lazily, so a path-mode call starts a new figure only after
        // SetVisible has cleared the previous one.
        openFigure ??= new ClosedPath();
    }

    internal override void EndGroup()
    {
        SetVisible(close: true);
    }

    internal override void RestoreState()
    {
        // Enters path mode with an empty path, which discards any currentPath that was not
        // committed.
        pathMode = true;
        currentPath = new GraphicsPath2();
    }

    /// <summary>
    /// Leaves the open figure unclosed, fixes the path's transform if it has none yet, then leaves
    /// path mode.
    /// </summary>
    internal override void BeginGroup()
    {
        SetVisible(close: false);
        ApplyPathTransform();
        pathMode = false;
    }

    internal override void SaveState()
    {
        ApplyPathTransform();
    }

    private void ApplyPathTransform()
    {
        // Only the first call sets the matrix, so the path keeps the transform that was current
        // then.
        if (pathMode && currentPath.GetTree() == null)
        {
            currentPath.SetMatrix(renderer.GetState().GetTransform().Clone());
        }
    }

    /// <summary>
    /// Needs currentPath to exist whenever a figure is open. Does nothing when no figure is open.
    /// </summary>
    public override void SetVisible(bool close)
    {
        if (openFigure != null)
        {
            openFigure.SetClosed(close);
            currentPath.AddChild(openFigure);
            openFigure = null;
        }
    }

    /// <summary>
    /// Commits the path with the state's brush, closing the open figure first. Nothing happens
    /// without a path or a brush.
    /// </summary>
    internal override void BeginLayer()
    {
        ScaledSource brush = renderer.GetState().GetLayout();
        if (!(currentPath == null) && brush != null)
        {
            SetVisible(close: true);
            currentPath.SetStrokePaint(brush);
            CommitPath();
        }
    }

    /// <summary>
    /// Commits the path with the state's pen, leaving the last figure open. Nothing happens without
    /// a path or a pen.
    /// </summary>
    internal override void EndLayer()
    {
        StrokeStyle5 pen = renderer.GetState().GetPen();
        if (!(currentPath == null) && pen != null)
        {
            SetVisible(close: false);
            currentPath.SetFillPaint(pen);
            CommitPath();
        }
    }

    /// <summary>
    /// Commits the path with both the brush and the pen when at least one of them exists. Either
    /// may be null.
    /// </summary>
    internal override void ResetClip()
    {
        ScaledSource brush = renderer.GetState().GetLayout();
        StrokeStyle5 pen = renderer.GetState().GetPen();
        if (!(currentPath == null) && (brush != null || pen != null))
        {
            SetVisible(close: false);
            currentPath.SetStrokePaint(brush);
            currentPath.SetFillPaint(pen);
            CommitPath();
        }
    }

    private void CommitPath()
    {
        // After this, currentPath is null, so path-mode calls need RestoreState again before they
        // use it.
        currentGroup.AddChild(currentPath);
        currentPath = null;
    }

    /// <summary>
    /// The transform argument is not read. The pending path becomes the current group's clip
    /// instead of a drawn shape.
    /// </summary>
    internal override void SetTransform(TransformRecord transform)
    {
        if (!(currentPath == null))
        {
            SetVisible(close: true);
            ApplyClip(currentPath);
            currentPath = null;
        }
    }

    /// <summary>
    /// Saves the current group and nests a new child group under it. BeginBatch pops the saved
    /// group and so ends this nesting.
    /// </summary>
    internal override void EndPage()
    {
        groupStack.Push(currentGroup);
        StyledElement3 group = new StyledElement3();
        currentGroup.AddChild(group);
        currentGroup = group;
    }

    internal override void SetViewport(RectangleF rect)
    {
        // The existing clip region is applied to the current group before this rectangle narrows
        // it.
        EndBatch();
        renderer.GetState().GetClipRegion().Intersect(rect);
    }

    internal override void SetBounds(RectangleF rect)
    {
        EndBatch();
        renderer.GetState().GetClipRegion().Exclude(rect);
    }

    internal override void EndBatch()
    {
        ApplyClipRegion();
        PushClipGroup();
    }

    internal override void BeginBatch()
    {
        ApplyClipRegion();
        currentGroup = groupStack.Pop();
    }

    private void ApplyClip(GraphicsPath2 path)
    {
        if (path.GetTree() != null)
        {
            // The matrix is applied to the path's points and then cleared, so the clip node
            // carries no separate transform.
            path.ApplyMatrix(path.GetTree());
            path.SetMatrix(null);
        }
        currentGroup.SetNode(path);
    }

    private void ApplyClipRegion()
    {
        ShapeContext context = renderer.GetState();
        // A region clip is applied only when the state has a clip region and the group has no clip
        // node or an empty one, so an existing clip is not overwritten.
        if (context.HasClipRegion() && (currentGroup.GetNode() == null || currentGroup.GetNode().GetChildCount() == 0))
        {
            GraphicsPath2 path = RegionReader.ToRectangleList(context.GetClipRegion());
            ApplyClip(path);
        }
    }
}

internal sealed class AsyncSequence<T> : IEnumerable<T>, IEnumerable
{
    private sealed class AsyncSequenceEnumerator<TItem> : IEnumerator<TItem>, IDisposable, IEnumerator
    {
        private readonly AsyncOperation operation;

        public AsyncSequenceEnumerator(AsyncOperation operation)
        {
            this.operation = operation;
        }

        /// <summary>
        /// Returns false once the operation is completed. Otherwise it advances with EndOperation,
        /// or with Reset when completion was requested. An exception recorded by a completed
        /// operation is rethrown here, not returned as false.
        /// </summary>
        public bool MoveNext()
        {
            if (operation.IsCompleted)
            {
                return false;
            }
            if (!operation.IsCompleteRequested())
            {
                operation.EndOperation();
            }
            else
            {
                operation.Reset();
            }
            if (operation.IsCompleted && operation.GetException() != null)
            {
                throw operation.GetException();
            }
            return !operation.IsCompleted;
        }

        public void Reset()
        {
        }

        public TItem Current
        {
            get
            {
                // The result is cast to TItem, so a result of another type throws
                // InvalidCastException.
                return (TItem)operation.GetResult();
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public void Dispose()
        {
        }
    }

    private readonly ContentNode3 source;

    public AsyncSequence(ContentNode3 source)
    {
        this.source = source;
    }

    public IEnumerator<T> GetEnumerator()
    {
        // Each enumeration creates a new operation from the source, so enumerators share no
        // progress.
        return new AsyncSequenceEnumerator<T>(source.CreateOperation());
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
