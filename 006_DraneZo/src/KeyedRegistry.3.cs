/*
 * Stores items in a dictionary under the string key each item supplies, and supports registering,
 * removing, looking up and listing keys.
 */
using System.Collections.Generic;

internal sealed class KeyedRegistry
{
  private readonly Dictionary<string, KeyedItem> items = new Dictionary<string, KeyedItem>();

  internal KeyedRegistry()
  {
  }

  public void Register(KeyedItem item)
  {
    // Add throws if the key is already registered.
    items.Add(item.__nabc1bf56fa841644442dc659(), item);
  }

  public void Unregister(string key)
  {
    // A key that is not present is ignored.
    items.Remove(key);
  }

  internal bool TryGetItem(string key, out KeyedItem item)
  {
    return items.TryGetValue(key, out item);
  }

  public Dictionary<string, KeyedItem>.KeyCollection GetKeys()
  {
    return items.Keys;
  }
}
