/*
 * An immutable pair of ushort values, each limited to 0 through 65535, set once in the constructor
 * and read through getters.
 */
#nullable enable

internal sealed class IndexPair
{
	private readonly ushort first;

	private readonly ushort second;

	internal IndexPair(ushort firstValue, ushort secondValue)
	{
		first = firstValue;
		second = secondValue;
	}

	internal ushort GetFirst()
	{
		IndexPair pair = this;
		
		ushort result = pair.first;
		return result;
	}

	internal ushort GetSecond()
	{
		IndexPair pair = this;
		
		ushort result = pair.second;
		return result;
	}
}
