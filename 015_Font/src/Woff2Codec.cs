/*
 * Turns WOFF2-style font data back into TrueType-style tables. Table records are read with packed
 * lengths, and each table's data is either copied as is or, for transformed tables, parsed.
 * Transformed glyph data is split into separate streams: contour counts, point counts, flags,
 * coordinates, composites, bounding boxes and instructions. FontDataReader reads those streams,
 * and one ReadCursor per glyph table tracks how far each stream has been consumed. Decoded glyphs,
 * table indexes and the offset format are collected in the shared WriteState. RebuildTables then
 * writes a plain glyph table and its offset table into the output table set and can widen short
 * offsets to 32-bit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using Aspose.Font.TtfTables;
using Aspose.Font.WoffExceptions;
using Aspose.Font;
using Aspose.Font.Sources;
using System.Linq;

/// <summary>
/// Decoding helpers for derived types. The protected State object carries results from the
/// table-reading step to the rebuild step.
/// </summary>
internal abstract class Woff2Codec {
/// <summary>
/// State must be non-null before ReadTableData meets a transformed table and before RebuildTables
/// runs; the shown methods read and write its fields but never create it.
/// </summary>
protected WriteState State;

/// <summary>
/// Fills the header holder from 44 bytes read in sequence: two uint32, two uint16, two uint32, two
/// uint16, then five uint32. The call order fixes the byte layout, so reordering the setters would
/// misread every later field.
/// </summary>
public static void WriteFontHeader(BinaryFontReader reader, OffsetHolder header) {
header.SetLength(reader.ReadUInt32());
header.SetOffset(reader.ReadUInt32());
header.SetIndex(reader.ReadUInt16());
header.SetFormat(reader.ReadUInt16());
header.SetChecksum(reader.ReadUInt32());
header.SetOffset2(reader.ReadUInt32());
header.SetAscent(reader.ReadUInt16());
header.SetDescent(reader.ReadUInt16());
header.SetLineGap(reader.ReadUInt32());
header.SetAdvanceWidth(reader.ReadUInt32());
header.SetXMin(reader.ReadUInt32());
header.SetYMin(reader.ReadUInt32());
header.SetXMax(reader.ReadUInt32());
}

/// <summary>
/// Reads one table directory entry: a flags byte, an optional 4-byte tag, the original length and,
/// only for transformed tables, a second length. Both lengths use the variable-length base-128 form
/// and throw a format exception if it is malformed.
/// </summary>
protected TableRecord ReadTableRecord(BinaryFontReader reader) {
TableRecord record = new TableRecord();
record.SetFlags(reader.ReadByte());
// Must run before IsTransformed, which compares the tag name and would fail on a null tag. For tag
// index 63 it also consumes four ASCII bytes from the reader.
AssignTagName(reader, record);
uint value;
if (!TryReadBase128(reader, out value)) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186463), record.GetTagName()));
record.SetOrigLength(value);
// The second length is present only for transformed tables, so untransformed records keep a
// compressed length of 0.
if (record.IsTransformed()) {
if (!TryReadBase128(reader, out value)) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186513), record.GetTagName()));
record.SetCompLength(value);
}
return record;
}

/// <summary>
/// Produces the output record for one table, starting at offset in data, and moves offset past the
/// bytes this table occupies. Callers must visit tables in directory order because offset is passed
/// by ref and accumulates. Only untransformed tables get Data here; transformed ones are decoded
/// into State or only noted.
/// </summary>
protected TtfFontWriter2.TableRecord ReadTableData(byte[] data, TableRecord table, int tableIndex, ref int offset) {
TtfFontWriter2.TableRecord result = new TtfFontWriter2.TableRecord();
result.Tag = table.GetTagName();
if (!table.IsTransformed()) {
// Rejects a negative start, a start past the end, or a length longer than the bytes left. The
// comparison is done in uint so a large length cannot wrap the check.
if (offset < 0 || offset > data.Length || table.GetOrigLength() > (uint)(data.Length - offset)) throw new WoffFormatException(string.Format("Table {0} length exceeds the available font data.", table.GetTagName()));
result.Data = new byte[table.GetOrigLength()];
Array.Copy(data, offset, result.Data, 0, table.GetOrigLength());
result.Length = (uint)result.Data.Length;
result.Checksum = Aspose.Font.TtfTables.TtfTableBase.njp(result.Data);
// Untransformed tables occupy their original length in the stream.
offset += (int)table.GetOrigLength();
} else {
string tag = table.GetTagName();
// The glyph streams are decoded now, but result.Data stays null; RebuildTables fills it later from
// State.Glyphs.
if (tag == StringDecoder.GetString(1905221564)) {
State.Glyphs = ReadGlyphs(table, data, offset, result);
} else if (tag == StringDecoder.GetString(1905221579)) {
// This table must carry no bytes of its own; only its index is kept so RebuildTables can check its
// expected length and replace its data.
if (table.GetCompLength() != 0) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186568), table.GetCompLength()));
State.LocaIndex = tableIndex;
} else if (tag == StringDecoder.GetString(1905221491)) {
// Only the position is recorded. RebuildTables throws whenever GlyfIndex is no longer -1, so a
// transformed table with this tag ends the decode.
State.GlyfIndex = tableIndex;
State.GlyfOffset = offset;
}
// Transformed tables occupy their compressed length, which is 0 for the offset-table case above.
offset += (int)table.GetCompLength();
}
return result;
}

/// <summary>
/// Sums the bytes each table occupies, using the original length for untransformed tables and the
/// compressed length for transformed ones. It throws unless the sum equals expectedLength. Example:
/// an untransformed 100-byte table and a transformed table with compressed length 40 must match
/// 140.
/// </summary>
protected void ValidateTableLengths(TableRecord[] tables, uint expectedLength) {
uint total = 0;
foreach (TableRecord table in tables) total += !table.IsTransformed() ? table.GetOrigLength() : table.GetCompLength();
if (total != expectedLength) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186658), expectedLength, total));
}

/// <summary>
/// Decodes every glyph from the transformed stream block that starts at offset. The count and
/// offset format come from the block header parsed by FontDataReader. The contour count picks the
/// glyph kind: positive for simple, negative for composite, zero for empty. The index-to-loc format
/// is saved in State for the writer.
/// </summary>
protected List<GlyphEntry> ReadGlyphs(TableRecord table, byte[] data, int offset, TtfFontWriter2.TableRecord target) {
FontDataReader reader = new FontDataReader(data, offset, (int)table.GetCompLength());
// One cursor is shared by all glyphs, so each stream is consumed in glyph order; decoding must go
// from index 0 upward.
ReadCursor cursor = new ReadCursor();
FontDataReader.ReaderContext context = new FontDataReader.ReaderContext(reader, cursor);
List<GlyphEntry> glyphs = new List<GlyphEntry>();
int glyphCount = reader.GetGlyphCount();
for (int i = 0; i < glyphCount; i++) {
short contourCount = reader.ReadContourCount(i);
GlyphEntry glyph;
if (contourCount > 0) {
glyph = new SimpleGlyph(contourCount);
ReadSimpleGlyph(reader, cursor, context, i, (SimpleGlyph)glyph);
} else if (contourCount < 0) {
glyph = new CompositeGlyph2(contourCount);
ReadCompositeGlyph(reader, cursor, context, i, (CompositeGlyph2)glyph);
} else {
// An empty glyph may not claim an explicit bounding box in the bitmap.
if (reader.IsBitSet(i)) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186759), i));
glyph = new SimpleGlyph(contourCount);
}
glyphs.Add(glyph);
}
// Saved only after all glyphs are read; RebuildTables checks it is 0 or 1.
State.IndexToLocFormat = reader.GetLocaFormat();
return glyphs;
}

/// <summary>
/// Rebuilds a simple glyph: contour end indexes, one delta per point, instructions, then bounds.
/// Point counts come from the stream read by ReadFlagByte, one flag byte per point from the stream
/// read by ReadCoordinateByte, and the delta bytes from the stream read by ReadInstructionBytes.
/// </summary>
protected void ReadSimpleGlyph(FontDataReader reader, ReadCursor cursor, FontDataReader.ReaderContext context, int glyphIndex, SimpleGlyph glyph) {
glyph.ContourEnds = new ushort[glyph.ContourCount];
int pointCount = 0;
int contour;
int point;
for (contour = 0; contour < glyph.ContourCount; contour++) {
// Each contour's point count is a packed 16-bit value read through the context delegate, so it may
// span one to three bytes.
ushort contourPoints = ReadPackedUInt16(new ReadByteDelegate(context.ReadPointFlag));
for (point = 0; point < contourPoints; point++) {
pointCount++;
}
// Stores the running index of each contour's last point. Example: contours of 3 and 4 points give
// ends 2 and 6 and a total of 7 points.
glyph.ContourEnds[contour] = (ushort)(pointCount - 1);
}
glyph.Points = new PointDelta[pointCount];
for (point = 0; point < pointCount; point++) {
// The flag byte's high bit marks off-curve and its low 7 bits select how many delta bytes
// DecodePointDelta reads.
byte flag = reader.ReadCoordinateByte(cursor);
DecodePointDelta(reader, cursor, glyph, point, flag);
}
ReadInstructions(glyph, context);
// If the glyph's bitmap bit is set, the stored box is read from the bbox stream; otherwise the box
// is computed from the decoded points.
if (reader.IsBitSet(glyphIndex)) glyph.Bounds = reader.ReadBounds(cursor);
else glyph.Bounds = ComputeBounds(glyph);
}

/// <summary>
/// Reads composite components until one lacks the more-components flag (bit 5). Each component's
/// argument bytes are kept raw: the glyph index plus offsets and any scale. Instructions follow if
/// any component set bit 8. A composite must have its bitmap bit set, because its box is always
/// read from the bbox stream.
/// </summary>
protected void ReadCompositeGlyph(FontDataReader reader, ReadCursor cursor, FontDataReader.ReaderContext context, int glyphIndex, CompositeGlyph2 glyph) {
ushort flags;
bool hasInstructions = false;
do {
flags = reader.ReadComponentFlags(cursor);
// Starts with 2 bytes for the glyph index. Bit 0 picks 16-bit offsets (+4) over 8-bit ones (+2).
int argumentLength = 2;
if ((flags & 1u) != 0) argumentLength += 4;
else argumentLength += 2;
// Scale data: bit 3 adds one 16-bit value, else bit 6 adds two, else bit 7 adds four. Example:
// flags 0x0021 give 2+4 = 6 bytes and the loop continues.
if ((flags & 8u) != 0) argumentLength += 2;
else if ((flags & 64u) != 0) argumentLength += 4;
else if ((flags & 128u) != 0) argumentLength += 8;
ComponentEntry component = new ComponentEntry();
component.Flags = flags;
component.Arguments = reader.ReadArgumentBytes(cursor, argumentLength);
glyph.Components.Add(component);
// Any single component with bit 8 set makes the glyph read one instruction block after all
// components.
if (!hasInstructions && (flags & 256u) != 0) hasInstructions = true;
} while ((flags & 32u) != 0);
if (hasInstructions) ReadInstructions(glyph, context);
if (!reader.IsBitSet(glyphIndex)) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186759), glyphIndex));
glyph.Bounds = reader.ReadBounds(cursor);
}

/// <summary>
/// Decodes one point's X and Y deltas from the flag's low 7 bits. The format number selects the
/// byte count (1, 2, 3 or 4), the base values added to the bytes, and the signs. Within each group
/// an even format makes the changed axis negative, and the two-axis groups cycle X and Y signs as
/// (-,-), (+,-), (-,+), (+,+). The bytes come from the glyph stream through the cursor's
/// InstructionOffset.
/// </summary>
protected void DecodePointDelta(FontDataReader reader, ReadCursor cursor, SimpleGlyph glyph, int index, byte flag) {
// A clear high bit means on-curve.
bool onCurve = ((flag & 128u) == 0);
int format = flag & 127;
int high;
int low;
short dx = 0;
short dy = 0;
// Formats 0–9 move only Y and 10–19 only X. The pair number picks a base of 0, 256, 512, 768 or
// 1024 that is added to one byte. Example: format 3 with byte 10 gives dy = 266.
switch (format) {
// /////Format 0 - single byte deltas
case 0: dy = (short)-reader.ReadInstructionBytes(cursor, 1)[0]; break;
case 1: dy = reader.ReadInstructionBytes(cursor, 1)[0]; break;
case 2: dy = (short)-(256 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 3: dy = (short)(256 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 4: dy = (short)-(512 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 5: dy = (short)(512 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 6: dy = (short)-(768 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 7: dy = (short)(768 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 8: dy = (short)-(1024 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 9: dy = (short)(1024 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 10: dx = (short)-reader.ReadInstructionBytes(cursor, 1)[0]; break;
case 11: dx = reader.ReadInstructionBytes(cursor, 1)[0]; break;
case 12: dx = (short)-(256 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 13: dx = (short)(256 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 14: dx = (short)-(512 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 15: dx = (short)(512 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 16: dx = (short)-(768 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 17: dx = (short)(768 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 18: dx = (short)-(1024 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
case 19: dx = (short)(1024 + reader.ReadInstructionBytes(cursor, 1)[0]); break;
// Formats 20–83 split one byte into nibbles. The high nibble feeds X and the low nibble feeds Y,
// each added to a base of 1, 17, 33 or 49. Example: format 21 with byte 0x3A gives high 3 and low
// 10, so dx = 4 and dy = -11.
case 20:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)-(1 + low);
break;
case 21:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)-(1 + low);
break;
case 22:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)(1 + low);
break;
case 23:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)(1 + low);
break;
case 24:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)-(17 + low);
break;
case 25:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)-(17 + low);
break;
case 26:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)(17 + low);
break;
case 27:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)(17 + low);
break;
case 28:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)-(33 + low);
break;
case 29:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)-(33 + low);
break;
case 30:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)(33 + low);
break;
case 31:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)(33 + low);
break;
case 32:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)-(49 + low);
break;
case 33:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)-(49 + low);
break;
case 34:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(1 + high);
dy = (short)(49 + low);
break;
case 35:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(1 + high);
dy = (short)(49 + low);
break;
case 36:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)-(1 + low);
break;
case 37:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)-(1 + low);
break;
case 38:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)(1 + low);
break;
case 39:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)(1 + low);
break;
case 40:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)-(17 + low);
break;
case 41:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)-(17 + low);
break;
case 42:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)(17 + low);
break;
case 43:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)(17 + low);
break;
case 44:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)-(33 + low);
break;
case 45:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)-(33 + low);
break;
case 46:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)(33 + low);
break;
case 47:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)(33 + low);
break;
case 48:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)-(49 + low);
break;
case 49:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)-(49 + low);
break;
case 50:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(17 + high);
dy = (short)(49 + low);
break;
case 51:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(17 + high);
dy = (short)(49 + low);
break;
case 52:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)-(1 + low);
break;
case 53:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)-(1 + low);
break;
case 54:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)(1 + low);
break;
case 55:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)(1 + low);
break;
case 56:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)-(17 + low);
break;
case 57:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)-(17 + low);
break;
case 58:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)(17 + low);
break;
case 59:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)(17 + low);
break;
case 60:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)-(33 + low);
break;
case 61:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)-(33 + low);
break;
case 62:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)(33 + low);
break;
case 63:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)(33 + low);
break;
case 64:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)-(49 + low);
break;
case 65:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)-(49 + low);
break;
case 66:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(33 + high);
dy = (short)(49 + low);
break;
case 67:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(33 + high);
dy = (short)(49 + low);
break;
case 68:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)-(1 + low);
break;
case 69:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)-(1 + low);
break;
case 70:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)(1 + low);
break;
case 71:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)(1 + low);
break;
case 72:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)-(17 + low);
break;
case 73:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)-(17 + low);
break;
case 74:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)(17 + low);
break;
case 75:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)(17 + low);
break;
case 76:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)-(33 + low);
break;
case 77:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)-(33 + low);
break;
case 78:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)(33 + low);
break;
case 79:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)(33 + low);
break;
case 80:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)-(49 + low);
break;
case 81:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)-(49 + low);
break;
case 82:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)-(49 + high);
dy = (short)(49 + low);
break;
case 83:
low = reader.ReadInstructionBytes(cursor, 1)[0];
high = (low & 0xF0) >> 4;
low = low & 0x0F;
dx = (short)(49 + high);
dy = (short)(49 + low);
break;
////Format 1 - two-byte deltas
case 84:
// Formats 84–119 read one byte for X and then one for Y, each added to a base of 1, 257 or 513.
dx = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 85:
dx = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 86:
dx = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 87:
dx = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 88:
dx = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 89:
dx = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 90:
dx = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 91:
dx = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 92:
dx = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 93:
dx = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 94:
dx = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 95:
dx = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 96:
dx = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 97:
dx = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 98:
dx = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 99:
dx = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 100:
dx = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 101:
dx = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 102:
dx = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 103:
dx = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 104:
dx = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 105:
dx = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 106:
dx = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 107:
dx = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 108:
dx = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 109:
dx = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 110:
dx = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 111:
dx = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(1 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 112:
dx = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 113:
dx = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 114:
dx = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 115:
dx = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(257 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 116:
dx = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 117:
dx = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 118:
dx = (short)-(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
case 119:
dx = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
dy = (short)(513 + reader.ReadInstructionBytes(cursor, 1)[0]);
break;
////Format 2 byte deltas
case 120:
// Formats 120–123 pack two 12-bit magnitudes into 3 bytes. Example: bytes 0x12 0x34 0x56 give high
// 0x123 = 291 and low 0x456 = 1110, so format 120 gives dx = -291 and dy = -1110.
byte[] bytes = reader.ReadInstructionBytes(cursor, 3);
high = (bytes[0] << 8 | (bytes[1] & 0xF0)) >> 4;
low = ((bytes[1] & 0x0F) << 8) + bytes[2];
dx = (short)-high;
dy = (short)-low;
break;
case 121:
bytes = reader.ReadInstructionBytes(cursor, 3);
high = (bytes[0] << 8 | (bytes[1] & 0xF0)) >> 4;
low = ((bytes[1] & 0x0F) << 8) + bytes[2];
dx = (short)high;
dy = (short)-low;
break;
case 122:
bytes = reader.ReadInstructionBytes(cursor, 3);
high = (bytes[0] << 8 | (bytes[1] & 0xF0)) >> 4;
low = ((bytes[1] & 0x0F) << 8) + bytes[2];
dx = (short)-high;
dy = (short)low;
break;
case 123:
bytes = reader.ReadInstructionBytes(cursor, 3);
high = (bytes[0] << 8 | (bytes[1] & 0xF0)) >> 4;
low = ((bytes[1] & 0x0F) << 8) + bytes[2];
dx = (short)high;
dy = (short)low;
break;
case 124:
// Formats 124–127 read two full 16-bit big-endian magnitudes. Values above 32767 wrap when cast to
// short.
bytes = reader.ReadInstructionBytes(cursor, 4);
high = bytes[0] << 8 | bytes[1];
low = bytes[2] << 8 | bytes[3];
dx = (short)-high;
dy = (short)-low;
break;
case 125:
bytes = reader.ReadInstructionBytes(cursor, 4);
high = bytes[0] << 8 | bytes[1];
low = bytes[2] << 8 | bytes[3];
dx = (short)high;
dy = (short)-low;
break;
case 126:
bytes = reader.ReadInstructionBytes(cursor, 4);
high = bytes[0] << 8 | bytes[1];
low = bytes[2] << 8 | bytes[3];
dx = (short)-high;
dy = (short)low;
break;
case 127:
bytes = reader.ReadInstructionBytes(cursor, 4);
high = bytes[0] << 8 | bytes[1];
low = bytes[2] << 8 | bytes[3];
dx = (short)high;
dy = (short)low;
break;
}
// Deltas stay relative to the previous point; ComputeBounds and the writer both rely on that.
glyph.Points[index] = new PointDelta(dx, dy, onCurve);
}

/// <summary>
/// Walks the points from the origin, adding each delta to get absolute positions, and returns their
/// min and max. Example: deltas (10,0) then (-5,20) give positions (10,0) and (5,20), so the box is
/// xMin 5, yMin 0, xMax 10, yMax 20. The origin itself counts only if a point lands on it.
/// </summary>
protected BoundingBox ComputeBounds(SimpleGlyph glyph) {
short x, y;
short xMin = short.MaxValue;
short yMin = short.MaxValue;
short xMax = short.MinValue;
short yMax = short.MinValue;
x = 0;
y = 0;
foreach (PointDelta point in glyph.Points) {
x += point.DeltaX;
if (x < xMin) xMin = x;
if (x > xMax) xMax = x;

y += point.DeltaY;
if (y < yMin) yMin = y;
if (y > yMax) yMax = y;
}
return new BoundingBox(xMin, yMin, xMax, yMax);
}

/// <summary>
/// Replaces the decoded glyph and offset tables in outputTables. It first checks that the offset
/// table was seen, that the format is 0 or 1, and that the offset table's original length fits the
/// glyph count. If no glyphs were decoded, a recorded offset table is an error. outputTables must
/// already hold entries under the three keys read here.
/// </summary>
protected void RebuildTables(byte[] data, TableRecord[] tables, SortedDictionary<string, TtfFontWriter2.TableRecord> outputTables) {
TtfFontWriter2.TableRecord glyphTable, locaTable;
byte[] locaData;
if (State.Glyphs != null) {
if (State.LocaIndex == -1) {
throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186796), StringDecoder.GetString(1905221564), StringDecoder.GetString(1905221579)));
}
if (State.IndexToLocFormat != 0 && State.IndexToLocFormat != 1) {
throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186921), State.IndexToLocFormat));
}

// Each glyph plus a final end entry needs one offset. Example: 100 glyphs in format 0 need 101 × 2
// = 202 bytes.
int entrySize = State.IndexToLocFormat == 0 ? 2 : 4;
int expectedLength = (State.Glyphs.Count + 1) * entrySize;
if (expectedLength != tables[State.LocaIndex].GetOrigLength()) {
throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186997), expectedLength, tables[State.LocaIndex].GetOrigLength()));
}

using (MemoryStream ms = new MemoryStream()) {
// The table passed as headerTable may have its bytes 50–51 changed if offsets overflow the short
// format.
WriteGlyphTable(ms, State, State.Glyphs.Count, outputTables[StringDecoder.GetString(1905221465)], out locaData);
// MemoryStream.ToArray still works after Close, so the glyph bytes are collected below.
ms.Close();

locaTable = outputTables[StringDecoder.GetString(1905221579)];
locaTable.Data = locaData;
locaTable.Length = (uint)locaTable.Data.Length;
locaTable.Checksum = Aspose.Font.TtfTables.TtfTableBase.njp(locaTable.Data);
glyphTable = outputTables[StringDecoder.GetString(1905221564)];
glyphTable.Data = ms.ToArray();
glyphTable.Length = (uint)glyphTable.Data.Length;
glyphTable.Checksum = Aspose.Font.TtfTables.TtfTableBase.njp(glyphTable.Data);
}
} else {
// Offset data without glyph data is rejected with the tag order swapped in the message.
if (State.LocaIndex != -1) throw new WoffFormatException(string.Format(StringDecoder.GetString(1905186796), StringDecoder.GetString(1905221579), StringDecoder.GetString(1905221564)));
}
// Any transformed table recorded in GlyfIndex makes the decode fail here, after the other checks.
if (State.GlyfIndex != -1) throw new WoffFormatException(StringDecoder.GetString(1905187084));
}

/// <summary>
/// Reads the packed instruction length from the glyph stream. Then it takes that many bytes from
/// the instruction stream at the cursor's TrailingOffset. With length 0, Instructions stays null;
/// both writers handle that case.
/// </summary>
protected void ReadInstructions(GlyphEntry glyph, FontDataReader.ReaderContext context) {
ushort length = ReadPackedUInt16(new ReadByteDelegate(context.ReadInstructionLengthByte));
glyph.InstructionLength = length;
if (length != 0) {
// A nonzero length with an empty instruction stream is rejected before any read.
if (context.GetReader().IsFlagsEmpty()) throw new WoffFormatException(StringDecoder.GetString(1905187206));
glyph.Instructions = context.GetReader().ReadTrailingBytes(context.GetContext(), length);
}
}

/// <summary>
/// Maps the 6-bit tag index from the flags byte to a tag string. Every value 0–63 that
/// GetKnownTagIndex can return has a case, so a tag name is always set.
/// </summary>
protected void AssignTagName(BinaryFontReader reader, TableRecord record) {
switch (record.GetKnownTagIndex()) {
case 0: record.SetTagName(StringDecoder.GetString(1905221458)); break;
case 1: record.SetTagName(StringDecoder.GetString(1905221465)); break;
case 2: record.SetTagName(StringDecoder.GetString(1905221476)); break;
case 3: record.SetTagName(StringDecoder.GetString(1905221491)); break;
case 4: record.SetTagName(StringDecoder.GetString(1905221502)); break;
case 5: record.SetTagName(StringDecoder.GetString(1905221509)); break;
case 6: record.SetTagName(StringDecoder.GetString(1905221520)); break;
case 7: record.SetTagName(StringDecoder.GetString(1905221535)); break;
case 8: record.SetTagName(StringDecoder.GetString(1905221546)); break;
case 9: record.SetTagName(StringDecoder.GetString(1905221553)); break;
case 10: record.SetTagName(StringDecoder.GetString(1905221564)); break;
case 11: record.SetTagName(StringDecoder.GetString(1905221579)); break;
case 12: record.SetTagName(StringDecoder.GetString(1905221590)); break;
case 13: record.SetTagName(StringDecoder.GetString(1905221597)); break;
case 14: record.SetTagName(StringDecoder.GetString(1905221608)); break;
case 15: record.SetTagName(StringDecoder.GetString(1905221623)); break;
case 16: record.SetTagName(StringDecoder.GetString(1905205250)); break;
case 17: record.SetTagName(StringDecoder.GetString(1905205338)); break;
case 18: record.SetTagName(StringDecoder.GetString(1905205345)); break;
case 19: record.SetTagName(StringDecoder.GetString(1905205356)); break;
case 20: record.SetTagName(StringDecoder.GetString(1905205371)); break;
case 21: record.SetTagName(StringDecoder.GetString(1905205382)); break;
case 22: record.SetTagName(StringDecoder.GetString(1905205389)); break;
case 23: record.SetTagName(StringDecoder.GetString(1905205400)); break;
case 24: record.SetTagName(StringDecoder.GetString(1905205415)); break;
case 25: record.SetTagName(StringDecoder.GetString(1905205268)); break;
case 26: record.SetTagName(StringDecoder.GetString(1905205283)); break;
case 27: record.SetTagName(StringDecoder.GetString(1905205294)); break;
case 28: record.SetTagName(StringDecoder.GetString(1905205301)); break;
case 29: record.SetTagName(StringDecoder.GetString(1905205257)); break;
case 30: record.SetTagName(StringDecoder.GetString(1905205312)); break;
case 31: record.SetTagName(StringDecoder.GetString(1905187274)); break;
case 32: record.SetTagName(StringDecoder.GetString(1905187281)); break;
case 33: record.SetTagName(StringDecoder.GetString(1905187292)); break;
case 34: record.SetTagName(StringDecoder.GetString(1905187307)); break;
case 35: record.SetTagName(StringDecoder.GetString(1905187318)); break;
case 36: record.SetTagName(StringDecoder.GetString(1905187325)); break;
case 37: record.SetTagName(StringDecoder.GetString(1905196050)); break;
case 38: record.SetTagName(StringDecoder.GetString(1905195892)); break;
case 39: record.SetTagName(StringDecoder.GetString(1905195918)); break;
case 40: record.SetTagName(StringDecoder.GetString(1905205558)); break;
case 41: record.SetTagName(StringDecoder.GetString(1905205565)); break;
case 42: record.SetTagName(StringDecoder.GetString(1905205426)); break;
case 43: record.SetTagName(StringDecoder.GetString(1905195925)); break;
case 44: record.SetTagName(StringDecoder.GetString(1905195936)); break;
case 45: record.SetTagName(StringDecoder.GetString(1905205433)); break;
case 46: record.SetTagName(StringDecoder.GetString(1905195951)); break;
case 47: record.SetTagName(StringDecoder.GetString(1905195969)); break;
case 48: record.SetTagName(StringDecoder.GetString(1905195980)); break;
case 49: record.SetTagName(StringDecoder.GetString(1905187336)); break;
case 50: record.SetTagName(StringDecoder.GetString(1905195995)); break;
case 51: record.SetTagName(StringDecoder.GetString(1905205444)); break;
case 52: record.SetTagName(StringDecoder.GetString(1905196039)); break;
case 53: record.SetTagName(StringDecoder.GetString(1905205459)); break;
case 54: record.SetTagName(StringDecoder.GetString(1905205470)); break;
case 55: record.SetTagName(StringDecoder.GetString(1905205477)); break;
case 56: record.SetTagName(StringDecoder.GetString(1905196057)); break;
case 57: record.SetTagName(StringDecoder.GetString(1905196083)); break;
case 58: record.SetTagName(StringDecoder.GetString(1905205532)); break;
case 59: record.SetTagName(StringDecoder.GetString(1905205503)); break;
case 60: record.SetTagName(StringDecoder.GetString(1905205514)); break;
case 61: record.SetTagName(StringDecoder.GetString(1905205488)); break;
case 62: record.SetTagName(StringDecoder.GetString(1905187351)); break;
// Only this index reads from the reader; the four bytes sit between the flags byte and the
// lengths.
case 63: record.SetTagName(reader.ReadAscii(4)); break; //Arbitrary tag
}
}

/// <summary>
/// Writes each glyph to output and builds the matching offset table. Offsets use the current format
/// in state. The function switches to 32-bit offsets mid-way if the short form overflows. Example:
/// glyph sizes 0, 24 and 30 give offsets 0, 0, 24 and 54, written in format 0 as 0, 0, 12 and 27.
/// </summary>
protected void WriteGlyphTable(Stream output, WriteState state, int glyphCount, TtfFontWriter2.TableRecord headerTable, out byte[] locaData) {
int glyphSize;
int glyphOffset = 0;
glyphSize = 0;
MemoryStream locaStream = new MemoryStream();
int i;
GlyphEntry glyph;
BigEndianWriter glyphWriter = new BigEndianWriter(output, false);
try {
BigEndianWriter locaWriter = new BigEndianWriter(locaStream, false);
try {
for (i = 0; i < glyphCount; i++) {
glyph = state.Glyphs[i];
// Offsets trail by one glyph: each entry is the sum of all earlier sizes.
glyphOffset += glyphSize;
if (glyph is SimpleGlyph) {
// Empty simple glyphs write no bytes, so their entry equals the next glyph's start.
if (glyph.ContourCount == 0) glyphSize = 0;
else glyphSize = WriteSimpleGlyph(glyphWriter, (SimpleGlyph)glyph);
} else {
glyphSize = WriteCompositeGlyph(glyphWriter, (CompositeGlyph2)glyph);
}
// Passed by ref because WriteLocaEntry may replace the writer with a new one holding 32-bit
// entries.
WriteLocaEntry(ref locaWriter, (uint)glyphOffset, state, headerTable);
}
// The extra entry marks the end of the last glyph, giving glyphCount + 1 entries.
WriteLocaEntry(ref locaWriter, (uint)(glyphOffset + glyphSize), state, headerTable);
} finally {
// Reads the stream from the writer, not the local variable, so offsets rewritten after a switch
// are the ones returned.
locaStream = locaWriter.GetStream() as MemoryStream;
locaStream.Close();
locaData = locaStream.ToArray();
((IDisposable)locaWriter).Dispose();
}
} finally {
((IDisposable)glyphWriter).Dispose();
}
}

/// <summary>
/// Writes one simple glyph and returns its byte count, padded to even. The layout is: header,
/// contour end indexes, instruction length and bytes, one flag per point, every X delta, then every
/// Y delta.
/// </summary>
protected int WriteSimpleGlyph(BigEndianWriter writer, SimpleGlyph glyph) {
int size = WriteGlyphHeader(writer, glyph);
int count = glyph.ContourCount;
int i;
for (i = 0; i < count; i++) size += writer.WriteUInt16(glyph.ContourEnds[i]);
count = glyph.InstructionLength;
size += writer.WriteUInt16((ushort)count);
int j;
for (j = 0; j < count; j++) {
writer.WriteByte(glyph.Instructions[j]);
size++;
}
// Flags are only 1 or 0, so no short-vector or repeat bits are set and every coordinate below is
// written as a full 16-bit delta.
foreach (PointDelta point in glyph.Points) {
writer.WriteByte(GetOnCurveFlag(point));
size++;
}
foreach (PointDelta point in glyph.Points) size += writer.WriteInt16(point.DeltaX);
foreach (PointDelta point in glyph.Points) size += writer.WriteInt16(point.DeltaY);
// Even sizes keep every glyph offset even, which the halved short offsets need.
if (size % 2 != 0) {
writer.WriteByte(0);
size++;
}
return size;
}

/// <summary>
/// Writes the header and each component's flags and raw argument bytes, then instructions.
/// Instructions are written when a length was read or any component sets bit 8. A null instruction
/// array writes nothing after the length.
/// </summary>
protected int WriteCompositeGlyph(BigEndianWriter writer, CompositeGlyph2 glyph) {
int size = WriteGlyphHeader(writer, glyph);
ComponentEntry entry;
foreach (ComponentEntry component in glyph.Components) {
entry = component;
size += writer.WriteUInt16(entry.Flags);
writer.WriteBytes(entry.Arguments);
size += entry.Arguments.Length;
}
if (glyph.InstructionLength != 0 || glyph.Components.Exists(c => (c.Flags & 256u) != 0)) {
size += writer.WriteUInt16(glyph.InstructionLength);
foreach (byte instruction in glyph.Instructions ?? new byte[0]) {
writer.WriteByte(instruction);
size++;
}
}
if (size % 2 != 0) {
writer.WriteByte(0);
size++;
}
return size;
}

/// <summary>
/// Ten bytes: contour count then xMin, yMin, xMax, yMax, each as a signed 16-bit value.
/// </summary>
protected int WriteGlyphHeader(BigEndianWriter writer, GlyphEntry glyph) {
return writer.WriteInt16(glyph.ContourCount) + writer.WriteInt16(glyph.Bounds.GetXMin()) + writer.WriteInt16(glyph.Bounds.GetYMin()) + writer.WriteInt16(glyph.Bounds.GetXMax()) + writer.WriteInt16(glyph.Bounds.GetYMax());
}

/// <summary>
/// Only the on-curve bit is carried into the output flag.
/// </summary>
protected byte GetOnCurveFlag(PointDelta point) {
return (byte)(point.OnCurve ? 1 : 0);
}

/// <summary>
/// Format 0 stores the offset halved in 16 bits; format 1 stores it whole in 32 bits. Example:
/// offset 131072 halves to 65536, which does not fit, so the writer switches to long offsets.
/// </summary>
protected void WriteLocaEntry(ref BigEndianWriter writer, uint offset, WriteState state, TtfFontWriter2.TableRecord headerTable) {
if (state.IndexToLocFormat == 0) {
uint halfOffset = offset / 2;
if (halfOffset < 65536) writer.WriteUInt16((ushort)halfOffset);
else writer = SwitchToLongOffsets(writer, offset, state, headerTable);
} else {
writer.WriteUInt32Copy(offset);
}
}

/// <summary>
/// Turns the short entries written so far into 32-bit entries, appends the current offset, and
/// marks the format as long. The old writer is disposed and the new one is returned for further
/// entries.
/// </summary>
private BigEndianWriter SwitchToLongOffsets(BigEndianWriter writer, uint offset, WriteState state, TtfFontWriter2.TableRecord headerTable) {
MemoryStream stream = writer.GetStream() as MemoryStream;
stream.Close();
byte[] shortOffsets =  stream.ToArray();
((IDisposable)writer).Dispose();
BigEndianWriter longWriter = new BigEndianWriter(new MemoryStream(), false);
// Each 2-byte big-endian entry is doubled back to a byte offset. Example: bytes 0x00 0x0C give 12,
// written as 24.
for (int i = 0; i < shortOffsets.Length; i += 2) {
int value = (shortOffsets[i] << 8) + shortOffsets[i + 1];
longWriter.WriteUInt32Copy((uint)(value * 2));
}
longWriter.WriteUInt32Copy(offset);
// Changes the 16-bit field at bytes 50–51 of the table passed as headerTable from 0 to 1.
if ((headerTable.Data[50] << 8) + headerTable.Data[51] == 0) headerTable.Data[51] = 1;
// Later calls for this decode now take the 32-bit branch.
state.IndexToLocFormat = 1;
return longWriter;
}

/// <summary>
/// Bytes left between the reader's position and its end.
/// </summary>
protected long GetBytesRemaining(BinaryFontReader reader) {
return reader.GetLength() - reader.GetPosition();
}

/// <summary>
/// Reads a 1–3 byte packed unsigned value. Code 253 means a 16-bit big-endian value follows. Code
/// 255 adds 253 to the next byte, and 254 adds 506. Any other byte is the value itself. Examples:
/// 255,10 gives 263, and 254,0 gives 506.
/// </summary>
protected ushort ReadPackedUInt16(BinaryFontReader reader) {
byte code = reader.ReadUInt8Checked();
ushort value;
if (code == 253) {
value = reader.ReadUInt8Checked();
value <<= 8;
value &= 65280;
ushort low = reader.ReadUInt8Checked();
value |= (ushort)(low & 255);
} else if (code == 255) {
value = reader.ReadUInt8Checked();
value += 253;
} else if (code == 254) {
value = reader.ReadUInt8Checked();
value += 506;
} else {
value = code;
}
return value;
}

/// <summary>
/// Reads an unsigned value 7 bits per byte, high bits first. A set top bit means another byte
/// follows. Example: 0x81 0x00 gives 128, and 0x3F gives 63. It returns false instead of throwing,
/// and result is 0 then.
/// </summary>
protected bool TryReadBase128(BinaryFontReader reader, out uint result) {
uint accumulator = 0;
result = 0;
for (int i = 0; i < 5; i++) {
byte data = reader.ReadUInt8Checked();
if (i == 0) {
// A leading 0x80 would only add a zero group, so it is rejected.
if (data == 128) return false;
}
// If any of the top seven bits is already set, the next 7-bit shift would overflow 32 bits.
if ((accumulator & 4261412864u) != 0) return false;
accumulator <<= 7;
accumulator |= (uint)(data & 127);
if ((data & 128) == 0) {
result = accumulator;
return true;
}
}
// Five bytes without a terminating byte is rejected.
return false;
}

/// <summary>
/// Same packed decoding as the reader overload, but bytes come from a delegate so it can draw from
/// any of the glyph streams.
/// </summary>
protected ushort ReadPackedUInt16(ReadByteDelegate readByte) {
byte code = readByte();
ushort value;
if (code == 253) {
value = readByte();
value <<= 8;
value &= 65280;
ushort low = readByte();
value |= (ushort)(low & 255);
} else if (code == 255) {
value = readByte();
value += 253;
} else if (code == 254) {
value = readByte();
value += 506;
} else {
value = code;
}
return value;
}

/// <summary>
/// Same base-128 rules as the reader overload, fed by a delegate.
/// </summary>
protected bool TryReadBase128(ReadByteDelegate readByte, out uint result) {
uint accumulator = 0;
result = 0;
for (int i = 0; i < 5; i++) {
byte data = readByte();
if (i == 0) {
if (data == 128) return false;
}
if ((accumulator & 4261412864u) != 0) return false;
accumulator <<= 7;
accumulator |= (uint)(data & 127);
if ((data & 128) == 0) {
result = accumulator;
return true;
}
}
return false;
}

/// <summary>
/// Parameterless byte source; ReaderContext methods bind a reader and cursor to fit it.
/// </summary>
protected delegate byte ReadByteDelegate();

/// <summary>
/// Big-endian decoders over a byte array at a given offset; FontHeaderReader reads its header
/// fields with them.
/// </summary>
private static class BigEndianReader {
////Bytes (high order first) of an unsigned to short.
public static ushort ReadUInt16(byte[] data, int offset) {
return (ushort)((data[offset] << 8) + data[offset + 1]);
}

////Bytes (high order first) of an unsigned int.
public static uint ReadUInt32(byte[] data, int offset) {
// The int sum goes negative when the top byte is 0x80 or more; the cast back to uint keeps the bit
// pattern in the default unchecked context.
return (uint)((data[offset] << 24) + (data[offset + 1] << 16) + (data[offset + 2] << 8) + data[offset + 3]);
}

////Bytes (high order first) of an unsigned long.
public static ulong ReadUInt64(byte[] data, int offset) {
return (ulong)data[offset] << 56 | (ulong)data[offset + 1] << 48 | (ulong)data[offset + 2] << 40 | (ulong)data[offset + 3] << 32 |
    (ulong)data[offset + 4] << 24 | (ulong)data[offset + 5] << 16 | (ulong)data[offset + 6] << 8 | data[offset + 7];
}

////Bytes (high order first) of a signed int.
public static int ReadInt32(byte[] data, int offset) {
uint value = ReadUInt32(data, offset);
return (int)value;
}

////Bytes (high order first) of a signed short.
public static short ReadInt16(byte[] data, int offset) {
short value = (short)ReadUInt16(data, offset);
return value;
}

////Bytes (high order first) of a signed long.
public static long ReadInt64(byte[] data, int offset) {
return (long)ReadUInt64(data, offset);
}

////Bytes (high order first) of a float.
public static float ReadFixed(byte[] data, int offset) {
// A 16.16 fixed value: signed whole part plus the low word over 65536. Example: 0x00018000 gives
// 1.5.
return ReadInt16(data, offset) + ReadUInt16(data, offset + 2) / 65536f;
}

////Bytes (high order first) of an unsigned byte.
public static byte ReadByte(byte[] data, int offset) {
return data[offset];
}
}

/// <summary>
/// Fields shared by both glyph kinds. InstructionLength is what the writers emit as the count, and
/// Instructions may stay null when it is 0.
/// </summary>
protected class GlyphEntry {
public GlyphEntry(short contourCount) {
ContourCount = contourCount;
}

public short ContourCount;
public BoundingBox Bounds;
public ushort InstructionLength;
public byte[] Instructions;
}

/// <summary>
/// Shared between reading and rebuilding. Index fields stay -1 until ReadTableData meets the
/// matching transformed table. IndexToLocFormat is set by ReadGlyphs and may be flipped to 1 by
/// SwitchToLongOffsets.
/// </summary>
protected sealed class WriteState {
public List<GlyphEntry> Glyphs;
public int GlyfIndex = -1;
public int GlyfOffset = -1;
public int LocaIndex = -1;
public ushort IndexToLocFormat;
}

/// <summary>
/// Parses the same glyph-stream header as FontDataReader, directly from the byte array. It reads
/// fixed field positions and derives where each stream starts relative to start.
/// </summary>
protected sealed class FontHeaderReader {
public FontHeaderReader(byte[] buffer, int start, int size) {
data = buffer;
offset = start;
length = size;
version = Woff2Codec.BigEndianReader.ReadFixed(buffer, start);
numGlyphs = Woff2Codec.BigEndianReader.ReadUInt16(buffer, start + 4);
indexFormat = Woff2Codec.BigEndianReader.ReadUInt16(buffer, start + 6);
contourStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 8);
pointsStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 12);
flagStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 16);
glyphStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 20);
compositeStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 24);
bboxStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 28);
instructionStreamSize = Woff2Codec.BigEndianReader.ReadUInt32(buffer, start + 32);
// The header is 36 bytes: a 4-byte version, two 16-bit fields, and seven 32-bit sizes. The first
// stream starts right after it.
contourStreamOffset = 20 + 2 * 8;
pointsStreamOffset = contourStreamOffset + (int)contourStreamSize;
flagStreamOffset = pointsStreamOffset + (int)pointsStreamSize;
glyphStreamOffset = flagStreamOffset + (int)flagStreamSize;
compositeStreamOffset = glyphStreamOffset + (int)glyphStreamSize;
bboxBitmapOffset = compositeStreamOffset + (int)compositeStreamSize;
// One bitmap bit per glyph, rounded up to whole 32-bit words. Example: 100 glyphs give (100+31)/32
// floored to 4 words, so 16 bytes.
bboxBitmapSize = (uint)(4 * Math.Floor((numGlyphs + 31) / 32d));
bboxStreamOffset = bboxBitmapOffset + (int)bboxBitmapSize;
// The stored bbox size includes the bitmap, so the bitmap is removed to get the box data alone.
bboxStreamSize -= bboxBitmapSize;
instructionStreamOffset = bboxStreamOffset + (int)bboxStreamSize;
}

/// <summary>
/// Contour count of glyph index, two bytes per glyph from the first stream.
/// </summary>
public short ReadIndexEntry(int index) {
return BigEndianReader.ReadInt16(data, offset + contourStreamOffset + 2 * index);
}

/// <summary>
/// Same packed 16-bit rules as the codec's overloads, reading from a byte array starting at start.
/// </summary>
private ushort ReadPackedUInt16(byte[] buffer, int start) {
byte code;
ushort value, low;
int position = start;
code = buffer[position];
position++;
if (code == 253) {
value = buffer[position];
position++;
value <<= 8;
value &= 0xFF00;
low = buffer[position];
position++;
value |= (ushort)(low & 0x00FF);
} else if (code == 255) {
value = buffer[position];
position++;
value += 253;
} else if (code == 254) {
value = buffer[position];
position++;
value += 506;
} else {
value = code;
}
return value;
}

private byte[] data;
private int offset, length;
private float version;
private ushort numGlyphs, indexFormat;
private uint contourStreamSize, pointsStreamSize, flagStreamSize, glyphStreamSize, compositeStreamSize, bboxStreamSize, instructionStreamSize, bboxBitmapSize;
private int contourStreamOffset, pointsStreamOffset, flagStreamOffset, glyphStreamOffset, compositeStreamOffset, bboxBitmapOffset, bboxStreamOffset, instructionStreamOffset;
}

/// <summary>
/// Reads the glyph streams of one transformed table through a BinaryFontReader. Every read seeks
/// first, so calls into different streams can be interleaved. The stream-to-field mapping is:
/// ReadFlagByte uses the points region with FlagOffset; ReadCoordinateByte uses the flag region
/// with CoordinateOffset; ReadInstructionBytes uses the glyph region with InstructionOffset;
/// composite reads use ArgumentOffset; ReadBounds uses BoundsOffset; trailing reads use the
/// instruction region with TrailingOffset.
/// </summary>
protected sealed class FontDataReader : IDisposable {
public FontDataReader(byte[] buffer, int start, int size) {
data = buffer;
offset = start;
length = size;
source = new Aspose.Font.Sources.ByteContentStreamSource(buffer);
reader = new BinaryFontReader(source);
reader.SeekTo(offset);
version = reader.ReadFixed();
numGlyphs = reader.ReadUInt16();
indexFormat = reader.ReadUInt16();
contourStreamSize = reader.ReadUInt32();
pointsStreamSize = reader.ReadUInt32();
flagStreamSize = reader.ReadUInt32();
glyphStreamSize = reader.ReadUInt32();
compositeStreamSize = reader.ReadUInt32();
bboxStreamSize = reader.ReadUInt32();
instructionStreamSize = reader.ReadUInt32();
// Offsets are kept relative to the table start, so every seek adds offset back.
contourStreamOffset = (int)reader.GetPosition() - offset;
pointsStreamOffset = contourStreamOffset + (int)contourStreamSize;
flagStreamOffset = pointsStreamOffset + (int)pointsStreamSize;
glyphStreamOffset = flagStreamOffset + (int)flagStreamSize;
compositeStreamOffset = glyphStreamOffset + (int)glyphStreamSize;
bboxBitmapOffset = compositeStreamOffset + (int)compositeStreamSize;
bboxBitmapSize = (uint)(4 * Math.Floor((numGlyphs + 31) / 32d));
bboxStreamOffset = bboxBitmapOffset + (int)bboxBitmapSize;
// The bbox size still includes the bitmap here, so it is subtracted only when locating the
// instruction stream.
instructionStreamOffset = bboxStreamOffset + (int)(bboxStreamSize - bboxBitmapSize);
}

public ushort GetGlyphCount() {
return numGlyphs;
}

public ushort GetLocaFormat() {
return indexFormat;
}

/// <summary>
/// True when the instruction stream has zero length; ReadInstructions checks this before reading
/// any bytes.
/// </summary>
public bool IsFlagsEmpty() {
return instructionStreamSize == 0;
}

public short ReadContourCount(int index) {
reader.SeekTo(offset + contourStreamOffset + 2 * index);
return reader.ReadInt16();
}

public byte ReadFlagByte(ReadCursor cursor) {
reader.SeekTo(offset + pointsStreamOffset + cursor.FlagOffset);
byte value = reader.ReadUInt8Checked();
cursor.FlagOffset += 1;
return value;
}

/// <summary>
/// Reads at an explicit position in the flag region without moving any cursor.
/// </summary>
public byte ReadCoordinateByte(int position) {
reader.SeekTo(offset + flagStreamOffset + position);
byte value = reader.ReadUInt8Checked();
return value;
}

public byte ReadCoordinateByte(ReadCursor cursor) {
byte value = ReadCoordinateByte(cursor.CoordinateOffset);
cursor.CoordinateOffset += 1;
return value;
}

/// <summary>
/// The bitmap is read most significant bit first. Example: glyph 10 reads byte 1 and asks for bit
/// number 7 - 2 = 5.
/// </summary>
public bool IsBitSet(int glyphIndex) {
int bit;
int byteIndex = (int)Math.Floor(glyphIndex / 8d);
int position = offset + bboxBitmapOffset + byteIndex;
reader.SeekTo(position);
byte bits = reader.ReadUInt8Checked();
bit = 7 - glyphIndex % 8;
bool isSet = ComparisonHelpers.IsBitSet(bits, bit);
return isSet;
}

/// <summary>
/// Each stored box is four signed 16-bit values, so the cursor moves 8 bytes.
/// </summary>
public BoundingBox ReadBounds(ReadCursor cursor) {
reader.SeekTo(offset + bboxStreamOffset + cursor.BoundsOffset);
short xMin = reader.ReadInt16();
short yMin = reader.ReadInt16();
short xMax = reader.ReadInt16();
short yMax = reader.ReadInt16();
cursor.BoundsOffset += 8;
return new BoundingBox(xMin, yMin, xMax, yMax);
}

public byte ReadTrailingByte(int position) {
reader.SeekTo(offset + instructionStreamOffset + position);
byte value = reader.ReadUInt8Checked();
return value;
}

public byte ReadTrailingByte(ReadCursor cursor) {
reader.SeekTo(offset + instructionStreamOffset + cursor.TrailingOffset);
byte value = reader.ReadUInt8Checked();
cursor.TrailingOffset += 1;
return value;
}

/// <summary>
/// Advances by the number of bytes actually returned, not by count.
/// </summary>
public byte[] ReadTrailingBytes(ReadCursor cursor, int count) {
reader.SeekTo(offset + instructionStreamOffset + cursor.TrailingOffset);
byte[] bytes = reader.ReadBytes(count);

cursor.TrailingOffset += bytes.Length;
return bytes;
}

/// <summary>
/// The glyph region holds point deltas and instruction lengths in glyph order.
/// </summary>
public byte[] ReadInstructionBytes(ReadCursor cursor, int count) {
// Offset for the first coordinate 
reader.SeekTo(offset + glyphStreamOffset + cursor.InstructionOffset);
byte[] bytes = reader.ReadBytes(count);

cursor.InstructionOffset += bytes.Length;
return bytes;
}

public byte[] ReadArgumentBytes(ReadCursor cursor, int count) {
// Offset to next token
reader.SeekTo(offset + compositeStreamOffset + cursor.ArgumentOffset);
byte[] bytes = reader.ReadBytes(count);
cursor.ArgumentOffset += bytes.Length;
return bytes;
}

/// <summary>
/// Flags and arguments share one cursor, so each component's flags precede its argument bytes.
/// </summary>
public ushort ReadComponentFlags(ReadCursor cursor) {
// Offset to next token
reader.SeekTo(offset + compositeStreamOffset + cursor.ArgumentOffset);
ushort flags = reader.ReadUInt16();
cursor.ArgumentOffset += 2;
return flags;
}

private byte[] data;
private int offset, length;
private bool disposed;
private BinaryFontReader reader;
private Aspose.Font.Sources.StreamSource source;
private float version;
private ushort numGlyphs, indexFormat;
private uint contourStreamSize, pointsStreamSize, flagStreamSize, glyphStreamSize, compositeStreamSize, bboxStreamSize, instructionStreamSize, bboxBitmapSize;
private int contourStreamOffset, pointsStreamOffset, flagStreamOffset, glyphStreamOffset, compositeStreamOffset, bboxBitmapOffset, bboxStreamOffset, instructionStreamOffset;

/// <summary>
/// Drops the reader and disposes the font stream only when the source reports it must be closed.
/// The disposed flag makes repeat calls do nothing.
/// </summary>
void IDisposable.Dispose() {
if (!disposed) {
reader = null;

if (source.MustCloseAfterUse()) {
source.GetFontStream().Dispose();
}

disposed = true;
}
}

/// <summary>
/// Binds a reader and cursor so stream reads fit the parameterless ReadByteDelegate used by the
/// packed-value decoders.
/// </summary>
public sealed class ReaderContext {
public ReaderContext(FontDataReader reader, ReadCursor cursor) {
this.reader = reader;
this.cursor = cursor;
}

public FontDataReader GetReader() {
return reader;
}

public ReadCursor GetContext() {
return cursor;
}

public byte ReadInstructionLengthByte() {
return reader.ReadInstructionBytes(cursor, 1)[0];
}

public byte ReadPointFlag() {
return reader.ReadFlagByte(cursor);
}

private FontDataReader reader;
private ReadCursor cursor;
}
}

/// <summary>
/// Constructor order is left, bottom, right, top, which map to xMin, yMin, xMax, yMax.
/// </summary>
protected sealed class BoundingBox {
public BoundingBox(short left, short bottom, short right, short top) {
xMin = left;
xMax = right;
yMin = bottom;
yMax = top;
}

public short GetXMin() {
return xMin;
}

public short GetYMin() {
return yMin;
}

public short GetXMax() {
return xMax;
}

public short GetYMax() {
return yMax;
}

private short xMin, xMax, yMin, yMax;
}

/// <summary>
/// One directory entry: the flags byte, the resolved tag, and up to two lengths.
/// </summary>
protected sealed class TableRecord {
public string GetTagName() {
return tagName;
}

public void SetTagName(string value) {
tagName = value;
}

public byte GetFlags() {
return flags;
}

public void SetFlags(byte value) {
flags = value;
}

public uint GetOrigLength() {
return origLength;
}

public void SetOrigLength(uint value) {
origLength = value;
}

public uint GetCompLength() {
return compLength;
}

public void SetCompLength(uint value) {
compLength = value;
}

/// <summary>
/// The low 6 bits pick the tag, so the value is 0–63.
/// </summary>
public uint GetKnownTagIndex() {
int index = flags & 63;
return (uint)index;
}

/// <summary>
/// The top two bits are left in place, so the result is 0, 64, 128 or 192.
/// </summary>
public uint GetTransformBits() {
int bits = flags & 192;
return (uint)bits;
}

/// <summary>
/// For the two tags compared here, a transform value of 192 means untransformed and any other value
/// means transformed. For every other tag, only 0 means untransformed. The tag name must be set
/// first.
/// </summary>
public bool IsTransformed() {
uint bits = GetTransformBits();
if (tagName.Equals(StringDecoder.GetString(1905221564)) || tagName.Equals(StringDecoder.GetString(1905221579))) {
if (bits == 192) return false;
} else {
// Bit 6-7 set to 0
if (bits == 0) return false;
}
return true;
}

private byte flags;

////Identifies the 4 byte tag of the font table.
private string tagName;

////Length of the original font table.
private uint origLength;

/// <summary>
/// Bytes a transformed table occupies in the stream; left 0 for untransformed records.
/// </summary>
private uint compLength;
}

/// <summary>
/// Components are kept in read order and written back in that order.
/// </summary>
protected sealed class CompositeGlyph2 : GlyphEntry {
public CompositeGlyph2(short contourCount) : base(contourCount) {
}

public List<ComponentEntry> Components = new List<ComponentEntry>();
}

/// <summary>
/// Offsets from the previous point, or from the origin for the first point.
/// </summary>
protected sealed class PointDelta {
public PointDelta(short deltaX, short deltaY, bool onCurve) {
DeltaX = deltaX;
DeltaY = deltaY;
OnCurve = onCurve;
}

public short DeltaX, DeltaY;
public bool OnCurve;
}

/// <summary>
/// ContourEnds holds one inclusive end index per contour into Points.
/// </summary>
protected sealed class SimpleGlyph : GlyphEntry {
public SimpleGlyph(short contourCount) : base(contourCount) {
}

public ushort[] ContourEnds;
public PointDelta[] Points;
}

/// <summary>
/// Arguments holds the raw bytes after the flags, including the glyph index.
/// </summary>
protected sealed class ComponentEntry {
public ushort Flags;
public byte[] Arguments;
}

/// <summary>
/// Byte positions within each stream, all starting at 0 and advanced by the FontDataReader methods
/// that take the cursor.
/// </summary>
protected sealed class ReadCursor {
public int FlagOffset;
public int CoordinateOffset;
public int InstructionOffset;
public int ArgumentOffset;
public int BoundsOffset;
public int TrailingOffset;
}
}
