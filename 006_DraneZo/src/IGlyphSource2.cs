/*
 * Enable check plus jagged int array lookups; one overload adds an int.
 */
#nullable disable
internal interface IGlyphSource2
{
  bool IsEnabled();

  int[][] GetSubstitutions(ICharSource p0, string p1, string p2, int p3);

  int[][] GetSubstitutions(ICharSource p0, string p1, string p2);
}
