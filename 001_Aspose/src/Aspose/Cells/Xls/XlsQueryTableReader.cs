/*
 * Parses the records that describe one query table in an XLS record stream, building a QueryTable
 * and the external connection it refreshes from. Read drives the sequence: first the opening
 * query-table record, whose id the caller has already consumed. Then comes the mandatory record
 * 220 with its trailing string and parameter records, then a loop over optional follow-up records
 * until an unrecognized id, which is pushed back onto the stream. Every step shares id, length and
 * recordData, which each ReadRecordData call overwrites, so each method reads its fixed fields
 * before it pulls the next record. The static flag helpers for web, database and text connections
 * need no instance.
 */
using System;
using System.Text;

namespace Aspose.Cells.Xls
{
	/// <summary>
	/// One instance reads exactly one query table; its fields hold the shared cursor state and the
	/// objects being filled, so an instance is not reused for a second table.
	/// </summary>
	internal class XlsQueryTableReader
	{
		/// <summary>
		/// Id of the record most recently read from the stream, either by Read's loop or by
		/// ReadRecordData when it checks an expected id.
		/// </summary>
		private ushort id;

		/// <summary>
		/// Body length of the most recently read record; ReadParamQry uses it to size the
		/// cell-reference bytes copied out of recordData.
		/// </summary>
		private ushort length;

		/// <summary>
		/// Two-byte scratch buffer handed to every ReadUShort call.
		/// </summary>
		private byte[] tempData;

		/// <summary>
		/// Body of the latest record, replaced on every ReadRecordData call and null after a
		/// zero-length record.
		/// </summary>
		private byte[] recordData;

		/// <summary>
		/// Source stream, positioned at a record boundary between steps; Read leaves it at the id
		/// of the first record it does not handle.
		/// </summary>
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private DataInStream stream;

		/// <summary>
		/// Starts as the low three bits of the 220 record's flags and is replaced by the full
		/// 16-bit value from the 2051 record, which then selects the web, database or ADO flag
		/// handler.
		/// </summary>
		private int dataSourceType;

		private byte verLastXLSaved;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private object parent = null;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Workbook workbook = null;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Worksheet sheet = null;

		/// <summary>
		/// Passed unchanged to DataConnections.AddQueryTableConn when the connection is created.
		/// </summary>
		private int orginalConnCount = 0;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		private Aspose.Cells.ExternalConnections.ExternalConnection conn = null;

		/// <summary>
		/// Created in ReadQsi; every later step writes into it, so ReadQsi must run first.
		/// </summary>
		private QueryTable queryTable = null;

		private string ConnStr = null;

		/// <summary>
		/// Stores the context; nothing is read until Read is called.
		/// </summary>
		internal XlsQueryTableReader(Workbook workbook, Worksheet sheet, DataInStream stream, object parent, byte verLastXLSaved, int orginalConnCount)
		{
			this.parent = parent;
			this.stream = stream;
			this.verLastXLSaved = verLastXLSaved;
			this.workbook = workbook;
			this.sheet = sheet;
			this.orginalConnCount = orginalConnCount;
			this.tempData = new byte[2];
		}

		/// <summary>
		/// Drives the whole parse; the two fixed records must come first because the loop's
		/// handlers write into the query table and connection those records create.
		/// </summary>
		internal void Read()
		{
			ReadQsi();
			ReadDbOrParamQry();
			// Ids not listed fall to the break after the switch, ending the loop, so the first
			// unrecognized record marks the end of this query table.
			while (true)
			{
				// The id is consumed here, which is why every handler below reads its body with
				// ReadRecordData(-1).
				this.id = this.stream.ReadUShort(this.tempData);
				switch (this.id)
				{
				case 2050:
				{
					ReadQsiSXTag();
					continue;
				}
				case 2051:
				{
					ReadDBQueryExt();
					continue;
				}
				case 2054:
				{
					ReadQsir();
					continue;
				}
				case 2197:
				{
					ReadSortData12();
					continue;
				}
				case 2148:
				{
					ReadSXAddl();
					continue;
				}
				// Record 239 is skipped by length without being parsed.
				case 239:
				{
					SkipRecord();
					continue;
				}
				// Record 2164 is kept as raw bytes with a rebuilt four-byte header rather than
				// parsed.
				case 2164:
				{
					this.queryTable._DropDownObjIds = ReadWholeRecord(this.stream, this.id);
					continue;
				}
				}
				break;
			}
			// Steps back over the two id bytes just read so the caller sees the unhandled record
			// from its start.
			this.stream.SeekFromCurrent(-2);
		}

		/// <summary>
		/// Reads the opening record, whose id was consumed by the caller; creates the query table,
		/// attaches it, then decodes flags from offset 0, the auto-format id from offset 2, format
		/// flags from offset 4 and the name from offset 10.
		/// </summary>
		private void ReadQsi()
		{
			ReadRecordData(-1);
			this.queryTable = new QueryTable(this.parent);
			// A ListObject parent takes the query table as its source; any other parent leaves it
			// in the sheet's own query table list.
			if (this.parent is Aspose.Cells.Tables.ListObject)
			{
				((Aspose.Cells.Tables.ListObject)this.parent).m_Source = this.queryTable;
			}
			else
			{
				this.sheet.InitQueryTables().Add(this.queryTable);
			}
			int offsetIndex = 0;
			short vb = BitConverter.ToInt16(this.recordData, offsetIndex);
			this.queryTable.HasHeaders = ((vb & 1) != 0);
			this.queryTable.HasRowNumbers = ((vb & 2) != 0);
			this.queryTable.DisableRefresh = ((vb & 4) != 0);
			this.queryTable.IsAsync = ((vb & 8) != 0);
			this.queryTable.IsNewAsync = ((vb & 16) != 0);
			this.queryTable.RefreshedOnLoad = ((vb & 32) != 0);
			// Bit 64 clear gives InsertDelete; when set, the value becomes InsertClear and is then
			// refined below by bit 4096.
			this.queryTable.GrowShrinkType = (((vb & 64) == 0) ? GrowShrinkType.InsertDelete : GrowShrinkType.InsertClear);
			this.queryTable.FillAdjacentFormulas = ((vb & 128) != 0);
			this.queryTable._IsAutoFormatId = ((vb & 256) != 0);
			this.queryTable.SaveData = ((vb & 512) != 0);
			this.queryTable.DisableEdit = ((vb & 1024) != 0);
			if (this.queryTable.GrowShrinkType == GrowShrinkType.InsertClear)
			{
				QueryTable queryTable = this.queryTable;
				// Bit 4096 set yields the enum value 2, clear yields 0, overwriting the
				// InsertClear chosen above.
				queryTable.GrowShrinkType = (GrowShrinkType)(((vb & 4096) != 0) ? 2 : 0);
			}
			offsetIndex += 2;
			this.queryTable._AutoFormatId = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			vb = BitConverter.ToInt16(this.recordData, offsetIndex);
			this.queryTable.ApplyNumberFormats = ((vb & 1) != 0);
			this.queryTable.ApplyFontFormats = ((vb & 2) != 0);
			this.queryTable.ApplyAlignmentFormats = ((vb & 4) != 0);
			this.queryTable.ApplyBorderFormats = ((vb & 8) != 0);
			this.queryTable.ApplyPatternFormats = ((vb & 0x10) != 0);
			this.queryTable.ApplyProtectionFormats = ((vb & 0x20) != 0);
			// Skips the four bytes after the format flags plus the flag word itself, so the name
			// starts at offset 10.
			offsetIndex += 6;
			this.queryTable._Name = BiffStringHelper.GetBiff8String(this.recordData, offsetIndex);
		}

		/// <summary>
		/// Builds the reference name passed to the connection lookup, e.g. sheet "Sheet1" and table
		/// name "Query1" give "Sheet1!Query1"; it needs the name that ReadQsi set.
		/// </summary>
		private string GetRefName()
		{
			string sheetName = this.sheet.Name;
			return sheetName + "!" + this.queryTable._Name;
		}

		/// <summary>
		/// Reads record 220, creates or finds the connection, then reads the trailing string
		/// records in a fixed order: query text, ODBC connection info, web URL and post text, each
		/// parameter's name and body, and finally the server command. Any change to that order
		/// would misalign the stream.
		/// </summary>
		private void ReadDbOrParamQry()
		{
			ReadRecordData(220);
			int offsetIndex = 0;
			short vb = BitConverter.ToInt16(this.recordData, offsetIndex);
			// The low three bits give the data source type used when the connection is created.
			this.dataSourceType = (vb & 7);
			bool existedInSheet = false;
			this.conn = this.workbook.DataConnections.AddQueryTableConn(this.orginalConnCount, this.dataSourceType, this.workbook, GetRefName(), out existedInSheet);
			this.queryTable._ConnectionId = this.conn.id;
			bool dbRefresh = (vb & 8) != 0;
			bool sql = (vb & 0x10) != 0;
			bool command = (vb & 0x20) != 0;
			bool web = (vb & 0x40) != 0;
			this.conn.SavePassword = ((vb & 0x80) != 0);
			if (this.conn._sourceType == 4)
			{
				Aspose.Cells.ExternalConnections.WebQueryConnection webConn = (Aspose.Cells.ExternalConnections.WebQueryConnection)(object)this.conn;
				webConn.IsHtmlTables = ((vb & 0x100) != 0);
			}
			// A connection that already existed for this reference gets BackgroundRefresh forced
			// on.
			if (existedInSheet)
			{
				this.conn.BackgroundRefresh = true;
			}
			offsetIndex += 2;
			// Five 16-bit counts at offsets 2 to 10; each gives how many string records make up
			// one text, and a count of 0 reads no record and yields null.
			int paramCount = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int cstQuery = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int cstWebPost = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int cstSqlSav = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int cstOdbcConn = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			// The sql and dbRefresh flags assume a DBConnection and web assumes a
			// WebQueryConnection; the cast throws InvalidCastException if the connection created
			// above is of another kind.
			if (sql)
			{
				Aspose.Cells.ExternalConnections.DBConnection dbConn = (Aspose.Cells.ExternalConnections.DBConnection)(object)this.conn;
				dbConn.Command = ReadSXStringRecord(cstQuery);
			}
			if (dbRefresh)
			{
				Aspose.Cells.ExternalConnections.DBConnection dbConn = (Aspose.Cells.ExternalConnections.DBConnection)(object)this.conn;
				dbConn._connectionInfo = ReadSXStringRecord(cstOdbcConn);
			}
			if (web)
			{
				Aspose.Cells.ExternalConnections.WebQueryConnection webConn = (Aspose.Cells.ExternalConnections.WebQueryConnection)(object)this.conn;
				webConn.Url = ReadSXStringRecord(cstQuery);
				webConn.EditWebPage = ReadSXStringRecord(cstWebPost);
			}
			// Each parameter is added to the collection before its name record and its 220 body
			// record are read, so a failure mid-way leaves a partly filled parameter in place.
			if (paramCount > 0)
			{
				Aspose.Cells.ExternalConnections.ConnectionParameterCollection parars = this.conn.Parameters;
				Aspose.Cells.ExternalConnections.ConnectionParameter param = null;
				for (int i = 0; i < paramCount; i++)
				{
					param = new Aspose.Cells.ExternalConnections.ConnectionParameter(this.conn);
					parars.AddRead(param);
					param.name = ReadSXStringRecord(1);
					ReadParamQry(param);
				}
			}
			if (command)
			{
				Aspose.Cells.ExternalConnections.DBConnection dbConn = (Aspose.Cells.ExternalConnections.DBConnection)(object)this.conn;
				dbConn._serverCommand = ReadSXStringRecord(cstSqlSav);
			}
		}

		/// <summary>
		/// Maps a 16-bit SQL type code to SqlDataType; 65534 and 65529 are the unsigned forms of -2
		/// and -7, and any unlisted code is cast through unchanged.
		/// </summary>
		private static Aspose.Cells.ExternalConnections.SqlDataType ToSqlDataType(ushort wTypeSql)
		{
			switch (wTypeSql)
			{
			case 65534:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlBinary;
			case 0:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlUnknownType;
			case 65529:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlBigInt;
			case 1:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlChar;
			case 3:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlDecimal;
			case 8:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlDouble;
			case 6:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlFloat;
			case 4:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlInteger;
			case 7:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlReal;
			case 5:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlSmallInt;
			case 10:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlTypeTime;
			case 11:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlTypeTimestamp;
			case 12:
				return Aspose.Cells.ExternalConnections.SqlDataType.SqlVarChar;
			default:
				return (Aspose.Cells.ExternalConnections.SqlDataType)wTypeSql;
			}
		}

		/// <summary>
		/// Decodes one parameter body from record 220: type code at offset 0, kind bits and
		/// default-name flag in byte 2, value type at 4, a 16-bit value at 6, and kind-specific
		/// data from offset 8.
		/// </summary>
		private void ReadParamQry(Aspose.Cells.ExternalConnections.ConnectionParameter param)
		{
			ReadRecordData(220);
			int offsetIndex = 0;
			ushort eqt = BitConverter.ToUInt16(this.recordData, offsetIndex);
			param.SqlType = ToSqlDataType(eqt);
			offsetIndex += 2;
			// Kind 0 holds a string value, 1 a typed constant and 2 a cell reference; kind 3
			// matches no case and leaves the parameter's type and value unset.
			int type = (int)(this.recordData[offsetIndex] & 3);
			param.fDefaultName = ((this.recordData[offsetIndex] & 8) != 0);
			offsetIndex += 2;
			short vt = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			short f = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			// A kind-1 value of type 4 is a boolean taken from the 16-bit word at offset 6, e.g. f
			// = 1 gives true.
			if (type == 1 && vt == 4)
			{
				param.type = Aspose.Cells.ExternalConnections.ConnectionParameterType.Value;
				param._value = (f != 0);
				return;
			}
			switch (type)
			{
			case 0:
				param.type = Aspose.Cells.ExternalConnections.ConnectionParameterType.Value;
				// A zero 16-bit length at offset 8 leaves _value untouched while the type is still
				// set to Value.
				if (BitConverter.ToInt16(this.recordData, offsetIndex) != 0)
				{
					param._value = BiffStringHelper.GetBiff8String(this.recordData, offsetIndex);
				}
				break;
			// Value type 1 is read as a double, 2 as a length-prefixed string and 2048 as a 32-bit
			// integer; any other value type sets nothing.
			case 1:
				switch (vt)
				{
				case 1:
					param._value = BitConverter.ToDouble(this.recordData, offsetIndex);
					param.type = Aspose.Cells.ExternalConnections.ConnectionParameterType.Value;
					break;
				case 2:
				{
					int[] ptrOffset = new int[1]
					{
						offsetIndex
					};
					param._value = BiffStringHelper.ReadBiffString(this.recordData, ptrOffset);
					param.type = Aspose.Cells.ExternalConnections.ConnectionParameterType.Value;
					break;
				}
				case 2048:
					param._value = BitConverter.ToInt32(this.recordData, offsetIndex);
					param.type = Aspose.Cells.ExternalConnections.ConnectionParameterType.Value;
					break;
				}
				break;
			case 2:
			{
				param.type = Aspose.Cells.ExternalConnections.ConnectionParameterType.Cell;
				// The rest of the record from offset 8, e.g. a 20-byte body gives 12 bytes, is
				// stored as raw formula bytes for a cell-bound parameter.
				byte[] rgce = new byte[this.length - offsetIndex];
				Array.Copy(this.recordData, offsetIndex, rgce, 0, rgce.Length);
				param._value = rgce;
				break;
			}
			}
		}

		private string ReadSXString(int offset)
		{
			int cch = BitConverter.ToUInt16(this.recordData, offset);
			if (cch == 65535)
			{
				return "";
			}
			return Encoding.Unicode.GetString(this.recordData, offset, cch << 1);
		}

		/// <summary>
		/// Concatenates count consecutive records with id 205, each holding one string piece; it
		/// returns null for a count of 0 and an empty string if every piece is marked empty.
		/// </summary>
		private string ReadSXStringRecord(int count)
		{
			if (count == 0)
			{
				return null;
			}
			StringBuilder vb = new StringBuilder();
			int[] ptrOffset = new int[1];
			for (int i = 0; i < count; i++)
			{
				ReadRecordData(205);
				int cch = BitConverter.ToUInt16(this.recordData, 0);
				// A length of 65535 marks an empty piece, which adds nothing but still consumes
				// its record.
				if (cch == 65535)
				{
					vb.Append("");
				}
				else
				{
					ptrOffset[0] = 0;
					vb.Append(BiffStringHelper.ReadBiffString(this.recordData, ptrOffset));
				}
			}
			return vb.ToString();
		}

		/// <summary>
		/// Reads record 2050, whose id the loop consumed: the enable-refresh bit in byte 6, a
		/// 32-bit flag set at 8 and a name at 16 that replaces the one from ReadQsi.
		/// </summary>
		private void ReadQsiSXTag()
		{
			ReadRecordData(-1);
			int offsetIndex = 6;
			this.queryTable._QsiSXTagEnableRefresh = ((this.recordData[offsetIndex] & 1) != 0);
			offsetIndex += 2;
			int vb = BitConverter.ToInt32(this.recordData, offsetIndex);
			this.queryTable.PreserveFormatting = ((vb & 1) != 0);
			this.queryTable.AdjustColumnWidth = ((vb & 2) != 0);
			this.queryTable.IsExtDataList = ((vb & 0x10) != 0);
			this.queryTable.IsCreateQTList = ((vb & 0x40) != 0);
			this.queryTable.DummyList = ((vb & 0x80) != 0);
			offsetIndex += 8;
			this.queryTable._Name = BiffStringHelper.GetBiff8String(this.recordData, offsetIndex);
		}

		/// <summary>
		/// Reads record 2054, the query table's range and field list, then reads fieldCount field
		/// records that must follow it in the stream.
		/// </summary>
		private void ReadQsir()
		{
			ReadRecordData(-1);
			int offsetIndex = 4;
			CellArea region = default(CellArea);
			// Area bounds are four 16-bit values at offsets 4, 6, 8 and 10, read as signed and
			// stored in the sorter.
			region.StartRow = BitConverter.ToInt16(this.recordData, offsetIndex);
			region.EndRow = BitConverter.ToInt16(this.recordData, offsetIndex + 2);
			region.StartColumn = BitConverter.ToInt16(this.recordData, offsetIndex + 4);
			region.EndColumn = BitConverter.ToInt16(this.recordData, offsetIndex + 6);
			offsetIndex += 8;
			this.queryTable.Sorter.Area = region;
			int rw = BitConverter.ToInt16(this.recordData, offsetIndex);
			int ccol = BitConverter.ToInt16(this.recordData, offsetIndex + 2);
			offsetIndex += 4;
			int qsir = BitConverter.ToInt16(this.recordData, offsetIndex);
			int qsif = BitConverter.ToInt16(this.recordData, offsetIndex + 2);
			this.queryTable.IsPersist = ((qsir & 1) != 0);
			this.queryTable.IsPersistSort = ((qsir & 2) != 0);
			this.queryTable.IsPersistAutoFilter = ((qsir & 4) != 0);
			this.queryTable.Sorter.IsSort = ((qsif & 0x10) != 0);
			this.queryTable.Sorter.CaseSensitive = ((qsif & 0x20) != 0);
			this.queryTable.Sorter.HasHeaders = ((qsif & 0x40) != 0);
			this.queryTable.IsIdWrapped = ((qsif & 0x80) != 0);
			this.queryTable.IsTitlesOld = ((qsif & 0x200) != 0);
			// The refresh-alert version is bits 10 to 14 of the flags, e.g. qsif = 0x0C00 gives 3.
			this.queryTable.VerBeforeRefreshAlert = (qsif >> 10) & 0x1F;
			offsetIndex += 4;
			this.queryTable.Sorter.OrderInCustomList = this.recordData[offsetIndex];
			offsetIndex += 4;
			int fieldCount = BitConverter.ToInt32(this.recordData, offsetIndex);
			offsetIndex += 4;
			int cdel = BitConverter.ToInt32(this.recordData, offsetIndex);
			offsetIndex += 4;
			this.queryTable._NextId = BitConverter.ToInt32(this.recordData, offsetIndex);
			offsetIndex += 4;
			this.queryTable._CcolExtraLeft = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			this.queryTable._CcolExtraRight = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			// The 32-bit list id at offset 40 is present only when the file's last-saved version
			// is 3 or higher; otherwise the deleted-field names start at offset 40.
			if (this.verLastXLSaved >= 3)
			{
				this.queryTable._IdList = BitConverter.ToInt32(this.recordData, offsetIndex);
				offsetIndex += 4;
			}
			// Deleted-field names follow back to back in this same record, read through a shared
			// offset before ReadQsif overwrites recordData.
			if (cdel != 0)
			{
				int[] ptrOffset = new int[1]
				{
					offsetIndex
				};
				for (int i = 0; i < cdel; i++)
				{
					QueryTableField field = new QueryTableField();
					this.queryTable.QueryTableDeletedFields.Add(field);
					field._Name = BiffStringHelper.ReadBiffString(this.recordData, ptrOffset);
				}
			}
			for (int i = 0; i < fieldCount; i++)
			{
				ReadQsif();
			}
		}

		/// <summary>
		/// Reads one field record, id 2055: flags at offset 4, the field id at 8, an optional
		/// table-column id, then the field name.
		/// </summary>
		private void ReadQsif()
		{
			ReadRecordData(2055);
			int offsetIndex = 4;
			QueryTableField field = new QueryTableField();
			this.queryTable.QueryTableFields.Add(field);
			int grbit = BitConverter.ToInt32(this.recordData, offsetIndex);
			field.IsUserdefined = ((grbit & 1) != 0);
			field.FillFormulas = ((grbit & 2) != 0);
			field.IsSortDesc = ((grbit & 4) != 0);
			// The sort key is bits 3 to 10, e.g. grbit = 0x2C gives SortKey 5 and sets IsSortDesc
			// through bit 2.
			field.SortKey = (grbit >> 3) & 0xFF;
			field.RowNumbers = ((grbit & 0x800) != 0);
			field.IsSort = ((grbit & 0x2000) != 0);
			field.IsClipped = ((grbit & 0x8000) != 0);
			offsetIndex += 4;
			field._Id = BitConverter.ToInt32(this.recordData, offsetIndex);
			offsetIndex += 4;
			// Older files may or may not hold a 4-byte table-column id at offset 12; the code
			// assumes it is present, looks for a string header at offset 16 and accepts the guess
			// only if that string ends exactly at the record's end.
			if (this.verLastXLSaved < 4)
			{
				field._TableColumnId = field._Id;
				// The header is a 16-bit character count and a flag byte; flag 1 means two bytes
				// per character, so the count doubles.
				int bound = offsetIndex + 4;
				if (bound + 3 <= this.recordData.Length)
				{
					int cch = BitConverter.ToInt16(this.recordData, bound);
					if (this.recordData[bound + 2] == 1)
					{
						cch += cch;
					}
					// E.g. a six-character single-byte name in a 25-byte record gives 16 + 3 + 6 =
					// 25, so the id is read and the name starts at 16; otherwise the column id
					// stays equal to the field id and the name is read from 12.
					if (bound + 3 + cch == this.recordData.Length)
					{
						field._TableColumnId = BitConverter.ToInt32(this.recordData, offsetIndex);
						offsetIndex = bound;
					}
				}
			}
			else
			{
				field._TableColumnId = BitConverter.ToInt32(this.recordData, offsetIndex);
				offsetIndex += 4;
			}
			field._Name = BiffStringHelper.GetBiffString(this.recordData, ref offsetIndex);
		}

		/// <summary>
		/// Copies the six low flag bits of the database-type word onto a web connection; the
		/// connection must be a WebQueryConnection or the cast throws.
		/// </summary>
		internal static void SetWebConnProperty(Aspose.Cells.ExternalConnections.ExternalConnection conn, short grbitDbt)
		{
			Aspose.Cells.ExternalConnections.WebQueryConnection webConn = (Aspose.Cells.ExternalConnections.WebQueryConnection)(object)conn;
			webConn.IsParsePre = ((grbitDbt & 1) != 0);
			webConn.IsConsecutive = ((grbitDbt & 2) != 0);
			webConn.IsSameSettings = ((grbitDbt & 4) != 0);
			webConn.IsXl97 = ((grbitDbt & 8) != 0);
			webConn.IsTextDates = ((grbitDbt & 0x10) != 0);
			webConn.IsXl2000 = ((grbitDbt & 0x20) != 0);
		}

		/// <summary>
		/// For ADO sources only bit 0x100 is used; otherwise the low three bits choose the command
		/// type, and values 6 and 7 leave it unchanged.
		/// </summary>
		internal static void SetDbConnProperty(Aspose.Cells.ExternalConnections.ExternalConnection conn, short grbitDbt, bool ado)
		{
			if (ado)
			{
				conn.IsAdoRefreshable = ((grbitDbt & 0x100) != 0);
				return;
			}
			Aspose.Cells.ExternalConnections.DBConnection dbConn = (Aspose.Cells.ExternalConnections.DBConnection)(object)conn;
			switch (grbitDbt & 7)
			{
			case 0:
				dbConn.CommandType = Aspose.Cells.ExternalConnections.OLEDBCommandType.None;
				break;
			case 1:
				dbConn.CommandType = Aspose.Cells.ExternalConnections.OLEDBCommandType.CubeName;
				break;
			case 2:
				dbConn.CommandType = Aspose.Cells.ExternalConnections.OLEDBCommandType.SqlStatement;
				break;
			case 3:
				dbConn.CommandType = Aspose.Cells.ExternalConnections.OLEDBCommandType.TableName;
				break;
			case 4:
				dbConn.CommandType = Aspose.Cells.ExternalConnections.OLEDBCommandType.DefaultInformation;
				break;
			case 5:
				dbConn.CommandType = Aspose.Cells.ExternalConnections.OLEDBCommandType.WebBasedList;
				break;
			}
			// OLAP properties are set only when a bit from 7 to 15 is present; they then read bits
			// 3 to 11, and RefreshLocalCub is true when bit 0x10 is clear.
			if ((grbitDbt & 0xFF80) != 0)
			{
				Aspose.Cells.ExternalConnections.ConnectionOLAPProperties olapProp = conn.OlapProperties;
				olapProp.UseAlternateConnection = ((grbitDbt & 8) != 0);
				olapProp.RefreshLocalCub = ((grbitDbt & 0x10) == 0);
				olapProp.UseOfficeLcid = ((grbitDbt & 0x20) != 0);
				olapProp.RetrieveNumberFormatOfOLAP = ((grbitDbt & 0x40) != 0);
				olapProp.RetrieveFillOfOLAP = ((grbitDbt & 0x80) != 0);
				olapProp.RetrieveFontColorOfOLAP = ((grbitDbt & 0x100) != 0);
				olapProp.RetrieveFontNameOfOLAP = ((grbitDbt & 0x200) != 0);
				olapProp.SendLocalToOLAP = ((grbitDbt & 0x400) != 0);
				olapProp.RetrieveDataFromLocalCub = ((grbitDbt & 0x800) != 0);
			}
		}

		/// <summary>
		/// Reads record 2051, whose id the loop consumed, in a fixed layout up to offset 28, then
		/// the records it announces: table names, a text query, and cQtp connection-string groups,
		/// in that order.
		/// </summary>
		private void ReadDBQueryExt()
		{
			ReadRecordData(-1);
			// Offsets 0 to 3 are skipped; the full 16-bit source type at offset 4 replaces the
			// value from ReadDbOrParamQry.
			int offsetIndex = 4;
			this.dataSourceType = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int flt = BitConverter.ToInt16(this.recordData, offsetIndex);
			this.conn.KeepAlive = ((flt & 1) != 0);
			// SaveData is inverted: bit 2 clear means data is saved.
			this.conn.SaveData = ((flt & 2) == 0);
			offsetIndex += 2;
			short grbitDbt = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			switch (this.dataSourceType)
			{
			case 4:
				SetWebConnProperty(this.conn, grbitDbt);
				break;
			case 5:
				SetDbConnProperty(this.conn, grbitDbt, false);
				break;
			case 7:
				SetDbConnProperty(this.conn, grbitDbt, true);
				break;
			}
			int lvlStyverMask = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			this.conn.editRefreshableVersion = this.recordData[offsetIndex];
			offsetIndex++;
			this.conn.refreshedVersion = this.recordData[offsetIndex];
			offsetIndex++;
			this.conn.minRefreshableVersion = this.recordData[offsetIndex];
			// Moves from the third version byte at 14 to offset 18, skipping three bytes.
			offsetIndex += 4;
			int cQtp = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int cch = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			this.conn.refreshInterval = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			int htmlFormat = (int)BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			if (this.dataSourceType == 4)
			{
				Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConn = (Aspose.Cells.ExternalConnections.WebQueryConnection)(object)this.conn;
				webQueryConn.IsXmlSourceData = ((flt & 4) != 0);
				webQueryConn.IsXml = ((flt & 0x80) != 0);
				switch (htmlFormat)
				{
				case 1:
					webQueryConn.HtmlFormat = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.None;
					break;
				case 2:
					webQueryConn.HtmlFormat = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.Rtf;
					break;
				case 3:
					webQueryConn.HtmlFormat = Aspose.Cells.ExternalConnections.HtmlFormatHandlingType.All;
					break;
				}
			}
			int countRwFmt = BitConverter.ToInt16(this.recordData, offsetIndex);
			offsetIndex += 2;
			// Each two-byte entry belongs to the parameter at the same index; only cell-bound
			// parameters use bit 8, and entries past the parameter list are skipped.
			for (int i = 0; i < countRwFmt; i++)
			{
				if (this.conn.parameters != null && i < this.conn.parameters.Count)
				{
					Aspose.Cells.ExternalConnections.ConnectionParameter param = this.conn.parameters[i];
					if (param.Type == Aspose.Cells.ExternalConnections.ConnectionParameterType.Cell)
					{
						param.refreshOnChange = ((this.recordData[offsetIndex] & 8) != 0);
					}
				}
				offsetIndex += 2;
			}
			// Bit 2 of the mask announces a 2052 record with table names, kept only for web
			// sources but always consumed.
			if ((lvlStyverMask & 2) != 0)
			{
				string tableNames = ReadExtString();
				if (this.dataSourceType == 4)
				{
					Aspose.Cells.ExternalConnections.WebQueryConnection webQueryConn = (Aspose.Cells.ExternalConnections.WebQueryConnection)(object)this.conn;
					webQueryConn.tableNames = tableNames;
				}
			}
			// Bit 1 announces a 2053 text-query record; the connection is cast to
			// TextBasedConnection, which throws if it is another kind.
			if ((lvlStyverMask & 1) != 0)
			{
				ReadRecordData(2053);
				ReadTxtQry((Aspose.Cells.ExternalConnections.TextBasedConnection)(object)this.conn, this.recordData, 0);
			}
			if (cQtp > 0)
			{
				for (int i = 0; i < cQtp; i++)
				{
					ReadOleDbConn();
				}
			}
		}

		/// <summary>
		/// Reads one record with id 2052 and returns the string at offset 4.
		/// </summary>
		private string ReadExtString()
		{
			ReadRecordData(2052);
			int offsetIndex = 4;
			return BiffStringHelper.GetBiff8String(this.recordData, offsetIndex);
		}

		/// <summary>
		/// Decodes a text-query body starting at offset, returning the position just past the
		/// source file name, or -1 when the name's length runs past the buffer.
		/// </summary>
		internal static int ReadTxtQry(Aspose.Cells.ExternalConnections.TextBasedConnection textConn, byte[] recordData, int offset)
		{
			offset += 4;
			int grbit = BitConverter.ToInt16(recordData, offset);
			textConn.IsDelimitedFile = ((grbit & 2) != 0);
			switch ((grbit >> 2) & 3)
			{
			case 0:
				textConn.CharacterSetType = Aspose.Cells.ExternalConnections.CharacterSetType.Macintosh;
				break;
			case 1:
				textConn.CharacterSetType = Aspose.Cells.ExternalConnections.CharacterSetType.Windows;
				break;
			case 2:
				textConn.CharacterSetType = Aspose.Cells.ExternalConnections.CharacterSetType.MSDOS;
				break;
			}
			textConn.IsPrompted = ((grbit & 0x10) != 0);
			// Bit 15 carries a 10-bit code page index in bits 5 to 14; e.g. grbit 0x8060 gives 3
			// even though the short is sign-extended, because the mask drops the high bits.
			if ((grbit & 0x8000) != 0)
			{
				textConn.CodePage = Aspose.Cells.ExternalConnections.TextBasedConnection.ToXlsxCodePage((grbit >> 5) & 0x3FF);
			}
			offset += 4;
			textConn.FirstRow = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			int flg = BitConverter.ToInt32(recordData, offset);
			textConn.IsTabDelimiter = ((flg & 1) != 0);
			textConn.IsSpaceDelimiter = ((flg & 2) != 0);
			textConn.IsCommaDelimiter = ((flg & 4) != 0);
			textConn.IsSemicolonDelimiter = ((flg & 8) != 0);
			textConn.IsCustomDelimiter = ((flg & 0x10) != 0);
			textConn.IsConsecutive = ((flg & 0x20) != 0);
			// Qualifier bits 6 and 7 pick double quote, single quote or none; value 3 leaves the
			// qualifier unchanged.
			int q = (flg >> 6) & 3;
			switch (q)
			{
			case 0:
				textConn.QualifierType = Aspose.Cells.ExternalConnections.TextQualifierType.DoubleQuote;
				break;
			case 1:
				textConn.QualifierType = Aspose.Cells.ExternalConnections.TextQualifierType.SingleQuote;
				break;
			case 2:
				textConn.QualifierType = Aspose.Cells.ExternalConnections.TextQualifierType.None;
				break;
			}
			if (textConn.IsCustomDelimiter)
			{
				// The custom delimiter is the single byte in bits 8 to 15 of the flags.
				textConn.CustomDelimiter = (char)((flg >> 8) & 0xFF);
			}
			offset += 4;
			int cfmt = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			textConn._DecimalSeparator = (char)recordData[offset];
			textConn._ThousandsSeparator = (char)recordData[offset + 1];
			offset += 2;
			if (cfmt > 0)
			{
				// When the connection already has text fields, the 8-byte column entries are
				// skipped rather than added again.
				if (textConn._textFields != null && textConn._textFields.Count > 0)
				{
					offset += 8 * cfmt;
				}
				else
				{
					for (int i = 0; i < cfmt; i++)
					{
						int dataType = BitConverter.ToInt32(recordData, offset);
						offset += 4;
						int icol = BitConverter.ToInt32(recordData, offset);
						offset += 4;
						textConn.TextFields.Add(icol, (Aspose.Cells.ExternalConnections.TextFieldDataType)dataType);
					}
				}
			}
			int cch = BitConverter.ToInt16(recordData, offset);
			// If the stored length overruns the buffer, the file name becomes a fixed default and
			// -1 is returned.
			if (cch + offset > recordData.Length)
			{
				textConn.TextSourceFile = "Aspose.Cells.csv";
				return -1;
			}
			textConn.TextSourceFile = BiffStringHelper.GetBiffString(recordData, ref offset);
			return offset;
		}

		/// <summary>
		/// Reads record 2058 and joins the 2052 string records that follow into the connection
		/// string; a count of 0 yields an empty string.
		/// </summary>
		private void ReadOleDbConn()
		{
			ReadRecordData(2058);
			Aspose.Cells.ExternalConnections.DBConnection dbConn = (Aspose.Cells.ExternalConnections.DBConnection)(object)this.conn;
			int offsetIndex = 4;
			bool fFileConn = (this.recordData[offsetIndex] & 2) != 0;
			offsetIndex += 2;
			short cstrExtConn = BitConverter.ToInt16(this.recordData, offsetIndex);
			StringBuilder vb = new StringBuilder();
			for (int i = 0; i < cstrExtConn; i++)
			{
				vb.Append(ReadExtString());
			}
			dbConn.ConnectionString = vb.ToString();
		}

		/// <summary>
		/// Only advances the stream: the count at offset 30 gives how many 135 records follow, and
		/// each is read and discarded.
		/// </summary>
		private void ReadSortData12()
		{
			ReadRecordData(-1);
			int offsetIndex = 30;
			int sortCount = BitConverter.ToInt32(this.recordData, offsetIndex);
			for (int i = 0; i < sortCount; i++)
			{
				ReadRecordData(135);
			}
		}

		/// <summary>
		/// Reads record 2148; a 0xFF sub-type in byte 5 is ignored, and byte 4 selects a name or
		/// data-source detail while unmatched types are consumed without effect.
		/// </summary>
		private void ReadSXAddl()
		{
			ReadRecordData(-1);
			if (this.recordData[5] == byte.MaxValue)
			{
				return;
			}
			switch (this.recordData[4])
			{
			case 5:
				this.queryTable._Name = BiffStringHelper.GetBiff8String(this.recordData, 12);
				break;
			case 6:
				switch (this.recordData[5])
				{
				case 7:
					this.queryTable._rccDBQuery = BitConverter.ToInt32(this.recordData, 6);
					break;
				case 6:
					this.queryTable._sxdSrcConnFile = BiffStringHelper.GetBiff8String(this.recordData, 12);
					break;
				case 4:
					this.queryTable._sxdXMLSource = BiffStringHelper.GetBiff8String(this.recordData, 12);
					break;
				case 5:
				{
					string sxNamespace = BiffStringHelper.GetBiff8String(this.recordData, 12);
					break;
				}
				}
				break;
			}
		}

		/// <summary>
		/// Returns the record with its header rebuilt as two id bytes, two length bytes and the
		/// body, e.g. a 6-byte body gives 10 bytes; an empty record gives four bytes with zero
		/// length.
		/// </summary>
		internal byte[] ReadWholeRecord(DataInStream stream, int id)
		{
			ReadRecordData(-1);
			if (this.recordData != null && this.recordData.Length != 0)
			{
				byte[] rd = new byte[this.recordData.Length + 4];
				Array.Copy(BitConverter.GetBytes((ushort)id), 0, rd, 0, 2);
				Array.Copy(BitConverter.GetBytes((ushort)this.recordData.Length), 0, rd, 2, 2);
				Array.Copy(this.recordData, 0, rd, 4, this.recordData.Length);
				this.recordData = rd;
			}
			else
			{
				this.recordData = new byte[4];
				Array.Copy(BitConverter.GetBytes((ushort)id), 0, this.recordData, 0, 2);
			}
			return this.recordData;
		}

		/// <summary>
		/// Reads the length after an already consumed id and seeks over the body.
		/// </summary>
		private void SkipRecord()
		{
			this.length = this.stream.ReadUShort(this.tempData);
			this.stream.SeekFromCurrent(this.length);
		}

		/// <summary>
		/// With expId -1 the caller has already read the id; otherwise the id is read and must
		/// match, or CellsException with InvalidData is thrown before the length is read.
		/// </summary>
		private int ReadRecordData(int expId)
		{
			if (expId != -1)
			{
				this.id = this.stream.ReadUShort(this.tempData);
				if (expId != this.id)
				{
					throw new CellsException(ExceptionType.InvalidData, "Invalid data.");
				}
			}
			this.length = this.stream.ReadUShort(this.tempData);
			// A zero length leaves recordData null, which ReadWholeRecord checks for.
			if (this.length != 0)
			{
				this.recordData = new byte[(int)this.length];
				this.stream.ReadData(this.recordData);
			}
			else
			{
				this.recordData = null;
			}
			return this.length;
		}
	}
}
