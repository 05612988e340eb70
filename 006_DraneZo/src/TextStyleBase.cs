/*
 * Abstract font description covering name, family, size, style, weight, leading and glyph metrics,
 * plus System.Drawing Font and Matrix access. WithSize, WithStyle, WithSizeAndStyle, WithTransform
 * and Clone each return a TextStyleBase. Per-character width and outline paths come from
 * GetCharWidth and GetCharPath.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class TextStyleBase : IFontInfo
{
    public abstract int GetLeading();
    public abstract int GetFontWeight();
    public abstract string GetFontName();
    public abstract string GetFontFamily();
    public abstract string[] GetFontNames();
    public abstract Dictionary<string, IGlyphMetrics> GetGlyphs();
    /// <summary>
    /// Only the FontInfo handle accessors are internal; every other member is public.
    /// </summary>
    internal abstract FontInfo GetHandle();
    internal abstract void SetHandle(FontInfo handle);
    public abstract Font GetFont();
    public abstract Matrix GetTransform();
    public abstract float GetSize();
    public abstract FontStyle GetStyle();
    public abstract TextStyleBase WithSize(float size);
    public abstract TextStyleBase WithStyle(FontStyle style);
    public abstract TextStyleBase WithSizeAndStyle(float size, FontStyle style);
    public abstract TextStyleBase WithTransform(Matrix transform);
    public abstract float GetCharWidth(char c);
    /// <summary>
    /// The outline is placed at the given x and y.
    /// </summary>
    public abstract GraphicsPath GetCharPath(char c, float x, float y);
    public abstract TextStyleBase Clone();
}
