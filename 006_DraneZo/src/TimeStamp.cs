/// <summary>
/// Three long fields for created, modified and accessed values, each zero until set.
/// </summary>
internal sealed class TimeStamp
{
	public long Created;

	public long Modified;

	public long Accessed;
}
