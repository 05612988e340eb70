/// <summary>
/// Callbacks for start, stop, pause, resume and close events.
/// </summary>
internal interface ILifecycleEvents
{
	void OnStart();

	void OnStop();

	void OnPause();

	void OnResume();

	void OnClose();
}
