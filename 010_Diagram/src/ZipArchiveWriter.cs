/*
 * Writes the end of a ZIP archive: the central directory entries of every included ContentSource,
 * then either a Zip64 end record with locator plus the classic end record, or the classic record
 * alone. WriteArchive buffers the directory, derives its start from the stream position after
 * writing it, and decides on Zip64 from the option, count, size and start. On a
 * SegmentedFileStream it patches segment numbers into the records. It returns whether Zip64 was
 * written.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

internal static class ZipArchiveWriter
{
	public static bool WriteArchive(Stream stream, ICollection<ContentSource> entries, uint externalFileAttr, ArchiveMode zip64Option, string comment, TargetWrapper entryNamesEncoding)
	{
		SegmentedFileStream segmentedStream = stream as SegmentedFileStream;
		if (segmentedStream != null)
		{
			segmentedStream.SetOverflowPending(true);
		}
		long length = 0L;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			using (IEnumerator<ContentSource> enumerator = entries.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ContentSource current = enumerator.Current;
					if (current.IsIncluded())
					{
						current.WriteCentralDirectoryEntry(memoryStream);
					}
				}
			}
			// The directory is built fully in memory first, so its byte length is known for the
			// size and start fields.
			byte[] array = memoryStream.ToArray();
			stream.Write(array, 0, array.Length);
			length = array.Length;
		}
		TrackingStream trackingStream = stream as TrackingStream;
		// A TrackingStream reports an absolute position, which is used in place of Position.
		// startPosition is the end minus the directory length, for example 5000 - 300 = 4700.
		long endPosition = ((trackingStream != null) ? trackingStream.GetAbsolutePosition() : stream.Position);
		long startPosition = endPosition - length;
		uint segmentIndex = (uint)((segmentedStream != null) ? ((int)segmentedStream.GetSegmentIndex()) : 0);
		long size = endPosition - startPosition;
		int count = CountEntries(entries);
		// Zip64 is used when forced, or when the count, size or start no longer fits the classic
		// record's fields.
		bool isZip64 = zip64Option == ArchiveMode.Always || count >= 65535 || size > 4294967295L || startPosition > 4294967295L;
		byte[] footer = null;
		if (isZip64)
		{
			if (zip64Option == ArchiveMode.Never)
			{
				// When Zip64 is forbidden but required, the message chosen depends on whether the
				// direct caller is declared in DocumentPart.
				StackFrame frame = new StackFrame(1);
				if (frame.GetMethod().DeclaringType == typeof(DocumentPart))
				{
					throw new DiagramException4(StringTable.GetString2(-231406090));
				}
				throw new DiagramException4(StringTable.GetString2(-231406490));
			}
			byte[] zip64Record = BuildZip64EndRecord(startPosition, endPosition, count, externalFileAttr);
			footer = BuildEndOfCentralDirectory(startPosition, endPosition, zip64Option, count, comment, entryNamesEncoding);
			// For a segmented stream, the four-byte fields at offsets 16, 20, 60 and 72 of the
			// Zip64 bytes are overwritten with the number GetSegmentForLength returns for both
			// records' combined length.
			if (segmentIndex != 0)
			{
				uint segment = segmentedStream.GetSegmentForLength(zip64Record.Length + footer.Length);
				int offset = 16;
				Array.Copy(BitConverter.GetBytes(segment), 0, zip64Record, offset, 4);
				offset += 4;
				Array.Copy(BitConverter.GetBytes(segment), 0, zip64Record, offset, 4);
				offset = 60;
				Array.Copy(BitConverter.GetBytes(segment), 0, zip64Record, offset, 4);
				offset += 4;
				offset += 8;
				Array.Copy(BitConverter.GetBytes(segment), 0, zip64Record, offset, 4);
			}
			stream.Write(zip64Record, 0, zip64Record.Length);
		}
		else
		{
			footer = BuildEndOfCentralDirectory(startPosition, endPosition, zip64Option, count, comment, entryNamesEncoding);
		}
		// The classic record's two-byte fields at offsets 4 and 6 get the segment number for the
		// footer's length.
		if (segmentIndex != 0)
		{
			ushort segment = (ushort)segmentedStream.GetSegmentForLength(footer.Length);
			int offset = 4;
			Array.Copy(BitConverter.GetBytes(segment), 0, footer, offset, 2);
			offset += 2;
			Array.Copy(BitConverter.GetBytes(segment), 0, footer, offset, 2);
		}
		stream.Write(footer, 0, footer.Length);
		// The overflow flag set before the directory write is cleared only after the final record.
		if (segmentedStream != null)
		{
			segmentedStream.SetOverflowPending(false);
		}
		return isZip64;
	}

	/// <summary>
	/// Always and Never pick fixed encodings. Otherwise, text that survives a round trip through
	/// the default encoding keeps that encoding and anything else gets the other one; null text
	/// keeps the default.
	/// </summary>
	private static Encoding SelectEncoding(TargetWrapper options, string text)
	{
		switch (options.GetMode())
		{
		case EncodingChoice.Always:
			return options.GetEncoding();
		case EncodingChoice.Never:
			return options.GetDefaultEncoding();
		case EncodingChoice.AsNecessary:
		default:
		{
			Encoding defaultEncoding = options.GetDefaultEncoding();
			if (text == null)
			{
				return defaultEncoding;
			}
			byte[] bytes = defaultEncoding.GetBytes(text);
			string @string = defaultEncoding.GetString(bytes, 0, bytes.Length);
			if (@string.Equals(text))
			{
				return defaultEncoding;
			}
			return options.GetEncoding();
		}
		}
	}

	private static byte[] BuildEndOfCentralDirectory(long startPosition, long endPosition, ArchiveMode zip64Option, int count, string comment, TargetWrapper entryNamesEncoding)
	{
		Encoding encoding = SelectEncoding(entryNamesEncoding, comment);
		int num = 0;
		// The record is 22 fixed bytes plus the encoded comment, so a 10-byte comment gives 32
		// bytes.
		int size = 22;
		byte[] commentBytes = null;
		short commentLength = 0;
		if (comment != null && comment.Length != 0)
		{
			commentBytes = encoding.GetBytes(comment);
			commentLength = (short)commentBytes.Length;
		}
		size += commentLength;
		byte[] array = new byte[size];
		int destinationIndex = 0;
		byte[] bytes = BitConverter.GetBytes(101010256u);
		Array.Copy(bytes, 0, array, destinationIndex, 4);
		destinationIndex += 4;
		array[destinationIndex++] = 0;
		array[destinationIndex++] = 0;
		array[destinationIndex++] = 0;
		array[destinationIndex++] = 0;
		// With 65535 or more entries, or with Zip64 forced, both entry counts become 0xFFFF.
		// Otherwise the count is written little-endian twice, so 300 gives 2C 01 2C 01.
		if (count >= 65535 || zip64Option == ArchiveMode.Always)
		{
			for (num = 0; num < 4; num++)
			{
				array[destinationIndex++] = byte.MaxValue;
			}
		}
		else
		{
			array[destinationIndex++] = (byte)count;
			array[destinationIndex++] = (byte)((count & 0xFF00) >> 8);
			array[destinationIndex++] = (byte)count;
			array[destinationIndex++] = (byte)((count & 0xFF00) >> 8);
		}
		long directorySize = endPosition - startPosition;
		// When the size or start reaches 4294967295, all eight bytes become 0xFF; otherwise each
		// value is written as four little-endian bytes.
		if (directorySize >= 4294967295L || startPosition >= 4294967295L)
		{
			for (num = 0; num < 8; num++)
			{
				array[destinationIndex++] = byte.MaxValue;
			}
		}
		else
		{
			array[destinationIndex++] = (byte)directorySize;
			array[destinationIndex++] = (byte)((directorySize & 0xFF00) >> 8);
			array[destinationIndex++] = (byte)((directorySize & 0xFF0000) >> 16);
			array[destinationIndex++] = (byte)((directorySize & 4278190080L) >> 24);
			array[destinationIndex++] = (byte)startPosition;
			array[destinationIndex++] = (byte)((startPosition & 0xFF00) >> 8);
			array[destinationIndex++] = (byte)((startPosition & 0xFF0000) >> 16);
			array[destinationIndex++] = (byte)((startPosition & 4278190080L) >> 24);
		}
		if (comment == null || comment.Length == 0)
		{
			array[destinationIndex++] = 0;
			array[destinationIndex++] = 0;
		}
		else
		{
			if (commentLength + destinationIndex + 2 > array.Length)
			{
				commentLength = (short)(array.Length - destinationIndex - 2);
			}
			array[destinationIndex++] = (byte)commentLength;
			array[destinationIndex++] = (byte)((commentLength & 0xFF00) >> 8);
			if (commentLength != 0)
			{
				for (num = 0; num < commentLength && destinationIndex + num < array.Length; num++)
				{
					array[destinationIndex + num] = commentBytes[num];
				}
				destinationIndex += num;
			}
		}
		return array;
	}

	private static byte[] BuildZip64EndRecord(long startPosition, long endPosition, int count, uint diskCount)
	{
		// The 76 bytes are a 56-byte Zip64 end record, whose size field holds 44 for the bytes
		// after that field, followed by a 20-byte locator.
		byte[] array = new byte[76];
		int num = 0;
		byte[] bytes = BitConverter.GetBytes(101075792u);
		Array.Copy(bytes, 0, array, num, 4);
		num += 4;
		long recordSize = 44L;
		Array.Copy(BitConverter.GetBytes(recordSize), 0, array, num, 8);
		num += 8;
		array[num++] = 45;
		array[num++] = 0;
		array[num++] = 45;
		array[num++] = 0;
		for (int i = 0; i < 8; i++)
		{
			array[num++] = 0;
		}
		long value = count;
		Array.Copy(BitConverter.GetBytes(value), 0, array, num, 8);
		num += 8;
		Array.Copy(BitConverter.GetBytes(value), 0, array, num, 8);
		num += 8;
		long directorySize = endPosition - startPosition;
		Array.Copy(BitConverter.GetBytes(directorySize), 0, array, num, 8);
		num += 8;
		Array.Copy(BitConverter.GetBytes(startPosition), 0, array, num, 8);
		num += 8;
		// The locator holds the disk value minus one (zero stays zero), then endPosition as the
		// Zip64 record's offset, since that record is written right after the directory, then the
		// disk value itself.
		bytes = BitConverter.GetBytes(117853008u);
		Array.Copy(bytes, 0, array, num, 4);
		num += 4;
		uint lastDisk = ((diskCount == 0) ? 0u : (diskCount - 1u));
		Array.Copy(BitConverter.GetBytes(lastDisk), 0, array, num, 4);
		num += 4;
		Array.Copy(BitConverter.GetBytes(endPosition), 0, array, num, 8);
		num += 8;
		Array.Copy(BitConverter.GetBytes(diskCount), 0, array, num, 4);
		num += 4;
		return array;
	}

	/// <summary>
	/// Counts only entries whose IsIncluded is true, matching those written to the directory.
	/// </summary>
	private static int CountEntries(ICollection<ContentSource> entries)
	{
		int result = 0;
		foreach (ContentSource item in entries)
		{
			if (item.IsIncluded())
			{
				result++;
			}
		}
		return result;
	}
}
