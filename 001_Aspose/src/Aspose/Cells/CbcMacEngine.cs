/*
 * Computes a message authentication code by chaining input blocks through a CbcBlockCipher and
 * returning the leading bytes of the final chaining value. Bytes gather in a one-block buffer. A
 * full buffer is enciphered only when more input arrives, so the last block always waits for
 * DoFinal to pad it. Attach must come before any input, and DoFinal resets the state for the next
 * message.
 */
using System;

namespace Aspose.Cells
{
	internal sealed class CbcMacEngine : AlgorithmSpec
	{
		private byte[] mac;

		private byte[] buffer;

		private int bufferOffset;

		private CbcBlockCipher cipher;

		private ITextSink padding;

		private int macSize;

		/// <summary>
		/// The default size is half of engine.Count() in bits: with 8, that is 8*8/2 = 32 bits, so
		/// Length() returns 4 bytes.
		/// </summary>
		public CbcMacEngine(BlockCipher2 engine)
			: this(engine, 8, engine.Count() * 8 / 2, null)
		{
		}

		public CbcMacEngine(BlockCipher2 engine, ITextSink padding)
			: this(engine, 8, engine.Count() * 8 / 2, padding)
		{
		}

		public CbcMacEngine(BlockCipher2 engine, int feedbackBits, int macSizeInBits)
			: this(engine, feedbackBits, macSizeInBits, null)
		{
		}

		public CbcMacEngine(BlockCipher2 engine, int feedbackBits, int macSizeInBits, ITextSink padding)
		{
			if (macSizeInBits % 8 != 0)
			{
				throw new ArgumentException(StringTable.Get(-301805827));
			}
			mac = new byte[engine.Count()];
			cipher = new CbcBlockCipher(engine, feedbackBits);
			this.padding = padding;
			macSize = macSizeInBits / 8;
			buffer = new byte[cipher.Count()];
			bufferOffset = 0;
		}

		public string AlgorithmName()
		{
			return cipher.AlgorithmName();
		}

		public void Attach(CipherParameters parameters)
		{
			Flush();
			cipher.Init(true, parameters);
		}

		public int Length()
		{
			return macSize;
		}

		public void ProcessByte(byte input)
		{
			if (bufferOffset == buffer.Length)
			{
				cipher.ProcessBlock(buffer, 0, mac, 0);
				bufferOffset = 0;
			}
			buffer[bufferOffset++] = input;
		}

		public void ProcessBytes(byte[] input, int offset, int length)
		{
			if (length < 0)
			{
				throw new ArgumentException(StringTable.Get(-301825212));
			}
			int blockSize = cipher.Count();
			int processed = 0;
			// Example with a block of 8, bufferOffset 3 and length 20: 5 bytes fill the buffer and
			// are enciphered, one 8-byte block goes straight from input, and the last 7 stay
			// buffered with bufferOffset 7. The strict comparisons keep a full final block
			// buffered for DoFinal.
			int gap = blockSize - bufferOffset;
			if (length > gap)
			{
				Array.Copy(input, offset, buffer, bufferOffset, gap);
				processed += cipher.ProcessBlock(buffer, 0, mac, 0);
				bufferOffset = 0;
				length -= gap;
				offset += gap;
				while (length > blockSize)
				{
					processed += cipher.ProcessBlock(input, offset, mac, 0);
					length -= blockSize;
					offset += blockSize;
				}
			}
			Array.Copy(input, offset, buffer, bufferOffset, length);
			bufferOffset += length;
		}

		public int DoFinal(byte[] output, int offset)
		{
			int blockSize = cipher.Count();
			// Without a padding object the rest of the block is zero-filled; otherwise
			// padding.Decode works on the buffer from bufferOffset.
			if (padding == null)
			{
				while (bufferOffset < blockSize)
				{
					buffer[bufferOffset++] = 0;
				}
			}
			else
			{
				padding.Decode(buffer, bufferOffset);
			}
			cipher.ProcessBlock(buffer, 0, mac, 0);
			cipher.Finish(mac);
			Array.Copy(mac, 0, output, offset, macSize);
			Flush();
			return macSize;
		}

		public void Flush()
		{
			Array.Clear(buffer, 0, buffer.Length);
			bufferOffset = 0;
			cipher.Reset();
		}
	}
}
