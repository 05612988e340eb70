/// <summary>
/// Abstract font description. It exposes units per em, ascent, names, a glyph map, a transform,
/// size and style, and converts itself to a System.Drawing Font. The Derive overloads return a
/// TextStyleBase with a given size, style, both, or transform, and Clone returns a TextStyleBase as
/// well. GetCharWidth and GetGlyphPath work on single characters; the glyph path is built at a
/// given x and y. The rzd font data can be read and set only from inside the assembly.
/// </summary>
internal abstract class TextStyleBase: IFontProperties
{
  [System.Runtime.CompilerServices.SpecialName]
  public abstract int GetUnitsPerEm();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract int GetAscent();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract string GetPostScriptName();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract string GetFontName();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract string[] GetFamilyNames();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract System.Collections.Generic.Dictionary<string, kbm> GetGlyphMap();
  internal abstract rzd GetFontData();
  internal abstract void SetFontData(rzd fontData);
  [System.Runtime.CompilerServices.SpecialName]
  public abstract System.Drawing.Font ToSystemFont();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract System.Drawing.Drawing2D.Matrix GetTransform();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract float GetSize();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract System.Drawing.FontStyle GetStyle();
  public abstract TextStyleBase Derive(float size);
  public abstract TextStyleBase Derive(System.Drawing.FontStyle style);
  public abstract TextStyleBase Derive(float size, System.Drawing.FontStyle style);
  public abstract TextStyleBase Derive(System.Drawing.Drawing2D.Matrix transform);
  public abstract float GetCharWidth(char c);
  public abstract System.Drawing.Drawing2D.GraphicsPath GetGlyphPath(char c, float x, float y);
  public abstract TextStyleBase Clone();
}
