/// <summary>
/// Mutable box holding a single object.
/// </summary>
internal sealed class StateHolder {
  public object State;
}
