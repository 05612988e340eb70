/// <summary>
/// Computes table-driven CRC checksums with the parameter set chosen at construction: CRC-16/ARC,
/// CRC-16/KERMIT, CRC-16/CCITT-FALSE or CRC-32, with any other enum value using the CRC-32
/// settings. Configure sets width, polynomial, initial value, final XOR and reflection flags, then
/// derives the mask and high bit and fills the 256-entry table that ComputeChecksum consults once
/// per input byte.
/// </summary>
internal sealed class CrcCalculator
{
	private int width = 16;

	private long polynomial = 4129L;

	private int direct = 1;

	private long initial = 65535L;

	private long finalXor;

	private int reflectIn;

	private int reflectOut;

	private long mask;

	private long highBit;

	private long initialDirect;

	private long initialNondirect;

	private long[] table = new long[256];

	private CrcAlgorithm algorithm;

	public CrcCalculator(CrcAlgorithm kind)
	{
		Configure(kind);
	}

	internal CrcAlgorithm GetAlgorithm()
	{
		return algorithm;
	}

	private void Configure(CrcAlgorithm kind)
	{
		algorithm = kind;
		switch (kind)
		{
		case CrcAlgorithm.Crc16Arc:
			width = 16;
			direct = 1;
			polynomial = 32773L;
			initial = 0L;
			finalXor = 0L;
			reflectIn = 1;
			reflectOut = 1;
			break;
		case CrcAlgorithm.Crc16Kermit:
			width = 16;
			direct = 1;
			polynomial = 4129L;
			initial = 0L;
			finalXor = 0L;
			reflectIn = 1;
			reflectOut = 1;
			break;
		case CrcAlgorithm.Crc16CcittFalse:
			width = 16;
			direct = 1;
			polynomial = 4129L;
			initial = 65535L;
			finalXor = 0L;
			reflectIn = 0;
			reflectOut = 0;
			break;
		case CrcAlgorithm.Crc32:
		default:
			width = 32;
			direct = 1;
			polynomial = 79764919L;
			initial = 0xFFFFFFFFu;
			finalXor = 0xFFFFFFFFu;
			reflectIn = 1;
			reflectOut = 1;
			break;
		}
		// Builds a mask of width ones without shifting 1 by the full width: for width 16,
		// (1<<15)-1 = 0x7FFF, shifted left gives 0xFFFE, and OR 1 gives 0xFFFF.
		mask = (1L << width - 1) - 1 << 1 | 1u;
		highBit = 1L << width - 1;
		// BuildTable reads highBit, mask and the reflection flag, so it must run after they are
		// set.
		BuildTable();
		if (direct == 0)
		{
			initialNondirect = initial;
			long crc = initial;
			for (int i = 0; i < width; i++)
			{
				long bit = crc & highBit;
				crc <<= 1;
				if (bit != 0L)
				{
					crc ^= polynomial;
				}
			}
			crc &= mask;
			initialDirect = crc;
		}
		else
		{
			initialDirect = initial;
			long crc = initial;
			for (int j = 0; j < width; j++)
			{
				long bit = crc & 1;
				if ((crc & 1L) != 0L)
				{
					crc ^= polynomial;
				}
				crc >>= 1;
				if (bit != 0L)
				{
					crc |= highBit;
				}
			}
			initialNondirect = crc;
		}
	}

	public int ComputeChecksum(byte[] data)
	{
		long crc = initialDirect;
		if (reflectIn != 0)
		{
			crc = Reflect(crc, width);
		}
		if (reflectIn == 0)
		{
			for (int i = 0; i < data.Length; i++)
			{
				// Bits above width pile up after each left shift, but the index only reads the top
				// byte of the low width bits, and the final mask clears the rest.
				crc = (crc << 8) ^ table[(int)(((crc >> width - 8) & 0xFF) ^ data[i])];
			}
		}
		else
		{
			for (int j = 0; j < data.Length; j++)
			{
				crc = (crc >> 8) ^ table[(int)((crc & 0xFF) ^ data[j])];
			}
		}
		// Reflecting again only when input and output reflection differ; for all four settings
		// here they match, so this step is skipped.
		if ((reflectOut ^ reflectIn) != 0)
		{
			crc = Reflect(crc, width);
		}
		crc ^= finalXor;
		crc &= mask;
		// A 32-bit result with its top bit set comes back negative, for example 0xFFFFFFFF as -1.
		return (int)crc;
	}

	/// <summary>
	/// Mirrors the low bitCount bits and drops any higher ones, for example Reflect(0x01, 8) =
	/// 0x80.
	/// </summary>
	private static long Reflect(long value, int bitCount)
	{
		long bit = 1L;
		long result = 0L;
		for (long probe = 1L << bitCount - 1; probe != 0; probe >>= 1)
		{
			if ((value & probe) != 0)
			{
				result |= bit;
			}
			bit <<= 1;
		}
		return result;
	}

	private void BuildTable()
	{
		for (int i = 0; i < 256; i++)
		{
			long crc = i;
			// For reflected input, each entry is the normal MSB-first division of the mirrored
			// byte, mirrored back over width, so it can serve the right-shifting loop in
			// ComputeChecksum.
			if (reflectIn != 0)
			{
				crc = Reflect(crc, 8);
			}
			crc <<= width - 8;
			for (int j = 0; j < 8; j++)
			{
				long bit = crc & highBit;
				crc <<= 1;
				if (bit != 0L)
				{
					crc ^= polynomial;
				}
			}
			if (reflectIn != 0)
			{
				crc = Reflect(crc, width);
			}
			crc &= mask;
			table[i] = crc;
		}
	}
}
