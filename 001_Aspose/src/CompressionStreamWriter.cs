/*
 * Writes a compressed data block. Wrap or WrapEncrypted creates an EncodingWriter over the
 * caller's stream, tagged BlockKey.CompressedData, and WrapEncrypted also passes it a key. It then
 * writes one byte naming the compression type and layers the matching compressor over the writer.
 * The compressor is returned inside an OwningStream that is given this instance. An instance holds
 * at most one open stream, and Wrap throws while one is open. Release disposes the compressor,
 * calls bbjk, flushes and drops the writer, and then the instance can wrap again.
 */
using System;
using System.IO;

internal sealed class CompressionStreamWriter : IReleasable
{
	private readonly CompressedPayload compressionType;

	private readonly int compressionLevel;

	private Stream stream;

	private EncodingWriter writer;

	public CompressionStreamWriter(CompressedPayload type)
		: this(type, -1)
	{
	}

	public CompressionStreamWriter(CompressedPayload type, int level)
	{
		// The unsigned cast turns negative values into large ones, so this one comparison rejects
		// everything outside 0 to 3.
		if ((uint)(int)type > 3u)
		{
			throw new ArgumentException(StringTable.xjd(-301780004), StringTable.xjd(-301780176));
		}
		// -1 means the default level; any other level must be 0 to 9 inclusive.
		if (level != -1 && (level < 0 || level > 9))
		{
			throw new ArgumentException(StringTable.xjd(-301780179) + level);
		}
		compressionType = type;
		compressionLevel = level;
	}

	public Stream Wrap(Stream output)
	{
		if (stream != null)
		{
			throw new InvalidOperationException(StringTable.xjd(-301780221));
		}
		if (output == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301780123));
		}
		writer = new EncodingWriter(output, BlockKey.CompressedData);
		OpenCompressionStream();
		return new OwningStream(this, stream);
	}

	public Stream WrapEncrypted(Stream output, byte[] key)
	{
		if (stream != null)
		{
			throw new InvalidOperationException(StringTable.xjd(-301780221));
		}
		if (output == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301780142));
		}
		if (key == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301780145));
		}
		writer = new EncodingWriter(output, BlockKey.CompressedData, key);
		OpenCompressionStream();
		return new OwningStream(this, stream);
	}

	private void OpenCompressionStream()
	{
		// The type byte goes out first, uncompressed, so it comes before the payload.
		writer.WriteByte((byte)compressionType);
		switch (compressionType)
		{
		case CompressedPayload.Uncompressed:
			stream = writer;
			break;
		case CompressedPayload.Zip:
			stream = StreamFactory5.CreateStream(writer, compressionLevel, true);
			break;
		case CompressedPayload.ZLib:
			stream = StreamFactory3.CreateBufferedStream(writer, compressionLevel, true);
			break;
		case CompressedPayload.BZip2:
			stream = StreamFactory4.WrapPrimary(writer, true);
			break;
		default:
			throw new InvalidOperationException();
		}
	}

	[Obsolete("Dispose any opened Stream directly")]
	public void Release()
	{
		if (stream != null)
		{
			// For Uncompressed the stream is the writer itself, so it is not disposed here but
			// finished by the writer calls below.
			if (stream != writer)
			{
				stream.Dispose();
			}
			stream = null;
			writer.bbjk();
			writer.Flush();
			writer = null;
		}
	}
}
