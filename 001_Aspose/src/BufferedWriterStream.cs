/// <summary>
/// Wraps a stream and writes a record header with the value 36 when it is constructed. It hands out
/// write-only streams that gather bytes into a fixed-size block. Each full block goes to
/// BigIntegerValue.bbqx together with an ArrayConverter opened over the base stream. Disposing a
/// block stream flushes any partial block and then disposes that converter.
/// </summary>
internal sealed class BufferedWriterStream : RecordWriter5
{
	public BufferedWriterStream(System.IO.Stream stream)
		: base(stream)
	{
		WriteRecordHeader(36);
	}

	public BufferedWriterStream(System.IO.Stream stream, int bufferSize, bool leaveOpen)
		: base(stream, bufferSize, leaveOpen)
	{
		WriteRecordHeader(36);
	}

	public System.IO.Stream CreateStream()
	{
		return CreateStream(new byte[1000]);
	}

	/// <summary>
	/// Sizes below 1 fall back to the 1000-byte default.
	/// </summary>
	public System.IO.Stream CreateStream(int size)
	{
		if (size >= 1)
		{
			return CreateStream(new byte[size]);
		}
		return CreateStream();
	}

	public System.IO.Stream CreateStream(byte[] buffer)
	{
		return new BlockBufferStream(GetStream(), buffer);
	}

	private sealed class BlockBufferStream : WriteOnlyStream
	{
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private byte[] buffer;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private int filled;

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly ArrayConverter writer;

		internal BlockBufferStream(System.IO.Stream stream, byte[] blockBuffer)
		{
			buffer = blockBuffer;
			filled = 0;
			writer = ArrayConverter.awmt(stream, StringTable.xjd(-301979463), true);
		}

		/// <summary>
		/// Data strictly smaller than the free space is only buffered. Otherwise the pending block
		/// is topped up and emitted, whole blocks go straight from data, and the remainder is kept.
		/// For example, with capacity 1000, 300 bytes buffered and a write of 2500, 700 bytes
		/// complete the block, 1000 go out directly and 800 stay buffered.
		/// </summary>
		public override void Write(byte[] data, int offset, int length)
		{
			StreamUtil.axgd(data, offset, length);
			int capacity = buffer.Length;
			int free = capacity - filled;
			if (length < free)
			{
				System.Array.Copy(data, offset, buffer, filled, length);
				filled += length;
				return;
			}
			int consumed = 0;
			if (filled > 0)
			{
				System.Array.Copy(data, offset, buffer, filled, free);
				consumed = free;
				BigIntegerValue.bbqx(writer, buffer, 0, capacity);
			}
			for (; length - consumed >= capacity; consumed += capacity)
			{
				BigIntegerValue.bbqx(writer, data, offset + consumed, capacity);
			}
			System.Array.Copy(data, offset + consumed, buffer, 0, length - consumed);
			filled = length - consumed;
		}

		public override void WriteByte(byte value)
		{
			buffer[filled++] = value;
			if (filled == buffer.Length)
			{
				BigIntegerValue.bbqx(writer, buffer, 0, filled);
				filled = 0;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (filled != 0)
				{
					BigIntegerValue.bbqx(writer, buffer, 0, filled);
					filled = 0;
				}
				writer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
