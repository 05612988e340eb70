/*
 * Formats its arguments into a fixed format string, and serializes as a zero-filled buffer of
 * wuu() bytes whose first byte is 6.
 */
#nullable disable
internal sealed class MessageFormatter2 : MarkerRecord5
{
  public MessageFormatter2()
  {
  }

  public override string FormatText(params string[] args)
  {
    return string.Format(StringTable.GetString2(-231438899), (object[]) args);
  }

  public override byte[] SerializeBytes()
  {
    byte[] bytes = new byte[this.wuu()];
    bytes[0] = 6;
    return bytes;
  }
}
