/*
 * Builds a tree of page boxes from drawing calls. Each MoveTo starts a new ResizableBox page and
 * pushes it on a container stack. Transforms and paths from AddPath push GroupElement2 nodes, and
 * drawing calls attach elements to the top of that stack, or to rasterGroup between Suspend and
 * Resume. savedStates marks groups recorded by __n625621abaa97a0b291671c22 so OnFinish can unwind
 * back to them. Link boxes and annotations are queued and only attached to the last page in
 * UpdateLabel. At the end, __nfea8e18d0146ec296a91d26f can rebuild fonts from glyph subsets
 * gathered while drawing, then writes the pages to the path from GetSource().amvj().
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

internal sealed class PageRenderer2 : GraphicElement3, ITextPlacement, ISuspendable
{
    #region Instance methods

    public PageRenderer2()
    {
        // AddTextRun returns without output while GetSlot() is null, so no text is emitted until a
        // slot is set.
        SetSlot(null);
    }

    /// <summary>
    /// The copy shares the same collection instances with other, so pages, stacks, queues and
    /// caches changed through either object are seen by both; titleFont and rasterGroup start empty
    /// in the copy.
    /// </summary>
    protected internal PageRenderer2(PageRenderer2 other)
        : base(other)
    {
        this.pages = other.pages;
        this.savedStates = other.savedStates;
        this.containers = other.containers;
        this.pendingPaths = other.pendingPaths;
        this.pendingAnnotations = other.pendingAnnotations;
        this.pathConverter = other.pathConverter;
        this.templateCache = other.templateCache;
        this.fontUsage = other.fontUsage;
        this.subsets = other.subsets;
        this.pageBounds = other.pageBounds;
    }

    internal override void Begin()
    {
        // The default black fill is what AddTextRun and DrawPath pick up through GetFillBrush
        // until another brush is set.
        SetFillBrush(new SolidBrush(Color.Black));
    }

    private Container3 GetCurrentContainer()
    {
        // While rasterGroup is non-null, every drawing call lands in it instead of the stack. Peek
        // throws when the stack is empty, i.e. before the first MoveTo or after Commit.
        return this.rasterGroup == null ? (Container3)containers.Peek() : this.rasterGroup;
    }

    #endregion

    #region Instance properties

    [global::System.Runtime.CompilerServices.SpecialName]
    public override int GetDepth()
    {
        return pages.Count;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal override bool IsVisible()
    {
        return true;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    internal override string GetLabelText()
    {
        return "text/pdf";
    }

    #endregion

    #region Operations

    internal override GraphicElement3 GetOwner()
    {
        // Records the current top group as a save point before returning a copy that shares the
        // stacks, so OnFinish called through either object unwinds to that point.
        this.__n625621abaa97a0b291671c22();
        return new PageRenderer2(this);
    }

    internal override void OnChanged()
    {
        OnFinish();
    }

    internal override void __n7004888a0b82becbe74731e0()
    {
        pages.Clear();
    }

    internal override void __nfea8e18d0146ec296a91d26f()
    {
        if (GetSource().amvn())
        {
            EmbedFontSubsets();
        }
        // if a file path is defined, save the content into the file
        SaveOutput();
    }

    /// <summary>
    /// For each StyledFont that had glyphs tracked, saves its font's CharacterMap4 to bytes, parses
    /// them back with FontParser and copies the result into the same StyledFont, keeping its size
    /// and style. Both maps are then cleared, so a second call does nothing.
    /// </summary>
    private void EmbedFontSubsets()
    {
        foreach (var pair in fontUsage)
        {
            using (var stream = new MemoryStream())
            {
                CharacterMap4 sub;
                if (subsets.TryGetValue(pair.Value, out sub))
                {
                    sub.Save(stream, true);
                    var ser = new ByteArraySource(stream.ToArray());
                    pair.Key.CopyFrom(new StyledFont(pair.Key.Size(), pair.Key.Style(), new FontParser().aqpy(ser, pair.Key.FontName())));
                }
            }
        }
        fontUsage.Clear();
        subsets.Clear();
    }

    internal override void MoveTo(float width, float height)
    {
        // Despite the parameter names, this starts a new page of the given size; pushing it makes
        // it the container that later drawing calls attach to.
        var page = new ResizableBox(width, height);
        this.pages.Add(page);
        this.containers.Push(page);
    }

    internal override void Commit()
    {
        // After clearing, a drawing call needs a new MoveTo before GetCurrentContainer can peek
        // the stack again.
        savedStates.Clear();
        containers.Clear();
    }

    internal override void UpdateLabel(string label)
    {
        // Queued annotations go first, then queued link paths, then the title, all on the last
        // page, before the base class sees the label.
        FlushAnnotations();
        FlushPaths();
        if (!string.IsNullOrEmpty(label))
        {
            AddTitle(label);
        }
        base.UpdateLabel(label);
    }

    private void AddTitle(string text)
    {
        // The title's y offset is capped at 55: on a page 842 high it sits at y = 55, on a page 40
        // high at y = 40; x is fixed at 10.
        const int MaxAnnotationWidth = 55;
        if (titleFont == null)
        {
            // Created once on first use and reused for every later title.
            titleFont = FontFactory.GetDefault().CreateFont("Arial", 16, FontStyle.Bold);
        }

        var page = this.pages[this.pages.Count - 1];
        var marginY = Math.Min(MaxAnnotationWidth, page.GetHeight()) ;
        var size = titleFont.MeasureSize(text);
        var title = new TextElement(titleFont, new ContextBinding(ColorValue6.gpeh(255, 0, 102)), null, default(PointF), text, size, 0);
        title.cifu(new TransformMatrix2(1f, 0f, 0f, 1f, 10, marginY));

        // Title glyphs are tracked for subsetting unconditionally, unlike AddTextRun, which tracks
        // only when amvn() is true.
        TrackGlyphs(titleFont, title);
        page.__n0e5adb02bc38ca699b6bf8d1(title);
    }

    private void FlushAnnotations()
    {
        // Throws if no page exists yet while annotations are queued, because it indexes the last
        // page.
        foreach (AttributeElement item in pendingAnnotations)
        {
            pages[this.pages.Count - 1].__n0e5adb02bc38ca699b6bf8d1(item);
        }
        pendingAnnotations.Clear();
    }

    private void FlushPaths()
    {
        // Holds one element back per iteration and attaches the previous one, then attaches the
        // last after the loop, so every queued path reaches the last page in queue order.
        PathElement cur = null;
        foreach (PathElement item in pendingPaths)
        {
            if (cur == null)
            {
                cur = item;
                continue;
            }
            pages[this.pages.Count - 1].__n0e5adb02bc38ca699b6bf8d1(cur);
            cur = item;
        }
        if (cur != null)
        {
            pages[this.pages.Count - 1].__n0e5adb02bc38ca699b6bf8d1(cur);
        }
        pendingPaths.Clear();
    }

    internal override void DrawBox(RectangleF bounds, Pen pen, string action)
    {
        // The box is queued rather than attached, so it bypasses the current transform groups and
        // lands directly on whichever page is last at the next UpdateLabel.
        var rectAnnotation = new PathElement();
        var param = new PathBuilder7();
        
        param.ggqa(true);
        rectAnnotation.__n0e5adb02bc38ca699b6bf8d1(param);
        param.ggqh(bounds);

        var uri = new ActionReader(bounds,  action);
        rectAnnotation.__n7f5b3afa90f4f130284eaccd(uri);
        rectAnnotation.__n397101da7ccf4d45eba3955f(rectAnnotation.bult());
        // Stroke comes from the pen at full alpha; the fill is fixed to ColorValue6.gped whatever
        // the pen colour.
        rectAnnotation.__nce801cbca4026f92ad836163(ConvertPen(pen, 1f));
        
        rectAnnotation.__nd8bd08f7696c346549c81b1e(new ContextBinding(ColorValue6.gped));

        this.pendingPaths.Add(rectAnnotation);
    }

    public void AddAnnotation(string text, PointF location)
    {
        this.pendingAnnotations.Add(new AttributeElement(location, text));
    }

    public void AddPageBounds(int pageNumber, RectangleF bounds)
    {
        // Only the first bounds for a page number are kept; later calls with the same number are
        // ignored.
        if (!this.pageBounds.ContainsKey(pageNumber))
            this.pageBounds.Add(pageNumber, new List<RectangleF> { bounds });
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public IDictionary<int, List<RectangleF>> PageBounds()
    {
        // Returns the live dictionary, so callers see and can change this object's state.
        return this.pageBounds;
    }

    internal override void ApplyTransform(Matrix matrix)
    {
        // A null matrix becomes an identity matrix and, like any matrix within 0.0001 of identity,
        // returns early so no empty group is pushed.
        var aMatrix = matrix == null ? new TransformMatrix2() : MatrixConverter.barr(matrix);
        if (IsIdentity(aMatrix))
        {
            return;
        }

        // merge transform with top
        if (containers.Count > 1)
        {
            // Only a group above the page is considered, and only when its
            // __n08fe3d29fc8da9203ea83161() is null.
            var top = (GroupElement2)containers.Peek();
            if (top.__n08fe3d29fc8da9203ea83161() == null)
            {
                // A group recorded as a save point is never popped here, because OnFinish must
                // still find it on the stack.
                if (savedStates.Count == 0 || top != savedStates.Peek())
                {
                    var aTransform = 
                        top.__n62113db0f464700548065f01() == null ? 
                            new TransformMatrix2() : top.__n62113db0f464700548065f01().ceyp();
                    // If the top's transform combined with the new matrix by ceyc comes out as
                    // identity, the top group is popped instead of pushing another; otherwise
                    // control falls through and a new group is pushed.
                    aTransform.ceyc(aMatrix);
                    if (IsIdentity(aTransform))
                    {
                        PopContainer();
                        return;
                    }
                }
            }
        }

        var opTransform = new GroupElement2();
        opTransform.__nc363e933b88a7a69dd0ba03f(aMatrix);
        // The new group is attached under the current container and pushed, so later elements nest
        // inside it until OnFinish pops it.
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(opTransform);
        containers.Push(opTransform);
    }
   
    internal override void AddPath (GraphicsPath graphicsPath)
    {
        var path = this.pathConverter.Convert(graphicsPath);
        // Null or empty conversions are ignored; otherwise the path is set on a new group that is
        // pushed like a transform and stays open until OnFinish.
        if (path == null || path.__n64eb089132e564ee1e3fe61e() == 0)
        {
            return;
        }
        var att = new GroupElement2();
        att.__n397101da7ccf4d45eba3955f(path);
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(att);
        containers.Push(att);
    }

    /// <summary>
    /// Null counts as identity; each of the six components must be within 0.0001 of the identity
    /// value.
    /// </summary>
    private static bool IsIdentity(TransformMatrix2 matrix)
    {
        return matrix == null || 
            (Math.Abs(matrix.ceyr() - 1) <= 0.0001f && Math.Abs(matrix.ceys()) <= 0.0001f &&
            Math.Abs(matrix.ceyt()) <= 0.0001f && Math.Abs(matrix.ceyu() - 1) <= 0.0001f &&
            Math.Abs(matrix.ceyv()) <= 0.0001f && Math.Abs(matrix.ceyw()) <= 0.0001f);
    }

    protected internal override void __n625621abaa97a0b291671c22()
    {
        // Nothing is recorded while only the page is on the stack.
        if (containers.Count > 1)
        {
            savedStates.Push((GroupElement2)containers.Peek());
        }
    }

    /// <summary>
    /// With no save point, pops everything down to the page. Otherwise pops until the saved group
    /// is on top and drops the save mark while the group stays open: stack page, G1, G2, G3 with G1
    /// saved pops G3 and G2, leaving G1.
    /// </summary>
    protected internal override void OnFinish()
    {
        // e.g. Graphics.EndContainer() might be called more times than Graphics.BeginContainer()
        if (containers.Count == 1)
        {
            return;
        }

        // end the container if no graphics state saved
        if (savedStates.Count == 0)
        {
            while (containers.Count > 1)
            {
                PopContainer();    
            }
            return;
        }

        while (containers.Peek() != savedStates.Peek())
        {
            PopContainer();
        }

        savedStates.Pop();
    }

    private void PopContainer()
    {
        // Callers pop only while more than one container is on the stack, so the Peek that follows
        // always has a new top; a group whose __n64eb089132e564ee1e3fe61e() is 0 is passed to that
        // new top's __nc6525383ae6ded217a3db291.
        var attachment = (GroupElement2)containers.Pop();
        if (attachment.__n64eb089132e564ee1e3fe61e() == 0)
        {
            containers.Peek().__nc6525383ae6ded217a3db291(attachment);
        }
    }

    internal override void AddTextRun(string text, float x, float y, List<GlyphRun> glyphs)
    {
        if (GetSlot() == null)
        {
            return;
        }

        // Width sums each glyph's eazf(): glyphs with 6 and 8 give 14. Height and offset keep the
        // largest eazl() and eazn() seen.
        var totalWidth = 0f;
        var maxHeight = 0f;
        var maxOffset = 0f;
        var al = new MeshData.MeshBuilder();
        foreach (var chr in glyphs)
        {
            // When eazf() equals eazd(), -1 is passed to the builder in place of eazf().
            if (chr.eazf().Equals(chr.eazd()))
            {
                al.Add(-1, chr.eazh(), chr.eazj());
            }
            else
            {
                al.Add(chr.eazf(), chr.eazh(), chr.eazj());
            }
            totalWidth += chr.eazf();
            maxHeight = Math.Max(maxHeight, chr.eazl());
            maxOffset = Math.Max(maxOffset, chr.eazn());
        }
       
        var at = new TextBlock2(GetSlot(), ColorValue6.goyz, ColorValue6.goyz, new PointF(x, y), text, new SizeF(totalWidth, maxHeight), 0);
        at.blkv(maxOffset);
        // Text fill uses the current fill brush at full alpha.
        at.cifk(ConvertBrush(GetFillBrush(), 1f));
        at.cifn(null);
        at.cige(al.Build());
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(at);

        if (GetSource().amvn())
        {
            TrackGlyphs(GetSlot(), at);
        }
    }

    /// <summary>
    /// One CharacterMap4 exists per FontData2 and is shared by all StyledFonts that use it.
    /// fontUsage remembers each StyledFont's data so EmbedFontSubsets can rebuild it. Each entry of
    /// element.__n3fa42495cfe84c89006a5741() is passed to GetGlyphIndex.
    /// </summary>
    private void TrackGlyphs(StyledFont font, TextElement element)
    {
        CharacterMap4 sub;
        if (!this.subsets.TryGetValue(font.Font(), out sub))
        {
            sub = new CharacterMap4(font.Font(), false);
            this.subsets.Add(font.Font(), sub);
        }
        this.fontUsage[font] = font.Font();
        for (var i = 0; i < element.__n3fa42495cfe84c89006a5741().Length; i++)
        {
            sub.GetGlyphIndex(element.__n3fa42495cfe84c89006a5741()[i]);
        }
    }

    internal override void FillPath(GraphicsPath graphicsPath)
    {
        // Unlike AddPath, the converted path is attached directly and nothing is pushed; the value
        // of GetScaleX() is passed as ConvertPen's alpha.
        var path = this.pathConverter.Convert(graphicsPath);
        if (path == null || path.__n64eb089132e564ee1e3fe61e() == 0)
        {
            return;
        }
        path.__nce801cbca4026f92ad836163(ConvertPen(GetOutlinePen(), GetScaleX())); 
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(path);
    }

    internal override void DrawPath(GraphicsPath graphicsPath)
    {
        var path = this.pathConverter.Convert(graphicsPath);
        if (path == null || path.__n64eb089132e564ee1e3fe61e() == 0)
        {
            return;
        }
        // The value of GetScaleY() scales the fill colour's alpha through ConvertBrush.
        path.__nd8bd08f7696c346549c81b1e(ConvertBrush(GetFillBrush(), GetScaleY()));
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(path);
    }

    internal override void DrawImageBytes(PointF location, SizeF size, byte[] data)
    {
        // The y position moves up by the image height: location (10, 100) with size (50, 20)
        // places the element at (10, 80).
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(new ImageElement5(new PointF(location.X, location.Y - size.Height), size, data));
    }

    internal void DrawImageClipped(PointF location, SizeF size, byte[] data, RectangleF crop)
    {
        const float Flip = -1f;
        // Crop Y and height are negated: crop (0, 5, 40, 30) becomes (0, -5, 40, -30).
        var cropBox = new RectangleF(crop.X, Flip * crop.Y, crop.Width, Flip * crop.Height);

        var rectAnnotation = new PathElement();
        var param = new PathBuilder7();

        rectAnnotation.__n0e5adb02bc38ca699b6bf8d1(param);
        param.ggqh(cropBox);
        var matrix = new GroupElement2();
        matrix.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0f, 0f, 1f, location.X, location.Y));
        matrix.__n397101da7ccf4d45eba3955f(rectAnnotation);
        // The crop path and the image are both placed in one group translated to location, so they
        // share that offset.
        GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(matrix);

        var image = new ImageElement5(new PointF(0, Flip * size.Width), size, data);
        matrix.__n0e5adb02bc38ca699b6bf8d1(image);
    }

    internal override void DrawCached(PointF location, SizeF size, string key, List<ResizableBox> templates, int pageNumber)
    {
        // When amvr() is true, caching is skipped and the base class draws.
        if (GetSource().amvr())
        {
            base.DrawCached(location, size, key, templates, pageNumber);
            return;
        }
        // int.MinValue means no page number was given and is treated as page 1.
        var page = pageNumber == int.MinValue ? 1 : pageNumber;
        if (TryPlaceCached(location, size, key, page))
        {
            return;
        }

        Dictionary<int, ResizableBox> pageId2Obj;
        if (!templateCache.TryGetValue(key, out pageId2Obj))
        {
            templateCache.Add(key, pageId2Obj = new Dictionary<int, ResizableBox>());
        }
        // On a miss the template index is min(page, count) - 1: page 5 with 3 templates uses
        // templates[2], page 2 uses templates[1]. Add cannot collide because TryPlaceCached just
        // missed for this key and page.
        pageId2Obj.Add(page, templates[Math.Min(page, templates.Count) - 1]);
        PlaceTemplate(location, size, templates[Math.Min(page, templates.Count) - 1]);
    }

    private void PlaceTemplate(PointF location, SizeF size, ResizableBox template)
    {
        // move templates down
        var matrix = new GroupElement2();
        // Moves the template down by its height: location (20, 300) with height 100 gives a
        // translation of (20, 200).
        matrix.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1f, 0f, 0f, 1f, location.X, location.Y - size.Height));
        matrix.dszn(template);
        this.GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(matrix);
    }

    /// <summary>
    /// Returns false on a miss by key or by page, so DrawCached then fills the cache.
    /// </summary>
    private bool TryPlaceCached(PointF location, SizeF size, string key, int pageNumber)
    {
        Dictionary<int, ResizableBox> pageId2Obj;
        if (!templateCache.TryGetValue(key, out pageId2Obj))
        {
            return false;
        }
        ResizableBox obj;
        if (!pageId2Obj.TryGetValue(pageNumber, out obj))
        {
            return false;
        }
        PlaceTemplate(location, size, obj);
        return true;
    }

    public void Suspend()
    {
        // Calling Suspend again starts a new group and drops whatever the previous one held.
        this.rasterGroup = new GroupElement2();
    }

    public void Resume()
    {
        if (this.rasterGroup == null)
        {
            return;
        }

        var calculator = new BoundsCalculator();
        // The group is shifted so its bounds start at (0.5, 0.5), then rendered at 300 dpi. Pixel
        // width is (width + 1) * 300 / 72 truncated, so width 71 gives 300 pixels.
        var rect = calculator.gpga(this.rasterGroup);

        // shift initial path
        this.rasterGroup.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(1, 0, 0, 1, 0.5f - rect.Left, 0.5f - rect.Top));
        
        try
        {
            using (var image = new RasterCanvas((int)((rect.Width + 1) * 300 / 72f), (int)((rect.Height + 1) * 300 / 72f), 300, 300))
            using (var graph = new GraphicsScope(image))
            {
                graph.GetGraphics().SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graph.GetGraphics().InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                var conv = new TextDrawer(false);
                conv.Render(this.rasterGroup, graph.GetGraphics(), null);

                // Cleared before adding the PNG so GetCurrentContainer returns the stack top
                // instead of the group just rendered.
                this.rasterGroup = null;
                using (var s = new MemoryStream())
                {
                    image.fvps(s, ImageKind.Png);
                    this.GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(new ImageElement5(new PointF(rect.Left - 0.5f, rect.Top - 0.5f), new SizeF(rect.Width + 1, rect.Height + 1), s.ToArray()));
                }
            }
        }
        finally
        {
            // Also runs on failure, so a failed render drops the suspended content and drawing
            // returns to the stack.
            this.rasterGroup = null;
        }
    }

    public List<ResizableBox> GetShapes()
    {
        // Returns the live page list that SaveOutput writes.
        return this.pages;
    }

    internal void AddFilledRect(float x, float y, float width, float height)
    {
        // Adds the 0.1-wide outline only when GetFlag() on the source cast to FlagHolder5 is true.
        if (((FlagHolder5)(object)GetSource()).GetFlag())
        {
            GetCurrentContainer().__n0e5adb02bc38ca699b6bf8d1(PathElement.buln(new RectangleF(x, y, width, height), new PenSettings(new ContextBinding(ColorValue6.gpbh), 0.1f)));
        }
    }

    internal void SaveOutput()
    {
        // With no output path nothing is written; pages stay in memory.
        if (string.IsNullOrEmpty(GetSource().amvj()))
        {
            return;
        }

        // The extension test ignores case, so ".SVG" also takes the four-argument Write.
        if (Path.GetExtension(GetSource().amvj()).ToLowerInvariant() == ".svg")
        {
            FileExporter.Write(GetShapes(), GetSource().amvj(), true, null);
        }
        else
        {
            FileExporter.Write(GetShapes(), GetSource().amvj(), true);
        }
    }

    /// <summary>
    /// Caps, join, miter limit and dash style are copied as they are. Only custom dashes get
    /// pattern and offset divided by the pen width, with width 0 treated as 1: width 2 and pattern
    /// [4, 2] give [2, 1].
    /// </summary>
    internal static PenSettings ConvertPen(Pen pen, float alpha)
    {
        var r = new PenSettings(ConvertBrush(pen.Brush, alpha), pen.Width);
        r.SetStartCap(pen.StartCap);
        r.SetEndCap(pen.EndCap);
        r.SetLineJoin(pen.LineJoin);
        r.SetMiterLimit(pen.MiterLimit);
        r.SetDashStyle(pen.DashStyle);
        if (pen.DashStyle != DashStyle.Custom)
        {
            return r;
        }

        var dash = new float[pen.DashPattern.Length];
        for (var i = 0; i < dash.Length; i++)
        {
            dash[i] = pen.DashPattern[i] / (pen.Width > 0 ? pen.Width : 1);
        }
        r.SetDashPattern(dash);
        r.SetStartOffset(pen.DashOffset / (pen.Width > 0 ? pen.Width : 1));
        r.SetDashCap(pen.DashCap);
        return r;
    }

    /// <summary>
    /// Solid brushes become a ContextBinding whose alpha is scaled. Texture brushes become a PNG
    /// ImageAsset carrying the brush transform, wrap mode and alpha. Any other brush type throws
    /// NotSupportedException.
    /// </summary>
    internal static BrushBase3 ConvertBrush(Brush brush, float alpha)
    {
        if (brush is SolidBrush)
        {
            return new ContextBinding(ToColor(((SolidBrush) brush).Color, alpha));
        }
        if (brush is TextureBrush)
        {
            var tb = (TextureBrush)brush;
            var result = new ImageAsset(ToBytes(tb.Image, ImageFormat.Png));

            result.asns(MatrixConverter.barr(tb.Transform));
            result.asnu(tb.WrapMode);

            result.evpn(alpha);
            return result;
        }
        throw new NotSupportedException(brush.GetType().Name + " not supported in PDF");
    }

    private static ColorValue6 ToColor(Color color, float alpha)
    {
        // Alpha is scaled and truncated: A = 255 with alpha 0.3 gives 76.
        return ColorValue6.gpeh((byte)(color.A * alpha), color.R, color.G, color.B);
    }

    private static byte[] ToBytes(Image image, ImageFormat format)
    {
        using (var stream = new MemoryStream())
        {
            image.Save(stream, format);
            return stream.ToArray();
        }
    }

    internal void ApplyOutline(int size, Color color, float margin)
    {
        // Scales the last page's content by size / 1000 and moves its bounds' top-left corner to
        // (margin, margin) over a background rectangle in color. Bounds 200 x 100 at (10, 20) with
        // size 500 and margin 5 give scale 0.5, translation (0, -5) and a new page of 110 x 60.
        var scale = size / 1000f;
        var lastPage = this.pages.Last();
        
        var box = new BoundsCalculator().gpga(this.pages.Last());

        ResizableBox page;
        var op = new GroupElement2();
        op.__nc363e933b88a7a69dd0ba03f(new TransformMatrix2(scale, 0, 0, scale, -box.Left * scale + margin, -box.Top * scale + margin));

        var annotation = new PathElement();
        annotation.__nd8bd08f7696c346549c81b1e(new ContextBinding(ArgbColorMapper.FromColor(color)));
        var param = new PathBuilder7();
        annotation.__n0e5adb02bc38ca699b6bf8d1(param);
        // This rectangle sits inside the scaled group, so its margin is scaled along with the
        // content.
        param.ggqh(new RectangleF(box.Left - margin, box.Top - margin, box.Width + 2*margin, box.Height + 2*margin));
        op.__n0e5adb02bc38ca699b6bf8d1(annotation);

        for (var i = 0; i < lastPage.__n64eb089132e564ee1e3fe61e(); ++i)
        {
            // Each child of the old page goes into the scaled group before the old page's
            // __n129aabc99679f19f842381af() is called.
            op.__n0e5adb02bc38ca699b6bf8d1(lastPage[i]);
        }
        
        page = new ResizableBox(box.Width*scale + 2*margin, box.Height*scale + 2*margin);
        page.__n0e5adb02bc38ca699b6bf8d1(op);
        this.pages[this.pages.Count - 1] = page;
        // The new page replaces the last one, and its size is reported back to the source through
        // amvm.
        this.GetSource().amvm(new SizeF(page.GetWidth(), page.GetHeight()));
        lastPage.__n129aabc99679f19f842381af();
    }

    #endregion

    #region Instance fields

    /// <summary>
    /// One box per MoveTo, in output order.
    /// </summary>
    private readonly List<ResizableBox> pages = new List<ResizableBox>();
    /// <summary>
    /// Groups recorded as save points; each must still be on the container stack when OnFinish
    /// reaches it.
    /// </summary>
    private readonly Stack<GroupElement2> savedStates = new Stack<GroupElement2>();
    /// <summary>
    /// The page is at the bottom of the stack, with open groups above it; drawing attaches to the
    /// top.
    /// </summary>
    private readonly Stack<Container3> containers = new Stack<Container3>();
    private readonly List<PathElement> pendingPaths = new List<PathElement>();
    private readonly List<AttributeElement> pendingAnnotations = new List<AttributeElement>();
    private readonly PathConverter2 pathConverter = new PathConverter2();
    /// <summary>
    /// Keyed by cache key, then by page number, to the template placed for that pair.
    /// </summary>
    private readonly Dictionary<string, Dictionary<int, ResizableBox>> templateCache = new Dictionary<string, Dictionary<int, ResizableBox>>();
    private readonly System.Collections.Generic.Dictionary<StyledFont, FontData2> fontUsage = new Dictionary<StyledFont, FontData2>();
    /// <summary>
    /// One glyph subset per font data, shared across styled fonts.
    /// </summary>
    private readonly Dictionary<FontData2, CharacterMap4> subsets = new Dictionary<FontData2, CharacterMap4>();
    private StyledFont titleFont;
    /// <summary>
    /// Non-null only between Suspend and Resume.
    /// </summary>
    private GroupElement2 rasterGroup;
    private IDictionary<int, List<RectangleF>> pageBounds = new Dictionary<int, List<RectangleF>>();
    #endregion
}
