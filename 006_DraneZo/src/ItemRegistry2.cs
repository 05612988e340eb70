/*
 * Maps PropertyId2 keys to class instances. Get returns null for a missing key instead of
 * throwing, and Set overwrites any existing entry.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class ItemRegistry2<T0> where T0 : class
{
  private Dictionary<PropertyId2, T0> items = new Dictionary<PropertyId2, T0>();

  public bool Exists(PropertyId2 page) => this.items.ContainsKey(page);

  public T0 Get(PropertyId2 page)
  {
    if (this.items.ContainsKey(page))
      return this.items[page];
    return default (T0);
  }

  public void Set(PropertyId2 page, T0 pageInfo)
  {
    this.items[page] = pageInfo;
  }
}
