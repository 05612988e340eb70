/*
 * Walks a byte array of encoded formula tokens with two cursors. TokenOffset moves through the
 * token area up to TokenEnd, and DataOffset starts at TokenEnd and moves through the data stored
 * after it. WriteBytes must run first, because it sets the array and both cursors. Most members
 * work at their cursor and then advance it by the size of the field they handled, so callers must
 * invoke them in the order the fields appear. Reference and area fields carry flag bits 0x80 and
 * 0x40, and only the flagged rows and columns are shifted by caller offsets.
 */
using System;

internal sealed class TokenStreamReader : FormulaTokenReader
{
	public TokenStreamReader()
	{
	}

	/// <summary>
	/// Returns a fresh reader with no array or offsets set, so WriteBytes must be called on the
	/// copy before it is used.
	/// </summary>
	public override FormulaTokenReader Copy()
	{
		return new TokenStreamReader();
	}

	/// <summary>
	/// With a negative end, the two bytes at offset hold the token length as a little-endian
	/// ushort; for example, offset 10 with bytes 0C 00 gives TokenOffset 12 and TokenEnd 24.
	/// Otherwise the range is taken as given.
	/// </summary>
	public override void WriteBytes(byte[] data, int offset, int end)
	{
		FormulaBytes = data;
		if (end < 0)
		{
			TokenOffset = offset + 2;
			TokenEnd = TokenOffset + global::System.BitConverter.ToUInt16(FormulaBytes, offset);
		}
		else
		{
			TokenOffset = offset;
			TokenEnd = end;
		}
		DataOffset = TokenEnd;
	}

	/// <summary>
	/// This member and the five after it return fixed values and never touch the array.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	public override bool IsDone()
	{
		return true;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int ReadInt16()
	{
		return ushort.MaxValue;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int ReadInt32()
	{
		return byte.MaxValue;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int ReadRowCount()
	{
		return 4;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int ReadColumnIndex()
	{
		return 2;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override int ReadSheetIndex()
	{
		return 8;
	}

	/// <summary>
	/// Reads an unsigned 16-bit value at TokenOffset, so the result is 0 to 65535, then moves past
	/// it.
	/// </summary>
	public override int ReadCount()
	{
		ushort @value = BitConverter.ToUInt16(FormulaBytes, TokenOffset);
		TokenOffset += 2;
		return @value;
	}

	/// <summary>
	/// Keeps only the low 16 bits of value and advances by the count ValueConverter.WriteInt16
	/// returns.
	/// </summary>
	public override void WriteInt32(int value)
	{
		TokenOffset += ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)value);
	}

	/// <summary>
	/// Reads one byte but advances two; past the end of the array it returns 0 and still advances.
	/// </summary>
	public override int ReadFlags()
	{
		int result = ((TokenOffset < FormulaBytes.Length) ? (FormulaBytes[TokenOffset] & 0xFF) : 0);
		TokenOffset += 2;
		return result;
	}

	/// <summary>
	/// Stores only the low byte but, like ReadFlags, steps over two bytes.
	/// </summary>
	public override void SetFlags(int flags)
	{
		FormulaBytes[TokenOffset] = (byte)flags;
		TokenOffset += 2;
	}

	/// <summary>
	/// This member and the next two peek at fixed distances from TokenOffset and do not move it.
	/// </summary>
	[global::System.Runtime.CompilerServices.SpecialName]
	public override byte ReadByte()
	{
		return FormulaBytes[TokenOffset + 3];
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override byte PeekByte()
	{
		return FormulaBytes[TokenOffset + 5];
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override byte ReadOperandType()
	{
		return FormulaBytes[TokenOffset + 7];
	}

	/// <summary>
	/// Steps over the byte at TokenOffset, takes the row from the ushort at +1 and the column from
	/// the byte at +3, which is five bytes in all.
	/// </summary>
	public override CellRange ReadRange()
	{
		TokenOffset += 5;
		return CellRange.wst(BitConverter.ToUInt16(FormulaBytes, TokenOffset - 4), FormulaBytes[TokenOffset - 2] & 0xFF);
	}

	/// <summary>
	/// Same layout as ReadRange, but the column is read as a 16-bit word and masked with 0xC0FF.
	/// The mask keeps the low byte and the two top flag bits and clears bits 8 to 13.
	/// </summary>
	public override CellRange ReadReference()
	{
		TokenOffset += 5;
		return CellRange.wst(BitConverter.ToUInt16(FormulaBytes, TokenOffset - 4), BitConverter.ToInt16(FormulaBytes, TokenOffset - 2) & 0xC0FF);
	}

	/// <summary>
	/// Unlike the readers, the writers have no leading byte: the row goes at TokenOffset and the
	/// column word at +2.
	/// </summary>
	public override void WriteRange(CellRange range)
	{
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)range.wtb());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)range.wtd());
		TokenOffset += 4;
	}

	/// <summary>
	/// A negative argument leaves its field untouched; the column write replaces only the byte at
	/// +2, so the flag byte at +3 is kept.
	/// </summary>
	public override void AdvanceBy(int row, int column)
	{
		if (row > -1)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)row);
		}
		if (column > -1)
		{
			FormulaBytes[TokenOffset + 2] = (byte)column;
		}
		TokenOffset += 4;
	}

	/// <summary>
	/// The row is at +1, the column byte at +3 and the flags at +4. With 0x80 set, the row is
	/// shifted and wraps at 16 bits, so 65535 plus 1 gives 0. With 0x40 set, the column byte is
	/// shifted modulo 256, so 250 plus 10 gives 4. The flags end up in bits 14 and 15 of the
	/// returned column.
	/// </summary>
	public override CellRange CreateRange(int rowOffset, int columnOffset)
	{
		int row = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 1);
		int column = FormulaBytes[TokenOffset + 4] & 0xC0;
		if ((column & 0x80) != 0)
		{
			row = (row + rowOffset) & 0xFFFF;
		}
		if ((column & 0x40) != 0)
		{
			column = (column << 8) | ((FormulaBytes[TokenOffset + 3] + columnOffset) & 0xFF);
		}
		else
		{
			column = (column << 8) | FormulaBytes[TokenOffset + 3];
		}
		TokenOffset += 5;
		return CellRange.wst(row, column);
	}

	/// <summary>
	/// Reverses CreateRange: the row is written unchanged when wte() is true and otherwise has
	/// rowOffset subtracted. The column word keeps its 0xC000 flag bits while its low part becomes
	/// wtc() minus columnOffset, unless wtf() is true or the offset is zero.
	/// </summary>
	public override void WriteRangeAt(CellRange range, int rowOffset, int columnOffset)
	{
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)(range.wte() ? range.wtb() : (range.wtb() - rowOffset)));
		if (range.wtf() || columnOffset == 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)range.wtd());
		}
		else
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)((range.wtc() - columnOffset) | (range.wtd() & 0xC000)));
		}
		TokenOffset += 4;
	}

	/// <summary>
	/// Subtracts each offset only when its flag bit in the byte at +3 is set; the row wraps at 16
	/// bits and the column at 8 bits.
	/// </summary>
	public override void AddOffset(int rowOffset, int columnOffset)
	{
		if (rowOffset != 0 && (FormulaBytes[TokenOffset + 3] & 0x80) != 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)(BitConverter.ToUInt16(FormulaBytes, TokenOffset) - rowOffset));
		}
		if (columnOffset != 0 && (FormulaBytes[TokenOffset + 3] & 0x40) != 0)
		{
			FormulaBytes[TokenOffset + 2] = (byte)(FormulaBytes[TokenOffset + 2] - columnOffset);
		}
		TokenOffset += 4;
	}

	/// <summary>
	/// Seven-byte layout: a 16-bit index at +1, the row at +3, the column byte at +5 and the flags
	/// at +6. The context offsets, adrq for rows and adrr for columns, apply only when context.adrs
	/// is set, with the same flag rules and wrapping as CreateRange.
	/// </summary>
	public override CellRange CreateRangeFrom(EvalContext2 context)
	{
		int row = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 3);
		int column = FormulaBytes[TokenOffset + 6] & 0xC0;
		if (context.adrs)
		{
			if ((column & 0x80) != 0)
			{
				row = (row + context.adrq) & 0xFFFF;
			}
			if ((column & 0x40) != 0)
			{
				column = (column << 8) | ((FormulaBytes[TokenOffset + 5] + context.adrr) & 0xFF);
			}
			else
			{
				column = (column << 8) | FormulaBytes[TokenOffset + 5];
			}
		}
		else
		{
			column = (column << 8) | FormulaBytes[TokenOffset + 5];
		}
		TokenOffset += 7;
		// When pfp() returns RefKind 3, the stored index is looked up in the array from
		// context.adrw().cjev() instead of being used directly. The index is read after the
		// advance, hence the -6.
		if (context.pfp() != (RefKind)3)
		{
			return CellRange.wst(BitConverter.ToUInt16(FormulaBytes, TokenOffset - 6), row, column);
		}
		return CellRange.wst(context.adrw().cjev()[BitConverter.ToUInt16(FormulaBytes, TokenOffset - 6)], row, column);
	}

	/// <summary>
	/// Nine bytes: ushorts at +1 and +3 and signed 16-bit words at +5 and +7, passed to wst as +1,
	/// +5, +3, +7.
	/// </summary>
	public override CellRange ReadArea3D()
	{
		ushort sheet = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 1);
		int lastRow = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 3);
		short firstColumn = BitConverter.ToInt16(FormulaBytes, TokenOffset + 5);
		short lastColumn = BitConverter.ToInt16(FormulaBytes, TokenOffset + 7);
		TokenOffset += 9;
		return CellRange.wst(sheet, (int)firstColumn, lastRow, (int)lastColumn);
	}

	/// <summary>
	/// Writes four 16-bit words: wtb() and wtg() at 0 and 2, then the flagged column words wtd()
	/// and wti() at 4 and 6.
	/// </summary>
	public override void SetRangeValue(CellRange range)
	{
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)range.wtb());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)range.wtg());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)range.wtd());
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 6, (short)range.wti());
		TokenOffset += 8;
	}

	/// <summary>
	/// A negative argument leaves its field alone; each column write replaces only the byte at +4
	/// or +6, so the flag bytes at +5 and +7 survive.
	/// </summary>
	public override void WriteArea(int firstRow, int firstColumn, int lastRow, int lastColumn)
	{
		if (firstRow > -1)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)firstRow);
		}
		if (lastRow > -1)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)lastRow);
		}
		if (firstColumn > -1)
		{
			FormulaBytes[TokenOffset + 4] = (byte)firstColumn;
		}
		if (lastColumn > -1)
		{
			FormulaBytes[TokenOffset + 6] = (byte)lastColumn;
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Moves the second row into the first slot and writes row as the new second. The 0x80 bits at
	/// +5 and +7 are then swapped when they differ, so each row keeps its own flag; for example, +5
	/// set with +7 clear becomes +5 clear with +7 set.
	/// </summary>
	public override void Advance(int row)
	{
		FormulaBytes[TokenOffset] = FormulaBytes[TokenOffset + 2];
		FormulaBytes[TokenOffset + 1] = FormulaBytes[TokenOffset + 3];
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)row);
		if ((FormulaBytes[TokenOffset + 5] & 0x80) != 0)
		{
			if ((FormulaBytes[TokenOffset + 7] & 0x80) == 0)
			{
				FormulaBytes[TokenOffset + 5] &= 127;
				FormulaBytes[TokenOffset + 7] |= 128;
			}
		}
		else if ((FormulaBytes[TokenOffset + 7] & 0x80) != 0)
		{
			FormulaBytes[TokenOffset + 5] |= 128;
			FormulaBytes[TokenOffset + 7] &= 127;
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Mirror of Advance: the first row moves to the second slot, row becomes the first, and the
	/// same 0x80 swap follows.
	/// </summary>
	public override void SubtractOffsetOne(int row)
	{
		FormulaBytes[TokenOffset + 2] = FormulaBytes[TokenOffset];
		FormulaBytes[TokenOffset + 3] = FormulaBytes[TokenOffset + 1];
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)row);
		if ((FormulaBytes[TokenOffset + 5] & 0x80) != 0)
		{
			if ((FormulaBytes[TokenOffset + 7] & 0x80) == 0)
			{
				FormulaBytes[TokenOffset + 5] &= 127;
				FormulaBytes[TokenOffset + 7] |= 128;
			}
		}
		else if ((FormulaBytes[TokenOffset + 7] & 0x80) != 0)
		{
			FormulaBytes[TokenOffset + 5] |= 128;
			FormulaBytes[TokenOffset + 7] &= 127;
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Column counterpart of Advance: the byte at +6 moves to +4, column is written at +6, and the
	/// 0x40 bits at +5 and +7 are swapped when they differ.
	/// </summary>
	public override void AddOffsetOne(int column)
	{
		FormulaBytes[TokenOffset + 4] = FormulaBytes[TokenOffset + 6];
		FormulaBytes[TokenOffset + 6] = (byte)column;
		if ((FormulaBytes[TokenOffset + 5] & 0x40) != 0)
		{
			if ((FormulaBytes[TokenOffset + 7] & 0x40) == 0)
			{
				FormulaBytes[TokenOffset + 5] &= 191;
				FormulaBytes[TokenOffset + 7] |= 64;
			}
		}
		else if ((FormulaBytes[TokenOffset + 7] & 0x40) != 0)
		{
			FormulaBytes[TokenOffset + 5] |= 64;
			FormulaBytes[TokenOffset + 7] &= 191;
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Mirror of AddOffsetOne: the byte at +4 moves to +6 and column is written at +4.
	/// </summary>
	public override void SkipRecord(int column)
	{
		FormulaBytes[TokenOffset + 6] = FormulaBytes[TokenOffset + 4];
		FormulaBytes[TokenOffset + 4] = (byte)column;
		if ((FormulaBytes[TokenOffset + 5] & 0x40) != 0)
		{
			if ((FormulaBytes[TokenOffset + 7] & 0x40) == 0)
			{
				FormulaBytes[TokenOffset + 5] &= 191;
				FormulaBytes[TokenOffset + 7] |= 64;
			}
		}
		else if ((FormulaBytes[TokenOffset + 7] & 0x40) != 0)
		{
			FormulaBytes[TokenOffset + 5] |= 64;
			FormulaBytes[TokenOffset + 7] &= 191;
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Does Advance and AddOffsetOne together, but swaps the whole flag bytes at +5 and +7 instead
	/// of testing single bits.
	/// </summary>
	public override void SkipRecordPair(int row, int column)
	{
		FormulaBytes[TokenOffset] = FormulaBytes[TokenOffset + 2];
		FormulaBytes[TokenOffset + 1] = FormulaBytes[TokenOffset + 3];
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)row);
		FormulaBytes[TokenOffset + 4] = FormulaBytes[TokenOffset + 6];
		FormulaBytes[TokenOffset + 6] = (byte)column;
		byte b = FormulaBytes[TokenOffset + 5];
		FormulaBytes[TokenOffset + 5] = FormulaBytes[TokenOffset + 7];
		FormulaBytes[TokenOffset + 7] = b;
		TokenOffset += 8;
	}

	/// <summary>
	/// Mirror of SkipRecordPair: moves the first row and column into the second slots.
	/// </summary>
	public override void SetRangeIndex(int row, int column)
	{
		FormulaBytes[TokenOffset + 2] = FormulaBytes[TokenOffset];
		FormulaBytes[TokenOffset + 3] = FormulaBytes[TokenOffset + 1];
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)row);
		FormulaBytes[TokenOffset + 6] = FormulaBytes[TokenOffset + 4];
		FormulaBytes[TokenOffset + 4] = (byte)column;
		byte b = FormulaBytes[TokenOffset + 5];
		FormulaBytes[TokenOffset + 5] = FormulaBytes[TokenOffset + 7];
		FormulaBytes[TokenOffset + 7] = b;
		TokenOffset += 8;
	}

	/// <summary>
	/// Nine-byte area with rows at +1 and +3, column bytes at +5 and +7, and flags at +6 and +8.
	/// Each end is shifted on its own by the CreateRange rules.
	/// </summary>
	public override CellRange SetRange(int rowOffset, int columnOffset)
	{
		int firstRow = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 1);
		int firstColumn = FormulaBytes[TokenOffset + 6] & 0xC0;
		if ((firstColumn & 0x80) != 0)
		{
			firstRow = (firstRow + rowOffset) & 0xFFFF;
		}
		if ((firstColumn & 0x40) != 0)
		{
			firstColumn = (firstColumn << 8) | ((FormulaBytes[TokenOffset + 5] + columnOffset) & 0xFF);
		}
		else
		{
			firstColumn = (firstColumn << 8) | FormulaBytes[TokenOffset + 5];
		}
		int lastRow = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 3);
		int lastColumn = FormulaBytes[TokenOffset + 8] & 0xC0;
		if ((lastColumn & 0x80) != 0)
		{
			lastRow = (lastRow + rowOffset) & 0xFFFF;
		}
		if ((lastColumn & 0x40) != 0)
		{
			lastColumn = (lastColumn << 8) | ((FormulaBytes[TokenOffset + 7] + columnOffset) & 0xFF);
		}
		else
		{
			lastColumn = (lastColumn << 8) | FormulaBytes[TokenOffset + 7];
		}
		TokenOffset += 9;
		return CellRange.wst(firstRow, firstColumn, lastRow, lastColumn);
	}

	/// <summary>
	/// Area counterpart of WriteRangeAt: wte() and wtj() keep the rows unchanged, and wtf() and
	/// wtk() keep the column words. When columnOffset is zero, both column words are written
	/// unchanged.
	/// </summary>
	public override void SetRangeAt(CellRange range, int rowOffset, int columnOffset)
	{
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)(range.wte() ? range.wtb() : (range.wtb() - rowOffset)));
		ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)(range.wtj() ? range.wtg() : (range.wtg() - rowOffset)));
		if (columnOffset == 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)range.wtd());
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 6, (short)range.wti());
		}
		else
		{
			if (range.wtf())
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)range.wtd());
			}
			else
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 4, (short)((range.wtc() - columnOffset) | (range.wtd() & 0xC000)));
			}
			if (range.wtk())
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 6, (short)range.wti());
			}
			else
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 6, (short)((range.wth() - columnOffset) | (range.wti() & 0xC000)));
			}
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// The row offset applies to each row whose 0x80 flag is set, and the column offset to each
	/// column whose 0x40 flag is set.
	/// </summary>
	public override void SubtractOffset(int rowOffset, int columnOffset)
	{
		if (rowOffset != 0)
		{
			if ((FormulaBytes[TokenOffset + 5] & 0x80) != 0)
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)(BitConverter.ToUInt16(FormulaBytes, TokenOffset) - rowOffset));
			}
			if ((FormulaBytes[TokenOffset + 7] & 0x80) != 0)
			{
				ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)(BitConverter.ToUInt16(FormulaBytes, TokenOffset + 2) - rowOffset));
			}
		}
		if (columnOffset != 0)
		{
			if ((FormulaBytes[TokenOffset + 5] & 0x40) != 0)
			{
				FormulaBytes[TokenOffset + 4] = (byte)(FormulaBytes[TokenOffset + 4] - columnOffset);
			}
			if ((FormulaBytes[TokenOffset + 7] & 0x40) != 0)
			{
				FormulaBytes[TokenOffset + 6] = (byte)(FormulaBytes[TokenOffset + 6] - columnOffset);
			}
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Like SubtractOffset, but each of the four fields takes its own offset and is skipped when
	/// that offset is zero.
	/// </summary>
	public override void SetArea(int firstRowOffset, int firstColumnOffset, int lastRowOffset, int lastColumnOffset)
	{
		if (firstRowOffset != 0 && (FormulaBytes[TokenOffset + 5] & 0x80) != 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset, (short)(BitConverter.ToUInt16(FormulaBytes, TokenOffset) - firstRowOffset));
		}
		if (lastRowOffset != 0 && (FormulaBytes[TokenOffset + 7] & 0x80) != 0)
		{
			ValueConverter.WriteInt16(FormulaBytes, TokenOffset + 2, (short)(BitConverter.ToUInt16(FormulaBytes, TokenOffset + 2) - lastRowOffset));
		}
		if (firstColumnOffset != 0 && (FormulaBytes[TokenOffset + 5] & 0x40) != 0)
		{
			FormulaBytes[TokenOffset + 4] = (byte)(FormulaBytes[TokenOffset + 4] - firstColumnOffset);
		}
		if (lastColumnOffset != 0 && (FormulaBytes[TokenOffset + 7] & 0x40) != 0)
		{
			FormulaBytes[TokenOffset + 6] = (byte)(FormulaBytes[TokenOffset + 6] - lastColumnOffset);
		}
		TokenOffset += 8;
	}

	/// <summary>
	/// Eleven-byte area: index at +1, rows at +3 and +5, column bytes at +7 and +9, and flags at +8
	/// and +10. Without context.adrs the flags are still merged into the columns, but nothing is
	/// shifted.
	/// </summary>
	public override CellRange SetRangeFrom(EvalContext2 context)
	{
		int firstRow = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 3);
		int lastRow = BitConverter.ToUInt16(FormulaBytes, TokenOffset + 5);
		int firstColumn;
		int lastColumn;
		if (context.adrs)
		{
			firstColumn = FormulaBytes[TokenOffset + 8] & 0xC0;
			lastColumn = FormulaBytes[TokenOffset + 10] & 0xC0;
			if ((firstColumn & 0x80) != 0)
			{
				firstRow = (firstRow + context.adrq) & 0xFFFF;
			}
			if ((firstColumn & 0x40) != 0)
			{
				firstColumn = (firstColumn << 8) | ((FormulaBytes[TokenOffset + 7] + context.adrr) & 0xFF);
			}
			else
			{
				firstColumn = (firstColumn << 8) | FormulaBytes[TokenOffset + 7];
			}
			if ((lastColumn & 0x80) != 0)
			{
				lastRow = (lastRow + context.adrq) & 0xFFFF;
			}
			if ((lastColumn & 0x40) != 0)
			{
				lastColumn = (lastColumn << 8) | ((FormulaBytes[TokenOffset + 9] + context.adrr) & 0xFF);
			}
			else
			{
				lastColumn = (lastColumn << 8) | FormulaBytes[TokenOffset + 9];
			}
		}
		else
		{
			firstColumn = ((FormulaBytes[TokenOffset + 8] & 0xC0) << 8) | FormulaBytes[TokenOffset + 7];
			lastColumn = ((FormulaBytes[TokenOffset + 10] & 0xC0) << 8) | FormulaBytes[TokenOffset + 9];
		}
		TokenOffset += 11;
		// The index is read back at TokenOffset - 10 after the advance; with RefKind 3 it is
		// mapped through the context array as in CreateRangeFrom.
		if (context.pfp() != (RefKind)3)
		{
			return CellRange.wst(BitConverter.ToUInt16(FormulaBytes, TokenOffset - 10), firstRow, firstColumn, lastRow, lastColumn);
		}
		return CellRange.wst(context.adrw().cjev()[BitConverter.ToUInt16(FormulaBytes, TokenOffset - 10)], firstRow, firstColumn, lastRow, lastColumn);
	}

	/// <summary>
	/// Keeps the low seven bits of the byte at +1 and drops the top bit.
	/// </summary>
	public override int ReadTokenCount()
	{
		return FormulaBytes[TokenOffset + 1] & 0x7F;
	}

	/// <summary>
	/// Reads a byte and a ushort from the data area and packs each plus one, so bytes 02 04 00 give
	/// (5 &lt;&lt; 32) | 3. Once DataOffset reaches the end of the array it returns 0 without
	/// advancing.
	/// </summary>
	public override long ReadInt64()
	{
		if (DataOffset >= FormulaBytes.Length)
		{
			return 0L;
		}
		DataOffset += 3;
		return ((long)BitConverter.ToUInt16(FormulaBytes, DataOffset - 2) + 1L) << 32 | (uint)(FormulaBytes[DataOffset - 3] + 1);
	}

	/// <summary>
	/// A tag byte at DataOffset selects the kind of value. Each fixed-size kind takes 9 bytes, the
	/// tag plus an 8-byte payload; the double uses the whole payload, while bool and error use only
	/// its first byte.
	/// </summary>
	public override FormulaValue2 ReadValue()
	{
		switch (FormulaBytes[DataOffset])
		{
		case 0:
			DataOffset += 9;
			return NumberValue.aiug;
		case 1:
		{
			DataOffset += 9;
			double number = BitConverter.ToDouble(FormulaBytes, DataOffset - 8);
			// A stored NaN becomes the ErrorValue.agsa error instead of a number.
			if (double.IsNaN(number))
			{
				return ErrorValue.agsa;
			}
			return new NumberValue(number);
		}
		// Only the tag is consumed here; the string itself is read by ReadString.
		case 2:
			DataOffset++;
			return new StringValue2(ReadString());
		case 4:
			DataOffset += 9;
			if (FormulaBytes[DataOffset - 8] != 0)
			{
				return BoolValue.TrueInstance;
			}
			return BoolValue.FalseInstance;
		case 16:
			DataOffset += 9;
			return ErrorValue.agsl(FormulaBytes[DataOffset - 8]);
		// An unknown tag is logged and gives NullTypeMarker.NullRef without moving DataOffset.
		default:
			ExceptionFormatter.LogMessage(StringTable.xjd(-301433422) + FormulaBytes[DataOffset]);
			return NullTypeMarker.NullRef;
		}
	}

	/// <summary>
	/// Moves TokenOffset forward eight bytes and reads nothing.
	/// </summary>
	public override void Rewind()
	{
		TokenOffset += 8;
	}

	/// <summary>
	/// The header stores the column count minus one as a byte and the row count minus one as a
	/// ushort, so bytes 01 02 00 mean 2 columns by 3 rows, six elements. An element tagged 2 takes
	/// its tag byte followed by SetBool(true); every other element takes 9 bytes.
	/// </summary>
	public override void SkipNext()
	{
		int columns = FormulaBytes[DataOffset] + 1;
		DataOffset++;
		int rows = BitConverter.ToUInt16(FormulaBytes, DataOffset) + 1;
		DataOffset += 2;
		for (int i = 0; i < rows; i++)
		{
			for (int j = 0; j < columns; j++)
			{
				if (FormulaBytes[DataOffset] == 2)
				{
					DataOffset++;
					SetBool(true);
				}
				else
				{
					DataOffset += 9;
				}
			}
		}
	}

	/// <summary>
	/// With useStringToken set, the call defers to ReadString. Otherwise a length byte and a flag
	/// byte are read: flag 0 means one byte per character, decoded by StringCodec.acgy, and any
	/// other value means UTF-16. For example, length 3 with flag 1 decodes 6 bytes and moves
	/// TokenOffset 8 in all.
	/// </summary>
	public override string FormatBool(bool useStringToken)
	{
		if (useStringToken)
		{
			return ReadString();
		}
		try
		{
			int length = FormulaBytes[TokenOffset];
			TokenOffset++;
			string result;
			if (FormulaBytes[TokenOffset] == 0)
			{
				result = StringCodec.acgy(FormulaBytes, TokenOffset + 1, length);
			}
			else
			{
				length <<= 1;
				result = global::System.Text.Encoding.Unicode.GetString(FormulaBytes, TokenOffset + 1, length);
			}
			TokenOffset += length + 1;
			return result;
		}
		catch
		{
			// Any failure inside the decode, such as reading past the array, surfaces as a formula
			// CellsException.
			throw new global::Aspose.Cells.CellsException(global::Aspose.Cells.ExceptionType.Formula, StringTable.xjd(-301433460));
		}
	}

	/// <summary>
	/// Skips the layout FormatBool decodes without decoding it; with useStringToken set, it calls
	/// SkipStringToken instead.
	/// </summary>
	public override void SetBool(bool useStringToken)
	{
		if (useStringToken)
		{
			SkipStringToken();
			return;
		}
		int length = FormulaBytes[TokenOffset];
		TokenOffset++;
		if (FormulaBytes[TokenOffset] != 0)
		{
			length <<= 1;
		}
		TokenOffset += length + 1;
	}

	/// <summary>
	/// Each On handler skips one token by a fixed size that matches the readers: 5, 9, 7 or 11
	/// bytes. Each returns true.
	/// </summary>
	public override bool OnExp()
	{
		TokenOffset += 5;
		return true;
	}

	public override bool OnTbl()
	{
		TokenOffset += 5;
		return true;
	}

	/// <summary>
	/// Skips the array data after TokenEnd through SkipNext, then the eight token bytes.
	/// </summary>
	public override bool OnArray()
	{
		SkipNext();
		TokenOffset += 8;
		return true;
	}

	public override bool OnRef()
	{
		TokenOffset += 5;
		return true;
	}

	public override bool OnArea()
	{
		TokenOffset += 9;
		return true;
	}

	public override bool OnRefN()
	{
		TokenOffset += 5;
		return true;
	}

	public override bool OnAreaN()
	{
		TokenOffset += 9;
		return true;
	}

	/// <summary>
	/// After passing the seven bytes, also calls SkipArea3dRef when ResolveNames is set.
	/// </summary>
	public override bool On3dRef()
	{
		TokenOffset += 7;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}

	public override bool OnArea3d()
	{
		TokenOffset += 11;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}

	/// <summary>
	/// The error forms use the same sizes and ResolveNames handling as their counterparts above.
	/// </summary>
	public override bool OnRefErr()
	{
		TokenOffset += 5;
		return true;
	}

	public override bool OnAreaErr()
	{
		TokenOffset += 9;
		return true;
	}

	public override bool OnRefErr3d()
	{
		TokenOffset += 7;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}

	public override bool OnAreaErr3d()
	{
		TokenOffset += 11;
		if (ResolveNames)
		{
			SkipArea3dRef();
		}
		return true;
	}
}
