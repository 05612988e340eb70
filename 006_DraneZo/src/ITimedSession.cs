/*
 * Disposable interface with get and set pairs for a DateTime, a TimeSpan and an ITextRun.
 */
using System;

internal interface ITimedSession : IDisposable
{
	DateTime GetTimestamp();

	void SetTimestamp(DateTime timestamp);

	TimeSpan GetElapsed();

	void SetElapsed(TimeSpan elapsed);

	ITextRun GetTimeZone();

	void SetTimeZone(ITextRun timeZone);
}
