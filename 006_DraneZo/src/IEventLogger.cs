/// <summary>
/// Receives notifications that each carry a sender and an IViewportInfo: start, stop, reset, error
/// and finish pass nothing more, while message, warning and info add text, progress adds an int
/// value, retry an attempt count, complete a result object and int code, and flag a named boolean.
/// </summary>
internal interface IEventLogger : Component2
{
	void OnStart(object sender, IViewportInfo viewport);

	void OnStop(object sender, IViewportInfo viewport);

	void OnMessage(object sender, string message, IViewportInfo viewport);

	void OnWarning(object sender, string message, IViewportInfo viewport);

	void OnError(object sender, IViewportInfo viewport);

	void OnFinish(object sender, IViewportInfo viewport);

	void OnProgress(object sender, string message, int value, IViewportInfo viewport);

	void OnReset(object sender, IViewportInfo viewport);

	void OnInfo(object sender, string message, IViewportInfo viewport);

	void OnRetry(object sender, string message, int attempt, IViewportInfo viewport);

	void OnComplete(object sender, string message, object result, int code, IViewportInfo viewport);

	void OnFlag(object sender, string name, bool value, IViewportInfo viewport);
}
