/// <summary>
/// Readiness check plus index building from a character sequence and two strings, with an optional
/// limit.
/// </summary>
internal interface ILookupTable
{
  bool IsReady();

  int[][] BuildIndex(ICharSequence sequence, string first, string second, int limit);

  int[][] BuildIndex(ICharSequence sequence, string first, string second);
}
