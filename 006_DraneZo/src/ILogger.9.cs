/*
 * Logging sink for plain messages, warnings, errors, and messages paired with exceptions.
 */
using System;

internal interface ILogger
{
	void LogMessage(string message);

	void LogException(string message, Exception error);

	void LogError(Exception error);

	void LogWarning(string message);
}
