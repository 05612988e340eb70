/*
 * Same shape as ObjectPair: an integer index plus two object references.
 */
#nullable disable
internal sealed class PairHolder
{
  public int Index;
  public object First;
  public object Second;
}
