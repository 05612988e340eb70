/*
 * Abstract base for named CSS-style predicate nodes with an optional value, plus two factories
 * that map a case-insensitive name to a concrete subclass. Create(name) builds nodes without a
 * value and Create(name, value) builds nodes with one. Both return null for an unknown name or
 * when the chosen constructor throws DomException. Name() renders the node back as text in
 * parentheses.
 */
using DraneZo;
using System;
using System.Linq;
using System.Text;

internal abstract class
#nullable disable
CssElementBase : PredicateNode
{
  /// <summary>
  /// Name as passed to the constructor, kept in its original case for Name().
  /// </summary>
  private string name;
  /// <summary>
  /// Null when the node was built without a value; Name() then leaves it out.
  /// </summary>
  private CssValue3 value;

  protected CssElementBase(string name) => this.name = name;

  protected CssElementBase(string name, CssValue3 value)
    : this(name)
  {
    this.value = value;
  }

  public static CssElementBase Create(string name)
  {
    try
    {
      // Lower-cased with current-culture rules before comparing; a null name throws
      // NullReferenceException here, which the DomException handler does not catch.
      string lower = name.ToLower();
      if (lower == StringDecoder2.GetString(1580696711))
        return (CssElementBase) new CountMatchRule(name);
      if (lower == StringDecoder2.GetString(1580377315))
        return (CssElementBase) new ItemCountMatcher(name);
      if (lower == StringDecoder2.GetString(1580377229))
        return (CssElementBase) new ExactCountFilter(name);
      if (lower == StringDecoder2.GetString(1580408878))
        return (CssElementBase) new SelectionValidator(name);
    }
    catch (DomException)
    {
    }
    // Reached both for an unrecognized name and when a constructor threw DomException.
    return (CssElementBase) null;
  }

  public static CssElementBase Create(string name, CssValue3 value)
  {
    try
    {
      // Uses the same lower-casing as the one-argument factory, and the first matching key in the
      // chain decides the subclass.
      string lower = name.ToLower();
      if (lower == StringDecoder2.GetString(1580724628))
        return (CssElementBase) new ValueMatcher(name, value);
      if (lower == StringDecoder2.GetString(1580657905))
        return (CssElementBase) new egc(name, value);
      if (lower == StringDecoder2.GetString(1580726010))
        return (CssElementBase) new BrightnessThresholdRule(name, value);
      if (lower == StringDecoder2.GetString(1580725828))
        return (CssElementBase) new ThresholdFilter3(name, value);
      if (lower == StringDecoder2.GetString(1580657894))
        return (CssElementBase) new WidthConstraint(name, value);
      if (lower == StringDecoder2.GetString(1580657738))
        return (CssElementBase) new fxf(name, value);
      if (lower == StringDecoder2.GetString(1580377935))
        return (CssElementBase) new ValueComparisonRule(name, value);
      if (lower == StringDecoder2.GetString(1580377957))
        return (CssElementBase) new ThresholdFilter4(name, value);
      if (lower == StringDecoder2.GetString(1580377970))
        return (CssElementBase) new MinimumLevelRule(name, value);
      if (lower == StringDecoder2.GetString(1580377883))
        return (CssElementBase) new ValueMatchRule(name, value);
      if (lower == StringDecoder2.GetString(1580377895))
        return (CssElementBase) new ScaleFilter2(name, value);
      if (lower == StringDecoder2.GetString(1580378063))
        return (CssElementBase) new ValueThresholdRule(name, value);
      if (lower == StringDecoder2.GetString(1580378071))
        return (CssElementBase) new jly(name, value);
      if (lower == StringDecoder2.GetString(1580377944))
        return (CssElementBase) new AspectRatioRule(name, value);
      if (lower == StringDecoder2.GetString(1580378081))
        return (CssElementBase) new jlx(name, value);
      // This check and three later ones reuse the keys of the value-less factory, sending them to
      // the two-argument constructors of the same four subclasses.
      if (lower == StringDecoder2.GetString(1580696711))
        return (CssElementBase) new CountMatchRule(name, value);
      if (lower == StringDecoder2.GetString(1580377244))
        return (CssElementBase) new SizeFilter(name, value);
      if (lower == StringDecoder2.GetString(1580377260))
        return (CssElementBase) new LengthRule(name, value);
      if (lower == StringDecoder2.GetString(1580377315))
        return (CssElementBase) new ItemCountMatcher(name, value);
      if (lower == StringDecoder2.GetString(1580377229))
        return (CssElementBase) new ExactCountFilter(name, value);
      if (lower == StringDecoder2.GetString(1580377276))
        return (CssElementBase) new ThresholdFilter2(name, value);
      if (lower == StringDecoder2.GetString(1580377995))
        return (CssElementBase) new ThresholdFilter(name, value);
      if (lower == StringDecoder2.GetString(1580378006))
        return (CssElementBase) new OffsetLimitRule(name, value);
      if (lower == StringDecoder2.GetString(1580378045))
        return (CssElementBase) new KeywordMatch(name, value);
      if (lower == StringDecoder2.GetString(1580408878))
        return (CssElementBase) new SelectionValidator(name, value);
      return (CssElementBase) null;
    }
    catch (DomException)
    {
      // A DomException from the selected constructor yields null instead of propagating.
      return (CssElementBase) null;
    }
  }

  /// <summary>
  /// Builds '(' + name + ')', inserting the value's CSSText through a decoded format string when a
  /// value exists; a node named x with no value gives (x).
  /// </summary>
  public override string Name()
  {
    StringBuilder stringBuilder = new StringBuilder();
    stringBuilder.Append('(');
    stringBuilder.Append(this.name);
    if (this.value != (CssValue3) null)
      stringBuilder.AppendFormat(StringDecoder2.GetString(1580378038), (object) this.value.CSSText);
    stringBuilder.Append(')');
    return stringBuilder.ToString();
  }
}
