/*
 * Computes a list-valued, non-inherited filter property: TokenSplitter splits the raw value, each
 * piece goes through the inherited FunctionParser.ComputeValue, and every non-null result is
 * appended to a CssValueList.
 */
#nullable disable

internal sealed class CollectingFilter : FunctionParser
{
  public override string GetKeyName() => StringDecoder2.GetString(1580379380);

  public override ValueKind2 GetValueType() => ValueKind2.Filter;

  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.DefaultFilter;

  public override bool IsInherited() => false;

  public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
  {
    CssValueList valueList = new CssValueList();
    foreach (IMeasurement item in TokenSplitter.Split(value))
    {
      CssValue3 computed = base.ComputeValue(item, engine);
      // Pieces that compute to null are dropped silently, so input with no valid piece returns an
      // empty list rather than null.
      if (computed != null)
        valueList.AddItem(computed);
    }
    return valueList;
  }
}
