/*
 * Renders a tree of pages and drawing nodes into a stream package and saves it to an output
 * stream, plus two style-property rules for a value cascade. Refresh drains pages from a queued
 * pool, visits each one, reports progress to a bounded cache, then saves the package. The visitor
 * callbacks pass pages, sections, paths, text and images to the slide builder's renderer. Three
 * stacks carry state across the walk: the node that will close a pending clip section, clip paths
 * deferred until their section ends, and the combined group opacity. The two rule classes supply
 * key, kind, inheritance and initial value for a style engine.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;

/// <summary>
/// A visitor that writes nodes through _builder into _package; both are created once per instance,
/// and every run writes into the same package.
/// </summary>
internal sealed class ContentWriter6 : NodeVisitor8, ICollectionHolder<SizedItem>, IBufferPool<SizedItem>, IDisposable
{
    private readonly StreamPackage _package;
    private readonly SlideBuilder _builder;
    private string _name;
    private ShapeBuilder5 _shapeBuilder;
    private bool _reportEntries;
    private bool _pendingSection;
    private readonly Stream _outputStream;
    /// <summary>
    /// Counts active Refresh runs; TryEnter reads it once without the lock as a quick reject, then
    /// checks and changes it only under _syncRoot.
    /// </summary>
    private volatile int _runCount;
    private QueuedPool<SizedItem> _collection;
    private BoundedCache<SizedItem> _entries;
    /// <summary>
    /// Passed to every image transform so that results can be reused across images.
    /// </summary>
    private readonly ResultCache _resultCache = new ResultCache();
    /// <summary>
    /// Nodes that will end a clip section opened by ShouldVisitUrh; compared by reference, not
    /// equality.
    /// </summary>
    private readonly Stack<Node5> _sectionOwners = new Stack<Node5>();
    /// <summary>
    /// One list per open EnterRwd section, holding clip paths that are drawn when that section is
    /// left.
    /// </summary>
    private Stack<IList<GraphicsPath2>> _clipPaths = new Stack<IList<GraphicsPath2>>();
    private object _syncRoot = new object();
    /// <summary>
    /// Cumulative group opacity; the top is the product of all enclosing group opacities below 1.
    /// </summary>
    private readonly Stack<float> _opacities = new Stack<float>();

    public ContentWriter6(RecordMetadata settings1, TrackState settings2, bool noText = false)
    {
        _package = new StreamPackage();
        _builder = new SlideBuilder(_package, noText);
        _builder.SetSettings(settings1);
        _builder.SetOptions(settings2);
        _shapeBuilder = new ShapeBuilder5(settings2);
    }

    /// <summary>
    /// Refresh requires this overload, because it throws when no output stream was given.
    /// </summary>
    public ContentWriter6(Stream outputStream, RecordMetadata settings1, TrackState settings2, bool reportEntries, bool noText = false)
        : this(settings1, settings2, noText)
    {
        this._outputStream = outputStream;
        this._reportEntries = reportEntries;
    }

    public QueuedPool<SizedItem> GetCollection()
    {
        return _collection;
    }

    public void SetCollection(QueuedPool<SizedItem> collection)
    {
        _collection = collection;
    }

    public BoundedCache<SizedItem> GetEntries()
    {
        return _entries;
    }

    public void SetEntries(BoundedCache<SizedItem> entries)
    {
        _entries = entries;
    }

    /// <summary>
    /// Used by TryEnter as the run-count limit.
    /// </summary>
    public int Order
    {
        get
        {
            return 1;
        }
    }

    public void OnPageSaved(int pageIndex)
    {
    }

    /// <summary>
    /// Needs the stream, the pool and the cache set first; each missing one throws before any run
    /// is counted.
    /// </summary>
    public void Refresh()
    {
        if (_outputStream == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1580884652));
        }
        if (_collection == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581224717));
        }
        if (_entries == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581224749));
        }
        // A refused entry returns before the try, so the finally block and its decrement run only
        // for admitted runs.
        if (!TryEnter())
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
            return;
        }
        try
        {
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695570), this);
            KeyValuePair<int, SizedItem> item;
            // A key of -1 or a null page ends the loop; each page is visited in full before it is
            // reported.
            while ((item = _collection.TakeNext()).Key != -1 && item.Value != null)
            {
                // Checked before each page is visited, and checked again by CanWrite afterwards;
                // either one stops the loop, and the finally block still saves whatever has been
                // written.
                if (_entries.CanFlush())
                {
                    return;
                }
                item.Value.Accept(this);
                if (_reportEntries)
                {
                    _entries.Write(new AnnotationId(item.Key), item.Value, string.Concat(StringDecoder2.GetString(1580887374), item.Key.ToString(), StringDecoder2.GetString(1580887376)), this);
                }
                else
                {
                    TraceLog.WriteEntry(string.Concat(StringDecoder2.GetString(1580887374), item.Key.ToString(), StringDecoder2.GetString(1580887299)), this);
                }
                if (_entries.CanWrite())
                {
                    return;
                }
            }
        }
        catch (Exception ex)
        {
            // Errors go to the cache instead of the caller, and the package is still finished and
            // saved below.
            _entries.OnError(ex);
        }
        finally
        {
            // Finishing, saving, closing and decrementing run on every exit of an admitted run,
            // including the early returns inside the loop.
            _builder.Finish();
            _package.Save(_outputStream);
            _entries.Close();
            lock (_syncRoot)
            {
                _runCount--;
            }
            TraceLog.WriteEntry(StringDecoder2.GetString(1580695555), this);
        }
    }

    /// <summary>
    /// Refuses only when the count is already above Order, so with Order 1 the counts 0 and 1 are
    /// admitted and the count 2 is refused.
    /// </summary>
    private bool TryEnter()
    {
        if (_runCount > Order)
        {
            return false;
        }
        while (true)
        {
            // An interrupt while waiting for the lock is swallowed and the loop tries again, so
            // the call returns only with a decision.
            try
            {
                lock (_syncRoot)
                {
                    if (_runCount > Order)
                    {
                        return false;
                    }
                    _runCount++;
                    return true;
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }
    }

    public void Dispatch(Node5 node)
    {
        node.Accept(this);
    }

    public void Flush()
    {
        _builder.Finish();
    }

    /// <summary>
    /// Opens a page sized from the page node before any of its children are visited; LeaveEos
    /// closes it.
    /// </summary>
    public override void EnterEos(SizedItem page)
    {
        _builder.BeginPage(page.GetWidth(), page.GetHeight());
        _builder.RegisterSize(page.GetSize());
    }

    public override void LeaveEos(SizedItem page)
    {
        _builder.EndPage();
    }

    /// <summary>
    /// The owner is marked before BeginSection, so a clip section pending from an earlier clip node
    /// stays outside this element's own section.
    /// </summary>
    public override void EnterRwd(StyledElement3 element)
    {
        MarkSectionOwner(element);
        _builder.GetRenderer().BeginSection(element);
        // A childless element with a non-empty fill gets a transparent, zero-width closed
        // rectangle drawn at once. For bounds (10,20,30,40) the segments run (10,20)-(40,20),
        // (40,20)-(40,60), (40,60)-(10,60), and closing returns to (10,20).
        if (element.GetChildCount() == 0 && element.GetFill() != null && !element.GetFill().GetBounds().IsEmpty)
        {
            GraphicsPath2 clip = new GraphicsPath2(new StrokeStyle5(ColorValue9.FromArgb(0, 0, 0, 0), 0f));
            ClosedPath figure = new ClosedPath();
            figure.SetClosed(true);
            clip.AddChild(figure);
            RectangleF bounds = element.GetFill().GetBounds();
            figure.AddChild(new PointPath(new PointF(bounds.X, bounds.Y), new PointF(bounds.X + bounds.Width, bounds.Y)));
            figure.AddChild(new PointPath(new PointF(bounds.X + bounds.Width, bounds.Y), new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height)));
            figure.AddChild(new PointPath(new PointF(bounds.X + bounds.Width, bounds.Y + bounds.Height), new PointF(bounds.X, bounds.Y + bounds.Height)));
            EnterAajf(clip);
            LeaveAajf(clip);
        }
        // This list is filled by ShouldVisitUrh for clip-path groups met inside this element.
        _clipPaths.Push(new List<GraphicsPath2>());
    }

    /// <summary>
    /// Deferred paths are drawn inside the element's section, before it ends, and only then is a
    /// clip section owned by this element closed.
    /// </summary>
    public override void LeaveRwd(StyledElement3 element)
    {
        foreach (GraphicsPath2 path in _clipPaths.Peek())
        {
            path.Accept(this);
        }
        _clipPaths.Pop();
        _builder.GetRenderer().EndSection();
        CloseOwnedSection(element);
    }

    /// <summary>
    /// For odd orders the location is first moved past the whole string. For "ab" at x=100 with
    /// widths 5 and 6, the new x is 111. A width of -1 from the resource table falls back to the
    /// font's character width.
    /// </summary>
    public override void VisitZkg(TextBlock2 text)
    {
        if (text.GetOrder() % 2 == 1)
        {
            ChannelData.ChannelIndex widths = null;
            if (text.GetResource() != null)
            {
                widths = new ChannelData.ChannelIndex(text.GetResource(), text.GetText().Length, null);
            }
            float x = text.GetLocation().X;
            for (int i = 0; i < text.GetText().Length; i++)
            {
                float width = widths != null ? widths.GetFirstValue(i) : -1f;
                x += width.Equals(-1f) ? text.GetFont().GetCharWidth(text.GetText()[i]) : width;
            }
            text.SetLocation(new PointF(x, text.GetLocation().Y));
        }
        // Text with no style source, no usable brush and no resource is written directly, with no
        // frame path.
        if ((text.GetStyleSource() == null || text.GetStyleSource().GetSource() == default)
            && (text.GetTextRun() == null || text.GetTextRun().Brush == null || text.GetTextRun().Brush.GetSource() == default)
            && !text.HasResource())
        {
            MarkSectionOwner(text);
            _builder.GetRenderer().WriteText(text, !_builder.GetOptions().GetIsEnabled(), false);
            CloseOwnedSection(text);
            return;
        }
        // The stroke run and its width are saved here because the code below changes them and the
        // finally block puts them back.
        StrokeStyle5 originalRun = text.GetTextRun();
        float originalWidth = originalRun != null ? originalRun.Width() : 0f;
        try
        {
            // When the lowest font-style bit is set, the stroke is thickened. At font size 12, a
            // new run gets width 0.4+0.12=0.52, and an existing run grows by 0.12.
            if (((int)text.GetFont().GetStyle() & 1) == 1)
            {
                if (text.GetTextRun() != null || text.GetStyleSource() != null)
                {
                    if (text.GetTextRun() == null && text.GetStyleSource() != null)
                    {
                        text.SetTextRun(new StrokeStyle5(text.GetStyleSource(), 0.4f + 0.01f * text.GetFont().GetFontSize()));
                    }
                    else if (text.GetTextRun() != null)
                    {
                        StrokeStyle5 run = text.GetTextRun();
                        run.Width = run.Width + 0.01f * text.GetFont().GetFontSize();
                    }
                }
            }
            // The frame gets its own copy of the clip path, and the text transform is appended to
            // the frame's matrix.
            GraphicsPath2 frame = text.CreateFrame(true);
            frame.SetNode(text.GetClipPath() == null ? null : text.GetClipPath().DeepCopy());
            if (text.GetTree() != null && !text.GetTree().IsIdentity())
            {
                TransformMatrix4 matrix = frame.GetTree() ?? new TransformMatrix4();
                frame.SetMatrix(matrix);
                matrix.Multiply(text.GetTree(), MatrixOrder.Append);
            }
            frame.Accept(this);
            // Empty text ends after its frame is drawn; the finally block still restores the run.
            if (string.IsNullOrEmpty(text.GetText()))
            {
                CloseOwnedSection(text);
                return;
            }
        }
        finally
        {
            text.SetTextRun(originalRun);
            if (originalRun != null)
            {
                originalRun.Width(originalWidth);
            }
        }
        MarkSectionOwner(text);
        // The text is written after its frame, with the flags reversed from the direct path above.
        _builder.GetRenderer().WriteText(text, false, true);
        CloseOwnedSection(text);
    }

    public override void EnterAajf(GraphicsPath2 path)
    {
        MarkSectionOwner(path);
        // Null means no enclosing group has changed the opacity.
        float? opacity = _opacities.Count == 0 ? (float?)null : _opacities.Peek();
        _builder.GetRenderer().WritePath(path, opacity);
    }

    public override void LeaveAajf(GraphicsPath2 path)
    {
        _builder.GetRenderer().FinishPath();
        CloseOwnedSection(path);
    }

    /// <summary>
    /// Only the first node marked after a clip node is left takes ownership; later calls do nothing
    /// until LeaveUrh sets the flag again.
    /// </summary>
    private void MarkSectionOwner(Node5 node)
    {
        if (_pendingSection)
        {
            _sectionOwners.Push(node);
            _pendingSection = false;
        }
    }

    /// <summary>
    /// Ends the pending clip section only when the same node that took ownership is left, so that
    /// one node is drawn inside the clip.
    /// </summary>
    private void CloseOwnedSection(Node5 node)
    {
        if (_sectionOwners.Count > 0 && ReferenceEquals(_sectionOwners.Peek(), node))
        {
            _builder.GetRenderer().EndSection();
            _sectionOwners.Pop();
        }
    }

    /// <summary>
    /// The transform may return null, and in that case nothing is written.
    /// </summary>
    public override void VisitHk(EditableImage image)
    {
        image = image.Transform(this, _resultCache, false, _builder.GetOptions().GetIsActive());
        if (image != null)
        {
            _builder.GetRenderer().WriteImage(image);
        }
    }

    public override void VisitPty(LabeledPoint point)
    {
        _builder.WriteItem(point);
    }

    public override void VisitVqw(PositionedLabel label)
    {
        _builder.WriteOverflowItem(label);
    }

    /// <summary>
    /// These shape visits do nothing unless the history option is enabled; otherwise a built shape
    /// is visited through this same visitor.
    /// </summary>
    public override void VisitMzu(TextBlock block)
    {
        if (!_builder.GetOptions().GetHistory().IsEnabled())
        {
            return;
        }
        _shapeBuilder.CreateTextShape(block).Accept(this);
    }

    public override void VisitWfc(TextLabel label)
    {
        if (!_builder.GetOptions().GetHistory().IsEnabled())
        {
            return;
        }
        _shapeBuilder.CreateCircleShape(label).Accept(this);
    }

    public override void VisitXhb(MultiLineLabel label)
    {
        if (!_builder.GetOptions().GetHistory().IsEnabled())
        {
            return;
        }
        _shapeBuilder.CreateRowShape(label).Accept(this);
    }

    public override void VisitVem(VisitorAcceptor2 acceptor)
    {
        if (!_builder.GetOptions().GetHistory().IsEnabled())
        {
            return;
        }
        _shapeBuilder.CreateDotShape(acceptor).Accept(this);
    }

    public override void VisitYt(LabelShape2 shape)
    {
        if (!_builder.GetOptions().GetHistory().IsEnabled())
        {
            return;
        }
        _shapeBuilder.CreateLabelShape(shape).Accept(this);
    }

    /// <summary>
    /// The resource value under a fixed key is matched lower-cased. One value opens a section and
    /// writes a clip region. Another value moves the child paths into the list of the enclosing
    /// EnterRwd, which must exist for Peek to work, and returns false.
    /// </summary>
    [SkipPort(true)]
    public override bool ShouldVisitUrh(ElementNode6 node)
    {
        if (node.GetResources().ContainsKey(StringDecoder2.GetString(1580725613)) && node.GetResources()[StringDecoder2.GetString(1580725613)].ToLower() == StringDecoder2.GetString(1580669385))
        {
            _builder.GetRenderer().BeginSection(new StyledElement3());
            _builder.GetRenderer().WriteClipRegion(node);
        }
        if (node.GetResources().ContainsKey(StringDecoder2.GetString(1580725613)) && node.GetResources()[StringDecoder2.GetString(1580725613)].ToLower() == StringDecoder2.GetString(1580666461))
        {
            for (int i = 0; i < node.GetChildCount(); i++)
            {
                if (node[i] is GraphicsPath2 path)
                {
                    _clipPaths.Peek().Add(path);
                }
            }
            // The children are skipped now because LeaveRwd draws them later.
            return false;
        }
        // For groups whose opacity is not 1, the product is pushed. For example, 0.5 inside 0.8
        // becomes 0.4.
        if (node.GetSpacing().GetValueOrDefault() == NodeKind.Group)
        {
            float? opacity = node.GetOpacity();
            if (opacity.HasValue && opacity.Value != 1)
            {
                if (_opacities.Count == 0)
                {
                    _opacities.Push(opacity.Value);
                }
                else
                {
                    _opacities.Push(_opacities.Peek() * opacity.Value);
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Undoes ShouldVisitUrh in reverse under the same conditions, so opacity pushes and pops stay
    /// paired.
    /// </summary>
    [SkipPort(true)]
    public override void LeaveUrh(ElementNode6 node)
    {
        if (node.GetResources().ContainsKey(StringDecoder2.GetString(1580725613)) && node.GetResources()[StringDecoder2.GetString(1580725613)].ToLower() == StringDecoder2.GetString(1580669385))
        {
            _builder.GetRenderer().CloseClipRegion();
            // The section opened for the clip stays open until the next node marked as owner is
            // left.
            _pendingSection = true;
        }
        if (node.GetSpacing().GetValueOrDefault() == NodeKind.Group)
        {
            float? opacity = node.GetOpacity();
            if (opacity.HasValue && opacity.Value != 1)
            {
                _opacities.Pop();
            }
        }
    }

    public StreamPackage GetContext()
    {
        return _package;
    }

    public string GetName()
    {
        return _name;
    }

    public void SetName(string name)
    {
        _name = name;
    }

    public IList<NamedBinding7> GetOutlines()
    {
        return _builder.GetElements();
    }

    /// <summary>
    /// Disposes only the stream given to the constructor; the package and builder are left as they
    /// are.
    /// </summary>
    public override void Dispose()
    {
        if (_outputStream != null)
        {
            _outputStream.Dispose();
        }
    }
}

/// <summary>
/// A property rule with two name aliases whose computed value is a list.
/// </summary>
internal sealed class ColorAliasRule : LookupResolverBase2
{
    private static Registry2<CssValue3> _aliases;

    static ColorAliasRule()
    {
        _aliases = new Registry2<CssValue3>();
        _aliases.Add(StringDecoder2.GetString(1580456183), ValueCatalog.Palette.Primary);
        _aliases.Add(StringDecoder2.GetString(1580456070), ValueCatalog.Palette.Secondary);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580380147);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ColorAlias;
    }

    public override bool IsInherited()
    {
        return true;
    }

    /// <summary>
    /// The initial value is a one-item list, which matches the list shape that ComputeValue
    /// returns.
    /// </summary>
    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[] { ValueCatalog.Palette.Initial });
    }

    public override Registry2<CssValue3> GetAliases()
    {
        return _aliases;
    }

    /// <summary>
    /// Adds one base value for the given measurement and one for each step of Floor until it
    /// returns null. A measurement that floors twice before null gives three items, starting with
    /// the original.
    /// </summary>
    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValueList values = new CssValueList();
        do
        {
            values.AddItem(base.ComputeValue(measurement, engine));
            measurement = measurement.Floor();
        }
        while (measurement != null);
        return values;
    }
}

/// <summary>
/// A property rule that is not inherited and falls back to a fixed catalog value.
/// </summary>
internal sealed class FallbackRule : ValueParserBase
{
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580630770);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Fallback;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Standard2;
    }
}
