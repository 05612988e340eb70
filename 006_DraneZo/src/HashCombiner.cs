/// <summary>
/// Folds hash values together, treating null as 0.
/// </summary>
internal static class HashCombiner
{
	public static int CombineHash(int hash, int value)
	{
		// Computes hash*33 xor value: hash 1 and value 2 give 33 ^ 2 = 35.
		return (hash << 5) + hash ^ value;
	}

	public static int CombineHash(int hash, object subhash)
	{
		return CombineHash(hash, GetHash(subhash));
	}

	private static int GetHash(object value)
	{
		if (value != null)
		{
			return value.GetHashCode();
		}
		return 0;
	}
}
