/*
 * Stores layout options and an error context for derived reporters; ReportError either throws
 * immediately or, when the context's settings collect errors, records the exception instead.
 */
using System;

internal abstract class ErrorReporterBase : IResettable3
{
	private ILayoutState options;
	private PendingRequestHolder errorContext;
	public abstract void Reset();
	internal abstract void HandleException(Exception exception);
	internal ILayoutState GetOptions()
	{
		return options;
	}
	internal void SetOptions(ILayoutState value)
	{
		options = value;
	}
	internal PendingRequestHolder GetErrorContext()
	{
		return errorContext;
	}
	internal void SetErrorContext(PendingRequestHolder value)
	{
		errorContext = value;
	}
	internal virtual void ReportError(string message, string details)
	{
		if (!(GetErrorContext() as ErrorHost).GetSettings().IsCollectingErrors())
		{
			throw new SystemException(message);
		}
		// Recorded exceptions append details directly to the message; thrown ones carry the
		// message alone.
		SystemException item = new SystemException(message + details);
		(GetErrorContext() as ErrorHost).GetSettings().GetErrors().Add(item);
	}
}
