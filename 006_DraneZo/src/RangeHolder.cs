/*
 * Mutable record of an integer length with untyped start and end values.
 */
#nullable disable
internal sealed class RangeHolder
{
  public int Length;
  public object Start;
  public object End;
}
