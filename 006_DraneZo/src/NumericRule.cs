/*
 * A numeric CSS value type. Parse turns a type-13 or type-14 token into a LengthValue3 of unit 1.
 * A type-23 token's value is divided by 100 and stored as unit 2, type 66 is delegated to
 * CssValue2, and any other type throws. ParseClamped keeps the base result inside the 0 to 1 range
 * by returning shared defaults for values outside it.
 */
#nullable disable
internal sealed class NumericRule : ColorValueBase
{
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetTypeName()
  {
    return StringTable5.Lookup(-844954082);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override ValueKind3 GetTypeCode()
  {
    return ValueKind3.rdl;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override bool IsNumeric()
  {
    return true;
  }

  public override CssValue GetPrecedence() => (CssValue) Registry6.Defaults.emxo;

  public override CssValue Parse(Token4 a, ParseContext b)
  {
    switch (a.__n8122039cc8f56f8135d1af73())
    {
      case 13:
        return (CssValue) new LengthValue3(a.__n137516753794460db5f646f2(), 1);
      case 14:
        return (CssValue) new LengthValue3(a.__n46fe45048aebd2d79526922d(), 1);
      case 23:
        // For example, 50 becomes 0.5 with unit 2.
        return (CssValue) new LengthValue3((float) a.__n46fe45048aebd2d79526922d() / 100f, 2);
      case 66:
        return CssValue2.dhno(a);
      default:
        throw ParseErrors.fapd(a.__n8122039cc8f56f8135d1af73());
    }
  }

  public override CssValue ParseClamped(
    Element6 a,
    ParseContext b,
    DataType2 c,
    CssStyleDeclaration d,
    CssValue e,
    int f)
  {
    LengthValue3 baseResult = (LengthValue3) (object) base.ParseClamped(a, b, c, d, e, f);
    float num = baseResult.__n46fe45048aebd2d79526922d(baseResult.PrimitiveType);
    // Only the numeric value is compared: -0.2 returns the lower default and 1.5 the upper one,
    // while 0 and 1 themselves pass through unchanged.
    if ((double) num < 0.0)
      return (CssValue) Registry6.Defaults.emxn;
    if ((double) num > 1.0)
      return (CssValue) Registry6.Defaults.emxo;
    return (CssValue) baseResult;
  }
}
