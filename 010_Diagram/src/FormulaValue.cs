/// <summary>
/// Record of kind 18 wrapping one inner record, read from bytes through a RecordFactory2 or built
/// from five values through a RecordFactory, and serialized behind a fixed prefix.
/// </summary>
internal sealed class FormulaValue : RecordBase
{
  private RecordBase innerRecord;
  private RecordFactory2 factory;

  public FormulaValue(byte[] data, int offset, RecordFactory2 factory)
    : base((short) 18)
  {
    this.factory = factory;
    // The inner record starts 10 bytes past offset.
    this.innerRecord = this.factory.ReadRecord(data, offset + 11 - 1);
  }

  public FormulaValue(int first, int second, int third, int fourth, int fifth, RecordFactory factory)
    : base((short) 18)
  {
    this.factory = factory;
    this.innerRecord = factory.CreateTypedRecord(first, second, third, fourth, fifth);
  }

  public override string FormatText(params string[] args)
  {
    return string.Format(StringTable.GetString2(-231276815), (object) StringTable.GetString2(-231436035), (object) this.innerRecord.FormatText());
  }

  public override byte[] SerializeBytes()
  {
    // Bytes 0-2 hold 118, 4, 0; bytes 3-6 hold -1 and 7-10 hold 0 in BitConverter's machine byte
    // order; the inner record minus its first byte is copied from index 10. GetLength() must be at
    // least 9 plus the inner length, or the copy throws.
    byte[] dst = new byte[this.GetLength()];
    dst[0] = (byte) 118;
    dst[1] = (byte) 4;
    dst[2] = (byte) 0;
    System.Array.Copy((System.Array) System.BitConverter.GetBytes(-1), 0, (System.Array) dst, 3, 4);
    System.Array.Copy((System.Array) System.BitConverter.GetBytes(0), 0, (System.Array) dst, 7, 4);
    byte[] sourceArray = this.innerRecord.SerializeBytes();
    System.Array.Copy((System.Array) sourceArray, 1, (System.Array) dst, 10, sourceArray.Length - 1);
    return dst;
  }
}
