/// <summary>
/// Fixed token record built from code 6, a table string and 1073741982.
/// </summary>
internal sealed class StyleSheetRecord2 : LabeledIntToken
{
  public StyleSheetRecord2()
    : base(6, StringTable.GetString2(-231447399), 1073741982)
  {
  }
}
