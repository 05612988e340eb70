/// <summary>
/// A TextNodeBase preset with 2, a string-table label and a fixed integer code.
/// </summary>
internal sealed class SectionFormatRecord : TextNodeBase
{
  public SectionFormatRecord()
    : base(2, StringTable.GetString2(-231420974), 16417)
  {
  }
}
