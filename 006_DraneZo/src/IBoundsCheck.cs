/*
 * Single test over a GlyphRunBuilder2 whose int position is passed by reference, so an
 * implementation can update it.
 */
#nullable disable
internal interface IBoundsCheck
{
  bool TryMatch(GlyphRunBuilder2 p0, ref int p1);
}
