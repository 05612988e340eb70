/*
 * Finds, reads and removes an XMP packet kept as a named block in a GIF-style stream. Each public
 * method rescans the blocks and looks up the same block name; that block's bytes are read by
 * searching ahead for a terminating byte, then passed to an XMP packet reader.
 */
using System.IO;
using GalnoRas.Metadata.Exceptions;
using GalnoRas.Metadata.Standards.Xmp;

internal sealed class XmpFileReader : GifReader, IPackageHandler
{
	public XmpPacketWrapper GetXmpPacket()
	{
		NamedEntry entry = ReadBlocks().Find(StringTable.GetTagName(-510294859));
		if (entry == null)
		{
			return null;
		}
		XmpPacketReader reader = new XmpPacketReader(entry.GetSignature());
		return reader.ReadPacket();
	}

	public bool HasXmpPacket()
	{
		return ReadBlocks().Find(StringTable.GetTagName(-510294859)) != null;
	}

	public bool RemoveXmpPacket()
	{
		NamedEntry entry = ReadBlocks().Find(StringTable.GetTagName(-510294859));
		if (entry == null)
		{
			return false;
		}
		WriteExtension(entry);
		return true;
	}

	protected override byte[] ReadBlockData(string name)
	{
		if (name == StringTable.GetTagName(-510294859))
		{
			long position = ActiveStream().Position;
			long num = ArrayHelper.SearchByte(ActiveStream(), 0, ActiveStream().Position, 1024) + 1;
			// A value of zero or less after adding one means the search found nothing, so the
			// block is rejected as malformed.
			if (num <= 0)
			{
				throw new InvalidFormatException(StringTable.GetTagName(-510294906));
			}
			ActiveStream().Seek(position, SeekOrigin.Begin);
			// The length is the span from the saved position up to num, less 258, plus one; for
			// example, starting at 100 with num 500 reads 500 - 100 - 258 + 1 = 143 bytes.
			byte[] result = GetConverter().ReadBytes(ActiveStream(), (int)(num - position - 258 + 1));
			// Later block reads start at num + 1, after the searched byte.
			ActiveStream().Seek(num + 1, SeekOrigin.Begin);
			return result;
		}
		return base.ReadBlockData(name);
	}
}
