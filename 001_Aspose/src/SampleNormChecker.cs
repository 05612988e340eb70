/// <summary>
/// Draws values uniformly in 0..12288 from a random source. It also checks whether the summed
/// squares of one or two short arrays, each of length 2^logSize, stay within NormBounds[logSize].
/// logSize must be at most 10, since NormBounds has 11 entries. Once any running sum reaches 2^31,
/// the final sum is forced to 0xFFFFFFFF, which exceeds every bound, so overflow is reported as
/// failure.
/// </summary>
internal sealed class SampleNormChecker
{
	public SampleNormChecker()
	{
	}

	internal uint[] NormBounds = new uint[]
	{
		0U, 101498U, 208714U, 428865U, 892039U, 1852696U, 3842630U, 7959734U, 16468416U, 34034726U,
		70265242U
	};

	internal void FillUniformSamples(RandomSource4 random, ushort[] samples, int offset, uint logSize)
	{
		int remaining = 1 << (int)logSize;
		while (remaining > 0)
		{
			byte[] buffer = new byte[2];
			random.bfdl(buffer, 0, 2);
			uint value = ((uint)buffer[0] << 8 | (uint)buffer[1]);
			// 61445 equals 5 × 12289. Keeping only values below it and subtracting 12289 makes
			// every residue equally likely. For example, 30000 becomes 5422, and a value of 61445
			// or more is redrawn.
			if (value < 61445U)
			{
				while (value >= 12289)
				{
					value -= 12289U;
				}
				samples[offset++] = (ushort)value;
				remaining--;
			}
		}
	}

	internal bool IsWithinNormBound(short[] first, int firstOffset, short[] second, int secondOffset, uint logSize)
	{
		uint sum = 0;
		uint overflow = 0;
		int count = 1 << (int)logSize;
		int item;
		for (int j = 0; j < count; j++)
		{
			item = (int)first[firstOffset + j];
			sum += (uint)(item * item);
			overflow |= sum;
			item = (int)second[secondOffset + j];
			sum += (uint)(item * item);
			overflow |= sum;
		}
		sum |= (uint)(-(long)((long)((ulong)overflow) >> 31));
		return sum <= this.NormBounds[(int)logSize];
	}

	internal bool IsWithinNormBoundIncremental(uint sum, short[] values, int offset, uint logSize)
	{
		int count = 1 << (int)logSize;
		// A starting sum already at or above 2^31 counts as overflow before any term is added.
		uint overflow = (uint)(-(long)((long)((ulong)sum) >> 31));
		for (int j = 0; j < count; j++)
		{
			int item = (int)values[offset + j];
			sum += (uint)(item * item);
			overflow |= sum;
		}
		sum |= (uint)(-(long)((long)((ulong)overflow) >> 31));
		return sum <= this.NormBounds[(int)logSize];
	}
}
