/*
 * A two-level map from an fd key to entries keyed by their lqt. Add creates the inner map on
 * demand and keeps the first entry for each key, and the indexer returns null for a missing fd.
 */
using System.Collections.Generic;

internal sealed class NestedGlyphMap : Dictionary<int, Dictionary<int, KerningEntry>>
{
  public void Add(int fd, KerningEntry newFDIndex)
  {
    if (!ContainsKey(fd))
    {
      base[fd] = new Dictionary<int, KerningEntry>();
    }

    var dic = base[fd];

    if (!dic.ContainsKey(newFDIndex.lqt))
    {
      dic.Add(newFDIndex.lqt, newFDIndex);
    }
  }

  public new Dictionary<int, KerningEntry> this[int key]
  {
    get
    {
      if (!ContainsKey(key))
      {
        return null;
      }

      return base[key];
    }
  }
}
