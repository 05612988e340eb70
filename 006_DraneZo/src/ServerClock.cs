/*
 * Local clock: the UTC offset is read once from the current time zone at type initialization and
 * can be replaced through SetOffset, and Now adds it to UtcNow.
 */
using System;

internal sealed class ServerClock
{
	private static TimeSpan offset;

	static ServerClock()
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

	public static DateTime Now()
	{
		return DateTime.UtcNow + GetOffset();
	}
}
