/*
 * Serializes a web query connection as record 261. The record holds one byte for HTML format
 * handling, two bytes from cfbd, one byte left at zero, a flag byte, and then up to three optional
 * strings.
 */
using System;
using Aspose.Cells.ExternalConnections;

internal sealed class WebQueryConnectionWriter : RecordBase
{
	internal WebQueryConnectionWriter(WebQueryConnection connection)
	{
		this.syh = 261;
		// The size reserves five fixed bytes, plus 4 bytes and two per character for each string
		// present. For example, one 10-character string gives 5 + 4 + 20 = 29.
		int size = 5;
		byte flags = 0;
		if (connection.cfbc != null)
		{
			size += 4 + connection.cfbc.Length * 2;
			// Flag bits are 4 for cfbc, 1 for cfbb and 2 for cfba, and the strings are written in
			// that order.
			flags |= 4;
		}
		if (connection.cfbb != null)
		{
			size += 4 + connection.cfbb.Length * 2;
			flags |= 1;
		}
		if (connection.cfba != null)
		{
			size += 4 + connection.cfba.Length * 2;
			flags |= 2;
		}
		this.syg = new byte[size];
		int offset = 0;
		switch (connection.cezq)
		{
		case HtmlFormatHandlingType.Rtf:
			this.syg[offset] = 0;
			break;
		case HtmlFormatHandlingType.None:
			this.syg[offset] = 1;
			break;
		case HtmlFormatHandlingType.All:
			this.syg[offset] = 2;
			break;
		}
		offset++;
		Array.Copy(BitConverter.GetBytes(connection.cfbd), 0, this.syg, offset, 2);
		offset += 3;
		this.syg[offset] = flags;
		offset++;
		if (connection.cfbc != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, connection.cfbc);
		}
		if (connection.cfbb != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, connection.cfbb);
		}
		if (connection.cfba != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.syg, offset, connection.cfba);
		}
	}
}
