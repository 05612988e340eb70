/*
 * Reads the workbook-global part of a BIFF (.xls) stream one record at a time. ReadGlobal reads
 * each two-byte record id and passes it to a reader, which then consumes that record's length and
 * body. The readers share the fields id, length, recordData and tempData, so each call overwrites
 * what the previous one read. Readers for record groups (FORMAT, XF, SST with CONTINUE, MDBS,
 * theme) read the next id ahead and step back two bytes when it belongs to another record, so the
 * main loop reads it again. DCONN records become external connections, which can be linked to
 * pivot caches, and the EOF record finishes style setup and column widths.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Record;
using Aspose.Cells.Zip;
using Aspose.Cells.Encryption;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Pivot;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Xls
{
	internal partial class XlsWorkbookReader : CellsDataImportBinary
	{
		/// <summary>
		/// Read the sort conditions.
		/// </summary>
		internal virtual void ReadSorter(DataInStream stream)
		{
			// Called with the stream just after the record id. No minimum length is enforced, so
			// the three length bytes and the flag word are read straight from whatever body was
			// loaded.
			ReadRecordData(stream, 0);
			DataSorter sorter = sheet.Sorter;
			int index = 0;
			// Flag word: bit 0 is left-to-right, bits 1 to 3 are the sort orders of keys 0 to 2,
			// bit 4 is case sensitivity and bits 5 to 9 are the custom-list index. For example,
			// 0x0023 gives left-to-right, key 0 descending and custom list 1.
			short num1 = System.BitConverter.ToInt16(recordData, index);
			index += 2;
			sorter.SortLeftToRight = (num1 & 0x1) != 0;
			sorter.CaseSensitive = ((num1 & 0x10) != 0);
			sorter.OrderInCustomList = (byte)((num1 >> 5) & 0x1f);
			// The three key header lengths are character counts, stored one byte each and in key
			// order. The headers follow in that same order.
			int len1 = recordData[index++];
			int len2 = recordData[index++];
			int len3 = recordData[index++];
			// Only adds the key when the header fits in the record. The byte at index is taken as
			// the string's flag: 0 means one byte per character, anything else means two. With
			// len1 = 4 and flag 1, 8 bytes must remain.
			if (len1 > 0 && index + (recordData[index] == 0 ? len1 : len1 * 2) <= recordData.Length)
			{
				string str = BiffStringHelper.ReadUnicodeStringNoCch(recordData, ref index, len1);
				DataSorterKey key1 = new DataSorterKey(sorter);
				key1._index = 0;
				// Bit 1 set maps to SortOrder value 1, and clear maps to 0. Keys 1 and 2 below use
				// bits 2 and 3 in the same way.
				key1._order = (SortOrder)((num1 & 0x2) == 0 ? 0 : 1);
				key1.Header = str;
				sorter.AddKey(key1);

			}
			if (len2 > 0 && index + (recordData[index] == 0 ? len2 : len2 * 2) <= recordData.Length)
			{
				string str = BiffStringHelper.ReadUnicodeStringNoCch(recordData, ref index, len2);
				DataSorterKey key1 = new DataSorterKey(sorter);
				key1._index = 1;
				key1._order = (SortOrder)((num1 & 0x4) == 0 ? 0 : 1);
				key1.Header = str;
				sorter.AddKey(key1);
			}
			if (len3 > 0 && index + (recordData[index] == 0 ? len3 : len3 * 2) <= recordData.Length)
			{
				string str = BiffStringHelper.ReadUnicodeStringNoCch(recordData, ref index, len3);
				DataSorterKey key1 = new DataSorterKey(sorter);
				key1._index = 2;
				key1._order = (SortOrder)((num1 & 0x8) == 0 ? 0 : 1);
				key1.Header = str;
				sorter.AddKey(key1);
			}
		}

		/// <summary>
		/// Skips whole records until the wanted id is read. It returns with the stream just past
		/// that id, so the caller still has to read its length.
		/// </summary>
		private void ReachBIFFRecord(ushort recordID, DataInStream stream)
		{
			while (true)
			{
				id = stream.ReadUShort(tempData);
				if (id == recordID)
					return;
				length = stream.ReadUShort(tempData);
				stream.SeekFromCurrent(length);
			}
		}

		/// <returns>
		/// true: find recordID
		/// false: find nextRecordID
		/// </returns>
		private bool ReachBIFFRecord(ushort recordID, ushort nextRecordID, DataInStream stream)
		{
			while (true)
			{
				id = stream.ReadUShort(tempData);
				if (id == recordID)
				{
					return true;
				}
				else if (id == nextRecordID)
				{
					// Rewinds over the id just read, so the caller's loop sees nextRecordID again
					// and dispatches it normally.
					stream.SeekFromCurrent(-2);
					return false;
				}
				length = stream.ReadUShort(tempData);
				stream.SeekFromCurrent(length);
			}
		}

		private void ReadFormatRecords(DataInStream stream)
		{
			// Maps each format index to its record. The table is rebuilt every time a FORMAT group
			// starts, so only the most recent group stays in the lookup.
			NumberFormatHashtable = new Hashtable();

			while (true)
			{
				if (readStyle)
				{
					FormatRecord r = ReadFormatRecord(stream);
					sheets.FormatObjList.Add(r);
					// Relies on ReadFormatRecord leaving length and recordData set. A body of 2
					// bytes or fewer is listed but gets no index entry.
					if (length > 2)
					{
						// The first two body bytes are the format index. MaxFormatIndex keeps the
						// largest index seen, for example 164 after indexes 5 and 164.
						int index = System.BitConverter.ToUInt16(recordData, 0);
						NumberFormatHashtable[index] = r;
						if (index > sheets.MaxFormatIndex)
						{
							sheets.MaxFormatIndex = (ushort)index;
						}
					}
				}
				else
				{
					SkipRecord(stream);
				}

				id = stream.ReadUShort(tempData);
				// 0x1E and 0x41E are both treated as FORMAT records. Any other id ends the group
				// and is pushed back for ReadGlobal.
				if (id != 0x41E && id != 0x1E)
				{
					stream.SeekFromCurrent(-2);
					//Read Last FORMAT
					break;
				}
			}
		}
		/// <summary>
		/// Precondition: the stream sits just after a record id. Both SkipRecord overloads read the
		/// two-byte length and move past the body.
		/// </summary>
		internal void SkipRecord(DataInStream stream)
		{
			length = stream.ReadUShort(tempData);
			stream.SeekFromCurrent(length);
		}

		internal int SkipRecord(DataInStream stream, int minLength)
		{
			length = stream.ReadUShort(tempData);
			if (length < minLength)
			{
				throw new CellsException(ExceptionType.InvalidData, "Invalid data!");
			}
			stream.SeekFromCurrent(length);
			return length;
		}

		/// <summary>
		/// Allocates a new array for every record, so callers that store recordData (XF list, SST
		/// chunks, MDBS list) each keep their own buffer. A zero-length body leaves recordData
		/// null.
		/// </summary>
		internal int ReadRecordData(DataInStream stream, int minLength)
		{
			length = stream.ReadUShort(tempData);
			if (length < minLength)
			{
				throw new CellsException(ExceptionType.InvalidData, "Invalid data!");
			}
			if (length != 0)
			{
				recordData = new byte[length];
				stream.ReadData(recordData);
			}
			else
			{
				recordData = null;
			}
			return length;
		}

		private void ReadXFRecords(DataInStream stream)
		{
			// The XF list is created only when styles are being read, and it is kept across calls,
			// so later XF groups append to the same list.
			if (readStyle && xfList == null)
			{
				xfList = new ArrayList();
			}
			while (true)
			{
				if (readStyle)
				{
					// Each XF body is stored raw and must be at least 6 bytes. These buffers are
					// parsed later as styles.
					ReadRecordData(stream, 6);
					xfList.Add(recordData);
				}
				else
				{
					SkipRecord(stream);
				}
				id = stream.ReadUShort(tempData);

				// All four XF record versions continue the group. The first id of any other kind
				// is stepped back over and the method returns.
				switch ((XlsRecordType)id)
				{
					case XlsRecordType.XF_V2:
					case XlsRecordType.XF_V3:
					case XlsRecordType.XF_V4:
					case XlsRecordType.XF:
						break;
					default:
						stream.SeekFromCurrent(-2);
						return;
				}
			}
		}

		/// <summary>
		/// The name of sheets and their offset in the stream of BIFF8
		/// </summary>
		private void GetSheetInfo(DataInStream stream)
		{
			// Works on the BOUNDSHEET body already in recordData. Bytes 0 to 3 hold the sheet's
			// stream position, byte 4 its visibility, byte 5 its type, and the name starts at
			// offset 6.
			try
			{
				// TOffset is a one-element array that Read8BitString uses as an in/out read
				// position.
				TOffset[0] = 6;
				string name = Read8BitString(recordData, TOffset);

				// Range of the name of a sheet in an Excel file is 1-31. 
				if (name.Length >= 32)
				{
					name = name.Substring(0, 31);
				}

				int index = sheets.AddInternalSheet(name);


				// lbPlyPoses must line up with sheet indexes. If the sheet lands at index 3 while
				// the list holds 1 entry, two -1 placeholders are added, so the position below
				// ends up at index 3.
				if (index > lbPlyPoses.Count)
				{
					PalDebugUtil.Debug("BundleSheets: Sheet index is greater than that in bundlesheets");
					for (int i = lbPlyPoses.Count; i < index; i++)
						lbPlyPoses.Add(-1);
				}

				Worksheet sheet = sheets[index];

				// Takes the tab id from an RRTabId record read earlier, if that array covers this
				// sheet.
				if (RRTabId != null && index < RRTabId.Length)
				{
					sheet.m_TabId = RRTabId[index];
					sheets.MaxTabId = MaxTabId;
				}

				lbPlyPoses.Add(System.BitConverter.ToInt32(recordData, 0));
				sheet.VisibilityOption = recordData[4];
				switch (recordData[5])
				{
					case 0:
						sheet.Type = SheetType.Worksheet;
						break;
					case 1:
						sheet.Type = SheetType.BIFF4Macro;
						break;
					case 2:
						sheet.Type = SheetType.Chart;
						break;
					case 6:
						sheet.Type = SheetType.VB;
						break;
					default:
						sheet.Type = SheetType.Other;
						break;
				}
			}
			catch
			{
				// Any failure during parsing, including a short body or a bad index, is reported
				// as invalid sheet name data.
				throw new CellsException(ExceptionType.InvalidData, "Invalid sheet name info");
			}

		}

		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		private void ReadStringData(DataInStream stream)
		{
			// The SST body must be at least 8 bytes. It and every CONTINUE record right after it
			// are collected in order, because shared strings can run across record boundaries, and
			// SSTReader reads them as one sequence.
			if (readString)
			{
				//Read all SST data altogether
				ArrayList arr = new ArrayList();

				// Read the SST bytes
				ReadRecordData(stream, 8);
				arr.Add(recordData);

				//Read CONTINUED SST records if any
				while (true)
				{
					id = stream.ReadUShort(tempData);
					if (id == (ushort)XlsRecordType.CONTINUE)
					{
						ReadRecordData(stream, 0);
						arr.Add(recordData);
					}
					else
					{
						// The first id that is not CONTINUE is stepped back over so ReadGlobal
						// handles it. The skip branch below ends the same way.
						stream.SeekFromCurrent(-2);
						break;
					}
				}

				SSTReader sstReader = new SSTReader(arr, sheets);

				//Initialize the entries in  SSTStrings
				sstReader.ReadStringData();
			}
			else
			{

				//skip sst
				SkipRecord(stream);

				while (true)
				{
					id = stream.ReadUShort(tempData);
					if (id == (ushort)XlsRecordType.CONTINUE)     //Skip any CONTINUE
					{
						SkipRecord(stream);
					}
					else
					{
						stream.SeekFromCurrent(-2);
						break;
					}
				}
			}

		}

		/// <summary>
		/// Skips records up to EOF. The final two-byte skip passes EOF's length field, so the
		/// stream ends positioned after the EOF record.
		/// </summary>
		private void CheckEOF(DataInStream stream)
		{
			while (true)
			{
				id = stream.ReadUShort(tempData);
				if (id == (ushort)XlsRecordType.EOF) //0x0A
				{
					break;
				}
				length = stream.ReadUShort(tempData);
				stream.SeekFromCurrent(length);
			}
			stream.SeekFromCurrent(2);
		}

		/// <summary>
		/// Returns true once EOF is reached, and false if the stream ends first or FILEPASS
		/// handling fails. Every case must consume its record completely, or the next loop pass
		/// would read body bytes as an id.
		/// </summary>
		[Aspose.Cells.Internal.Porting.JavaThrows(true)]
		internal bool ReadGlobal(DataInStream stream)
		{
			GetFileFormatType(stream);

			// The BiffInStream wrapper is created once, over the same underlying data stream, and
			// kept for later calls.
			if (biffInStream == null) biffInStream = new BiffInStream(stream.dataStream);
			while (true)
			{
				if (stream.IsEnd)
				{
					return false;
				}
				id = stream.ReadUShort(tempData);
				switch (id)
				{
					case 0x17:
						ReadExternSheetRecord(stream);
						break;
					case 0x18:
						ReadNameRecords(stream);
						break;
					case (ushort)XlsRecordType.NAMECMT://NAMECMT
						ReadNameCmcRecords(stream);
						break;
					case (ushort)XlsRecordType.FONT: //FONT
					case (ushort)XlsRecordType.FONT_V34:
						ReadFontRecords(stream);
						break;
					case (ushort)XlsRecordType.WINDOW1://WINDOW1
						ReadWindow1Record(stream);
						break;
					case (ushort)XlsRecordType.BOUNDSHEET: //BOUNDSHEET
						ReadBoundsheetRecords(stream);
						break;
					case (ushort)XlsRecordType.COUNTRY://COUNTRY
						ReadCountryRecord(stream);
						break;
					case (ushort)XlsRecordType.PALETTE:
						ReadPaletteRecord(stream);
						break;
					case 0xD3:
						// This record's body is skipped. It only marks the workbook as having
						// macros, and only when VBA loading is requested.
						length = stream.ReadUShort(tempData);
						if (length != 0)
						{
							stream.SeekFromCurrent(length);
						}
						// VBA is a flag bit in loadFilterOptions. The Drawing and BookSettings
						// checks below test their own bits in the same way.
						if ((loadFilterOptions & Aspose.Cells.LoadDataFilterOptions.VBA) != 0)
							sheets.HasMacro = true;
						break;
					case 0x1BD://ObNoMacros
						length = stream.ReadUShort(tempData);
						if (length != 0)
							stream.SeekFromCurrent(length);
						sheets.ObNoMacro = true;
						break;
					case (ushort)XlsRecordType.BOOKBOOL: //BOOKBOOL
						this.ReadRecordData(stream, 2);
						// The BOOKBOOL body is at least 2 bytes, and its first 16-bit value is
						// stored unchanged as the settings value.
						this.workbook.Settings.BookBool = BitConverter.ToInt16(this.RecordData, 0);
						break;
					case (ushort)XlsRecordType.XF_V2://XF_V2
					case (ushort)XlsRecordType.XF_V3:
					case (ushort)XlsRecordType.XF_V4:
					case (ushort)XlsRecordType.XF:
						ReadXFRecords(stream);
						break;
					case (ushort)XlsRecordType.XFCRC://XFCRC
						ReadXfCRC(stream);
						break;
					case (ushort)XlsRecordType.XFEXT://XFEXT
						ReadXfExtension(stream);
						break;
					case 0x88D:
						ReadDxfRecord(stream);
						break;
					case (ushort)XlsRecordType.MSODRAWINGGROUP:
						{
							if ((loadFilterOptions & LoadDataFilterOptions.Drawing) != 0)
							{
								// Drawing-group data goes into the workbook's shared drawing
								// container. It is read only when drawings are requested, and
								// skipped otherwise.
								ReadMSODrawingGroupRecords(stream, sheets.DggContainer);
							}
							else
							{
								SkipRecord(stream);
							}
						}
						break;
					case (ushort)XlsRecordType.SST://Shared String Table
						ReadStringData(stream);
						break;
					case (ushort)XlsRecordType.USESELFS://USESELFS RecordId
						ReadRecordData(stream, 2);

						// Any nonzero byte in the 2-byte body turns UseSelfs on.
						if (recordData[0] != 0 || recordData[1] != 0)
						{
							sheets.UseSelfs = true;
						}
						break;

					case 0x1A9:
						{
							ReadCustomWorkbookView(stream);
							break;
						}
					case (ushort)XlsRecordType.SUPBOOK:
						ReadSupbook(stream);
						break;
					case (ushort)XlsRecordType.CODENAME://CODENAME
						// The CODENAME body is at least 3 bytes. Its 16-bit-length string from
						// offset 0 becomes the workbook code name.
						ReadRecordData(stream, 3);
						TOffset[0] = 0;
						sheets.CodeName = Read16BitString(recordData, TOffset);
						break;
					case 0x293:
						ReadStyleRecords(stream);
						break;
					case 0x88E:
						ReadTableStylesRecords(stream);
						break;
					case 0x1E:
					case 0x41E:
						ReadFormatRecords(stream);
						break;
					case (ushort)XlsRecordType.EOF:
						// Skips the EOF length field. Styles are built once here, from parsed
						// fonts if any FONT record was read, or else from defaults.
						stream.SeekFromCurrent(2);
						if (!_parsedStyle)
						{
							if (this.fontList != null)
							{
								ParseStyle();
							}
							else
							{
								((XfCollection)sheets.StylePool).CreateDefaultStyles();
							}
						}

						// Calculate the default col width fields.
						int defaultColWidth = (sheets.CharWidth * 8 + sheets.WidthForOne) / 8 + 1;

						// Rounds the default width up to whole 8-pixel steps, then converts it
						// back to characters. For CharWidth 7 and WidthForOne 5: (56 + 5) / 8 + 1
						// = 8, 8 * 8 = 64, and (64 - 5) / 7 ≈ 8.43 for every sheet.
						defaultColWidth = defaultColWidth * 8;
						double widthf = (double)(defaultColWidth - sheets.WidthForOne) / (double)sheets.CharWidth;
						for (int i = 0; i < sheets.Count; i++)
						{
							sheets[i].Cells.Columns.width = widthf;
						}

						EvaHandler.InCreaseOpenCounter(workbook);
						return true;

					case 0xDE:
						ReadRecordData(stream, 8);
						// Byte layout: 16-bit values at offsets 2 and 4, then single-byte counts
						// at offsets 6 and 7. Together they set the workbook's OLE sizing data.
						int iPictureSize = System.BitConverter.ToUInt16(recordData, 2);
						int iObjectLinkCount = System.BitConverter.ToUInt16(recordData, 4);

						int iRedundantEmbbedPicturesCount = recordData[6];
						int iDuplicateRangesCount = recordData[7];
						sheets.SetOleSize(iPictureSize, iObjectLinkCount, iRedundantEmbbedPicturesCount, iDuplicateRangesCount);
						break;

					case 0x19:
						ReadRecordData(stream, 0);
						// The length check keeps a zero-length body, which leaves recordData null,
						// from being indexed. The lock is set only when the first byte is exactly
						// 1.
						if (length != 0 && recordData[0] == 1)
						{
							sheets.Protection.m_LockWindows = true;
						}
						break;
					case 0x12:
						ReadRecordData(stream, 0);
						if (length != 0 && recordData[0] == 1)
						{
							sheets.Protection.m_LockStructure = true;
						}
						break;
					//  Contains a hash value for the password that protects a workbook.  
					case (ushort)XlsRecordType.PASSWORD:  //PASSWORD
						ReadRecordData(stream, 2);
						ushort password = System.BitConverter.ToUInt16(recordData, 0);
						// A zero hash means no workbook password, so an existing HashPassword is
						// left unchanged.
						if (password != 0)
						{
							sheets.Protection.HashPassword = password;
						}
						break;
					case (ushort)XlsRecordType.PRECISION://PRECISION 0: As displayed, 1: As shown    
						ReadRecordData(stream, 2);
						// A zero in byte 0 turns on precision-as-displayed. Any other value leaves
						// the setting as it was.
						if (recordData[0] == 0)
						{
							workbook.m_settings.InnerFormulaSettings.PrecisionAsDisplayed = true;
						}
						break;
					case (ushort)XlsRecordType.DATEMODE://DATEMODE
						ReadRecordData(stream, 0);
						// An empty DATEMODE body leaves recordData null, so the null check keeps
						// the default 1900 date system.
						if (recordData != null && recordData[0] != 0)
						{
							workbook.Settings.Date1904 = true;
						}
						break;
					case (ushort)XlsRecordType.HIDEOBJ:
						ReadRecordData(stream, 2);
						// Values 0, 1 and 2 map to show, placeholders and hide. Any other value
						// leaves the setting unchanged.
						switch (recordData[0])
						{
							case 0:
								workbook.Settings.DisplayDrawingObjects = DisplayDrawingObjects.DisplayShapes;
								break;
							case 1:
								workbook.Settings.DisplayDrawingObjects = DisplayDrawingObjects.Placeholders;
								break;
							case 2:
								workbook.Settings.DisplayDrawingObjects = DisplayDrawingObjects.Hide;
								break;
						}
						break;
					case 0x86:
						// The body is read into recordData and then not used.
						ReadRecordData(stream, 0);
						break;

					// File Sharing
					case 0x5B:
						this.ReadRecordData(stream, 4);
						WriteProtection wp = this.workbook.Settings.WriteProtection;
						// Read-only is recommended only when byte 0 is exactly 1. Bytes 2 and 3
						// are the write-protection password hash.
						wp.RecommendReadOnly = this.recordData[0] == 1;
						wp.HashPassword = BitConverter.ToUInt16(this.recordData, 2);
						break;

					case (ushort)XlsRecordType.FILEPASS:
						//0x2F
						if (!ReadFilePass(stream))
						{
							return false;
						}
						break;

					case 317://RRTabId
						ReadRecordData(stream, 0);
						if (length > 0)
						{
							// One 16-bit tab id per two bytes, and an odd trailing byte is
							// ignored. [1, 3, 2] gives MaxTabId 3, but any zero entry drops the
							// whole array and sets MaxTabId back to 1.
							RRTabId = new int[length / 2];
							for (int ii = 0; ii < RRTabId.Length; ii++)
							{
								RRTabId[ii] = System.BitConverter.ToUInt16(recordData, ii * 2);
								if (RRTabId[ii] == 0)
								{
									RRTabId = null;
									MaxTabId = 1;
									break;
								}
								if (RRTabId[ii] > MaxTabId)
								{
									MaxTabId = RRTabId[ii];
								}
							}
						}
						break;

					case (int)XlsRecordType.FNGROUPCOUNT://156 0x9C
						this.ReadRecordData(stream, 2);
						sheets.DesignData.FnGroupCount = System.BitConverter.ToUInt16(this.recordData, 0);
						break;

					case 0x1AF://431
						this.ReadRecordData(stream, 2);
						sheets.DesignData.Prot4rev = this.recordData;
						break;

					case 0x1BC://444
						this.ReadRecordData(stream, 2);
						sheets.DesignData.Prot4RevPass = this.recordData;
						break;

					case 0xD5:
						ReadPivotGlobal(stream);
						break;
					case 0x5C:
					case 0xC1:
					case 0xC2:
					case 0xC3:
					case 0xE1:
					case 0xE2:
						ReadKeptData(stream);
						break;

					case (int)XlsRecordType.CODEPAGE:
						ReadCodePage(stream);
						break;

					case 0x863:
						if ((loadFilterOptions & Aspose.Cells.LoadDataFilterOptions.BookSettings) != 0)
						{
							// Needs at least 20 bytes, and the raw body goes to the
							// extended-settings loader.
							ReadRecordData(stream, 20);
							workbook.Settings.ExtSettings.LoadBinary(this.recordData);
						}
						else
						{
							SkipRecord(stream);
						}
						break;
					case 0x896:
						ReadTheme(stream);
						break;

					case 0x864:
						if ((loadFilterOptions & Aspose.Cells.LoadDataFilterOptions.BookSettings) != 0)
						{
							ReadRecordData(stream, 0);
							// Each record's raw body is appended to the list in file order.
							sheets.DesignData.MacrochMPList.Add(recordData);
						}
						else
						{
							SkipRecord(stream);
						}
						break;
					case 0x866:
						{
							if ((loadFilterOptions & Aspose.Cells.LoadDataFilterOptions.Drawing) != 0)
							{
								// Header/footer pictures use their own drawing container, kept
								// apart from the one for sheet drawings.
								ReadMSODrawingGroupRecords(stream, sheets.HFPictureDggContainer);
							}
							else
							{
								SkipRecord(stream);
							}
						}
						break;

					case 0x88C:
						ReadRecordData(stream, 2);
						// Compatibility checking is on when byte 12 of the body is zero.
						workbook.Settings.CheckCompatibility = this.recordData[12] == 0;
						break;

					case 0x3C://local optional
						SkipRecord(stream);
						break;
					case 0x60://XLT
						// This record only marks the workbook as a template. Its body is skipped.
						workbook.m_FileFormat = FileFormatType.Xlt;
						length = stream.ReadUShort(tempData);
						stream.SeekFromCurrent(length);
						break;
					case 0x876: //DCONN
						ReadDconn(stream);
						break;

					case 0x1C1:
						ReadRecordData(stream, 8);
						// The 32-bit value at offset 4 becomes the calculation id text, but only
						// when it is positive.
						int tmp = BitConverter.ToInt32(recordData, 4);
						if (tmp > 0)
						{
							workbook.m_settings.InnerFormulaSettings.CalculationId = PalFormatter.IntToStr(tmp);
						}
						break;
					case 0x884:
						ReadMdbs(stream);
						break;
					default:
						// Unrecognised records are skipped by their length, so the loop stays
						// aligned on record boundaries.
						length = stream.ReadUShort(tempData);
						stream.SeekFromCurrent(length);
						break;
				}
			}
		}
		/// <summary>
		/// Checks the password against the key and hash at offset and offset + 2 of recordData. On
		/// success it marks XOR encryption and wraps the data stream in a decrypting stream.
		/// </summary>
		internal void DecryptBiff7(DataInStream stream, int offset)
		{
			string password = workbook.Settings.Password;
			// With no password supplied, the built-in default password for XOR-protected files is
			// tried.
			if (workbook.Settings.Password == null || workbook.Settings.Password == "")
			{
				password = "VelvetSweatshop";
			}
			ushort key = System.BitConverter.ToUInt16(recordData, offset);
			ushort hash = System.BitConverter.ToUInt16(recordData, offset + 2);
			if (!BIFF7Encrypter.VerifyPassword(password, hash, key))
			{
				// A wrong password throws before any decryption is set up, so EncryptionType stays
				// unchanged.
				throw new CellsException(ExceptionType.IncorrectPassword, "Invalid password.");
			}
			workbook.Settings.EncryptionType = EncryptionType.XOR;

			DecryptedStream(stream.dataStream, CompoundFile, new BIFF7Encrypter(password));
		}

		private void ReadMdbs(DataInStream stream)
		{
			while (true)
			{
				// Each record in the group is kept whole, with its body appended to a list that is
				// created on first use. Ids 0x87F and 0x884 to 0x88A continue the group, and any
				// other id is stepped back over.
				ReadWholeRecord(stream, id);
				if (sheets.DesignData._mdbs == null)
				{
					sheets.DesignData._mdbs = new System.Collections.Generic.List<byte[]>();
				}
				sheets.DesignData._mdbs.Add(recordData);
				id = stream.ReadUShort(tempData);
				switch (id)
				{
					case 0x87F:
					case 0x884:
					case 0x885:
					case 0x886:
					case 0x887:
					case 0x888:
					case 0x889:
					case 0x88A:
						break;
					default:
						stream.SeekFromCurrent(-2);
						return;
				}
			}
		}
		private void ReadDconn(DataInStream stream)
		{
			// Builds one external connection from a DCONN body of at least 12 bytes. pos is a
			// one-element array used as a shared read cursor by the string helpers, and parsing
			// starts at offset 4.
			ReadRecordData(stream, 12);
			int[] pos = new int[] { 4 };
			int dbt = System.BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 2;
			// dbt selects the kind of connection. Type 4 is cast to a web query, types 1 and 5 to
			// a database connection, and type 6 to a text-based connection.
			ExternalConnections.ExternalConnection conn = ExternalConnections.ExternalConnectionCollection.CreateConn(dbt, workbook);
			this.workbook.DataConnections.AddRead(conn);
			// The id is the collection count after adding, so the first connection read gets id 1.
			conn.id = this.workbook.DataConnections.Count;
			int flags = BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 2;
			conn.SavePassword = (flags & 0x01) != 0;
			bool atl = false;
			if (dbt == 4)
			{
				ExternalConnections.WebQueryConnection conn1 = (ExternalConnections.WebQueryConnection)conn;
				conn1.IsHtmlTables = (flags & 0x02) != 0;
				// The tables flag is read only for web queries. It later decides whether an extra
				// table-name string is present.
				atl = (flags & 0x04) != 0;

			}
			conn.IsDeleted = (flags & 0x08) != 0;
			conn.IsStandAlone = (flags & 0x10) != 0;
			conn.OnlyUseConnectionFile = (flags & 0x20) != 0;
			conn.BackgroundRefresh = (flags & 0x40) != 0;
			conn.RefreshOnLoad = (flags & 0x80) != 0;
			conn.SaveData = (flags & 0x100) != 0;
			// The parameter count takes two bytes and is followed by two more that are skipped, so
			// the cursor moves by 4.
			int cprops = BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 4;
			int flags1 = BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 2;
			conn.KeepAlive = (flags1 & 0x01) != 0;
			conn.IsNew = (flags1 & 0x02) != 0;
			if (dbt == 4)
			{
				ExternalConnections.WebQueryConnection conn1 = (ExternalConnections.WebQueryConnection)conn;
				conn1.IsXmlSourceData = (flags1 & 0x04) != 0;
				conn1.IsXml = (flags1 & 0x80) != 0;
			}
			conn.fSPListReinitCache = (flags1 & 0x10) != 0;
			short modifyCProps = BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 2;
			switch (dbt)
			{
				case 4:
					XlsQueryTableReader.SetWebConnProperty(conn, modifyCProps);
					break;
				case 5:
					XlsQueryTableReader.SetDbConnProperty(conn, modifyCProps, false);
					break;
				case 7:
					XlsQueryTableReader.SetDbConnProperty(conn, modifyCProps, true);
					break;
			}
			// Three single-byte version numbers are stored in order: edit-refreshable, refreshed
			// and minimum refreshable.
			conn.editRefreshableVersion = recordData[pos[0]];
			conn.refreshedVersion = recordData[pos[0] + 1];
			conn.minRefreshableVersion = recordData[pos[0] + 2];
			pos[0] += 3;
			conn.refreshInterval = BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 2;
			int format = BitConverter.ToInt16(recordData, pos[0]);
			// Format codes 1 to 3 map to None, Rtf and All. Other values leave the connection's
			// default.
			switch (format)
			{
				case 1: conn.htmlFormatType = ExternalConnections.HtmlFormatHandlingType.None;
					break;
				case 2: conn.htmlFormatType = ExternalConnections.HtmlFormatHandlingType.Rtf;
					break;
				case 3: conn.htmlFormatType = ExternalConnections.HtmlFormatHandlingType.All;
					break;
			}
			pos[0] += 2;
			// The reconnection method is read from 16 bits but takes up 4 bytes. The credentials
			// byte after it takes up 2.
			int reType = BitConverter.ToInt16(recordData, pos[0]);
			pos[0] += 4;
			switch (reType)
			{
				case 0: conn.reconnectionMethodType = ExternalConnections.ReConnectionMethodType.Required;
					break;
				case 1: conn.reconnectionMethodType = ExternalConnections.ReConnectionMethodType.Always;
					break;
				case 2: conn.reconnectionMethodType = ExternalConnections.ReConnectionMethodType.Never;
					break;
			}
			byte crt = recordData[pos[0]];
			pos[0] += 2;
			switch (crt)
			{
				case 0: conn.CredentialsMethodType = ExternalConnections.CredentialsMethodType.Integrated;
					break;
				case 1: conn.CredentialsMethodType = ExternalConnections.CredentialsMethodType.None;
					break;
				case 2: conn.CredentialsMethodType = ExternalConnections.CredentialsMethodType.Stored;
					break;
				case 3: conn.CredentialsMethodType = ExternalConnections.CredentialsMethodType.Prompt;
					break;
			}
			// Five segmented strings always follow in this order: source data file, connection
			// file, name, description and SSO id.
			string source = ReadXLUnicodeStringSegmented(recordData, pos);
			conn._sourceDataFile = source;
			string file = ReadXLUnicodeStringSegmented(recordData, pos);
			conn._connectionFile = file;
			string name = ReadXLUnicodeStringSegmented(recordData, pos);
			conn.name = name;
			string desc = ReadXLUnicodeStringSegmented(recordData, pos);
			conn.ConnectionDescription = desc;
			conn.SSOId = ReadXLUnicodeStringSegmented(recordData, pos);
			if (atl)
			{
				string tables = ReadXLUnicodeStringSegmented(recordData, pos);
				if (dbt == 4)
				{
					ExternalConnections.WebQueryConnection conn1 = (ExternalConnections.WebQueryConnection)conn;
					conn1.tableNames = tables;
				}

			}
			// Parameters are parsed only for stand-alone connections. Each one holds a name, a
			// type in the low 3 bits, a variant type, a default-name flag and a value.
			if (cprops > 0 && conn.IsStandAlone)
			{
				ExternalConnections.ConnectionParameterCollection paras = conn.Parameters;
				ExternalConnections.ConnectionParameter para = null;
				for (int i = 0; i < cprops; i++)
				{
					para = new ExternalConnections.ConnectionParameter(conn);
					paras.AddRead(para);
					para.name = ReadXLUnicodeStringSegmented(recordData, pos);
					int type = recordData[pos[0]] & 0x07;
					pos[0]+=2;
					int varType = BitConverter.ToInt16(recordData, pos[0]);
					pos[0]+=2;
					para.fDefaultName = (recordData[pos[0]] & 0x01) != 0;
					pos[0]+=2;
					switch (type)
					{
						case 0:
							para.type = ExternalConnections.ConnectionParameterType.Prompt;
							string plcpxml = ReadXLUnicodeStringSegmented(recordData, pos);
							para.Value=plcpxml;
							break;
						case 1:
							para.type = ExternalConnections.ConnectionParameterType.Value;
							int varTypeTable = BitConverter.ToInt16(recordData, pos[0]);
							// The value's type code is read in place, without moving the cursor.
							// Numbers, booleans and integers then take up 8 bytes, a string comes
							// after an 8-byte block, and type 3 takes up nothing.
							switch (varTypeTable)
							{
								case 0x01:
									para.Value = System.BitConverter.ToDouble(recordData, pos[0]);
									pos[0] += 8;
									break;
								case 0x02:
									pos[0] += 8;
									string strVar = ReadXLUnicodeStringSegmented(recordData, pos);
									para.Value = strVar;
									break;
								case 0x04:
									para.Value = (recordData[pos[0]] & 0x0F) != 0;
									pos[0] += 8;
									break;
								case 0x800:
									para.Value = BitConverter.ToInt32(recordData, pos[0]);
									pos[0] += 8;
									break;
								case 0x03:
									break;
							}
							break;
					}
				}
			}
			switch (dbt)
			{
				case 1:
					string bdbt = ReadXLUnicodeStringSegmented(recordData, pos);
					ExternalConnections.DBConnection conn1 = (ExternalConnections.DBConnection)conn;
					conn1._connectionInfo = bdbt;
					break;
				case 4:
					ExternalConnections.WebQueryConnection conn2 = (ExternalConnections.WebQueryConnection)conn;
					conn2.Url=ReadDConnStringSequence(recordData, pos);
					conn2.Post = ReadDConnStringSequence(recordData, pos);
					break;
				case 5:
					ExternalConnections.DBConnection conn3 = (ExternalConnections.DBConnection)conn;
					conn.OlapProperties.RowDrillCount=BitConverter.ToInt32(recordData, pos[0]);
					pos[0]+=4;
					int ndc = BitConverter.ToInt16(recordData, pos[0]);
					pos[0]+=2;
					if (ndc < 0)
					{
						throw new CellsException(ExceptionType.InvalidData, "Invalid data!");
					}
					int[] types = new int[ndc];
					for (int i = 0; i < ndc; i++)
					{
						types[i] = BitConverter.ToInt16(recordData, pos[0]);
						pos[0] += 2;
					}
					// Four type slots are always reserved. With ndc = 1, one slot is read and the
					// other three (6 bytes) are skipped, then 2 more bytes. A string whose type is
					// 0 is taken as the connection info.
					pos[0] = pos[0] + 2 * (4 - ndc);
					pos[0]+=2;
					string[] strs = new string[ndc];
					for (int i = 0; i < ndc; i++)
					{
						strs[i] = ReadXLUnicodeStringSegmented(recordData, pos);
						if (types[i] == 0)
						{
							conn3._connectionInfo = strs[i];
						}
					}
					break;
				case 6:
					// ReadTxtQry returns the new cursor. -1 stops parsing here, so the command, id
					// and any later fields are not read.
					pos[0] = XlsQueryTableReader.ReadTxtQry((ExternalConnections.TextBasedConnection)conn, recordData, pos[0]);
					if (pos[0] == -1)
					{
						return;
					}
					break;
			}
			// The command sequence is always consumed, but it is stored only for database
			// connection types 1 and 5.
			string com = ReadDConnStringSequence(recordData, pos);
			if (dbt == 1 || dbt == 5)
			{
				ExternalConnections.DBConnection conn1 = (ExternalConnections.DBConnection)conn;
				conn1.Command = com;
			}
			string string11 = ReadDConnStringSequence(recordData, pos);
			if (dbt == 1)
			{
				// For type 1, a non-empty second sequence replaces the connection info set
				// earlier.
				if (!String.IsNullOrEmpty(string11))
				{
					ExternalConnections.DBConnection conn1 = (ExternalConnections.DBConnection)conn;
					conn1._connectionInfo = string11;
				}
			}
			string string6 = ReadDConnStringSequence(recordData, pos);
			if (dbt == 4)
			{
				ExternalConnections.WebQueryConnection conn1 = (ExternalConnections.WebQueryConnection)conn;
				conn1.EditWebPage = string6;
			}
			// A single byte gives the id's form: 1 is a string, and 2 is a 16-bit stream id that
			// also ties matching pivot caches to this connection.
			byte refType = recordData[pos[0]];
			pos[0]++;
			switch (refType)
			{
				case 1: //string
					string refString = ReadXLUnicodeStringSegmented(recordData, pos);
					conn.DConnId = refString;
					break;
				case 2: //ushort
					int refUShort = BitConverter.ToInt16(recordData, pos[0]);
					conn.DConnId = refUShort;
					UpdatePivotCacheExtConn(conn, refUShort, dbt);
					break;
			}
		}

		/// <summary>
		/// Finds the first external pivot cache whose Id equals streamId and gives it this
		/// connection's id. For database connections, the cache's connection string and command
		/// replace those read from the record.
		/// </summary>
		private void UpdatePivotCacheExtConn(ExternalConnections.ExternalConnection conn, int streamId, int dbt)
		{
			if (this.workbook.Worksheets.pivotCaches == null) return;
			foreach (PivotCache pivotCache in this.workbook.Worksheets.pivotCaches)
			{
				if (pivotCache.Id == streamId && pivotCache._DataSource.Type == PivotTableSourceType.External)
				{
					((ExternalPivotCacheDataSource)pivotCache._DataSource).ConnectionId = conn.id;
					if (conn is ExternalConnections.DBConnection && (dbt == 1 || dbt == 5))
					{
						((ExternalConnections.DBConnection)conn).ConnectionInfo = ((ExternalPivotCacheDataSource)pivotCache._DataSource).connectionStr;
						((ExternalConnections.DBConnection)conn).Command = ((ExternalPivotCacheDataSource)pivotCache._DataSource).commandStr;
					}
					break;
				}
			}
		}

		private static string ReadXLUnicodeStringSegmented(byte[] paramData, int[] paramIndex)
		{
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			ReadXLUnicodeStringSegmented(s, paramData, paramIndex);
			return s.ToString();
		}
		/// <summary>
		/// A 4-byte total character count is followed by BIFF string segments, read until that
		/// count is used up. A total of 10 could come as segments of 6 and 4 characters. A count of
		/// zero or less yields an empty string after consuming the 4 bytes.
		/// </summary>
		private static void ReadXLUnicodeStringSegmented(System.Text.StringBuilder sb, byte[] paramData, int[] paramIndex)
		{
			int index = paramIndex[0];
			int length = BitConverter.ToInt32(paramData, index);
			paramIndex[0] = index + 4;
			while (length > 0)
			{
				// Stops with InvalidData when characters are still expected but the cursor is
				// already past the end of the data.
				if (paramIndex[0] >= paramData.Length)
				{
					throw new CellsException(ExceptionType.InvalidData, "Invalid data!");
				}
				string tmp = BiffStringHelper.ReadBiffString(paramData, paramIndex);
				length -= tmp.Length;
				sb.Append(tmp);
			}
		}

		/// <summary>
		/// A 16-bit count is followed by that many segmented strings, joined into one result. A
		/// count of zero gives an empty string after 2 bytes.
		/// </summary>
		internal static string ReadDConnStringSequence(byte[] paramData, int[] paramIndex)
		{
			int index = paramIndex[0];
			int num = System.BitConverter.ToInt16(paramData, index);
			index += 2;
			paramIndex[0] = index;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < num; i++)
			{
				ReadXLUnicodeStringSegmented(sb, paramData, paramIndex);
			}
			return sb.ToString();
		}

		private void ReadTheme(DataInStream stream)
		{
			if ((loadFilterOptions & Aspose.Cells.LoadDataFilterOptions.BookSettings) == 0)
			{
				SkipRecord(stream);
				return;
			}
			ReadRecordData(stream, 0);
			// The theme version is a 32-bit value at offset 12, read only when the body has at
			// least 16 bytes.
			int version = 0;
			if (length >= 12 + 4)
			{
				version = BitConverter.ToInt32(this.recordData, 12);
				workbook.ThemeData.ThemeVersion = version;
			}
			// Theme payload starts at offset 16 in the first record and at offset 12 in each
			// continuation record. The pieces are joined into one buffer in order.
			MemoryStream themeData = new MemoryStream();
			themeData.Write(this.recordData, 16, this.length - 16);
			//read continues
			while (true)
			{
				// Id 0x87F marks a continuation. The first other id is stepped back over for
				// ReadGlobal.
				id = stream.ReadUShort(tempData);
				if (id != 0x87F)
				{
					stream.SeekFromCurrent(-2);
					break;
				}
				ReadRecordData(stream, 0);
				themeData.Write(this.recordData, 12, this.length - 12);
			}
			byte[] themeBytes = null;
			// Any failure while unpacking or applying the theme is caught and ignored, so loading
			// goes on with whatever theme state was set before the failure.
			try
			{
				//try extract theme data from zip stream.
				bool isOpenXml = false;
				if (themeData.Length != 0)
				{
					themeData.Position = 0;
					// The joined payload is read as a zip archive. Only the theme1.xml entry is
					// used, and the data counts as Open XML only when that entry is found.
					ZipFile zipFile = ZipFile.Read(themeData);
					string themeFile = "theme/theme/theme1.xml";
					themeBytes = ZipHelper.ReadEntryToArray(zipFile, themeFile, false);
					if (themeBytes != null)
					{
						isOpenXml = true;
					}
				}
				else if (version == 0x1e6a2)
				{
					// When there is no payload and the version has one particular value, the
					// built-in theme text is used instead and the theme is marked as such.
					themeBytes = System.Text.Encoding.UTF8.GetBytes(ExpTheme.GetThemeString());
					isOpenXml = true;
					workbook.ThemeData.ByAspose = true;
				}
				if (themeBytes != null)
				{
					ImpTheme themeCopier = new ImpTheme(this.workbook.ThemeData);
					themeCopier.Read(themeBytes, isOpenXml);

					// If no XF records have been read, existing styles are patched: fonts tagged
					// Major or Minor get the theme's major or minor font name, and then the font
					// constants are rebuilt.
					if (this.xfList == null)
					{
						initFontNameScheme();
						if (fnMajor != null || fnMinor != null)
						{
							XfCollection styles = (XfCollection)this.sheets.StylePool;
							foreach (object obj in styles)
							{
								if (obj == null) continue;
								Style style = ((Style)obj);
								Font font = style.GetInternalFont();
								if (font == null) continue;
								if (font.SchemeType == FontSchemeType.Major)
								{
									if (fnMajor != null)
									{
										font.SetAcctualInternalName(fnMajor);
									}
								}
								else
								{
									if (font.SchemeType == FontSchemeType.Minor)
									{
										if (fnMinor != null)
										{
											font.SetAcctualInternalName(fnMinor);
										}
									}
								}
							}
							sheets.InitFontConst();
						}
					}
				}
			}
			catch
			{
			}
		}
	}
}
