/// <summary>
/// Byte-array codec: ToPacket turns data into a Packet, and Process maps bytes to a new byte array.
/// </summary>
internal interface IBinaryCodec
{
    Packet ToPacket(byte[] data);

    byte[] Process(byte[] data);
}
