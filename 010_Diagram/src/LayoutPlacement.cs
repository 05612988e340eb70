/// <summary>
/// Serializes a layout model; Process does nothing when a check on abas() is true, otherwise runs
/// base processing and, unless ShapePlaceStyle.afqx() is true, writes the place style value as a
/// named element between abaq().snv and abaq().snw. ApplyStyleValue reads a value back into
/// ShapePlaceStyle.Value.
/// </summary>
internal class LayoutPlacement: LayoutSerializer{
private Aspose.Diagram.Layout wsModel;
public LayoutPlacement(Aspose.Diagram.Layout model,DisposableBase2 page):base(model,page) {
this.wsModel = model;
}

public override void Begin() {
base.Begin();
}
public override void Process() {
if (!abas().__na9ad7503c5e09269c9b033da()) {
base.Process();
if (!this.wsModel.ShapePlaceStyle.afqx()) {
abaq().snv(abas().wom(),WriteMode.Element);
ApplyNamedStyle(StringTable.GetString2(-231441660));
abaq().snw();
}
}
}

public void ApplyStyleValue() {
this.fuq(this.wsModel.ShapePlaceStyle.Ufe);
this.wsModel.ShapePlaceStyle.Value = (Aspose.Diagram.ShapePlaceStyleValue)abap().eyv();
}
public void ApplyNamedStyle(string tagName) {
this.fuq(tagName,this.wsModel.ShapePlaceStyle.Ufe,(int) this.wsModel.ShapePlaceStyle.Value,WriteMode.Element);
}
}
