/*
 * Records drawing calls as a tree of elements instead of pixels, then writes that tree out. MoveTo
 * starts a new top-level item, and a stack of containers decides where later shapes, text and
 * images are attached. FillPath opens nested containers on that stack, and SaveState and
 * OnEndRender mark and unwind them, dropping any that stayed empty. Text boxes and labels are
 * queued and only attached to the last item when FinishSubpath runs. Text drawing records the
 * characters used per font, and EndGroup can rebuild those fonts from that record before saving
 * the items through ResultPager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

/// <summary>
/// Represents a graphics implementation that records drawing operations as an element tree instead of raster output.
/// </summary>
internal sealed partial class GraphicsRecorder2 : GraphicsElement2, IRectangleRegistry, IBlockScope
{
    private TextFont labelFont;
    private StyledElement3 blockScope;
    private readonly List<SizedItem> items = new List<SizedItem>();
    private readonly Stack<StyledElement3> savedStates = new Stack<StyledElement3>();
    private readonly Stack<CompositeNode4> containers = new Stack<CompositeNode4>();
    private readonly List<GraphicsPath2> pendingPaths = new List<GraphicsPath2>();
    private readonly List<LabeledPoint> pendingLabels = new List<LabeledPoint>();
    private readonly GraphicsPathConverter pathConverter = new GraphicsPathConverter();
    private readonly Dictionary<string, Dictionary<int, SizedItem>> cachedImages = new Dictionary<string, Dictionary<int, SizedItem>>();
    private readonly Dictionary<TextFont, ItemSettings> fontsInUse = new Dictionary<TextFont, ItemSettings>();
    private readonly Dictionary<ItemSettings, CharMapBuilder> glyphBuilders = new Dictionary<ItemSettings, CharMapBuilder>();
    private IDictionary<int, List<RectangleF>> pageRegions = new Dictionary<int, List<RectangleF>>();

    /// <summary>
    /// Initializes a new instance of the <see cref="GraphicsRecorder2"/> class with default settings.
    /// </summary>
    public GraphicsRecorder2()
    {
        SetSegment(null);
    }

    /// <summary>
    /// Initializes a new instance that shares the recorded state of another recorder.
    /// </summary>
    protected internal GraphicsRecorder2(GraphicsRecorder2 source)
        : base(source)
    {
        // The copy shares every collection with its source, so both recorders write into the same
        // item list and container stack; labelFont and blockScope are not shared and start unset
        // in the copy.
        items = source.items;
        savedStates = source.savedStates;
        containers = source.containers;
        pendingPaths = source.pendingPaths;
        pendingLabels = source.pendingLabels;
        pathConverter = source.pathConverter;
        cachedImages = source.cachedImages;
        fontsInUse = source.fontsInUse;
        glyphBuilders = source.glyphBuilders;
        pageRegions = source.pageRegions;
    }

    internal override void Reset()
    {
        SetBrush(new SolidBrush(Color.Black));
    }

    private CompositeNode4 GetCurrentContainer()
    {
        // A block scope created by Enter takes priority over the container stack. Without one,
        // Peek throws InvalidOperationException when the stack is empty, for example before the
        // first MoveTo or right after ClosePath.
        return blockScope != null ? blockScope : containers.Peek();
    }

    public override int GetStackDepth()
    {
        // This counts recorded top-level items, not the depth of the container stack.
        return items.Count;
    }

    internal override bool IsVectorOutput()
    {
        return true;
    }

    internal override string GetName()
    {
        return StringDecoder2.GetString(1579584055);
    }

    internal override GraphicsElement2 CreateCopy()
    {
        // Marks the current container in the shared saved-state stack before copying, so a later
        // OnEndRender unwinds back to it. No mark is pushed when only the bottom item is on the
        // stack.
        SaveState();
        return new GraphicsRecorder2(this);
    }

    internal override void OnAttached()
    {
        OnEndRender();
    }

    internal override void BeginGroup()
    {
        // Only the item list is cleared; the container and saved-state stacks keep whatever they
        // held.
        items.Clear();
    }

    internal override void EndGroup()
    {
        // Fonts are rebuilt before saving so the written document refers to the rebuilt fonts.
        if (GetContainer().GetEmbedFonts())
        {
            EmbedFonts();
        }

        SaveDocument();
    }

    private void EmbedFonts()
    {
        foreach (KeyValuePair<TextFont, ItemSettings> pair in fontsInUse)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                CharMapBuilder builder;
                // A font with no recorded characters has no builder and is left unchanged.
                if (!glyphBuilders.TryGetValue(pair.Value, out builder))
                {
                    continue;
                }

                // The builder's font is written to memory, read back with TrueTypeFontReader under
                // the original font name, and copied into the existing TextFont key in place
                // rather than replacing the dictionary entry.
                builder.Save(stream, true);
                StreamSourceBase source = new ByteArrayStream(stream.ToArray());
                pair.Key.CopyFrom(new TextFont(pair.Key.GetSize(), pair.Key.GetStyle(), new TrueTypeFontReader().Read3(source, pair.Key.GetFontName())));
            }
        }

        // Both maps are emptied so the next group records its characters from scratch.
        fontsInUse.Clear();
        glyphBuilders.Clear();
    }

    internal override void MoveTo(float x, float y)
    {
        // The new item becomes both the last entry of items, which FinishSubpath and DrawLabel
        // attach to, and the new top of the container stack.
        SizedItem item = new SizedItem(x, y);
        items.Add(item);
        containers.Push(item);
    }

    internal override void ClosePath()
    {
        // Afterwards GetCurrentContainer has nothing to Peek until the next MoveTo, unless a block
        // scope is active.
        savedStates.Clear();
        containers.Clear();
    }

    internal override void FinishSubpath(string label)
    {
        // Queued labels are attached first, then queued paths, then the optional label text, all
        // to the last recorded item. When any of these runs with no recorded item, the index of -1
        // throws ArgumentOutOfRangeException.
        FlushLabels();
        FlushPaths();
        if (!string.IsNullOrEmpty(label))
        {
            DrawLabel(label);
        }

        base.FinishSubpath(label);
    }

    private void DrawLabel(string text)
    {
        if (labelFont == null)
        {
            // The label font is created on first use and reused for every later label.
            labelFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), 16f, FontStyle.Bold);
        }

        SizedItem item = items[items.Count - 1];
        // The label's vertical offset is the item height capped at 55, so an item 40 high gives 40
        // and one 200 high gives 55. The transform below applies it together with a fixed x offset
        // of 10.
        float offset = Math.Min(55f, item.GetHeight());
        SizeF size = labelFont.GetTextSize(text);
        TextBlock2 block = new TextBlock2(labelFont, new SolidFillBrush(ColorValue9.FromRgb(255, 0, 102)), (StrokeStyle5)null, default(PointF), text, size, 0f);
        block.SetAnnotation(new TransformMatrix4(1f, 0f, 0f, 1f, 10f, offset));
        // Label characters are recorded whether or not font embedding is enabled.
        RegisterGlyphs(labelFont, block);
        item.AddChild(block);
    }

    private void FlushLabels()
    {
        foreach (LabeledPoint label in pendingLabels)
        {
            items[items.Count - 1].AddChild(label);
        }

        pendingLabels.Clear();
    }

    private void FlushPaths()
    {
        foreach (GraphicsPath2 path in pendingPaths)
        {
            items[items.Count - 1].AddChild(path);
        }

        pendingPaths.Clear();
    }

    internal override void DrawTextBox(RectangleF bounds, Pen pen, string text)
    {
        // Builds a closed rectangle path around the bounds, keyed by bounds and text and filled
        // with the pen's style at opacity 1. The path is held in pendingPaths until FinishSubpath
        // attaches it.
        GraphicsPath2 path = new GraphicsPath2();
        ClosedPath shape = new ClosedPath();
        shape.SetClosed(true);
        path.AddChild(shape);
        shape.AddRectangle(bounds);
        path.SetClipPath(new ElementKey(bounds, text));
        // The deep copy is taken after the clip key is set, so the stored node carries the key but
        // not the paints set below.
        path.SetNode(path.DeepCopy());
        path.SetFillPaint(ToStrokeStyle(pen, 1f));
        path.SetStrokePaint(new SolidFillBrush(ColorValue9.Transparent));
        pendingPaths.Add(path);
    }

    public void DrawTextAt(string text, PointF location)
    {
        // Labels are only queued here; FinishSubpath attaches them to the last item.
        pendingLabels.Add(new LabeledPoint(location, text));
    }

    public void RegisterRectangle(int page, RectangleF rectangle)
    {
        // Only the first rectangle registered for a page is kept; later registrations for that
        // page are ignored.
        if (!pageRegions.ContainsKey(page))
        {
            pageRegions.Add(page, new List<RectangleF> { rectangle });
        }
    }

    public IDictionary<int, List<RectangleF>> PageRegions()
    {
        // Returns the live dictionary, not a copy.
        return pageRegions;
    }

    internal override void FillPath(GraphicsPath path)
    {
        GraphicsPath2 converted = pathConverter.ConvertPath(path);
        // A path that converts to null or to nothing is skipped without pushing a container.
        if (converted == null || converted.GetChildCount() == 0)
        {
            return;
        }

        StyledElement3 element = new StyledElement3();
        element.SetNode(converted);
        GetCurrentContainer().AddChild(element);
        // The new element is both attached and pushed, so later drawing nests inside it until
        // OnEndRender pops it.
        containers.Push(element);
    }

    private static bool IsIdentityMatrix(TransformMatrix4 matrix)
    {
        // Null counts as identity, and each entry may differ from the identity by up to 0.0001;
        // for example, M11 = 1.00005 still passes.
        return matrix == null
            || Math.Abs(matrix.GetM11() - 1f) <= 0.0001f
            && Math.Abs(matrix.GetM12()) <= 0.0001f
            && Math.Abs(matrix.GetM21()) <= 0.0001f
            && Math.Abs(matrix.GetM22() - 1f) <= 0.0001f
            && Math.Abs(matrix.GetDx()) <= 0.0001f
            && Math.Abs(matrix.GetDy()) <= 0.0001f;
    }

    private static bool MatricesEqual(TransformMatrix4 first, TransformMatrix4 second)
    {
        if (first == null && second == null)
        {
            return true;
        }

        if (first != null && second != null)
        {
            // Unlike IsIdentityMatrix, this compares the entries exactly.
            return first.GetM11().Equals(second.GetM11())
                && first.GetM12().Equals(second.GetM12())
                && first.GetM21().Equals(second.GetM21())
                && first.GetM22().Equals(second.GetM22())
                && first.GetDx().Equals(second.GetDx())
                && first.GetDy().Equals(second.GetDy());
        }

        // A null matrix equals a non-null one only when the non-null one reports itself as
        // identity.
        return first == null && second.IsIdentity() || second == null && first.IsIdentity();
    }

    protected internal override void SaveState()
    {
        // The bottom item is never marked; only containers above it are pushed as marks.
        if (containers.Count > 1)
        {
            savedStates.Push((StyledElement3)containers.Peek());
        }
    }

    protected internal override void OnEndRender()
    {
        // With only the bottom item on the stack there is nothing to unwind.
        if (containers.Count == 1)
        {
            return;
        }

        if (savedStates.Count == 0)
        {
            // With no mark, every container above the bottom item is popped.
            while (containers.Count > 1)
            {
                PopContainer();
            }
        }
        else
        {
            // With a mark, containers are popped until the marked one is on top, and the mark is
            // then dropped while its container stays open. Example: stack [item, A, B, C] with
            // mark B pops C only.
            while (!ReferenceEquals(containers.Peek(), savedStates.Peek()))
            {
                PopContainer();
            }

            savedStates.Pop();
        }
    }

    private void PopContainer()
    {
        StyledElement3 element = (StyledElement3)containers.Pop();
        if (element.GetChildCount() == 0)
        {
            // A popped container that received no children is removed from the container below it,
            // so empty groups are not left in the tree.
            containers.Peek().RemoveChild(element);
        }
    }

    internal override void DrawString(string text, float x, float y, List<AffineMatrix3> glyphs)
    {
        // Text is only recorded while a font segment is set; the constructor starts with none.
        if (GetSegment() == null)
        {
            return;
        }

        float width = 0f;
        float height = 0f;
        float extent = 0f;
        ChannelData.ChannelBuilder builder = new ChannelData.ChannelBuilder();
        foreach (AffineMatrix3 glyph in glyphs)
        {
            // Each glyph adds its ShearY (or -1 when ShearY equals ScaleX), ShearX and ScaleY to
            // the channel data. The width sums ShearY, while the height and extent take the
            // largest TranslateX and TranslateY; glyphs with ShearY 5 and 7 give a width of 12.
            builder.Add(glyph.ShearY.Equals(glyph.ScaleX) ? -1f : glyph.ShearY, glyph.ShearX, glyph.ScaleY);
            width += glyph.ShearY;
            height = Math.Max(height, glyph.TranslateX);
            extent = Math.Max(extent, glyph.TranslateY);
        }

        ExtentBox box = new ExtentBox(GetSegment(), ColorValue9.Black, ColorValue9.Black, new PointF(x, y), text, new SizeF(width, height), 0f);
        box.SetExtent(extent);
        // The text style comes from the current brush at full opacity, and the built channel data
        // is attached in place of a text run.
        box.SetStyleSource(ToFillStyle(GetBrush(), 1f));
        box.SetTextRun(null);
        box.SetResource(builder.Build());
        GetCurrentContainer().AddChild(box);
        // Characters are only recorded when embedding is on, matching the check in EndGroup.
        if (GetContainer().GetEmbedFonts())
        {
            RegisterGlyphs(GetSegment(), box);
        }
    }

    private void RegisterGlyphs(TextFont font, TextBlock2 block)
    {
        CharMapBuilder builder;
        // Builders are keyed by the font's settings, so TextFont objects with the same settings
        // share one builder. fontsInUse maps each TextFont to those settings for EmbedFonts.
        if (!glyphBuilders.TryGetValue(font.GetFont(), out builder))
        {
            builder = new CharMapBuilder(font.GetFont(), false);
            glyphBuilders.Add(font.GetFont(), builder);
        }

        fontsInUse[font] = font.GetFont();
        for (int i = 0; i < block.GetText().Length; i++)
        {
            // Each character of the block text is passed to the builder once per occurrence; the
            // returned index is not used here.
            builder.GetGlyphIndex(block.GetText()[i]);
        }
    }

    internal override void DrawPath(GraphicsPath path)
    {
        GraphicsPath2 converted = pathConverter.ConvertPath(path);
        if (converted == null || converted.GetChildCount() == 0)
        {
            return;
        }

        // The current pen becomes a stroke style with GetScaleX passed as its opacity argument.
        converted.SetFillPaint(ToStrokeStyle(GetPen(), GetScaleX()));
        GetCurrentContainer().AddChild(converted);
    }

    internal override void ClipToPath(GraphicsPath path)
    {
        GraphicsPath2 converted = pathConverter.ConvertPath(path);
        if (converted == null || converted.GetChildCount() == 0)
        {
            return;
        }

        // The current brush becomes a fill style with GetScaleY passed as its opacity argument.
        converted.SetStrokePaint(ToFillStyle(GetBrush(), GetScaleY()));
        GetCurrentContainer().AddChild(converted);
    }

    internal override void DrawImage(PointF location, SizeF size, byte[] data)
    {
        // The location is treated as the lower corner, so the image is moved up by its height:
        // (10, 100) with height 50 is placed at (10, 50).
        GetCurrentContainer().AddChild(new EditableImage(new PointF(location.X, location.Y - size.Height), size, data));
    }

    internal override void DrawCachedImage(PointF location, SizeF size, string key, List<SizedItem> pages, int pageNumber)
    {
        // With caching turned off, the base implementation draws the image.
        if (GetContainer().GetSkipImageCache())
        {
            base.DrawCachedImage(location, size, key, pages, pageNumber);
            return;
        }

        // int.MinValue stands for no page number and selects page 1.
        int page = pageNumber == int.MinValue ? 1 : pageNumber;
        if (TryDrawCached(location, size, key, page))
        {
            return;
        }

        Dictionary<int, SizedItem> cachedPages;
        if (!cachedImages.TryGetValue(key, out cachedPages))
        {
            cachedImages.Add(key, cachedPages = new Dictionary<int, SizedItem>());
        }

        // The page index is clamped to the last page, so page 5 of 3 uses pages[2], but it is
        // stored under the requested page number. A page below 1 gives a negative index and
        // throws. The Add cannot hit a duplicate, because TryDrawCached has already handled any
        // cached key and page.
        cachedPages.Add(page, pages[Math.Min(page, pages.Count) - 1]);
        DrawItem(location, size, pages[Math.Min(page, pages.Count) - 1]);
    }

    private bool TryDrawCached(PointF location, SizeF size, string key, int page)
    {
        Dictionary<int, SizedItem> cachedPages;
        if (!cachedImages.TryGetValue(key, out cachedPages) || !cachedPages.ContainsKey(page))
        {
            return false;
        }

        DrawItem(location, size, cachedPages[page]);
        return true;
    }

    public void Enter()
    {
        // The new scope is not attached to any container here; until it is replaced,
        // GetCurrentContainer sends all new children into it.
        blockScope = new StyledElement3();
    }

    public List<SizedItem> GetPoints()
    {
        // Returns the live item list, which BeginGroup clears in place.
        return items;
    }

    internal void AddBackgroundRect(float x, float y, float width, float height)
    {
        if (((BoolState)(object)GetContainer()).IsEnabled())
        {
            // The outline is gray with a width of 0.1 and is drawn only when the container's flag
            // is enabled.
            GetCurrentContainer().AddChild(GraphicsPath2.FromRectangle(new RectangleF(x, y, width, height), new StrokeStyle5(new SolidFillBrush(ColorValue9.Gray), 0.1f)));
        }
    }

    internal void SaveDocument()
    {
        // Without an output path, nothing is written.
        if (string.IsNullOrEmpty(GetContainer().GetOutputPath()))
        {
            return;
        }

        // The lower-cased extension selects which ResultPager.WriteAll overload is used, the
        // matching one receiving an extra null argument.
        if (Path.GetExtension(GetContainer().GetOutputPath()).ToLowerInvariant() == StringDecoder2.GetString(1580269912))
        {
            ResultPager.WriteAll(GetPoints(), GetContainer().GetOutputPath(), true, (string)null);
        }
        else
        {
            ResultPager.WriteAll(GetPoints(), GetContainer().GetOutputPath(), true);
        }
    }

    /// <summary>
    /// Converts the drawing pen into a stroke style.
    /// </summary>
    internal static StrokeStyle5 ToStrokeStyle(Pen drawingPen, float opacity)
    {
        // Width, caps, join, miter limit and dash style are copied directly from the pen.
        StrokeStyle5 pdfPen = new StrokeStyle5(ToFillStyle(drawingPen.Brush, opacity), drawingPen.Width);

        pdfPen.StartCap(drawingPen.StartCap);
        pdfPen.EndCap(drawingPen.EndCap);
        pdfPen.LineJoin(drawingPen.LineJoin);
        pdfPen.MiterLimit(drawingPen.MiterLimit);
        pdfPen.DashStyle(drawingPen.DashStyle);

        if (drawingPen.DashStyle != DashStyle.Custom)
        {
            return pdfPen;
        }

        // Custom dash lengths and offset are divided by the pen width, so width 2 with pattern {6,
        // 2} gives {3, 1}. A width of zero or less divides by 1.
        var pattern = new float[drawingPen.DashPattern.Length];
        for (int i = 0; i < pattern.Length; i++)
        {
            pattern[i] = drawingPen.DashPattern[i] / (drawingPen.Width > 0 ? drawingPen.Width : 1);
        }

        pdfPen.DashPattern(pattern);
        pdfPen.DashOffset(drawingPen.DashOffset / (drawingPen.Width > 0 ? drawingPen.Width : 1));
        pdfPen.DashCap(drawingPen.DashCap);
        return pdfPen;
    }

    /// <summary>
    /// Converts the drawing brush into a fill style.
    /// </summary>
    internal static ScaledSource ToFillStyle(Brush drawingBrush, float opacity)
    {
        if (drawingBrush is SolidBrush solidBrush)
        {
            // Solid brushes keep their color, with alpha scaled by opacity.
            return new SolidFillBrush(ToColor(solidBrush.Color, opacity));
        }

        if (drawingBrush is TextureBrush textureBrush)
        {
            // Texture brushes are encoded as PNG and keep their transform and wrap mode; here the
            // opacity is stored as the fill's scale.
            var imageBytes = ToImageBytes(textureBrush.Image, ImageFormat.Png);
            ImageFill2 fill = new ImageFill2(imageBytes);
            fill.SetTransform(MatrixConverter.Convert(textureBrush.Transform));
            fill.SetWrapMode(textureBrush.WrapMode);
            fill.SetScale(opacity);
            return fill;
        }

        // Any other brush type throws NotSupportedException, with its type name at the start of
        // the message.
        throw new NotSupportedException(drawingBrush.GetType().Name + StringDecoder2.GetString(1580208166));
    }

    /// <summary>
    /// Converts the drawing color into a color value, applying the supplied alpha.
    /// </summary>
    private static ColorValue9 ToColor(Color drawingColor, float opacity)
    {
        // Alpha is multiplied by opacity and truncated to a byte, so A = 255 with opacity 0.5
        // becomes 127.
        return ColorValue9.FromArgb((byte)(drawingColor.A * opacity), drawingColor.R, drawingColor.G, drawingColor.B);
    }

    /// <summary>
    /// Saves the provided image in the requested format and returns the encoded data as a byte array.
    /// </summary>
    /// <param name="image">The image to save.</param>
    /// <param name="format">The requested image format.</param>
    /// <returns>The encoded image data.</returns>
    private static byte[] ToImageBytes(Image image, ImageFormat format)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            image.Save(stream, format);
            return stream.ToArray();
        }
    }
}
