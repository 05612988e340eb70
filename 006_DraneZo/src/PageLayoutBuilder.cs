/*
 * Builds a new page tree and a set of layout containers while a NodeVisitor8 walk passes over a
 * source document. Build starts the walk. EnterEos sets up the root element and root container,
 * and each Enter, Visit and Leave override either copies a node under the top of nodeStack or
 * breaks a text block into per-glyph TextBlock2 items. Glyphs go into the current container or
 * become entry nodes, and images are resampled into bitmaps. Enter and Leave calls must pair up,
 * because nodeStack, styledElementStack, clipPushedStack and containerStack are pushed on entry
 * and popped on leave. Transforms, clip rectangles, page height and the name counter live on the
 * instance, so one builder serves one walk at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;

internal sealed partial class PageLayoutBuilder : NodeVisitor8
{
    #region fields

    /// <summary>
    /// Set by EnterEos; outside Flat mode every page flip maps a y value to pageHeight minus y.
    /// </summary>
    private float pageHeight;
    internal TextLayoutSettings options;
    private bool enabled;
    /// <summary>
    /// Shared counter whose next value names each glyph, path, styled element and entry, so names
    /// are unique within one walk; EnterEos resets it to zero.
    /// </summary>
    private int nameCounter;
    /// <summary>
    /// The top of nodeStack is the parent that new copies are attached to; EnterEos pushes the root
    /// element.
    /// </summary>
    private readonly Stack<CompositeNode4> nodeStack = new Stack<CompositeNode4>();
    /// <summary>
    /// Each entry is an already accumulated transform; GetCurrentTransform falls back to the
    /// identity when the stack is empty.
    /// </summary>
    private readonly Stack<TransformMatrix4> transformStack = new Stack<TransformMatrix4>();
    /// <summary>
    /// When true, a failed bitmap allocation is retried at two thirds of its size.
    /// </summary>
    internal bool allowImageDownscale = true;
    /// <summary>
    /// Clip rectangles already mapped to page space; GetClipBounds intersects them all with
    /// pageBounds.
    /// </summary>
    private readonly Stack<RectangleF> clipStack = new Stack<RectangleF>();
    /// <summary>
    /// Holds one flag per styled element, pushed in EnterRwd and popped in LeaveRwd, saying whether
    /// that element added a clip.
    /// </summary>
    private readonly Stack<bool> clipPushedStack = new Stack<bool>();
    /// <summary>
    /// Containers that collect laid-out glyphs and images; the bottom entry is the root container
    /// from EnterEos, which Build returns.
    /// </summary>
    private readonly Stack<ContainerNode8> containerStack = new Stack<ContainerNode8>();
    private readonly Stack<StyledElement3> styledElementStack = new Stack<StyledElement3>();
    /// <summary>
    /// Container that receives text items when auto wrap is off; LeaveUrh resets it to the
    /// containerStack top.
    /// </summary>
    private ContainerNode8 currentContainer;
    private ContainerNode8 rootContainer;
    private float currentAngle;
    /// <summary>
    /// Set after a container is begun for text; AddNode clears it when non-text content follows,
    /// and RestartContainer clears it around its own BeginContainer call.
    /// </summary>
    private bool containerStarted;
    /// <summary>
    /// Starts empty and gets the page size in EnterEos; GetClipBounds begins its intersection with
    /// it, so anything outside the page counts as clipped.
    /// </summary>
    private RectangleF pageBounds = RectangleF.Empty;

    #endregion

    #region методы

    /// <summary>
    /// At or below U+02CF it matches the backtick, U+02C6, U+02CA, U+02CB, U+02CE and U+02CF; above
    /// that it matches U+02DD, U+02DF and U+02F4 to U+02F6. In editable mode a match puts the glyph
    /// in a container of its own.
    /// </summary>
    private bool IsAccentCharacter(char a)
    {
        if (a <= (char)719)
        {
            if (a == '`' || a == '\u02C6')
            {
                return true;
            }

            switch (a)
            {
                case '\u02CA':
                case '\u02CB':
                case '\u02CE':
                case '\u02CF':
                    return true;
            }
        }
        else
        {
            switch (a)
            {
                case '\u02DD':
                case '\u02DF':
                case '\u02F4':
                case '\u02F5':
                case '\u02F6':
                    return true;
            }
        }

        return false;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public void SetEnabled(bool a)
    {
        enabled = a;
    }

    internal ContainerNode8 Build(SizedItem a)
    {
        // Accept drives the overrides; a walk that begins with EnterEos leaves the root container
        // at the bottom of containerStack.
        a.Accept(this);
        // A null stack top raises ArgumentException with a decoded message; an empty stack makes
        // Stack.Pop raise InvalidOperationException instead.
        ContainerNode8 result = containerStack.Pop() ?? throw new ArgumentException(StringDecoder2.GetString(1580711151));
        // rootContainer is only assigned in EnterEos, so it stays null when the walk never entered
        // a page.
        if (rootContainer != null)
            rootContainer.SetSelected(true);
        return result;
    }

    public override void EnterEos(SizedItem a)
    {
        // Takes the page bounds and height from the item, wraps a fresh empty root element in a
        // root container that becomes both current and root, and resets the name counter. The
        // other stacks are not cleared here.
        pageBounds = new RectangleF(0f, 0f, a.GetWidth(), a.GetHeight());
        ElementNode6 root = new ElementNode6(Array.Empty<Node5>());
        ContainerNode8 container = new ContainerNode8(root, true);
        rootContainer = currentContainer = container;
        containerStack.Push(container);
        nodeStack.Push(root);
        nameCounter = 0;
        pageHeight = a.GetHeight();
    }

    public override void EnterRwd(StyledElement3 a)
    {
        // The clip count taken before copying is compared afterwards to learn whether
        // CopyStyledElement pushed a clip for this element.
        int clipCount = clipStack.Count;
        StyledElement3 element = CopyStyledElement(a);
        clipPushedStack.Push(clipStack.Count > clipCount);
        // The copy is attached to the current parent before it is pushed, so later children nest
        // under it.
        nodeStack.Peek().AddChild(element);
        styledElementStack.Push(element);
        nodeStack.Push(element);
    }

    public override void LeaveRwd(StyledElement3 a)
    {
        // A clip is popped only when one was pushed for this element; FilterClipPath pushes
        // nothing for empty bounds, so the recorded flag guards against popping a parent's clip.
        if (clipPushedStack.Pop())
        {
            clipStack.Pop();
        }

        // Each LeaveRwd pops one transform entry, so one must have been pushed while this element
        // was entered.
        PopTransform();
        StyledElement3 element = styledElementStack.Pop();
        // Naming at leave time gives an element a number after all its descendants, which drew
        // from the same counter while it was open.
        if (options.IsEditable())
        {
            element.SetName((++nameCounter).ToString());
        }

        nodeStack.Pop();
    }

    public override void VisitZkg(TextBlock2 a)
    {
        // Starts from a copy of the block's own matrix, so the source is left unchanged, or from
        // the identity when it has none.
        TransformMatrix4 transform = a.GetTree() == null ? new TransformMatrix4() : a.GetTree().Clone();
        if (options.GetAlignment() != DisplayMode4.Flat)
        {
            if (a.GetTree() != null)
            {
                transform.Multiply(new TransformMatrix4(1f, 0f, 0f, -1f, 0f, 0f), MatrixOrder.Prepend);
            }

            // The page flip comes after the block's matrix; with height 800 and no own matrix,
            // point (10, 100) ends at (10, 700).
            transform.Multiply(new TransformMatrix4(1f, 0f, 0f, -1f, 0f, pageHeight), MatrixOrder.Append);
        }

        // The accumulated transform of enclosing elements is applied last.
        transform.Multiply(GetCurrentTransform(), MatrixOrder.Append);

        // Angle in degrees from atan2(M21, M22): M21 1 and M22 0 give 90, the identity gives 0.
        // Flat mode measures the full transform; otherwise only the block's own matrix counts, so
        // the page flip does not turn the text.
        float angle;
        if (options.GetAlignment() == DisplayMode4.Flat)
        {
            angle = (float)(Math.Atan2(transform.GetM21(), transform.GetM22()) * 180d / Math.PI);
        }
        else
        {
            angle = a.GetTree() == null ? 0f : (float)(Math.Atan2(a.GetTree().GetM21(), a.GetTree().GetM22()) * 180d / Math.PI);
        }

        // True only when GetItalic is on and the text run is at least 1 wide; it is passed to
        // TryCreateFont as the bold request.
        bool bold = options.GetItalic() && a.GetTextRun() != null && a.GetTextRun().Width() >= 1f;
        if (options.GetAlignment() == DisplayMode4.Flat && !options.IsEditable())
        {
            // Within 0.1 degree of plus or minus 90, SetInteractive(true) is called on the shared
            // options object and stays set for the rest of the walk.
            if (Math.Abs(angle - 90f) < 0.1 || Math.Abs(angle + 90f) < 0.1)
            {
                options.SetInteractive(true);
            }
        }

        bool italic = false;
        // Angles within 0.1 degree of zero count as upright. From 5 to 20 degrees on a non-italic
        // font, say 12, the block is laid out upright with italic requested. Other angles go to
        // LayoutRotatedText when editable with channel data, or become one rotated entry in Normal
        // mode; otherwise they fall through upright.
        if (Math.Abs(angle) > 0.1f)
        {
            if (Math.Abs(angle) > 5f && Math.Abs(angle) < 20f && !a.GetFont().IsItalic())
            {
                italic = true;
            }
            else
            {
                if (options.IsEditable() && a.GetResource() != null)
                {
                    LayoutRotatedText(a, transform, -angle);
                    return;
                }

                if (options.GetAlignment() == DisplayMode4.Normal)
                {
                    nodeStack.Peek().AddChild(HandleRenderer.BuildRotatedEntry(a, ref nameCounter, transform));
                    return;
                }
            }
        }

        // The container is begun before the font is made, so it exists even when TryCreateFont
        // fails and the method returns.
        BeginContainer(null, 0f);
        containerStarted = true;
        PointF location = transform.TransformPoint(a.GetLocation());
        bool scaled;
        TextFont font;
        if (!TryCreateFont(a, transform, out scaled, out font, italic, bold))
        {
            return;
        }

        string text = a.GetText();
        // The clip is computed once and used for every glyph of the block.
        RectangleF clip = GetClipBounds();
        int skipped = 0;
        if (a.GetResource() != null)
        {
            // Holds values per character: GetFirstValue is the advance, where -1 means use the
            // measured width, and the second and third values shift x and y below.
            ChannelData.ChannelIndex channels = new ChannelData.ChannelIndex(a.GetResource(), text.Length, null);
            // Leading spaces with advance -1 are skipped when the font has a space glyph, and
            // counting stops at the first other character; "  ab" with advances -1, -1, 5, 5 skips
            // 2.
            for (int k = 0; k < channels.GetCount(); k++)
            {
                if (k >= text.Length || text[k] != ' ' || !LayoutMath.HasSpaceGlyph(font))
                {
                    break;
                }

                if (!channels.GetFirstValue(k).Equals(-1f))
                {
                    break;
                }

                skipped++;
            }

            // Sum of earlier advances in text units; it is scaled by M11 when each glyph is
            // positioned.
            float offset = 0f;
            int count = channels.GetCount();
            for (int i = skipped; i < count; i++)
            {
                // Channel entries past the end of the text are ignored.
                if (i >= text.Length)
                {
                    continue;
                }

                PointF position = location;
                char character = text[i];
                SizeF glyphSize = a.GetFont().GetTextSize(character.ToString());
                float glyphWidth = glyphSize.Width;
                float advance = channels.GetFirstValue(i);
                // A character is drawable when it is a combining mark, has a nonzero advance or
                // width, or lies in U+0300 to U+036F or U+0900 to U+097F. Undrawable ones and
                // U+202A to U+202E are skipped without moving the offset.
                bool drawable = GeometryUtils.IsCombiningMark(character) || !advance.Equals(0f) || !glyphWidth.Equals(0f) ||
                                character >= 768 && (character <= 879 || character >= 2304) && character <= 2431;
                if (!drawable || (character >= 8234 && character <= 8238))
                {
                    continue;
                }

                // In Flat mode a character that maps to the notdef glyph is not emitted, but its
                // advance still moves the glyphs after it.
                if (options.GetAlignment() == DisplayMode4.Flat &&
                    ReferenceEquals(font.GetFont().GetGlyphTable().GetGlyph(character), font.GetFont().GetGlyphTable().GetNotDefGlyph()))
                {
                    offset += advance.Equals(-1f) ? glyphWidth : advance;
                    continue;
                }

                advance = advance.Equals(-1f) ? glyphWidth : advance;
                float shiftX = channels.GetSecondValue(i);
                float shiftY = channels.GetThirdValue(i);
                SizeF size = font.GetTextSize(character.ToString());
                // A zero height falls back to (ascender − descender) / unitsPerEm; 800 − (−200)
                // over 1000 gives 1.
                if (size.Height.Equals(0f))
                {
                    size.Height = (float)(font.GetFont().GetAscender() - font.GetFont().GetDescender()) / (float)font.GetFont().GetUnitsPerEm();
                }

                // Width is |M11 × glyphWidth| from the unscaled font. When TryCreateFont sized by
                // M11 alone, height is stretched by M22 / M11: M11 2, M22 3 and height 10 give 15.
                size = new SizeF(Math.Abs(transform.GetM11() * glyphWidth), scaled ? size.Height * transform.GetM22() / transform.GetM11() : size.Height);
                // x moves by the scaled shift and offset, taken as absolute values so mirrored
                // transforms still advance rightwards; y moves up by the unscaled shiftY.
                position = new PointF(position.X + Math.Abs(transform.GetM11() * shiftX) + Math.Abs(transform.GetM11() * offset), position.Y - shiftY);
                // Zero widths get a tiny width, or the space width for combining marks outside the
                // single-glyph Flat case, so the box still has area for the clip test.
                if (size.Width.Equals(0f))
                {
                    if (options.GetAlignment() == DisplayMode4.Flat && count == 1)
                    {
                        size.Width = 0.0001f;
                    }
                    else if (GeometryUtils.IsCombiningMark(character))
                    {
                        size.Width = LayoutMath.GetSpaceWidth(font);
                    }
                    else
                    {
                        size.Width = 0.0001f;
                    }
                }

                // Fraction of the ascent that must lie inside the clip. In Normal mode smaller
                // fonts need more: ascent 9 gives 0.8, 11 gives 0.7, 14 gives 0.6, and 15 or more
                // keeps 0.5.
                float visibleRatio = 0.5f;
                if (options.GetAlignment() == DisplayMode4.Normal)
                {
                    if (font.GetAscent() < 10f)
                    {
                        visibleRatio = 0.8f;
                    }
                    else if (font.GetAscent() < 12f)
                    {
                        visibleRatio = 0.7f;
                    }
                    else if (font.GetAscent() < 15f)
                    {
                        visibleRatio = 0.6f;
                    }
                }

                // The glyph box runs from position.Y minus the ascent down by the size height.
                // Flat mode or an empty clip stack passes every glyph; otherwise, with ascent 10
                // and ratio 0.7, more than 7 units of height must be visible.
                if (options.GetAlignment() == DisplayMode4.Flat || clipStack.Count == 0 ||
                    RectangleF.Intersect(clip, new RectangleF(new PointF(position.X, position.Y - font.GetAscent()), size)).Height > font.GetAscent() * visibleRatio)
                {
                    // Spaces no wider than the font's own space are dropped when the font has a
                    // space glyph, unless the visible option is set or the mode is Normal.
                    if (character != ' ' || !LayoutMath.HasSpaceGlyph(font) || size.Width > font.GetCharWidth(' ') || options.GetVisible() ||
                        options.GetAlignment() == DisplayMode4.Normal)
                    {
                        TextBlock2 glyph = new TextBlock2(font, a.GetTransform(), a.GetOutline(), position, character.ToString(), size, a.GetTolerance());
                        glyph.SetName((++nameCounter).ToString());
                        glyph.SetBorder(a.GetBorder());
                        glyph.SetPadding(a.GetPadding());
                        bool visible = true;
                        // Editable glyphs wider than 1.5 times their advance, or accents, are put
                        // alone in a container by restarting one before and after them.
                        bool separate = options.IsEditable() && (glyphWidth > 1.5f * advance || IsAccentCharacter(character));
                        if (separate)
                        {
                            RestartContainer();
                        }

                        if (clipStack.Count != 0 && options.GetAlignment() == DisplayMode4.Flat)
                        {
                            RectangleF glyphBounds = new RectangleF(new PointF(position.X, position.Y - font.GetAscent()), size);
                            RectangleF visiblePart = RectangleF.Intersect(clip, glyphBounds);
                            // In Flat mode a glyph cut off at the bottom that keeps a visible part
                            // with more than a unit of margin is kept, and clip bottom minus glyph
                            // top is stored in its resources as invariant-culture text. Otherwise
                            // a glyph whose visible height is at most ascent × ratio is dropped.
                            if (!(visiblePart.Width + visiblePart.Height).Equals(0f) &&
                                Math.Ceiling(visiblePart.Bottom) + 1d < Math.Floor(glyphBounds.Bottom - visibleRatio) &&
                                Math.Ceiling(glyphBounds.Bottom - visiblePart.Bottom) + 1d < Math.Floor(size.Height))
                            {
                                glyph.GetResources().Set(StringDecoder2.GetString(1580669246),
                                    (clip.Bottom - glyphBounds.Top).ToString(StringDecoder2.GetString(1580697731), CultureInfo.InvariantCulture));
                            }
                            else if (visiblePart.Height <= font.GetAscent() * visibleRatio)
                            {
                                visible = false;
                            }
                        }

                        if (visible)
                        {
                            // In Normal mode, when the font has a space glyph, a glyph whose text
                            // equals the decoded string is not added, though its advance still
                            // counts.
                            if (glyph.GetText() != StringDecoder2.GetString(1580706615) || options.GetAlignment() != DisplayMode4.Normal ||
                                !LayoutMath.HasSpaceGlyph(font))
                            {
                                // With auto wrap the glyph becomes an entry node under the current
                                // parent and takes another counter value; otherwise it goes into
                                // the current container.
                                if (options.GetAutoWrap())
                                {
                                    nodeStack.Peek().AddChild(HandleRenderer.BuildEntry(glyph, ++nameCounter));
                                }
                                else
                                {
                                    currentContainer.AddItem(glyph);
                                }

                                if (scaled)
                                {
                                    glyph.SetAnnotation(transform.Clone());
                                }

                                // The tag is the advance in output units, M11 × advance.
                                glyph.SetTag(transform.GetM11() * advance);
                                if (separate)
                                {
                                    RestartContainer();
                                }
                            }
                        }
                    }
                }

                // Every character that gets here moves the offset, including those dropped by
                // clipping, so later glyphs keep their places.
                offset += advance;
            }
        }
        else
        {
            SizeF measured = font.GetTextSize(a.GetText());
            // With no channel data the whole text is one block. Its size is replaced when either
            // side is zero or the measured width is over twice the stored one; 40 × 10 measured as
            // 100 × 12 gives 2.5 and is replaced. Only the height is replaced when just the height
            // is over twice.
            if (a.GetSize().Width.Equals(0f) || a.GetSize().Height.Equals(0f))
            {
                a.SetSize(measured);
            }
            else if (measured.Width / a.GetSize().Width > 2f)
            {
                a.SetSize(measured);
            }
            else if (measured.Height / a.GetSize().Height > 2f)
            {
                a.SetSize(new SizeF(a.GetSize().Width, measured.Height));
            }

            // Here the box starts at the location without the ascent offset, and any overlap keeps
            // the block.
            if (clipStack.Count == 0 || !RectangleF.Intersect(clip, new RectangleF(location, a.GetSize())).IsEmpty)
            {
                TextBlock2 block = new TextBlock2(font, a.GetTransform(), a.GetOutline(), location, a.GetText(), a.GetSize(), a.GetTolerance());
                block.SetName((++nameCounter).ToString());
                block.SetBorder(a.GetBorder());
                block.SetPadding(a.GetPadding());
                block.SetTag(transform.GetM11() * a.GetSize().Width);
                if (options.GetAutoWrap())
                {
                    nodeStack.Peek().AddChild(HandleRenderer.BuildEntry(block, ++nameCounter));
                }
                else
                {
                    currentContainer.AddItem(block);
                }
            }
        }
    }

    public void LayoutRotatedText(TextBlock2 a, TransformMatrix4 b, float c)
    {
        // c is the negated angle, so the container is begun at the positive angle. The method
        // returns without channel data only after it has begun the container and taken a name.
        BeginContainer(null, -c);
        containerStarted = true;
        a.SetName((++nameCounter).ToString());
        // Length of (M11, M12), the horizontal scale whatever the rotation; M11 0.6 and M12 0.8
        // give 1.
        float scale = (float)Math.Sqrt(Math.Pow(b.GetM11(), 2) + Math.Pow(b.GetM12(), 2));
        PointF location = a.GetLocation();
        if (a.GetResource() == null)
        {
            return;
        }

        ChannelData.ChannelIndex channels = new ChannelData.ChannelIndex(a.GetResource(), a.GetText().Length, null);
        float offset = 0F;
        int count = channels.GetCount();
        // All glyphs share one font scaled by that factor, while measuring uses the unscaled
        // source font.
        TextFont scaledFont = new TextFont(scale * a.GetFont().GetSize(), a.GetFont().GetStyle(), a.GetFont().GetFont());
        for (int i = 0; i < count; i++)
        {
            if (i < a.GetText().Length)
            {
                PointF position = location;
                float advance = channels.GetFirstValue(i);
                float shiftX = channels.GetSecondValue(i);
                TextFont font = a.GetFont();
                char character = a.GetText()[i];
                SizeF glyphSize = font.GetTextSize(character.ToString());
                if (glyphSize.Height.Equals(0f))
                {
                    glyphSize.Height = (float)(a.GetFont().GetFont().GetAscender() - a.GetFont().GetFont().GetDescender()) / (float)a.GetFont().GetFont().GetUnitsPerEm();
                }

                // A zero width takes the advance, so the box below has area.
                if (glyphSize.Width.Equals(0f))
                {
                    glyphSize.Width = advance;
                }

                // x advances in unrotated text space by shift and offset; no vertical shift is
                // applied here.
                position = new PointF(position.X + shiftX + offset, position.Y);
                bool separate = options.IsEditable() && ((glyphSize.Width > 1.5f * advance) || IsAccentCharacter(a.GetText()[i]));
                TransformMatrix4 rotation = new TransformMatrix4();
                rotation.Rotate(0f - c);
                rotation.Multiply(b);
                // Two opposite corners are mapped, and the glyph gets the axis-aligned box
                // spanning them, with the smaller coordinates as its location.
                PointF[] corners = new PointF[2]
                {
                    position,
                    new PointF(position.X + glyphSize.Width, position.Y + glyphSize.Height)
                };
                rotation.TransformPoints(corners);
                TextBlock2 glyph = new TextBlock2(scaledFont, a.GetTransform(), a.GetOutline(), new PointF(Math.Min(corners[0].X, corners[1].X), Math.Min(corners[0].Y, corners[1].Y)), a.GetText()[i].ToString(), new SizeF(Math.Abs(corners[0].X - corners[1].X), Math.Abs(corners[0].Y - corners[1].Y)), a.GetTolerance());
                glyph.SetName((++nameCounter).ToString());
                glyph.SetBorder(a.GetBorder());
                glyph.SetPadding(a.GetPadding());
                if (separate)
                {
                    RestartContainer();
                }

                currentContainer.AddItem(glyph);
                // The tag is the advance scaled by the horizontal scale.
                glyph.SetTag(scale * advance);
                if (separate)
                {
                    RestartContainer();
                }

                offset += advance;
            }
        }
    }

    private void RestartContainer()
    {
        containerStarted = false;
        BeginContainer(null, 0f);
        containerStarted = true;
    }

    public override void EnterAajf(GraphicsPath2 a)
    {
        // The copy is attached at once, so LeaveAajf can remove it from its parent if it turns out
        // to lie outside the clip.
        GraphicsPath2 path = CopyPath(a);
        AddNode(path);
        nodeStack.Push(path);
    }

    public override void LeaveAajf(GraphicsPath2 a)
    {
        GraphicsPath2 path = (GraphicsPath2)nodeStack.Pop();
        CompositeNode4 parent = nodeStack.Peek();
        // Bounds are measured on the copy and mapped through the current transform, then
        // normalized because a flip can reverse the edges. The path is dropped when they miss the
        // clip bounds, which never reach outside the page.
        RectangleF bounds = new BoundsCalculator2().MeasureBounds(path);
        bounds = GetCurrentTransform().TransformRectangle(bounds);
        bounds = RectangleF.FromLTRB(Math.Min(bounds.Left, bounds.Right), Math.Min(bounds.Top, bounds.Bottom), Math.Max(bounds.Left, bounds.Right), Math.Max(bounds.Top, bounds.Bottom));
        if (RectangleF.Intersect(GetClipBounds(), bounds).IsEmpty)
        {
            parent.RemoveChild(path);
        }
    }

    public override void EnterDwp(ClosedPath a)
    {
        // Only the closed flag is copied; nodes visited inside go under the copy because it is
        // pushed.
        ClosedPath path = CopyClosedPath(a);
        AddNode(path);
        nodeStack.Push(path);
    }

    public override void LeaveDwp(ClosedPath a)
    {
        nodeStack.Pop();
    }

    public override void VisitUby(PointPath a)
    {
        // Leaf nodes are attached as they are, not copied.
        AddNode(a);
    }

    public override void VisitWzo(PathShape3 a)
    {
        AddNode(a);
    }

    public override void VisitPty(LabeledPoint a)
    {
        AddNode(a);
    }

    public override void VisitVqw(PositionedLabel a)
    {
        AddNode(a);
    }

    public override void VisitMzu(TextBlock a)
    {
        AddNode(a);
    }

    public override void VisitXhb(MultiLineLabel a)
    {
        AddNode(a);
    }

    public override void VisitWfc(TextLabel a)
    {
        AddNode(a);
    }

    private ElementNode6 PushCopy(ElementNode6 a)
    {
        // The clone is attached and pushed; LeaveUrh pops it on the same test.
        ElementNode6 copy = a.Clone();
        nodeStack.Peek().AddChild(copy);
        nodeStack.Push(copy);
        return copy;
    }

    [SkipPort(true)]
    public override bool ShouldVisitUrh(ElementNode6 a)
    {
        // The resource value is compared in lower case with three decoded strings. The first
        // begins a container for this element, the second pushes a tagged clone, and the third
        // pushes a fresh empty element with the same tag. Without the key, Block or Inline spacing
        // pushes a clone. It always returns true, so children are visited inside what was pushed.
        if (a.GetResources().Contains(StringDecoder2.GetString(1580725613)))
        {
            string text = a.GetResources()[StringDecoder2.GetString(1580725613)].ToLower();
            if (text == StringDecoder2.GetString(1580698609))
            {
                BeginContainer(a, 0f);
            }

            if (text == StringDecoder2.GetString(1580669385))
            {
                PushCopy(a).GetResources().Set(StringDecoder2.GetString(1580725613), StringDecoder2.GetString(1580669385));
            }

            if (text == StringDecoder2.GetString(1580666461))
            {
                ElementNode6 element = new ElementNode6(Array.Empty<Node5>());
                element.GetResources().Set(StringDecoder2.GetString(1580725613), StringDecoder2.GetString(1580666461));
                nodeStack.Peek().AddChild(element);
                nodeStack.Push(element);
            }
        }
        else if (a.GetSpacing().HasValue)
        {
            if (a.GetSpacing().Value == NodeKind.Block || a.GetSpacing().Value == NodeKind.Inline)
            {
                PushCopy(a);
            }
        }

        return true;
    }

    [SkipPort(true)]
    public override void LeaveUrh(ElementNode6 a)
    {
        // Must undo exactly what ShouldVisitUrh pushed, chosen by the same tests; the container
        // case pops containerStack and makes the new top current.
        if (a.GetResources().Contains(StringDecoder2.GetString(1580725613)))
        {
            string text = a.GetResources()[StringDecoder2.GetString(1580725613)].ToLower();
            if (text == StringDecoder2.GetString(1580698609))
            {
                containerStack.Pop();
                currentContainer = containerStack.Peek();
            } else if (text == StringDecoder2.GetString(1580669385))
            {
                nodeStack.Pop();
            } else if (text == StringDecoder2.GetString(1580666461))
            {
                nodeStack.Pop();
            } 
        } 
        else if (a.GetSpacing().HasValue && (a.GetSpacing().Value == NodeKind.Block || a.GetSpacing().Value == NodeKind.Inline))
        {
            nodeStack.Pop();
        }
    }

    private void AddImage(EditableImage a)
    {
        try
        {
            // Builds the linear part from the current transform with off-diagonal signs flipped,
            // the page flip, and normalization by 1/size with a y flip. Matrix.Multiply prepends
            // by default, so normalization acts first, then the flip, then the current transform;
            // translations are left out.
            var globalTransform = GetCurrentTransform();
            var transform = new TransformMatrix4(1f, 0f, 0f, -1f, 0f, this.pageHeight);
            using (var matrix = new Matrix(globalTransform.GetM11(), -globalTransform.GetM12(), -globalTransform.GetM21(), globalTransform.GetM22(), 0f, 0f))
            {
                matrix.Multiply(new Matrix(transform.GetM11(), transform.GetM12(), transform.GetM21(), transform.GetM22(), 0f, 0f));

                var size = a.GetSize();
                matrix.Multiply(new Matrix(1f / size.Width, 0f, 0f, -1f / size.Height, 0f, 0f));

                float x = 0f;
                float y = 0f;

                size = a.GetSize();
                var rectangle = new RectangleF(x, y, size.Width, size.Height);

                var array = new PointF[4]
                {
                    new PointF(rectangle.Left, rectangle.Top),
                    new PointF(rectangle.Right, rectangle.Top),
                    new PointF(rectangle.Left, rectangle.Bottom),
                    new PointF(rectangle.Right, rectangle.Bottom),
                };

                matrix.TransformPoints(array);

                // Min and max start at zero, so the box always includes the origin.
                float minX = 0f;
                float minY = 0f;
                float maxX = 0f;
                float maxY = 0f;

                foreach (var point in array)
                {
                    minX = Math.Min(minX, point.X);
                    minY = Math.Min(minY, point.Y);
                    maxX = Math.Max(maxX, point.X);
                    maxY = Math.Max(maxY, point.Y);
                }

                float width = Math.Abs(maxX - minX);
                float height = Math.Abs(maxY - minY);

                size = a.GetSize();
                // The longer side of the box gets as many pixels as the longer side of the source:
                // 400 × 200 mapped to 100 × 50 gives scale 4 and a 400 × 200 bitmap.
                float scale = Math.Max(size.Width, size.Height) / Math.Max(width, height);
                float scaledWidth = width * scale;
                float scaledHeight = height * scale;
                int pixelWidth = (int)Math.Ceiling((double)scaledWidth);
                int pixelHeight = (int)Math.Ceiling((double)scaledHeight);
                // Stretch factors that fill whole pixels after the ceiling; a side of 100.4
                // becomes 101, a factor of about 1.006.
                float roundX = pixelWidth / scaledWidth;
                float roundY = pixelHeight / scaledHeight;
                // Elements 1 and 2 are M12 and M21; when both are nonzero, 32bpp ARGB is used
                // instead of keeping 24bpp.
                bool rotated = !matrix.Elements[1].Equals(0f) && !matrix.Elements[2].Equals(0f);

                var image = ToDrawableImage(a, rotated);
                bool keepPixelFormat = !rotated && image.PixelFormat == PixelFormat.Format24bppRgb;
                var transformation = new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0f);
                // Allows up to five downscale retries; any shrink is multiplied into
                // transformation.
                var bitmap = CreateBitmap(pixelWidth, pixelHeight, keepPixelFormat ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb, transformation, 5);
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // Scale, shrink and rounding are prepended, and the translation moves the
                    // box's min corner to pixel zero.
                    matrix.Multiply(new Matrix(scale * transformation.GetM11() * roundX, 0f, 0f, scale * transformation.GetM22() * roundY, 0f, 0f));
                    var elements = matrix.Elements;
                    graphics.Transform = new Matrix(elements[0], elements[1], elements[2], elements[3], (0f - minX) * scale * transformation.GetM11() * roundX,
                        (0f - minY) * scale * transformation.GetM22() * roundY);
                    graphics.DrawImage(image, 0, 0);
                    // The intermediate copy is disposed once drawn; the new bitmap is handed to
                    // the placed image.
                    image.Dispose();
                    // Placed from the current transform's offset, less its M12 and M22 terms, plus
                    // the box minimum, with y measured against pageHeight.
                    var placedImage = new EditableImage(
                        new PointF(globalTransform.GetOffsetX() - globalTransform.GetM12() + minX, this.pageHeight - globalTransform.GetOffsetY() - globalTransform.GetM22() + minY),
                        new SizeF(width, height),
                        bitmap);
                    this.containerStack.Peek().AddItem(placedImage);
                }
            }
        }
        catch (Exception ex)
        {
            // Out-of-memory and argument errors clear the source image's bytes before rethrowing;
            // other exceptions leave them as they are.
            if (ex is OutOfMemoryException || ex is ArgumentException)
            {
                a.SetBytes(null);
            }

            throw;
        }
    }

    private RectangleF GetClipBounds()
    {
        // Page bounds intersected with every clip; disjoint rectangles yield an empty result.
        RectangleF rectangleF = this.pageBounds;
        foreach (RectangleF item in clipStack)
        {
            rectangleF = RectangleF.Intersect(rectangleF, item);
        }

        return rectangleF;
    }

    private Bitmap CreateBitmap(ref int a, ref int b, PixelFormat c, int d)
    {
        try
        {
            return new Bitmap(a, b, c);
        }
        catch (Exception ex)
        {
            // Each retry shrinks both sides to two thirds, truncated, while d is above zero and
            // downscaling is allowed: 3000 × 1500 becomes 2000 × 1000, then 1333 × 666. The sizes
            // that finally worked are written back through the refs.
            if (!allowImageDownscale || d <= 0 || !(ex is OutOfMemoryException || ex is ArgumentException))
            {
                throw;
            }

            a = (int)(a * (2f / 3f));
            b = (int)(b * (2f / 3f));
            return CreateBitmap(ref a, ref b, c, d - 1);
        }
    }

    private Image ToDrawableImage(EditableImage a, bool flag)
    {
        // Redraws the source into a new bitmap of the same size; flag forces 32bpp ARGB. The
        // caller owns the result.
        Image image = a.GetImage();
        Bitmap bitmap = new Bitmap(image.Width, image.Height,
            !flag && image.PixelFormat == PixelFormat.Format24bppRgb ? PixelFormat.Format24bppRgb : PixelFormat.Format32bppArgb);
        using (var graphics = Graphics.FromImage(bitmap))
        {
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            return bitmap;
        }
    }

    private Bitmap CreateBitmap(int a, int b, PixelFormat c, TransformMatrix4 d, int e)
    {
        int width = a;
        int height = b;
        var result = CreateBitmap(ref width, ref height, c, e);
        // After a shrink, d is scaled by the achieved ratio, 2000 / 3000 ≈ 0.667, so drawing fits
        // the smaller bitmap.
        if (width != a || height != b)
        {
            d.Multiply(new TransformMatrix4((float)width / a, 0f, 0f, (float)height / b, 0f, 0f));
        }

        return result;
    }

    private GraphicsPath2 CopyPath(GraphicsPath2 a)
    {
        GraphicsPath2 path = new GraphicsPath2(a.GetStrokeStyle());
        path.SetFillRule(a.GetFillRule());
        path.SetStrokePaint(a.GetStrokePaint());
        // With b false the clip bounds are not pushed; empty bounds leave the copy with no clip.
        path.SetNode(FilterClipPath(a.GetClipPath(), b: false));
        path.SetMatrix(a.GetTree());
        path.SetName((++nameCounter).ToString());
        // A path without a matrix gets the identity, so the later multiplications have a target.
        if (path.GetTree() == null)
        {
            path.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, 0f, 0f));
        }

        if (options.GetAlignment() != DisplayMode4.Flat)
        {
            path.GetTree().Multiply(new TransformMatrix4(1f, 0f, 0f, -1f, 0f, pageHeight), MatrixOrder.Append);
        }

        // A positive GetScale is a minimum stroke width in output units. (0,0), (w,w) and (0,w)
        // are mapped through current × path matrix; width is the diagonal length and height the
        // vertical one. Stroke 0.5 with identity and threshold 1 gives 0.707 and 0.5, so the
        // height branch scales the stroke to 1.
        if (options.GetScale() > 0f && path.GetStrokeStyle() != null)
        {
            var thresholdValue = options.GetScale();
            var transform = GetCurrentTransform().Clone();
            transform.Multiply(path.GetTree(), MatrixOrder.Append);
            var array = new PointF[] { new PointF(0F, 0F),
                    new PointF(path.GetStrokeStyle().Width(), path.GetStrokeStyle().Width()),
                    new PointF(0F, path.GetStrokeStyle().Width())
                };
            transform.TransformPoints(array);
            var width = (float)Math.Sqrt(Math.Pow(array[1].Y - array[0].Y, 2) + Math.Pow(array[1].X - array[0].X, 2));
            var height = (float)Math.Sqrt(Math.Pow(array[2].Y - array[0].Y, 2) + Math.Pow(array[2].X - array[0].X, 2));
            if (width < height && width < thresholdValue && !width.Equals(0F))
            {
                path.GetStrokeStyle()
                    .Width(path.GetStrokeStyle().Width() * (thresholdValue / width));
            }
            else if (height < thresholdValue && !height.Equals(0F))
            {
                path.GetStrokeStyle()
                    .Width(path.GetStrokeStyle().Width() * (thresholdValue / height));
            }
        }

        return path;
    }

    private void PushTransform(TransformMatrix4 a)
    {
        // Appends a to a copy of the current top; a null matrix pushes the identity, so the depth
        // still grows.
        var transform = GetCurrentTransform().Clone();
        transform.Multiply(a ?? new TransformMatrix4(), MatrixOrder.Append);
        transformStack.Push(transform);
    }

    private void PopTransform()
    {
        transformStack.Pop();
    }

    private TransformMatrix4 GetCurrentTransform()
    {
        // Returns the stack top itself, not a copy, so callers that change it clone it first.
        return transformStack.Count == 0 ? new TransformMatrix4() : transformStack.Peek();
    }

    private bool IsEmptyBounds(RectangleF a)
    {
        // In Flat mode bounds are empty only when width plus height is zero, so a zero-height line
        // still counts; otherwise IsEmpty is used, which is true when either side is zero or less.
        if (options.GetAlignment() == DisplayMode4.Flat)
        {
            return (a.Width + a.Height).Equals(0f);
        }

        return a.IsEmpty;
    }

    private GraphicsPath2 FilterClipPath(GraphicsPath2 a, bool b)
    {
        if (a == null)
        {
            return null;
        }

        // The path is recorded through PathRecorder3 and measured under the current transform;
        // with b true the bounds are pushed onto clipStack, which EnterRwd detects by the stack
        // count.
        var recorder = new PathRecorder3();
        a.Accept(recorder);
        var bounds = recorder.GetPath().GetBounds(MatrixConverter.ToMatrix(GetCurrentTransform()));
        if (IsEmptyBounds(bounds))
        {
            return null;
        }

        if (b)
        {
            clipStack.Push(bounds);
        }

        return a;
    }

    private void AddNode(Node5 a)
    {
        // Clears containerStarted to mark that non-text content followed the last text container.
        if (containerStarted)
        {
            containerStarted = false;
        }

        nodeStack.Peek().AddChild(a);
    }

    private ClosedPath CopyClosedPath(ClosedPath a)
    {
        ClosedPath path = new ClosedPath();
        path.SetClosed(a.IsClosed());
        return path;
    }

    private bool TryCreateFont(TextBlock2 a, TransformMatrix4 b, out bool c, out TextFont d, bool e, bool f)
    {
        d = null;
        float scaleX = b.GetM11();
        // c is true when M11 differs from M22, both are positive, channel data exists and primary
        // alignment is on; then size comes from M11 alone. Otherwise the scales are averaged: M11
        // 2, M22 1 and size 10 give 15.
        bool flag = (c = (!scaleX.Equals(b.GetM22()) && b.GetM11() > 0f && b.GetM22() > 0f && a.GetResource() != null && options.IsPrimaryAligned()));
        float size = (flag ? (Math.Abs(b.GetM11()) * a.GetFont().GetSize()) : ((Math.Abs(b.GetM11()) + Math.Abs(b.GetM22())) / 2f * a.GetFont().GetSize()));
        FontStyle fontStyle = a.GetFont().GetStyle();
        // Requested italic (e) and bold (f) are added only with primary alignment and justify on.
        if (options.IsPrimaryAligned() && options.GetJustify())
        {
            if (e)
            {
                fontStyle |= FontStyle.Italic;
            }

            if (f)
            {
                fontStyle |= FontStyle.Bold;
            }
        }

        if (options.GetJustify() && a.GetFont().GetFont() != null && options.IsPrimaryAligned() &&
            (string.IsNullOrEmpty(options.GetFontName()) || a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580669421))))
        {
            // In the embedded-font branch, an italic or bold bit that is set but was not requested
            // is removed when the font name holds one of the decoded markers; XOR clears it
            // because the bit is known to be set. FontStyle defines Italic as 2 and Bold as 1.
            if (!e && (int)(fontStyle & FontStyle.Italic) == 2 && (a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580697696)) ||
                                             a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580669411)) ||
                                             a.GetFont().GetFontName().ToLowerInvariant().EndsWith(StringDecoder2.GetString(1580669425))))
            {
                fontStyle ^= FontStyle.Italic;
            }

            if (!f && (int)(fontStyle & FontStyle.Bold) == 1 && (a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580697670)) ||
                                                                 a.GetFont().GetFontName().ToLowerInvariant().EndsWith(StringDecoder2.GetString(1580669323))))
            {
                fontStyle ^= FontStyle.Bold;
            }
        }
        else if (!string.IsNullOrEmpty(options.GetFontName()) && options.IsPrimaryAligned())
        {
            // With a configured font name, style bits are added from the decoded markers found in
            // the source font name.
            if (!e && (a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580697696)) ||
                       a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580669411)) ||
                       a.GetFont().GetFontName().ToLowerInvariant().EndsWith(StringDecoder2.GetString(1580669425))))
            {
                fontStyle |= FontStyle.Italic;
            }

            if (!f && (a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580697670)) ||
                       a.GetFont().GetFontName().ToLowerInvariant().Contains(StringDecoder2.GetString(1580669341)) ||
                       a.GetFont().GetFontName().ToLowerInvariant().EndsWith(StringDecoder2.GetString(1580669323)) ||
                       a.GetFont().GetFontName().ToLowerInvariant().EndsWith(StringDecoder2.GetString(1580669329))))
            {
                fontStyle |= FontStyle.Bold;
            }
        }

        // Fonts are tried in order: the embedded font when justify is on, where
        // ArgumentNullException leaves none; then the configured name under primary alignment;
        // then the source font name.
        if (options.GetJustify() && a.GetFont().GetFont() != null)
        {
            try
            {
                d = new TextFont(size, fontStyle, a.GetFont().GetFont());
            }
            catch (ArgumentNullException)
            {
                d = null;
            }
        }

        if (d == null && !string.IsNullOrEmpty(options.GetFontName()) && options.IsPrimaryAligned())
        {
            d = FontConfiguration.GetInstance().CreateFormat(options.GetFontName(), size, fontStyle);
        }

        if (d == null)
        {
            d = FontConfiguration.GetInstance().CreateFormat(a.GetFont().GetFontName(), size, fontStyle);
        }

        // A zero size returns false, and VisitZkg stops laying out the block.
        scaleX = d.GetSize();
        if (scaleX.Equals(0f))
        {
            return false;
        }

        if (options.IsPrimaryAligned())
        {
            return true;
        }

        // Without primary alignment the size is rounded to half steps: a fraction up to 0.25
        // rounds down, up to 0.75 goes to .5, otherwise up. So 10.2 gives 10, 10.6 gives 10.5 and
        // 10.8 gives 11, and a size that would round down to 0 becomes 0.5.
        float whole = (float)Math.Floor(d.GetSize());
        float fraction = d.GetSize() - whole;
        if (fraction <= 0.25)
        {
            if (!whole.Equals(0f))
            {
                d.SetSize(whole);
            }
            else
            {
                d.SetSize(0.5f);
            }
        }
        else if (fraction <= 0.75)
        {
            d.SetSize(whole + 0.5f);
        }
        else
        {
            d.SetSize(whole + 1f);
        }

        return true;
    }

    #endregion
}
