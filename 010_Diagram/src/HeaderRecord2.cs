/// <summary>
/// Formats args through a fixed table pattern; SerializeBytes returns wuu() zero bytes, then sets
/// the first to 5.
/// </summary>
internal sealed class HeaderRecord2 : MarkerRecord5 {
    public HeaderRecord2() {
    }
    public override string FormatText(params string[] args) {
      return string.Format(StringTable.GetString2(-231385358), args);
    }
    public override byte[] SerializeBytes() {
      byte[] bytes = new byte[this.wuu()];
      bytes[0] = 5;
      return bytes;
    }
}
