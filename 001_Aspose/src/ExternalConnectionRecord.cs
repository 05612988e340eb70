/*
 * Serializes an external connection into record type 201: a fixed 23-byte header, followed by each
 * of five optional texts that is not null, in order. The texts present are marked by bits 1, 2, 4,
 * 8 and 16 in a flags byte.
 */
using System;
using Aspose.Cells.ExternalConnections;

internal sealed class ExternalConnectionRecord : RecordBase
{
	internal ExternalConnectionRecord(ExternalConnection connection)
	{
		this.RecordType = 201;
		this.Connection = connection;
		// Each text present adds 4 bytes plus two per character. For example, Text1 "abc" and
		// Text3 "de" give 23+10+8 = 41 bytes and flags 5.
		int size = 23;
		byte flags = 0;
		if (connection.Text1 != null)
		{
			size += 4 + connection.Text1.Length * 2;
			flags |= 1;
		}
		if (connection.Text2 != null)
		{
			size += 4 + connection.Text2.Length * 2;
			flags |= 2;
		}
		if (connection.Text3 != null)
		{
			size += 4 + connection.Text3.Length * 2;
			flags |= 4;
		}
		if (connection.Text4 != null)
		{
			size += 4 + connection.Text4.Length * 2;
			flags |= 8;
		}
		if (connection.Text5 != null)
		{
			size += 4 + connection.Text5.Length * 2;
			flags |= 16;
		}
		this.Data = new byte[size];
		int offset = 0;
		this.Data[offset] = connection.HeaderByte1;
		offset++;
		this.Data[offset] = connection.HeaderByte2;
		offset++;
		this.Data[offset] = (byte)(connection.PrimaryFlag ? 1 : 2);
		// The offsets step over bytes that are never written, and those bytes stay zero. The
		// fields land at offset 4 (first short), 6 (second short), 8 (flags), 10 (first int), 14
		// (reconnection code), 18 (second int) and 22 (credentials code).
		offset += 2;
		// Only the first two bytes of BitConverter's output are copied.
		Array.Copy(BitConverter.GetBytes(connection.ShortValue1), 0, this.Data, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(connection.ShortValue2), 0, this.Data, offset, 2);
		offset += 2;
		this.Data[offset] = flags;
		offset += 2;
		Array.Copy(BitConverter.GetBytes(connection.IntValue1), 0, this.Data, offset, 4);
		offset += 4;
		switch (connection.ReconnectionMethod)
		{
			case ReConnectionMethodType.Required:
				this.Data[offset] = 1;
				break;
			case ReConnectionMethodType.Always:
				this.Data[offset] = 2;
				break;
			case ReConnectionMethodType.Never:
				this.Data[offset] = 3;
				break;
			// Any unlisted reconnection method is written as 1, the same code as Required.
			default:
				this.Data[offset] = 1;
				break;
		}
		offset += 4;
		Array.Copy(BitConverter.GetBytes(connection.IntValue2), 0, this.Data, offset, 4);
		offset += 4;
		// There is no default branch, so an unlisted credentials method leaves the byte at 0, the
		// same as Integrated.
		switch (connection.CredentialsMethod)
		{
			case CredentialsMethodType.Integrated:
				this.Data[offset] = 0;
				break;
			case CredentialsMethodType.None:
				this.Data[offset] = 1;
				break;
			case CredentialsMethodType.Stored:
				this.Data[offset] = 2;
				break;
		}
		// Offset is now 23, the end of the fixed part, and each string write returns the offset
		// for the next one.
		offset++;
		if (connection.Text1 != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, connection.Text1);
		}
		if (connection.Text2 != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, connection.Text2);
		}
		if (connection.Text3 != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, connection.Text3);
		}
		if (connection.Text4 != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, connection.Text4);
		}
		if (connection.Text5 != null)
		{
			offset = BinaryRecordCodec.WriteEmptyableString(this.Data, offset, connection.Text5);
		}
	}

	internal ExternalConnection Connection;
}
