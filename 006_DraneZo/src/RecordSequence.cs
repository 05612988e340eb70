/*
 * Reads and writes a container made of a PackedHeader3 followed by a list of RecordTypeDispatcher
 * records, where the header's mid field holds the record count.
 */
using System.IO;

internal sealed class RecordSequence
{
	private PackedHeader3 header = new PackedHeader3();

	private System.Collections.Generic.List<RecordTypeDispatcher> records = new System.Collections.Generic.List<RecordTypeDispatcher>();

	public PackedHeader3 Header()
	{
		return header;
	}

	public void SetHeader(PackedHeader3 value)
	{
		header = value;
	}

	public System.Collections.Generic.List<RecordTypeDispatcher> Records()
	{
		return records;
	}

	/// <summary>
	/// Pattern that Read checks and Write builds its header from, identifying this container type.
	/// </summary>
	public static RecordFilter CreateHeader()
	{
		RecordFilter obj = new RecordFilter();
		obj.SetSecondShort(15);
		obj.SetInt(61445);
		return obj;
	}

	/// <summary>
	/// Throws FormatException unless the stream starts with a matching header, then reads exactly
	/// as many records as the header's mid value.
	/// </summary>
	public void Read(BinaryReader reader)
	{
		if (!RecordFilter.Matches(CreateHeader(), reader))
		{
			throw new System.FormatException("Not a container record");
		}
		Header().ReadFrom(reader);
		for (int i = 0; i < Header().GetMid(); i++)
		{
			RecordTypeDispatcher obj = new RecordTypeDispatcher();
			obj.ReadFrom(reader);
			Records().Add(obj);
		}
	}

	public void Write(BinaryWriter writer)
	{
		// Needs a seekable stream. It writes the header, then the records, then seeks back and
		// rewrites the header with extra set to the bytes written minus 8. For example, a start of
		// 100 and an end of 160 give 52, and the stream is left at 160.
		SetHeader(CreateHeader().Build());
		Header().SetMid((short)Records().Count);
		long position = writer.BaseStream.Position;
		Header().__nc8fb41e595cffe61f801d7f9(writer);
		foreach (RecordTypeDispatcher item in Records())
		{
			item.__nc8fb41e595cffe61f801d7f9(writer);
		}
		long position2 = writer.BaseStream.Position;
		writer.BaseStream.Position = position;
		Header().SetExtra(position2 - position - 8);
		Header().__nc8fb41e595cffe61f801d7f9(writer);
		writer.BaseStream.Position = position2;
	}
}
