/*
 * Abstract font description that meets IFontProperties by declaring every one of its members
 * abstract, so subclasses supply all behaviour. It also adds an internal FontSpec handle getter
 * and setter that the interface lacks.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class FontInfoBase : IFontProperties
{
    public abstract int GetUnitsPerEm();
    public abstract int GetWeight();
    public abstract string GetPostScriptName();
    public abstract string GetFamilyName();
    public abstract string[] GetFeatures();
    public abstract Dictionary<string, ICharMetrics> GetFontTable();
    /// <summary>
    /// These handle accessors are not part of IFontProperties, so callers holding only that
    /// interface cannot reach them.
    /// </summary>
    internal abstract FontSpec GetInternalHandle();
    internal abstract void SetInternalHandle(FontSpec handle);
    public abstract Font GetFont();
    public abstract Matrix GetTransform();
    public abstract float GetSize();
    public abstract FontStyle GetStyle();
    /// <summary>
    /// The With methods and Clone return FontInfoBase rather than the interface, so derived fonts
    /// keep access to the internal handle.
    /// </summary>
    public abstract FontInfoBase WithSize(float size);
    public abstract FontInfoBase WithStyle(FontStyle style);
    public abstract FontInfoBase WithSizeAndStyle(float size, FontStyle style);
    public abstract FontInfoBase WithTransform(Matrix transform);
    public abstract float MeasureChar(char character);
    public abstract GraphicsPath GetGlyphPath(char character, float x, float y);
    public abstract FontInfoBase Clone();
}
