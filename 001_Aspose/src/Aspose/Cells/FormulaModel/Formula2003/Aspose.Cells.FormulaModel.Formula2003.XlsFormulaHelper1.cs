/*
 * Reads, tests and rewrites formulas held as byte streams of tokens, where each token starts with
 * one byte that fixes its size and field layout. Every walker follows the same scheme. It starts
 * at pos0, or, when that is -1, reads a 16-bit length from bytes 0-1 and walks from offset 2 to 2
 * + length. It then switches on each token byte, advances by that token's size, and stops at the
 * end or at the first byte it has no case for. Most methods patch the caller's array in place. A
 * removed reference is not cut out; its token byte is changed by +6, +2 or -2, so the stream keeps
 * its length. RemoveTableColumn and ReplaceSmart return an array because they change the stream's
 * size, and InsertRef, InsertArea and the CellArea overloads of ShiftUp and ShiftLeft hold the
 * index arithmetic the walkers share.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Tables;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.FormulaModel.Formula2003
{
	/// <summary>
	/// Has only static members and keeps no state, so each call depends solely on the array and
	/// arguments it is given.
	/// </summary>
	internal class XlsFormulaHelper1
	{
		/// <summary>
		/// Builds a complete length-prefixed stream holding one constant token. Null is returned
		/// for any type without a case, such as bool, float, long or decimal. A null value fails at
		/// GetType before any type check.
		/// </summary>
		internal static byte[] ConstantToBin(object value)
		{
			byte[] array = null;
			switch (System.Type.GetTypeCode(value.GetType()))
			{
			case System.TypeCode.Int16:
				// Number layout is 11 bytes: bytes 0-1 hold 9, the count of bytes after the header
				// (byte 1 stays 0), byte 2 is token 31, and bytes 3-10 hold the 8-byte double from
				// BitConverter.
				array = new byte[11];
				array[0] = 9;
				array[2] = 31;
				// Int16 and Int32 are widened to double, so every numeric input ends up in the
				// same 9-byte token 31 that GetConstantFormula reads back as a double.
				System.Array.Copy(BitConverter.GetBytes((double)(short)value), 0, array, 3, 8);
				break;
			case System.TypeCode.Int32:
				array = new byte[11];
				array[0] = 9;
				array[2] = 31;
				System.Array.Copy(BitConverter.GetBytes((double)(int)value), 0, array, 3, 8);
				break;
			case System.TypeCode.Double:
				array = new byte[11];
				array[0] = 9;
				array[2] = 31;
				System.Array.Copy(BitConverter.GetBytes((double)value), 0, array, 3, 8);
				break;
			case System.TypeCode.DateTime:
				array = new byte[11];
				array[0] = 9;
				array[2] = 31;
				// DateTime values become a number through CellsHelper.GetDoubleFromDateTime and
				// then share the numeric layout.
				System.Array.Copy(BitConverter.GetBytes(CellsHelper.GetDoubleFromDateTime((System.DateTime)value, false)), 0, array, 3, 8);
				break;
			case System.TypeCode.String:
			{
				string text = (string)value;
				// String layout is 5 header bytes plus 2 per character. For "ab" that gives a
				// 9-byte array whose length field is 7, then token 23, count 2, flag 1 and four
				// UTF-16 bytes.
				array = new byte[5 + text.Length * 2];
				System.Array.Copy(BitConverter.GetBytes((ushort)(array.Length - 2)), 0, array, 0, 2);
				array[2] = 23;
				array[3] = (byte)text.Length;
				// Flag 1 marks two-byte characters. GetConstantFormula treats a flag of 0 as the
				// one-byte form and sizes the token as count + 3 instead of count * 2 + 3.
				array[4] = 1;
				System.Array.Copy(Encoding.Unicode.GetBytes(text), 0, array, 5, text.Length * 2);
				break;
			}
			}
			return array;
		}

		/// <summary>
		/// Reverses ConstantToBin for a stream that holds one constant token and nothing else. It
		/// returns a string, an int or a double, and null for an empty stream, any other token, or
		/// a size that does not match the whole stream.
		/// </summary>
		internal static object GetConstantFormula(byte[] data, int offset0)
		{
			// With an explicit offset, no header is read, and the whole array's length is what
			// each token size is compared against.
			int num = data.Length;
			int num2 = offset0;
			if (num2 == -1)
			{
				// A -1 offset means the length comes from the header and the token starts at
				// offset 2.
				num = BitConverter.ToUInt16(data, 0);
				num2 = 2;
			}
			if (num == 0)
			{
				return null;
			}
			switch (data[num2])
			{
			case 23:
			{
				// Byte after token 23 is the character count, and the next byte chooses one-byte
				// (0) or two-byte characters.
				int num4 = data[num2 + 1];
				bool compressed = data[num2 + 2] == 0;
				if (compressed)
				{
					// Token must fill the stream exactly. For "ab" in two-byte form, 2 * 2 + 3 = 7
					// matches the header value 7, and the string is returned. A constant followed
					// by an operator byte fails this check and yields null.
					if (num4 + 3 == num)
					{
						return BiffStringHelper.GetBiff8StringWithoutHeader(data, num2 + 3, compressed, num4);
					}
				}
				else if (num4 * 2 + 3 == num)
				{
					return BiffStringHelper.GetBiff8StringWithoutHeader(data, num2 + 3, compressed, num4);
				}
				break;
			}
			case 30:
				if (num == 3)
				{
					// Token 30 is 3 bytes, and its unsigned 16-bit payload is boxed as an int, so
					// results lie in 0..65535.
					return (int)BitConverter.ToUInt16(data, num2 + 1);
				}
				break;
			case 31:
				if (num == 9)
				{
					// Token 31 is 9 bytes, so ConstantToBin(5) reads back as the double 5.0, not
					// as the int it started from.
					return BitConverter.ToDouble(data, num2 + 1);
				}
				break;
			}
			return null;
		}

		/// <summary>
		/// Counts the 14-byte table-column tokens (byte 24 followed by 25) in the stream.
		/// RemoveTableColumn uses this count both to decide whether to rewrite and to size its
		/// output.
		/// </summary>
		internal static int HasTableColumn(byte[] data, int startPos, int endPos0)
		{
			int num = 0;
			int num2 = startPos;
			int num3 = endPos0;
			// Length-prefixed form, shared by every walker below: tokens start at 2 and end at 2 +
			// the 16-bit length in bytes 0-1.
			if (num2 == -1)
			{
				num2 = 2;
				num3 = num2 + BitConverter.ToUInt16(data, 0);
			}
			// Each case advances by that token's full size. Token values 32 apart, such as 36, 68
			// and 100, share a layout, and the same size table recurs in every walker in this
			// class.
			while (num2 < num3)
			{
				switch (data[num2])
				{
				// Table-column token: 14 bytes, with a table id at +6 and a column index at +10,
				// as RemoveTableColumn reads them.
				case 24:
					if (data[num2 + 1] == 25)
					{
						num++;
						num2 += 14;
					}
					else if (data[num2 + 1] == 29)
					{
						// Byte 24 followed by 29 is a 6-byte token. Byte 24 followed by anything
						// else is treated as a single byte.
						num2 += 6;
					}
					else
					{
						num2++;
					}
					break;
				// Token 1 is 5 bytes: a two-byte row at +1, a column byte at +3 and one more byte.
				// Other walkers read and shift those fields.
				case 1:
					num2 += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					// Tokens 3 through 22 have no payload and take one byte each.
					num2++;
					break;
				case 23:
				{
					byte b = data[num2 + 1];
					// Token 23 size is a 3-byte head plus its characters, at one or two bytes each
					// by the flag byte. A count of 4 with flag 1 gives 4 * 2 + 3 = 11.
					num2 += (ushort)((data[num2 + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = data[num2 + 1];
					// Token 25 takes 4 bytes, except subtype 4. That one carries a two-byte count
					// at +2 and that many two-byte entries after a 6-byte head, so a count of 3
					// gives 12 bytes.
					switch (b)
					{
					case 1:
						num2 += 4;
						break;
					case 2:
						num2 += 4;
						break;
					case 4:
					{
						ushort num5 = BitConverter.ToUInt16(data, num2 + 2);
						num2 += num5 * 2 + 6;
						break;
					}
					case 8:
						num2 += 4;
						break;
					case 16:
						num2 += 4;
						break;
					case 32:
						num2 += 4;
						break;
					case 64:
						num2 += 4;
						break;
					default:
						num2 += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num2 += 2;
					break;
				case 31:
					num2 += 9;
					break;
				case 32:
				case 64:
				case 96:
					num2 += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num2 += 3;
					break;
				case 34:
				case 66:
				case 98:
					num2 += 4;
					break;
				case 35:
				case 67:
				case 99:
					num2 += 5;
					break;
				case 36:
				case 68:
				case 100:
					num2 += 5;
					break;
				case 37:
				case 69:
				case 101:
					num2 += 9;
					break;
				case 42:
				case 74:
				case 106:
					num2 += 5;
					break;
				case 43:
				case 75:
				case 107:
					num2 += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num2 += 7;
					break;
				case 41:
				case 73:
				case 105:
					num2 += 3;
					break;
				case 57:
				case 89:
				case 121:
					num2 += 7;
					break;
				case 58:
				case 90:
				case 122:
					num2 += 7;
					break;
				case 59:
				case 91:
				case 123:
					num2 += 11;
					break;
				case 60:
				case 92:
				case 124:
					num2 += 7;
					break;
				case 61:
				case 93:
				case 125:
					num2 += 11;
					break;
				case 44:
				case 76:
				case 108:
					num2 += 5;
					break;
				case 45:
				case 77:
				case 109:
					num2 += 9;
					break;
				// An unknown byte ends the walk, and the tokens counted so far are returned.
				default:
					return num;
				}
			}
			return num;
		}

		/// <summary>
		/// Returns a copy of the stream in which every 14-byte table-column token is replaced by an
		/// 11-byte area token on this sheet, or by an empty token 61 when the table or column
		/// cannot be found.
		/// </summary>
		internal static byte[] RemoveTableColumn(byte[] data, int startPos, int endPos0, Worksheet sheet)
		{
			int num = endPos0;
			int num2 = HasTableColumn(data, startPos, num);
			if (num2 == 0)
			{
				// Without table-column tokens the very same array comes back, not a copy, so
				// callers must not assume a fresh buffer.
				return data;
			}
			int num3 = startPos;
			// Each replacement is 3 bytes shorter. A stream with header length 20 and one such
			// token gets header length 17 and an array 3 bytes smaller.
			byte[] array = new byte[data.Length - num2 * 3];
			// Output position stays 0 when an explicit start is given, so the rewritten tokens
			// then begin at index 0 of the new array.
			int num4 = 0;
			if (num3 == -1)
			{
				num3 = 2;
				int num5 = BitConverter.ToUInt16(data, 0);
				num = num3 + num5;
				num4 = 2;
				short value = (short)(num5 - num2 * 3);
				System.Array.Copy(BitConverter.GetBytes(value), 0, array, 0, 2);
				// Bytes stored after the token range (past 2 + length) are copied to the matching
				// spot after the shortened stream, so extra data behind the formula keeps its
				// offset relative to the new end.
				if (num <= data.Length)
				{
					System.Array.Copy(data, num, array, value + 2, data.Length - num);
				}
			}
			// Template for the area token: token byte 91 followed by the two-byte index that
			// ExternSheets.FindIndex gives for this sheet within the internal supbook. It is
			// computed once and copied for each replacement.
			int num6 = sheet.Sheets.ExternSheets.FindIndex(sheet.Sheets.InternalSupbook, sheet.Index);
			byte[] array2 = new byte[3];
			array2[0] = 91;
			System.Array.Copy(BitConverter.GetBytes((ushort)num6), 0, array2, 1, 2);
			if (startPos == -1)
			{
				num4 = 2;
			}
			while (num3 < num)
			{
				switch (data[num3])
				{
				case 24:
					if (data[num3 + 1] == 25)
					{
						int id = BitConverter.ToInt32(data, num3 + 6);
						int num7 = BitConverter.ToUInt16(data, num3 + 10);
						ListObject byId = sheet.ListObjects.GetById(id);
						// Missing table or column index past the table's column count: only token
						// byte 61 is written, and the other 10 bytes keep the zeros the new array
						// was created with.
						if (byId == null || num7 >= byId.ListColumns.Count)
						{
							array[num4] = 61;
						}
						else
						{
							System.Array.Copy(array2, 0, array, num4, 3);
							// Flag byte at +5 picks the output token: bit 8 gives 123, bit 4 gives
							// 91, and otherwise 59. This overwrites the 91 from the template.
							if ((data[num3 + 5] & 8) != 0)
							{
								array[num4] = 123;
							}
							else if ((data[num3 + 5] & 4) != 0)
							{
								array[num4] = 91;
							}
							else
							{
								array[num4] = 59;
							}
							// Covered rows skip a header row and a totals row. For a table on rows
							// 0..10 with both, starting at column 2, column index 1 becomes rows
							// 1..9 in column 3.
							int val = byId.StartColumn + num7;
							int val2 = byId.StartRow;
							if (byId.HeaderRowCount > 0)
							{
								val2++;
							}
							int val3 = byId.EndRow;
							if (byId.ShowTotals)
							{
								val3--;
							}
							System.Array.Copy(BitConverter.GetBytes((ushort)val2), 0, array, num4 + 3, 2);
							System.Array.Copy(BitConverter.GetBytes((ushort)val3), 0, array, num4 + 5, 2);
							// Column goes into both column bytes (+7 and +9) so the area is one
							// column wide. Bytes +8 and +10 stay zero.
							array[num4 + 7] = (byte)val;
							array[num4 + 9] = (byte)val;
						}
						// Output always advances 11 and input 14 for this token, whichever branch
						// ran, so the two streams stay aligned for the rest of the walk.
						num4 += 11;
						num3 += 14;
					}
					else if (data[num3 + 1] == 29)
					{
						// Byte 24 followed by 29 is copied unchanged as a 6-byte token.
						System.Array.Copy(data, num3, array, num4, 6);
						num4 += 6;
						num3 += 6;
					}
					else
					{
						array[num4++] = data[num3++];
					}
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					array[num4++] = data[num3++];
					break;
				case 23:
				{
					byte b = data[num3 + 1];
					if (data[num3 + 2] == 0)
					{
						System.Array.Copy(data, num3, array, num4, b + 3);
						num4 += b + 3;
						num3 += (ushort)(b + 3);
					}
					else
					{
						System.Array.Copy(data, num3, array, num4, b * 2 + 3);
						num4 += b * 2 + 3;
						num3 += (ushort)(b * 2 + 3);
					}
					break;
				}
				case 25:
				{
					byte b = data[num3 + 1];
					if (b == 4)
					{
						ushort num8 = BitConverter.ToUInt16(data, num3 + 2);
						System.Array.Copy(data, num3, array, num4, num8 * 2 + 6);
						num4 += num8 * 2 + 6;
						num3 += num8 * 2 + 6;
					}
					else
					{
						System.Array.Copy(data, num3, array, num4, 4);
						num4 += 4;
						num3 += 4;
					}
					break;
				}
				case 28:
				case 29:
					System.Array.Copy(data, num3, array, num4, 2);
					num4 += 2;
					num3 += 2;
					break;
				case 32:
				case 64:
				case 96:
					System.Array.Copy(data, num3, array, num4, 8);
					num4 += 8;
					num3 += 8;
					break;
				case 30:
				case 33:
				case 41:
				case 65:
				case 73:
				case 97:
				case 105:
					System.Array.Copy(data, num3, array, num4, 3);
					num4 += 3;
					num3 += 3;
					break;
				case 34:
				case 66:
				case 98:
					System.Array.Copy(data, num3, array, num4, 4);
					num4 += 4;
					num3 += 4;
					break;
				case 1:
				case 35:
				case 36:
				case 42:
				case 44:
				case 67:
				case 68:
				case 74:
				case 76:
				case 99:
				case 100:
				case 106:
				case 108:
					System.Array.Copy(data, num3, array, num4, 5);
					num4 += 5;
					num3 += 5;
					break;
				case 31:
				case 37:
				case 43:
				case 45:
				case 69:
				case 75:
				case 77:
				case 101:
				case 107:
				case 109:
					System.Array.Copy(data, num3, array, num4, 9);
					num4 += 9;
					num3 += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 57:
				case 58:
				case 60:
				case 70:
				case 71:
				case 72:
				case 89:
				case 90:
				case 92:
				case 102:
				case 103:
				case 104:
				case 121:
				case 122:
				case 124:
					System.Array.Copy(data, num3, array, num4, 7);
					num4 += 7;
					num3 += 7;
					break;
				case 59:
				case 61:
				case 91:
				case 93:
				case 123:
				case 125:
					System.Array.Copy(data, num3, array, num4, 11);
					num4 += 11;
					num3 += 11;
					break;
				// Tokens 26 and 27 are copied as one byte, after which the walk ends and the array
				// is returned as built so far.
				case 26:
				case 27:
					array[num4++] = data[num3++];
					return array;
				// An unknown byte ends the walk with whatever has been copied.
				default:
					return array;
				}
			}
			return array;
		}

		/// <summary>
		/// Moves every reference in the stream by shiftRows and shiftColumns in place, clamping
		/// results to 0..65535 for rows and 0..255 for columns. Some token kinds are invalidated
		/// instead of clamped when they would go negative.
		/// </summary>
		internal static void CopyRowColumn(int row, int shiftRows, int startRow, int column, int shiftColumns, int startColumn, byte[] data, int startPos, int endPos0, CopyOptions options)
		{
			int num = startPos;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = num + BitConverter.ToUInt16(data, 0);
			}
			byte b = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				{
					// Token 1 is shifted regardless of any flag and clamped at both ends, so row 2
					// shifted by -5 becomes 0 rather than being invalidated.
					if (shiftRows != 0)
					{
						int num5 = BitConverter.ToUInt16(data, num + 1);
						num5 += shiftRows;
						if (num5 < 0)
						{
							num5 = 0;
						}
						else if (num5 > 65535)
						{
							num5 = 65535;
						}
						System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 1, 2);
					}
					if (shiftColumns != 0)
					{
						int num6 = data[num + 3];
						num6 += shiftColumns;
						if (num6 < 0)
						{
							num6 = 0;
						}
						else if (num6 > 255)
						{
							num6 = 255;
						}
						data[num + 3] = (byte)num6;
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b2 = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b2 * 2 + 3) : (b2 + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					byte b2 = data[num + 1];
					switch (b2)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num8 = BitConverter.ToUInt16(data, num + 2);
						num += num8 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					// Flag byte at +4 gates the shift: bit 0x80 allows the row to move and bit
					// 0x40 allows the column.
					b = data[num + 4];
					if (shiftRows != 0)
					{
						if ((b & 0x80) != 0)
						{
							int num4 = BitConverter.ToUInt16(data, num + 1);
							num4 += shiftRows;
							if (num4 > 65535)
							{
								num4 = 65535;
							}
							else
							{
								// Row below 0: the token byte gains 6 (36 to 42, 68 to 74, 100 to
								// 106). Every walker here skips 42 and its group as a 5-byte token
								// without reading coordinates, and the column is left untouched.
								// Row 2 shifted by -3 ends this way.
								if (num4 < 0)
								{
									data[num] += 6;
									num += 5;
									break;
								}
								System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
							}
						}
					}
					// Column shift runs after the row was already written, so a column going
					// negative invalidates the token with the new row in place.
					if (shiftColumns != 0 && (b & 0x40) != 0)
					{
						int num4 = data[num + 3] + shiftColumns;
						if (num4 < 0)
						{
							data[num] += 6;
							num += 5;
							break;
						}
						if (num4 > 255)
						{
							num4 = 255;
						}
						data[num + 3] = (byte)num4;
					}
					num += 5;
					break;
				}
				case 37:
				case 69:
				case 101:
				{
					if (shiftRows != 0)
					{
						// Area layout: rows at +1 and +3, columns at +5 and +7, and a flag byte
						// for each corner at +6 and +8.
						b = data[num + 6];
						if ((b & 0x80) != 0)
						{
							int num4 = BitConverter.ToUInt16(data, num + 1);
							num4 += shiftRows;
							if (num4 > 65535)
							{
								num4 = 65535;
							}
							else if (num4 < 0)
							{
								num4 = 0;
							}
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
						}
						// Second corner's row is clamped only at the top. The first corner's row
						// is clamped at both ends.
						b = data[num + 8];
						if ((b & 0x80) != 0)
						{
							int num4 = BitConverter.ToUInt16(data, num + 3);
							num4 += shiftRows;
							if (num4 > 65535)
							{
								num4 = 65535;
							}
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
						}
					}
					if (shiftColumns != 0)
					{
						b = data[num + 6];
						if ((b & 0x40) != 0)
						{
							int num4 = data[num + 5] + shiftColumns;
							// First column going negative turns the whole area into the 43 group
							// by adding 6, and the walk skips the remaining 9 bytes.
							if (num4 < 0)
							{
								data[num] += 6;
								num += 9;
								break;
							}
							if (num4 > 255)
							{
								num4 = 255;
							}
							data[num + 5] = (byte)num4;
						}
						b = data[num + 8];
						if ((b & 0x40) != 0)
						{
							int num4 = data[num + 7] + shiftColumns;
							if (num4 < 0)
							{
								num4 = 0;
							}
							else if (num4 > 255)
							{
								num4 = 255;
							}
							data[num + 7] = (byte)num4;
						}
					}
					num += 9;
					break;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 44:
				case 76:
				case 108:
					num += 5;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					// 3D single reference: extern sheet index at +1, row at +3, column at +5 and
					// flags at +6. FormulaHelper1.IsRelativeRow and IsRelativeColumn decide which
					// fields may move.
					if (shiftRows != 0)
					{
						if (FormulaHelper1.IsRelativeRow(data[num + 6]))
						{
							int num4 = BitConverter.ToUInt16(data, num + 3);
							num4 += shiftRows;
							if (num4 > 65535)
							{
								num4 = 65535;
							}
							else if (num4 < 0)
							{
								num4 = 0;
							}
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
						}
					}
					if (shiftColumns != 0)
					{
						if (FormulaHelper1.IsRelativeColumn(data[num + 6]))
						{
							int num4 = data[num + 5];
							num4 += shiftColumns;
							if (num4 < 0)
							{
								// Negative column turns 58 into 60 (and 90 into 92, 122 into 124),
								// which every walker here skips as a 7-byte token.
								data[num] += 2;
								num += 7;
								break;
							}
							if (num4 > 255)
							{
								num4 = 255;
							}
							data[num + 5] = (byte)num4;
						}
					}
					num += 7;
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					// 3D area: rows at +3 and +5, columns at +7 and +9, flags at +8 and +10.
					if (shiftRows != 0)
					{
						if (FormulaHelper1.IsRelativeRow(data[num + 8]))
						{
							int num4 = BitConverter.ToUInt16(data, num + 3);
							num4 += shiftRows;
							if (num4 > 65535)
							{
								num4 = 65535;
							}
							else if (num4 < 0)
							{
								num4 = 0;
							}
							else if (num4 < startRow && shiftRows < 0)
							{
								// With a negative shift, a first row that lands below startRow is
								// pinned there. startRow 10, row 12 and shift -5 give 7, which
								// becomes 10.
								num4 = startRow;
							}
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
						}
						if (FormulaHelper1.IsRelativeRow(data[num + 10]))
						{
							int num4 = BitConverter.ToUInt16(data, num + 5);
							// Last row of 65535 is left alone, so an area reaching the final row
							// keeps reaching it after the shift.
							if (num4 != 65535)
							{
								num4 += shiftRows;
								if (num4 > 65535)
								{
									num4 = 65535;
								}
								if (num4 < startRow && shiftRows < 0)
								{
									num4 = startRow;
								}
								System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 5, 2);
							}
						}
					}
					if (shiftColumns != 0)
					{
						if (FormulaHelper1.IsRelativeColumn(data[num + 8]))
						{
							int num4 = data[num + 7];
							num4 += shiftColumns;
							if (num4 < 0)
							{
								data[num] += 2;
								num += 11;
								break;
							}
							if (num4 > 255)
							{
								num4 = 255;
							}
							data[num + 7] = (byte)num4;
						}
						if (FormulaHelper1.IsRelativeColumn(data[num + 10]))
						{
							int num4 = data[num + 9];
							num4 += shiftColumns;
							if (num4 > 255)
							{
								num4 = 255;
							}
							// Last column is never placed left of startColumn.
							if (num4 < startColumn)
							{
								num4 = startColumn;
							}
							data[num + 9] = (byte)num4;
						}
					}
					num += 11;
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				// An unknown byte ends the walk, leaving later tokens untouched.
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Updates references for rows inserted (positive shiftRows) or deleted (negative
		/// shiftRows) at startRow, in place. References into a deleted band are invalidated by
		/// changing their token byte. Other references at or after startRow move by the shift,
		/// capped at 65535.
		/// </summary>
		internal static void InsertRows(Worksheet sheet, bool sameSheet, int startRow, int shiftRows, int oldRow, int currentRow, int pos0, int endPos0, byte[] data)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = num + BitConverter.ToUInt16(data, 0);
			}
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				{
					// sameSheet gates the tokens with no sheet field. The 3D tokens below ask
					// ExternSheets.IsSameWorksheet about their own extern index instead.
					if (sameSheet)
					{
						int num5 = BitConverter.ToUInt16(data, num + 1);
						// Token 1 only moves rows at or after startRow and is capped at the top.
						// It is never invalidated.
						if (num5 >= startRow)
						{
							num5 += shiftRows;
							if (num5 > 65535)
							{
								num5 = 65535;
							}
							System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num9 = BitConverter.ToUInt16(data, num + 4);
						num += num9 + 4;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num4 = BitConverter.ToUInt16(data, num + 1);
						// InsertRef returns true when the row falls in the deleted band, and the
						// token then becomes the 42 group through +6.
						if (InsertRef(startRow, shiftRows, ref num4, 65535))
						{
							data[num] += 6;
						}
						else
						{
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 69:
				case 101:
				{
					if (sameSheet)
					{
						int num4 = BitConverter.ToUInt16(data, num + 1);
						int num5 = BitConverter.ToUInt16(data, num + 3);
						// Rows 0..65535 span every row, so a whole-column area is left unchanged.
						if (num4 == 0 && num5 == 65535)
						{
							num += 9;
							break;
						}
						// InsertArea returns true when the area shrinks to nothing (end below
						// start). Only then is the token invalidated; otherwise both trimmed rows
						// are stored.
						if (InsertArea(startRow, shiftRows, ref num4, ref num5, 65535))
						{
							data[num] += 6;
						}
						else
						{
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
							System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 3, 2);
						}
					}
					num += 9;
					break;
				}
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
				{
					int num3 = BitConverter.ToUInt16(data, num + 1);
					// Extern sheet index at +1 must name this worksheet; references to other
					// sheets are skipped whole.
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num3, sheet))
					{
						num += 7;
						break;
					}
					int num4 = BitConverter.ToUInt16(data, num + 3);
					if (InsertRef(startRow, shiftRows, ref num4, 65535))
					{
						data[num] += 2;
					}
					else
					{
						System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
					}
					num += 7;
					break;
				}
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
				{
					int num3 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num3, sheet))
					{
						num += 11;
						break;
					}
					int num4 = BitConverter.ToUInt16(data, num + 3);
					int num5 = BitConverter.ToUInt16(data, num + 5);
					if (num4 == 0 && num5 == 65535)
					{
						num += 11;
						break;
					}
					if (InsertArea(startRow, shiftRows, ref num4, ref num5, 65535))
					{
						data[num] += 2;
					}
					else
					{
						System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
						System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 5, 2);
					}
					num += 11;
					break;
				}
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 44:
				case 76:
				case 108:
				{
					if (sameSheet)
					{
						// Token 44 group: when the row flag holds, the two bytes are a signed
						// offset from oldRow. They are made absolute, shifted, and then stored as
						// an offset from currentRow.
						bool num7 = FormulaHelper1.IsRelativeRow(data[num + 4]);
						int num4;
						if (num7)
						{
							num4 = BitConverter.ToInt16(data, num + 1) + oldRow;
						}
						else
						{
							num4 = BitConverter.ToUInt16(data, num + 1);
						}
						// Remembers whether the reference pointed at the formula's own old row.
						// Such a reference is left as it is when its row is deleted; others become
						// the 42 group via -2 (44 to 42, 76 to 74, 108 to 106).
						bool num8 = num4 == oldRow;
						if (InsertRef(startRow, shiftRows, ref num4, 65535))
						{
							if (!num8)
							{
								data[num] -= 2;
							}
						}
						else if (num7)
						{
							// Example: oldRow 10 and offset -2 give row 8. Inserting 3 rows at 5
							// makes it 11, and with currentRow 13 the stored offset is -2.
							System.Array.Copy(BitConverter.GetBytes((short)(num4 - currentRow)), 0, data, num + 1, 2);
						}
						else
						{
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				}
				case 45:
				case 77:
				case 109:
				{
					if (sameSheet)
					{
						// Area form of the same offset scheme, with flags at +6 and +8 for the two
						// corners. A collapsed area turns 45 into 43 through -2.
						bool num6 = FormulaHelper1.IsRelativeRow(data[num + 6]);
						bool num7 = FormulaHelper1.IsRelativeRow(data[num + 8]);
						int num4;
						if (num6)
						{
							num4 = BitConverter.ToInt16(data, num + 1) + oldRow;
						}
						else
						{
							num4 = BitConverter.ToUInt16(data, num + 1);
						}
						int num5;
						if (num7)
						{
							num5 = BitConverter.ToInt16(data, num + 3) + oldRow;
						}
						else
						{
							num5 = BitConverter.ToUInt16(data, num + 3);
						}
						if (InsertArea(startRow, shiftRows, ref num4, ref num5, 65535))
						{
							data[num] -= 2;
						}
						else
						{
							if (num6)
							{
								System.Array.Copy(BitConverter.GetBytes((short)(num4 - currentRow)), 0, data, num + 1, 2);
							}
							else
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
							}
							if (num7)
							{
								System.Array.Copy(BitConverter.GetBytes((short)(num5 - currentRow)), 0, data, num + 3, 2);
							}
							else
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 3, 2);
							}
						}
					}
					num += 9;
					break;
				}
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Combined row-and-column version of InsertRows, editing the array in place. Row and
		/// column passes are independent, and each may invalidate the token.
		/// </summary>
		internal static void InsertInDataSorter(Worksheet sheet, bool sameSheet, int startRow, int shiftRows, int oldRow, int currentRow, int startColumn, int shiftColumns, int oldColumn, int currentColumn, int pos0, int endPos0, ref byte[] data)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = num + BitConverter.ToUInt16(data, 0);
			}
			while (num < num2)
			{
				byte b;
				int num3;
				switch (data[num])
				{
				case 1:
				{
					if (sameSheet)
					{
						// Token 1 moves its row and its column when they are at or past the
						// respective start, with no flag check, capped at 65535 and 255.
						if (shiftRows != 0)
						{
							int num5 = BitConverter.ToUInt16(data, num + 1);
							if (num5 >= startRow)
							{
								num5 += shiftRows;
								if (num5 > 65535)
								{
									num5 = 65535;
								}
								System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 1, 2);
							}
						}
						if (shiftColumns != 0)
						{
							int num6 = data[num + 3];
							if (num6 >= startColumn)
							{
								num6 += shiftColumns;
								if (num6 > 255)
								{
									num6 = 255;
								}
								data[num + 3] = (byte)num6;
							}
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num7 = BitConverter.ToUInt16(data, num + 2);
						num += num7 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					if (sameSheet)
					{
						// Only references whose flag reports a relative row move. Absolute rows
						// stay put even when they lie in the shifted band.
						if (shiftRows != 0 && FormulaHelper1.IsRelativeRow(data[num + 4]))
						{
							int num4 = BitConverter.ToUInt16(data, num + 1);
							if (InsertRef(startRow, shiftRows, ref num4, 65535))
							{
								data[num] += 6;
							}
							else
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
							}
						}
						if (shiftColumns != 0 && FormulaHelper1.IsRelativeColumn(data[num + 4]))
						{
							int num4 = data[num + 3];
							if (InsertRef(startColumn, shiftColumns, ref num4, 255))
							{
								data[num] += 6;
							}
							else
							{
								data[num + 3] = (byte)num4;
							}
						}
					}
					num += 5;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 69:
				case 101:
				{
					if (sameSheet)
					{
						if (shiftRows != 0)
						{
							int num4 = BitConverter.ToUInt16(data, num + 1);
							int num5 = BitConverter.ToUInt16(data, num + 3);
							// This InsertArea overload moves each corner only when
							// FormulaHelper1.IsRelativeRow accepts that corner's flag byte (+6 or
							// +8).
							if (InsertArea(startRow, shiftRows, ref num4, data[num + 6], ref num5, data[num + 8], 65535))
							{
								data[num] += 6;
							}
							else
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
								System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 3, 2);
							}
						}
						if (shiftColumns != 0)
						{
							int num4 = data[num + 5];
							int num5 = data[num + 7];
							// Column pass calls the same overload with the same flag bytes and a
							// 255 ceiling.
							if (InsertArea(startColumn, shiftColumns, ref num4, data[num + 6], ref num5, data[num + 8], 255))
							{
								data[num] += 6;
							}
							else
							{
								data[num + 5] = (byte)num4;
								data[num + 7] = (byte)num5;
							}
						}
					}
					num += 9;
					break;
				}
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num3 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num3, sheet))
					{
						num += 7;
						break;
					}
					if (shiftRows != 0 && FormulaHelper1.IsRelativeRow(data[num + 6]))
					{
						int num4 = BitConverter.ToUInt16(data, num + 3);
						if (InsertRef(startRow, shiftRows, ref num4, 65535))
						{
							data[num] += 2;
						}
						else
						{
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
						}
					}
					if (shiftColumns != 0 && FormulaHelper1.IsRelativeColumn(data[num + 6]))
					{
						int num4 = data[num + 5];
						if (InsertRef(startColumn, shiftColumns, ref num4, 255))
						{
							data[num] += 2;
						}
						else
						{
							data[num + 5] = (byte)num4;
						}
					}
					num += 7;
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num3 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num3, sheet))
					{
						num += 11;
						break;
					}
					if (shiftRows != 0)
					{
						int num4 = BitConverter.ToUInt16(data, num + 3);
						int num5 = BitConverter.ToUInt16(data, num + 5);
						if (InsertArea(startRow, shiftRows, ref num4, data[num + 8], ref num5, data[num + 10], 65535))
						{
							data[num] += 2;
						}
						else
						{
							System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 3, 2);
							System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 5, 2);
						}
					}
					if (shiftColumns != 0)
					{
						int num4 = data[num + 7];
						int num5 = data[num + 9];
						if (InsertArea(startColumn, shiftColumns, ref num4, data[num + 8], ref num5, data[num + 10], 255))
						{
							data[num] += 2;
						}
						else
						{
							data[num + 7] = (byte)num4;
							data[num + 9] = (byte)num5;
						}
					}
					num += 11;
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 44:
				case 76:
				case 108:
					if (sameSheet)
					{
						if (shiftRows != 0)
						{
							// Same offset-based row handling as in InsertRows, except that a
							// reference to the formula's own row is invalidated like any other.
							bool num8 = FormulaHelper1.IsRelativeRow(data[num + 4]);
							int num4 = 0;
							if (num8)
							{
								num4 = BitConverter.ToInt16(data, num + 1) + oldRow;
							}
							else
							{
								num4 = BitConverter.ToUInt16(data, num + 1);
							}
							if (InsertRef(startRow, shiftRows, ref num4, 65535))
							{
								data[num] -= 2;
							}
							else if (num8)
							{
								System.Array.Copy(BitConverter.GetBytes((short)(num4 - currentRow)), 0, data, num + 1, 2);
							}
							else
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
							}
						}
						if (shiftColumns != 0)
						{
							bool num9 = FormulaHelper1.IsRelativeColumn(data[num + 4]);
							// Columns are read and written through XlsFormulaHelper.GetRefColumn
							// and SetRefColumn, relative to oldColumn and currentColumn, with the
							// flag byte at +4.
							int num4 = XlsFormulaHelper.GetRefColumn(data, num + 3, oldColumn, data[num + 4]);
							if (InsertRef(startColumn, shiftColumns, ref num4, 255))
							{
								data[num] -= 2;
							}
							else
							{
								XlsFormulaHelper.SetRefColumn(data, num + 3, num4, currentColumn, data[num + 4]);
							}
						}
					}
					num += 5;
					break;
				case 45:
				case 77:
				case 109:
				{
					if (sameSheet)
					{
						if (shiftRows != 0)
						{
							bool num6 = FormulaHelper1.IsRelativeRow(data[num + 6]);
							bool num7 = FormulaHelper1.IsRelativeRow(data[num + 8]);
							int num4 = ((!num6) ? BitConverter.ToUInt16(data, num + 1) : (BitConverter.ToInt16(data, num + 1) + oldRow));
							int num5 = (num7 ? (BitConverter.ToInt16(data, num + 3) + oldRow) : BitConverter.ToUInt16(data, num + 3));
							if (InsertArea(startRow, shiftRows, ref num4, ref num5, 65535))
							{
								data[num] -= 2;
							}
							else
							{
								if (num6)
								{
									System.Array.Copy(BitConverter.GetBytes((short)(num4 - currentRow)), 0, data, num + 1, 2);
								}
								else
								{
									System.Array.Copy(BitConverter.GetBytes((ushort)num4), 0, data, num + 1, 2);
								}
								if (num7)
								{
									System.Array.Copy(BitConverter.GetBytes((short)(num5 - currentRow)), 0, data, num + 3, 2);
								}
								else
								{
									System.Array.Copy(BitConverter.GetBytes((ushort)num5), 0, data, num + 3, 2);
								}
							}
						}
						if (shiftColumns != 0)
						{
							int num4 = XlsFormulaHelper.GetRefColumn(data, num + 5, oldColumn, data[num + 6]);
							int num5 = XlsFormulaHelper.GetRefColumn(data, num + 7, oldColumn, data[num + 8]);
							if (InsertArea(startColumn, shiftColumns, ref num4, ref num5, 255))
							{
								data[num] -= 2;
							}
							else
							{
								XlsFormulaHelper.SetRefColumn(data, num + 5, num4, currentColumn, data[num + 6]);
								XlsFormulaHelper.SetRefColumn(data, num + 7, num5, currentColumn, data[num + 8]);
							}
						}
					}
					num += 9;
					break;
				}
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Column counterpart of InsertRows. Column bytes sit at +3 (tokens 1, 36, 44), +5 and +7
		/// (37, 45), +5 (58), and +7 and +9 (59), with a ceiling of 255.
		/// </summary>
		internal static void InsertColumns(Worksheet sheet, bool sameSheet, int startCol, int shiftCols, int oldCol, int currentCol, int pos0, int endPos0, byte[] data)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = num + BitConverter.ToUInt16(data, 0);
			}
			int num8 = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				{
					if (sameSheet)
					{
						// Token 1 moves its column when it is at or past startCol, capped at 255,
						// and is never invalidated.
						int num5 = data[num + 3];
						if (num5 >= startCol)
						{
							num5 += shiftCols;
							if (num5 > 255)
							{
								num5 = 255;
							}
							data[num + 3] = (byte)num5;
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num9 = BitConverter.ToUInt16(data, num + 4);
						num += num9 + 4;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num4 = data[num + 3];
						// InsertRef with a 255 ceiling; a true result means the column was
						// deleted, and the token gains 6.
						if (InsertRef(startCol, shiftCols, ref num4, 255))
						{
							data[num] += 6;
						}
						else
						{
							data[num + 3] = (byte)num4;
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 44:
				case 76:
				case 108:
				{
					if (sameSheet)
					{
						// Relative flag comes from the byte at +4, through
						// FormulaHelper1.IsRelativeColumn.
						bool num7 = FormulaHelper1.IsRelativeColumn(data[num + 4]);
						int num4 = data[num + 3];
						if (num7)
						{
							// Decodes the stored offset byte: 0..126 count forward from oldCol,
							// and 127..255 count backward as byte - 256. Byte 254 with oldCol 10
							// gives column 8.
							if (num4 < 127)
							{
								num4 += oldCol;
							}
							else
							{
								num4 = num4 - 255 - 1 + oldCol;
							}
						}
						if (InsertRef(startCol, shiftCols, ref num4, 255))
						{
							data[num] -= 2;
						}
						else if (num7)
						{
							// Encodes back relative to currentCol: a target to the right is stored
							// as the difference, otherwise as 256 - currentCol + target. Target 3
							// with currentCol 5 gives 254, and an equal target gives 256, which
							// the byte cast stores as 0.
							if (num4 > currentCol)
							{
								data[num + 3] = (byte)(num4 - currentCol);
							}
							else
							{
								data[num + 3] = (byte)(255 - currentCol + num4 + 1);
							}
						}
						else
						{
							data[num + 3] = (byte)num4;
						}
					}
					num += 5;
					break;
				}
				case 37:
				case 69:
				case 101:
				{
					if (sameSheet)
					{
						int num4 = data[num + 5];
						num8 = data[num + 7];
						// Columns 0..255 span every column, so a whole-row area is left unchanged.
						if (num4 == 0 && num8 == 255)
						{
							num += 9;
							break;
						}
						if (InsertArea(startCol, shiftCols, ref num4, ref num8, 255))
						{
							data[num] += 6;
						}
						else
						{
							data[num + 5] = (byte)num4;
							data[num + 7] = (byte)num8;
						}
					}
					num += 9;
					break;
				}
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
				{
					int num3 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num3, sheet))
					{
						num += 7;
						break;
					}
					int num4 = data[num + 5];
					if (InsertRef(startCol, shiftCols, ref num4, 255))
					{
						data[num] += 2;
					}
					else
					{
						data[num + 5] = (byte)num4;
					}
					num += 7;
					break;
				}
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
				{
					int num3 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num3, sheet))
					{
						num += 11;
						break;
					}
					int num4 = data[num + 7];
					num8 = data[num + 9];
					// Same whole-row exemption for the 3D area form.
					if (num4 == 0 && num8 == 255)
					{
						num += 11;
						break;
					}
					if (InsertArea(startCol, shiftCols, ref num4, ref num8, 255))
					{
						data[num] += 2;
					}
					else
					{
						data[num + 7] = (byte)num4;
						data[num + 9] = (byte)num8;
					}
					num += 11;
					break;
				}
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 45:
				case 77:
				case 109:
				{
					if (sameSheet)
					{
						// Area form of the offset decoding, with separate flags at +6 and +8 for
						// the two corners. The same 127 split and 256 wraparound apply.
						bool num10 = FormulaHelper1.IsRelativeColumn(data[num + 6]);
						bool num11 = FormulaHelper1.IsRelativeColumn(data[num + 8]);
						int num4 = data[num + 5];
						if (num10)
						{
							num4 = data[num + 5];
							if (num4 < 127)
							{
								num4 += oldCol;
							}
							else
							{
								num4 = num4 - 255 - 1 + oldCol;
							}
						}
						num8 = data[num + 7];
						if (num11)
						{
							if (num8 < 127)
							{
								num8 += oldCol;
							}
							else
							{
								num8 = num8 - 255 - 1 + oldCol;
							}
						}
						if (InsertArea(startCol, shiftCols, ref num4, ref num8, 255))
						{
							data[num] -= 2;
						}
						else
						{
							if (num10)
							{
								if (num4 > currentCol)
								{
									data[num + 5] = (byte)(num4 - currentCol);
								}
								else
								{
									data[num + 5] = (byte)(255 - currentCol + num4 + 1);
								}
							}
							else
							{
								data[num + 5] = (byte)num4;
							}
							if (num11)
							{
								if (num8 > currentCol)
								{
									data[num + 7] = (byte)(num8 - currentCol);
								}
								else
								{
									data[num + 7] = (byte)(255 - currentCol + num8 + 1);
								}
							}
							else
							{
								data[num + 7] = (byte)num8;
							}
						}
					}
					num += 9;
					break;
				}
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Reports whether the formula refers to (checkRow, checkColumn), either directly, through
		/// a listed defined name, or through a token-1 cell whose formula is searched instead.
		/// </summary>
		internal static bool GetDependents(int currentRow, int currentColumn, byte[] data, int startPos, int endPos0, int checkRow, int checkColumn, int refSheet, Cells cells, bool sameWorksheet, Hashtable indexedNames)
		{
			WorksheetCollection sheets = cells.Sheets;
			int num = startPos;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + 2;
			}
			int num6 = 0;
			int num7 = 0;
			int num8 = 0;
			int num9 = 0;
			int num10 = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				{
					// Token 1: when cells.CheckCell finds a cell at that row and column, the
					// search continues in that cell's formula. Its answer is returned at once, so
					// tokens after this one are not examined.
					num7 = BitConverter.ToUInt16(data, num + 1);
					num8 = data[num + 3];
					Cell cell = cells.CheckCell(num7, num8);
					if (cell != null)
					{
						// That cell's FormulaCell must be a FormulaCellExp for the cast to
						// succeed; its stream is walked in the length-prefixed form (-1, -1).
						data = ((FormulaCellExp)(object)cell.FormulaCell).ExpFormula;
						return GetDependents(currentRow, currentColumn, data, -1, -1, checkRow, checkColumn, refSheet, cells, sameWorksheet, indexedNames);
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b2 = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b2 * 2 + 3) : (b2 + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num12 = BitConverter.ToUInt16(data, num + 2);
						num += num12 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					// Name indexes are stored 1-based and looked up 0-based. Any entry for the
					// name in indexedNames counts as a dependency.
					num6 = BitConverter.ToUInt16(data, num + 1) - 1;
					if (indexedNames[num6] != null)
					{
						return true;
					}
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					if (sameWorksheet)
					{
						// Plain references count only when the formula is on the checked sheet,
						// and they must hit the cell exactly.
						num7 = BitConverter.ToUInt16(data, num + 1);
						num8 = data[num + 3];
						if (num7 == checkRow && num8 == checkColumn)
						{
							return true;
						}
					}
					num += 5;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 69:
				case 101:
					if (sameWorksheet)
					{
						num7 = BitConverter.ToUInt16(data, num + 1);
						num9 = BitConverter.ToUInt16(data, num + 3);
						num8 = data[num + 5];
						num10 = data[num + 7];
						// Containment is inclusive on all four edges. Area rows 2..5 and columns
						// 1..3 contain (4, 2) and (5, 3) but not (6, 2).
						if (checkRow >= num7 && checkRow <= num9 && checkColumn >= num8 && checkColumn <= num10)
						{
							return true;
						}
					}
					num += 9;
					break;
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num6 = BitConverter.ToUInt16(data, num + 1);
					// 3D references match by extern sheet index against refSheet, whatever
					// sameWorksheet says.
					if (num6 == refSheet)
					{
						num7 = BitConverter.ToUInt16(data, num + 3);
						num8 = data[num + 5];
						if (num7 == checkRow && num8 == checkColumn)
						{
							return true;
						}
					}
					num += 7;
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num6 = BitConverter.ToUInt16(data, num + 1);
					if (refSheet == num6)
					{
						num7 = BitConverter.ToUInt16(data, num + 3);
						num9 = BitConverter.ToUInt16(data, num + 5);
						num8 = data[num + 7];
						num10 = data[num + 9];
						if (checkRow >= num7 && checkRow <= num9 && checkColumn >= num8 && checkColumn <= num10)
						{
							return true;
						}
					}
					num += 11;
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 44:
				case 76:
				case 108:
					if (sameWorksheet)
					{
						// Offset references are resolved with XlsFormulaHelper.GetRefRow and
						// GetRefColumn against currentRow and currentColumn before comparing.
						num7 = XlsFormulaHelper.GetRefRow(data, num + 1, currentRow, data[num + 4]);
						num8 = XlsFormulaHelper.GetRefColumn(data, num + 3, currentColumn, data[num + 4]);
						if (num7 == checkRow && num8 == checkColumn)
						{
							return true;
						}
					}
					num += 5;
					break;
				case 45:
				case 77:
				case 109:
					if (sameWorksheet)
					{
						num7 = XlsFormulaHelper.GetRefRow(data, num + 1, currentRow, data[num + 6]);
						num9 = XlsFormulaHelper.GetRefRow(data, num + 3, currentRow, data[num + 8]);
						num8 = XlsFormulaHelper.GetRefColumn(data, num + 5, currentColumn, data[num + 6]);
						num10 = XlsFormulaHelper.GetRefColumn(data, num + 7, currentColumn, data[num + 8]);
						if (checkRow >= num7 && checkRow <= num9 && checkColumn >= num8 && checkColumn <= num10)
						{
							return true;
						}
					}
					num += 9;
					break;
				default:
					// An unknown byte stops the search with a negative answer.
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// True as soon as the stream names a defined name flagged in NamesContainsExtSheetRefs, or
		/// holds a 3D token whose extern sheet index has an entry in extSheetRefs other than
		/// Constants.IntNegativeOne.
		/// </summary>
		internal static bool HasExternRef(byte[] data, int startPos, int endPos0, WorksheetCollection sheets, Hashtable extSheetRefs, Hashtable NamesContainsExtSheetRefs)
		{
			int num = startPos;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + 2;
			}
			int num4 = 0;
			while (num < num2)
			{
				byte b;
				switch (data[num])
				{
				case 1:
					num += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num3 = BitConverter.ToUInt16(data, num + 2);
						num += num3 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
				{
					// Stored name index is 1-based. Only a true entry in the map counts; a missing
					// or false entry does not.
					int key = BitConverter.ToUInt16(data, num + 1) - 1;
					if (NamesContainsExtSheetRefs[key] != null && (bool)NamesContainsExtSheetRefs[key])
					{
						return true;
					}
					num += 5;
					break;
				}
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 69:
				case 101:
					num += 9;
					break;
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num4 = BitConverter.ToUInt16(data, num + 1);
					// Same extern-sheet test repeats for every 3D token kind (57, 58, 60, 59 and
					// 61 groups). The extern index always sits at +1.
					if (extSheetRefs[num4] != null && extSheetRefs[num4] != Constants.IntNegativeOne)
					{
						return true;
					}
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num4 = BitConverter.ToUInt16(data, num + 1);
					if (extSheetRefs[num4] != null && extSheetRefs[num4] != Constants.IntNegativeOne)
					{
						return true;
					}
					num += 7;
					break;
				case 60:
				case 92:
				case 124:
					num4 = BitConverter.ToUInt16(data, num + 1);
					if (extSheetRefs[num4] != null && extSheetRefs[num4] != Constants.IntNegativeOne)
					{
						return true;
					}
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num4 = BitConverter.ToUInt16(data, num + 1);
					if (extSheetRefs[num4] != null && extSheetRefs[num4] != Constants.IntNegativeOne)
					{
						return true;
					}
					num += 11;
					break;
				case 61:
				case 93:
				case 125:
					num4 = BitConverter.ToUInt16(data, num + 1);
					if (extSheetRefs[num4] != null && extSheetRefs[num4] != Constants.IntNegativeOne)
					{
						return true;
					}
					num += 11;
					break;
				case 44:
				case 76:
				case 108:
					num += 5;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				// An unknown byte ends the scan with false.
				default:
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Sets indexes[i] to true for each defined name i that the stream uses. Only keys already
		/// present are set, so the caller must pre-fill the table with the names it cares about;
		/// nothing is added.
		/// </summary>
		internal static void ReferNames(byte[] data, int pos0, int endPos0, Hashtable indexes, WorksheetCollection sheets)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			while (num < num2)
			{
				byte b;
				int num3;
				int num4;
				switch (data[num])
				{
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num7 = BitConverter.ToUInt16(data, num + 2);
						num += num7 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					// Name index is stored 1-based, so 1 is subtracted to get the key.
					num3 = BitConverter.ToUInt16(data, num + 1) - 1;
					if (indexes[num3] != null)
					{
						indexes[num3] = true;
					}
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 45:
				case 69:
				case 75:
				case 77:
				case 101:
				case 107:
				case 109:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num4 = BitConverter.ToUInt16(data, num + 1);
					// Names behind an extern sheet index count only when that sheet's SupbookIndex
					// is the workbook's InternalSupbook. Their 1-based name index sits at +3.
					if (sheets.ExternSheets[num4].SupbookIndex == sheets.InternalSupbook)
					{
						num3 = BitConverter.ToUInt16(data, num + 3) - 1;
						if (indexes[num3] != null)
						{
							indexes[num3] = true;
						}
					}
					num += 7;
					break;
				case 58:
				case 60:
				case 90:
				case 92:
				case 122:
				case 124:
					num += 7;
					break;
				case 59:
				case 61:
				case 91:
				case 93:
				case 123:
				case 125:
					num += 11;
					break;
				default:
					return;
				}
			}
		}

		internal static void ChangeName(byte[] data, int pos0, int endPos0, Hashtable indexHash, WorksheetCollection sheets)
		{
			int num = pos0;
			int num2 = endPos0;
			// A null or empty map returns before the header is read, leaving the stream untouched.
			if (indexHash == null || indexHash.Count == 0)
			{
				return;
			}
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			while (num < num2)
			{
				byte b;
				int num3;
				switch (data[num])
				{
				case 1:
				case 2:
					num += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 24:
					if (data[num + 1] == 25)
					{
						num += 14;
					}
					else if (data[num + 1] == 29)
					{
						num += 6;
					}
					else
					{
						num++;
					}
					break;
				case 25:
				{
					b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num5 = BitConverter.ToUInt16(data, num + 2);
						num += num5 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					// indexHash maps an old 0-based name index to a new one. Names without an
					// entry keep their index.
					num3 = BitConverter.ToUInt16(data, num + 1) - 1;
					if (indexHash[num3] != null)
					{
						int num4 = (int)indexHash[num3];
						// The index is rewritten only when the mapping differs and is not
						// negative. Stored 5 gives key 4, and a map of 4 to 2 writes 3.
						if (num4 != num3 && num4 >= 0)
						{
							Array.Copy(BitConverter.GetBytes((ushort)(num4 + 1)), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 45:
				case 69:
				case 75:
				case 77:
				case 101:
				case 107:
				case 109:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
				{
					// The name index at +3 is remapped only when ExternSheets.FindSupbook for the
					// extern index at +1 returns the internal supbook.
					int num6 = BitConverter.ToUInt16(data, num + 3) - 1;
					int num7 = BitConverter.ToUInt16(data, num + 1);
					if (indexHash[num6] != null && sheets.ExternSheets.FindSupbook(num7) == sheets.InternalSupbook)
					{
						int num8 = (int)indexHash[num6];
						if (num8 != num6 && num8 >= 0)
						{
							Array.Copy(BitConverter.GetBytes((ushort)(num8 + 1)), 0, data, num + 3, 2);
						}
					}
					num += 7;
					break;
				}
				case 58:
				case 60:
				case 90:
				case 92:
				case 122:
				case 124:
					num += 7;
					break;
				case 59:
				case 61:
				case 91:
				case 93:
				case 123:
				case 125:
					num += 11;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Renumbers defined names through nameIndexes and replaces the extern sheet index of every
		/// 3D reference through refSheetIndexes, in place.
		/// </summary>
		internal static void ChangeMergedName(byte[] data, int pos0, int endPos0, Hashtable refSheetIndexes, Hashtable nameIndexes)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			while (num < num2)
			{
				byte b;
				int num3;
				int num5;
				switch (data[num])
				{
				case 1:
				case 2:
					num += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num4 = BitConverter.ToUInt16(data, num + 2);
						num += num4 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num3 = BitConverter.ToUInt16(data, num + 1) - 1;
					if (nameIndexes[num3] != null)
					{
						int num6 = (int)nameIndexes[num3];
						if (num6 != num3 && num6 >= 0)
						{
							Array.Copy(BitConverter.GetBytes((ushort)(num6 + 1)), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 45:
				case 69:
				case 75:
				case 77:
				case 101:
				case 107:
				case 109:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					// Unlike ChangeName, names behind an extern sheet are remapped with no supbook
					// check.
					num5 = BitConverter.ToUInt16(data, num + 3) - 1;
					if (nameIndexes[num5] != null)
					{
						int num7 = (int)nameIndexes[num5];
						if (num7 != num5 && num7 >= 0)
						{
							Array.Copy(BitConverter.GetBytes((ushort)(num7 + 1)), 0, data, num + 3, 2);
						}
					}
					num += 7;
					break;
				case 58:
				case 60:
				case 90:
				case 92:
				case 122:
				case 124:
				{
					int num8 = BitConverter.ToUInt16(data, num + 1);
					// Every 3D single token's extern index at +1 is replaced. A missing entry
					// yields 65536, which the ushort cast stores as 0.
					num8 = ((refSheetIndexes[num8] == null) ? 65536 : ((int)refSheetIndexes[num8]));
					Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 1, 2);
					num += 7;
					break;
				}
				case 59:
				case 61:
				case 91:
				case 93:
				case 123:
				case 125:
				{
					int num8 = BitConverter.ToUInt16(data, num + 1);
					// 3D areas get the same extern index replacement, then skip their 11 bytes.
					num8 = ((refSheetIndexes[num8] == null) ? 65536 : ((int)refSheetIndexes[num8]));
					Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 1, 2);
					num += 11;
					break;
				}
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Turns the offset-based tokens (44 and 45 groups) into plain row and column tokens for a
		/// cell at (row, column), in place.
		/// </summary>
		internal static void ConvertSharedData(byte[] newData, int pos0, int endPos0, int row, int column)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(newData, 0) + num;
			}
			while (num < num2)
			{
				int num5;
				int num6;
				int num7;
				switch (newData[num])
				{
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = newData[num + 1];
					num += (ushort)((newData[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = newData[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num8 = BitConverter.ToUInt16(newData, num + 2);
						num += num8 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 44:
				case 76:
				case 108:
				{
					// Clearing bit 0x08 maps 44 to 36, 76 to 68 and 108 to 100 (and 45 to 37 in
					// the area case), giving the tokens the other walkers read as direct
					// positions.
					newData[num] = (byte)(newData[num] & 0xF7u);
					// Bit 0x80 of the flag byte marks the row as an offset. Adding row wraps
					// modulo 65536, so 65534 (two rows up) plus row 10 gives 8.
					num7 = (newData[num + 4] & 0x80);
					if (num7 != 0)
					{
						num5 = BitConverter.ToUInt16(newData, num + 1);
						num5 += row;
						if (num5 > 65535)
						{
							num5 -= 65536;
						}
						Array.Copy(BitConverter.GetBytes((ushort)num5), 0, newData, num + 1, 2);
					}
					// Bit 0x40 marks the column as an offset, wrapped modulo 256, so 250 plus
					// column 10 gives 4.
					num7 = (newData[num + 4] & 0x40);
					if (num7 != 0)
					{
						num6 = newData[num + 3];
						num6 += column;
						if (num6 > 255)
						{
							num6 -= 256;
						}
						newData[num + 3] = (byte)num6;
					}
					num += 5;
					break;
				}
				case 45:
				case 77:
				case 109:
				{
					newData[num] = (byte)(newData[num] & 0xF7u);
					// Area form: the first corner's flags sit at +6 and the second corner's at +8,
					// and each of the four fields is adjusted on its own bit.
					num7 = (newData[num + 6] & 0x80);
					if (num7 != 0)
					{
						num5 = BitConverter.ToUInt16(newData, num + 1);
						num5 += row;
						if (num5 > 65535)
						{
							num5 -= 65536;
						}
						Array.Copy(BitConverter.GetBytes((ushort)num5), 0, newData, num + 1, 2);
					}
					num7 = (newData[num + 6] & 0x40);
					if (num7 != 0)
					{
						num6 = newData[num + 5];
						num6 += column;
						if (num6 > 255)
						{
							num6 -= 256;
						}
						newData[num + 5] = (byte)num6;
					}
					num7 = (newData[num + 8] & 0x80);
					if (num7 != 0)
					{
						num5 = BitConverter.ToUInt16(newData, num + 3);
						num5 += row;
						if (num5 > 65535)
						{
							num5 -= 65536;
						}
						Array.Copy(BitConverter.GetBytes((ushort)num5), 0, newData, num + 3, 2);
					}
					num7 = (newData[num + 8] & 0x40);
					if (num7 != 0)
					{
						num6 = newData[num + 7];
						num6 += column;
						if (num6 > 255)
						{
							num6 -= 256;
						}
						newData[num + 7] = (byte)num6;
					}
					num += 9;
					break;
				}
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 60:
				case 90:
				case 92:
				case 122:
				case 124:
					num += 7;
					break;
				case 59:
				case 61:
				case 91:
				case 93:
				case 123:
				case 125:
					num += 11;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Moves references down by shiftRows after cells are inserted into area and pushed down,
		/// in place. Only references that are at or below area.StartRow and within the area's
		/// columns move.
		/// </summary>
		internal static void ShiftDown(CellArea area, int shiftRows, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
		{
			int num = pos0;
			int num2 = endPos0;
			// Zero shift returns before any parsing.
			if (shiftRows == 0)
			{
				return;
			}
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			int num5 = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				case 2:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						// Single references at or below StartRow whose column lies in
						// StartColumn..EndColumn move down. Only the low two bytes of the int
						// result are written, with no ceiling.
						if (num6 >= area.StartRow && num7 >= area.StartColumn && num7 <= area.EndColumn)
						{
							num6 += shiftRows;
							System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num12 = BitConverter.ToUInt16(data, num + 2);
						num += num12 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						if (num6 >= area.StartRow && num7 >= area.StartColumn && num7 <= area.EndColumn)
						{
							num6 += shiftRows;
							System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
				{
					if (sameSheet)
					{
						int num7 = data[num + 5];
						int num13 = data[num + 7];
						// An area moves only when area's columns span all of the reference's
						// columns. With area columns 0..5, a reference on columns 2..4 moves, but
						// one on 4..7 is left alone.
						if (area.StartColumn <= num7 && area.EndColumn >= num13)
						{
							int num6 = BitConverter.ToUInt16(data, num + 1);
							if (num6 >= area.StartRow)
							{
								num6 += shiftRows;
								System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 1, 2);
							}
							num6 = BitConverter.ToUInt16(data, num + 3);
							if (num6 >= area.StartRow)
							{
								num6 += shiftRows;
								// Last row is capped at 65535; the first row is not capped.
								if (num6 > 65535)
								{
									num6 = 65535;
								}
								System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 3, 2);
							}
						}
					}
					num += 9;
					break;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num5 = BitConverter.ToUInt16(data, num + 1);
					// 3D references to other sheets are skipped whole; same-sheet ones follow the
					// 2D rules with fields two bytes further on.
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 7;
						break;
					}
					{
						int num6 = BitConverter.ToUInt16(data, num + 3);
						int num7 = data[num + 5];
						if (num6 >= area.StartRow && num7 >= area.StartColumn && num7 <= area.EndColumn)
						{
							num6 += shiftRows;
							System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 3, 2);
						}
						num += 7;
					}
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 11;
						break;
					}
					{
						int num7 = data[num + 7];
						int num13 = data[num + 9];
						if (area.StartColumn <= num7 && area.EndColumn >= num13)
						{
							int num6 = BitConverter.ToUInt16(data, num + 3);
							if (num6 >= area.StartRow)
							{
								num6 += shiftRows;
								System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 3, 2);
							}
							num6 = BitConverter.ToUInt16(data, num + 5);
							if (num6 >= area.StartRow)
							{
								num6 += shiftRows;
								if (num6 > 65535)
								{
									num6 = 65535;
								}
								System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 5, 2);
							}
						}
						num += 11;
					}
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Updates references after cells in area are deleted and the cells below move up by
		/// shiftRows, in place. References into the deleted block are invalidated, and areas go
		/// through the CellArea overload of ShiftUp.
		/// </summary>
		internal static void ShiftUp(CellArea area, int shiftRows, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
		{
			int num = pos0;
			int num2 = endPos0;
			if (shiftRows == 0)
			{
				return;
			}
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			int num5 = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				case 2:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						if (num6 >= area.StartRow && num7 >= area.StartColumn && num7 <= area.EndColumn)
						{
							num6 -= shiftRows;
							System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 1, 2);
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num12 = BitConverter.ToUInt16(data, num + 2);
						num += num12 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						// Single references in the area's columns move up when below EndRow. With
						// area rows 5..7 and shift 3, row 9 becomes 6.
						if (num7 >= area.StartColumn && num7 <= area.EndColumn)
						{
							if (num6 > area.EndRow)
							{
								num6 -= shiftRows;
								System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 1, 2);
							}
							else if (num6 >= area.StartRow)
							{
								// A row inside StartRow..EndRow was deleted, so the token gains 6
								// (36 becomes 42); references above the area stay unchanged.
								data[num] += 6;
							}
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
				{
					if (sameSheet)
					{
						int val = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 5];
						int num13 = BitConverter.ToUInt16(data, num + 3);
						int num14 = data[num + 7];
						bool isAffected;
						bool isDeleted;
						// Helper works out the area's new bounds and whether it is affected or
						// wholly deleted.
						CellArea cellArea = ShiftUp(area, shiftRows, val, num7, num13, num14, out isAffected, out isDeleted);
						if (isDeleted)
						{
							data[num] += 6;
						}
						else if (isAffected)
						{
							// Rows are written only when they changed, but both column bytes are
							// always rewritten from the result when the area is affected.
							if (cellArea.StartRow != val)
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, data, num + 1, 2);
							}
							if (cellArea.EndRow != num13)
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, data, num + 3, 2);
							}
							data[num + 5] = (byte)cellArea.StartColumn;
							data[num + 7] = (byte)cellArea.EndColumn;
						}
					}
					num += 9;
					break;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 7;
						break;
					}
					{
						int num6 = BitConverter.ToUInt16(data, num + 3);
						int num7 = data[num + 5];
						if (num7 >= area.StartColumn && num7 <= area.EndColumn)
						{
							if (num6 > area.EndRow)
							{
								num6 -= shiftRows;
								System.Array.Copy(BitConverter.GetBytes(num6), 0, data, num + 3, 2);
							}
							else if (num6 >= area.StartRow)
							{
								data[num] += 2;
							}
						}
						num += 7;
					}
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 11;
						break;
					}
					{
						int num7 = BitConverter.ToUInt16(data, num + 3);
						int num13 = data[num + 7];
						int num15 = BitConverter.ToUInt16(data, num + 5);
						int num16 = data[num + 9];
						bool isAffected;
						bool isDeleted;
						CellArea cellArea = ShiftUp(area, shiftRows, num7, num13, num15, num16, out isAffected, out isDeleted);
						if (isDeleted)
						{
							data[num] += 2;
						}
						else if (isAffected)
						{
							if (cellArea.StartRow != num7)
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, data, num + 3, 2);
							}
							if (cellArea.EndRow != num15)
							{
								System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, data, num + 5, 2);
							}
							data[num + 7] = (byte)cellArea.StartColumn;
							data[num + 9] = (byte)cellArea.EndColumn;
						}
						num += 11;
					}
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Moves references right by shiftNumber after cells are inserted into area and pushed
		/// right, in place.
		/// </summary>
		internal static void ShiftRight(CellArea area, int shiftNumber, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0, int oldRow, int oldColumn, int currentRow, int currentColumn)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			int num5 = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				case 2:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						// Single references in the area's rows at or right of StartColumn move.
						// The byte cast keeps only the low 8 bits, with no ceiling.
						if (num6 >= area.StartRow && num6 <= area.EndRow && num7 >= area.StartColumn)
						{
							num7 += shiftNumber;
							data[num + 3] = (byte)num7;
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num8 = BitConverter.ToUInt16(data, num + 2);
						num += num8 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						if (num6 >= area.StartRow && num6 <= area.EndRow && num7 >= area.StartColumn)
						{
							num7 += shiftNumber;
							data[num + 3] = (byte)num7;
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num8 = BitConverter.ToUInt16(data, num + 3);
						// Areas move only when area's rows span the reference's rows; each column
						// end is shifted separately and capped at 255.
						if (area.StartRow <= num6 && area.EndRow >= num8)
						{
							int num7 = data[num + 5];
							if (num7 >= area.StartColumn)
							{
								num7 += shiftNumber;
								if (num7 > 255)
								{
									num7 = 255;
								}
								data[num + 5] = (byte)num7;
							}
							num7 = data[num + 7];
							if (num7 >= area.StartColumn)
							{
								num7 += shiftNumber;
								if (num7 > 255)
								{
									num7 = 255;
								}
								data[num + 7] = (byte)num7;
							}
						}
					}
					num += 9;
					break;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 7;
						break;
					}
					{
						int num6 = BitConverter.ToUInt16(data, num + 3);
						int num7 = data[num + 5];
						if (num6 >= area.StartRow && num6 <= area.EndRow && num7 >= area.StartColumn)
						{
							num7 += shiftNumber;
							data[num + 5] = (byte)num7;
						}
						num += 7;
					}
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 11;
						break;
					}
					{
						int num6 = BitConverter.ToUInt16(data, num + 3);
						int num8 = BitConverter.ToUInt16(data, num + 5);
						if (area.StartRow <= num6 && area.EndRow >= num8)
						{
							int num7 = data[num + 7];
							if (num7 >= area.StartColumn)
							{
								num7 += shiftNumber;
								if (num7 > 255)
								{
									num7 = 255;
								}
								data[num + 7] = (byte)num7;
							}
							num7 = data[num + 9];
							if (num7 >= area.StartColumn)
							{
								num7 += shiftNumber;
								if (num7 > 255)
								{
									num7 = 255;
								}
								data[num + 9] = (byte)num7;
							}
						}
						num += 11;
					}
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Computes where a reference area (startRowIndex..endRowIndex,
		/// startColumnIndex..endColumnIndex) ends up when cells of ca are deleted and the cells
		/// below move up by shiftNumber. flag says the reference changed and isDelete says it
		/// vanished. Otherwise result holds the new bounds; when flag is false, result is
		/// default(CellArea) and must not be used.
		/// </summary>
		internal static CellArea ShiftUp(CellArea ca, int shiftNumber, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, out bool flag, out bool isDelete)
		{
			CellArea result = default(CellArea);
			flag = false;
			isDelete = false;
			// Deletion that starts right of the reference's last column cannot touch it.
			if (ca.StartColumn > endColumnIndex)
			{
				return result;
			}
			// Deletion that starts inside the reference's columns (past its first one) only trims
			// it. That needs the deletion to reach the reference's right edge and cover all its
			// rows. Reference columns 2..6 with ca columns 4..8 becomes columns 2..3.
			if (ca.StartColumn > startColumnIndex)
			{
				if (ca.EndColumn >= endColumnIndex && ca.StartRow <= startRowIndex && ca.EndRow >= endRowIndex)
				{
					flag = true;
					result.StartRow = startRowIndex;
					result.EndRow = endRowIndex;
					result.StartColumn = startColumnIndex;
					result.EndColumn = ca.StartColumn - 1;
				}
			}
			else if (ca.EndColumn >= startColumnIndex)
			{
				// Deletion that covers only the left part of the reference's columns trims from
				// the left when it covers all the reference's rows.
				if (ca.EndColumn < endColumnIndex)
				{
					if (ca.StartRow <= startRowIndex && ca.EndRow >= endRowIndex)
					{
						flag = true;
						result.StartRow = startRowIndex;
						result.EndRow = endRowIndex;
						result.StartColumn = ca.EndColumn + 1;
						result.EndColumn = endColumnIndex;
					}
				}
				else if (ca.EndRow < startRowIndex)
				{
					// Deletion wholly above the reference moves it up. Rows 10..20 with ca rows
					// 3..5 and shift 3 become 7..17.
					flag = true;
					result.StartRow = startRowIndex - shiftNumber;
					result.EndRow = endRowIndex - shiftNumber;
					result.StartColumn = startColumnIndex;
					result.EndColumn = endColumnIndex;
				}
				else if (ca.EndRow < endRowIndex)
				{
					// Deletion overlapping the top or lying inside keeps the lower start row and
					// pulls the end up. Rows 10..20 with ca rows 8..12 and shift 5 become 8..15.
					flag = true;
					if (ca.StartRow <= startRowIndex)
					{
						result.StartRow = ca.StartRow;
					}
					else
					{
						result.StartRow = startRowIndex;
					}
					result.EndRow = endRowIndex - shiftNumber;
					result.StartColumn = startColumnIndex;
					result.EndColumn = endColumnIndex;
				}
				else if (ca.StartRow <= startRowIndex)
				{
					// Deletion covering every row of the reference removes it.
					isDelete = true;
				}
				else if (ca.StartRow <= endRowIndex)
				{
					// Deletion covering only the bottom cuts the reference just above it. Rows
					// 10..20 with ca rows 15..25 become 10..14.
					flag = true;
					result.StartRow = startRowIndex;
					result.EndRow = ca.StartRow - 1;
					result.StartColumn = startColumnIndex;
					result.EndColumn = endColumnIndex;
				}
			}
			return result;
		}

		/// <summary>
		/// Column twin of the CellArea overload of ShiftUp: cells of ca are deleted and the cells
		/// to their right move left by shiftNumber. The same flag, isDelete and default-result
		/// rules apply with rows and columns swapped.
		/// </summary>
		internal static CellArea ShiftLeft(CellArea ca, int shiftNumber, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, out bool flag, out bool isDelete)
		{
			CellArea result = default(CellArea);
			flag = false;
			isDelete = false;
			// Deletion that starts below the reference's last row cannot touch it.
			if (ca.StartRow > endRowIndex)
			{
				return result;
			}
			// Deletion starting inside the reference's rows trims the reference to the rows above
			// ca, given ca covers the reference's bottom edge and all its columns.
			if (ca.StartRow > startRowIndex)
			{
				if (ca.EndRow >= endRowIndex && ca.StartColumn <= startColumnIndex && ca.EndColumn >= endColumnIndex)
				{
					flag = true;
					result.StartRow = startRowIndex;
					result.EndRow = ca.StartRow - 1;
					result.StartColumn = startColumnIndex;
					result.EndColumn = endColumnIndex;
				}
			}
			else if (ca.EndRow >= startRowIndex)
			{
				if (ca.EndRow < endRowIndex)
				{
					if (ca.StartColumn <= startColumnIndex && ca.EndColumn >= endColumnIndex)
					{
						flag = true;
						result.StartRow = ca.EndRow + 1;
						result.EndRow = endRowIndex;
						result.StartColumn = startColumnIndex;
						result.EndColumn = endColumnIndex;
					}
				}
				else if (ca.EndColumn < startColumnIndex)
				{
					// Deletion wholly left of the reference moves it left. Columns 10..20 with ca
					// columns 3..5 and shift 3 become 7..17.
					flag = true;
					result.StartRow = startRowIndex;
					result.EndRow = endRowIndex;
					result.StartColumn = startColumnIndex - shiftNumber;
					result.EndColumn = endColumnIndex - shiftNumber;
				}
				else if (ca.EndColumn < endColumnIndex)
				{
					// Partial overlap from the left keeps the lower start column and pulls the end
					// column left by the shift.
					flag = true;
					result.StartRow = startRowIndex;
					result.EndRow = endRowIndex;
					if (ca.StartColumn <= startColumnIndex)
					{
						result.StartColumn = ca.StartColumn;
					}
					else
					{
						result.StartColumn = startColumnIndex;
					}
					result.EndColumn = endColumnIndex - shiftNumber;
				}
				else if (ca.StartColumn <= startColumnIndex)
				{
					// Deletion covering every column of the reference removes it.
					isDelete = true;
				}
				else if (ca.StartColumn <= endColumnIndex)
				{
					// Deletion covering the right part cuts the reference just left of
					// ca.StartColumn.
					flag = true;
					result.StartRow = startRowIndex;
					result.EndRow = endRowIndex;
					result.StartColumn = startColumnIndex;
					result.EndColumn = ca.StartColumn - 1;
				}
			}
			return result;
		}

		/// <summary>
		/// Updates references after cells in area are deleted and the cells to the right move left
		/// by shiftNumber, in place.
		/// </summary>
		internal static void ShiftLeft(CellArea area, int shiftNumber, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			int num5 = 0;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				case 2:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						// Token 1 and 2 references in the area's rows at or right of StartColumn
						// move left, with no deletion check.
						if (num6 >= area.StartRow && num6 <= area.EndRow && num7 >= area.StartColumn)
						{
							num7 -= shiftNumber;
							data[num + 3] = (byte)num7;
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num8 = BitConverter.ToUInt16(data, num + 2);
						num += num8 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num6 = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 3];
						// Token 36 references right of the area move left; those inside the
						// deleted columns gain 6.
						if (num6 >= area.StartRow && num6 <= area.EndRow)
						{
							if (num7 > area.EndColumn)
							{
								num7 -= shiftNumber;
								data[num + 3] = (byte)num7;
							}
							else if (num7 >= area.StartColumn)
							{
								data[num] += 6;
							}
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
				{
					if (sameSheet)
					{
						int val = BitConverter.ToUInt16(data, num + 1);
						int num7 = data[num + 5];
						int num13 = BitConverter.ToUInt16(data, num + 3);
						int num14 = data[num + 7];
						// Columns 0..255 mark a whole-row area, which this shift leaves unchanged.
						if (num7 != 0 || num14 != 255)
						{
							bool isAffected;
							bool isDeleted;
							// Area bounds come from the CellArea overload of ShiftLeft, and its
							// results are written back as in ShiftUp.
							CellArea cellArea = ShiftLeft(area, shiftNumber, val, num7, num13, num14, out isAffected, out isDeleted);
							if (isDeleted)
							{
								data[num] += 6;
							}
							else if (isAffected)
							{
								if (val != cellArea.StartRow)
								{
									System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, data, num + 1, 2);
								}
								if (num13 != cellArea.EndRow)
								{
									System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, data, num + 3, 2);
								}
								data[num + 5] = (byte)cellArea.StartColumn;
								data[num + 7] = (byte)cellArea.EndColumn;
							}
						}
					}
					num += 9;
					break;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 7;
						break;
					}
					{
						int num6 = BitConverter.ToUInt16(data, num + 3);
						int num7 = data[num + 5];
						if (num6 >= area.StartRow && num6 <= area.EndRow && num7 >= area.StartColumn)
						{
							if (num7 > area.EndColumn)
							{
								num7 -= shiftNumber;
								data[num + 5] = (byte)num7;
							}
							else if (num7 >= area.StartColumn)
							{
								data[num] += 2;
							}
						}
						num += 7;
					}
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 11;
						break;
					}
					{
						int num7 = BitConverter.ToUInt16(data, num + 3);
						int num13 = data[num + 7];
						int num15 = BitConverter.ToUInt16(data, num + 5);
						int num16 = data[num + 9];
						if (num13 != 0 || num16 != 255)
						{
							bool isAffected;
							bool isDeleted;
							CellArea cellArea = ShiftLeft(area, shiftNumber, num7, num13, num15, num16, out isAffected, out isDeleted);
							if (isDeleted)
							{
								data[num] += 2;
							}
							else if (isAffected)
							{
								if (num7 != cellArea.StartRow)
								{
									System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.StartRow), 0, data, num + 3, 2);
								}
								if (num15 != cellArea.EndRow)
								{
									System.Array.Copy(BitConverter.GetBytes((ushort)cellArea.EndRow), 0, data, num + 5, 2);
								}
								data[num + 7] = (byte)cellArea.StartColumn;
								data[num + 9] = (byte)cellArea.EndColumn;
							}
						}
						num += 11;
					}
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Rewrites references for cells of area moved so that its top-left lands on (destRow,
		/// destColumn), in place. References inside the source follow the move, and those inside
		/// the destination but not the source are invalidated because those cells are overwritten.
		/// </summary>
		internal static void MoveRange(CellArea area, int destRow, int destColumn, Worksheet sheet, bool sameSheet, byte[] data, int pos0, int endPos0)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(data, 0) + num;
			}
			int num5 = 0;
			// Bottom-right corner of the destination block, derived from the source's height and
			// width.
			int num6 = destRow + area.EndRow - area.StartRow;
			int num7 = destColumn + area.EndColumn - area.StartColumn;
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
				case 2:
				{
					if (sameSheet)
					{
						int num8 = BitConverter.ToUInt16(data, num + 1);
						// Tokens 1 and 2 are tested with CellArea.ContainsRow and ContainsColumn,
						// and their row is written as a short through PalConvertUtil.ToBytes. They
						// are never invalidated.
						if (area.ContainsRow(num8))
						{
							int value = data[num + 3];
							if (area.ContainsColumn(value))
							{
								PalConvertUtil.ToBytes(data, num + 1, (short)(destRow + num8 - area.StartRow));
								data[num + 3] = (byte)(destColumn + value - area.StartColumn);
							}
						}
					}
					num += 5;
					break;
				}
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					byte b = data[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num12 = BitConverter.ToUInt16(data, num + 2);
						num += num12 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					if (sameSheet)
					{
						int num8 = BitConverter.ToUInt16(data, num + 1);
						int num13 = data[num + 3];
						// Source area rows 2..4 and columns 1..3 moved to (10, 5): reference (3,
						// 2) becomes (11, 6).
						if (num8 >= area.StartRow && num8 <= area.EndRow && num13 >= area.StartColumn && num13 <= area.EndColumn)
						{
							num8 = destRow + num8 - area.StartRow;
							num13 = (byte)(destColumn + num13 - area.StartColumn);
							System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 1, 2);
							data[num + 3] = (byte)num13;
						}
						else if (num8 >= destRow && num8 <= num6 && num13 >= destColumn && num13 <= num7)
						{
							// Same move: reference (11, 6) lies in the destination rows 10..12 and
							// columns 5..7 but not in the source, so the token gains 6.
							data[num] += 6;
						}
					}
					num += 5;
					break;
				}
				case 42:
				case 44:
				case 74:
				case 76:
				case 106:
				case 108:
					num += 5;
					break;
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 37:
				case 69:
				case 101:
				{
					if (sameSheet)
					{
						int num8 = BitConverter.ToUInt16(data, num + 1);
						int num13 = data[num + 5];
						int num14 = BitConverter.ToUInt16(data, num + 3);
						int num15 = data[num + 7];
						// An area moves only when it lies wholly inside the source, and is
						// invalidated only when it lies wholly inside the destination; partial
						// overlaps are left as they are.
						if (num8 >= area.StartRow && num14 <= area.EndRow && num13 >= area.StartColumn && num15 <= area.EndColumn)
						{
							num8 = destRow + num8 - area.StartRow;
							num13 = (byte)(destColumn + num13 - area.StartColumn);
							System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 1, 2);
							data[num + 5] = (byte)num13;
							num14 = destRow + num14 - area.StartRow;
							num15 = (byte)(destColumn + num15 - area.StartColumn);
							System.Array.Copy(BitConverter.GetBytes((ushort)num14), 0, data, num + 3, 2);
							data[num + 7] = (byte)num15;
						}
						else if (num8 >= destRow && num14 <= num6 && num13 >= destColumn && num15 <= num7)
						{
							data[num] += 6;
						}
					}
					num += 9;
					break;
				}
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 7;
						break;
					}
					{
						int num8 = BitConverter.ToUInt16(data, num + 3);
						int num13 = data[num + 5];
						if (num8 >= area.StartRow && num8 <= area.EndRow && num13 >= area.StartColumn && num13 <= area.EndColumn)
						{
							num8 = destRow + num8 - area.StartRow;
							num13 = (byte)(destColumn + num13 - area.StartColumn);
							System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 3, 2);
							data[num + 5] = (byte)num13;
						}
						else if (num8 >= destRow && num8 <= num6 && num13 >= destColumn && num13 <= num7)
						{
							// 3D same-sheet references follow the same rules; invalidation adds 2
							// (58 to 60, 59 to 61).
							data[num] += 2;
						}
						num += 7;
					}
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 11;
						break;
					}
					{
						int num8 = BitConverter.ToUInt16(data, num + 3);
						int num13 = data[num + 7];
						int num14 = BitConverter.ToUInt16(data, num + 5);
						int num15 = data[num + 9];
						if (num8 >= area.StartRow && num14 <= area.EndRow && num13 >= area.StartColumn && num15 <= area.EndColumn)
						{
							num8 = destRow + num8 - area.StartRow;
							num13 = (byte)(destColumn + num13 - area.StartColumn);
							System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 3, 2);
							data[num + 7] = (byte)num13;
							num14 = destRow + num14 - area.StartRow;
							num15 = (byte)(destColumn + num15 - area.StartColumn);
							System.Array.Copy(BitConverter.GetBytes((ushort)num14), 0, data, num + 5, 2);
							data[num + 9] = (byte)num15;
						}
						else if (num8 >= destRow && num14 <= num6 && num13 >= destColumn && num15 <= num7)
						{
							data[num] += 2;
						}
						num += 11;
					}
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Scans only the 44 group. It looks for a reference whose row flag (bit 0x80 at +4) is
		/// set, whose column byte is 0 and whose row value is nonzero, and tests that row value
		/// against ca.
		/// </summary>
		internal static bool IsMehodBDown(byte[] formula, int pos0, int endPos0, int row, int column, CellArea ca, out bool flag)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(formula, 0) + num;
			}
			bool result = false;
			flag = false;
			while (num < num2)
			{
				byte b;
				switch (formula[num])
				{
				case 1:
				case 2:
					num += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = formula[num + 1];
					num += (ushort)((formula[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					b = formula[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num5 = BitConverter.ToUInt16(formula, num + 4);
						num += num5 + 4;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num += 7;
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num += 11;
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 44:
				case 76:
				case 108:
					if ((formula[num + 4] & 0x80) != 0)
					{
						int num3 = BitConverter.ToUInt16(formula, num + 1);
						if (formula[num + 3] == 0 && num3 != 0)
						{
							// Row value plus row below 65535: the return value and flag become
							// true when ca.StartRow plus the value stays below ca.EndRow. Value 2,
							// row 10 and ca rows 0..5 give 0 + 2 < 5, so true.
							if (num3 + row < 65535)
							{
								if (ca.StartRow + num3 < ca.EndRow)
								{
									flag = true;
									result = true;
								}
							}
							else if (ca.EndRow + num3 - 65535 > ca.StartRow)
							{
								// Otherwise only flag is set, when ca.EndRow + value - 65535
								// exceeds ca.StartRow. Value 65534 with ca rows 0..5 gives 4 > 0.
								flag = true;
							}
						}
					}
					num += 5;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return result;
				}
			}
			// The scan does not stop at a match, and neither result is ever reset, so one
			// qualifying token is enough.
			return result;
		}

		internal static bool HasMehodB(byte[] formula, int pos0, int endPos0)
		{
			int num = pos0;
			int num2 = endPos0;
			if (num == -1)
			{
				num = 2;
				num2 = BitConverter.ToUInt16(formula, 0) + num;
			}
			while (num < num2)
			{
				byte b;
				switch (formula[num])
				{
				case 1:
				case 2:
					num += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					b = formula[num + 1];
					num += (ushort)((formula[num + 2] != 0) ? (b * 2 + 3) : (b + 3));
					break;
				}
				case 25:
				{
					b = formula[num + 1];
					switch (b)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num3 = BitConverter.ToUInt16(formula, num + 4);
						num += num3 + 4;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
					num += 5;
					break;
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 43:
				case 69:
				case 75:
				case 101:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
					num += 7;
					break;
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
					num += 11;
					break;
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 44:
				case 45:
				case 76:
				case 77:
				case 108:
				case 109:
					// Returns true at the first token of the 44 or 45 groups, and false at the end
					// or at an unknown byte.
					return true;
				default:
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Grows references that end on the given row (isVertical) or column by insertCount. Single
		/// references on that line become areas, which adds 4 bytes each, so the result is returned
		/// from the growing buffer rather than the input array.
		/// </summary>
		internal static byte[] ReplaceSmart(Worksheet sheet, bool sameSheet, int row, int column, bool isVertical, int insertCount, bool adding, int endColumn, int pos0, int endPos0, byte[] data)
		{
			int num = pos0;
			int num2 = endPos0;
			int num5 = 0;
			bool flag = false;
			int num6 = 0;
			if (num == -1)
			{
				// Records that a length header exists, so it can be raised along with each growth
				// of the stream.
				flag = true;
				num6 = BitConverter.ToUInt16(data, 0);
				num = 2;
				num2 = num + BitConverter.ToUInt16(data, 0);
			}
			// binaryArray owns the growing buffer. The final result is always built from it,
			// whichever way the loop ends.
			BinaryArray binaryArray = new BinaryArray(data);
			while (num < num2)
			{
				switch (data[num])
				{
				case 1:
					num += 5;
					break;
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
				case 20:
				case 21:
				case 22:
					num++;
					break;
				case 23:
				{
					byte b2 = data[num + 1];
					num += (ushort)((data[num + 2] != 0) ? (b2 * 2 + 3) : (b2 + 3));
					break;
				}
				case 25:
				{
					byte b2 = data[num + 1];
					switch (b2)
					{
					case 1:
						num += 4;
						break;
					case 2:
						num += 4;
						break;
					case 4:
					{
						ushort num9 = BitConverter.ToUInt16(data, num + 2);
						num += num9 * 2 + 6;
						break;
					}
					case 8:
						num += 4;
						break;
					case 16:
						num += 4;
						break;
					case 32:
						num += 4;
						break;
					case 64:
						num += 4;
						break;
					default:
						num += 4;
						break;
					}
					break;
				}
				case 28:
				case 29:
					num += 2;
					break;
				case 31:
					num += 9;
					break;
				case 32:
				case 64:
				case 96:
					num += 8;
					break;
				case 30:
				case 33:
				case 65:
				case 97:
					num += 3;
					break;
				case 34:
				case 66:
				case 98:
					num += 4;
					break;
				case 35:
				case 67:
				case 99:
					num += 5;
					break;
				case 36:
				case 68:
				case 100:
				{
					int num8 = BitConverter.ToUInt16(data, num + 1);
					int num10 = data[num + 3];
					// A single reference on the matching row (vertical) or column (horizontal) is
					// widened into a 9-byte area.
					if (sameSheet && ((isVertical && num8 == row) || (!isVertical && num10 == column)))
					{
						// Four bytes go in right after the 5-byte token, and the walk's end moves
						// 4 bytes later to keep pointing past the last token.
						binaryArray.Insert(num + 5, 4);
						num2 += 4;
						// data must be reloaded from binaryArray after each insert, because later
						// writes in this walk go through data.
						data = binaryArray._data;
						// Header grows by 4 too. Only its low two bytes are written.
						if (flag)
						{
							num6 += 4;
							System.Array.Copy(BitConverter.GetBytes(num6), 0, data, 0, 2);
						}
						// Order matters: the column and flag byte are copied into both column
						// slots before the row overwrites +3. The result is rows at +1 and +3,
						// columns at +5 and +7, and flags at +6 and +8.
						System.Array.Copy(data, num + 3, data, num + 5, 2);
						System.Array.Copy(data, num + 3, data, num + 7, 2);
						System.Array.Copy(data, num + 1, data, num + 3, 2);
						// Adding 1 turns 36 into 37 (68 into 69, 100 into 101), the area tokens
						// read with this layout.
						data[num]++;
						if (isVertical)
						{
							// A reference at row 5, column 2 with row 5 and insertCount 3 becomes
							// rows 5..8 in column 2.
							num8 += insertCount;
							System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 3, 2);
						}
						else
						{
							num10 += insertCount;
							data[num + 7] = (byte)num10;
						}
						// Skips the new 9-byte token so that it is not processed again.
						num += 9;
					}
					else
					{
						num += 5;
					}
					break;
				}
				case 42:
				case 74:
				case 106:
					num += 5;
					break;
				case 37:
				case 69:
				case 101:
				{
					if (sameSheet)
					{
						if (isVertical)
						{
							int num8 = BitConverter.ToUInt16(data, num + 3);
							// An area whose last row equals row is extended by insertCount.
							if (num8 == row)
							{
								if (adding)
								{
									num8 += insertCount;
									System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 3, 2);
								}
								else
								{
									int num11 = data[num + 5];
									int num12 = data[num + 7];
									// When not adding, extension also needs the area's columns to
									// lie within column..endColumn.
									if (column <= num11 && endColumn >= num12)
									{
										num8 += insertCount;
										System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 3, 2);
									}
								}
							}
						}
						else
						{
							// Horizontally, an area whose last column equals column is extended.
							int num10 = data[num + 7];
							if (num10 == column)
							{
								num10 += insertCount;
								data[num + 7] = (byte)num10;
							}
						}
					}
					num += 9;
					break;
				}
				case 43:
				case 75:
				case 107:
					num += 9;
					break;
				case 38:
				case 39:
				case 40:
				case 70:
				case 71:
				case 72:
				case 102:
				case 103:
				case 104:
					num += 7;
					break;
				case 41:
				case 73:
				case 105:
					num += 3;
					break;
				case 57:
				case 89:
				case 121:
					num += 7;
					break;
				case 58:
				case 90:
				case 122:
				{
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 7;
						break;
					}
					int num8 = BitConverter.ToUInt16(data, num + 3);
					int num10 = data[num + 5];
					// 3D single references on the line become 3D areas in the same way: 58 becomes
					// 59 and the token grows from 7 to 11 bytes.
					if ((isVertical && num8 == row) || (!isVertical && num10 == column))
					{
						binaryArray.Insert(num + 7, 4);
						num2 += 4;
						data = binaryArray._data;
						if (flag)
						{
							num6 += 4;
							System.Array.Copy(BitConverter.GetBytes(num6), 0, data, 0, 2);
						}
						// Same copy order. Afterwards the extern index stays at +1, rows sit at +3
						// and +5, columns at +7 and +9, and flags at +8 and +10.
						System.Array.Copy(data, num + 5, data, num + 7, 2);
						System.Array.Copy(data, num + 5, data, num + 9, 2);
						System.Array.Copy(data, num + 3, data, num + 5, 2);
						data[num]++;
						if (isVertical)
						{
							num8 += insertCount;
							System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 5, 2);
						}
						else
						{
							num10 += insertCount;
							data[num + 9] = (byte)num10;
						}
						num += 11;
					}
					else
					{
						num += 7;
					}
					break;
				}
				case 60:
				case 92:
				case 124:
					num += 7;
					break;
				case 59:
				case 91:
				case 123:
				{
					num5 = BitConverter.ToUInt16(data, num + 1);
					if (!sheet.Sheets.ExternSheets.IsSameWorksheet(num5, sheet))
					{
						num += 11;
						break;
					}
					if (isVertical)
					{
						int num8 = BitConverter.ToUInt16(data, num + 5);
						if (num8 == row)
						{
							if (adding)
							{
								num8 += insertCount;
								System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 5, 2);
							}
							else
							{
								int num11 = data[num + 7];
								int num12 = data[num + 9];
								if (column <= num11 && endColumn >= num12)
								{
									num8 += insertCount;
									System.Array.Copy(BitConverter.GetBytes((ushort)num8), 0, data, num + 5, 2);
								}
							}
						}
					}
					else
					{
						int num10 = data[num + 9];
						if (num10 == column)
						{
							num10 += insertCount;
							data[num + 9] = (byte)num10;
						}
					}
					num += 11;
					break;
				}
				case 61:
				case 93:
				case 125:
					num += 11;
					break;
				case 44:
				case 76:
				case 108:
					num += 5;
					break;
				case 45:
				case 77:
				case 109:
					num += 9;
					break;
				default:
					return binaryArray.ToArray();
				}
			}
			return binaryArray.ToArray();
		}

		/// <summary>
		/// Applies an insert (positive shift) or delete (negative shift) at start to one index,
		/// capping at maxValue. It returns true only when the index fell inside a deleted band.
		/// </summary>
		internal static bool InsertRef(int start, int shift, ref int index, int maxValue)
		{
			// Indexes before start are never moved.
			if (index >= start)
			{
				index += shift;
				// Landing below start means the index was inside the deleted band. With start 5
				// and shift -3, index 6 becomes 3, so true; index 9 becomes 6, so false.
				if (index < start)
				{
					return true;
				}
				if (index > maxValue)
				{
					index = maxValue;
				}
			}
			return false;
		}

		/// <summary>
		/// Area version of InsertRef. A start end that falls into the deleted band snaps to start,
		/// and an end that does snaps to start - 1. The result is true when the area has no rows or
		/// columns left.
		/// </summary>
		internal static bool InsertArea(int start, int shift, ref int startIndex, ref int endIndex, int maxValue)
		{
			if (startIndex >= start)
			{
				startIndex += shift;
				if (startIndex < start)
				{
					startIndex = start;
				}
				else if (startIndex > maxValue)
				{
					startIndex = maxValue;
				}
			}
			if (endIndex >= start)
			{
				endIndex += shift;
				if (endIndex < start)
				{
					// With start 5 and shift -3, area 6..7 gives 5 and 4, so true (removed). Area
					// 3..9 becomes 3..6, so false.
					endIndex = start - 1;
				}
				else if (endIndex > maxValue)
				{
					endIndex = maxValue;
				}
			}
			return endIndex < startIndex;
		}
        internal static bool InsertArea(int start, int shift, ref int startIndex, byte startOption, ref int endIndex, byte endOption, int maxValue)
        {
            // Same as the plain InsertArea, except that each end moves only when
            // FormulaHelper1.IsRelativeRow accepts its option byte. An end that is not accepted
            // keeps its value, even inside a deleted band.
            if (FormulaHelper1.IsRelativeRow(startOption))
            {
                if (startIndex >= start)
                {
                    startIndex += shift;
                    if (startIndex < start)
                    {
                        startIndex = start;
                    }
                    else if (startIndex > maxValue)
                    {
                        startIndex = maxValue;
                    }
                }
            }
            if (FormulaHelper1.IsRelativeRow(endOption))
            {
                if (endIndex >= start)
                {
                    endIndex += shift;
                    if (endIndex < start)
                    {
                        endIndex = start - 1;
                    }
                    else if (endIndex > maxValue)
                    {
                        endIndex = maxValue;
                    }
                }
            }
            return endIndex < startIndex;
        }
    }
}
