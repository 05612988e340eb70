/// <summary>
/// Mutable record pairing a key object with a value object and an integer of flags.
/// </summary>
internal sealed class ConnectionState {
  public object Key;
  public object Value;
  public int Flags;
}
