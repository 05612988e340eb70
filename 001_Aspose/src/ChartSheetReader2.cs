/*
 * Reads a chart sheet's records from a binary record stream into a worksheet. Read marks the sheet
 * as a chart and attaches a new Chart. It then loops over record type ids and sends each known
 * type to a helper, until record 130 ends the sheet. Unknown records are skipped by reading their
 * length from agft and passing it to agfs. The helpers share the stream and the data, recordType
 * and length fields, so each record overwrites them, and Read must set stream and worksheet before
 * any helper runs. Sheet view records are nested: after the opening record, inner records are read
 * until type 142.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using System;

internal sealed class ChartSheetReader2
{
	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private ConnectionSource source;

	[FieldFlag]
	private RecordStream stream;

	[FieldFlag]
	private Worksheet worksheet;

	[FieldFlag]
	private SheetContext3 context;

	[FieldFlag]
	private WorkbookLoadContext loadContext;

	private int recordType;

	private byte[] data;

	private int length;

	[FieldFlag]
	private Cells cells;

	/// <summary>
	/// Only the workbook and load context come from the connection source. The sheet context,
	/// worksheet and stream are set later by Read.
	/// </summary>
	internal ChartSheetReader2(ConnectionSource connectionSource)
	{
		source = connectionSource;
		workbook = source.bjvc;
		loadContext = source.bjvd;
	}

	internal void Read(SheetContext3 sheetContext, RecordStream recordStream)
	{
		context = sheetContext;
		worksheet = context.mac;
		cells = worksheet.Cells;
		worksheet.Type = SheetType.Chart;
		worksheet.ciyl.cbxx(new Chart(worksheet));
		stream = recordStream;
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 130:
				stream.agfs(1);
				return;
			case 651:
				ReadTabColor();
				break;
			case 139:
				ReadSheetView();
				break;
			case 679:
				ReadProtectionData();
				break;
			case 669:
				ReadProtection();
				break;
			case 476:
				ReadMargins();
				break;
			case 652:
				ReadPageSetup();
				break;
			case 479:
				ReadHeaderFooter();
				break;
			// Records 550, 551, 552 and 562 each hold one string at offset 0, and each goes to a
			// different field of the sheet context.
			case 550:
				data = stream.agfz();
				sheetContext.mah = BinaryRecordCodec.ReadStringAt(data, 0);
				break;
			case 551:
				data = stream.agfz();
				sheetContext.maf = BinaryRecordCodec.ReadStringAt(data, 0);
				break;
			case 552:
				data = stream.agfz();
				sheetContext.mag = BinaryRecordCodec.ReadStringAt(data, 0);
				break;
			case 562:
				data = stream.agfz();
				sheetContext.mai = BinaryRecordCodec.ReadStringAt(data, 0);
				break;
			default:
				length = stream.agft();
				stream.agfs(length);
				break;
			}
		}
	}

	/// <summary>
	/// The color is parsed from offset 2 and applied only when present and not automatic, so
	/// otherwise the tab color keeps its current value. The string at offset 10 is stored in every
	/// case.
	/// </summary>
	private void ReadTabColor()
	{
		data = stream.agfz();
		bool isNone = false;
		CellColor2 tabColor = ColorReader2.blgz(data, 2, false, out isNone);
		if (!isNone && !tabColor.IsAutomatic())
		{
			worksheet.TabColor = tabColor.GetColor(workbook);
		}
		worksheet.cizb = BinaryRecordCodec.ReadStringAt(data, 10);
	}

	private void ReadSheetView()
	{
		stream.agfs(1);
		// Attaches a fresh CellReferenceCollection on every view block, replacing any earlier one.
		CellReferenceCollection sheetView = (worksheet.cizw().sqd = new CellReferenceCollection(worksheet.cizw()));
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			// Bit 0 of byte 0 gives the selected state, and the Int32 at offset 2 gives the zoom.
			case 141:
				data = stream.agfz();
				worksheet.IsSelected = (data[0] & 1) != 0;
				worksheet.Zoom = BitConverter.ToInt32(data, 2);
				break;
			default:
				length = stream.agft();
				stream.agfs(length);
				break;
			// Record 142 closes the view block and hands control back to Read's loop.
			case 142:
				stream.agfs(1);
				return;
			}
		}
	}

	/// <summary>
	/// Applied only while the protection's cgvt is still null. A zero byte at offset 2 allows
	/// content editing, and a zero byte at offset 6 allows object editing.
	/// </summary>
	private void ReadProtection()
	{
		data = stream.agfz();
		Protection protection = worksheet.cizp();
		if (protection.cgvt == null)
		{
			protection.cgvu(BitConverter.ToUInt16(data, 0));
			protection.AllowEditingContent = data[2] == 0;
			protection.AllowEditingObject = data[6] == 0;
		}
	}

	/// <summary>
	/// Layout: an Int32 size at offset 0, the content flag at 4, the object flag at 8, then a data
	/// block of that size from offset 12, read into the object cgvu returns. A zero flag byte means
	/// editing is allowed.
	/// </summary>
	private void ReadProtectionData()
	{
		data = stream.agfz();
		int offset = 0;
		int size = BitConverter.ToInt32(data, offset);
		offset += 4;
		Protection protection = worksheet.cizp();
		protection.AllowEditingContent = data[offset] == 0;
		offset += 4;
		protection.AllowEditingObject = data[offset] == 0;
		offset += 4;
		SheetRecordReader.ReadDataBlock(protection.cgvu(), data, offset, size);
	}

	/// <summary>
	/// Six 8-byte doubles at offsets 0 through 40, in the order left, right, top, bottom, header,
	/// footer, all in inches.
	/// </summary>
	private void ReadMargins()
	{
		data = stream.agfz();
		PageSetup pageSetup = worksheet.cjaf();
		pageSetup.LeftMarginInch = BitConverter.ToDouble(data, 0);
		pageSetup.RightMarginInch = BitConverter.ToDouble(data, 8);
		pageSetup.TopMarginInch = BitConverter.ToDouble(data, 16);
		pageSetup.BottomMarginInch = BitConverter.ToDouble(data, 24);
		pageSetup.HeaderMarginInch = BitConverter.ToDouble(data, 32);
		pageSetup.FooterMarginInch = BitConverter.ToDouble(data, 40);
	}

	/// <summary>
	/// Byte 18 holds the flags. When 0x02 is set, paper size and the Int32 values at 4 and 8 are
	/// skipped. When 0x08 is clear, 0x01 picks landscape. 0x10 makes the Int16 at 16 an explicit
	/// first page number. 0x04 sets black and white, and 0x20 sets draft. Example: flags 0x11 read
	/// the paper size, set landscape and set an explicit first page number.
	/// </summary>
	private void ReadPageSetup()
	{
		data = stream.agfz();
		PageSetup pageSetup = worksheet.cjaf();
		if ((data[18] & 2) == 0)
		{
			pageSetup.PaperSize = (PaperSizeType)BitConverter.ToInt32(data, 0);
			pageSetup.cgeo(BitConverter.ToInt32(data, 4));
			pageSetup.cger(BitConverter.ToInt32(data, 8));
			if ((data[18] & 8) == 0)
			{
				pageSetup.Orientation = (((data[18] & 1) != 0) ? PageOrientationType.Landscape : PageOrientationType.Portrait);
			}
		}
		if ((data[18] & 0x10) != 0)
		{
			pageSetup.FirstPageNumber = BitConverter.ToInt16(data, 16);
			pageSetup.IsAutoFirstPageNumber = false;
		}
		pageSetup.BlackAndWhite = (data[18] & 4) != 0;
		pageSetup.PrintDraft = (data[18] & 0x20) != 0;
	}

	/// <summary>
	/// Byte 0 goes to cgeg. Six length-prefixed strings follow from offset 2, and the ref offset
	/// moves past each one. They are, in order: header, footer, even header, even footer,
	/// first-page header and first-page footer. Each non-empty string is split by axyz, and each
	/// non-null part is set at its own index. An empty string leaves its sections untouched.
	/// </summary>
	private void ReadHeaderFooter()
	{
		data = stream.agfz();
		PageSetup pageSetup = worksheet.cjaf();
		pageSetup.cgeg(data[0]);
		int offset = 2;
		string text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		if (!string.IsNullOrEmpty(text))
		{
			string[] array = HeaderFooterParser.axyz(text);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null)
				{
					pageSetup.SetHeader(i, array[i]);
				}
			}
		}
		text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		if (!string.IsNullOrEmpty(text))
		{
			string[] array = HeaderFooterParser.axyz(text);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null)
				{
					pageSetup.SetFooter(i, array[i]);
				}
			}
		}
		text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		if (!string.IsNullOrEmpty(text))
		{
			string[] array = HeaderFooterParser.axyz(text);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null)
				{
					pageSetup.SetEvenHeader(i, array[i]);
				}
			}
		}
		text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		if (!string.IsNullOrEmpty(text))
		{
			string[] array = HeaderFooterParser.axyz(text);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null)
				{
					pageSetup.SetEvenFooter(i, array[i]);
				}
			}
		}
		text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		if (!string.IsNullOrEmpty(text))
		{
			string[] array = HeaderFooterParser.axyz(text);
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != null)
				{
					pageSetup.SetFirstPageHeader(i, array[i]);
				}
			}
		}
		text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref offset);
		// The early return has the same effect as the empty-string skips in the earlier blocks.
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		string[] array2 = HeaderFooterParser.axyz(text);
		for (int i = 0; i < array2.Length; i++)
		{
			if (array2[i] != null)
			{
				pageSetup.SetFirstPageFooter(i, array2[i]);
			}
		}
	}
}
