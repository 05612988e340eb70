/*
 * Treats count × unit as nanoseconds: 3 × 500000 gives 1.5 ms.
 */
using System;

internal static class TimeConverter
{
	public static TimeSpan ComputeDuration(ulong count, ulong unit)
	{
		return TimeSpan.FromMilliseconds((double)count * (double)unit / 1000000.0);
	}
}
