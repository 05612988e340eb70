/// <summary>
/// Formats one fixed template with a fixed label and the binder's legacy cell name for the stored
/// index; any passed strings are ignored.
/// </summary>
internal sealed class IndexedFormatter : RecordBase
{
  private CellFormulaBinder binder;
  private int index;

  public IndexedFormatter(CellFormulaBinder node, int msg)
    : base(5)
  {
    this.binder = node;
    this.index = msg;
  }

  public override string FormatText(params string[] data)
  {
    return string.Format(StringTable.GetString2(-231276815), (object) StringTable.GetString2(-231453859), (object) this.binder.GetLegacyCellName(this.index));
  }
}
