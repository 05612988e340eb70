/// <summary>
/// Adds and removes LogHandler delegates, which each receive a log message string.
/// </summary>
internal interface ILogHandlerSource
{
	void AddHandler(LogHandler handler);

	void RemoveHandler(LogHandler handler);
}
