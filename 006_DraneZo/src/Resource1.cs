/// <summary>
/// Holds several separate rendering and output helpers. OutlineRenderer keeps an ordered list of
/// painters and either replays them onto a stored Graphics and path, or renders them into an offset
/// bitmap that becomes a PNG image asset or a texture pen. GlyphCache4 maps characters to cached
/// glyph paths with their bounds. Typesetter drives a layout writer: it pulls layers from a
/// resolver, builds header and footer boxes from section edits, turns break kinds into field moves,
/// and re-runs layout when content does not fit. NameHeaderWriter and DeflateOptions write
/// dictionary entries, and DeflateOptions works out a transform mode from which settings were set
/// before it wraps a stream.
/// </summary>
internal sealed class OutlineRenderer : ILifecycleHooks {
    private System.Drawing.Graphics graphics;
    private System.Drawing.Drawing2D.GraphicsPath path;
    /// <summary>
    /// Painters run in list order, so on a shared target later entries draw over earlier ones.
    /// </summary>
    private System.Collections.Generic.List<IGraphicsPainter> layers = new System.Collections.Generic.List<IGraphicsPainter>();
    public OutlineRenderer() {
    }
    /// <summary>
    /// Must be called before Begin, because Begin hands these stored references to every layer; if
    /// it is never called, the layers receive null.
    /// </summary>
    public void SetTarget(System.Drawing.Graphics graphics, System.Drawing.Drawing2D.GraphicsPath path) {
        this.graphics = graphics;
        this.path = path;
    }
    public void Begin() {
        for (int i = 0; i < layers.Count; i++) {
            layers[i].Paint(graphics, path);
        }
    }
    public void AddLayer(IGraphicsPainter layer) {
        layers.Add(layer);
    }
    /// <summary>
    /// The index must lie between 0 and Count inclusive, or List.Insert throws
    /// ArgumentOutOfRangeException; inserting at 0 makes the layer paint first.
    /// </summary>
    public void InsertLayer(IGraphicsPainter layer, int index) {
        layers.Insert(index, layer);
    }
    /// <summary>
    /// The layers are drawn into a bitmap that covers the bounds plus the margin on every side. The
    /// translation puts the image back at page coordinates: bounds at (10, 20) with margin 2 give
    /// offsets (8, 18), so pixel (0, 0) lands at (8, 18).
    /// </summary>
    public ImageAsset Rasterize(System.Drawing.RectangleF bounds, float margin) {
        float offsetX, offsetY;
        ImageAsset image = new ImageAsset(RenderBitmap(bounds, margin, out offsetX, out offsetY));
        image.SetFormat(System.Drawing.Imaging.ImageFormat.Png);
        image.SetTransform(new TransformMatrix2(1f, 0f, 0f, 1f, offsetX, offsetY));
        return image;
    }
    /// <summary>
    /// Uses the same offset bitmap as Rasterize, but as a brush texture translated by the offset so
    /// the texture lines up with the shapes it was drawn from. The bitmap and the brush are
    /// disposed once passed on, so the returned pen is the only object the caller must dispose.
    /// </summary>
    public System.Drawing.Pen CreatePen(System.Drawing.RectangleF bounds, float margin) {
        float offsetX, offsetY;
        System.Drawing.Bitmap bitmap = RenderBitmap(bounds, margin, out offsetX, out offsetY);
        System.Drawing.TextureBrush brush = new System.Drawing.TextureBrush(bitmap){Transform = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, offsetX, offsetY)};
        bitmap.Dispose();
        System.Drawing.Pen pen = new System.Drawing.Pen(brush);
        brush.Dispose();
        return pen;
    }
    /// <summary>
    /// The bitmap size is the bounds plus twice the margin, rounded by Convert.ToInt32, which
    /// rounds to the nearest integer with ties to even, and never less than 1. For example, width
    /// 10.4 with margin 1 gives 12.4, so 12 pixels; width 0 with margin 0 gives 0, raised to 1.
    /// </summary>
    private System.Drawing.Bitmap RenderBitmap(System.Drawing.RectangleF bounds, float margin, out float offsetX, out float offsetY) {
        offsetX = bounds.Left - margin;
        offsetY = bounds.Top - margin;
        int width = System.Convert.ToInt32(bounds.Width + margin * 2f);
        int height = System.Convert.ToInt32(bounds.Height + margin * 2f);
        width = System.Math.Max(width, 1);
        height = System.Math.Max(height, 1);
        System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
        System.Drawing.Graphics target = System.Drawing.Graphics.FromImage(bitmap);
        // Translating by minus the offset moves the point (bounds.Left - margin, bounds.Top -
        // margin) to pixel (0, 0), so the layers can paint in their usual coordinates.
        System.Drawing.Drawing2D.Matrix transform = new System.Drawing.Drawing2D.Matrix(1f, 0f, 0f, 1f, -offsetX, -offsetY);
        target.Transform = transform;
        for (int i = 0; i < layers.Count; i++) {
            // Unlike Begin, the layers get no path here, only the bitmap's Graphics.
            layers[i].Paint(target, null);
        }
        // Only the Graphics is disposed; the caller owns the returned bitmap.
        target.Dispose();
        return bitmap;
    }
    /// <summary>
    /// Disposes each painter and empties the list, so a later Begin or RenderBitmap paints nothing
    /// until new layers are added.
    /// </summary>
    public void End() {
        if (layers != null) {
            foreach (IGraphicsPainter layer in layers) {
                layer.Dispose();
            }
            layers.Clear();
        }
    }
}
internal sealed partial class ProfileOptions : IBlockProvider {
    private ProfileOptions.ProfileMode mode;
    internal ProfileOptions(ProfileOptions.ProfileMode mode) {
        this.mode = mode;
    }
    internal ProfileOptions.ProfileMode GetMode() {
        return mode;
    }
    internal void SetMode(ProfileOptions.ProfileMode mode) {
        this.mode = mode;
    }
    /// <summary>
    /// Returns one pair that joins a fixed looked-up key with the name of the current mode, read at
    /// call time, so a later SetMode changes what the next call returns.
    /// </summary>
    public QualifiedName2[] GetTables() {
        QualifiedName2[] tables = new QualifiedName2[1];
        tables[0] = new QualifiedName2(StringTable5.Lookup(-844727135), ProfileModeNames.ToName(mode));
        return tables;
    }
    /// <summary>
    /// Returns an empty array rather than null, so callers can iterate without a check.
    /// </summary>
    public ChildNode[] GetGlyphs() {
        return new ChildNode[0];
    }
}
internal sealed class GlyphCache4 {
    /// <summary>
    /// Counts distinct characters added since the last Reset; only AddGlyph with a new key raises
    /// it.
    /// </summary>
    internal int count;
    internal System.Collections.Generic.Stack<int> positionStack = new System.Collections.Generic.Stack<int>();
    internal System.Collections.Generic.Dictionary<char, object> glyphs = new System.Collections.Generic.Dictionary<char, object>();
    public GlyphCache4() {
        glyphs = new System.Collections.Generic.Dictionary<char, object>();
    }
    /// <summary>
    /// A negative capacity makes the Dictionary constructor throw ArgumentOutOfRangeException.
    /// </summary>
    public GlyphCache4(int capacity) {
        glyphs = new System.Collections.Generic.Dictionary<char, object>(capacity);
    }
    public int GetCount() {
        return count;
    }
    /// <summary>
    /// Returns null when the character has no entry.
    /// </summary>
    public GlyphCache4.CachedGlyph GetGlyph(char character) {
        if (glyphs.ContainsKey(character)) {
            return (GlyphCache4.CachedGlyph)glyphs[character];
        }
        return null;
    }
    /// <summary>
    /// Replacing an existing character leaves count unchanged; the method returns null in both
    /// branches.
    /// </summary>
    public GlyphCache4.CachedGlyph AddGlyph(char character, GlyphCache4.CachedGlyph glyph) {
        if (glyphs.ContainsKey(character)) {
            glyphs[character] = glyph;
        } else {
            glyphs.Add(character, glyph);
            count++;
        }
        return null;
    }
    /// <summary>
    /// Swaps in new, empty containers instead of clearing the old ones, and sets count back to 0.
    /// </summary>
    public void Reset() {
        glyphs = new System.Collections.Generic.Dictionary<char, object>();
        count = 0;
        positionStack = new System.Collections.Generic.Stack<int>();
    }
    public sealed class CachedGlyph {
        internal System.Drawing.RectangleF bounds;
        internal System.Drawing.RectangleF pathBounds;
        internal System.Drawing.Drawing2D.GraphicsPath path;
        /// <summary>
        /// The path bounds are computed once here, so later changes to the path are not reflected
        /// in GetPathBounds; the path must not be null.
        /// </summary>
        public CachedGlyph(System.Drawing.Drawing2D.GraphicsPath path, System.Drawing.RectangleF bounds) {
            this.path = path;
            pathBounds = path.GetBounds();
            this.bounds = bounds;
        }
        public System.Drawing.Drawing2D.GraphicsPath GetPath() {
            return path;
        }
        public System.Drawing.RectangleF GetBounds() {
            return bounds;
        }
        public System.Drawing.RectangleF GetPathBounds() {
            return pathBounds;
        }
    }
}
/// <summary>
/// Lays out content through the base writer's passes. It collects layers from the resolver,
/// prepares header and footer boxes, handles breaks between blocks by moving the context between
/// fields, and switches to its own re-layout step in column or flow mode.
/// </summary>
internal sealed class Typesetter : WriterBase2 {
    private Context6 context;
    /// <summary>
    /// Set by Render once it has set the cursor range, so the next BeginBlock does not set it
    /// again; BeginBlock clears it.
    /// </summary>
    private bool rangeSet;
    /// <summary>
    /// True only when the last resolved style had mode 5 with composite mode 48; EmitBreak then
    /// always takes the LayoutBreak path.
    /// </summary>
    private bool columnMode;
    private LineCursor lineCursor;
    private LineBox headerBox;
    private LineBox footerBox;
    /// <summary>
    /// Changed only by break kinds 5 and 95 in HandleBreak, and passed to every SetRange call.
    /// </summary>
    private bool keepTogether;
    private Resolver resolver;
    private RuleAction headerAction;
    private RuleAction footerAction;
    /// <summary>
    /// Stops the first block from running HandleBreak, since there is no earlier block to break
    /// from.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// The line cursor is taken from the context once, and the resolver is built from the context's
    /// settings and the end-tag token.
    /// </summary>
    public Typesetter(Context6 context, EndTagToken token) {
        this.context = context;
        lineCursor = context.GetSurface();
        resolver = context.GetSettings().CreateResolver(context, token);
    }
    protected override void ApplyStyle(ShapeStyle4 style) {
        int opacity = context.GetHandler().GetProgress().GetOpacity();
        style.SetOpacity(opacity);
    }
    protected override ITreeNode GetContextNode() {
        return context;
    }
    protected override LineCursor GetLineCursor() {
        return context.GetSurface();
    }
    internal void WriteRun(int kind, ShapeStyle4 style) {
        WriteRunInternal(kind, false, style);
    }
    protected override IPixelWriter CreatePixelWriter() {
        return new Typesetter.TypesetterSink(this);
    }
    /// <summary>
    /// A non-zero style mode overrides the incoming break kind. Mode 5 with composite 48 returns 5
    /// and turns on columnMode; mode 0 returns breakKind unchanged with columnMode off.
    /// </summary>
    protected override int ResolveMode(ShapeStyle4 style, int breakKind) {
        columnMode = false;
        if (style.GetMode() != 0) {
            breakKind = style.GetMode();
            columnMode = style.GetMode() == 5 && style.GetCompositeMode() == 48;
        }
        return breakKind;
    }
    protected override int Render(ShapeStyle4 style, int breakKind) {
        return Render(style, breakKind, null, null, null);
    }
    /// <summary>
    /// The break is handled before the range is set, so SetRange uses the field index and
    /// keep-together flag as they stand after any move.
    /// </summary>
    protected override int Render(ShapeStyle4 style, int breakKind, AnnotationEntry entry, ITreeNode node, System.Collections.Generic.List<IShapeLayer> layers) {
        if (!isFirst) {
            HandleBreak(breakKind);
        }
        isFirst = false;
        rangeSet = true;
        lineCursor.SetRange(context.GetIndex(), context.GetHandler().GetProgress().GetDirection(), keepTogether);
        return base.Render(style, breakKind, entry, node, layers);
    }
    /// <summary>
    /// Returns whether any SectionEdit among the layers has headers and reports footers through the
    /// out flag. Each side is collected with a copy of the style that takes its opacity from style
    /// 58. Null layers give false for both.
    /// </summary>
    private bool ProcessSectionEdits(System.Collections.Generic.List<IShapeLayer> layers, ShapeStyle4 style, out bool hasFooters) {
        bool hasHeaders = false;
        hasFooters = false;
        if (layers != null) {
            IValueSlot<IShapeLayer> layerIterator = new ListIterator<IShapeLayer>(layers);
            while (layerIterator.HasValue()) {
                Edit edit = layerIterator.GetValue().GetTransform();
                SectionEdit sectionEdit = edit as SectionEdit;
                if (sectionEdit != null) {
                    if (sectionEdit.HasHeaders()) {
                        hasHeaders = true;
                        ShapeStyle4 headerStyle = new ShapeStyle4(style);
                        headerStyle.SetLineKind(style.GetLineKind());
                        headerStyle.SetOpacity(context.GetHandler().GetStyle(58).GetOpacity());
                        System.Collections.Generic.List<HeaderNode> headers = sectionEdit.GetHeaders();
                        IValueSlot<HeaderNode> headerIterator = new ListIterator<HeaderNode>(headers);
                        while (headerIterator.HasValue()) {
                            HeaderNode header = headerIterator.GetValue();
                            header.SetResolver(resolver);
                            header.Normalize();
                            sectionEdit.SetHeaderNodes(header.CollectNodes(headerStyle, currentLevel));
                        }
                    }
                    if (sectionEdit.HasFooters()) {
                        hasFooters = true;
                        ShapeStyle4 footerStyle = new ShapeStyle4(style);
                        footerStyle.SetLineKind(style.GetLineKind());
                        footerStyle.SetOpacity(context.GetHandler().GetStyle(58).GetOpacity());
                        System.Collections.Generic.List<FooterNode> footers = sectionEdit.GetFooters();
                        IValueSlot<FooterNode> footerIterator = new ListIterator<FooterNode>(footers);
                        while (footerIterator.HasValue()) {
                            FooterNode footer = footerIterator.GetValue();
                            footer.SetResolver(resolver);
                            footer.Normalize();
                            sectionEdit.SetFooterNodes(footer.CollectNodes(footerStyle, currentLevel));
                        }
                    }
                }
            }
        }
        return hasHeaders;
    }
    /// <summary>
    /// Runs only when the header resource exists. Applying the action with a null style fills the
    /// box so that its height can set headerSize for the layout passes.
    /// </summary>
    private void PrepareHeader() {
        ResourceItem2 header = context.GetDocument().FindResource(StringTable5.Lookup(-844727231));
        if (header != null) {
            headerBox = new LineBox();
            headerBox.SetOpacity(context.GetHandler().GetStyle(58).GetOpacity());
            headerAction = context.GetSettings().CreateRuleAction(context, header, headerBox);
            headerAction.Apply(null);
            headerSize = IntVector3.Create(headerBox.GetHeight());
        }
    }
    /// <summary>
    /// Does nothing unless a section edit reported footers and the footer resource exists;
    /// footerSize is then taken from the box height.
    /// </summary>
    private void PrepareFooter(bool hasFooters) {
        if (hasFooters) {
            ResourceItem2 footer = context.GetDocument().FindResource(StringTable5.Lookup(-844659986));
            if (footer != null) {
                footerBox = new LineBox();
                footerBox.SetOpacity(context.GetHandler().GetStyle(58).GetOpacity());
                footerAction = context.GetSettings().CreateRuleAction(context, footer, footerBox);
                footerAction.Apply(null);
                footerSize = IntVector3.Create(footerBox.GetHeight());
            }
        }
    }
    /// <summary>
    /// Asks the resolver again until it returns a list or locks; if it is already locked, layers
    /// stays null and no header or footer is prepared.
    /// </summary>
    protected override System.Collections.Generic.List<IShapeLayer> CollectNodes(ShapeStyle4 style, int level) {
        System.Collections.Generic.List<IShapeLayer> layers = null;
        while (!resolver.IsLocked() && layers == null) {
            layers = resolver.CollectNodes(style, level);
        }
        bool hasFooters;
        if (ProcessSectionEdits(layers, style, out hasFooters)) {
            PrepareHeader();
        }
        // Runs on its own outcome, so footers are prepared even when no header was found.
        PrepareFooter(hasFooters);
        return layers;
    }
    /// <summary>
    /// Unlike the overload above, the resolver is asked at least once even when it is already
    /// locked.
    /// </summary>
    protected override System.Collections.Generic.List<IShapeLayer> CollectNodes(ShapeStyle4 style, int level, AnnotationEntry entry, ITreeNode node) {
        System.Collections.Generic.List<IShapeLayer> layers = null;
        do {
            layers = resolver.CollectNodes(style, level, entry, node);
            if (resolver.IsLocked()) {
                break;
            }
        } while (layers == null);
        bool hasFooters;
        if (ProcessSectionEdits(layers, style, out hasFooters)) {
            PrepareHeader();
        }
        PrepareFooter(hasFooters);
        return layers;
    }
    protected override int GetLeftOffset() {
        return context.GetCurrent().GetSource().GetElement(58).GetLeft();
    }
    protected override bool HasMoreContent() {
        return !resolver.IsLocked();
    }
    /// <summary>
    /// Header and footer boxes are rebuilt only if an action was made earlier, and are applied this
    /// time with the real style rather than null. The resolver then emits the entries.
    /// </summary>
    protected override void Emit(IValueCell<AnnotationEntry> entries, ShapeStyle4 style) {
        if (headerAction != null) {
            ResourceItem2 header = context.GetDocument().FindResource(StringTable5.Lookup(-844727231));
            headerBox = new LineBox();
            headerBox.SetOpacity(context.GetHandler().GetStyle(58).GetOpacity());
            headerAction = context.GetSettings().CreateRuleAction(context, header, headerBox);
            headerAction.Apply(style);
        }
        if (footerAction != null) {
            ResourceItem2 footer = context.GetDocument().FindResource(StringTable5.Lookup(-844659986));
            footerBox = new LineBox();
            footerBox.SetOpacity(context.GetHandler().GetStyle(58).GetOpacity());
            footerAction = context.GetSettings().CreateRuleAction(context, footer, footerBox);
            footerAction.Apply(style);
        }
        resolver.Emit(entries, style);
    }
    /// <summary>
    /// Column mode always re-lays out. Otherwise re-layout happens only when the resolver is locked
    /// and the document uses flow layout; every other case uses the base Emit.
    /// </summary>
    protected override void EmitBreak(LayoutPass pass, int line, WriterBase2.WriteContext current, WriterBase2.WriteContext next) {
        if (columnMode) {
            LayoutBreak(pass, line, current, next);
            return;
        }
        bool flowLayout = context.GetDocument().UsesFlowLayout();
        if (!HasMoreContent()) {
            if (flowLayout) {
                LayoutBreak(pass, line, current, next);
                return;
            }
        }
        Emit(pass, line, current, next);
    }
    /// <summary>
    /// Splits the pass at the cursor line where the break falls and measures the rest in a fresh
    /// pass on the current field, then either places it there or moves on to the next field.
    /// </summary>
    private void LayoutBreak(LayoutPass pass, int line, WriterBase2.WriteContext current, WriterBase2.WriteContext next) {
        int fieldIndex, lineIndex;
        int startIndex = 0;
        lineIndex = lineCursor.GetLineIndexAt(line);
        LayoutPass layoutPass;
        int measured;
        bool fits;
        // When the break is past the first line, the earlier lines are emitted with the old pass,
        // and the new pass starts after that range's last index. For example, lineIndex 2 with
        // ranges[1] ending at 7 gives startIndex 8 and a kind-104 break.
        if (lineIndex > 0) {
            Emit(pass, lineIndex, current, next);
            WriterBase2.RangeInfo lastRange = pass.GetRanges()[lineIndex - 1];
            startIndex = lastRange.GetLastIndex() + 1;
            if (startIndex > 0) {
                HandleBreak(104);
            }
        }
        rangeSet = true;
        fieldIndex = context.GetIndex();
        lineCursor.SetRange(fieldIndex, context.GetHandler().GetProgress().GetDirection(), keepTogether);
        next.startIndex = startIndex;
        if (columnMode) {
            layoutPass = new ColumnLayoutPass(GetContextNode(), GetLineCursor(), CreatePixelWriter(), currentLevel, 135, headerSize, footerSize, GetOptions(), context.GetHandler().GetContent().GetColumnWidth());
        } else {
            // The children cursor of the line before the move is copied to the line after it, so
            // the position within the content carries over.
            ContentBlock2 previous = lineCursor.GetLine(false, fieldIndex).GetLayout().GetContent();
            MoveToLine(fieldIndex);
            ContentBlock2 moved = lineCursor.GetLine(false, fieldIndex).GetLayout().GetContent();
            moved.GetChildren().SetCursor(previous.GetChildren().GetCursor());
            layoutPass = new LayoutPass(GetContextNode(), GetLineCursor(), CreatePixelWriter(), pass.GetColumnIndex(), pass.GetColumnCount(), headerSize, footerSize, GetOptions(), false, false);
        }
        // The result fits when the measured line count does not exceed the content's metric line
        // count.
        measured = layoutPass.Measure((ItemList3)next, startIndex, 1d, true, FitMode.Standard);
        fits = measured <= context.GetHandler().GetContent().GetChildren().GetMetrics().GetLineCount();
        if (!columnMode) {
            if (fits) {
                context.SetCurrent(lineCursor.GetLine(false, fieldIndex));
            } else {
                // When it does not fit, the remaining line - lineIndex lines go out with the old
                // pass and the context moves to the next field, skipping the measured pass.
                Emit(pass, lineIndex, line - lineIndex, current, next);
                MoveToLine(fieldIndex + 1);
                context.SetCurrent(context.AdvanceField(true));
                return;
            }
        }
        Emit(layoutPass, measured, current, next);
    }
    /// <summary>
    /// The target line goes through the context's parity adjustment before the caret is placed.
    /// </summary>
    private void MoveToLine(int index) {
        int line = context.AdjustForParity(index);
        lineCursor.SetCaretLine(line);
    }
    /// <summary>
    /// Throws when there is no current container. Breaks and range setup run here only if Render
    /// has not already done them for this block.
    /// </summary>
    protected override void BeginBlock(WriterBase2.WriteContext current, int breakKind) {
        if (context.GetCurrent() == null) {
            throw new System.InvalidOperationException(StringTable5.Lookup(-843828761));
        }
        if (!rangeSet) {
            if (!isFirst) {
                HandleBreak(breakKind);
            }
            lineCursor.SetRange(context.GetIndex(), context.GetHandler().GetProgress().GetDirection(), keepTogether);
        }
        rangeSet = false;
        isFirst = false;
    }
    protected override void FinishPage() {
        context.GetHandler().GetBalancer().Reset();
    }
    /// <summary>
    /// Extra rows are processed whole and then feed the footer box to the annotations. Body rows
    /// are trimmed at the ends. For rows 2 to 4 with firstItem 3 and lastItem 1, row 2 takes items
    /// 3 to its end, row 3 all items, and row 4 items 0 to 1.
    /// </summary>
    protected override void ApplyRange(LayoutPass pass, WriterBase2.RangeInfo range) {
        if (range.firstExtraRow <= range.lastExtraRow) {
            for (int row = range.firstExtraRow; row <= range.lastExtraRow; row++) {
                System.Collections.Generic.List<IShapeLayer> extraLayers = pass.GetExtraRow(row);
                int first = 0;
                int last = extraLayers.Count - 1;
                EditResolver.ApplyMarkers(extraLayers, first, last, -1);
                ShapeStyle4 extraStyle = new ShapeStyle4(0, (ShapeStyle4)null);
                ChainBuilder.LinkSegments(null, new RangeEnumerator<IShapeLayer>(extraLayers, first, last + 1), extraStyle);
            }
            ValueAccumulator annotations = context.GetHandler().GetContent().GetAnnotations();
            annotations.SetSource(footerBox);
        }
        if (range.firstRow < range.lastRow || range.firstItem <= range.lastItem) {
            for (int row = range.firstRow; row <= range.lastRow; row++) {
                System.Collections.Generic.List<IShapeLayer> rowLayers = pass.GetRow(row);
                int first = row == range.firstRow ? range.firstItem : 0;
                int last = row == range.lastRow ? range.lastItem : rowLayers.Count - 1;
                EditResolver.ApplyMarkers(rowLayers, first, last, -1);
                ShapeStyle4 rowStyle = new ShapeStyle4(0, (ShapeStyle4)null);
                ChainBuilder.LinkSegments(null, new RangeEnumerator<IShapeLayer>(rowLayers, first, last + 1), rowStyle);
            }
            ContentArea area = context.GetHandler().GetContent().GetMetadata();
            // The space left for the metadata area is the content height minus the area's own
            // height, the annotations' height, and the header box height if there is one.
            int height = context.GetHandler().GetContent().GetHeight() - area.GetHeight() - context.GetHandler().GetContent().GetAnnotations().GetHeight();
            if (headerBox != null) {
                height -= headerBox.GetHeight();
            }
            area.SetHeight(height);
            area.SetHeader(headerBox);
        }
        // Progress is committed whether or not any row range was applied.
        context.GetHandler().GetProgress().Commit();
    }
    protected override ITreeNode GetResolver() {
        return resolver;
    }
    protected override void NotifyListeners(System.Collections.Generic.List<IShapeLayer> layers) {
        ListenerHub.Broadcast(layers, StringTable5.Lookup(-843830726), context.GetLayout().GetName());
    }
    /// <summary>
    /// Kinds 5 and 95 turn keep-together on or off. Kinds -1, 9, 28 and 104 move back a field and
    /// keep it together when the cell has more than one caption and progress is on one line;
    /// otherwise they rewind progress if they can, or else move back a field. Any other kind goes
    /// on to the direction checks.
    /// </summary>
    private void HandleBreak(int breakKind) {
        LayoutContainer current = context.GetCurrent();
        switch (breakKind) {
        case 5:
            current.GetLayout().SetKeepTogether(true);
            keepTogether = true;
            return;
        case 95:
            current.GetLayout().SetKeepTogether(false);
            keepTogether = false;
            return;
        case -1:
        case 9:
        case 28:
        case 104: {
            Handler3 layout = current.GetLayout();
            TableCellLayout cell = (TableCellLayout)current.GetSource().GetElement(58);
            bool singleLine = cell.GetCaptionCount() > 1 && layout.GetProgress().GetLineCount() == 1;
            if (singleLine) {
                current = context.AdvanceField(false);
                current.GetLayout().SetKeepTogether(true);
                return;
            }
            if (layout.GetProgress().CanRewind()) {
                layout.GetProgress().Rewind();
                return;
            }
            context.AdvanceField(false);
            return;
        }
        }
        // The two checks run one after the other, so one break can move both ways, and the second
        // check sees the context after the first move.
        if (ShouldAdvanceForward(breakKind)) {
            context.AdvanceField(true);
        }
        if (ShouldAdvanceBackward(breakKind)) {
            context.AdvanceField(false);
        }
    }
    /// <summary>
    /// Never moves forward for kind 104 or while the balancer is active. Otherwise an odd field
    /// index moves on kind 100 and an even one on kind 44.
    /// </summary>
    private bool ShouldAdvanceForward(int breakKind) {
        if (breakKind == 104) {
            return false;
        }
        if (context.GetCurrent().GetLayout().GetBalancer().IsActive()) {
            return false;
        }
        if (context.GetIndex() % 2 != 0) {
            return breakKind == 100;
        }
        return breakKind == 44;
    }
    /// <summary>
    /// An inactive balancer moves back for every kind. An active one moves back on kind 44 at an
    /// odd index, or kind 100 at an even one, and never on 104.
    /// </summary>
    private bool ShouldAdvanceBackward(int breakKind) {
        if (!context.GetCurrent().GetLayout().GetBalancer().IsActive()) {
            return true;
        }
        if (breakKind == 104) {
            return false;
        }
        if (context.GetIndex() % 2 != 0) {
            return breakKind == 44;
        }
        return breakKind == 100;
    }
    private sealed class TypesetterSink : IPixelWriter {
        private Typesetter owner;
        internal TypesetterSink(Typesetter owner) {
            this.owner = owner;
        }
        /// <summary>
        /// The offset is aligned by an adjuster chosen from the cell style of the relative line.
        /// Top 42 gives anchored true and notAtTop false; top 57 gives both true; any other top
        /// gives anchored false and notAtTop true.
        /// </summary>
        public void Write(int line, int offset, ElementBase4 element) {
            LayoutContainer container = owner.lineCursor.GetLine(false, line, LineCursor.ModeRelative);
            TableCellLayout cell = (TableCellLayout)container.GetSource().GetElement(58);
            ItemAdjuster adjuster = ServiceResolver2.ResolveService(cell.GetStyle().GetAdjusterKind());
            bool notAtTop = cell.GetTop() != 42;
            bool anchored = cell.GetTop() == 57 || cell.GetTop() == 42;
            adjuster.Adjust(this, cell.GetAlignment(), container.GetLayout().GetWidth(), offset, anchored, notAtTop, cell.GetSpacing());
        }
    }
}
/// <summary>
/// Writes a name followed by a dictionary of two fixed entries and the stored name as a string
/// entry.
/// </summary>
internal sealed class NameHeaderWriter : BaseOperator2 {
    private readonly string name;
    public NameHeaderWriter(string name) {
        this.name = name;
    }
    public override void WriteHeader(GraphicsWriter writer) {
        writer.WriteName(StringTable5.Lookup(-845089569));
        writer.BeginDictionary();
        writer.WriteEntry(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845089558));
        writer.WriteEntry(StringTable5.Lookup(-845089540), StringTable5.Lookup(-845089661));
        writer.WriteStringEntry(StringTable5.Lookup(-845089661), name, true);
        writer.EndDictionary();
    }
}
internal sealed class DeflateOptions : StreamFilter {
    /// <summary>
    /// These flags record which settings were set to a value other than their default; only set
    /// values are written out and count toward the mode.
    /// </summary>
    private bool windowSizeSet;
    private bool memoryLevelSet;
    private bool strategyBitsSet;
    private bool strictMode;
    private bool strictModeSet;
    private TransformMode mode = TransformMode.Default;
    /// <summary>
    /// A setter that receives the default value does nothing, so once 5 is set, a later call with 1
    /// keeps 5.
    /// </summary>
    private int windowSize = 1;
    private int memoryLevel = 1;
    private int strategyBits = 8;
    public DeflateOptions() {
    }
    /// <summary>
    /// The mode is resolved first, so the stream gets the parameters only when they produce a mode
    /// other than None.
    /// </summary>
    internal override System.IO.Stream Wrap(System.IO.Stream stream) {
        ResolveMode();
        if (mode != TransformMode.None) {
            return new LzwCompressingStream(stream, mode, windowSize, memoryLevel, strategyBits);
        }
        return new LzwCompressingStream(stream);
    }
    /// <summary>
    /// The first entry is always written. The parameter dictionary follows only when the mode is
    /// not None, and holds the mode number plus just the values that were set.
    /// </summary>
    internal override void WriteParameters(AttributeWriter writer) {
        ResolveMode();
        writer.WriteEntry(StringTable5.Lookup(-845089386), StringTable5.Lookup(-845089219));
        if (mode != TransformMode.None) {
            writer.WriteName(StringTable5.Lookup(-845089076));
            writer.BeginDictionary();
            writer.WriteEntry(StringTable5.Lookup(-845089063), (int)mode);
            if (windowSizeSet) {
                writer.WriteEntry(StringTable5.Lookup(-845089048), windowSize);
            }
            if (memoryLevelSet) {
                writer.WriteEntry(StringTable5.Lookup(-845089197), memoryLevel);
            }
            if (strategyBitsSet) {
                writer.WriteEntry(StringTable5.Lookup(-845089030), strategyBits);
            }
            writer.EndDictionary();
        }
    }
    /// <summary>
    /// Leaves the mode at Default when nothing was set. Otherwise a window size of 3 or more gives
    /// Paeth in strict mode and Optimum if not, and anything smaller gives None. For example,
    /// SetWindowSize(4) alone gives Optimum, and SetStrictMode(true) alone gives None.
    /// </summary>
    private void ResolveMode() {
        if (strictModeSet || windowSizeSet || strategyBitsSet || memoryLevelSet) {
            if (strictMode) {
                if (windowSize >= 3) {
                    mode = TransformMode.Paeth;
                    return;
                }
                mode = TransformMode.None;
                return;
            }
            if (windowSize >= 3) {
                mode = TransformMode.Optimum;
                return;
            }
            mode = TransformMode.None;
        }
    }
    internal int GetWindowSize() {
        return windowSize;
    }
    internal void SetWindowSize(int value) {
        if (value != 1) {
            windowSize = value;
            windowSizeSet = true;
        }
    }
    internal int GetMemoryLevel() {
        return memoryLevel;
    }
    internal void SetMemoryLevel(int value) {
        if (value != 1) {
            memoryLevel = value;
            memoryLevelSet = true;
        }
    }
    internal int GetStrategyBits() {
        return strategyBits;
    }
    internal void SetStrategyBits(int value) {
        if (value != 8) {
            strategyBits = value;
            strategyBitsSet = true;
        }
    }
    /// <summary>
    /// Unlike the other setters this marks the flag even for false, so any call makes ResolveMode
    /// choose a mode.
    /// </summary>
    internal void SetStrictMode(bool value) {
        strictMode = value;
        strictModeSet = true;
    }
}
