/// <summary>
/// Does arithmetic on 13-bit elements of a binary field, reduced modulo x^13+x^4+x^3+x+1, and on
/// polynomials whose coefficients are such elements. A product of two elements is formed carryless:
/// a shifted copy of the left operand is XORed in for each set bit among the low 13 bits of the
/// right operand, and the sum is left unreduced. Reduce then folds bits 13 and up back down twice.
/// ComputeTable and ComputeSquares build the unreduced coefficients in a caller buffer of at least
/// 2*count-1 entries. Each coefficient at position p of count or more is XORed into
/// p-count+taps[k], working from the top down. Every coefficient is reduced only at the end.
/// SignBit yields 0xFFFF for 0 and 0 for anything else.
/// </summary>
internal struct BinaryFieldMath : ICodec2
{
	public void ComputeTable(int count, int[] taps, ushort[] result, ushort[] left, ushort[] right, uint[] buffer)
	{
		buffer[0] = CarrylessMultiply(left[0], right[0]);
		for (int i = 1; i < count; i++)
		{
			buffer[i + i - 1] = 0u;
			ushort leftValue = left[i];
			ushort rightValue = right[i];
			for (int j = 0; j < i; j++)
			{
				buffer[i + j] ^= CarrylessMultiplySum(leftValue, right[j], left[j], rightValue);
			}
			buffer[i + i] = CarrylessMultiply(leftValue, rightValue);
		}
		for (int position = (count - 1) * 2; position >= count; position--)
		{
			uint value = buffer[position];
			for (int k = 0; k < taps.Length; k++)
			{
				buffer[position - count + taps[k]] ^= value;
			}
		}
		for (int l = 0; l < count; l++)
		{
			result[l] = Reduce(buffer[l]);
		}
	}

	public void ComputeSquares(int count, int[] taps, ushort[] result, ushort[] source, uint[] buffer)
	{
		buffer[0] = Expand(source[0]);
		for (int i = 1; i < count; i++)
		{
			buffer[i + i - 1] = 0u;
			buffer[i + i] = Expand(source[i]);
		}
		for (int position = (count - 1) * 2; position >= count; position--)
		{
			uint value = buffer[position];
			for (int j = 0; j < taps.Length; j++)
			{
				buffer[position - count + taps[j]] ^= value;
			}
		}
		for (int k = 0; k < count; k++)
		{
			result[k] = Reduce(buffer[k]);
		}
	}

	public ushort PowerInField(ushort value, ushort factor)
	{
		ushort square = MultiplySmall(value, value);
		ushort product = MultiplyLarge(square, square);
		ushort result = SquareTwice(product);
		result = MultiplyLarge(result, product);
		result = SquareTwice(result);
		result = MultiplyLarge(result, product);
		return MultiplySmall(result, factor);
	}

	public ushort Inverse(ushort value)
	{
		return PowerInField(value, 1);
	}

	public ushort SignBit(ushort value)
	{
		return (ushort)((value - 1) >> 31);
	}

	public ushort MultiplyReduced(ushort left, ushort right)
	{
		int leftValue = left;
		int rightValue = right;
		int product = leftValue * (rightValue & 1);
		for (int i = 1; i < 13; i++)
		{
			product ^= leftValue * (rightValue & (1 << i));
		}
		return Reduce((uint)product);
	}

	public uint CarrylessMultiply(ushort left, ushort right)
	{
		int leftValue = left;
		int rightValue = right;
		int product = leftValue * (rightValue & 1);
		for (int i = 1; i < 13; i++)
		{
			product ^= leftValue * (rightValue & (1 << i));
		}
		return (uint)product;
	}

	private uint CarrylessMultiplySum(ushort firstLeft, ushort firstRight, ushort secondLeft, ushort secondRight)
	{
		int a = firstLeft;
		int b = firstRight;
		int c = secondLeft;
		int d = secondRight;
		int firstProduct = a * (b & 1);
		int secondProduct = c * (d & 1);
		for (int i = 1; i < 13; i++)
		{
			firstProduct ^= a * (b & (1 << i));
			secondProduct ^= c * (d & (1 << i));
		}
		return (uint)(firstProduct ^ secondProduct);
	}

	public ushort Reduce(uint value)
	{
		uint low = value & 8191;
		uint high = value >> 13;
		uint folded = (high << 4) ^ (high << 3) ^ (high << 1);
		uint overflow = folded >> 13;
		uint foldedLow = folded & 8191;
		uint refolded = (overflow << 4) ^ (overflow << 3) ^ (overflow << 1);
		return (ushort)(low ^ high ^ overflow ^ foldedLow ^ refolded);
	}

	public ushort SpreadAndReduce(ushort value)
	{
		uint spread = ShiftReducer.Spread(value);
		return Reduce(spread);
	}

	public uint Expand(ushort value)
	{
		return ShiftReducer.Spread(value);
	}

	private ushort SquareTwice(ushort value)
	{
		uint spread = ShiftReducer.Spread(value);
		value = Reduce(spread);
		uint spreadAgain = ShiftReducer.Spread(value);
		return Reduce(spreadAgain);
	}

	private ushort MultiplySmall(ushort left, ushort right)
	{
		long a = left;
		long b = right;
		long product = (b << 6) * (a & 0x40);
		a ^= a << 7;
		product ^= b * (a & 0x4001);
		product ^= (b << 1) * (a & 0x8002);
		product ^= (b << 2) * (a & 0x10004);
		product ^= (b << 3) * (a & 0x20008);
		product ^= (b << 4) * (a & 0x40010);
		product ^= (b << 5) * (a & 0x80020);
		long overflow = product & 0x1FFC000000L;
		product ^= (overflow >> 18) ^ (overflow >> 20) ^ (overflow >> 24) ^ (overflow >> 26);
		return Reduce((uint)product & 0x3FFFFFFu);
	}

	private ushort MultiplyLarge(ushort left, ushort right)
	{
		long a = left;
		long b = right;
		long product = (b << 18) * (a & 0x40);
		a ^= a << 21;
		product ^= b * (a & 0x10000001L);
		product ^= (b << 3) * (a & 0x20000002L);
		product ^= (b << 6) * (a & 0x40000004L);
		product ^= (b << 9) * (a & 0x80000008L);
		product ^= (b << 12) * (a & 0x100000010L);
		product ^= (b << 15) * (a & 0x200000020L);
		long overflow = product & 0x1FFFF80000000000L;
		product ^= (overflow >> 18) ^ (overflow >> 20) ^ (overflow >> 24) ^ (overflow >> 26);
		overflow = product & 0x7FFFC000000L;
		product ^= (overflow >> 18) ^ (overflow >> 20) ^ (overflow >> 24) ^ (overflow >> 26);
		return Reduce((uint)product & 0x3FFFFFFu);
	}
}
