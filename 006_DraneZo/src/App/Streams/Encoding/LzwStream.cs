/*
 * Compresses the bytes of each Write call with LZW and writes the packed codes to the wrapped
 * stream. Each call is a self-contained run: optional preprocessing, then a reset of the bit
 * writer and the dictionary, then a clear code (256), the data codes, the end code (257) and any
 * partial last byte. Codes grow from 9 to 12 bits and are written high bit first.
 */
namespace App.Streams.Encoding
{
	using App.Streams.Filters;
	using System.IO;

	internal class LzwStream : PassThroughStream
	{
		private MemoryStream input;

		/// <summary>
		/// Holds the code assigned to each slot, or -1 for an empty slot; prefixTable and
		/// suffixTable use the same slot index.
		/// </summary>
		private readonly int[] codeTable;

		private readonly int[] prefixTable;

		private readonly byte[] suffixTable;

		private int bitBuffer;

		/// <summary>
		/// Marks the bit in bitBuffer that the next WriteBit sets; the value 128 means no bits are
		/// pending.
		/// </summary>
		private int bitMask;

		private int codeLength;

		private Preprocessor preprocessor;

		public LzwStream(Stream stream) : base(stream)
		{
			this.codeTable = new int[5021];
			this.prefixTable = new int[5021];
			this.suffixTable = new byte[5021];
		}

		public LzwStream(Stream stream, PreprocessMode mode, int colors, int bitsPerComponent, int columns) : this(stream)
		{
			if (mode != PreprocessMode.const_0)
			{
				this.preprocessor = new Preprocessor(mode, colors, bitsPerComponent, columns);
				return;
			}
			this.preprocessor = null;
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (this.preprocessor != null)
			{
				this.input = this.preprocessor.method_0(new MemoryStream(buffer, offset, count));
				this.input.Position = 0L;
			}
			else
			{
				this.input = new MemoryStream(buffer, offset, count);
			}
			this.ResetBitWriter();
			this.ClearTable();
			this.Encode();
		}

		private void ResetBitWriter()
		{
			this.bitBuffer = 0;
			this.bitMask = 128;
			this.codeLength = 9;
		}

		private void ClearTable()
		{
			for (int i = 0; i < this.codeTable.Length; i++)
			{
				this.codeTable[i] = -1;
			}
		}

		private void FlushBits()
		{
			if (this.bitMask != 128)
			{
				this.baseStream.WriteByte((byte)this.bitBuffer);
			}
		}

		private void WriteBit(bool bit)
		{
			if (bit)
			{
				this.bitBuffer |= this.bitMask;
			}
			this.bitMask >>= 1;
			if (this.bitMask == 0)
			{
				this.baseStream.WriteByte((byte)this.bitBuffer);
				this.bitBuffer = 0;
				this.bitMask = 128;
			}
		}

		private void WriteCode(int code)
		{
			// Emits exactly codeLength bits, highest first; for example, 256 at 9 bits goes out as
			// 100000000.
			for (int i = 1 << this.codeLength - 1; i != 0; i >>= 1)
			{
				this.WriteBit((i & code) != 0);
			}
		}

		private void Encode()
		{
			int nextCode = 258;
			int prefix = this.input.ReadByte();
			if (prefix == -1)
			{
				prefix = 257;
			}
			this.WriteCode(256);
			int current;
			while ((current = this.input.ReadByte()) != -1)
			{
				int slot = this.FindSlot(prefix, current);
				// Once nextCode reaches 2^codeLength, the code width grows by one bit; at 12 bits,
				// with code 4096 due next, the dictionary resets instead and a clear code is
				// emitted.
				if (nextCode == 1 << this.codeLength)
				{
					if (this.codeLength < 12)
					{
						this.codeLength++;
					}
					else
					{
						nextCode = 258;
						this.ClearTable();
						this.WriteCode(256);
						this.codeLength = 9;
					}
				}
				if (this.codeTable[slot] != -1)
				{
					prefix = this.codeTable[slot];
				}
				else
				{
					this.codeTable[slot] = nextCode++;
					this.prefixTable[slot] = prefix;
					this.suffixTable[slot] = (byte)current;
					this.WriteCode(prefix);
					prefix = current;
				}
			}
			this.WriteCode(prefix);
			this.WriteCode(257);
			this.FlushBits();
		}

		private int FindSlot(int prefix, int current)
		{
			// At 9 bits, byte 65 after prefix 66 hashes to 130 ^ 66 = 192. Subtracting 5021 - slot
			// and wrapping below zero is the same as stepping forward by the first slot, modulo
			// 5021.
			int slot = (current << this.codeLength - 8) ^ prefix;
			int step;
			if (slot != 0)
			{
				step = 5021 - slot;
			}
			else
			{
				step = 1;
			}
			while (this.codeTable[slot] != -1 && !(this.prefixTable[slot] == prefix && this.suffixTable[slot] == (byte)current))
			{
				slot -= step;
				if (slot < 0)
				{
					slot += 5021;
				}
			}
			return slot;
		}
	}
}
