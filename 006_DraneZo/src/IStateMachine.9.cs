/// <summary>
/// Lifecycle controls for start, stop, pause and resume, each parameterless.
/// </summary>
internal interface IStateMachine
{
	void Start();

	void Stop();

	void Pause();

	void Resume();
}
