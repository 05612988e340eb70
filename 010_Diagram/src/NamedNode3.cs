/// <summary>
/// Singly linked node with a name, a string value and a next link. Advance stores the given address
/// as an invariant string and returns the next address, so 41 becomes "41" and the call returns 42.
/// AttachNext ignores null; otherwise it replaces the next link with a leaf that has a fixed name
/// and the given string as its value.
/// </summary>
internal abstract class NamedNode3
{
  private string name;
  private string value;
  private NamedNode3 next;

  protected NamedNode3(string name)
  {
    this.name = name;
    this.value = (string) null;
    this.next = (NamedNode3) null;
  }

  public string GetName() => this.name;

  protected void SetName(string value) => this.name = value;

  public string GetValue() => this.value;

  internal void SetValue(string value) => this.value = value;

  public NamedNode3 GetNext() => this.next;

  internal void SetNext(NamedNode3 value) => this.next = value;

  internal virtual long Advance(long addr)
  {
    this.value = DataConversionHelper.Int64ToInvariantString(addr);
    return addr + 1L;
  }

  internal void AttachNext(string name)
  {
    if (name == null)
      return;
    this.next = (NamedNode3) new NamedNode3.LeafNode(name);
  }

  public override string ToString() => this.name;

  private sealed class LeafNode : NamedNode3
  {
    public LeafNode(string value)
      : base(StringTable.GetString2(-231450609))
    {
      this.SetValue(value);
    }
  }
}
