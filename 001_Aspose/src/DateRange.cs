/*
 * Holds a start and end time; CopyFrom rebuilds both from their ticks, so the copies carry
 * DateTimeKind.Unspecified.
 */
using System;

internal sealed class DateRange
{
	internal DateTime Start;

	internal DateTime End;

	internal DateRange(DateTime startTime, DateTime endTime)
	{
		Start = startTime;
		End = endTime;
	}

	internal DateRange()
	{
	}

	internal void CopyFrom(DateRange other)
	{
		Start = new DateTime(other.Start.Ticks);
		End = new DateTime(other.End.Ticks);
	}
}
