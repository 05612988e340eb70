/// <summary>
/// Mutable holder of two public string fields, First and Second.
/// </summary>
internal sealed class StringPair
{
  public string First;
  public string Second;
}
