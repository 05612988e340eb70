/// <summary>
/// Refers to a cell of a shape by shape id and cell index; the byte form reads a 16-bit id at
/// offset + 3. FormatText looks the id up on the document's page sheet and, when found, prefixes
/// its ID with a fixed string, leaving it empty otherwise. WriteTo skips invisible contexts and
/// otherwise passes the index, id and context to the binder.
/// </summary>
internal sealed class ShapeReference: RecordBase{
private CellFormulaBinder binder;
private int cellIndex;
private int shapeId;
public ShapeReference(byte[] streamStore,int offset,CellFormulaBinder binder,int cellIndex):base(5){
this.binder = binder;
this.cellIndex = cellIndex;
this.shapeId = BinaryConverter.ReadInt16(streamStore,offset+3);
}
public ShapeReference(int shapeId,CellFormulaBinder binder,int cellIndex):base(5){
this.binder = binder;
this.cellIndex = cellIndex;
this.shapeId = shapeId;
}
public override string FormatText(params string[] obj) {
string outID = string.Empty;
ConversionContext sec = binder.GetDocument();
if(sec.GetPageSheet() != null){
Aspose.Diagram.Shape shapy = sec.GetPageSheet().aest().afqe((long) shapeId);
if (shapy != null) outID = StringTable.GetString2(-231414072) + shapy.ID;
}

return string.Format(StringTable.GetString2(-231276815), outID,binder.GetLegacyCellName(cellIndex));
}
public override void WriteTo(LayoutMetrics2 context) {
if(!context.GetIsVisible() )return;
binder.ApplyCellValue(cellIndex,shapeId,context);
}
}
