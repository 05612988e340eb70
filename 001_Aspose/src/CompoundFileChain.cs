/*
 * Reads and writes a chain of 4-byte sector numbers. Up to 109 entries sit at offset 76, and the
 * rest go in pages of EntryMask entries, each ending with a 4-byte link to the next page.
 * ReadChain collects the entries into a ChainStream and sets context.udg when a page is out of
 * range or too short. WriteChain writes consecutive numbers starting from firstSector, storing the
 * first extra page in bgns and the page count in bgnt.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;

internal sealed class CompoundFileChain
{
	private CompoundFileChain()
	{
	}

	internal static ChainStream ReadChain(Stream stream, int headerCount, uint firstSector, int sectorCount, EncryptionContext context, PagedLayout layout)
	{
		MemoryStream memoryStream = new MemoryStream();
		byte[] buffer = new byte[layout.PageSize];
		stream.Position = 76L;
		int headerBytes = Math.Min(headerCount, 109) * 4;
		stream.Read(buffer, 0, headerBytes);
		memoryStream.Write(buffer, 0, headerBytes);
		uint sector = firstSector;
		for (int j = 0; j < sectorCount; j++)
		{
			long offset = layout.ToOffset(sector, true);
			if (offset < 0 || offset >= stream.Length)
			{
				context.udg = true;
				break;
			}
			stream.Position = offset;
			int entryBytes = layout.EntryMask * 4;
			int read = 0;
			int n;
			while (read < layout.PageSize && (n = stream.Read(buffer, read, layout.PageSize - read)) > 0)
			{
				read += n;
			}
			// A page needs its EntryMask entries plus the 4 link bytes; with EntryMask 127, the
			// entries fill bytes 0–507 and the link fills bytes 508–511.
			if (read < entryBytes + 4)
			{
				context.udg = true;
				break;
			}
			memoryStream.Write(buffer, 0, entryBytes);
			// The link is read little-endian and names the next page; the loop is bounded by
			// sectorCount, not by an end marker.
			sector = buffer[entryBytes] | ((uint)buffer[entryBytes + 1] << 8) | ((uint)buffer[entryBytes + 2] << 16) | ((uint)buffer[entryBytes + 3] << 24);
		}
		return new ChainStream(memoryStream);
	}

	internal static void WriteChain(Stream stream, uint firstSector, int count, ChainWriteContext context)
	{
		uint sector = firstSector;
		BinaryWriter binaryWriter = new BinaryWriter(stream, Encoding.Unicode);
		long position = stream.Position;
		stream.Position = 76L;
		int headerEntries = Math.Min(count, 109);
		for (int j = 0; j < headerEntries; j++)
		{
			binaryWriter.Write(sector);
			sector++;
		}
		context.bgnh.PadToPage(binaryWriter);
		stream.Position = position;
		int remaining = count - headerEntries;
		if (remaining > 0)
		{
			context.bgns = context.bgnh.ToIndex(stream.Position, true);
			context.bgnt = 0;
			while (remaining > 0)
			{
				int entries = Math.Min(remaining, context.bgnh.EntryMask);
				for (int k = 0; k < entries; k++)
				{
					binaryWriter.Write(sector);
					sector++;
				}
				context.bgnh.PadToPage(binaryWriter);
				remaining -= entries;
				context.bgnt++;
				// Steps back over the last 4 bytes of the page so the link overwrites them: the
				// index of the next page while entries remain, otherwise 4294967294 to end the
				// chain.
				stream.Position -= 4L;
				if (remaining > 0)
				{
					uint value = context.bgnh.ToIndex(stream.Position, true) + 1;
					binaryWriter.Write(value);
				}
				else
				{
					binaryWriter.Write(4294967294u);
				}
			}
		}
		else
		{
			context.bgns = 4294967294u;
			context.bgnt = 0;
		}
	}
}
