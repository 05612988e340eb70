/*
 * Mutable record holding an integer index and two untyped object slots.
 */
#nullable disable
internal sealed class ObjectPair
{
  public int Index;
  public object First;
  public object Second;
}
