/*
 * Logging contract in which every call names a source object, covering pairs of values, errors
 * with exceptions, characters, messages and warnings.
 */
using System;

internal interface ILogSink2
{
	void LogPair(object source, LogValue first, LogValue second);

	void LogError(object source, string message, Exception exception);

	void LogChar(object source, char value, string message);

	void LogMessage(object source, string message);

	void LogWarning(object source, string message);
}
