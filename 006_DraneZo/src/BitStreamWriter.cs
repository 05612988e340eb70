/*
 * Arithmetic-codes bits into a growing byte buffer. EncodeBit splits m_range by an 8-bit
 * probability, and EncodeDirectBit splits it in half. The other Encode methods are fixed bit trees
 * built on these two. Both renormalize through the CodeTables2 tables and pass finished bytes to
 * FlushBits, which resolves carries before PutByte stores them.
 */
using System;

internal sealed class BitStreamWriter
{
	private byte[] m_buffer;
	private int m_bitCount;
	private long m_position;
	private int m_range;
	/// <summary>
	/// Number of held-back 0xFF bytes. A later carry may still turn them into 0x00, so they are
	/// written only once the next byte is known.
	/// </summary>
	private int m_run;
	private int m_value;

	public BitStreamWriter()
	{
		m_buffer = new byte[1024];
		m_range = 254;
		m_value = 0;
		m_run = 0;
		m_bitCount = -8;
		m_position = 0L;
	}

	public void Write(byte[] data)
	{
		Write(data, 0, data.Length);
	}

	public void Write(IBinaryBuffer data, int offset, int count)
	{
		// Raw bytes are appended only while m_bitCount is -8, as in a fresh writer or right after
		// Flush; otherwise the call writes nothing.
		if (m_bitCount != -8)
			return;
		while (count-- > 0)
		{
			PutByte(data[offset++]);
		}
	}

	public void Write(byte[] data, int offset, int count)
	{
		if (m_bitCount != -8)
			return;
		while (count-- > 0)
		{
			PutByte(data[offset++]);
		}
	}

	public void Flush()
	{
		// Pads with 9 - m_bitCount zero bits (17 for an unused writer) so the pending coded bits
		// are shifted out into bytes.
		EncodeBits(0, 9 - m_bitCount);
		m_bitCount = 0;
		FlushBits();
	}

	public byte[] ToArray()
	{
		var result = new byte[m_position];
		Array.Copy(m_buffer, result, (int)m_position);
		return result;
	}

	public long GetBitPosition()
	{
		return (m_position + m_run) * 8L + 8L + m_bitCount;
	}

	public long GetByteLength()
	{
		return m_position;
	}

	public bool EncodeBit(bool bit, int probability)
	{
		// A higher probability gives the false branch more of the range. With m_range 254 and
		// probability 128, split is 127: false keeps 127, while true leaves 126 and triggers
		// renormalization.
		int split = m_range * probability >> 8;
		if (bit)
		{
			m_value += split + 1;
			m_range -= split + 1;
		}
		else
		{
			m_range = split;
		}
		if (m_range < 127)
		{
			int shift = CodeTables2.ShiftTable[m_range];
			m_range = CodeTables2.RangeTable[m_range];
			m_value <<= shift;
			m_bitCount += shift;
			if (m_bitCount > 0)
				FlushBits();
		}
		return bit;
	}

	public void EncodeBits(int value, int bitCount)
	{
		for (int mask = 1 << bitCount - 1; mask != 0; mask >>= 1)
		{
			EncodeDirectBit((value & mask) != 0);
		}
	}

	public bool EncodeDirectBit(bool bit)
	{
		int split = m_range >> 1;
		if (bit)
		{
			m_value += split + 1;
			m_range -= split + 1;
		}
		else
		{
			m_range = split;
		}
		if (m_range < 127)
		{
			m_range = CodeTables2.RangeTable[m_range];
			m_value <<= 1;
			m_bitCount++;
			if (m_bitCount > 0)
				FlushBits();
		}
		return bit;
	}

	public void EncodeState(int state)
	{
		bool isOdd = state == 1 || state == 3;
		if (EncodeBit(isOdd, 156))
		{
			EncodeBit(state == 1, 128);
			return;
		}
		EncodeBit(state == 2, 163);
	}

	public int EncodeLength(int length, byte[] probabilities)
	{
		// Lengths 0, 1 and 2 end early. The length >= 6 bit then separates 3 to 5 from 6 to 8, and
		// all values above 8 give the same bits.
		if (EncodeBit(length != 0, probabilities[0]))
		{
			if (EncodeBit(length != 1, probabilities[1]) && EncodeBit(length != 2, probabilities[2]))
			{
				if (!EncodeBit(length >= 6, probabilities[3]))
				{
					if (EncodeBit(length != 3, probabilities[4]))
						EncodeBit(length != 4, probabilities[5]);
				}
				else if (EncodeBit(length != 6, probabilities[6]) && EncodeBit(length != 7, probabilities[7]))
				{
					EncodeBit(length != 8, probabilities[8]);
				}
			}
		}
		return length;
	}

	public void EncodeDistance(int distance, byte[] probabilities)
	{
		int index = 0;
		if (EncodeBit(distance >= 2, probabilities[0]))
			index++;
		EncodeBit((distance & 1) != 0, probabilities[index + 1]);
	}

	public void EncodeValue(int value, int bitCount)
	{
		if (!EncodeDirectBit(value != 0))
			return;
		if (value < 0)
		{
			// The magnitude is shifted left with the sign in bit 0. For example, -3 with bitCount
			// 4 writes 00111 after the non-zero flag.
			EncodeBits(-value << 1 | 1, bitCount + 1);
			return;
		}
		EncodeBits(value << 1, bitCount + 1);
	}

	public void EncodeRepeat(int value)
	{
		if (EncodeBit(value != 0, 142) && EncodeBit(value != 2, 114))
		{
			EncodeBit(value != 3, 183);
		}
	}

	public void EncodeModel(LookupTables8 model)
	{
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				for (int k = 0; k < 3; k++)
				{
					for (int l = 0; l < 11; l++)
					{
						byte probability = model.GetByteTable()[i][j][k][l];
						// Each of the 4*8*3*11 = 1056 entries costs one flag bit, coded with
						// CodeTable06's probability. It adds 8 raw bits only when the entry
						// differs from CodeTable09.
						bool changed = probability != CodeTables2.CodeTable09[i][j][k][l];
						if (EncodeBit(changed, CodeTables2.CodeTable06[i][j][k][l]))
							EncodeBits(probability, 8);
					}
				}
			}
		}
		if (EncodeDirectBit(model.GetReady()))
			EncodeBits(model.GetSeed(), 8);
	}

	private void FlushBits()
	{
		int shift = 8 + m_bitCount;
		int bits = m_value >> shift;
		m_value -= bits << shift;
		m_bitCount -= 8;
		// A byte of 0xFF is held in m_run because a later carry would change it. Otherwise bit 8
		// carries into the last written byte, and held bytes are emitted as 0x00 after a carry or
		// 0xFF without one.
		if ((bits & 255) != 255)
		{
			if ((bits & 256) != 0 && m_position > 0L)
				m_buffer[m_position - 1L]++;
			if (m_run > 0)
			{
				int fill = (bits & 256) != 0 ? 0 : 255;
				while (m_run > 0)
				{
					PutByte((byte)fill);
					m_run--;
				}
			}
			PutByte((byte)bits);
			return;
		}
		m_run++;
	}

	private void PutByte(byte value)
	{
		if (m_position >= m_buffer.Length)
			Array.Resize(ref m_buffer, m_buffer.Length + 1024);
		m_buffer[m_position++] = value;
	}
}
