/// <summary>
/// A LabeledRecord with a table label and code 16571 that can be built empty or from bytes at an
/// offset.
/// </summary>
internal sealed class ColorSet : LabeledRecord {

  #region 構築

  public ColorSet(byte[] bytes, int start) : base(bytes, start, StringTable.GetString2(-231434116), 16571) {
  }

  public ColorSet() : base(StringTable.GetString2(-231434116), 16571) {
  }

  [System.Runtime.CompilerServices.SpecialName]
  protected override byte GetRecordFlags() {
    return (byte)(0x7B);
  }

  #endregion

}
