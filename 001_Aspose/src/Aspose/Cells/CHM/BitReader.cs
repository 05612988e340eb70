/*
 * Reads bit fields most-significant-first from a byte array, holding unread bits left-aligned in a
 * 64-bit buffer that EnsureBits refills, PeekBits reads from the top and RemoveBits shifts out.
 */
namespace Aspose.Cells.CHM
{
	internal class BitReader
	{
		private long bitBuffer;
		private int bitsBuffered;
		private byte[] byteBuffer;
		private int position;
		private bool isLzxBitStream;

		public BitReader(byte[] bb, bool isLzxBitStream)
		{
			Init(bb, isLzxBitStream);
		}

		public void Init(byte[] bb, bool isLzxBitStream)
		{
			byteBuffer = bb;
			bitBuffer = 0L;
			bitsBuffered = 0;
			position = 0;
			this.isLzxBitStream = isLzxBitStream;
		}

		public int BitsBuffered
		{
			get
			{
				return bitsBuffered;
			}
		}

		public long BitBuffer
		{
			get
			{
				return bitBuffer;
			}
		}

		public int Position
		{
			get
			{
				return position;
			}
			set
			{
				position = value;
			}
		}

		public void EnsureBits(int n)
		{
			if (isLzxBitStream)
			{
				while (bitsBuffered < n)
				{
					int num = ReadUInt8() & 0xFF;
					int num2 = ReadUInt8() & 0xFF;
					// LZX mode adds one little-endian 16-bit word per refill, just below the bits
					// already held; other streams add one byte at a time.
					bitBuffer |= (long)((num2 << 8) | num) << (48 - bitsBuffered);
					bitsBuffered += 16;
				}
			}
			else
			{
				while (bitsBuffered < n)
				{
					int num = ReadUInt8() & 0xFF;
					bitBuffer |= (long)num << (56 - bitsBuffered);
					bitsBuffered += 8;
				}
			}
		}

		public int PeekBits(int n)
		{
			return (int)ChmUtil.UnsignedRightShift(bitBuffer, 64 - n);
		}

		public void RemoveBits(int n)
		{
			bitBuffer <<= n;
			bitsBuffered -= n;
		}

		public int ReadBits(int n)
		{
			EnsureBits(n);
			int result = PeekBits(n);
			RemoveBits(n);
			return result;
		}

		private int ReadUInt8()
		{
			// Past the array end zero bytes are returned instead of failing, so reads at the tail
			// yield zero bits.
			if (position < byteBuffer.Length)
				return byteBuffer[position++] & 0xFF;
			else
				return 0;
		}

		public long GetSrInt(byte s, byte r)
		{
			if (s != 2)
			{
				return -1L;
			}
			int num = 0;
			while (ReadBits(1) == 1)
			{
				num++;
			}
			// For r = 2 and bits 110 then 101: two leading 1s give 3 bits, value 5, plus bit 3
			// set, so 13.
			int num2 = r + ((num > 0) ? (num - 1) : 0);
			long num3 = ReadBits(num2);
			if (num > 0)
			{
				num3 |= 1L << num2;
			}
			return num3;
		}
	}
}
