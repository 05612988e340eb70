/*
 * Adapts a jit object to the binding layer: RegisterMappings publishes one read-only property and
 * seven methods under names from StringTable, each backed by an adapter that unpacks BindingValue
 * arguments, calls the matching jit member and wraps the result. Plain values are wrapped with
 * fazb. Node results pass through ValueConverter.cill with bybm() and then cilj, and a null node
 * becomes a null BindingValue instead of a wrapped one.
 */
using System;
using Aspose.Html.Dom.Svg;


internal sealed class CssValueMap : BindingBase<jit> {
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetRegistryName() {
    return StringTable.xmn(-74799271);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override string GetDisplayName() {
    return StringTable.xmn(-74799295);
  }

  protected override void RegisterMappings(BindingContext<jit>.PropertyBuilder a) {
    // ValueKind.Read with a null setter leaves this property without a write path.
    a.fazh(StringTable.xmn(-74799248), ValueKind.Read, new System.Func<jit, BindingValue>(GetSegmentType), (System.Action<jit, BindingValue>)null);
    a.fazg(StringTable.xmn(-74799260), new System.Action<jit, BindingValue[]>(SetFloatValue));
    a.fazg(StringTable.xmn(-74799480), new System.Func<jit, BindingValue[], BindingValue>(GetFloatValue));
    a.fazg(StringTable.xmn(-74799428), new System.Action<jit, BindingValue[]>(SetStringValue));
    a.fazg(StringTable.xmn(-74799455), new System.Func<jit, BindingValue[], BindingValue>(GetStringValue));
    a.fazg(StringTable.xmn(-74799414), new System.Func<jit, BindingValue[], BindingValue>(GetFirstNode));
    // Inline adapter for aczw, converting its node the same way as the named node getters.
    a.fazg(StringTable.xmn(-74799364), new System.Func<jit, BindingValue[], BindingValue>((jit segment, BindingValue[] b) => {
      DomNode2 l = segment.aczw();
      if (l == null) return null;
      return ValueConverter.cill(l, bybm()).cilj();
    } ));
    a.fazg(StringTable.xmn(-74799389), new System.Func<jit, BindingValue[], BindingValue>(GetThirdNode));
  }

  private BindingValue GetSegmentType(jit a) {
    return fazb((object)a.PrimitiveType);
  }

  private void SetFloatValue(jit a, BindingValue[] b) {
    // Needs at least two arguments; ChangeType throws OverflowException for an index outside 0 to
    // 65535, such as 70000.
    ushort c = (ushort)System.Convert.ChangeType(b[0].abcg(), typeof(ushort));
    float d = (float)System.Convert.ChangeType(b[1].abcg(), typeof(float));
    a.cqls(c, d);
  }

  private BindingValue GetFloatValue(jit a, BindingValue[] b) {
    ushort c = (ushort)System.Convert.ChangeType(b[0].abcg(), typeof(ushort));
    float d = a.asjf(c);
    return fazb((object)d);
  }

  private void SetStringValue(jit a, BindingValue[] b) {
    ushort c = (ushort)System.Convert.ChangeType(b[0].abcg(), typeof(ushort));
    // A direct cast, so the second argument must already hold a string or null; any other type
    // throws InvalidCastException.
    string d = (string)b[1].abcg();
    a.cqlv(c, d);
  }

  private BindingValue GetStringValue(jit a, BindingValue[] b) {
    // Reads asjj without using any argument.
    string c = a.asjj();
    return fazb(c);
  }

  private BindingValue GetFirstNode(jit a, BindingValue[] b) {
    DomNode2 c = a.basa();
    if (c == null) return null;
    return ValueConverter.cill(c, bybm()).cilj();
  }

  private BindingValue GetSecondNode(jit a, BindingValue[] b) {
    DomNode2 c = a.aczw();
    if (c == null) return null;
    return ValueConverter.cill(c, bybm()).cilj();
  }

  private BindingValue GetThirdNode(jit a, BindingValue[] b) {
    DomNode2 c = a.cqlw();
    if (c == null) return null;
    return ValueConverter.cill(c, bybm()).cilj();
  }
}
