/// <summary>
/// FormulaRecord whose FormatText ignores args, filling a table pattern with a table string and
/// GetInner()'s text formatted without arguments.
/// </summary>
internal sealed class VersionedBlock : FormulaRecord {
    public VersionedBlock(byte[] dataArray, int hintLength, RecordFactory2 encoding) : base(dataArray, hintLength, encoding) {
    }
    public override string FormatText(params string[] args) {
      return string.Format(StringTable.GetString2(-231419979), StringTable.GetString2(-231466667), this.GetInner().FormatText(new string[0]));
    }
}
