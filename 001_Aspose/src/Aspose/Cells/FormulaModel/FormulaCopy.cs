/*
 * Remaps the sheet, name and table indexes inside a tokenized formula's binary data through
 * CopyOptions when a formula is copied. Copy makes the working buffer and, unless the options ask
 * for a plain copy, runs Update. Update first calls Check to scan the tokens, summing in added the
 * bytes that name rewrites will need and noting table tokens in hasTable. It then enlarges the
 * buffer and walks the tokens again, rewriting them in place. Steps report failure by clearing
 * options.IsValidFormula, which makes Update return null; table data built along the way in
 * _addedArray is appended at the end.
 */
using System;
using System.Collections;

namespace Aspose.Cells.FormulaModel
{
	internal class FormulaCopy
	{
		/// <summary>
		/// Working formula bytes; Update may replace this with a larger array.
		/// </summary>
		private byte[] data;

		/// <summary>
		/// Start position given to Copy; -1 means the data begins with a length field that Update
		/// raises when the formula grows.
		/// </summary>
		private int pos;

		private CopyOptions options;

		private FormulaTokenVisitor visitor = null;

		/// <summary>
		/// Net byte growth counted by Check: +2 for each name that will become an external name, -3
		/// for each name index out of range. A negative total makes Update return null.
		/// </summary>
		private int added = 0;

		/// <summary>
		/// Extra table data appended after the formula by Update; created on first use in
		/// UpdateTable.
		/// </summary>
		private BinaryArray _addedArray = null;

		/// <summary>
		/// Set by Check when a 24 token followed by 25 is found, so same-sheet copies without such
		/// tokens skip the table pass.
		/// </summary>
		private bool hasTable = false;

		internal FormulaCopy(byte[] data, int pos, CopyOptions options)
		{
			this.data = data;
			this.pos = pos;
			this.options = options;
			hasTable = false;
			visitor = options.DestWorkbook.CreateFormulaTokenVisitor();
		}

		/// <summary>
		/// Remaps one table token: the sheet index at +2 goes through CopyOptions, falling back to
		/// ErrRef, and the table id at +6 goes through GetTableId. When no id mapping exists and
		/// the workbooks differ, the table is looked up on its source sheet. A missing table sets
		/// flag 0x10 in byte +5, and a match on an internal destination sheet copies its Id into
		/// +6. Otherwise flag 0x20 is set and the table's display name and column names are
		/// appended to _addedArray.
		/// </summary>
		private void UpdateTable(byte[] data, int pos, CopyOptions options)
		{
			WorksheetCollection worksheets = options.SourceWorkbook.Worksheets;
			WorksheetCollection worksheets2 = options.DestWorkbook.Worksheets;
			int num = BitConverter.ToInt16(data, pos + 2);
			int num2 = BitConverter.ToInt32(data, pos + 6);
			int num3 = -1;
			// Range copies that refer to the current sheet pass the table's area to the mapping,
			// not just the sheet index.
			if (options.CopyType == CopyType.Range && options.IsReferedToCurSheet(num) && num != 65535)
			{
				ExternalSheet externalSheet = worksheets.ExternSheets[num];
				Aspose.Cells.Tables.ListObject byId = worksheets[externalSheet.FirstSheet].m_ListObjects.GetById(num2);
				CellArea area = byId.Area;
				num3 = options.GetTableRangeExtSheetIndex(num, area.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
			}
			else
			{
				num3 = options.GetExtSheetIndex(num);
			}
			if (num3 < 0)
			{
				num3 = options.ErrRef;
			}
			if (num3 != num)
			{
				Array.Copy(BitConverter.GetBytes((short)num3), 0, data, pos + 2, 2);
			}
			int tableId = options.GetTableId(num2);
			if (tableId == -1)
			{
				if (options.IsInSameWorkbook)
				{
					return;
				}
				ExternalSheet externalSheet2 = worksheets.ExternSheets[num];
				ExternalSheet externalSheet3 = worksheets2.ExternSheets[num3];
				if (externalSheet2.SupbookIndex != worksheets.InternalSupbook || externalSheet2.FirstSheet < 0 || externalSheet2.FirstSheet >= worksheets.Count)
				{
					return;
				}
				if (externalSheet3.SupbookIndex != worksheets2.InternalSupbook)
				{
					Worksheet worksheet = worksheets[externalSheet2.FirstSheet];
					if (!worksheet.HasListObject)
					{
						// Flags 0x10 and 0x20 in byte +5 also make Update leave this token alone
						// on a later pass.
						data[pos + 5] = (byte)(data[pos + 5] | 0x10);
						return;
					}
					Aspose.Cells.Tables.ListObject byId2 = worksheet.m_ListObjects.GetById(num2);
					if (byId2 == null)
					{
						data[pos + 5] = (byte)(data[pos + 5] | 0x10);
						return;
					}
					data[pos + 5] = (byte)(data[pos + 5] | 0x20);
					// The low two bits of byte +4 decide how many column names are appended: none
					// for 0, one for 1, two above 1. The column indexes sit at +10 and +12.
					int num4 = data[pos + 4] & 3;
					int num5 = data[pos + 4] >> 2;
					int num6 = BitConverter.ToUInt16(data, pos + 10);
					int num7 = BitConverter.ToUInt16(data, pos + 12);
					if (_addedArray == null)
					{
						_addedArray = new BinaryArray(16);
					}
					byte value;
					if (num4 == 0)
					{
						value = 0;
					}
					else
					{
						value = 1;
					}
					BinaryArray binaryArray2 = _addedArray;
					binaryArray2.Write(value);
					_addedArray.Write((byte)num5);
					_addedArray.Write((byte)0);
					// Each name is written as a two-byte character count followed by its UTF-16
					// code units.
					_addedArray.Write(BitConverter.GetBytes(byId2.DisplayName.Length), 0, 2);
					_addedArray.Write(System.Text.Encoding.Unicode.GetBytes(byId2.DisplayName), 0, byId2.DisplayName.Length << 1);
					if (num4 > 0)
					{
						// Skipped bytes are zero, since _addedArray starts empty and growth copies
						// into new zeroed arrays.
						_addedArray.Seek(2);
						_addedArray.Write((byte)num4);
						_addedArray.Write((byte)((num4 <= 1) ? 1 : 0));
						_addedArray.Write((byte)2);
						_addedArray.Seek(1);
						string name = byId2.ListColumns[num6].Name;
						_addedArray.Write(BitConverter.GetBytes(name.Length), 0, 2);
						_addedArray.Write(System.Text.Encoding.Unicode.GetBytes(name), 0, name.Length << 1);
						if (num4 > 1)
						{
							_addedArray.Write((byte)0);
							_addedArray.Write((byte)2);
							_addedArray.Seek(1);
							name = byId2.ListColumns[num7].Name;
							_addedArray.Write(BitConverter.GetBytes(name.Length), 0, 2);
							_addedArray.Write(System.Text.Encoding.Unicode.GetBytes(name), 0, name.Length << 1);
						}
					}
				}
				else
				{
					if (externalSheet3.FirstSheet < 0 || externalSheet3.FirstSheet >= worksheets2.Count)
					{
						return;
					}
					Worksheet worksheet2 = worksheets[externalSheet2.FirstSheet];
					if (!worksheet2.HasListObject)
					{
						data[pos + 5] = (byte)(data[pos + 5] | 0x10);
						return;
					}
					Aspose.Cells.Tables.ListObject listObject = worksheet2.m_ListObjects.GetById(num2);
					if (listObject == null)
					{
						data[pos + 5] = (byte)(data[pos + 5] | 0x10);
						return;
					}
					worksheet2 = worksheets2[externalSheet3.FirstSheet];
					if (!worksheet2.HasListObject)
					{
						data[pos + 5] = (byte)(data[pos + 5] | 0x10);
						return;
					}
					// Looked up by name in the destination sheet; the match's Id then replaces the
					// source id.
					Aspose.Cells.Tables.ListObject listObject2 = worksheet2.m_ListObjects[listObject.Name];
					if (listObject2 == null)
					{
						data[pos + 5] = (byte)(data[pos + 5] | 0x10);
						return;
					}
					Array.Copy(BitConverter.GetBytes(listObject2.Id), 0, data, pos + 6, 2);
				}
			}
			else
			{
				int id = tableId;
				if (id != num2)
				{
					Array.Copy(BitConverter.GetBytes((short)id), 0, data, pos + 6, 2);
				}
			}
		}

		/// <summary>
		/// Rewrites the two-byte sheet index after a sheet-qualified cell or area token. A -1,
		/// either in the token or from the mapping, marks the formula invalid.
		/// </summary>
		private static void UpdateExtsheet(FormulaTokenVisitor visitor, byte[] data, int pos, bool isRange, CopyOptions options)
		{
			int num = BitConverter.ToInt16(data, pos + 1);
			if (num == -1)
			{
				options.IsValidFormula = false;
				return;
			}
			int num2 = -1;
			if (options.CopyType == CopyType.Range && options.IsReferedToCurSheet(num) && num != 65535)
			{
				// Steps past the sheet index to read the cell or area, then puts TokenPosition
				// back at the token start so Update's ToNextToken still advances from it.
				visitor.TokenPosition += 2;
				RangeReference rangeReference = isRange ? visitor.ReadRangeA() : visitor.ReadAddressA();
				num2 = options.GetRangeExtSheetIndex(num, rangeReference.StartRow, rangeReference.StartColumn, rangeReference.EndRow, rangeReference.EndColumn);
				visitor.TokenPosition = pos;
			}
			else
			{
				num2 = options.GetExtSheetIndex(num);
			}
			if (num2 == -1)
			{
				options.IsValidFormula = false;
				return;
			}
			Array.Copy(BitConverter.GetBytes((short)num2), 0, data, pos + 1, 2);
		}

		/// <summary>
		/// Used for external names. It remaps the sheet index but returns the original one, and
		/// only a failed lookup clears IsValidFormula.
		/// </summary>
		private static int UpdateExtsheet(byte[] data, int pos, CopyOptions options)
		{
			int num = BitConverter.ToInt16(data, pos + 1);
			int extSheetIndex = options.GetExtSheetIndex(num);
			if (extSheetIndex == -1)
			{
				options.IsValidFormula = false;
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((short)extSheetIndex), 0, data, pos + 1, 2);
			}
			return num;
		}

		/// <summary>
		/// Each list entry holds a span start, span end, the offset of its two-byte length field,
		/// and the bytes gained so far. A token at pos0 inside a span adds reduceSize to that
		/// span's gain. Once pos0 reaches a span's end, any nonzero gain is written to its length
		/// field and the entry is dropped. Example: a span from 10 to 30 with its field at 12 and
		/// one name inside growing by 2 gets 22 written at 12.
		/// </summary>
		private static void CheckSkips(ArrayList list, int pos0, int reduceSize, byte[] data)
		{
			int num = pos0;
			if (list.Count == 0)
			{
				return;
			}
			for (int i = 0; i < list.Count; i++)
			{
				int[] array = (int[])list[i];
				if (num < array[0])
				{
					continue;
				}
				if (num < array[1])
				{
					array[3] += reduceSize;
					continue;
				}
				if (array[3] != 0)
				{
					Array.Copy(BitConverter.GetBytes(array[1] - array[0] + array[3]), 0, data, array[2], 2);
				}
				list.RemoveAt(i--);
			}
		}

		/// <summary>
		/// Remaps an external name token whose bytes +1 hold the sheet index and +3 the 1-based
		/// name index. Names local to the copied source sheet, or any internal name in a Combine
		/// copy, map to a new defined name. In other cross-workbook copies, a sheet value of 65534
		/// maps to the destination's global reference. Everything else falls through to remapping
		/// the sheet and external name index.
		/// </summary>
		private static void UpdateExtName(byte[] data, int pos, CopyOptions options)
		{
			WorksheetCollection worksheets = options.SourceWorkbook.Worksheets;
			WorksheetCollection worksheets2 = options.DestWorkbook.Worksheets;
			int num = BitConverter.ToInt32(data, pos + 3) - 1;
			int num2 = BitConverter.ToUInt16(data, pos + 1);
			ExternalSheet externalSheet = worksheets.ExternSheets[num2];
			// Within one workbook, only Worksheet copies of the source sheet change the token; all
			// other cases leave it as is.
			if (options.IsInSameWorkbook)
			{
				if (options.CopyType == CopyType.Worksheet && externalSheet.FirstSheet == options._SourceSheetIndex)
				{
					int nameIndex = options.GetNameIndex(num);
					if (nameIndex >= 0)
					{
						Array.Copy(BitConverter.GetBytes(nameIndex + 1), 0, data, pos + 3, 4);
						int extSheetIndex = options.GetExtSheetIndex(num2);
						Array.Copy(BitConverter.GetBytes((short)extSheetIndex), 0, data, pos + 1, 2);
					}
				}
				return;
			}
			if (worksheets.ExternSheets.FindSupbook(num2) == worksheets.InternalSupbook)
			{
				if ((options.CopyType == CopyType.Worksheet || options.CopyType == CopyType.Range) && externalSheet.FirstSheet == options._SourceSheetIndex)
				{
					int nameIndex2 = options.GetNameIndex(num);
					if (nameIndex2 >= 0)
					{
						Array.Copy(BitConverter.GetBytes(nameIndex2 + 1), 0, data, pos + 3, 4);
						int extSheetIndex2 = options.GetExtSheetIndex(num2);
						Array.Copy(BitConverter.GetBytes((short)extSheetIndex2), 0, data, pos + 1, 2);
						return;
					}
				}
				if (options.CopyType == CopyType.Combine)
				{
					int nameIndex3 = options.GetNameIndex(num);
					if (nameIndex3 >= 0)
					{
						Array.Copy(BitConverter.GetBytes(nameIndex3 + 1), 0, data, pos + 3, 4);
						int extSheetIndex3 = options.GetExtSheetIndex(num2);
						Array.Copy(BitConverter.GetBytes((short)extSheetIndex3), 0, data, pos + 1, 2);
						return;
					}
					// With CopyInvalidFormulasAsValues, an unmapped name marks the formula
					// invalid; without it, control falls through to the external-name remap.
					if (options.CopyInvalidFormulasAsValues)
					{
						options.IsValidFormula = false;
						return;
					}
				}
				else if (externalSheet.FirstSheet == 65534)
				{
					int nameIndex4 = options.GetNameIndex(num);
					if (nameIndex4 >= 0)
					{
						Array.Copy(BitConverter.GetBytes(nameIndex4 + 1), 0, data, pos + 3, 4);
						int num3 = worksheets2.ExternSheets.FindGlobalRef(worksheets2.InternalSupbook, true);
						Array.Copy(BitConverter.GetBytes((short)num3), 0, data, pos + 1, 2);
						return;
					}
					if (options.CopyInvalidFormulasAsValues)
					{
						options.IsValidFormula = false;
						return;
					}
				}
			}
			UpdateExtsheet(data, pos, options);
			num = options.GetExtNameIndex(num2, num);
			Array.Copy(BitConverter.GetBytes(num + 1), 0, data, pos + 3, 4);
		}

		/// <summary>
		/// First-pass counterpart of UpdateName that measures the size change without touching the
		/// data. An index outside the source names takes 3 from added, which on its own makes
		/// Update return null. A name with only an external mapping adds 2, the room UpdateName
		/// needs to widen the token.
		/// </summary>
		private void CheckName(int _startPos)
		{
			int num = BitConverter.ToInt32(data, _startPos + 1) - 1;
			if (num < 0 || num > options.SourceWorkbook.Worksheets.m_Names.Count)
			{
				added -= 3;
				return;
			}
			int nameIndex = options.GetNameIndex(num);
			if (nameIndex < 0)
			{
				if (options.CopyInvalidFormulasAsValues)
				{
					options.IsValidFormula = true;
					return;
				}
				int[] extNameIndex = options.GetExtNameIndex(num);
				if (extNameIndex != null)
				{
					added += 2;
				}
			}
		}

		/// <summary>
		/// Remaps a defined-name token whose bytes +1 to +4 hold a 1-based name index.
		/// </summary>
		private void UpdateName(int _startPos, ArrayList skipList)
		{
			int num = BitConverter.ToInt32(data, _startPos + 1) - 1;
			if (num < 0 || num > options.SourceWorkbook.Worksheets.m_Names.Count)
			{
				data[_startPos] = 28;
				data[_startPos + 1] = 29;
				return;
			}
			int nameIndex = options.GetNameIndex(num);
			if (nameIndex >= 0)
			{
				// In a same-workbook range copy that keeps a sheet-level name, a local name with
				// the same text on the current sheet raises a warning. The callback may supply a
				// replacement index, which is also recorded with AddNameMap.
				if (nameIndex == num && options.IsInSameWorkbook && options.CopyType == CopyType.Range)
				{
					Name name = options.SourceWorkbook.Worksheets.m_Names[nameIndex];
					if (name.SheetIndex != 0)
					{
						int num2 = options.SourceWorkbook.Worksheets.m_Names.FindLocal(name.Text, options._curSheetIndex, false);
						if (num2 != -1)
						{
							WarningInfo warningInfo = new WarningInfo(ExceptionType.DefinedName, "Duplicate defined name: " + name.FullText);
							warningInfo.m_ErrorObject = nameIndex;
							options.SourceWorkbook.Settings.WarningCallback.Warning(warningInfo);
							if (warningInfo.CorrectedObject != null && warningInfo.CorrectedObject is int)
							{
								nameIndex = (int)warningInfo.CorrectedObject;
								if (nameIndex != num)
								{
									options.AddNameMap(num, nameIndex);
								}
							}
						}
					}
				}
				Array.Copy(BitConverter.GetBytes(nameIndex + 1), 0, data, _startPos + 1, 4);
			}
			else
			{
				if (options.CopyInvalidFormulasAsValues)
				{
					options.IsValidFormula = true;
					return;
				}
				int[] extNameIndex = options.GetExtNameIndex(num);
				if (extNameIndex != null)
				{
					// The token grows by two bytes. Enclosing spans are credited first, then
					// everything after the type byte shifts right, using two bytes of the slack
					// Update added at the end.
					CheckSkips(skipList, _startPos, 2, data);
					Array.Copy(data, _startPos + 1, data, _startPos + 3, data.Length - (_startPos + 3));
					// Adding 22 turns 35, 67 and 99 into 57, 89 and 121, the codes Update sends to
					// UpdateExtName. The new layout is a two-byte sheet index followed by the
					// 1-based name index.
					data[_startPos] = (byte)(data[_startPos] + 22);
					Array.Copy(BitConverter.GetBytes((short)extNameIndex[0]), 0, data, _startPos + 1, 2);
					Array.Copy(BitConverter.GetBytes(extNameIndex[1] + 1), 0, data, _startPos + 3, 4);
				}
				else
				{
					// With neither a defined nor an external match, the token points at a
					// placeholder name from CopyOptions.
					nameIndex = options.GetPlaceHoldName(num);
					Array.Copy(BitConverter.GetBytes(nameIndex + 1), 0, data, _startPos + 1, 4);
				}
			}
		}

		/// <summary>
		/// First pass: counts name growth through CheckName and finds table tokens. Names are only
		/// inspected when the copy leaves the sheet, matching Update, which only rewrites names in
		/// that case. Returns 0 on every path.
		/// </summary>
		private int Check()
		{
			visitor.ResetFormula(data, 0, (pos == -1) ? (-1) : (data.Length - 1));
			while (visitor.HasToken)
			{
				switch (visitor.Current)
				{
				case 35:
				case 67:
				case 99:
					if (!options.IsInSameSheet)
					{
						CheckName(visitor.TokenPosition);
					}
					visitor.Jump(5);
					break;
				// Only a 24 followed by 25 counts as a table token; other 24 tokens are stepped
				// over.
				case 24:
					if (data[visitor.TokenPosition + 1] == 25)
					{
						hasTable = true;
						visitor.Jump(14);
					}
					else
					{
						visitor.Jump(6);
					}
					break;
				default:
					if (!visitor.ToNextToken())
					{
						return 0;
					}
					break;
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns the rewritten bytes, or null once IsValidFormula is cleared, added is negative,
		/// or the token walk fails.
		/// </summary>
		private byte[] Update()
		{
			Check();
			if (!options.IsValidFormula || added < 0)
			{
				return null;
			}
			// Same-sheet copies keep names and sheet indexes; only table tokens are remapped, and
			// only when Check found one.
			if (options.IsInSameSheet)
			{
				if (hasTable)
				{
					visitor.ResetFormula(data, 0, (pos == -1) ? (-1) : (data.Length - 1));
					while (visitor.HasToken)
					{
						if (visitor.Current == 24)
						{
							if (data[visitor.TokenPosition + 1] == 25)
							{
								UpdateTable(data, visitor.TokenPosition, options);
								visitor.Jump(14);
							}
							else
							{
								visitor.Jump(6);
							}
						}
						else if (!visitor.ToNextToken())
						{
							break;
						}
					}
				}
				return data;
			}
			if (added > 0)
			{
				// Room for growing name tokens is added at the end. With pos -1, the leading
				// length (four bytes for 2007 processing, two otherwise) rises by added, so 20
				// becomes 22 for one widened name.
				byte[] array = new byte[data.Length + added];
				Array.Copy(data, 0, array, 0, data.Length);
				if (pos == -1)
				{
					if (options.DestWorkbook.Is2007Process)
					{
						Array.Copy(BitConverter.GetBytes(BitConverter.ToInt32(data, 0) + added), 0, array, 0, 4);
					}
					else
					{
						Array.Copy(BitConverter.GetBytes((short)(BitConverter.ToInt16(data, 0) + added)), 0, array, 0, 2);
					}
				}
				data = array;
			}
			// Holds the skip spans from 25 tokens, so their length fields can be corrected after
			// names inside them grow. Spans are only collected when added is positive, since
			// otherwise no token changes size.
			ArrayList arrayList = new ArrayList();
			int[] array2 = new int[4];
			visitor.ResetFormula(data, 0, (pos == -1) ? (-1) : (data.Length - 1));
			int num = 0;
			while (visitor.HasToken)
			{
				num = visitor.TokenPosition;
				switch (data[num])
				{
				case 24:
					if (data[num + 1] == 25)
					{
						// Tokens already carrying flag 0x10 or 0x20 in byte +5 are left unchanged.
						if ((data[num + 5] & 0x30) == 0)
						{
							UpdateTable(data, num, options);
							if (!options.IsValidFormula)
							{
								return null;
							}
						}
						visitor.Jump(14);
						continue;
					}
					break;
				case 25:
					if (added > 0)
					{
						int num2 = 4;
						int num3 = 0;
						int num4 = num;
						// Subtypes 2 and 8 hold one span whose length is read at +2. Subtype 4
						// holds a count at +2 and a list of two-byte offsets from +6, and each
						// offset gives a span starting at +4.
						switch (data[num4 + 1])
						{
						case 2:
						case 8:
							num3 = BitConverter.ToUInt16(data, num4 + 2);
							array2 = new int[4];
							array2[0] = num4;
							array2[1] = num4 + num3;
							array2[2] = num4 + 2;
							arrayList.Add(array2);
							break;
						case 4:
						{
							ushort num5 = BitConverter.ToUInt16(data, num4 + 4);
							num2 = num5 + 4;
							int num6 = BitConverter.ToUInt16(data, num4 + 2);
							int num7 = num4 + 4;
							for (int i = 0; i < num6; i++)
							{
								int num8 = num4 + 6 + i * 2;
								array2 = new int[4];
								array2[0] = num7;
								num3 = BitConverter.ToUInt16(data, num8);
								array2[1] = num7 + num3;
								array2[2] = num4 + num2 - (num6 - i) * 2;
								arrayList.Add(array2);
							}
							num4 += num2;
							break;
						}
						}
					}
					break;
				case 35:
				case 67:
				case 99:
					UpdateName(num, arrayList);
					break;
				case 57:
				case 89:
				case 121:
					UpdateExtName(data, num, options);
					break;
				case 58:
				case 90:
				case 122:
					UpdateExtsheet(visitor, data, num, isRange: false, options);
					break;
				case 59:
				case 91:
				case 123:
					UpdateExtsheet(visitor, data, num, isRange: true, options);
					break;
				case 60:
				case 61:
				case 92:
				case 93:
				case 124:
				case 125:
					// These tokens get options.ErrRef in the two bytes after the type byte.
					Array.Copy(BitConverter.GetBytes(options.ErrRef), 0, data, num + 1, 2);
					break;
				}
				if (!options.IsValidFormula)
				{
					return null;
				}
				if (!visitor.ToNextToken())
				{
					return null;
				}
			}
			// Spans still open when the walk ends get their grown lengths written here, using the
			// same formula as CheckSkips.
			if (added > 0 && arrayList.Count != 0)
			{
				for (int j = 0; j < arrayList.Count; j++)
				{
					int[] array3 = (int[])arrayList[j];
					if (array3[3] != 0)
					{
						Array.Copy(BitConverter.GetBytes(array3[1] - array3[0] + array3[3]), 0, data, array3[2], 2);
					}
				}
			}
			if (_addedArray != null && _addedArray.Length > 0)
			{
				byte[] array4 = new byte[data.Length + _addedArray.Length];
				Array.Copy(data, 0, array4, 0, data.Length);
				Array.Copy(_addedArray._data, 0, array4, data.Length, _addedArray.Length);
				data = array4;
				// For 2007 data with a prefix, an Int32 at 0 gives the formula length. The Int32
				// right after the formula gives the length of the extra data, which grows by the
				// appended bytes.
				if (options.DestWorkbook.Is2007Process && pos == -1)
				{
					int formulaLength = BitConverter.ToInt32(data, 0);
					int extraLength = BitConverter.ToInt32(data, formulaLength + 4);
					Array.Copy(BitConverter.GetBytes(extraLength + _addedArray.Length), 0, data, formulaLength + 4, 4);
				}
			}
			return data;
		}

		/// <summary>
		/// Entry point. A null options object, or IsTotal without a source workbook, returns a
		/// plain copy; IsTotal otherwise returns the data after ConvertHandler only. When
		/// ConvertHandler.Process returns false, the caller's array is passed on as is, so Update
		/// writes into it. A true result with a null Result returns null.
		/// </summary>
		internal static byte[] Copy(byte[] data, int pos0, CopyOptions options)
		{
			if (data == null)
			{
				return null;
			}
			if (options == null || (options.IsTotal && options.SourceWorkbook == null))
			{
				byte[] array = new byte[data.Length];
				Array.Copy(data, 0, array, 0, data.Length);
				return array;
			}
			FormulaDataRebuildBase convertHandler = options.ConvertHandler;
			if (convertHandler == null)
			{
				byte[] array2 = new byte[data.Length];
				Buffer.BlockCopy(data, 0, array2, 0, data.Length);
				data = array2;
			}
			else if (convertHandler.Process(data, 0, (pos0 < 0) ? (-1) : data.Length))
			{
				data = convertHandler.Result;
				if (data == null)
				{
					return null;
				}
			}
			if (options.IsTotal)
			{
				return data;
			}
			// Reset here because the passes report failure by clearing this flag on the shared
			// options.
			options.IsValidFormula = true;
			FormulaCopy formulaCopy = new FormulaCopy(data, pos0, options);
			return formulaCopy.Update();
		}
	}
}
