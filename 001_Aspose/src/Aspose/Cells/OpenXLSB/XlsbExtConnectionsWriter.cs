/*
 * Writes the workbook's data connections as the XLSB external-connections part, in the record
 * layout that XlsbExtConnectionsReader parses. Write opens the zip entry and places all
 * connections between a begin and an end record. WriteConn emits each connection in this order: a
 * kept raw record if present, the begin record, one type-specific group, the extension groups and
 * the end record. Each group is a begin record, any counted list of child records and a matching
 * end record, with payloads built by the Record classes from the connection objects.
 */
using System;

namespace Aspose.Cells.OpenXLSB
{
	internal class XlsbExtConnectionsWriter : XlsbEntryWriter
	{
		[Internal.Porting.CXXRawPointerMember]
		private Workbook _workbook = null;
		
		internal XlsbExtConnectionsWriter(OpenXML.DataExpWhole expData)
		{
			_workbook = expData.Workbook;
		}

		internal override void Write(Zip.ZipOutputStream stream)
		{
			Xml.PalXmlStreamUtil.InitEntry(EntryName, stream);
			ExternalConnections.ExternalConnectionCollection connectionCollection = _workbook.DataConnections;
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtBeginExtConnections, stream);
			foreach (ExternalConnections.ExternalConnection conn in connectionCollection)
			{
				WriteConn(conn, stream);
			}
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndExtConnections, stream);
		}
		
		private void WriteConn(ExternalConnections.ExternalConnection conn, System.IO.Stream stream)
		{
			// Comes before the begin record because the reader holds this record and attaches it
			// to the next connection that begins.
			WriteKeepXlsbData(conn, stream);
			OpenXLSB.Record.XlsbRecord rec = new OpenXLSB.Record.BrtBeginExtConnectionRecord(conn);
			rec.WriteRecord(stream);
			// Connections of other classes get no type-specific group.
			if (conn is ExternalConnections.WebQueryConnection)
			{
				WriteWebQueryConnection((ExternalConnections.WebQueryConnection)conn, stream);
			}
			else if (conn is ExternalConnections.DBConnection)
			{
				WriteDbConnectin((ExternalConnections.DBConnection)conn, stream);
			}
			else if (conn is ExternalConnections.TextBasedConnection)
			{
				WriteTextBasedConnection((ExternalConnections.TextBasedConnection)conn, stream);
			}
			WriteExt(conn, stream);
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndExtConnection, stream);
		}
		
		/// <summary>
		/// The reader keeps only the inner raw record, so it is wrapped here between records 37 and
		/// 38, and the 6-byte payload is fixed bytes not taken from the connection.
		/// </summary>
		private void WriteKeepXlsbData(ExternalConnections.ExternalConnection conn, System.IO.Stream stream)
		{
			if (conn.keepRecord3072 != null)
			{
				OpenXLSB.Record.XlsbRecord rec = new OpenXLSB.Record.XlsbRecord(37);
				rec.data = new byte[6];
				rec.data[0] = 0x01;
				rec.data[2] = 0x04;
				rec.data[3] = 0x11;
				rec.data[5] = 0x80;
				rec.WriteRecord(stream);
				conn.keepRecord3072.WriteRecord(stream);
				OpenXLSB.Record.XlsbRecord rec38 = new OpenXLSB.Record.XlsbRecord(38);
				rec38.WriteRecord(stream);
			}
		}
		
		/// <summary>
		/// Each extension is opened by record 35 with a 4-byte value (3586 for Conn14, 3843 for
		/// Conn15) and closed by record 36; nothing is written when both are null.
		/// </summary>
		private void WriteExt(ExternalConnections.ExternalConnection conn, System.IO.Stream stream)
		{
			if (conn.Conn14 == null && conn.Conn15 == null)
			{
				return;
			}

			int type = 3586;
			if (conn.Conn14 != null)
			{
				OpenXLSB.Record.XlsbRecord.WriteBeginCountRecord(35, type, 4, stream);
				OpenXLSB.Record.XlsbRecord xlsbRecord = new OpenXLSB.Record.BrtBeginExtConn14Record(conn.Conn14);
				xlsbRecord.WriteRecord(stream);
				if (conn.Conn14.keepBrtEndPCDCalcMemsExt != null)
				{
					// Kept raw records are written back in the order the reader stored them.
					for (int i = conn.Conn14.keepBrtEndPCDCalcMemsExt.Count, j = 0; j < i; j++)
					{
						Record.XlsbRecord rc = (Record.XlsbRecord)conn.Conn14.keepBrtEndPCDCalcMemsExt[j];
						rc.WriteRecord(stream);
					}
				}
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndExtConn14, stream);
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(36, stream);
			}
			if (conn.Conn15 != null)
			{
				type = 3843;
				OpenXLSB.Record.XlsbRecord.WriteBeginCountRecord(35, type, 4, stream);
				OpenXLSB.Record.XlsbRecord conn15Rec = new OpenXLSB.Record.BrtBeginExtConn15Record(conn.Conn15);
				conn15Rec.WriteRecord(stream);
				if (conn.Conn15.Pr15 != null)
				{
					ExternalConnections.ExtConnPr15 pr = conn.Conn15.Pr15;
					// A range property is written as its own record. An OLE DB property writes
					// only its Connection string under the Odbc15 id, followed by header-only
					// record 2112. Other kinds write nothing here.
					if (pr.PrType == ExternalConnections.ExtConnPrType.RangePr15)
					{
						OpenXLSB.Record.XlsbRecord rangePr15Rec = new OpenXLSB.Record.BrtRangePr15Record((ExternalConnections.RangePr15)pr);
						rangePr15Rec.WriteRecord(stream);
					}
					else if (pr.PrType == ExternalConnections.ExtConnPrType.OledbPr15)
					{
						ExternalConnections.OledbPr15 oledbPr15 = (ExternalConnections.OledbPr15)pr;
						WriteStringRecord(OpenXLSB.Record.XlsbConstants.BrtOledbPr15Odbc15, oledbPr15.Connection, stream);
						OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(2112, stream);
					}
				}
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndExtConn15, stream);
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(36, stream);
			}
		}

		/// <summary>
		/// The payload is 4 zero bytes, a character count and UTF-16 text, matching
		/// ReadStringRecord, which skips 4 bytes. length is the payload size, the buffer adds 8 for
		/// the id and size, and only the bytes filled are written; "ab" gives 12 payload bytes in a
		/// 20-byte buffer.
		/// </summary>
		private void WriteStringRecord(int identifier, string stringValue, System.IO.Stream stream)
		{
			int length = 4 + 4 + (stringValue == null ? 0 : stringValue.Length * 2);
			byte[] buffer = new byte[4 + 4 + length];
			int tempIndex = 0;
			tempIndex = OpenXLSB.Record.XlsbRecord.WriteHeaderId(buffer, tempIndex, identifier);
			tempIndex = OpenXLSB.Record.XlsbRecord.WriteHeaderId(buffer, tempIndex, length);
			tempIndex += 4;
			// A null or empty string is written as count 0xFFFFFFFF with no characters.
			if (string.IsNullOrEmpty(stringValue))
			{
				for (int i = 0; i < 4; i++)
				{
					buffer[tempIndex++] = 0xFF;
				}
			}
			else
			{
				tempIndex = XlsbHelper.WriteXLWideString(buffer, tempIndex, stringValue);
			}
			stream.Write(buffer, 0, tempIndex);
		}
		
		private void WriteDbConnectin(ExternalConnections.DBConnection conn, System.IO.Stream stream)
		{
			// && binds tighter than ||, so the record is skipped only when connection info and
			// command are both empty and the source type is 7, unless the command type is set to
			// something other than SqlStatement.
			if (!(string.IsNullOrEmpty(conn.ConnectionInfo) &&
				string.IsNullOrEmpty(conn.Command) &&
				conn._sourceType == 7) ||
				conn.CommandType != 0 &&
				conn.CommandType != ExternalConnections.OLEDBCommandType.SqlStatement)
			{
				OpenXLSB.Record.XlsbRecord record = new Record.BrtBeginECDbPropsRecord(conn);
				record.WriteRecord(stream);
			}
			// The end record is written even when the properties record was skipped.
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECDbProps, stream);
			if (conn._OlapProperties != null)
			{
				OpenXLSB.Record.XlsbRecord record = new Record.BrtBeginECOlapPropsRecord(conn._OlapProperties);
				record.WriteRecord(stream);
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECOlapProps, stream);
			}
			if (conn.parameters != null)
			{
				WriteECPARAMS(conn.parameters, stream);
			}
		}

		/// <summary>
		/// A count record comes first, each parameter sits in its own begin and end pair, and the
		/// end-list record closes the group.
		/// </summary>
		private void WriteECPARAMS(ExternalConnections.ConnectionParameterCollection parameters, System.IO.Stream stream)
		{
			OpenXLSB.Record.XlsbRecord.WriteBeginCountRecord(OpenXLSB.Record.XlsbConstants.BrtBeginECParams, parameters.Count, 4, stream);

			foreach (ExternalConnections.ConnectionParameter parameter in parameters)
			{
				OpenXLSB.Record.XlsbRecord record = new Record.BrtBeginECParamRecord(parameter);
				record.WriteRecord(stream);
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECParam, stream);
			}
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECParams, stream);
		}

		private void WriteTextBasedConnection(ExternalConnections.TextBasedConnection conn, System.IO.Stream stream)
		{
			OpenXLSB.Record.XlsbRecord record = new Record.BrtBeginECTxtWizRecord(conn);
			record.WriteRecord(stream);
			// The field list is written only when there is at least one field; the end record
			// closes the wizard group either way.
			if (conn._textFields != null && conn._textFields.Count > 0)
			{
				OpenXLSB.Record.XlsbRecord.WriteBeginCountRecord(OpenXLSB.Record.XlsbConstants.BrtBeginECTwFldInfoList, conn._textFields.Count, 4, stream);
				foreach (ExternalConnections.ConnectionTextField textField in conn._textFields)
				{
					record = new Record.BrtBeginECTwFldInfoRecord(textField);
					record.WriteRecord(stream);
				}
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECTwFldInfoList, stream);
			}
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECTxtWiz, stream);
		}

		private void WriteWebQueryConnection(ExternalConnections.WebQueryConnection conn, System.IO.Stream stream)
		{
			OpenXLSB.Record.XlsbRecord record = new Record.BrtBeginECWebPropsRecord(conn);
			record.WriteRecord(stream);
			if (conn.tablesItems != null && conn.tablesItems.Count > 0)
			{
				OpenXLSB.Record.XlsbRecord.WriteBeginCountRecord(OpenXLSB.Record.XlsbConstants.BrtBeginECTableList, conn.tablesItems.Count, 4, stream);
				foreach (ExternalConnections.TablesItem tablesItem in conn.tablesItems)
				{
					if (tablesItem.isMissing)
					{
						OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtBeginECTableMissing, stream);
					}
					else
					{
						// An int becomes an index record and any other value a name record via
						// ToString, matching the int or string values the reader stores.
						if (tablesItem.value is int)
							OpenXLSB.Record.XlsbRecord.WriteBeginCountRecord(OpenXLSB.Record.XlsbConstants.BrtBeginECTableIndex, (int)tablesItem.value, 4, stream);
						else
							OpenXLSB.Record.XlsbRecord.WriteXLWideStringRecord(OpenXLSB.Record.XlsbConstants.BrtBeginECTableName, tablesItem.value.ToString(), stream);
					}
				}
				OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECTableList, stream);
			}
			OpenXLSB.Record.XlsbRecord.WriteHeaderRecord(OpenXLSB.Record.XlsbConstants.BrtEndECWebProps, stream);
		}
	}
    
}
