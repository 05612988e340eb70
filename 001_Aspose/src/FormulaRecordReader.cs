/*
 * Reads and rewrites formula tokens in a byte buffer through two cursors: TokenOffset walks the
 * token stream and DataOffset walks a data section after it, which holds the values read by
 * ReadValue and skipped by OnArray. WriteBytes must be called first to set the buffer and both
 * cursors. A reference here holds a 32-bit row and a 16-bit column word. The low 14 bits of that
 * word are the column, and its 0x8000 and 0x4000 bits decide whether row and column offsets apply.
 * The On* methods skip whole tokens, while readers and writers decode or patch one reference and
 * move past it; rows wrap within 0xFFFFF and columns within 0x3FFF.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class FormulaRecordReader : FormulaTokenReader {

	public FormulaRecordReader() : base()
	{
	}

	/// <summary>
	/// Returns a fresh reader with no buffer, so WriteBytes must be called on the copy before use.
	/// </summary>
	public override FormulaTokenReader Copy()
	{
		return new FormulaRecordReader();
	}

	/// <summary>
	/// A negative size means the buffer starts with a 4-byte token length. With offset 10 and a
	/// length of 20, tokens run from 14 to 34 and the data section starts at 38, after a further 4
	/// bytes. Otherwise tokens start at offset, TokenEnd is size itself and the data section starts
	/// right at TokenEnd.
	/// </summary>
	public override void WriteBytes(byte[] buffer, int offset, int size)
	{
		FormulaBytes = buffer;
		if (size < 0)
		{
			TokenOffset = offset + 4;
			TokenEnd = TokenOffset + BitConverter.ToInt32(FormulaBytes, offset);
			DataOffset = TokenEnd + 4;
		}
		else
		{
			TokenOffset = offset;
			TokenEnd = size;
			DataOffset = TokenEnd;
		}
	}

	/// <summary>
	/// IsDone and the five overrides after it return constants and never touch the buffer or the
	/// cursors.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override bool IsDone()
	{
		return false;
	}

	/// <summary>
	/// 1048575 and 16383 equal the 20-bit row mask and 14-bit column mask applied elsewhere in this
	/// reader.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override int ReadInt16()
	{
		return 1048575;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int ReadInt32()
	{
		return 16383;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int ReadRowCount()
	{
		return 6;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int ReadColumnIndex()
	{
		return 4;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override int ReadSheetIndex()
	{
		return 12;
	}

	/// <summary>
	/// Reads a 32-bit value at TokenOffset and steps over it.
	/// </summary>
	public override int ReadCount()
	{
		int result = BitConverter.ToInt32(FormulaBytes, TokenOffset);
		TokenOffset += 4;
		return result;
	}

	/// <summary>
	/// Advances by the byte count that ValueConverter reports as written.
	/// </summary>
	public override void WriteInt32(int value)
	{
		TokenOffset += ValueConverter.WriteInt32(FormulaBytes, TokenOffset, value);
	}

	/// <summary>
	/// Returns only the low 14 bits; the top two bits of the little-endian word are dropped.
	/// </summary>
	public override int ReadFlags()
	{
		int result = BitConverter.ToUInt16(FormulaBytes, TokenOffset) & 0x3FFF;
		TokenOffset += 2;
		return result;
	}

	/// <summary>
	/// Keeps the two top bits already stored in the word's high byte (0xC0 of byte TokenOffset+1,
	/// shifted to 0xC000) and ORs value in as given, so any bits of value above 14 also land in the
	/// word.
	/// </summary>
	public override void SetFlags(int value)
	{
		TokenOffset += ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)(value | ((FormulaBytes[TokenOffset + 1] & 0xC0) << 8)));
	}

	/// <summary>
	/// ReadByte, PeekByte and ReadOperandType return the bytes at TokenOffset+5, +9 and +11 without
	/// moving any cursor.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override byte ReadByte()
	{
		return FormulaBytes[TokenOffset + 5];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override byte PeekByte()
	{
		return FormulaBytes[TokenOffset + 9];
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override byte ReadOperandType()
	{
		return FormulaBytes[TokenOffset + 11];
	}

	/// <summary>
	/// Skips one leading byte, then reads the row at +1 and the column word at +5; the 7-byte step
	/// covers 1+4+2. ReadReference does the same.
	/// </summary>
	public override CellRange ReadRange()
	{
		TokenOffset += 7;
		return CellRange.wst(BitConverter.ToInt32(FormulaBytes, TokenOffset - 6), BitConverter.ToInt16(FormulaBytes, TokenOffset - 2));
	}

	public override CellRange ReadReference()
	{
		TokenOffset += 7;
		return CellRange.wst(BitConverter.ToInt32(FormulaBytes, TokenOffset - 6), BitConverter.ToInt16(FormulaBytes, TokenOffset - 2));
	}

	/// <summary>
	/// Writers start at TokenOffset itself with no leading byte, so a reference takes 6 bytes here
	/// against 7 in the readers.
	/// </summary>
	public override void WriteRange(CellRange value)
	{
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset, value.wtb());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)value.wtd());
		TokenOffset += 6;
	}

	/// <summary>
	/// A -1 row or column leaves that part unchanged; a new column keeps the two flag bits already
	/// in the stored high byte.
	/// </summary>
	public override void AdvanceBy(int row, int column)
	{
		if (row > -1)
		{
			ValueConverter.WriteInt32(FormulaBytes, TokenOffset, row);
		}
		if (column > -1)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)(column | ((FormulaBytes[TokenOffset + 5] & 0xC0) << 8)));
		}
		TokenOffset += 6;
	}

	/// <summary>
	/// Offsets are added only to parts whose flag is set, then masked so they wrap. Row 1048570
	/// with rowOffset 10 gives 1048580 &amp; 0xFFFFF = 4, and column 16380 plus 10 gives 6. The
	/// flag bits of the column word are kept.
	/// </summary>
	public override CellRange CreateRange(int rowOffset, int columnOffset)
	{
		int num = BitConverter.ToInt32(FormulaBytes, TokenOffset + 1);
		short num2 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 5);
		if ((num2 & 0x8000) != 0)
		{
			num = (num + rowOffset) & 0xFFFFF;
		}
		if ((num2 & 0x4000) != 0)
		{
			num2 = (short)((num2 & 0xC000) | ((((num2 & 0x3FFF) + columnOffset) & 0x3FFF) & 0x3FFF));
		}
		TokenOffset += 7;
		return CellRange.wst(num, num2);
	}

	/// <summary>
	/// Converts back by subtracting the offsets unless wte() (row) or wtf() (column) is true. A
	/// zero columnOffset writes the column word as is, and a shifted column is ORed with the flag
	/// bits from wtd().
	/// </summary>
	public override void WriteRangeAt(CellRange value, int rowOffset, int columnOffset)
	{
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset, value.wte() ? value.wtb() : (value.wtb() - rowOffset));
		if (value.wtf() || columnOffset == 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)value.wtd());
		}
		else
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)((value.wtc() - columnOffset) | (value.wtd() & 0xC000)));
		}
		TokenOffset += 6;
	}

	/// <summary>
	/// Subtracts offsets only from relative parts and masks to 20 and 14 bits: row 2 minus offset 5
	/// becomes -3 &amp; 0xFFFFF = 1048573. The flags are read from byte TokenOffset+5 and kept.
	/// </summary>
	public override void AddOffset(int rowOffset, int columnOffset)
	{
		if (rowOffset != 0 && (FormulaBytes[TokenOffset + 5] & 0x80) != 0)
		{
			ValueConverter.WriteInt32(FormulaBytes, TokenOffset, (BitConverter.ToInt32(FormulaBytes, TokenOffset) - rowOffset) & 0xFFFFF);
		}
		if (columnOffset != 0 && (FormulaBytes[TokenOffset + 5] & 0x40) != 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)(((BitConverter.ToInt16(FormulaBytes, TokenOffset + 4) & 0x3FFF) - columnOffset) & 0x3FFF | ((FormulaBytes[TokenOffset + 5] & 0xC0) << 8)));
		}
		TokenOffset += 6;
	}

	/// <summary>
	/// Reads a 9-byte 3D reference: a byte, a 16-bit sheet index at +1, the row at +3 and the
	/// column word at +7. Offsets from ctx.adrq and ctx.adrr apply only when ctx.adrs is true. An
	/// overflow subtracts 1048576 or 16384, so row 1048570 plus 10 becomes 4. For
	/// RefKind.ExternalSheet the sheet index is mapped through ctx.adrw().cjev().
	/// </summary>
	public override CellRange CreateRangeFrom(EvalContext2 ctx)
	{
		int num = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 1);
		int num2 = BitConverter.ToInt32(FormulaBytes, TokenOffset + 3);
		short num3 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 7);
		if (ctx.adrs)
		{
			if ((num3 & 0x8000) != 0)
			{
				num2 += ctx.adrq;
				if (num2 > 1048575)
				{
					num2--;
					num2 -= 1048575;
				}
			}
			if ((num3 & 0x4000) != 0)
			{
				int num4 = (num3 & 0x3FFF) + ctx.adrr;
				if (num4 > 16383)
				{
					num4--;
					num4 -= 16383;
				}
				num3 = (short)((num3 & 0xC000) | num4);
			}
		}
		TokenOffset += 9;
		if (ctx.pfp() != RefKind.ExternalSheet)
		{
			return CellRange.wst(num, num2, num3);
		}
		return CellRange.wst(ctx.adrw().cjev()[num], num2, num3);
	}

	/// <summary>
	/// Reads a 13-byte area with no sheet index: rows at +1 and +5 and column words at +9 and +11.
	/// CellRange.wst takes them as first row, first column, last row, last column.
	/// </summary>
	public override CellRange ReadArea3D()
	{
		int num = BitConverter.ToInt32(FormulaBytes, TokenOffset + 1);
		int lastRow = BitConverter.ToInt32(FormulaBytes, TokenOffset + 5);
		short num2 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 9);
		short num3 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 11);
		TokenOffset += 13;
		return CellRange.wst(num, num2, lastRow, num3);
	}

	/// <summary>
	/// Writes the 12-byte area body: first and last row, then both whole column words including
	/// their flags.
	/// </summary>
	public override void SetRangeValue(CellRange value)
	{
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset, value.wtb());
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, value.wtg());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)value.wtd());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)value.wti());
		TokenOffset += 12;
	}

	/// <summary>
	/// Each -1 argument leaves that part untouched, and written columns keep their existing two
	/// flag bits.
	/// </summary>
	public override void WriteArea(int firstRow, int firstColumn, int lastRow, int lastColumn)
	{
		if (firstRow > -1)
		{
			ValueConverter.WriteInt32(FormulaBytes, TokenOffset, firstRow);
		}
		if (lastRow > -1)
		{
			ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, lastRow);
		}
		if (firstColumn > -1)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)(firstColumn | ((FormulaBytes[TokenOffset + 9] & 0xC0) << 8)));
		}
		if (lastColumn > -1)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)(lastColumn | ((FormulaBytes[TokenOffset + 11] & 0xC0) << 8)));
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Moves the last row into the first and stores row as the new last row. If the row flags (0x80
	/// of bytes +9 and +11) differ they are exchanged; if they are equal nothing changes.
	/// </summary>
	public override void Advance(int row)
	{
		Array.Copy(FormulaBytes, TokenOffset + 4, FormulaBytes, TokenOffset, 4);
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, row);
		if ((FormulaBytes[TokenOffset + 9] & 0x80) != 0)
		{
			if ((FormulaBytes[TokenOffset + 11] & 0x80) == 0)
			{
				FormulaBytes[TokenOffset + 9] &= 127;
				FormulaBytes[TokenOffset + 11] |= 128;
			}
		}
		else if ((FormulaBytes[TokenOffset + 11] & 0x80) != 0)
		{
			FormulaBytes[TokenOffset + 9] |= 128;
			FormulaBytes[TokenOffset + 11] &= 127;
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Mirror of Advance: the first row moves to the last, value becomes the first row, and
	/// differing row flags are exchanged the same way.
	/// </summary>
	public override void SubtractOffsetOne(int value)
	{
		Array.Copy(FormulaBytes, TokenOffset, FormulaBytes, TokenOffset + 4, 4);
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset, value);
		if ((FormulaBytes[TokenOffset + 9] & 0x80) != 0)
		{
			if ((FormulaBytes[TokenOffset + 11] & 0x80) == 0)
			{
				FormulaBytes[TokenOffset + 9] &= 127;
				FormulaBytes[TokenOffset + 11] |= 128;
			}
		}
		else if ((FormulaBytes[TokenOffset + 11] & 0x80) != 0)
		{
			FormulaBytes[TokenOffset + 9] |= 128;
			FormulaBytes[TokenOffset + 11] &= 127;
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Puts the old last column into the first and value into the last. In the unequal case, the
	/// first high byte keeps only its own row flag and takes the rest from the last. The last keeps
	/// its row flag and takes the first's old column flag plus value's high bits.
	/// </summary>
	public override void AddOffsetOne(int value)
	{
		FormulaBytes[TokenOffset + 8] = FormulaBytes[TokenOffset + 10];
		byte b = FormulaBytes[TokenOffset + 9];
		// When both column words share the same high byte, only the low byte is replaced, plus the
		// high bits once value exceeds 255. That path advances TokenOffset and returns.
		if (b == FormulaBytes[TokenOffset + 11])
		{
			if (value > 255)
			{
				FormulaBytes[TokenOffset + 10] = (byte)value;
				FormulaBytes[TokenOffset + 11] = (byte)((b & 0xC0) | (value >> 8));
			}
			else
			{
				FormulaBytes[TokenOffset + 10] = (byte)value;
			}
			TokenOffset += 12;
			return;
		}
		else
		{
			FormulaBytes[TokenOffset + 9] = (byte)((b & 0x80) | (FormulaBytes[TokenOffset + 11] & 0x7F));
			FormulaBytes[TokenOffset + 10] = (byte)value;
			FormulaBytes[TokenOffset + 11] = (byte)((b & 0x40) | (FormulaBytes[TokenOffset + 11] & 0x80) | (value >> 8));
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Mirror of AddOffsetOne: the old first column moves to the last and value becomes the first.
	/// When the high bytes differ, the last keeps its row flag and takes the first's other bits.
	/// The first keeps its row flag and takes the last's column flag plus value's high bits.
	/// </summary>
	public override void SkipRecord(int value)
	{
		FormulaBytes[TokenOffset + 10] = FormulaBytes[TokenOffset + 8];
		byte b = FormulaBytes[TokenOffset + 9];
		if (b == FormulaBytes[TokenOffset + 11])
		{
			if (value > 255)
			{
				FormulaBytes[TokenOffset + 8] = (byte)value;
				FormulaBytes[TokenOffset + 9] = (byte)((b & 0xC0) | (value >> 8));
			}
			else
			{
				FormulaBytes[TokenOffset + 8] = (byte)value;
			}
			TokenOffset += 12;
			return;
		}
		else
		{
			FormulaBytes[TokenOffset + 8] = (byte)value;
			FormulaBytes[TokenOffset + 9] = (byte)((b & 0x80) | (FormulaBytes[TokenOffset + 11] & 0x40) | (value >> 8));
			FormulaBytes[TokenOffset + 11] = (byte)((b & 0x7F) | (FormulaBytes[TokenOffset + 11] & 0x80));
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Moves the last row and the whole last column word into the first, then writes row and column
	/// as the last; the new column gets the first's old flag bits.
	/// </summary>
	public override void SkipRecordPair(int row, int column)
	{
		Array.Copy(FormulaBytes, TokenOffset + 4, FormulaBytes, TokenOffset, 4);
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, row);
		FormulaBytes[TokenOffset + 8] = FormulaBytes[TokenOffset + 10];
		byte b = FormulaBytes[TokenOffset + 9];
		FormulaBytes[TokenOffset + 9] = FormulaBytes[TokenOffset + 11];
		FormulaBytes[TokenOffset + 10] = (byte)column;
		FormulaBytes[TokenOffset + 11] = (byte)((b & 0xC0) | (column >> 8));
		TokenOffset += 12;
	}

	/// <summary>
	/// Opposite of SkipRecordPair: the first row and the whole first column word move to the last,
	/// row and column become the first, and the new first column gets the last's old flag bits.
	/// </summary>
	public override void SetRangeIndex(int row, int column)
	{
		Array.Copy(FormulaBytes, TokenOffset, FormulaBytes, TokenOffset + 4, 4);
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset, row);
		FormulaBytes[TokenOffset + 10] = FormulaBytes[TokenOffset + 8];
		FormulaBytes[TokenOffset + 8] = (byte)column;
		byte b = FormulaBytes[TokenOffset + 11];
		FormulaBytes[TokenOffset + 11] = FormulaBytes[TokenOffset + 9];
		FormulaBytes[TokenOffset + 9] = (byte)((b & 0xC0) | (column >> 8));
		TokenOffset += 12;
	}

	/// <summary>
	/// Reads a 13-byte area starting at +1 and adds rowOffset and columnOffset to each part whose
	/// flag is set. It wraps once past 1048575 or 16383 by subtracting 1048576 or 16384.
	/// </summary>
	public override CellRange SetRange(int rowOffset, int columnOffset)
	{
		int num = BitConverter.ToInt32(FormulaBytes, TokenOffset + 1);
		int num2 = BitConverter.ToInt32(FormulaBytes, TokenOffset + 5);
		short num3 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 9);
		short num4 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 11);
		if ((num3 & 0x8000) != 0)
		{
			num += rowOffset;
			if (num > 1048575)
			{
				num--;
				num -= 1048575;
			}
		}
		if ((num3 & 0x4000) != 0)
		{
			int num5 = (num3 & 0x3FFF) + columnOffset;
			if (num5 > 16383)
			{
				num5--;
				num5 -= 16383;
			}
			num3 = (short)((num3 & 0xC000) | num5);
		}
		if ((num4 & 0x8000) != 0)
		{
			num2 += rowOffset;
			if (num2 > 1048575)
			{
				num2--;
				num2 -= 1048575;
			}
		}
		if ((num4 & 0x4000) != 0)
		{
			int num6 = (num4 & 0x3FFF) + columnOffset;
			if (num6 > 16383)
			{
				num6--;
				num6 -= 16383;
			}
			num4 = (short)((num4 & 0xC000) | num6);
		}
		TokenOffset += 13;
		return CellRange.wst(num, num3, num2, num4);
	}

	/// <summary>
	/// Each row is converted on its own (wte for the first, wtj for the last). With colOffset 0
	/// both column words are written unchanged; otherwise each column loses the offset unless wtf
	/// or wtk is true.
	/// </summary>
	public override void SetRangeAt(CellRange value, int rowOffset, int colOffset)
	{
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset, value.wte() ? value.wtb() : (value.wtb() - rowOffset));
		ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, value.wtj() ? value.wtg() : (value.wtg() - rowOffset));
		if (colOffset == 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)value.wtd());
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)value.wti());
		}
		else
		{
			if (value.wtf())
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)value.wtd());
			}
			else
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)((value.wtc() - colOffset) | (value.wtd() & 0xC000)));
			}
			if (value.wtk())
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)value.wti());
			}
			else
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)((value.wth() - colOffset) | (value.wti() & 0xC000)));
			}
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Area form of AddOffset: each relative part of both corners loses the offset and wraps by
	/// mask, keeping its flag bits.
	/// </summary>
	public override void SubtractOffset(int rowOffset, int columnOffset)
	{
		if (rowOffset != 0)
		{
			if ((FormulaBytes[TokenOffset + 9] & 0x80) != 0)
			{
				ValueConverter.WriteInt32(FormulaBytes, TokenOffset, (BitConverter.ToInt32(FormulaBytes, TokenOffset) - rowOffset) & 0xFFFFF);
			}
			if ((FormulaBytes[TokenOffset + 11] & 0x80) != 0)
			{
				ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, (BitConverter.ToInt32(FormulaBytes, TokenOffset + 4) - rowOffset) & 0xFFFFF);
			}
		}
		if (columnOffset != 0)
		{
			if ((FormulaBytes[TokenOffset + 9] & 0x40) != 0)
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)(((BitConverter.ToInt16(FormulaBytes, TokenOffset + 8) & 0x3FFF) - columnOffset) & 0x3FFF | ((FormulaBytes[TokenOffset + 9] & 0xC0) << 8)));
			}
			if ((FormulaBytes[TokenOffset + 11] & 0x40) != 0)
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)(((BitConverter.ToInt16(FormulaBytes, TokenOffset + 10) & 0x3FFF) - columnOffset) & 0x3FFF | ((FormulaBytes[TokenOffset + 11] & 0xC0) << 8)));
			}
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Like SubtractOffset but with a separate offset per part; a zero offset or a clear flag
	/// leaves that part alone.
	/// </summary>
	public override void SetArea(int firstRowOffset, int firstColumnOffset, int lastRowOffset, int lastColumnOffset)
	{
		if (firstRowOffset != 0 && (FormulaBytes[TokenOffset + 9] & 0x80) != 0)
		{
			ValueConverter.WriteInt32(FormulaBytes, TokenOffset, (BitConverter.ToInt32(FormulaBytes, TokenOffset) - firstRowOffset) & 0xFFFFF);
		}
		if (lastRowOffset != 0 && (FormulaBytes[TokenOffset + 11] & 0x80) != 0)
		{
			ValueConverter.WriteInt32(FormulaBytes, TokenOffset + 4, (BitConverter.ToInt32(FormulaBytes, TokenOffset + 4) - lastRowOffset) & 0xFFFFF);
		}
		if (firstColumnOffset != 0 && (FormulaBytes[TokenOffset + 9] & 0x40) != 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 8, (short)(((BitConverter.ToInt16(FormulaBytes, TokenOffset + 8) & 0x3FFF) - firstColumnOffset) & 0x3FFF | ((FormulaBytes[TokenOffset + 9] & 0xC0) << 8)));
		}
		if (lastColumnOffset != 0 && (FormulaBytes[TokenOffset + 11] & 0x40) != 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 10, (short)(((BitConverter.ToInt16(FormulaBytes, TokenOffset + 10) & 0x3FFF) - lastColumnOffset) & 0x3FFF | ((FormulaBytes[TokenOffset + 11] & 0xC0) << 8)));
		}
		TokenOffset += 12;
	}

	/// <summary>
	/// Reads a 15-byte 3D area: sheet index at +1, rows at +3 and +7, column words at +11 and +13.
	/// Offsets, wrapping and the external-sheet mapping work as in CreateRangeFrom.
	/// </summary>
	public override CellRange SetRangeFrom(EvalContext2 context)
	{
		int num = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 1);
		int num2 = BitConverter.ToInt32(FormulaBytes, TokenOffset + 3);
		int num3 = BitConverter.ToInt32(FormulaBytes, TokenOffset + 7);
		short num4 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 11);
		short num5 = BitConverter.ToInt16(FormulaBytes, TokenOffset + 13);
		if (context.adrs)
		{
			if ((num4 & 0x8000) != 0)
			{
				num2 += context.adrq;
				if (num2 > 1048575)
				{
					num2--;
					num2 -= 1048575;
				}
			}
			if ((num4 & 0x4000) != 0)
			{
				int num6 = (num4 & 0x3FFF) + context.adrr;
				if (num6 > 16383)
				{
					num6--;
					num6 -= 16383;
				}
				num4 = (short)((num4 & 0xC000) | num6);
			}
			if ((num5 & 0x8000) != 0)
			{
				num3 += context.adrq;
				if (num3 > 1048575)
				{
					num3--;
					num3 -= 1048575;
				}
			}
			if ((num5 & 0x4000) != 0)
			{
				int num7 = (num5 & 0x3FFF) + context.adrr;
				if (num7 > 16383)
				{
					num7--;
					num7 -= 16383;
				}
				num5 = (short)((num5 & 0xC000) | num7);
			}
		}
		TokenOffset += 15;
		if (context.pfp() != RefKind.ExternalSheet)
		{
			return CellRange.wst(num, num2, num4, num3, num5);
		}
		return CellRange.wst(context.adrw().cjev()[num], num2, num4, num3, num5);
	}

	/// <summary>
	/// Returns the byte after TokenOffset without advancing.
	/// </summary>
	public override int ReadTokenCount()
	{
		return FormulaBytes[TokenOffset + 1] & 0xFF;
	}

	/// <summary>
	/// Returns 0 without advancing when fewer than 8 bytes remain. Otherwise the first 32-bit word
	/// becomes the high half and the second, read as unsigned, the low half.
	/// </summary>
	public override long ReadInt64()
	{
		if (DataOffset + 8 > FormulaBytes.Length)
		{
			return 0L;
		}
		DataOffset += 8;
		return ((long)BitConverter.ToInt32(FormulaBytes, DataOffset - 8) << 32) | (uint)BitConverter.ToInt32(FormulaBytes, DataOffset - 4);
	}

	/// <summary>
	/// Moves TokenOffset forward by 15 bytes, the same step that OnArray and OnArea3d take.
	/// </summary>
	public override void Rewind()
	{
		TokenOffset += 15;
	}

	/// <summary>
	/// Reads two 32-bit counts and skips count1 × count2 values by their tag byte. Tag 0 takes 9
	/// bytes, 1 a tag plus a length-prefixed string, 2 takes 2 bytes and 4 takes 5. An unknown tag
	/// is only logged, and DataOffset is not moved for it.
	/// </summary>
	public override void SkipNext()
	{
		int num = BitConverter.ToInt32(FormulaBytes, DataOffset);
		DataOffset += 4;
		int num2 = BitConverter.ToInt32(FormulaBytes, DataOffset);
		DataOffset += 4;
		for (int i = 0; i < num; i++)
		{
			for (int j = 0; j < num2; j++)
			{
				switch (FormulaBytes[DataOffset])
				{
				case 0:
					DataOffset += 9;
					break;
				case 1:
					DataOffset++;
					SetBool(true);
					break;
				case 2:
					DataOffset += 2;
					break;
				case 4:
					DataOffset += 5;
					break;
				default:
					ExceptionFormatter.LogMessage(StringTable.xjd(-301433422) + FormulaBytes[DataOffset]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Decodes one value at DataOffset. Tag 0 is a double in the next 8 bytes, 1 a string, 2 a bool
	/// from the following byte and 4 an error from the byte after the tag; any other tag throws
	/// CellsException.
	/// </summary>
	public override FormulaValue2 ReadValue()
	{
		switch (FormulaBytes[DataOffset])
		{
		case 0:
			DataOffset += 9;
			return new NumberValue(BitConverter.ToDouble(FormulaBytes, DataOffset - 8));
		case 1:
			DataOffset++;
			return new StringValue2(FormatBool(isArray: true));
		case 2:
			DataOffset += 2;
			if (FormulaBytes[DataOffset - 1] == 0)
			{
				return BoolValue.FalseInstance;
			}
			return BoolValue.TrueInstance;
		case 4:
			DataOffset += 5;
			return ErrorValue.agsl(FormulaBytes[DataOffset - 4]);
		default:
			throw new CellsException(ExceptionType.Formula, StringTable.xjd(-301433422) + FormulaBytes[DataOffset]);
		}
	}

	/// <summary>
	/// Reads a 16-bit character count, doubles it to get the UTF-16 byte length and decodes those
	/// bytes. A count of 3 reads 6 bytes and advances the chosen cursor by 8; isArray picks
	/// DataOffset over TokenOffset.
	/// </summary>
	public override string FormatBool(bool isArray)
	{
		int index = (isArray ? DataOffset : TokenOffset);
		int num = BitConverter.ToUInt16(FormulaBytes, index) << 1;
		string result = Encoding.Unicode.GetString(FormulaBytes, index + 2, num);
		if (isArray)
		{
			DataOffset += num + 2;
		}
		else
		{
			TokenOffset += num + 2;
		}
		return result;
	}

	/// <summary>
	/// Skips the same length-prefixed string as FormatBool without decoding it.
	/// </summary>
	public override void SetBool(bool isArray)
	{
		if (isArray)
		{
			DataOffset += (BitConverter.ToUInt16(FormulaBytes, DataOffset) << 1) + 2;
		}
		else
		{
			TokenOffset += (BitConverter.ToUInt16(FormulaBytes, TokenOffset) << 1) + 2;
		}
	}

	/// <summary>
	/// The On* handlers step over a whole token: 7 bytes for a single reference, 13 for an area,
	/// and 9 or 15 for the 3D forms.
	/// </summary>
	public override bool OnExp()
	{
		TokenOffset += 7;
		return true;
	}

	public override bool OnTbl()
	{
		TokenOffset += 7;
		return true;
	}

	/// <summary>
	/// Skips the array's values in the data section before its 15-byte token, so both cursors move
	/// past the array.
	/// </summary>
	public override bool OnArray()
	{
		SkipNext();
		TokenOffset += 15;
		return true;
	}

	public override bool OnRef()
	{
		TokenOffset += 7;
		return true;
	}

	public override bool OnArea()
	{
		TokenOffset += 13;
		return true;
	}

	public override bool OnRefN()
	{
		TokenOffset += 7;
		return true;
	}

	public override bool OnAreaN()
	{
		TokenOffset += 13;
		return true;
	}

	/// <summary>
	/// When ResolveNames is set, SkipArea3dRef runs after the 3D token has been passed.
	/// </summary>
	public override bool On3dRef()
	{
		TokenOffset += 9;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}

	public override bool OnArea3d()
	{
		TokenOffset += 15;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}

	public override bool OnRefErr()
	{
		TokenOffset += 7;
		return true;
	}

	public override bool OnAreaErr()
	{
		TokenOffset += 13;
		return true;
	}

	public override bool OnRefErr3d()
	{
		TokenOffset += 9;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}

	public override bool OnAreaErr3d()
	{
		TokenOffset += 15;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}
}
