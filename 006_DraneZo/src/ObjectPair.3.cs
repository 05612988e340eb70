/// <summary>
/// Mutable pair of untyped objects with an integer count.
/// </summary>
internal sealed class ObjectPair {
  public object Left;
  public object Right;
  public int Count;
}
