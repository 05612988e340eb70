/*
 * Draws pages with GDI+ onto a surface chosen from the request's image format: a bitmap for raster
 * formats or a metafile for EMF. Path calls (MoveTo, LineTo, CurveTo and the rest) build up a
 * shared path, and Stroke, Fill, Clip and FillAndStroke draw or clip with it and then clear it.
 * The nested RenderState keeps the current matrix and copies it into the surface's
 * Graphics.Transform on every change, so it needs its renderer set in OnAttached before any matrix
 * call. SaveState and RestoreState pair a GDI+ graphics-state token with the base state stack, so
 * they must be called in matched pairs. DrawText prints most glyphs with DrawString and fills the
 * outlines of special glyphs as paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;

internal sealed class PageRenderer3 : RendererBase<ImagingTypes.GraphicsRenderState, RequestHandler> {
    #region Inner Types

    /// <summary>
    /// Keeps the current transform and writes every change to the renderer's Graphics. Its renderer
    /// is null until OnAttached sets it, and a matrix change made before then throws
    /// NullReferenceException.
    /// </summary>
    internal sealed class RenderState : ImagingTypes.GraphicsRenderState {
        private IMatrix matrix;
        private PageRenderer3 renderer;

        public override IMatrix GetMatrix() {
            return matrix;
        }

        public override void SetMatrix(IMatrix value) {
            matrix = value;
            if (GetRenderer().GetGraphics() != null) {
                GetRenderer().GetGraphics().Transform = GdiConverters.ConvertToMatrix(value);
            }
        }

        /// <summary>
        /// Multiplies the held matrix in place and then copies it to Graphics. When no matrix is
        /// held yet, it stores a clone of the argument, so a later in-place multiply never changes
        /// the caller's matrix.
        /// </summary>
        public override void ConcatMatrix(IMatrix value) {
            if (GetMatrix() != null) {
                GetMatrix().Multiply(value);
                if (GetRenderer().GetGraphics() != null) {
                    GetRenderer().GetGraphics().Transform = GdiConverters.ConvertToMatrix(matrix);
                }
            }
            else {
                SetMatrix(value.Clone());
            }
        }

        internal PageRenderer3 GetRenderer() {
            return renderer;
        }

        internal void SetRenderer(PageRenderer3 value) {
            renderer = value;
        }

        /// <summary>
        /// Deep-copies the matrix, because ConcatMatrix changes it in place and a shallow copy
        /// would let the clone and the original share those changes.
        /// </summary>
        public override global::RenderState Clone() {
            var clone = (RenderState)base.Clone();
            if (matrix != null) {
                clone.matrix = matrix.Clone();
            }

            return clone;
        }
    }

    /// <summary>
    /// Gives code outside the renderer access to its brush factory, which turns colors into brushes
    /// for fill, stroke and text, and to the surface's bitmap.
    /// </summary>
    internal static class RendererExtensions
    {
        public static Func<ITypedObject, Brush> GetBrushFactory(PageRenderer3 instance)
        {
            return instance.brushFactory;
        }

        public static void SetBrushFactory(PageRenderer3 instance, Func<ITypedObject, Brush> value)
        {
            instance.brushFactory = value;
        }

        public static Bitmap GetBitmap(PageRenderer3 instance)
        {
            return instance.GetBackend().GetBitmap();
        }
    }

    #endregion

    /// <summary>
    /// Holds the tokens from Graphics.Save so that RestoreState can go back to the matching GDI+
    /// state. Reset empties it.
    /// </summary>
    private readonly Stack<GraphicsState> stateStack = new Stack<GraphicsState>();
    private readonly IPathSource path = new IPathSource();
    private StringFormat stringFormat;
    private FontBinder fontBinder;
    private Func<ITypedObject, Brush> brushFactory;
    private IGraphicsBackend backend;
    private RenderSurfaceBase surface;

    public PageRenderer3(RequestHandler handler, IStreamProvider2 output)
        : base(handler, output)
    {
        Initialize();
    }

    public PageRenderer3(RequestHandler handler, string output)
        : base(handler, output)
    {
        Initialize();
    }

    public PageRenderer3(RequestHandler handler, Stream output)
        : base(handler, output)
    {
        Initialize();
    }

    internal RenderSurfaceBase GetBackend()  {
        return surface;
    }

    private void SetSurface(RenderSurfaceBase value) {
        surface = value;
    }

    protected override ImagingTypes.GraphicsRenderState CreateState() {
        return new RenderState();
    }

    /// <summary>
    /// Runs from every constructor. The surface is created here, so an unsupported format makes
    /// construction throw.
    /// </summary>
    private void Initialize() {
        brushFactory = CreateBrush;
        stringFormat = new StringFormat(StringFormat.GenericTypographic);
        stringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        SetSurface(CreateSurface());
    }

    /// <summary>
    /// BMP, JPEG, PNG, GIF and TIFF draw to a bitmap and EMF draws to a metafile. Any other format
    /// throws NotSupportedException.
    /// </summary>
    private RenderSurfaceBase CreateSurface() {
        switch (GetRequestHandler().GetContext()) {
            case ImageFormatType.Bmp:
            case ImageFormatType.Jpeg:
            case ImageFormatType.Png:
            case ImageFormatType.Gif:
            case ImageFormatType.Tiff:
                return new BitmapSurface(this);
            case ImageFormatType.Emf:
                return new MetafileSurface(this);
        }

        throw new NotSupportedException();
    }

    public override void OnAttached() {
        base.OnAttached();
        ((RenderState)GetState()).SetRenderer(this);
    }

    public override void Reset() {
        GetBackend().OnEndPage();
        stateStack.Clear();
        base.Reset();
    }

    public override void Close() {
        if (fontBinder != null) {
            fontBinder.Release();
            fontBinder = null;
        }

        base.Close();
    }

    /// <summary>
    /// The GDI+ token is pushed before the base state is saved, so each state stack holds one entry
    /// per save. RestoreState pops both, and a restore with no matching save throws
    /// InvalidOperationException from Stack.Pop.
    /// </summary>
    public override void SaveState() {
        stateStack.Push(GetGraphics().Save());
        base.SaveState();
    }

    public override void RestoreState() {
        GetGraphics().Restore(stateStack.Pop());
        base.RestoreState();
    }

    public override bool ShouldRenderRegion(Element6 element, RectangleF bounds) {
        return true;
    }

    public override void OnRegionEnd(Element6 element) {
    }

    public override void BeginFigure() {
        path.StartFigure();
    }

    public override void MoveTo(PointF point) {
        path.MoveTo(point);
    }

    public override void LineTo(PointF point) {
        path.LineTo(point);
    }

    public override void AddRectangle(RectangleF rectangle) {
        path.AddRectangle(rectangle);
    }

    public override void CurveTo(PointF control1, PointF control2, PointF end) {
        path.CurveTo(control1, control2, end);
    }

    private Brush CreateBrush(ITypedObject color) {
        return GdiConverters.ConvertToBrush(color);
    }

    /// <summary>
    /// Builds a pen from the current stroke state. Dash lengths and the dash offset are divided by
    /// the line width because GDI+ measures them in multiples of the pen width.
    /// </summary>
    private Pen CreatePen()  {
        Pen pen;
        using (var strokeBrush = brushFactory(GetState().GetStrokeColor())) {
            pen = new Pen(strokeBrush);
        }
        pen.Width = GetState().GetLineWidth();
        pen.StartCap = GdiConverters.ConvertToLineCap(GetState().GetLineCap());
        pen.EndCap = GdiConverters.ConvertToLineCap(GetState().GetLineCap());
        pen.LineJoin = GdiConverters.ConvertToLineJoin(GetState().GetLineJoin());
        pen.MiterLimit = GetState().GetMiterLimit();
        pen.DashOffset = GetState().GetDashPhase() / pen.Width;
        pen.DashCap = GdiConverters.ConvertToDashCap(GetState().GetLineCap());
        if (GetState().GetDashArray() != null && GetState().GetDashArray().Length != 0) {
            IEnumerable<float> dashes = GetState().GetDashArray();
            // With round or triangle caps, each dash is lengthened and each gap shortened by the
            // line width. For example, width 2 and dashes [3, 1] become [5, 0], and NormalizeDash
            // then turns these into [2.5, 1].
            if (pen.DashCap == DashCap.Round || pen.DashCap == DashCap.Triangle) {
                dashes = dashes.Select<float, float>(AdjustDashForCap);
            }

            pen.DashPattern = dashes.Select<float, float>(NormalizeDash).ToArray();
            pen.DashStyle = DashStyle.Custom;
        }
        else {
            pen.DashStyle = DashStyle.Solid;
        }

        return pen;
    }

    private void StrokePath() {
        using (var pen = CreatePen()) {
            GetGraphics().DrawPath(pen, path.GetPath());
        }
    }

    public override void Stroke() {
        StrokePath();
        path.NewPath();
    }

    /// <summary>
    /// Sets the path's fill mode from the draw mode before filling, and disposes the brush from the
    /// factory afterwards.
    /// </summary>
    private void FillPath(DrawMode mode) {
        using (var brush = brushFactory(GetState().GetFillColor())) {
            path.GetPath().FillMode = GdiConverters.ConvertToFillMode(mode);
            GetGraphics().FillPath(brush, path.GetPath());
        }
    }

    public override void Fill(DrawMode mode) {
        FillPath(mode);
        path.NewPath();
    }

    /// <summary>
    /// Intersects the current clip with the path's region, then clears the path so it is not drawn
    /// later.
    /// </summary>
    public override void Clip(DrawMode mode) {
        path.GetPath().FillMode = GdiConverters.ConvertToFillMode(mode);
        var clipPath = path.GetPath();
        using var clipRegion = new Region(clipPath);
        GetGraphics().SetClip(clipRegion, CombineMode.Intersect);
        path.NewPath();
    }

    /// <summary>
    /// Fills before stroking so the stroke lies on top, and clears the path only after both have
    /// used it.
    /// </summary>
    public override void FillAndStroke(DrawMode mode) {
        FillPath(mode);
        StrokePath();
        path.NewPath();
    }

    /// <summary>
    /// Counts as special when the glyph index differs from its source index, when the glyph has a
    /// substitution, or when its code point is from 2304 to 2431. Special glyphs are drawn from
    /// their outlines, not with DrawString.
    /// </summary>
    private static bool IsSpecialGlyph(Glyph glyph) {
        var codePoint = Glyph.GlyphInfo.GetCodePoint(glyph);
        if (Glyph.GlyphInfo.GetSourceIndex(glyph) == glyph.GetGlyphIndex() && Glyph.GlyphInfo.GetSubstitution(glyph) == null) {
            return codePoint >= 2304 && codePoint <= 2431;
        }

        return true;
    }

    /// <summary>
    /// Text below 0.1 in size is skipped. The Y position is moved up by the ascent because
    /// DrawString places text by its top edge, and the outline transforms add the ascent back to
    /// draw on the baseline.
    /// </summary>
    public override void DrawText(string text, PointF position) {
        if (GetState().GetFontSize() < 0.1f) {
            return;
        }

        position.Y -= GetState().GetFont().GetAscent(GetState().GetFontSize());
        var fontSize = GetState().GetFontSize();
        var fontInfo = ((ValueHolder2<IRenderSettings>)GetState().GetFont()).GetValue();
        var brush = brushFactory(GetState().GetFillColor());
        try {
            var font = FontResolver3.CreateFont(fontInfo, fontSize, GdiConverters.ConvertToFontStyle(GetState().GetFontStyle()), fontBinder);
            try {
                // scale converts font-outline units to page units. The line width is divided by it
                // in both outline branches, so strokes keep their page width under the scaled
                // transform.
                var scale = GetState().GetFontSize() / fontInfo.Width();
                IList<Glyph> glyphs = GetState().GetText().GetGlyphs();
                // An empty glyph list makes both flags true, so it takes the first branch and
                // draws nothing. Italic fonts always use DrawString, even for special glyphs.
                var allPlain = glyphs.All(glyph => !IsSpecialGlyph(glyph));
                var allSpecial = glyphs.All(IsSpecialGlyph);
                if (allPlain || fontInfo.IsItalic()) {
                    for (var i = 0; i < glyphs.Count; i++) {
                        var glyph = glyphs[i];
                        var codePoint = Glyph.GlyphInfo.GetCodePoint(glyph);
                        GetGraphics().DrawString(CharClassifier2.CodePointToString(codePoint), font, brush, position, stringFormat);
                        position.X += glyph.GetAdvance() + glyph.GetSpacing();
                    }

                    return;
                }

                // Every glyph is special, so one save brackets the whole run. Each step translates
                // by advance plus spacing divided by scale, which in the scaled space equals the
                // glyph's advance on the page.
                if (allSpecial) {
                    SaveState();
                    var state = GetState();
                    state.SetLineWidth(state.GetLineWidth() / scale);
                    var transform = backend.CreateMatrix(scale, 0f, 0f, scale, position.X, position.Y + GetState().GetFont().GetAscent(GetState().GetFontSize()));
                    GetState().ConcatMatrix(transform);
                    for (var i = 0; i < glyphs.Count; i++) {
                        var glyph = glyphs[i];
                        if (!CharClassifier.IsBlank(Glyph.GlyphInfo.GetCodePoint(glyph))) {
                            var glyphIndex = glyph.GetGlyphIndex();
                            var builder = new GlyphPathBuilder(this);
                            fontInfo.GetEntry((int)glyphIndex).DrawTo(builder, 1f);
                            Fill(DrawMode.NonZero);
                        }

                        GetState().ConcatMatrix(backend.CreateMatrix(1f, 0f, 0f, 1f, (glyph.GetAdvance() + glyph.GetSpacing()) / scale, 0f));
                        position.X += glyph.GetAdvance() + glyph.GetSpacing();
                    }

                    RestoreState();
                    return;
                }

                // A mixed run: each non-blank special glyph gets its own save, transform and
                // outline fill, and all other glyphs use DrawString. X moves forward by advance
                // plus spacing either way.
                for (var i = 0; i < glyphs.Count; i++) {
                    var glyph = glyphs[i];
                    var codePoint = Glyph.GlyphInfo.GetCodePoint(glyph);
                    if (!fontInfo.IsItalic() && !CharClassifier.IsBlank(codePoint) && IsSpecialGlyph(glyph)) {
                        SaveState();
                        var glyphIndex = glyph.GetGlyphIndex();
                        var builder = new GlyphPathBuilder(this);
                        var state = GetState();
                        state.SetLineWidth(state.GetLineWidth() / scale);
                        var transform = backend.CreateMatrix(scale, 0f, 0f, scale, position.X, position.Y + GetState().GetFont().GetAscent(GetState().GetFontSize()));
                        GetState().ConcatMatrix(transform);
                        fontInfo.GetEntry((int)glyphIndex).DrawTo(builder, 1f);
                        Fill(DrawMode.NonZero);
                        RestoreState();
                    }
                    else {
                        GetGraphics().DrawString(CharClassifier2.CodePointToString(Glyph.GlyphInfo.GetCodePoint(glyph)), font, brush, position, stringFormat);
                    }

                    position.X += glyph.GetAdvance() + glyph.GetSpacing();
                }
            }
            finally {
                if (font != null) {
                    font.Dispose();
                }
            }
        }
        finally {
            if (brush != null) {
                brush.Dispose();
            }
        }
    }

    public override void DrawTextRun(string text, PointF position) {
    }

    /// <summary>
    /// Decodes the bytes with Image.FromStream and draws the image's full pixel bounds scaled into
    /// the destination rectangle.
    /// </summary>
    public override void DrawImage4(byte[] data, CodecKind codec, RectangleF destination)  {
        using (var image = Image.FromStream(new MemoryStream(data))) {
            var unit = GraphicsUnit.Pixel;
            var source = image.GetBounds(ref unit);
            GetGraphics().DrawImage(image, destination, source, unit);
        }
    }

    internal Stream GetStream() {
        return GetOutputStream();
    }

    /// <summary>
    /// Joins a prefix from the string table with the lowercase name of the request's image format.
    /// </summary>
    public override string GetFormatName() {
        return StringTable5.Lookup(-844757322) + ImageFormatNames.ToName(GetRequestHandler().GetContext()).ToLowerInvariant();
    }

    #region Hidden Inherited Members

    internal override RenderFactory<ImagingTypes.GraphicsRenderState, RequestHandler>.Context GetContext() {
        return GetBackend().CreateFactory();
    }

    internal Graphics GetGraphics() {
        return GetBackend().GetGraphics();
    }

    public override void SetPageSize(SizeF size) {
        base.SetPageSize(size);
        GetBackend().SetPageSize(size);
        PageSizeHelper.Apply(backend, this, size);
    }

    public override void Flush() {
        GetBackend().OnBeginPage();
        base.Flush();
    }

    /// <summary>
    /// Disposes the surface, releases the font binder and disposes the string format. Each step
    /// checks for null and clears the field, so a second call, or a Close already run, does not
    /// release anything twice.
    /// </summary>
    protected override void Dispose5(bool disposing) {
        if (disposing) {
            if (GetBackend() != null) {
                GetBackend().Dispose();
                SetSurface(null);
            }

            if (fontBinder != null) {
                fontBinder.Release();
                fontBinder = null;
            }

            if (stringFormat != null) {
                stringFormat.Dispose();
                stringFormat = null;
            }
        }

        base.Dispose5(disposing);
    }

    #endregion

    /// <summary>
    /// Uses the index from Select: even positions are dashes, which gain the line width, and odd
    /// positions are gaps, which lose it but stay at zero or more.
    /// </summary>
    private float AdjustDashForCap(float a, int i) {
        return i % 2 == 0 ? a + GetState().GetLineWidth() : Math.Max(0f, a - GetState().GetLineWidth());
    }

    /// <summary>
    /// Turns lengths into pen-width units. A zero length becomes 1 instead, which is one pen width.
    /// </summary>
    private float NormalizeDash(float a)
    {
        return a == 0f ? 1f : a / GetState().GetLineWidth();
    }
}
