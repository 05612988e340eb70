/*
 * Abstract font description built on IFontDescriptor. Read-only accessors give the font's weight,
 * integer size, names, aliases and font map, along with the System.Drawing Font, its transform,
 * its float size and its style. Derive overloads return a FontDescriptor2 changed in size, style
 * or both, or under a Matrix; a parameterless overload takes no changes at all. GetCharWidth and
 * GetGlyphPath measure single characters and outline them at a given x, y origin.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

abstract class FontDescriptor2 : IFontDescriptor {
  [System.Runtime.CompilerServices.SpecialName]
  public abstract int Weight();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract int Size();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract string Name();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract string FamilyName();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract string[] Aliases();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract Dictionary<string, IScalarSource2> Fonts();
  /// <summary>
  /// Brush and SetBrush are internal, so only code in the same assembly can read or replace the
  /// brush.
  /// </summary>
  internal abstract BrushPaint Brush();
  internal abstract void SetBrush(BrushPaint brush);
  [System.Runtime.CompilerServices.SpecialName]
  public abstract Font Font();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract Matrix Transform();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract float FontSize();
  [System.Runtime.CompilerServices.SpecialName]
  public abstract FontStyle Style();
  public abstract FontDescriptor2 Derive(float size);
  public abstract FontDescriptor2 Derive(FontStyle style);
  public abstract FontDescriptor2 Derive(float size, FontStyle style);
  public abstract FontDescriptor2 Derive(Matrix transform);
  /// <summary>
  /// Width and outline are per character, so measuring a string means calling these once for each
  /// char.
  /// </summary>
  public abstract float GetCharWidth(char character);
  public abstract GraphicsPath GetGlyphPath(char character, float x, float y);
  public abstract FontDescriptor2 Derive();
}
