/*
 * Decodes a halftone region. ReadHeader unpacks a flag byte and the grid geometry into fields, so
 * it must run before Decode uses them. Decode fetches the single referred pattern set and decodes
 * one gray-coded index per grid cell, reading them as a series of bit planes. It then composes the
 * chosen pattern at each cell's position onto a region bitmap.
 */
using System;
internal sealed class BitmapDecoder : FilterBase { private int flags;
private bool useMmr;
private int template;
private bool enableSkip;
private BlendMode2 combinationOperator;
private bool defaultPixel;
private int gridWidth;
private int gridHeight;
private int gridX;
private int gridY;
private int vectorX;
private int vectorY;
protected override void ReadHeader()
{base.ReadHeader();
// Flag bits: bit 0 selects MMR, bits 1–2 the template, bit 3 enables skipping, bits 4–6 the
// combination operator and bit 7 the default pixel. For flags 0x25 this gives MMR on, template 2,
// skip off, operator 2 and default pixel off.
flags = BitReader.ReadInt(1);
useMmr = ((flags & 1) != 0);
template = ((flags >> 1) & 3);
enableSkip = ((flags >> 3) & 1) != 0;
combinationOperator = (BlendMode2)((flags >> 4) & 7);
defaultPixel = ((flags >> 7) & 1) != 0;
// The grid size is read as 4-byte values and the vector as 2-byte values. Decode shifts each
// position sum right by 8, so origin and vector carry 8 fractional bits.
gridWidth = BitReader.ReadInt(4);
gridHeight = BitReader.ReadInt(4);
gridX = BitReader.ReadInt(4);
gridY = BitReader.ReadInt(4);
vectorX = BitReader.ReadInt(2);
vectorY = BitReader.ReadInt(2);}
protected override Bitmap2 Decode()
{if (GetReferredSegments().Length != 1) throw new Exception(StringTable2.GetString2(-1500181362));
RasterImage2? patterns;
ValueObject segment = BitReader.GetSegment(GetReferredSegments()[0]); patterns = null; if (segment is RasterImage2 found) { patterns = found; } else throw new Exception(StringTable2.GetString2(-1500181415));
int patternWidth = patterns.GetPatternWidth();
int patternHeight = patterns.GetPatternHeight();
var region = new Bitmap2(GetRegionWidth(), GetRegionHeight());
// The arithmetic context is reset and the decoder started only on the non-MMR path, before any
// plane is read.
if (!useMmr) { BitReader.ResetContext(template, null); BitReader.GetDecoder().Start(); }
// The fill happens before composing, so patterns are combined over the default background.
if (defaultPixel) { region.Fill(); }
// The size product is checked in long arithmetic because values is allocated as gridWidth *
// gridHeight ints.
if (gridWidth < 0 || gridHeight < 0 || (long)gridWidth * gridHeight > int.MaxValue) throw new Exception("Invalid halftone grid size.");
Bitmap2? skip = null;
int bitsPerValue = 0;
int count = 1;
// bitsPerValue is the ceiling of log2 of the pattern count. With 5 patterns, count goes 1→2→4→8
// and bitsPerValue becomes 3; a single pattern gives 0 planes, so every index stays 0.
while (count < patterns.GetPatternCount()) { count <<= 1; bitsPerValue++; }
if (enableSkip) { skip = new Bitmap2(gridWidth, gridHeight);
// Shifting applies to the whole sum, since + binds tighter than >>. With gridX 0, vectorX 256 and
// vectorY 0, x equals column and y equals row. A cell is marked skipped when its pattern would lie
// entirely outside the region.
for (var row = 0; row < gridHeight; row++) { for (var column = 0; column < gridWidth; column++) { var x = gridX + row * vectorY + column * vectorX >> 8;
var y = gridY + row * vectorX - column * vectorY >> 8; if (x + patternWidth <= 0 || x >= GetRegionWidth() || y + patternHeight <= 0 || y >= GetRegionHeight()) { skip.SetPixel(column, row, true); } else { skip.SetPixel(column, row, false); } } }}
var values = new int[gridWidth * gridHeight];
sbyte[] adaptiveX = { 3, -3, 2, -2 };
sbyte[] adaptiveY = { -1, -1, -2, -2 };
int plane = bitsPerValue - 1;
while (plane >= 0) { var bits = DitherEngine.DecodeBitmap(BitReader, useMmr, gridWidth, gridHeight, template, false, enableSkip, skip, adaptiveX, adaptiveY, -1);
// Planes arrive most significant first and hold a Gray code; each new bit is XORed with the
// previous low bit. Planes 1 then 1 give 0<<1|1 = 1, then 1<<1|(1^1) = 2.
var index = 0; for (var row = 0; row < gridHeight; row++) { for (var column = 0; column < gridWidth; column++) { values[index] = values[index] << 1 | bits.GetPixel(column, row) ^ (values[index] & 1);
index++; } } plane--; }
var position = 0;
for (var row = 0; row < gridHeight; row++) { for (var column = 0; column < gridWidth; column++) { int x = gridX + row * vectorY + column * vectorX >> 8;
// Skipped cells still advance position, keeping values aligned with row-major cell order.
int y = gridY + row * vectorX - column * vectorY >> 8; if (!enableSkip || skip.GetPixel(column, row) == 0) { if (values[position] < 0 || values[position] >= patterns.GetPatternCount()) throw new Exception("Invalid halftone pattern index.");
var pattern = patterns.GetPattern(values[position]);
region.Compose(pattern, x, y, combinationOperator); } position++; } }
return region;}    }
