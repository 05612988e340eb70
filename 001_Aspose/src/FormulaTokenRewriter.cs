/// <summary>
/// Walks byte-encoded formula token streams and reads, counts, checks or rewrites the row, column,
/// sheet and table fields in their tokens. Each method steps from token to token by its kind byte,
/// using a fixed size per kind or a size taken from a count stored in the token. A start of -1
/// means the stream begins with a 4-byte length at offset 0 and the tokens start at offset 4;
/// otherwise the walk runs from start up to end. Most methods edit the given array in place, but
/// ResolveStructuredRefs and RebuildFormulaTokens can return a new, longer array that callers must
/// keep. References that a shift, removal or move leaves pointing nowhere get a new kind byte (kind
/// +6, +2 or -2), and the walks here step over those kinds without changing them.
/// </summary>
internal sealed class FormulaTokenRewriter {
	public FormulaTokenRewriter() {
	}
	/// <summary>
	/// Returns the constant when the whole span is one literal token, and null otherwise. The span
	/// length is data.Length, or the 4-byte prefix when start is -1. A zero length returns null
	/// before any token byte is read. Each kind is accepted only when the span length equals that
	/// token's full size, so a literal followed by any other token also gives null.
	/// </summary>
	internal static object ReadLiteralValue(byte[] data, int start) {
		int pos = start;
		int length = data.Length;
		// With start -1 the length comes from the prefix and the token is read from offset 4.
		if (pos == -1) {
			length = global::System.BitConverter.ToInt32(data, 0);
			pos = 4;
		}
		if (length == 0) {
			return default(object);
		}
		switch (data[pos]) {
		case 23: {
			int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
			// Kind 23 holds a ushort character count at pos+1 and UTF-16 text from pos+3. For a
			// count of 2 the token is 2*2+3 = 7 bytes, so the text is returned only when the
			// length is exactly 7.
			if (charCount * 2 + 3 == length) {
				return global::System.Text.Encoding.Unicode.GetString(data, pos + 3, 2 * charCount);
			}
			break;
		}
		case 30:
			// Kind 30 carries a ushort at pos+1 that is widened to int, so the boxed result lies
			// in 0..65535 and is never negative.
			if (length == 3) {
				return (int)global::System.BitConverter.ToUInt16(data, pos + 1);
			}
			break;
		case 31:
			// Kind 31 is one kind byte plus an 8-byte double, 9 bytes in all.
			if (length == 9) {
				return global::System.BitConverter.ToDouble(data, pos + 1);
			}
			break;
		}
		return default(object);
	}
	/// <summary>
	/// Counts the kind 24 tokens whose second byte is 25, stepping through the stream with the same
	/// per-kind sizes as the rewriting walks. ResolveStructuredRefs takes this count as the number
	/// of extra bytes it needs, one per such token, so the two size tables must step the same way.
	/// The walk ends at limit, or at the first kind with no case, and returns the count reached so
	/// far.
	/// </summary>
	internal static int CountStructuredRefs(byte[] data, int start, int end) {
		int count;
		int step;
		count = 0;
		int pos = start;
		int limit = end;
		// With start -1, limit becomes 4 plus the prefix length, and end is ignored.
		if (pos == -1) {
			pos = 4;
			limit = pos + global::System.BitConverter.ToInt32(data, 0);
		}
		while (pos < limit) {
			switch (data[pos]) {
			case 24:
				// Subkind 25 is a 14-byte token and the one that is counted. Subkind 29 is 6
				// bytes, and any other second byte leaves a 1-byte token.
				if (data[pos + 1] == 25) {
					count++;
					step = 14;
				} else {
					step = ((data[pos + 1] != 29) ? 1 : 6);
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
				step = 1;
				break;
			case 1:
				step = 7;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				step = (ushort)(charCount * 2 + 3);
				break;
			}
			case 25:
				switch (data[pos + 1]) {
				default:
					step = 4;
					break;
				case 1:
					step = 4;
					break;
				case 2:
					step = 4;
					break;
				case 4: {
					// Subkind 4 stores an entry count at pos+2, and the token is two bytes per
					// entry plus 6: with 3 entries it is 3*2+6 = 12 bytes.
					int choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					step = choiceCount * 2 + 6;
					break;
				}
				case 8:
					step = 4;
					break;
				case 16:
					step = 4;
					break;
				case 32:
					step = 4;
					break;
				case 64:
					step = 4;
					break;
				}
				break;
			case 28:
			case 29:
				step = 2;
				break;
			case 31:
				step = 9;
				break;
			case 32:
			case 64:
			case 96:
				step = 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				step = 3;
				break;
			case 34:
			case 66:
			case 98:
				step = 4;
				break;
			case 35:
			case 67:
			case 99:
				step = 5;
				break;
			case 36:
			case 68:
			case 100:
				step = 7;
				break;
			case 37:
			case 69:
			case 101:
				step = 13;
				break;
			case 42:
			case 74:
			case 106:
				step = 7;
				break;
			case 43:
			case 75:
			case 107:
				step = 13;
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
				step = 7;
				break;
			case 41:
			case 73:
			case 105:
				step = 3;
				break;
			case 57:
			case 89:
			case 121:
				step = 7;
				break;
			case 58:
			case 90:
			case 122:
				step = 9;
				break;
			case 59:
			case 91:
			case 123:
				step = 15;
				break;
			case 60:
			case 92:
			case 124:
				step = 9;
				break;
			case 61:
			case 93:
			case 125:
				step = 15;
				break;
			case 44:
			case 76:
			case 108:
				step = 7;
				break;
			case 45:
			case 77:
			case 109:
				step = 13;
				break;
			// An unrecognised kind ends the count, so tokens after it are not counted.
			default:
				return count;
			}
			pos = step + pos;
		}
		return count;
	}
	/// <summary>
	/// Rewrites every kind 24/25 structured reference as a 15-byte area token that covers one
	/// column of the table's rows, and copies other tokens byte for byte. The new array is one byte
	/// longer for each such reference. When CountStructuredRefs finds none, the input array itself
	/// is returned, so callers cannot assume they hold a separate copy.
	/// </summary>
	internal static byte[] ResolveStructuredRefs(byte[] data, int start, int end, Aspose.Cells.Worksheet sheet) {
		int src;
		int dst;
		int charCount;
		int newLength;
		byte[] result;
		int column;
		Aspose.Cells.Tables.ListObject table;
		int limit = end;
		int extra = CountStructuredRefs(data, start, limit);
		if (extra == 0) {
			return data;
		}
		src = start;
		// Each counted token grows from 14 to 15 bytes, so one extra byte per token is enough. The
		// new array starts zeroed, which matters where only a kind byte is written.
		result = new byte[data.Length + extra];
		dst = 0;
		if (src == -1) {
			src = 4;
			int tokenLength = global::System.BitConverter.ToInt32(data, 0);
			limit = src + tokenLength;
			dst = 4;
			// With a prefix, the stored length grows by the same count: a 20-byte token span with
			// two structured references becomes 22.
			newLength = tokenLength + extra;
			global::System.Array.Copy(global::System.BitConverter.GetBytes(newLength), 0, result, 0, 4);
			// Bytes after the token span are placed at their shifted offset before the loop, so
			// the loop only has to fill offsets 4 up to newLength+4.
			if (limit <= data.Length) {
				global::System.Array.Copy(data, limit, result, newLength + dst, data.Length - limit);
			}
		}
		// The sheet reference for this worksheet is computed once and stored in bytes 1-2 of
		// refHeader. Its first byte, 91, is overwritten for each token by the kind chosen below.
		int sheetRef = sheet.cixw.cjev().amyl(sheet.cixw.cjey(), sheet.Index);
		int firstRow;
		int lastRow;
		byte[] refHeader = new byte[3] { 91, 0, 0 };
		global::System.Array.Copy(global::System.BitConverter.GetBytes((ushort)sheetRef), 0, refHeader, 1, 2);
		// src walks the input and dst the output. They drift apart by one byte for every
		// structured reference already rewritten.
		while (src < limit) {
			switch (data[src]) {
			case 24:
				if (data[src + 1] == 25) {
					// The table id is an int at src+6, and the column position is a ushort at
					// src+10, counted from the table's first column.
					int tableId = global::System.BitConverter.ToInt32(data, src + 6);
					int columnIndex = (ushort)global::System.BitConverter.ToUInt16(data, src + 10);
					table = sheet.ListObjects.ciga(tableId);
					// A missing table, or a column position not below the table's column count,
					// yields kind 61 with the rest of its 15 bytes left zero.
					if (table == null || columnIndex >= table.ListColumns.Count) {
						result[dst] = 61;
					} else {
						global::System.Array.Copy(refHeader, 0, result, dst, 3);
						// Bit 8 of the flag byte at src+5 takes precedence over bit 4. With
						// neither set, the kind is 59.
						if ((data[src + 5] & 8) != 0) {
							result[dst] = 123;
						} else if ((data[src + 5] & 4) != 0) {
							result[dst] = 91;
						} else {
							result[dst] = 59;
						}
						// The column is StartColumn plus the stored position: a table starting at
						// column 4 with position 1 gives column 5, written as both the first and
						// the last column.
						column = table.StartColumn + columnIndex;
						// The row span skips a first row when cien() is positive and a last row
						// when ShowTotals is set. A table on rows 2 to 10 with both gives rows 3
						// to 9.
						firstRow = table.StartRow;
						if (table.cien() > 0) {
							firstRow++;
						}
						lastRow = table.EndRow;
						if (table.ShowTotals) {
							lastRow--;
						}
						BitWriter2.bvao(result, dst + 3, firstRow, 0, true, false);
						BitWriter2.bvao(result, dst + 7, lastRow, 0, true, false);
						BitWriter2.bvaq(result, dst + 11, column, 0, true, false);
						BitWriter2.bvaq(result, dst + 13, column, 0, true, false);
					}
					// The output advances 15 bytes while the input advances 14. This is where the
					// extra byte counted earlier is used.
					dst += 15;
					src += 14;
				} else if (data[src + 1] == 29) {
					// Subkind 29 tokens are copied as 6 bytes. A kind 24 byte with any other
					// second byte is copied as a single byte.
					global::System.Array.Copy(data, src, result, dst, 6);
					dst += 6;
					src += 6;
				} else {
					result[dst++] = data[src++];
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
				result[dst++] = data[src++];
				break;
			case 23:
				// The string size is recomputed from the stored count so that the text is copied
				// intact.
				charCount = (int)global::System.BitConverter.ToUInt16(data, src + 1);
				global::System.Array.Copy(data, src, result, dst, charCount * 2 + 3);
				dst += charCount * 2 + 3;
				src += charCount * 2 + 3;
				break;
			case 25:
				if (data[src + 1] == 4) {
					int choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, src + 2);
					// Subkind 4 tokens are copied whole, including their entry list.
					global::System.Array.Copy(data, src, result, dst, choiceCount * 2 + 6);
					dst += choiceCount * 2 + 6;
					src += choiceCount * 2 + 6;
				} else {
					global::System.Array.Copy(data, src, result, dst, 4);
					dst += 4;
					src += 4;
				}
				break;
			case 28:
			case 29:
				global::System.Array.Copy(data, src, result, dst, 2);
				dst += 2;
				src += 2;
				break;
			case 32:
			case 64:
			case 96:
				global::System.Array.Copy(data, src, result, dst, 15);
				dst += 15;
				src += 15;
				break;
			case 30:
			case 33:
			case 41:
			case 65:
			case 73:
			case 97:
			case 105:
				global::System.Array.Copy(data, src, result, dst, 3);
				dst += 3;
				src += 3;
				break;
			case 34:
			case 66:
			case 98:
				global::System.Array.Copy(data, src, result, dst, 4);
				dst += 4;
				src += 4;
				break;
			case 35:
			case 67:
			case 99:
				global::System.Array.Copy(data, src, result, dst, 5);
				dst += 5;
				src += 5;
				break;
			// Kind 1 shares the 7-byte copy with the single-cell kinds.
			case 1:
			case 36:
			case 42:
			case 44:
			case 68:
			case 74:
			case 76:
			case 100:
			case 106:
			case 108:
				global::System.Array.Copy(data, src, result, dst, 7);
				dst += 7;
				src += 7;
				break;
			case 31:
				global::System.Array.Copy(data, src, result, dst, 9);
				dst += 9;
				src += 9;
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
				global::System.Array.Copy(data, src, result, dst, 13);
				dst += 13;
				src += 13;
				break;
			case 38:
			case 39:
			case 40:
			case 57:
			case 70:
			case 71:
			case 72:
			case 89:
			case 102:
			case 103:
			case 104:
			case 121:
				global::System.Array.Copy(data, src, result, dst, 7);
				dst += 7;
				src += 7;
				break;
			case 58:
			case 60:
			case 90:
			case 92:
			case 122:
			case 124:
				global::System.Array.Copy(data, src, result, dst, 9);
				dst += 9;
				src += 9;
				break;
			case 59:
			case 61:
			case 91:
			case 93:
			case 123:
			case 125:
				global::System.Array.Copy(data, src, result, dst, 15);
				dst += 15;
				src += 15;
				break;
			// Kinds 26 and 27 are copied as one byte and end the rewrite. Output bytes past them
			// keep whatever was already written there, or zero.
			case 26:
			case 27:
				result[dst++] = data[src++];
				return result;
			// An unknown kind ends the rewrite without being copied.
			default:
				return result;
			}
		}
		return result;
	}
	/// <summary>
	/// Decides whether the reference at pos counts as inside the copy source for ShiftRefsForCopy.
	/// With no options, ccyz off or cczp null, every reference counts as inside. isArea selects the
	/// layout: an area has two 4-byte rows at pos and pos+4 and two columns at pos+8 and pos+10,
	/// while a single cell has its row at pos and its column at pos+4.
	/// </summary>
	internal static bool IsInCopySource(Aspose.Cells.CopyOptions options, byte[] data, int pos, int sheetIndex, bool isArea) {
		if (options == null || !options.ccyz || options.cczp == null) {
			return true;
		}
		int index;
		// A sheetIndex of -1 means the token has no sheet field. Otherwise cdaj() must be true,
		// and the stored value, mapped through cjev().amyl on the workbook's worksheets, must name
		// the worksheet options.ccyc; if not, the reference is outside.
		if (sheetIndex != -1) {
			if (!options.cdaj()) {
				return false;
			}
			index = options.cczm.Worksheets.cjev().amyl(options.cczm.Worksheets, sheetIndex);
			if (index == -1 || options.cczm.Worksheets[index] != options.ccyc) {
				return false;
			}
		}
		int firstRow;
		int lastRow;
		int firstColumn;
		int lastColumn;
		if (isArea) {
			// Rows are read with bvap and columns with bvao, at the offsets given by the area
			// layout.
			firstRow = BitWriter2.bvap(data, pos);
			lastRow = BitWriter2.bvap(data, pos + 4);
			firstColumn = BitWriter2.bvao(data, pos + 8);
			lastColumn = BitWriter2.bvao(data, pos + 10);
		} else {
			// A single cell is treated as a one-cell area, with the same first and last row and
			// the same first and last column.
			firstRow = (lastRow = BitWriter2.bvap(data, pos));
			firstColumn = (lastColumn = BitWriter2.bvao(data, pos + 4));
		}
		// The final answer is the result of options.cczp.cgzz.cblp for the area built here.
		return options.cczp.cgzz.cblp(Aspose.Cells.CellArea.CreateCellArea(firstRow, firstColumn, lastRow, lastColumn));
	}
	/// <summary>
	/// Moves references by rowOffset and columnOffset when a formula is copied, writing into data
	/// in place. Except for kind 1, each reference must first pass IsInCopySource. A row then moves
	/// only when its bcpu flag test passes, and a column only when its bcpv test passes, unless
	/// options.ccyz forces the shift. Rows are clamped to 0..1048575 and columns to 0..16383. The
	/// exception is a single-cell reference pushed below zero, which becomes the kind 6 higher.
	/// </summary>
	internal static void ShiftRefsForCopy(int sourceRow, int rowOffset, int destRow, int destColumn, int columnOffset, int sourceColumn, byte[] data, int start, int end, Aspose.Cells.CopyOptions options) {
		int pos = start;
		int row;
		int column;
		bool forceShift;
		byte flags;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = pos + global::System.BitConverter.ToInt32(data, 0);
		}
		// forceShift overrides the per-reference flags. It is false whenever options is null.
		forceShift = options != null && options.ccyz;
		flags = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
				// Kind 1 tokens move without any source or flag check and are clamped at both
				// ends: row 3 with offset -5 becomes 0.
				if (rowOffset != 0) {
					row = global::System.BitConverter.ToInt32(data, pos + 1);
					row += rowOffset;
					if (row < 0) {
						row = 0;
					} else if (row > 1048575) {
						row = 1048575;
					}
					BitWriter2.bvao(data, pos + 1, row, 0, true, false);
				}
				if (columnOffset != 0) {
					// The kind 1 column is clamped to 0..16383 in the same way.
					column = BitWriter2.bvao(data, pos + 5);
					column += columnOffset;
					if (column < 0) {
						column = 0;
					} else if (column > 16383) {
						column = 16383;
					}
					BitWriter2.bvap(data, pos + 5, column, 0, true, false);
				}
				pos += 7;
				break;
			case 2:
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 24:
				if (data[pos + 1] == 25) {
					pos += 14;
				} else if (data[pos + 1] == 29) {
					pos += 6;
				} else {
					pos++;
				}
				break;
			case 25:
				switch (data[pos + 1]) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (IsInCopySource(options, data, pos + 1, -1, false)) {
					// Only the two high bits of byte pos+6 are kept as flags. They drive both
					// tests and are ORed back at the end.
					flags = (byte)(data[pos + 6] & 0xC0);
					if (rowOffset != 0 && (RefFlags.bcpu(flags) | forceShift)) {
						row = global::System.BitConverter.ToInt32(data, pos + 1);
						row += rowOffset;
						if (row > 1048575) {
							row = 1048575;
						} else {
							// A row moved below zero turns kind 36, 68 or 100 into 42, 74 or 106,
							// which this walk and the others step over. The column is not touched
							// in that case.
							if (row < 0) {
								data[pos] = (byte)(data[pos] + 6);
								pos += 7;
								break;
							}
							BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						}
					}
					// The column uses the same masked flags. A column pushed below zero also
					// invalidates the token by adding 6 to its kind.
					if (columnOffset != 0 && (RefFlags.bcpv(flags) | forceShift)) {
						column = BitWriter2.bvao(data, pos + 5) + columnOffset;
						if (column < 0) {
							data[pos] = (byte)(data[pos] + 6);
							pos += 7;
							break;
						}
						if (column > 16383) {
							column = 16383;
						}
						BitWriter2.bvaq(data, pos + 5, column, 0, false, false);
					}
					// Byte pos+6 holds the flag bits and is also the second byte of the two-byte
					// field at pos+5, so the saved bits are ORed back after the column write.
					data[pos + 6] |= flags;
				}
				pos += 7;
				break;
			case 42:
			case 44:
			case 74:
			case 76:
			case 106:
			case 108:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (IsInCopySource(options, data, pos + 1, -1, true)) {
					if (rowOffset != 0) {
						// Area rows test the full flag bytes at pos+10 and pos+12, for the first
						// and last row. The column tests below mask those same bytes to 0xC0.
						flags = data[pos + 10];
						if (RefFlags.bcpu(flags) || forceShift) {
							row = global::System.BitConverter.ToInt32(data, pos + 1);
							row += rowOffset;
							if (row > 1048575) {
								row = 1048575;
							} else if (row < 0) {
								row = 0;
							}
							BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						}
						flags = data[pos + 12];
						if (RefFlags.bcpu(flags) || forceShift) {
							row = global::System.BitConverter.ToInt32(data, pos + 5);
							row += rowOffset;
							if (row > 1048575) {
								row = 1048575;
							} else if (row < 0) {
								row = 0;
							}
							BitWriter2.bvao(data, pos + 5, row, 0, false, false);
						}
					}
					if (columnOffset != 0) {
						flags = (byte)(data[pos + 10] & 0xC0);
						if (RefFlags.bcpv(flags) || forceShift) {
							column = BitWriter2.bvao(data, pos + 9) + columnOffset;
							if (column < 0) {
								column = 0;
							} else if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvaq(data, pos + 9, column, 0, false, false);
						}
						flags = (byte)(data[pos + 12] & 0xC0);
						if (RefFlags.bcpv(flags) || forceShift) {
							column = BitWriter2.bvao(data, pos + 11) + columnOffset;
							if (column < 0) {
								column = 0;
							} else if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvaq(data, pos + 11, column, 0, false, false);
						}
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				// The sheet field is read as a signed 16-bit value, so a stored 0xFFFF arrives as
				// -1, and IsInCopySource then skips its sheet check.
				if (IsInCopySource(options, data, pos + 3, global::System.BitConverter.ToInt16(data, pos + 1), false)) {
					if (rowOffset != 0) {
						flags = (byte)(data[pos + 8] & 0xC0);
						if (RefFlags.bcpu(flags) || forceShift) {
							row = global::System.BitConverter.ToInt32(data, pos + 3);
							row += rowOffset;
							if (row > 1048575) {
								row = 1048575;
							} else if (row < 0) {
								row = 0;
							}
							BitWriter2.bvao(data, pos + 3, row, 0, false, false);
						}
					}
					if (columnOffset != 0) {
						flags = (byte)(data[pos + 8] & 0xC0);
						if (RefFlags.bcpv(flags) || forceShift) {
							column = BitWriter2.bvao(data, pos + 7);
							column += columnOffset;
							if (column > 16383) {
								column = 16383;
							} else if (column < 0) {
								column = 0;
							}
							BitWriter2.bvaq(data, pos + 7, column, 0, false, false);
							// The flag bits share byte pos+8 with the column field at pos+7, so
							// they are restored after the write.
							data[pos + 8] |= flags;
						}
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				// Sheet-qualified areas hold the sheet at pos+1, rows at pos+3 and pos+7, columns
				// at pos+11 and pos+13, and flags at pos+12 and pos+14. Each flag byte overlaps
				// the column field before it, which is why each flag byte is ORed back after its
				// column write.
				if (IsInCopySource(options, data, pos + 3, global::System.BitConverter.ToInt16(data, pos + 1), true)) {
					if (rowOffset != 0) {
						flags = (byte)(data[pos + 12] & 0xC0);
						if (RefFlags.bcpu(flags) || forceShift) {
							row = global::System.BitConverter.ToInt32(data, pos + 3);
							row += rowOffset;
							if (row > 1048575) {
								row = 1048575;
							} else if (row < 0) {
								row = 0;
							}
							BitWriter2.bvao(data, pos + 3, row, 0, false, false);
						}
						flags = (byte)(data[pos + 14] & 0xC0);
						if (RefFlags.bcpu(flags) || forceShift) {
							row = global::System.BitConverter.ToInt32(data, pos + 7);
							row += rowOffset;
							if (row > 1048575) {
								row = 1048575;
							} else if (row < 0) {
								row = 0;
							}
							BitWriter2.bvao(data, pos + 7, row, 0, false, false);
						}
					}
					if (columnOffset != 0) {
						flags = (byte)(data[pos + 12] & 0xC0);
						if (RefFlags.bcpv(flags) || forceShift) {
							column = BitWriter2.bvao(data, pos + 11);
							column += columnOffset;
							if (column > 16383) {
								column = 16383;
							} else if (column < 0) {
								column = 0;
							}
							BitWriter2.bvaq(data, pos + 11, column, 0, false, false);
							data[pos + 12] |= flags;
						}
						flags = (byte)(data[pos + 14] & 0xC0);
						if (RefFlags.bcpv(flags) || forceShift) {
							column = BitWriter2.bvao(data, pos + 13);
							column += columnOffset;
							if (column > 16383) {
								column = 16383;
							} else if (column < 0) {
								column = 0;
							}
							BitWriter2.bvaq(data, pos + 13, column, 0, false, false);
							data[pos + 14] |= flags;
						}
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			// These kinds end the walk, and tokens after them are left unshifted.
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Adjusts row fields in place after rows are inserted or removed. Rows at or beyond startRow
	/// move by rowCount, and references that fall into a removed band get their skip kinds.
	/// Unqualified tokens change only when shiftCells is set. Sheet-qualified tokens change only
	/// when amyl accepts their sheet for this worksheet. Relative kinds 44 and 45 are decoded
	/// against formulaRow and re-encoded against newFormulaRow.
	/// </summary>
	internal static void ShiftRowRefs(Aspose.Cells.Worksheet sheet, bool shiftCells, int startRow, int rowCount, int formulaRow, int newFormulaRow, int start, int end, byte[] data) {
		int pos = start;
		int row;
		int lastRow;
		int sheetIndex;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = pos + global::System.BitConverter.ToInt32(data, 0);
		}
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				// Kinds 1 and 2 move without a removal check, and only the upper bound is clamped.
				if (shiftCells) {
					row = global::System.BitConverter.ToInt32(data, pos + 1);
					if (row >= startRow) {
						row += rowCount;
						if (row > 1048575) {
							row = 1048575;
						}
						BitWriter2.bvao(data, pos + 1, row, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 24:
				if (data[pos + 1] == 25) {
					pos += 14;
				} else if (data[pos + 1] == 29) {
					pos += 6;
				} else {
					pos++;
				}
				break;
			case 25:
				switch (data[pos + 1]) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort skip = (ushort)global::System.BitConverter.ToUInt16(data, pos + 4);
					pos += skip + 4;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					row = global::System.BitConverter.ToInt32(data, pos + 1);
					// TryShiftIndex returns true when the row lands before startRow, meaning it
					// was inside the removed band. Kind 36 then becomes 42, and the stored row is
					// left as it was.
					if (TryShiftIndex(startRow, rowCount, ref row, 1048575)) {
						data[pos] = (byte)(data[pos] + 6);
					} else {
						BitWriter2.bvao(data, pos + 1, row, 0, false, false);
					}
				}
				pos += 7;
				break;
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					// The first and last rows are 4-byte values at pos+1 and pos+5.
					row = global::System.BitConverter.ToInt32(data, pos + 1);
					lastRow = global::System.BitConverter.ToInt32(data, pos + 5);
					// A range from row 0 to 1048575 spans every row and is left as is.
					if (row == 0 && lastRow == 1048575) {
						pos += 13;
						break;
					}
					// With startRow 5 and rowCount -3, rows 5..7 collapse to 5..4, so the range is
					// invalidated. Rows 4..9 become 4..6.
					if (TryShiftSpan(startRow, rowCount, ref row, ref lastRow, 1048575)) {
						data[pos] = (byte)(data[pos] + 6);
					} else {
						BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						BitWriter2.bvao(data, pos + 5, lastRow, 0, false, false);
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				// Sheet-qualified tokens are checked against this worksheet even when shiftCells
				// is false. A token for another sheet is skipped whole.
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				row = global::System.BitConverter.ToInt32(data, pos + 3);
				if (TryShiftIndex(startRow, rowCount, ref row, 1048575)) {
					// Sheet-qualified kinds are invalidated by +2 (58 to 60, 59 to 61), and walks
					// step over the resulting kinds.
					data[pos] = (byte)(data[pos] + 2);
				} else {
					BitWriter2.bvao(data, pos + 3, row, 0, false, false);
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				// Sheet-qualified area rows sit at pos+3 and pos+7, two bytes later than in the
				// unqualified form.
				row = global::System.BitConverter.ToInt32(data, pos + 3);
				lastRow = global::System.BitConverter.ToInt32(data, pos + 7);
				if (row == 0 && lastRow == 1048575) {
					pos += 15;
					break;
				}
				if (TryShiftSpan(startRow, rowCount, ref row, ref lastRow, 1048575)) {
					data[pos] = (byte)(data[pos] + 2);
				} else {
					BitWriter2.bvao(data, pos + 3, row, 0, false, false);
					BitWriter2.bvao(data, pos + 7, lastRow, 0, false, false);
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 44:
			case 76:
			case 108:
				if (shiftCells) {
					bool rowAbsolute = RefFlags.bcpu(data[pos + 6]);
					// The row is decoded from the stored value using formulaRow and the flag byte,
					// so a relative offset becomes an absolute row before shifting.
					row = BitWriter2.bvao(data, pos + 1, formulaRow, data[pos + 6]);
					bool atFormulaRow = row == formulaRow;
					if (TryShiftIndex(startRow, rowCount, ref row, 1048575)) {
						// A relative reference removed by the shift becomes kind 42 (44-2) unless
						// it pointed at formulaRow itself; in that case its bytes stay unchanged.
						if (!atFormulaRow) {
							data[pos] = (byte)(data[pos] - 2);
						}
					} else {
						// Surviving rows are re-encoded against newFormulaRow. The flag argument
						// passed is the inverse of the bcpu test.
						BitWriter2.bvao(data, pos + 1, row, newFormulaRow, !rowAbsolute, true);
					}
				}
				pos += 7;
				break;
			case 45:
			case 77:
			case 109:
				if (shiftCells) {
					bool firstAbsolute = RefFlags.bcpu(data[pos + 10]);
					bool lastAbsolute = RefFlags.bcpu(data[pos + 12]);
					// Each end of a relative area is decoded with its own flag byte: pos+10 for
					// the first row and pos+12 for the last.
					row = BitWriter2.bvao(data, pos + 1, formulaRow, data[pos + 10]);
					lastRow = BitWriter2.bvao(data, pos + 5, formulaRow, data[pos + 12]);
					if (TryShiftSpan(startRow, rowCount, ref row, ref lastRow, 1048575)) {
						// A span collapsed by TryShiftSpan turns kind 45 into 43.
						data[pos] = (byte)(data[pos] - 2);
					} else {
						BitWriter2.bvao(data, pos + 1, row, newFormulaRow, !firstAbsolute, true);
						BitWriter2.bvao(data, pos + 5, lastRow, newFormulaRow, !lastAbsolute, true);
					}
				}
				pos += 13;
				break;
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Shifts rows and columns in one pass, after the manner of ShiftRowRefs. A rowCount or
	/// columnCount of zero turns that axis off. Single-cell tokens move each axis only when its own
	/// test passes (bcpu for rows, bcpv for columns), and areas go through TryShiftSpanByFlags.
	/// Kinds 1 and 2 move with no flag test. Edits are made in the given array.
	/// </summary>
	internal static void ShiftRefsInSheet(Aspose.Cells.Worksheet sheet, bool shiftCells, int startRow, int rowCount, int formulaRow, int formulaColumn, int startColumn, int columnCount, int lastRow, int lastColumn, int start, int end, ref byte[] data) {
		int pos = start;
		int sheetIndex;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = pos + global::System.BitConverter.ToInt32(data, 0);
		}
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				// Kinds 1 and 2 move when at or past the start on that axis, and are capped only
				// at the top bound.
				if (shiftCells) {
					if (rowCount != 0) {
						int row = global::System.BitConverter.ToInt32(data, pos + 1);
						if (row >= startRow) {
							row += rowCount;
							if (row > 1048575) {
								row = 1048575;
							}
							BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						}
					}
					if (columnCount != 0) {
						// The column field is read at pos+5 and capped at 16383.
						int column = BitWriter2.bvao(data, pos + 5);
						if (column >= startColumn) {
							column += columnCount;
							if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvaq(data, pos + 5, column, 0, false, false);
						}
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 24:
				if (data[pos + 1] == 25) {
					pos += 14;
				} else if (data[pos + 1] == 29) {
					pos += 6;
				} else {
					pos++;
				}
				break;
			case 25:
				switch (data[pos + 1]) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					// Row and column are handled separately, and either one can invalidate the
					// token by adding 6 to its kind.
					if (rowCount != 0 && RefFlags.bcpu(data[pos + 6])) {
						int row = global::System.BitConverter.ToInt32(data, pos + 1);
						if (TryShiftIndex(startRow, rowCount, ref row, 1048575)) {
							data[pos] = (byte)(data[pos] + 6);
						} else {
							BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						}
					}
					if (columnCount != 0 && RefFlags.bcpv(data[pos + 6])) {
						int column = BitWriter2.bvao(data, pos + 5);
						if (TryShiftIndex(startColumn, columnCount, ref column, 16383)) {
							data[pos] = (byte)(data[pos] + 6);
						} else {
							BitWriter2.bvaq(data, pos + 5, column, 0, false, false);
						}
					}
				}
				pos += 7;
				break;
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					if (rowCount != 0) {
						int firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
						int secondRow = global::System.BitConverter.ToInt32(data, pos + 5);
						// TryShiftSpanByFlags moves each end only when its own flag byte passes
						// bcpu (pos+10 for the first end, pos+12 for the last) and reports a
						// collapsed span.
						if (TryShiftSpanByFlags(startRow, rowCount, ref firstRow, data[pos + 10], ref secondRow, data[pos + 12], 1048575)) {
							data[pos] = (byte)(data[pos] + 6);
						} else {
							BitWriter2.bvao(data, pos + 1, firstRow, 0, false, false);
							BitWriter2.bvao(data, pos + 5, secondRow, 0, false, false);
						}
					}
					if (columnCount != 0) {
						int firstColumn = BitWriter2.bvao(data, pos + 9);
						int secondColumn = BitWriter2.bvao(data, pos + 11);
						if (TryShiftSpanByFlags(startColumn, columnCount, ref firstColumn, data[pos + 10], ref secondColumn, data[pos + 12], 16383)) {
							data[pos] = (byte)(data[pos] + 6);
						} else {
							BitWriter2.bvaq(data, pos + 9, firstColumn, 0, false, false);
							BitWriter2.bvaq(data, pos + 11, secondColumn, 0, false, false);
						}
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				// A sheet-qualified cell on another sheet is skipped. Its row and column each move
				// only when their own flag is set.
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				if (rowCount != 0 && RefFlags.bcpu(data[pos + 8])) {
					int row = global::System.BitConverter.ToInt32(data, pos + 3);
					if (TryShiftIndex(startRow, rowCount, ref row, 1048575)) {
						data[pos] = (byte)(data[pos] + 2);
					} else {
						BitWriter2.bvao(data, pos + 3, row, 0, false, false);
					}
				}
				if (columnCount != 0 && RefFlags.bcpv(data[pos + 8])) {
					int column = BitWriter2.bvao(data, pos + 7);
					if (TryShiftIndex(startColumn, columnCount, ref column, 16383)) {
						data[pos] = (byte)(data[pos] + 2);
					} else {
						BitWriter2.bvaq(data, pos + 7, column, 0, false, false);
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				if (rowCount != 0) {
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					int secondRow = global::System.BitConverter.ToInt32(data, pos + 7);
					// Sheet-qualified areas take their flags from pos+12 and pos+14, and a
					// collapse adds 2 to the kind.
					if (TryShiftSpanByFlags(startRow, rowCount, ref firstRow, data[pos + 12], ref secondRow, data[pos + 14], 1048575)) {
						data[pos] = (byte)(data[pos] + 2);
					} else {
						BitWriter2.bvao(data, pos + 3, firstRow, 0, false, false);
						BitWriter2.bvao(data, pos + 7, secondRow, 0, false, false);
					}
				}
				if (columnCount != 0) {
					int firstColumn = BitWriter2.bvao(data, pos + 11);
					int secondColumn = BitWriter2.bvao(data, pos + 13);
					if (TryShiftSpanByFlags(startColumn, columnCount, ref firstColumn, data[pos + 12], ref secondColumn, data[pos + 14], 16383)) {
						data[pos] = (byte)(data[pos] + 2);
					} else {
						BitWriter2.bvaq(data, pos + 11, firstColumn, 0, false, false);
						BitWriter2.bvaq(data, pos + 13, secondColumn, 0, false, false);
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 44:
			case 76:
			case 108:
				if (shiftCells) {
					if (rowCount != 0) {
						bool rowAbsolute = RefFlags.bcpu(data[pos + 6]);
						// Relative single cells here are decoded and re-encoded against startRow
						// and startColumn, not against formulaRow or formulaColumn.
						int row = BitWriter2.bvao(data, pos + 1, startRow, data[pos + 6]);
						if (TryShiftIndex(startRow, rowCount, ref row, 1048575)) {
							data[pos] = (byte)(data[pos] - 2);
						} else {
							BitWriter2.bvao(data, pos + 1, row, startRow, !rowAbsolute, true);
						}
					}
					if (columnCount != 0) {
						bool columnAbsolute = RefFlags.bcpv(data[pos + 6]);
						int column = BitWriter2.bvap(data, pos + 5, startColumn, data[pos + 6]);
						if (TryShiftIndex(startColumn, columnCount, ref column, 16383)) {
							data[pos] = (byte)(data[pos] - 2);
						} else {
							BitWriter2.bvaq(data, pos + 5, column, startColumn, !columnAbsolute, true);
						}
					}
				}
				pos += 7;
				break;
			case 45:
			case 77:
			case 109:
				if (shiftCells) {
					if (rowCount != 0) {
						bool firstRowAbsolute = RefFlags.bcpu(data[pos + 10]);
						bool secondRowAbsolute = RefFlags.bcpu(data[pos + 12]);
						int firstRow = BitWriter2.bvao(data, pos + 1, startRow, data[pos + 10]);
						int secondRow = BitWriter2.bvao(data, pos + 5, startRow, data[pos + 12]);
						// Relative areas use plain TryShiftSpan, so both ends move regardless of
						// flags. A collapse turns kind 45 into 43.
						if (TryShiftSpan(startRow, rowCount, ref firstRow, ref secondRow, 1048575)) {
							data[pos] = (byte)(data[pos] - 2);
						} else {
							BitWriter2.bvao(data, pos + 1, firstRow, startRow, !firstRowAbsolute, true);
							BitWriter2.bvao(data, pos + 5, secondRow, startRow, !secondRowAbsolute, true);
						}
					}
					if (columnCount != 0) {
						bool firstColumnAbsolute = RefFlags.bcpv(data[pos + 10]);
						bool secondColumnAbsolute = RefFlags.bcpv(data[pos + 12]);
						int firstColumn = BitWriter2.bvap(data, pos + 9, startColumn, data[pos + 10]);
						int secondColumn = BitWriter2.bvap(data, pos + 11, startColumn, data[pos + 12]);
						if (TryShiftSpan(startColumn, columnCount, ref firstColumn, ref secondColumn, 16383)) {
							data[pos] = (byte)(data[pos] - 2);
						} else {
							BitWriter2.bvaq(data, pos + 9, firstColumn, startColumn, !firstColumnAbsolute, true);
							BitWriter2.bvaq(data, pos + 11, secondColumn, startColumn, !secondColumnAbsolute, true);
						}
					}
				}
				pos += 13;
				break;
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Works on columns the way ShiftRowRefs works on rows. Columns at or beyond startColumn move
	/// by columnCount, capped at 16383, and references caught in a removed band get their skip
	/// kinds. It also updates kind 24/25 structured references to tables on this worksheet,
	/// restoring their stored column positions relative to the shifted table. Relative kinds 44 and
	/// 45 are decoded against formulaColumn and re-encoded against newFormulaColumn.
	/// </summary>
	internal static void ShiftColumnRefs(Aspose.Cells.Worksheet sheet, bool shiftCells, int startColumn, int columnCount, int formulaColumn, int newFormulaColumn, int start, int end, byte[] data) {
		int pos = start;
		int column;
		int lastColumn;
		int sheetIndex;
		int firstIndex;
		Aspose.Cells.Tables.ListObject table;
		int tableStart;
		int tableEnd;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = pos + global::System.BitConverter.ToInt32(data, 0);
		}
		lastColumn = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				if (shiftCells) {
					column = BitWriter2.bvao(data, pos + 5);
					if (column >= startColumn) {
						column += columnCount;
						// Columns of kinds 1 and 2 are bounded by the column limit 16383.
						if (column > 16383) {
							column = 16383;
						}
						BitWriter2.bvap(data, pos + 5, column, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 24:
				switch (data[pos + 1]) {
				case 25: {
					int sheetRef = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					int tableId = global::System.BitConverter.ToInt32(data, pos + 6);
					// The sheet reference at pos+2 is mapped to a worksheet index. A negative
					// index, one above the collection count, or one naming another worksheet skips
					// the token.
					sheetIndex = sheet.cixw.cjev().amym(sheetRef, sheet.cixw.cjey());
					if (sheetIndex < 0 || sheetIndex > sheet.cixw.Count || sheet.Index != sheetIndex) {
						pos += 14;
						break;
					}
					table = sheet.cixw[sheetIndex].ListObjects.ciga(tableId);
					// Bits 0x30 at pos+5 are the mark set below when a reference is invalidated,
					// so a marked token is not processed again.
					if (table == null || (data[pos + 5] & 0x30u) != 0) {
						pos += 14;
						break;
					}
					// The low two bits at pos+4 select the column form. A value of 0 skips the
					// token, 2 means a first and a last position, and any other value means a
					// single position.
					int lastIndex = data[pos + 4] & 3;
					if (lastIndex == 0) {
						pos += 14;
						break;
					}
					// The first position is a ushort at pos+10. A position not below the table's
					// column count leaves the token unchanged.
					firstIndex = (ushort)global::System.BitConverter.ToUInt16(data, pos + 10);
					if (firstIndex >= table.ListColumns.Count) {
						pos += 14;
						break;
					}
					// Positions become absolute columns by adding the table's start column before
					// the shift.
					firstIndex += table.StartColumn;
					if (lastIndex == 2) {
						// A last position past the table's columns falls back to the first column.
						lastIndex = (ushort)global::System.BitConverter.ToUInt16(data, pos + 12);
						if (lastIndex >= table.ListColumns.Count) {
							lastIndex = firstIndex;
						} else {
							lastIndex += table.StartColumn;
						}
					} else {
						lastIndex = firstIndex;
					}
					// If every referenced column is removed, the token gets the 0x30 mark and its
					// four table id bytes are overwritten with 0xFF.
					if (TryShiftSpan(startColumn, columnCount, ref firstIndex, ref lastIndex, 16383)) {
						data[pos + 5] |= 48;
						data[pos + 6] = byte.MaxValue;
						data[pos + 7] = byte.MaxValue;
						data[pos + 8] = byte.MaxValue;
						data[pos + 9] = byte.MaxValue;
						pos += 14;
						break;
					}
					tableStart = table.StartColumn;
					tableEnd = table.EndColumn;
					// The table's own column span is shifted the same way, so the positions can be
					// stored relative to its new start. Example: a table on columns 2..6 with
					// stored position 3 (column 5), and 2 columns inserted at column 4: column 5
					// moves to 7, the table to 2..8, and 7-2 = 5 is stored.
					TryShiftSpan(startColumn, columnCount, ref tableStart, ref tableEnd, 16383);
					firstIndex -= tableStart;
					lastIndex -= tableStart;
					// Only the first two bytes of BitConverter.GetBytes are stored, which on
					// little-endian platforms are the low 16 bits of the position.
					global::System.Array.Copy(global::System.BitConverter.GetBytes(firstIndex), 0, data, pos + 10, 2);
					global::System.Array.Copy(global::System.BitConverter.GetBytes(lastIndex), 0, data, pos + 12, 2);
					pos += 14;
					break;
				}
				case 29:
					pos += 6;
					break;
				default:
					pos++;
					break;
				}
				break;
			case 25:
				switch (data[pos + 1]) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort skip = (ushort)global::System.BitConverter.ToUInt16(data, pos + 4);
					pos += skip + 4;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					// Single cells read the column at pos+5, and a removed one becomes kind 42, 74
					// or 106.
					column = BitWriter2.bvao(data, pos + 5);
					if (TryShiftIndex(startColumn, columnCount, ref column, 16383)) {
						data[pos] = (byte)(data[pos] + 6);
					} else {
						BitWriter2.bvap(data, pos + 5, column, 0, false, false);
					}
				}
				pos += 7;
				break;
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 44:
			case 76:
			case 108:
				if (shiftCells) {
					bool columnAbsolute = RefFlags.bcpv(data[pos + 6]);
					// The column is decoded against formulaColumn with the flag byte at pos+6, and
					// a removed relative reference becomes kind 42 (44-2).
					column = BitWriter2.bvap(data, pos + 5, formulaColumn, data[pos + 6]);
					if (TryShiftIndex(startColumn, columnCount, ref column, 16383)) {
						data[pos] = (byte)(data[pos] - 2);
					} else {
						BitWriter2.bvap(data, pos + 5, column, newFormulaColumn, !columnAbsolute, true);
					}
				}
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					// Area columns are the two fields at pos+9 and pos+11.
					column = BitWriter2.bvao(data, pos + 9);
					lastColumn = BitWriter2.bvao(data, pos + 11);
					// A range spanning columns 0..16383 covers every column and is left untouched.
					if (column == 0 && lastColumn == 16383) {
						pos += 13;
						break;
					}
					if (TryShiftSpan(startColumn, columnCount, ref column, ref lastColumn, 16383)) {
						data[pos] = (byte)(data[pos] + 6);
					} else {
						BitWriter2.bvap(data, pos + 9, column, startColumn, false, false);
						BitWriter2.bvap(data, pos + 11, lastColumn, startColumn, false, false);
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				column = BitWriter2.bvao(data, pos + 7);
				if (TryShiftIndex(startColumn, columnCount, ref column, 16383)) {
					data[pos] = (byte)(data[pos] + 2);
				} else {
					BitWriter2.bvap(data, pos + 7, column, 0, false, false);
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				column = BitWriter2.bvao(data, pos + 11);
				lastColumn = BitWriter2.bvao(data, pos + 13);
				if (column == 0 && lastColumn == 16383) {
					pos += 15;
					break;
				}
				if (TryShiftSpan(startColumn, columnCount, ref column, ref lastColumn, 16383)) {
					data[pos] = (byte)(data[pos] + 2);
				} else {
					BitWriter2.bvap(data, pos + 11, column, 0, false, false);
					BitWriter2.bvap(data, pos + 13, lastColumn, 0, false, false);
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				if (shiftCells) {
					bool firstAbsolute = RefFlags.bcpv(data[pos + 10]);
					bool lastAbsolute = RefFlags.bcpv(data[pos + 12]);
					// Each end of a relative area is decoded with its own flag byte before
					// TryShiftSpan, and a collapse turns kind 45 into 43.
					column = BitWriter2.bvap(data, pos + 9, formulaColumn, data[pos + 10]);
					lastColumn = BitWriter2.bvap(data, pos + 11, formulaColumn, data[pos + 12]);
					if (TryShiftSpan(startColumn, columnCount, ref column, ref lastColumn, 16383)) {
						data[pos] = (byte)(data[pos] - 2);
					} else {
						BitWriter2.bvap(data, pos + 9, column, newFormulaColumn, !firstAbsolute, true);
						BitWriter2.bvap(data, pos + 11, lastColumn, newFormulaColumn, !lastAbsolute, true);
					}
				}
				pos += 13;
				break;
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Reports whether the token stream refers to cell (row, column), to a name with an entry in
	/// names, or to that cell on sheetIndex through a sheet-qualified token. checkRefs gates only
	/// the unqualified cell and area checks; the name and sheet-qualified checks always run.
	/// Relative kinds are decoded against formulaRow and formulaColumn before comparing.
	/// cells.cbnq() is called first on every entry, including recursive ones.
	/// </summary>
	internal static bool ReferencesCell(int formulaRow, int formulaColumn, byte[] data, int start, int end, int row, int column, int sheetIndex, Aspose.Cells.Cells cells, bool checkRefs, global::System.Collections.Hashtable names) {
		cells.cbnq();
		int pos = start;
		int firstRow = 0;
		int firstColumn = 0;
		int lastRow = 0;
		int lastColumn = 0;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
				firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
				firstColumn = BitWriter2.bvao(data, pos + 5);
				{
					// When a cell exists at the kind 1 position, its ArrayFormula data replaces
					// the stream, and the search restarts on that data with the same start and the
					// current limit. The answer then comes from that formula alone.
					Aspose.Cells.Cell cell = cells.CheckCell(firstRow, firstColumn);
					if (cell != null) {
						data = ((ArrayFormula)cell.cbkd()).GetData();
						return ReferencesCell(formulaRow, formulaColumn, data, start, limit, row, column, sheetIndex, cells, checkRefs, names);
					}
				}
				pos += 7;
				break;
			case 2:
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 24:
				if (data[pos + 1] == 25) {
					pos += 14;
				} else if (data[pos + 1] == 29) {
					pos += 6;
				} else {
					pos++;
				}
				break;
			case 25:
				switch (data[pos + 1]) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99: {
				// Name tokens store a 1-based ushort index. The Hashtable is probed with the
				// 0-based int, so its keys must be boxed Int32 values for a lookup to match.
				int nameIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1) - 1;
				if (names[nameIndex] != null) {
					return true;
				}
				pos += 5;
				break;
			}
			case 36:
			case 68:
			case 100:
				// With checkRefs off, unqualified cells and areas are stepped over without
				// comparison.
				if (checkRefs) {
					firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
					firstColumn = BitWriter2.bvao(data, pos + 5);
					if (firstRow == row && firstColumn == column) {
						return true;
					}
				}
				pos += 7;
				break;
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (checkRefs) {
					firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
					lastRow = global::System.BitConverter.ToInt32(data, pos + 5);
					firstColumn = BitWriter2.bvao(data, pos + 9);
					lastColumn = BitWriter2.bvao(data, pos + 11);
					// Area matches include all four edges: rows 2..4, columns 1..3 contain (4, 3).
					if (row >= firstRow && row <= lastRow && column >= firstColumn && column <= lastColumn) {
						return true;
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				// Sheet-qualified tokens compare their ushort sheet field with sheetIndex
				// directly, without mapping it.
				if (global::System.BitConverter.ToUInt16(data, pos + 1) == sheetIndex) {
					firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					firstColumn = BitWriter2.bvao(data, pos + 7);
					if (firstRow == row && firstColumn == column) {
						return true;
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				if (global::System.BitConverter.ToUInt16(data, pos + 1) == sheetIndex) {
					firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					lastRow = global::System.BitConverter.ToInt32(data, pos + 7);
					firstColumn = BitWriter2.bvao(data, pos + 11);
					lastColumn = BitWriter2.bvao(data, pos + 13);
					if (row >= firstRow && row <= lastRow && column >= firstColumn && column <= lastColumn) {
						return true;
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 44:
			case 76:
			case 108:
				if (checkRefs) {
					// Relative single cells are decoded with the shared flag byte at pos+6.
					// Relative areas use pos+10 for the first end and pos+12 for the last.
					firstRow = BitWriter2.bvao(data, pos + 1, formulaRow, data[pos + 6]);
					firstColumn = BitWriter2.bvap(data, pos + 5, formulaColumn, data[pos + 6]);
					if (firstRow == row && firstColumn == column) {
						return true;
					}
				}
				pos += 7;
				break;
			case 45:
			case 77:
			case 109:
				if (checkRefs) {
					firstRow = BitWriter2.bvao(data, pos + 1, formulaRow, data[pos + 10]);
					lastRow = BitWriter2.bvao(data, pos + 5, formulaRow, data[pos + 12]);
					firstColumn = BitWriter2.bvap(data, pos + 9, formulaColumn, data[pos + 10]);
					lastColumn = BitWriter2.bvap(data, pos + 11, formulaColumn, data[pos + 12]);
					if (row >= firstRow && row <= lastRow && column >= firstColumn && column <= lastColumn) {
						return true;
					}
				}
				pos += 13;
				break;
			// An unknown kind ends the search with false.
			default:
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns true as soon as any token names a sheet or a name marked in the two tables.
	/// excludedSheets is keyed by the stored ushort sheet reference. An entry counts unless it is
	/// null or the very object WorkbookConstants.BoxedMinusOne, because != between objects compares
	/// references. excludedNames is keyed by the 0-based name index, and its values are cast to
	/// bool, so a value of any other type throws.
	/// </summary>
	internal static bool ReferencesExcludedSheet(byte[] data, int start, int end, Aspose.Cells.WorksheetCollection sheets, global::System.Collections.Hashtable excludedSheets, global::System.Collections.Hashtable excludedNames) {
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		int sheetRef = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 24:
				if (data[pos + 1] == 25) {
					// Structured references are checked by the sheet reference at pos+2.
					int tableSheet = (int)global::System.BitConverter.ToUInt16(data, pos + 2);
					if (excludedSheets[tableSheet] != null && excludedSheets[tableSheet] != WorkbookConstants.BoxedMinusOne) {
						return true;
					}
					pos += 14;
				} else if (data[pos + 1] == 29) {
					pos += 6;
				} else {
					pos++;
				}
				break;
			case 25:
				switch (data[pos + 1]) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				{
					int nameIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1) - 1;
					// A name counts only when its entry is the boolean true, not merely present.
					object excluded = excludedNames[nameIndex];
					if (excluded != null && (bool)excluded) {
						return true;
					}
					pos += 5;
					break;
				}
			case 36:
			case 68:
			case 100:
				pos += 7;
				break;
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				// Kind 57 tokens carry a sheet reference at pos+1 and a 1-based name index at
				// pos+3.
				sheetRef = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (excludedSheets[sheetRef] != null && excludedSheets[sheetRef] != WorkbookConstants.BoxedMinusOne) {
					return true;
				}
				// The name itself is checked only when amyn maps the sheet reference to the same
				// value as sheets.cjey().
				if (sheets.cjev().amyn(sheetRef) == sheets.cjey()) {
					int nameIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 3) - 1;
					object excludedName = excludedNames[nameIndex];
					if (excludedName != null && (bool)excludedName) {
						return true;
					}
				}
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetRef = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (excludedSheets[sheetRef] != null && excludedSheets[sheetRef] != WorkbookConstants.BoxedMinusOne) {
					return true;
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				sheetRef = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (excludedSheets[sheetRef] != null && excludedSheets[sheetRef] != WorkbookConstants.BoxedMinusOne) {
					return true;
				}
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetRef = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (excludedSheets[sheetRef] != null && excludedSheets[sheetRef] != WorkbookConstants.BoxedMinusOne) {
					return true;
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				sheetRef = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (excludedSheets[sheetRef] != null && excludedSheets[sheetRef] != WorkbookConstants.BoxedMinusOne) {
					return true;
				}
				pos += 15;
				break;
			case 44:
			case 76:
			case 108:
				pos += 7;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			// An unknown kind ends the check with false.
			default:
				return false;
			}
		}
		return false;
	}
	/// <summary>
	/// Turns relative kinds 44/76/108 and 45/77/109 into their absolute counterparts, then rewrites
	/// each flagged row or column as an absolute value against baseRow and baseColumn. All other
	/// tokens are stepped over, and kind 24 ends the walk.
	/// </summary>
	internal static void ClearRefFlags(byte[] data, int start, int end, int baseRow, int baseColumn) {
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = (ushort)global::System.BitConverter.ToUInt16(data, 0) + pos;
		}
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				pos += 7;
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
				pos++;
				break;
			case 23: {
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				pos += 7;
				break;
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 44:
			case 76:
			case 108:
			{
				// Clearing bit 0x08 maps 44 to 36, 76 to 68 and 108 to 100.
				data[pos] = (byte)(data[pos] & 0xF7u);
				byte flags = data[pos + 6];
				// Only fields whose flag test passes are decoded against the base and rewritten
				// with false flags. Fields whose test fails keep their stored bytes.
				if (RefFlags.bcpu(flags)) {
					int row = BitWriter2.bvao(data, pos + 1, baseRow, flags);
					BitWriter2.bvao(data, pos + 1, row, baseRow, false, false);
				}
				if (RefFlags.bcpv(flags)) {
					int column = BitWriter2.bvap(data, pos + 5, baseColumn, flags);
					BitWriter2.bvap(data, pos + 5, column, baseColumn, false, false);
				}
				pos += 7;
				break;
			}
			case 45:
			case 77:
			case 109:
			{
				// Clearing bit 0x08 maps 45 to 37, 77 to 69 and 109 to 101.
				data[pos] = (byte)(data[pos] & 0xF7u);
				byte flags = data[pos + 10];
				if (RefFlags.bcpu(flags)) {
					int row = BitWriter2.bvao(data, pos + 1, baseRow, flags);
					BitWriter2.bvao(data, pos + 1, row, baseRow, false, false);
				}
				if (RefFlags.bcpv(flags)) {
					int column = BitWriter2.bvap(data, pos + 9, baseColumn, flags);
					BitWriter2.bvap(data, pos + 9, column, baseColumn, false, false);
				}
				// The last row and column of an area take their flags from pos+12, and the first
				// ones from pos+10.
				flags = data[pos + 12];
				if (RefFlags.bcpu(flags)) {
					int row = BitWriter2.bvao(data, pos + 5, baseRow, flags);
					BitWriter2.bvao(data, pos + 5, row, baseRow, false, false);
				}
				if (RefFlags.bcpv(flags)) {
					int column = BitWriter2.bvap(data, pos + 11, baseColumn, flags);
					BitWriter2.bvap(data, pos + 11, column, baseColumn, false, false);
				}
				pos += 13;
				break;
			}
			case 37:
			case 43:
			case 69:
			case 75:
			case 101:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 60:
			case 90:
			case 92:
			case 122:
			case 124:
				pos += 9;
				break;
			case 59:
			case 61:
			case 91:
			case 93:
			case 123:
			case 125:
				pos += 15;
				break;
			case 24:
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Pushes references down by count when cells in area shift down, writing in place. A single
	/// cell moves when its row is at or below area.StartRow and its column lies within the area's
	/// columns. An area moves only when its columns lie wholly within the area's columns, and each
	/// end row is then tested separately. A count of zero returns at once, and kind 24 ends the
	/// walk.
	/// </summary>
	internal static void ShiftRowsDown(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool shiftCells, byte[] data, int start, int end) {
		if (count == 0) {
			return;
		}
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		int sheetIndex = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					// Example: with area starting at row 3, columns 2..5, and count 2, a reference
					// at (4, 3) becomes (6, 3) while (4, 6) stays put.
					if (row >= area.StartRow && column >= area.StartColumn && column <= area.EndColumn) {
						row += count;
						BitWriter2.bvao(data, pos + 1, row, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23:
			{
				int charCount = global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 42:
			case 44:
			case 74:
			case 76:
			case 106:
			case 108:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					int firstColumn = BitWriter2.bvao(data, pos + 9);
					int lastColumn = BitWriter2.bvao(data, pos + 11);
					// An area on columns 2..4 inside an area spanning columns 1..5 moves, while
					// one on columns 0..4 does not.
					if (area.StartColumn <= firstColumn && area.EndColumn >= lastColumn) {
						int row = global::System.BitConverter.ToInt32(data, pos + 1);
						if (row >= area.StartRow) {
							row += count;
							BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						}
						row = global::System.BitConverter.ToInt32(data, pos + 5);
						if (row >= area.StartRow) {
							row += count;
							// Only the last row is capped at 1048575.
							if (row > 1048575) {
								row = 1048575;
							}
							BitWriter2.bvao(data, pos + 5, row, 0, false, false);
						}
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				// Sheet-qualified tokens for other sheets are skipped before any row is read.
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				{
					int row = global::System.BitConverter.ToInt32(data, pos + 3);
					int column = BitWriter2.bvao(data, pos + 7);
					if (row >= area.StartRow && column >= area.StartColumn && column <= area.EndColumn) {
						row += count;
						BitWriter2.bvao(data, pos + 3, row, 0, false, false);
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				{
					int firstColumn = BitWriter2.bvao(data, pos + 11);
					int lastColumn = BitWriter2.bvao(data, pos + 13);
					if (area.StartColumn <= firstColumn && area.EndColumn >= lastColumn) {
						int row = global::System.BitConverter.ToInt32(data, pos + 3);
						if (row >= area.StartRow) {
							row += count;
							BitWriter2.bvao(data, pos + 3, row, 0, false, false);
						}
						row = global::System.BitConverter.ToInt32(data, pos + 7);
						if (row >= area.StartRow) {
							row += count;
							if (row > 1048575) {
								row = 1048575;
							}
							BitWriter2.bvao(data, pos + 7, row, 0, false, false);
						}
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			case 24:
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Handles removal of the cells in area, with the cells below them shifting up by count. Kinds
	/// 1 and 2 move up when at or below area.StartRow within the area's columns. Single cells below
	/// the area move up, and those inside it are invalidated (kind +6, or +2 when sheet-qualified).
	/// Areas are trimmed, moved or invalidated through ExcludeColumns. A count of zero returns at
	/// once.
	/// </summary>
	internal static void ShiftRowsUp(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool shiftCells, byte[] data, int start, int end) {
		if (count == 0) {
			return;
		}
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		int sheetIndex = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					if (row >= area.StartRow && column >= area.StartColumn && column <= area.EndColumn) {
						row -= count;
						BitWriter2.bvao(data, pos + 1, row, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23:
			{
				int charCount = global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					if (column >= area.StartColumn && column <= area.EndColumn) {
						// Example: with area rows 5..7 and count 3, row 9 becomes 6, row 6 is
						// invalidated, and row 4 stays. All three assume the column lies in the
						// area's columns.
						if (row > area.EndRow) {
							row -= count;
							BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						} else if (row >= area.StartRow) {
							data[pos] = (byte)(data[pos] + 6);
						}
					}
				}
				pos += 7;
				break;
			case 42:
			case 44:
			case 74:
			case 76:
			case 106:
			case 108:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
					int firstColumn = BitWriter2.bvao(data, pos + 9);
					int lastRow = global::System.BitConverter.ToInt32(data, pos + 5);
					int lastColumn = BitWriter2.bvao(data, pos + 11);
					bool changed;
					bool removed;
					// ExcludeColumns returns new bounds with changed set, or sets removed when the
					// range lies wholly in the removed block. With neither set, the token stays as
					// it is.
					Aspose.Cells.CellArea newArea = ExcludeColumns(area, count, firstRow, firstColumn, lastRow, lastColumn, out changed, out removed);
					if (removed) {
						data[pos] = (byte)(data[pos] + 6);
					} else if (changed) {
						if (newArea.StartRow != firstRow) {
							BitWriter2.bvao(data, pos + 1, newArea.StartRow, 0, false, false);
						}
						if (newArea.EndRow != lastRow) {
							BitWriter2.bvao(data, pos + 5, newArea.EndRow, 0, false, false);
						}
						// Columns are written whenever changed is set, while rows are written only
						// when they differ from the old values.
						BitWriter2.bvap(data, pos + 9, newArea.StartColumn, 0, false, false);
						BitWriter2.bvap(data, pos + 11, newArea.EndColumn, 0, false, false);
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				{
					int row = global::System.BitConverter.ToInt32(data, pos + 3);
					int column = BitWriter2.bvao(data, pos + 7);
					if (column >= area.StartColumn && column <= area.EndColumn) {
						if (row > area.EndRow) {
							row -= count;
							BitWriter2.bvao(data, pos + 3, row, 0, false, false);
						} else if (row >= area.StartRow) {
							data[pos] = (byte)(data[pos] + 2);
						}
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				{
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					int firstColumn = BitWriter2.bvao(data, pos + 11);
					int lastRow = global::System.BitConverter.ToInt32(data, pos + 7);
					int lastColumn = BitWriter2.bvao(data, pos + 13);
					bool changed;
					bool removed;
					// Sheet-qualified areas take the same path, reading rows at pos+3/pos+7 and
					// columns at pos+11/pos+13.
					Aspose.Cells.CellArea newArea = ExcludeColumns(area, count, firstRow, firstColumn, lastRow, lastColumn, out changed, out removed);
					if (removed) {
						data[pos] = (byte)(data[pos] + 2);
					} else if (changed) {
						if (newArea.StartRow != firstRow) {
							BitWriter2.bvao(data, pos + 3, newArea.StartRow, 0, false, false);
						}
						if (newArea.EndRow != lastRow) {
							BitWriter2.bvao(data, pos + 7, newArea.EndRow, 0, false, false);
						}
						BitWriter2.bvap(data, pos + 11, newArea.StartColumn, 0, false, false);
						BitWriter2.bvap(data, pos + 13, newArea.EndColumn, 0, false, false);
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			case 24:
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Shifts columns right by count for references in area's rows whose column is at or beyond
	/// area.StartColumn, as when cells are inserted and shifted right. Single cells are not capped,
	/// while area columns are capped at 16383. Sheet-qualified tokens are considered only for this
	/// worksheet.
	/// </summary>
	internal static void ShiftRefsInRectangle(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool shiftCells, byte[] data, int start, int end, int reserved1, int reserved2, int reserved3, int reserved4) {
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		int sheetIndex = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					if (row >= area.StartRow && row <= area.EndRow && column >= area.StartColumn) {
						column += count;
						BitWriter2.bvap(data, pos + 5, column, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23:
			{
				int charCount = global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 42:
			case 44:
			case 74:
			case 76:
			case 106:
			case 108:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					// An unqualified area qualifies when its first row lies within the rectangle's
					// rows. Each column end then moves on its own when at or past
					// area.StartColumn.
					if (area.StartRow <= row && area.EndRow >= row) {
						int column;
						if ((column = BitWriter2.bvao(data, pos + 9)) >= area.StartColumn) {
							column += count;
							if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvap(data, pos + 9, column, 0, false, false);
						}
						if ((column = BitWriter2.bvao(data, pos + 11)) >= area.StartColumn) {
							column += count;
							if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvap(data, pos + 11, column, 0, false, false);
						}
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				{
					int row = global::System.BitConverter.ToInt32(data, pos + 3);
					int column = BitWriter2.bvao(data, pos + 7);
					if (row >= area.StartRow && row <= area.EndRow && column >= area.StartColumn) {
						column += count;
						BitWriter2.bvap(data, pos + 7, column, 0, false, false);
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				{
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					int lastRow = global::System.BitConverter.ToUInt16(data, pos + 7);
					// A sheet-qualified area qualifies only when its first and last rows both lie
					// within the rectangle's rows.
					if (area.StartRow <= firstRow && area.EndRow >= lastRow) {
						int column;
						if ((column = BitWriter2.bvao(data, pos + 11)) >= area.StartColumn) {
							column += count;
							if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvap(data, pos + 11, column, 0, false, false);
						}
						if ((column = BitWriter2.bvao(data, pos + 13)) >= area.StartColumn) {
							column += count;
							if (column > 16383) {
								column = 16383;
							}
							BitWriter2.bvap(data, pos + 13, column, 0, false, false);
						}
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			case 24:
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Computes a range's new bounds when the rows of area are removed and the cells below shift up
	/// by count. The range is given by firstRow..lastRow and firstColumn..lastColumn. An area that
	/// covers only part of the range's columns trims those columns away, but only if it also covers
	/// all the range's rows. An area spanning all the range's columns moves, cuts or removes the
	/// range's rows.
	/// </summary>
	internal static Aspose.Cells.CellArea ExcludeColumns(Aspose.Cells.CellArea area, int count, int firstRow, int firstColumn, int lastRow, int lastColumn, out bool changed, out bool removed) {
		// The default result is all zeros. Callers read it only when changed is true.
		Aspose.Cells.CellArea result = default(Aspose.Cells.CellArea);
		changed = false;
		removed = false;
		// An area starting to the right of the range's last column leaves the range untouched,
		// with both flags false.
		if (area.StartColumn > lastColumn) {
			return result;
		}
		// When the area starts inside the range's columns and covers all its rows, the range keeps
		// only the columns left of the area.
		if (area.StartColumn > firstColumn) {
			if (area.StartRow <= firstRow && area.EndRow >= lastRow) {
				changed = true;
				result.StartRow = firstRow;
				result.EndRow = lastRow;
				result.StartColumn = firstColumn;
				result.EndColumn = area.StartColumn - 1;
				return result;
			}
		} else {
			if (area.EndColumn < firstColumn) {
				return result;
			}
			// When the area ends inside the range's columns and covers all its rows, the range
			// keeps only the columns right of the area.
			if (area.EndColumn < lastColumn) {
				if (area.StartRow <= firstRow && area.EndRow >= lastRow) {
					changed = true;
					result.StartRow = firstRow;
					result.EndRow = lastRow;
					result.StartColumn = area.EndColumn + 1;
					result.EndColumn = lastColumn;
					return result;
				}
			} else {
				// From here on, the area spans all the range's columns. A band wholly above the
				// range shifts both rows up by count: rows 10..20 with count 3 become 7..17.
				if (area.EndRow < firstRow) {
					changed = true;
					result.StartRow = firstRow - count;
					result.EndRow = lastRow - count;
					result.StartColumn = firstColumn;
					result.EndColumn = lastColumn;
					return result;
				}
				// A band ending inside the range shortens it. With rows 10..20, band 5..12 and
				// count 8, the result is 5..12, since the start becomes 12+1-8 = 5. With band
				// 12..15 and count 4, the result is 10..16.
				if (area.EndRow < lastRow) {
					changed = true;
					if (area.StartRow <= firstRow) {
						result.StartRow = area.EndRow + 1 - count;
					} else {
						result.StartRow = firstRow;
					}
					result.EndRow = lastRow - count;
					result.StartColumn = firstColumn;
					result.EndColumn = lastColumn;
					return result;
				}
				// A band covering the range's rows from first to last removes the range.
				if (area.StartRow <= firstRow) {
					removed = true;
					return result;
				}
				// A band starting inside the range and running past its end cuts the range to the
				// rows above the band.
				if (area.StartRow <= lastRow) {
					changed = true;
					result.StartRow = firstRow;
					result.EndRow = area.StartRow - 1;
					result.StartColumn = firstColumn;
					result.EndColumn = lastColumn;
					return result;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Does for columns what ExcludeColumns does for rows, with the roles of rows and columns
	/// swapped. It is used when the cells in area are removed and the cells to the right shift
	/// left. It trims the range to the part outside the area's rows, shifts its columns by count,
	/// or reports it removed. The result is meaningful only when changed is true.
	/// </summary>
	internal static Aspose.Cells.CellArea ExcludeRows(Aspose.Cells.CellArea area, int count, int firstRow, int firstColumn, int lastRow, int lastColumn, out bool changed, out bool removed) {
		Aspose.Cells.CellArea result = default(Aspose.Cells.CellArea);
		changed = false;
		removed = false;
		if (area.StartRow > lastRow) {
			return result;
		}
		// A band starting inside the range's rows, and covering its columns and its remaining
		// rows, leaves the rows above the band.
		if (area.StartRow > firstRow) {
			if (area.EndRow >= lastRow && area.StartColumn <= firstColumn && area.EndColumn >= lastColumn) {
				changed = true;
				result.StartRow = firstRow;
				result.EndRow = area.StartRow - 1;
				result.StartColumn = firstColumn;
				result.EndColumn = lastColumn;
				return result;
			}
		} else {
			if (area.EndRow < firstRow) {
				return result;
			}
			// A band ending inside the range's rows and covering its columns leaves the rows below
			// the band.
			if (area.EndRow < lastRow) {
				if (area.StartColumn <= firstColumn && area.EndColumn >= lastColumn) {
					changed = true;
					result.StartRow = area.EndRow + 1;
					result.EndRow = lastRow;
					result.StartColumn = firstColumn;
					result.EndColumn = lastColumn;
					return result;
				}
			} else {
				if (area.EndColumn < firstColumn) {
					changed = true;
					result.StartRow = firstRow;
					result.EndRow = lastRow;
					// Example: columns 8..12, lying right of an area that ends at column 5, with
					// count 4 become 4..8.
					result.StartColumn = firstColumn - count;
					result.EndColumn = lastColumn - count;
					return result;
				}
				if (area.EndColumn < lastColumn) {
					changed = true;
					result.StartRow = firstRow;
					result.EndRow = lastRow;
					if (area.StartColumn <= firstColumn) {
						// Example: columns 3..9 with area columns 2..5 and count 4 give start
						// 5+1-4 = 2 and end 9-4 = 5.
						result.StartColumn = area.EndColumn + 1 - count;
					} else {
						result.StartColumn = firstColumn;
					}
					result.EndColumn = lastColumn - count;
					return result;
				}
				// An area covering all the range's columns and rows removes it.
				if (area.StartColumn <= firstColumn) {
					removed = true;
					return result;
				}
				// An area starting inside the range's columns and reaching past them trims the
				// range to the columns left of it.
				if (area.StartColumn <= lastColumn) {
					changed = true;
					result.StartRow = firstRow;
					result.EndRow = lastRow;
					result.StartColumn = firstColumn;
					result.EndColumn = area.StartColumn - 1;
					return result;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Handles removal of the cells in area, with the cells to the right shifting left by count; it
	/// works on columns as ShiftRowsUp works on rows. Single cells right of the area, within its
	/// rows, move left, and those inside it are invalidated. Areas that do not span every column
	/// are trimmed, moved or invalidated through ExcludeRows. There is no early return for a zero
	/// count.
	/// </summary>
	internal static void ShiftColumnsLeft(Aspose.Cells.CellArea area, int count, Aspose.Cells.Worksheet sheet, bool shiftCells, byte[] data, int start, int end) {
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		int sheetIndex = 0;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					// Kinds 1 and 2 move left when they are in the area's rows and at or right of
					// area.StartColumn.
					if (row >= area.StartRow && row <= area.EndRow && column >= area.StartColumn) {
						column -= count;
						BitWriter2.bvap(data, pos + 5, column, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23:
			{
				int charCount = global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (shiftCells) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					if (row >= area.StartRow && row <= area.EndRow) {
						// Example: with area columns 4..6 and count 3, column 8 becomes 5 and
						// column 5 is invalidated with +6.
						if (column > area.EndColumn) {
							column -= count;
							BitWriter2.bvap(data, pos + 5, column, 0, false, false);
						} else if (column >= area.StartColumn) {
							data[pos] = (byte)(data[pos] + 6);
						}
					}
				}
				pos += 7;
				break;
			case 42:
			case 44:
			case 74:
			case 76:
			case 106:
			case 108:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (shiftCells) {
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
					int firstColumn = BitWriter2.bvao(data, pos + 9);
					int lastRow = global::System.BitConverter.ToInt32(data, pos + 5);
					int lastColumn = BitWriter2.bvao(data, pos + 11);
					// Ranges spanning columns 0..16383 are left untouched.
					if (firstColumn != 0 || lastColumn != 16383) {
						bool changed = false;
						bool removed = false;
						// ExcludeRows returns the trimmed or shifted bounds, and removed
						// invalidates the token with +6.
						Aspose.Cells.CellArea newArea = ExcludeRows(area, count, firstRow, firstColumn, lastRow, lastColumn, out changed, out removed);
						if (removed) {
							data[pos] = (byte)(data[pos] + 6);
						} else if (changed) {
							if (firstRow != newArea.StartRow) {
								BitWriter2.bvao(data, pos + 1, newArea.StartRow, 0, false, false);
							}
							if (lastRow != newArea.EndRow) {
								BitWriter2.bvao(data, pos + 5, newArea.EndRow, 0, false, false);
							}
							BitWriter2.bvap(data, pos + 9, newArea.StartColumn, 0, false, false);
							BitWriter2.bvap(data, pos + 11, newArea.EndColumn, 0, false, false);
						}
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				{
					int row = global::System.BitConverter.ToInt32(data, pos + 3);
					int column = BitWriter2.bvao(data, pos + 7);
					if (row >= area.StartRow && row <= area.EndRow && column >= area.StartColumn) {
						// Right of the area the column moves left; inside it the sheet-qualified
						// kind gets +2.
						if (column > area.EndColumn) {
							column -= count;
							BitWriter2.bvap(data, pos + 7, column, 0, false, false);
						} else if (column >= area.StartColumn) {
							data[pos] = (byte)(data[pos] + 2);
						}
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				{
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					int firstColumn = BitWriter2.bvao(data, pos + 11);
					int lastRow = global::System.BitConverter.ToInt32(data, pos + 7);
					int lastColumn = BitWriter2.bvao(data, pos + 13);
					if (firstColumn != 0 || lastColumn != 16383) {
						bool changed = false;
						bool removed = false;
						Aspose.Cells.CellArea newArea = ExcludeRows(area, count, firstRow, firstColumn, lastRow, lastColumn, out changed, out removed);
						if (removed) {
							data[pos] = (byte)(data[pos] + 2);
						} else if (changed) {
							if (firstRow != newArea.StartRow) {
								BitWriter2.bvao(data, pos + 3, newArea.StartRow, 0, false, false);
							}
							if (lastRow != newArea.EndRow) {
								BitWriter2.bvao(data, pos + 7, newArea.EndRow, 0, false, false);
							}
							BitWriter2.bvap(data, pos + 11, newArea.StartColumn, 0, false, false);
							BitWriter2.bvap(data, pos + 13, newArea.EndColumn, 0, false, false);
						}
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			case 24:
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Redirects references when the block source is moved so that its top-left cell lands at
	/// (destRow, destColumn). A reference wholly inside source is translated by the same offsets. A
	/// reference wholly inside the destination block, but not the source, is invalidated. Partial
	/// overlaps are left as they are. Unqualified tokens change only when moveRefs is set, and
	/// sheet-qualified ones only when they name this worksheet.
	/// </summary>
	internal static void MoveRangeRefs(Aspose.Cells.CellArea source, int destRow, int destColumn, Aspose.Cells.Worksheet sheet, bool moveRefs, byte[] data, int start, int end) {
		int pos = start;
		int limit = end;
		if (pos == -1) {
			pos = 4;
			limit = global::System.BitConverter.ToInt32(data, 0) + pos;
		}
		int sheetIndex = 0;
		// The destination block keeps the source's size: source rows 2..4 moved to row 10 give
		// destination rows 10..12.
		int destLastRow = destRow + source.EndRow - source.StartRow;
		int destLastColumn = destColumn + source.EndColumn - source.StartColumn;
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
			{
				if (!moveRefs) {
					pos += 7;
					break;
				}
				int row = global::System.BitConverter.ToInt32(data, pos + 1);
				// Kinds 1 and 2 are tested with source.cbll for the row and source.cblo for the
				// column, and are translated but never invalidated.
				if (source.cbll(row)) {
					int column = BitWriter2.bvao(data, pos + 5);
					if (source.cblo(column)) {
						BitWriter2.bvao(data, pos + 1, destRow + row - source.StartRow, 0, false, false);
						BitWriter2.bvap(data, pos + 5, destColumn + column - source.StartColumn, 0, false, false);
					}
				}
				pos += 7;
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
				pos++;
				break;
			case 23:
			{
				int charCount = global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
				if (moveRefs) {
					int row = global::System.BitConverter.ToInt32(data, pos + 1);
					int column = BitWriter2.bvao(data, pos + 5);
					if (row >= source.StartRow && row <= source.EndRow && column >= source.StartColumn && column <= source.EndColumn) {
						// Example: with source rows 2..4, columns 1..3 and destination (10, 5), a
						// reference to (3, 2) becomes (11, 6).
						row = destRow + row - source.StartRow;
						column = destColumn + column - source.StartColumn;
						BitWriter2.bvao(data, pos + 1, row, 0, false, false);
						BitWriter2.bvap(data, pos + 5, column, 0, false, false);
					} else if (row >= destRow && row <= destLastRow && column >= destColumn && column <= destLastColumn) {
						data[pos] = (byte)(data[pos] + 6);
					}
				}
				pos += 7;
				break;
			case 42:
			case 44:
			case 74:
			case 76:
			case 106:
			case 108:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
				if (moveRefs) {
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 1);
					int firstColumn = BitWriter2.bvao(data, pos + 9);
					int lastRow = global::System.BitConverter.ToInt32(data, pos + 5);
					int lastColumn = BitWriter2.bvao(data, pos + 11);
					// An area moves only when it lies wholly inside the source. One straddling the
					// source edge keeps its bounds.
					if (firstRow >= source.StartRow && lastRow <= source.EndRow && firstColumn >= source.StartColumn && lastColumn <= source.EndColumn) {
						firstRow = destRow + firstRow - source.StartRow;
						firstColumn = destColumn + firstColumn - source.StartColumn;
						BitWriter2.bvao(data, pos + 1, firstRow, 0, false, false);
						BitWriter2.bvap(data, pos + 9, firstColumn, 0, false, false);
						lastRow = destRow + lastRow - source.StartRow;
						lastColumn = destColumn + lastColumn - source.StartColumn;
						BitWriter2.bvao(data, pos + 5, lastRow, 0, false, false);
						BitWriter2.bvap(data, pos + 11, lastColumn, 0, false, false);
					} else if (firstRow >= destRow && lastRow <= destLastRow && firstColumn >= destColumn && lastColumn <= destLastColumn) {
						data[pos] = (byte)(data[pos] + 6);
					}
				}
				pos += 13;
				break;
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
				// Sheet-qualified tokens are handled even when moveRefs is false, provided they
				// name this worksheet.
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				{
					int row = global::System.BitConverter.ToInt32(data, pos + 3);
					int column = BitWriter2.bvao(data, pos + 7);
					if (row >= source.StartRow && row <= source.EndRow && column >= source.StartColumn && column <= source.EndColumn) {
						row = destRow + row - source.StartRow;
						column = destColumn + column - source.StartColumn;
						BitWriter2.bvao(data, pos + 3, row, 0, false, false);
						BitWriter2.bvap(data, pos + 7, column, 0, false, false);
					} else if (row >= destRow && row <= destLastRow && column >= destColumn && column <= destLastColumn) {
						data[pos] = (byte)(data[pos] + 2);
					}
				}
				pos += 9;
				break;
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
				sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				{
					int firstRow = global::System.BitConverter.ToInt32(data, pos + 3);
					int firstColumn = BitWriter2.bvao(data, pos + 11);
					int lastRow = global::System.BitConverter.ToInt32(data, pos + 7);
					int lastColumn = BitWriter2.bvao(data, pos + 13);
					if (firstRow >= source.StartRow && lastRow <= source.EndRow && firstColumn >= source.StartColumn && lastColumn <= source.EndColumn) {
						firstRow = destRow + firstRow - source.StartRow;
						firstColumn = destColumn + firstColumn - source.StartColumn;
						BitWriter2.bvao(data, pos + 3, firstRow, 0, false, false);
						BitWriter2.bvap(data, pos + 11, firstColumn, 0, false, false);
						lastRow = destRow + lastRow - source.StartRow;
						lastColumn = destColumn + lastColumn - source.StartColumn;
						BitWriter2.bvao(data, pos + 7, lastRow, 0, false, false);
						BitWriter2.bvap(data, pos + 13, lastColumn, 0, false, false);
					} else if (firstRow >= destRow && lastRow <= destLastRow && firstColumn >= destColumn && lastColumn <= destLastColumn) {
						data[pos] = (byte)(data[pos] + 2);
					}
				}
				pos += 15;
				break;
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			case 24:
			case 26:
			case 27:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 62:
			case 63:
			case 78:
			case 79:
			case 80:
			case 81:
			case 82:
			case 83:
			case 84:
			case 85:
			case 86:
			case 87:
			case 88:
			case 94:
			case 95:
			case 110:
			case 111:
			case 112:
			case 113:
			case 114:
			case 115:
			case 116:
			case 117:
			case 118:
			case 119:
			case 120:
				return;
			default:
				return;
			}
		}
	}
	/// <summary>
	/// Widens references at the given row or column by offset. A matching single cell is expanded
	/// in place into an area whose last row or last column is moved. A matching area has its last
	/// row or last column moved. Each expansion makes the stream 6 bytes longer, so the method
	/// works through ByteBuffer2 and returns buffer.ToArray(); callers must use the returned array.
	/// </summary>
	internal static byte[] RebuildFormulaTokens(Aspose.Cells.Worksheet sheet, bool enabled, int row, int column, bool isRow, int offset, bool wholeLine, int lastColumn, int start, int end, byte[] data, int formulaRow, int formulaColumn, int depth) {
		int pos = start;
		int limit = end;
		// tokenLength is tracked apart from limit so that the 4-byte prefix can be rewritten after
		// each 6-byte insertion.
		bool hasLengthHeader = false;
		int tokenLength = 0;
		if (pos == -1) {
			hasLengthHeader = true;
			pos = 4;
			tokenLength = global::System.BitConverter.ToInt32(data, 0);
			limit = pos + global::System.BitConverter.ToInt32(data, 0);
		}
		// All growth goes through buffer, and data is refreshed from buffer.buffer after every
		// insertion, so offsets keep pointing into the current array.
		ByteBuffer2 buffer = new ByteBuffer2(data);
		while (pos < limit) {
			switch (data[pos]) {
			case 1:
			case 2:
				pos += 7;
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
				pos++;
				break;
			case 23:
			{
				int charCount = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				pos += charCount * 2 + 3;
				break;
			}
			case 25:
			{
				byte attrType = data[pos + 1];
				switch (attrType) {
				case 1:
					pos += 4;
					break;
				case 2:
					pos += 4;
					break;
				case 4: {
					ushort choiceCount = (ushort)global::System.BitConverter.ToUInt16(data, pos + 2);
					pos += choiceCount * 2 + 6;
					break;
				}
				case 8:
					pos += 4;
					break;
				case 16:
					pos += 4;
					break;
				case 32:
					pos += 4;
					break;
				case 64:
					pos += 4;
					break;
				default:
					pos += 4;
					break;
				}
				break;
			}
			case 28:
			case 29:
				pos += 2;
				break;
			case 31:
				pos += 9;
				break;
			case 32:
			case 64:
			case 96:
				pos += 15;
				break;
			case 30:
			case 33:
			case 65:
			case 97:
				pos += 3;
				break;
			case 34:
			case 66:
			case 98:
				pos += 4;
				break;
			case 35:
			case 67:
			case 99:
				pos += 5;
				break;
			case 36:
			case 68:
			case 100:
			{
				int refRow = BitWriter2.bvap(data, pos + 1);
				int refColumn = BitWriter2.bvao(data, pos + 5);
				// A single cell expands only when enabled is set, depth is at most 2, the kind is
				// not 68, and its row (when isRow) or its column (otherwise) matches.
				if (!enabled || !((isRow && refRow == row && depth <= 2 && data[pos] != 68) || (!isRow && refColumn == column && depth <= 2 && data[pos] != 68))) {
					pos += 7;
					break;
				}
				// After InsertGap the code treats the stream as 6 bytes longer at pos+7. limit
				// grows, data is refreshed, and the prefix length is updated so that the later
				// tokens are still reached.
				buffer.InsertGap(pos + 7, 6);
				limit += 6;
				data = buffer.buffer;
				if (hasLengthHeader) {
					tokenLength += 6;
					global::System.Array.Copy(global::System.BitConverter.GetBytes(tokenLength), 0, data, 0, 4);
				}
				// The 7-byte cell becomes a 13-byte area. The column is copied to both column
				// slots (pos+9 and pos+11), and the row to the last-row slot (pos+5). The columns
				// must be copied first, because pos+5 is overwritten next.
				global::System.Array.Copy(data, pos + 5, data, pos + 9, 2);
				global::System.Array.Copy(data, pos + 5, data, pos + 11, 2);
				global::System.Array.Copy(data, pos + 1, data, pos + 5, 4);
				// Incrementing the kind gives the matching area kind: 36 to 37, 68 to 69, 100 to
				// 101.
				data[pos]++;
				if (isRow) {
					// Only the last row moves: a reference at row 5, column 3 with offset 2
					// becomes rows 5..7, columns 3..3.
					refRow += offset;
					BitWriter2.bvao(data, pos + 5, refRow, 0, false, false);
				} else {
					refColumn += offset;
					BitWriter2.bvap(data, pos + 11, refColumn, 0, false, false);
				}
				pos += 13;
				break;
			}
			case 42:
			case 74:
			case 106:
				pos += 7;
				break;
			case 37:
			case 69:
			case 101:
			{
				// Areas are left alone when enabled is false.
				if (!enabled) {
					pos += 13;
					break;
				}
				if (isRow) {
					int refRow = global::System.BitConverter.ToUInt16(data, pos + 5);
					// For rows, the area's last row must equal row and, unless wholeLine is set,
					// its columns must lie within column..lastColumn.
					if (refRow == row && (wholeLine || (column <= BitWriter2.bvao(data, pos + 9) && lastColumn >= BitWriter2.bvao(data, pos + 11)))) {
						refRow += offset;
						BitWriter2.bvao(data, pos + 5, refRow, 0, false, false);
					}
				} else {
					int refColumn = BitWriter2.bvao(data, pos + 11);
					// For columns, only the last column must equal column, and the rows are not
					// checked.
					if (refColumn == column) {
						refColumn += offset;
						BitWriter2.bvap(data, pos + 11, refColumn, 0, false, false);
					}
				}
				pos += 13;
				break;
			}
			case 43:
			case 75:
			case 107:
				pos += 13;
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
				pos += 7;
				break;
			case 41:
			case 73:
			case 105:
				pos += 3;
				break;
			case 57:
			case 89:
			case 121:
				pos += 7;
				break;
			case 58:
			case 90:
			case 122:
			{
				int sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 9;
					break;
				}
				int refRow = BitWriter2.bvap(data, pos + 3);
				int refColumn = BitWriter2.bvao(data, pos + 7);
				// Sheet-qualified cells on this worksheet expand when the row matches for isRow,
				// or the column matches otherwise.
				if ((!isRow || refRow != row) && (isRow || refColumn != column)) {
					pos += 9;
					break;
				}
				buffer.InsertGap(pos + 9, 6);
				limit += 6;
				data = buffer.buffer;
				if (hasLengthHeader) {
					tokenLength += 6;
					global::System.Array.Copy(global::System.BitConverter.GetBytes(tokenLength), 0, data, 0, 4);
				}
				// The layout shift is the same as for kind 36 but starts 2 bytes later, after the
				// sheet field. Kind 58 becomes 59 and the token grows from 9 to 15 bytes.
				global::System.Array.Copy(data, pos + 5 + 2, data, pos + 9 + 2, 2);
				global::System.Array.Copy(data, pos + 5 + 2, data, pos + 11 + 2, 2);
				global::System.Array.Copy(data, pos + 1 + 2, data, pos + 5 + 2, 4);
				data[pos]++;
				if (isRow) {
					refRow += offset;
					BitWriter2.bvao(data, pos + 7, refRow, 0, false, false);
				} else {
					refColumn += offset;
					BitWriter2.bvap(data, pos + 13, refColumn, 0, false, false);
				}
				pos += 15;
				break;
			}
			case 60:
			case 92:
			case 124:
				pos += 9;
				break;
			case 59:
			case 91:
			case 123:
			{
				int sheetIndex = (int)global::System.BitConverter.ToUInt16(data, pos + 1);
				if (!sheet.cixw.cjev().amyl(sheetIndex, sheet)) {
					pos += 15;
					break;
				}
				if (isRow) {
					int refRow = global::System.BitConverter.ToUInt16(data, pos + 7);
					// Sheet-qualified areas apply the same last-row and last-column rules, with
					// fields 2 bytes later.
					if (refRow == row && (wholeLine || (column <= BitWriter2.bvao(data, pos + 11) && lastColumn >= BitWriter2.bvao(data, pos + 13)))) {
						refRow += offset;
						BitWriter2.bvao(data, pos + 7, refRow, 0, false, false);
					}
				} else {
					int refColumn = BitWriter2.bvao(data, pos + 13);
					if (refColumn == column) {
						refColumn += offset;
						BitWriter2.bvap(data, pos + 13, refColumn, 0, false, false);
					}
				}
				pos += 15;
				break;
			}
			case 61:
			case 93:
			case 125:
				pos += 15;
				break;
			case 44:
			case 76:
			case 108:
				pos += 7;
				break;
			case 45:
			case 77:
			case 109:
				pos += 13;
				break;
			default:
				// An unknown kind stops the walk but still returns the buffer, keeping any
				// expansions already made.
				return buffer.ToArray();
			}
		}
		return buffer.ToArray();
	}
	/// <summary>
	/// Moves index by offset when it is at or past start, and returns true when the result lands
	/// before start, meaning the index fell inside a removed band. The index is left at that moved
	/// value. Otherwise the result is capped at max. Example with start 5 and offset -3: 6 becomes
	/// 3 and returns true, 9 becomes 6 and returns false, and 4 is untouched.
	/// </summary>
	internal static bool TryShiftIndex(int start, int offset, ref int index, int max) {
		if (index >= start) {
			index += offset;
			if (index < start) {
				return true;
			}
			if (index > max) {
				index = max;
			}
		}
		return false;
	}
	/// <summary>
	/// Shifts both ends as TryShiftIndex does. A first end landing before start is clamped to
	/// start, and a last end to start-1; the method then reports a collapsed span (last &lt;
	/// first). Example with start 5 and offset -3: span 5..7 becomes 5..4 and returns true, while
	/// span 4..9 becomes 4..6 and returns false. Both ends are written back even when the span
	/// collapses.
	/// </summary>
	internal static bool TryShiftSpan(int start, int offset, ref int first, ref int last, int max) {
		if (first >= start) {
			first += offset;
			if (first < start) {
				first = start;
			} else if (first > max) {
				first = max;
			}
		}
		if (last >= start) {
			last += offset;
			if (last < start) {
				last = start - 1;
			} else if (last > max) {
				last = max;
			}
		}
		// When both ends fell inside the removed band, first is start and last is start-1, so this
		// comparison reports the collapse.
		return last < first;
	}
	/// <summary>
	/// Works like TryShiftSpan, except that each end moves only when RefFlags.bcpu passes for its
	/// own flag byte. An end whose test fails keeps its value but still takes part in the final
	/// last &lt; first check.
	/// </summary>
	internal static bool TryShiftSpanByFlags(int start, int offset, ref int first, byte firstFlags, ref int last, byte lastFlags, int max) {
		if (RefFlags.bcpu(firstFlags) && first >= start) {
			first += offset;
			if (first < start) {
				first = start;
			} else if (first > max) {
				first = max;
			}
		}
		if (RefFlags.bcpu(lastFlags) && last >= start) {
			last += offset;
			if (last < start) {
				last = start - 1;
			} else if (last > max) {
				last = max;
			}
		}
		return last < first;
	}
}
