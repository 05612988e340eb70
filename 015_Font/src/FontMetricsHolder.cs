/// <summary>
/// Plain holder of a table, a 64-bit offset and a name. The table starts as a new og instance,
/// while the offset is 0 and the name null until set.
/// </summary>
internal sealed class FontMetricsHolder
{
  private og table;
  private long offset;
  private string name;

  public FontMetricsHolder()
  {
    table = new og();
  }

  public og GetTable()
  {
    return this.table;
  }

  public void SetTable(og value)
  {
    this.table = value;
  }

  public long GetOffset()
  {
    return this.offset;
  }

  public void SetOffset(long value)
  {
    this.offset = value;
  }

  public string GetName()
  {
    return this.name;
  }

  public void SetName(string value)
  {
    this.name = value;
  }
}
