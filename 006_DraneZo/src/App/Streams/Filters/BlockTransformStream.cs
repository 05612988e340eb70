/*
 * Runs written data through a BlockTransform that the constructor keys once, then writes the
 * result to the wrapped stream. Data is processed in chunks of at most 4192 bytes, so each call
 * needs only one bounded scratch buffer.
 */
namespace App.Streams.Filters
{
	using ns60;
	using System;
	using System.IO;

	internal class BlockTransformStream : PassThroughStream
	{
		private readonly BlockTransform transform;

		private readonly byte[] singleByte;

		public BlockTransformStream(Stream stream, byte[] key, int keyOffset, int keyLength) : base(stream)
		{
			this.singleByte = new byte[1];
			this.transform = new BlockTransform();
			this.transform.method_5(key, keyOffset, keyLength);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			byte[] chunk = new byte[Math.Min(count, 4192)];
			while (count > 0)
			{
				int size = Math.Min(count, chunk.Length);
				this.transform.method_3(buffer, offset, size, chunk, 0);
				this.baseStream.Write(chunk, 0, size);
				count -= size;
				offset += size;
			}
		}

		public override void WriteByte(byte value)
		{
			// Reuses a single one-byte array so that single-byte writes take the same chunked path
			// as Write.
			this.singleByte[0] = value;
			this.Write(this.singleByte, 0, 1);
		}
	}
}
