/*
 * Visits a page's elements and rebuilds them into a tree of containers and layout nodes, moving
 * coordinates into page space, splitting text into per-character elements and dropping content
 * outside the visible clip area. BeginPage must run first: it sets the page size, creates the root
 * container and layout node, and resets the id counter that every later element draws from.
 * Begin/End pairs for groups, paths, annotations and tags push and pop shared stacks of
 * containers, transforms, clip rectangles, groups and nodes, so visits must be balanced.
 * Characters normally go to the current layout node and other elements go to the container on top
 * of the stack. When rotated-text splitting is on, SyncGroups opens a fresh layout node holding
 * copies of the open groups whenever a text run's angle changes or a run is restarted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class DocumentRenderer3 : ElementVisitor
{
    /// <summary>
    /// Page height in page units, set by BeginPage; used in every vertical flip of the form (x, y)
    /// -&gt; (x, pageHeight - y).
    /// </summary>
    private float pageHeight;
    /// <summary>
    /// Shared export settings. DrawText may switch rotated-text splitting on in this object, so the
    /// change is seen by all later calls.
    /// </summary>
    internal ExportOptions2 options;
    private bool rasterizing;

    /// <summary>
    /// Running id counter, reset to 0 per page. Each id comes from incrementing it, so ids are
    /// unique within a page but repeat across pages.
    /// </summary>
    private int elementId;

    /// <summary>
    /// Layout node that receives character elements; replaced whenever SyncGroups creates a node
    /// and restored when a tag's node is popped.
    /// </summary>
    private LayoutNode2 currentNode;
    /// <summary>
    /// Most recently created layout node; EndLayer marks it hidden.
    /// </summary>
    private LayoutNode2 lastNode;
    /// <summary>
    /// Angle of the open text run. SyncGroups compares it with the incoming angle to decide whether
    /// a new run is needed.
    /// </summary>
    private float currentAngle;
    /// <summary>
    /// True while characters are being added to the current run; non-text elements and
    /// RestartTextRun clear it so the next text starts a new run.
    /// </summary>
    private bool textRunOpen;

    /// <summary>
    /// Containers that receive non-text elements; the top is the current parent. SyncGroups may
    /// clear and rebuild this stack from group copies.
    /// </summary>
    private readonly Stack<Container3> containers = new Stack<Container3>();
    /// <summary>
    /// Accumulated transforms, each already composed with its parent, so the top is the full
    /// current transform.
    /// </summary>
    private readonly Stack<TransformMatrix2> transforms = new Stack<TransformMatrix2>();
    /// <summary>
    /// When true, a failed bitmap allocation is retried with smaller dimensions.
    /// </summary>
    internal bool retryOnLowMemory = true;
    /// <summary>
    /// Clip bounds of open groups in page space; GetVisibleRect intersects them all with the page.
    /// </summary>
    private readonly Stack<RectangleF> clipRects = new Stack<RectangleF>();
    private readonly Stack<LayoutNode2> nodes = new Stack<LayoutNode2>();
    /// <summary>
    /// One entry per tag of the kind SyncGroups handles, recording whether that tag pushed a layout
    /// node, so EndTag pops only what BeginTag pushed.
    /// </summary>
    private readonly Stack<bool> tagNodes = new Stack<bool>();
    /// <summary>
    /// Open groups, innermost on top; SyncGroups walks it to build matching copies.
    /// </summary>
    private readonly Stack<GroupElement2> groups = new Stack<GroupElement2>();
    /// <summary>
    /// Page bounds at the origin; Empty until BeginPage runs, which would make the visible area
    /// empty.
    /// </summary>
    private RectangleF pageRect = RectangleF.Empty;

    public DocumentRenderer3()
    {
    }

    /// <summary>
    /// Is the char relates to the accents
    /// </summary>
    /// <param name="value">The char.</param>
    /// <returns>If char relates to the accents - <c>true</c>, otherwise <c>false</c>.</returns>
    private bool IsAccent(char value)
    {
        // Both text paths use this when splitting is on: an accent character is wrapped in
        // RestartTextRun calls so it lands in its own run.
        switch (value)
        {
            // grave accent
            case '\u0060':
            // modifier letter circumflex accent
            case '\u02C6':
            // modifier letter acute accent
            case '\u02CA':
            // modifier letter grave accent
            case '\u02CB':
            // modifier letter low grave accent
            case '\u02CE':
            // modifier letter low acute accent
            case '\u02CF':
            // double acute accent
            case '\u02DD':
            // modifier letter cross accent
            case '\u02DF':
            // modifier letter middle grave accent
            case '\u02F4':
            // modifier letter middle double grave accent
            case '\u02F5':
            // modifier letter middle double acute accent
            case '\u02F6':
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Gets a value indicating whether images are rasterized into bitmaps.
    /// </summary>
    /// <returns>
    /// <c>true</c> if images are rasterized.
    /// </returns>
    public bool GetRasterizing()
    {
        return rasterizing;
    }

    /// <summary>
    /// Sets a value indicating whether images are rasterized into bitmaps.
    /// </summary>
    /// <value>
    /// <c>true</c> to rasterize images.
    /// </value>
    public void SetRasterizing(bool value)
    {
        // Affects DrawImage, which then draws images into bitmaps, and CreateGroup, which then
        // skips the image unit-square transform.
        rasterizing = value;
    }

    /// <summary>
    /// Runs a full visit of the box through this renderer and returns the layout node left on top
    /// of the node stack, which is the page root when every tag-pushed node has been popped.
    /// </summary>
    internal LayoutNode2 EndLayer(ResizableBox box)
    {
        box.Accept(this);

        var node = nodes.Pop();
        if (node == null) throw new ArgumentException(StringTable5.Lookup(-844751484));

        // The node created last, the root or the last SyncGroups node, is hidden before the result
        // is returned.
        if (lastNode != null)
            lastNode.SetHidden(true);

        return node;
    }

    /// <summary>
    /// Resets per-page state. The root container and root layout node are pushed together so
    /// elements and characters both have a parent before any group or tag opens.
    /// </summary>
    public override void BeginPage(ResizableBox page)
    {
        pageRect = new RectangleF(0, 0, page.GetWidth(), page.GetHeight());

        // An empty ancestor node serves as the root container; the layout node wraps it, and both
        // current and last node start there.
        var root = new AncestorNode(new Element4[0]);
        LayoutNode2 node = new LayoutNode2(root, true);
        lastNode = currentNode = node;

        nodes.Push(node);
        containers.Push(root);
        elementId = 0;

        pageHeight = page.GetHeight();
    }

    /// <summary>
    /// The copy is added to the current parent, then becomes the parent for nested elements.
    /// CreateGroup also pushes the group's transform and, for a non-empty clip, its clip bounds;
    /// EndGroup undoes both.
    /// </summary>
    public override void BeginGroup(GroupElement2 source)
    {
        GroupElement2 group = CreateGroup(source);
        containers.Peek().Add(group);

        groups.Push(group);
        containers.Push(group);
    }

    public override void EndGroup(GroupElement2 source)
    {
        // A clip rectangle exists only when ApplyClip found non-empty bounds, in which case the
        // stored group clip is non-null, so the clip pop mirrors the push in CreateGroup.
        if (groups.Peek().GetClip() != null && clipRects.Count > 0)
        {
            clipRects.Pop();
        }
        PopTransform();

        GroupElement2 group = groups.Pop();

        // With splitting on, the closing group takes the current counter value as its id.
        if (options.GetSplitRotatedText())
            group.SetId(elementId.ToString());

        containers.Pop();
    }

    public override void DrawText(TextElement text)
    {
        // Builds the text-to-page matrix. Outside Rearrange mode, a text transform is first
        // flipped vertically, then the whole is flipped into page space with pageHeight, and
        // finally the group transform is appended. In Rearrange mode only the group transform is
        // applied.
        TransformMatrix2 matrix = text.GetTransform() == null ? new TransformMatrix2() : text.GetTransform().Clone();

        if (options.GetMode() != OutputMode.Rearrange)
        {
            if (text.GetTransform() != null)
            {
                matrix.Multiply(new TransformMatrix2(1, 0, 0, -1, 0, 0), MatrixOrder.Prepend);
            }
            matrix.Multiply(new TransformMatrix2(1, 0, 0, -1, 0, pageHeight), MatrixOrder.Append);
        }
        matrix.Multiply(GetCurrentTransform(), MatrixOrder.Append);

        TransformMatrix2 charMatrix = null;

        // Horizontal or Vertical
        TextElement element;
        float angle;
        // Angle in degrees from the matrix's second row: M21 = 1, M22 = 0 gives atan2(1, 0) = 90.
        // Outside Rearrange mode only the text's own transform counts, so a rotated group does not
        // rotate the angle.
        if (options.GetMode() == OutputMode.Rearrange)
        {
            angle = (float)(Math.Atan2(matrix.M21(), matrix.M22()) * 180 / Math.PI);
        }
        else
        {
            angle = text.GetTransform() == null ? 0 : (float)(Math.Atan2(text.GetTransform().M21(), text.GetTransform().M22()) * 180 / Math.PI);
        }

        // Text stroked with a pen at least one unit wide counts as bold when the matching option
        // is on; the flag is passed to TryCreateFont.
        bool isBold = options.GetDetectFakeBold() && text.GetPen() != null && text.GetPen().GetWidth() >= 1f;

        // Do we need support vertical char extracting?
        if (options.GetMode() == OutputMode.Rearrange && !options.GetSplitRotatedText())
        {
            // A vertical run (90 or -90 degrees, within 0.1) switches splitting on in the shared
            // options. Nothing here turns it off, so all later text is split too.
            if (Math.Abs(angle - 90f) < 0.1 || Math.Abs(angle + 90f) < 0.1)
            {
                options.SetSplitRotatedText(true);
            }
        }

        bool isSlanted = false;
        // Angles within 0.1 degree of zero are treated as horizontal.
        if (Math.Abs(angle) > 0.100000001490116)
        {
            // A tilt between 5 and 20 degrees on a non-italic font is treated as slanted text and
            // handled as horizontal, with the italic flag passed to TryCreateFont instead of
            // rotating.
            if (Math.Abs(angle) > 5 && Math.Abs(angle) < 20 && !text.GetFont().IsItalic())
            {
                isSlanted = true;
            }
            else
            {
                // Larger angles either become per-character rotated text, when splitting is on and
                // advances exist, or, in Reuse mode, a single numbered shape. In any other case
                // the text falls through to the horizontal path.
                if (options.GetSplitRotatedText() && text.GetWidths() != null)
                {
                    DrawRotatedText(text, matrix, -angle);
                    return;
                }
                else if (options.GetMode() == OutputMode.Reuse)
                {
                    containers.Peek().Add(RegionGeometry.CreateNumberedShape(text, ref elementId, matrix));
                    return;
                }
            }
        }

        //Here we have only horizontal char extracting.
        SyncGroups(null, 0);
        textRunOpen = true;

        //Current position of char.
        charMatrix = matrix;

        var location = matrix.TransformPoint(text.GetLocation());

        int i, index;
        float advance, offset, shift;
        string content;
        PointF position;
        RectangleF visible;
        bool isRotated;
        StyledFont font;
        // A zero font size makes the whole text invisible, so nothing is emitted.
        if (!TryCreateFont(text, charMatrix, out isRotated, out font, isSlanted, isBold))
        {
            return;
        }

        content = text.GetText();
        visible = GetVisibleRect();

        // Counts leading spaces that carry the -1 "use glyph width" marker when the font's space
        // has no width; these are skipped by the main loop. Counting stops at the first character
        // that fails either test.
        var skipped = 0;
        if (text.GetWidths() != null)
        {
            MeshData.MeshChannelMap widths = new MeshData.MeshChannelMap(text.GetWidths(), content.Length, null);

            for (i = 0; i < widths.Count(); i++)
            {
                if (i >= content.Length || content[i] != ' ' || !TextBlockGeometry.HasZeroSpaceWidth(font))
                {
                    break;
                }
                if (!widths.GetWeight(i).Equals(-1f))
                {
                    break;
                }
                skipped++;
            }

            float consumed = 0;
            var count = widths.Count();
            // Walks each advance entry. consumed accumulates advances of processed characters,
            // including hidden and skipped ones, so later characters keep their positions.
            for (index = skipped; index < count; index++)
            {
                position = location;
                if (index >= content.Length)
                {
                    continue;
                }

                char ch;
                ch = content[index];

                float glyphWidth;
                glyphWidth = text.GetFont().MeasureSize(ch.ToString()).Width;
                advance = widths.GetWeight(index);

                // Zero-advance, zero-width characters are dropped unless they are spaces,
                // combining diacritical marks (U+0300 to U+036F) or in the U+0900 to U+097F block.
                // Skipping here does not add to consumed.
                if (advance.Equals(0f) && glyphWidth.Equals(0f) && !ArrayHelper.IsSpaceChar(ch) && !(ch >= '\u0300' && ch <= '\u036F') && !(ch >= '\u0900' && ch <= '\u097F'))
                    continue;
                // Directional embedding and override controls U+202A to U+202E are never emitted.
                if (ch >= '\u202A' && ch <= '\u202E')
                    continue;
                // In Rearrange mode a character the font cannot draw is skipped but its advance
                // still counts.
                if (options.GetMode() == OutputMode.Rearrange && ReferenceEquals(font.Font().GetCharMap().GetGlyph(ch), font.Font().GetCharMap().GetMissingGlyph()))
                {
                    consumed += advance;
                    continue;
                }

                // An advance of -1 means "use the measured glyph width".
                advance = !advance.Equals(-1f) ? advance : glyphWidth;
                offset = widths.GetOffset(index);
                shift = widths.GetScale(index);
                var size = font.MeasureSize(ch.ToString());

                if (size.Height == 0.0)
                {
                    size.Height = (float)(font.Font().GetAscender() - font.Font().GetDescender()) / font.Font().GetUnitsPerEm();
                }
                // Width is the glyph width scaled by M11. For a non-uniform scale the height is
                // scaled by M22/M11: M11 = 2, M22 = 4 doubles the measured height.
                size = new SizeF(Math.Abs(charMatrix.M11() * glyphWidth), isRotated ? size.Height * charMatrix.M22() / charMatrix.M11() : size.Height);
                // X is the run start plus scaled offset and scaled consumed advances; absolute
                // values keep a mirrored matrix from moving characters left. Y moves up by the
                // entry's shift.
                position = new PointF((float)(position.X + Math.Abs(charMatrix.M11() * offset) + Math.Abs(charMatrix.M11() * consumed)), position.Y - shift);

                // Zero-width characters get a tiny width so they still form a rectangle; a space
                // instead gets the font's space width unless it is the sole entry in Rearrange
                // mode.
                if (size.Width == 0f && options.GetMode() == OutputMode.Rearrange && count == 1)
                {
                    size.Width = 0.0001f;
                }
                else if (size.Width == 0f)
                {
                    if (ArrayHelper.IsSpaceChar(ch))
                    {
                        size.Width = TextBlockGeometry.GetSpaceWidth(font);
                    }
                    else
                    {
                        size.Width = 0.0001f;
                    }
                }

                // Fraction of the ascent that must stay visible. It is 0.5 except in Reuse mode
                // with small ascents: below 10 it is 0.8, below 12 it is 0.7, below 15 it is 0.6.
                // With ascent 11 in Reuse mode a character needs more than 7.7 units visible.
                var ratio = 0.5f;
                if (options.GetMode() == OutputMode.Reuse && font.Ascent() < 10)
                {
                    ratio = 0.8f;
                }
                else if (options.GetMode() == OutputMode.Reuse && font.Ascent() < 12)
                {
                    ratio = 0.7f;
                }
                else if (options.GetMode() == OutputMode.Reuse && font.Ascent() < 15)
                {
                    ratio = 0.6f;
                }

                // Outside Rearrange mode, under a clip, a character whose visible height is at
                // most ascent times ratio is dropped; its advance still counts.
                if (options.GetMode() != OutputMode.Rearrange && clipRects.Count > 0)
                {
                    var visiblePart = RectangleF.Intersect(visible, new RectangleF(new PointF(position.X, position.Y - font.Ascent()), size));

                    if (visiblePart.Height <= font.Ascent() * ratio)
                    {
                        consumed += advance;
                        continue;
                    }
                }

                // A space in a zero-space-width font is dropped when its box is at least a normal
                // space wide, unless spaces are preserved or the mode is Reuse.
                if (ch == ' ' && TextBlockGeometry.HasZeroSpaceWidth(font) && size.Width >= font.GetCharWidth(' ') && !options.GetPreserveSpaces() && options.GetMode() != OutputMode.Reuse)
                {
                    consumed += advance;
                    continue;
                }

                var symbol = ch.ToString();

                // One element per character, carrying the source colours and render mode.
                element = new TextElement(font, text.GetFillColor(), text.GetStrokeColor(), position, symbol, size, text.GetRenderMode());

                int id;
                // Pre-increment so the first character on a page gets id 1.
                elementId = id = elementId + 1;
                element.SetId(id.ToString());

                element.SetWordSpacing(text.GetWordSpacing());
                element.SetCharSpacing(text.GetCharSpacing());

                var visibleChar = true;

                // With splitting on, a character wider than one and a half times its advance, or
                // an accent, gets a run of its own: the run restarts before it and again after it.
                var separate = options.GetSplitRotatedText() && (glyphWidth > 1.5f * advance || IsAccent(ch));

                if (separate)
                {
                    RestartTextRun();
                }

                // Exclude current char from out used area.
                if (clipRects.Count > 0 && options.GetMode() == OutputMode.Rearrange)
                {
                    // The character box spans from ascent above the baseline down by its height.
                    var charRect = new RectangleF(new PointF(position.X, position.Y - font.Ascent()), size);
                    var charVisible = RectangleF.Intersect(visible, charRect);

                    var extent = charVisible.Width + charVisible.Height;

                    // When the clip cuts off the character's lower part by more than a unit on
                    // each measure, it is kept and tagged with the visible height, visible bottom
                    // minus character top, as an invariant-culture string.
                    if (!extent.Equals(0f) && (Math.Ceiling(charVisible.Bottom) + 1.0) < Math.Floor(charRect.Bottom - ratio) && (Math.Ceiling(charRect.Bottom - charVisible.Bottom) + 1.0) < Math.Floor(size.Height))
                    {
                        element.GetAttributes().SetValue(StringTable5.Lookup(-844711816), (visible.Bottom - charRect.Top).ToString(StringTable5.Lookup(-844748302), CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        // Otherwise a character showing no more than ascent times ratio is hidden;
                        // its advance still counts below.
                        if (charVisible.Height <= font.Ascent() * ratio)
                        {
                            visibleChar = false;
                        }
                    }
                }

                // Visible characters are emitted, except in Reuse mode where a character equal to
                // the looked-up string is left out when the font's space has no width.
                if (visibleChar && !(element.GetText() == StringTable5.Lookup(-844756260) && options.GetMode() == OutputMode.Reuse && TextBlockGeometry.HasZeroSpaceWidth(font)))
                {
                    // As shapes, the character goes into the current container under a second, new
                    // id; otherwise it joins the current layout node's text.
                    if (options.GetTextAsShapes())
                    {
                        Container3 container = containers.Peek();
                        elementId = id = elementId + 1;
                        container.Add(RegionGeometry.CreateShape(element, id));
                    }
                    else
                    {
                        currentNode.AddItem(element);
                    }

                    if (isRotated)
                    {
                        element.SetScaleMatrix(charMatrix.Clone());
                    }
                    // Advance is stored in page units by scaling with M11.
                    element.SetAdvance(charMatrix.M11() * advance);
                    if (separate)
                    {
                        RestartTextRun();
                    }
                }

                consumed += advance;
            }
        }
        else
        {
            // Without per-character advances the whole string is emitted as one element. A stored
            // size more than twice too small in width is replaced whole; one more than twice too
            // small in height only gets its height replaced; a zero size becomes the measured
            // size.
            var measured = font.MeasureSize(text.GetText());
            if (!text.GetSize().Width.Equals(0f) && !text.GetSize().Height.Equals(0f))
            {
                if (measured.Width / text.GetSize().Width > 2)
                {
                    text.SetSize(measured);
                }
                else if (measured.Height / text.GetSize().Height > 2)
                {
                    text.SetSize(new SizeF(text.GetSize().Width, measured.Height));
                }
            }
            else
            {
                text.SetSize(measured);
            }

            // Under a clip, text whose box misses the visible area entirely is dropped.
            if (clipRects.Count > 0)
            {
                RectangleF bounds = new RectangleF(location, text.GetSize());

                var visiblePart = RectangleF.Intersect(visible, bounds);
                if (visiblePart.IsEmpty)
                {
                    return;
                }
            }

            var textElement = new TextElement(font, text.GetFillColor(), text.GetStrokeColor(), location, text.GetText(), text.GetSize(), text.GetRenderMode());

            int id;
            elementId = id = elementId + 1;
            textElement.SetId(id.ToString());

            textElement.SetWordSpacing(text.GetWordSpacing());
            textElement.SetCharSpacing(text.GetCharSpacing());
            // The advance uses charMatrix, which is the full text matrix set before font creation.
            textElement.SetAdvance(charMatrix.M11() * text.GetSize().Width);

            if (options.GetTextAsShapes())
            {
                Container3 container = containers.Peek();
                elementId = id = elementId + 1;
                container.Add(RegionGeometry.CreateShape(textElement, id));
            }
            else
            {
                currentNode.AddItem(textElement);
            }
        }
    }

    /// <summary>
    /// Emits one element per character of rotated text, each placed as the axis-aligned box around
    /// its rotated cell. DrawText passes the negated angle, so SyncGroups here receives the
    /// original angle and stores it on the new node.
    /// </summary>
    public void DrawRotatedText(TextElement text, TransformMatrix2 matrix, float angle)
    {
        SyncGroups(null, -angle);
        textRunOpen = true;

        TextElement element = text;
        // The source element itself takes an id before any character is emitted.
        int id = elementId + 1;

        elementId = id;
        element.SetId(id.ToString());

        var origin = text.GetLocation();
        // Scale is the length of the matrix's first row: M11 = 0, M12 = 2 gives 2, so a 10-unit
        // font becomes 20 units.
        float scale = (float)Math.Sqrt(Math.Pow(matrix.M11(), 2) + Math.Pow(matrix.M12(), 2));

        // Without advances only the run change and the id take effect.
        if (text.GetWidths() == null)
        {
            return;
        }

        var widths = new MeshData.MeshChannelMap(text.GetWidths(), text.GetText().Length, null);
        float consumed = 0;
        StyledFont font = new StyledFont(scale * text.GetFont().Size(), text.GetFont().Style(), text.GetFont().Font());
        for (int index = 0; index < widths.Count(); index++)
        {
            if (index >= text.GetText().Length)
            {
                continue;
            }

            var position = origin;

            var advance = widths.GetWeight(index);
            var offset = widths.GetOffset(index);

            StyledFont sourceFont = text.GetFont();
            var measuredSymbol = text.GetText()[index].ToString();
            var size = sourceFont.MeasureSize(measuredSymbol);
            if (size.Height == 0.0)
            {
                // A zero measured height falls back to ascender minus descender over units per em;
                // a zero width falls back to the advance.
                size.Height = (float)(text.GetFont().Font().GetAscender() - text.GetFont().Font().GetDescender()) / text.GetFont().Font().GetUnitsPerEm();
            }
            if (size.Width == 0f)
            {
                size.Width = advance;
            }
            // Positions stay in unrotated text space here; offset and consumed advances are not
            // scaled because the matrix below carries the scale.
            position = new PointF(position.X + offset + consumed, position.Y);

            var separate = options.GetSplitRotatedText() && (size.Width > 1.5f * advance || IsAccent(text.GetText()[index]));

            string symbol = text.GetText()[index].ToString();

            // Rotates by the original angle and combines with the text matrix; two opposite
            // corners are mapped and their min and abs differences give the output box.
            var rotation = new TransformMatrix2();
            rotation.Rotate(-angle);
            rotation.Multiply(matrix);
            var array = new PointF[2];
            array[0] = position;
            array[1] = new PointF(position.X + size.Width, position.Y + size.Height);
            var points = array;
            rotation.TransformPoints(points);
            var charElement = new TextElement(font, text.GetFillColor(), text.GetStrokeColor(), new PointF((float)Math.Min(points[0].X, points[1].X), (float)Math.Min(points[0].Y, points[1].Y)), symbol, new SizeF((float)Math.Abs((double)(points[0].X - points[1].X)), (float)Math.Abs((double)(points[0].Y - points[1].Y))), text.GetRenderMode());

            int charId;
            elementId = charId = elementId + 1;
            charElement.SetId(charId.ToString());

            charElement.SetWordSpacing(text.GetWordSpacing());
            charElement.SetCharSpacing(text.GetCharSpacing());
            if (separate)
            {
                RestartTextRun();
            }
            currentNode.AddItem(charElement);

            charElement.SetAdvance(scale * advance);

            if (separate)
            {
                RestartTextRun();
            }
            consumed += advance;
        }
    }

    /// <summary>
    /// Closing the run first forces SyncGroups past its early return, so with splitting on a fresh
    /// layout node with group copies is made even at an unchanged angle.
    /// </summary>
    private void RestartTextRun()
    {
        textRunOpen = false;
        SyncGroups(null, 0);
        textRunOpen = true;
    }

    /// <summary>
    /// The path copy becomes the current container so its sub-elements nest inside it until
    /// EndPath.
    /// </summary>
    public override void BeginPath(PathElement source)
    {
        PathElement path = CreatePath(source);
        AddElement(path);
        containers.Push(path);
    }

    /// <summary>
    /// After its contents are added, the path is removed again if its transformed bounds miss the
    /// visible area.
    /// </summary>
    public override void EndPath(PathElement source)
    {
        var path = (PathElement)containers.Pop();
        var parent = containers.Peek();
        var bounds = new BoundsCalculator4().GetBounds(path);
        bounds = GetCurrentTransform().TransformRect(bounds);
        // Normalises the rectangle so that flips producing negative extents still intersect
        // correctly.
        bounds = RectangleF.FromLTRB(Math.Min(bounds.Left, bounds.Right), Math.Min(bounds.Top, bounds.Bottom), Math.Max(bounds.Left, bounds.Right), Math.Max(bounds.Top, bounds.Bottom));
        if (RectangleF.Intersect(GetVisibleRect(), bounds).IsEmpty)
        {
            parent.Remove(path);
        }
    }

    public override void BeginAnnotation(PathBuilder7 source)
    {
        PathBuilder7 annotation = CopyAnnotation(source);
        AddElement(annotation);
        containers.Push(annotation);
    }

    public override void EndAnnotation(PathBuilder7 source)
    {
        containers.Pop();
    }

    public override void DrawBitmap(BitmapElement element)
    {
        AddElement(element);
    }

    public override void DrawFill(QuadShape element)
    {
        AddElement(element);
    }

    /// <summary>
    /// The id is taken before either branch, so rasterized and vector images both consume one.
    /// </summary>
    public override void DrawImage(ImageElement5 image)
    {
        image.SetId((++elementId).ToString());

        if (rasterizing)
        {
            RasterizeImage(image);
            return;
        }
        var group = new GroupElement2();

        group.SetTransform(new TransformMatrix2());
        group.Add(image);
        var bounds = GetCurrentTransform().TransformRect(new RectangleF(0f, 0f, image.GetSize().Width, image.GetSize().Height));
        bounds = RectangleF.FromLTRB(Math.Min(bounds.Left, bounds.Right), Math.Min(bounds.Top, bounds.Bottom), Math.Max(bounds.Left, bounds.Right), Math.Max(bounds.Top, bounds.Bottom));
        // A vector image is wrapped in an identity-transform group and kept only when its size
        // box, mapped through the current transform, meets the visible area.
        if (!RectangleF.Intersect(GetVisibleRect(), bounds).IsEmpty)
        {
            AddElement(group);
        }
    }

    public override void DrawStroke(AttributeElement element)
    {
        AddElement(element);
    }

    public override void DrawClipMask(BlendMode3 element)
    {
        AddElement(element);
    }

    public override void DrawLink(AnnotationElement element)
    {
        AddElement(element);
    }

    public override void DrawShading(LabelShape element)
    {
        AddElement(element);
    }

    public override void DrawCheckbox(CheckboxState element)
    {
        AddElement(element);
    }

    /// <summary>
    /// Handles three attribute-marked tag kinds and untagged alignment tags. Each push here is
    /// matched by the same test in EndTag.
    /// </summary>
    [ElementTag(true)]
    public override bool BeginTag(AncestorNode tag)
    {
        if (tag.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)))
        {
            var kind = tag.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower();
            if (kind == StringTable5.Lookup(-844748060))
            {
                // Records whether SyncGroups pushed a layout node for this tag; it pushes none
                // when no group is open.
                var nodeCount = nodes.Count;
                SyncGroups(tag, 0);
                tagNodes.Push(nodes.Count > nodeCount);
            }

            // This kind and alignment tags are copied into the container tree and become the
            // current parent.
            if (kind == StringTable5.Lookup(-844711913))
            {
                var copy = PushTagCopy(tag);
                copy.GetAttributes().SetValue(StringTable5.Lookup(-844737472), StringTable5.Lookup(-844711913));
            }

            // This kind gets a fresh empty ancestor node marked with the kind, not a copy of the
            // tag.
            if (kind == StringTable5.Lookup(-844714341))
            {
                var node = new AncestorNode(new Element4[0]);
                node.GetAttributes().SetValue(StringTable5.Lookup(-844737472), StringTable5.Lookup(-844714341));
                containers.Peek().Add(node);
                containers.Push(node);
            }
        }
        else
        {
            // Tags without the kind attribute are copied only for Left or Center alignment.
            var alignment = tag.GetAlignment();
            if (alignment.HasValue && (alignment.Value == Alignment3.Left || tag.GetAlignment().Value == Alignment3.Center))
            {
                PushTagCopy(tag);
            }
        }
        return true;
    }

    /// <summary>
    /// Adds a copy of the tag to the current parent and makes the copy the parent for what follows.
    /// </summary>
    private AncestorNode PushTagCopy(AncestorNode tag)
    {
        AncestorNode copy = tag.CreateCopy();
        containers.Peek().Add(copy);
        containers.Push(copy);
        return copy;
    }

    /// <summary>
    /// Undoes BeginTag: pops a tag-pushed layout node and restores its parent as current, or pops
    /// the container pushed for the other kinds.
    /// </summary>
    [ElementTag(true)]
    public override void EndTag(AncestorNode tag)
    {
        if (tag.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)))
        {
            var kind = tag.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower();
            if (kind == StringTable5.Lookup(-844748060))
            {
                // This pops the node pushed by SyncGroups for this tag kind, if one was pushed,
                // and the parent becomes current again.
                if (tagNodes.Pop())
                {
                    nodes.Pop();
                    currentNode = nodes.Peek();
                }
                return;
            }

            if (kind == StringTable5.Lookup(-844711913))
            {
                containers.Pop();
                return;
            }

            if (kind == StringTable5.Lookup(-844714341))
            {
                containers.Pop();
                return;
            }
        }
        else
        {
            // For untagged alignment tags, the container is popped only if the top is an ancestor
            // node, which a matching BeginTag would have pushed.
            var top = containers.Peek();
            var alignment = tag.GetAlignment();
            if (alignment.HasValue && (alignment.Value == Alignment3.Left || alignment.Value == Alignment3.Center) && top is AncestorNode)
            {
                containers.Pop();
            }
        }
    }

    /// <summary>
    /// Draws the image into a new bitmap matching its page-space footprint and adds the result to
    /// the top layout node, bypassing the container stack.
    /// </summary>
    private void RasterizeImage(ImageElement5 image)
    {
        TransformMatrix2 ctm;
        TransformMatrix2 flip;
        try
        {
            ctm = GetCurrentTransform();
            ImageElement5 result = null;

            flip = new TransformMatrix2(1, 0, 0, -1, 0, this.pageHeight);
            // A GDI+ matrix from the linear part of the current transform, with the off-diagonal
            // signs negated, combined with the linear part of the page flip; translations are
            // handled separately.
            Matrix matrix = new Matrix(ctm.M11(), -ctm.M12(), -ctm.M21(), ctm.M22(), 0, 0);
            matrix.Multiply(new Matrix(flip.M11(), flip.M12(), flip.M21(), flip.M22(), 0, 0));
            // matrix2 refers to the same Matrix object, so the unit scaling below also changes
            // matrix.
            var matrix2 = matrix;

            float num = 1;
            var size = image.GetSize();
            num /= size.Width;
            // Divides by the image size with a vertical flip, mapping the pixel box to a unit
            // square.
            matrix2.Multiply(new Matrix(num, 0, 0, -1 / image.GetSize().Height, 0, 0));

            float x = 0;
            float y = 0;
            size = image.GetSize();
            var bounds = new RectangleF(x, y, size.Width, size.Height);

            var array = new PointF[4];
            array[0] = new PointF(bounds.Left, bounds.Top);
            array[1] = new PointF(bounds.Right, bounds.Top);
            array[2] = new PointF(bounds.Left, bounds.Bottom);
            array[3] = new PointF(bounds.Right, bounds.Bottom);
            var corners = array;

            // The four corners of the image rectangle are mapped through the combined matrix.
            matrix.TransformPoints(corners);

            // The extents start at zero, so the bounding box always includes the origin.
            float minX = 0;
            var minY = 0f;
            var maxX = 0f;
            float maxY = 0;
            int i = 0;
            while (i < corners.Length)
            {
                var corner = corners[i];
                minX = Math.Min(minX, corner.X);
                minY = Math.Min(minY, corner.Y);
                maxX = Math.Max(maxX, corner.X);
                maxY = Math.Max(maxY, corner.Y);
                i++;
            }

            float width = Math.Abs(maxX - minX);
            var height = Math.Abs(maxY - minY);
            size = image.GetSize();
            // Picks a scale so the bitmap's longer side has as many pixels as the image's longer
            // side: a 400 by 200 image with a 100 by 50 footprint gives scale 4 and a 400 by 200
            // bitmap.
            var scale = Math.Max(size.Width, image.GetSize().Height) / Math.Max(width, height);
            float scaledWidth = width * scale;
            var scaledHeight = height * scale;
            var pixelWidth = (int)Math.Ceiling(scaledWidth);
            var pixelHeight = (int)Math.Ceiling(scaledHeight);
            // Corrects for rounding up to whole pixels: 399.5 scaled units become 400 pixels,
            // ratio about 1.00125.
            float ratioX = pixelWidth / scaledWidth;
            var ratioY = pixelHeight / scaledHeight;

            // Counts as rotated only when both off-diagonal entries are non-zero.
            var rotated = !matrix.Elements[1].Equals(0f) && !matrix.Elements[2].Equals(0f);
            var sourceImage = CopyImage(image, rotated);

            // 24-bit RGB is kept only for unrotated images whose source is 24-bit; all other cases
            // draw into 32-bit premultiplied ARGB.
            PixelFormat format = PixelFormat.Format32bppPArgb;
            if (!rotated)
            {
                if (sourceImage.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    format = PixelFormat.Format24bppRgb;
                }
            }
            // Starts as identity; CreateBitmap scales it down if the bitmap had to shrink.
            TransformMatrix2 correction = new TransformMatrix2(1, 0, 0, 1, 0, 0);
            var bitmap = CreateBitmap(pixelWidth, pixelHeight, format, correction, 5);
            var graphics = Graphics.FromImage(bitmap);
            // Adds the pixel scale, rounding ratio and any shrink correction to the drawing
            // matrix.
            matrix.Multiply(new Matrix(scale * correction.M11() * ratioX, 0, 0, scale * correction.M22() * ratioY, 0, 0));

            var elements = matrix.Elements;
            // The translation shifts the minimum corner to pixel zero so the drawn image starts at
            // the bitmap's top-left.
            graphics.Transform = new Matrix(elements[0], elements[1], elements[2], elements[3], -minX * scale * correction.M11() * ratioX, -minY * scale * correction.M22() * ratioY);
            graphics.DrawImage(sourceImage, 0, 0);
            graphics.Dispose();
            sourceImage.Dispose();

            // The result is placed from the current transform's offsets and the minimum corner,
            // flipped with pageHeight, and sized in page units, not pixels.
            result = new ImageElement5(new PointF(ctm.OffsetX() - ctm.M12() + minX, pageHeight - ctm.OffsetY() - ctm.M22() + minY), new SizeF(width, height), bitmap);
            nodes.Peek().AddItem(result);
        }
        catch (Exception ex)
        {
            // On allocation or argument failures the image's bytes are cleared before the
            // exception propagates.
            if (ex is OutOfMemoryException || ex is ArgumentException)
            {
                image.SetBytes(null);
            }
            throw;
        }
    }

    /// <summary>
    /// Page rectangle intersected with every open clip; with no clips it is the page itself.
    /// </summary>
    private RectangleF GetVisibleRect()
    {
        var result = pageRect;
        foreach (var current in clipRects)
        {
            result = RectangleF.Intersect(result, current);
        }
        return result;
    }

    /// <summary>
    /// Tries the allocation; on out-of-memory or argument errors it shrinks both sides to two
    /// thirds and retries while attempts remain. 900 by 600 failing once becomes 600 by 400. The
    /// final sizes are passed back through the ref parameters.
    /// </summary>
    private Bitmap CreateBitmap(ref int width, ref int height, PixelFormat format, int attempts)
    {
        try
        {
            return new Bitmap(width, height, format);
        }
        catch (Exception ex)
        {
            if (retryOnLowMemory && attempts > 0 && (ex is OutOfMemoryException || ex is ArgumentException))
            {
                width = (int)(width * 0.6666667f);
                height = (int)(height * 0.6666667f);
                return CreateBitmap(ref width, ref height, format, attempts - 1);
            }
            throw;
        }
    }

    /// <summary>
    /// Redraws the source into a fresh bitmap whose pixel format follows the same rule as the
    /// target bitmap.
    /// </summary>
    private Image CopyImage(ImageElement5 image, bool rotated)
    {
        var source = image.GetImage();
        var bitmap = new Bitmap(source.Width, source.Height, (!rotated && source.PixelFormat == PixelFormat.Format24bppRgb) ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppPArgb);
        var graphics = Graphics.FromImage(bitmap);
        graphics.DrawImage(source, 0, 0, source.Width, source.Height);
        graphics.Dispose();
        return bitmap;
    }

    /// <summary>
    /// Wraps the retrying allocation and records any shrink in correction: 900 shrunk to 600 adds a
    /// factor of about 0.667 on that axis.
    /// </summary>
    private Bitmap CreateBitmap(int width, int height, PixelFormat format, TransformMatrix2 correction, int attempts)
    {
        int actualWidth = width;
        int actualHeight = height;
        Bitmap result = this.CreateBitmap(ref actualWidth, ref actualHeight, format, attempts);
        if (actualWidth != width || actualHeight != height)
        {
            correction.Multiply(new TransformMatrix2((float)actualWidth / width, 0, 0, (float)actualHeight / height, 0, 0));
        }
        return result;
    }

    /// <summary>
    /// Copies the path settings, gives it a new id and moves it into page space outside Rearrange
    /// mode. Its clip is checked but not pushed, so path clips never narrow the visible area.
    /// </summary>
    private PathElement CreatePath(PathElement source)
    {
        var path = new PathElement(source.GetPen());

        path.SetFillMode(source.GetFillMode());
        path.SetBrush(source.GetBrush());
        path.SetClip(ApplyClip(source.GetClip(), false));
        path.SetTransform(source.GetTransform());
        int id;
        elementId = id = elementId + 1;
        path.SetId(id.ToString());

        if (path.GetTransform() == null)
        {
            path.SetTransform(new TransformMatrix2(1, 0, 0, 1, 0, 0));
        }
        if (options.GetMode() != OutputMode.Rearrange)
        {
            path.GetTransform().Multiply(new TransformMatrix2(1, 0, 0, -1, 0, pageHeight), MatrixOrder.Append);
        }
        // Enforces the minimum line width in output space. The pen width is mapped as a diagonal
        // vector (w, w) and a vertical vector (0, w), and the pen is scaled so the smaller of the
        // measured lengths reaches the minimum; zero lengths are ignored.
        if (options.GetMinLineWidth() > 0f && path.GetPen() != null)
        {
            float minWidth;
            minWidth = options.GetMinLineWidth();
            TransformMatrix2 matrix = GetCurrentTransform().Clone();
            matrix.Multiply(path.GetTransform(), MatrixOrder.Append);
            PointF[] array = new PointF[3];
            array[0] = new PointF(0, 0);
            array[1] = new PointF(path.GetPen().GetWidth(), path.GetPen().GetWidth());
            array[2] = new PointF(0, path.GetPen().GetWidth());
            PointF[] points;
            points = array;
            matrix.TransformPoints(points);
            float diagonal;
            // Example: pen width 1 under a uniform 0.5 scale gives diagonal 0.707 and vertical
            // 0.5; with minimum 1 the vertical test applies and the pen becomes 1 × (1 / 0.5) = 2.
            diagonal = (float)Math.Sqrt(Math.Pow(points[1].Y - points[0].Y, 2) + Math.Pow(points[1].X - points[0].X, 2));
            float vertical;
            vertical = (float)Math.Sqrt(Math.Pow(points[2].Y - points[0].Y, 2) + Math.Pow(points[2].X - points[0].X, 2));
            if (diagonal < vertical)
            {
                if (diagonal < minWidth && !diagonal.Equals(0f))
                {
                    PenSettings pen = path.GetPen();
                    pen.SetWidth(pen.GetWidth() * (minWidth / diagonal));
                    return path;
                }
            }
            if (vertical < minWidth && !vertical.Equals(0f))
            {
                PenSettings pen = path.GetPen();
                pen.SetWidth(pen.GetWidth() * (minWidth / vertical));
                return path;
            }
        }

        return path;
    }

    /// <summary>
    /// Stores the new transform composed after the current one, so the stack top always holds the
    /// full accumulated matrix; null adds identity.
    /// </summary>
    private void PushTransform(TransformMatrix2 transform)
    {
        TransformMatrix2 matrix;
        matrix = GetCurrentTransform().Clone();
        matrix.Multiply(transform ?? new TransformMatrix2(), MatrixOrder.Append);
        transforms.Push(matrix);
    }

    private void PopTransform()
    {
        transforms.Pop();
    }

    /// <summary>
    /// With an empty stack a new identity is returned each time, so changes to it are not kept.
    /// </summary>
    private TransformMatrix2 GetCurrentTransform()
    {
        TransformMatrix2 result;
        if (this.transforms.Count > 0)
        {
            result = transforms.Peek();
        }
        else
        {
            result = new TransformMatrix2();
        }
        return result;
    }

    /// <summary>
    /// Copies the group's transform, clip and one attribute. The clip is tested against the parent
    /// transform because the group's own transform is pushed only at the end.
    /// </summary>
    private GroupElement2 CreateGroup(GroupElement2 source)
    {
        var group = new GroupElement2();
        group.SetTransform(source.GetTransform());
        group.SetClip(ApplyClip(source.GetClip(), true));
        if (source.GetAttributes().ContainsKey(StringTable5.Lookup(-844711908)))
        {
            group.GetAttributes().SetValue(StringTable5.Lookup(-844711908), source.GetAttributes()[StringTable5.Lookup(-844711908)]);
        }
        // A group holding just one image gets its transform extended, unless rasterizing or in
        // Rearrange mode: a prepended map from pixels to a flipped unit square and an appended
        // page flip.
        if (source.GetCount() == 1 && source[0] is ImageElement5)
        {
            var image = (ImageElement5)source[0];
            if (!(source.GetTransform() == null || this.rasterizing || options.GetMode() == OutputMode.Rearrange))
            {
                group.GetTransform().Multiply(new TransformMatrix2(1f / image.GetSize().Width, 0, 0, -1f / image.GetSize().Height, 0, 1), MatrixOrder.Prepend);
                group.GetTransform().Multiply(new TransformMatrix2(1, 0, 0, -1, 0, pageHeight), MatrixOrder.Append);
            }

            // Metadata is passed on only in high-fidelity mode, for kind 0 with a non-empty name.
            if (options.GetHighFidelity() && source.GetMetadata() != null && source.GetMetadata().GetKind() == 0 && !string.IsNullOrEmpty(source.GetMetadata().GetName()))
            {
                image.SetMetadata(source.GetMetadata());
            }
        }
        // This push is balanced by PopTransform in EndGroup.
        PushTransform(group.GetTransform());
        return group;
    }

    /// <summary>
    /// In Rearrange mode only a rectangle with zero width and zero height counts as empty, so a
    /// flat line still clips; otherwise any non-positive side counts.
    /// </summary>
    private bool IsEmptyBounds(RectangleF bounds)
    {
        if (options.GetMode() == OutputMode.Rearrange)
        {
            return (bounds.Width + bounds.Height).Equals(0f);
        }
        return bounds.IsEmpty;
    }

    /// <summary>
    /// Measures the clip under the current transform. Empty bounds cancel the clip, returning null;
    /// otherwise its bounds are pushed when push is true.
    /// </summary>
    private PathElement ApplyClip(PathElement clip, bool push)
    {
        if (clip == null)
        {
            return null;
        }
        var path = clip;
        var calculator = new BoundsCalculator3();
        path.Accept(calculator);
        var bounds = calculator.GetPath().GetBounds(MatrixConverter.ToMatrix(GetCurrentTransform()));
        if (IsEmptyBounds(bounds))
        {
            return null;
        }
        if (push)
        {
            clipRects.Push(bounds);
        }
        return path;
    }

    /// <summary>
    /// Starts a new layout node that holds a fresh copy of the open group chain, then makes those
    /// copies the open groups and containers, so later content nests inside them. Tag calls always
    /// go through; text calls return early unless splitting is on and either no run is open or the
    /// angle changed.
    /// </summary>
    private void SyncGroups(AncestorNode tag, float angle)
    {
        if (tag == null && (!options.GetSplitRotatedText() || (textRunOpen && angle.Equals(currentAngle))))
        {
            return;
        }

        // The angle is recorded even when no group is open and nothing else changes.
        currentAngle = angle;

        GroupElement2 copy;
        var copies = new List<GroupElement2>();
        copy = null;
        GroupElement2 last = null;

        // The stack is walked innermost first; each outer copy wraps the previous copy, so copy
        // ends as the outermost, and inserting at the front leaves copies ordered from outermost
        // to innermost.
        foreach (var group in groups)
        {
            var groupCopy = new GroupElement2();

            if (group.GetTransform() != null)
            {
                groupCopy.SetTransform(group.GetTransform().Clone());
            }

            if (group.GetClip() != null)
            {
                groupCopy.SetClip(group.GetClip());
            }

            if (copy != null)
            {
                groupCopy.Add(copy);
            }

            copy = groupCopy;
            copies.Insert(0, groupCopy);
            last = group;
        }

        // The outermost original group gets the current counter value as its id if it has none.
        if (last != null && string.IsNullOrEmpty(last.GetId()))
        {
            last.SetId(elementId.ToString());
        }

        // The new node is a child of the top layout node and becomes both current and last. For a
        // tag it also takes the tag's id and info and is pushed, which EndTag later pops.
        if (copy != null && copy.GetParent() == null)
        {
            var node = new AncestorNode(new Element4[0]);
            var layoutNode = new LayoutNode2(node, tag == null);
            nodes.Peek().AddChild(layoutNode);
            LayoutNode2 current;
            this.currentNode = current = layoutNode;
            lastNode = current;

            layoutNode.GetShape().Add(copy);
            layoutNode.SetScale(angle);
            if (tag != null)
            {
                node.SetId(tag.GetId());
                node.SetTagInfo(tag.GetTagInfo());
                nodes.Push(layoutNode);
            }
        }

        // With no open groups nothing is replaced.
        if (copies.Count == 0)
        {
            return;
        }

        // Both stacks are rebuilt from the copies with the outermost at the bottom, so the
        // innermost copy becomes the current parent. Containers below the groups, including the
        // root, are dropped from the stack.
        containers.Clear();
        groups.Clear();
        foreach (var item in copies)
        {
            groups.Push(item);
            containers.Push(item);
        }
    }

    /// <summary>
    /// Any non-text element ends the open text run, so the next text starts a new one when
    /// splitting.
    /// </summary>
    private void AddElement(Element4 element)
    {
        if (textRunOpen)
        {
            this.textRunOpen = false;
        }
        containers.Peek().Add(element);
    }

    private PathBuilder7 CopyAnnotation(PathBuilder7 source)
    {
        var annotation = new PathBuilder7();
        annotation.SetData(source.GetData());
        return annotation;
    }

    /// <summary>
    /// Builds the font for a text run. isRotated is set for a non-uniform positive scale with
    /// advances in high-fidelity mode. Returns false only when the font ends up with size zero.
    /// </summary>
    private bool TryCreateFont(TextElement text, TransformMatrix2 matrix, out bool isRotated, out StyledFont ft, bool isItalic, bool isBold)
    {
        ft = null;

        if (!matrix.M11().Equals(matrix.M22()) && matrix.M11() > 0 && matrix.M22() > 0 && text.GetWidths() != null && options.GetHighFidelity())
        {
            isRotated = true;
        }
        else
        {
            isRotated = false;
        }
        // For a non-uniform scale the size follows M11 alone; otherwise it uses the average of
        // both scales: M11 = 2, M22 = 4 on a 10-unit font gives 30.
        float size = isRotated ? Math.Abs(matrix.M11()) * text.GetFont().Size() : (Math.Abs(matrix.M11()) + Math.Abs(matrix.M22())) / 2f * text.GetFont().Size();
        var fontStyle = text.GetFont().Style();
        // The slant and bold detections from DrawText add style flags only with embedded fonts in
        // high-fidelity mode.
        if (options.GetHighFidelity() && options.GetUseEmbeddedFonts())
        {
            if (isItalic) fontStyle |= FontStyle.Italic;

            //if this is Bold
            if (isBold) fontStyle |= FontStyle.Bold;
        }
        // For an embedded font, an italic or bold flag not set by detection is removed when the
        // font name matches one of the looked-up markers.
        if (options.GetUseEmbeddedFonts() && text.GetFont().Font() != null && options.GetHighFidelity() && (string.IsNullOrEmpty(options.GetDefaultFontName()) || text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844711893))))
        {
            if (!isItalic && ((fontStyle & FontStyle.Italic) == FontStyle.Italic) && (text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844748461)) || text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844711875)) || text.GetFont().FontName().ToLowerInvariant().EndsWith(StringTable5.Lookup(-844711729))))
                fontStyle ^= FontStyle.Italic;
            if (!isBold && ((fontStyle & FontStyle.Bold) == FontStyle.Bold) && (text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844748619)) || text.GetFont().FontName().ToLowerInvariant().EndsWith(StringTable5.Lookup(-844711723))))
                fontStyle ^= FontStyle.Bold;
        }
        else if (!string.IsNullOrEmpty(options.GetDefaultFontName()) && options.GetHighFidelity())
        {
            // With a default font name in high fidelity, italic and bold flags are added when the
            // name matches the markers.
            if (!isItalic)
            {
                if (text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844748461)) || text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844711875)) || text.GetFont().FontName().ToLowerInvariant().EndsWith(StringTable5.Lookup(-844711729)))
                    fontStyle |= FontStyle.Italic;
            }
            if (!isBold)
            {
                if (text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844748619)) || text.GetFont().FontName().ToLowerInvariant().Contains(StringTable5.Lookup(-844711717)) || text.GetFont().FontName().ToLowerInvariant().EndsWith(StringTable5.Lookup(-844711723)) || text.GetFont().FontName().ToLowerInvariant().EndsWith(StringTable5.Lookup(-844711697)))
                    fontStyle |= FontStyle.Bold;
            }
        }

        // Font sources are tried in order: the embedded font, then the default font name in
        // high-fidelity mode, then the text's own font name.
        if (options.GetUseEmbeddedFonts() && text.GetFont().Font() != null)
        {
            try
            {
                ft = new StyledFont(size, fontStyle, text.GetFont().Font());
            }
            catch (ArgumentNullException)
            {
                ft = null;
            }
        }

        if (ft == null && !string.IsNullOrEmpty(options.GetDefaultFontName()) && options.GetHighFidelity())
        {
            ft = FontFactory.GetDefault().CreateFont(options.GetDefaultFontName(), size, fontStyle);
        }

        if (ft == null)
        {
            ft = FontFactory.GetDefault().CreateFont(text.GetFont().FontName(), size, fontStyle);
        }

        if (ft.Size().Equals(0f))
        {
            return false;
        }

        // High-fidelity output keeps the exact size.
        if (options.GetHighFidelity()) return true;

        // Otherwise sizes snap to half units: a fraction up to 0.25 rounds down (10.2 to 10, but
        // 0.2 to 0.5 so the size never becomes zero), up to 0.75 goes to the half (10.3 to 10.5),
        // and above that rounds up (10.8 to 11).
        float whole = (float)Math.Floor(ft.Size());
        var fraction = ft.Size() - whole;
        if (fraction <= 0.25)
        {
            if (!whole.Equals(0f))
            {
                ft.SetSize(whole);
            }
            else
            {
                ft.SetSize(0.500f);
            }
        }
        else if (fraction <= 0.75)
        {
            ft.SetSize(whole + 0.5f);
        }
        else
        {
            ft.SetSize(whole + 1f);
        }

        return true;
    }
}
