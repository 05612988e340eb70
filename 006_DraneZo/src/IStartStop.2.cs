/// <summary>
/// Declares paired parameterless Start and Stop calls with no results.
/// </summary>
internal interface IStartStop
{
	void Start();

	void Stop();
}
