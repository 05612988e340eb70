/*
 * Keeps an ordered list of Identifier4 entries behind the IList interface and turns away null
 * wherever an item is passed in, including lookups. Parse builds such a list from CSS component
 * values by splitting at comma tokens, and ToString joins the entries back with one resolved
 * separator. Equality compares counts and then item membership through CollectionHelpers, not
 * references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class SelectorList : IList<Identifier4>, IEquatable<SelectorList>
{

  private readonly List<Identifier4> items;

  public SelectorList()
  {
    this.items = new List<Identifier4>();
  }

  public IEnumerator<Identifier4> GetEnumerator()
  {
    return this.items.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return GetEnumerator();
  }

  public void Add(Identifier4 item)
  {
    if (item == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069046671));
    }

    
    this.items.Add(item);
  }

  public void Clear()
  {
    this.items.Clear();
  }

  /// <summary>
  /// Lookups throw on null just as the mutators do, instead of reporting the item as absent.
  /// </summary>
  public bool Contains(Identifier4 item)
  {
    if (item == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069046770));
    }

    
    return this.items.Contains(item);
  }

  public void CopyTo(Identifier4[] array, int arrayIndex)
  {
    this.items.CopyTo(array, arrayIndex);
  }

  public bool Remove(Identifier4 item)
  {
    if (item == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069046757));
    }

    
    return this.items.Remove(item);
  }

  public int Count
  {
    get
    {
      return this.items.Count;
    }
  }

  public bool IsReadOnly
  {
    get
    {
      return false;
    }
  }

  public int IndexOf(Identifier4 item)
  {
    if (item == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069046768));
    }

    
    return this.items.IndexOf(item);
  }

  public void Insert(int index, Identifier4 item)
  {
    if (item == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069046739));
    }

    
    this.items.Insert(index, item);
  }

  public void RemoveAt(int index)
  {
    this.items.RemoveAt(index);
  }

  public Identifier4 this[int index]
  {
    get
    {
      return this.items[index];
    }
    set
    {
      if (value == null) {
        throw new ArgumentNullException(StringResolver.GetString(-1069046726));
      }

      
      this.items[index] = value;
    }
  }

  public override string ToString()
  {
    StringBuilder sb = StringBuilderPool.Acquire();
    // Every entry except the last is followed by the resolved separator, so three entries print as
    // entry, separator, entry, separator, entry.
    for (int i = 0; i < this.items.Count - 1; i++) {
      Identifier4 mapping = this.items[i];
      sb.Append(mapping.ToString());
      sb.Append(StringResolver.GetString(-1069084250));
    }

    // Reads the last item only when there is one, so an empty list returns an empty string.
    if (this.items.Count > 0) {
      sb.Append(this.items[this.items.Count - 1].ToString());
    }
    return StringBuilderPool.Release(sb);
  }


  public override bool Equals(object obj)
  {
    return SelectorList.AreEqual(this, obj as SelectorList);
  }



  public bool Equals(SelectorList other)
  {
    return SelectorList.AreEqual(this, other);
  }

  public static bool AreEqual(SelectorList left, SelectorList right)
  {
    // Reference equality and null are settled first, then a count mismatch returns false before
    // CollectionHelpers.ContainsSameItems compares the contents.
    if (object.ReferenceEquals(left, right)) {
      return true;
    }

    if (left == null || right == null) {
      return false;
    }
      
    if (left.Count != right.Count) {
      return false;
    }

    return CollectionHelpers.ContainsSameItems<Identifier4>(left, right);
  }

  public static SelectorList Parse(List<ComponentValue> tokens)
  {
    // Null or empty tokens give null rather than an empty list.
    if (CollectionHelpers.IsEmpty<ComponentValue>(tokens))
    {
      return null;
    }

    SelectorList result = new SelectorList();
    StringBuilder sb = StringBuilderPool.Acquire();
    for (int i = 0; i < tokens.Count; i++) {
      ComponentValue token = tokens[i];
      if (token.GetKind() == ComponentValueKind.Token && token.GetToken().GetTokenKind() == CssTokenKind.WhitespaceToken)
      {
        // Each whitespace token adds one space. Trim later removes the spaces at the ends of an
        // entry, while those between tokens stay.
        sb.Append(' ');
      } else if (token.GetKind() == ComponentValueKind.Token && token.GetToken().GetTokenKind() == CssTokenKind.CommaToken) {
        // A comma closes the current entry without checking that anything was buffered, so a
        // leading comma, or two commas in a row, adds an entry with empty text.
        var mapping = new Identifier4(sb.ToString().Trim());
        result.Add(mapping);
        StringBuilderHelper.Clear(sb);
      } else {
        sb.Append(token.ToString());
      }
    }

    // Append last one. Still buffered inside sb.
    if (!StringBuilderHelper.IsEmpty(sb))
    {
      // Text after the last comma becomes the final entry. The emptiness check runs before Trim,
      // so a tail of only whitespace still adds an empty entry, while a trailing comma adds none.
      // Either branch returns sb to the pool exactly once.
      Identifier4 mapping = new Identifier4(StringBuilderPool.Release(sb).Trim());
      result.Add(mapping);
    } else {
      StringBuilderPool.Release(sb);
    }

    return result;
  }

}
