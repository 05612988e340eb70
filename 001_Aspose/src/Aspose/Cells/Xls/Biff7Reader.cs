/*
 * Loads an older binary spreadsheet format into the workbook model. Text is 8-bit and decoded
 * through one code-page Encoding. External-sheet strings are turned into supbook and extern-sheet
 * entries, drawing object records into shapes with their pictures and embedded data, XF bytes into
 * Style settings, and each stored formula is rewritten by ConvertFormula into the token layout the
 * rest of the model expects. Sheet-level extern-sheet and extern-name records fill extSheetList,
 * which the formula converter later uses to remap name and 3D reference indexes. The
 * workbook-level extern-sheet strings are only resolved to sheets in ProcessExternalSheetRecords
 * and ReadBoundsheetRecords, once the sheet names are known.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Pivot;
using Aspose.Ss;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace Aspose.Cells.Xls
{
	internal class Biff7Reader : XlsWorkbookReader
	{
		/// <summary>
		/// Raw extern-sheet strings from the workbook globals, in record order. The string at
		/// position i is later paired with ExternSheets[i].
		/// </summary>
		internal readonly List<string> ExternStringSheets;

		/// <summary>
		/// Stack of pairs used while converting nested memory-area tokens: even slots hold the
		/// source bytes still to consume, odd slots hold the output position of the reserved 2-byte
		/// size field. Twelve slots allow six nesting levels.
		/// </summary>
		internal readonly int[] tMem = new int[12];

		/// <summary>
		/// Set once any code page has been applied. After that, font records can no longer replace
		/// the encoding with the default.
		/// </summary>
		private bool HasCodePage;

		/// <summary>
		/// Encoding used for every 8-bit and length-prefixed string this reader decodes.
		/// </summary>
		internal Encoding encoding;

		/// <summary>
		/// One 16-bit value per defined name, captured by KeepExtRefOfName in name-record order. A
		/// value of 1 or more is a one-based index into ExternStringSheets.
		/// </summary>
		private readonly List<int> NameExtRefIndexes;

		/// <summary>
		/// Guards ProcessExternalSheetRecords so that it runs only once.
		/// </summary>
		private bool IsExternStringSheetsProcessed;

		/// <summary>
		/// One list per extern-sheet record read inside the current sheet. Element 0 is the
		/// resolved ExternSheets index, and any later elements are supbook extern-name indexes, in
		/// the order their records followed.
		/// </summary>
		private List<IntArrayList> extSheetList;

		/// <summary>
		/// ExternSheets index of an internal-supbook entry with both sheet numbers 65535. It is
		/// created lazily and used as the fallback target for references that cannot be resolved.
		/// </summary>
		private int errorRefIndex;

		private const int DefaultCodePage = 1251;

		/// <summary>
		/// Font copied onto form controls that carry text. It is looked up once and then reused for
		/// every later control.
		/// </summary>
		private Aspose.Cells.Font _controlFont;

		/// <summary>
		/// Read cursor into formulaData for the token stream that is being converted.
		/// </summary>
		internal int pos;

		/// <summary>
		/// Read cursor into the array-constant data that follows the token stream in formulaData.
		/// </summary>
		internal int m_ArrayPos;

		/// <summary>
		/// Top of the tMem stack. The value -2 means the stack is empty, and each push adds 2.
		/// </summary>
		internal int tMenPos = -2;

		/// <summary>
		/// Source formula bytes held for the duration of one ConvertFormula call.
		/// </summary>
		internal byte[] formulaData;

		internal Biff7Reader(Workbook excelApp, LoadOptions opts, int biffVersion)
			: base(excelApp, opts, biffVersion)
		{
			// Starts from the default code page; a later code-page record can replace it through
			// InitCodePage.
			encoding = Encoding.GetEncoding(1251);
			if (excelApp.Settings.Region == CountryCode.China)
			{
				// For the China region setting, the region's own encoding replaces the default.
				encoding = excelApp.Settings.FormatRelInfo.GetRegionEncoding();
			}
			ExternStringSheets = new List<string>();
			excelApp.Worksheets.MaxTabId = 0;
			NameExtRefIndexes = new List<int>();
			extSheetList = new List<IntArrayList>();
		}

		internal override bool ReadFilePass(DataInStream stream)
		{
			// Reads the 4-byte record body, then decrypts the stream from offset 0 onward.
			ReadRecordData(stream, 4);
			DecryptBiff7(stream, 0);
			return true;
		}

		internal override int GetSizeOfBuiltinName()
		{
			// Built-in names in this format are identified by a single byte.
			return 1;
		}

		/// <summary>
		/// Reads a 6-byte area: 16-bit first and last rows, then 8-bit first and last columns. The
		/// one-element offset0 array serves as a by-reference cursor and is advanced by 6. Example:
		/// bytes 00 00 09 00 01 03 give rows 0 to 9 and columns 1 to 3.
		/// </summary>
		internal override CellArea ReadRef(byte[] recordData, int[] offset0)
		{
			int offset = offset0[0];
			CellArea result = default(CellArea);
			result.StartRow = BitConverter.ToUInt16(recordData, offset);
			result.EndRow = BitConverter.ToUInt16(recordData, offset + 2);
			result.StartColumn = recordData[offset + 4];
			result.EndColumn = recordData[offset + 5];
			offset += 6;
			offset0[0] = offset;
			return result;
		}

		/// <summary>
		/// Appends sqrefCount areas in the same 6-byte layout as ReadRef and leaves offset0 just
		/// past the last one. A count of zero adds nothing and leaves the cursor unchanged.
		/// </summary>
		internal override void ReadRefs(byte[] recordData, int[] offset0, int sqrefCount, ArrayList list)
		{
			int offset = offset0[0];
			int index = 0;
			while (index < sqrefCount)
			{
				CellArea value = default(CellArea);
				value.StartRow = BitConverter.ToUInt16(recordData, offset);
				value.EndRow = BitConverter.ToUInt16(recordData, offset + 2);
				value.StartColumn = recordData[offset + 4];
				value.EndColumn = recordData[offset + 5];
				offset += 6;
				list.Add(value);
				index++;
			}
			offset0[0] = offset;
		}

		internal override void ReadExternSheetRecordInSheet(DataInStream stream)
		{
			// Zero means the fallback entry has not been created yet.
			if (errorRefIndex == 0)
			{
				errorRefIndex = sheets.ExternSheets.FindIndex(sheets.InternalSupbook, 65535, 65535, addExternalSheetIfNotExists: true);
			}
			// Extern-sheet lists are per sheet, so each new sheet starts from an empty list before
			// the record chain is read.
			extSheetList = new List<IntArrayList>();
			ReadExternSheetRecordInSheet0(stream);
		}

		[JavaThrows(false)]
		internal void ReadExternSheetRecordInSheet0(DataInStream stream)
		{
			try
			{
				IntArrayList intArrayList = new IntArrayList();
				ReadRecordData(stream, 1);
				int offset = 0;
				int size = RecordData[offset];
				offset++;
				// The length byte is overridden: all bytes after it are decoded as the sheet
				// string.
				size = RecordLength - 1;
				string sheetName = encoding.GetString(RecordData, offset, size);
				SupbookData supbookData = new SupbookData();
				// Unresolved strings, including those of one character or none, keep the fallback
				// error entry on the internal supbook.
				int externSheetIndex = errorRefIndex;
				int supbookIndex = sheets.InternalSupbook;
				int firstSheet = 65535;
				int lastSheet = 65535;
				if (sheetName.Length > 1)
				{
					if (sheetName[0] == '\u0003')
					{
						sheetName = sheetName.Substring(1);
						Worksheet sheetByCodeName = sheets[sheetName];
						if (sheetByCodeName != null)
						{
							int sheetIndex = sheetByCodeName.Index;
							externSheetIndex = sheets.ExternSheets.FindIndex(supbookIndex, sheetIndex, sheetIndex, addExternalSheetIfNotExists: true);
							supbookData = sheets.SupbookList[supbookIndex];
						}
					}
					else
					{
						int markIndex = sheetName.IndexOf('\u0003');
						int bracketIndex = sheetName.IndexOf(']');
						supbookData = new SupbookData();
						if (markIndex != -1 && bracketIndex == -1)
						{
							supbookData.m_encodedURL = sheetName;
							supbookData.Type = SupbookType.DDELink;
							firstSheet = (lastSheet = 65534);
							markIndex = sheets.SupbookList.CheckExist(supbookData);
							if (markIndex == -1)
							{
								sheets.SupbookList.Add(supbookData);
								supbookIndex = sheets.SupbookList.Count - 1;
							}
							else
							{
								supbookIndex = markIndex;
								supbookData = sheets.SupbookList[markIndex];
							}
							externSheetIndex = sheets.ExternSheets.FindIndex(supbookIndex, firstSheet, lastSheet, addExternalSheetIfNotExists: true);
						}
						else if (bracketIndex != -1)
						{
							// External-workbook form. The URL is the text before ']' with '['
							// removed, and the sheet name is the rest. When a leading quote is
							// present, the trailing character is dropped as well. Example:
							// "'[a.xls]S1'" gives URL "a.xls" and sheet "S1".
							int start = ((sheetName[0] == '\'') ? 1 : 0);
							markIndex = sheetName.IndexOf(']');
							string encodedUrl = sheetName.Substring(start, markIndex - start).Replace("[", "");
							string externSheetName = sheetName.Substring(markIndex + 1, sheetName.Length - markIndex - start - 1);
							supbookIndex = sheets.SupbookList.CheckExistEncodedUrl(encodedUrl);
							supbookData = null;
							if (supbookIndex == -1)
							{
								supbookData = new SupbookData(SupbookType.External);
								supbookData.m_encodedURL = encodedUrl;
								sheets.SupbookList.Add(supbookData);
								supbookIndex = sheets.SupbookList.Count - 1;
							}
							else
							{
								supbookData = sheets.SupbookList[supbookIndex];
							}
							int externSheetPos = supbookData.GetSheetIndex(externSheetName);
							if (externSheetPos == -1)
							{
								// An unknown sheet name is appended to the supbook's sheet list,
								// and its new position becomes the sheet index used for the
								// extern-sheet entry.
								int count = (supbookData.SheetNamesList?.Length).GetValueOrDefault();
								string[] names = new string[count + 1];
								if (count != 0)
								{
									Array.Copy(supbookData.SheetNamesList, 0, names, 0, supbookData.SheetNamesList.Length);
								}
								names[count] = externSheetName;
								supbookData.SheetNamesList = names;
								externSheetPos = count;
							}
							externSheetIndex = sheets.ExternSheets.FindIndex(supbookIndex, externSheetPos, externSheetPos, addExternalSheetIfNotExists: true);
						}
						else
						{
							// Any other string is handed to the formula sheet-name parser, which
							// returns the extern-sheet index and the supbook index.
							int[] parsed = FormulaHelper.ParseSheetName(sheets, sheetName, false, -1);
							externSheetIndex = parsed[0];
							supbookIndex = parsed[1];
							supbookData = sheets.SupbookList[supbookIndex];
						}
					}
				}
				// Element 0 of the list is the extern-sheet index. Extern names read below are
				// appended after it, so a formula's one-based name number indexes the list
				// directly.
				intArrayList.Add(externSheetIndex);
				extSheetList.Add(intArrayList);
				while (true)
				{
					int recordType = biffInStream.ReadHeader();
					// Each record of type 35 becomes an extern name on the resolved supbook,
					// unless a name with the same text already exists, in which case the existing
					// index is reused.
					if (recordType == 35)
					{
						biffInStream.ReadRecordData();
						if (supbookData != null)
						{
							ExternName externName = new ExternName(supbookData);
							externName.Grbit = biffInStream.ReadUShort0();
							externName.ReServed = biffInStream.ReadInt0();
							if (externName.IsBuiltIn)
							{
								biffInStream.SkipUnused(2);
								externName.BuiltInIndex = biffInStream.ReadByte0();
								// Maps built-in name numbers 0 to 13 to their fixed names. Other
								// numbers leave Name unset.
								switch (externName.BuiltInIndex)
								{
								case 0:
									externName.Name = "CONSOLIDATE_AREA";
									break;
								case 1:
									externName.Name = "AUTO_OPEN";
									break;
								case 2:
									externName.Name = "AUTO_CLOSE";
									break;
								case 3:
									externName.Name = "EXTRACT";
									break;
								case 4:
									externName.Name = "DATABASE";
									break;
								case 5:
									externName.Name = "CRITERIA";
									break;
								case 6:
									externName.Name = "PRINT_AREA";
									break;
								case 7:
									externName.Name = "PRINT_TITLES";
									break;
								case 8:
									externName.Name = "RECORDER";
									break;
								case 9:
									externName.Name = "DATA_FORM";
									break;
								case 10:
									externName.Name = "AUTO_ACTIVATE";
									break;
								case 11:
									externName.Name = "AUTO_DEACTIVATE";
									break;
								case 12:
									externName.Name = "SHEET_TITLE";
									break;
								case 13:
									externName.Name = "_FILTERDATABASE";
									break;
								}
							}
							else
							{
								TOffset[0] = biffInStream.Pos;
								externName.Name = Read8BitString(biffInStream.RecordData, TOffset);
							}
							// Match is case-insensitive, so duplicate names share a single entry.
							int nameIndex = supbookData.FindExternName(externName.Name, -1, caseInsensitive: true);
							if (nameIndex == -1)
							{
								supbookData.ExternNameList.Add(externName);
								nameIndex = supbookData.ExternNameList.Count - 1;
							}
							intArrayList.Add(nameIndex);
						}
						continue;
					}
					if (recordType == 23)
					{
						// Rewinds over the 2-byte type so that the recursive call can read this
						// record itself.
						biffInStream.Seek(-2);
						ReadExternSheetRecordInSheet0(stream);
						continue;
					}
					// Records of types 89 and 90 are skipped over without being processed.
					if (recordType == 89 || recordType == 90)
					{
						biffInStream.Seek(biffInStream.RecordLength);
						continue;
					}
					// Any other record ends the chain. The header is pushed back so the caller
					// reads it next.
					biffInStream.SeekBackHeader();
					break;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Workbook-level extern-sheet record. The string is only stored here and resolved later in
		/// ProcessExternalSheetRecords. A placeholder ExternSheets entry is added at the same
		/// position so the two lists stay aligned.
		/// </summary>
		internal override void ReadExternSheetRecord(DataInStream stream)
		{
			InitInternalSupbook();
			ReadRecordData(stream, 1);
			int offset = 0;
			int size = RecordData[offset];
			offset++;
			size = RecordLength - 1;
			string sheetName = encoding.GetString(RecordData, offset, size);
			ExternStringSheets.Add(sheetName);
			// A string holding only "\0" becomes a fixed 65534 entry. Every other string gets a
			// 0,0,0 placeholder that is overwritten later.
			if (sheetName == "\0")
			{
				sheets.ExternSheets.AddREF(0, 65534, 65534);
			}
			else
			{
				sheets.ExternSheets.AddREF(0, 0, 0);
			}
		}

		/// <summary>
		/// After the sheets exist, each defined name is given a sheet scope. The chosen extern
		/// string is looked up by name, and the name gets the sheet's one-based index. This
		/// requires NameExtRefIndexes to hold one entry for every name in m_Names.
		/// </summary>
		internal override void ReadBoundsheetRecords(DataInStream stream)
		{
			base.ReadBoundsheetRecords(stream);
			for (int i = 0; i < sheets.m_Names.Count; i++)
			{
				Name name = sheets.m_Names[i];
				// The name's own one-based SheetIndex is the fallback. The extern reference
				// captured from the name record, when it is 1 or more, takes precedence.
				int externIndex = name.SheetIndex - 1;
				int extRef = NameExtRefIndexes[i];
				if (extRef >= 1)
				{
					externIndex = extRef - 1;
				}
				if (externIndex >= 0 && externIndex < ExternStringSheets.Count)
				{
					string sheetName = ExternStringSheets[externIndex];
					if (sheetName[0] == '\u0003')
					{
						sheetName = sheetName.Substring(1);
					}
					Worksheet worksheet = sheets[sheetName];
					if (worksheet != null)
					{
						name.Props.SheetIndex = worksheet.Index + 1;
					}
				}
			}
		}

		internal override void KeepExtRefOfName()
		{
			// Saves the 16-bit extern-sheet reference stored at byte 6 of the current name record,
			// for later use by ReadBoundsheetRecords and ProcessExternalSheetRecords.
			NameExtRefIndexes.Add(BitConverter.ToUInt16(recordData, 6));
		}

		/// <summary>
		/// Overwrites the placeholder ExternSheets entries made by ReadExternSheetRecord with real
		/// supbook and sheet numbers. It then gives sheet scope to names that had none. Runs once
		/// per reader.
		/// </summary>
		internal override void ProcessExternalSheetRecords()
		{
			if (IsExternStringSheetsProcessed)
			{
				return;
			}
			for (int i = 0; i < ExternStringSheets.Count; i++)
			{
				string externStringSheet = ExternStringSheets[i];
				int start = 0;
				// An optional leading quote is skipped before checking for a marker character.
				if (externStringSheet[start] == '\'')
				{
					start++;
				}
				if (externStringSheet[start] == '\u0003')
				{
					externStringSheet = externStringSheet.Substring(1);
					Worksheet sheetByCodeName = sheets[externStringSheet];
					if (sheetByCodeName != null)
					{
						ExternalSheet externalSheet = sheets.ExternSheets[i];
						externalSheet.FirstSheet = (ushort)sheetByCodeName.Index;
						externalSheet.LastSheet = externalSheet.FirstSheet;
					}
				}
				else
				{
					if (externStringSheet[start] != '\u0001' || externStringSheet.IndexOf(']') == -1)
					{
						continue;
					}
					int bracketIndex = externStringSheet.IndexOf(']');
					string encodedUrl = externStringSheet.Substring(start, bracketIndex - start).Replace("[", "");
					string sheetName = externStringSheet.Substring(bracketIndex + 1, externStringSheet.Length - bracketIndex - start - 1);
					int supbookIndex = sheets.SupbookList.CheckExistEncodedUrl(encodedUrl);
					SupbookData supbookData;
					if (supbookIndex == -1)
					{
						supbookData = new SupbookData(SupbookType.External);
						supbookData.m_encodedURL = encodedUrl;
						sheets.SupbookList.Add(supbookData);
						supbookIndex = sheets.SupbookList.Count - 1;
					}
					else
					{
						supbookData = sheets.SupbookList[supbookIndex];
					}
					int sheetIndex = supbookData.GetSheetIndex(sheetName);
					if (sheetIndex == -1)
					{
						// A sheet name not yet known to the supbook is appended to its sheet list,
						// following the same rule as ReadExternSheetRecordInSheet0.
						int count = (supbookData.SheetNamesList?.Length).GetValueOrDefault();
						string[] names = new string[count + 1];
						if (count != 0)
						{
							Array.Copy(supbookData.SheetNamesList, 0, names, 0, supbookData.SheetNamesList.Length);
						}
						names[count] = sheetName;
						supbookData.SheetNamesList = names;
						sheetIndex = count;
					}
					ExternalSheet externalSheet = sheets.ExternSheets[i];
					externalSheet.SupbookIndex = (ushort)supbookIndex;
					externalSheet.FirstSheet = (ushort)sheetIndex;
					externalSheet.LastSheet = externalSheet.FirstSheet;
				}
			}
			for (int j = 0; j < NameExtRefIndexes.Count; j++)
			{
				int extRef = NameExtRefIndexes[j];
				Name name = sheets.m_Names[j];
				// A name with SheetIndex 0 and a positive extern reference takes that entry's
				// first sheet, stored one-based.
				if (name.SheetIndex == 0 && extRef > 0)
				{
					ExternalSheet externalSheet2 = sheets.ExternSheets[extRef - 1];
					if (externalSheet2 != null)
					{
						name.SheetIndex = externalSheet2.FirstSheet + 1;
					}
				}
			}
			IsExternStringSheetsProcessed = true;
		}

		/// <summary>
		/// Applies a code page. A call with isFont set only installs the default 1251 when no code
		/// page has been applied yet. Example: a code-page record processed first sets HasCodePage,
		/// and every later font call returns without changing anything.
		/// </summary>
		internal override void InitCodePage(int v, bool isFont)
		{
			if (isFont)
			{
				if (HasCodePage)
				{
					return;
				}
				v = 1251;
			}
			encoding = Encoding.GetEncoding(v);
			HasCodePage = true;
		}

		/// <summary>
		/// Parses a drawing-object record. Its layout is the object type at byte 4, flags at byte
		/// 8, eight 16-bit anchor values (column or row, then offset) starting at byte 10, and the
		/// macro size at byte 26, with type-specific data from byte 34. The shape is created,
		/// anchored and added to the sheet, and then handed to a type-specific reader.
		/// </summary>
		internal override void ReadObj(DataInStream stream)
		{
			ReadRecordData(stream, 4);
			int offset = 0;
			offset += 4;
			int objType = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			offset += 2;
			int flags = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int firstCol = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int firstColOffset = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int firstRow = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int firstRowOffset = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int lastCol = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int lastColOffset = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int lastRow = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int lastRowOffset = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int cbMacro = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			offset += 6;
			// CreateShape returns null only when a picture record is too short to classify. Such
			// an object is dropped entirely.
			Shape shape = CreateShape(objType);
			if (shape == null)
			{
				return;
			}
			// With an autofilter present, a combo box lying on the filter's first row and within
			// its columns is left out of m_Shapes. Example: a first column of 255 with a last
			// column of 0 is read as spanning up to column 256.
			if (shape.MsoDrawingType == MsoDrawingType.ComboBox && base.sheet.HasAutofilter)
			{
				Range range = new Range(base.sheet.AutoFilter.rangeArea, base.sheet.Cells);
				int left = firstCol;
				int right = lastCol;
				if (left == 255 && right == 0)
				{
					right = 256;
				}
				if (firstRow == range.Area.StartRow && lastRow == range.Area.StartRow + 1 && right - left >= 1 && right <= range.Area.EndColumn + 1 && left >= range.Area.StartColumn)
				{
					return;
				}
			}
			shape.SetLocation2003(PlacementType.MoveAndSize, firstRow, firstRowOffset, firstCol, firstColOffset, lastRow, lastRowOffset, lastCol, lastColOffset);
			base.sheet.m_Shapes.Add(shape);
			// Flag bits: 0x10 sets locked, a clear 0x200 bit hides the shape, and 0x400 makes it
			// printable.
			if ((flags & 0x10) != 0)
			{
				shape.IsLocked = true;
			}
			if ((flags & 0x200) == 0)
			{
				shape.IsHidden = true;
			}
			if ((flags & 0x400) != 0)
			{
				shape.IsPrintable = true;
			}
			switch (objType)
			{
			case 1:
				offset = ReadLineShape(shape, offset);
				break;
			case 2:
			case 3:
			case 4:
			case 5:
				offset = ReadShapeCommon(shape, offset, fText: false, fName: true, cbMacro);
				break;
			case 6:
				offset = ReadShapeCommon(shape, offset, fText: true, fName: true, cbMacro);
				break;
			case 7:
			case 14:
				offset = ReadShapeCommon(shape, offset, fText: true, fName: true, cbMacro);
				break;
			case 11:
			case 12:
			case 19:
				offset = ReadFormShapeCommon(shape, offset, fText: true, fName: true, cbMacro);
				break;
			case 17:
				offset = ReadFormShapeCommon(shape, offset, fText: false, fName: true, cbMacro);
				break;
			case 8:
				ReadPicture(shape, offset, stream, cbMacro);
				break;
			case 9:
				offset = ReadShapeCommon(shape, offset, fText: false, fName: true, cbMacro);
				break;
			case 20:
				break;
			}
			// Chart objects are followed in the stream by their own records, which the chart
			// reader consumes right away.
			if (objType == 5)
			{
				new Biff7ChartReader(this, stream, sheets, base.sheet, ((ChartShape)shape).Chart).ReadChart();
			}
		}

		private void ReadComboBox(Aspose.Cells.Drawing.ComboBox comboBox, int offset)
		{
			int position = RecordLength - 16;
			int first = BitConverter.ToUInt16(recordData, position);
			position += 2;
			int second = BitConverter.ToUInt16(recordData, position);
		}

		/// <summary>
		/// Reads the picture or OLE part of a type-8 object. If the next record has type 127, its
		/// image bytes are collected across that record and any continuation records, and stored on
		/// the shape. If the next record is of another type, the stream is rewound so that record
		/// is read normally.
		/// </summary>
		private void ReadPicture(Shape shape, int offset, DataInStream stream, int cbMacro)
		{
			offset = ReadShapeCommon(shape, offset, fText: false, fName: false, cbMacro);
			byte[] buffer = new byte[2];
			if (shape.MsoDrawingType == MsoDrawingType.Picture)
			{
				// A nonzero value at this position means a formula is stored after the name.
				int hasFormula = BitConverter.ToInt32(recordData, offset + 6);
				base.sheet.InitPictures().Add((Picture)shape);
				offset += 16;
				if (offset < recordData.Length)
				{
					int nameLength = recordData[offset];
					if (nameLength != 0)
					{
						if (offset + nameLength + 1 > length)
						{
							return;
						}
						TOffset[0] = offset;
						string name = Read8BitString(recordData, TOffset);
						shape.Name = name;
						offset = TOffset[0];
						if (!string.IsNullOrEmpty(name))
						{
							// The length byte and the name together are padded to at least 4 bytes
							// and otherwise to an even length. Example: "AB" takes 3 bytes plus 1
							// pad byte, and "Photo" takes 6 bytes with no pad.
							int paddedLength = name.Length + 1;
							if (paddedLength <= 4)
							{
								offset += 4 - paddedLength;
							}
							else
							{
								offset += paddedLength % 2;
							}
						}
					}
				}
				if (hasFormula != 0 && offset + 2 < length)
				{
					// The formula's 16-bit size comes first and its tokens start 6 bytes later.
					// Both are joined into a size-prefixed buffer, converted, and stored without
					// the 2-byte prefix as the camera source range.
					int formulaSize = BitConverter.ToInt16(recordData, offset);
					if (formulaSize + 6 + offset <= length)
					{
						byte[] formula = new byte[formulaSize + 2];
						Buffer.BlockCopy(recordData, offset, formula, 0, 2);
						Buffer.BlockCopy(recordData, offset + 6, formula, 2, formulaSize);
						formula = ConvertFormula(formula);
						byte[] parsed = new byte[formula.Length - 2];
						Array.Copy(formula, 2, parsed, 0, parsed.Length);
						((Picture)shape).m_CameraSourceRange = parsed;
						((Picture)shape).IsManualSetFormula = true;
					}
				}
			}
			else
			{
				base.sheet.InitOleObjects().Add((OleObject)shape);
				offset += 6;
				int oleFlags = BitConverter.ToInt32(recordData, offset);
				offset += 6;
				offset += 4;
				int nameMarker = BitConverter.ToInt32(recordData, offset);
				// A name is read only when the 32-bit value here is not 5.
				if (nameMarker != 5)
				{
					int nameLength = recordData[offset];
					if (nameLength != 0)
					{
						TOffset[0] = offset;
						string oleName = Read8BitString(recordData, TOffset);
						if (!string.IsNullOrEmpty(oleName) && oleName[0] != 0)
						{
							shape.Name = oleName;
						}
						offset = TOffset[0];
					}
				}
				offset += 12;
				if (offset < length)
				{
					int progIdLength = BitConverter.ToInt16(recordData, offset);
					// If the declared ProgID length would run past the record, the length is
					// re-read 6 bytes earlier and the shape is made visible.
					if (progIdLength != 0 && progIdLength + offset > length)
					{
						if (shape.IsHidden)
						{
							shape.IsHidden = false;
						}
						offset -= 6;
						progIdLength = BitConverter.ToInt16(recordData, offset);
					}
					offset += 2;
					if (progIdLength != 0 && progIdLength + offset < length)
					{
						TOffset[0] = offset;
						((OleObject)shape).ProgID = Read16BitString(recordData, TOffset, progIdLength);
						offset = TOffset[0];
					}
				}
				// The object id is always taken from the last 4 bytes of the record.
				int id = BitConverter.ToInt32(recordData, length - 4);
				((OleObject)shape).ID = id;
			}
			int recordType = stream.ReadUShort(buffer);
			if (recordType != 127)
			{
				stream.SeekFromCurrent(-2);
				return;
			}
			ReadRecordData(stream, 8);
			offset = 0;
			// Image header: a 16-bit format, a 16-bit environment value and a 32-bit data size,
			// followed by the data itself.
			int imageFormat = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int environment = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int dataSize = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			byte[] imageData = null;
			int writePos = 0;
			int widthHiMetric = -1;
			int heightHiMetric = -1;
			System.IO.MemoryStream imageStream = new System.IO.MemoryStream();
			// Format 9 carries 12 bytes of its own header. They are replaced by a 54-byte file
			// header holding the total size (data minus 12, plus 54), the dimensions copied from
			// the record, and the size of the pixel data. Data of fewer than 12 bytes produces no
			// image.
			if (imageFormat == 9)
			{
				if (dataSize < 12)
				{
					return;
				}
				int bmpLength = dataSize - 12 + 54;
				byte[] header = new byte[54];
				header[0] = 66;
				header[1] = 77;
				Array.Copy(BitConverter.GetBytes(bmpLength), 0, header, 2, 4);
				writePos = 10;
				header[writePos] = 54;
				writePos += 4;
				header[writePos] = 40;
				writePos += 4;
				Array.Copy(recordData, 12, header, writePos, 2);
				writePos += 4;
				Array.Copy(recordData, 14, header, writePos, 2);
				writePos += 4;
				header[writePos] = 1;
				writePos += 2;
				header[writePos] = 24;
				writePos += 2;
				writePos += 4;
				Array.Copy(BitConverter.GetBytes(bmpLength - 54), 0, header, writePos, 4);
				writePos += 4;
				writePos = 54;
				imageStream.Write(header, 0, writePos);
				dataSize -= 12;
				offset += 12;
			}
			else if (imageFormat == 2)
			{
				// Format 2 starts with a header whose 16-bit size is skipped. A zero size is
				// treated as 8 when the first 8 bytes are zero and the 32-bit value after them is
				// one of two recognised values. An 8-byte header also supplies width and height.
				int headerSize = BitConverter.ToInt16(recordData, offset);
				if (headerSize == 0 && offset + 12 < length)
				{
					long header = BitConverter.ToInt64(recordData, offset);
					if (header == 0L)
					{
						int mapMode = BitConverter.ToInt32(recordData, offset + 8);
						if (mapMode == 589825 || mapMode == 589824)
						{
							headerSize = 8;
						}
					}
				}
				if (headerSize == 8)
				{
					widthHiMetric = BitConverter.ToUInt16(recordData, offset + 2);
					heightHiMetric = BitConverter.ToUInt16(recordData, offset + 4);
				}
				offset += headerSize;
				dataSize -= headerSize;
			}
			if (dataSize < 0)
			{
				return;
			}
			// Copies the data in pieces. When the declared size runs past the current record, the
			// next record header and body are read and copying resumes at its offset 0. The loop
			// stops early if a piece would fall outside the buffer.
			while (dataSize > 0)
			{
				int chunk = length - offset;
				if (chunk > dataSize)
				{
					chunk = dataSize;
				}
				if (offset < 0 || chunk < 0 || offset + chunk > recordData.Length)
				{
					break;
				}
				imageStream.Write(recordData, offset, chunk);
				dataSize -= chunk;
				if (dataSize > 0)
				{
					recordType = stream.ReadUShort(buffer);
					ReadRecordData(stream, 0);
					offset = 0;
				}
			}
			imageData = imageStream.ToArray();
			if (shape.MsoDrawingType == MsoDrawingType.Picture)
			{
				((Picture)shape).InternalData = imageData;
				// Sizes are only derived for WMF images that have no width yet. The header values
				// are divided by 2.54 and by 1000 and then multiplied by CellsHelper.DPI, so a
				// value of 2540 becomes exactly one DPI unit.
				if (widthHiMetric > 0 && heightHiMetric > 0)
				{
					Aspose.Cells.MsoDrawing.AbstractRefImage bse = ((Picture)shape).Bse;
					if (bse.ImageType == ImageType.Wmf && bse.Width <= 0)
					{
						bse.Width = (int)((double)widthHiMetric / 2.54 / 1000.0 * CellsHelper.DPI);
						bse.Height = (int)((double)heightHiMetric / 2.54 / 1000.0 * CellsHelper.DPI);
					}
				}
			}
			else
			{
				((OleObject)shape).ImageData = imageData;
			}
		}

		/// <summary>
		/// Maps the object type number to a new shape. Unknown numbers give a generic drawing. Type
		/// 5 also registers a new chart on the sheet and returns its chart object.
		/// </summary>
		private Shape CreateShape(int type)
		{
			switch (type)
			{
			case 0:
				return new GroupShape(base.sheet.InitShapes());
			case 1:
				return new LineShape(base.sheet.InitShapes());
			case 2:
				return new RectangleShape(base.sheet.InitShapes());
			case 3:
				return new Aspose.Cells.Drawing.Oval(base.sheet.InitShapes());
			case 4:
				return new ArcShape(base.sheet.InitShapes());
			case 5:
			{
				Aspose.Cells.Charts.Chart chart = new Aspose.Cells.Charts.Chart(base.sheet);
				base.sheet.m_Charts.Add(chart);
				return chart.ChartObject;
			}
			case 6:
				return new Aspose.Cells.Drawing.TextBox(base.sheet.InitShapes());
			case 7:
				return new Aspose.Cells.Drawing.Button(base.sheet.InitShapes());
			case 8:
			{
				// A type-8 record shorter than 54 bytes yields null, and the object is skipped.
				if (54 > RecordLength)
				{
					return null;
				}
				int hasOleData = BitConverter.ToInt32(recordData, 50);
				// When the value at byte 50 is nonzero and the compound file has a storage named
				// "MBD" plus the 8-hex-digit id taken from the record's last 4 bytes, the object
				// is an OleObject. Otherwise it is a plain picture.
				if (hasOleData != 0 && CompoundFile != null)
				{
					int objectId = BitConverter.ToInt32(recordData, length - 4);
					string actualStorageName = "MBD" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStrX8(objectId);
					MemoryStorage storage = CompoundFile.Root.GetStorage(actualStorageName);
					if (storage != null)
					{
						return new OleObject(base.sheet.InitShapes());
					}
				}
				return new Picture(base.sheet.InitShapes());
			}
			case 9:
				return new Aspose.Cells.Drawing.Polygon(base.sheet.InitShapes());
			case 11:
				return new Aspose.Cells.Drawing.CheckBox(base.sheet.InitShapes());
			case 12:
				return new RadioButton(base.sheet.InitShapes());
			case 13:
				return new Aspose.Cells.Drawing.TextBox(base.sheet.InitShapes());
			case 14:
				return new Aspose.Cells.Drawing.Label(base.sheet.InitShapes());
			case 15:
				return new DialogBox(base.sheet.InitShapes());
			case 16:
				return new Spinner(base.sheet.InitShapes());
			case 17:
				return new ScrollBar(base.sheet.InitShapes());
			case 18:
				return new ListBox(base.sheet.InitShapes());
			case 19:
				return new GroupBox(base.sheet.InitShapes());
			case 20:
				return new Aspose.Cells.Drawing.ComboBox(base.sheet.InitShapes());
			default:
				return new CellsDrawing(base.sheet.InitShapes());
			}
		}

		/// <summary>
		/// Reads the line format, then a 16-bit arrow word and a flip byte. Arrow word: the low
		/// nibble selects the arrow style, bits 4 to 7 the width and bits 8 to 11 the length.
		/// Example: 0x0112 gives a filled end arrow of medium width and medium length. Styles 3 and
		/// 4 apply the arrow at both ends. If the arrow word would run past the record, the record
		/// length is returned.
		/// </summary>
		private int ReadLineShape(Shape shape, int offset)
		{
			offset = ReadShapeLine(shape, offset);
			if (offset + 2 > length)
			{
				return length;
			}
			int arrowFlags = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			LineFormat line = shape.Line;
			MsoArrowheadLength arrowLength = MsoArrowheadLength.Short;
			MsoArrowheadWidth arrowWidth = MsoArrowheadWidth.Narrow;
			switch ((arrowFlags & 0xF0) >> 4)
			{
			case 0:
				arrowWidth = MsoArrowheadWidth.Narrow;
				break;
			case 1:
				arrowWidth = MsoArrowheadWidth.Medium;
				break;
			case 2:
				arrowWidth = MsoArrowheadWidth.Wide;
				break;
			}
			switch ((arrowFlags & 0xF00) >> 8)
			{
			case 0:
				arrowLength = MsoArrowheadLength.Short;
				break;
			case 1:
				arrowLength = MsoArrowheadLength.Medium;
				break;
			case 2:
				arrowLength = MsoArrowheadLength.Long;
				break;
			}
			switch (arrowFlags & 0xF)
			{
			case 1:
				line.EndArrowheadStyle = MsoArrowheadStyle.ArrowOpen;
				line.EndArrowheadLength = arrowLength;
				line.EndArrowheadWidth = arrowWidth;
				break;
			case 2:
				line.EndArrowheadStyle = MsoArrowheadStyle.Arrow;
				line.EndArrowheadLength = arrowLength;
				line.EndArrowheadWidth = arrowWidth;
				break;
			case 3:
				line.BeginArrowheadStyle = MsoArrowheadStyle.ArrowOpen;
				line.EndArrowheadStyle = MsoArrowheadStyle.ArrowOpen;
				line.EndArrowheadLength = arrowLength;
				line.EndArrowheadWidth = arrowWidth;
				line.BeginArrowheadLength = arrowLength;
				line.BeginArrowheadWidth = arrowWidth;
				break;
			case 4:
				line.BeginArrowheadStyle = MsoArrowheadStyle.Arrow;
				line.EndArrowheadStyle = MsoArrowheadStyle.Arrow;
				line.EndArrowheadLength = arrowLength;
				line.EndArrowheadWidth = arrowWidth;
				line.BeginArrowheadLength = arrowLength;
				line.BeginArrowheadWidth = arrowWidth;
				break;
			}
			// Flip byte: 1 flips horizontally, 2 flips both ways, and 3 flips vertically.
			int flip = recordData[offset];
			switch (flip)
			{
			case 1:
				shape.IsFlippedHorizontally = true;
				break;
			case 2:
				shape.IsFlippedHorizontally = true;
				shape.IsFlippedVertically = true;
				break;
			case 3:
				shape.IsFlippedVertically = true;
				break;
			}
			offset += 2;
			return offset;
		}

		/// <summary>
		/// Reads 4 bytes: color index, style, weight and flags. Flag bit 0 makes the line
		/// automatic, and style 255 means no line. Otherwise the line is solid in the indexed
		/// color, with dash styles 1 to 4 and weights 0 to 3 mapped to 0.25, 1, 2 and 3 points. The
		/// cursor always advances by exactly 4.
		/// </summary>
		private int ReadShapeLine(Shape shape, int offset)
		{
			int color = recordData[offset];
			offset++;
			int style = recordData[offset];
			offset++;
			int weight = recordData[offset];
			offset++;
			int flags = recordData[offset];
			offset++;
			if ((flags & 1) != 0)
			{
				shape.Line.FillType = FillType.Automatic;
				return offset;
			}
			LineFormat line = shape.Line;
			if (style == 255)
			{
				line.FillType = FillType.None;
				return offset;
			}
			line.FillType = FillType.Solid;
			line.SolidFill.InternalColor.SetInnerColor(ColorType.IndexedColor, color);
			switch (style)
			{
			case 1:
				line.DashStyle = MsoLineDashStyle.Dash;
				break;
			case 2:
				line.DashStyle = MsoLineDashStyle.RoundDot;
				break;
			case 3:
				line.DashStyle = MsoLineDashStyle.DashDot;
				break;
			case 4:
				line.DashStyle = MsoLineDashStyle.DashDotDot;
				break;
			}
			switch (weight)
			{
			case 0:
				line.Weight = 0.25;
				break;
			case 1:
				line.Weight = 1.0;
				break;
			case 2:
				line.Weight = 2.0;
				break;
			case 3:
				line.Weight = 3.0;
				break;
			}
			return offset;
		}

		/// <summary>
		/// Reads 4 bytes: back color, fore color, pattern and flags. Flag bit 0 or pattern 0 leaves
		/// the fill as it is. Pattern 1 gives a solid fill in the fore color, and patterns 2 to 18
		/// become pattern fills with both colors. Any other pattern leaves the fill unchanged.
		/// </summary>
		private int ReadShapeFill(Shape shape, int offset)
		{
			int backColor = recordData[offset];
			offset++;
			int foreColor = recordData[offset];
			offset++;
			int pattern = recordData[offset];
			offset++;
			int flags = recordData[offset];
			offset++;
			if ((flags & 1) != 0)
			{
				return offset;
			}
			FillFormat fill = shape.Fill;
			switch (pattern)
			{
			case 0:
				return offset;
			case 1:
				fill.FillType = FillType.Solid;
				fill.SolidFill.InternalColor.SetInnerColor(ColorType.IndexedColor, foreColor);
				return offset;
			default:
			{
				FillPattern fillPattern = ToPattern(pattern);
				if (fillPattern != FillPattern.Unknown)
				{
					fill.FillType = FillType.Pattern;
					fill.PatternFill.Pattern = fillPattern;
					fill.PatternFill.ForeInternalColor.SetInnerColor(ColorType.IndexedColor, foreColor);
					fill.PatternFill.BackInternalColor.SetInnerColor(ColorType.IndexedColor, backColor);
				}
				break;
			}
			}
			return offset;
		}

		/// <summary>
		/// Maps pattern numbers 2 to 18 to fill patterns. Any other number gives Unknown, which
		/// ReadShapeFill ignores.
		/// </summary>
		private static FillPattern ToPattern(int fillType)
		{
			switch (fillType)
			{
			case 2:
				return FillPattern.Gray50;
			case 3:
				return FillPattern.Gray70;
			case 4:
				return FillPattern.Gray25;
			case 5:
				return FillPattern.DarkHorizontal;
			case 6:
				return FillPattern.DarkVertical;
			case 7:
				return FillPattern.DarkDownwardDiagonal;
			case 8:
				return FillPattern.DarkUpwardDiagonal;
			case 9:
				return FillPattern.SmallCheckerBoard;
			case 10:
				return FillPattern.Trellis;
			case 11:
				return FillPattern.LightHorizontal;
			case 12:
				return FillPattern.LightVertical;
			case 13:
				return FillPattern.LightDownwardDiagonal;
			case 14:
				return FillPattern.LightUpwardDiagonal;
			case 15:
				return FillPattern.SmallGrid;
			case 16:
				return FillPattern.Gray30;
			case 17:
				return FillPattern.Gray20;
			case 18:
				return FillPattern.Gray10;
			default:
				return FillPattern.Unknown;
			}
		}

		/// <summary>
		/// Reads form controls (check box, radio button, group box, scroll bar). The fields run in
		/// this order: fill and line, frame flags, a type-specific block of fixed size, the
		/// optional padded name, the macro, the linked-cell formula, and the text. Radio buttons
		/// then continue with ReadPartRadioButton.
		/// </summary>
		private int ReadFormShapeCommon(Shape shape, int offset, bool fText, bool fName, int cbMacro)
		{
			offset = ReadShapeFill(shape, offset);
			offset = ReadShapeLine(shape, offset);
			int frameFlags = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			int radioValue = 0;
			if (shape.MsoDrawingType == MsoDrawingType.RadioButton)
			{
				offset += 10;
				radioValue = BitConverter.ToInt32(recordData, offset);
			}
			if (shape.MsoDrawingType == MsoDrawingType.CheckBox)
			{
				offset += 32;
			}
			else if (shape.MsoDrawingType == MsoDrawingType.GroupBox)
			{
				offset += 38;
			}
			else if (shape.MsoDrawingType == MsoDrawingType.ScrollBar)
			{
				// Scroll bar block: after 4 skipped bytes come seven 16-bit values (current,
				// minimum, maximum, increment, page change, horizontal flag, width), followed by 2
				// more skipped bytes.
				ScrollBar scrollBar = (ScrollBar)shape;
				offset += 4;
				scrollBar.SetInternalCurrentValue(BitConverter.ToUInt16(recordData, offset));
				offset += 2;
				scrollBar.m_min = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				scrollBar.m_max = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				scrollBar.m_incrementalChange = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				scrollBar.m_pageChange = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				scrollBar.IsHorizontal = BitConverter.ToUInt16(recordData, offset) == 1;
				offset += 2;
				scrollBar.Dx = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
				offset += 2;
			}
			else
			{
				offset += 34;
			}
			int nameLength = 0;
			if (fName)
			{
				TOffset[0] = offset;
				nameLength = recordData[offset];
				// On dialog sheets, a radio button whose second name byte is zero is not read as a
				// name. Its length byte is still kept, which affects the step back below.
				if (shape.MsoDrawingType == MsoDrawingType.RadioButton && base.sheet.Type == SheetType.Dialog && nameLength != 0 && recordData[offset + 1] == 0)
				{
					fName = false;
				}
				if (fName)
				{
					string name = Read8BitString(recordData, TOffset);
					offset = TOffset[0];
					if (offset < recordData.Length)
					{
						if (!string.IsNullOrEmpty(name))
						{
							shape.Name = name;
							// Padding as in ReadPicture: the length byte plus the name is padded
							// to 4 bytes, or else to an even length. An empty name costs 1 byte.
							int paddedLength = nameLength + 1;
							if (paddedLength <= 4)
							{
								offset += 4 - paddedLength;
							}
							else
							{
								offset += paddedLength % 2;
							}
						}
						else
						{
							offset++;
						}
					}
				}
			}
			// Without a name, the cursor moves back 2 bytes so the macro size is read from that
			// position.
			if (nameLength == 0)
			{
				offset -= 2;
			}
			int macroSize = BitConverter.ToInt16(recordData, offset);
			offset = offset + macroSize + 2;
			if (shape.MsoDrawingType != MsoDrawingType.GroupBox)
			{
				if (offset >= length)
				{
					return offset;
				}
				// The linked-cell block is a 16-bit block size, then the formula's 16-bit size,
				// then 4 skipped bytes, then the tokens. The tokens are converted with
				// ConvertFormula and stored without their size prefix. The cursor always moves
				// past the whole block.
				int linkSize = BitConverter.ToInt16(recordData, offset);
				int nextOffset = offset + linkSize + 2;
				if (linkSize != 0)
				{
					offset += 2;
					int formulaSize = BitConverter.ToInt16(recordData, offset);
					offset += 6;
					byte[] formula = new byte[2 + formulaSize];
					Buffer.BlockCopy(recordData, offset - 6, formula, 0, 2);
					Buffer.BlockCopy(recordData, offset, formula, 2, formulaSize);
					formula = ConvertFormula(formula);
					byte[] parsed = new byte[formula.Length - 2];
					Buffer.BlockCopy(formula, 2, parsed, 0, parsed.Length);
					shape.m_linkedCell = parsed;
				}
				offset = nextOffset;
			}
			int textLength = 0;
			if (fText)
			{
				textLength = BitConverter.ToInt16(recordData, offset);
				offset += 2;
				TOffset[0] = offset;
				string text = Read16BitString(recordData, TOffset, textLength);
				// Odd-length text is followed by one pad byte.
				offset = TOffset[0] + textLength % 2;
				if (_controlFont == null)
				{
					// Picks the first workbook font whose name is one of three UI font names.
					// Failing that, it creates a 9-point font, which is then cached for all later
					// controls.
					foreach (Aspose.Cells.Font font in sheets.Fonts)
					{
						switch (font.Name)
						{
						case "Tahoma":
						case "Segoe UI":
						case "Microsoft YaHei UI":
							_controlFont = font;
							break;
						}
						if (_controlFont != null)
						{
							break;
						}
					}
					if (_controlFont == null)
					{
						_controlFont = new Aspose.Cells.Font(sheets, null, false);
						_controlFont.fontName = "Microsoft YaHei UI";
						_controlFont.Size = 9;
					}
				}
				shape.TextBody.m_text = text;
				shape.Font.Name = _controlFont.Name;
				shape.Font.Size = _controlFont.Size;
				switch (shape.MsoDrawingType)
				{
				case MsoDrawingType.CheckBox:
				case MsoDrawingType.RadioButton:
					shape.TextVerticalAlignment = TextAlignmentType.Center;
					break;
				}
			}
			if (shape.MsoDrawingType == MsoDrawingType.RadioButton)
			{
				ReadPartRadioButton(shape, offset);
			}
			return offset;
		}

		/// <summary>
		/// Reads a checked byte and then a 16-bit flags value 6 bytes later. A clear bit 0 in those
		/// flags gives the button a shadow.
		/// </summary>
		private void ReadPartRadioButton(Shape shape, int offset)
		{
			RadioButton radioButton = (RadioButton)shape;
			bool isChecked = recordData[offset] != 0;
			radioButton.m_isChecked = isChecked;
			offset += 2;
			offset += 4;
			int flags = BitConverter.ToInt16(recordData, offset);
			if ((flags & 1) == 0)
			{
				shape.HasShadow = true;
			}
		}

		/// <summary>
		/// Reads shapes with an optional text part. The fields run in this order: fill and line, a
		/// 16-bit flags word, then the text header, name and macro. Last come the text and its run
		/// list, which assigns fonts to ranges of characters. If the line bytes would not fit, the
		/// record length is returned at once.
		/// </summary>
		private int ReadShapeCommon(Shape shape, int offset, bool fText, bool fName, int cbMacro)
		{
			offset = ReadShapeFill(shape, offset);
			if (offset + 4 > recordData.Length)
			{
				return recordData.Length;
			}
			offset = ReadShapeLine(shape, offset);
			int flags = BitConverter.ToInt16(recordData, offset);
			switch (shape.MsoDrawingType)
			{
			case MsoDrawingType.Rectangle:
			case MsoDrawingType.TextBox:
				// For rectangles and text boxes, flag bit 1 makes the shape a rounded rectangle,
				// and bit 2 adds a black shadow in the older shadow style.
				if ((flags & 1) != 0)
				{
					shape.AutoShapeType = AutoShapeType.RoundedRectangle;
				}
				if ((flags & 2) != 0)
				{
					shape.HasShadow = true;
					switch (shape.MsoDrawingType)
					{
					case MsoDrawingType.Rectangle:
					case MsoDrawingType.Oval:
					case MsoDrawingType.TextBox:
						shape.ShadowStyle.HasShadowObscured = true;
						shape.ShadowStyle.ForeColor = Color.Black;
						shape.Format.EffectContainer.Shadow2003 = true;
						break;
					}
				}
				break;
			case MsoDrawingType.Arc:
			{
				// For arcs, the low byte of the flags word is a flip code with the same meaning as
				// in ReadLineShape.
				int flip = recordData[offset];
				switch (flip)
				{
				case 1:
					shape.IsFlippedHorizontally = true;
					break;
				case 2:
					shape.IsFlippedHorizontally = true;
					shape.IsFlippedVertically = true;
					break;
				case 3:
					shape.IsFlippedVertically = true;
					break;
				}
				break;
			}
			}
			offset += 2;
			int textLength = 0;
			if (fText)
			{
				// Text header: the text length, skipped or unused words, an alignment word, a
				// rotation word, and 12 more skipped bytes. Alignment bits 1 to 3 set the
				// horizontal alignment and bits 4 to 6 the vertical. Example: 0x24 gives 2 and 2,
				// so the text is centered both ways.
				textLength = BitConverter.ToInt16(recordData, offset);
				offset += 2;
				offset += 2;
				int reserved1 = BitConverter.ToInt16(recordData, offset);
				offset += 2;
				int reserved2 = BitConverter.ToInt16(recordData, offset);
				offset += 2;
				offset += 2;
				int alignFlags = BitConverter.ToInt16(recordData, offset);
				offset += 2;
				int rotation = BitConverter.ToInt16(recordData, offset);
				offset += 2;
				offset += 12;
				if (shape.MsoDrawingType == MsoDrawingType.TextBox && (alignFlags & 0xE) >> 1 == 1)
				{
					shape.TextBody.TextAlignment.LeftMarginPt = 2.88;
					shape.TextBody.TextAlignment.RightMarginPt = 0.0;
				}
				ShapeTextAlignment textAlignment = shape.TextBody.TextAlignment;
				switch ((alignFlags & 0xE) >> 1)
				{
				case 1:
					textAlignment.TextHorizontalAlignment = TextAlignmentType.Left;
					break;
				case 2:
					textAlignment.TextHorizontalAlignment = TextAlignmentType.Center;
					shape.TextBody.FirstParagraph.AlignmentType = TextAlignmentType.Center;
					break;
				case 3:
					textAlignment.TextHorizontalAlignment = TextAlignmentType.Right;
					shape.TextBody.FirstParagraph.AlignmentType = TextAlignmentType.Right;
					break;
				case 4:
					textAlignment.TextHorizontalAlignment = TextAlignmentType.Justify;
					break;
				}
				switch ((alignFlags & 0x70) >> 4)
				{
				case 1:
					textAlignment.TextVerticalAlignment = TextAlignmentType.Left;
					break;
				case 2:
					textAlignment.TextVerticalAlignment = TextAlignmentType.Center;
					break;
				case 3:
					textAlignment.TextVerticalAlignment = TextAlignmentType.Right;
					break;
				case 4:
					textAlignment.TextVerticalAlignment = TextAlignmentType.Justify;
					break;
				}
			}
			if (shape.MsoDrawingType == MsoDrawingType.Polygon)
			{
				offset += 22;
			}
			if (fName)
			{
				if (shape.MsoDrawingType == MsoDrawingType.Chart)
				{
					offset += 18;
				}
				// The 16-bit value here, plus 6 plus its parity, is compared with cbMacro. When
				// the two are equal, the bytes belong to the macro and no name is read.
				if (offset < length && offset + recordData[offset] < length)
				{
					int nameSize = BitConverter.ToInt16(recordData, offset);
					nameSize = nameSize + 6 + nameSize % 2;
					if (nameSize != cbMacro)
					{
						TOffset[0] = offset;
						int nameLength = recordData[offset];
						string name = Read8BitString(recordData, TOffset);
						offset = TOffset[0];
						if (offset < recordData.Length)
						{
							if (!string.IsNullOrEmpty(name))
							{
								shape.Name = name;
								int paddedLength = nameLength + 1;
								if (paddedLength <= 4)
								{
									offset += 4 - paddedLength;
								}
								else
								{
									offset += paddedLength % 2;
								}
							}
							else
							{
								offset++;
							}
						}
					}
				}
			}
			if (cbMacro > 0 && offset + 6 < length)
			{
				// Macro: a 16-bit size, 4 further bytes, then the formula, followed by padding
				// from AlignText.
				int macroSize = BitConverter.ToInt16(recordData, offset);
				offset += 6 + macroSize;
				offset = AlignText(offset, macroSize, 0);
			}
			if (fText && offset + textLength < length)
			{
				TOffset[0] = offset;
				string text = Read16BitString(recordData, TOffset, textLength);
				offset = TOffset[0];
				if (text.Length % 2 != 0)
				{
					offset++;
				}
				shape.TextBody.m_text = text;
				TextParagraphCollection textParagraphs = shape.TextBody.TextParagraphs;
				int count = textParagraphs.Count;
				for (int i = 1; i < count; i++)
				{
					textParagraphs[i].AlignmentType = textParagraphs[0].AlignmentType;
				}
				// Text runs are 8-byte entries: a 16-bit start character and a 16-bit font index.
				// A run ends where the next run starts, or at its own start if it is the last one.
				// Font indexes above 4 are reduced by one before indexing the Fonts collection.
				// Runs that are empty, out of range or beyond the text are skipped. A run covering
				// the whole text sets the shape's own font.
				while (offset + 8 <= length)
				{
					int start = BitConverter.ToInt16(recordData, offset);
					int fontIndex = BitConverter.ToInt16(recordData, offset + 2);
					if (fontIndex > 4)
					{
						fontIndex--;
					}
					int end = start;
					if (offset + 10 < length)
					{
						end = BitConverter.ToInt16(recordData, offset + 8);
					}
					offset += 8;
					if (start >= text.Length || start == end || fontIndex >= sheets.Fonts.Count || fontIndex < 0)
					{
						continue;
					}
					if (start == 0 && end - start == text.Length)
					{
						shape.Font.Copy(sheets.Fonts[fontIndex], null);
						continue;
					}
					FontSetting fontSetting = shape.TextBody.Characters(start, end - start);
					fontSetting.Font.Copy(sheets.Fonts[fontIndex], null);
				}
			}
			return offset;
		}

		/// <summary>
		/// Padding after a field of the given size plus cchName bytes: up to 4 bytes in total, or
		/// else to an even count. A zero size costs 1 byte. Example: a size of 2 adds 2 bytes, and
		/// a size of 7 adds 1.
		/// </summary>
		private int AlignText(int offset, int size, int cchName)
		{
			if (size != 0)
			{
				int total = size + cchName;
				if (total <= 4)
				{
					offset += 4 - total;
				}
				else
				{
					offset += total % 2;
				}
			}
			else
			{
				offset++;
			}
			return offset;
		}

		internal override void GetFileFormatType(DataInStream stream)
		{
		}

		/// <summary>
		/// Decodes size bytes at the shared TOffset cursor and moves the cursor past them.
		/// </summary>
		internal override string ReadStringWithoutSize(int size)
		{
			string result = encoding.GetString(RecordData, TOffset[0], size);
			TOffset[0] += size;
			return result;
		}

		internal override string ReadHFString()
		{
			return Read8BitString(RecordData, TOffset);
		}

		/// <summary>
		/// Reads a string prefixed by a length byte and moves offset0 past its text. Example: a
		/// length of 3 at offset 10 decodes bytes 11 to 13 and leaves the cursor at 14.
		/// </summary>
		internal override string Read8BitString(byte[] fontData, int[] offset0)
		{
			int offset = offset0[0];
			int size = fontData[offset];
			offset++;
			offset0[0] = offset + size;
			return encoding.GetString(fontData, offset, size);
		}

		internal override string ReadRefWorksheet(byte[] record, int offset)
		{
			if (recordData[offset] == 0)
			{
				return null;
			}
			TOffset[0] = offset;
			string sheetName = Read8BitString(record, TOffset);
			if (sheetName[0] == '\u0002')
			{
				sheetName = sheetName.Substring(1);
			}
			return SupbookData.UnEncodeURL(sheetName);
		}

		/// <summary>
		/// Reads a 16-bit count followed by 16-bit positions, reading at most 1024 entries. A
		/// non-null hPageBreaks collection receives them; otherwise they go into vPageBreaks.
		/// </summary>
		internal override void ReadPageBreaks(DataInStream stream, HorizontalPageBreakCollection hPageBreaks, VerticalPageBreakCollection vPageBreaks)
		{
			ReadRecordData(stream, 2);
			ushort count = BitConverter.ToUInt16(RecordData, 0);
			for (int i = 0; i < count && i < 1024; i++)
			{
				int position = BitConverter.ToUInt16(RecordData, 2 * i + 2);
				if (hPageBreaks != null)
				{
					hPageBreaks.Add(position);
				}
				else
				{
					vPageBreaks.Add(position);
				}
			}
		}

		/// <summary>
		/// Comment record: a 16-bit row, a column byte at 2, and text with a 16-bit length at 4. A
		/// record that fails to parse is skipped without any error.
		/// </summary>
		internal override void ReadNote(DataInStream stream)
		{
			ReadRecordData(stream, 4);
			try
			{
				int row = BitConverter.ToInt16(RecordData, 0);
				int column = RecordData[2];
				TOffset[0] = 4;
				string note = Read16BitString(RecordData, TOffset);
				int index = base.sheet.m_Comments.Add(row, column);
				base.sheet.m_Comments[index].Note = note;
			}
			catch
			{
			}
		}

		internal override void ReadKeptData(DataInStream stream)
		{
			SkipRecord(stream);
		}

		/// <summary>
		/// Style names are stored as length-byte strings starting at byte 2.
		/// </summary>
		internal override string ReadStyleName(byte[] data)
		{
			TOffset[0] = 2;
			return Read8BitString(data, TOffset);
		}

		internal override string ReadStringRecord(DataInStream stream)
		{
			ReadRecordData(stream, 2);
			TOffset[0] = 0;
			return Read16BitString(RecordData, TOffset);
		}

		internal override void SkipStringRecord(DataInStream stream)
		{
			SkipRecord(stream, 2);
		}

		/// <summary>
		/// Reads the record body and keeps none of its content.
		/// </summary>
		internal override void ReadSorter(DataInStream stream)
		{
			ReadRecordData(stream, 0);
		}

		internal override void ReadPrintSetting(DataInStream stream)
		{
			ReadRecordData(stream, 0);
		}

		internal override bool ReadInputCellValue(int[] offset0, DataInStream stream, ScenarioInputCell inputCell)
		{
			inputCell.m_Value = Read8BitString(recordData, offset0);
			return true;
		}

		/// <summary>
		/// Decodes exactly length bytes at offset0 and moves the cursor by the same amount.
		/// </summary>
		internal override string Read16BitString(byte[] fontData, int[] offset0, int length)
		{
			int offset = offset0[0];
			offset0[0] = offset + length;
			return encoding.GetString(fontData, offset, length);
		}

		/// <summary>
		/// Pivot source given by name: the name string, without a leading "=", followed by an
		/// optional sheet string. Both are combined into the kept source reference.
		/// </summary>
		internal override void ReadDconName(DataInStream stream, SheetPivotCacheDataSource dataSource)
		{
			ReadRecordData(stream, 0);
			TOffset[0] = 0;
			string text = Read8BitString(recordData, TOffset);
			if (text.StartsWith("="))
			{
				text = text.Substring(1);
			}
			string text2 = ReadRefWorksheet(recordData, TOffset[0]);
			string referTo = ToReferTo(text2, text);
			dataSource.KeptSource = referTo;
		}

		internal override string ReadInputCellUser(byte[] recordData, int[] offset0, int size)
		{
			return Read8BitString(recordData, TOffset);
		}

		/// <summary>
		/// Searches from start+size onward for the first byte equal to userSize. If one is found,
		/// size shrinks so the read stops just before that byte.
		/// </summary>
		internal override string ReadInputCellName(byte[] recordData, int[] offset0, int size, int userSize)
		{
			int start = offset0[0];
			for (int i = start + size; i < length; i++)
			{
				if (recordData[i] == userSize)
				{
					size = i - start;
					break;
				}
			}
			return Read16BitString(recordData, TOffset, size);
		}

		/// <summary>
		/// Reads a string with a 16-bit length. The cursor moves by the declared length even when
		/// the decoded text is clamped to end at RecordLength. If the first length byte already
		/// points past the record, an empty string is returned.
		/// </summary>
		internal override string Read16BitString(byte[] fontData, int[] offset0)
		{
			int offset = offset0[0];
			if (offset + fontData[offset] > RecordLength)
			{
				return "";
			}
			int size = BitConverter.ToInt16(fontData, offset);
			offset += 2;
			offset0[0] = offset + size;
			if (offset + size > RecordLength)
			{
				size = RecordLength - offset;
			}
			return encoding.GetString(fontData, offset, size);
		}

		internal override Aspose.Cells.Record.FormatRecord ReadFormatRecord(DataInStream stream)
		{
			// Format record: a 16-bit format index, then a string prefixed by a length byte at
			// offset 2.
			ReadRecordData(stream, 3);
			Aspose.Cells.Record.FormatRecord formatRecord = new Aspose.Cells.Record.FormatRecord();
			ushort index = BitConverter.ToUInt16(RecordData, 0);
			TOffset[0] = 2;
			string code = Read8BitString(RecordData, TOffset);
			formatRecord.SetCustomFormatString(code, index);
			return formatRecord;
		}

		/// <summary>
		/// Decodes the parts of the XF record beyond the shared BIFF5 fields. The low 2 bits of
		/// byte 7 give the rotation: 1 gives 255, 2 gives 90 and 3 gives -90. The dword at byte 8
		/// holds the pattern in bits 16 to 21, plus the bottom border's style and color. The dword
		/// at byte 12 holds the top, left and right borders.
		/// </summary>
		internal override int GetStyle(Style style, byte[] xfData)
		{
			int result = ReadXfBiff5Part(style, xfData);
			int rotation = xfData[7] & 3;
			switch (rotation)
			{
			case 1:
				style.RotationAngle = 255;
				break;
			case 2:
				style.RotationAngle = 90;
				break;
			case 3:
				style.RotationAngle = -90;
				break;
			}
			int value = BitConverter.ToInt32(xfData, 8);
			int pattern = (value >> 16) & 0x3F;
			style.pattern = (BackgroundType)pattern;
			ReadBackGroundColor(style, value);
			ReadBorder(style, BorderType.BottomBorder, value, 22, 25);
			value = BitConverter.ToInt32(xfData, 12);
			ReadBorder(style, BorderType.TopBorder, value, 0, 9);
			ReadBorder(style, BorderType.LeftBorder, value, 3, 16);
			ReadBorder(style, BorderType.RightBorder, value, 6, 23);
			ReadStyleUsedFlag(style, xfData, 7);
			return result;
		}

		/// <summary>
		/// Extracts a 3-bit line style and a 7-bit color index. Colors 0 to 63 are indexed colors,
		/// and higher values are automatic indexes. Example: with offsets 22 and 25, a value whose
		/// bits 25 to 31 equal 64 gives an automatic border color.
		/// </summary>
		private void ReadBorder(Style style, BorderType type, int v, int lineStyleOffset, int colorOffset)
		{
			int lineStyle = (v >> lineStyleOffset) & 7;
			int color = (v >> colorOffset) & 0x7F;
			GetBorderstyle(style, lineStyle, type);
			if (color >= 0 && color < 64)
			{
				style.Borders[type].InternalColor.SetInnerColor(ColorType.IndexedColor, color);
			}
			else
			{
				style.Borders[type].InternalColor.SetInnerColor(ColorType.AutomaticIndex, color);
			}
		}

		/// <summary>
		/// Maps the 2-bit rotation code to an angle: 1 gives 255, 2 gives 90 and 3 gives 270. Any
		/// other value gives 0.
		/// </summary>
		internal static int ToRotationAngle(int x)
		{
			switch (x)
			{
			case 0:
				return 0;
			case 1:
				return 255;
			case 2:
				return 90;
			case 3:
				return 270;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Copies the 5-byte token unchanged.
		/// </summary>
		internal virtual void ConvertExpToken(BinaryArray arr, BinaryArray tail)
		{
			arr.Write(formulaData, pos, 5);
			pos += 5;
		}

		/// <summary>
		/// Drops the 11-byte token; nothing is written to the output.
		/// </summary>
		internal virtual void ConvertTSheetToken(BinaryArray arr, BinaryArray tail)
		{
			pos += 11;
		}

		internal virtual void ConvertEndSheetToken(BinaryArray arr, BinaryArray tail)
		{
			pos += 5;
		}

		/// <summary>
		/// Copies the 8-byte array token, then moves its constant data from the area after the
		/// tokens into tail. The counts are written as columns-1 and rows-1. A row count of 0 means
		/// 256. Example: 2 columns with 0 rows become the tail header bytes 1 and 255.
		/// </summary>
		internal virtual void ConvertTArrayToken(BinaryArray arr, BinaryArray tail)
		{
			arr.Write(formulaData, pos, 8);
			pos += 8;
			int columns = formulaData[m_ArrayPos];
			int rows = BitConverter.ToInt16(formulaData, m_ArrayPos + 1);
			m_ArrayPos += 3;
			if (rows == 0)
			{
				rows = 256;
			}
			tail.Write((byte)(columns - 1));
			tail.Write((short)(rows - 1));
			for (int i = 0; i < rows; i++)
			{
				for (int j = 0; j < columns; j++)
				{
					// Value types 0, 1, 4 and 16 are copied as 9 bytes. Type 2 is a string
					// re-encoded with the tail's string writer.
					switch (formulaData[m_ArrayPos])
					{
					case 0:
					case 1:
					case 4:
					case 16:
						tail.Write(formulaData, m_ArrayPos, 9);
						m_ArrayPos += 9;
						break;
					case 2:
					{
						tail.Write(formulaData[m_ArrayPos++]);
						TOffset[0] = m_ArrayPos;
						string text = Read8BitString(formulaData, TOffset);
						m_ArrayPos = TOffset[0];
						tail.Write8BitsUnicodeString(text, true);
						break;
					}
					case 3:
						break;
					}
				}
			}
		}

		internal virtual void ConvertTFuncToken(BinaryArray arr, BinaryArray tail)
		{
			arr.Write(formulaData, pos, 3);
			pos += 3;
		}

		internal virtual void ConvertTFuncVarToken(BinaryArray arr, BinaryArray tail)
		{
			arr.Write(formulaData, pos, 4);
			pos += 4;
		}

		/// <summary>
		/// Rewrites an external-name token. A negative sheet number refers to this workbook and
		/// becomes an internal extern-sheet entry, with the name number lowered by one. A positive
		/// one selects an extSheetList entry whose element 0 is the extern-sheet index and whose
		/// element nameIndex is the stored name index. The token's extern reference is at +1 and
		/// its name at +11. The output is the token byte, a 2-byte ref, the one-based name and 2
		/// reserved bytes; 25 source bytes are consumed.
		/// </summary>
		private void ConvertTNameXToken(BinaryArray arr, BinaryArray tail)
		{
			arr.Write(formulaData[pos]);
			short externIndex = BitConverter.ToInt16(formulaData, pos + 1);
			int nameIndex = BitConverter.ToInt16(formulaData, pos + 11);
			int refIndex = errorRefIndex;
			if (externIndex < 0)
			{
				int firstSheet = Math.Abs(externIndex) - 1;
				int lastSheet = firstSheet;
				refIndex = sheets.ExternSheets.FindIndex(sheets.InternalSupbook, firstSheet, lastSheet, addExternalSheetIfNotExists: true);
				nameIndex--;
			}
			else
			{
				refIndex = Math.Abs(externIndex) - 1;
				if (refIndex >= 0 && refIndex < extSheetList.Count)
				{
					IntArrayList intArrayList = extSheetList[refIndex];
					if (nameIndex <= intArrayList.Count)
					{
						refIndex = intArrayList[0];
						nameIndex = intArrayList[nameIndex];
					}
					else
					{
						refIndex = errorRefIndex;
					}
				}
				else
				{
					refIndex = errorRefIndex;
				}
			}
			arr.Write(BitConverter.GetBytes(refIndex), 0, 2);
			arr.Write(BitConverter.GetBytes(nameIndex + 1), 0, 2);
			arr.Seek(2);
			pos += 25;
		}

		/// <summary>
		/// Turns a one-based sheet reference, already reduced to zero-based, into an ExternSheets
		/// index through extSheetList. When lastIndex differs, a new range runs from the first
		/// entry's sheet to the first sheet of ExternSheets[lastIndex]. Unknown references fall
		/// back to errorRefIndex.
		/// </summary>
		private int Map3DRef(int refIndex, int lastIndex)
		{
			int index = refIndex;
			if (index >= 0 && index < extSheetList.Count)
			{
				IntArrayList intArrayList = extSheetList[index];
				index = intArrayList[0];
				if (refIndex != lastIndex)
				{
					ExternalSheet externalSheet = sheets.ExternSheets[index];
					ExternalSheet externalSheet2 = sheets.ExternSheets[lastIndex];
					if (externalSheet != null && externalSheet2 != null)
					{
						index = sheets.ExternSheets.FindIndex(externalSheet.SupbookIndex, externalSheet.FirstSheet, externalSheet2.FirstSheet, addExternalSheetIfNotExists: true);
					}
				}
				return index;
			}
			return errorRefIndex;
		}

		/// <summary>
		/// Converts a cell reference token. The source row is 16 bits with the relative flags in
		/// the top two bits of its high byte. The output writes row low, row high with flags
		/// cleared, column, then the flags as a separate byte. The 3D form starts with a 14-byte
		/// block: extern index, first sheet at +10 and last sheet at +12, replaced by a 2-byte
		/// ExternSheets index. The error form consumes 3 bytes and reserves 4.
		/// </summary>
		private void ConvertEncodedCellAddress(bool is3D, bool isErr, BinaryArray arr, BinaryArray tail, bool isRefN)
		{
			arr.Write(formulaData[pos]);
			pos++;
			if (is3D)
			{
				short externIndex = BitConverter.ToInt16(formulaData, pos);
				int lastSheet = BitConverter.ToInt16(formulaData, pos + 12);
				if (externIndex < 0)
				{
					int firstSheet = BitConverter.ToInt16(formulaData, pos + 10);
					int internalIndex = sheets.ExternSheets.FindIndex(sheets.InternalSupbook, firstSheet, lastSheet, addExternalSheetIfNotExists: true);
					arr.Write(BitConverter.GetBytes(internalIndex), 0, 2);
				}
				else
				{
					int mappedIndex = Map3DRef(Math.Abs(externIndex) - 1, lastSheet);
					arr.Write(BitConverter.GetBytes(mappedIndex), 0, 2);
				}
				pos += 14;
			}
			if (isErr)
			{
				pos += 3;
				arr.Seek(4);
				return;
			}
			arr.Write(formulaData[pos]);
			pos++;
			if (isRefN)
			{
				SetRefRow(arr, 0);
			}
			else
			{
				arr.Write((byte)(formulaData[pos] & 0x3F));
			}
			int colFlags = formulaData[pos] & 0xC0;
			pos++;
			arr.Write(formulaData[pos]);
			arr.Write((byte)colFlags);
			pos++;
		}

		/// <summary>
		/// Sizes an attribute token by its option byte. Options 2, 4 and 8 are skipped in the
		/// source and return 0, so nothing is copied. Option 4 has a 16-bit count and skips
		/// count*2+6 bytes; a count of 3 skips 12. Every other option copies 4 bytes. The second
		/// element of the result is always -1, meaning no padding.
		/// </summary>
		internal virtual int[] ConvertTAttr()
		{
			int size = 4;
			switch (formulaData[pos + 1])
			{
			case 1:
				size = 4;
				break;
			case 2:
				size = 4;
				pos += size;
				size = 0;
				break;
			case 4:
			{
				ushort count = BitConverter.ToUInt16(formulaData, pos + 2);
				size = count * 2 + 6;
				pos += size;
				size = 0;
				break;
			}
			case 8:
				size = 4;
				pos += size;
				size = 0;
				break;
			case 16:
				size = 4;
				break;
			case 32:
				size = 4;
				break;
			case 64:
				size = 4;
				break;
			default:
				size = 4;
				break;
			}
			return new int[2] { size, -1 };
		}

		/// <summary>
		/// Converts an area reference like ConvertEncodedCellAddress. The source holds two rows and
		/// then two columns. The output order is row1, row2, col1, flags1, col2, flags2. The error
		/// form consumes 6 bytes and reserves 8.
		/// </summary>
		private void ConvertEncodedRange(bool is3D, bool isErr, BinaryArray arr, BinaryArray tail, bool isRefN)
		{
			arr.Write(formulaData[pos]);
			pos++;
			if (is3D)
			{
				short externIndex = BitConverter.ToInt16(formulaData, pos);
				int lastSheet = BitConverter.ToInt16(formulaData, pos + 12);
				if (externIndex < 0)
				{
					int firstSheet = BitConverter.ToInt16(formulaData, pos + 10);
					int internalIndex = sheets.ExternSheets.FindIndex(sheets.InternalSupbook, firstSheet, lastSheet, addExternalSheetIfNotExists: true);
					arr.Write(BitConverter.GetBytes(internalIndex), 0, 2);
				}
				else
				{
					int mappedIndex = Map3DRef(Math.Abs(externIndex) - 1, lastSheet);
					arr.Write(BitConverter.GetBytes(mappedIndex), 0, 2);
				}
				pos += 14;
			}
			if (isErr)
			{
				pos += 6;
				arr.Seek(8);
				return;
			}
			arr.Write(formulaData[pos]);
			pos++;
			if (isRefN)
			{
				SetRefRow(arr, 0);
			}
			else
			{
				arr.Write((byte)(formulaData[pos] & 0x3F));
			}
			int firstFlags = formulaData[pos] & 0xC0;
			pos++;
			arr.Write(formulaData[pos]);
			pos++;
			if (isRefN)
			{
				SetRefRow(arr, 0);
			}
			else
			{
				arr.Write((byte)(formulaData[pos] & 0x3F));
			}
			int lastFlags = formulaData[pos] & 0xC0;
			pos++;
			arr.Write(formulaData[pos]);
			arr.Write((byte)firstFlags);
			pos++;
			arr.Write(formulaData[pos]);
			arr.Write((byte)lastFlags);
			pos++;
		}

		/// <summary>
		/// Writes the high row byte of a relative row. If bit 0x20 is set the 14-bit offset is
		/// negative, so the top two bits are set to sign-extend it. Example: 0x3F becomes 0xFF,
		/// giving -1.
		/// </summary>
		private void SetRefRow(BinaryArray arr, int row)
		{
			if ((formulaData[pos] & 0x20) != 0)
			{
				arr.Write((byte)((formulaData[pos] | 0xC0u) & 0xFFu));
			}
			else
			{
				arr.Write((byte)(formulaData[pos] & 0x3F));
			}
		}

		/// <summary>
		/// Copies 3 bytes, reserves 2 more in the output, and consumes 15 source bytes.
		/// </summary>
		internal virtual void ConvertTNameToken(BinaryArray arr, BinaryArray tail)
		{
			arr.Write(formulaData, pos, 3);
			arr.Seek(2);
			pos += 15;
		}

		/// <summary>
		/// Copies the token byte and, when flag is set, 4 more bytes. It pushes the source
		/// sub-expression size together with the output position of a reserved 2-byte size.
		/// ConvertFormula patches that reserved size once the sub-expression has been consumed.
		/// </summary>
		internal virtual void ConvertTMemToken(bool flag, BinaryArray arr, BinaryArray tail)
		{
			int extra = (flag ? 4 : 0);
			arr.Write(formulaData, pos, 1 + extra);
			pos += extra + 1;
			tMenPos += 2;
			tMem[tMenPos] = BitConverter.ToInt16(formulaData, pos);
			tMem[tMenPos + 1] = arr.Length;
			arr.Seek(2);
			pos += 2;
		}

		/// <summary>
		/// Rewrites a size-prefixed token stream into the output layout. The result is a 2-byte
		/// length, the converted tokens, and then any array-constant data gathered in tail. Tokens
		/// are either copied with a fixed size or handed to a per-type converter. Memory-area sizes
		/// are patched as their contents end. Uses and resets the shared pos, m_ArrayPos, tMem and
		/// formulaData state, so calls must not interleave.
		/// </summary>
		internal override byte[] ConvertFormula(byte[] formulaData)
		{
			tMenPos = -2;
			this.formulaData = formulaData;
			BinaryArray binaryArray = new BinaryArray(formulaData.Length);
			binaryArray.Seek(2);
			BinaryArray tail = new BinaryArray(formulaData.Length);
			pos = 0;
			int size = BitConverter.ToInt16(formulaData, pos);
			pos += 2;
			// Under BIFF version 2, an impossible 16-bit size is reread as a single byte, and the
			// cursor moves back by one.
			if (BiffVersion == 2 && (size < 0 || size > formulaData.Length))
			{
				size = formulaData[pos - 2];
				pos--;
			}
			// Array constants begin immediately after the token bytes.
			m_ArrayPos = pos + size;
			int copyLength = 0;
			int padCount = -1;
			int end = pos + size;
			int tokenStart = 0;
			while (pos < end)
			{
				bool isMemToken = false;
				copyLength = 0;
				padCount = -1;
				tokenStart = pos;
				switch (formulaData[pos])
				{
				// Tokens 3 to 22 are single bytes and are copied as they are.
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
					copyLength = 1;
					break;
				case 1:
				case 2:
					ConvertExpToken(binaryArray, tail);
					break;
				// String token: rewritten from a length-byte 8-bit string with the output string
				// writer.
				case 23:
				{
					binaryArray.Write(formulaData[pos]);
					TOffset[0] = pos + 1;
					string str = Read8BitString(formulaData, TOffset);
					pos = TOffset[0];
					binaryArray.Write8BitsUnicodeString(str, false);
					break;
				}
				case 24:
					// For token 24 the copy size depends on the next byte: 25 copies 14 bytes, 29
					// copies 6, and anything else copies 1.
					copyLength = 1;
					if (formulaData[pos + 1] == 25)
					{
						copyLength = 14;
					}
					else if (formulaData[pos + 1] == 29)
					{
						copyLength = 6;
					}
					else
					{
						copyLength = 1;
					}
					break;
				case 25:
				{
					int[] attr = ConvertTAttr();
					copyLength = attr[0];
					padCount = attr[1];
					break;
				}
				case 26:
					ConvertTSheetToken(binaryArray, tail);
					break;
				case 27:
					ConvertEndSheetToken(binaryArray, tail);
					break;
				case 28:
				case 29:
					copyLength = 2;
					break;
				case 30:
					copyLength = 3;
					break;
				case 31:
					copyLength = 9;
					break;
				case 32:
				case 64:
				case 96:
					ConvertTArrayToken(binaryArray, tail);
					break;
				case 33:
				case 65:
				case 97:
					ConvertTFuncToken(binaryArray, tail);
					break;
				case 34:
				case 66:
				case 98:
					ConvertTFuncVarToken(binaryArray, tail);
					break;
				case 35:
				case 67:
				case 99:
					ConvertTNameToken(binaryArray, tail);
					break;
				case 36:
				case 68:
				case 100:
					ConvertEncodedCellAddress(is3D: false, isErr: false, binaryArray, tail, isRefN: false);
					break;
				case 44:
				case 76:
				case 108:
					ConvertEncodedCellAddress(is3D: false, isErr: false, binaryArray, tail, isRefN: true);
					break;
				case 37:
				case 69:
				case 101:
					ConvertEncodedRange(is3D: false, isErr: false, binaryArray, tail, isRefN: false);
					break;
				case 45:
				case 77:
				case 109:
					ConvertEncodedRange(is3D: false, isErr: false, binaryArray, tail, isRefN: true);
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
					isMemToken = true;
					ConvertTMemToken(flag: true, binaryArray, tail);
					break;
				case 41:
				case 73:
				case 105:
					isMemToken = true;
					ConvertTMemToken(flag: false, binaryArray, tail);
					break;
				case 42:
				case 74:
				case 106:
					ConvertEncodedCellAddress(is3D: false, isErr: true, binaryArray, tail, isRefN: false);
					break;
				case 43:
				case 75:
				case 107:
					ConvertEncodedRange(is3D: false, isErr: true, binaryArray, tail, isRefN: false);
					break;
				case 56:
				case 88:
				case 120:
					// These 3-byte tokens become 4 bytes: 0x22 OR'd with the source token's low
					// six bits, the next two source bytes, and a constant 128.
					binaryArray.Write((byte)(0x22 | (formulaData[pos] & 0x3F)));
					binaryArray.Write(formulaData[pos + 1]);
					binaryArray.Write(formulaData[pos + 2]);
					binaryArray.Write((byte)128);
					pos += 3;
					break;
				case 57:
				case 89:
				case 121:
					ConvertTNameXToken(binaryArray, tail);
					break;
				case 58:
				case 90:
				case 122:
					ConvertEncodedCellAddress(is3D: true, isErr: false, binaryArray, tail, isRefN: false);
					break;
				case 60:
				case 92:
				case 124:
					ConvertEncodedCellAddress(is3D: true, isErr: true, binaryArray, tail, isRefN: false);
					break;
				case 59:
				case 91:
				case 123:
					ConvertEncodedRange(is3D: true, isErr: false, binaryArray, tail, isRefN: false);
					break;
				case 61:
				case 93:
				case 125:
					ConvertEncodedRange(is3D: true, isErr: true, binaryArray, tail, isRefN: false);
					break;
				default:
					pos++;
					break;
				}
				if (copyLength != 0)
				{
					binaryArray.Write(this.formulaData, pos, copyLength);
					pos += copyLength;
					if (padCount != -1)
					{
						for (int i = 0; i < padCount; i++)
						{
							binaryArray.Write((byte)0);
						}
					}
				}
				// Only the innermost open memory area is charged for each non-memory token. Once
				// it reaches 0 or below, its reserved size is set to the output bytes written
				// after it, and the entry is popped.
				if (tMenPos >= 0 && !isMemToken)
				{
					int consumed = pos - tokenStart + 1;
					tMem[tMenPos] -= consumed;
					if (tMem[tMenPos] <= 0)
					{
						binaryArray.Set(tMem[tMenPos + 1], BitConverter.GetBytes(binaryArray.Length - tMem[tMenPos + 1] - 2), 0, 2);
						tMenPos -= 2;
					}
				}
			}
			// Stores the final token length in the 2-byte prefix reserved at the start.
			binaryArray.Set(0, BitConverter.GetBytes(binaryArray.Length - 2), 0, 2);
			if (tail.Length != 0)
			{
				binaryArray.Write(tail._data, 0, tail.Length);
			}
			return binaryArray.ToArray();
		}
	}
}
