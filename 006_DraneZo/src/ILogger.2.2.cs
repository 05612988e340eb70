/*
 * Logger that takes a source object together with a warning, an error with its Exception, a plain
 * message, a message with a char level, or a pair of lyo values.
 */
using System;

internal interface ILogger
{
	void Log(object source, lyo first, lyo second);

	void LogError(object source, string message, Exception exception);

	void LogWithLevel(object source, char level, string message);

	void LogMessage(object source, string message);

	void LogWarning(object source, string message);
}
