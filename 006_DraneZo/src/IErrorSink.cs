/// <summary>
/// Receives diagnostics tagged with a sender object: errors carrying exceptions, warnings, plain
/// messages, messages about a single character, and start and end text position pairs.
/// </summary>
internal interface IErrorSink

{
	void LogPair(object sender, TextPosition start, TextPosition end);

	void LogError(object sender, string message, System.Exception exception);

	void LogChar(object sender, char character, string message);

	void LogMessage(object sender, string message);

	void LogWarning(object sender, string message);

}
