/*
 * Error sink with five severity methods. Info and warning take text details, while error, fatal
 * and debug take an Exception.
 */
using System;

internal interface ILogger2 : IErrorSink
{
	void LogInfo(object sender, string message, string details);

	void LogWarning(object sender, string message, string details);

	void LogError(object sender, string message, Exception exception);

	void LogFatal(object sender, string message, Exception exception);

	void LogDebug(object sender, string message, Exception exception);
}
