/// <summary>
/// A text node whose base constructor gets fixed arguments, including a string from the table.
/// </summary>
internal sealed class CommonHeader : TextNodeBase {

  public CommonHeader() : base(0, StringTable.GetString2(-231448386), 16560) {
  }
}
