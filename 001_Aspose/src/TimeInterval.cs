/*
 * Holds start and end tick counts; GetDuration returns end minus start, which is negative if end
 * comes first.
 */
using Aspose.Cells;

internal sealed class TimeInterval
{
	internal long StartTicks;
	internal long EndTicks;

	internal long GetDuration()
	{
		return (this.EndTicks - this.StartTicks);
	}
}
