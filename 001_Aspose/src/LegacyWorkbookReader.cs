/*
 * Reads an older binary workbook stream. LoadFromStream peeks at the first record to choose
 * between the base reader and this class's own loop. ReadRecord decodes one cell record into a
 * number, string, boolean, error or formula. The current record's length and payload live in the
 * inherited bwwf and bwwg fields, which ReadRecordHeader fills and the other methods read.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;

internal class LegacyWorkbookReader : ex
{
 internal LegacyWorkbookReader(Workbook workbook, LoadOptions options, int version) : base(workbook, options, version)
 {
  workbook.Worksheets.cjbv = 1;
 }
 internal override void LoadFromStream(Stream stream)
 {
  BinaryStreamReader reader = new BinaryStreamReader(stream);
  int recordVersion = 0;
  // The first record is read only to inspect it. The stream then moves back by its length plus the
  // 4 header bytes, so whichever reader runs next starts at that record.
  if (stream.CanRead)
  {
   byte[] buffer = new byte[2];
   if (reader.ReadUInt16(buffer) != 0x0809)
   {
    throw new CellsException(ExceptionType.IO, StringTable.xjd(-301927764));
   } bwwf = reader.ReadUInt16(buffer);
   // A declared length beyond the stream length ends loading without reading any records.
   if (bwwf > stream.Length)
   {
    return;
   } if (bwwf < 4)
   {
    throw new CellsException(ExceptionType.IO, StringTable.xjd(-301927764));
   } bwwg = new byte[bwwf];
   reader.ReadBytes(bwwg);
   if (bwwf == 8 && bwwg[0] == 0 && bwwg[1] == 0)
   {
    lpr = Encoding.Default;
   } reader.SeekRelative(-(bwwf + 4));
   recordVersion = BitConverter.ToInt16(bwwg, 2);
  }
  // A version field of 5, read as a 16-bit value at byte offset 2 of the first payload, hands the
  // whole stream to the base reader.
  if (recordVersion == 5)
  {
   base.LoadFromStream(stream);
   return;
  }
  this.bwyn(reader);
  this.lqk();
 }
 internal override void ReadPrintHeadings(BinaryStreamReader reader)
 {
  this.bwxk(reader, 1);
  ActiveWorkbookHost.cbnj().PrintHeadings = bwwg[0] != 0;
 }
 internal override void ReadPrintGridlines(BinaryStreamReader reader)
 {
  this.bwxk(reader, 1);
  ActiveWorkbookHost.cbnj().PrintGridlines = bwwg[0] != 0;
 }
 virtual internal int GetVersion(byte[] data, int offset)
 {
  return 15;
 }
 /// <summary>
 /// Reads a two-byte length into bwwf and that many bytes into bwwg. The minLength check comes
 /// before the end-of-stream check, and at end of stream or for zero length bwwg becomes null.
 /// </summary>
 internal int ReadRecordHeader(BinaryStreamReader reader, int minLength)
 {
  bwwf = reader.ReadUInt16(bwvs);
  if (bwwf < minLength)
  {
   throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301927796));
  } if (reader.endOfStream)
  {
   bwwf = 0; bwwg = null; return bwwf;
  } if (bwwf != 0)
  {
   bwwg = new byte[bwwf];
   reader.ReadBytes(bwwg);
  }
  else
  {
   bwwg = null;
  } return bwwf;
 }
 /// <summary>
 /// Guards the fixed-offset reads in ReadRecord against payloads that are short or missing.
 /// </summary>
 private void RequireLength(int length)
 {
  if (bwwf < length || bwwg == null || bwwg.Length < length)
  {
   throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301927796));
  }
 }
 internal override bool ReadRecord(BinaryStreamReader reader)
 {
  this.ReadRecordHeader(reader, 0);
  // A zero-length record returns true, and payloads under 6 bytes are skipped with false.
  if (bwwf == 0)
  {
   return true;
  } if (bwwf < 6)
  {
   return false;
  } if (this.uup(BitConverter.ToUInt16(bwwg, 0)) && this.cawp(bwwg[2]))
  {
   // Type-specific cell data starts at offset 7. GetVersion here ignores its arguments and returns
   // 15, and it is virtual so a subclass can supply another index.
   int index = GetVersion(bwwg, 4);
   int offset = 7;
   switch (bwwe)
   {
    case 1:
     cawr(index);
     caws();
     break;
    case 2:
     RequireLength(offset + 2);
     uup(index, ValueKind5.Number, (double)BitConverter.ToUInt16(bwwg, offset));
     break;
    case 3:
     RequireLength(offset + 8);
     uup(index, ValueKind5.Number, BitConverter.ToDouble(bwwg, offset));
     break;
    case 4:
     string text = string.Empty;
     if (offset < bwxq())
     {
      bwwi[0] = offset;
      text = this.lqo(bwwg, bwwi);
      if (text == null)
      {
       text = string.Empty;
      }
     } uup(index, text);
     break;
    case 5:
     RequireLength(offset + 2);
     // A zero second byte marks a boolean and any other value an error code. Each kind is refused
     // with false when cavx or cavy is off.
     if (bwwg[offset + 1] == 0)
     {
      if (!this.cavx)
      {
       return false;
      } this.uup(index, ValueKind5.Boolean, (bwwg[offset] != 0 ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse));
     }
     else
     {
      if (!this.cavy)
      {
       return false;
      } this.uup(index, ValueKind5.Error, (ValueConverter.ByteToObject(bwwg[offset])));
     } break;
    case 7:
     // Formula records carry row and column in the first four bytes and the formula bytes from
     // offset 16, so at least 16 bytes are required.
     RequireLength(16);
     ushort cellRow = BitConverter.ToUInt16(bwwg, 0);
     int cellColumn = BitConverter.ToUInt16(bwwg, 2);
     byte[] formula = new byte[bwwf - 16];
     Array.Copy(bwwg, 16, formula, 0, formula.Length);
     formula = lqf(formula);
     FormulaCell cell = new FormulaCell(cellRow, cellColumn);
     cell.avcy = formula;
     cell.avcz = ValueKind5.None;
     // Formulas starting with bytes 5, 0 and then 1 (or 2 when cavm is set) are offered to bfwh
     // first, and a true result skips cawo.
     if (formula != null && formula.Length >= 3 && formula[0] == 5 && formula[1] == 0)
     {
      if (formula[2] == 1 || (cavm && formula[2] == 2))
      {
       if (bfwh(index, cell))
       {
        return false;
       }
      }
     }
     cawo(index, cell);
     break;
    default:
     this.bwxo(reader); break;
   }
  } return false;
 }
}
