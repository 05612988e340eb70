using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <summary>
	/// Visitor for Biff2,3 formula, to support read/write directly.
	/// </summary>
	internal class FormulaTokenVisitor2003 : FormulaTokenVisitor
	{
		public override FormulaTokenVisitor DeriveInstance()
		{
			return new FormulaTokenVisitor2003();
		}

		public override bool IsXlsFormula
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// A negative endPos means the data starts with a 2-byte length prefix. For example,
		/// startPos 10 with a stored length of 20 gives tokens at 12..32. Array constants and other
		/// additional data are read from right after the token bytes.
		/// </summary>
		public override void ResetFormula(byte[] formula, int startPos, int endPos)
		{
			_formula = formula;
			if (endPos < 0)
			{
				_startPos = startPos + 2;
				_endPos = _startPos + BitConverter.ToUInt16(_formula, startPos);
			}
			else
			{
				_startPos = startPos;
				_endPos = endPos;
			}
			_additionalDataPos = _endPos;

		}
		/// <summary>
		/// The size of a address-data.
		/// </summary>
		public override int AddressDataSize { get { return 4; } }
		/// <summary>
		/// The size of a range-data.
		/// </summary>
		public override int RangeDataSize { get { return 8; } }

		#region basic fuction

		/// <summary>
		/// Read 2 bytes from current pointed position, treat as a row reference.
		/// </summary>
		public override int ReadRow()
		{
			int result = BitConverter.ToUInt16(_formula, _startPos);
			_startPos += 2;
			return result;
		}
		/// <summary>
		/// Write 2 bytes at current pointed position, as a row reference.
		/// </summary>
		public override void WriteRow(int rowIndex)
		{
			_startPos += PalConvertUtil.ToBytes(_formula, _startPos, (short)rowIndex);
		}
		/// <summary>
		/// Read a byte from current pointed position, treat as a column reference.
		/// </summary>
		public override int ReadColumn()
		{
			int result = _formula[_startPos] & 0xFF;
			_startPos += 2;
			return result;
		}
		/// <summary>
		/// Write a byte at current pointed position, as a column reference.
		/// </summary>
		public override void WriteColumn(int columnIndex)
		{
			_formula[_startPos] = (byte)columnIndex;
			_startPos += 2;
		}

		#endregion
		#region address

		/// <summary>
		/// The three flag properties expect the pointer already past the token byte. +3, +5 and +7
		/// are then the flag bytes that follow the column bytes of an address or range payload.
		/// </summary>
		public override byte AddressRelativeFlag
		{
			get
			{
				return _formula[_startPos + 3];
			}
		}
		public override byte RangeStartRelativeFlag
		{
			get
			{
				return _formula[_startPos + 5];
			}
		}
		public override byte RangeEndRelativeFlag
		{
			get
			{
				return _formula[_startPos + 7];
			}
		}

		/// <summary>
		/// Read a address(Value=ref) from current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override RangeReference ReadHeaderAddress()
		{
			// Read methods start at the token byte and consume it. The payload here is row at +1,
			// column byte at +3 and flags at +4. Write, update, shift and reverse methods instead
			// start past the token and consume only the payload, 4 bytes for an address and 8 for
			// a range.
			_startPos += 5;
			return RangeReference.CreateInstance(BitConverter.ToUInt16(_formula, _startPos - 4), _formula[_startPos - 2] & 0xFF);
		}
		/// <summary>
		/// Read a address(absolute) from current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override RangeReference ReadAddressA()
		{
			_startPos += 5;
			// The mask keeps the column byte and the two flag bits and drops bits 8-13. For
			// example, 0xC105 becomes 0xC005.
			return RangeReference.CreateInstance(BitConverter.ToUInt16(_formula, _startPos - 4), BitConverter.ToInt16(_formula, _startPos - 2) & 0xC0FF);
		}
		/// <summary>
		/// Write a address(absolute) to current pointed stream, the shift the pointer forward.
		/// </summary>
		public override void WriteAddressA(RangeReference rr)
		{
			PalConvertUtil.ToBytes(_formula, _startPos, (short)rr.StartRow);
			PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)rr.StartColumnWithFlag);
			_startPos += 4;
		}

		public override void UpdateAddressA(int row, int col)
		{
			if (row > -1)
			{
				PalConvertUtil.ToBytes(_formula, _startPos, (short)row);
			}
			if (col > -1)
			{
				_formula[_startPos + 2] =  (byte) col;
			}
			_startPos += 4;
		}

		/// <summary>
		/// Read a address with one-relative mode from current pointed stream, then shift forward of the pointer.
		/// </summary>
		/// <param name="rowBase">Row of cell which the n address base on, when calculate formula.</param>
		/// <param name="colBase">Column of cell which the n address base on, when calculate formula.</param>
		public override RangeReference ReadAddressB(int rowBase, int colBase)
		{
			// Flag bit 0x80 marks a relative row and 0x40 a relative column. Relative parts are
			// stored as offsets and have the base added with wraparound. For example, row 0xFFFD
			// plus base 10 gives 7, and column byte 0xFE plus base 3 gives 1, because the column
			// wraps at 8 bits.
			int row = BitConverter.ToUInt16(_formula, _startPos + 1);
			int col = _formula[_startPos + 4] & 0xC0;
			if ((col & 0x80) != 0)
			{
				row = (row + rowBase) & 0xFFFF;
			}
			if ((col & 0x40) != 0)
			{
				col = (col << 8 | (_formula[_startPos + 3] + colBase) & 0xFF);
			}
			else
			{
				col = col << 8 | _formula[_startPos + 3];
			}

			_startPos += 5;
			return RangeReference.CreateInstance(row, col);
		}
		/// <summary>
		/// Write a address with one-relative mode to current pointed stream, the shift the pointer forward.
		/// </summary>
		/// <param name="rr">Range object to write, rr.IsValid must be true.</param>
		/// <param name="rowBase">Row of cell which the n address base on, when calculate formula.</param>
		/// <param name="colBase">Column of cell which the n address base on, when calculate formula.</param>
		public override void WriteAddressB(RangeReference rr, int rowBase, int colBase)
		{
			// Relative parts are stored as the difference from the base, cast to 16 bits. For
			// example, row 7 with base 10 is stored as 0xFFFD, which ReadAddressB turns back into
			// 7. When colBase is 0 the column is written unchanged, flag bits included.
			PalConvertUtil.ToBytes(_formula, _startPos, (short)(rr.AbsoluteStartRow ? rr.StartRow : rr.StartRow - rowBase));
			if (rr.AbsoluteStartColumn || colBase == 0)
				PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)rr.StartColumnWithFlag);
			else
				PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)((rr.StartColumn - colBase) | (rr.StartColumnWithFlag & 0xC000)));
			_startPos += 4;
		}
		/// <summary>
		/// Shift an address with one-relative mode in current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override void ShiftAddressB(int rowOffset, int colOffset)
		{
			// Only parts whose relative flag is set move, and the offset is subtracted. For
			// example, stored row 5 with rowOffset 2 becomes 3. Absolute rows and columns keep
			// their stored values.
			if (rowOffset != 0 && (_formula[_startPos + 3] & 0x80) != 0)
			{
				PalConvertUtil.ToBytes(_formula, _startPos, (short)((BitConverter.ToUInt16(_formula, _startPos) - rowOffset) & 0xFFFF));
			}
			if (colOffset != 0 && (_formula[_startPos + 3] & 0x40) != 0)
			{
				_formula[_startPos + 2] = (byte)((_formula[_startPos + 2] - colOffset) & 0xFF);
			}
			_startPos += 4;
		}

		/// <summary>
		/// Read address along with sheet index(Value=stream) from current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override RangeReference ReadAddressWithRef(FormulaBaseRelInfo relInfo)
		{
			// The layout is token, 2-byte sheet index at +1, row at +3, column byte at +5 and
			// flags at +6, 7 bytes in all. Base values are applied only when relInfo asks for
			// relative values.
			int row = BitConverter.ToUInt16(_formula, _startPos + 3);
			int col = (_formula[_startPos + 6] & 0xC0);
			if (relInfo.RelativeValueForReference)
			{
				if ((col & 0x80) != 0)
				{
					row = (row + relInfo.BaseRow) & 0xFFFF;
				}
				if ((col & 0x40) != 0)
				{
					col = (col << 8 | (_formula[_startPos + 5] + relInfo.BaseColumn) & 0xFF);
				}
				else
				{
					col = col << 8 | _formula[_startPos + 5];
				}
			}
			else
			{
				col = col << 8 | _formula[_startPos + 5];
			}
			_startPos += 7;
			// For calculation the stored sheet index is mapped through ExternSheets. Otherwise the
			// raw index is kept in the reference.
			if (relInfo.InfoType == FormulaRelInfoType.Calculate)
				return RangeReference.CreateInstance(relInfo.GetWorksheets().ExternSheets[BitConverter.ToUInt16(_formula, _startPos - 6)], row, col);
			return RangeReference.CreateInstance(BitConverter.ToUInt16(_formula, _startPos - 6), row, col);
		}

		#endregion
		#region range

		/// <summary>
		/// Read a range(absolute) from current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override RangeReference ReadRangeA()
		{
			// The layout is token, first row, last row, then first and last column, each as a
			// 16-bit word with its flag bits, 9 bytes in all.
			int row1 = BitConverter.ToUInt16(_formula, _startPos + 1);
			int row2 = BitConverter.ToUInt16(_formula, _startPos + 3);
			short col1 = BitConverter.ToInt16(_formula, _startPos + 5);
			short col2 = BitConverter.ToInt16(_formula, _startPos + 7);
			_startPos += 9;
			return RangeReference.CreateInstance(row1, col1, row2, col2);
		}
		/// <summary>
		/// Write a range(absolute) to current pointed stream, the shift the pointer forward.
		/// </summary>
		/// <param name="rr">Range object to write, rr.IsValid must be true.</param>
		public override void WriteRangeA(RangeReference rr)
		{
			PalConvertUtil.ToBytes(_formula, _startPos, (short)rr.StartRow);
			PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)rr.EndRow);
			PalConvertUtil.ToBytes(_formula, _startPos + 4, (short)rr.StartColumnWithFlag);
			PalConvertUtil.ToBytes(_formula, _startPos + 6, (short)rr.EndColumnWithFlag);

			_startPos += 8;
		}

		/// <summary>
		/// A value of -1 or less leaves that part as stored. Columns overwrite only the low byte,
		/// so the flag bytes at +5 and +7 stay intact.
		/// </summary>
		public override void UpdateRangeA(int startRow, int startCol, int endRow, int endCol)
		{
			if(startRow > -1)
			{
				PalConvertUtil.ToBytes(_formula,  _startPos, (short)startRow);
			}
			if (endRow > -1)
			{
				PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)endRow);
			}
			if (startCol > -1)
			{
				_formula[_startPos + 4] = (byte)startCol;
			}
			if (endCol > -1)
			{
				_formula[_startPos + 6] = (byte)endCol;
			}
			_startPos += 8;
		}

		/// <summary>
		/// The stored end row moves to the start and largerRow becomes the end. If only one end has
		/// the relative-row bit, the bit is moved to the other end so it stays with the row it
		/// described.
		/// </summary>
		public override void ReverseForLargerRow(int largerRow)
		{
			_formula[_startPos] = _formula[_startPos + 2];
			_formula[_startPos + 1] = _formula[_startPos + 3];
			PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)largerRow);
			if ((_formula[_startPos + 5] & 0x80) != 0)
			{
				if ((_formula[_startPos + 7] & 0x80) == 0)
				{
					_formula[_startPos + 5] &= 0x7F;
					_formula[_startPos + 7] |= 0x80;
				}
			}
			else if ((_formula[_startPos + 7] & 0x80) != 0)
			{
				_formula[_startPos + 5] |= 0x80;
				_formula[_startPos + 7] &= 0x7F;
			}

			_startPos += 8;
		}

		public override void ReverseForSmallerRow(int smallerRow)
		{
			_formula[_startPos + 2] = _formula[_startPos];
			_formula[_startPos + 3] = _formula[_startPos + 1];
			PalConvertUtil.ToBytes(_formula, _startPos, (short)smallerRow);
			if ((_formula[_startPos + 5] & 0x80) != 0)
			{
				if ((_formula[_startPos + 7] & 0x80) == 0)
				{
					_formula[_startPos + 5] &= 0x7F;
					_formula[_startPos + 7] |= 0x80;
				}
			}
			else if ((_formula[_startPos + 7] & 0x80) != 0)
			{
				_formula[_startPos + 5] |= 0x80;
				_formula[_startPos + 7] &= 0x7F;
			}

			_startPos += 8;
		}

		/// <summary>
		/// The same idea applies to columns. The end column moves to the start, and a lone
		/// relative-column bit 0x40 moves with it.
		/// </summary>
		public override void ReverseForLargerColumn(int largerCol)
		{
			_formula[_startPos + 4] = _formula[_startPos + 6];
			_formula[_startPos + 6] = (byte)largerCol;
			if ((_formula[_startPos + 5] & 0x40) != 0)
			{
				if ((_formula[_startPos + 7] & 0x40) == 0)
				{
					_formula[_startPos + 5] &= 0xBF;
					_formula[_startPos + 7] |= 0x40;
				}
			}
			else if ((_formula[_startPos + 7] & 0x40) != 0)
			{
				_formula[_startPos + 5] |= 0x40;
				_formula[_startPos + 7] &= 0xBF;
			}

			_startPos += 8;
		}

		public override void ReverseForSmallerColumn(int smallerCol)
		{
			_formula[_startPos + 6] = _formula[_startPos + 4];
			_formula[_startPos + 4] = (byte)smallerCol;
			if ((_formula[_startPos + 5] & 0x40) != 0)
			{
				if ((_formula[_startPos + 7] & 0x40) == 0)
				{
					_formula[_startPos + 5] &= 0xBF;
					_formula[_startPos + 7] |= 0x40;
				}
			}
			else if ((_formula[_startPos + 7] & 0x40) != 0)
			{
				_formula[_startPos + 5] |= 0x40;
				_formula[_startPos + 7] &= 0xBF;
			}

			_startPos += 8;
		}

		/// <summary>
		/// Both rows and columns move, so the two flag bytes are swapped whole.
		/// </summary>
		public override void ReverseForLargerCorner(int largerRow, int largerCol)
		{
			_formula[_startPos] = _formula[_startPos + 2];
			_formula[_startPos + 1] = _formula[_startPos + 3];
			PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)largerRow);

			_formula[_startPos + 4] = _formula[_startPos + 6];
			_formula[_startPos + 6] = (byte)largerCol;

			byte tmpByte = _formula[_startPos + 5];
			_formula[_startPos + 5] = _formula[_startPos + 7];
			_formula[_startPos + 7] = tmpByte;

			_startPos += 8;
		}

		public override void ReverseForSmallerCorner(int smallerRow, int smallerCol)
		{
			_formula[_startPos + 2] = _formula[_startPos];
			_formula[_startPos + 3] = _formula[_startPos + 1];
			PalConvertUtil.ToBytes(_formula, _startPos, (short)smallerRow);

			_formula[_startPos + 6] = _formula[_startPos + 4];
			_formula[_startPos + 4] = (byte)smallerCol;

			byte tmpByte = _formula[_startPos + 5];
			_formula[_startPos + 5] = _formula[_startPos + 7];
			_formula[_startPos + 7] = tmpByte;

			_startPos += 8;
		}

		/// <summary>
		/// Read a range with one-relative mode from current pointed stream, then shift forward of the pointer.
		/// </summary>
		/// <param name="rowBase">Row of cell which the n address base on, when calculate formula.</param>
		/// <param name="colBase">Column of cell which the n address base on, when calculate formula.</param>
		public override RangeReference ReadRangeB(int rowBase, int colBase)
		{
			// Each corner is decoded on its own, so a range may mix relative and absolute ends.
			int row1 = BitConverter.ToUInt16(_formula, _startPos + 1);
			int col1 = _formula[_startPos + 6] & 0xC0;
			if ((col1 & 0x80) != 0)
			{
				row1 = (row1 + rowBase) & 0xFFFF;
			}
			if ((col1 & 0x40) != 0)
			{
				col1 = col1 << 8 | ((_formula[_startPos + 5] + colBase) & 0xFF);
			}
			else
			{

				col1 = col1 << 8 | _formula[_startPos + 5];

			}

			int row2 = BitConverter.ToUInt16(_formula, _startPos + 3);
			int col2 = _formula[_startPos + 8] & 0xC0;

			if ((col2 & 0x80) != 0)
			{
				row2 = (row2 + rowBase) & 0xFFFF;
			}

			if ((col2 & 0x40) != 0)
			{

				col2 = col2 << 8 | ((byte)(_formula[_startPos + 7] + colBase) & 0xFF);
			}
			else
			{
				col2 = col2 << 8 | _formula[_startPos + 7];
			}

			_startPos += 9;
			return RangeReference.CreateInstance(row1, col1, row2, col2);
		}
		/// <summary>
		/// Write a range with one-relative mode to current pointed stream, the shift the pointer forward.
		/// </summary>
		/// <param name="rr">Range object to write, rr.IsValid must be true.</param>
		/// <param name="rowBase">Row of cell which the n address base on, when calculate formula.</param>
		/// <param name="colBase">Column of cell which the n address base on, when calculate formula.</param>
		public override void WriteRangeB(RangeReference rr, int rowBase, int colBase)
		{
			PalConvertUtil.ToBytes(_formula, _startPos, (short)(rr.AbsoluteStartRow ? rr.StartRow : rr.StartRow - rowBase));
			PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)(rr.AbsoluteEndRow ? rr.EndRow : rr.EndRow - rowBase));
			// colBase 0 leaves both column words unchanged. Otherwise each relative column is
			// stored as its offset from colBase, keeping the flag bits.
			if (colBase == 0)
			{
				PalConvertUtil.ToBytes(_formula, _startPos + 4, (short)rr.StartColumnWithFlag);
				PalConvertUtil.ToBytes(_formula, _startPos + 6, (short)rr.EndColumnWithFlag);
			}
			else
			{
				if (rr.AbsoluteStartColumn)
					PalConvertUtil.ToBytes(_formula, _startPos + 4, (short)rr.StartColumnWithFlag);
				else
					PalConvertUtil.ToBytes(_formula, _startPos + 4, (short)((rr.StartColumn - colBase) | (rr.StartColumnWithFlag & 0xC000)));

				if (rr.AbsoluteEndColumn)
					PalConvertUtil.ToBytes(_formula, _startPos + 6, (short)rr.EndColumnWithFlag);
				else
					PalConvertUtil.ToBytes(_formula, _startPos + 6, (short)((rr.EndColumn - colBase) | (rr.EndColumnWithFlag & 0xC000)));
			}

			_startPos += 8;
		}
		/// <summary>
		/// Shift a range with one-relative mode in current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override void ShiftRangeB(int rowOffset, int colOffset)
		{
			if (rowOffset != 0)
			{
				if ((_formula[_startPos + 5] & 0x80) != 0)
				{
					PalConvertUtil.ToBytes(_formula, _startPos, (short)((BitConverter.ToUInt16(_formula, _startPos) - rowOffset) & 0xFFFF));
				}
				if ((_formula[_startPos + 7] & 0x80) != 0)
				{
					PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)((BitConverter.ToUInt16(_formula, _startPos + 2) - rowOffset) & 0xFFFF));
				}
			} 
			
			if (colOffset != 0)
			{
				if ((_formula[_startPos + 5] & 0x40) != 0)
				{
					_formula[_startPos + 4] = (byte)((_formula[_startPos + 4] - colOffset) & 0xFF);
				}
				if ((_formula[_startPos + 7] & 0x40) != 0)
				{
					_formula[_startPos + 6] = (byte)((_formula[_startPos + 6] - colOffset) & 0xFF);
				}
			}

			_startPos += 8;
		}

		/// <summary>
		/// Each corner and axis takes its own offset. This lets the two ends of a range move by
		/// different amounts.
		/// </summary>
		public override void ShiftRangeB(int startRowOffset, int startColOffset, int endRowOffset, int endColOffset)
		{
			if (startRowOffset != 0 && (_formula[_startPos + 5] & 0x80) != 0)
				PalConvertUtil.ToBytes(_formula, _startPos, (short)((BitConverter.ToUInt16(_formula, _startPos) - startRowOffset) & 0xFFFF));
			if (endRowOffset != 0 && (_formula[_startPos + 7] & 0x80) != 0)
				PalConvertUtil.ToBytes(_formula, _startPos + 2, (short)((BitConverter.ToUInt16(_formula, _startPos + 2) - endRowOffset) & 0xFFFF));
			if (startColOffset != 0 && (_formula[_startPos + 5] & 0x40) != 0)
				_formula[_startPos + 4] = (byte)((_formula[_startPos + 4] - startColOffset) & 0xFF);
			if (endColOffset != 0 && (_formula[_startPos + 7] & 0x40) != 0)
				_formula[_startPos + 6] = (byte)((_formula[_startPos + 6] - endColOffset) & 0xFF);

			_startPos += 8;
		}
		/// <summary>
		/// Read range along with sheet index(Value=stream) from current pointed stream, then shift forward of the pointer.
		/// </summary>
		public override RangeReference ReadRangeWithRef(FormulaBaseRelInfo relInfo)
		{
			// The layout is token, sheet index at +1, rows at +3 and +5, and column bytes at +7
			// and +9 with flags at +8 and +10, 11 bytes in all.
			int row1 = BitConverter.ToUInt16(_formula, _startPos + 3);
			int row2 = BitConverter.ToUInt16(_formula, _startPos + 5);
			int col1; int col2;

			if (relInfo.RelativeValueForReference)
			{
				 col1 = _formula[_startPos + 8] & 0xC0;
				 col2 = _formula[_startPos + 10] & 0xC0;
				if ((col1 & 0x80) != 0)
				{
					row1 = (row1 + relInfo.BaseRow) & 0xFFFF;
				}
				if ((col1 & 0x40) != 0)
				{
					// By C# precedence this is (col1 << 8) | ((byte + BaseColumn) & 0xFF), the
					// same 8-bit wrap as in ReadRangeB.
					col1 = col1 << 8 | _formula[_startPos + 7] + relInfo.BaseColumn & 0xFF;
				}
				else
				{
					col1 = col1 << 8 | _formula[_startPos + 7];
				}

				if ((col2 & 0x80) != 0)
				{
					row2 = (row2 + relInfo.BaseRow) & 0xFFFF;
				}
				if ((col2 & 0x40) != 0)
				{
					col2 = col2 << 8 | _formula[_startPos + 9] + relInfo.BaseColumn & 0xFF;
				}
				else
				{
					col2 = col2 << 8 | _formula[_startPos + 9];
				}
			}
			else
			{
				col1 = (_formula[_startPos + 8] & 0xC0) << 8 | _formula[_startPos + 7];
				col2 = (_formula[_startPos + 10] & 0xC0) << 8 | _formula[_startPos + 9];
			}
			_startPos += 11;
			if (relInfo.InfoType == FormulaRelInfoType.Calculate)
				return RangeReference.CreateInstance(relInfo.GetWorksheets().ExternSheets[BitConverter.ToUInt16(_formula, _startPos - 10)], row1, col1, row2, col2);
			return RangeReference.CreateInstance(BitConverter.ToUInt16(_formula, _startPos - 10), row1, col1, row2, col2);
		}

		#endregion

		#region variant size function

		/// <summary>
		/// Get argument' count of a function-var-argument token.
		/// </summary>
		public override int GetArgsCountOfFuncVar()
		{
			// The top bit of the byte after the token is not part of the count.
			return _formula[_startPos + 1] & 0x7F;
		}

		#endregion

		#region array

		/// <summary>
		/// Read array dimension information from additional data.
		/// </summary>
		public override long ReadArrayDimension()
		{
			// Returns 0 once no additional data is left. Otherwise rows+1 go in the high 32 bits
			// and columns+1 in the low 32. For example, a column byte of 2 and a row word of 4
			// give (5 << 32) | 3.
			if (_additionalDataPos >= _formula.Length)
				return 0;
			_additionalDataPos += 3;
			return ((long)(BitConverter.ToUInt16(_formula, _additionalDataPos - 2) + 1) << 32) | (uint)(_formula[_additionalDataPos - 3] + 1);
		}

		/// <summary>
		/// Read current array item from additional data.
		/// </summary>
		public override IFormulaCalcNode ReadArrayItem()
		{
			// Every item starts with a type byte. Non-string items take 9 bytes: the type byte
			// plus 8 bytes of value.
			switch (_formula[_additionalDataPos])
			{
				// This item type is returned as the value zero.
				case 0x00:
					_additionalDataPos += 9;
					return FormulaCalcNodeDouble.VALUENODE_ZERO;
				case 0x01:
					_additionalDataPos += 9;
					double v = BitConverter.ToDouble(_formula, _additionalDataPos - 8);
					// A NaN value is returned as the #NUM error instance.
					if (double.IsNaN(v))
					{
						return FormulaNodeError.NumInstance;
					}
					return new FormulaCalcNodeDouble(v);
				case 0x02:
					_additionalDataPos++;
					return new FormulaCalcNodeString(ReadXLUnicodeString());
				case 0x04:
					_additionalDataPos += 9;
					return _formula[_additionalDataPos - 8] != 0 ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
				case 0x10:
					_additionalDataPos += 9;
					return FormulaNodeError.GetInstance(_formula[_additionalDataPos - 8]);
				default:
					break;
			}
			// An unknown type byte does not move the pointer, so the next read starts at the same
			// byte.
			PalDebugUtil.Debug("Unrecognized token in additional data: " + _formula[_additionalDataPos]);
			return FormulaCalcNodeNull.Instance;
		}

		public override void SkipArrayToken()
		{
			_startPos += 8; //skip token and 7 extra bytes
		}

		/// <summary>
		/// Strings vary in length and are skipped by their own header. All other items take a fixed
		/// 9 bytes. This must match the sizes used by ReadArrayItem, or the data that follows is
		/// read out of step.
		/// </summary>
		public override void SkipArrayData()
		{
			int colCount = _formula[_additionalDataPos] + 1;
			_additionalDataPos++;
			int rowCount = BitConverter.ToUInt16(_formula, _additionalDataPos) + 1;
			_additionalDataPos += 2;

			for (int r = 0; r < rowCount; r++)
			{
				for (int j = 0; j < colCount; j++)
				{
					if (_formula[_additionalDataPos] == 0x02)
					{
						_additionalDataPos++;
						SkipString(true);
					}
					else
					{
						_additionalDataPos += 9;
					}
				}
			}
		}
		#endregion

		#region special

		/// <summary>
		/// for biff, if additional is true, read total characters in XLUnicodeString, else read the short string in the token.
		/// </summary>
		public override string ReadString(bool additional)
		{
			if (additional)
				return ReadXLUnicodeString();
			else
			{
				try
				{
					// This layout is a count byte, then a flag byte: 0 means one byte per
					// character, anything else UTF-16. For example, count 3 with flag 1 takes 6
					// bytes, and the pointer moves 1 + 1 + 6 = 8.
					int size = _formula[_startPos];
					_startPos++;
					string result;
					if (_formula[_startPos] == 0)
					{
						result = BiffStringHelper.GetASCIIString(_formula, _startPos + 1, size);
					}
					else
					{
						size <<= 1;
						result = System.Text.UnicodeEncoding.Unicode.GetString(_formula, _startPos + 1, size);
					}
					_startPos += size + 1;
					return result;
				}
				catch
				{
					// Any failure while reading, such as running past the array end, is reported
					// as a formula exception.
					throw new CellsException(ExceptionType.Formula, "Invalid formula[string value]");
				}
			}
		}

		/// <summary>
		/// for biff, if additional is true, skip total data in XLUnicodeString, else skip BrokenString.
		/// </summary>
		public override void SkipString(bool additional)
		{

			if (additional)
				SkipXLUnicodeString();
			else
			{
				int size = _formula[_startPos];
				_startPos++;
				// The length rule here must match ReadString, so that both land on the same next
				// token.
				if (_formula[_startPos] != 0)
					size <<= 1;
				_startPos += size + 1;
			}
		}
		#endregion

		#region Revision
		/// <summary>
		/// Process header.
		/// </summary>
		public override bool ProcessHeaderExp()
		{
			_startPos += 5;
			return true;
		}

		/// <summary>
		/// Process header.
		/// </summary>
		public override bool ProcessHeaderTbl()
		{
			_startPos += 5;
			return true;
		}

		public override bool ProcessArray()
		{
			// The array's values live in the additional data, which must be skipped before the
			// next array is reached. The 8 bytes are the token plus its 7 reserved bytes.
			SkipArrayData();
			_startPos += 8;
			return true;
		}

		public override bool ProcessRef()
		{
			// Each Process method skips the token byte plus its payload: 5 for a cell reference, 9
			// for an area, 7 and 11 for the 3D forms.
			_startPos += 5;
			return true;
		}

		public override bool ProcessArea()
		{
			_startPos += 9;
			return true;
		}

		public override bool ProcessRefErr()
		{
			_startPos += 5;
			return true;
		}

		public override bool ProcessAreaErr()
		{
			_startPos += 9;
			return true;
		}

		public override bool ProcessRefN()
		{
			_startPos += 5;
			return true;
		}

		public override bool ProcessAreaN()
		{
			_startPos += 9;
			return true;
		}

		public override bool ProcessRef3D()
		{
			// In revision mode, 3D references are followed by extra extern data, which is skipped
			// as well.
			_startPos += 7;
			if (_revision)
				SkipRevisionExtern();
			return true;
		}

		public override bool ProcessArea3D()
		{
			_startPos += 11;
			if (_revision)
				SkipRevisionExtern();
			return true;
		}

		public override bool ProcessRefErr3D()
		{
			_startPos += 7;
			if (_revision)
				SkipRevisionExtern();
			return true;
		}

		public override bool ProcessAreaErr3D()
		{
			_startPos += 11;
			if (_revision)
				SkipRevisionExtern();
			return true;
		}

		#endregion
	}
}
