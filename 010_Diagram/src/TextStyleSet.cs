internal sealed class TextStyleSet : TextNodeBase {

  #region 構築

  public TextStyleSet() : base(2, StringTable.GetString2(-231465092), 16430) {
  }

  #endregion

}
