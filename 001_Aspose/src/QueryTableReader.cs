/*
 * Reads a query-table block of binary records from a stream and builds a QueryTable and its
 * external connection on the workbook. ReadAll reads a settings record and a type-220 query record
 * first, then loops over known record types, sending each to its reader until an unknown type
 * appears. It then rewinds the two type bytes so the caller's reader sees that record. Every
 * reader goes through ReadRecord, which fills the shared recordType, recordLength and recordData
 * fields, and then walks recordData by byte offset. Later readers write into the QueryTable made
 * in the settings step and the connection made in the query step, so those two records must come
 * first.
 */
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Tables;
using System;
using System.Text;

internal sealed class QueryTableReader
{
	/// <summary>
	/// Type of the most recent record; both the ReadAll dispatch loop and ReadRecord write it.
	/// </summary>
	private ushort recordType;

	/// <summary>
	/// Payload length of the last record; ReadParameter sizes cell data from it and
	/// ReadQueryTableRange uses it to detect an optional trailing field.
	/// </summary>
	private ushort recordLength;

	/// <summary>
	/// Two-byte scratch buffer handed to every ReadUInt16 call, allocated once in the constructor.
	/// </summary>
	private byte[] shortBuffer;

	/// <summary>
	/// Payload of the last record, replaced on each ReadRecord; null when the length is zero, so
	/// readers that index it rely on non-empty records.
	/// </summary>
	private byte[] recordData;

	[FieldFlag]
	private BinaryStreamReader reader;

	/// <summary>
	/// Format version; ReadQueryTableRange and ReadQueryField choose between field layouts by it.
	/// </summary>
	private byte version;

	[FieldFlag]
	private object owner;

	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private Worksheet worksheet;

	private int connectionId;

	/// <summary>
	/// Set from the low three bits of the query record flags, then overwritten by the type stored
	/// in the extension record.
	/// </summary>
	private int connectionType;

	[FieldFlag]
	private ExternalConnection connection;

	/// <summary>
	/// Created by ReadQueryTableSettings; every later reader writes into this instance.
	/// </summary>
	private QueryTable queryTable;

	private string connectionName;

	/// <summary>
	/// Only stores context; nothing is read from the stream until ReadAll.
	/// </summary>
	internal QueryTableReader(Workbook book, Worksheet sheet, BinaryStreamReader streamReader, object tableOwner, byte formatVersion, int connId)
	{
		owner = tableOwner;
		reader = streamReader;
		version = formatVersion;
		workbook = book;
		worksheet = sheet;
		connectionId = connId;
		shortBuffer = new byte[2];
	}

	internal void ReadAll()
	{
		// Order matters: the settings record creates queryTable and the query record creates
		// connection, and later readers dereference both.
		ReadQueryTableSettings();
		ReadDbQueryRecord();
		// Each case consumes its whole record, including any sub-records, so the next pass starts
		// on a type word.
		while (true)
		{
			recordType = reader.ReadUInt16(shortBuffer);
			switch (recordType)
			{
			case 2050:
				ReadQueryTableTag();
				continue;
			case 2051:
				ReadQueryExtension();
				continue;
			case 2054:
				ReadQueryTableRange();
				continue;
			case 2197:
				SkipSubRecords();
				continue;
			case 2148:
				ReadFutureRecord();
				continue;
			case 239:
				SkipRecord();
				continue;
			case 2164:
				// Kept as raw bytes with its type and length header rebuilt, so the record's
				// content is kept as it was read rather than parsed.
				queryTable.cgwt = BuildRecord(reader, recordType);
				continue;
			}
			// Any type not listed ends the block.
			break;
		}
		// Steps back over the type word just read, leaving the unknown record for whoever reads
		// next.
		reader.SeekRelative(-2);
	}

	private void ReadQueryTableSettings()
	{
		// -1 skips the type check because the caller already consumed the type word; only length
		// and payload are read.
		ReadRecord(-1);
		queryTable = new QueryTable(owner);
		// The new query table belongs either to the ListObject owner or to the worksheet's
		// collection.
		if (owner is ListObject)
		{
			((ListObject)owner).cibx = queryTable;
		}
		else
		{
			worksheet.cizt().cgyd(queryTable);
		}
		int startIndex = 0;
		short flags = BitConverter.ToInt16(recordData, startIndex);
		queryTable.cgwx((flags & 1) != 0);
		queryTable.cgwy((flags & 2) != 0);
		queryTable.cgxa((flags & 4) != 0);
		queryTable.cgxc((flags & 8) != 0);
		queryTable.cgxd((flags & 0x10) != 0);
		queryTable.cgxi((flags & 0x20) != 0);
		queryTable.cgwu((QueryDataFormat)((flags & 0x40) != 0 ? 1 : 0));
		queryTable.cgxj((flags & 0x80) != 0);
		queryTable.cgws = (flags & 0x100) != 0;
		queryTable.cgxk((flags & 0x200) != 0);
		queryTable.cgxl((flags & 0x400) != 0);
		// Bit 0x1000 can pick format 2 only when bit 0x40 left format 0; flags 0x1000 give 2,
		// while 0x1040 keep 1.
		if (queryTable.cgxo() == (QueryDataFormat)0)
		{
			queryTable.cgwu((QueryDataFormat)(((flags & 0x1000) != 0) ? 2 : 0));
		}
		startIndex += 2;
		queryTable.cgwe = BitConverter.ToInt16(recordData, startIndex);
		startIndex += 2;
		short moreFlags = BitConverter.ToInt16(recordData, startIndex);
		queryTable.cgxn((moreFlags & 1) != 0);
		queryTable.cgxp((moreFlags & 2) != 0);
		queryTable.cgxq((moreFlags & 4) != 0);
		queryTable.cgxr((moreFlags & 8) != 0);
		queryTable.cgxs((moreFlags & 0x10) != 0);
		queryTable.cgxt((moreFlags & 0x20) != 0);
		// Skips the second flags word plus four unread bytes, so the name string starts at offset
		// 10.
		startIndex += 6;
		queryTable.cgwg = StringCodec.acgy(recordData, startIndex);
	}

	private string GetConnectionName()
	{
		// Joins the worksheet name, a separator from the string table and the query-table name
		// read from the settings record.
		return worksheet.Name + StringTable.xjd(-301352893) + queryTable.cgwg;
	}

	private void ReadDbQueryRecord()
	{
		// Throws if the next record is not type 220.
		ReadRecord(220);
		int offset = 0;
		short flags = BitConverter.ToInt16(recordData, offset);
		connectionType = flags & 7;
		bool hasConnectionText = (flags & 8) != 0;
		bool hasCommand = (flags & 0x10) != 0;
		bool hasStoredText = (flags & 0x20) != 0;
		bool isWebQuery = (flags & 0x40) != 0;
		bool backgroundRefresh;
		// cfax supplies the connection for this id and type; the out flag can only switch
		// background refresh on here, never off.
		connection = workbook.DataConnections.cfax(connectionId, connectionType, workbook, GetConnectionName(), out backgroundRefresh);
		queryTable.cgwf = connection.cezz;
		connection.SavePassword = (flags & 0x80) != 0;
		// cfan 4 is handled as a web query, so the connection is cast to WebQueryConnection.
		if (connection.cfan == 4)
		{
			((WebQueryConnection)connection).IsHtmlTables = ((flags & 0x100) != 0);
		}
		if (backgroundRefresh)
		{
			connection.BackgroundRefresh = true;
		}
		// Five 16-bit counts follow the flags, at offsets 2, 4, 6, 8 and 10.
		offset += 2;
		int parameterCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		int commandCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		int editPageCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		int storedTextCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		int connectionTextCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		// String groups are read in stream order: command, connection text, web URL and edit page,
		// parameters, stored text; each group is a run of type-205 records.
		if (hasCommand)
		{
			((DBConnection)connection).Command = ReadStrings(commandCount);
		}
		if (hasConnectionText)
		{
			((DBConnection)connection).cezm = ReadStrings(connectionTextCount);
		}
		if (isWebQuery)
		{
			WebQueryConnection webQueryConnection = (WebQueryConnection)connection;
			// The URL is read using the command count.
			webQueryConnection.Url = ReadStrings(commandCount);
			webQueryConnection.EditWebPage = ReadStrings(editPageCount);
		}
		if (parameterCount > 0)
		{
			ConnectionParameterCollection parameters = connection.Parameters;
			// Each parameter is one name string record followed by a type-220 data record parsed
			// by ReadParameter.
			for (int i = 0; i < parameterCount; i++)
			{
				ConnectionParameter connectionParameter = new ConnectionParameter(connection);
				parameters.cezi(connectionParameter);
				connectionParameter.ceyz = ReadStrings(1);
				ReadParameter(connectionParameter);
			}
		}
		if (hasStoredText)
		{
			((DBConnection)connection).cezk = ReadStrings(storedTextCount);
		}
	}

	private static SqlDataType ToSqlDataType(ushort code)
	{
		// Listed codes map to named values; any other code is cast directly, so 2 becomes
		// (SqlDataType)2 and 65529 becomes SqlBigInt.
		return code switch
		{
			0 => SqlDataType.SqlUnknownType, 
			1 => SqlDataType.SqlChar, 
			3 => SqlDataType.SqlDecimal, 
			4 => SqlDataType.SqlInteger, 
			5 => SqlDataType.SqlSmallInt, 
			6 => SqlDataType.SqlFloat, 
			7 => SqlDataType.SqlReal, 
			8 => SqlDataType.SqlDouble, 
			10 => SqlDataType.SqlTypeTime, 
			11 => SqlDataType.SqlTypeTimestamp, 
			12 => SqlDataType.SqlVarChar, 
			65529 => SqlDataType.SqlBigInt, 
			65534 => SqlDataType.SqlBinary, 
			_ => (SqlDataType)code, 
		};
	}

	private void ReadParameter(ConnectionParameter parameter)
	{
		// Parameter data records share type 220 with the query record.
		ReadRecord(220);
		int startIndex = 0;
		ushort sqlType = BitConverter.ToUInt16(recordData, startIndex);
		parameter.SqlType = ToSqlDataType(sqlType);
		startIndex += 2;
		// Low two bits of byte 2 give the value kind; bit 3 of the same byte sets cezc.
		int valueKind = recordData[startIndex] & 3;
		parameter.cezc = (recordData[startIndex] & 8) != 0;
		// Layout: data kind at offset 4, a boolean word at 6, value bytes from 8.
		startIndex += 2;
		short dataKind = BitConverter.ToInt16(recordData, startIndex);
		startIndex += 2;
		short boolValue = BitConverter.ToInt16(recordData, startIndex);
		startIndex += 2;
		// Kind 1 with data kind 4 is a boolean taken from the word at offset 6, with nothing read
		// after it.
		if (valueKind == 1 && dataKind == 4)
		{
			parameter.ceza = ConnectionParameterType.Value;
			parameter.ceyy = boolValue != 0;
			return;
		}
		switch (valueKind)
		{
		case 0:
		{
			parameter.ceza = ConnectionParameterType.Value;
			short length = BitConverter.ToInt16(recordData, startIndex);
			// A zero-length string leaves ceyy unset.
			if (length != 0)
			{
				parameter.ceyy = StringCodec.acgy(recordData, startIndex);
			}
			break;
		}
		case 1:
			// Data kinds other than 1, 2 and 2048 leave the value and type untouched.
			switch (dataKind)
			{
			case 1:
				parameter.ceyy = BitConverter.ToDouble(recordData, startIndex);
				parameter.ceza = ConnectionParameterType.Value;
				break;
			case 2:
				parameter.ceyy = StringCodec.acgy(recordData, new int[] { startIndex });
				parameter.ceza = ConnectionParameterType.Value;
				break;
			case 2048:
				parameter.ceyy = BitConverter.ToInt32(recordData, startIndex);
				parameter.ceza = ConnectionParameterType.Value;
				break;
			}
			break;
		case 2:
		{
			parameter.ceza = ConnectionParameterType.Cell;
			// Cell data is every byte from offset 8 to the record end; a 20-byte record yields 12
			// bytes.
			byte[] cellData = new byte[recordLength - startIndex];
			Array.Copy(recordData, startIndex, cellData, 0, cellData.Length);
			parameter.ceyy = cellData;
			break;
		}
		}
	}

	private string ReadUnicodeAt(int offset)
	{
		int length = BitConverter.ToInt16(recordData, offset);
		if (length == -1)
		{
			return string.Empty;
		}
		// Byte count is the character count doubled for UTF-16, so a length of 3 reads 6 bytes; -1
		// marks an empty string.
		return Encoding.Unicode.GetString(recordData, offset, length << 1);
	}

	private string ReadStrings(int count)
	{
		// Zero count returns null rather than an empty string.
		if (count == 0)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		int[] position = new int[1];
		for (int i = 0; i < count; i++)
		{
			ReadRecord(205);
			// A piece whose length word is -1 adds nothing, but its record is still consumed; all
			// pieces are concatenated.
			if (BitConverter.ToInt16(recordData, 0) != -1)
			{
				position[0] = 0;
				stringBuilder.Append(StringCodec.acgy(recordData, position));
			}
		}
		return stringBuilder.ToString();
	}

	private void ReadQueryTableTag()
	{
		ReadRecord(-1);
		// First six bytes are skipped; only bit 0 of byte 6 is read.
		int offset = 6;
		queryTable.cgwr = (recordData[offset] & 1) != 0;
		offset += 2;
		int options = BitConverter.ToInt32(recordData, offset);
		queryTable.PreserveFormatting = ((options & 1) != 0);
		queryTable.AdjustColumnWidth = ((options & 2) != 0);
		queryTable.cgxv((options & 0x10) != 0);
		queryTable.cgxw((options & 0x40) != 0);
		queryTable.cgxm((options & 0x80) != 0);
		// The name at offset 16 overwrites the one taken from the settings record.
		offset += 8;
		queryTable.cgwg = StringCodec.acgy(recordData, offset);
	}

	private void ReadQueryTableRange()
	{
		ReadRecord(-1);
		// The source range is four 16-bit values from offset 4: start row, end row, start column,
		// end column.
		int offset = 4;
		CellArea sourceDataRange = new CellArea
		{
			StartRow = BitConverter.ToInt16(recordData, offset),
			EndRow = BitConverter.ToInt16(recordData, offset + 2),
			StartColumn = BitConverter.ToInt16(recordData, offset + 4),
			EndColumn = BitConverter.ToInt16(recordData, offset + 6)
		};
		offset += 8;
		queryTable.cgxe().cddd(sourceDataRange);
		// Four bytes are skipped, so flags sit at 16 and options at 18.
		offset += 4;
		short flags = BitConverter.ToInt16(recordData, offset);
		short options = BitConverter.ToInt16(recordData, offset + 2);
		queryTable.cgwu((flags & 1) != 0);
		queryTable.cgwz((flags & 2) != 0);
		queryTable.cgxb((flags & 4) != 0);
		queryTable.cgxe().cdcy = ((options & 0x10) != 0);
		queryTable.cgxe().CaseSensitive = ((options & 0x20) != 0);
		queryTable.cgxe().HasHeaders = ((options & 0x40) != 0);
		queryTable.cgww((options & 0x80) != 0);
		queryTable.cgwv((options & 0x200) != 0);
		// Bits 10 to 14 of options as a 5-bit number; options 0x0C00 give 3.
		queryTable.cgwz((options >> 10) & 0x1F);
		offset += 4;
		// Layout continues: one byte at 20, field count at 24, header count at 28, cgwl at 32,
		// cgwn at 36, cgwo at 38, optional cgwp at 40.
		queryTable.cgxe().cdcx = recordData[offset];
		offset += 4;
		int fieldCount = BitConverter.ToInt32(recordData, offset);
		offset += 4;
		int headerCount = BitConverter.ToInt32(recordData, offset);
		offset += 4;
		queryTable.cgwl = BitConverter.ToInt32(recordData, offset);
		offset += 4;
		queryTable.cgwn = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		queryTable.cgwo = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		bool missingVersionField = false;
		// cgwp is read only for version 3 or later and when the record is long enough to hold it.
		if (version >= 3 && offset + 4 <= recordLength)
		{
			queryTable.cgwp = BitConverter.ToInt32(recordData, offset);
			offset += 4;
		}
		else
		{
			missingVersionField = true;
		}
		if (headerCount != 0)
		{
			// A version-2 record without cgwp may still carry a zero word before the headers; it
			// is stepped over.
			if (missingVersionField && version == 2 && BitConverter.ToInt32(recordData, offset) == 0)
			{
				offset += 4;
			}
			// One-element array used as a cursor that acgy advances past each header string.
			int[] position = new int[1] { offset };
			for (int i = 0; i < headerCount; i++)
			{
				Header header = new Header();
				queryTable.cgxh().buzk(header);
				header.blvg = StringCodec.acgy(recordData, position);
			}
		}
		// Field definitions are separate type-2055 records that follow this one.
		for (int j = 0; j < fieldCount; j++)
		{
			ReadQueryField();
		}
	}

	private void ReadQueryField()
	{
		ReadRecord(2055);
		int offset = 4;
		Header header = new Header();
		queryTable.cgxg().buzk(header);
		// 32-bit flags at offset 4; bits 3 to 10 form an 8-bit value, and bits 11, 13 and 15 are
		// single options.
		int flags = BitConverter.ToInt32(recordData, offset);
		header.blvj((flags & 1) != 0);
		header.blvk((flags & 2) != 0);
		header.blvn((flags & 4) != 0);
		header.blvj((flags >> 3) & 0xFF);
		header.blvl((flags & 0x800) != 0);
		header.blvo((flags & 0x2000) != 0);
		header.blvm((flags & 0x8000) != 0);
		offset += 4;
		header.blvf = BitConverter.ToInt32(recordData, offset);
		offset += 4;
		// Version 4 or later always holds blvh at offset 12, so the name starts at 16.
		if (version >= 4)
		{
			header.blvh = BitConverter.ToInt32(recordData, offset);
			offset += 4;
		}
		else
		{
			// Older records may or may not hold blvh; it defaults to blvf and is read only if a
			// name at offset 16 exactly fills the record.
			header.blvh = header.blvf;
			int nameOffset = offset + 4;
			if (nameOffset + 3 <= recordData.Length)
			{
				int nameLength = BitConverter.ToInt16(recordData, nameOffset);
				// A third header byte of 1 means two bytes per character, doubling the byte
				// length.
				if (recordData[nameOffset + 2] == 1)
				{
					nameLength += nameLength;
				}
				// Example: count 4 and flag byte 0 end at 16 + 3 + 4 = 23, so a 23-byte record
				// takes blvh from offset 12; otherwise the name is read from offset 12.
				if (nameOffset + 3 + nameLength == recordData.Length)
				{
					header.blvh = BitConverter.ToInt32(recordData, offset);
					offset = nameOffset;
				}
			}
		}
		header.blvg = StringCodec.acgy(recordData, ref offset);
	}

	internal static void ApplyWebQueryFlags(ExternalConnection externalConnection, short flags)
	{
		WebQueryConnection webQueryConnection = (WebQueryConnection)externalConnection;
		// Only the low six bits are read; higher bits are ignored.
		webQueryConnection.IsParsePre = ((flags & 1) != 0);
		webQueryConnection.IsConsecutive = ((flags & 2) != 0);
		webQueryConnection.IsSameSettings = ((flags & 4) != 0);
		webQueryConnection.IsXl97 = ((flags & 8) != 0);
		webQueryConnection.IsTextDates = ((flags & 0x10) != 0);
		webQueryConnection.IsXl2000 = ((flags & 0x20) != 0);
	}

	internal static void ApplyConnectionFlags(ExternalConnection externalConnection, short flags, bool singleFlag)
	{
		// In single-flag mode only bit 0x100 is read and the connection is not cast to
		// DBConnection.
		if (singleFlag)
		{
			externalConnection.cfap = ((flags & 0x100) != 0);
			return;
		}
		DBConnection dBConnection = (DBConnection)externalConnection;
		// Low three bits pick the command type; values 6 and 7 leave it unchanged.
		switch (flags & 7)
		{
		case 0:
			dBConnection.CommandType = OLEDBCommandType.None;
			break;
		case 1:
			dBConnection.CommandType = OLEDBCommandType.CubeName;
			break;
		case 2:
			dBConnection.CommandType = OLEDBCommandType.SqlStatement;
			break;
		case 3:
			dBConnection.CommandType = OLEDBCommandType.TableName;
			break;
		case 4:
			dBConnection.CommandType = OLEDBCommandType.DefaultInformation;
			break;
		case 5:
			dBConnection.CommandType = OLEDBCommandType.WebBasedList;
			break;
		}
		// 65408 is 0xFF80, so the style is touched only if some bit from 0x80 upward is set; then
		// bits 3 through 11 are all written.
		if ((flags & 65408) != 0)
		{
			ObjectStyle style = externalConnection.cfar();
			style.IsDefault = ((flags & 8) != 0);
			// Bit 0x10 is inverted: set means not visible.
			style.Visible((flags & 0x10) == 0);
			style.IsEmpty = ((flags & 0x20) != 0);
			style.Selected((flags & 0x40) != 0);
			style.Printable((flags & 0x80) != 0);
			style.Locked((flags & 0x100) != 0);
			style.Protected((flags & 0x200) != 0);
			style.Expanded((flags & 0x400) != 0);
			style.Enabled((flags & 0x800) != 0);
		}
	}

	private void ReadQueryExtension()
	{
		ReadRecord(-1);
		// Layout: type at 4, options at 6, query flags at 8, extension flags at 10, three bytes at
		// 12 to 14, OLE DB count at 18, cfac at 22, HTML format at 24, parameter flag count at 26.
		int offset = 4;
		connectionType = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		short options = BitConverter.ToInt16(recordData, offset);
		connection.KeepAlive = (options & 1) != 0;
		// SaveData is inverted: bit 2 set means data is not saved.
		connection.SaveData = ((options & 2) == 0);
		offset += 2;
		short queryFlags = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		// Type 4 gets web query flags, type 5 command and style flags, type 7 only the single
		// 0x100 bit; other types skip the query flags.
		switch (connectionType)
		{
		case 4:
			ApplyWebQueryFlags(connection, queryFlags);
			break;
		case 5:
			ApplyConnectionFlags(connection, queryFlags, singleFlag: false);
			break;
		case 7:
			ApplyConnectionFlags(connection, queryFlags, singleFlag: true);
			break;
		}
		short extFlags = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		connection.cfae = recordData[offset];
		offset++;
		connection.cfai = recordData[offset];
		offset++;
		connection.cfad = recordData[offset];
		offset += 4;
		int oleDbCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		offset += 2;
		connection.cfac = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		int htmlFormat = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		if (connectionType == 4)
		{
			WebQueryConnection webQueryConnection = (WebQueryConnection)connection;
			webQueryConnection.IsXmlSourceData = ((options & 4) != 0);
			webQueryConnection.IsXml = ((options & 0x80) != 0);
			// HTML format values other than 1 to 3 leave the setting unchanged.
			switch (htmlFormat)
			{
			case 1:
				webQueryConnection.HtmlFormat = HtmlFormatHandlingType.None;
				break;
			case 2:
				webQueryConnection.HtmlFormat = HtmlFormatHandlingType.Rtf;
				break;
			case 3:
				webQueryConnection.HtmlFormat = HtmlFormatHandlingType.All;
				break;
			}
		}
		int parameterFlagCount = BitConverter.ToInt16(recordData, offset);
		offset += 2;
		// Each entry is two bytes and the cursor moves past it, even with no matching parameter;
		// only cell-type parameters take bit 3 of its first byte.
		for (int i = 0; i < parameterFlagCount; i++)
		{
			if (connection.cezt != null && i < connection.cezt.Count)
			{
				ConnectionParameter connectionParameter = connection.cezt[i];
				if (connectionParameter.Type == ConnectionParameterType.Cell)
				{
					connectionParameter.cezb = ((recordData[offset] & 8) != 0);
				}
			}
			offset += 2;
		}
		// Optional sub-records follow in order: post text (type 2052), connection definition (type
		// 2053), then the OLE DB connection records.
		if ((extFlags & 2) != 0)
		{
			string postText = ReadExtString();
			if (connectionType == 4)
			{
				((WebQueryConnection)connection).cfbf = postText;
			}
		}
		if ((extFlags & 1) != 0)
		{
			ReadRecord(2053);
			ReadConnectionCore((ConnectionDefinition)(object)connection, recordData, 0);
		}
		if (oleDbCount <= 0)
		{
			return;
		}
		for (int j = 0; j < oleDbCount; j++)
		{
			ReadOleDbConnection();
		}
	}

	private string ReadExtString()
	{
		ReadRecord(2052);
		// Type-2052 records hold one string at offset 4.
		return StringCodec.acgy(recordData, 4);
	}

	/// <summary>
	/// Parses a connection definition from data at offset and returns the offset after its trailing
	/// string, or -1 if that string's length runs past the array.
	/// </summary>
	internal static int ReadConnectionCore(ConnectionDefinition definition, byte[] data, int offset)
	{
		offset += 4;
		// Flags sit four bytes in; HeaderMode value 3 leaves the mode unchanged.
		short flags = BitConverter.ToInt16(data, offset);
		definition.bdah((flags & 2) != 0);
		switch ((flags >> 2) & 3)
		{
		case 0:
			definition.bdah((HeaderMode)0);
			break;
		case 1:
			definition.bdah((HeaderMode)1);
			break;
		case 2:
			definition.bdah((HeaderMode)2);
			break;
		}
		definition.bdan((flags & 0x10) != 0);
		if ((flags & 0x8000) != 0)
		{
			definition.bdab = ConnectionDefinition.bdai((flags >> 5) & 0x2FF);
		}
		// Steps past the flags word and two more bytes, so bdaf sits eight bytes in and options
		// twelve.
		offset += 4;
		definition.bdaf = BitConverter.ToInt32(data, offset);
		offset += 4;
		int options = BitConverter.ToInt32(data, offset);
		definition.bdai((options & 1) != 0);
		definition.bdaj((options & 2) != 0);
		definition.bdak((options & 4) != 0);
		definition.bdal((options & 8) != 0);
		definition.bdap((options & 0x10) != 0);
		definition.bdam((options & 0x20) != 0);
		// FieldMode value 3 leaves the mode unchanged.
		switch ((options >> 6) & 3)
		{
		case 0:
			definition.bdah(FieldMode.hkf);
			break;
		case 1:
			definition.bdah(FieldMode.hke);
			break;
		case 2:
			definition.bdah(FieldMode.hkd);
			break;
		}
		// The 8-bit character in options bits 8 to 15 is applied only when bdaq reports true after
		// the option bits above are set.
		if (definition.bdaq())
		{
			definition.bdah((char)((options >> 8) & 0xFF));
		}
		offset += 4;
		int fieldCount = BitConverter.ToInt32(data, offset);
		offset += 4;
		definition.bczy = (char)data[offset];
		definition.bczz = (char)data[offset + 1];
		offset += 2;
		// Field pairs are 8 bytes each from offset + 22; if bdag already has entries they are
		// skipped. With offset 0 and two fields the string starts at 38.
		if (fieldCount > 0)
		{
			if (definition.bdag != null && definition.bdag.Count > 0)
			{
				offset += 8 * fieldCount;
			}
			else
			{
				for (int i = 0; i < fieldCount; i++)
				{
					int fieldType = BitConverter.ToInt32(data, offset);
					offset += 4;
					int fieldIndex = BitConverter.ToInt32(data, offset);
					offset += 4;
					definition.bdas().apkx(fieldIndex, (DataFieldType)fieldType);
				}
			}
		}
		// Compares the raw 16-bit length word plus offset with the array length; on overflow a
		// fallback string is stored and -1 returned.
		if (BitConverter.ToInt16(data, offset) + offset > data.Length)
		{
			definition.bdac = StringTable.xjd(-301928248);
			return -1;
		}
		definition.bdac = StringCodec.acgy(data, ref offset);
		return offset;
	}

	/// <summary>
	/// Same layout as ReadConnectionCore but read in sequence from a BiffReader; a layout change
	/// must be made in both.
	/// </summary>
	internal static void ReadConnectionFromStream(ConnectionDefinition definition, BiffReader biffReader)
	{
		biffReader.SkipBytes(4);
		int flags = biffReader.ReadUInt16Safe();
		definition.bdah((flags & 2) != 0);
		switch ((flags >> 2) & 3)
		{
		case 0:
			definition.bdah((HeaderMode)0);
			break;
		case 1:
			definition.bdah((HeaderMode)1);
			break;
		case 2:
			definition.bdah((HeaderMode)2);
			break;
		}
		definition.bdan((flags & 0x10) != 0);
		if ((flags & 0x8000) != 0)
		{
			definition.bdab = ConnectionDefinition.bdai((flags >> 5) & 0x2FF);
		}
		// Skipping two bytes matches the offset += 4 after the flags word in ReadConnectionCore.
		biffReader.SkipBytes(2);
		definition.bdaf = biffReader.ReadInt32Safe();
		int options = biffReader.ReadInt32Safe();
		definition.bdai((options & 1) != 0);
		definition.bdaj((options & 2) != 0);
		definition.bdak((options & 4) != 0);
		definition.bdal((options & 8) != 0);
		definition.bdap((options & 0x10) != 0);
		definition.bdam((options & 0x20) != 0);
		switch ((options >> 6) & 3)
		{
		case 0:
			definition.bdah(FieldMode.hkf);
			break;
		case 1:
			definition.bdah(FieldMode.hke);
			break;
		case 2:
			definition.bdah(FieldMode.hkd);
			break;
		}
		if (definition.bdaq())
		{
			definition.bdah((char)((options >> 8) & 0xFF));
		}
		int fieldCount = biffReader.ReadInt32Safe();
		definition.bczy = (char)biffReader.ReadByteRefill();
		definition.bczz = (char)biffReader.ReadByteRefill();
		if (fieldCount > 0)
		{
			if (definition.bdag != null && definition.bdag.Count > 0)
			{
				biffReader.SkipBytes(8 * fieldCount);
			}
			else
			{
				for (int i = 0; i < fieldCount; i++)
				{
					int fieldType = biffReader.ReadInt32Safe();
					int fieldIndex = biffReader.ReadInt32Safe();
					definition.bdas().apkx(fieldIndex, (DataFieldType)fieldType);
				}
			}
		}
		definition.bdac = biffReader.ReadUnicodeString();
	}

	private void ReadOleDbConnection()
	{
		ReadRecord(2058);
		DBConnection dBConnection = (DBConnection)connection;
		int offset = 4;
		offset += 2;
		// String count sits at offset 6; each piece is its own type-2052 record.
		int stringCount = BitConverter.ToInt16(recordData, offset);
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < stringCount; i++)
		{
			stringBuilder.Append(ReadExtString());
		}
		// Assigning rather than appending means, with several OLE DB records, the last one's
		// string is kept.
		dBConnection.ConnectionString = stringBuilder.ToString();
	}

	private void SkipSubRecords()
	{
		ReadRecord(-1);
		// A 32-bit count at offset 30 gives how many type-135 records follow; they are read and
		// discarded, and any other type throws.
		int count = BitConverter.ToInt32(recordData, 30);
		for (int i = 0; i < count; i++)
		{
			ReadRecord(135);
		}
	}

	private void ReadFutureRecord()
	{
		ReadRecord(-1);
		// Byte 5 equal to 255 ends handling; otherwise byte 4 selects the kind, and unlisted kinds
		// are ignored.
		if (recordData[5] == byte.MaxValue)
		{
			return;
		}
		switch (recordData[4])
		{
		case 5:
			queryTable.cgwg = StringCodec.acgy(recordData, 12);
			break;
		case 6:
			// For kind 6, byte 5 picks the field: 4 and 6 are strings at offset 12, 7 is a 32-bit
			// value at offset 6.
			switch (recordData[5])
			{
			case 4:
				queryTable.cgvx = StringCodec.acgy(recordData, 12);
				break;
			case 6:
				queryTable.cgvy = StringCodec.acgy(recordData, 12);
				break;
			case 7:
				queryTable.cgvz = BitConverter.ToInt32(recordData, 6);
				break;
			}
			break;
		}
	}

	internal byte[] BuildRecord(BinaryStreamReader streamReader, int recordId)
	{
		// Puts the type and length header back in front of the payload; a 10-byte payload for id
		// 2164 gives 14 bytes.
		ReadRecord(-1);
		if (recordData != null && recordData.Length != 0)
		{
			byte[] array = new byte[recordData.Length + 4];
			Array.Copy(BitConverter.GetBytes((ushort)recordId), 0, array, 0, 2);
			Array.Copy(BitConverter.GetBytes((ushort)recordData.Length), 0, array, 2, 2);
			Array.Copy(recordData, 0, array, 4, recordData.Length);
			recordData = array;
		}
		else
		{
			// An empty record becomes four bytes: type, then a zero length.
			recordData = new byte[4];
			Array.Copy(BitConverter.GetBytes((ushort)recordId), 0, recordData, 0, 2);
		}
		return recordData;
	}

	private void SkipRecord()
	{
		// The type word was already consumed by ReadAll; this reads the length and jumps past the
		// payload.
		recordLength = reader.ReadUInt16(shortBuffer);
		reader.SeekRelative(recordLength);
	}

	private int ReadRecord(int expectedType)
	{
		// -1 means the caller already read the type word; otherwise a mismatch throws an
		// InvalidData CellsException.
		if (expectedType != -1)
		{
			recordType = reader.ReadUInt16(shortBuffer);
			if (expectedType != recordType)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301928399));
			}
		}
		recordLength = reader.ReadUInt16(shortBuffer);
		// A zero length sets recordData to null instead of an empty array.
		if (recordLength != 0)
		{
			recordData = new byte[recordLength];
			reader.ReadBytes(recordData);
		}
		else
		{
			recordData = null;
		}
		return recordLength;
	}
}
