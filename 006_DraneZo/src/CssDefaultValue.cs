/// <summary>
/// Property entry for CssValueType.BorderTopWidth, with initial value czi.aygb and keywords from a
/// shared lookup. Compute checks the base result and rejects unusable lengths. Resolve first reads
/// the element's BorderTopStyle value and can short-circuit to a fixed value.
/// </summary>
internal sealed class CssDefaultValue : CssValueBase
{
  public override string __ndda0a601cb8170c7a91cad7a() => StringTable2.ezih(936682013);

  public override CssValueType GetValueKind() => CssValueType.BorderTopWidth;

  public override bool __n1bd404801538898e3acda441() => false;

  public override CssValue GetInitialValue() => CssValues.czi.aygb;

  public override Lookup<CssValue> __n1a22037df339b2befde8cd7e() => CssValues.cze.czf.aydo;

  public override CssValue Compute(IScriptValue value, IPropertyRegistry registry)
  {
    CssValue computed = base.Compute(value, registry);
    // A value with CSSValueType 1 and primitive type 2 is rejected through uph.fdjp with its CSS
    // text.
    if (computed.CSSValueType == 1 && ((IRenderLink) computed).PrimitiveType == 2)
      throw uph.fdjp(computed.CSSText);
    abpf primitive = computed as abpf;
    // Only bqx or qjx primitives are range-checked. Their number in their own primitive type must
    // not be below zero: -1 throws, while 0 passes.
    if (primitive != null && (primitive is bqx || primitive is qjx) && primitive.__n32ca3b865879496b1a475ccf(primitive.PrimitiveType) < 0f)
      throw uph.fdjp(primitive.CSSText);
    return computed;
  }

  public override CssValue Resolve(
    ContainerElement element,
    IPropertyRegistry registry,
    mhm context,
    CssStyleDeclaration declaration,
    CssValue parentValue,
    int index)
  {
    CssValue style = registry.gyib(element, context, registry.gyhw(CssValueType.BorderTopStyle));
    // If the border-top style is ayew or ayiv, the result is aydr and the base resolution is
    // skipped.
    if (CssValues.czi.ayew == style || CssValues.czi.ayiv == style)
      return CssValues.czi.aydr;
    return base.Resolve(element, registry, context, declaration, parentValue, index);
  }
}
