/// <summary>
/// Logging contract in which every method takes the sender first; it covers a start-to-end position
/// range, errors with an exception, unexpected characters, warnings and informational messages.
/// </summary>
internal interface ILogWriter
{
	void LogRange(object sender, LogPosition start, LogPosition end);
	void LogError(object sender, string message, System.Exception exception);
	void LogUnexpected(object sender, char character, string message);
	void LogWarning(object sender, string message);
	void LogInfo(object sender, string message);
}
