/// <summary>
/// Mutable struct pairing a long start with a long end.
/// </summary>
internal struct Interval
{
	public long Start;

	public long End;
}
