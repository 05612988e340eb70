/*
 * Reads the chain of TIFF image file directories from a stream, with all offsets relative to
 * baseOffset. ReadEntries gets the first IFD offset from header byte 4. It reads each directory as
 * a 16-bit count followed by 12-byte entries, then follows the next-IFD pointer. The chain stops
 * when the pointer is zero, points past the stream length, or repeats. ReadValue and ComputeSize
 * handle sub-IFDs referenced by a tag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw;

internal sealed class IfdReader2
{
	private readonly long baseOffset;

	private readonly Stream stream;

	private readonly BinaryStreamCodec formatter;

	public IfdReader2(long baseOffset, Stream stream, BinaryStreamCodec formatter)
	{
		this.baseOffset = baseOffset;
		this.stream = stream;
		this.formatter = formatter;
	}

	public TagEntry[] ReadEntries()
	{
		List<TagEntry> list = new List<TagEntry>();
		SeekTo(4L);
		uint num = formatter.ReadUInt32(stream, 4);
		TagEntry previous = null;
		int num2 = 0;
		// Tracks offsets already read, so a pointer cycle ends the loop instead of repeating
		// forever.
		HashSet<uint> visitedOffsets = new HashSet<uint>();
		do
		{
			visitedOffsets.Add(num);
			TagCollectionReader ifdAccessor = ReadIfd(num);
			TagEntry current = new TagEntry(num, num2++, ifdAccessor);
			if (previous != null)
			{
				// Links each directory to the one that follows it in the chain.
				previous.AttachParent(current);
			}
			list.Add(current);
			previous = current;
			// ReadIfd leaves the stream just after the last entry, which is where the next-IFD
			// pointer sits.
			num = formatter.ReadUInt32(stream, 4);
		}
		while (num != 0 && stream.Length > num && !visitedOffsets.Contains(num));
		return list.ToArray();
	}

	public TiffTagValue ReadValue(TagEntry currentIfd, RawTiffTag dirEntry)
	{
		// Only extended tags are accepted, because their value is taken as the offset of a
		// sub-IFD.
		ArgumentGuard.ThrowIfFalse(dirEntry.IsExtendedTag(), StringTable.GetTagName(-510299207));
		uint num = RawTagHelper.ReadUnsignedValue(dirEntry, formatter);
		TagCollectionReader ifdAccessor = ReadIfd(num);
		uint size = ComputeSize(num, ifdAccessor, formatter);
		return new TiffTagValue(num, size, currentIfd, dirEntry, ifdAccessor);
	}

	public TagCollectionReader ReadIfd(uint offset)
	{
		SeekTo(offset);
		int num = formatter.ReadUInt16(stream, 2);
		List<RawTiffTag> list = new List<RawTiffTag>();
		for (int i = 0; i < num; i++)
		{
			RawTiffTag item = ReadTag();
			list.Add(item);
		}
		return new TagCollectionReader(stream, formatter, list);
	}

	private DataBlock CreateBlock(TagEntry[] ifds)
	{
		return new DataBlock((uint)baseOffset, ifds[0]);
	}

	private RawTiffTag ReadTag()
	{
		ushort tagId = formatter.ReadUInt16(stream, 2);
		ushort type = formatter.ReadUInt16(stream, 2);
		uint count = formatter.ReadUInt32(stream, 4);
		// The four value bytes are kept raw as the inline value; interpreting them is left to
		// later code.
		byte[] bytes = formatter.ReadBytes(stream, 4);
		BitConverter.ToInt32(bytes, 0);
		RawTiffTag tag = new RawTiffTag();
		tag.Id(tagId);
		tag.Type((RawTagType)type);
		tag.Count(count);
		tag.InlineValue(bytes);
		return tag;
	}

	/// <summary>
	/// Size runs from offset to the furthest byte used, either the end of the entries or the end of
	/// any out-of-line value. With offset 100, entries ending at 200 and a value at 180 of 40
	/// bytes, the end is 220 and the size is 120.
	/// </summary>
	public static uint ComputeSize(uint offset, TagCollectionReader accessor, BinaryStreamCodec formatter)
	{
		uint num = offset + RawTagHelper.GetEntryOffset((ushort)accessor.GetTags().Count);
		foreach (RawTiffTag item in accessor.GetTags())
		{
			if (item.IsOutOfLine())
			{
				uint val = RawTagHelper.ReadUnsignedValue(item, formatter) + item.DataSize();
				num = Math.Max(num, val);
			}
		}
		return num - offset;
	}

	private void SeekTo(long offset)
	{
		stream.Seek(baseOffset + offset, SeekOrigin.Begin);
	}
}
