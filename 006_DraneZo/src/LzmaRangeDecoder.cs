/// <summary>
/// Decodes binary decisions from an adaptive arithmetic-coded byte stream. Each decision reads a
/// context byte from a caller-owned ByteBuffer6 and updates it through the static state tables. A
/// 32-bit interval and code register are renormalized by doubling, pulling in a byte whenever the
/// bit counter runs out. SetInput and then InitializeRange must run before any decode call.
/// DecodeByte, DecodeBitTree and DecodeDistance build multi-bit values from DecodeBit; the last two
/// use the context field as the path of earlier bits.
/// </summary>
internal sealed class LzmaRangeDecoder
{
	/// <summary>
	/// These four tables are indexed by state number. They give the estimate subtracted from the
	/// interval, the next state after the more or less probable symbol, and whether a less-probable
	/// result flips that state's more-probable bit.
	/// </summary>
	private static uint[] probabilityEstimates;

	private static int[] nextStateOnMostProbable;

	private static int[] nextStateOnLeastProbable;

	private static int[] switchFlags;

	/// <summary>
	/// This byte and the lookahead after it are both kept because handling a 0xFF byte depends on
	/// the byte that follows.
	/// </summary>
	private uint currentByte;

	private uint nextByte;

	private uint codeRegister;

	private uint interval;

	private int bitCounter;

	private uint context;

	private System.IO.Stream input;

	private int remainingBytes;

	private bool isLimited;

	public LzmaRangeDecoder()
	{
		input = null;
		remainingBytes = 0;
		isLimited = false;
	}

	public void SetInput(System.IO.Stream stream)
	{
		input = stream;
		remainingBytes = 0;
		isLimited = false;
	}

	public void SetInput(System.IO.Stream stream, int length)
	{
		input = stream;
		remainingBytes = length;
		isLimited = true;
	}

	public void InitializeRange()
	{
		currentByte = ReadNextByte();
		nextByte = ReadNextByte();
		// The register holds the inverted data, hence the XOR with 0xFF. The shift by 7 and the
		// matching bitCounter decrease keep the register and the counter in step.
		codeRegister = (currentByte ^ 0xFFu) << 16;
		ReadByteIn();
		codeRegister <<= 7;
		bitCounter -= 7;
		interval = 2147483648u;
	}

	public void ResetLength(int length)
	{
		int previous = remainingBytes;
		remainingBytes = length;
		// A negative old count means reads ran past the limit and were padded with 255. A count of
		// -1 means only the lookahead was padded, so only nextByte is read again; -2 or less
		// re-reads both bytes.
		if (previous == -1)
		{
			nextByte = ReadNextByte();
		}
		else if (previous <= -2)
		{
			currentByte = ReadNextByte();
			nextByte = ReadNextByte();
		}
	}

	public void DrainPending()
	{
		if (isLimited)
		{
			while (remainingBytes > 0)
			{
				currentByte = nextByte;
				nextByte = ReadNextByte();
			}
		}
	}

	public int DecodeBit(uint index, ByteBuffer6 states)
	{
		// Bits 7 to 1 of the context byte hold the state number, and bit 0 holds the more probable
		// symbol.
		int state = states.Buffer[index] >> 1;
		int mostProbable = states.Buffer[index] & 1;
		uint estimate = probabilityEstimates[state];
		interval -= estimate;
		int result;
		// If the code is below the reduced interval and the interval's top bit is still set, the
		// result is the more probable symbol with no state update or renormalization.
		if (codeRegister < interval)
		{
			if ((interval & 0x80000000u) != 0)
			{
				result = mostProbable;
			}
			else
			{
				// Conditional exchange: when the remaining interval is smaller than the estimate,
				// the symbol meanings swap, so this path yields the less probable symbol.
				if (interval < estimate)
				{
					result = 1 - mostProbable;
					if (switchFlags[state] != 0)
					{
						states.Buffer[index] = (byte)((uint)(nextStateOnLeastProbable[state] << 1) | (uint)(1 - mostProbable));
					}
					else
					{
						states.Buffer[index] = (byte)((uint)(nextStateOnLeastProbable[state] << 1) | (uint)mostProbable);
					}
				}
				else
				{
					result = mostProbable;
					states.Buffer[index] = (byte)((uint)(nextStateOnMostProbable[state] << 1) | (uint)mostProbable);
				}
				// Doubles the interval and register until the top bit is set, fetching a byte
				// whenever bitCounter reaches 0.
				do
				{
					if (bitCounter == 0)
					{
						ReadByteIn();
					}
					interval <<= 1;
					codeRegister <<= 1;
					bitCounter--;
				}
				while ((interval & 0x80000000u) == 0);
			}
		}
		else
		{
			// The code lies in the estimate's part, so the interval becomes the estimate; the
			// exchange rule applies in reverse.
			codeRegister -= interval;
			if (interval < estimate)
			{
				result = mostProbable;
				states.Buffer[index] = (byte)((uint)(nextStateOnMostProbable[state] << 1) | (uint)mostProbable);
			}
			else
			{
				result = 1 - mostProbable;
				if (switchFlags[state] != 0)
				{
					states.Buffer[index] = (byte)((uint)(nextStateOnLeastProbable[state] << 1) | (uint)(1 - mostProbable));
				}
				else
				{
					states.Buffer[index] = (byte)((uint)(nextStateOnLeastProbable[state] << 1) | (uint)mostProbable);
				}
			}
			interval = estimate;
			do
			{
				if (bitCounter == 0)
				{
					ReadByteIn();
				}
				interval <<= 1;
				codeRegister <<= 1;
				bitCounter--;
			}
			while ((interval & 0x80000000u) == 0);
		}
		return result;
	}

	public int DecodeByte(uint index, ByteBuffer6 states)
	{
		int num = 0;
		for (int i = 0; i < 8; i++)
		{
			num = (num << 1) | DecodeBit(index, states);
		}
		return num;
	}

	public bool DecodeDistance(ref int value, ByteBuffer6 states)
	{
		// Context restarts at 1, so each prefix position has its own context. Prefix 0 reads 2
		// bits (0..3); 10 reads 4 bits plus 4; 110 reads 6 bits plus 20; 1110 reads 8 bits plus
		// 84; 11110 reads 12 bits plus 340; 11111 reads 32 bits plus 4436.
		context = 1u;
		int sign = DecodeContextBit(states);
		uint num;
		if (DecodeContextBit(states) != 0)
		{
			if (DecodeContextBit(states) != 0)
			{
				if (DecodeContextBit(states) != 0)
				{
					if (DecodeContextBit(states) != 0)
					{
						if (DecodeContextBit(states) != 0)
						{
							num = 0u;
							for (int i = 0; i < 32; i++)
							{
								num = (num << 1) | (uint)DecodeContextBit(states);
							}
							num += 4436u;
						}
						else
						{
							num = 0u;
							for (int i = 0; i < 12; i++)
							{
								num = (num << 1) | (uint)DecodeContextBit(states);
							}
							num += 340u;
						}
					}
					else
					{
						num = 0u;
						for (int i = 0; i < 8; i++)
						{
							num = (num << 1) | (uint)DecodeContextBit(states);
						}
						num += 84u;
					}
				}
				else
				{
					num = 0u;
					for (int i = 0; i < 6; i++)
					{
						num = (num << 1) | (uint)DecodeContextBit(states);
					}
					num += 20u;
				}
			}
			else
			{
				num = (uint)DecodeContextBit(states);
				num = (num << 1) | (uint)DecodeContextBit(states);
				num = (num << 1) | (uint)DecodeContextBit(states);
				num = (num << 1) | (uint)DecodeContextBit(states);
				num += 4u;
			}
		}
		else
		{
			num = (uint)DecodeContextBit(states);
			num = (num << 1) | (uint)DecodeContextBit(states);
		}
		// Example: sign 1 with prefix 10 and bits 0101 gives 5 + 4 = 9, so value is -9. Sign 1
		// with magnitude 0 returns false and leaves value unchanged.
		if (sign != 0)
		{
			if (num == 0)
			{
				return false;
			}
			value = -(int)num;
		}
		else
		{
			value = (int)num;
		}
		return true;
	}

	public uint DecodeBitTree(uint bitCount, ByteBuffer6 states)
	{
		context = 1u;
		for (uint num = 0u; num < bitCount; num++)
		{
			int bit = DecodeBit(context, states);
			context = (context << 1) | (uint)bit;
		}
		// Subtracts the leading 1 the context started with. For example, bitCount 3 with bits 1,
		// 0, 1 moves context through 3, 6 and 13, giving 13 - 8 = 5.
		return (uint)((long)context - (1 << (int)bitCount));
	}

	private uint ReadNextByte()
	{
		// Past the limit, reads return 255 without touching the stream; ResetLength relies on the
		// negative count this leaves.
		if (isLimited)
		{
			remainingBytes--;
			if (remainingBytes < 0)
			{
				return 255u;
			}
		}
		return (uint)(input.ReadByte() & 0xFF);
	}

	private int DecodeContextBit(ByteBuffer6 states)
	{
		int bit = DecodeBit(context, states);
		// Below 256 the context grows as a path. After that it keeps the low eight bits of history
		// with bit 8 forced on, so indexes stay within 256..511.
		if (context < 256u)
		{
			context = (context << 1) | (uint)bit;
		}
		else
		{
			context = ((context << 1) | (uint)bit) & 0x1FFu | 0x100u;
		}
		return bit;
	}

	private void ReadByteIn()
	{
		// After a 0xFF byte, a following byte above 0x8F is not consumed; bitCounter is set to 8
		// with nothing added, so later shifts bring in zeros. Otherwise the next byte carries only
		// 7 data bits, hence the shift by 9 and the counter of 7.
		if (currentByte == 255u)
		{
			if (nextByte > 143u)
			{
				bitCounter = 8;
				return;
			}
			currentByte = nextByte;
			nextByte = ReadNextByte();
			codeRegister = codeRegister + 65024 - (currentByte << 9);
			bitCounter = 7;
		}
		else
		{
			currentByte = nextByte;
			nextByte = ReadNextByte();
			// Adds (255 - byte) << 8, which is the next byte in inverted form.
			codeRegister = codeRegister + 65280 - (currentByte << 8);
			bitCounter = 8;
		}
	}
}
