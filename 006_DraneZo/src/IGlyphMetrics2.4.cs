/*
 * Per-glyph metrics: outline, a bearings array, advance, and a bounding box. It also provides a
 * name lookup controlled by a Unicode flag, a suffix flag and an index.
 */
using System.Runtime.InteropServices;

#nullable disable
#pragma warning disable CS1591
[ComVisible(true)]
[ElementKind(ApiLevel.Code)]
internal interface IGlyphMetrics2
{
  GlyphOutline GetOutline();

  float[] GetBearings();

  float GetAdvance();

  GlyphBox GetBox();

  string GetName(bool useUnicode, bool includeSuffix, int index);
}
