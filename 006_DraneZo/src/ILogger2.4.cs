/*
 * Logger with five levels. Info and debug take a category and a message; warning, error and fatal
 * take a message and an Exception.
 */
using System;
internal interface ILogger2 : oxg
{
	void LogInfo(object sender, string category, string message);
	void LogDebug(object sender, string category, string message);
	void LogWarning(object sender, string message, Exception exception);
	void LogError(object sender, string message, Exception exception);
	void LogFatal(object sender, string message, Exception exception);
}
