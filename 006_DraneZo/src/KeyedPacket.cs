/*
 * Reads and writes a binary record of a header, one-byte recipient and sender keys, a 16-byte
 * nonce, flags, size, offset, timestamp, a length-prefixed UTF-16 name and an optional extension
 * block. ReadContent and WriteContent walk the fields in the same order, and WriteContent replaces
 * the stored header with one built from CreateHeaderTemplate.
 */
using System;
using System.IO;
using System.Text;

internal sealed class KeyedPacket : BinaryRecord10
{
	private long offset;

	private string name = string.Empty;

	private BlipType senderKey;

	private BlipType recipientKey;

	private BlockReader extension;

	private long timestamp;

	private byte[] nonce;

	private PackedHeader3 header = new PackedHeader3();

	private long size;

	private int flags;

	private byte[] data;

	internal BlipType SenderKey()
	{
		return senderKey;
	}

	internal void SenderKey(BlipType value)
	{
		senderKey = value;
	}

	internal BlipType RecipientKey()
	{
		return recipientKey;
	}

	internal void RecipientKey(BlipType value)
	{
		recipientKey = value;
	}

	internal long Offset()
	{
		return offset;
	}

	internal void Offset(long value)
	{
		offset = value;
	}

	internal BlockReader Extension()
	{
		return extension;
	}

	internal void Extension(BlockReader value)
	{
		extension = value;
	}

	internal long Timestamp()
	{
		return timestamp;
	}

	internal void Timestamp(long value)
	{
		timestamp = value;
	}

	internal string Name()
	{
		return name;
	}

	internal void Name(string value)
	{
		name = value;
	}

	internal byte[] Nonce()
	{
		return nonce;
	}

	internal void Nonce(byte[] value)
	{
		nonce = value;
	}

	internal PackedHeader3 Header()
	{
		return header;
	}

	internal void Header(PackedHeader3 value)
	{
		header = value;
	}

	internal long Size()
	{
		return size;
	}

	internal void Size(long value)
	{
		size = value;
	}

	internal int Flags()
	{
		return flags;
	}

	internal void Flags(int value)
	{
		flags = value;
	}

	public byte[] Data()
	{
		return data;
	}

	public void Data(byte[] value)
	{
		data = value;
	}

	/// <summary>
	/// A fresh RecordFilter per call, so settings made for one write never carry into the next.
	/// </summary>
	public static RecordFilter CreateHeaderTemplate()
	{
		RecordFilter obj = new RecordFilter();
		obj.SetSecondShort(2);
		obj.AddFirstShort(0);
		obj.AddFirstShort(1);
		obj.AddFirstShort(2);
		obj.AddFirstShort(3);
		obj.AddFirstShort(4);
		obj.AddFirstShort(5);
		obj.AddFirstShort(6);
		obj.AddFirstShort(7);
		obj.AddFirstShort(17);
		obj.AddFirstShort(18);
		obj.SetInt(61447);
		return obj;
	}

	protected override void ReadContent(BinaryReader reader)
	{
		Header().ReadFrom(reader);
		RecipientKey((BlipType)BinaryHelper.ReadUInt8(reader));
		SenderKey((BlipType)BinaryHelper.ReadUInt8(reader));
		// Always 16 bytes on read, but written as stored, so the nonce must hold 16 bytes to
		// round-trip; a null nonce makes BinaryWriter.Write throw.
		Nonce(reader.ReadBytes(16));
		Flags(BinaryHelper.ReadUInt16(reader));
		Size(BinaryHelper.ReadUInt32(reader));
		Offset(BinaryHelper.ReadUInt32(reader));
		Timestamp(BinaryHelper.ReadUInt32(reader));
		// Skips the zero byte WriteContent emits before the name length.
		reader.ReadByte();
		// The length counts bytes, not characters: UTF-16 uses two per code unit, so 6 bytes yield
		// 3.
		short nameLength = BinaryHelper.ReadUInt8(reader);
		// Skips the two zero bytes written after the length.
		reader.ReadBytes(2);
		Name(Encoding.Unicode.GetString(reader.ReadBytes((int)nameLength)));
		// Read only when the next data is recognized as a block, mirroring the null check on
		// write.
		if (BlockReader.IsKnownBlock(reader))
		{
			Extension(new BlockReader());
			Extension().ReadFrom(reader);
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		short nameLength = 0;
		byte[] nameBytes = null;
		// An empty name writes length 0 and no name bytes.
		if (Name().Length > 0)
		{
			nameBytes = Encoding.Unicode.GetBytes(Name() + StringDecoder2.GetString(1580726296));
			nameLength = (short)nameBytes.Length;
		}
		RecordFilter obj = CreateHeaderTemplate();
		obj.SetFirstShort((short)RecipientKey());
		// 36 is the fixed body after the header: 1 + 1 + 16 + 2 + 4 + 4 + 4 + 1 + 1 + 2 bytes; a
		// 10-byte name gives 46.
		obj.SetLong(nameLength + 36);
		Header(obj.Build());
		Header().__nc8fb41e595cffe61f801d7f9(writer);
		BinaryHelper.WriteByte(writer, (byte)RecipientKey());
		BinaryHelper.WriteByte(writer, (byte)SenderKey());
		writer.Write(Nonce());
		BinaryHelper.WriteInt16(writer, Flags());
		BinaryHelper.WriteInt32(writer, Size());
		BinaryHelper.WriteInt32(writer, Offset());
		BinaryHelper.WriteInt32(writer, Timestamp());
		writer.Write((byte)0);
		BinaryHelper.WriteByte(writer, nameLength);
		writer.Write(new byte[2]);
		if (nameLength > 0 && nameBytes != null)
		{
			writer.Write(nameBytes);
		}
		if (Extension() != null)
		{
			Extension().__nc8fb41e595cffe61f801d7f9(writer);
		}
	}
}
