/*
 * Records drawing calls as a tree of nodes instead of painting them, and files the pages into
 * sections kept in pages. __n23327914efab593927599792 opens a section, Validate starts a page and
 * Commit ends it. Between those calls, path and text calls build GraphicsPath2 and TextBlock2
 * nodes and append them to the group on top of targetStack. Transforms and clips live in a
 * GraphicsState2 that PushState and PopGroup swap out, while groupStack and targetStack move in
 * step. Copies made by Clone4 share the page list, stacks and caches, so they all write into one
 * tree, which SaveAllPages can write out page by page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal sealed partial class RecordingGraphics : GraphicsElement, ICanvas, IState, HyperlinkCanvas
{
    private sealed partial class GraphicsState2
    {
        /// <summary>
        /// Stays null until a transform is first applied. When it is set, GetOrCreateMatrix hands
        /// out this same instance for callers to change in place. When it is null, it hands out a
        /// new identity matrix, which is not stored here.
        /// </summary>
        private Matrix matrix;

        /// <summary>
        /// Holds clones of each non-empty path passed to AddPathToGroup, in call order.
        /// </summary>
        private List<GraphicsPath> paths;

        /// <summary>
        /// Tracks how clip groups nest. It starts holding only rootGroup, and each further clip on
        /// an occupied group pushes a child group.
        /// </summary>
        private Stack<StyledElement3> groups;

        /// <summary>
        /// Bottom of groups. PushState attaches this group, not the top one, to the enclosing
        /// group, so nested clip groups reach the tree through it.
        /// </summary>
        private StyledElement3 rootGroup;

        internal GraphicsState2()
        {
            paths = new List<GraphicsPath>();
            groups = new Stack<StyledElement3>();
            rootGroup = new StyledElement3();
            groups.Push(rootGroup);
        }

        internal Matrix GetMatrix()
        {
            return matrix;
        }

        internal Matrix GetOrCreateMatrix()
        {
            return matrix ?? new Matrix();
        }

        internal List<GraphicsPath> GetPaths()
        {
            return paths;
        }

        internal StyledElement3 GetRootGroup()
        {
            return rootGroup;
        }

        internal StyledElement3 GetTopGroup()
        {
            return groups.Peek();
        }

        /// <summary>
        /// A null or empty path clears clipping: the root's node is reset and every nested group is
        /// dropped. Otherwise the path becomes a shape node set on the top group. If that group
        /// already returns a non-null __n9706d7f453362f6b42adca51, a new child group is nested and
        /// pushed first, so successive clips stack as nested groups rather than overwrite each
        /// other.
        /// </summary>
        internal void AddPathToGroup(GraphicsPath path)
        {
            if (((path == null || path.PointCount == 0) && groups.Count == 0))
            {
                return;
            }

            if (((path == null || path.PointCount == 0) && groups.Count > 0))
            {
                StyledElement3 root = rootGroup;
                root.SetNode(null);
                groups.Clear();
                groups.Push(root);
                return;
            }

            PathGeometryBuilder builder = new PathGeometryBuilder();
            // When the stack is empty, a fresh root replaces rootGroup and takes the node, but it
            // is not pushed onto groups.
            StyledElement3 group = ((groups.Count > 0) ? groups.Peek() : (rootGroup = new StyledElement3()));
            if (group.__n9706d7f453362f6b42adca51() != null)
            {
                group = new StyledElement3();
                groups.Peek().AddChild(group);
                groups.Push(group);
            }

            group.SetNode(builder.BuildShape(path));
            // A clone is kept, so later changes the caller makes to its path do not reach the
            // recorded copy.
            paths.Add((GraphicsPath)path.Clone());
        }
    }

    /// <summary>
    /// Holds the current transform and clip groups. PushState and Reset4 each replace it with a
    /// fresh instance.
    /// </summary>
    private GraphicsState2 state;

    /// <summary>
    /// Lists the 1-based page numbers to keep, loaded by Reset. While it is null, every page is
    /// recorded.
    /// </summary>
    private List<int> pageFilter;

    private readonly PathGeometryBuilder pathBuilder = new PathGeometryBuilder();

    private readonly BoundsCalculator2 boundsCalculator = new BoundsCalculator2();

    /// <summary>
    /// The outer list holds sections and each inner list holds the pages of one section. Validate
    /// appends to the last section, so a section must exist first.
    /// </summary>
    private List<List<SizedItem>> pages = new List<List<SizedItem>>();

    /// <summary>
    /// Holds the groups opened by PushState. The top one receives the next state's root group.
    /// </summary>
    private readonly Stack<StyledElement3> groupStack = new Stack<StyledElement3>();

    /// <summary>
    /// Pushed and popped together with groupStack. Its top group receives drawn paths, text and
    /// anchored labels.
    /// </summary>
    private readonly Stack<StyledElement3> targetStack = new Stack<StyledElement3>();

    /// <summary>
    /// Counts all pages started, including pages skipped by pageFilter, so it is 1-based once
    /// Validate has run.
    /// </summary>
    private int pageCount;

    /// <summary>
    /// Counts the pages started in the current section; __n23327914efab593927599792 sets it back to
    /// 0.
    /// </summary>
    private int sectionPageCount;

    /// <summary>
    /// Supplies the next destination name for page-number links, and Validate restarts it at 0 on
    /// each page.
    /// </summary>
    private int labelCounter;

    /// <summary>
    /// Maps each TextureBrush object to its image fill. It is used only when RenderState8 flag F is
    /// set, and it is emptied every 20 pages and by SaveAndClose.
    /// </summary>
    private Dictionary<TextureBrush, ImageFill2> textureCache = new Dictionary<TextureBrush, ImageFill2>();

    /// <summary>
    /// Groups the text blocks drawn since the last Commit by font, so Commit can swap in
    /// replacement fonts.
    /// </summary>
    private readonly Dictionary<ItemSettings, List<TextBlock2>> textBlocksByFont = new Dictionary<ItemSettings, List<TextBlock2>>();

    /// <summary>
    /// Stores bounds per page number; only the first rectangle given for a number is kept.
    /// </summary>
    private IDictionary<int, List<RectangleF>> pageBounds = new Dictionary<int, List<RectangleF>>();

    public RecordingGraphics()
    {
        InitializeDefaults();
    }

    public RecordingGraphics(Size size)
        : base(size)
    {
        InitializeDefaults();
    }

    /// <summary>
    /// Shares, rather than copies, the page list, both stacks and all caches with other, so nodes
    /// recorded through the copy land in the same tree. The counters are copied by value, and the
    /// graphics state starts fresh.
    /// </summary>
    internal RecordingGraphics(RecordingGraphics other)
        : base(other)
    {
        state = new GraphicsState2();
        amha = 1.0f;
        pages = other.pages;
        pageCount = other.pageCount;
        sectionPageCount = other.sectionPageCount;
        labelCounter = other.labelCounter;
        groupStack = other.groupStack;
        targetStack = other.targetStack;
        textureCache = other.textureCache;
        textBlocksByFont = other.textBlocksByFont;
        pageBounds = other.pageBounds;
    }

    /// <summary>
    /// After the base flush, this discards every recorded page and restores the default font and
    /// flat line caps.
    /// </summary>
    internal override void Flush3()
    {
        base.Flush3();
        InitializeDefaults();
    }

    private void InitializeDefaults()
    {
        Reset4();
        // Sets the default font: a 12-point regular format named by the StringDecoder2 string.
        base.SetTransformState(new FontAdapter(FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), 12f, FontStyle.Regular)));
        outlinePen.SetLineCap(LineCap.Flat, LineCap.Flat, DashCap.Flat);
    }

    internal List<List<SizedItem>> GetPages()
    {
        return pages;
    }

    /// <summary>
    /// Nodes drawn while no target is open, such as before the first Validate, are dropped.
    /// </summary>
    private void AddToCurrentTarget(Node5 node)
    {
        if (targetStack.Count > 0)
        {
            targetStack.Peek().AddChild(node);
        }
    }

    /// <summary>
    /// Filling the background clears all recorded pages and both stacks through Reset4.
    /// </summary>
    internal override void FillBackground()
    {
        Reset4();
    }

    internal override void SaveAndClose()
    {
        textureCache.Clear();
    }

    /// <summary>
    /// Leaves labelCounter, textureCache, textBlocksByFont and pageBounds untouched.
    /// </summary>
    internal override void Reset4()
    {
        pageCount = 0;
        sectionPageCount = 0;
        pages.Clear();
        targetStack.Clear();
        groupStack.Clear();
        state = new GraphicsState2();
        amha = 1.0f;
    }

    /// <summary>
    /// Finds the node that a link or label attaches to. With no open target it is the last page of
    /// the last section, which must exist. Otherwise it is the target's last child, or the target
    /// itself when the target has no children.
    /// </summary>
    private Node5 GetLastNode()
    {
        Node5 result;
        if (targetStack.Count == 0)
        {
            List<SizedItem> lastSection = pages[pages.Count - 1];
            result = lastSection[lastSection.Count - 1];
        }
        else
        {
            StyledElement3 target = targetStack.Peek();
            result = ((target.GetChildCount() == 0)
                ? ((Node5)target)
                : target[target.GetChildCount() - 1]);
        }

        return result;
    }

    /// <summary>
    /// Only loads a page filter. When style offers no values, any earlier filter stays in place.
    /// </summary>
    public void Reset()
    {
        if ((style is IIntArrayHolder) && ((IIntArrayHolder)style).GetValues() != null)
        {
            pageFilter = new List<int>(((IIntArrayHolder)style).GetValues());
        }
    }

    /// <summary>
    /// The name is ignored; the page takes its size from pageSize.
    /// </summary>
    public bool Validate(string name)
    {
        return Validate(pageSize.Width, pageSize.Height);
    }

    /// <summary>
    /// Starts a page. The counters advance before the filter check, so skipped pages still use up
    /// numbers. With filter {2}, the first call gets pageCount 1 and returns false, and the second
    /// gets 2 and is recorded. A recorded page takes the current top group as its child, and
    /// PushState then makes that group the drawing target.
    /// </summary>
    public bool Validate(float width, float height)
    {
        pageCount++;
        sectionPageCount++;
        labelCounter = 0;
        if (((pageFilter != null) && (!pageFilter.Contains(pageCount))))
        {
            return false;
        }

        SizedItem page = new SizedItem(width, height);
        page.AddChild(GetCurrentGroup());
        amha = 1f;
        // With RenderState8 flag A, y is flipped within the page: the matrix maps (x, y) to (x,
        // height - y), so with height 792 the point y = 0 lands at 792.
        if (((style is RenderState8) && (((RenderState8)style).GetFlagA())))
        {
            __nabce061c864cc142180ba4b9(new Matrix(1f, 0f, 0f, -1f, 0f, height));
        }

        PushState();
        // Needs at least one section in pages.
        pages[pages.Count - 1].Add(page);
        return true;
    }

    /// <summary>
    /// Ends a page by popping what Validate pushed. The texture cache is emptied when pageCount is
    /// a multiple of 20. Then each text block drawn since the last Commit whose font has a
    /// replacement is rebuilt with that font and reinserted at the same index in its parent. The
    /// map is cleared either way.
    /// </summary>
    public void Commit()
    {
        PopGroup();
        if ((pageCount % 20 == 0))
        {
            textureCache.Clear();
        }

        // A null map means there is nothing to replace, so the recorded blocks are just forgotten.
        Dictionary<ItemSettings, ItemSettings> replacements = FontCache6.GetInstance().BuildDocuments();
        if (replacements == null)
        {
            textBlocksByFont.Clear();
            return;
        }

        foreach (KeyValuePair<ItemSettings, List<TextBlock2>> item in textBlocksByFont)
        {
            if (!replacements.TryGetValue(item.Key, out var replacement))
            {
                continue;
            }

            foreach (TextBlock2 oldBlock in item.Value)
            {
                CompositeNode4 parent = (CompositeNode4)oldBlock.GetParent();
                int index = parent.IndexOfChild(oldBlock);
                parent.RemoveChildAt(index);
                // Keeps the old font's size and style with the replacement face. The lines after
                // it carry over the transform, clip, link and resource set earlier.
                TextBlock2 newBlock = new TextBlock2(new TextFont(oldBlock.GetFont().GetSize(), oldBlock.GetFont().GetStyle(), replacement), oldBlock.GetStyleSource(),
                    oldBlock.GetTextRun(), oldBlock.GetLocation(), oldBlock.GetText(), oldBlock.GetSize(), oldBlock.GetTolerance());
                newBlock.SetAnnotation(oldBlock.GetTree());
                newBlock.SetFrame(oldBlock.__n9706d7f453362f6b42adca51());
                newBlock.SetBorder(oldBlock.GetBorder());
                newBlock.SetResource(oldBlock.GetResource());
                parent.InsertChild(index, newBlock);
            }
        }

        textBlocksByFont.Clear();
    }

    public void Merge(IState other)
    {
    }

    /// <summary>
    /// Counts pages started overall, including filtered ones.
    /// </summary>
    [SpecialName]
    public int Count()
    {
        return pageCount;
    }

    /// <summary>
    /// Counts pages started in the current section only.
    /// </summary>
    [SpecialName]
    public int GetCount()
    {
        return sectionPageCount;
    }

    /// <summary>
    /// Opens a new section. It must run before the first Validate, since Validate adds to the last
    /// section.
    /// </summary>
    public void __n23327914efab593927599792()
    {
        pages.Add(new List<SizedItem>());
        sectionPageCount = 0;
    }

    public void Flush()
    {
    }

    /// <summary>
    /// Links the last drawn node to a named destination, using its measured bounds as the clickable
    /// area.
    /// </summary>
    public void __nbc4585b6d9476a54abac98ff(string destination)
    {
        AddLabel(new ElementKey(boundsCalculator.MeasureBounds(GetLastNode()), destination));
    }

    public void __nbc4585b6d9476a54abac98ff(int pageNumber)
    {
        // With RenderState8 flag D, the link gets a fixed 10 by 10 area at the origin and the page
        // number is shifted by one, so 3 becomes 4. Otherwise it uses the last node's bounds and
        // the number as given.
        RectangleF bounds = ((!(style is RenderState8) || !((RenderState8)style).GetFlagD())
            ? boundsCalculator.MeasureBounds(GetLastNode())
            : new RectangleF(0f, 0f, 10f, 10f));
        AddLabel(new ElementKey(bounds, pageNumber + (((style is RenderState8) && ((RenderState8)style).GetFlagD()) ? 1 : 0)));
    }

    /// <summary>
    /// Gives page-number links sequential destination names per page, so the first on a page is 0
    /// and the next is 1. The key then goes on the last node through a setter chosen by the node's
    /// type; nodes of any other type get no key.
    /// </summary>
    protected void AddLabel(ElementKey elementKey)
    {
        if (elementKey.GetJump() == PageJumpKind.PageNum)
        {
            int labelIndex = labelCounter;
            labelCounter = labelIndex + 1;
            elementKey.SetDestinationName(labelIndex.ToString());
        }

        Node5 node = GetLastNode();
        if (node is GraphicsPath2)
        {
            ((GraphicsPath2)node).SetClipPath(elementKey);
        }
        else if (node is TextBlock2)
        {
            ((TextBlock2)node).SetBorder(elementKey);
        }
        else if (node is StyledElement3)
        {
            ((StyledElement3)node).SetFill(elementKey);
        }
    }

    /// <summary>
    /// Places a label at the top-left corner of the last node's bounds, and refuses to anchor a
    /// label to another label.
    /// </summary>
    public void AddAnchoredText(int index, string text)
    {
        Node5 node = GetLastNode();
        if (node is PositionedLabel)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581224035));
        }

        RectangleF bounds = boundsCalculator.MeasureBounds(node);
        EmitElement(new PositionedLabel(bounds.Location, index, text));
    }

    /// <summary>
    /// Bypasses the group stack and adds the label straight to the last page of the last section,
    /// at the given point.
    /// </summary>
    public void AddAnchoredTextAt(PointF location, int index, string text)
    {
        PositionedLabel item = new PositionedLabel(location, index, text);
        List<SizedItem> list = pages[pages.Count - 1];
        list[list.Count - 1].AddChild(item);
    }

    protected void EmitElement(PositionedLabel label)
    {
        AddToCurrentTarget(label);
    }

    /// <summary>
    /// Later calls for the same page number are ignored.
    /// </summary>
    public void __naf0beffbc8adfe66c98b5c68(int pageNumber, RectangleF bounds)
    {
        if (!pageBounds.ContainsKey(pageNumber))
        {
            pageBounds.Add(pageNumber, new List<RectangleF> { bounds });
        }
    }

    [SpecialName]
    public IDictionary<int, List<RectangleF>> PageBounds()
    {
        return pageBounds;
    }

    /// <summary>
    /// Pushes the current state before copying, so the copy draws into the current top group.
    /// Because the stacks are shared, Release on either one pops that level.
    /// </summary>
    internal override GraphicsElement Clone4()
    {
        PushState();
        return new RecordingGraphics(this);
    }

    internal override void Release()
    {
        PopGroup();
    }

    internal StyledElement3 GetCurrentGroup()
    {
        return state.GetTopGroup();
    }

    /// <summary>
    /// Saves state by nesting. The current state's root group is attached under the enclosing
    /// group, if there is one. Its top group becomes both the next parent and the drawing target,
    /// and a fresh state starts with no matrix and no clip. As a result, a clip set on a state only
    /// affects nodes drawn after the following PushState.
    /// </summary>
    internal void PushState()
    {
        if (groupStack.Count > 0)
        {
            groupStack.Peek().AddChild(state.GetRootGroup());
        }

        groupStack.Push(state.GetTopGroup());
        targetStack.Push(state.GetTopGroup());
        state = new GraphicsState2();
    }

    /// <summary>
    /// Throws when nothing was pushed. The current state object is left as it is.
    /// </summary>
    internal void PopGroup()
    {
        if (groupStack.Count == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580205438));
        }

        groupStack.Pop();
        targetStack.Pop();
    }

    /// <summary>
    /// Applies a transform and clip to the node drawn last in the current target. A path takes them
    /// as matrix and node, a text block as annotation and frame, and other node types are left
    /// unchanged. When only one argument is given, the other property is still overwritten with
    /// null. Needs an open target.
    /// </summary>
    internal override void DrawPath(Matrix transform, GraphicsPath clip)
    {
        if ((targetStack.Peek().GetChildCount() == 0) || (transform == null && clip == null))
        {
            return;
        }

        TransformMatrix4 matrix = null;
        if (transform != null)
        {
            matrix = MatrixConverter.bvlg(transform);
        }

        GraphicsPath2 clipShape = null;
        if (clip != null)
        {
            clipShape = pathBuilder.BuildShape(clip);
        }

        Node5 lastNode = targetStack.Peek()[targetStack.Peek().GetChildCount() - 1];
        GraphicsPath2 pathNode = lastNode as GraphicsPath2;
        TextBlock2 textNode = lastNode as TextBlock2;
        if (pathNode != null)
        {
            pathNode.SetMatrix(matrix);
            pathNode.SetNode(clipShape);
        }

        if (textNode != null)
        {
            textNode.SetAnnotation(matrix);
            textNode.SetFrame(clipShape);
        }
    }

    internal override Matrix __n229693d1d684bace1d31ca1f()
    {
        // Returns a copy, so callers cannot change the stored matrix through it, or null when no
        // transform is set.
        return (state.GetMatrix() == null) ? null : state.GetMatrix().Clone();
    }

    internal override void SetTransform(Matrix matrix)
    {
        SetCurrentMatrix(matrix);
    }

    /// <summary>
    /// Matrix.Multiply prepends by default, so the given matrix applies before the existing
    /// transform. An identity matrix is skipped.
    /// </summary>
    internal override void __nabce061c864cc142180ba4b9(Matrix matrix)
    {
        if (!matrix.IsIdentity)
        {
            Matrix current = state.GetOrCreateMatrix();
            current.Multiply(matrix);
            SetCurrentMatrix(current);
        }
    }

    internal override void Translate(double dx, double dy)
    {
        // Zero offsets are skipped, so a no-op creates no matrix. Rotate, Scale and Shear skip
        // their no-op values the same way.
        if ((!dx.Equals(0.0) || !dy.Equals(0.0)))
        {
            Matrix current = state.GetOrCreateMatrix();
            current.Translate((float)dx, (float)dy);
            SetCurrentMatrix(current);
        }
    }

    internal override void Rotate(double angle)
    {
        if (!angle.Equals(0.0))
        {
            Matrix current = state.GetOrCreateMatrix();
            // The angle arrives in radians, and 57.29577951 is 180/π, so π/2 reaches Matrix.Rotate
            // as 90 degrees.
            current.Rotate((float)(angle * 57.295779513082323));
            SetCurrentMatrix(current);
        }
    }

    internal override void Scale(double scaleX, double scaleY)
    {
        if ((!scaleX.Equals(1.0) || !scaleY.Equals(1.0)))
        {
            Matrix current = state.GetOrCreateMatrix();
            current.Multiply(new Matrix((float)scaleX, 0f, 0f, (float)scaleY, 0f, 0f));
            SetCurrentMatrix(current);
        }
    }

    internal override void Shear(double shearX, double shearY)
    {
        if ((!shearX.Equals(0.0) || !shearY.Equals(0.0)))
        {
            Matrix current = state.GetOrCreateMatrix();
            current.Shear((float)shearX, (float)shearY);
            SetCurrentMatrix(current);
        }
    }

    internal void SetCurrentMatrix(Matrix matrix)
    {
        state.daby(matrix);
    }

    /// <summary>
    /// Records the clip as a nested group in the current state; an empty path clears clipping
    /// instead.
    /// </summary>
    internal override void SetClip(GraphicsPath path)
    {
        ApplyClip(path);
    }

    protected void ApplyClip(GraphicsPath path)
    {
        AppendPath(path);
    }

    internal void AppendPath(GraphicsPath path)
    {
        state.AddPathToGroup(path);
    }

    internal override void SetWidthChanged(float width)
    {
        GetOutlinePen().Width = width;
    }

    internal override void SetLineCap(LineCap cap)
    {
        GetOutlinePen().StartCap = cap;
        GetOutlinePen().EndCap = cap;
    }

    internal override void SetLineJoin(LineJoin join)
    {
        GetOutlinePen().LineJoin = join;
    }

    internal override void SetMiterLimit(float limit)
    {
        GetOutlinePen().MiterLimit = limit;
    }

    /// <summary>
    /// An empty pattern makes the pen solid. Otherwise, assigning DashPattern also switches the pen
    /// to DashStyle.Custom, which is what makes CreateStroke copy the pattern, offset and cap.
    /// </summary>
    internal override void ApplyDashStyle(double[] pattern, double offset, DashCap cap, float width)
    {
        float[] dashPattern = new float[pattern.Length];
        for (int i = 0; i < pattern.Length; i++)
        {
            dashPattern[i] = (float)pattern[i];
        }

        if (dashPattern.Length == 0)
        {
            GetOutlinePen().DashStyle = DashStyle.Solid;
        }
        else
        {
            GetOutlinePen().DashPattern = dashPattern;
            GetOutlinePen().DashOffset = (float)offset;
            GetOutlinePen().DashCap = cap;
        }
    }

    /// <summary>
    /// Colour and brush both go on the outline pen; fills and text take their paint from
    /// GetDefaultBrush instead.
    /// </summary>
    internal override void ApplySolidBrush(SolidBrush brush)
    {
        GetOutlinePen().Color = brush.Color;
    }

    internal override void SetBrush(LinearGradientBrush brush)
    {
        ApplyBrush(brush);
    }

    internal override void SetBrush(TextureBrush brush)
    {
        ApplyBrush(brush);
    }

    internal override void ApplyBrush(Brush brush)
    {
        GetOutlinePen().Brush = brush;
    }

    /// <summary>
    /// Strokes a path; empty shapes are dropped. The stroke is built from the outline pen, the
    /// default brush and amha, and is stored through SetFillPaint. When a fill brush is set, the
    /// shape is rasterized and masked by that brush instead of being added as vectors.
    /// </summary>
    internal override void DrawOutline(GraphicsPath path)
    {
        GraphicsPath2 shape = pathBuilder.BuildShape(path);
        if ((shape == null) || (shape.GetChildCount() == 0))
        {
            return;
        }

        shape.SetFillPaint(CreateStroke(GetOutlinePen(), GetDefaultBrush(),
            amha, path));

        if (GetFillBrush() == null)
        {
            AddToCurrentTarget(shape);
        }
        else
        {
            AddToCurrentTarget(CreateMaskedImage(shape, GetFillBrush()));
        }
    }

    /// <summary>
    /// Follows the same flow as DrawOutline, but builds a fill with pen width 0, so a rasterized
    /// brush covers just the bare path bounds.
    /// </summary>
    internal override void FillOutline(GraphicsPath path)
    {
        GraphicsPath2 shape = pathBuilder.BuildShape(path);
        if ((shape == null) || (shape.GetChildCount() == 0))
        {
            return;
        }

        shape.SetStrokePaint(CreateFill(GetDefaultBrush(), amha, path, 0f));
        if (GetFillBrush() == null)
        {
            AddToCurrentTarget(shape);
        }
        else
        {
            AddToCurrentTarget(CreateMaskedImage(shape, GetFillBrush()));
        }
    }

    internal override void __n8f62fbb96ae1ddc9adaac5d2(string text, double x, double y)
    {
        // The width defaults to the text width measured with the current glyph metrics.
        __n8f62fbb96ae1ddc9adaac5d2(text, x, y, GetTransformState().GetGlyphMetrics()
            .GetTextWidth(text), null, false);
    }

    internal override void __n8f62fbb96ae1ddc9adaac5d2(string text, double x, double y, double width, ChannelData channel,
        bool asGlyphLayout = false)
    {
        FlaggedNode flaggedNode = channel as FlaggedNode;
        // The block sits at (x, y), and its height is ascent plus descent of the current metrics.
        TextBlock2 textBlock = new TextBlock2(GetTransformState().GetGlyphMetrics(), ColorValue9.Black, ColorValue9.Black,
            new PointF((float)x, (float)y), text,
            new SizeF((float)width,
                GetTransformState().GetGlyphMetrics().GetAscent() + GetTransformState()
                    .GetGlyphMetrics().GetDescent()), 0f);
        // Order is 1 only when style is RenderState8 in MaskMode.Text and channel is a flagged
        // FlaggedNode; otherwise it is 0.
        textBlock.SetOrder((((style is RenderState8) && (MaskMode)((RenderState8)style).GetMode() == MaskMode.Text) && (flaggedNode != null) &&
                    flaggedNode.IsFlagged())
            ? 1
            : 0);
        // The block's rectangle serves as the path, so a non-solid brush is rasterized over
        // exactly the text area.
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddRectangle(textBlock.__n6af84b3f20a278ddab8c2cbc());
        textBlock.SetStyleSource(CreateFill(GetDefaultBrush(), amha, graphicsPath, 0f));
        textBlock.SetTextRun(null);
        // A derived FlaggedNode is not kept as the block's resource; any other channel, null
        // included, is.
        if ((flaggedNode == null) || (!flaggedNode.IsDerived()))
        {
            textBlock.SetResource(channel);
        }

        if (asGlyphLayout)
        {
            textBlock = new GlyphLayout4(textBlock).GetOwner();
        }

        List<TextBlock2> blocks;
        // The block is registered under its font for the swap in Commit, and when a glyph layout
        // was requested, the block it returns is the one registered.
        if (!textBlocksByFont.TryGetValue(GetTransformState().GetGlyphMetrics().GetFont(), out blocks))
        {
            textBlocksByFont.Add(GetTransformState().GetGlyphMetrics().GetFont(), blocks = new List<TextBlock2>());
        }

        blocks.Add(textBlock);
        AddToCurrentTarget(textBlock);
    }

    public override string ToString()
    {
        return StringDecoder2.GetString(1580205511);
    }

    /// <summary>
    /// Copies the pen's geometry into a stroke, and builds the paint with the pen width so that
    /// rasterized bounds include the stroke. Dash pattern, offset and cap are copied only for
    /// DashStyle.Custom; built-in dash styles carry just the style.
    /// </summary>
    internal StrokeStyle5 CreateStroke(Pen pen, Brush brush, float opacity, GraphicsPath path)
    {
        StrokeStyle5 stroke = new StrokeStyle5(CreateFill(brush, opacity, path, pen.Width), pen.Width);
        stroke.StartCap(pen.StartCap);
        stroke.EndCap(pen.EndCap);
        stroke.LineJoin(pen.LineJoin);
        stroke.MiterLimit(pen.MiterLimit);
        stroke.DashStyle(pen.DashStyle);
        if (pen.DashStyle != System.Drawing.Drawing2D.DashStyle.Custom)
        {
            return stroke;
        }

        float[] dashPattern = new float[pen.DashPattern.Length];
        for (int i = 0; i < dashPattern.Length; i++)
        {
            dashPattern[i] = pen.DashPattern[i];
        }

        stroke.DashPattern(dashPattern);
        stroke.DashOffset(pen.DashOffset);
        stroke.DashCap(pen.DashCap);

        return stroke;
    }

    private ImageFill2 GetTextureFill(TextureBrush brush)
    {
        // Caching is keyed by the brush object and switched on by RenderState8 flag F. Without the
        // flag, each call builds a new fill.
        bool useCache = ((style is RenderState8) && ((RenderState8)style).GetFlagF());
        if ((useCache && textureCache.TryGetValue(brush, out var fill)))
        {
            return fill;
        }

        fill = new ImageFill2(brush.Image);
        fill.SetImageFormat(ImageFormat.Png);
        fill.SetTransform(MatrixConverter.bvlg(brush.Transform));
        fill.SetWrapMode(brush.WrapMode);
        fill.SetScale(amha);

        if (useCache)
        {
            textureCache.Add(brush, fill);
        }

        return fill;
    }

    /// <summary>
    /// A solid brush becomes a colour with its alpha scaled by opacity, and a texture becomes an
    /// image fill. Any other brush is rasterized over the path bounds, widened by the pen when
    /// penWidth is not zero. Such brushes need a path, or NotSupportedException is thrown.
    /// </summary>
    internal ScaledSource CreateFill(Brush brush, float opacity, GraphicsPath path, float penWidth)
    {
        if ((brush is SolidBrush))
        {
            return new SolidFillBrush(ToColorValue(((SolidBrush)brush).Color, opacity));
        }

        if (brush is TextureBrush)
        {
            return GetTextureFill((TextureBrush)brush);
        }

        if (path == null)
        {
            throw new NotSupportedException(brush.GetType().Name + StringDecoder2.GetString(1581223961));
        }

        Pen boundsPen = penWidth.Equals(0.0f) ? null : new Pen(Color.Empty, penWidth);
        RectangleF bounds = path.GetBounds(new Matrix(), boundsPen);
        if (boundsPen != null)
        {
            boundsPen.Dispose();
        }
        // The bounds are truncated to whole pixels, but each dimension is at least one pixel,
        // since Bitmap rejects zero.
        Bitmap bitmap = new Bitmap(Math.Max(1, (int)bounds.Width), Math.Max(1, (int)bounds.Height));
        bitmap.SetResolution(96f, 96f);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // Shifting by -bounds puts the bounds' top-left at pixel (0, 0). For bounds at
                // (10, 20) sized 100 by 50, the brush fills a 100 by 50 bitmap, and the fill's
                // transform moves it back to (10, 20).
                graphics.Transform = new Matrix(1f, 0f, 0f, 1f, 0f - bounds.Left, 0f - bounds.Top);
                graphics.FillRectangle(brush, bounds);
                ImageFill2 fill = new ImageFill2(bitmap);
                fill.SetImageFormat(ImageFormat.Png);
                fill.SetTransform(new TransformMatrix4(1f, 0f, 0f, 1f, bounds.Left, bounds.Top));
                fill.SetScale(opacity);

                return fill;
            }
        }
    }

    /// <summary>
    /// Alpha is scaled and then truncated: A = 255 with opacity 0.5 gives 127.5, stored as 127.
    /// </summary>
    private static ColorValue9 ToColorValue(Color color, float opacity)
    {
        return ColorValue9.FromArgb((int)(byte)((float)(int)color.A * opacity), color.R, color.G, color.B);
    }

    /// <summary>
    /// Builds an ARGB image whose blue, green and red bytes come from colorSource and whose alpha
    /// comes from alphaSource. In Format32bppArgb memory each pixel is stored as B, G, R, A, so
    /// alpha sits at offset 3. All offsets use the result's stride, which for this format is width
    /// times 4 in all three bitmaps. alphaSource must be at least as large as colorSource.
    /// </summary>
    private static Bitmap MergeAlpha(Bitmap colorSource, Bitmap alphaSource)
    {
        Rectangle rect = new Rectangle(0, 0, colorSource.Width, colorSource.Height);
        BitmapData alphaData = alphaSource.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        BitmapData colorData = colorSource.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        byte[] alphaBytes = new byte[alphaData.Stride * colorSource.Height];
        byte[] colorBytes = new byte[colorData.Stride * colorSource.Height];
        Marshal.Copy(alphaData.Scan0, alphaBytes, 0, alphaBytes.Length);
        Marshal.Copy(colorData.Scan0, colorBytes, 0, colorBytes.Length);
        Bitmap result = new Bitmap(colorSource.Width, colorSource.Height, PixelFormat.Format32bppArgb);
        BitmapData resultData = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
        byte[] resultBytes = new byte[resultData.Stride * colorSource.Height];
        for (int row = 0; row < colorSource.Height; row++)
        {
            int rowOffset = row * resultData.Stride;
            for (int column = 0; column < colorSource.Width; column++)
            {
                resultBytes[rowOffset + column * 4] = colorBytes[rowOffset + column * 4];
                resultBytes[rowOffset + column * 4 + 1] = colorBytes[rowOffset + column * 4 + 1];
                resultBytes[rowOffset + column * 4 + 2] = colorBytes[rowOffset + column * 4 + 2];
                resultBytes[rowOffset + column * 4 + 3] = alphaBytes[rowOffset + column * 4 + 3];
            }
        }

        alphaSource.UnlockBits(alphaData);
        colorSource.UnlockBits(colorData);
        // The sources are unlocked first; only then are the merged bytes copied into the locked
        // result.
        Marshal.Copy(resultBytes, 0, resultData.Scan0, resultBytes.Length);
        result.UnlockBits(resultData);
        return result;
    }

    /// <summary>
    /// Rasterizes a shape and cuts it out by a brush. The shape supplies the colour, the brush
    /// filled over the same outline supplies the alpha, and the merged bitmap is returned as PNG
    /// bytes placed at the shape's bounds. Both bitmaps use 200 dpi, so sizes scale by 200/96 =
    /// 2.0833333, and a shape 96 units wide becomes 200 pixels.
    /// </summary>
    private static EditableImage CreateMaskedImage(GraphicsPath2 shape, Brush brush)
    {
        PathRecorder3 recorder = new PathRecorder3();
        shape.__n8434553e4cedd6c23429b2a2(recorder);
        RectangleF bounds = recorder.GetPath().GetBounds();
        int width = (int)Math.Ceiling(bounds.Width * 2.0833333f);
        int height = (int)Math.Ceiling(bounds.Height * 2.0833333f);
        using (Bitmap shapeBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            shapeBitmap.SetResolution(200f, 200f);
            using (Bitmap brushBitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                brushBitmap.SetResolution(200f, 200f);
                ElementRenderer4 renderer = new ElementRenderer4(null);
                using (Graphics shapeGraphics = Graphics.FromImage(shapeBitmap))
                {
                    // The shape is drawn by ElementRenderer4 at scale 0.75, with an offset that
                    // moves the bounds' corner to the origin.
                    shapeGraphics.Transform = new Matrix(0.75f, 0f, 0f, 0.75f, (0f - bounds.X) * 0.75f,
                        (0f - bounds.Y) * 0.75f);
                    renderer.eqon(shape, shapeGraphics, null);
                }

                using (Graphics brushGraphics = Graphics.FromImage(brushBitmap))
                {
                    brushGraphics.ScaleTransform(2.0833333f, 2.0833333f);
                    brushGraphics.TranslateTransform(0f - bounds.X, 0f - bounds.Y);
                    brushGraphics.FillPath(brush, recorder.GetPath());
                }

                using (Bitmap merged = MergeAlpha(shapeBitmap, brushBitmap))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        merged.Save(memoryStream, ImageFormat.Png);

                        return new EditableImage(bounds.Location, bounds.Size, memoryStream.ToArray());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes each recorded page to its own file in fileName's directory. The format string
    /// receives the directory, the bare file name and the 1-based section and page numbers, so the
    /// third page of the first section gets 1 and 3. FileMode.Create overwrites existing files.
    /// </summary>
    internal void SaveAllPages(string fileName)
    {
        StreamSerializer serializer = new StreamSerializer();
        for (int section = 0; section < pages.Count; section++)
        {
            for (int page = 0; page < pages[section].Count; page++)
            {
                using (Stream stream = File.Open(
                    string.Format(StringDecoder2.GetString(1581224140), Path.GetDirectoryName(fileName),
                        Path.GetFileNameWithoutExtension(fileName), section + 1, page + 1), FileMode.Create))
                {
                    serializer.Write(stream, pages[section][page], true);
                }
            }
        }
    }
}
