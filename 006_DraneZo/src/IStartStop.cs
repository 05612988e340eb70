/// <summary>
/// Pair of Start and Stop calls that take no arguments.
/// </summary>
internal interface IStartStop
{
	void Start();

	void Stop();
}
