/*
 * Abstract base that formats a string against an ElementBase3 and compares two FilePath values,
 * returning a string each time.
 */
#nullable disable
internal abstract class ValueFormatter
{
  public abstract string FormatValue(string p0, ElementBase3 p1);

  public abstract string CompareNodes(FilePath p0, FilePath p1, bool p2);
}
