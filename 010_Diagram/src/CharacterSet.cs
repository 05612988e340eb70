/// <summary>
/// A TextNodeBase built with 1, a table string and 16472, adding nothing else.
/// </summary>
internal sealed class CharacterSet : TextNodeBase {

  #region 構築

  public CharacterSet() : base(1, StringTable.GetString2(-231418387), 16472) {
  }

  #endregion

}
