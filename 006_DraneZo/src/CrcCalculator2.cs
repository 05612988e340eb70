/// <summary>
/// Table-driven CRC calculator. The constructor picks width, polynomial, initial value, final XOR
/// and reflection flags for the chosen algorithm, then builds a 256-entry lookup table from them.
/// ComputeCrc folds bytes through that table one at a time. Reflected algorithms run a
/// right-shifting loop on a bit-reversed register, and the others a left-shifting one. The result
/// is masked to the width and returned as an int.
/// </summary>
internal sealed class CrcCalculator2
{
	public CrcCalculator2(CrcAlgorithm crcAlgorithm_)
	{
		this.Initialize(crcAlgorithm_);
	}

	public CrcAlgorithm GetAlgorithm()
	{
		CrcCalculator2 me_ = this;
		CrcAlgorithm crc_algorithm = me_.algorithm;
		return crc_algorithm;
	}

	/// <summary>
	/// The field initializers are overwritten here, and any algorithm not listed falls through to
	/// the 32-bit default set.
	/// </summary>
	private void Initialize(CrcAlgorithm crcAlgorithm_)
	{
		this.algorithm = crcAlgorithm_;
		switch (crcAlgorithm_)
		{
		case CrcAlgorithm.Crc16:
			this.width = 16;
			this.direct = 1;
			this.polynomial = 32773L;
			this.init = 0L;
			this.finalXor = 0L;
			this.reflectIn = 1;
			this.reflectOut = 1;
			break;
		case CrcAlgorithm.Crc16CcittFalse:
			this.width = 16;
			this.direct = 1;
			this.polynomial = 4129L;
			this.init = 65535L;
			this.finalXor = 0L;
			this.reflectIn = 0;
			this.reflectOut = 0;
			break;
		case CrcAlgorithm.Crc16Kermit:
			this.width = 16;
			this.direct = 1;
			this.polynomial = 4129L;
			this.init = 0L;
			this.finalXor = 0L;
			this.reflectIn = 1;
			this.reflectOut = 1;
			break;
		default:
			this.width = 32;
			this.direct = 1;
			this.polynomial = 79764919L;
			this.init = 4294967295L;
			this.finalXor = 4294967295L;
			this.reflectIn = 1;
			this.reflectOut = 1;
			break;
		}
		// Shifting in two steps builds the all-ones width mask: width 16 gives (1<<15<<1)-1 =
		// 65535. topBit is the register's highest bit, 32768 for width 16. BuildTable reads both
		// values, so they must be set before it runs.
		this.mask = ((1L << this.width - 1 << 1) - 1L | 1L);
		this.topBit = 1L << this.width - 1;
		this.BuildTable();
		// Derives the other form of the initial register over width steps. When direct is 0, the
		// steps run forward with the polynomial; otherwise the loop below undoes each shift in
		// reverse.
		if (this.direct == 0)
		{
			this.nondirectInit = this.init;
			long register = this.init;
			for (int loop_instance1 = 0; loop_instance1 < this.width; loop_instance1++)
			{
				long bit_x = register & this.topBit;
				register <<= 1;
				if (bit_x != 0L)
				{
					register ^= this.polynomial;
				}
			}
			register &= this.mask;
			this.directInit = register;
			return;
		}
		this.directInit = this.init;
		long register2 = this.init;
		for (int loop_instance2 = 0; loop_instance2 < this.width; loop_instance2++)
		{
			long bit_x2 = register2 & 1L;
			if ((register2 & 1L) != 0L)
			{
				register2 ^= this.polynomial;
			}
			register2 >>= 1;
			if (bit_x2 != 0L)
			{
				register2 |= this.topBit;
			}
		}
		this.nondirectInit = register2;
	}

	public int ComputeCrc(byte[] data_)
	{
		long register = this.directInit;
		if (this.reflectIn != 0)
		{
			register = CrcCalculator2.Reflect(register, this.width);
		}
		if (this.reflectIn == 0)
		{
			for (int loop_instance1 = 0; loop_instance1 < data_.Length; loop_instance1++)
			{
				// In the non-reflected loop, the register's top byte XOR the data byte indexes the
				// table. Bits pushed above the width by the left shift are cleared by the final
				// mask.
				register = (register << 8) ^ this.table[(int)((register >> this.width - 8 & 255L) ^ data_[loop_instance1])];
			}
		}
		else
		{
			for (int loop_instance2 = 0; loop_instance2 < data_.Length; loop_instance2++)
			{
				register = (register >> 8) ^ this.table[(int)((register & 255L) ^ data_[loop_instance2])];
			}
		}
		// The reflected loop already yields a bit-reversed register, so it is reversed again only
		// when output and input reflection differ.
		if ((this.reflectOut ^ this.reflectIn) != 0)
		{
			register = CrcCalculator2.Reflect(register, this.width);
		}
		register ^= this.finalXor;
		register &= this.mask;
		// Empty data returns the masked, final-XORed start value, for example 65535 for
		// Crc16CcittFalse. The int cast keeps the low 32 bits, so 32-bit results above
		// int.MaxValue come back negative.
		return (int)register;
	}

	/// <summary>
	/// Reverses the low lenInBits bits and drops any higher ones; for example, Reflect(1, 8) is
	/// 128.
	/// </summary>
	private static long Reflect(long presetValue_, int lenInBits_)
	{
		long shifter_word = 1L;
		long out_word = 0L;
		long i;
		for (i = 1L << lenInBits_ - 1; i != 0L; i >>= 1)
		{
			if ((presetValue_ & i) != 0L)
			{
				out_word |= shifter_word;
			}
			shifter_word <<= 1;
		}
		return out_word;
	}

	private void BuildTable()
	{
		for (int byte_val = 0; byte_val < 256; byte_val++)
		{
			long register = (long)byte_val;
			if (this.reflectIn != 0)
			{
				register = CrcCalculator2.Reflect(register, 8);
			}
			register <<= this.width - 8;
			for (int bit = 0; bit < 8; bit++)
			{
				long bit_x = register & this.topBit;
				register <<= 1;
				if (bit_x != 0L)
				{
					register ^= this.polynomial;
				}
			}
			if (this.reflectIn != 0)
			{
				register = CrcCalculator2.Reflect(register, this.width);
			}
			register &= this.mask;
			this.table[byte_val] = register;
		}
	}

	private long finalXor;

	private int reflectIn;

	private int reflectOut;

	private long mask;

	private long topBit;

	private long directInit;

	private long nondirectInit;

	private CrcAlgorithm algorithm;

	private int width = 16;

	private long polynomial = 4129L;

	private int direct = 1;

	private long init = 65535L;

	private long[] table = new long[256];
}
