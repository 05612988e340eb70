/// <summary>
/// Reduction helpers for the modulus 8380417. NormalizeModQ adds the modulus once to negative
/// inputs, so -5 becomes 8380412.
/// </summary>
internal static class ModularReducer
{
	public static int ReduceModQ(long value)
	{
		int num = (int)(value * 58728449);
		return (int)(value - num * 8380417L >> 32);
	}

	public static int ReduceModQ(int num)
	{
		int num2 = num + 4194304 >> 23;
		return num - num2 * 8380417;
	}

	public static int NormalizeModQ(int num)
	{
		return num + (num >> 31 & 8380417);
	}
}
