/*
 * Parses the external-connections part of an XLSB workbook into the workbook's DataConnections
 * collection. Read takes record ids from an XlsbBinaryReader in a loop until the
 * end-of-connections record. After each id, a handler either consumes the payload or skips it by
 * its size, which keeps the stream aligned on record boundaries. A BrtBeginExtConnection record
 * creates the connection held in the conn field, and each later property, parameter, text-wizard
 * or extension record applies to that connection until the next begin record replaces it. Nested
 * groups loop over their own child records up to their matching end record, and some records are
 * kept as raw bytes for the writer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells.OpenXLSB
{
	internal class XlsbExtConnectionsReader
	{
		[Internal.Porting.CXXRawPointerMember]
		private XlsbReader xlsbReader;
		[Internal.Porting.CXXRawPointerMember]
		private Workbook workbook;
		[Internal.Porting.CXXRawPointerMember]
		private OpenXML.DataImpWhole GlobalData;
		[Internal.Porting.CXXRawPointerMember]
		private XlsbBinaryReader reader;
		/// <summary>
		/// Id of the record read last, shared by Read and the nested loops, and used as the id of
		/// kept raw records.
		/// </summary>
		private int id;
		/// <summary>
		/// Payload of the latest record; every handler overwrites it, so its value does not survive
		/// a call to another handler.
		/// </summary>
		private byte[] recordData;
		private int length;
		/// <summary>
		/// Raw record seen before a connection begins; it is held until ReadBeginExtConnection
		/// attaches it to that connection, then cleared.
		/// </summary>
		private OpenXLSB.Record.XlsbRecord record3072;
		/// <summary>
		/// Connection being filled; it is null until the first BrtBeginExtConnection, so handlers
		/// that use it need that record first, and ToTextConn may replace it with a text-based
		/// copy.
		/// </summary>
		private ExternalConnections.ExternalConnection conn;
		
		internal XlsbExtConnectionsReader(XlsbReader reader)
		{
			xlsbReader = reader;
			workbook = reader._workbook;
			GlobalData = reader._impData;
		}

		internal void Read(XlsbBinaryReader binaryReader)
		{
			// Kept in a field because every handler, including the nested loops, reads from it
			// directly.
			reader = binaryReader;
			while (true)
			{
				// Each branch must consume this record's payload, by reading its data or seeking
				// past its size, before the next id is read.
				id = reader.ReadRecordId();
				switch (id)
				{
					case OpenXLSB.Record.XlsbConstants.UNKNOWNRECORD3072:
						{
							// Only the latest such record is held; a second one before the next
							// connection begin record replaces the first.
							recordData = reader.ReadRecordData();
							record3072 = new OpenXLSB.Record.XlsbRecord(id);
							record3072.data = recordData;
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginExtConnection:
						{
							ReadBeginExtConnection();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECDbProps:
						{
							ReadBrtBeginECDbProps();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECOlapProps:
						{
							ReadBrtBeginECOlapProps();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECWebProps:
						{
							ReadBrtBeginECWebProps();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECParam:
						{
							ReadBrtBeginECParam();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECTxtWiz:
						{
							ReadECTXTWIZ15(false);
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginExtConn14:
						{
							ReadBrtBeginExtConn14();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginExtConn15:
						{
							ReadBrtBeginExtConn15();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtEndExtConnections:
						{
							return;
						}
					default:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							break;
						}
				}
			}
		}

		/// <summary>
		/// Adds one parameter to the current connection, creating the collection on first use, then
		/// fills it: two flag bytes, two bytes of SQL type, a 4-byte field whose first byte selects
		/// the value encoding, the name, then a value whose layout depends on the low three flag
		/// bits.
		/// </summary>
		private void ReadBrtBeginECParam()
		{
			recordData = reader.ReadRecordData();
			ExternalConnections.ConnectionParameter parameter = new ExternalConnections.ConnectionParameter(conn);
			if (conn.parameters == null)
			{
				conn.parameters = new ExternalConnections.ConnectionParameterCollection(conn);
			}
			conn.parameters.AddRead(parameter);
			int tempIndex = 0;
			// Values 3 to 7 match no case and leave Type as the constructor set it.
			int mask1 = recordData[tempIndex] & 0x07;
			switch (mask1)
			{
				case 0x00:
					{
						parameter.Type = ExternalConnections.ConnectionParameterType.Prompt;
						break;
					}
				case 0x01:
					{
						parameter.Type = ExternalConnections.ConnectionParameterType.Value;
						break;
					}
				case 0x02:
					{
						parameter.Type = ExternalConnections.ConnectionParameterType.Cell;
						break;
					}
			}
			parameter.RefreshOnChange = (recordData[tempIndex] & 0x08) != 0;
			tempIndex += 2;
			parameter.sqlType = ExternalConnections.ExternalConnectionUtil.GetSqlDataType(recordData[tempIndex]);
			tempIndex += 2;
			int strType = recordData[tempIndex];
			tempIndex += 4;
			parameter.name = XlsbHelper.ReadString(recordData, tempIndex);
			// A string is a 4-byte character count followed by UTF-16 code units, so a 3-character
			// name advances 4 + 6 = 10 bytes.
			tempIndex += 4 + (parameter.name.Length * 2);
			// A prompt parameter carries a string value only when the encoding byte is 1.
			if (mask1 == 0x00 && strType == 0x01)
			{
				string str = XlsbHelper.ReadString(recordData, tempIndex);
				parameter._value = str;
				tempIndex += 4 + (str.Length * 2);
			}
			if (mask1 == 0x01)
			{
				if (strType == 0x02)
				{
					string str = XlsbHelper.ReadString(recordData, tempIndex);
					parameter._value = str;
					tempIndex += 4 + (str.Length * 2);
				}
				else if (strType == 0x01 || strType == 0x8000)
				{
					// Numeric values are 8-byte doubles.
					parameter._value = BitConverter.ToDouble(recordData, tempIndex);
					tempIndex += 8;
				}
				else if (strType == 0x04)
				{
					// A boolean is one byte, and only 1 means true.
					parameter._value = (recordData[tempIndex] == 1 ? Constants.True : Constants.False);
					tempIndex += 1;
				}
			}
			if (mask1 == 0x02)
			{
				// A cell value is kept as raw bytes: a 4-byte length, that many bytes, a second
				// 4-byte length and its bytes.
				int len = BitConverter.ToInt32(recordData, tempIndex);
				// Leaves room for the first block and the second length prefix; with 30 bytes left
				// from tempIndex, len may be at most 22.
				if (len < 0 || len > recordData.Length - tempIndex - 8)
				{
					throw new ArgumentException("Invalid connection parameter record.");
				}
				int slen = BitConverter.ToInt32(recordData, tempIndex + len + 4);
				// The second block must fit in what remains, so the copy cannot run past the
				// payload; len 6 and slen 2 copy 6 + 2 + 8 = 16 bytes.
				if (slen < 0 || slen > recordData.Length - tempIndex - len - 8)
				{
					throw new ArgumentException("Invalid connection parameter record.");
				}
				byte[] slice = new byte[len + slen + 8];
				Array.Copy(recordData, tempIndex, slice, 0, slice.Length);
				parameter._value = slice;
			}
		}

		/// <summary>
		/// The current connection must be a WebQueryConnection or the cast throws. After the fixed
		/// fields, child records are read up to the end record, and each table record appends one
		/// TablesItem in file order.
		/// </summary>
		private void ReadBrtBeginECWebProps()
		{
			recordData = reader.ReadRecordData();
			ExternalConnections.WebQueryConnection queryConnection = (ExternalConnections.WebQueryConnection)conn;
			int tempIndex = 0;
			// Values above 2 leave HtmlFormat as it was.
			switch (recordData[tempIndex])
			{
				case 0x00:
					{
						queryConnection.HtmlFormat = ExternalConnections.HtmlFormatHandlingType.None;
						break;
					}
				case 0x01:
					{
						queryConnection.HtmlFormat = ExternalConnections.HtmlFormatHandlingType.Rtf;
						break;
					}
				case 0x02:
					{
						queryConnection.HtmlFormat = ExternalConnections.HtmlFormatHandlingType.All;
						break;
					}
			}
			tempIndex += 1;
			queryConnection.WebPrOptions = BitConverter.ToInt16(recordData, tempIndex);
			// Steps over the 2-byte options and one more byte to reach the flags byte.
			tempIndex += 3;
			int flags = recordData[tempIndex];
			tempIndex += 1;
			// The strings come in the order URL, post data, edit page whatever the bit values, and
			// each is present only when its bit is set.
			if ((flags & 0x04) != 0)
			{
				queryConnection._url = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (queryConnection._url == null ? 0 : queryConnection._url.Length * 2);
			}
			if ((flags & 0x01) != 0)
			{
				queryConnection._webPost = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (queryConnection._webPost == null ? 0 : queryConnection._webPost.Length * 2);
			}
			if ((flags & 0x02) != 0)
			{
				queryConnection._editWebPage = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (queryConnection._editWebPage == null ? 0 : queryConnection._editWebPage.Length * 2);
			}
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case OpenXLSB.Record.XlsbConstants.BrtEndECWebProps:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							return;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECTableMissing:
						{
							recordData = reader.ReadRecordData();
							ExternalConnections.TablesItem item = new ExternalConnections.TablesItem();
							item.isMissing = true;
							queryConnection.TablesItems.AddRead(item);
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECTableName:
						{
							recordData = reader.ReadRecordData();
							ExternalConnections.TablesItem item = new ExternalConnections.TablesItem();
							// A table named by string stores a string value and one given by index
							// stores an int; the writer picks the record type from this.
							item.value = XlsbHelper.ReadString(recordData, 0);
							queryConnection.TablesItems.AddRead(item);
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECTableIndex:
						{
							recordData = reader.ReadRecordData();
							ExternalConnections.TablesItem item = new ExternalConnections.TablesItem();
							item.value = BitConverter.ToInt32(recordData, 0);
							queryConnection.TablesItems.AddRead(item);
							break;
						}
					default:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							break;
						}
				}
			}
		}
		
		private void ReadECPARAMS()
		{
		}
		
		/// <summary>
		/// Creates the connection for a begin record and makes it current. Fixed fields sit at
		/// offsets 0 and 1 (versions), 2 (save password), 4 (refresh interval), 6 (options), 8
		/// (string flags), 10 (source type), 14 (reconnection method), 18 (id) and 22 (credentials
		/// method), and the optional strings start at 23.
		/// </summary>
		private void ReadBeginExtConnection()
		{
			recordData = reader.ReadRecordData();
			// Read first because it decides which connection class CreateConnection builds.
			int type = BitConverter.ToInt16(recordData, 10);
			// 创建连接
			conn = ExternalConnections.ExternalConnectionUtil.CreateConnection(type, workbook.DataConnections);
			// Appended before any other record is read, so ToTextConn can rely on this connection
			// being the last entry.
			workbook.DataConnections.AddRead(conn);
			SetKeepXlsbData();
			// 初始化连接属性
			int tempIndex = 0;
			conn.refreshedVersion = recordData[tempIndex];
			conn.minRefreshableVersion = recordData[tempIndex + 1];
			tempIndex += 2;
			conn.bSavePassword = (recordData[tempIndex] == 1);
			tempIndex += 2;
			conn.refreshInterval = BitConverter.ToInt16(recordData, tempIndex);
			tempIndex += 2;
			conn.Options = BitConverter.ToInt16(recordData, tempIndex);
			// 0x10 - fSingleSignOn
			int flags = recordData[tempIndex + 2];
			tempIndex += 4;
			conn._sourceType = type;
			// Steps over the 4 bytes at offset 10, where the source type was already read.
			tempIndex += 4;
			switch (recordData[tempIndex])
			{
				case 0x01:
					{
						conn.reconnectionMethodType = ExternalConnections.ReConnectionMethodType.Required;
						break;
					}
				case 0x02:
					{
						conn.reconnectionMethodType = ExternalConnections.ReConnectionMethodType.Always;
						break;
					}
				case 0x03:
					{
						conn.reconnectionMethodType = ExternalConnections.ReConnectionMethodType.Never;
						break;
					}
			}
			tempIndex += 4;
			conn.id = BitConverter.ToInt32(recordData, tempIndex);
			tempIndex += 4;
			switch (recordData[tempIndex])
			{
				case 0x00:
					{
						conn._credentialsMethodType = ExternalConnections.CredentialsMethodType.Integrated;
						break;
					}
				case 0x01:
					{
						conn._credentialsMethodType = ExternalConnections.CredentialsMethodType.None;
						break;
					}
				case 0x02:
					{
						conn._credentialsMethodType = ExternalConnections.CredentialsMethodType.Stored;
						break;
					}
				case 0x03:
					{
						conn._credentialsMethodType = ExternalConnections.CredentialsMethodType.Prompt;
						break;
					}
			}
			tempIndex += 1;
			// The strings follow in bit order from 0x01 to 0x10, each present only when its bit is
			// set.
			if ((flags & 0x01) != 0)
			{
				conn._sourceDataFile = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (conn._sourceDataFile == null ? 0 : conn._sourceDataFile.Length * 2);
			}
			if ((flags & 0x02) != 0)
			{
				conn._connectionFile = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (conn._connectionFile == null ? 0 : conn._connectionFile.Length * 2);
			}
			if ((flags & 0x04) != 0)
			{
				conn._description = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (conn._description == null ? 0 : conn._description.Length * 2);
			}
			if ((flags & 0x08) != 0)
			{
				conn.name = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (conn.name == null ? 0 : conn.name.Length * 2);
			}
			if ((flags & 0x10) != 0)
			{
				conn._singleSignOn = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (conn._singleSignOn == null ? 0 : conn._singleSignOn.Length * 2);
			}
		}

		/// <summary>
		/// Moves the held raw record to the current connection; clearing it attaches it to one
		/// connection only.
		/// </summary>
		private void SetKeepXlsbData()
		{
			if (record3072 != null)
			{
				conn.keepRecord3072 = new OpenXLSB.Record.XlsbRecord(0x00);
				conn.keepRecord3072.Copy(record3072);
				record3072 = null;
			}
		}
		
		/// <summary>
		/// Layout: command type in byte 0, flags at 4, then a connection string that is always
		/// present, followed by the command (bit 0x02) and the server command (bit 0x01) in that
		/// order.
		/// </summary>
		private void ReadBrtBeginECDbProps()
		{
			// Read before the type check so the payload is consumed even when the connection is
			// not a DBConnection and the record is ignored.
			recordData = reader.ReadRecordData();
			if (!(conn is ExternalConnections.DBConnection))
			{
				return;
			}

			int tempIndex = 0;
			ExternalConnections.DBConnection dbConnection = (ExternalConnections.DBConnection)conn;
			dbConnection.CommandType = ExternalConnections.ExternalConnectionUtil.GetOLEDBCommandType(recordData[0]);
			tempIndex += 4;
			byte flags = recordData[tempIndex];
			tempIndex += 1;
			dbConnection._connectionInfo = XlsbHelper.ReadString(recordData, tempIndex);
			tempIndex += 4 + dbConnection._connectionInfo.Length * 2;
			if ((flags & 0x02) != 0)
			{
				dbConnection._command = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (dbConnection._command == null ? 0 : dbConnection._command.Length * 2);
			}
			if ((flags & 0x01) != 0)
			{
				dbConnection._serverCommand = XlsbHelper.ReadString(recordData, tempIndex);
				tempIndex += 4 + (dbConnection._serverCommand == null ? 0 : dbConnection._serverCommand.Length * 2);
			}
		}
		
		/// <summary>
		/// Layout: options byte at 0, Int32 row drill count at 1, flag byte at 5, and a local
		/// connection string at 6 only when bit 0x01 of that flag is set.
		/// </summary>
		private void ReadBrtBeginECOlapProps()
		{
			recordData = reader.ReadRecordData();
			ExternalConnections.DBConnection dbConnection = (ExternalConnections.DBConnection)conn;
			ExternalConnections.ConnectionOLAPProperties properties = conn.OlapProperties;
			int tempIndex = 0;
			properties.Options = recordData[tempIndex];
			tempIndex += 1;
			properties.RowDrillCount = BitConverter.ToInt32(recordData, tempIndex);
			tempIndex += 4;
			bool grabFields = ((recordData[tempIndex] & 0x01) != 0);
			tempIndex += 1;
			if (grabFields)
			{
				properties.LocalConnection = XlsbHelper.ReadString(recordData, tempIndex);
			}
		}

		/// <summary>
		/// Attaches a Conn14 extension holding two strings after a 4-byte prefix, then reads child
		/// records to the end record. The listed ids are kept in file order as raw records with
		/// untouched payloads so the writer can replay them; others are skipped.
		/// </summary>
		private void ReadBrtBeginExtConn14()
		{
			recordData = reader.ReadRecordData();
			int tempIndex = 4;
			ExternalConnections.ExtConn14 conn14 = new ExternalConnections.ExtConn14();
			conn14.Culture = XlsbHelper.ReadString(recordData, tempIndex);
			tempIndex += 4 + (conn14.Culture == null ? 0 : conn14.Culture.Length * 2);
			conn14.ClientCubeUrn = XlsbHelper.ReadString(recordData, tempIndex);
			conn.Conn14 = conn14;
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case OpenXLSB.Record.XlsbConstants.BrtEndExtConn14:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							return;
						}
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
							if (conn14.keepBrtEndPCDCalcMemsExt == null)
							{
								conn14.keepBrtEndPCDCalcMemsExt = new ArrayList();
							}
							recordData = reader.ReadRecordData();
							OpenXLSB.Record.XlsbRecord xlsbRecord = new OpenXLSB.Record.XlsbRecord(id);
							xlsbRecord.data = recordData;
							conn14.keepBrtEndPCDCalcMemsExt.Add(xlsbRecord);
							break;
						}
					default:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							break;
						}
				}
			}
		}

		/// <summary>
		/// Conn15 is attached before the child loop because the child handlers store into
		/// conn.Conn15.Pr15. The option byte sits at 4 and the id string at 5.
		/// </summary>
		private void ReadBrtBeginExtConn15()
		{
			recordData = reader.ReadRecordData();
			int tempIndex = 4;
			ExternalConnections.ExtConn15 conn15 = new ExternalConnections.ExtConn15();
			conn.Conn15 = conn15;
			conn15.Option = recordData[tempIndex];
			tempIndex++;
			conn15.Id = XlsbHelper.ReadString(recordData, tempIndex);
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case OpenXLSB.Record.XlsbConstants.BrtEndExtConn15:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							return;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECTxtWiz15:
						{
							// A text wizard inside the extension carries a 4-byte prefix, hence
							// true.
							ReadECTXTWIZ15(true);
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtTextPr15:
						{
							ReadBrtTextPr15();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtRangePr15:
						{
							ReadBrtRangePr15();
							break;
						}
					case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Odbc15:
					case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Dt15:
					case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Cmd15:
					case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Dbtable15:
						{
							ReadBrtBeginOledbPr15(id);
							break;
						}
					default:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							break;
						}
				}
			}
		}

		/// <summary>
		/// Replaces any earlier Pr15 with a new range property.
		/// </summary>
		private void ReadBrtRangePr15()
		{
			ExternalConnections.RangePr15 pr15 = new ExternalConnections.RangePr15();
			pr15.SourceName = ReadStringRecord();
			conn.Conn15.Pr15 = pr15;
		}

		/// <summary>
		/// Several OLE DB records fill one object: an existing Pr15 is reused through the cast,
		/// otherwise a new one is created. Connection-string records set the kind and overwrite
		/// Connection, each table record appends a name, and the command record overwrites
		/// Command15.
		/// </summary>
		private void ReadBrtBeginOledbPr15(int type)
		{
			ExternalConnections.OledbPr15 pr15 = null;
			if (conn.Conn15.Pr15 != null)
			{
				pr15 = (ExternalConnections.OledbPr15)conn.Conn15.Pr15;
			}
			else
			{
				pr15 = new ExternalConnections.OledbPr15();
				conn.Conn15.Pr15 = pr15;
			}

			switch (type)
			{
				case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Odbc15:
					{
						pr15.m_Type = ExternalConnections.ExtConnPrType.OledbPr15;
						pr15.Connection = ReadStringRecord();
						break;
					}
				case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Dt15:
					{
						pr15.m_Type = ExternalConnections.ExtConnPrType.DataTablePr15;
						pr15.Connection = ReadStringRecord();
						break;
					}
				case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Dbtable15:
					{
						if (pr15.DbTable15s == null)
						{
							pr15.DbTable15s = new List<string>();
						}
						pr15.DbTable15s.Add(ReadStringRecord());
						break;
					}
				case OpenXLSB.Record.XlsbConstants.BrtOledbPr15Cmd15:
					{
						pr15.Command15 = ReadStringRecord();
						break;
					}
			}
		}

		/// <summary>
		/// Consumes the current record's payload and returns the string that follows a 4-byte
		/// prefix.
		/// </summary>
		private string ReadStringRecord()
		{
			recordData = reader.ReadRecordData();
			int tempIndex = 4;
			return XlsbHelper.ReadString(recordData, tempIndex);
		}

		/// <summary>
		/// Changes conn's class by replacing the last collection entry with a text-based copy. The
		/// conn field is updated to refer to the returned object.
		/// </summary>
		private ExternalConnections.TextBasedConnection ToTextConn()
		{
			// An already text-based connection is returned as is, so repeated calls do not replace
			// it again.
			if (conn is ExternalConnections.TextBasedConnection)
			{
				return (ExternalConnections.TextBasedConnection)conn;
			}
			else
			{
				ExternalConnections.TextBasedConnection textBasedConnection = new ExternalConnections.TextBasedConnection(workbook.DataConnections);
				// The last entry is the current connection because ReadBeginExtConnection appended
				// it, and the replacement is added back at the same index.
				workbook.DataConnections.RemoveAt(workbook.DataConnections.Count - 1);
				textBasedConnection.Copy(conn, null);
				workbook.DataConnections.AddRead(textBasedConnection);
				conn = textBasedConnection;
				return textBasedConnection;
			}
		}

		private void ReadBrtTextPr15()
		{
			recordData = reader.ReadRecordData();
			// This local hides the field, and ToTextConn has already pointed the field at the same
			// object.
			ExternalConnections.TextBasedConnection conn = ToTextConn();
			conn.DataHasHeaders = ((recordData[0] & 0x01) != 0);
		}

		/// <summary>
		/// isExt is true inside a Conn15 group, where a 4-byte prefix precedes the fields of this
		/// record and of every field record. After the prefix come options (Int32), delimiter (2
		/// bytes), first row (Int32), decimal and thousands separators (one byte each) and the
		/// source file string.
		/// </summary>
		private void ReadECTXTWIZ15(bool isExt)
		{
			recordData = reader.ReadRecordData();
			int tempIndex = isExt ? 4 : 0;
			int off = tempIndex;
			ExternalConnections.TextBasedConnection txtConn = ToTextConn();
			txtConn.TextOptions = BitConverter.ToInt32(recordData, off);
			// The code page sits in bits 2 to 11 of the options; options 0x194 give (0x194 &
			// 0xFFC) >> 2 = 0x65.
			txtConn.CodePage = ExternalConnections.TextBasedConnection.ToXlsxCodePage((txtConn.TextOptions & 0xFFC) >> 2);
			off += 4;
			// The delimiter is stored only when the options mark it custom, but its 2 bytes are
			// always skipped.
			if (txtConn.IsCustomDelimiter)
			{
				txtConn._CustomDelimiter = (char)BitConverter.ToInt16(recordData, off);
			}
			off += 2;
			txtConn.FirstRow = BitConverter.ToInt32(recordData, off);
			off += 4;
			txtConn._DecimalSeparator = (char)recordData[off];
			off += 1;
			txtConn._ThousandsSeparator = (char)recordData[off];
			off += 1;
			txtConn.TextSourceFile = XlsbHelper.ReadString(recordData, off);
			// A new collection per call, so fields from an earlier wizard record on the same
			// connection are dropped.
			txtConn._textFields = new ExternalConnections.ConnectionTextFieldCollection();
			while (true)
			{
				id = reader.ReadRecordId();
				switch (id)
				{
					case OpenXLSB.Record.XlsbConstants.BrtEndECTxtWiz:
					case OpenXLSB.Record.XlsbConstants.BrtEndECTxtWiz15:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							return;
						}
					case OpenXLSB.Record.XlsbConstants.BrtBeginECTwFldInfo:
					case 2133:
						{
							recordData = reader.ReadRecordData();
							// Each field record holds the data type (Int32), then the field value
							// (Int32), both after the same prefix as the wizard record.
							txtConn._textFields.Add(BitConverter.ToInt32(recordData, 4 + tempIndex), (ExternalConnections.TextFieldDataType)BitConverter.ToInt32(recordData, tempIndex));
							break;
						}
					default:
						{
							length = reader.ReadRecordSize();
							reader.Seek(length);
							break;
						}
				}
			}
		}

	}

}
