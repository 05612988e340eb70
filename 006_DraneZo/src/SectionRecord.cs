/*
 * Stores six PacketHeader values and serializes them as a BinaryRecord10 body: one byte 48, then
 * the six headers in a fixed order. ReadContent and WriteContent must keep the same order, since
 * nothing in the bytes names each header.
 */
using System;

sealed class SectionRecord : BinaryRecord10
{
	/// <summary>
	/// Each header starts as a new instance, and ReadContent fills whatever instances the getters
	/// return, so the setters decide which objects get read into.
	/// </summary>
	private PacketHeader primary = new PacketHeader();

	private PacketHeader secondary = new PacketHeader();

	private PacketHeader tertiary = new PacketHeader();

	private PacketHeader quaternary = new PacketHeader();

	private PacketHeader quinary = new PacketHeader();

	private PacketHeader senary = new PacketHeader();

	public SectionRecord()
	{
	}

	internal PacketHeader GetPrimary()
	{
		return primary;
	}

	internal void SetPrimary(PacketHeader value)
	{
		primary = value;
	}

	internal PacketHeader GetSecondary()
	{
		return secondary;
	}

	internal void SetSecondary(PacketHeader value)
	{
		secondary = value;
	}

	internal PacketHeader GetTertiary()
	{
		return tertiary;
	}

	internal void SetTertiary(PacketHeader value)
	{
		tertiary = value;
	}

	internal PacketHeader GetQuaternary()
	{
		return quaternary;
	}

	internal void SetQuaternary(PacketHeader value)
	{
		quaternary = value;
	}

	internal PacketHeader GetQuinary()
	{
		return quinary;
	}

	internal void SetQuinary(PacketHeader value)
	{
		quinary = value;
	}

	internal PacketHeader GetSenary()
	{
		return senary;
	}

	internal void SetSenary(PacketHeader value)
	{
		senary = value;
	}

	protected override void ReadContent(System.IO.BinaryReader reader)
	{
		// Any other leading byte throws FormatException before any header is read.
		if (reader.ReadByte() != 48)
		{
			throw new System.FormatException(StringDecoder2.GetString(1579471021
				));
		}
		GetPrimary().ReadFrom(reader);
		GetSecondary().ReadFrom(reader);
		GetTertiary().ReadFrom(reader);
		GetQuaternary().ReadFrom(reader);
		GetQuinary().ReadFrom(reader);
		GetSenary().ReadFrom(reader);
	}

	protected override void WriteContent(System.IO.BinaryWriter writer)
	{
		// Written first so that the byte-48 check in ReadContent passes on the record's own
		// output.
		writer.Write((byte)(48));
		GetPrimary().__nc8fb41e595cffe61f801d7f9(writer);
		GetSecondary().__nc8fb41e595cffe61f801d7f9(writer);
		GetTertiary().__nc8fb41e595cffe61f801d7f9(writer);
		GetQuaternary().__nc8fb41e595cffe61f801d7f9(writer);
		GetQuinary().__nc8fb41e595cffe61f801d7f9(writer);
		GetSenary().__nc8fb41e595cffe61f801d7f9(writer);
	}
}
