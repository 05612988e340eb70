/*
 * Holds one fixed-layout binary record: a 4-byte key, 2-byte flags, a header, 14 reserved bytes, a
 * body and a trailing 2-byte field. Serialize writes the fields in the same order that Deserialize
 * reads them.
 */
using System.Security.Cryptography;
using System.IO;
using System.Drawing.Drawing2D;


internal sealed class RecordEntry : RecordBase
{
	private int recordKey;

	private short flags;

	/// <summary>
	/// Created up front so Deserialize can read straight into the existing header and body without
	/// a setter call.
	/// </summary>
	private RecordHeader3 header = new RecordHeader3();

	private RecordBody body = new RecordBody();

	internal int GetRecordKey()
	{
		return recordKey;
	}

	internal void SetRecordKey(int value)
	{
		recordKey = value;
	}

	internal short GetFlags()
	{
		return flags;
	}

	internal void SetFlags(short value)
	{
		flags = value;
	}

	internal RecordHeader3 GetHeader()
	{
		return header;
	}

	internal void SetHeader(RecordHeader3 value)
	{
		header = value;
	}

	internal RecordBody GetBody()
	{
		return body;
	}

	internal void SetBody(RecordBody value)
	{
		body = value;
	}

	protected override void Deserialize(BinaryReader reader)
	{
		SetRecordKey(reader.ReadInt32());
		SetFlags(reader.ReadInt16());
		GetHeader().Read(reader);
		// These 14 bytes and the trailing short are read and discarded, so Serialize writes zeros
		// in their place.
		reader.ReadBytes(14);
		GetBody().Read(reader);
		reader.ReadInt16();
	}

	protected override void Serialize(BinaryWriter writer)
	{
		writer.Write(GetRecordKey());
		writer.Write(GetFlags());
		GetHeader().Write(writer);
		writer.Write(new byte[14]);
		GetBody().Write(writer);
		writer.Write((short)0);
	}
}
