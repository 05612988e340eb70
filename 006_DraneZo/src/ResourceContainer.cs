/*
 * Reads and writes a binary container: a header with a class GUID and a table of (format GUID,
 * offset) entries, each locating a section handled by PropertySetSerializer. The stream
 * constructor validates the whole table before seeking to each offset. Save writes the header and
 * table, then appends the section bodies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class ResourceContainer
{
	private Guid classId = Guid.Empty;

	private readonly List<PropertySetSerializer> sections = new();

	public ResourceContainer()
	{
	}

	public ResourceContainer(Stream stream)
	{
		stream.Position = 0L;
		BinaryReader reader = new BinaryReader(stream, Encoding.Unicode);
		reader.ReadUInt16();
		if (reader.ReadUInt16() != 0)
		{
			throw new NotSupportedException(StringDecoder2.DecodeString(1579634601));
		}
		reader.ReadUInt32();
		classId = new Guid(reader.ReadBytes(16));
		int count = reader.ReadInt32();
		// Each table entry is 20 bytes (a 16-byte GUID plus a 4-byte offset), so a count larger
		// than the remaining bytes divided by 20 is rejected before the arrays are allocated.
		if (count < 0 || count > (reader.BaseStream.Length - reader.BaseStream.Position) / 20)
		{
			throw new InvalidDataException();
		}
		Guid[] formatIds = new Guid[count];
		int[] offsets = new int[count];
		int i;
		for (i = 0; i < count; i++)
		{
			formatIds[i] = new Guid(reader.ReadBytes(16));
			offsets[i] = reader.ReadInt32();
			if (offsets[i] < 0 || offsets[i] > reader.BaseStream.Length)
			{
				throw new InvalidDataException();
			}
		}
		for (i = 0; i < count; i++)
		{
			reader.BaseStream.Position = offsets[i];
			sections.Add(new PropertySetSerializer(formatIds[i], reader));
		}
	}

	public void Save(Stream stream)
	{
		BinaryWriter writer = new BinaryWriter(stream, Encoding.Unicode);
		writer.Write((ushort)65534);
		writer.Write((ushort)0);
		writer.Write(131333u);
		writer.Write(classId.ToByteArray());
		writer.Write(sections.Count);
		// Bodies begin right after the table. For a stream at position 0 the header is 2+2+4+16+4
		// = 28 bytes, so with 2 sections the first body starts at 28 + 40 = 68.
		int dataOffset = (int)stream.Position + 20 * sections.Count;
		MemoryStream body = new MemoryStream();
		for (int i = 0; i < sections.Count; i++)
		{
			PropertySetSerializer section = sections[i];
			writer.Write(section.GetFormatId().ToByteArray());
			// Each offset adds the bytes already buffered for earlier sections, so it matches
			// where that section lands when the buffer is appended after the table.
			int offset = dataOffset + (int)body.Length;
			writer.Write(offset);
			byte[] data = section.Serialize();
			body.Write(data, 0, data.Length);
		}
		stream.Write(body.GetBuffer(), 0, (int)body.Length);
	}

	public List<PropertySetSerializer> GetEntries()
	{
		// Returns the live list, so adding or removing entries changes what Save writes.
		return sections;
	}
}
