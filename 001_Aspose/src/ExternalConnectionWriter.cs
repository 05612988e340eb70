/*
 * Serializes an external data connection into binary records through a BinaryRecordWriter, and,
 * when built for a query table, that table's settings as well. WriteConnection emits one
 * self-contained record for a connection and cuts its strings into pieces of up to 512 characters.
 * WriteQueryTable emits a fixed chain of records that share the query table and the connection
 * looked up from it in the first constructor: query table, connection descriptor, settings,
 * connection, optional connection string, additional info and refresh info. Most records open with
 * vva of a number and close with a parameterless vvb(), and their flag words are built bit by bit
 * from boolean properties. The static helpers take the writer as an argument, while the instance
 * methods use the fields.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;

internal sealed class ExternalConnectionWriter
{
	[global::FieldFlagAttribute]
	private global::Aspose.Cells.QueryTable queryTable;

	[global::FieldFlagAttribute]
	private global::Aspose.Cells.ExternalConnections.ExternalConnection connection;

	[global::FieldFlagAttribute]
	private global::BinaryRecordWriter writer;

	[global::FieldFlagAttribute]
	private global::Aspose.Cells.Workbook workbook;
	/// <summary>
	/// Compared with 3 in WriteRefreshInfo and with 4 in WriteHeader to decide whether extra values
	/// are written. The second constructor leaves it at 3.
	/// </summary>
	private byte version = 3;
	/// <summary>
	/// Slice length for the static chunked records (205 and 2052) and for the chunk counts in the
	/// connection descriptor. For example, a 450-character command gives 3 chunks of 203, 203 and
	/// 44.
	/// </summary>
	private static int recordChunkSize = 203;
	/// <summary>
	/// Piece length used by WriteConnection's string helpers. Unlike recordChunkSize it is per
	/// instance, but nothing here changes it.
	/// </summary>
	private int chunkSize = 0x200;

	/// <summary>
	/// Use this constructor before WriteQueryTable. It resolves the connection from the query
	/// table's ConnectionId, and WriteQueryTable reads both queryTable and connection without null
	/// checks.
	/// </summary>
	internal ExternalConnectionWriter(global::Aspose.Cells.Workbook workbook, global::Aspose.Cells.QueryTable queryTable, global::BinaryRecordWriter writer, byte version)
	{
		this.queryTable = queryTable;
		this.workbook = workbook;
		this.writer = writer;
		connection = workbook.DataConnections.GetExternalConnectionById(queryTable.ConnectionId);
		this.version = version;
	}

	/// <summary>
	/// Use this constructor for WriteConnection, which supplies the connection itself. queryTable
	/// stays null, so WriteQueryTable must not be called on such an instance.
	/// </summary>
	internal ExternalConnectionWriter(global::Aspose.Cells.Workbook workbook, global::BinaryRecordWriter writer)
	{
		this.workbook = workbook;
		this.writer = writer;
	}

	/// <summary>
	/// Writes the whole connection as one record. The fields go in this order: the flag words, the
	/// source flags, the scalar values, the strings, the parameters, a block chosen by the
	/// connection type (cfan), the command, and finally a tagged cfaa value.
	/// </summary>
	internal void WriteConnection(global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		connection = dataConnection;
		bool hasSourceName = false;
		object source = dataConnection.cfaa;
		// hasSourceName is true only for a non-empty string in cfaa. When it is true, the command
		// and the cezm text are written as empty further down.
		if (source != null && source is string && !string.IsNullOrEmpty((string)source))
		{
			hasSourceName = true;
		}
		writer.vva(2166);
		writer.vva(2166, 4);
		writer.vva(connection.cfan, 2);
		int flags = 0;
		if (dataConnection.SavePassword)
		{
			flags |= 1;
		}
		bool hasWebInfo = false;
		if (dataConnection.cfan == 4)
		{
			global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection;
			if (webQueryConnection.IsHtmlTables)
			{
				flags |= 2;
			}
			hasWebInfo = !string.IsNullOrEmpty(webQueryConnection.cfbf);
			if (hasWebInfo)
			{
				flags |= 4;
			}
		}
		if (dataConnection.IsDeleted)
		{
			flags |= 8;
		}
		// Bit 0x10 is also set when there is no source name. This makes it the negation of
		// hasSourceName OR cfas().
		if (dataConnection.cfas() || !hasSourceName)
		{
			flags |= 0x10;
		}
		if (dataConnection.OnlyUseConnectionFile)
		{
			flags |= 0x20;
		}
		if (dataConnection.BackgroundRefresh)
		{
			flags |= 0x40;
		}
		if (dataConnection.RefreshOnLoad)
		{
			flags |= 0x80;
		}
		if (dataConnection.SaveData)
		{
			flags |= 0x100;
		}
		writer.vva(flags, 2);
		// Parameters are counted only when cfas() is true. The same test guards the parameter loop
		// below, so the count written here always matches the number of parameters that follow.
		int parameterCount = ((connection.cezt != null) ? connection.cezt.Count : 0);
		if (!connection.cfas())
		{
			parameterCount = 0;
		}
		writer.vva(parameterCount, 4);
		flags = 0;
		if (dataConnection.KeepAlive)
		{
			flags |= 1;
		}
		if (dataConnection.IsNew)
		{
			flags |= 2;
		}
		if (dataConnection.cfan == 4)
		{
			global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection2 = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection;
			if (webQueryConnection2.IsXmlSourceData)
			{
				flags |= 4;
			}
			if (webQueryConnection2.IsXml)
			{
				flags |= 0x80;
			}
		}
		if (dataConnection.cfag)
		{
			flags |= 0x10;
		}
		writer.vva(flags, 2);
		WriteSourceFlags(writer, connection);
		writer.vva(connection.cfae);
		writer.vva(connection.cfai);
		writer.vva(connection.cfad);
		writer.vva(connection.cfac, 2);
		// Passing false makes HTML formatting apply to every connection type.
		// WriteConnectionRecord passes true, which limits it to web queries (cfan 4).
		WriteHtmlFormatting(false, writer, connection);
		WriteReconnectionMethod();
		WriteCredentialsMethod();
		writer.vvc(1);
		string cfal = connection.cfal;
		WriteChunkedString(cfal, chunkSize);
		string cfam = connection.cfam;
		WriteChunkedString(cfam, chunkSize);
		string cfaf = connection.cfaf;
		WriteChunkedString(cfaf, chunkSize);
		string connectionDescription = connection.ConnectionDescription;
		WriteChunkedString(connectionDescription, chunkSize);
		WriteChunkedString(connection.SSOId, chunkSize);
		// hasWebInfo can only be true for cfan 4, so the cast inside is guarded twice.
		if (hasWebInfo)
		{
			string text = null;
			if (connection.cfan == 4)
			{
				text = ((global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)connection).cfbf;
			}
			WriteChunkedString(text, chunkSize);
		}
		if (parameterCount > 0 && connection.cfas())
		{
			global::Aspose.Cells.ExternalConnections.ConnectionParameterCollection parameters = connection.Parameters;
			for (int i = 0; i < parameterCount; i++)
			{
				WriteParameter(parameters[i]);
			}
		}
		// The type-specific block. Type 1 writes cezm, type 6 embeds the text query without its
		// own header, type 4 writes the URL and post text, each behind a presence flag, and type 5
		// writes an index, a text flag and optionally cezm.
		int connectionType = connection.cfan;
		if (connectionType == 1)
		{
			global::Aspose.Cells.ExternalConnections.DBConnection dbConnection = (global::Aspose.Cells.ExternalConnections.DBConnection)(object)connection;
			WriteChunkedString(hasSourceName ? null : dbConnection.cezm, chunkSize);
		}
		else if (connectionType == 6)
		{
			WriteTextQuery(true, writer, connection);
		}
		else if (connectionType == 4)
		{
			global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection3 = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)connection;
			WriteOptionalString(webQueryConnection3.Url, chunkSize);
			WriteOptionalString(webQueryConnection3.Post, chunkSize);
		}
		else if (connectionType == 5)
		{
			global::Aspose.Cells.ExternalConnections.DBConnection dbConnection2 = (global::Aspose.Cells.ExternalConnections.DBConnection)(object)connection;
			writer.vva(connection.cfar().Index, 4);
			int hasText = ((!hasSourceName && !string.IsNullOrEmpty(dbConnection2.cezm)) ? 1 : 0);
			writer.vva(hasText, 2);
			if (hasText != 0)
			{
				writer.vva(0, 2);
			}
			// vvc receives 8 when hasText is 0 and 6 when it is 1. The branch with text has
			// already written an extra vva(0, 2) just above.
			writer.vvc(2 * (4 - hasText));
			writer.vvc(2);
			if (hasText != 0)
			{
				WriteChunkedString(dbConnection2.cezm, chunkSize);
			}
		}
		string command = null;
		if (connection.cfan == 5 || connection.cfan == 1)
		{
			if (!hasSourceName)
			{
				command = ((global::Aspose.Cells.ExternalConnections.DBConnection)(object)connection).Command;
			}
		}
		// Only DB-style types 1 and 5 without a source name contribute a command. Every other case
		// writes the empty form, a 2-wide zero.
		WriteStringSegments(command, chunkSize);
		string sourceText = null;
		// For type 1 the same cezm text already went out through WriteChunkedString above. Here it
		// is written again through WriteOptionalString, which puts a presence flag before it.
		if (connection.cfan == 1 && !hasSourceName)
		{
			sourceText = ((global::Aspose.Cells.ExternalConnections.DBConnection)(object)connection).cezm;
		}
		WriteOptionalString(sourceText, chunkSize);
		string editWebPage = null;
		if (connection.cfan == 4)
		{
			editWebPage = ((global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)connection).EditWebPage;
		}
		WriteOptionalString(editWebPage, chunkSize);
		// The cfaa value is tagged by its runtime type: 0 for null or any unsupported type, 1
		// followed by chunked text for a string, and 2 followed by a 2-wide value for an int.
		if (source == null)
		{
			writer.vva((byte)0);
		}
		else if (source is string)
		{
			writer.vva((byte)1);
			WriteChunkedString((string)source, chunkSize);
		}
		else if (source is int)
		{
			writer.vva((byte)2);
			writer.vva((int)source, 2);
		}
		else
		{
			writer.vva((byte)0);
		}
		writer.vvb();
	}

	/// <summary>
	/// Writes the total length with width 4, then the text in pieces of at most size characters.
	/// For example, 1100 characters at size 512 go out as 512, 512 and 76. Null and empty text both
	/// produce only a zero length.
	/// </summary>
	private void WriteChunkedString(string text, int size)
	{
		if (string.IsNullOrEmpty(text))
		{
			writer.vva(0, 4);
			return;
		}
		writer.vva(text.Length, 4);
		int offset = 0;
		while (offset < text.Length)
		{
			// A strict less-than sends the last piece through Substring(offset) even when it is
			// exactly size long. For example, 1024 characters at size 512 give two pieces of 512.
			if (offset + size < text.Length)
			{
				writer.vvb(text.Substring(offset, size));
				offset += size;
				continue;
			}
			writer.vvb(text.Substring(offset));
			break;
		}
	}

	/// <summary>
	/// Adds a 2-wide presence flag (0 or 1) in front of a chunked string, so empty text costs only
	/// the flag.
	/// </summary>
	private void WriteOptionalString(string text, int size)
	{
		if (string.IsNullOrEmpty(text))
		{
			writer.vva(0, 2);
			return;
		}
		writer.vva(1, 2);
		WriteChunkedString(text, size);
	}

	/// <summary>
	/// Writes a 2-wide segment count followed by each segment as its own chunked string. Text that
	/// fits in size goes out as a single segment. Longer text is cut at 115 instead: 600 characters
	/// become ceil(600/115) = 6 segments, five of 115 and one of 25.
	/// </summary>
	private void WriteStringSegments(string text, int size)
	{
		if (string.IsNullOrEmpty(text))
		{
			writer.vva(0, 2);
			return;
		}
		if (text.Length > size)
		{
			size = 115;
		}
		int segmentCount = (int)Math.Ceiling((double)text.Length / (double)size);
		writer.vva(segmentCount, 2);
		int offset = 0;
		while (offset < text.Length)
		{
			if (offset + size < text.Length)
			{
				WriteChunkedString(text.Substring(offset, size), size);
				offset += size;
				continue;
			}
			WriteChunkedString(text.Substring(offset), size);
			break;
		}
	}

	/// <summary>
	/// Maps the four credential kinds to 0 to 3 and writes the result as one byte. Any other value
	/// falls through as 0, the same code as Integrated.
	/// </summary>
	private void WriteCredentialsMethod()
	{
		byte method = 0;
		switch (connection.CredentialsMethodType)
		{
		case CredentialsMethodType.Integrated:
			method = 0;
			break;
		case CredentialsMethodType.None:
			method = 1;
			break;
		case CredentialsMethodType.Stored:
			method = 2;
			break;
		case CredentialsMethodType.Prompt:
			method = 3;
			break;
		}
		writer.vva(method);
	}

	/// <summary>
	/// Writes a 2-wide word whose content depends on the connection type. Type 4 gets the web query
	/// bits, type 5 the command type and style bits, type 7 bit 1 from cfap, and type 1 the
	/// constant 2. Every other type writes 0.
	/// </summary>
	private static void WriteSourceFlags(global::BinaryRecordWriter output, global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		int flags = 0;
		switch (dataConnection.cfan)
		{
		case 4:
			flags = GetWebQueryFlags(dataConnection);
			break;
		case 5:
			flags = GetDbFlags(dataConnection);
			break;
		case 7:
			if (dataConnection.cfap)
			{
				flags |= 1;
			}
			break;
		case 1:
			flags = 2;
			break;
		}
		output.vva(flags, 2);
	}

	/// <summary>
	/// Maps the reconnection mode to 0 to 2 and writes it with width 4. Values outside the three
	/// cases write 0.
	/// </summary>
	private void WriteReconnectionMethod()
	{
		int method = 0;
		switch (connection.cfah)
		{
		case ReConnectionMethodType.Required:
			method = 0;
			break;
		case ReConnectionMethodType.Always:
			method = 1;
			break;
		case ReConnectionMethodType.Never:
			method = 2;
			break;
		}
		writer.vva(method, 4);
	}

	/// <summary>
	/// Writes the query table's record chain. The order matters because later records follow
	/// earlier ones in the same stream: the refresh info and its per-field 2055 records come last.
	/// </summary>
	internal void WriteQueryTable()
	{
		// A web query whose cfbc is null makes the whole method return, so nothing at all is
		// written for that table.
		if (connection.SourceType == ConnectionDataSourceType.WebQuery && ((global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)connection).cfbc == null)
		{
			return;
		}
		WriteQueryTableRecord();
		WriteConnectionDescriptor(writer, connection);
		// cgwt, when present, goes straight to vvb between the descriptor and the settings
		// records.
		if (queryTable.cgwt != null)
		{
			writer.vvb(queryTable.cgwt);
		}
		WriteQueryTableSettings();
		WriteConnectionRecord(writer, connection);
		if (connection.cfan == 5 && ((global::Aspose.Cells.ExternalConnections.DBConnection)(object)connection).ConnectionString != null)
		{
			WriteDbConnectionString(writer, connection, recordChunkSize);
		}
		WriteAdditionalInfo();
		WriteRefreshInfo();
	}

	/// <summary>
	/// Writes a 2148 record holding a class byte, a type byte, the string length with width 4 and
	/// then the string. value must not be null because its Length is read.
	/// </summary>
	internal static void WriteStringRecord(byte classId, byte typeId, string value, global::BinaryRecordWriter output)
	{
		output.vva(2148);
		output.vva(2148, 4);
		output.vva(classId);
		output.vva(typeId);
		output.vva(value.Length, 4);
		output.vvc(2);
		output.vvb(value);
		output.vvb();
	}

	/// <summary>
	/// Same layout as WriteStringRecord, with a 4-wide integer in place of the length and text.
	/// </summary>
	internal static void WriteIntRecord(byte classId, byte typeId, int value, global::BinaryRecordWriter output)
	{
		output.vva(2148);
		output.vva(2148, 4);
		output.vva(classId);
		output.vva(typeId);
		output.vva(value, 4);
		output.vvc(2);
		output.vvb();
	}

	/// <summary>
	/// Writes a group that opens with class 5, type 0 and closes with class 5, type 255. Between
	/// them, each present item becomes a class 6 record. The class 6 group gets its own closing
	/// type-255 record only if at least one item was written.
	/// </summary>
	private void WriteAdditionalInfo()
	{
		WriteStringRecord(5, 0, queryTable.cgwg, writer);
		bool hasQueryInfo = false;
		if (queryTable.cgvx != null)
		{
			hasQueryInfo = true;
			WriteStringRecord(6, 4, queryTable.cgvx, writer);
		}
		if (!string.IsNullOrEmpty(connection.cfal))
		{
			hasQueryInfo = true;
			WriteStringRecord(6, 5, connection.cfal, writer);
		}
		if (queryTable.cgvy != null)
		{
			hasQueryInfo = true;
			WriteStringRecord(6, 6, queryTable.cgvy, writer);
		}
		// A cgvz of -1 means "not set" here, so -1 is never written as a value.
		if (queryTable.cgvz != -1)
		{
			hasQueryInfo = true;
			WriteIntRecord(6, 7, queryTable.cgvz, writer);
		}
		if (hasQueryInfo)
		{
			WriteIntRecord(6, byte.MaxValue, 0, writer);
		}
		WriteIntRecord(5, byte.MaxValue, 0, writer);
	}

	/// <summary>
	/// Writes record 429. Its vva call gets no second 4-wide argument, unlike the other headers.
	/// Then come two flag words, cgwe, and the name.
	/// </summary>
	private void WriteQueryTableRecord()
	{
		writer.vva(429);
		short flags = 0;
		if (queryTable.cgxi())
		{
			flags = (short)(flags | 1);
		}
		if (queryTable.cgxj())
		{
			flags = (short)(flags | 2);
		}
		if (queryTable.cgxk())
		{
			flags = (short)(flags | 4);
		}
		if (queryTable.cgxl())
		{
			flags = (short)(flags | 8);
		}
		if (queryTable.cgxm())
		{
			flags = (short)(flags | 0x10);
		}
		if (queryTable.cgxn())
		{
			flags = (short)(flags | 0x20);
		}
		// cgxo() feeds two separate bits: value 1 sets 0x40 and value 2 sets 0x1000. Any other
		// value sets neither.
		if (queryTable.cgxo() == (QueryDataFormat)1)
		{
			flags = (short)(flags | 0x40);
		}
		if (queryTable.cgxp())
		{
			flags = (short)(flags | 0x80);
		}
		if (queryTable.cgws)
		{
			flags = (short)(flags | 0x100);
		}
		if (queryTable.cgxq())
		{
			flags = (short)(flags | 0x200);
		}
		if (queryTable.cgxr())
		{
			flags = (short)(flags | 0x400);
		}
		if (queryTable.cgxo() == (QueryDataFormat)2)
		{
			flags = (short)(flags | 0x1000);
		}
		writer.vva((int)flags, 2);
		writer.vva(queryTable.cgwe, 2);
		flags = 0;
		if (queryTable.cgxt())
		{
			flags = (short)(flags | 1);
		}
		if (queryTable.cgxu())
		{
			flags = (short)(flags | 2);
		}
		if (queryTable.cgxv())
		{
			flags = (short)(flags | 4);
		}
		if (queryTable.cgxw())
		{
			flags = (short)(flags | 8);
		}
		if (queryTable.cgxx())
		{
			flags = (short)(flags | 0x10);
		}
		if (queryTable.cgxy())
		{
			flags = (short)(flags | 0x20);
		}
		writer.vva((int)flags, 2);
		writer.vvc(4);
		string name = queryTable.Name;
		// When cfaa holds a string, it replaces the table name, with everything up to and
		// including the first '!' removed. "A!B" becomes "B" and "A!B!C" becomes "B!C". A string
		// without '!' is used whole.
		if (connection.cfaa != null && connection.cfaa is string)
		{
			name = (string)connection.cfaa;
			int separatorIndex = name.IndexOf('!');
			if (separatorIndex != -1)
			{
				name = name.Substring(separatorIndex + 1);
			}
		}
		writer.vvb(name);
		writer.vvc(2);
		writer.vvb();
	}

	/// <summary>
	/// Writes record 2050, which holds the cgwr flag, the formatting and layout option bits, two
	/// fixed bytes (16 and 0) and the table name.
	/// </summary>
	private void WriteQueryTableSettings()
	{
		writer.vva(2050);
		writer.vva(2050, 4);
		writer.vva(0, 2);
		short flags = 0;
		if (queryTable.cgwr)
		{
			flags = (short)(flags | 1);
		}
		writer.vva((int)flags, 2);
		int options = 0;
		if (queryTable.PreserveFormatting)
		{
			options |= 1;
		}
		if (queryTable.AdjustColumnWidth)
		{
			options |= 2;
		}
		if (queryTable.cgya())
		{
			options |= 0x10;
		}
		if (queryTable.cgyb())
		{
			options |= 0x40;
		}
		if (queryTable.cgxs())
		{
			options |= 0x80;
		}
		writer.vva(options, 4);
		writer.vva(0, 2);
		writer.vva((byte)16);
		writer.vva((byte)0);
		writer.vvb(queryTable.Name);
		writer.vvc(2);
		writer.vvb();
	}

	/// <summary>
	/// Ceiling division. Length 406 at size 203 gives 2, 407 gives 3, and 0 gives 0. text must not
	/// be null.
	/// </summary>
	private static int GetChunkCount(string text, int size)
	{
		int length = text.Length;
		return length / size + ((length % size == 0) ? 0 : 1);
	}

	/// <summary>
	/// Writes record 220 with type, flag bits and chunk counts. Then come the 205 chunk records in
	/// this order: command, source, web URL and edit page, each parameter name plus its parameter
	/// record, and server. This order differs from the order in which the counts are written.
	/// </summary>
	internal static void WriteConnectionDescriptor(global::BinaryRecordWriter output, global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		output.vva(220);
		int serverChunks = 0;
		int commandChunks = 0;
		int editPageChunks = 0;
		int sourceChunks = 0;
		int parameterCount = 0;
		bool hasSource = false;
		bool hasCommand = false;
		bool hasServer = false;
		bool isWebQuery = false;
		// The connection type value sits in the low bits, and the presence bits from 8 upward are
		// OR-ed onto it.
		short flags = (short)dataConnection.cfan;
		switch (dataConnection.SourceType)
		{
		case ConnectionDataSourceType.WebQuery:
		{
			global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection;
			isWebQuery = true;
			commandChunks = GetChunkCount(webQueryConnection.Url, recordChunkSize);
			if (!string.IsNullOrEmpty(webQueryConnection.EditWebPage))
			{
				editPageChunks = GetChunkCount(webQueryConnection.EditWebPage, recordChunkSize);
			}
			break;
		}
		// Every source type other than web query and the two text types is treated as a
		// DBConnection. The text cases leave all counts at zero.
		default:
		{
			global::Aspose.Cells.ExternalConnections.DBConnection dbConnection = (global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection;
			if (!string.IsNullOrEmpty(dbConnection.Command))
			{
				hasCommand = true;
				commandChunks = GetChunkCount(dbConnection.Command, recordChunkSize);
			}
			// Type 1 counts its cezm text as the source. Other DB types count cezk as the server
			// instead, so at most one of hasSource and hasServer is set.
			if (dataConnection.cfan == 1)
			{
				hasSource = true;
				if (!string.IsNullOrEmpty(dbConnection.cezm))
				{
					sourceChunks = GetChunkCount(dbConnection.cezm, recordChunkSize);
				}
			}
			else if (!string.IsNullOrEmpty(dbConnection.cezk))
			{
				hasServer = true;
				serverChunks = GetChunkCount(dbConnection.cezk, recordChunkSize);
			}
			break;
		}
		case ConnectionDataSourceType.TextBasedSource:
		case ConnectionDataSourceType.TextDataModel:
			break;
		}
		if (hasSource)
		{
			flags = (short)(flags | 8);
		}
		if (hasCommand)
		{
			flags = (short)(flags | 0x10);
		}
		if (hasServer)
		{
			flags = (short)(flags | 0x20);
		}
		if (isWebQuery)
		{
			flags = (short)(flags | 0x40);
		}
		if (dataConnection.SavePassword)
		{
			flags = (short)(flags | 0x80);
		}
		if (dataConnection.cfan == 4 && ((global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection).IsHtmlTables)
		{
			flags = (short)(flags | 0x100);
		}
		output.vva((int)flags, 2);
		if (dataConnection.cezt != null)
		{
			parameterCount = dataConnection.cezt.Count;
		}
		output.vva(parameterCount, 2);
		output.vva(commandChunks, 2);
		output.vva(editPageChunks, 2);
		output.vva(serverChunks, 2);
		output.vva(sourceChunks, 2);
		output.vvb();
		if (hasCommand)
		{
			WriteChunkedRecord(((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).Command, commandChunks, output);
		}
		if (hasSource)
		{
			WriteChunkedRecord(((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).cezm, sourceChunks, output);
		}
		if (isWebQuery)
		{
			global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection2 = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection;
			WriteChunkedRecord(webQueryConnection2.Url, commandChunks, output);
			if (editPageChunks != 0)
			{
				WriteChunkedRecord(webQueryConnection2.EditWebPage, editPageChunks, output);
			}
		}
		if (parameterCount > 0)
		{
			global::Aspose.Cells.ExternalConnections.ConnectionParameterCollection parameters = dataConnection.Parameters;
			for (int i = 0; i < parameterCount; i++)
			{
				global::Aspose.Cells.ExternalConnections.ConnectionParameter connectionParameter = parameters[i];
				// Each parameter name is written with a chunk count of 1, so only its first 203
				// characters form a full slice in the loop.
				WriteChunkedRecord(connectionParameter.ceyz, 1, output);
				WriteParameterRecord(connectionParameter, output);
			}
		}
		if (hasServer && serverChunks != 0)
		{
			WriteChunkedRecord(((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).cezk, serverChunks, output);
		}
	}

	/// <summary>
	/// The inline parameter layout used by WriteConnection. It writes the name, a kind byte (0 for
	/// prompt, 1 otherwise), cezd and cezc, then a value whose encoding follows the runtime type of
	/// Value: Boolean 4, Int32 2048, Double 1, anything else or null 2.
	/// </summary>
	private void WriteParameter(global::Aspose.Cells.ExternalConnections.ConnectionParameter parameter)
	{
		WriteChunkedString(parameter.ceyz, chunkSize);
		int kind = 0;
		int valueType = 0;
		bool boolValue = false;
		if (parameter.Type == ConnectionParameterType.Prompt)
		{
			kind = 0;
		}
		else
		{
			kind = 1;
			if (parameter.Value != null)
			{
				switch (Type.GetTypeCode(parameter.Value.GetType()))
				{
				case TypeCode.Boolean:
					boolValue = (bool)parameter.Value;
					valueType = 4;
					break;
				case TypeCode.Int32:
					valueType = 2048;
					break;
				default:
					valueType = 2;
					break;
				case TypeCode.Double:
					valueType = 1;
					break;
				}
			}
			else
			{
				valueType = 2;
			}
		}
		writer.vva((byte)kind);
		writer.vvc(1);
		writer.vva((int)parameter.cezd, 2);
		writer.vva(parameter.cezc ? 1 : 0, 2);
		// This branch tests ceza, while kind above is set from Type. The value branches cast ceyy.
		if (parameter.ceza == ConnectionParameterType.Prompt)
		{
			WriteChunkedString(parameter.Prompt, chunkSize);
		}
		else if (valueType == 1)
		{
			writer.vva((double)parameter.ceyy);
		}
		else
		{
			// In the int and bool branches the vva width and the vvc argument add up to 8 (4 + 4
			// and 1 + 7), the same as the vvc(8) in the string branch.
			if (valueType == 2048)
			{
				writer.vva((int)parameter.ceyy, 4);
				writer.vvc(4);
				return;
			}
			if (valueType == 4)
			{
				writer.vva((byte)(!boolValue ? 1 : 0));
				writer.vvc(7);
			}
			else
			{
				writer.vvc(8);
				writer.vvb((parameter.ceyy == null) ? string.Empty : parameter.Value.ToString());
			}
		}
	}

	/// <summary>
	/// The record-220 parameter layout used by the connection descriptor. kind is 2 for a cell
	/// reference, 0 for a prompt and 1 for a value, and is OR-ed into flags next to the cezc bit 8.
	/// The payload depends on kind and valueType.
	/// </summary>
	internal static void WriteParameterRecord(global::Aspose.Cells.ExternalConnections.ConnectionParameter parameter, global::BinaryRecordWriter output)
	{
		output.vva(220);
		output.vva((int)parameter.cezd, 2);
		int valueType = 0;
		bool boolValue = false;
		int flags = 0;
		if (parameter.cezc)
		{
			flags |= 8;
		}
		int kind = 0;
		switch (parameter.Type)
		{
		case ConnectionParameterType.Cell:
			kind = 2;
			break;
		case ConnectionParameterType.Prompt:
			kind = 0;
			break;
		default:
			kind = 1;
			if (parameter.Value != null)
			{
				switch (Type.GetTypeCode(parameter.Value.GetType()))
				{
				case TypeCode.Boolean:
					boolValue = (bool)parameter.Value;
					valueType = 4;
					break;
				case TypeCode.Int32:
					valueType = 2048;
					break;
				default:
					valueType = 2;
					break;
				case TypeCode.Double:
					valueType = 1;
					break;
				}
			}
			else
			{
				valueType = 2;
			}
			break;
		}
		flags |= kind;
		output.vva(flags, 2);
		output.vva(valueType, 2);
		output.vva(boolValue ? 1 : 0, 2);
		if (kind == 0)
		{
			output.vvb((parameter.ceyy == null) ? string.Empty : parameter.Value.ToString());
		}
		else if (kind == 1)
		{
			if (valueType == 1)
			{
				output.vva((double)parameter.ceyy);
			}
			else if (valueType == 2)
			{
				// For string values, a zero byte follows whenever the number returned by vvb is
				// even.
				if (output.vvb((parameter.ceyy == null) ? string.Empty : parameter.Value.ToString()) % 2 == 0)
				{
					output.vva((byte)0);
				}
			}
			else if (valueType != 4)
			{
				output.vva((int)parameter.ceyy, 4);
			}
		}
		else
		{
			// For the cell kind, Value is cast to byte[], so it must hold a byte array.
			output.vva((byte[])parameter.Value);
		}
		output.vvb();
	}

	/// <summary>
	/// Packs the six web query options into bits 1 to 0x20. This word is the source flags for type
	/// 4.
	/// </summary>
	private static int GetWebQueryFlags(global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection;
		int flags = 0;
		if (webQueryConnection.IsParsePre)
		{
			flags |= 1;
		}
		if (webQueryConnection.IsConsecutive)
		{
			flags |= 2;
		}
		if (webQueryConnection.IsSameSettings)
		{
			flags |= 4;
		}
		if (webQueryConnection.IsXl97)
		{
			flags |= 8;
		}
		if (webQueryConnection.IsTextDates)
		{
			flags |= 0x10;
		}
		if (webQueryConnection.IsXl2000)
		{
			flags |= 0x20;
		}
		return flags;
	}

	/// <summary>
	/// Places the command type (1 to 5) in the low three bits, with 0 for any other type. Style
	/// bits are added only when cezu is not null; bit 0x10 is set when the style is not visible.
	/// </summary>
	private static int GetDbFlags(global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		int flags = 0;
		switch (((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).CommandType)
		{
		case OLEDBCommandType.CubeName:
			flags = 1;
			break;
		case OLEDBCommandType.SqlStatement:
			flags = 2;
			break;
		case OLEDBCommandType.TableName:
			flags = 3;
			break;
		case OLEDBCommandType.DefaultInformation:
			flags = 4;
			break;
		case OLEDBCommandType.WebBasedList:
			flags = 5;
			break;
		}
		global::ObjectStyle style = dataConnection.cezu;
		if (style == null)
		{
			return flags;
		}
		if (style.IsDefault)
		{
			flags |= 8;
		}
		if (!style.Visible())
		{
			flags |= 0x10;
		}
		if (style.IsEmpty)
		{
			flags |= 0x20;
		}
		if (style.Enabled())
		{
			flags |= 0x800;
		}
		return flags;
	}

	/// <summary>
	/// Maps the handling type to 1 (None), 2 (Rtf) or 3 (All) and writes it with width 2. If
	/// webOnly is true and the connection is not type 4, or the value is none of the three, 0 is
	/// written.
	/// </summary>
	private static void WriteHtmlFormatting(bool webOnly, global::BinaryRecordWriter output, global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		int formatting = 0;
		bool applies = false;
		if (webOnly)
		{
			if (dataConnection.cfan == 4)
			{
				applies = true;
			}
		}
		else
		{
			applies = true;
		}
		if (applies)
		{
			switch (dataConnection.cezq)
			{
			case HtmlFormatHandlingType.None:
				formatting = 1;
				break;
			case HtmlFormatHandlingType.Rtf:
				formatting = 2;
				break;
			case HtmlFormatHandlingType.All:
				formatting = 3;
				break;
			}
		}
		output.vva(formatting, 2);
	}

	/// <summary>
	/// Writes record 2051, which repeats several connection fields in a shorter layout. For
	/// text-based sources it is followed by a separate, non-embedded text query record after its
	/// own vvb().
	/// </summary>
	internal static void WriteConnectionRecord(global::BinaryRecordWriter output, global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		output.vva(2051);
		output.vva(2051, 4);
		output.vva(dataConnection.cfan, 2);
		short flags = 0;
		if (dataConnection.KeepAlive)
		{
			flags = (short)(flags | 1);
		}
		// The bit here is set when SaveData is false. WriteConnection sets 0x100 when SaveData is
		// true.
		if (!dataConnection.SaveData)
		{
			flags = (short)(flags | 2);
		}
		if (dataConnection.cfan == 4)
		{
			global::Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConnection = (global::Aspose.Cells.ExternalConnections.WebQueryConnection)(object)dataConnection;
			if (webQueryConnection.IsXmlSourceData)
			{
				flags = (short)(flags | 4);
			}
			if (webQueryConnection.IsXml)
			{
				flags = (short)(flags | 0x80);
			}
		}
		output.vva((int)flags, 2);
		WriteSourceFlags(output, dataConnection);
		short textFlags = 0;
		if (dataConnection.SourceType == ConnectionDataSourceType.TextBasedSource)
		{
			textFlags = (short)(textFlags | 1);
		}
		output.vva((int)textFlags, 2);
		output.vva(dataConnection.cfae);
		output.vva(dataConnection.cfai);
		output.vva(dataConnection.cfad);
		output.vvc(3);
		int hasConnectionString = 0;
		if (dataConnection.cfan == 5 && ((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).ConnectionString != null)
		{
			hasConnectionString = 1;
		}
		output.vva(hasConnectionString, 2);
		output.vva(0, 2);
		output.vva(dataConnection.cfac, 2);
		WriteHtmlFormatting(true, output, dataConnection);
		// The per-parameter flags come from cezt: Prompt 0, Value 1, Cell 2, plus 8 when cezb is
		// set. One 2-wide word is written for each parameter.
		int parameterCount = ((dataConnection.cezt != null) ? dataConnection.cezt.Count : 0);
		output.vva(parameterCount, 2);
		if (parameterCount > 0)
		{
			for (int i = 0; i < parameterCount; i++)
			{
				global::Aspose.Cells.ExternalConnections.ConnectionParameter connectionParameter = dataConnection.cezt[i];
				int parameterFlags = 0;
				switch (connectionParameter.Type)
				{
				case ConnectionParameterType.Prompt:
					parameterFlags = 0;
					break;
				case ConnectionParameterType.Value:
					parameterFlags = 1;
					break;
				case ConnectionParameterType.Cell:
					parameterFlags = 2;
					break;
				}
				if (connectionParameter.cezb)
				{
					parameterFlags |= 8;
				}
				output.vva(parameterFlags, 2);
			}
		}
		output.vvb();
		if (dataConnection.SourceType == ConnectionDataSourceType.TextBasedSource)
		{
			WriteTextQuery(false, output, dataConnection);
		}
	}

	/// <summary>
	/// Writes record 2058 with the password bit and the chunk count, closes it, then writes one
	/// 2052 record per slice of the connection string. For example, 450 characters at size 203 give
	/// three records.
	/// </summary>
	internal static void WriteDbConnectionString(global::BinaryRecordWriter output, global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection, int size)
	{
		output.vva(2058);
		output.vva(2058, 4);
		int flags = 0;
		if (dataConnection.SavePassword)
		{
			flags |= 1;
		}
		output.vva(flags, 2);
		int chunkCount = GetChunkCount(((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).ConnectionString, size);
		output.vva(chunkCount, 2);
		output.vvc(4);
		output.vvb();
		if (chunkCount != 0)
		{
			WriteChunkedExtString(((global::Aspose.Cells.ExternalConnections.DBConnection)(object)dataConnection).ConnectionString, chunkCount, output, size);
		}
	}

	/// <summary>
	/// The record is written if the sort object cgwj is active (cdcy) or if either cgwi or cgwh is
	/// present. Otherwise it returns before anything is written.
	/// </summary>
	private void WriteRefreshInfo()
	{
		if (queryTable.cgwj == null || !queryTable.cgwj.cdcy)
		{
			if (queryTable.cgwi == null && queryTable.cgwh == null)
			{
				return;
			}
		}
		writer.vva(2054);
		writer.vva(2054, 2);
		writer.vva((byte)1);
		writer.vva((byte)0);
		// The area comes from cgxf() when there is no sort object, and from the sort object's
		// cddd() otherwise.
		CellArea area = ((queryTable.cgwj == null) ? queryTable.cgxf() : queryTable.cgxe().cddd());
		writer.vva(area);
		int recordSize = 28;
		int deletedCount = ((queryTable.cgwi == null) ? 0 : queryTable.cgwi.Count);
		writer.vva(recordSize, 2);
		writer.vva(12, 2);
		int flags = 0;
		int sortFlags = 0;
		if (queryTable.cgwx())
		{
			flags |= 1;
		}
		if (queryTable.cgwy())
		{
			flags |= 2;
		}
		if (queryTable.cgxa())
		{
			flags |= 4;
		}
		if (queryTable.cgwj != null)
		{
			if (queryTable.cgxe().cdcy)
			{
				sortFlags |= 0x10;
			}
			if (queryTable.cgxe().CaseSensitive)
			{
				sortFlags |= 0x20;
			}
			if (queryTable.cgxe().HasHeaders)
			{
				sortFlags |= 0x40;
			}
		}
		if (queryTable.cgxc())
		{
			sortFlags |= 0x80;
		}
		if (queryTable.cgxd())
		{
			sortFlags |= 0x200;
		}
		// cgwz() is shifted into bit 10 and up of the second flag word, above the 0x200 bit.
		sortFlags |= queryTable.cgwz() << 10;
		writer.vva(flags, 2);
		writer.vva(sortFlags, 2);
		int sortValue = queryTable.cgxe().cdcx;
		writer.vva(sortValue, 4);
		int fieldCount = ((queryTable.cgwh == null) ? 0 : queryTable.cgwh.Count);
		writer.vva(fieldCount, 4);
		writer.vva(deletedCount, 4);
		writer.vva(queryTable.cgwl, 4);
		writer.vva(queryTable.cgwn, 2);
		writer.vva(queryTable.cgwo, 2);
		// The extra cgwu() value is written only when version is 3 or more. The default version is
		// 3, so it is included unless the constructor passed a lower value.
		if (version >= 3)
		{
			writer.vva(queryTable.cgwu(), 4);
		}
		if (deletedCount > 0)
		{
			for (int i = 0; i < deletedCount; i++)
			{
				Header header = queryTable.cgwi[i];
				writer.vvb(header.blvg);
			}
		}
		// The deleted names belong inside this record, before its vvb(). Each field in cgwh then
		// gets its own 2055 record afterwards.
		writer.vvb();
		if (fieldCount <= 0)
		{
			return;
		}
		for (int j = 0; j < fieldCount; j++)
		{
			Header value = queryTable.cgwh[j];
			WriteHeader(value);
		}
	}

	/// <summary>
	/// Writes one 2055 record per field. Its flag word holds bits 1, 2 and 4, then blvp() shifted
	/// to bit 3 and up, then high bits 2048, 8192 and 32768.
	/// </summary>
	private void WriteHeader(Header header)
	{
		writer.vva(2055);
		writer.vva(2055, 4);
		int flags = 0;
		if (header.blvj())
		{
			flags |= 1;
		}
		if (header.blvk())
		{
			flags |= 2;
		}
		if (header.blvn())
		{
			flags |= 4;
		}
		flags |= header.blvp() << 3;
		if (header.blvl())
		{
			flags |= 2048;
		}
		if (header.blvo())
		{
			flags |= 8192;
		}
		if (header.blvm())
		{
			flags |= 32768;
		}
		writer.vva(flags, 4);
		writer.vva(header.blvf, 4);
		if (version >= 4)
		{
			// With version 4 or more, a second id is written. A blvh of -1 falls back to blvf, so
			// blvf 7 with blvh -1 writes 7 twice.
			writer.vva((header.blvh != -1) ? header.blvh : header.blvf, 4);
		}
		writer.vvb(header.blvg);
		writer.vvb();
	}

	/// <summary>
	/// With embedded true (called from WriteConnection for type 6), the leading vva(2053) and the
	/// trailing vvb() are left out, so the content goes into the enclosing record. With false, it
	/// is a complete record of its own.
	/// </summary>
	private static void WriteTextQuery(bool embedded, global::BinaryRecordWriter output, global::Aspose.Cells.ExternalConnections.ExternalConnection dataConnection)
	{
		global::ConnectionDefinition definition = (global::ConnectionDefinition)(object)dataConnection;
		if (!embedded)
		{
			output.vva(2053);
		}
		output.vva(2053, 4);
		int flags = 1;
		if (definition.bdai())
		{
			flags |= 2;
		}
		switch (definition.bdah())
		{
		case (HeaderMode)1:
			flags |= 4;
			break;
		case (HeaderMode)2:
			flags |= 8;
			definition.bdah((HeaderMode)2);
			break;
		}
		if (definition.bdap())
		{
			flags |= 0x10;
		}
		// Bit 32768 is always set, and bit 1 starts set. The value from ConnectionDefinition.bdah
		// is shifted into bit 5 and up.
		flags |= 32768;
		int typeBits = global::ConnectionDefinition.bdah(definition.bdab);
		flags |= typeBits << 5;
		output.vva(flags, 4);
		output.vva(definition.bdaf, 4);
		flags = 0;
		if (definition.bdaj())
		{
			flags |= 1;
		}
		if (definition.bdak())
		{
			flags |= 2;
		}
		if (definition.bdal())
		{
			flags |= 4;
		}
		if (definition.bdam())
		{
			flags |= 8;
		}
		if (definition.bdaq())
		{
			flags |= 0x10;
		}
		if (definition.bdan())
		{
			flags |= 0x20;
		}
		output.vva(flags, 4);
		int fieldCount = ((definition.bdag == null) ? 0 : definition.bdag.Count);
		output.vva(fieldCount, 4);
		// The separator and quote characters are cast to byte, which keeps only their low 8 bits.
		char separator = definition.bczy;
		output.vva((byte)separator);
		char quote = definition.bczz;
		output.vva((byte)quote);
		// The count is taken from bdag, while the pairs are read from bdas(). Each field
		// contributes two 4-wide values.
		if (fieldCount > 0)
		{
			for (int i = 0; i < fieldCount; i++)
			{
				global::PivotField2 field = definition.bdas()[i];
				output.vva((int)field.bhsa, 4);
				output.vva(field.bhrz, 4);
			}
		}
		output.vvb(definition.bdac);
		if (!embedded)
		{
			output.vvb();
		}
	}

	/// <summary>
	/// Cuts the text into slices of recordChunkSize (203) and writes each as its own 205 record,
	/// returning after the slice that reaches the end. For a 406-character text with count 2, the
	/// result is two slices of 203.
	/// </summary>
	internal static void WriteChunkedRecord(string text, int count, global::BinaryRecordWriter output)
	{
		int offset = 0;
		for (int i = 0; i < count; i++)
		{
			if (offset + recordChunkSize >= text.Length)
			{
				WriteSxString(text.Substring(offset), output);
				return;
			}
			WriteSxString(text.Substring(offset, recordChunkSize), output);
			offset += recordChunkSize;
		}
		output.vva(205);
		output.vvb(text);
		output.vvb();
	}

	/// <summary>
	/// A single 205 record holding one slice.
	/// </summary>
	private static void WriteSxString(string text, global::BinaryRecordWriter output)
	{
		output.vva(205);
		output.vvb(text);
		output.vvb();
	}

	/// <summary>
	/// Works like WriteChunkedRecord but with a caller-chosen size, and writes each slice as a 2052
	/// record.
	/// </summary>
	private static void WriteChunkedExtString(string text, int count, global::BinaryRecordWriter output, int size)
	{
		int offset = 0;
		for (int i = 0; i < count; i++)
		{
			if (offset + size >= text.Length)
			{
				WriteExtString(text.Substring(offset), output);
				return;
			}
			WriteExtString(text.Substring(offset, size), output);
			offset += size;
		}
		output.vva(2052);
		output.vva(2052, 4);
		output.vvb(text);
		output.vvb();
	}

	/// <summary>
	/// A single 2052 record holding one slice of the connection string.
	/// </summary>
	private static void WriteExtString(string text, global::BinaryRecordWriter output)
	{
		output.vva(2052);
		output.vva(2052, 4);
		output.vvb(text);
		output.vvb();
	}
}
