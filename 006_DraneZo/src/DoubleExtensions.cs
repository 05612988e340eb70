#pragma warning disable
#pragma warning restore CS1591

using System;

internal static class DoubleExtensions
{
	/// <summary>
	/// Converts value in milliseconds to date
	/// </summary>
	/// <param name="msecs">Number of milliseconds</param>
	/// <returns>Date corresponding to number of milliseconds</returns>
	public static System.DateTime ToDateTime(this double msecs)
	{
		// Millisecond counts are relative to the Unix epoch. For example, 86400000 gives the day
		// after the epoch.
		System.DateTime msecOf1970 = EpochDates.UnixEpoch;
		return msecOf1970.AddMilliseconds(msecs);
	}
	
	internal static Timestamp2 ToTimeSpan(this double csngValue)
	{
		// Values beyond 8.64e+15, NaN or infinity give an Invalid timestamp of 0. Other values are
		// truncated toward zero to whole units.
		if (double.IsInfinity(csngValue) || double.IsNaN(csngValue) || Math.Abs(csngValue) > 8.64e+15)
			return new Timestamp2(0L, DateKind.Invalid);
		return new Timestamp2((long)csngValue, DateKind.Valid);
	}
}
