/*
 * Reads query-table records until type 448, creating a QueryTable at each 447 record and filling
 * it from the 449, 457 and 453 records that follow. Other types are skipped by their length.
 * Because the handlers share the queryTable field, those later records need a preceding 447. A
 * 3072 record is held until the next table is created.
 */
using Aspose.Cells;

internal sealed class QueryTableReader2
{
	[FieldFlagAttribute]
	private object owner;

	[FieldFlagAttribute]
	private ConnectionSource connection;

	[FieldFlagAttribute]
	private RecordStream stream;

	[FieldFlagAttribute]
	private Worksheet worksheet;

	private int recordType;

	private byte[] data;

	private int recordLength;

	private RecordBase pendingRecord;

	private QueryTable queryTable;

	internal QueryTableReader2(ConnectionSource connection, object owner)
	{
		this.owner = owner;
		this.connection = connection;
	}

	internal void ReadRecords(SheetContext3 context, RecordStream recordStream)
	{
		stream = recordStream;
		worksheet = context.mac;
		while (true)
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 448:
				stream.agfs(1);
				return;
			case 3072:
				data = stream.agfz();
				pendingRecord = new RecordBase(recordType);
				pendingRecord.syg = data;
				continue;
			case 447:
				ReadQueryTable();
				continue;
			case 449:
				ReadQueryTableOptions();
				continue;
			case 457:
				ReadFieldHeader();
				continue;
			case 453:
				ReadNameHeader();
				continue;
			case 450:
			case 451:
			case 452:
				break;
			}
			// Types 450 to 452 and any unlisted type arrive here and are skipped by their length.
			recordLength = stream.agft();
			stream.agfs(recordLength);
		}
	}

	private void AttachPendingRecord()
	{
		if (pendingRecord != null)
		{
			queryTable.cgwb = new RecordBase(0);
			queryTable.cgwb.syi(pendingRecord);
			pendingRecord = null;
		}
	}

	private void ReadQueryTable()
	{
		data = stream.agfz();
		queryTable = new QueryTable(owner);
		// A buffered 3072 record is moved onto the new table once and then cleared.
		AttachPendingRecord();
		if (owner is Aspose.Cells.Tables.ListObject)
		{
			((Aspose.Cells.Tables.ListObject)owner).cibx = queryTable;
		}
		else
		{
			worksheet.cizt().cgyd(queryTable);
		}
		// The layout is an int32 at 0, an int16 at 4, an int32 at 6, then a string from offset 10.
		int offset = 0;
		queryTable.cgwd = System.BitConverter.ToInt32(data, offset);
		offset += 4;
		queryTable.cgwe = System.BitConverter.ToInt16(data, offset);
		offset += 2;
		queryTable.cgwf = System.BitConverter.ToInt32(data, offset);
		offset += 4;
		queryTable.cgwg = BinaryRecordCodec.ReadStringAt(data, offset);
	}

	private void ReadQueryTableOptions()
	{
		data = stream.agfz();
		int offset = 0;
		// The layout is an int16 at 0, an int32 at 2, then int16 values at 6 and 8.
		queryTable.cgwm = System.BitConverter.ToInt16(data, offset);
		offset += 2;
		queryTable.cgwl = System.BitConverter.ToInt32(data, offset);
		offset += 4;
		queryTable.cgwn = System.BitConverter.ToInt16(data, offset);
		offset += 2;
		queryTable.cgwo = System.BitConverter.ToInt16(data, offset);
		offset += 2;
	}

	private void ReadFieldHeader()
	{
		data = stream.agfz();
		int offset = 0;
		Header header = new Header();
		queryTable.cgxg().buzk(header);
		header.blvi = System.BitConverter.ToInt32(data, offset);
		offset += 4;
		header.blvf = System.BitConverter.ToInt32(data, offset);
		offset += 4;
		header.blvh = System.BitConverter.ToInt32(data, offset);
		offset += 4;
		// The string after the three integers is read only when the first integer has its 16 bit
		// set.
		if ((header.blvi & 16) != 0)
		{
			header.blvg = BinaryRecordCodec.ReadStringAt(data, offset);
		}
	}

	private void ReadNameHeader()
	{
		data = stream.agfz();
		Header header = new Header();
		queryTable.cgxh().buzk(header);
		header.blvg = BinaryRecordCodec.ReadStringAt(data, 0);
	}
}
