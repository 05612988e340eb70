/// <summary>
/// Handles an inherited opacity-typed property that starts as One. ComputeValue turns a tagged
/// measurement into a CssLength3 or a parsed value. ResolveValue replaces numbers below 0 with
/// Standard2 and numbers above 1 with One.
/// </summary>
internal sealed class NumericValueClamp : ValueParserBase {
  public override string GetKeyName() {
    return StringDecoder2.GetString(1580379048);
  }

  public override ValueKind2 GetValueType() {
    return ValueKind2.Opacity;
  }

  public override bool IsInherited() {
    return true;
  }

  public override CssValue3 GetInitialValue() {
    return ValueCatalog.Palette.One;
  }

  public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine) {
    // The leading Int16 tag picks the reader: 14 reads a float and 13 an int, both as type 1; 66
    // defers to CssValue2.ParseValue; any other tag throws.
    short kind = measurement.GetInt16();
    switch (kind) {
      case 14:
      return new CssLength3(measurement.GetSingle(), 1);
      case 13:
      return new CssLength3(measurement.GetInt32(), 1);
      case 23:
      // Tag 23 is divided by 100 and stored as type 2, so 50 becomes 0.5.
      return new CssLength3(measurement.GetSingle() / 100f, 2);
      case 66:
      return CssValue2.ParseValue(measurement);
    }
    throw CharUtils.InvalidValue(measurement.GetInt16());
  }

  public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index) {
    CssLength3 length = (CssLength3)base.ResolveValue(element, engine, boundary, declaration, value, index);
    float number = length.GetFloatValue(length.PrimitiveType);
    // Bounds are inclusive, so 0 and 1 are kept; 1.5 returns One.
    bool judgeCondition = number < 0f;
    if (judgeCondition) {
      return ValueCatalog.Palette.Standard2;
    }
    judgeCondition = number > 1f;
    if (judgeCondition) {
      return ValueCatalog.Palette.One;
    }
    return length;
  }
}
