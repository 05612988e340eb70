/*
 * Stores one row of cached external-link cell values as a single growable byte buffer, and reads,
 * searches and edits cells inside it. Bytes 0–3 hold the used length minus 4, bytes 4–7 the row
 * index, bytes 8–9 the end column, and cells start at byte 10 in ascending column order. Each cell
 * is a header byte (low 3 bits type, bit 3 set when a 2-byte column follows, high nibble the bool
 * or error value) followed by a payload. A cell with no column sits one column after the previous
 * cell. Add finds the slot with CheckExist, sizes it with CalCellLength, makes room with
 * EnsureCapacity and writes the bytes; readers walk the cells with GetCellLength or ToCellData and
 * carry the running column.
 */
using System;
using System.Text;
using Aspose.Cells.CellsSs;
namespace Aspose.Cells
{
	internal class ExternalRow
	{
		/// <summary>
		/// Backing buffer. Its Length is only the capacity; LengthOfBytes gives the part in use,
		/// and bytes past it are spare room for EnsureCapacity.
		/// </summary>
		internal byte[] Data;
		internal const byte ColumnMask = 8;
		internal const byte ValueTypeMask = 7;
		/// <summary>
		/// Initial buffer size, and the floor below which EnsureCapacity never shrinks the buffer.
		/// </summary>
		internal const byte MinDataLength = 80;
		internal const byte StartDataPos = 10;
		/// <summary>
		/// Stored in the length field of a new row: 6 + 4 = 10 = StartDataPos, so an empty row
		/// reports HasData false.
		/// </summary>
		internal const int RowDataLength = 6;

		internal void Copy(ExternalRow source)
		{
			// Copies the whole buffer, spare capacity included, so later edits to either row never
			// touch the other.
			Data = new byte[source.Data.Length];
			Array.Copy(source.Data, Data, Data.Length);
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		internal ExternalRow(int index)
		{
			Data = new byte[MinDataLength];
			Data[0] = RowDataLength;
			// Writes the row index little-endian at bytes 4–7. The end column at bytes 8–9 stays
			// 0.
			Array.Copy(BitConverter.GetBytes(index),0,Data, 4, 4);
		}

		/// <summary>
		/// Row index.
		/// </summary>
		internal int Index { get { return BitConverter.ToInt32(Data, 4); } }

		/// <summary>
		/// End column of this row.
		/// </summary>
		internal int EndColumn { 
			get { return BitConverter.ToUInt16(Data, 8); }
			set { Array.Copy(BitConverter.GetBytes(value), 0, Data, 8, 2); }
		}
		internal void IncreaseEndColumn()
		{
			// Adds one to the little-endian ushort at bytes 8–9 by hand, carrying into the high
			// byte; for example 0x00FF becomes 0x0100.
			if (Data[8] == 0xff)
			{
				Data[8] = 0;
				Data[9]++;
			}
			else
				Data[8]++;
		}
		internal int LengthOfBytes
		{
			// The field stores the length minus 4, so a stored 6 reads as 10.
			get { return BitConverter.ToInt32(Data,0)+4; }
			set { Array.Copy(BitConverter.GetBytes(value-4),0,Data,0,4); }
		}
		internal bool HasData { get { return LengthOfBytes > StartDataPos; } }
		/// <summary>
		/// A first cell without an explicit column is column 0, because column counting starts at
		/// -1; 0 is also returned when the row is empty.
		/// </summary>
		internal int StartColumn
		{
			get
			{
				if (!HasData) return 0;

				int pos = StartDataPos;
				if ((Data[pos]&ColumnMask)!=0)
				{
					return BitConverter.ToInt16(Data,pos+1);
				}
				return 0;
			}
		}
		/// <summary>
		/// The value follows the header at offset 1, or at offset 3 when a column is stored. Bool
		/// and error values come from the header's high nibble and have no payload. Blank and
		/// unknown types return null.
		/// </summary>
		internal object GetCurrentObjectValue(int col,int pos)
		{
			int cellPos = pos;
			int valuePos = 1;
			if ((Data[pos]&ColumnMask)!=0)
			{
				valuePos += 2;
			}

			object cellValue = null;
			switch (Data[pos] & ValueTypeMask)
			{
				case (byte)ExternalCellValueType.Blank:
					break;
				case (byte)ExternalCellValueType.Bool:
					cellValue = (Data[cellPos] & 0xF0) != 0;
					break;
				case (byte)ExternalCellValueType.Error:
					cellValue = ToInternalErrorValue((byte)((Data[cellPos] & 0xF0) >> 4));
					break;
				case (byte)ExternalCellValueType.Number:
					cellValue = BitConverter.ToDouble(Data, cellPos + valuePos);
					break;
				case (byte)ExternalCellValueType.String:
					cellValue = BiffStringHelper.GetBiff8String(Data, cellPos + valuePos);
					break;
			}
			return cellValue;
		}
		/// <summary>
		/// Finds a cell at or near celldata.Column, starting from the row start when startPosition
		/// is negative or else resuming at startPosition. It returns the exact match if there is
		/// one. Without prior, it returns the first later cell and moves celldata.Column to it.
		/// With prior, it returns the last earlier cell. Blank cells count only when excludeEmpty
		/// is false.
		/// </summary>
		internal int GetPosition(CellData celldata, int startPosition, short startColumn, bool excludeEmpty, bool prior)
		{
			if (startPosition < 0)
			{
				startPosition = StartDataPos;
				startColumn = -1;
			}
			else
			{
				// When resuming, startColumn must be the column of the cell at startPosition.
				// Decrementing it lets a continuous cell there read back as that same column.
				startColumn--;
			}
			int dataLength = LengthOfBytes;
			short oldCol = -1;
			int oldPos = -1;
			int pos = startPosition;
			// pos moves past the header, the optional column and the payload, so each loop starts
			// at the next cell.
			for (; startPosition < dataLength; startPosition = pos)
			{
				//cell type
				pos++;
				if ((Data[startPosition] & ColumnMask) != 0)
				{
					//contain column
					startColumn = BitConverter.ToInt16(Data, startPosition + 1);
					if (prior && startColumn > celldata.Column)
					{
						celldata.Column = oldCol;
						return oldPos;
					}
					pos += 2;
				}
				else
				{
					//continuous
					startColumn++;
				}
				if (prior && startColumn > celldata.Column)
				{
					if (prior)
					{
						celldata.Column = oldCol;
						return oldPos;
					}
					else
					{
						if (!excludeEmpty)
						{
							celldata.Column = startColumn;
							return startPosition;
						}
					}
				}
				switch (Data[startPosition] & ValueTypeMask)
				{
					case (int)ExternalCellValueType.Number:
						if (startColumn == celldata.Column)
						{
							//find
							return startPosition;
						}
						else if (prior)
						{
							oldPos = startPosition;
							oldCol = startColumn;
						}
						else if (startColumn > celldata.Column)
						{
							celldata.Column = startColumn;
							return startPosition;
						}
						pos += 8;
						break;
					case (int)ExternalCellValueType.String:
						if (startColumn == celldata.Column)
						{
							//find
							return startPosition;
						}
						else if (prior)
						{
							oldPos = startPosition;
							oldCol = startColumn;
						}
						else if (startColumn > celldata.Column)
						{
							celldata.Column = startColumn;
							return startPosition;
						}
						// Skips the string payload: 2 length bytes, 1 flag byte, then the
						// characters at 1 byte each (flag 0) or 2 bytes each. For example, "AB"
						// compressed is 2+1+2 = 5 bytes.
						int strLength = BitConverter.ToUInt16(Data, pos);
						if (strLength == 0)
						{
							//skip flag.
							pos += 3;
						}
						else
						{
							pos += 2;
							if (Data[pos] == 0)
							{
								pos++;
								pos += strLength;
							}
							else
							{
								pos++;
								pos += (strLength << 1);
							}
						}
						break;
					case (int)ExternalCellValueType.Bool:
					case (int)ExternalCellValueType.Error:
						if (startColumn == celldata.Column)
						{
							//find
							return startPosition;
						}
						else if (prior)
						{
							oldPos = startPosition;
							oldCol = startColumn;
						}
						else if (startColumn > celldata.Column)
						{
							celldata.Column = startColumn;
							return startPosition;
						}
						break;
					default:
						if (!excludeEmpty)
						{
							if (startColumn == celldata.Column)
							{
								//find
								return startPosition;
							}
							else if (prior)
							{
								oldCol = startColumn;
								oldPos = startPosition;
							}
							else if (startColumn > celldata.Column)
							{
								celldata.Column = startColumn;
								return startPosition;
							}
						}
						break;
				}
			}
			// Nothing matched. With prior, the result is the last earlier cell, or -1 with column
			// -1 if there is none; otherwise the result is -1 and celldata.Column is set one past
			// the last column seen.
			if (prior)
			{
				celldata.Column = oldCol;
				return oldPos;
			}
			else
			{
				startColumn++;
				celldata.Column = startColumn;
				return -1;
			}
		}
		/// <summary>
		/// Decodes the cell at pos into celldata and returns the start of the next cell, so
		/// repeated calls walk the row. For continuous cells, celldata.Column must already hold the
		/// previous cell's column (-1 before the first cell).
		/// </summary>
		internal int ToCellData(int pos, CellData celldata)
		{
			if ((Data[pos] & ColumnMask) != 0)
			{
				//contain column
				celldata.Column = BitConverter.ToInt16(Data, pos + 1);
				return ValueToCellData(pos, pos + 3, celldata);
			}
			else
			{
				//continuous
				celldata.Column++;
				return ValueToCellData(pos, pos + 1, celldata);
			}
		}
		private int ValueToCellData(int pos, int dataPos, CellData celldata)
		{
			switch (Data[pos] & ValueTypeMask)
			{
				case (int)ExternalCellValueType.Bool:
					celldata.RawType = RawCellValueType.Bool;
					celldata.Value = (Data[pos] & 0xF0) != 0;
					return dataPos;
				case (int)ExternalCellValueType.Error:
					celldata.RawType = RawCellValueType.Error;
					celldata.Value = (ToInternalErrorValue((byte)((Data[pos] & 0xF0) >> 4)));
					return dataPos;
				case (int)ExternalCellValueType.Number:
					celldata.RawType = RawCellValueType.Double;
					celldata.Value = BitConverter.ToDouble(Data, dataPos);
					return dataPos + 8;
				case (int)ExternalCellValueType.String:
					celldata.RawType = RawCellValueType.String;
					int strLength = BitConverter.ToUInt16(Data, dataPos);

					dataPos += 2;
					if (strLength == 0)
					{
						//skip flag.
						dataPos++;
						celldata.Value = "";
					}
					else
					{
						//string flag: compress
						if (Data[dataPos] == 0)
						{
							// Compressed text stores only the low byte of each UTF-16 unit, and it
							// is widened here with zero high bytes: bytes 41 42 become 41 00 42
							// 00, which is "AB".
							byte[] buffer = new byte[strLength << 1];
							dataPos++;
							for (int j = 0; j < strLength; j++)
							{
								buffer[j * 2] = Data[dataPos + j];
							}
							celldata.Value = Encoding.Unicode.GetString(buffer, 0, strLength * 2);
							dataPos += strLength;
						}
						else
						{
							dataPos++;
							celldata.Value = Encoding.Unicode.GetString(Data, dataPos, strLength << 1);
							dataPos += (strLength << 1);
						}
					}
					break;
				// Blank and any unknown type give a Null raw type and a null value.
				default:
					celldata.RawType = RawCellValueType.Null;
					celldata.Value = null;
					break;
			}
			
			return dataPos;
		}
		public ExternalCellEnumeratorExternalRow GetEnumerator()
		{
			// The default range covers columns 0 to 16383.
			return new ExternalCellEnumeratorExternalRow(this,0,16383);
		}
		public ExternalCellEnumeratorExternalRow GetEnumerator(int startColumn, int endColumn)
		{
			return new ExternalCellEnumeratorExternalRow(this, startColumn, endColumn);
		}
		/// <summary>
		/// Walks the cells in order. On a match, arrayIndex is that cell and isContinue tells
		/// whether it has no stored column. Otherwise arrayIndex is the insertion point: the first
		/// later cell, or LengthOfBytes when none follows.
		/// </summary>
		internal bool CheckExist(int columnIndex, out int arrayIndex, out bool isContinue)
		{
			int pos = StartDataPos;
			int length = LengthOfBytes;
			int sectionLength=0;
			int prevColumn=-1;
		
			int currentColumn = -1;
			arrayIndex = length;
			isContinue = false;
			
			for (; pos < length; pos += sectionLength)
			{
				sectionLength = GetCellLength(pos, ref currentColumn);
				if (currentColumn == columnIndex)
				{
					arrayIndex = pos;
					isContinue = (Data[pos] & ColumnMask) == 0;
					return true;
				}
				else if (currentColumn > columnIndex)
				{
					// A target inside a gap means currentColumn - prevColumn is at least 2, so
					// this is always false. The following cell then has an explicit column, and an
					// insert before it leaves its column unchanged.
					arrayIndex = pos;
					isContinue = currentColumn - prevColumn == 1;
					return false;
				}

				prevColumn = currentColumn;
			}
			// Appending right after the last cell, or at column 0 in an empty row, lets the new
			// cell omit its column.
			isContinue = columnIndex - prevColumn == 1;
			return false;
		}
		/// <summary>
		/// Slot i holds column startColumn+i. Missing columns and non-number cells stay 0.
		/// </summary>
		internal double[] GetRangeNumbericValue(int startColumn, int endColumn)
		{
			double[] values = new double[endColumn - startColumn + 1];
			int pos = StartDataPos;
			int length = LengthOfBytes;
			int sectionLength=0;
			int column = -1;
			while (pos < length)
			{
				sectionLength = GetCellLength(pos, ref column);

				// Stopping here depends on the ascending column order that Add keeps.
				if (column > endColumn)
				{
					break;
				}
				else if (column < startColumn)
				{
				}
				else
				{
					object value = GetCurrentObjectValue(column, pos);
					if (value is double)
						values[column-startColumn] = (double)value;
				}
				pos += sectionLength;
			}
			return values;
		}

		/// <summary>
		/// Slot i holds column startColumn+i. Missing columns stay null.
		/// </summary>
		internal object[] GetRangeValue(int startColumn, int endColumn)
		{
			object[] values = new object[endColumn - startColumn + 1];
			int pos = StartDataPos;
			int length = LengthOfBytes;
			int sectionLength=0;
			int column = -1;
			while (pos < length)
			{
				sectionLength = GetCellLength(pos, ref column);

				if (column > endColumn)
				{
					break;
				}
				else if (column < startColumn)
				{
				}
				else 
					values[column-startColumn] = GetCurrentObjectValue(column, pos);
				pos += sectionLength;
			}
			return values;
		}

		/// <summary>
		/// Replaces the cell at columnIndex or inserts it in column order. A replaced cell keeps
		/// its encoding (with or without a column), so the implied columns of the cells after it
		/// stay valid.
		/// </summary>
		internal void Add(int columnIndex, ExternalCellValueType type, object value)
		{
			int arrayIndex;
			bool isContinous;
			int oldCellLength=0;
			if (CheckExist(columnIndex, out arrayIndex, out isContinous))
			{
				oldCellLength = GetCellLength(arrayIndex);
			}
			else
			{
				// EndColumn only rises, and only for new cells; it is never lowered.
				if (columnIndex > EndColumn)
					EndColumn = columnIndex;

			}
			int newCellLength = CalCellLength(isContinous, type, value);

			EnsureCapacity(arrayIndex, oldCellLength, newCellLength);
			// Rewriting the whole header byte clears the old value nibble before the type-specific
			// bits are set.
			Data[arrayIndex] = (byte)type;
			int dataPos = 1;
			if (!isContinous)
			{
				Data[arrayIndex] |= ColumnMask;
				Array.Copy(BitConverter.GetBytes(columnIndex), 0, Data, arrayIndex + dataPos, 2);
				dataPos += 2;
			}
			//type
			switch (type)
			{
				case ExternalCellValueType.Blank:
					break;
				case ExternalCellValueType.Bool:
					// Bool true is stored as bit 0x10 of the header.
					if ((bool)value) Data[arrayIndex] |= 0x10;
					else Data[arrayIndex] &= 0x0F;
					break;
				case ExternalCellValueType.Error:
					Data[arrayIndex] &= 0x0F;
					// Stores the mapped error index in the high nibble; ToInternalErrorValue
					// reverses it on read.
					Data[arrayIndex] |= (byte)(ToExternalErrorValue((byte)value) << 4);
					break;
				case ExternalCellValueType.Number:
					Array.Copy(BitConverter.GetBytes((Double)value), 0, Data, arrayIndex + dataPos, 8);
					break;
				case ExternalCellValueType.String:
					string valueStr = (string)value;
					// Writes the character count, not the byte count. The flag becomes 1 when
					// GetStringData returns more bytes than characters, which means two bytes per
					// character.
					Array.Copy(BitConverter.GetBytes(valueStr.Length), 0, Data, arrayIndex + dataPos, 2);
					dataPos += 2;
					//string type.
					Data[arrayIndex + dataPos] = 0;
					byte[] byteValue = BiffStringHelper.GetStringData(valueStr);
					if (byteValue != null)
					{
						if (byteValue.Length != valueStr.Length)
							Data[arrayIndex + dataPos] = 1;
						Array.Copy(byteValue, 0, Data, arrayIndex + dataPos + 1, byteValue.Length);
					}
					break;
			}
		}
		/// <summary>
		/// Returns the byte size of the cell at pos and updates column to that cell's column
		/// (previous + 1 when none is stored). For example, a Number with a column is 1+2+8 = 11
		/// bytes, and a continuous compressed "AB" is 1+3+2 = 6 bytes.
		/// </summary>
		internal int GetCellLength(int pos, ref int column)
		{
			int sectionLength = 1;
			if ((Data[pos] & ColumnMask)!=0)
			{
				column = BitConverter.ToInt16(Data, pos + sectionLength);
				sectionLength += 2;
			}
			else
			{
				column = column + 1;
			}
			switch (Data[pos] & ValueTypeMask)
			{
				case (byte)ExternalCellValueType.Blank:
					break;
				case (byte)ExternalCellValueType.Number:
					sectionLength += 8;
					break;
				case (byte)ExternalCellValueType.String:
					int strLengthWithFlag = BitConverter.ToUInt16(Data, pos + sectionLength);
					if (Data[pos + sectionLength + 2] == 1)
						strLengthWithFlag *= 2;
					sectionLength += 3 + strLengthWithFlag;
					break;
				case (byte)ExternalCellValueType.Bool:
				case (byte)ExternalCellValueType.Error:
					break;
			}
			return sectionLength;
		}

		/// <summary>
		/// Same size rule as the overload above, without tracking the column. It is used when the
		/// caller already knows which cell it is at.
		/// </summary>
		internal int GetCellLength(int pos)
		{
			int sectionLength = 1;
			
			if ((Data[pos] & ColumnMask)!=0)
			{
				sectionLength += 2;
			}

			switch (Data[pos] & ValueTypeMask)
			{
				case (byte)ExternalCellValueType.Blank:
					break;
				case (byte)ExternalCellValueType.Number:
					sectionLength += 8;
					break;
				case (byte)ExternalCellValueType.String:
					int strLengthWithFlag = BitConverter.ToUInt16(Data, pos + sectionLength);
					if (Data[pos + sectionLength + 2] == 1)
						strLengthWithFlag *= 2;
					sectionLength += 3 + strLengthWithFlag;
					break;
				case (byte)ExternalCellValueType.Bool:
				case (byte)ExternalCellValueType.Error:
					break;
			}
			return sectionLength;
		}

		/// <summary>
		/// Must agree byte for byte with what Add writes and GetCellLength reads back. A string
		/// always costs 3 bytes (length and flag) plus its encoded bytes.
		/// </summary>
		internal int CalCellLength(bool isContinous, ExternalCellValueType type, object value)
		{
			int newCellLength = 1;
			if (!isContinous)
				newCellLength += 2;
			switch (type)
			{
				case ExternalCellValueType.Blank:
				case ExternalCellValueType.Error:
				case ExternalCellValueType.Bool:
					break;
				case ExternalCellValueType.Number:
					newCellLength += 8;
					break;
				case ExternalCellValueType.String:
					byte[] byteValue =
						BiffStringHelper.GetStringData((string)value);
					newCellLength += 3;
					if (byteValue != null) newCellLength += byteValue.Length;
					break;
			}
			return newCellLength;
		}

		/// <summary>
		/// Moves the tail after the cell at arrayIndex so the cell grows or shrinks from
		/// oldCellLength to newCellLength, then updates the length header. The new cell's bytes are
		/// left for the caller to write.
		/// </summary>
		internal void EnsureCapacity(int arrayIndex, int oldCellLength, int newCellLength)
		{
			int addLength = newCellLength-oldCellLength;
			if (addLength == 0) return;
			
			int lengthOfBytes = LengthOfBytes;
			
			int totalLength = addLength + lengthOfBytes;
			// The header is updated first so that the prefix copy below carries it into any new
			// buffer.
			Array.Copy(BitConverter.GetBytes(totalLength-4), 0, Data, 0,4);
			if (totalLength > Data.Length)
			{
				//Increase array size
				if (totalLength < Data.Length * 2)
				{
					// Growth at least doubles the buffer. For example, with 80 bytes, 76 in use
					// and 11 added, the total of 87 gets a new buffer of 160.
					totalLength = Data.Length * 2;
				}
				byte[] newData = new byte[totalLength];
				
				int orgDataPos = arrayIndex + oldCellLength;
				Array.Copy(Data, 0, newData, 0, arrayIndex);
				if (orgDataPos < lengthOfBytes)
					Array.Copy(Data, orgDataPos, newData, arrayIndex + newCellLength, 
						lengthOfBytes - orgDataPos);
				Data = newData;
			}
			else if (totalLength > MinDataLength && totalLength < Data.Length / 3)
			{//The length too long.
				totalLength = Data.Length / 2;
				byte[] newData = new byte[totalLength];

				int orgDataPos = arrayIndex + oldCellLength;
				Array.Copy(Data, 0, newData, 0, arrayIndex);
				if (orgDataPos < lengthOfBytes)
					Array.Copy(Data, orgDataPos, newData, arrayIndex + newCellLength,
						lengthOfBytes - orgDataPos);
				Data = newData;
			}
			else
			{
				// When the size stays the same, the tail is shifted inside the same array;
				// Array.Copy handles the overlapping ranges.
				Array.Copy(Data,arrayIndex + oldCellLength,
					Data, arrayIndex + newCellLength, 
					lengthOfBytes -(arrayIndex + oldCellLength));
			}
		}

		/// <summary>
		/// Maps the known internal error bytes to a 3-bit index small enough for the header's high
		/// nibble. Unrecognized values map to 0.
		/// </summary>
		internal static byte ToExternalErrorValue(byte ev)
		{
			switch (ev)
			{
				case 0x00:
					return 0x00;
				case 0x07:
					return 0x01;
				case 0x0F:
					return 0x02;
				case 0x17:
					return 0x03;
				case 0x1D:
					return 0x04;
				case 0x24:
					return 0x05;
				case 0x2A:
					return 0x06;
				default:
					return 0x00;
			}
		}

		/// <summary>
		/// Reverses ToExternalErrorValue. Index 6 and any out-of-range index both map to 0x2A.
		/// </summary>
		internal static byte ToInternalErrorValue(byte type)
		{
			switch (type)
			{
				case 0x00:
					return 0x00;
				case 0x01:
					return 0x07;
				case 0x02:
					return 0x0F;
				case 0x03:
					return 0x17;
				case 0x04:
					return 0x1D;
				case 0x05:
					return 0x24;
				default:
					return 0x2A;
			}
		}
	}
}
