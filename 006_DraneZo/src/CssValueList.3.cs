/*
 * An ordered, growable list of CSS values that also records whether it is comma separated. Values
 * come in through the constructors or AppendValue, and Length, the indexer and enumeration all
 * read the same backing list. Its text comes from CssSerializer, and setting the text calls
 * ParseErrors.dspe instead of parsing anything. Two lists are equal only if their value type
 * matches and their elements match in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Config((ElementFlags) 3)]
internal sealed class CssValueList : CssValue, IEnumerable<CssValue>, IEnumerable, ICssValueList
{
  private readonly List<CssValue> values;
  private bool commaSeparated;

  public CssValueList()
    : base((byte) 2)
  {
    this.values = new List<CssValue>();
  }

  public CssValueList(IEnumerable<CssValue> valueList)
    : base((byte) 2)
  {
    // The given sequence is copied into a new List, so later changes to the source do not reach
    // this list.
    this.values = new List<CssValue>(valueList);
  }

  internal CssValueList(bool commaSeparated)
    : this()
  {
    // The flag is set after the parameterless constructor has created the empty list.
    this.SetCommaSeparated(commaSeparated);
  }

  internal CssValueList(bool commaSeparated, IEnumerable<CssValue> valueList)
    : this(valueList)
  {
    this.SetCommaSeparated(commaSeparated);
  }

  internal void AppendValue(CssValue value) => this.values.Add(value);

  public override string CSSText
  {
    get => CssSerializer.fqjf((CssValue) this);
    set => ParseErrors.dspe();
  }

  public int Length => this.values.Count;

  /// <summary>
  /// The index follows List rules: positions outside 0 to Length - 1 throw
  /// ArgumentOutOfRangeException.
  /// </summary>
  public CssValue this[int position] => this.values[position];

  internal bool IsCommaSeparated() => this.commaSeparated;

  private void SetCommaSeparated(bool commaSeparated) => this.commaSeparated = commaSeparated;

  public IEnumerator<CssValue> GetEnumerator()
  {
    return (IEnumerator<CssValue>) this.values.GetEnumerator();
  }

  IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.GetEnumerator();

  protected override bool Equals2(CssValue value)
  {
    if (!(value is CssValueList other))
      return false;
    if (ReferenceEquals(this, other))
      return true;
    // Lists with different value types or lengths fail here before any element is compared. For
    // example, lists of length 2 and 3 return false at once.
    if (!this.CSSValueType.Equals(other.CSSValueType) || other.Length != this.Length)
      return false;
    for (int position = 0; position < this.Length; ++position)
    {
      // Elements are compared pairwise by position, so the same values in a different order are
      // not equal.
      if (!this[position].Equals((object) other[position]))
        return false;
    }
    return true;
  }

  public override Type GetInterfaceType() => typeof (ICssValueList);
}
