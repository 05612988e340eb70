/*
 * Fixed-length list of TypedValue entries packed as two ints each in a LargeArray. The first int
 * holds the kind above bit 16 and the flags in the low 16 bits, and the second holds the value.
 * The indexer builds a new PackedItem view on every read. Only Count, IsReadOnly, the indexer and
 * CopyRange work; the other list members throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal sealed class PackedList : DisposableBase4, IList<TypedValue>, ICollection<TypedValue>, IEnumerable<TypedValue>, IEnumerable
{
  private readonly int count;
  private readonly LargeArray values;

  public PackedList(int length)
  {
    this.count = length;
    // The doubling is done in int before widening. For example, length 5 allocates 10 slots, and
    // item i owns slots 2i and 2i+1.
    this.values = new LargeArray((long) (length * 2));
  }

  public int Count => this.count;

  public bool IsReadOnly => true;

  public TypedValue this[int index]
  {
    get
    {
      int num = this.values[index * 2];
      int value = this.values[index * 2 + 1];
      // Kind comes from bits 16 to 23 through the byte cast, and flags from the low 16 bits. For
      // example, header 0x00030005 gives kind 3 and flags 5.
      PackedList.PackedItem item = new PackedList.PackedItem((byte) (num >> 16), (short) num, value, this.values, index);
      return (TypedValue) item;
    }
    set
    {
      // Flags are cut to 16 bits so they cannot spill into the kind. A kind above 255 is stored
      // but reads back truncated to a byte.
      this.values[index * 2] = value.GetKind() << 16 | (int) (ushort) value.GetFlags();
      this.values[index * 2 + 1] = value.GetValue();
    }
  }

  IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.GetEnumerator();

  public IEnumerator<TypedValue> GetEnumerator()
  {
    throw new NotSupportedException();
  }

  public void Add(TypedValue item)
  {
    throw new NotSupportedException();
  }

  public void Clear()
  {
    throw new NotSupportedException();
  }

  public bool Contains(TypedValue item)
  {
    throw new NotSupportedException();
  }

  public void CopyTo(TypedValue[] array, int arrayIndex) => throw new NotSupportedException();

  public bool Remove(TypedValue item)
  {
    throw new NotSupportedException();
  }

  public int IndexOf(TypedValue item)
  {
    throw new NotSupportedException();
  }

  public void Insert(int index, TypedValue item)
  {
    throw new NotSupportedException();
  }

  public void RemoveAt(int index) => throw new NotSupportedException();

  public static void CopyRange(
    PackedList src,
    int srcRun,
    PackedList tmpSrc,
    int tmpSrcRun,
    int addrCount)
  {
    // Copies addrCount items from item srcRun of src to item tmpSrcRun of tmpSrc. Every position
    // and count is doubled into int slots.
    LargeArray.CopyTo((IIndexedValues) src.values, (long) (srcRun * 2), (IIndexedValues) tmpSrc.values, (long) (tmpSrcRun * 2), (long) (addrCount * 2));
  }

  protected override void OnDisposing()
  {
    base.OnDisposing();
  }

  private sealed class PackedItem : TypedValue
  {
    private readonly IIndexedValues owner;
    private readonly int index;

    public PackedItem(
      byte kind,
      short flags,
      int value,
      IIndexedValues owner,
      int index)
      : base(kind, flags, value)
    {
      this.owner = owner;
      this.index = index;
    }

    internal override int GetValue() => base.GetValue();

    /// <summary>
    /// Writes the new value into the owning array too, so edits made through a returned item
    /// persist. Kind and flags are not written back.
    /// </summary>
    internal override void SetValue(int value)
    {
      base.SetValue(value);
      this.owner[this.index * 2 + 1] = value;
    }
  }
}
