/*
 * Lets an element's children be walked with foreach or checked for emptiness, as a sequence of
 * ElementBase values that ends at the first null. ExpressionContext only holds the element, and
 * each NodeEnumerator picks its source from GetChildSource, falling back to the element itself. An
 * enumerator source is simply forwarded. An element source is driven by Transform, which receives
 * the enumerator by reference and calls one of the Next helpers below. Those helpers share the
 * state and index fields to remember which part they emitted last and how far into a list they
 * are, and they return null to stop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#nullable disable
internal struct ExpressionContext : IEnumerable<ElementBase>, IEnumerable
{
  private readonly ElementBase element;

  internal ExpressionContext(ElementBase context) => this.element = context;

  /// <summary>
  /// Asks a fresh enumerator for one item and disposes it at once; no children, a null element, or
  /// a source that is neither an element nor an element enumerator all report empty.
  /// </summary>
  public bool IsEmpty()
  {
    bool flag;
    using (ExpressionContext.NodeEnumerator enumerator = this.CreateEnumerator())
      flag = !enumerator.MoveNext();
    return flag;
  }

  public ExpressionContext.NodeEnumerator CreateEnumerator() => new ExpressionContext.NodeEnumerator(this);

  /// <summary>
  /// The interface forms box a copy of the struct enumerator, so position changes made through the
  /// interface stay in that boxed copy.
  /// </summary>
  IEnumerator<ElementBase> IEnumerable<ElementBase>.GetEnumerator() => (IEnumerator<ElementBase>) new ExpressionContext.NodeEnumerator(this);

  IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.CreateEnumerator();

  /// <summary>
  /// state numbers the part of the child sequence being produced and index is the position inside a
  /// list part; each helper resets index to zero when it leaves a list, so a later list part starts
  /// from its first item.
  /// </summary>
  internal struct NodeEnumerator : IEnumerator<ElementBase>, IEnumerator, IDisposable
  {
    private readonly object source;
    private int state;
    private int index;
    private ElementBase current;

    public NodeEnumerator(ExpressionContext context)
    {
      // A null element gives a null source, which makes MoveNext return false at once; a non-null
      // GetChildSource result takes precedence over the element.
      this.source = context.element == null ? (object) null : context.element.GetChildSource() ?? (object) context.element;
      this.state = 0;
      this.index = 0;
      this.current = (ElementBase) null;
    }

    public void Dispose()
    {
      if (!(this.source is IEnumerator<ElementBase>))
        return;
      ((IEnumerator<ElementBase>) this.source).Dispose();
    }

    public bool MoveNext()
    {
      if (this.source is ElementBase)
      {
        ElementBase node = (ElementBase) this.source;
        // Passing this by ref lets the helper that Transform calls advance state and index in this
        // very struct rather than in a copy; a null result ends the sequence, so helpers skip an
        // absent optional part instead of returning null for it.
        this.current = node.Transform(ref this);
        return this.current != null;
      }
      if (this.source is IEnumerator<ElementBase>)
      {
        IEnumerator<ElementBase> enumerator = (IEnumerator<ElementBase>) this.source;
        if (enumerator.MoveNext())
        {
          this.current = enumerator.Current;
          return true;
        }
        this.current = (ElementBase) null;
      }
      return false;
    }

    public ElementBase Current => this.current;

    object IEnumerator.Current => (object) this.Current;

    void IEnumerator.Reset()
    {
      // An element source is rewound by zeroing its position fields, since Transform rebuilds
      // every item from them; an enumerator source is rewound by its own Reset.
      if (this.source is ElementBase)
      {
        this.state = 0;
        this.index = 0;
      }
      else if (this.source is IEnumerator<ElementBase>)
        ((IEnumerator<ElementBase>) this.source).Reset();
      this.current = (ElementBase) null;
    }

    /// <summary>
    /// Yields first, then second unless it is the same object as first, so a shared host is emitted
    /// once; a null first ends the sequence before second is reached.
    /// </summary>
    internal ElementBase NextBoth(ListBackedPropertyHost first, ListBackedPropertyHost second)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return (ElementBase) first;
        case 1:
          ++this.state;
          if ((object) second != (object) first)
            return (ElementBase) second;
          break;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first then second, but when both are the same object only second is emitted, once.
    /// </summary>
    internal ElementBase NextFirstOrSecond(ListBackedPropertyHost first, IdentifierExpression2 second)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if ((object) first != (object) second)
            return (ElementBase) first;
          goto case 1;
        case 1:
          ++this.state;
          return (ElementBase) second;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first then second, or only second when skipFirst is true.
    /// </summary>
    internal ElementBase NextConditional(ListBackedPropertyHost first, ElementBase second, bool skipFirst)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (!skipFirst)
            return (ElementBase) first;
          goto case 1;
        case 1:
          ++this.state;
          return second;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Alternates templates[index] and hosts[index], advancing index after each host, until a
    /// template reports IsEnabled; that template is the last item because state jumps to 2. For
    /// example, with templates[0] not enabled and templates[1] enabled the items are templates[0],
    /// hosts[0], templates[1], then null. Both arrays must be long enough for an enabled template
    /// to be reached, as index is not compared with their counts.
    /// </summary>
    internal ElementBase NextFromTokens(ReadOnlyArray<TemplateNode> templates, ReadOnlyArray<ListBackedPropertyHost> hosts)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          TemplateNode obj = templates[this.index];
          if (obj.IsEnabled())
          {
            this.state = this.state + 1;
            this.index = 0;
          }
          return (ElementBase) obj;
        case 1:
          --this.state;
          return (ElementBase) hosts[this.index++];
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// Yields first once; a null first gives an empty sequence.
    /// </summary>
    internal ElementBase NextSingle(ElementBase first)
    {
      if (this.state != 0)
        return (ElementBase) null;
      ++this.state;
      return first;
    }

    /// <summary>
    /// Yields every item in order; a null array counts as empty, and a null entry ends the sequence
    /// there because MoveNext treats null as the end.
    /// </summary>
    internal ElementBase NextFromList<T>(ReadOnlyArray<T> items) where T : ElementBase
    {
      if ((object) items == null)
        items = new ReadOnlyArray<T>();
      if (this.state == 0)
      {
        if (this.index >= items.Count)
        {
          this.index = 0;
          ++this.state;
        }
        else
          return (ElementBase) items[this.index++];
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Same behaviour as NextSingle: one item, or none when first is null.
    /// </summary>
    internal ElementBase NextOptional(ElementBase first)
    {
      if (this.state != 0)
        return (ElementBase) null;
      ++this.state;
      return first;
    }

    /// <summary>
    /// Like NextFromList but skips null entries, looping within one call until it finds a non-null
    /// item or runs out.
    /// </summary>
    internal ElementBase NextOptionalFromList<T>(ReadOnlyArray<T> items) where T : ElementBase
    {
      if (this.state == 0)
      {
        while (this.index < items.Count)
        {
          ElementBase item = (ElementBase) items[this.index++];
          if (item != null)
            return item;
        }
        this.index = 0;
        ++this.state;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first then second; a null first ends the sequence without reaching second.
    /// </summary>
    internal ElementBase NextPair(ElementBase first, ElementBase second)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          ++this.state;
          return second;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// Yields all items, then last; an empty list falls straight through to last in the same call,
    /// so that call still returns an item.
    /// </summary>
    internal ElementBase NextListThen<T>(ReadOnlyArray<T> items, ElementBase last) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 1;
          }
          else
            return (ElementBase) items[this.index++];
        case 1:
          ++this.state;
          return last;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// Yields first, then each item; once the list is done state moves past 1 and every later call
    /// returns null.
    /// </summary>
    internal ElementBase NextThenList<T>(ElementBase first, ReadOnlyArray<T> items) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            break;
          }
          else
            return (ElementBase) items[this.index++];
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// first is optional: when it is null, second is returned in the same call, so a missing first
    /// never cuts the sequence short.
    /// </summary>
    internal ElementBase NextFirstNonNull(ElementBase first, ElementBase second)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (first != null)
            return first;
          goto case 1;
        case 1:
          ++this.state;
          return second;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// Optional first, followed by the items.
    /// </summary>
    internal ElementBase NextFirstNonNullThenList<T>(ElementBase first, ReadOnlyArray<T> items) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (first != null)
            return first;
          goto case 1;
        case 1:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            break;
          }
          else
            return (ElementBase) items[this.index++];
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first, then second only when it is non-null.
    /// </summary>
    internal ElementBase NextFirstThenOptional(ElementBase first, ElementBase second)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          ++this.state;
          if (second != null)
            return second;
          break;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first, second, third in that order, with any null stopping the sequence early.
    /// </summary>
    internal ElementBase NextOfThree(ElementBase first, ElementBase second, ElementBase third)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          ++this.state;
          return second;
        case 2:
          ++this.state;
          return third;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// All items, then second and third; an empty list goes straight to second.
    /// </summary>
    internal ElementBase NextListThenTwo<T>(ReadOnlyArray<T> items, ElementBase second, ElementBase third) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 1;
          }
          else
            return (ElementBase) items[this.index++];
        case 1:
          ++this.state;
          return second;
        case 2:
          ++this.state;
          return third;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// First list, middle, second list; index is reset between the lists so lastItems is read from
    /// 0. Example: two firstItems and one lastItems give firstItems[0], firstItems[1], middle,
    /// lastItems[0], then null.
    /// </summary>
    internal ElementBase NextListPairList<TFirst, TLast>(ReadOnlyArray<TFirst> firstItems, ElementBase middle, ReadOnlyArray<TLast> lastItems) where TFirst : ElementBase where TLast : ElementBase
    {
      switch (this.state)
      {
        case 0:
          if (this.index >= firstItems.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 1;
          }
          else
            return (ElementBase) firstItems[this.index++];
        case 1:
          ++this.state;
          return middle;
        case 2:
          if (this.index >= lastItems.Count)
          {
            this.index = 0;
            ++this.state;
            break;
          }
          else
            return (ElementBase) lastItems[this.index++];
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Optional first, the items, then last; each skipped or exhausted part falls through to the
    /// next in the same call.
    /// </summary>
    internal ElementBase NextFirstListLast<T>(ElementBase first, ReadOnlyArray<T> items, ElementBase last) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (first != null)
            return first;
          goto case 1;
        case 1:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 2;
          }
          else
            return (ElementBase) items[this.index++];
        case 2:
          ++this.state;
          return last;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// Optional first, then second, then the items.
    /// </summary>
    internal ElementBase NextFirstSecondList<T>(ElementBase first, ElementBase second, ReadOnlyArray<T> items) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (first != null)
            return first;
          goto case 1;
        case 1:
          ++this.state;
          return second;
        case 2:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            break;
          }
          else
            return (ElementBase) items[this.index++];
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first and second, then third only when it is non-null.
    /// </summary>
    internal ElementBase NextOptionalLast(ElementBase first, ElementBase second, ElementBase third)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          ++this.state;
          return second;
        case 2:
          ++this.state;
          if (third != null)
            return third;
          break;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Items, then second, then an optional third.
    /// </summary>
    internal ElementBase NextListOptionalLast<T>(ReadOnlyArray<T> items, ElementBase second, ElementBase third) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 1;
          }
          else
            return (ElementBase) items[this.index++];
        case 1:
          ++this.state;
          return second;
        case 2:
          ++this.state;
          if (third != null)
            return third;
          break;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first, the items, then last only when it is non-null.
    /// </summary>
    internal ElementBase NextOptionalListLast<T>(ElementBase first, ReadOnlyArray<T> items, ElementBase last) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 2;
          }
          else
            return (ElementBase) items[this.index++];
        case 2:
          ++this.state;
          if (last != null)
            return last;
          break;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Yields first, then second and third, each skipped when null.
    /// </summary>
    internal ElementBase NextSecondOptional(ElementBase first, ElementBase second, ElementBase third)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          return first;
        case 1:
          ++this.state;
          if (second != null)
            return second;
          goto case 2;
        case 2:
          ++this.state;
          if (third != null)
            return third;
          break;
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Optional first, secondItems, optional third, then fourthItems. With first null, one
    /// secondItems entry, third present and no fourthItems the calls return secondItems[0], then
    /// third, then null.
    /// </summary>
    internal ElementBase NextFourMixed<TSecond, TFourth>(ElementBase first, ReadOnlyArray<TSecond> secondItems, ElementBase third, ReadOnlyArray<TFourth> fourthItems) where TSecond : ElementBase where TFourth : ElementBase
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (first != null)
            return first;
          goto case 1;
        case 1:
          if (this.index >= secondItems.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 2;
          }
          else
            return (ElementBase) secondItems[this.index++];
        case 2:
          ++this.state;
          if (third != null)
            return third;
          goto case 3;
        case 3:
          if (this.index >= fourthItems.Count)
          {
            this.index = 0;
            ++this.state;
            break;
          }
          else
            return (ElementBase) fourthItems[this.index++];
      }
      return (ElementBase) null;
    }

    /// <summary>
    /// Items, then optional second and third, then fourth, which is returned even when null and so
    /// ends the sequence.
    /// </summary>
    internal ElementBase NextListThenOptionals<T>(ReadOnlyArray<T> items, ElementBase second, ElementBase third, ElementBase fourth) where T : ElementBase
    {
      switch (this.state)
      {
        case 0:
          if (this.index >= items.Count)
          {
            this.index = 0;
            ++this.state;
            goto case 1;
          }
          else
            return (ElementBase) items[this.index++];
        case 1:
          ++this.state;
          if (second != null)
            return second;
          goto case 2;
        case 2:
          ++this.state;
          if (third != null)
            return third;
          goto case 3;
        case 3:
          ++this.state;
          return fourth;
        default:
          return (ElementBase) null;
      }
    }

    /// <summary>
    /// The first three are each skipped when null; fourth is always returned on reaching state 3,
    /// so if all four are null the very first call ends the sequence.
    /// </summary>
    internal ElementBase NextFourOptional(ElementBase first, ElementBase second, ElementBase third, ElementBase fourth)
    {
      switch (this.state)
      {
        case 0:
          ++this.state;
          if (first != null)
            return first;
          goto case 1;
        case 1:
          ++this.state;
          if (second != null)
            return second;
          goto case 2;
        case 2:
          ++this.state;
          if (third != null)
            return third;
          goto case 3;
        case 3:
          ++this.state;
          return fourth;
        default:
          return (ElementBase) null;
      }
    }
  }
}
