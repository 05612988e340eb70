/*
 * Turns a stream of drawing callbacks into a document tree and writes it out. MoveTo opens a page
 * group and fixes the coordinate scale, and EndFigure appends that page to the element list.
 * Between them, rects become outlines, clip rects become text regions, and text runs are attached
 * to the current outline. Nested pairs (StrokeWithStyle/Clip, SetWidthWithStyle/Reset,
 * BeginBatch/End) build item groups, entry collections and batches, and stacks restore the outer
 * one on close. DrawMap rasterizes a styled tree into JPEG images on the page. ResetDocument must
 * run before EndFigure or ReadDocument, and SetRegions before AddImage, because these read fields
 * that only those calls set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Builds the document model from the drawing calls of a laid-out page.
/// </summary>
internal sealed class ContentBuilder2 : PathRenderer2
{
    /// <summary>
    /// Largest page side after fitting. Any larger page is shrunk to this size, and _scale shrinks
    /// every later coordinate on that page by the same factor.
    /// </summary>
    private const float MaxPageSize = 1584f;

    /// <summary>
    /// Page currently being filled. Each MoveTo replaces it, and EndFigure adds it to _elements.
    /// Its Left holds the fitted width and its Top the fitted height.
    /// </summary>
    private GroupElement2 _page;
    /// <summary>
    /// Group opened by StrokeWithStyle and closed by Clip.
    /// </summary>
    private ItemGroup2 _itemGroup;
    /// <summary>
    /// Entry collection opened by SetWidthWithStyle and closed by Reset. It is null when none is
    /// open.
    /// </summary>
    private EntryCollection6 _entries;
    private ItemBatch _batch;
    /// <summary>
    /// Region opened by ClipToRect and added to the page by Stroke. While it is set, styled
    /// outlines go into it and AddText does not add outlines to the page.
    /// </summary>
    private TextRegion _region;
    private Outline2 _outline;
    /// <summary>
    /// Stays set after ClosePath clears _outline, so StrokeWithStyle can still set the bottom of
    /// the last outline.
    /// </summary>
    private Outline2 _lastOutline;
    /// <summary>
    /// Entry collection most recently closed by Reset. StrokeWithStyle adds its margin here before
    /// falling back to _lastOutline.
    /// </summary>
    private EntryCollection6 _lastEntries;
    private ElementList4 _elements;
    /// <summary>
    /// Counts rasterized images. DrawMap increments it before each AddImage, so the first image
    /// gets index 1.
    /// </summary>
    private int _imageIndex;
    /// <summary>
    /// Becomes 1 on the first MoveTo. AddImage uses it as the key into _regionsByPage.
    /// </summary>
    private int _pageIndex;
    private DocumentOptions _options;
    /// <summary>
    /// While set by SetFont, runs are built as IDeclaration for this key. Commit clears it.
    /// </summary>
    private ElementKey _currentKey;
    private IDictionary<int, IDictionary<ElementKey, RectangleF>> _regionsByPage;
    /// <summary>
    /// Records that the size of _lastFont was already enlarged for a baseline run. This stops the
    /// next run from enlarging the same font a second time.
    /// </summary>
    private bool _fontScaled;
    private TextFont _lastFont;
    private bool _parseFields;
    /// <summary>
    /// These stacks hold the enclosing group, batch or entries while a nested one is open. Each
    /// close pops one of them.
    /// </summary>
    private Stack<ItemGroup2> _groupStack = new Stack<ItemGroup2>();
    private Stack<ItemBatch> _batchStack = new Stack<ItemBatch>();
    private Stack<EntryCollection6> _entryStack = new Stack<EntryCollection6>();
    /// <summary>
    /// Factor applied to every incoming coordinate. It is 1 unless the current page exceeds the cap,
    /// and each new page sets it again.
    /// </summary>
    private float _scale = 1f;

    internal ContentBuilder2(DocumentOptions options)
    {
        _options = options;
    }

    internal void ResetDocument()
    {
        _elements = new ElementList4();
        _imageIndex = 0;
    }

    internal void ReadDocument(Stream stream)
    {
        _elements.Accept(new StylesheetWriter(stream, _options));
    }

    /// <summary>
    /// Shrinks the page size proportionally so that neither side exceeds the maximum.
    /// </summary>
    private void FitToMaxSize(ref float width, ref float height)
    {
        // Pages within the cap reset the scale to 1, so a scale set for an earlier large page does
        // not carry over.
        if (height <= MaxPageSize && width <= MaxPageSize)
        {
            _scale = 1f;
            return;
        }

        float ratio = 1f;
        // Example: 2000x1000 gives ratio 0.5, scale 0.792 and a fitted size of 1584x792. A square
        // page takes the branch below, so 2000x2000 becomes 1584x1584.
        if (width > height)
        {
            ratio = height / width;
            _scale = MaxPageSize / width;
            width = MaxPageSize;
            height = MaxPageSize * ratio;
            return;
        }

        ratio = width / height;
        _scale = MaxPageSize / height;
        height = MaxPageSize;
        width = MaxPageSize * ratio;
    }

    /// <summary>
    /// Starts a new page at the fitted size and advances the page index that image regions are
    /// looked up by.
    /// </summary>
    public override void MoveTo(float width, float height)
    {
        FitToMaxSize(ref width, ref height);
        GroupElement2 page = new GroupElement2();
        page.SetLeft(width);
        page.SetTop(height);
        _page = page;
        _pageIndex++;
    }

    /// <summary>
    /// Same as MoveTo. The style is not read.
    /// </summary>
    public override void MoveToWithStyle(float width, float height, ObjectMap style)
    {
        FitToMaxSize(ref width, ref height);
        GroupElement2 page = new GroupElement2();
        page.SetLeft(width);
        page.SetTop(height);
        _page = page;
        _pageIndex++;
    }

    /// <summary>
    /// Reports one Range to the options owner for each finished page, when an owner is set.
    /// </summary>
    public override void EndFigure()
    {
        _elements.GetItems().Add(_page);
        if (_options.GetOwner() != null)
        {
            _options.GetOwner().Report(new Range(1, 0, Range.RangeKind.Default));
        }
    }

    public override void AppendRect(float left, float top, float right, float bottom)
    {
        // When no entry collection is open, the last closed one is forgotten. A later
        // StrokeWithStyle margin then goes to the outline and not to stale entries.
        if (_lastEntries != null && _entries == null)
        {
            _lastEntries = null;
        }

        Outline2 outline = new Outline2();
        outline.SetLeft(left * _scale);
        outline.SetTop(top * _scale);
        outline.SetRight(right * _scale);
        outline.SetBottom(bottom * _scale);
        _outline = outline;
        _lastOutline = _outline;
    }

    /// <summary>
    /// Builds an outline from whichever style keys are present. Missing keys leave the outline's
    /// defaults.
    /// </summary>
    public override void AppendRectWithStyle(ObjectMap style)
    {
        if (_lastEntries != null && _entries == null)
        {
            _lastEntries = null;
        }

        Outline2 outline = new Outline2();
        if (style.ContainsKey(StyleKey.TabPosition))
        {
            // Each style value is multiplied by _scale except the CorrectionY offset, which is
            // used unscaled.
            outline.SetSpacing((float)style[StyleKey.TabPosition] * _scale);
        }

        if (style.ContainsKey(StyleKey.LineInterval))
        {
            outline.SetThickness((float)style[StyleKey.LineInterval] * _scale);
        }

        if (style.ContainsKey(StyleKey.FirstLineHeight))
        {
            outline.FirstLineHeight = (float)style[StyleKey.FirstLineHeight] * _scale;
        }

        if (style.ContainsKey(StyleKey.RightMargin))
        {
            outline.SetTop((float)style[StyleKey.RightMargin] * _scale);
        }

        if (style.ContainsKey(StyleKey.LeftMargin))
        {
            outline.SetLeft((float)style[StyleKey.LeftMargin] * _scale);
        }

        if (style.ContainsKey(StyleKey.TopMargin))
        {
            outline.SetRight((float)style[StyleKey.TopMargin] * _scale);
            if (style.ContainsKey(StyleKey.CorrectionY))
            {
                // The sum is clamped at zero. For example, a right value of 10 with a correction
                // of -15 gives 0.
                outline.SetRight(Math.Max(outline.GetRight() + (float)style[StyleKey.CorrectionY], 0f));
            }
        }

        if (style.ContainsKey(StyleKey.BottomMargin))
        {
            outline.SetBottom((float)style[StyleKey.BottomMargin] * _scale);
        }

        if (style.ContainsKey(StyleKey.TabsPositions))
        {
            // Inside a batch or region a tab position is its second value, scaled. Otherwise it is
            // the first value, scaled, minus the page's right value; for example, 100 at scale 0.5
            // with page right 20 gives 30. The third value is passed on unscaled.
            foreach (float[] tab in (List<float[]>)style[StyleKey.TabsPositions])
            {
                float position;
                if (_batch != null || _region != null)
                {
                    position = tab[1] * _scale;
                }
                else
                {
                    position = tab[0] * _scale - _page.GetRight();
                }

                outline.AddPoint(position, tab[2]);
            }
        }

        if (style.ContainsKey(StyleKey.HorizontalAlignment))
        {
            outline.SetFill((Alignment3)style[StyleKey.HorizontalAlignment]);
        }

        _outline = outline;
        // Inside an open region the outline joins the region's segments. Otherwise it reaches the
        // page only when AddText runs.
        if (_region != null)
        {
            _region.GetSegments().Add(_outline);
        }

        _lastOutline = _outline;
    }

    public override void ClosePath()
    {
        _outline = null;
    }

    public override void ClipToRect(RectangleF rect)
    {
        TextRegion region = new TextRegion(new RectangleF
        {
            X = rect.X * _scale,
            Y = rect.Y * _scale,
            Width = rect.Width * _scale,
            Height = rect.Height * _scale
        });
        _region = region;
    }

    /// <summary>
    /// Closes an open region by moving it onto the page. When no region is open it does nothing.
    /// </summary>
    public override void Stroke()
    {
        if (_region != null)
        {
            _page.GetChildren().Add(_region);
            _region = null;
        }
    }

    public override void StrokeWithStyle(ObjectMap style)
    {
        float margin;
        if (style.ContainsKey(StyleKey.TopMargin))
        {
            margin = (float)style[StyleKey.TopMargin] * _scale;
            // The scaled top margin grows the scale of the last closed entries. If there are none,
            // it becomes the bottom of the last outline.
            if (_lastEntries != null)
            {
                EntryCollection6 entries = _lastEntries;
                entries.SetScale(entries.GetScale() + margin);
            }
            else if (_lastOutline != null)
            {
                _lastOutline.SetBottom(margin);
            }
        }

        ItemGroup2 group = new ItemGroup2();
        // Inside a batch, the enclosing group is saved and the new one is marked active. Outside a
        // batch, the previous group reference is simply replaced.
        if (_batch != null)
        {
            _groupStack.Push(_itemGroup);
            group.SetActive(true);
        }

        _itemGroup = group;
    }

    public override void Clip()
    {
        // A group opened inside a batch is added to that batch and the enclosing group is
        // restored. Only groups opened inside a batch are pushed, so the stack stays paired.
        if (_groupStack.Count > 0 && _batch != null)
        {
            _batch.GetItems().Add(_itemGroup);
            _itemGroup = _groupStack.Pop();
            return;
        }

        _page.GetChildren().Add(_itemGroup);
        _itemGroup = null;
        // When no batch is open, a red caption taken from StringDecoder2 is also added to the page
        // as a separate outline.
        if (_batch == null)
        {
            TextStyle4 notice = new TextStyle4();
            notice.SetCaption(StringDecoder2.GetString(1580706482));
            notice.SetForeColor(Color.Red);
            Outline2 outline = new Outline2();
            outline.GetSegments().Add(notice);
            _page.GetChildren().Add(outline);
        }
    }

    public override void SetWidthWithStyle(float width, ObjectMap style)
    {
        EntryCollection6 entries = new EntryCollection6();
        if (_entryStack != null)
        {
            // The enclosing collection is pushed even when it is null. This lets Reset restore the
            // "no collection open" state exactly.
            _entryStack.Push(_entries);
        }

        entries.SetScale(width * _scale);
        _entries = entries;
    }

    /// <summary>
    /// Closes the current entry collection: it becomes _lastEntries, joins the open item group if
    /// any, and the enclosing collection is restored.
    /// </summary>
    public override void Reset()
    {
        _lastEntries = _entries;
        if (_itemGroup != null)
        {
            _itemGroup.GetItems().Add(_entries);
        }

        if (_entryStack.Count > 0)
        {
            _entries = _entryStack.Pop();
            return;
        }

        _entries = null;
    }

    public override void SetFont(ElementKey key)
    {
        _currentKey = key;
    }

    public override void Commit()
    {
        _currentKey = null;
    }

    /// <summary>
    /// The enclosing batch is pushed only when one exists. An empty stack at End therefore means
    /// the outermost batch is closing. The style is not read.
    /// </summary>
    public override void BeginBatch(float width, ObjectMap style, bool enabled)
    {
        ItemBatch batch = new ItemBatch();
        if (_batch != null)
        {
            _batchStack.Push(_batch);
        }

        batch.SetScale(width * _scale);
        batch.SetEnabled(enabled);
        _batch = batch;
    }

    public override void End()
    {
        // The closing batch is added to the open entry collection. If no collection is open, the
        // batch is not attached anywhere.
        if (_entries != null)
        {
            _entries.GetEntries().Add(_batch);
        }

        if (_batchStack.Count > 0)
        {
            _batch = _batchStack.Pop();
            return;
        }

        _batch = null;
    }

    public override void SetIndex(int index, ObjectMap style)
    {
    }

    public override void DrawString(string text, ObjectMap style)
    {
        TextFont font = (TextFont)style[StyleKey.Font];
        Color foreColor = style.ContainsKey(StyleKey.Color) ? (Color)style[StyleKey.Color] : Color.Black;
        Color backColor = style.ContainsKey(StyleKey.Highlight) ? (Color)style[StyleKey.Highlight] : Color.White;
        // Letter spacing is rounded to two decimals. For example, 1.2345 becomes 123.45, which
        // rounds to 123 and gives 1.23.
        float letterSpacing = style.ContainsKey(StyleKey.LetterSpacing) ? (float)Math.Round((float)style[StyleKey.LetterSpacing] * 100f) / 100f : 0f;
        float width = style.ContainsKey(StyleKey.Width) ? (float)style[StyleKey.Width] : 0f;
        float baseLine = style.ContainsKey(StyleKey.BaseLine) ? (float)style[StyleKey.BaseLine] : 0f;
        AddText(text, font, string.Empty, 0f, false, false, letterSpacing, foreColor, backColor, width, baseLine);
    }

    /// <summary>
    /// Splits the text into bidi runs and appends one text style per run to the given outline, with
    /// optional field runs placed before it.
    /// </summary>
    private void AppendRuns(string text, TextFont font, string name, float size, bool bold, bool italic, float letterSpacing, Color foreColor, Color backColor, Outline2 outline, float width, float baseLine)
    {
        if (_batch != null)
        {
            // Inside a batch, carriage returns become spaces so that a run stays on one line.
            text = text.Replace('\r', ' ');
        }

        foreach (BidiText.BidiRun run in BidiText.BuildBidiRuns(text))
        {
            TextStyle4 style;
            if (_currentKey != null)
            {
                style = new IDeclaration(_currentKey);
            }
            else
            {
                style = new TextStyle4();
            }

            style.SetCaption(run.GetText());
            style.SetIsRequired(run.GetIsRtl());
            style.SetOpacity(letterSpacing);
            // A left-to-right run that contains any character below space or above 127 is marked
            // locked. Right-to-left runs are not checked.
            if (!style.GetIsRequired())
            {
                string caption = run.GetText();
                for (int index = 0; index < caption.Length; index++)
                {
                    char symbol = caption[index];
                    if (symbol < ' ' || symbol > 127)
                    {
                        style.SetIsLocked(true);
                        break;
                    }
                }
            }

            // A font's own size overrides the size argument.
            if (font != null)
            {
                size = font.GetSize();
            }

            // A new font object (or field parsing being on) clears the flag. This lets the new
            // font be enlarged once.
            if (_parseFields || !ReferenceEquals(_lastFont, font))
            {
                _fontScaled = false;
            }

            // A non-zero baseline enlarges the size 1.5 times and rounds it to the nearest half:
            // 10 becomes 15, and 11 becomes 16.5. Because SetSize below writes this back into the
            // shared font, the flag stops a second run with the same font from growing it again,
            // for example from 15 to 22.5.
            if (!baseLine.Equals(0f))
            {
                style.SetWeight(baseLine);
                size = _fontScaled ? size : (float)Math.Round(size * 1.5f * 2f) / 2f;
                _fontScaled = font != null;
            }
            else
            {
                _fontScaled = false;
            }

            _lastFont = font;
            if (font != null)
            {
                style.SetHandler(font);
                font.SetSize(size);
                style.SetSpacing(width);
            }

            style.SetForeColor(foreColor);
            style.SetBackColor(backColor);
            // Outside a region, when field parsing is on, ParseToken may return a field from the
            // caption. In that case the field is added before the run, and the run keeps the
            // caption that ParseToken leaves.
            if (_region == null && !string.IsNullOrEmpty(style.GetCaption()) && _parseFields)
            {
                string caption = style.GetCaption();
                FieldRun field = FieldRun.ParseToken(ref caption);
                if (field != null)
                {
                    style.SetCaption(caption);
                    field.SetHandler(font);
                    field.SetForeColor(foreColor);
                    outline.GetSegments().Add(field);
                }
            }

            outline.GetSegments().Add(style);
        }
    }

    private void AddText(string text, TextFont font, string name, float size, bool bold, bool italic, float letterSpacing, Color foreColor, Color backColor, float width, float baseLine)
    {
        AppendRuns(text, font, name, size, bold, italic, letterSpacing, foreColor, backColor, _outline, width, baseLine);
        // Inside a region the outline is already in the region's segments, so it is added to the
        // page only when no region is open.
        if (_region == null)
        {
            _page.GetChildren().Add(_outline);
        }
    }

    internal void AddImage(PointF location, SizeF size, byte[] data, bool keepRatio, bool inline, bool selected)
    {
        PositionedElement2 image = new PositionedElement2();
        image.SetSize(new SizeF(size.Width * _scale, size.Height * _scale));
        image.SetData(data);
        image.SetSelected(selected);
        image.Index = _imageIndex;
        image.SetLocation(new PointF(location.X * _scale, location.Y * _scale));
        RectangleF bounds = new RectangleF(location.X * _scale, location.Y * _scale, size.Width * _scale, size.Height * _scale);
        // The image's parent becomes the key of an intersecting region on the current page. When
        // several intersect, the last one enumerated wins. Rectangles that only touch give an
        // empty intersection and do not count.
        if (_regionsByPage.ContainsKey(_pageIndex))
        {
            foreach (KeyValuePair<ElementKey, RectangleF> region in _regionsByPage[_pageIndex])
            {
                if (!RectangleF.Intersect(bounds, region.Value).IsEmpty)
                {
                    image.SetParent(region.Key);
                }
            }
        }

        _page.GetChildren().Add(image);
    }

    public override void SetRegions(IDictionary<int, IDictionary<ElementKey, RectangleF>> regions)
    {
        _regionsByPage = regions;
    }

    /// <summary>
    /// Removes every StyledElement3 child that has no children, pruning each subtree first so that
    /// branches made only of empty nodes disappear. The index advances only when a child is kept,
    /// because a removal shifts the next child into the same slot. Children of other types stay,
    /// and the root itself is never removed.
    /// </summary>
    private void RemoveEmptyNodes(ref StyledElement3 node)
    {
        int index = 0;
        while (index < node.GetChildCount())
        {
            StyledElement3 child = node[index] as StyledElement3;
            if (child == null)
            {
                index++;
                continue;
            }

            if (child.GetChildCount() == 0)
            {
                node.RemoveChild(child);
            }
            else
            {
                RemoveEmptyNodes(ref child);
                if (child.GetChildCount() == 0)
                {
                    node.RemoveChild(child);
                }
                else
                {
                    index++;
                }
            }
        }
    }

    public override void DrawMap(StyledElement3 root, Dictionary<GraphicsPath2, int> paths)
    {
        RemoveEmptyNodes(ref root);
        LineLayout2 layout = new LineLayout2();
        List<LineLayout2.PlacedItem> items = null;
        // Full-page mode renders the whole page as one item. Otherwise LineLayout2 splits the tree
        // into placed items. Dividing by _scale recovers the unscaled page size that the item
        // bounds use.
        if (_options.GetSettings().IsFullPageMode())
        {
            items = new List<LineLayout2.PlacedItem>
            {
                new LineLayout2.PlacedItem(root, new RectangleF(0f, 0f, _page.GetLeft() / _scale, _page.GetTop() / _scale))
            };
        }
        else
        {
            items = layout.BuildLines(root, new SizeF(_page.GetLeft() / _scale, _page.GetTop() / _scale), _options.IsEnabled());
        }

        // Pixels per bounds unit are resolution/96. For example, 300 gives 3.125, so a width of
        // 100 becomes 312.5, which rounds to 312.
        int resolution = _options.GetSettings().IsFullPageMode() ? 300 : _options.GetBufferSize();
        float factor = resolution / 96f;
        ElementRenderer4 renderer = new ElementRenderer4(null);
        foreach (LineLayout2.PlacedItem item in items)
        {
            RectangleF bounds = item.Bounds();
            if (bounds.Width <= 0f || bounds.Height <= 0f)
            {
                continue;
            }

            _imageIndex++;
            int width = (int)Math.Round(bounds.Width * factor);
            int height = (int)Math.Round(bounds.Height * factor);
            // Tiny positive sizes that round to zero are raised to one pixel, because a Bitmap
            // cannot have zero width or height.
            if (bounds.Width * factor > 0f && width == 0)
            {
                width = 1;
            }

            if (bounds.Height * factor > 0f && height == 0)
            {
                height = 1;
            }

            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                bitmap.SetResolution(resolution, resolution);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.SmoothingMode = SmoothingMode.HighQuality;
                    graphics.FillRectangle(Brushes.White, 0, 0, bitmap.Width, bitmap.Height);
                    // Scales by 0.75 and shifts so that the item's corner lands at the origin.
                    // With bounds.X equal to 40, x = 40 maps to 0 and x = 140 maps to 75.
                    using (Matrix matrix = new Matrix(0.75f, 0f, 0f, 0.75f, -bounds.X * 0.75f, -bounds.Y * 0.75f))
                    {
                        graphics.Transform = matrix;
                    }
                    renderer.Render(item.Node(), graphics, null);
                    using (MemoryStream stream = new MemoryStream())
                    {
                        bitmap.Save(stream, ImageFormat.Jpeg);
                        try
                        {
                            // The image is placed at the unscaled bounds, with each side at least
                            // 1, and AddImage applies _scale. A failure is written to the console
                            // and rethrown.
                            AddImage(new PointF(bounds.X, bounds.Y), new SizeF(Math.Max(bounds.Width, 1f), Math.Max(bounds.Height, 1f)), stream.ToArray(), true, true, true);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            throw;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The builder holds nothing to release, so Dispose, DrawShape and Flush do nothing.
    /// </summary>
    public override void Dispose()
    {
    }

    public override void DrawShape(MultiLineLabel label)
    {
    }

    public override void Flush()
    {
    }
}
