/// <summary>
/// A list of qbd items whose LastItemOrNull returns null instead of throwing when the list is
/// empty.
/// </summary>
internal sealed class ItemList : System.Collections.Generic.List<qbd>
{
  public qbd LastItemOrNull()
  {
    return this.Count > 0 ? this[this.Count - 1] : (qbd) null;
  }
}
