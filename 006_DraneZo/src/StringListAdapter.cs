#nullable disable
internal sealed class StringListAdapter : StringBufferBase
{
  private AsciiStringTable table;
  private ScriptSession session;

  public StringListAdapter(AsciiStringTable table, ScriptSession session)
  {
    this.table = table;
    this.session = session;
  }

  public override string this[int index]
  {
    get => this.GetString(index);
    // Setting an index writes into the table in place through Insert.
    set => this.Insert(value, index);
  }

  public override int GetCount()
  {
    return this.table.GetLength();
  }

  /// <summary>
  /// The result of the lookup is thrown away, and the table is not changed.
  /// </summary>
  public override void __nadc3ac0963400cab13d7906a(string value)
  {
    PdfUtils.FindNameIndex(this.session, value);
  }

  public override string GetString(int index)
  {
    return this.table.GetValue(index);
  }

  /// <summary>
  /// Despite its name, Trim removes the single entry at the index.
  /// </summary>
  public override void Trim(int index)
  {
    this.table.RemoveAt(index);
  }

  public override void Insert(string value, int index)
  {
    this.table.SetValue(value, index);
  }

  public override byte[] GetBytes()
  {
    return this.table.ToBytes();
  }
}
