/// <summary>
/// Holds a private byte, int and KeyProvider field and declares no methods.
/// </summary>
internal sealed class StyleState2
{
  private byte _byteSize;

  private int _charSize;

  private KeyProvider _keyProvider;

}
