/*
 * Pairs a size value with a byte array, checks both on construction, and writes or reads them
 * through BinaryHelper3, size first and then the data, so ReadFrom must read in that order.
 */
using System;
using System.IO;
internal sealed class Payload
{
  private readonly int size;
  private readonly byte[] data;

  public Payload(int size, byte[] data)
  {
    if (!BinaryHelper3.bhly(size))
      throw new ArgumentException(StringTable.xjd(-301652610), StringTable.xjd(-301652635));
    if (data == null)
      throw new ArgumentNullException(StringTable.xjd(-301652654));
    // Because every length is checked here, ReadFrom also rejects an empty or oversized array read
    // from a stream.
    if (!Payload.IsValidLength(data.Length))
      throw new ArgumentException(StringTable.xjd(-301652657), StringTable.xjd(-301647205));
    this.size = size;
    this.data = data;
  }

  /// <summary>
  /// Accepts 1 to 65535 bytes; 0 and 65536 both fail.
  /// </summary>
  private static bool IsValidLength(int length) => length > 0 && length < 65536;

  public int Size() => this.size;

  public byte[] Data() => this.data;

  public void WriteTo(Stream stream)
  {
    BinaryHelper3.bhlv(this.Size(), stream);
    BinaryHelper3.bhlv(this.Data(), stream);
  }

  public static Payload ReadFrom(Stream stream)
  {
    int num = BinaryHelper3.bhlv(stream);
    byte[] buf = BinaryHelper3.bhlv(stream, 1);
    return new Payload(num, buf);
  }
}
