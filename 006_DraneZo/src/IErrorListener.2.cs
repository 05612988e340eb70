/// <summary>
/// Event sink that receives IO errors and integer progress updates, each together with its sender.
/// </summary>
internal interface IErrorListener : IEventSink
{
	void OnError(object sender, System.IO.IOException error);
	void OnProgress(object sender, int progress);
}
