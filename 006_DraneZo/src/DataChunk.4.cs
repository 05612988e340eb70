/*
 * Mutable holder pairing a 16-bit identifier with a raw byte payload.
 */
#nullable disable
internal sealed class DataChunk
{
  public ushort Id;
  public byte[] Data;
}
