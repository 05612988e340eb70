/*
 * A fixed-length blob whose constructors pass record type code 57 to the base, built from either a
 * BlockSource or raw bytes.
 */
#nullable disable
internal sealed class FixedTypeRecord : FixedLengthBlob
{
  public FixedTypeRecord(BlockSource source)
    : base(RecordTypeCode, source)
  {
  }

  public FixedTypeRecord(byte[] data)
    : base(RecordTypeCode, data)
  {
  }

  public static readonly int RecordTypeCode = 57;
}
