/*
 * Plain holder pairing an object tag and an object payload with an int kind.
 */
#nullable disable
internal sealed class TaggedValue
{
  public object Tag;
  public object Payload;
  public int Kind;
}
