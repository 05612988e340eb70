/*
 * Abstract font contract covering glyph count, units per em, names and name table, a character
 * map, System.Drawing font, matrix, size and style, per-character width and glyph path, and
 * cloning, plus With methods returning a FontBase with changed size, style or transform.
 */
#nullable disable
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraneZo;

internal abstract class FontBase : rcv
{
  public abstract int GlyphCount();

  public abstract int UnitsPerEm();

  public abstract string FamilyName();

  public abstract string FaceName();

  public abstract string[] AlternateNames();

  public abstract Dictionary<string, ctn> NameTable();

  internal abstract mst GetCharMap();

  /// <summary>
  /// Takes the same mst type that GetCharMap returns, so a map read from one font can be set on
  /// another.
  /// </summary>
  internal abstract void SetCharMap(mst arg0);

  public abstract Font SystemFont();

  public abstract Matrix TransformMatrix();

  public abstract float Size();

  public abstract FontStyle Style();

  public abstract FontBase WithSize(float arg0);

  public abstract FontBase WithStyle(FontStyle arg0);

  public abstract FontBase WithSizeAndStyle(float arg0, FontStyle arg1);

  public abstract FontBase WithTransform(Matrix arg0);

  public abstract float GetCharWidth(char arg0);

  public abstract GraphicsPath GetGlyphPath(
    char arg0,
    float arg1,
    float arg2);

  public abstract FontBase Clone();
}
