/// <summary>
/// Fixed text node built from code 2, a table string and 16447.
/// </summary>
internal sealed class TextStyleRecord : TextNodeBase
{
  public TextStyleRecord()
    : base(2, StringTable.GetString2(-231448140), 16447)
  {
  }
}
