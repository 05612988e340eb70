/// <summary>
/// Abstract base for font metrics. Subclasses report units per em, weight, style and family names,
/// alternate names, a glyph table, size, style, and a System.Drawing font and transform. They also
/// measure single characters or build their outline paths. The With methods and Clone produce
/// further FontMetricsBase instances for a changed size, style or transform.
/// </summary>
internal abstract class FontMetricsBase : global::IFontMetrics3
{
    /// <summary>
    /// SpecialName flags each such method as having a name with special meaning to tools, as
    /// property accessors do.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract int GetUnitsPerEm();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract int GetWeight();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract string GetStyleName();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract string GetFamilyName();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract string[] GetAlternateNames();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract global::System.Collections.Generic.Dictionary<string, global::IFloatRangeBounds> GetGlyphTable();

    /// <summary>
    /// GetCache and SetCache are internal, so only this assembly reads or replaces the FontHandle.
    /// </summary>
    internal abstract global::FontHandle GetCache();

    internal abstract void SetCache(global::FontHandle handle);

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract global::System.Drawing.Font GetFont();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract global::System.Drawing.Drawing2D.Matrix GetTransform();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract float GetSize();

    [global::System.Runtime.CompilerServices.SpecialName]
    public abstract global::System.Drawing.FontStyle GetFontStyle();
    /// <summary>
    /// Each With method and Clone returns a FontMetricsBase, so derived variants stay within this
    /// abstract type.
    /// </summary>
    public abstract FontMetricsBase WithSize(float size);
    public abstract FontMetricsBase WithStyle(global::System.Drawing.FontStyle style);
    public abstract FontMetricsBase WithSizeAndStyle(float size, global::System.Drawing.FontStyle style);
    public abstract FontMetricsBase WithTransform(global::System.Drawing.Drawing2D.Matrix transform);
    public abstract float GetCharWidth(char character);
    /// <summary>
    /// Takes an x and y position along with the character for the returned outline path.
    /// </summary>
    public abstract global::System.Drawing.Drawing2D.GraphicsPath GetCharPath(char character, float x, float y);
    public abstract FontMetricsBase Clone();
}
