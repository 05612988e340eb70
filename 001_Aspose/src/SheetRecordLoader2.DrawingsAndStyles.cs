/*
 * Loads document properties, drawing and picture records and style records from a binary workbook
 * stream, and tidies workbook state once loading ends. ApplyDocumentProperties rewrites a few
 * property entries and walks a link blob to fill in sheet hyperlinks. ReadCellRecords and
 * ReadDrawingObjects parse child records from RecordData. Each child has an 8-byte header: a
 * 16-bit word with the version in its low 4 bits and the instance in its high 12 bits, then a
 * 16-bit type and a 32-bit length. When data runs past RecordLength, CopyRecordBytes and
 * TryReadChunk load the next continuation record into RecordData and move the offset back to
 * headerSize. ValidateStyleCount can set IsNameTableLoaded, and once it is set ReadStyleRecord
 * skips every later style record.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Pivot;
using Aspose.Cells.Properties;
using System;
using System.Text;

internal partial class SheetRecordLoader2 : BaseRecordReader
{
	/// <summary>
	/// Fills both property collections through DocumentPropertyReader.aqmy, then changes selected
	/// entries by key. A numeric version entry becomes text. A blob entry and a hyperlink-base
	/// entry are taken out of the lists and applied elsewhere. A link blob is then matched against
	/// each sheet's hyperlinks.
	/// </summary>
	internal static void ApplyDocumentProperties(EncryptionContext context, WorksheetCollection worksheets)
	{
		Aspose.Cells.Properties.BuiltInDocumentPropertyCollection builtInDocumentProperties = worksheets.BuiltInDocumentProperties;
		Aspose.Cells.Properties.CustomDocumentPropertyCollection customDocumentProperties = worksheets.CustomDocumentProperties;
		DocumentPropertyReader.aqmy(context, builtInDocumentProperties, customDocumentProperties);
		if (builtInDocumentProperties.Contains(StringTable.xjd(-301253215)))
		{
			Aspose.Cells.Properties.DocumentProperty documentProperty = builtInDocumentProperties[StringTable.xjd(-301253215)];
			if (documentProperty.Type == Aspose.Cells.Properties.PropertyType.Number)
			{
				// The high and low 16-bit halves are formatted separately, with width arguments 2
				// and 4, and joined by a separator. For 0x000C0001 the halves are 12 and 1.
				int version = documentProperty.ToInt();
				documentProperty.Value = NumberFormatter.aped((version & -65536) >> 16, 2) + StringTable.xjd(-301356944) + NumberFormatter.aped(version & 0xFFFF, 4);
			}
		}
		// The entry is handed to cipa only when it holds a byte array. It is still removed
		// whenever cjfo() is non-null and the key exists.
		if (worksheets.cjfo() != null && builtInDocumentProperties.Contains(StringTable.xjd(-301180713)))
		{
			Aspose.Cells.Properties.DocumentProperty documentProperty2 = builtInDocumentProperties[StringTable.xjd(-301180713)];
			if (documentProperty2.Type == Aspose.Cells.Properties.PropertyType.Blob)
			{
				worksheets.cjfo().cipa((byte[])documentProperty2.Value);
			}
			builtInDocumentProperties.Remove(StringTable.xjd(-301180713));
		}
		if (customDocumentProperties.Contains(StringTable.xjd(-301136511)))
		{
			Aspose.Cells.Properties.DocumentProperty documentProperty3 = customDocumentProperties[StringTable.xjd(-301136511)];
			// A byte-array value is decoded as UTF-16 without its final two bytes, which are taken
			// to be the terminator. Any other value goes through ToString.
			if (documentProperty3.Value is byte[])
			{
				byte[] array = (byte[])documentProperty3.Value;
				builtInDocumentProperties.HyperlinkBase = Encoding.Unicode.GetString(array, 0, array.Length - 2);
			}
			else
			{
				builtInDocumentProperties.HyperlinkBase = documentProperty3.ToString();
			}
			customDocumentProperties.Remove(StringTable.xjd(-301136511));
		}
		if (!customDocumentProperties.Contains(StringTable.xjd(-301928121)))
		{
			return;
		}
		Aspose.Cells.Properties.DocumentProperty documentProperty4 = customDocumentProperties[StringTable.xjd(-301928121)];
		Encoding unicode = Encoding.Unicode;
		if (!(documentProperty4.Value is byte[]))
		{
			return;
		}
		byte[] linkData = (byte[])documentProperty4.Value;
		// Parsing starts after a 4-byte prefix. The offset is shared by every sheet and every
		// hyperlink, so entries are consumed in order across the whole workbook.
		int offset = 4;
		foreach (Worksheet sheet in worksheets)
		{
			for (int i = 0; i < sheet.ciyd.Count; i++)
			{
				while (offset < linkData.Length)
				{
					// Each entry skips 16 bytes, then takes a flag at +4 of the next 8 bytes and a
					// 16-bit kind at +6 of the 8 bytes after that, then skips 4 more bytes.
					offset += 16;
					int linkFlag = BitConverter.ToInt32(linkData, offset + 4);
					offset += 8;
					int linkKind;
					int kindOffset = offset + 6;
					linkKind = BitConverter.ToInt16(linkData, offset + 6);
					offset += 8;
					offset += 4;
					// String counts are in UTF-16 characters and include the terminator. Each
					// string is padded to a 4-byte boundary: 5 characters give 10 bytes, and 10 %
					// 4 != 0, so the offset moves 10/4*4+4 = 12.
					int length = BitConverter.ToInt32(linkData, offset) * 2;
					offset += 4;
					string text = unicode.GetString(linkData, offset, length - 2);
					offset += ((length % 4 != 0) ? (length / 4 * 4 + 4) : length);
					offset += 4;
					length = BitConverter.ToInt32(linkData, offset) * 2;
					offset += 4;
					string text2 = unicode.GetString(linkData, offset, length - 2);
					offset += ((length % 4 != 0) ? (length / 4 * 4 + 4) : length);
					// A second string longer than its terminator is appended to the first after a
					// separator.
					if (length > 2)
					{
						text = text + StringTable.xjd(-301351107) + text2;
					}
					// Only entries with a zero flag are tied to hyperlink i, and such an entry
					// ends the search for that hyperlink. Entries with a nonzero flag are passed
					// over.
					if (linkFlag == 0)
					{
						Hyperlink hyperlink = sheet.ciyd[i];
						if (linkKind == 1)
						{
							hyperlink.cfpr = text;
							// Zeroes the low byte of the kind field inside the array the property
							// itself holds, because the cast does not copy it.
							linkData[kindOffset] = 0;
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Repairs workbook-level state after loading. It clamps the active sheet, handles pivot state,
	/// adds defaults when complete is true, and clears shared objects that no sheet or chart uses.
	/// </summary>
	internal void NormalizeWorkbook(bool complete)
	{
		// An out-of-range active index is moved to the last sheet: with 5 sheets, an index of 7
		// becomes 4.
		if (Worksheets.ActiveSheetIndex >= Worksheets.Count)
		{
			Worksheets.ActiveSheetIndex = Worksheets.Count - 1;
		}
		if (cavm)
		{
			Worksheets.cjep();
		}
		// When a pivot refresh is requested on a complete load, each sheet whose cizy() is true
		// has every cixz entry removed. Removal runs from the end so the indexes still to visit
		// stay valid.
		if (RefreshPivots && complete)
		{
			Worksheets.cjdy = null;
			int i = 0;
			while (i < Worksheets.Count)
			{
				if (Worksheets[i].cizy())
				{
					int index = Worksheets[i].cixz.Count - 1;
					while (index >= 0)
					{
						Worksheets[i].cixz.RemoveAt(index, true);
						index--;
					}
				}
				i++;
			}
		}
		else if (!HasDataValidation)
		{
			Worksheets.cjdy = null;
		}
		else if (Worksheets.cjdy != null)
		{
			Worksheets.PivotCaches.cgjq((FormulaParser3)null, CellFlags2.Refresh);
		}
		if (complete)
		{
			// Calls cjef with 1 and with 48 when the matching collections are empty. The load
			// options' warning callback is passed when options exist.
			if (Worksheets.cjez().Count == 0)
			{
				Worksheets.cjef(1, (loadOptions == null) ? null : loadOptions.WarningCallback);
			}
			if (Worksheets.cjfi().yao() == 0)
			{
				Worksheets.cjef(48, (loadOptions == null) ? null : loadOptions.WarningCallback);
			}
		}
		// A chart that has a pivot source and whose first series data source is not a Reference
		// gets cbvu(false, null). Any exception is swallowed, so a failing chart does not stop the
		// rest of the load.
		try
		{
			foreach (Worksheet sheet in Worksheets)
			{
				foreach (Chart chart in sheet.ciyl)
				{
					if (!string.IsNullOrEmpty(chart.PivotSource) && chart.NSeries.Count > 0 && chart.NSeries[0].ccmy() != null && chart.NSeries[0].ccmy().amgh() != DataSourceKind.Reference)
					{
						chart.cbvu(false, (PivotTable)null);
					}
				}
			}
		}
		catch
		{
		}
		// cjef(null) runs only when no sheet is a chart sheet and no sheet has ciys set.
		bool flag = true;
		foreach (Worksheet sheet in Worksheets)
		{
			if (sheet.Type == SheetType.Chart || sheet.ciys != null)
			{
				flag = false;
				break;
			}
		}
		if (flag)
		{
			Worksheets.cjef((CellWriter)null);
		}
		// cjdp is dropped only if no sheet's cjaf() and no chart's cbvf carries a cgee. The inner
		// break leaves the chart loop, and the flag check then leaves the sheet loop.
		flag = true;
		if (Worksheets.cjdp == null)
		{
			return;
		}
		foreach (Worksheet sheet in Worksheets)
		{
			if (sheet.cjaf() != null && sheet.cjaf().cgee != null)
			{
				flag = false;
				break;
			}
			if (sheet.ciyl == null)
			{
				continue;
			}
			foreach (Chart chart in sheet.ciyl)
			{
				if (chart.cbvf != null && chart.cbvf.cgee != null)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				break;
			}
		}
		if (flag)
		{
			Worksheets.cjdp = null;
		}
	}

	/// <summary>
	/// Reads the next record id and checks whether it can continue the current data. If it can, the
	/// body is read into RecordData at index 0 or skipped, and the method returns false. If not, it
	/// raises a warning, steps back 2 bytes so the id can be read again by whoever handles it, and
	/// returns true. Callers then stop parsing. After a false result, callers reset their offset to
	/// headerSize.
	/// </summary>
	[BoolFlag(true)]
	private bool TryReadChunk(BinaryStreamReader reader, bool isHeaderFooter, bool skip)
	{
		CurrentRecordId = reader.ReadUInt16(ReadBuffer);
		// With isHeaderFooter set, only id 2150 is accepted. Otherwise only ids 60 and 235 are
		// accepted.
		if (isHeaderFooter)
		{
			if (CurrentRecordId != 2150)
			{
				Aspose.Cells.WarningInfo warningInfo = new Aspose.Cells.WarningInfo(ExceptionType.IO, StringTable.xjd(-301338872));
				workbook.Settings.WarningCallback.Warning(warningInfo);
				reader.SeekRelative(-2);
				return true;
			}
			if (skip)
			{
				SkipRecord(reader);
			}
			else
			{
				ReadRecordData(reader, 0);
			}
		}
		else
		{
			switch (CurrentRecordId)
			{
			default:
			{
				Aspose.Cells.WarningInfo warningInfo = new Aspose.Cells.WarningInfo(ExceptionType.IO, StringTable.xjd(-301338872));
				workbook.Settings.WarningCallback.Warning(warningInfo);
				reader.SeekRelative(-2);
				return true;
			}
			case 60:
			case 235:
				if (skip)
				{
					SkipRecord(reader);
				}
				else
				{
					ReadRecordData(reader, 0);
				}
				break;
			}
		}
		return false;
	}

	/// <summary>
	/// Parses the child records of one record and carries the data across continuation chunks. Type
	/// 61446 fills id data, type 61441 reads picture entries, and any other type is kept as raw
	/// bytes in writer.aivo().
	/// </summary>
	[BoolFlag(true)]
	private void ReadCellRecords(BinaryStreamReader reader, CellWriter writer)
	{
		ReadRecordData(reader, 0);
		int headerSize = 0;
		// When isHeaderFooter is true, every chunk starts with a 14-byte prefix. headerSize is
		// where the data begins after each TryReadChunk.
		bool isHeaderFooter = writer.aivl() == an.Minor;
		if (isHeaderFooter)
		{
			headerSize += 14;
		}
		int offset = headerSize;
		// The outer header's length field gives the total bytes of child records. Each child takes
		// its length plus 8 off this total.
		int remaining = BitConverter.ToInt32(RecordData, offset + 4);
		offset += 8;
		ushort instance = 0;
		int recordLength = 0;
		byte version = 0;
		ushort recordType = 0;
		// Picture bytes are kept only when LoadFilter shares a bit with this mask. Otherwise
		// entries are parsed only far enough to step over them.
		bool loadPictures = (LoadFilter & (LoadDataFilterOptions)402653184) != 0;
		while (remaining > 0)
		{
			byte[] buffer;
			// A header split across chunks is put together in an 8-byte buffer. With RecordLength
			// 100 and offset 97, 3 bytes come from this chunk and 5 from the next, and the offset
			// becomes headerSize + 5.
			if (offset < RecordLength && offset + 8 > RecordLength)
			{
				buffer = new byte[8];
				int available = RecordLength - offset;
				Array.Copy(RecordData, offset, buffer, 0, available);
				if (TryReadChunk(reader, isHeaderFooter, false))
				{
					return;
				}
				Array.Copy(RecordData, headerSize, buffer, available, 8 - available);
				instance = (ushort)(BitConverter.ToUInt16(buffer, 0) >> 4);
				version = (byte)(buffer[0] & 0xF);
				recordType = BitConverter.ToUInt16(buffer, 2);
				recordLength = BitConverter.ToInt32(buffer, 4);
				offset = headerSize + 8 - available;
			}
			else
			{
				// An offset exactly at the chunk end loads the next chunk before the header is
				// read.
				if (offset == RecordLength)
				{
					if (TryReadChunk(reader, isHeaderFooter, false))
					{
						return;
					}
					offset = headerSize;
				}
				instance = (ushort)(BitConverter.ToUInt16(RecordData, offset) >> 4);
				version = (byte)(RecordData[offset] & 0xF);
				recordType = BitConverter.ToUInt16(RecordData, offset + 2);
				recordLength = BitConverter.ToInt32(RecordData, offset + 4);
				offset += 8;
			}
			remaining -= recordLength + 8;
			switch (recordType)
			{
			case 61446:
			{
				RecordList recordList = writer.aivn();
				IntTriplet formatData = recordList.GetFormatData();
				formatData.Major = BitConverter.ToInt32(RecordData, offset);
				// Reads four ints. The second one, minus 1, is how many 8-byte pairs follow. Each
				// pair may straddle a chunk boundary and is rebuilt the same way as a split
				// header.
				int pairCount = BitConverter.ToInt32(RecordData, offset + 4) - 1;
				formatData.Minor = BitConverter.ToInt32(RecordData, offset + 8);
				formatData.Build = BitConverter.ToInt32(RecordData, offset + 12);
				offset += 16;
				for (int i = 0; i < pairCount; i++)
				{
					IntPair2 pair = new IntPair2();
					recordList.GetRecords().Add(pair);
					if (offset < RecordLength && offset + 8 > RecordLength)
					{
						buffer = new byte[8];
						int copied = RecordLength - offset;
						Array.Copy(RecordData, offset, buffer, 0, copied);
						if (TryReadChunk(reader, isHeaderFooter, false))
						{
							return;
						}
						offset = headerSize;
						Array.Copy(RecordData, offset, buffer, copied, 8 - copied);
						pair.First = BitConverter.ToInt32(buffer, 0);
						pair.Second = BitConverter.ToInt32(buffer, 4);
						offset += 8 - copied;
					}
					else
					{
						if (offset == RecordLength)
						{
							if (TryReadChunk(reader, isHeaderFooter, false))
							{
								return;
							}
							offset = headerSize;
						}
						pair.First = BitConverter.ToInt32(RecordData, offset);
						pair.Second = BitConverter.ToInt32(RecordData, offset + 4);
						offset += 8;
					}
					// Tracks the largest First value. The ushort cast keeps only the low 16 bits
					// of values above 65535.
					if (pair.First > recordList.GetMaxId())
					{
						recordList.SetMaxId((ushort)pair.First);
					}
				}
				break;
			}
			case 61441:
			{
				// The container's length bounds every child inside it. Its instance field,
				// blipCount, counts the type-61447 entries expected. readHeader is false when the
				// next entry's header has already been read.
				int containerRemaining = recordLength;
				int blipCount = instance;
				bool readHeader = true;
				while (containerRemaining != 0)
				{
					if (readHeader)
					{
						if (offset < RecordLength && offset + 8 > RecordLength)
						{
							buffer = new byte[8];
							int available = RecordLength - offset;
							Array.Copy(RecordData, offset, buffer, 0, available);
							if (TryReadChunk(reader, isHeaderFooter, false))
							{
								return;
							}
							offset = headerSize;
							Array.Copy(RecordData, offset, buffer, available, 8 - available);
							instance = (ushort)(BitConverter.ToUInt16(buffer, 0) >> 4);
							recordType = BitConverter.ToUInt16(buffer, 2);
							recordLength = BitConverter.ToInt32(buffer, 4);
							offset += 8 - available;
						}
						else
						{
							if (offset == RecordLength)
							{
								if (TryReadChunk(reader, isHeaderFooter, false))
								{
									return;
								}
								offset = headerSize;
							}
							instance = (ushort)(BitConverter.ToUInt16(RecordData, offset) >> 4);
							recordType = BitConverter.ToUInt16(RecordData, offset + 2);
							recordLength = BitConverter.ToInt32(RecordData, offset + 4);
							offset += 8;
						}
					}
					// Each child's length plus 8 must fit in what is left of the container.
					// Otherwise a warning is raised and parsing stops. The long cast keeps the sum
					// from overflowing.
					if (recordLength < 0 || (long)recordLength + 8 > containerRemaining)
					{
						WarnInvalidPictureData();
						return;
					}
					// A child of another type while entries are still expected ends parsing with a
					// warning. Once no entries are expected, such children are skipped.
					if (recordType != 61447)
					{
						if (blipCount > 0)
						{
							Aspose.Cells.WarningInfo warningInfo = new Aspose.Cells.WarningInfo(ExceptionType.IO, StringTable.xjd(-301153019));
							workbook.cirt.WarningCallback.Warning(warningInfo);
							return;
						}
						containerRemaining -= 8 + recordLength;
						if (recordLength != 0)
						{
							offset = CopyRecordBytes(reader, headerSize, offset, null, 0, recordLength, true);
							if (offset == -1)
							{
								return;
							}
						}
					}
					else
					{
						blipCount--;
						PictureRecord pictureRecord = null;
						int position = 0;
						// A length of 38 or less is read as exactly 36, the fixed part. The
						// embedded data is then read separately. A length of 200 is read in full.
						if (recordLength <= 38)
						{
							recordLength = 36;
						}
						containerRemaining -= recordLength + 8;
						if (loadPictures)
						{
							pictureRecord = new PictureRecord();
							writer.aivm().bpiy(pictureRecord);
							pictureRecord.ImageFormatCode = (byte)instance;
						}
						byte[] blipData = new byte[recordLength];
						offset = CopyRecordBytes(reader, headerSize, offset, blipData, 0, recordLength, false);
						if (offset == -1)
						{
							return;
						}
						bool isEmptyId = true;
						// The fixed part holds a 16-byte identifier at bytes 2 to 17, a 32-bit
						// count at 20 and a name length at 33. An identifier of all zeros sets
						// isEmptyId.
						uint referenceCount = BitConverter.ToUInt32(blipData, position + 20);
						byte nameLength = blipData[position + 33];
						for (int k = 0; k < 16; k++)
						{
							if (blipData[position + 2 + k] != 0)
							{
								isEmptyId = false;
								break;
							}
						}
						if (loadPictures)
						{
							ContextState2 imageData = pictureRecord.GetImageData();
							imageData.atgg = blipData[position];
							imageData.atgh = blipData[position + 1];
							imageData.Threshold = BitConverter.ToInt16(blipData, position + 18);
							imageData.Counter = BitConverter.ToInt32(blipData, position + 24);
							imageData.atgl = blipData[position + 32];
							imageData.Phase = blipData[position + 34];
							imageData.atgn = blipData[position + 35];
						}
						position += 36;
						if (nameLength != 0)
						{
							position += nameLength;
						}
						// When only the fixed part was read, an empty identifier or a count of 8
						// or less means there is no embedded data, and a 16-byte buffer is used
						// instead. If the next header is another 61447 entry, it becomes the next
						// entry's header.
						if (recordLength == 36)
						{
							if (isEmptyId || referenceCount <= 8)
							{
								if (loadPictures)
								{
									pictureRecord.GetImageData().Buffer = new byte[16];
								}
								continue;
							}
							blipData = new byte[8];
							offset = CopyRecordBytes(reader, headerSize, offset, blipData, 0, 8, false);
							if (offset == -1)
							{
								return;
							}
							ushort nextType = BitConverter.ToUInt16(blipData, 2);
							if (nextType == 61447)
							{
								instance = (ushort)(BitConverter.ToUInt16(blipData, 0) >> 4);
								recordType = nextType;
								recordLength = BitConverter.ToInt32(blipData, 4);
								readHeader = false;
								if (loadPictures)
								{
									pictureRecord.GetImageData().Buffer = new byte[16];
								}
								continue;
							}
							// Otherwise the 8 bytes read are the embedded record's header. Its
							// length is checked and taken off the container total.
							position = 0;
							recordLength = BitConverter.ToInt32(blipData, position + 4);
							if (recordLength < 0 || (long)recordLength + 8 > containerRemaining)
							{
								WarnInvalidPictureData();
								return;
							}
							containerRemaining -= recordLength + 8;
						}
						readHeader = true;
						CryptoRecord cryptoRecord = null;
						if (loadPictures)
						{
							cryptoRecord = pictureRecord.GetFormatInfo();
							// The embedded header's instance field is stored with SetRecordLength
							// and its type with SetRecordId. Later branches test these values.
							cryptoRecord.SetRecordLength((short)(BitConverter.ToUInt16(blipData, position) >> 4));
							cryptoRecord.SetRecordId(BitConverter.ToUInt16(blipData, position + 2));
						}
						recordLength = BitConverter.ToInt32(blipData, position + 4);
						if (recordLength < 0)
						{
							WarnInvalidPictureData();
							return;
						}
						position += 8;
						// When blipData holds only the 8-byte header, the whole body is read into
						// a fresh array. Reading restarts at position 0.
						if (blipData.Length == 8)
						{
							blipData = new byte[recordLength];
							offset = CopyRecordBytes(reader, headerSize, offset, blipData, 0, recordLength, false);
							if (offset == -1)
							{
								return;
							}
							position = 0;
						}
						// pendingLength counts the body bytes not yet read. If recordLength is 500
						// and 120 bytes follow position, 380 are still to be read into the
						// payload.
						int pendingLength = recordLength - (blipData.Length - position);
						if (pendingLength < 0 || pendingLength > containerRemaining)
						{
							WarnInvalidPictureData();
							return;
						}
						containerRemaining -= pendingLength;
						if (!loadPictures)
						{
							if (pendingLength != 0)
							{
								offset = CopyRecordBytes(reader, headerSize, offset, null, 0, pendingLength, true);
								if (offset == -1)
								{
									return;
								}
							}
						}
						else
						{
							bool hasSecondId = false;
							bool isMetafile = false;
							// Each instance value is XORed with its own constant. A result of
							// exactly 1 means the stored value is that constant with its low bit
							// flipped. In that case a second 16-byte identifier comes before the
							// data. Instances 2, 3 and 4 are read as metafile headers.
							switch (instance)
							{
							case 6:
								hasSecondId = (((cryptoRecord.GetRecordLength() ^ 0x6E0) == 1) ? true : false);
								break;
							case 7:
								hasSecondId = (((cryptoRecord.GetRecordLength() ^ 0x7A8) == 1) ? true : false);
								break;
							case 4:
								hasSecondId = (((cryptoRecord.GetRecordLength() ^ 0x542) == 1) ? true : false);
								isMetafile = true;
								break;
							case 2:
								hasSecondId = (((cryptoRecord.GetRecordLength() ^ 0x3D4) == 1) ? true : false);
								isMetafile = true;
								break;
							case 3:
								hasSecondId = (((cryptoRecord.GetRecordLength() ^ 0x216) == 1) ? true : false);
								isMetafile = true;
								break;
							case 5:
								hasSecondId = (((cryptoRecord.GetRecordLength() ^ 0x46A) == 1) ? true : false);
								break;
							}
							if (isMetafile)
							{
								if (hasSecondId)
								{
									cryptoRecord.SetPrefixData(new byte[16]);
									Array.Copy(blipData, position, cryptoRecord.GetPrefixData(), 0, 16);
									position += 16;
								}
								position += 16;
								// The bounds width is the third int minus the first. The two ints
								// after the bounds are sizes scaled by dpi/914400 and rounded by
								// adding 0.5: at 96 dpi, 914400 becomes 96.
								cryptoRecord.offset = BitConverter.ToInt32(blipData, position);
								position += 4;
								int boundsWidth = BitConverter.ToInt32(blipData, position + 8) - BitConverter.ToInt32(blipData, position);
								position += 16;
								pictureRecord.bpai = (int)(BitConverter.ToInt32(blipData, position) * UnitConverter3.GetDpi() / 914400 + 0.5);
								pictureRecord.Columns = (int)(BitConverter.ToInt32(blipData, position + 4) * UnitConverter3.GetDpi() / 914400 + 0.5);
								// The check for a nonzero bpai guards the division. With a width
								// of 1920 and bpai 96, bpak is 1920.
								if (pictureRecord.ImageFormatCode == 3 && pictureRecord.bpai != 0)
								{
									pictureRecord.bpak = boundsWidth * 96 / pictureRecord.bpai;
								}
								position += 8;
								position += 4;
								cryptoRecord.flagByte = blipData[position];
								cryptoRecord.levelByte = blipData[position + 1];
								position += 2;
							}
							else
							{
								if (hasSecondId)
								{
									cryptoRecord.SetPrefixData(new byte[16]);
									Array.Copy(blipData, position, cryptoRecord.GetPrefixData(), 0, 16);
									position += 16;
								}
								cryptoRecord.marker = blipData[position + 16];
								position += 17;
							}
							// The payload holds the bytes left in blipData plus the pending bytes.
							// CopyRecordBytes writes the pending bytes starting at index
							// dataLength.
							int dataLength = blipData.Length - position;
							cryptoRecord.SetPayloadData(new byte[dataLength + pendingLength]);
							Array.Copy(blipData, position, cryptoRecord.GetPayloadData(), 0, dataLength);
							if (pendingLength != 0)
							{
								offset = CopyRecordBytes(reader, headerSize, offset, cryptoRecord.GetPayloadData(), dataLength, pendingLength, false);
								if (offset == -1)
								{
									return;
								}
							}
							byte[] imageBytes = CompressionHelper.bzmm(cryptoRecord.GetPayloadData());
							pictureRecord.GetImageData().Buffer = imageBytes;
							// For instance 7, the size comes from payload ints at 4 and 8. Other
							// formats are measured by type detection. If detection gives the
							// default type, RectangleHelper.vca computes the size.
							if (!isMetafile)
							{
								if (instance == 7)
								{
									pictureRecord.bpai = BitConverter.ToInt32(cryptoRecord.GetPayloadData(), 4);
									pictureRecord.Columns = BitConverter.ToInt32(cryptoRecord.GetPayloadData(), 8);
								}
								else
								{
									try
									{
										ImageType imageType = ImageLoader.DetectImageType(cryptoRecord.GetPayloadData());
										ImageMetrics imageInfo = ImageLoader.GetImageInfo(cryptoRecord.GetPayloadData(), imageType);
										if (imageType == default(ImageType))
										{
											int[] size = RectangleHelper.vca(pictureRecord.ImageFormatCode == 64, cryptoRecord.GetPayloadData(), UnitConverter3.GetDpi());
											pictureRecord.bpai = size[0];
											pictureRecord.Columns = size[1];
										}
										else
										{
											// Extents in points are scaled by dpi/72, so 72 points
											// become 96 at 96 dpi. Emf heights round up from .1
											// instead of .5. Failures are ignored and leave the
											// size fields as they were.
											double rounding = 0.5;
											if (imageType == ImageType.Emf)
											{
												rounding = 0.9;
											}
											double extent = Math.Abs(imageInfo.aokf());
											pictureRecord.bpai = (int)(extent * UnitConverter3.GetDpi() / 72.0 + 0.5);
											extent = Math.Abs(imageInfo.aokg());
											pictureRecord.Columns = (int)(extent * UnitConverter3.GetDpi() / 72.0 + rounding);
										}
									}
									catch
									{
									}
								}
							}
						}
					}
				}
				break;
			}
			default:
				// A negative length raises a warning and leaves the switch without copying. The
				// loop then continues with the next child.
				if (recordLength < 0)
				{
					Aspose.Cells.WarningInfo warningInfo = new Aspose.Cells.WarningInfo(ExceptionType.IO, StringTable.xjd(-301153019));
					workbook.cirt.WarningCallback.Warning(warningInfo);
					break;
				}
				// The child is rebuilt as its 8-byte header followed by its body. The version and
				// instance are packed back into the first 16-bit word.
				buffer = new byte[8 + recordLength];
				Array.Copy(BitConverter.GetBytes((short)(instance << 4 | version)), 0, buffer, 0, 2);
				Array.Copy(BitConverter.GetBytes(recordType), 0, buffer, 2, 2);
				Array.Copy(BitConverter.GetBytes(recordLength), 0, buffer, 4, 4);
				offset = CopyRecordBytes(reader, headerSize, offset, buffer, 8, recordLength, false);
				if (offset == -1)
				{
					return;
				}
				writer.aivo().Add(buffer);
				break;
			}
		}
	}

	/// <summary>
	/// Builds a shape collection for pageSetup and adds pictures to it. It reads a 14-byte-prefixed
	/// record whose children give shape placement, property tables and ids. It returns without
	/// reading anything when the Picture filter bit is off.
	/// </summary>
	internal void ReadDrawingObjects(BinaryStreamReader reader, PageSetup pageSetup)
	{
		if ((LoadFilter & LoadDataFilterOptions.Picture) == 0)
		{
			SkipRecord(reader);
			return;
		}
		ReadRecordData(reader, 14);
		int offset = 14;
		ShapeCollection shapeCollection = null;
		// Type bytes 2 and 240 start a new collection. Its id comes from the instance field at +8,
		// and two ints are read 16 bytes further on. The next container is then skipped by its
		// length. Otherwise pageSetup.cgey() supplies the collection.
		if (RecordData[offset + 2] == 2 && RecordData[offset + 3] == 240)
		{
			int shapeId = BitConverter.ToInt16(RecordData, offset + 8) >> 4;
			shapeCollection = new ShapeCollection(Worksheets, CurrentSheet, Worksheets.cjgb(), pageSetup, shapeId);
			pageSetup.cgeg(shapeCollection);
			offset += 16;
			shapeCollection.cekw().nse().buoy(BitConverter.ToInt32(RecordData, offset));
			shapeCollection.cekw().nse().buoz(BitConverter.ToInt32(RecordData, offset + 4));
			offset += 16;
			int containerLength = BitConverter.ToInt32(RecordData, offset + 4);
			offset += 8 + containerLength;
		}
		if (shapeCollection == null)
		{
			shapeCollection = pageSetup.cgey();
		}
		Picture picture = null;
		ushort nextShapeId = 1;
		while (offset < RecordLength)
		{
			ushort recordType = BitConverter.ToUInt16(RecordData, offset + 2);
			switch (recordType)
			{
			// Unknown child types are skipped by their length. A negative length ends parsing.
			default:
			{
				int recordSize = BitConverter.ToInt32(RecordData, offset + 4);
				if (recordSize < 0)
				{
					return;
				}
				offset += 8 + recordSize;
				break;
			}
			// Applies a free-floating placement with two ints to the picture made by the most
			// recent 61444 record.
			case 61456:
				offset += 8;
				picture.ceia(PlacementType.FreeFloating, false, 0.0, 0.0, BitConverter.ToInt32(RecordData, offset), BitConverter.ToInt32(RecordData, offset + 4));
				offset += 8;
				break;
			case 61444:
				// Only the 8-byte header is consumed, so the picture's child records are read as
				// later records in this same loop. Ids are given out in order starting at 1.
				picture = new Picture(shapeCollection);
				((Shape)picture).ceia((DrawingRecord)null);
				nextShapeId = (ushort)(nextShapeId + 1);
				picture.ceia(nextShapeId - 1);
				shapeCollection.cekx(picture);
				offset += 8;
				break;
			case 61451:
			{
				picture.cejb().rug().axwq();
				// The instance field counts the 6-byte property entries, each a 16-bit id and a
				// 32-bit value. With 3 entries, complex data starts 18 bytes after the header.
				int propertyCount = BitConverter.ToInt16(RecordData, offset) >> 4;
				if (propertyCount < 0)
				{
					return;
				}
				offset += 8;
				int complexOffset = offset + propertyCount * 6;
				ushort propertyId = 0;
				int propertyValue = 0;
				for (int i = 0; i < propertyCount; i++)
				{
					propertyId = BitConverter.ToUInt16(RecordData, offset);
					propertyValue = BitConverter.ToInt32(RecordData, offset + 2);
					// When the 0x8000 bit is set, the value is the length of a complex block.
					// Blocks are stored after the table in entry order, and the offset ends after
					// the last one.
					if ((propertyId & 0x8000u) != 0)
					{
						if (propertyValue != 0)
						{
							byte[] complexData = new byte[propertyValue];
							Array.Copy(RecordData, complexOffset, complexData, 0, propertyValue);
							picture.cejb().rug().axwq(propertyId, ColorSpace.OpContainer, complexData);
							complexOffset += propertyValue;
						}
					}
					else
					{
						picture.cejb().rug().axwq(propertyId, ColorSpace.Simple, propertyValue);
					}
					offset += 6;
				}
				offset = complexOffset;
				break;
			}
			case 61450:
				// The instance field goes to bzje. The two ints after the header go to bzjg and
				// bzjh.
				picture.cejb().rum().bzje(BitConverter.ToUInt16(RecordData, offset) >> 4);
				offset += 8;
				picture.cejb().rum().bzjg(BitConverter.ToInt32(RecordData, offset));
				picture.cejb().rum().bzjh(BitConverter.ToInt32(RecordData, offset + 4));
				offset += 8;
				break;
			}
		}
	}

	/// <summary>
	/// Copies count bytes from RecordData to destination and follows continuation chunks as needed.
	/// With skip set, it only moves forward and destination may be null. It returns the new offset,
	/// or -1 when TryReadChunk finds no continuation. A nonzero headerSize selects the
	/// isHeaderFooter mode. Example: RecordLength 100, offset 90, count 30, headerSize 0: it copies
	/// 10 bytes, loads a chunk, copies 20 more and returns 20.
	/// </summary>
	private int CopyRecordBytes(BinaryStreamReader reader, int headerSize, int offset, byte[] destination, int destinationIndex, int count, bool skip)
	{
		if (offset + count <= RecordLength)
		{
			if (!skip)
			{
				Array.Copy(RecordData, offset, destination, destinationIndex, count);
			}
			offset += count;
			return offset;
		}
		int chunkLength = 0;
		int end = count + destinationIndex;
		while (true)
		{
			if (end - destinationIndex <= RecordLength - offset)
			{
				chunkLength = end - destinationIndex;
				if (!skip)
				{
					Array.Copy(RecordData, offset, destination, destinationIndex, chunkLength);
				}
				offset += chunkLength;
				break;
			}
			chunkLength = RecordLength - offset;
			if (!skip)
			{
				Array.Copy(RecordData, offset, destination, destinationIndex, chunkLength);
			}
			destinationIndex += chunkLength;
			if (TryReadChunk(reader, headerSize != 0, skip))
			{
				return -1;
			}
			offset = headerSize;
		}
		return offset;
	}

	private void WarnInvalidPictureData()
	{
		Aspose.Cells.WarningInfo warningInfo = new Aspose.Cells.WarningInfo(ExceptionType.IO, StringTable.xjd(-301153019));
		workbook.cirt.WarningCallback.Warning(warningInfo);
	}

	/// <summary>
	/// Decodes an 8-byte color. Byte 0 is the kind, bytes 2 and 3 are a tint scaled by 32767, so
	/// -16383 is about -0.5, and bytes 4 on hold an index, theme or RGB. An unknown kind sets only
	/// the tint.
	/// </summary>
	private CellColor2 ReadColor2(byte[] data, int offset)
	{
		CellColor2 color = new CellColor2(false);
		double tint = (double)BitConverter.ToInt16(data, offset + 2) / 32767.0;
		color.SetTint(tint);
		switch (data[offset])
		{
		case 0:
			color.SetAutomatic(true);
			break;
		case 1:
		{
			int index = BitConverter.ToInt32(data, offset + 4);
			// Indexes of 64 and above are stored as AutomaticIndex instead of IndexedColor.
			if (index >= 64)
			{
				color.SetColor(ColorType.AutomaticIndex, index);
				break;
			}
			color.SetColor(ColorType.IndexedColor, index);
			break;
		}
		case 2:
		{
			// The bytes are packed as 0xRRGGBB: 255, 128 and 0 give 0xFF8000.
			int rgb = (data[offset + 4] << 16) + (data[offset + 5] << 8) + data[offset + 6];
			color.SetColor(ColorType.RGB, rgb);
			break;
		}
		case 3:
			color.SetColor(ColorType.Theme, BitConverter.ToInt32(data, offset + 4));
			break;
		}
		return color;
	}

	/// <summary>
	/// Compares the count at byte 14 with PendingStyleRecords. If the list is missing or the count
	/// differs, IsNameTableLoaded is set and later style records are skipped. The int at 16 is read
	/// and ignored.
	/// </summary>
	private void ValidateStyleCount(BinaryStreamReader reader)
	{
		ReadRecordData(reader, 20);
		int count = BitConverter.ToInt16(RecordData, 14);
		_ = BitConverter.ToInt32(RecordData, 16);
		if (PendingStyleRecords == null)
		{
			IsNameTableLoaded = true;
		}
		else if (PendingStyleRecords.Count != count)
		{
			IsNameTableLoaded = true;
		}
	}

	private void ReadStyleRecord(BinaryStreamReader reader)
	{
		if (IsNameTableLoaded || (LoadFilter & LoadDataFilterOptions.Style) == 0)
		{
			SkipRecord(reader);
			return;
		}
		ReadRecordData(reader, 20);
		// A nonzero value at byte 12 ends the method after the record has been read, so no entry
		// is stored.
		if (BitConverter.ToUInt16(RecordData, 12) != 0)
		{
			return;
		}
		// The style index is at byte 14, the property count at 18 and the properties start at 20.
		// A later record with the same index replaces the stored entry.
		int styleIndex = BitConverter.ToUInt16(RecordData, 14);
		int propertyCount = BitConverter.ToUInt16(RecordData, 18);
		int offset = 20;
		CellExtensionData value = new CellExtensionData();
		offset = ReadFillStops(value, RecordData, offset, propertyCount);
		StyleOverrideTable[styleIndex] = value;
	}

	/// <summary>
	/// Reads up to count properties into extensionData and returns the offset after the last one.
	/// Each entry has a type byte and a 16-bit total length that includes its 4-byte header,
	/// followed by its value. A zero or overrunning length returns RecordLength at once. Unknown
	/// types are passed over and not added.
	/// </summary>
	internal int ReadFillStops(CellExtensionData extensionData, byte[] data, int offset, int count)
	{
		for (int i = 0; i < count && offset < data.Length; i++)
		{
			ColorRecordType recordType = (ColorRecordType)data[offset];
			StateHolder holder = new StateHolder();
			holder.Kind = recordType;
			int length = BitConverter.ToUInt16(data, offset + 2);
			if (length == 0 || offset + length > data.Length)
			{
				return RecordLength;
			}
			switch (recordType)
			{
			case ColorRecordType.ForegroundColor:
			case ColorRecordType.BackgroundColor:
			case ColorRecordType.TopBorderColor:
			case ColorRecordType.BottomBorderColor:
			case ColorRecordType.LeftBorderColor:
			case ColorRecordType.RightBorderColor:
			case ColorRecordType.DiagonalBorderColor:
			case ColorRecordType.TextColor:
				holder.Value = ReadColor2(data, offset + 4);
				break;
			case ColorRecordType.ForegroundRgb:
			case ColorRecordType.BackgroundRgb:
				// FromArgb with three arguments builds an opaque color from the red, green and
				// blue bytes.
				holder.Value = System.Drawing.Color.FromArgb(data[offset + 4], data[offset + 5], data[offset + 6]);
				break;
			case ColorRecordType.FontScheme:
				holder.Value = (int)data[offset + 4];
				break;
			case ColorRecordType.GradientFill:
			{
				int position = offset + 4;
				Aspose.Cells.Drawing.GradientFill gradientFill = new Aspose.Cells.Drawing.GradientFill(null, null);
				holder.Value = gradientFill;
				// The first byte picks GradientRect or FillRect. Both branches use 44 bytes before
				// the stop count. Angles are scaled by 6000, so 90.0 becomes 540000. Edges are
				// scaled by 100000, so 0.5 becomes 50000.
				if (data[position] == 0)
				{
					gradientFill.cdrl = new GradientRect();
					position += 4;
					gradientFill.cdrw().bgyn = (int)(BitConverter.ToDouble(data, position) * 6000.0);
					position += 8;
					gradientFill.cdry().aois = (int)(BitConverter.ToDouble(data, position) * 100000.0);
					gradientFill.cdry().aoiv = (int)(BitConverter.ToDouble(data, position + 8) * 100000.0);
					gradientFill.cdry().aoit = (int)(BitConverter.ToDouble(data, position + 16) * 100000.0);
					gradientFill.cdry().aoiu = (int)(BitConverter.ToDouble(data, position + 24) * 100000.0);
					position += 32;
				}
				else
				{
					position += 4;
					gradientFill.cdrl = new FillRect();
					gradientFill.cdrx().aoir = GradientKind2.Rectangle;
					position += 8;
					gradientFill.cdrx().aois = (int)(BitConverter.ToDouble(data, position) * 100000.0);
					gradientFill.cdrx().aoiv = (int)(BitConverter.ToDouble(data, position + 8) * 100000.0);
					gradientFill.cdrx().aoit = (int)(BitConverter.ToDouble(data, position + 16) * 100000.0);
					gradientFill.cdrx().aoiu = (int)(BitConverter.ToDouble(data, position + 24) * 100000.0);
					position += 32;
				}
				int stopCount = BitConverter.ToInt32(data, position);
				position += 4;
				// Each stop takes 22 bytes: a kind byte, an index, theme or RGB value at +2, a
				// position double scaled by 100 and a tint double. Tint is turned off before the
				// color is set.
				for (int stopIndex = 0; stopIndex < stopCount; stopIndex++)
				{
					Aspose.Cells.Drawing.GradientStop gradientStop = new Aspose.Cells.Drawing.GradientStop(gradientFill.GradientStops);
					gradientStop.cdsl.SetTintEnabled(false);
					gradientFill.GradientStops.cdsq(gradientStop);
					switch (data[position])
					{
					case 1:
						gradientStop.cdsl.SetColor(ColorType.IndexedColor, BitConverter.ToInt32(data, position + 2));
						break;
					case 2:
					{
						int rgb = (data[position + 2] << 16) + (data[position + 3] << 8) + data[position + 4];
						gradientStop.cdsl.SetColor(ColorType.RGB, rgb);
						break;
					}
					case 3:
						gradientStop.cdsl.SetColor(ColorType.Theme, BitConverter.ToInt32(data, position + 2));
						break;
					}
					position += 6;
					gradientStop.Position = BitConverter.ToDouble(data, position) * 100.0;
					position += 8;
					gradientStop.cdsl.SetTint(BitConverter.ToDouble(data, position));
					position += 8;
				}
				break;
			}
			case ColorRecordType.Indent:
				holder.Value = BitConverter.ToInt16(data, offset + 4);
				break;
			default:
				offset += length;
				continue;
			}
			offset += length;
			extensionData.amrz(holder);
		}
		return offset;
	}

	/// <summary>
	/// Reads the 8-byte color at offset and discards its undefined flag. The line style code is
	/// then taken from RecordData at offset + 8.
	/// </summary>
	internal void ReadBorderColor(Aspose.Cells.Border border, byte[] data, int offset)
	{
		bool isUndefined = false;
		border.cbia = ReadColorWithFlag(data, offset, out isUndefined);
		offset += 8;
		border.LineStyle = FormatCodeConverter.CellBorderFromCode(RecordData[offset]);
	}

	/// <summary>
	/// The color kind is held in bits 1 to 7 of byte 0, and bit 0 is ignored, so 0x05 gives kind 2,
	/// which is RGB. Index and theme values are in byte 1, and 64 or above means automatic. Kind 4
	/// sets isUndefined and keeps only the tint.
	/// </summary>
	internal CellColor2 ReadColorWithFlag(byte[] data, int offset, out bool isUndefined)
	{
		isUndefined = false;
		CellColor2 color = new CellColor2(false);
		double tint = (double)BitConverter.ToInt16(data, offset + 2) / 32767.0;
		color.SetTint(tint);
		switch ((data[offset] & 0xFE) >> 1)
		{
		case 0:
			color.SetAutomatic(true);
			break;
		case 1:
			if (data[offset + 1] >= 64)
			{
				color.SetAutomatic(true);
			}
			else
			{
				color.SetColor(ColorType.IndexedColor, data[offset + 1]);
			}
			break;
		case 2:
		{
			offset += 4;
			int rgb = (data[offset] << 16) + (data[offset + 1] << 8) + data[offset + 2];
			color.SetColor(ColorType.RGB, rgb);
			break;
		}
		case 3:
			if (data[offset + 1] >= 64)
			{
				color.SetAutomatic(true);
			}
			else
			{
				color.SetColor(ColorType.Theme, data[offset + 1]);
			}
			break;
		case 4:
			isUndefined = true;
			break;
		default:
			color.SetAutomatic(true);
			break;
		}
		return color;
	}
}
