/// <summary>
/// A RecordBase built with 3 that holds a size and a settable offset; FormatText fills a table
/// format string with the given arguments.
/// </summary>
internal sealed class FormatStringItem : RecordBase {

  private int size;
  private int offset;

  #region 構築

  public FormatStringItem(int size) : base(3) {
    this.size = size;
  }

  #endregion

  public int Offset() {
    return offset;
  }

  public void Offset(int e) {
    offset = e;
  }

  public override string FormatText(params string[] o)
  {
    return string.Format(StringTable.GetString2(-231421945), o);
  }
}
