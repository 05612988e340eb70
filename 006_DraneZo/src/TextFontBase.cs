/*
 * Abstract font that concrete subclasses implement. It reports size, weight, name, family and
 * families, per-face character metrics and a backing font file that can be swapped internally. It
 * connects to System.Drawing through a Font, a transform Matrix and a FontStyle. It also measures
 * single-character widths and builds glyph outlines as a GraphicsPath placed at a given x and y.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class TextFontBase : IFontDescriptor
{
public abstract int GetSize();
public abstract int GetWeight();
public abstract string GetName();
public abstract string GetFamily();
public abstract string[] GetFamilies();
public abstract System.Collections.Generic.Dictionary<string, ICharMetrics> GetFaces();
internal abstract FontFile GetStorage();
internal abstract void SetStorage(FontFile storage);
public abstract global::System.Drawing.Font GetFont();
public abstract global::System.Drawing.Drawing2D.Matrix GetMatrix();
public abstract float GetPointSize();
public abstract global::System.Drawing.FontStyle GetStyle();
/// <summary>
/// The Derive overloads return a font changed by size, style, both, or a transform matrix.
/// </summary>
public abstract TextFontBase Derive(float size);
public abstract TextFontBase Derive(global::System.Drawing.FontStyle style);
public abstract TextFontBase Derive(float size, global::System.Drawing.FontStyle style);
public abstract TextFontBase Derive(global::System.Drawing.Drawing2D.Matrix matrix);
public abstract float GetCharWidth(char character);
public abstract global::System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char character, float x, float y);
public abstract TextFontBase Clone();
}
