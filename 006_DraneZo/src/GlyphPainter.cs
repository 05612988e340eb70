/*
 * Draws glyphs through a context object and reuses earlier output for each glyph. Each of the
 * three public draw methods prepares the page and calls RenderCached with two delegates. The first
 * delegate draws the glyph fresh through PaintGlyph in fill, stroke or fill-and-stroke mode; the
 * second replays a stored string through the matching _context call. The first time a key is seen,
 * the real draw runs and the context's output is cached together with the font size. Later hits
 * replay that string, rescaled if the size has changed.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

internal sealed class GlyphPainter : GlyphRenderer {
    #region " Fields "

    oil _context;
    /// <summary>
    /// The key combines the style sheet's graphics context, the character and the glyph's akhl
    /// value; the stored text and scale are what a later hit replays.
    /// </summary>
    Dictionary<Tuple<GraphicsContext, char, int>, CacheEntry> _glyphCaches;

    #endregion

    #region " Constructors "

    internal GlyphPainter(oil context) {
      _context = context;
      this._glyphCaches = new Dictionary<Tuple<GraphicsContext, char, int>, CacheEntry>();
    }

    #endregion

    #region " Methods "

    public override void __n0960cdd05cf2bc370d3cafac(IEditSession info, PageSource contentStreamOperators, GlyphInfo fontGraphicsInfo) {
      base.__n0960cdd05cf2bc370d3cafac(info, contentStreamOperators, fontGraphicsInfo);
      _context.baai().aetq(info.GetContainer().__nf5b88a688a8fee28caf8c999());

      IPrimitiveValue value = (IPrimitiveValue)info.GetElement().__nc6509668e0f459167f993801(StringTable.bjbg(391533007));
      // Each attribute is passed to the pen only when its PrimitiveType is 22; otherwise nothing
      // is set for it.
      if (value.PrimitiveType == 22)
        _context.baai().aetu(value.__n85e49fefb1dd097b72b1b833());

      value = (IPrimitiveValue)info.GetElement().__nc6509668e0f459167f993801(StringTable.bjbg(391561135));
      if (value.PrimitiveType == 22)
        _context.baai().aetw(value.__n85e49fefb1dd097b72b1b833());

      _context.baai().aety(fontGraphicsInfo);

    }

    void RenderCached(Action render, Action<string> replay) {
      // Nothing is drawn or cached when the context reports enabled, when bui.apoc accepts akhg,
      // or when akhg equals 160.
      if (this.Context().IsEnabled() || bui.apoc(this.Glyph().akhg) || this.Glyph().akhg == 160)
        return;
      var key = Tuple.Create<GraphicsContext, char, int>(((ContextProvider<GraphicsContext>)this.Context().GetPage().__n8656bb73c612a7dca1f51e8d().GetStyleSheet()).bwoj(), this.Character(),
                           this.Glyph().akhl);

      CacheEntry cache;

      if (!this._glyphCaches.TryGetValue(key, out cache)) {
        // A miss draws normally, then stores _context.dqmr() as read after that draw, together
        // with the current font size. The replay delegate is not called on this path.
        render();

        this._glyphCaches[key] =
          new CacheEntry(this._context.dqmr(), this.FontSize());
        return;
      }

      // A size change rescales by the ratio of the sizes: cached at 12 and drawn at 24, the matrix
      // scales both axes by 2.
      if (this.FontSize() != cache.GetScale()) {
        this.Context().GetPage().__n8656bb73c612a7dca1f51e8d().__nc119d824d8d7a7056184d191(new Matrix(this.FontSize() / cache.GetScale(), 0f,
                                                                                                                 0f, this.FontSize() / cache.GetScale(), 0f, 0f));
      }
      Pen2 pen = (Pen2)this.Context().GetPage().__n8656bb73c612a7dca1f51e8d();

      // During replay the pen scale is set to the cached size, then reset to 1 afterwards, as
      // PaintGlyph also does.
      pen.aets(cache.GetScale());
      replay(cache.GetText());
      pen.aets(1.0f);
    }

    public override void Draw() {
      this.Context().GetPage().__n8656bb73c612a7dca1f51e8d().__nda786e0605b146fd2092262e(this.Element().GetContainer().__ne9d80a7d1f466db2994626d9());
      // Both arguments name FillGlyph, and the delegate type picks the overload: no argument for
      // drawing, a string for replay.
      this.RenderCached(FillGlyph, FillGlyph);
    }

    public override void DrawIfVisible() {
      this.ApplyStyle();
      this.RenderCached(StrokeGlyph, StrokeGlyph);
    }

    public override void Run() {
      this.Context().GetPage().__n8656bb73c612a7dca1f51e8d().__nda786e0605b146fd2092262e(this.Element().GetContainer().__ne9d80a7d1f466db2994626d9());
      this.ApplyStyle();
      this.RenderCached(FillStrokeGlyph, FillStrokeGlyph);
    }

    /// <summary>
    /// Sets the font on the context and the pen scale to the font size, paints with winding fill,
    /// then resets the scale to 1 so later pen use is unscaled.
    /// </summary>
    private void PaintGlyph(DrawMode mode) {
      GlyphFont font = this.ResolveFont();

      PathPainter painter = new PathPainter(this.Context().GetPage());
      Pen2 ps = this._context.baai();

      this._context.dqmq(font);
      ps.aets(this.FontSize());
      painter.fmkq(mode, FillMode.Winding);
      ps.aets(1.0f);

    }

    private void FillGlyph() {
      PaintGlyph(DrawMode.Fill);
    }

    private void FillGlyph(string message) {
      this._context.dqmu(message, FillMode.Winding);
    }

    private void StrokeGlyph() {
      PaintGlyph(DrawMode.Stroke);
    }

    private void StrokeGlyph(string message) {
      this._context.dqmt(message);
    }

    private void FillStrokeGlyph() {
      PaintGlyph(DrawMode.FillStroke);
    }

    private void FillStrokeGlyph(string message) {
      this._context.dqmv(message, FillMode.Winding);
    }

    #endregion

    #region CacheEntry class

    /// <summary>
    /// Fixed once constructed, since its setters are private and only the constructor calls them.
    /// </summary>
    private sealed class CacheEntry {
      #region properties

      private string _text;
      private float _scale;
      public CacheEntry(string message, float scaling) {
        SetText(message);
        SetScale(scaling);
      }

      public string GetText() {
        return this._text;
      }

      private void SetText(string message) {
        this._text = message;
      }

      public float GetScale() {
        return this._scale;
      }

      private void SetScale(float scaling) {
        this._scale = scaling;
      }

      #endregion
    }

    #endregion
}
