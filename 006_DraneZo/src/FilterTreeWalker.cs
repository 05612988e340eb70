/*
 * Walks and edits a tree of node collections in which each node holds either a list of child nodes
 * or a flat list of alternating keys and values. Walk descends through child lists and hands each
 * key and its value to an IFilterVisitor. It picks the visitor overload by whether the value is a
 * flow node or a list. Insert descends to a leaf, places the new key and value in sorted position
 * and widens the bounds pair of the child it passed through when the key lies outside it. Keys
 * compare as ints or strings, and the root is fixed at construction.
 */
using System;

sealed class FilterTreeWalker
{
  private INamedNodeCollection root;

  public FilterTreeWalker(INamedNodeCollection a) => this.root = a;

  public void Walk(
    FilterTreeWalker.IFilterVisitor a,
    CopyContext.gsb b)
  {
    this.Walk(this.root, a, b);
  }

  /// <summary>
  /// Uses only the first entry present, checked in this order: the child list, the first pair list,
  /// then the second pair list. A node with none of them is skipped, and so are children that are
  /// not node collections.
  /// </summary>
  private void Walk(INamedNodeCollection a, FilterTreeWalker.IFilterVisitor b, CopyContext.gsb c)
  {
    if (a.Contains(StringTable5.Lookup(-845035597)) && a[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2() != null)
    {
      foreach (PdfObject kid in a[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2())
      {
        if (kid.__n60ce7a6f460d0f6727ed136b() != null)
          this.Walk(kid.__n60ce7a6f460d0f6727ed136b(), b, c);
      }
    }
    else if (a.Contains(StringTable5.Lookup(-844161039)) && a[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2() != null)
    {
      this.Walk(a[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2(), b, c);
    }
    else if (a.Contains(StringTable5.Lookup(-845039371)) && a[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2() != null)
    {
      this.Walk(a[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2(), b, c);
    }
  }

  /// <summary>
  /// Reads entries two at a time, as a key and then its value. With an odd count the trailing key
  /// has no value and is skipped. Values that are neither a flow node nor a list are ignored.
  /// </summary>
  private void Walk(IItemList3 a, FilterTreeWalker.IFilterVisitor b, CopyContext.gsb c)
  {
    int index = 0;
    while (index < a.Count())
    {
      PdfObject key = a[index];
      PdfObject value = (PdfObject) null;
      ++index;
      if (index < a.Count())
        value = a[index];
      ++index;
      if (value != null)
      {
        if (value.__nbad25f458777881a9093bb20() != null)
          b.Visit(key, value.__nbad25f458777881a9093bb20(), c);
        else if (value.__n11a3872c28fcfe6b207b95d2() != null)
          b.Visit(key, value.__n11a3872c28fcfe6b207b95d2(), c);
      }
    }
  }

  public void Insert(object a, IFlowNode b)
  {
    this.Insert(this.root, a, b);
  }

  /// <summary>
  /// Two ints are ordered numerically, and two strings are ordered with string.Compare. Any other
  /// pairing counts as equal, including null or an int against a string.
  /// </summary>
  private int Compare(object a, object b)
  {
    if (a is int && b is int)
    {
      if ((int) a == (int) b)
        return 0;
      return (int) a < (int) b ? -1 : 1;
    }
    if (!(a is string a1) || !(b is string b1))
      return 0;
    return string.Compare(a1, b1);
  }

  /// <summary>
  /// Checks entries in the same order as Walk. A child list is searched for the child that will
  /// receive the key, while a pair list takes the key directly.
  /// </summary>
  private void Insert(INamedNodeCollection a, object b, IFlowNode c)
  {
    if (a.Contains(StringTable5.Lookup(-845035597)) && a[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2() != null)
      this.InsertIntoKids(a[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2(), b, c);
    else if (a.Contains(StringTable5.Lookup(-844161039)) && a[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2() != null)
    {
      this.Insert(a[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2(), b, c);
    }
    else
    {
      if (!a.Contains(StringTable5.Lookup(-845039371)) || a[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2() == null)
        return;
      this.Insert(a[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2(), b, c);
    }
  }

  /// <summary>
  /// Tries three key forms in order, and the last form is turned into text with ToString. Returns
  /// null when none applies, and Compare then treats null as equal to anything.
  /// </summary>
  private object GetKey(PdfObject a)
  {
    if (a.__n7cd3014c58b48086f2484ecf() != null)
      return a.__n7cd3014c58b48086f2484ecf().__n707023625ae1641da180be23();
    if (a.__n2bc0fb4f47299868cbbc5282() != null)
      return (object) a.__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
    return a.__n487f7410cdcd3a7db89440b4() != null ? (object) a.__n487f7410cdcd3a7db89440b4().ToString() : (object) null;
  }

  /// <summary>
  /// An int gives a number key and a string gives a string key tied to the root. Any other type
  /// gives null.
  /// </summary>
  private PdfObject CreateKey(object a)
  {
    if (a is int)
      return (PdfObject) new PdfNumber((double) (int) a);
    return a is string ? (PdfObject) new PdfString((INodeContainer) this.root, (string) a) : (PdfObject) null;
  }

  /// <summary>
  /// Scans the keys at even positions and stops at the first key greater than the new one, so the
  /// new pair goes just before it. With keys 1, 5 and 9 and a new key 6, the scan stops at index 4,
  /// so the key lands at 4 and the value at 5. An equal key is placed after the existing equal
  /// keys.
  /// </summary>
  private void Insert(IItemList3 a, object b, IFlowNode c)
  {
    int index;
    for (index = 0; index < a.Count(); index += 2)
    {
      if (this.Compare(b, this.GetKey(a[index])) < 0)
        break;
    }
    PdfObject key = this.CreateKey(b);
    // No larger key was found, so the pair is appended at the end. This also covers an empty list.
    if (index >= a.Count())
    {
      a.Append(key);
      a.Append((PdfObject) c);
    }
    else
    {
      // The value goes directly after its key, which keeps the key-then-value layout.
      a.Insert(key, index);
      ++index;
      a.Insert((PdfObject) c, index);
    }
  }

  /// <summary>
  /// The first child that has a bounds list always receives the key. Children without a bounds list
  /// are skipped, and if no child has one, nothing is inserted.
  /// </summary>
  private void InsertIntoKids(IItemList3 a, object b, IFlowNode c)
  {
    for (int index = 0; index < a.Count(); ++index)
    {
      INamedNodeCollection kid = a[index].__n60ce7a6f460d0f6727ed136b();
      if (kid != null && kid.Contains(StringTable5.Lookup(-844171846)) && kid[StringTable5.Lookup(-844171846)].__n11a3872c28fcfe6b207b95d2() != null)
      {
        IItemList3 limits = kid[StringTable5.Lookup(-844171846)].__n11a3872c28fcfe6b207b95d2();
        // The bounds must hold exactly two keys before limits[0] and limits[1] are read below.
        this.EnsureLimits(kid, limits);
        int lower = this.Compare(b, this.GetKey(limits[0]));
        int upper = this.Compare(b, this.GetKey(limits[1]));
        // A key within the bounds leaves them unchanged. A key below the lower bound becomes the
        // new lower bound, and any other key lies above the upper bound and becomes the new upper
        // bound.
        if (lower >= 0 && upper <= 0)
        {
          this.Insert(kid, b, c);
          return;
        }
        if (lower < 0)
        {
          this.Insert(kid, b, c);
          limits[0] = this.CreateKey(b);
          return;
        }
        this.Insert(kid, b, c);
        limits[1] = this.CreateKey(b);
        return;
      }
    }
  }

  /// <summary>
  /// A two-item bounds list is left as it is. Otherwise a lone item is dropped and the node's first
  /// and last keys are appended. The first key is used twice when no last key is found, and a
  /// number key 0 fills both places when the node has no keys at all.
  /// </summary>
  private void EnsureLimits(INamedNodeCollection a, IItemList3 b)
  {
    if (b.Count() == 2)
      return;
    if (b.Count() == 1)
      b.RemoveAt(0);
    PdfObject first = this.FindBoundKey(a, false);
    if (first == null)
    {
      PdfObject key = this.CreateKey((object) 0);
      b.AppendRange(new PdfObject[] { key, key });
    }
    else
    {
      PdfObject last = this.FindBoundKey(a, true);
      if (last == null)
      {
        b.AppendRange(new PdfObject[] { first, first });
        return;
      }
      b.Append(first);
      b.Append(last);
    }
  }

  /// <summary>
  /// Finds the smallest key when b is false and the largest when b is true. In a pair list that is
  /// the key at index 0 or at Count - 2 (index 4 for six entries). In a child list the search
  /// recurses into the first or last child. Empty lists, and an end child that is not a node
  /// collection, give null.
  /// </summary>
  private PdfObject FindBoundKey(INamedNodeCollection a, bool b)
  {
    if (a.Contains(StringTable5.Lookup(-844161039)) && a[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2() != null)
    {
      IItemList3 names = a[StringTable5.Lookup(-844161039)].__n11a3872c28fcfe6b207b95d2();
      int index = 0;
      if (names.Count() == 0)
        return (PdfObject) null;
      if (b)
        index = names.Count() - 2;
      return names[index];
    }
    if (a.Contains(StringTable5.Lookup(-845039371)) && a[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2() != null)
    {
      IItemList3 names2 = a[StringTable5.Lookup(-845039371)].__n11a3872c28fcfe6b207b95d2();
      int index2 = 0;
      if (names2.Count() == 0)
        return (PdfObject) null;
      if (b)
        index2 = names2.Count() - 2;
      return names2[index2];
    }
    if (!a.Contains(StringTable5.Lookup(-845035597)) || a[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2() == null)
      return (PdfObject) null;
    IItemList3 kids = a[StringTable5.Lookup(-845035597)].__n11a3872c28fcfe6b207b95d2();
    int index1 = 0;
    if (kids.Count() == 0)
      return (PdfObject) null;
    if (b)
      index1 = kids.Count() - 1;
    INamedNodeCollection kid = kids[index1].__n60ce7a6f460d0f6727ed136b();
    return kid == null ? (PdfObject) null : this.FindBoundKey(kid, b);
  }

  /// <summary>
  /// Receives each key with its value, through the first overload when the value is a flow node and
  /// through the second when it is a list.
  /// </summary>
  public interface IFilterVisitor
  {
    void Visit(PdfObject p0, IFlowNode p1, CopyContext.gsb p2);

    void Visit(PdfObject p0, IItemList3 p1, CopyContext.gsb p2);
  }
}
