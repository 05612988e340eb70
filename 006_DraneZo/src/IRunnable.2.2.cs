/// <summary>
/// Starts work and reports whether it is running.
/// </summary>
internal interface IRunnable
{
	bool IsRunning();

	void Start();
}
