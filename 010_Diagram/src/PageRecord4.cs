/// <summary>
/// A TextNodeBase with first argument 1, a fixed label and code 16465.
/// </summary>
internal sealed class PageRecord4 : TextNodeBase
{
  public PageRecord4()
    : base(1, StringTable.GetString2(-231448172), 16465)
  {
  }
}
