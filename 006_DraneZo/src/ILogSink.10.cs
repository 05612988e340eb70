/// <summary>
/// Contract with a single Log method that takes a string message.
/// </summary>
internal interface ILogSink
{
	void Log(string p0);
}
