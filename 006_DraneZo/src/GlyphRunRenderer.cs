internal sealed partial class GlyphRunRenderer : TextObjectBase, ITextRunSource, IGlyphRenderable {
    /// <summary>
    /// Static and shared by all instances, keyed by embedded font name. Each entry holds the loaded
    /// face and the font file's stream length, which serves as a stamp to detect a changed file.
    /// </summary>
    private static KeyValueItem<string, FontCacheEntry> faceCache;
    /// <summary>
    /// For each font name, holds the GlyphSpec objects built so far, one per size and style pair.
    /// These are updated in place when the face is reloaded.
    /// </summary>
    private static KeyValueItem<string, System.Collections.Generic.List<GlyphSpec>> specCache;
    private GlyphPainter painter;

    /// <summary>
    /// Builds the painter for one text run. It picks a GlyphSpec (from the cached embedded face or
    /// from FontProvider), builds fill and stroke paints from the graphics state, and drops the pen
    /// or brush according to the rendering mode. It then measures the text and gives the painter
    /// either a plain offset or a full transform. When skipRendering is true, painter stays null.
    /// </summary>
    public GlyphRunRenderer(TextState textState, FontResources resources, bool isVertical, double width, System.Collections.Generic.Dictionary<int, GlyphInfo> glyphs, double rise, TextMatrix textMatrix, double scale, TextSettings settings, bool clip, bool skipRendering, FontDescriptor descriptor) : base(textState, resources, isVertical, width, glyphs, rise, textMatrix, scale, settings, clip, skipRendering, descriptor) {
        // This return comes before the null check, so a null textState is accepted when rendering
        // is skipped.
        if (skipRendering) {
            return;
        }
        if (textState == null) {
            throw new System.ArgumentNullException(ResourceStrings.GetString(1901162228));
        }
        GlyphSpec spec;
        RenderMatrix matrix;
        float fontSize;
        string fontKey;
        System.Drawing.FontStyle style;
        FontCacheEntry entry;
        TextStyle textStyle = (TextStyle)((System.ICloneable)textState.GetTextStyle()).Clone();
        // The cloned style's size is made non-negative here. The painter later takes only its
        // character spacing.
        if (textStyle.GetFontSize() < 0d) {
            textStyle.SetFontSize(System.Math.Abs(textStyle.GetFontSize()));
        }
        System.Collections.Generic.List<GlyphSpec> specs;
        TextState state;
        GlyphOutline strokePaint, fillPaint;
        string fontName;
        if (GetFontDescriptor().GetFontName() != null) {
            fontName = descriptor.GetFontName();
        } else {
            // When the descriptor has no font name, a resource-named default family is used.
            fontName = ResourceStrings.GetString(1901716269);
        }
        fontSize = GetFontSize(textState);
        // A negative size marks mirrored text. The size is made positive, and a vertical flip, y
        // scaled by -1, is prepended to the matrix further down.
        bool mirrored = fontSize < 0f;
        if (mirrored) {
            fontSize = System.Math.Abs(fontSize);
        }
        style = FontFactory.GetFontStyle(descriptor.GetStyle());
        if (textState.GetTextStyle().GetFont() != null) {
            FontInfo font = (FontInfo)textState.GetTextStyle().GetFont();
            if (font.GetDescriptor() != null) {
                // The ForceBold flag replaces whatever style the descriptor gave with Bold alone.
                if ((font.GetDescriptor().GetFlags() & FontFlags.ForceBold) == FontFlags.ForceBold) {
                    style = System.Drawing.FontStyle.Bold;
                }
            }
        }
        state = textState;
        spec = null;
        if (state != null) {
            // The embedded-font path runs only when the state has an embedded font, the descriptor
            // has a name, and the descriptor is a FontHolder. In every other case the FontProvider
            // fallback below is used.
            if (state.HasEmbeddedFont() && descriptor.GetFontName() != null && (object)descriptor is FontHolder) {
                fontKey = descriptor.GetFontName();
                try {
                    // On the first sight of a font name, the face is loaded and stored with its
                    // file length, and a new spec list is started with a spec for this size and
                    // style.
                    if (!((System.Collections.Generic.Dictionary<string, FontCacheEntry>)GetFaceCache()).ContainsKey(fontKey)) {
                        FontFace face = LoadFontFace((object)descriptor as FontHolder);
                        GetFaceCache()[fontKey] = new FontCacheEntry(face, ((FontHolder)(object)descriptor).GetFontFile().GetStream().GetLength());
                        spec = CreateGlyphSpec(face, fontSize, style);
                        System.Collections.Generic.List<GlyphSpec> newSpecs = new System.Collections.Generic.List<GlyphSpec>();
                        newSpecs.Add(spec);
                        GetSpecCache()[fontKey] = newSpecs;
                    } else {
                        entry = GetFaceCache()[fontKey];
                        // A different stream length for a known name counts as a changed font. The
                        // face is reloaded, the stamp is updated, and every cached spec is rebuilt
                        // in place through CopyFrom, so lists holding those specs see the new
                        // face.
                        if (((FontHolder)(object)descriptor).GetFontFile().GetStream().GetLength() != entry.GetStamp()) {
                            entry.SetFace(LoadFontFace((object)descriptor as FontHolder));
                            entry.SetStamp(((FontHolder)(object)descriptor).GetFontFile().GetStream().GetLength());
                            specs = GetSpecCache()[fontKey];
                            foreach (GlyphSpec cached in specs) {
                                cached.CopyFrom(new GlyphSpec(cached.GetSize(), cached.GetStyle(), entry.GetFace()));
                            }
                        }
                        specs = GetSpecCache()[fontKey];
                        {
                            bool found = false;
                            // A cached spec is reused only on exact float equality of size and a
                            // matching style. Otherwise a new spec is created and appended to the
                            // list.
                            foreach (GlyphSpec candidate in specs) {
                                if (candidate.GetSize() == fontSize && candidate.GetStyle() == style) {
                                    found = true;
                                    spec = candidate;
                                    break;
                                }
                            }
                            if (!found) {
                                spec = CreateGlyphSpec(entry.GetFace(), fontSize, style);
                                specs.Add(spec);
                            }
                        }
                    }
                } catch (System.Exception ex) {
                    // Any exception in the embedded-font path is logged and not rethrown. If spec
                    // is still null afterwards, the fallback below applies.
                    ErrorLogger.Log(ex);
                }
            }
        }
        if (spec == null) {
            // The fallback asks FontProvider for a spec by family name, size and style.
            spec = FontProvider.GetInstance().CreateGlyphSpec(fontName, fontSize, style);
        }
        {
            strokePaint = FontFactory.CreatePaint(textState.GetGraphicsState().GetStrokeColor(), textState.GetGraphicsState().GetStrokeAlpha());
            {
                fillPaint = FontFactory.CreatePaint(textState.GetGraphicsState().GetFillColor(), textState.GetGraphicsState().GetFillAlpha());
                // When invisible text is to be rendered anyway, both paints are rewrapped in
                // GlyphOutline objects before the brush and pen are built.
                if (textState.RenderInvisibleText && textState.GetTextStyle().GetRenderingMode() == DraneZo.Text.TextRenderingMode.Invisible) {
                    fillPaint = new GlyphOutline(0, fillPaint);
                    strokePaint = new GlyphOutline(0, strokePaint);
                }
                {
                    IBrush brush = new BrushWrapper(fillPaint);
                    {
                        PenWrapper pen = new PenWrapper(new BrushWrapper(strokePaint));
                        // Fill-only modes drop the pen, and the check below drops the brush for
                        // stroke-only modes. All other modes keep both.
                        if (textState.GetTextStyle().GetRenderingMode() == DraneZo.Text.TextRenderingMode.FillText || textState.GetTextStyle().GetRenderingMode() == DraneZo.Text.TextRenderingMode.FillTextAndAddPathToClipping) {
                            pen = null;
                        }
                        if (textState.GetTextStyle().GetRenderingMode() == DraneZo.Text.TextRenderingMode.StrokeText || textState.GetTextStyle().GetRenderingMode() == DraneZo.Text.TextRenderingMode.StrokeTextAndAddPathToClipping) {
                            brush = null;
                        }
                        {
                            // The size is measured from the chosen spec. A nonzero width passed to
                            // the constructor replaces the measured width, while the height stays
                            // as measured.
                            System.Drawing.SizeF size = spec.Measure(resources.GetText());
                            if (width != 0d) {
                                size.Width = (float)width;
                            }
                            painter = new GlyphPainter(spec, brush, pen, GetOrigin(textState), resources.GetText(), size, (float)textStyle.GetCharSpacing());
                            if (state.IsTagged()) {
                                painter.SetTag(ResourceStrings.GetString(1901162239));
                            }
                            // The mirror is prepended so it acts first, in text space. The
                            // graphics-state transform is appended so it acts last.
                            matrix = (GetMatrix().GetNative() as RenderMatrix).Clone();
                            if (mirrored) {
                                matrix.Multiply(new RenderMatrix(1f, 0f, 0f, -1f, 0f, 0f), System.Drawing.Drawing2D.MatrixOrder.Prepend);
                            }
                            matrix.Multiply(textState.GetGraphicsState().GetTransform().GetNative() as RenderMatrix, System.Drawing.Drawing2D.MatrixOrder.Append);
                            // If the 2x2 part is the identity, only a translation remains, so the
                            // painter gets an offset and no transform. For example, a matrix of
                            // (1, 0, 0, 1, 10, 20) gives the offset (10, 20).
                            if (matrix.GetM11() == 1f && matrix.GetM12() == 0f && matrix.GetM21() == 0f && matrix.GetM22() == 1f) {
                                painter.SetOffset(new System.Drawing.PointF(matrix.GetOffsetX(), matrix.GetOffsetY()));
                                return;
                            }
                            painter.SetTransform(matrix);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Both caches are created once here. The getters recreate either one if it is found null.
    /// </summary>
    static GlyphRunRenderer() {
        faceCache = new KeyValueItem<string, FontCacheEntry>();
        specCache = new KeyValueItem<string, System.Collections.Generic.List<GlyphSpec>>();
    }
    private static KeyValueItem<string, FontCacheEntry> GetFaceCache() {
        if (faceCache == null) {
            faceCache = new KeyValueItem<string, FontCacheEntry>();
        }
        return faceCache;
    }
    private static KeyValueItem<string, System.Collections.Generic.List<GlyphSpec>> GetSpecCache() {
        if (specCache == null) {
            specCache = new KeyValueItem<string, System.Collections.Generic.List<GlyphSpec>>();
        }
        return specCache;
    }
    /// <summary>
    /// Empties both caches, so the next run of any embedded font loads its face again.
    /// </summary>
    internal static void ClearCaches() {
        ((System.Collections.Generic.Dictionary<string, FontCacheEntry>)GetFaceCache()).Clear();
        ((System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<GlyphSpec>>)GetSpecCache()).Clear();
    }
    /// <summary>
    /// The painter's origin is (0, 0). Placement comes from the offset or transform set in the
    /// constructor.
    /// </summary>
    private System.Drawing.PointF GetOrigin(TextRun2 run) {
        return new System.Drawing.PointF(0f, 0f);
    }
    private GlyphSpec CreateGlyphSpec(FontFace face, float size, System.Drawing.FontStyle style) {
        return new GlyphSpec(size, style, face);
    }
    private float GetFontSize(TextRun2 run) {
        return (float)run.GetTextStyle().GetFontSize();
    }
    /// <summary>
    /// Scales by the text matrix and then by the graphics transform. For example, 2 with scales 1.5
    /// and 2 gives 6.
    /// </summary>
    private double ScaleValue(double value, TextRun2 run) {
        double scaled = value * run.GetTextStyle().GetMatrix().GetScale();
        return scaled * run.GetGraphicsState().GetTransform().GetScale();
    }
    public override string ToString() {
        // The resource format receives five values in order: text, width, height, offset x and
        // offset y.
        string format = ResourceStrings.GetString(1901162195);
        object[] values = new object[5];
        values[0] = GetText();
        values[1] = GetWidth();
        values[2] = GetHeight();
        values[3] = GetMatrix().GetOffsetX();
        values[4] = GetMatrix().GetOffsetY();
        return string.Format(format, values);
    }
    public object GetPainter() {
        return painter;
    }
}
