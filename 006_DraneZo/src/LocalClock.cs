/*
 * Gives local time as UTC plus an offset. The offset is read from the current time zone when the
 * class is first used, and SetOffset replaces it for all later calls.
 */
using System;

internal sealed class LocalClock
{
	private static TimeSpan offset;

	static LocalClock()
	{
		SetOffset(TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
	}

	public static TimeSpan GetOffset()
	{
		return offset;
	}

	public static void SetOffset(TimeSpan value)
	{
		offset = value;
	}

	public static DateTime GetLocalNow()
	{
		return DateTime.UtcNow + GetOffset();
	}
}
