/// <summary>
/// Holds hours, seconds and a ticks count. Minutes reads and writes ticks at 60000 per minute, so
/// 1.5 minutes is stored as 90000, and the assignment truncates. Copying and equality cover all
/// three fields.
/// </summary>
internal sealed class TimeOffset
{
	public TimeOffset()
	{
	}

	internal double Minutes()
	{
		return (double)this.Ticks / 60000.0;
	}

	internal void Minutes(double value)
	{
		this.Ticks = (int)(value * 60000.0);
	}

	internal void CopyFrom(TimeOffset other)
	{
		this.Hours = other.Hours;
		this.Seconds = other.Seconds;
		this.Ticks = other.Ticks;
	}

	internal bool SameAs(TimeOffset other)
	{
		return this.Hours == other.Hours && this.Seconds == other.Seconds && this.Ticks == other.Ticks;
	}

	internal int Hours;

	internal int Seconds;

	internal int Ticks;
}
