/*
 * Binds a vep object: RegisterMappings adds four numeric constants and four read-only properties,
 * each under a name from StringTable. Every property getter reads one node-valued member of vep
 * and returns null when it is null. Otherwise it converts the node with ValueConverter.cill and
 * bybm(), followed by cilj.
 */
using System;
using Aspose.Html.Dom.Svg;


internal sealed class GradientElementMap : BindingBase<vep> {
  [System.Runtime.CompilerServices.SpecialName]
  public override string GetRegistryName() {
    return StringTable.xmn(-74619404);
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override string GetDisplayName() {
    return StringTable.xmn(-74615675);
  }

  protected override void RegisterMappings(BindingContext<vep>.PropertyBuilder a) {
    // Constants take the values 0 through 3 in registration order, passed to bokn as doubles.
    a.fazj(StringTable.xmn(-74619619), bokn(0d));
    a.fazj(StringTable.xmn(-74619588), bokn(1d));
    a.fazj(StringTable.xmn(-74619557), bokn(2d));
    a.fazj(StringTable.xmn(-74619526), bokn(3d));
    // Inline getter for GradientUnits; the null setter argument keeps it read-only.
    a.fazh(StringTable.xmn(-74619548), ValueKind.Read, new System.Func<vep, BindingValue>((vep element) => {
      DomNode2 j = element.GradientUnits;
      if (j == null) return null;
      return ValueConverter.cill(j, bybm()).cilj();
    } ), (System.Action<vep, BindingValue>)null);
    // The remaining three properties use the named getters below with the same read-only
    // registration.
    a.fazh(StringTable.xmn(-74619768), ValueKind.Read, new System.Func<vep, BindingValue>(GetGradientTransform), (System.Action<vep, BindingValue>)null);
    a.fazh(StringTable.xmn(-74619728), ValueKind.Read, new System.Func<vep, BindingValue>(GetSpreadMethod), (System.Action<vep, BindingValue>)null);
    a.fazh(StringTable.xmn(-74943696), ValueKind.Read, new System.Func<vep, BindingValue>(GetHref), (System.Action<vep, BindingValue>)null);
  }

  private BindingValue GetGradientUnits(vep a) {
    DomNode2 b = a.GradientUnits;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetGradientTransform(vep a) {
    DomNode2 b = a.GradientTransform;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetSpreadMethod(vep a) {
    DomNode2 b = a.SpreadMethod;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }

  private BindingValue GetHref(vep a) {
    DomNode2 b = a.Href;
    if (b == null) return null;
    return ValueConverter.cill(b, bybm()).cilj();
  }
}
