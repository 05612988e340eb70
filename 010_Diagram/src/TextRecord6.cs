/// <summary>
/// A TextNodeBase with first argument 6, a fixed label and code 16436.
/// </summary>
internal sealed class TextRecord6 : TextNodeBase
{
  public TextRecord6()
    : base(6, StringTable.GetString2(-231465356), 16436)
  {
  }
}
