/*
 * Abstract font wrapper over System.Drawing that exposes size, weight, name and families, a
 * string-keyed glyph metrics table, the GDI+ Font, a transform, line height and style. It also
 * gives per-character width and outline path, and Derive methods that return a FontWrapper for a
 * changed size, style or transform.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class FontWrapper : IFontSettings
{
    public abstract int GetFontSize();

    public abstract int GetFontWeight();

    public abstract string GetFontName();

    public abstract string GetPrimaryFamily();

    public abstract string[] GetFamilies();

    public abstract Dictionary<string, IGlyphMetrics> GetFontTable();

    internal abstract DocumentModel3 GetBrush();

    internal abstract void SetBrush(DocumentModel3 brush);

    public abstract Font GetFont();

    public abstract Matrix GetTransform();

    public abstract float GetLineHeight();

    public abstract FontStyle GetStyle();

    /// <summary>
    /// Derive, DeriveStyle and DeriveWithStyle cover size only, style only, and both together.
    /// </summary>
    public abstract FontWrapper Derive(float size);

    public abstract FontWrapper DeriveStyle(FontStyle style);

    public abstract FontWrapper DeriveWithStyle(float size, FontStyle style);

    public abstract FontWrapper DeriveTransform(Matrix transform);

    public abstract float GetCharWidth(char character);

    public abstract GraphicsPath GetCharPath(char character, float x, float y);

    public abstract FontWrapper Clone();
}
