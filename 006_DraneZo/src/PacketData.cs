/// <summary>
/// Plain record of a ushort flags field and a byte payload.
/// </summary>
internal sealed class PacketData
{
  public ushort Flags;
  public byte[] Payload;
}
