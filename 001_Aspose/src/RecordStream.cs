/*
 * Abstract reader for binary record data, with integers, variable-length ints, strings, byte runs,
 * skipping and alignment behind one API. FromArray wraps an in-memory byte array and FromStream
 * wraps a Stream behind a reusable buffer.
 */
using System.IO;

internal abstract partial class RecordStream {
	private sealed partial class ByteArraySource : RecordStream {
		private readonly byte[] data;

		private int index;

		internal ByteArraySource(byte[] data) {
			this.data = data;
		}
	}

	private sealed partial class StreamSource : RecordStream {
		private readonly bool canSeek;

		private readonly Stream stream;

		private byte[] buffer;

		private int bufferLength;

		private int bufferPosition;

		internal StreamSource(Stream stream) {
			this.stream = stream;
			canSeek = stream.CanSeek;
			// Seekable streams shorter than 8192 bytes get a buffer of exactly their length, e.g.
			// 1000 gives 1000, while 100000 gives 8192. Non-seekable or empty streams, or a length
			// that wraps negative in the int cast, also get 8192.
			int length = canSeek ? (int)stream.Length : 0;
			buffer = new byte[((length > 0 && length < 8192) ? length : 8192)];
			bufferLength = buffer.Length;
			// Position starts equal to length, so the buffer holds no unread bytes yet.
			bufferPosition = bufferLength;
		}
	}

	[BoolFlag(true)]
	internal abstract int Position {
		get;
		set;
	}

	[BoolFlag(true)]
	internal abstract void Reset();

	[BoolFlag(true)]
	internal abstract int ReadByte();

	[BoolFlag(true)]
	internal abstract void Refill();

	[BoolFlag(true)]
	internal abstract int ReadInt();

	[BoolFlag(true)]
	internal abstract byte[] ReadBytes(int count);

	[BoolFlag(true)]
	internal abstract int ReadVarInt();

	[BoolFlag(true)]
	internal abstract int ReadUInt16();

	[BoolFlag(true)]
	internal abstract int ReadShort();

	[BoolFlag(true)]
	internal abstract string ReadString();

	[BoolFlag(true)]
	internal abstract void Skip(int count);

	[BoolFlag(true)]
	internal abstract byte[] ReadRemaining();

	[BoolFlag(true)]
	internal abstract void Align();

	[BoolFlag(true)]
	internal abstract bool IsAtEnd();

	[BoolFlag(true)]
	internal abstract void ResetFromStream(Stream stream, int length);

	protected RecordStream() {
	}

	internal static RecordStream FromArray(byte[] data) {
		return new ByteArraySource(data);
	}

	internal static RecordStream FromStream(Stream stream) {
		return new StreamSource(stream);
	}
}
