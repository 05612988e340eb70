/*
 * Handles a non-inherited position property whose value is a pair, with 50% 50% as its initial
 * value. The registered keywords map to Left, Center, Right, Top and Bottom. ComputeValue collects
 * one base-computed item per measurement into a list. ResolveValue pads a single item with Center
 * and puts the horizontal and vertical keywords in that order. It then turns keywords into 0%, 50%
 * or 100% through NormalizeHorizontal and NormalizeVertical.
 */
using System.Collections.Generic;

internal sealed class KeywordPairNormalizer : ResolverBase4 {
  private static Registry2<CssValue3> keywords;

  static KeywordPairNormalizer() {
    keywords = new Registry2<CssValue3>();
    keywords.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Left);
    keywords.Add(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.Center);
    keywords.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Right);
    keywords.Add(StringDecoder2.GetString(1580697898), ValueCatalog.Palette.Top);
    keywords.Add(StringDecoder2.GetString(1580719880), ValueCatalog.Palette.Bottom);
  }

  public override string GetKeyName() {
    return StringDecoder2.GetString(1580378543);
  }

  public override ValueKind2 GetValueType() {
    return ValueKind2.Position;
  }

  public override bool IsInherited() {
    return false;
  }

  public override CssValue3 GetInitialValue() {
    CssValueList list = new CssValueList();
    list.AddItem(ValueCatalog.Palette.FiftyPercent);
    list.AddItem(ValueCatalog.Palette.FiftyPercent);
    return list;
  }

  public override Registry2<CssValue3> GetKeywords() {
    return keywords;
  }

  public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
    CssValueList list = new CssValueList();
    // The body runs before the first null check, so the list always holds at least one item; the
    // loop then moves on to whatever Floor returns and stops once that is null.
    for (; ; ) {
      list.AddItem(base.ComputeValue(measurement, engine));
      measurement = measurement.Floor();
      if (!(measurement != null)) {
        break;
      }
    }
    return list;
  }

  public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index) {
    // Assumes value is a CssValueList; its items are put into a new List, so the assignments below
    // leave the input list unchanged.
    List<CssValue3> values = new List<CssValue3>((CssValueList)value);
    bool judgeCondition = values.Count == 1;
    // One item is padded to two, so [Bottom] becomes [Bottom, Center].
    if (judgeCondition) {
      values.Add(ValueCatalog.Palette.Center);
    }
    // If either item fails HasPrimitiveType, no swap is tried: items stay in written order and
    // only the item that passes is mapped.
    judgeCondition = !HasPrimitiveType(values[0]) || !HasPrimitiveType(values[1]);
    if (judgeCondition) {
      values[0] = NormalizeHorizontal(values[0]);
      values[1] = NormalizeVertical(values[1]);
      return new CssValueList(values);
    }
    // Already horizontal then vertical, e.g. [Left, Top] gives 0% 0%; a misplaced second keyword,
    // as in [Left, Left], reaches the throw in NormalizeVertical.
    judgeCondition = values[0] == ValueCatalog.Palette.Left || values[0] == ValueCatalog.Palette.Right || values[1] == ValueCatalog.Palette.Top || values[1] == ValueCatalog.Palette.Bottom;
    if (judgeCondition) {
      values[0] = NormalizeHorizontal(values[0]);
      values[1] = NormalizeVertical(values[1]);
      return new CssValueList(values);
    }
    // Vertical first, so the pair is swapped: [Top, Left] gives 0% 0%, and [Bottom, Center] gives
    // 50% then 100%.
    judgeCondition = values[0] == ValueCatalog.Palette.Top || values[0] == ValueCatalog.Palette.Bottom || values[1] == ValueCatalog.Palette.Left || values[1] == ValueCatalog.Palette.Right;
    if (judgeCondition) {
      CssValue3 horizontal = NormalizeHorizontal(values[1]);
      CssValue3 vertical = NormalizeVertical(values[0]);
      values[0] = horizontal;
      values[1] = vertical;
      return new CssValueList(values);
    }
    // Reached when neither item names a side, e.g. [Center, Center] gives 50% 50%.
    values[0] = NormalizeHorizontal(values[0]);
    values[1] = NormalizeVertical(values[1]);
    return new CssValueList(values);
  }

  /// <summary>
  /// Left, Center and Right become 0%, 50% and 100%; any other value passing HasPrimitiveType, such
  /// as Top, throws with its CSSText; values failing it are returned unchanged.
  /// </summary>
  private CssValue3 NormalizeHorizontal(CssValue3 value) {
    bool judgeCondition = HasPrimitiveType(value);
    if (judgeCondition) {
      judgeCondition = value == ValueCatalog.Palette.Left;
      if (judgeCondition) {
        return ValueCatalog.Palette.ZeroPercent;
      }
      judgeCondition = value == ValueCatalog.Palette.Center;
      if (judgeCondition) {
        return ValueCatalog.Palette.FiftyPercent;
      }
      judgeCondition = value == ValueCatalog.Palette.Right;
      if (judgeCondition) {
        return ValueCatalog.Palette.HundredPercent;
      }
      throw CharUtils.InvalidName(value.CSSText);
    }
    return value;
  }

  /// <summary>
  /// Mirrors NormalizeHorizontal on the vertical axis, with Top, Center and Bottom becoming 0%, 50%
  /// and 100%.
  /// </summary>
  private CssValue3 NormalizeVertical(CssValue3 value) {
    bool judgeCondition = HasPrimitiveType(value);
    if (judgeCondition) {
      judgeCondition = value == ValueCatalog.Palette.Top;
      if (judgeCondition) {
        return ValueCatalog.Palette.ZeroPercent;
      }
      judgeCondition = value == ValueCatalog.Palette.Center;
      if (judgeCondition) {
        return ValueCatalog.Palette.FiftyPercent;
      }
      judgeCondition = value == ValueCatalog.Palette.Bottom;
      if (judgeCondition) {
        return ValueCatalog.Palette.HundredPercent;
      }
      throw CharUtils.InvalidName(value.CSSText);
    }
    return value;
  }
}
