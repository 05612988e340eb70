/// <summary>
/// A LabeledIntToken preset with 2, a string-table label and a fixed integer code.
/// </summary>
internal sealed class ParagraphRecord : LabeledIntToken
{
  public ParagraphRecord()
    : base(2, StringTable.GetString2(-231448010), 1073741922)
  {
  }
}
