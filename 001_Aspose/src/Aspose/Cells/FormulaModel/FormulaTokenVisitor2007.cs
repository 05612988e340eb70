/*
 * Reads, rewrites and skips the tokens of one formula held in a byte array, using the layout with
 * 4-byte rows and 2-byte columns. The top two bits of each column word are flags: 0x8000 marks a
 * relative row and 0x4000 a relative column, and the low 14 bits hold the column index. Two
 * cursors share the buffer: _startPos walks the token stream and _additionalDataPos walks the
 * trailing data that holds array constants. ResetFormula must run first. Each Read, Write, Update,
 * Shift, Reverse or Process call works at the current _startPos and moves it past the data it
 * handled, so calls must follow token order.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Text;
namespace Aspose.Cells.FormulaModel
{
	internal class FormulaTokenVisitor2007 : FormulaTokenVisitor
	{
		/// <summary>
		/// Returns a new, empty visitor of the same layout; no buffer or cursor state is carried
		/// over, so the caller must call ResetFormula on it.
		/// </summary>
		public override FormulaTokenVisitor DeriveInstance()
		{
			return new FormulaTokenVisitor2007();
		}
		public override bool IsXlsFormula
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// A negative endPos means the buffer at offset starts with a 4-byte token-stream length.
		/// For example, offset 10 with a stored length of 20 gives _startPos 14 and _endPos 34, and
		/// the additional data starts at 38, after a further 4-byte field. Otherwise offset and
		/// endPos bound the tokens directly, and additional data starts at endPos.
		/// </summary>
		public override void ResetFormula(byte[] formula, int offset, int endPos)
		{
			this._formula = formula;
			if (endPos < 0)
			{
				this._startPos = offset + 4;
				this._endPos = this._startPos + BitConverter.ToInt32(this._formula, offset);
				this._additionalDataPos = this._endPos + 4;
			}
			else
			{
				this._startPos = offset;
				this._endPos = endPos;
				this._additionalDataPos = this._endPos;
			}
		}
		/// <summary>
		/// The size of an address body (4-byte row plus 2-byte column) without the leading token
		/// byte; it matches how far WriteAddressA, UpdateAddressA and ShiftAddressB advance.
		/// </summary>
		public override int AddressDataSize
		{
			get
			{
				return 6;
			}
		}
		/// <summary>
		/// The size of a range body (two rows, then two columns) without the leading token byte;
		/// the range Write, Update, Shift and Reverse methods advance by this.
		/// </summary>
		public override int RangeDataSize
		{
			get
			{
				return 12;
			}
		}
		public override int ReadRow()
		{
			int result = BitConverter.ToInt32(this._formula, this._startPos);
			this._startPos += 4;
			return result;
		}
		public override void WriteRow(int rowIndex)
		{
			this._startPos += PalConvertUtil.ToBytes(this._formula, this._startPos, rowIndex);
		}
		public override int ReadColumn()
		{
			// Masking with 16383 removes the two flag bits, so only the column index is returned.
			int result = (int)(BitConverter.ToUInt16(this._formula, this._startPos) & 16383);
			this._startPos += 2;
			return result;
		}
		public override void WriteColumn(int columnIndex)
		{
			// The flag bits are taken from the existing high byte (offset +1) and shifted back
			// into place, so writing a new index keeps the relative flags.
			this._startPos += PalConvertUtil.ToBytes(this._formula, this._startPos, (short)(columnIndex | (int)((this._formula[this._startPos + 1] & 192) << 8)));
		}
		public override byte AddressRelativeFlag
		{
			get
			{
				// Byte +5 is the high byte of the column word in a 6-byte address body, so it
				// holds the 0x80 row and 0x40 column flags. This assumes _startPos is already past
				// the token byte.
				return this._formula[this._startPos + 5];
			}
		}
		public override byte RangeStartRelativeFlag
		{
			get
			{
				// Bytes +9 and +11 are the high bytes of the start and end column words in a
				// 12-byte range body.
				return this._formula[this._startPos + 9];
			}
		}
		public override byte RangeEndRelativeFlag
		{
			get
			{
				return this._formula[this._startPos + 11];
			}
		}
		public override RangeReference ReadHeaderAddress()
		{
			// The cursor moves over the token byte and a 6-byte body first; the row is then read
			// at -6 and the column at -2 relative to the new position. The column keeps its flag
			// bits.
			this._startPos += 7;
			return RangeReference.CreateInstance(BitConverter.ToInt32(this._formula, this._startPos - 6), (int)BitConverter.ToInt16(this._formula, this._startPos - 2));
		}
		public override RangeReference ReadAddressA()
		{
			this._startPos += 7;
			return RangeReference.CreateInstance(BitConverter.ToInt32(this._formula, this._startPos - 6), (int)BitConverter.ToInt16(this._formula, this._startPos - 2));
		}
		/// <summary>
		/// Unlike the Read methods, this writes at _startPos with no token-byte offset and advances
		/// 6, so the caller must have stepped past the token byte already.
		/// </summary>
		public override void WriteAddressA(RangeReference rr)
		{
			PalConvertUtil.ToBytes(this._formula, this._startPos, rr.StartRow);
			PalConvertUtil.ToBytes(this._formula, this._startPos + 4, (short)rr.StartColumnWithFlag);
			this._startPos += 6;
		}
		/// <summary>
		/// An argument of -1 or less leaves that part unchanged. A new column keeps the existing
		/// flag bits from byte +5.
		/// </summary>
		public override void UpdateAddressA(int row, int col)
		{
			if (row > -1)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos, row);
			}
			if (col > -1)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 4, (short)(col | (int)((this._formula[this._startPos + 5] & 192) << 8)));
			}
			this._startPos += 6;
		}
		/// <summary>
		/// Relative parts are stored as offsets and are rebuilt against the base cell, wrapping
		/// with the 20-bit row mask and the 14-bit column mask. For example, a stored row of -1
		/// with rowBase 5 gives 4 &amp; 1048575 = 4. A stored column of 16383 with colBase 2 gives
		/// 16385 &amp; 16383 = 1.
		/// </summary>
		public override RangeReference ReadAddressB(int rowBase, int colBase)
		{
			int row = BitConverter.ToInt32(this._formula, this._startPos + 1);
			short column = BitConverter.ToInt16(this._formula, this._startPos + 5);
			if ((column & 32768) != 0)
			{
				row = (row + rowBase & 1048575);
			}
			if ((column & 16384) != 0)
			{
				column = (short)((column & 49152) | ((column & 16383) + colBase & 16383));
			}
			this._startPos += 7;
			return RangeReference.CreateInstance(row, (int)column);
		}
		public override void WriteAddressB(RangeReference rr, int rowBase, int colBase)
		{
			// Relative rows are written as offsets from rowBase, and absolute rows as-is.
			// ReadAddressB reverses this.
			PalConvertUtil.ToBytes(this._formula, this._startPos, rr.AbsoluteStartRow ? rr.StartRow : (rr.StartRow - rowBase));
			// When colBase is 0 the offset equals the column itself, so the flagged column word is
			// written unchanged.
			if (rr.AbsoluteStartColumn || colBase == 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 4, (short)rr.StartColumnWithFlag);
			}
			else
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 4, (short)(rr.StartColumn - colBase | (rr.StartColumnWithFlag & 49152)));
			}
			this._startPos += 6;
		}
		/// <summary>
		/// Only parts whose relative bit is set are shifted, and the shifted value is masked back
		/// into range. Absolute parts stay where they are. The column's flag bits are restored from
		/// byte +5.
		/// </summary>
		public override void ShiftAddressB(int rowOffset, int colOffset)
		{
			if (rowOffset != 0 && (this._formula[this._startPos + 5] & 128) != 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos, BitConverter.ToInt32(this._formula, this._startPos) - rowOffset & 1048575);
			}
			if (colOffset != 0 && (this._formula[this._startPos + 5] & 64) != 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 4, (short)((int)(BitConverter.ToInt16(this._formula, this._startPos + 4) & 16383) - colOffset & 16383 | (int)((this._formula[this._startPos + 5] & 192) << 8)));
			}
			this._startPos += 6;
		}
		public override RangeReference ReadAddressWithRef(FormulaBaseRelInfo relInfo)
		{
			// The token is 9 bytes: the token byte, a 2-byte sheet index, a 4-byte row and a
			// 2-byte column.
			int sheetIndex = (int)BitConverter.ToUInt16(this._formula, this._startPos + 1);
			int row = BitConverter.ToInt32(this._formula, this._startPos + 3);
			short column = BitConverter.ToInt16(this._formula, this._startPos + 7);
			if (relInfo.RelativeValueForReference)
			{
				if ((column & 32768) != 0)
				{
					// When the adjusted row goes past 1048575, the two subtractions remove 1048576
					// in total. For example, a stored 1048570 with BaseRow 10 gives 1048580, then
					// 4.
					row += relInfo.BaseRow;
					if (row > 1048575)
					{
						row--;
						row -= 1048575;
					}
				}
				if ((column & 16384) != 0)
				{
					// Columns wrap the same way by 16384. For example, 16380 plus BaseColumn 5
					// gives 16385, then 1. The flag bits are kept in the rebuilt word.
					int columnIndex = (int)((int)(column & 16383) + relInfo.BaseColumn);
					if (columnIndex > 16383)
					{
						columnIndex--;
						columnIndex -= 16383;
					}
					column = (short)((int)(column & 49152) | columnIndex);
				}
			}
			this._startPos += 9;
			// For calculation, the stored index is looked up in the worksheets' ExternSheets; in
			// every other case the raw index is passed on.
			if (relInfo.InfoType == FormulaRelInfoType.Calculate)
			{
				return RangeReference.CreateInstance(relInfo.GetWorksheets().ExternSheets[sheetIndex], row, (int)column);
			}
			return RangeReference.CreateInstance(sheetIndex, row, (int)column);
		}
		public override RangeReference ReadRangeA()
		{
			// The token is 13 bytes: the token byte, start row, end row, start column and end
			// column. The columns keep their flag bits.
			int startRow = BitConverter.ToInt32(this._formula, this._startPos + 1);
			int endRow = BitConverter.ToInt32(this._formula, this._startPos + 5);
			short startCol = BitConverter.ToInt16(this._formula, this._startPos + 9);
			short endCol = BitConverter.ToInt16(this._formula, this._startPos + 11);
			this._startPos += 13;
			return RangeReference.CreateInstance(startRow, (int)startCol, endRow, (int)endCol);
		}
		public override void WriteRangeA(RangeReference rr)
		{
			PalConvertUtil.ToBytes(this._formula, this._startPos, rr.StartRow);
			PalConvertUtil.ToBytes(this._formula, this._startPos + 4, rr.EndRow);
			PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)rr.StartColumnWithFlag);
			PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)rr.EndColumnWithFlag);
			this._startPos += 12;
		}
		/// <summary>
		/// Each argument of -1 or less leaves its field unchanged. Each new column keeps the flag
		/// bits already in its high byte.
		/// </summary>
		public override void UpdateRangeA(int startRow, int startCol, int endRow, int endCol)
		{
			if (startRow > -1)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos, startRow);
			}
			if (endRow > -1)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 4, endRow);
			}
			if (startCol > -1)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)(startCol | (int)((this._formula[this._startPos + 9] & 192) << 8)));
			}
			if (endCol > -1)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)(endCol | (int)((this._formula[this._startPos + 11] & 192) << 8)));
			}
			this._startPos += 12;
		}
		/// <summary>
		/// Used when the new row lies past the end row. The old end row becomes the start and
		/// largerRow becomes the end. Because the rows change places, their 0x80 relative bits are
		/// swapped between the two column high bytes, but only when they differ.
		/// </summary>
		public override void ReverseForLargerRow(int largerRow)
		{
			Array.Copy(this._formula, this._startPos + 4, this._formula, this._startPos, 4);
			PalConvertUtil.ToBytes(this._formula, this._startPos + 4, largerRow);
			if ((this._formula[this._startPos + 9] & 128) != 0)
			{
				if ((this._formula[this._startPos + 11] & 128) == 0)
				{
					this._formula[this._startPos + 9] &= 127;
					this._formula[this._startPos + 11] |= 128;
				}
			}
			else
			{
				if ((this._formula[this._startPos + 11] & 128) != 0)
				{
					this._formula[this._startPos + 9] |= 128;
					this._formula[this._startPos + 11] &= 127;
				}
			}
			this._startPos += 12;
		}
		/// <summary>
		/// The mirror case of ReverseForLargerRow: the old start row becomes the end and smallerRow
		/// becomes the start, with the same swap of the row-relative bits.
		/// </summary>
		public override void ReverseForSmallerRow(int smallerRow)
		{
			Array.Copy(this._formula, this._startPos, this._formula, this._startPos + 4, 4);
			PalConvertUtil.ToBytes(this._formula, this._startPos, smallerRow);
			if ((this._formula[this._startPos + 9] & 128) != 0)
			{
				if ((this._formula[this._startPos + 11] & 128) == 0)
				{
					this._formula[this._startPos + 9] &= 127;
					this._formula[this._startPos + 11] |= 128;
				}
			}
			else
			{
				if ((this._formula[this._startPos + 11] & 128) != 0)
				{
					this._formula[this._startPos + 9] |= 128;
					this._formula[this._startPos + 11] &= 127;
				}
			}
			this._startPos += 12;
		}
		/// <summary>
		/// Only the low byte of the end column is copied into the start. When both high bytes are
		/// equal, the start's high byte can stay; the end's high byte is rewritten only if
		/// largerCol needs more than 8 bits.
		/// </summary>
		public override void ReverseForLargerColumn(int largerCol)
		{
			this._formula[this._startPos + 8] = this._formula[this._startPos + 10];
			byte flags = this._formula[this._startPos + 9];
			if (flags == this._formula[this._startPos + 11])
			{
				if (largerCol > 255)
				{
					this._formula[this._startPos + 10] = (byte)(largerCol & 255);
					this._formula[this._startPos + 11] = (byte)((int)(flags & 192) | largerCol >> 8);
				}
				else
				{
					this._formula[this._startPos + 10] = (byte)largerCol;
				}
			}
			else
			{
				// When the high bytes differ, the 0x40 column flag and the upper column bits move
				// from the end to the start. The old start's column flag goes to the end. Each
				// 0x80 row flag stays with its own row.
				this._formula[this._startPos + 9] = (byte)((int)(flags & 128) | (int)this._formula[this._startPos + 11] & 127);
				this._formula[this._startPos + 10] = (byte)(largerCol & 255);
				this._formula[this._startPos + 11] = (byte)((int)(flags & 64) | (int)this._formula[this._startPos + 11] & 128 | largerCol >> 8);
			}
			this._startPos += 12;
		}
		/// <summary>
		/// The mirror of ReverseForLargerColumn. The old start's low byte becomes the end's, and
		/// smallerCol is written as the start. When the high bytes are equal and smallerCol fits in
		/// 8 bits, the start's upper column bits are cleared and only the flags are kept.
		/// </summary>
		public override void ReverseForSmallerColumn(int smallerCol)
		{
			this._formula[this._startPos + 10] = this._formula[this._startPos + 8];
			byte flags = this._formula[this._startPos + 9];
			if (flags == this._formula[this._startPos + 11])
			{
				if (smallerCol > 255)
				{
					this._formula[this._startPos + 8] = (byte)(smallerCol & 255);
					this._formula[this._startPos + 9] = (byte)((int)(flags & 192) | smallerCol >> 8);
				}
				else
				{
					this._formula[this._startPos + 8] = (byte)smallerCol;
					this._formula[this._startPos + 9] = (byte)(flags & 192);
				}
			}
			else
			{
				// The start takes the end's column flag and keeps its own row flag. The end takes
				// the start's column flag and upper bits and keeps its own row flag.
				this._formula[this._startPos + 8] = (byte)(smallerCol & 255);
				this._formula[this._startPos + 9] = (byte)((int)(flags & 128) | (int)this._formula[this._startPos + 11] & 64 | smallerCol >> 8);
				this._formula[this._startPos + 11] = (byte)((int)(flags & 127) | (int)this._formula[this._startPos + 11] & 128);
			}
			this._startPos += 12;
		}
		/// <summary>
		/// Both the row and the column pass the far corner. The whole start takes the old end
		/// values, including both flags. The end gets largerRow and largerCol with the old start's
		/// flags.
		/// </summary>
		public override void ReverseForLargerCorner(int largerRow, int largerCol)
		{
			Array.Copy(this._formula, this._startPos + 4, this._formula, this._startPos, 4);
			PalConvertUtil.ToBytes(this._formula, this._startPos + 4, largerRow);
			this._formula[this._startPos + 8] = this._formula[this._startPos + 10];
			byte flags = this._formula[this._startPos + 9];
			this._formula[this._startPos + 9] = this._formula[this._startPos + 11];
			this._formula[this._startPos + 10] = (byte)(largerCol & 255);
			this._formula[this._startPos + 11] = (byte)((int)(flags & 192) | largerCol >> 8);
			this._startPos += 12;
		}
		/// <summary>
		/// The mirror of ReverseForLargerCorner. The old start, with its flags, becomes the end,
		/// and smallerRow and smallerCol become the start with the old end's flags.
		/// </summary>
		public override void ReverseForSmallerCorner(int smallerRow, int smallerCol)
		{
			Array.Copy(this._formula, this._startPos, this._formula, this._startPos + 4, 4);
			PalConvertUtil.ToBytes(this._formula, this._startPos, smallerRow);
			this._formula[this._startPos + 10] = this._formula[this._startPos + 8];
			this._formula[this._startPos + 8] = (byte)(smallerCol & 255);
			byte flags = this._formula[this._startPos + 11];
			this._formula[this._startPos + 11] = this._formula[this._startPos + 9];
			this._formula[this._startPos + 9] = (byte)((int)(flags & 192) | smallerCol >> 8);
			this._startPos += 12;
		}
		public override RangeReference ReadRangeB(int rowBase, int colBase)
		{
			int startRow = BitConverter.ToInt32(this._formula, this._startPos + 1);
			int endRow = BitConverter.ToInt32(this._formula, this._startPos + 5);
			short startColumn = BitConverter.ToInt16(this._formula, this._startPos + 9);
			short endColumn = BitConverter.ToInt16(this._formula, this._startPos + 11);
			// Each corner is rebuilt against the base cell only when its own relative bit is set.
			// Values past the maximum lose 1048576 for rows or 16384 for columns. For example, a
			// start row of 1048574 with rowBase 3 gives 1048577, then 1.
			if ((startColumn & 32768) != 0)
			{
				startRow += rowBase;
				if (startRow > 1048575)
				{
					startRow--;
					startRow -= 1048575;
				}
			}
			if ((startColumn & 16384) != 0)
			{
				int columnIndex = (int)((int)(startColumn & 16383) + colBase);
				if (columnIndex > 16383)
				{
					columnIndex--;
					columnIndex -= 16383;
				}
				startColumn = (short)((int)(startColumn & 49152) | columnIndex);
			}
			if ((endColumn & 32768) != 0)
			{
				endRow += rowBase;
				if (endRow > 1048575)
				{
					endRow--;
					endRow -= 1048575;
				}
			}
			if ((endColumn & 16384) != 0)
			{
				int columnIndex = (int)((int)(endColumn & 16383) + colBase);
				if (columnIndex > 16383)
				{
					columnIndex--;
					columnIndex -= 16383;
				}
				endColumn = (short)((int)(endColumn & 49152) | columnIndex);
			}
			this._startPos += 13;
			return RangeReference.CreateInstance(startRow, (int)startColumn, endRow, (int)endColumn);
		}
		public override void WriteRangeB(RangeReference rr, int rowBase, int colBase)
		{
			PalConvertUtil.ToBytes(this._formula, this._startPos, rr.AbsoluteStartRow ? rr.StartRow : (rr.StartRow - rowBase));
			PalConvertUtil.ToBytes(this._formula, this._startPos + 4, rr.AbsoluteEndRow ? rr.EndRow : (rr.EndRow - rowBase));
			// With colBase 0, relative and absolute columns look the same, so both flagged words
			// are written unchanged.
			if (colBase == 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)rr.StartColumnWithFlag);
				PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)rr.EndColumnWithFlag);
			}
			else
			{
				if (rr.AbsoluteStartColumn)
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)rr.StartColumnWithFlag);
				}
				else
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)(rr.StartColumn - colBase | (rr.StartColumnWithFlag & 49152)));
				}
				if (rr.AbsoluteEndColumn)
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)rr.EndColumnWithFlag);
				}
				else
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)(rr.EndColumn - colBase | (rr.EndColumnWithFlag & 49152)));
				}
			}
			this._startPos += 12;
		}
		/// <summary>
		/// The same offset is applied to both corners, and each part moves only if its own relative
		/// bit is set. Rows wrap with the 20-bit mask, and columns wrap with the 14-bit mask while
		/// keeping their flags.
		/// </summary>
		public override void ShiftRangeB(int rowOffset, int colOffset)
		{
			if (rowOffset != 0)
			{
				if ((this._formula[this._startPos + 9] & 128) != 0)
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos, BitConverter.ToInt32(this._formula, this._startPos) - rowOffset & 1048575);
				}
				if ((this._formula[this._startPos + 11] & 128) != 0)
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 4, BitConverter.ToInt32(this._formula, this._startPos + 4) - rowOffset & 1048575);
				}
			}
			if (colOffset != 0)
			{
				if ((this._formula[this._startPos + 9] & 64) != 0)
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)((int)(BitConverter.ToInt16(this._formula, this._startPos + 8) & 16383) - colOffset & 16383 | (int)((this._formula[this._startPos + 9] & 192) << 8)));
				}
				if ((this._formula[this._startPos + 11] & 64) != 0)
				{
					PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)((int)(BitConverter.ToInt16(this._formula, this._startPos + 10) & 16383) - colOffset & 16383 | (int)((this._formula[this._startPos + 11] & 192) << 8)));
				}
			}
			this._startPos += 12;
		}
		/// <summary>
		/// Like the two-offset overload, but each corner can move by its own row and column offset.
		/// </summary>
		public override void ShiftRangeB(int startRowOffset, int startColOffset, int endRowOffset, int endColOffset)
		{
			if (startRowOffset != 0 && (this._formula[this._startPos + 9] & 128) != 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos, BitConverter.ToInt32(this._formula, this._startPos) - startRowOffset & 1048575);
			}
			if (endRowOffset != 0 && (this._formula[this._startPos + 11] & 128) != 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 4, BitConverter.ToInt32(this._formula, this._startPos + 4) - endRowOffset & 1048575);
			}
			if (startColOffset != 0 && (this._formula[this._startPos + 9] & 64) != 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 8, (short)((int)(BitConverter.ToInt16(this._formula, this._startPos + 8) & 16383) - startColOffset & 16383 | (int)((this._formula[this._startPos + 9] & 192) << 8)));
			}
			if (endColOffset != 0 && (this._formula[this._startPos + 11] & 64) != 0)
			{
				PalConvertUtil.ToBytes(this._formula, this._startPos + 10, (short)((int)(BitConverter.ToInt16(this._formula, this._startPos + 10) & 16383) - endColOffset & 16383 | (int)((this._formula[this._startPos + 11] & 192) << 8)));
			}
			this._startPos += 12;
		}
		public override RangeReference ReadRangeWithRef(FormulaBaseRelInfo relInfo)
		{
			// The token is 15 bytes: the token byte, a 2-byte sheet index, two 4-byte rows and two
			// 2-byte columns. Relative rebuilding and the sheet lookup follow ReadAddressWithRef.
			int sheetIndex = (int)BitConverter.ToUInt16(this._formula, this._startPos + 1);
			int startRow = BitConverter.ToInt32(this._formula, this._startPos + 3);
			int endRow = BitConverter.ToInt32(this._formula, this._startPos + 7);
			short startColumn = BitConverter.ToInt16(this._formula, this._startPos + 11);
			short endColumn = BitConverter.ToInt16(this._formula, this._startPos + 13);
			if (relInfo.RelativeValueForReference)
			{
				if ((startColumn & 32768) != 0)
				{
					startRow += relInfo.BaseRow;
					if (startRow > 1048575)
					{
						startRow--;
						startRow -= 1048575;
					}
				}
				if ((startColumn & 16384) != 0)
				{
					int columnIndex = (int)((int)(startColumn & 16383) + relInfo.BaseColumn);
					if (columnIndex > 16383)
					{
						columnIndex--;
						columnIndex -= 16383;
					}
					startColumn = (short)((int)(startColumn & 49152) | columnIndex);
				}
				if ((endColumn & 32768) != 0)
				{
					endRow += relInfo.BaseRow;
					if (endRow > 1048575)
					{
						endRow--;
						endRow -= 1048575;
					}
				}
				if ((endColumn & 16384) != 0)
				{
					int columnIndex = (int)((int)(endColumn & 16383) + relInfo.BaseColumn);
					if (columnIndex > 16383)
					{
						columnIndex--;
						columnIndex -= 16383;
					}
					endColumn = (short)((int)(endColumn & 49152) | columnIndex);
				}
			}
			this._startPos += 15;
			if (relInfo.InfoType == FormulaRelInfoType.Calculate)
			{
				return RangeReference.CreateInstance(relInfo.GetWorksheets().ExternSheets[sheetIndex], startRow, (int)startColumn, endRow, (int)endColumn);
			}
			return RangeReference.CreateInstance(sheetIndex, startRow, (int)startColumn, endRow, (int)endColumn);
		}
		public override int GetArgsCountOfFuncVar()
		{
			// The argument count is the byte right after the token byte at _startPos.
			return (int)(this._formula[this._startPos + 1] & 255);
		}
		public override long ReadArrayDimension()
		{
			// If fewer than 8 bytes of additional data remain, 0 is returned and the cursor does
			// not move.
			if (this._additionalDataPos + 8 > this._formula.Length)
			{
				return 0L;
			}
			this._additionalDataPos += 8;
			// The first int, which SkipArrayData reads as the row count, goes in the high 32 bits,
			// and the next int goes in the low 32 bits.
			return (long)BitConverter.ToInt32(this._formula, this._additionalDataPos - 8) << 32 | (long)((ulong)BitConverter.ToInt32(this._formula, this._additionalDataPos - 4));
		}
		public override void SkipArrayToken()
		{
			this._startPos += 15;
		}
		public override void SkipArrayData()
		{
			// The row and column counts come first; every item after them starts with a type byte.
			int rows = BitConverter.ToInt32(this._formula, this._additionalDataPos);
			this._additionalDataPos += 4;
			int columns = BitConverter.ToInt32(this._formula, this._additionalDataPos);
			this._additionalDataPos += 4;
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					// Walking stops without error if the cursor leaves the buffer.
					if (this._additionalDataPos < 0 || this._additionalDataPos >= this._formula.Length)
					{
						return;
					}
					switch (this._formula[this._additionalDataPos])
					{
					// The item sizes match ReadArrayItem. Type 0 is the type byte plus an 8-byte
					// double. Type 1 is the type byte plus a length-prefixed string. Type 2 is the
					// type byte plus a boolean byte. Type 4 is 5 bytes in total.
					case 0:
						this._additionalDataPos += 9;
						break;
					case 1:
						this._additionalDataPos++;
						this.SkipString(true);
						break;
					case 2:
						this._additionalDataPos += 2;
						break;
					case 4:
						this._additionalDataPos += 5;
						break;
					// An unknown type is only logged and ends the walk, unlike ReadArrayItem,
					// which throws on an unknown type.
					default:
						PalDebugUtil.Debug("Unrecognized token in additional data: " + this._formula[this._additionalDataPos].ToString());
						return;
					}
				}
			}
		}
		public override IFormulaCalcNode ReadArrayItem()
		{
			switch (this._formula[this._additionalDataPos])
			{
			case 0:
			{
				this._additionalDataPos += 9;
				double value = BitConverter.ToDouble(this._formula, this._additionalDataPos - 8);
				return new FormulaCalcNodeDouble(value);
			}
			case 1:
				this._additionalDataPos++;
				return new FormulaCalcNodeString(this.ReadString(true));
			case 2:
				this._additionalDataPos += 2;
				// Any non-zero byte after the type byte means true.
				return (this._formula[this._additionalDataPos - 1] != 0) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
			case 4:
				this._additionalDataPos += 5;
				// The error code is the byte right after the type byte; the other three bytes of
				// the 5 are skipped.
				return FormulaNodeError.GetInstance(this._formula[this._additionalDataPos - 4]);
			default:
				throw new CellsException(ExceptionType.Formula, "Unrecognized token in additional data: " + this._formula[this._additionalDataPos].ToString());
			}
		}
		public override string ReadString(bool additional)
		{
			int position = additional ? this._additionalDataPos : this._startPos;
			// The 2-byte prefix counts UTF-16 characters, and shifting left doubles it into a byte
			// count. For example, a count of 3 reads 6 bytes and advances the chosen cursor by 8.
			int length = (int)BitConverter.ToUInt16(this._formula, position) << 1;
			string value = Encoding.Unicode.GetString(this._formula, position + 2, length);
			if (additional)
			{
				this._additionalDataPos += length + 2;
			}
			else
			{
				this._startPos += length + 2;
			}
			return value;
		}
		/// <summary>
		/// The same length rule as ReadString, but only the cursor moves; no string is built.
		/// </summary>
		public override void SkipString(bool additional)
		{
			if (additional)
			{
				this._additionalDataPos += ((int)BitConverter.ToUInt16(this._formula, this._additionalDataPos) << 1) + 2;
				return;
			}
			this._startPos += ((int)BitConverter.ToUInt16(this._formula, this._startPos) << 1) + 2;
		}
		public override bool ProcessHeaderExp()
		{
			this._startPos += 7;
			return true;
		}
		public override bool ProcessHeaderTbl()
		{
			this._startPos += 7;
			return true;
		}
		/// <summary>
		/// The additional-data cursor must pass over this array's values before the 15-byte token
		/// is skipped, so that later arrays read their own data.
		/// </summary>
		public override bool ProcessArray()
		{
			this.SkipArrayData();
			this._startPos += 15;
			return true;
		}
		public override bool ProcessRef()
		{
			this._startPos += 7;
			return true;
		}
		public override bool ProcessArea()
		{
			this._startPos += 13;
			return true;
		}
		public override bool ProcessRefErr()
		{
			this._startPos += 7;
			return true;
		}
		public override bool ProcessAreaErr()
		{
			this._startPos += 13;
			return true;
		}
		public override bool ProcessRefN()
		{
			this._startPos += 7;
			return true;
		}
		public override bool ProcessAreaN()
		{
			this._startPos += 13;
			return true;
		}
		/// <summary>
		/// A 3D reference token is 9 bytes because it carries a sheet index. When _revision is set,
		/// extra extern data follows the token and is skipped too.
		/// </summary>
		public override bool ProcessRef3D()
		{
			this._startPos += 9;
			if (this._revision)
			{
				this.SkipRevisionExtern();
			}
			return true;
		}
		/// <summary>
		/// A 3D area token is 15 bytes, and the revision extern data is skipped as for
		/// ProcessRef3D.
		/// </summary>
		public override bool ProcessArea3D()
		{
			this._startPos += 15;
			if (this._revision)
			{
				this.SkipRevisionExtern();
			}
			return true;
		}
		/// <summary>
		/// Same size and revision handling as ProcessRef3D.
		/// </summary>
		public override bool ProcessRefErr3D()
		{
			this._startPos += 9;
			if (this._revision)
			{
				this.SkipRevisionExtern();
			}
			return true;
		}
		/// <summary>
		/// Same size and revision handling as ProcessArea3D.
		/// </summary>
		public override bool ProcessAreaErr3D()
		{
			this._startPos += 15;
			if (this._revision)
			{
				this.SkipRevisionExtern();
			}
			return true;
		}
	}
}
