/*
 * Abstract record that renders as text by asking its lookup to resolve the subclass code at the
 * stored precision, and serializes to a fixed byte layout.
 */
using System;
internal abstract class CodedRecord : RecordBase{

private int precision;
private ShapeSheetLookup pattItem;
protected abstract int GetCode2();
public CodedRecord(byte[] data, int start, ShapeSheetLookup pattItem):base(8) {
// Byte 6 is also where SerializeBytes writes the precision, so a record read back from its own
// bytes keeps it.
precision = data[start+6];
this.pattItem = pattItem;
}

public CodedRecord(int precision, ShapeSheetLookup pattItem):base(8) {
this.pattItem = pattItem;
this.precision = precision;
}

public override string FormatText(params string[] obj) {
string buffer = pattItem.ResolveFormula(GetCode2(),GetLevel());
return buffer;
}

public override byte[] SerializeBytes() {
byte[] stream = new byte[GetLength()];
stream[0] = 114;
Array.Copy(BitConverter.GetBytes(GetCode2()),0,stream,1,4);
stream[5] = 1;
// The cast keeps only the low 8 bits, so a precision of 300 would be written as 44.
stream[6] = (byte) precision;
stream[7] = 192;
return stream;
}

protected int GetLevel() {
return precision;
}

protected ShapeSheetLookup GetOwner() {
return pattItem;
}
}
