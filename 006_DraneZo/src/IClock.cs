/*
 * Contract for a time source that gives the current time and the time zone, and parses and
 * converts tick counts.
 */
using System;

internal interface IClock
{
	DateTimeOffset Now();

	TimeZoneInfo GetTimeZone();

	bool TryParseTicks(string text, out long ticks);

	TimeSpan FromTicks(long ticks);
}
