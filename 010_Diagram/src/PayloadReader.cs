/*
 * Decompresses an LZSS block, keeps its first four bytes as a key, and gives the rest to the
 * ByteBuffer base as its contents. It also keeps a copy of the still-compressed input.
 */
using System.IO;

internal sealed class PayloadReader : ByteBuffer
{
	private readonly byte[] _key;

	private readonly byte[] _payload;

	private bool _finished;

	internal PayloadReader(byte[] data, int srcOffset, int length)
		: this(SplitHeader(data, srcOffset, length), length)
	{
		// The compressed source range is copied only after the chained constructor has allocated
		// _payload with size length.
		global::System.Array.Copy(data, srcOffset, _payload, 0, length);
	}

	internal PayloadReader(byte[][] data, int length)
		: base(data[1], 0, data[1].Length)
	{
		_payload = new byte[length];
		_key = data[0];
	}

	internal byte[] Payload()
	{
		return _payload;
	}

	internal byte[] Key()
	{
		return _key;
	}

	internal bool IsFinished()
	{
		return _finished;
	}

	internal override void Reset()
	{
		// The key goes to AppendBytes at most once, and later Reset calls do nothing.
		if (!_finished)
		{
			AppendBytes(_key);
			_finished = true;
		}
	}

	public static byte[][] SplitHeader(byte[] data, int offset, int length)
	{
		MemoryStream stream = new MemoryStream(data, offset, length);
		LzssCodec codec = new LzssCodec();
		byte[] decompressed = codec.DecompressBuffered(stream);
		byte[][] parts = new byte[2][];
		parts[0] = new byte[4];
		// The decompressed data needs at least four bytes; for example, 10 decompressed bytes give
		// a 4-byte key and a 6-byte body.
		parts[1] = new byte[decompressed.Length - 4];
		byte[][] result = parts;
		global::System.Array.Copy(decompressed, 0, result[0], 0, 4);
		global::System.Array.Copy(decompressed, 4, result[1], 0, result[1].Length);
		return result;
	}
}
