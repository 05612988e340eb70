/*
 * Keeps HTML nodes in a doubly linked list whose links live on the nodes, with this list recording
 * head, tail and count. Every insertion rewires neighbour links and sets the node's owner to this
 * list. Removal clears the owner and links again, so ownership checks let one list refuse nodes
 * that belong to another. Append and prepend also require each node's span to come from the same
 * source object as the existing end node. Bulk removals are built on repeated single Remove calls.
 * Output and enumeration follow the next links from the head.
 */
#pragma warning disable

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class LinkedNodeList : IEnumerable<HtmlNode2>, IEnumerable
{
  private HtmlNode2 first;
  private HtmlNode2 last;
  /// <summary>
  /// count is maintained by hand in every add and remove, while IsEmpty reads only first, so the
  /// two must change together.
  /// </summary>
  private int count;

  internal LinkedNodeList() => this.count = 0;

  internal LinkedNodeList(HtmlNode2 node)
  {
    // Any old links on the node are cleared so it becomes the sole element, with no neighbours.
    if (node == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069096587));
    node.SetNext(null);
    node.SetPrevious(null);
    this.first = this.last = node;
    this.count = 1;
    node.SetOwner(this);
  }

  internal HtmlNode2 this[int index]
  {
    get
    {
      // Indexing is 1-based, and negative indexes count from the end. With 5 nodes, index -1 gives
      // position 5 + (-1) + 1 = 5, the tail, and index -5 gives position 1; index 0 is always
      // rejected.
      if (index == 0)
        throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069096702), (object) index, StringResolver.Resolve(-1069096673));
      if (this.IsEmpty())
        throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069096656), (object) index, StringResolver.Resolve(-1069096755));
      int position = index > 0 ? index : this.count + index + 1;
      if (position < 1 || position > this.count)
        throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069096807), (object) index, string.Format(StringResolver.Resolve(-1069096810), (object) index, (object) this.count));
      HtmlNode2 node = this.first;
      // Lookup walks from the head, so it costs time linear in the position.
      for (int ctr = 1; ctr <= position; ++ctr)
      {
        if (ctr == position)
          return node;
        node = node.GetNext();
      }
      throw new InvalidOperationException(StringResolver.Resolve(-1069096835));
    }
  }

  internal void AddLast(HtmlNode2 node)
  {
    if (node == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069096937));
    if (this.IsEmpty())
    {
      this.first = this.last = node;
      node.SetNext(null);
      node.SetPrevious(null);
    }
    else
    {
      HtmlNode2 tail = this.Last();
      // The spans must share the same source object by reference; nodes from a different source
      // text are rejected even if their text is equal.
      if ((object) tail.GetSpan().Source() != (object) node.GetSpan().Source())
        throw new ArgumentException(StringResolver.Resolve(-1069096916), StringResolver.Resolve(-1069095960));
      tail.SetNext(node);
      node.SetPrevious(tail);
      node.SetNext(null);
      this.last = node;
    }
    node.SetOwner(this);
    ++this.count;
  }

  internal void AddFirst(HtmlNode2 node)
  {
    if (node == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069095963));
    if (this.IsEmpty())
    {
      this.first = this.last = node;
      node.SetNext(null);
      node.SetPrevious(null);
    }
    else
    {
      HtmlNode2 head = this.First();
      if ((object) head.GetSpan().Source() != (object) node.GetSpan().Source())
        throw new ArgumentException(StringResolver.Resolve(-1069096916), StringResolver.Resolve(-1069095950));
      head.SetPrevious(node);
      node.SetNext(head);
      node.SetPrevious(null);
      this.first = node;
      // With one node, the old head was also the tail, so last still points at it after the new
      // node goes in front.
      if (this.count == 1)
        this.last = head;
    }
    node.SetOwner(this);
    ++this.count;
  }

  internal void AddBefore(HtmlNode2 node, HtmlNode2 marker)
  {
    if (node == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069096049));
    if (marker == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069096060));
    // The marker must already be in this list, and the node must not be, so a node cannot be
    // linked into the same list twice.
    if ((object) marker.GetOwner() != (object) this)
      throw new ArgumentException(StringResolver.Resolve(-1069096047), StringResolver.Resolve(-1069096069));
    if ((object) node.GetOwner() == (object) this)
      throw new ArgumentException(StringResolver.Resolve(-1069096080), StringResolver.Resolve(-1069096250));
    if (this.IsEmpty())
      throw new InvalidOperationException(StringResolver.Resolve(-1069096237));
    if ((object) this.first == (object) marker)
    {
      HtmlNode2 head = this.first;
      this.first = node;
      head.SetPrevious(node);
      node.SetNext(head);
      node.SetPrevious(null);
    }
    else
    {
      // Because the marker is not the head, it has a previous node, and the new node is spliced
      // between the two.
      HtmlNode2 previous = marker.GetPrevious();
      previous.SetNext(node);
      marker.SetPrevious(node);
      node.SetPrevious(previous);
      node.SetNext(marker);
    }
    node.SetOwner(this);
    ++this.count;
  }

  internal void Remove(HtmlNode2 node)
  {
    if (node == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069096354));
    if ((object) node.GetOwner() != (object) this)
      throw new ArgumentException(string.Format(StringResolver.Resolve(-1069096341), (object) node.GetSpan().ToString()), StringResolver.Resolve(-1069095432));
    if (this.IsEmpty())
      throw new InvalidOperationException(StringResolver.Resolve(-1069095435));
    // The neighbours are captured before the node's own links are cleared, since the relinking
    // below needs them.
    HtmlNode2 previous = node.GetPrevious();
    HtmlNode2 next = node.GetNext();
    node.SetOwner(null);
    node.SetNext(null);
    node.SetPrevious(null);
    // The node's position, judged from head, tail and neighbour links, picks one of four cases:
    // only node, head, tail or middle. Any other combination means the links disagree with head
    // and tail, and it throws with a message built from which neighbours exist and the count.
    if (this.Count() == 1 && (object) this.first == (object) node && (object) this.last == (object) node && previous == null && next == null)
      this.first = this.last = null;
    else if ((object) this.first == (object) node && next != null && previous == null)
    {
      this.first = next;
      next.SetPrevious(null);
    }
    else if ((object) this.last == (object) node && previous != null && next == null)
    {
      this.last = previous;
      previous.SetNext(null);
    }
    else if ((object) this.first != (object) node && (object) this.last != (object) node && next != null && previous != null)
    {
      previous.SetNext(next);
      next.SetPrevious(previous);
    }
    else
      throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069095560), new object[5]
      {
        (object) (previous != null ? StringResolver.Resolve(-1069095866) : string.Empty),
        (object) (next != null ? StringResolver.Resolve(-1069095866) : string.Empty),
        (object) ((object) this.first != (object) node ? StringResolver.Resolve(-1069095866) : string.Empty),
        (object) ((object) this.last != (object) node ? StringResolver.Resolve(-1069095866) : string.Empty),
        (object) this.Count()
      }));
    --this.count;
  }

  internal int RemoveRange(HtmlNode2 start, HtmlNode2 end, bool includeStart, bool includeEnd)
  {
    if (start == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069095853));
    if (end == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069095832));
    if ((object) start.GetOwner() != (object) this)
      throw new ArgumentException(string.Format(StringResolver.Resolve(-1069095835), (object) start.GetSpan().ToString()), StringResolver.Resolve(-1069095026));
    if ((object) end.GetOwner() != (object) this)
      throw new ArgumentException(string.Format(StringResolver.Resolve(-1069095013), (object) end.GetSpan().ToString()), StringResolver.Resolve(-1069095122));
    if ((object) start == (object) end)
      throw new ArgumentException(StringResolver.Resolve(-1069095109));
    if (this.Count() < 2)
      throw new InvalidOperationException(StringResolver.Resolve(-1069095198));
    int num = 0;
    // The successor is read before start is removed, because Remove clears start's links.
    HtmlNode2 current = start.GetNext();
    if (includeStart)
    {
      this.Remove(start);
      ++num;
    }
    // For A B C D with start A, end D, includeStart false and includeEnd true, the loop removes B,
    // C and D and returns 3.
    while (current != null)
    {
      if ((object) current == (object) end)
      {
        if (includeEnd)
        {
          this.Remove(end);
          ++num;
        }
        break;
      }
      HtmlNode2 next = current.GetNext();
      this.Remove(current);
      ++num;
      current = next;
    }
    return num;
  }

  internal bool IsEmpty() => this.first == null;

  internal int Count() => this.count;

  public HtmlNode2 First()
  {
    if (this.first == null)
      throw new InvalidOperationException(StringResolver.Resolve(-1069095394));
    return this.first;
  }

  public HtmlNode2 Last()
  {
    if (this.first == null)
      throw new InvalidOperationException(StringResolver.Resolve(-1069095394));
    // Falls back to first if last is unset; the add and remove paths keep last set whenever first
    // is.
    return this.last ?? this.first;
  }

  /// <summary>
  /// Keeps the first length nodes and returns how many were dropped. With 5 nodes and length 2, the
  /// second node is found via the 1-based indexer and its successor is removed three times,
  /// returning 3. A length at or beyond the count removes nothing.
  /// </summary>
  public int TruncateAt(int length)
  {
    if (length < 0)
      throw new ArgumentOutOfRangeException(StringResolver.Resolve(-1069095368), (object) length, StringResolver.Resolve(-1069095371));
    if (length >= this.Count())
      return 0;
    int num = 0;
    // A length of zero empties the list from the head, because the indexer cannot take 0.
    if (length == 0)
    {
      while (this.Count() > 0)
      {
        this.Remove(this.First());
        ++num;
      }
      return num;
    }
    HtmlNode2 node = this[length];
    while (this.Count() != length)
    {
      if (node.GetNext() != null)
      {
        this.Remove(node.GetNext());
        ++num;
      }
    }
    return num;
  }

  /// <summary>
  /// Removes nodes from the tail back toward the given node and returns the count. For A B C D with
  /// node B, inclusive false removes D then C and returns 2; inclusive true also removes B and
  /// returns 3.
  /// </summary>
  public int RemoveBefore(HtmlNode2 node, bool inclusive)
  {
    if (node == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069213203));
    if ((object) node.GetOwner() != (object) this)
      throw new ArgumentException(string.Format(StringResolver.Resolve(-1069096341), (object) node.GetSpan().ToString()), StringResolver.Resolve(-1069213190));
    if (this.IsEmpty())
      throw new InvalidOperationException(StringResolver.Resolve(-1069095435));
    int num = 0;
    for (; (object) this.Last() != (object) node; ++num)
      this.Remove(this.Last());
    if (inclusive)
    {
      this.Remove(node);
      return num + 1;
    }
    return num;
  }

  public void WriteTo(TextWriter writer)
  {
    if (writer == null)
      throw new ArgumentNullException(StringResolver.Resolve(-1069213193));
    if (this.IsEmpty())
      return;
    // Each node's ToString is written in list order with no separator.
    for (HtmlNode2 node = this.First(); node != null; node = node.GetNext())
      writer.Write(node.ToString());
  }

  public string ToText()
  {
    // The pooled builder backs the StringWriter, and Release turns the accumulated text into the
    // returned string.
    StringBuilder builder = StringBuilderPool.Acquire();
    using (StringWriter tw = new StringWriter(builder))
    {
      this.WriteTo((TextWriter) tw);
      tw.Flush();
    }
    return StringBuilderPool.Release(builder);
  }

  public IEnumerator<HtmlNode2> GetEnumerator() => new LinkedNodeList.Enumerator(this);

  IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

  /// <summary>
  /// Follows the live next links and takes no snapshot. Current is null before the first MoveNext
  /// and after the end, and the finished flag keeps further calls returning false until Reset.
  /// </summary>
  private sealed class Enumerator : IEnumerator<HtmlNode2>, IDisposable, IEnumerator
  {
    private readonly LinkedNodeList list;
    private HtmlNode2 current;
    private bool finished;

    internal Enumerator(LinkedNodeList list)
    {
      this.list = list;
      this.current = null;
    }

    public bool MoveNext()
    {
      if (this.finished)
        return false;
      if (this.current == null)
      {
        if (this.list.IsEmpty())
        {
          this.finished = true;
          return false;
        }
        // The first successful move lands on the head, and later moves follow next links.
        this.current = this.list.First();
        return true;
      }
      if (this.current.GetNext() != null)
      {
        this.current = this.current.GetNext();
        return true;
      }
      this.finished = true;
      this.current = null;
      return false;
    }

    public void Dispose()
    {
    }

    public void Reset()
    {
      this.current = null;
      this.finished = false;
    }

    public HtmlNode2 Current => this.current;

    object IEnumerator.Current => this.current;
  }
}
