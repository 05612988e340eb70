/// <summary>
/// Extends IRenderTarget3 with logging at five levels against a sender object. Info and debug take
/// a details string, while error, warning and fatal take an exception.
/// </summary>
internal interface ILogSink : IRenderTarget3

{
	void LogInfo(object sender, string message, string details);

	void LogDebug(object sender, string message, string details);

	void LogError(object sender, string message, System.Exception exception);

	void LogWarning(object sender, string message, System.Exception exception);

	void LogFatal(object sender, string message, System.Exception exception);

}
