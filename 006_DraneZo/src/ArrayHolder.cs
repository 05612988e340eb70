/// <summary>
/// Wraps a ColorValue8 array together with a count, which GetCount reports; the one-argument
/// constructor leaves the count at zero. GetTag returns a new holder that shares the same array and
/// has a count of zero. Equality needs the same runtime type, the same array reference and the same
/// count, and the hash uses only the array's reference hash.
/// </summary>
internal sealed class ArrayHolder : ItemSequence4
{
  private int offset;
  private ColorValue8[] items;

  public ArrayHolder(ColorValue8[] values) => this.items = values;

  public ArrayHolder(ColorValue8[] values, int count)
  {
    this.items = values;
    this.offset = count;
  }

  public override ColorValue8[] GetItems() => this.items;

  public override void SetItems(ColorValue8[] values) => this.items = values;

  public override int GetCount() => this.offset;

  public void SetOffset(int value) => this.offset = value;

  public override object GetTag() => (object) new ArrayHolder(this.items);

  public override int GetHashCode()
  {
    int hash = 1;
    hash = 31 * hash + this.items.GetHashCode();
    return hash;
  }

  public override bool Equals(object obj)
  {
    if ((object) this == obj)
      return true;
    if (obj == null || this.GetType() != obj.GetType())
      return false;
    ArrayHolder other = (ArrayHolder) obj;
    return object.Equals((object) this.items, (object) other.items) && this.offset == other.offset;
  }
}
