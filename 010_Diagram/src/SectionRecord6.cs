/// <summary>
/// Plain holder for a section's name, flag byte, entry and item arrays, a count and an index, with
/// no checks tying them together; the count is set apart from the array lengths. The flag tests
/// read bits 1, 2 and 4, so flags 5 make IsFlagOne and IsFlagFour true and IsFlagTwo false.
/// </summary>
internal sealed class SectionRecord6
{
  private string name;
  private byte flags;
  private IndexHolder[] entries;
  private int count;
  private RenderState2[] items;
  private int index;

  public SectionRecord6()
  {
  }

  public IndexHolder[] GetEntries() => this.entries;

  public void SetEntries(IndexHolder[] value) => this.entries = value;

  public RenderState2[] GetItems() => this.items;

  public void SetItems(RenderState2[] value) => this.items = value;

  public string GetName() => this.name;

  public void SetName(string value) => this.name = value;

  public int GetIndex() => this.index;

  public void SetIndex(int value) => this.index = value;

  public int GetCount() => this.count;

  public void SetCount(int value) => this.count = value;

  public byte GetFlags() => this.flags;

  public void SetFlags(byte value) => this.flags = value;

  public bool IsFlagTwo() => ((int) this.GetFlags() & 2) != 0;

  public bool IsFlagOne() => ((int) this.GetFlags() & 1) != 0;

  public bool IsFlagFour() => ((int) this.GetFlags() & 4) != 0;
}
