/// <summary>
/// Accepts one log message string per call.
/// </summary>
internal interface ILogSink2
{
	void Log(string message);
}
