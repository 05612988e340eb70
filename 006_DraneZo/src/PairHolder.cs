/*
 * Mutable holder for two untyped objects plus an integer index.
 */
#nullable disable
internal sealed class PairHolder
{
  public object First;
  public object Second;
  public int Index;
}
