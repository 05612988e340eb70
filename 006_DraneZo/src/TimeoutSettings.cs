/*
 * Holds a single integer limit that stays 300 unless SetLimit changes it.
 */
using System.Runtime.CompilerServices;
internal sealed class TimeoutSettings : ColorStyle2, IRtfOptions
{
	private int limit = 300;

	[SpecialName]
	public int GetLimit()
	{
		return limit;
	}

	[SpecialName]
	public void SetLimit(int value)
	{
		limit = value;
	}
}
