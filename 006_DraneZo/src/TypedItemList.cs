using System;
using System.Collections.Generic;

/// <summary>
/// A segment list that reports whether any item's runtime type exactly equals a given type.
/// Subclasses of that type do not count as a match.
/// </summary>
sealed class TypedItemList : List<IPiecewiseSegment>
{
  public bool ContainsType(Type a)
  {
    foreach (IPiecewiseSegment segment in (List<IPiecewiseSegment>) this)
    {
      if (segment.GetType() == a)
        return true;
    }
    return false;
  }
}
