/// <summary>
/// A TextNodeBase built with 1, a table string and 16422.
/// </summary>
internal sealed class LineStyleSet : TextNodeBase {

  #region 構築

  public LineStyleSet() : base(1, StringTable.GetString2(-231448333), 16422) {
  }

  #endregion

}
