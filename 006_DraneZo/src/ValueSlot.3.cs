/// <summary>
/// Mutable slot holding a key, a value and an integer index.
/// </summary>
internal sealed class ValueSlot
{
  public object Key;
  public object Value;
  public int Index;
}
