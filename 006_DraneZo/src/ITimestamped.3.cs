/// <summary>
/// Exposes a flush operation, a tick count and a NodeKey clock.
/// </summary>
internal interface ITimestamped
{
	void Flush();

	long GetTicks();

	NodeKey GetClock();
}
