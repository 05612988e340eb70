/*
 * Holds one or more TermSequence items as a single ISelector, with one sequence required at
 * construction. Callers grow it through the Append and Prepend overloads, which either wrap an
 * attribute selector or ValueList2 in a new TermSequence before adding it, or take a whole
 * sequence or another group's items. GetSpecifier and ToString combine all items in list order,
 * and Convert lifts any supported ISelector into a group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed class SelectorGroup : IEnumerable<TermSequence>, ISelector, IEquatable<ISelector>
{
  /// <summary>
  /// The constructor seeds this list with one sequence, and nothing in this class removes items;
  /// ToString relies on that when it reads index 0.
  /// </summary>
  private readonly NonEmptyList<TermSequence> items;

  public SelectorGroup(TermSequence sequence)
  {
    if (sequence == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069114343));
    }

    
    this.items = new NonEmptyList<TermSequence>(sequence);
  }

  public PackedBytes GetSpecifier()
  {
    // Starts from a default PackedBytes and adds each item's specifier, in list order, with the
    // PackedBytes + operator.
    PackedBytes sum = new PackedBytes();
    for (int i = 0; i < this.items.GetCount(); i++) {
      sum += this.items[i].GetSpecifier();
    }

    return sum;
  }

  public IEnumerator<TermSequence> GetEnumerator()
  {
    return this.items.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator()
  {
    return GetEnumerator();
  }

  public int Count()
  {
    return this.items.GetCount();
  }

  public TermSequence this[int index]
  {
    get
    {
      return this.items[index];
    }
    set
    {
      // Replaces in place; null is rejected so that every slot keeps a real sequence.
      if (value == null) {
        throw new ArgumentNullException(StringResolver.GetString(-1069114346));
      }
        
      this.items[index] = value;
    }
  }

  /// <summary>
  /// Each Append overload hands its item to the list's Prepend, and each Prepend overload hands it
  /// to the list's Append, so where an item lands is decided by NonEmptyList. The attribute
  /// selector and ValueList2 overloads first wrap their argument in a new TermSequence.
  /// </summary>
  public void Append(IAttributeSelector selector)
  {
    if (selector == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069114333));
    }
    
    this.items.Prepend(new TermSequence(new ValueList2(selector)));
  }

  public void Append(ValueList2 values)
  {
    if (values == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069114312));
    }

    
    this.items.Prepend(new TermSequence(values));
  }

  public void Append(TermSequence sequence)
  {
    if (sequence == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069114315));
    }
    
    this.items.Prepend(sequence);
  }

  public void Append(SelectorGroup group)
  {
    if (group == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113406));
    }
    
    this.items.PrependAll(group.items);
  }

  public void Prepend(IAttributeSelector selector)
  {
    if (selector == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113377));
    }
    
    this.items.Append(new TermSequence(new ValueList2(selector)));
  }

  public void Prepend(ValueList2 values)
  {
    if (values == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113388));
    }

    
    this.items.Append(new TermSequence(values));
  }

  public void Prepend(TermSequence sequence)
  {
    if (sequence == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113375));
    }

    
    this.items.Append(sequence);
  }

  public void Prepend(SelectorGroup group)
  {
    if (group == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113346));
    }
    
    this.items.AppendAll(group.items);
  }

  public override string ToString()
  {
    var sb = StringBuilderPool.Acquire();
    // Items are joined with one resolved separator placed only between neighbours, so a
    // single-item group prints just that item's text.
    sb.Append(this.items[0].ToString());
    if (this.items.GetCount() > 1)
    {
      for (int i = 1; i < this.items.GetCount(); i++) {
        sb.Append(StringResolver.GetString(-1069084250));
        sb.Append(this.items[i].ToString());
      }
    }

    return StringBuilderPool.Release(sb);
  }

  public bool Equals(ISelector other)
  {
    return new StyleValueComparer().Equals(this, other);
  }

  public static SelectorGroup FromSimple(IAttributeSelector selector)
  {
    if (selector == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113461));
    }
    
    return new SelectorGroup(new TermSequence(new ValueList2(selector)));
  }

  public static SelectorGroup FromAttribute(ValueList2 values)
  {
    if (values == null) {
      throw new ArgumentNullException(StringResolver.GetString(-1069113472));
    }
    
    return new SelectorGroup(new TermSequence(values));
  }

  /// <summary>
  /// The checks run in the order shown, so a value that matches several types takes the first
  /// matching branch. A SelectorGroup comes back as the same instance, null gives null, and any
  /// other ISelector type raises an ArgumentException that names its full type.
  /// </summary>
  public static SelectorGroup Convert(ISelector value)
  {
    if (value == null) {
      return null;
    }

    SelectorGroup group;
    if ((group = value as SelectorGroup) != null) {
      return group;
    }

    IAttributeSelector selector;
    if ((selector = value as IAttributeSelector) != null) {
      return FromSimple(selector);
    }

    ValueList2 values;
    if ((values = value as ValueList2) != null) {
      return FromAttribute(values);
    }

    TermSequence sequence;
    if ((sequence = value as TermSequence) != null) {
      return new SelectorGroup(sequence);
    }

    throw new ArgumentException(string.Format(StringResolver.GetString(-1069113443), value.GetType().FullName));
  }

}
