/// <summary>
/// Settings object whose first constructed instance registers itself through cmza, guarded by a
/// static flag so later instances skip registration; ReadState loads the base state and then takes
/// tableIndex from state entry 234.
/// </summary>
internal sealed class TableIndexHolder : SettingsBase
{
  private int tableIndex;
  private static bool registered;

  public TableIndexHolder(OptionsSource source)
    : base(source)
  {
    if (TableIndexHolder.registered)
      return;
    this.cmza().__n2a3b9019fd3f0cfad3e7462a((SettingsBase) this, this.cmzl(), this.cmzl(), this.cmyu());
    TableIndexHolder.registered = true;
  }

  static TableIndexHolder()
  {
  }

  public override void ReadState(ReaderState state)
  {
    base.ReadState(state);
    // The base state is read before entry 234, so tableIndex is set only after the inherited
    // fields are loaded.
    this.tableIndex = state.essh((short) 234).__n4f915aba50b69574c32c3817();
  }

  public int TableIndex() => this.tableIndex;

  public override string Caption() => StringTable.amnu(-293279506);

  public override int __nafa10af079585d4bd3e9db11() => 45;
}
