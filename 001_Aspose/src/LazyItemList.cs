/*
 * Holds an ArrayList created on the first GetOrCreateItems call; GetItems returns null before
 * then.
 */
using System.Collections;
#nullable disable
internal sealed class LazyItemList
{
  private ArrayList items;

  internal ArrayList GetItems() => this.items;

  internal ArrayList GetOrCreateItems()
  {
    if (this.items == null)
      this.items = new ArrayList();
    return this.items;
  }
}
