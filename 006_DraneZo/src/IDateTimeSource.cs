/*
 * Disposable holder with get and set pairs for a date, a duration and a status node.
 */
using System;

internal interface IDateTimeSource : IDisposable
{
	DateTime GetDate();

	void SetDate(DateTime date);

	TimeSpan GetDuration();

	void SetDuration(TimeSpan duration);

	IDocumentNode GetStatus();

	void SetStatus(IDocumentNode status);
}
