/*
 * Record that expects a fixed header, checked against CreateHeader, followed by a payload and a
 * 32-bit timestamp; a header mismatch throws FormatException.
 */
using System;
using System.IO;

internal sealed class RecordSerializer2 : BinaryRecord10
{
	public PackedHeader3 payload = new PackedHeader3();
	public long timestamp;

	public static RecordFilter CreateHeader()
	{
		RecordFilter result = new RecordFilter();
		result.SetSecondShort(0);
		result.SetFirstShort(0);
		result.SetInt(0xF010);
		result.SetLong(4L);
		return result;
	}

	protected override void ReadContent(BinaryReader a)
	{
		if (!RecordFilter.Matches(CreateHeader(), a))
		{
			throw new FormatException(StringDecoder2.GetString(1579472194));
		}
		payload.ReadFrom(a);
		timestamp = BinaryHelper.ReadUInt32(a);
	}

	protected override void WriteContent(BinaryWriter a)
	{
		// Writing rebuilds the payload from CreateHeader, replacing whatever was read or assigned
		// before.
		payload = CreateHeader().Build();
		payload.__nc8fb41e595cffe61f801d7f9(a);
		BinaryHelper.WriteInt32(a, timestamp);
	}
}
