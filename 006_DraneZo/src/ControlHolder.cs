/// <summary>
/// Mutable holder that pairs an untyped control object with associated data and an integer flag
/// word.
/// </summary>
internal sealed class ControlHolder {
  public object Control;
  public object Data;
  public int Flags;
}
