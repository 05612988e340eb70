/// <summary>
/// Describes the "Type1C" entry, with value kind 279 and the palette's agps as its initial value.
/// ResolveValue passes any non-null value other than agps on to the base resolver. A null value, or
/// agps itself, is instead computed by the style engine from the element's value for property kind
/// 76.
/// </summary>
internal sealed class DefaultEntryDescriptor : NamedColorParser
{
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetKeyName() => "Type1C";

  [System.Runtime.CompilerServices.SpecialName]
  public override ValueKind2 GetValueType() => (ValueKind2) 279;

  [System.Runtime.CompilerServices.SpecialName]
  public override bool __n9d64a99af659c8417d6daca9() => false;

  public override CssValue3 GetInitialValue() => ValueCatalog.Palette.agps;

  public override CssValue3 ResolveValue(
    Element6 element,
    StyleEngine engine,
    TextBoundary boundary,
    CssStyleDeclaration declaration,
    CssValue3 value,
    int index)
  {
    if (value != null)
    {
      CssPrimitiveValue agps = ValueCatalog.Palette.agps;
      if (!((CssValue3) agps == value))
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
    return engine.ComputeValue(element, boundary, engine.GetPropertyIndex((ValueKind2) 76));
  }
}
