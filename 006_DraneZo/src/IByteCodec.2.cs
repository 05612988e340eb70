/// <summary>
/// Two-way byte codec contract: Encode returns bytes, while Decode returns a kud instead of a byte
/// array.
/// </summary>
internal interface IByteCodec {
  kud Decode(byte[] data);
  byte[] Encode(byte[] data);
}
