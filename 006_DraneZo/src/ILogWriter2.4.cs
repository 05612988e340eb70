/*
 * Extends ILogWriter with per-level writes taking a source object: info and warning add a detail
 * string, while error, fatal and debug take an exception.
 */
using System;

internal interface ILogWriter2 : ILogWriter
{
	void WriteInfo(object source, string message, string detail);

	void WriteWarning(object source, string message, string detail);

	void WriteError(object source, string message, Exception exception);

	void WriteFatal(object source, string message, Exception exception);

	void WriteDebug(object source, string message, Exception exception);
}
