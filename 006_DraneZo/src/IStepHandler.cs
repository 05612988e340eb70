/// <summary>
/// Receives start, stop, pause, resume and reset notifications, none of which take arguments.
/// </summary>
internal interface IStepHandler
{
	void OnStart();

	void OnStop();

	void OnPause();

	void OnResume();

	void OnReset();
}
