/// <summary>
/// A LabeledIntToken built with 1, a table string and 1073741889.
/// </summary>
internal sealed class FillStyleSet : LabeledIntToken {

  public FillStyleSet() : base(1, StringTable.GetString2(-231447534), 1073741889) {
  }
}
