/// <summary>
/// A LabeledRecord with a fixed label and code 16538, built from a buffer or empty.
/// </summary>
internal sealed class BinaryRecord9 : LabeledRecord
{
  public BinaryRecord9(byte[] buffer, int offset)
    : base(buffer, offset, StringTable.GetString2(-231454630), 16538)
  {
  }

  public BinaryRecord9()
    : base(StringTable.GetString2(-231454630), 16538)
  {
  }
}
