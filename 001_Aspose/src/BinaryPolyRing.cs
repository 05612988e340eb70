/// <summary>
/// Arithmetic on bit vectors of a fixed odd length below 65536, where bit k sits in word k/64 at
/// position k%64. Multiplication and short squaring runs go to a BinaryField, and long squaring
/// runs are done here as a bit permutation. The constructor checks the length, then walks the same
/// squaring counts Invert will use and caches, for each count of 64 or more, the inverse of 2 to
/// that power modulo the length. Invert and that cache must stay in step, because
/// SquareByPermutation only reads cached counts.
/// </summary>
internal sealed class BinaryPolyRing
{
	/// <summary>
	/// Multiplication back end built for this length; Multiply, Reduce and SquareRepeated with
	/// fewer than 64 squarings all go through it.
	/// </summary>
	private readonly BinaryField field;
	private readonly int bitCount;
	private readonly int wordCount;
	/// <summary>
	/// Maps a squaring count of 64 or more to 2^-count mod bitCount; SquareByPermutation throws
	/// KeyNotFoundException for a count not cached here.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<int, int> inversePowers = new System.Collections.Generic.Dictionary<int, int>();
	internal BinaryPolyRing(int bits)
	{
		// The mask keeps bit 0 and bits 16–31, so only odd lengths from 1 to 65535 pass: 163
		// passes, while 164, 65537 and any negative value throw; oddness makes 2 invertible modulo
		// the length.
		if ((bits & 4294901761L) != 1L)
		{
			throw new System.ArgumentException();
		}
		this.field = BitSetHelper.anu.uve(bits);
		this.bitCount = bits;
		this.wordCount = BitSetHelper.WordCount(bits);
		// Counts below 64 are skipped because SquareRepeated hands them to the field, and
		// ContainsKey drops repeats: for bits 7 the counts are 1, 2, 1.
		foreach (int count in GetSquaringCounts(bits))
		{
			if (count >= 64 && !this.inversePowers.ContainsKey(count))
			{
				this.inversePowers[count] = InversePowerOfTwo((uint)bits, count);
			}
		}
	}
	internal void MultiplyRaw(ulong[] x, ulong[] y, ulong[] result)
	{
		BitSetHelper.CombineWords(this.wordCount, x, 0, y, 0, result, 0);
	}
	internal void Square(ulong[] x, ulong[] result)
	{
		BitSetHelper.ShiftWords(this.wordCount, x, 0, result, 0);
	}
	internal void Assign(ulong[] source, ulong[] target)
	{
		BitSetHelper.CopyWords(this.wordCount, source, 0, target, 0);
	}
	internal ulong[] CreateElement()
	{
		return BitSetHelper.CreateWords(this.wordCount);
	}
	internal void FromBytes(byte[] bytes, ulong[] words)
	{
		int last = this.GetWordCount() - 1;
		// Bytes holding the last partial word, e.g. bits 163 leaves 35 bits, so (35 + 7) >> 3 = 5
		// bytes.
		int tailBytes = (this.bitCount & 63) + 7 >> 3;
		ByteConverter2.bujl(bytes, 0, words, 0, last);
		// The final word is read from only tailBytes bytes starting at byte last*8, so the input
		// needs no padding past the element's length.
		words[last] = ByteConverter2.bujw(bytes, last << 3, tailBytes);
	}
	internal byte[] ToBitArray(ulong[] words)
	{
		// Index 0 holds bit 0, and the rest are reversed: for bits 5 the output is b0, b4, b3, b2,
		// b1.
		byte[] bits = new byte[this.bitCount];
		bits[0] = (byte)(words[0] & 1uL);
		for (int k = 1; k < this.bitCount; k++)
		{
			bits[this.bitCount - k] = (byte)(words[k >> 6] >> ((k & 63) & 63) & 1uL);
		}
		return bits;
	}
	internal void ToBytes(ulong[] words, byte[] bytes)
	{
		int last = this.GetWordCount() - 1;
		int tailBytes = (this.bitCount & 63) + 7 >> 3;
		// Mirrors FromBytes, writing only tailBytes bytes for the last word.
		ByteConverter2.bujl(words, 0, last, bytes, 0);
		ByteConverter2.bujm(words[last], bytes, last << 3, tailBytes);
	}
	internal void Invert(ulong[] source, ulong[] result)
	{
		int k;
		ulong[] power = this.CreateElement();
		ulong[] temp = this.CreateElement();
		ulong[] accumulator = this.CreateElement();
		// source is copied here and never read again, and result is written only by the final
		// Reduce, so source and result may be the same array.
		this.Assign(source, power);
		this.Assign(source, accumulator);
		int exponent = this.bitCount - 2;
		int length = BitOperations.BitLength(exponent);
		// For each bit k above the lowest bit of exponent, power is squared 2^(k-1) times and
		// multiplied by its old value. When bit k is set, power squared by exponent's low k bits
		// is folded into accumulator. For bits 7 (exponent 5) this squares 1, then 2, then 1 time,
		// matching GetSquaringCounts.
		for (k = 1; k < length; k++)
		{
			this.SquareRepeated(power, 1 << k - 1, temp);
			this.Multiply(power, temp, power);
			if ((exponent & 1 << k) != 0)
			{
				int remaining = exponent & (1 << k) - 1;
				this.SquareRepeated(power, remaining, temp);
				this.Multiply(accumulator, temp, accumulator);
			}
		}
		this.Reduce(accumulator, result);
	}
	internal void Multiply(ulong[] x, ulong[] y, ulong[] result)
	{
		this.MultiplyOffset(x, 0, y, 0, result);
	}
	internal void MultiplyOffset(ulong[] x, int xOffset, ulong[] y, int yOffset, ulong[] result)
	{
		this.field.Multiply(x, xOffset, y, yOffset, result, 0);
	}
	internal int GetWordCount()
	{
		return this.wordCount;
	}
	internal void Reduce(ulong[] x, ulong[] result)
	{
		this.field.Multiply(x, 0, result, 0);
	}
	internal void SquareRepeated(ulong[] x, int count, ulong[] result)
	{
		// Same threshold as the constructor's cache, so every count that takes this path must have
		// been cached.
		if (count >= 64)
		{
			this.SquareByPermutation(x, count, result);
			return;
		}
		this.field.MultiplyRepeated(x, 0, count, result, 0);
	}
	private static int AddModulo(int modulus, int a, int b)
	{
		// Both operands must already be in [0, modulus): with modulus 7, 3 + 2 gives -2, the sign
		// mask adds 7 back and the result is 5; 5 + 4 gives 2 with nothing added.
		int sum = a + b - modulus;
		return sum + (sum >> 31 & modulus);
	}
	private void SquareByPermutation(ulong[] source, int count, ulong[] result)
	{
		int bits = this.bitCount;
		ulong word;
		int bit, step, p0, shift4, p1, p2, p3, shift2, p4, p5, p6, p7, index;
		// Result bit j takes source bit j·shift1 mod bits.
		int shift1 = this.inversePowers[count];
		shift2 = AddModulo(bits, shift1, shift1);
		shift4 = AddModulo(bits, shift2, shift2);
		step = AddModulo(bits, shift4, shift4);
		// p0 starts at -8·shift1 mod bits, so the first step moves p0..p7 to 0, shift1, …,
		// 7·shift1, and each pass then fills eight result bits.
		p0 = bits - step;
		p1 = AddModulo(bits, p0, shift1);
		p2 = AddModulo(bits, p0, shift2);
		p3 = AddModulo(bits, p1, shift2);
		p4 = AddModulo(bits, p0, shift4);
		p5 = AddModulo(bits, p1, shift4);
		p6 = AddModulo(bits, p2, shift4);
		p7 = AddModulo(bits, p3, shift4);
		for (index = 0; index < this.GetWordCount(); index++)
		{
			word = 0uL;
			for (bit = 0; bit < 64; bit += 8)
			{
				p0 = AddModulo(bits, p0, step);
				p1 = AddModulo(bits, p1, step);
				p2 = AddModulo(bits, p2, step);
				p3 = AddModulo(bits, p3, step);
				p4 = AddModulo(bits, p4, step);
				p5 = AddModulo(bits, p5, step);
				p6 = AddModulo(bits, p6, step);
				p7 = AddModulo(bits, p7, step);
				word |= (source[p0 >> 6] >> p0 & 1uL) << bit;
				word |= (source[p1 >> 6] >> p1 & 1uL) << bit + 1;
				word |= (source[p2 >> 6] >> p2 & 1uL) << bit + 2;
				word |= (source[p3 >> 6] >> p3 & 1uL) << bit + 3;
				word |= (source[p4 >> 6] >> p4 & 1uL) << bit + 4;
				word |= (source[p5 >> 6] >> p5 & 1uL) << bit + 5;
				word |= (source[p6 >> 6] >> p6 & 1uL) << bit + 6;
				word |= (source[p7 >> 6] >> p7 & 1uL) << bit + 7;
			}
			result[index] = word;
		}
		// A shift count of -bits uses only its low six bits: for bits 163 this is 29, which keeps
		// the 35 valid bits of the last word and clears positions past the length.
		result[this.GetWordCount() - 1] &= ulong.MaxValue >> -bits;
	}
	private static System.Collections.Generic.IEnumerable<int> GetSquaringCounts(int bits)
	{
		int exponent = bits - 2;
		int length = BitOperations.BitLength(exponent);
		for (int k = 1; k < length; k++)
		{
			yield return 1 << k - 1;
			if ((exponent & 1 << k) != 0)
			{
				yield return exponent & (1 << k) - 1;
			}
		}
	}
	private static int InversePowerOfTwo(uint modulus, int exponent)
	{
		// For odd modulus, (modulus + 1) / 2 is the inverse of 2. With modulus 5, half is 3 and
		// exponent 2 gives 9 mod 5 = 4, and 4·4 = 16 ≡ 1.
		uint half = modulus + 1u >> 1;
		uint result = 1u;
		for (int k = BitOperations.BitLength(exponent) - 1; k >= 0; k--)
		{
			result = (uint)((ulong)result * (ulong)result % modulus);
			if ((exponent & 1 << k) != 0)
			{
				result = (uint)((ulong)result * (ulong)half % modulus);
			}
		}
		return (int)result;
	}
}
