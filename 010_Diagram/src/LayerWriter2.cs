/// <summary>
/// Writes one layer of the model as an XML element: Write opens the element, sets an attribute from
/// the layer's IX, then emits one child per property (name, color, status, visible, print, active,
/// lock, snap, glue, universal name, color transparency) and closes with EndEmptyOrFullElement. The
/// order of calls in Write sets the order of children in the output. Each helper writes a single
/// child to the shared writer, so called on its own it lands in whatever element that writer has
/// open. Names are cast to StrValue, color and status go out as integer values, the flags as
/// booleans and transparency as a double.
/// </summary>
internal sealed class LayerWriter2{
private Aspose.Diagram.Layer header;

private XmlStreamWriter layerXml;

internal LayerWriter2(Aspose.Diagram.Layer header,XmlStreamWriter layerXml) {
this.header = header;
this.layerXml = layerXml;
}

internal void Write() {
layerXml.StartElement(StringTable.GetString2(-231419251));
layerXml.WriteAttribute(StringTable.GetString2(-231419198), header.IX);

WriteName();

WriteColor();

WriteStatus();

WriteVisible();

WritePrint();

WriteActive();

WriteLock();

WriteSnap();

WriteGlue();

WriteUniversalName();

WriteColorTrans();

layerXml.EndEmptyOrFullElement();
}

internal void WriteName() {
layerXml.WriteStrValueElement(StringTable.GetString2(-231419173), (Aspose.Diagram.StrValue)header.Name);
}

internal void WriteColor() {
layerXml.WriteIntValueElement(StringTable.GetString2(-231422051), header.Color);
}

internal void WriteStatus() {
layerXml.WriteIntValueElement(StringTable.GetString2(-231412568),header.Status);
}

internal void WriteVisible() {
layerXml.WriteBoolValueElement(StringTable.GetString2(-231412547), header.Visible);
}

internal void WritePrint() {
layerXml.WriteBoolValueElement(StringTable.GetString2(-231412557), header.Print);
}

internal void WriteActive() {
layerXml.WriteBoolValueElement(StringTable.GetString2(-231412601),header.Active);
}

internal void WriteLock() {
layerXml.WriteBoolValueElement(StringTable.GetString2(-231412588), header.Lock);
}

internal void WriteSnap() {
layerXml.WriteBoolValueElement(StringTable.GetString2(-231412881), header.Snap);
}

internal void WriteGlue() {
layerXml.WriteBoolValueElement(StringTable.GetString2(-231412894), header.Glue);
}

internal void WriteUniversalName() {
layerXml.WriteStrValueElement(StringTable.GetString2(-231412875), (Aspose.Diagram.StrValue)header.NameUniv);
}

internal void WriteColorTrans() {
layerXml.WriteDoubleValueElement(StringTable.GetString2(-231423140), header.ColorTrans);
}
}
