/*
 * Turns a stream of binary connection records into entries of the workbook's DataConnections
 * collection. ReadRecords dispatches on each record type until type 430. A 201 record creates a
 * connection and adds it to the collection. Most later records change whichever connection is held
 * in the connection field, so they rely on a 201 having come first. Several handlers run their own
 * nested loops over child records until their own end type. The recordType and data fields are
 * shared and overwritten by every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Utility;
using Aspose.Cells.Properties;
using Aspose.Cells.Charts;

internal sealed class ConnectionReader
{
	[FieldFlag]
	private ConnectionSource source;

	[FieldFlag]
	private Workbook workbook;

	[FieldFlag]
	private WorkbookLoadContext loadContext;

	[FieldFlag]
	private RecordStream stream;

	private int recordType;

	private byte[] data;

	private int recordLength;

	private RecordBase pendingRecord;

	private ExternalConnection connection;

	internal ConnectionReader(ConnectionSource source)
	{
		this.source = source;
		workbook = source.bjvc;
		loadContext = source.bjvd;
	}

	internal void ReadRecords(RecordStream recordStream)
	{
		stream = recordStream;
		do
		{
			// Any type not matched below has its length read with agft and handed to agfs, without
			// its body being parsed.
			recordType = stream.agfr();
			// The body is kept until the next 201 record, where AttachPendingRecord gives it to
			// the new connection; a second 3072 before then replaces the first.
			if (recordType == 3072)
			{
				data = stream.agfz();
				pendingRecord = new RecordBase(recordType);
				pendingRecord.syg = data;
			}
			else if (recordType == 201)
			{
				ReadConnection();
			}
			else if (recordType == 203)
			{
				ReadDbCommand();
			}
			else if (recordType == 205)
			{
				ReadObjectStyle();
			}
			else if (recordType == 261)
			{
				ReadWebQuery();
			}
			else if (recordType == 267)
			{
				ReadParameter();
			}
			else if (recordType == 538)
			{
				ReadDefinition(hasHeader: false);
			}
			else if (recordType == 1068)
			{
				ReadConnectionSettings();
			}
			else if (recordType == 2109)
			{
				ReadConnectionDetails();
			}
			else if (recordType == 430)
			{
				return;
			}
			else
			{
				recordLength = stream.agft();
				stream.agfs(recordLength);
			}
		}
		while (recordType != 430);
	}

	/// <summary>
	/// The parameter joins the current connection's collection before any field is set, and the
	/// collection is created on first use. Strings are followed by an advance of 4 plus two bytes
	/// per character.
	/// </summary>
	private void ReadParameter()
	{
		data = stream.agfz();
		ConnectionParameter connectionParameter = new ConnectionParameter(connection);
		if (connection.cezt == null)
		{
			connection.cezt = new ConnectionParameterCollection(connection);
		}
		connection.cezt.cezi(connectionParameter);
		int offset = 0;
		// The low three bits of byte 0 pick the kind; values 3 to 7 leave Type unset, and bit 3
		// gives RefreshOnChange.
		int kind = data[offset] & 7;
		switch (kind)
		{
		case 0:
			connectionParameter.Type = ConnectionParameterType.Prompt;
			break;
		case 1:
			connectionParameter.Type = ConnectionParameterType.Value;
			break;
		case 2:
			connectionParameter.Type = ConnectionParameterType.Cell;
			break;
		}
		connectionParameter.RefreshOnChange = (data[offset] & 8) != 0;
		offset += 2;
		connectionParameter.cezd = ConnectionFactory.whu(data[offset]);
		offset += 2;
		int valueType = data[offset];
		// The layout is flags at 0, the whu input at 2 and the value type at 4, with the name read
		// at 8. A 5-character name moves the offset to 22.
		offset += 2 + 2;
		connectionParameter.ceyz = BinaryRecordCodec.ReadStringAt(data, offset);
		offset += 4 + connectionParameter.ceyz.Length * 2;
		if (kind == 0 && valueType == 1)
		{
			string prompt = BinaryRecordCodec.ReadStringAt(data, offset);
			connectionParameter.ceyy = prompt;
			offset += 4 + prompt.Length * 2;
		}
		if (kind == 1)
		{
			if (valueType == 2)
			{
				string text = BinaryRecordCodec.ReadStringAt(data, offset);
				connectionParameter.ceyy = text;
				offset += 4 + text.Length * 2;
			}
			else if (valueType == 1 || valueType == 32768)
			{
				connectionParameter.ceyy = BitConverter.ToDouble(data, offset);
				offset += 8;
			}
			else if (valueType == 4)
			{
				connectionParameter.ceyy = ((data[offset] == 1) ? WorkbookConstants.BoxedTrue : WorkbookConstants.BoxedFalse);
				offset++;
			}
		}
		// The cell form is two length-prefixed blocks, kept as raw bytes. With offset 20, lengths
		// 6 and 10, and a 50-byte body, both checks pass and 24 bytes are copied. The checks keep
		// both length reads and the copy inside the array.
		if (kind == 2)
		{
			int firstLength = BitConverter.ToInt32(data, offset);
			if (firstLength < 0 || firstLength > data.Length - offset - 8)
			{
				throw new ArgumentException("Invalid connection parameter record.");
			}
			int secondLength = BitConverter.ToInt32(data, offset + firstLength + 4);
			if (secondLength < 0 || secondLength > data.Length - offset - 8 - firstLength)
			{
				throw new ArgumentException("Invalid connection parameter record.");
			}
			byte[] cellData = new byte[firstLength + secondLength + 8];
			Array.Copy(data, offset, cellData, 0, cellData.Length);
			connectionParameter.ceyy = cellData;
		}
	}

	private void ReadWebQuery()
	{
		data = stream.agfz();
		// Requires the current connection to be a WebQueryConnection; the cast fails for any other
		// connection type.
		WebQueryConnection webQueryConnection = (WebQueryConnection)connection;
		int offset = 0;
		// Byte 0 sets the HTML format, and values other than 0 to 2 leave it unchanged. An int16
		// is read at offset 1, and the flag byte sits at offset 4.
		switch (data[offset])
		{
		case 0:
			webQueryConnection.HtmlFormat = HtmlFormatHandlingType.None;
			break;
		case 1:
			webQueryConnection.HtmlFormat = HtmlFormatHandlingType.Rtf;
			break;
		case 2:
			webQueryConnection.HtmlFormat = HtmlFormatHandlingType.All;
			break;
		}
		offset++;
		webQueryConnection.cfbd = BitConverter.ToInt16(data, offset);
		offset += 3;
		byte flags = data[offset];
		offset++;
		// The strings appear in the order of bits 4, 1 and 2, not in bit order.
		if ((flags & 4) != 0)
		{
			webQueryConnection.cfbc = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((webQueryConnection.cfbc == null) ? 0 : (webQueryConnection.cfbc.Length * 2));
		}
		if ((flags & 1) != 0)
		{
			webQueryConnection.cfbb = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((webQueryConnection.cfbb == null) ? 0 : (webQueryConnection.cfbb.Length * 2));
		}
		if ((flags & 2) != 0)
		{
			webQueryConnection.cfba = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((webQueryConnection.cfba == null) ? 0 : (webQueryConnection.cfba.Length * 2));
		}
		// Child records up to type 262 each add one ParameterValue through cfbg(). Type 20 only
		// sets camu, type 24 stores a string in camt, and type 26 stores an int32 in the same camt
		// field.
		do
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			case 262:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			case 20:
			{
				data = stream.agfz();
				ParameterValue flagValue = new ParameterValue();
				flagValue.camu = true;
				webQueryConnection.cfbg().pqe(flagValue);
				break;
			}
			case 24:
			{
				data = stream.agfz();
				ParameterValue textValue = new ParameterValue();
				textValue.camt = BinaryRecordCodec.ReadStringAt(data, 0);
				webQueryConnection.cfbg().pqe(textValue);
				break;
			}
			case 26:
			{
				data = stream.agfz();
				ParameterValue numberValue = new ParameterValue();
				numberValue.camt = BitConverter.ToInt32(data, 0);
				webQueryConnection.cfbg().pqe(numberValue);
				break;
			}
			default:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			}
		}
		while (recordType != 262);
	}

	private void ReadConnection()
	{
		data = stream.agfz();
		// The kind at offset 10 is read before anything else because it chooses which connection
		// object whs builds.
		int kind = BitConverter.ToInt16(data, 10);
		connection = ConnectionFactory.whs(kind, workbook.DataConnections);
		// The connection is added at once; GetDefinition later relies on it being the last entry.
		workbook.DataConnections.cfay(connection);
		AttachPendingRecord();
		int offset = 0;
		// Layout: bytes 0 and 1, then byte 2, where only 1 means true; int16 at 4 and at 6; string
		// flags at 8; reconnection method at 14; int32 at 18; credentials at 22; strings from 23.
		connection.cfai = data[offset];
		connection.cfad = data[offset + 1];
		offset += 2;
		if (data[offset] == 1)
		{
			connection.cfaj = true;
		}
		else
		{
			connection.cfaj = false;
		}
		offset += 2;
		connection.cfac = BitConverter.ToInt16(data, offset);
		offset += 2;
		connection.cfab = BitConverter.ToInt16(data, offset);
		int stringFlags = data[offset + 2];
		offset += 4;
		connection.cfan = kind;
		offset += 4;
		// Reconnection values outside 1 to 3, and credential values outside 0 to 3, leave those
		// fields unset.
		switch (data[offset])
		{
		case 1:
			connection.cfah = ReConnectionMethodType.Required;
			break;
		case 2:
			connection.cfah = ReConnectionMethodType.Always;
			break;
		case 3:
			connection.cfah = ReConnectionMethodType.Never;
			break;
		}
		offset += 4;
		connection.cezz = BitConverter.ToInt32(data, offset);
		offset += 4;
		switch (data[offset])
		{
		case 0:
			connection.cezx = CredentialsMethodType.Integrated;
			break;
		case 1:
			connection.cezx = CredentialsMethodType.None;
			break;
		case 2:
			connection.cezx = CredentialsMethodType.Stored;
			break;
		case 3:
			connection.cezx = CredentialsMethodType.Prompt;
			break;
		}
		offset++;
		// Up to five optional strings follow, in the order of bits 1, 2, 4, 8 and 0x10.
		if ((stringFlags & 1) != 0)
		{
			connection.cfal = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((connection.cfal == null) ? 0 : (connection.cfal.Length * 2));
		}
		if ((stringFlags & 2) != 0)
		{
			connection.cfam = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((connection.cfam == null) ? 0 : (connection.cfam.Length * 2));
		}
		if ((stringFlags & 4) != 0)
		{
			connection.cezy = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((connection.cezy == null) ? 0 : (connection.cezy.Length * 2));
		}
		if ((stringFlags & 8) != 0)
		{
			connection.cfaf = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((connection.cfaf == null) ? 0 : (connection.cfaf.Length * 2));
		}
		if ((stringFlags & 0x10) != 0)
		{
			connection.cfak = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((connection.cfak == null) ? 0 : (connection.cfak.Length * 2));
		}
	}

	private void AttachPendingRecord()
	{
		// The held record is wrapped in a new RecordBase(0) and then cleared, so it goes to one
		// connection only.
		if (pendingRecord != null)
		{
			connection.cezw = new RecordBase(0);
			connection.cezw.syi(pendingRecord);
			pendingRecord = null;
		}
	}

	private void ReadDbCommand()
	{
		// The body is always consumed, so the stream moves on even when the current connection is
		// not a DBConnection.
		data = stream.agfz();
		if (!(connection is DBConnection))
		{
			return;
		}
		int offset = 0;
		DBConnection dbConnection = (DBConnection)connection;
		// The command type is at byte 0 and the flags at byte 4. The string at 5 is always
		// present; the bit 2 string comes before the bit 1 string.
		dbConnection.CommandType = ConnectionFactory.whv(data[0]);
		offset += 4;
		byte flags = data[offset];
		offset++;
		dbConnection.cezm = BinaryRecordCodec.ReadStringAt(data, offset);
		offset += 4 + dbConnection.cezm.Length * 2;
		if ((flags & 2) != 0)
		{
			dbConnection.cezj = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((dbConnection.cezj == null) ? 0 : (dbConnection.cezj.Length * 2));
		}
		if ((flags & 1) != 0)
		{
			dbConnection.cezk = BinaryRecordCodec.ReadStringAt(data, offset);
			offset += 4 + ((dbConnection.cezk == null) ? 0 : (dbConnection.cezk.Length * 2));
		}
	}

	private void ReadObjectStyle()
	{
		data = stream.agfz();
		DBConnection dbConnection = (DBConnection)connection;
		// Layout: flags at byte 0, int32 Index at 1, and bit 0 of byte 5 marks a label string at
		// 6.
		ObjectStyle style = connection.cfar();
		int offset = 0;
		style.flags = data[offset];
		offset++;
		style.Index = BitConverter.ToInt32(data, offset);
		offset += 4;
		bool hasLabel = (data[offset] & 1) != 0;
		offset++;
		if (hasLabel)
		{
			style.Label = BinaryRecordCodec.ReadStringAt(data, offset);
		}
	}

	private void ReadConnectionSettings()
	{
		data = stream.agfz();
		// Two strings start at offset 4, the second straight after the first.
		int offset = 4;
		ConnectionSettings settings = new ConnectionSettings();
		settings.bqdn = BinaryRecordCodec.ReadStringAt(data, offset);
		offset += 4 + ((settings.bqdn == null) ? 0 : (settings.bqdn.Length * 2));
		settings.bqdo = BinaryRecordCodec.ReadStringAt(data, offset);
		connection.cezr = settings;
		// Listed child types up to 1069 are kept whole as RecordBase objects, in stream order. The
		// list stays null if none appear.
		do
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			default:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			case 35:
			case 36:
			case 1026:
			case 1027:
			case 1028:
			case 1029:
			case 1030:
			case 1031:
			case 1032:
			case 1033:
			case 1034:
			case 1035:
			case 1038:
			case 1039:
			case 1137:
			case 1138:
			case 1139:
			case 1140:
			{
				if (settings.bqdp == null)
				{
					settings.bqdp = new ArrayList();
				}
				data = stream.agfz();
				RecordBase record = new RecordBase(recordType);
				record.syg = data;
				settings.bqdp.Add(record);
				break;
			}
			case 1069:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			}
		}
		while (recordType != 1069);
	}

	private void ReadConnectionDetails()
	{
		// Byte 4 goes to bzqv and a string at 5 to bzqw. The details object is attached before the
		// child loop, so the handlers below can reach it through cezs.
		data = stream.agfz();
		int offset = 4;
		ConnectionDetails details = new ConnectionDetails();
		connection.cezs = details;
		details.bzqv = data[offset++];
		details.bzqw = BinaryRecordCodec.ReadStringAt(data, offset);
		// Children up to 2110 fill the details: 2129 is a definition with a 4-byte header, 2115 a
		// flag, 2116 OLAP settings, and the others text settings.
		do
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			default:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			case 2129:
				ReadDefinition(hasHeader: true);
				break;
			case 2111:
			case 2113:
			case 2117:
			case 2120:
				ReadTextSetting(recordType);
				break;
			case 2115:
				ReadDefinitionFlag();
				break;
			case 2116:
				ReadOlapSettings();
				break;
			case 2110:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			}
		}
		while (recordType != 2110);
	}

	private void ReadOlapSettings()
	{
		OlapSettings olapSettings = new OlapSettings();
		olapSettings.bqxn = ReadString();
		// Replaces whatever bzqx held before.
		connection.cezs.bzqx = olapSettings;
	}

	private void ReadTextSetting(int type)
	{
		ConnectionTextSettings textSettings = null;
		// All text records of one details block share one object, cast from bzqx. Types 2111 and
		// 2113 both write azev, so the later one wins, while each 2120 appends to azex.
		if (connection.cezs.bzqx != null)
		{
			textSettings = (ConnectionTextSettings)connection.cezs.bzqx;
		}
		else
		{
			textSettings = new ConnectionTextSettings();
			connection.cezs.bzqx = textSettings;
		}
		switch (type)
		{
		case 2113:
			textSettings.azeu = WebQueryFlag.cbgz;
			textSettings.azev = ReadString();
			break;
		case 2111:
			textSettings.azeu = WebQueryFlag.azeq;
			textSettings.azev = ReadString();
			break;
		case 2120:
			if (textSettings.azex == null)
			{
				textSettings.azex = new List<string>();
			}
			textSettings.azex.Add(ReadString());
			break;
		case 2117:
			textSettings.azew = ReadString();
			break;
		}
	}

	private string ReadString()
	{
		// Reads the next record body and takes its string from offset 4.
		data = stream.agfz();
		return BinaryRecordCodec.ReadStringAt(data, 4);
	}

	private ConnectionDefinition GetDefinition()
	{
		if (connection is ConnectionDefinition)
		{
			return (ConnectionDefinition)connection;
		}
		// Turns the current connection into a definition. It removes the last collection entry,
		// which is the one ReadConnection added, builds a definition from it with bdat, and adds
		// that in its place. Later records then see the definition.
		ConnectionDefinition definition = new ConnectionDefinition(workbook.DataConnections);
		workbook.DataConnections.RemoveAt(workbook.DataConnections.Count - 1);
		definition.bdat(connection, null);
		workbook.DataConnections.cfay(definition);
		connection = definition;
		return definition;
	}

	private void ReadDefinitionFlag()
	{
		data = stream.agfz();
		GetDefinition().bdad = (data[0] & 1) != 0;
	}

	private void ReadDefinition(bool hasHeader)
	{
		data = stream.agfz();
		// Type 2129 bodies carry 4 extra leading bytes that 538 bodies lack. The same shift
		// applies to their child entries.
		int baseOffset = (hasHeader ? 4 : 0);
		int offset = baseOffset;
		ConnectionDefinition definition = GetDefinition();
		definition.bdae = BitConverter.ToInt32(data, offset);
		// Bits 2 to 11 of the int32 go to bdai; for example 0x14 gives (0x14 & 0xFFC) >> 2 = 5.
		definition.bdab = ConnectionDefinition.bdai((definition.bdae & 0xFFC) >> 2);
		offset += 4;
		// The two bytes at offset 4 are read only when bdaq() is true, but the offset moves past
		// them either way.
		if (definition.bdaq())
		{
			definition.bdaa = (char)BitConverter.ToInt16(data, offset);
		}
		offset += 2;
		definition.bdaf = BitConverter.ToInt32(data, offset);
		offset += 4;
		definition.bczy = (char)data[offset];
		offset++;
		definition.bczz = (char)data[offset];
		offset++;
		definition.bdac = BinaryRecordCodec.ReadStringAt(data, offset);
		// A new list replaces any earlier one. Either end type, 539 or 2130, stops the loop,
		// whichever record opened it.
		definition.bdag = new EntryList2();
		do
		{
			recordType = stream.agfr();
			switch (recordType)
			{
			default:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			case 542:
			case 2133:
				data = stream.agfz();
				// Each entry takes the int32 after the header's first four bytes as its first
				// argument, and the first int32 as the DataFieldType.
				definition.bdag.AddEntry(BitConverter.ToInt32(data, 4 + baseOffset), (DataFieldType)BitConverter.ToInt32(data, baseOffset));
				break;
			case 539:
			case 2130:
				recordLength = stream.agft();
				stream.agfs(recordLength);
				break;
			}
		}
		while (recordType != 539 && recordType != 2130);
	}
}
