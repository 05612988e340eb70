/// <summary>
/// Five severity methods, each taking a source object and a message string; info and debug add a
/// second string, and error, warning and fatal add an Exception.
/// </summary>
internal interface ILogger : ILogSink
{void LogInfo(object p0, string p1, string p2);
	void LogDebug(object p0, string p1, string p2);
	void LogError(object p0, string p1, System.Exception p2);
	void LogWarning(object p0, string p1, System.Exception p2);
	void LogFatal(object p0, string p1, System.Exception p2);
}
