/*
 * Reads one fixed-layout record from the shared BinaryReader2 into private fields and exposes its
 * signature bytes as text. Perform reads values in one strict sequence: a header int, a short, two
 * ints, twelve shorts, ten classification bytes, four longs, four signature bytes, eight ints and
 * two longs. Every read consumes from the same reader, so moving or dropping any read shifts every
 * later field. ToString and GetSignatureText only show read data after Perform has run.
 */
using System.Text;

internal sealed class BinaryRecord4 : TimestampedRecord
{
  private int headerValue;
  private short shortField1;
  private int intField1;
  private int intField2;
  private short shortField2;
  private short shortField3;
  private short shortField4;
  private short shortField5;
  private short shortField6;
  private short shortField7;
  private short shortField8;
  private short shortField9;
  private short shortField10;
  private short shortField11;
  private short shortField12;
  private short shortField13;
  private int intField3;
  private int intField4;
  private int intField5;
  private int intField6;
  private int intField7;
  private int intField8;
  private int intField9;
  private int intField10;
  /// <summary>
  /// Perform gives no other size for the byte reads and the long loop, so changing an array length
  /// changes how much of the record is consumed.
  /// </summary>
  private byte[] classification = new byte[10];
  private long[] rangeBits = new long[4];
  private byte[] signature = new byte[4];
  private long[] trailer = new long[2];

  public BinaryRecord4()
  {
  }

  public override string GetRecordName()
  {
    return StringDecoder2.GetString(1580594259);
  }

  public override void Perform()
  {
    this.headerValue = BinaryReader2.ReadInt32();
    this.shortField1 = BinaryReader2.ReadInt16();
    this.intField1 = BinaryReader2.ReadInt32();
    this.intField2 = BinaryReader2.ReadInt32();
    this.shortField2 = BinaryReader2.ReadInt16();
    this.shortField3 = BinaryReader2.ReadInt16();
    this.shortField4 = BinaryReader2.ReadInt16();
    this.shortField5 = BinaryReader2.ReadInt16();
    this.shortField6 = BinaryReader2.ReadInt16();
    this.shortField7 = BinaryReader2.ReadInt16();
    this.shortField8 = BinaryReader2.ReadInt16();
    this.shortField9 = BinaryReader2.ReadInt16();
    this.shortField10 = BinaryReader2.ReadInt16();
    this.shortField11 = BinaryReader2.ReadInt16();
    this.shortField12 = BinaryReader2.ReadInt16();
    this.shortField13 = BinaryReader2.ReadInt16();
    BinaryReader2.ReadBytes(this.classification);
    for (int index = 0; index < this.rangeBits.Length; index++)
      this.rangeBits[index] = BinaryReader2.ReadInt64();
    BinaryReader2.ReadBytes(this.signature);
    this.intField3 = BinaryReader2.ReadInt32();
    this.intField4 = BinaryReader2.ReadInt32();
    this.intField5 = BinaryReader2.ReadInt32();
    this.intField6 = BinaryReader2.ReadInt32();
    this.intField7 = BinaryReader2.ReadInt32();
    this.intField8 = BinaryReader2.ReadInt32();
    this.intField9 = BinaryReader2.ReadInt32();
    this.intField10 = BinaryReader2.ReadInt32();
    this.trailer[0] = BinaryReader2.ReadInt64();
    this.trailer[1] = BinaryReader2.ReadInt64();
  }

  public string GetSignatureText()
  {
    // Encoding.Default is UTF-8 on .NET Core and later but the system ANSI code page on .NET
    // Framework, so the same four bytes can decode differently.
    return Encoding.Default.GetString(this.signature);
  }

  public override string ToString()
  {
    // Appends the header value and the signature text to the base string, each after a separator
    // taken from StringDecoder2.
    return base.ToString() + StringDecoder2.GetString(1580229937) + this.headerValue.ToString() + StringDecoder2.GetString(1580230082) + GetSignatureText();
  }
}
