/// <summary>
/// Mutable class of three public long fields: start, end and duration.
/// </summary>
internal sealed class TimeRange
{
	public long Start;
	public long End;
	public long Duration;
}
