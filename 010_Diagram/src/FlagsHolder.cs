/// <summary>
/// Holds one uint that reports itself as RecordKind.Flags; Mask returns the value and Ordinal
/// replaces it.
/// </summary>
internal sealed class FlagsHolder : IUnsignedValue {

  /// <summary>
  /// Starts at zero until Ordinal is called.
  /// </summary>
  private uint value;

  internal FlagsHolder() {
  }

  #region インターフェイスの実装

  RecordKind IUnsignedValue.Context() {
    return RecordKind.Flags;
  }

  #endregion

  [System.Runtime.CompilerServices.SpecialName]
  public uint Mask() {
    return value;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void Ordinal(uint e) {
    value = e;
  }
}
