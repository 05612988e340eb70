/*
 * Fills an output range one block at a time from the wrapped stream. SetInput lays out buffer as a
 * 4-byte counter slot, the primary bytes, any secondary bytes and blockSize spare bytes. Transform
 * then writes counter 1, 2, 3 and so on into that slot, writes the input to source and reads one
 * block per counter. SetInput must run before Transform.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class BlockCipherTransform : StreamBase
	{
		private readonly IByteStream source;

		private readonly int blockSize;

		private byte[] buffer;

		public BlockCipherTransform(IByteStream source)
		{
			this.source = source;
			blockSize = source.Position();
		}

		public void SetInput(ByteSequenceBase input)
		{
			ByteArrayPair3 pair = input as ByteArrayPair3;
			if (!(input is ByteArrayPair3))
			{
				throw new ArgumentException(StringTable.GetString(-301823104));
			}
			byte[] primary = pair.GetPrimaryBytes();
			byte[] secondary = pair.GetSecondaryBytes();
			// Example: 20 primary bytes, no secondary and blockSize 32 give 4 + 20 + 32 = 56
			// bytes, of which the first 24 are the input.
			buffer = new byte[4 + primary.Length + ((secondary == null) ? 0 : secondary.Length) + blockSize];
			primary.CopyTo(buffer, 4);
			if (secondary != null)
			{
				secondary.CopyTo(buffer, 4 + primary.Length);
			}
		}

		public IByteStream Source
		{
			get
			{
				return source;
			}
		}

		public int Transform(byte[] output, int offset, int length)
		{
			ArgumentChecks.CheckBufferRange(output, offset, length, StringTable.GetString(-301823028));
			int inputLength = buffer.Length - blockSize;
			uint counter = 1u;
			source.Flush();
			int end = offset + length;
			int lastFullBlock = end - blockSize;
			while (offset <= lastFullBlock)
			{
				ByteConverter2.WriteUInt32(counter++, buffer, 0);
				source.WriteBytes(buffer, 0, inputLength);
				source.ReadBytes(output, offset);
				offset += blockSize;
			}
			// A final partial block is read into buffer's spare tail, and only end - offset bytes
			// are copied out. For example, length 40 with blockSize 32 copies 8.
			if (offset < end)
			{
				ByteConverter2.WriteUInt32(counter, buffer, 0);
				source.WriteBytes(buffer, 0, inputLength);
				source.ReadBytes(buffer, inputLength);
				Array.Copy(buffer, inputLength, output, offset, end - offset);
			}
			return length;
		}
	}
}
