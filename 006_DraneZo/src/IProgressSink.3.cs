/*
 * Generic progress receiver with value reports, error reports and a completion call.
 */
using System;

internal interface IProgressSink<T>
{
	void Report(T value);

	void ReportError(Exception error);

	void Complete();
}
