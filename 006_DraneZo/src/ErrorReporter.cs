/// <summary>
/// Turns error details into a Diagnostic, then either hands it to the overridable OnError hook or
/// throws the exception from diagnostic.esly(), depending on continueOnError. Subclasses may
/// override CreateDiagnostic and OnError. The shared Empty instance keeps the empty OnError, so
/// continued errors go nowhere.
/// </summary>
internal class ErrorReporter
{
	public static readonly ErrorReporter Empty = new ErrorReporter();

	protected internal virtual void OnInitialize()
	{
	}

	protected virtual void OnError(Diagnostic diagnostic)
	{
	}

	internal void RaiseError(Diagnostic diagnostic, bool continueOnError)
	{
		if (continueOnError)
		{
			OnError(diagnostic);
			return;
		}
		throw diagnostic.esly();
	}

	protected internal virtual Diagnostic CreateDiagnostic(string message, int code, int line, int column, string origin)
	{
		// Line and column are bundled into a SourceLocation. Origin comes first in the Diagnostic
		// constructor, although it is the last parameter here.
		return new Diagnostic(origin, message, code, new SourceLocation(line, column));
	}

	internal void ReportError(string message, int code, int line, int column, string origin, bool continueOnError)
	{
		Diagnostic diagnostic = CreateDiagnostic(message, code, line, column, origin);
		RaiseError(diagnostic, continueOnError);
	}
}
