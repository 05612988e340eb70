/// <summary>
/// Stores a uint with its four bytes reversed when converted in, so 0x01020304 becomes 0x04030201.
/// Converting back to uint returns that reversed value, and converting to byte[] emits it most
/// significant byte first.
/// </summary>
internal struct BigEndianUInt32
{
  private uint storedValue;

  public static implicit operator BigEndianUInt32(uint code)
  {
    return new BigEndianUInt32()
    {
      storedValue = (code & 255U) << 24 | (code & 65280U) << 8 | (code & 16711680U) >> 8 | code >> 24
    };
  }

  public static implicit operator uint(BigEndianUInt32 value) => value.storedValue;

  public static implicit operator byte[](BigEndianUInt32 value)
  {
    byte[] bytes = new byte[4];
    long stored = value.storedValue;
    bytes[3] = (byte) stored;
    bytes[2] = (byte) (stored >> 8);
    bytes[1] = (byte) (stored >> 16);
    bytes[0] = (byte) (stored >> 24);
    return bytes;
  }
}
