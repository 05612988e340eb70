/*
 * Handles a two-part position property that is not inherited and starts at 50% 50%. CollectValues
 * gathers every token into a ValueList. Combine turns that list into a horizontal value and a
 * vertical value, in that order. It maps the keywords left, center and right to 0%, 50% and 100%
 * across, and top, center and bottom to the same down. Keywords may be given in either order.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class CssValueCombiner : CodecBase
{
  /// <summary>
  /// These keywords are built once for the type and returned by GetValueMap. The strings come from
  /// StringTable5 lookups.
  /// </summary>
  private static readonly Registry2<CssValue> keywordMap;

  static CssValueCombiner()
  {
    CssValueCombiner.keywordMap = new Registry2<CssValue>();
    CssValueCombiner.keywordMap.Add(StringTable5.Lookup(-844736838), (CssValue) Registry6.Defaults.Left);
    CssValueCombiner.keywordMap.Add(StringTable5.Lookup(-844727839), (CssValue) Registry6.Defaults.Center);
    CssValueCombiner.keywordMap.Add(StringTable5.Lookup(-844726658), (CssValue) Registry6.Defaults.Right);
    CssValueCombiner.keywordMap.Add(StringTable5.Lookup(-844748791), (CssValue) Registry6.Defaults.Top);
    CssValueCombiner.keywordMap.Add(StringTable5.Lookup(-844726677), (CssValue) Registry6.Defaults.Bottom);
  }

  [SpecialName]
  public override string Name()
  {
    return StringTable5.Lookup(-844951634);
  }

  [SpecialName]
  public override ValueKind3 ValueType() => ValueKind3.BackgroundPosition;

  [SpecialName]
  public override bool IsInheritable() => false;

  public override Registry2<CssValue> GetValueMap()
  {
    return CssValueCombiner.keywordMap;
  }

  public override CssValue CollectValues(
    Token4 token,
    ParseContext context)
  {
    ValueList list = new ValueList();
    // This is a do-while loop, so the first token must not be null. Each token in the chain adds
    // one item.
    do
    {
      list.Add(base.CollectValues(token, context));
      token = token.GetNext();
    }
    while (token != null);
    return (CssValue) list;
  }

  public override CssValue Combine(
    Element6 element,
    ParseContext context,
    DataType2 dataType,
    CssStyleDeclaration style,
    CssValue value,
    int index)
  {
    // The value must be a ValueList. A single value gets center as its second part, so "left"
    // becomes [left, center] and then 0% 50%.
    List<CssValue> laxList = new List<CssValue>((IEnumerable<CssValue>) (ValueList) value);
    if (laxList.Count == 1)
      laxList.Add((CssValue) Registry6.Defaults.Center);
    if (!IsKeyword(laxList[0]) || !IsKeyword(laxList[1]))
    {
      // When either part is not a keyword, the order is taken as given. "10px top" gives 10px 0%,
      // but "top 10px" throws, because ToHorizontal rejects top.
      laxList[0] = this.ToHorizontal(laxList[0]);
      laxList[1] = this.ToVertical(laxList[1]);
    }
    else if (laxList[0] == (CssValue) Registry6.Defaults.Top && laxList[1] == (CssValue) Registry6.Defaults.Left || laxList[0] == (CssValue) Registry6.Defaults.Left && laxList[1] == (CssValue) Registry6.Defaults.Top)
    {
      // top with left, in either order, gives 0% 0%.
      laxList[0] = (CssValue) Registry6.Defaults.ZeroPercent;
      laxList[1] = (CssValue) Registry6.Defaults.ZeroPercent;
    }
    else if (laxList[0] == (CssValue) Registry6.Defaults.Top && laxList[1] == (CssValue) Registry6.Defaults.Center || laxList[0] == (CssValue) Registry6.Defaults.Center && laxList[1] == (CssValue) Registry6.Defaults.Top)
    {
      // top with center, in either order, gives 50% 0%.
      laxList[0] = (CssValue) Registry6.Defaults.FiftyPercent;
      laxList[1] = (CssValue) Registry6.Defaults.ZeroPercent;
    }
    else if (laxList[0] == (CssValue) Registry6.Defaults.Top && laxList[1] == (CssValue) Registry6.Defaults.Right || laxList[0] == (CssValue) Registry6.Defaults.Right && laxList[1] == (CssValue) Registry6.Defaults.Top)
    {
      // top with right, in either order, gives 100% 0%.
      laxList[0] = (CssValue) Registry6.Defaults.HundredPercent;
      laxList[1] = (CssValue) Registry6.Defaults.ZeroPercent;
    }
    else if (laxList[0] == (CssValue) Registry6.Defaults.Left || laxList[0] == (CssValue) Registry6.Defaults.Right || laxList[1] == (CssValue) Registry6.Defaults.Top || laxList[1] == (CssValue) Registry6.Defaults.Bottom)
    {
      // The order is already horizontal first, so "center bottom" gives 50% 100%. "top bottom"
      // also lands here, and it throws in ToHorizontal.
      laxList[0] = this.ToHorizontal(laxList[0]);
      laxList[1] = this.ToVertical(laxList[1]);
    }
    else if (laxList[0] == (CssValue) Registry6.Defaults.Top || laxList[0] == (CssValue) Registry6.Defaults.Bottom || laxList[1] == (CssValue) Registry6.Defaults.Left || laxList[1] == (CssValue) Registry6.Defaults.Right)
    {
      // The parts arrive vertical first, so "bottom center" gives 50% 100%. Both results are
      // worked out before either slot is overwritten.
      CssValue laxItem1 = this.ToHorizontal(laxList[1]);
      CssValue laxItem2 = this.ToVertical(laxList[0]);
      laxList[0] = laxItem1;
      laxList[1] = laxItem2;
    }
    else
    {
      // Among keyword pairs, only center with center reaches this branch, giving 50% 50%.
      laxList[0] = this.ToHorizontal(laxList[0]);
      laxList[1] = this.ToVertical(laxList[1]);
    }
    return (CssValue) new ValueList((IEnumerable<CssValue>) laxList);
  }

  public override CssValue CreateInitial()
  {
    ValueList list = new ValueList();
    list.Add((CssValue) Registry6.Defaults.FiftyPercent);
    list.Add((CssValue) Registry6.Defaults.FiftyPercent);
    return (CssValue) list;
  }

  private CssValue ToHorizontal(CssValue value)
  {
    if (!IsKeyword(value))
      return value;
    if (value == (CssValue) Registry6.Defaults.Left)
      return (CssValue) Registry6.Defaults.ZeroPercent;
    if (value == (CssValue) Registry6.Defaults.Center)
      return (CssValue) Registry6.Defaults.FiftyPercent;
    if (value == (CssValue) Registry6.Defaults.Right)
      return (CssValue) Registry6.Defaults.HundredPercent;
    // A keyword that belongs only to the other axis, such as top here, is a parse error.
    throw ParseErrors.InvalidValue(value.CSSText);
  }

  private CssValue ToVertical(CssValue value)
  {
    if (!IsKeyword(value))
      return value;
    if (value == (CssValue) Registry6.Defaults.Top)
      return (CssValue) Registry6.Defaults.ZeroPercent;
    if (value == (CssValue) Registry6.Defaults.Center)
      return (CssValue) Registry6.Defaults.FiftyPercent;
    if (value == (CssValue) Registry6.Defaults.Bottom)
      return (CssValue) Registry6.Defaults.HundredPercent;
    throw ParseErrors.InvalidValue(value.CSSText);
  }
}
