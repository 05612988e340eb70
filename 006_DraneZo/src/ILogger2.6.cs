/*
 * Logger extending vsl. Each call takes a sender object plus a message, a character, an exception
 * or a pair of ffe values.
 */
using System;

interface ILogger2 : vsl
{
	void LogChange(object p0, ffe p1, ffe p2);

	void LogException(object p0, string p1, Exception p2);

	void LogChar(object p0, char p1, string p2);

	void LogMessage(object p0, string p1);

	void LogWarning(object p0, string p1);
}
