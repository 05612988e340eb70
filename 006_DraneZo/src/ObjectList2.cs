/*
 * Read-only wrapper over a list of IndexTable items; nothing in this class adds to the list, so
 * the count starts at zero.
 */
using System.Collections.Generic;

internal sealed  class ObjectList2: BinaryRecordBase
{
  
  private List<IndexTable> items = new List<IndexTable>();

  
  internal ObjectList2(long pg)
    : base(pg)
  {
  }

  
  public int GetCount()
  {
    return this.items.Count;
  }

  
  public IndexTable this[int i]
  {
    get
    {
      return this.items[i];
    }
  }

  
  public IndexTable[] GetItemsArray()
  {
    // Returns a copy, so changing the array leaves the list untouched.
    return this.items.ToArray();
  }
}
