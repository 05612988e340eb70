/// <summary>
/// Mutable holder that pairs two untyped objects with an integer count.
/// </summary>
internal sealed class BindingPair {
public object Left;
public object Right;
public int Count;
}
