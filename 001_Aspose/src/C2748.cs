/*
 * Reads a worksheet-level record stream and fills the TableStyles object obtained from the
 * connection's worksheets. Each read loop gets a record type from agfr and sends known types to a
 * nested reader. Any other record is skipped by asking agft for its length and passing that length
 * to agfs. A nested block opens with one record type and ends with a matching closing type, and
 * each reader returns when it sees its own closing type, so the methods descend through the stream
 * recursively. The shared data and recordType fields are overwritten on every read, so a method
 * must decode data before it reads the next record.
 */
using System;

internal sealed class WorksheetRecordReader
{
	[FieldFlag]
	private ConnectionSource source;

	[FieldFlag]
	private RecordStream stream;

	private int recordType;

	private byte[] data;

	private TableStyles tableStyles;

	internal WorksheetRecordReader(ConnectionSource connection)
	{
		source = connection;
		// Every record read by this instance is stored into this single TableStyles object.
		tableStyles = connection.bjvc.Worksheets.cjgo();
	}

	internal void ReadRecords(RecordStream recordStream)
	{
		stream = recordStream;
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 335:
				ReadSheetEntry();
				continue;
			case 380:
				ReadNameList();
				continue;
			case 372:
				ReadObjectList();
				continue;
			case 339:
				ReadSheetDetails();
				continue;
			case 337:
				ReadRangeGroup();
				continue;
			// Type 333 ends the outer loop; unrecognised types are skipped using the length
			// reported by agft.
			case 333:
				stream.agfs(1);
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
	}

	private void ReadNameList()
	{
		data = stream.agfz();
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 59:
				data = stream.agfz();
				// The list is created on the first name record, so it stays null when the block
				// holds no names.
				if (tableStyles.btbi == null)
				{
					tableStyles.btbi = new System.Collections.Generic.List<string>();
				}
				tableStyles.btbi.Add(BinaryRecordCodec.ReadStringAt(data, 0));
				continue;
			case 381:
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
		stream.agfs(1);
	}

	private void ReadObjectList()
	{
		data = stream.agfz();
		ObjectList objectList = (ObjectList)(object)tableStyles.btbr(StringTable.xjd(-301284519));
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 54:
				ReadObject(objectList);
				continue;
			case 373:
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
		stream.agfs(1);
	}

	private void ReadObject(ObjectList objectList)
	{
		data = stream.agfz();
		// The object header carries the index at byte 0 and the shape type at byte 4, and both are
		// passed to whichever payload object is built below.
		int index = System.BitConverter.ToInt32(data, 0);
		ShapeType shapeType = (ShapeType)System.BitConverter.ToInt32(data, 4);
		// Holds the most recent payload object. If several payload records come before the closing
		// type 55, only the last one is added; if there were none, nothing is added.
		CodeConverter current = null;
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 374:
			{
				ChartDataSource chartDataSource = new ChartDataSource(shapeType, index);
				current = chartDataSource;
				ReadChartDataSource(chartDataSource);
				continue;
			}
			case 376:
			{
				CellSpan cellSpan = new CellSpan(shapeType, index);
				current = cellSpan;
				ReadCellSpan(cellSpan);
				continue;
			}
			case 378:
			{
				CellRecord5 cellRecord = new CellRecord5(shapeType, index);
				current = cellRecord;
				ReadCellRecord(cellRecord);
				continue;
			}
			case 56:
			{
				CellStyle cellStyle = new CellStyle(shapeType, index);
				current = cellStyle;
				ReadCellStyle(cellStyle);
				continue;
			}
			case 55:
				if (current != null)
				{
					objectList.items.Add(current);
				}
				stream.agfs(1);
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
	}

	private void ReadCellSpan(CellSpan cellSpan)
	{
		data = stream.agfz();
		cellSpan.RowStart = System.BitConverter.ToInt32(data, 0);
		cellSpan.bbho = System.BitConverter.ToInt32(data, 4);
		// Everything between the header and the closing type 377 is skipped; only the two header
		// integers are kept.
		while (true)
		{
			recordType = stream.agfr();
			if (recordType == 377)
			{
				break;
			}
			int length = stream.agft();
			stream.agfs(length);
		}
		stream.agfs(1);
	}

	private void ReadCellRecord(CellRecord5 cellRecord)
	{
		data = stream.agfz();
		cellRecord.bxot = System.BitConverter.ToInt32(data, 0);
		cellRecord.bxou = (CellKind2)System.BitConverter.ToInt32(data, 4);
		cellRecord.bxos = System.BitConverter.ToInt32(data, 8);
		while (true)
		{
			recordType = stream.agfr();
			if (recordType == 379)
			{
				break;
			}
			int length = stream.agft();
			stream.agfs(length);
		}
		stream.agfs(1);
	}

	private void ReadCellStyle(CellStyle cellStyle)
	{
		data = stream.agfz();
		cellStyle.asit = System.BitConverter.ToInt32(data, 0);
		cellStyle.RowSpan = System.BitConverter.ToInt32(data, 4);
		cellStyle.asix = System.BitConverter.ToInt32(data, 8);
		cellStyle.asiy = System.BitConverter.ToInt16(data, 12);
		// Byte layout: three ints at offsets 0, 4 and 8 and a short at 12. When both flags hold, a
		// formula string follows at 14; with only the first flag, a short is read at offset 18
		// instead.
		if (cellStyle.IsFlagOne())
		{
			if (cellStyle.IsFlagTwo())
			{
				cellStyle.Formula = BinaryRecordCodec.ReadStringAt(data, 14);
			}
			else
			{
				cellStyle.asiv = System.BitConverter.ToInt16(data, 18);
			}
		}
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 58:
				FlaggedValue item = ReadFlaggedValue();
				if (cellStyle.asiz == null)
				{
					cellStyle.asiz = new System.Collections.Generic.List<FlaggedValue>();
				}
				cellStyle.asiz.Add(item);
				continue;
			case 57:
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
		stream.agfs(1);
	}

	private void ReadChartDataSource(ChartDataSource chartDataSource)
	{
		data = stream.agfz();
		chartDataSource.ahxh = System.BitConverter.ToInt32(data, 0);
		chartDataSource.ahxj = (ImageKind)System.BitConverter.ToInt32(data, 4);
		chartDataSource.ahxi = System.BitConverter.ToInt32(data, 8);
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 58:
			{
				FlaggedValue item = ReadFlaggedValue();
				if (chartDataSource.ahxk == null)
				{
					chartDataSource.ahxk = new System.Collections.Generic.List<FlaggedValue>();
				}
				chartDataSource.ahxk.Add(item);
				continue;
			}
			case 375:
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
		stream.agfs(1);
	}

	private FlaggedValue ReadFlaggedValue()
	{
		// Amount is the int in bytes 0 to 3 and IsPresent is bit 0 of byte 4; the other bits of
		// that byte are ignored.
		data = stream.agfz();
		return new FlaggedValue
		{
			Amount = System.BitConverter.ToInt32(data, 0),
			IsPresent = ((data[4] & 1) != 0)
		};
	}

	private void ReadRangeGroup()
	{
		data = stream.agfz();
		// Byte 4 of the header selects the group: a value of 1 calls btbt, and any other value
		// calls btbu.
		RangeGroup rangeGroup = ((data[4] != 1) ? tableStyles.btbu() : tableStyles.btbt());
		while (true)
		{
			recordType = stream.agfr();
			int code = recordType;
			if (code != 51)
			{
				if (code != 338)
				{
					int length = stream.agft();
					stream.agfs(length);
					continue;
				}
				stream.agfs(1);
				return;
			}
			data = stream.agfz();
			// Each type 51 record holds a count followed by that many row and column int pairs,
			// eight bytes per pair. With a count of 2, positions are read from offsets 4/8 and
			// 12/16.
			int count = System.BitConverter.ToInt32(data, 0);
			System.Collections.Generic.List<CellPosition> list = new System.Collections.Generic.List<CellPosition>();
			int offset = 4;
			for (int i = 0; i < count; i++)
			{
				CellPosition position = new CellPosition();
				position.Row = System.BitConverter.ToInt32(data, offset);
				position.Column = System.BitConverter.ToInt32(data, offset + 4);
				offset += 8;
				list.Add(position);
			}
			// A record with a zero count adds no list, so this reader never adds an empty list to
			// the group.
			if (list.Count > 0)
			{
				rangeGroup.awxw.Add(list);
			}
		}
	}

	private void ReadSheetEntry()
	{
		data = stream.agfz();
		int flags = System.BitConverter.ToInt32(data, 0);
		int timeout = System.BitConverter.ToInt32(data, 4);
		int startIndex = 8;
		// The name starts at byte 8, after the flags and timeout ints; startIndex is passed by ref
		// and moves past the string as it is read.
		string text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref startIndex);
		SheetEntry sheetEntry = SheetEntry.bvaw(text);
		tableStyles.btbh.Add(sheetEntry);
		SessionOptions options = sheetEntry.bvar;
		options.SetProfileName(text);
		options.Flags = flags;
		options.TimeoutMs = timeout;
	}

	private void ReadSheetDetails()
	{
		data = stream.agfz();
		int startIndex = 4;
		// Here the name starts at byte 4, and the entry is looked up by that name through btbr
		// rather than created.
		string text = BinaryRecordCodec.ReadLengthPrefixedString(data, ref startIndex);
		SheetEntry sheetEntry = tableStyles.btbr(text);
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 52:
				ReadValidation(sheetEntry.bvau());
				continue;
			case 340:
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
		stream.agfs(1);
	}

	private void ReadValidation(ValidationRecord2 validation)
	{
		ReaderBase reader = null;
		data = stream.agfz();
		// A reader built from a 4097 or 5003 record replaces any earlier one, and on the closing
		// type 53 only the last one is added to the validation.
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 4097:
				data = stream.agfz();
				reader = new CopyState2
				{
					anbg = ((data[0] == 1) ? true : false),
					anbh = ((data[1] == 1) ? true : false)
				};
				continue;
			case 5003:
				data = stream.agfz();
				// Only the int at byte 4 is used; bytes 0 to 3 are not read.
				reader = new ValueKindProvider(System.BitConverter.ToInt32(data, 4));
				continue;
			case 53:
				if (reader != null)
				{
					validation.aweq.Add(reader);
				}
				stream.agfs(1);
				break;
			default:
				int length = stream.agft();
				stream.agfs(length);
				continue;
			}
			break;
		}
	}
}
