/*
 * Defines an abstract font contract implementing IFontInfo in which every member is abstract,
 * built on the System.Drawing types Font, Matrix, FontStyle and GraphicsPath. The With methods and
 * Clone return FontBase, so calls can be chained on the result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class FontBase : IFontInfo
{
    public abstract int GetUnitsPerEm();

    public abstract int GetGlyphCount();

    public abstract string GetStyleName();

    public abstract string GetFamilyName();

    public abstract string[] GetFontNames();

    public abstract Dictionary<string, IMetricsSource> GetMetrics();

    /// <summary>
    /// Because these two are internal abstract, only types in the same assembly can override them,
    /// and so only those types can derive from FontBase.
    /// </summary>
    internal abstract TextMetrics GetRenderer();

    internal abstract void SetRenderer(TextMetrics renderer);

    public abstract Font GetFont();

    public abstract Matrix GetTransform();

    public abstract float GetSize();

    public abstract FontStyle GetStyle();

    public abstract FontBase WithSize(float size);

    public abstract FontBase WithStyle(FontStyle style);

    public abstract FontBase WithSizeAndStyle(float size, FontStyle style);

    public abstract FontBase WithTransform(Matrix transform);

    public abstract float GetCharWidth(char character);

    public abstract GraphicsPath GetCharPath(char character, float x, float y);

    public abstract FontBase Clone();
}
