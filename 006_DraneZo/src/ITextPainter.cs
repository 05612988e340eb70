/// <summary>
/// Declares drawing calls for a text and graphics painter: sections, paths, rectangles, clipping,
/// colors, line width, dash, alpha, fonts, strings and images, plus region tables. Many of these
/// calls take a ColorValue2 alongside their geometry.
/// </summary>
internal interface ITextPainter {
    void SetTextMode(int mode);

    int GetTextMode();

    void SetTextAlign(int alignment);

    void BeginSection();

    void MoveTo(float x, float y);

    void MoveTo(float x, float y, ColorValue2 color);

    void ClosePath();

    void DrawRect(float x, float y, float width, float height);

    void DrawRect(ColorValue2 color);

    void EndSection();

    void FillRect(System.Drawing.RectangleF rect);

    void FillPath();

    void DrawText(TextSource source, string text);

    void RestoreState();

    void SetStrokeColor(ColorValue2 color);

    void SaveState();

    void SetLineWidth(float width, ColorValue2 color);

    void ClipRect();

    void SetFont(FontDescriptor font);

    void ClipPath();

    void DrawPath(PathData path);

    void BeginClip();

    void SetDash(float length, ColorValue2 color, bool enabled);

    void EndClip();

    void SetAlpha(int alpha, ColorValue2 color);

    void DrawString(string text, ColorValue2 color);

    /// <summary>
    /// Three bool switches travel with the raw image bytes: isMask, interpolate and inverted.
    /// </summary>
    void DrawImage(System.Drawing.PointF location, System.Drawing.SizeF size, byte[] data, bool isMask, bool interpolate, bool inverted, ColorValue2 color);

    void ApplyTable(GlyphTable table, System.Collections.Generic.Dictionary<GlyphKey, int> glyphs);

    void SetFillColor(ColorValue2 color);

    void EndText();

    void SetRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.List<System.Drawing.RectangleF>> regions);

    /// <summary>
    /// Keys an inner dictionary by FontDescriptor with one rectangle each, where SetRegions keeps a
    /// list of rectangles per int key.
    /// </summary>
    void SetNestedRegions(System.Collections.Generic.IDictionary<int, System.Collections.Generic.IDictionary<FontDescriptor, System.Drawing.RectangleF>> regions);
}
