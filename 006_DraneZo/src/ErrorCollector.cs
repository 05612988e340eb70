/*
 * Holds the error-handling settings for a run together with the list of exceptions gathered during
 * it. `GetErrors` hands out the live list, and `EscapeSequenceParser` adds
 * `UnsupportedCommandException` entries to it directly. An optional `ErrorHandler` is kept
 * alongside. `SetLimit` is the only setter that checks its input.
 */
using System.Collections.Generic;

internal class ErrorCollector
{
	private bool active;

	/// <summary>
	/// Created once and never replaced, so every caller of `GetErrors` shares this one list.
	/// </summary>
	private System.Collections.Generic.List<System.Exception> errors = new System.Collections.Generic.List<System.Exception>();

	private string[] tags;

	private bool stopOnError;

	/// <summary>
	/// Starts at 100, the largest value `SetLimit` accepts.
	/// </summary>
	private int limit = 100;

	private bool enabled = true;

	public ErrorCollector()
	{
	}

	public ErrorCollector(bool debug)
	{
		active = debug;
	}

	/// <summary>
	/// Only the handler is set here; `active` keeps its default of false.
	/// </summary>
	public ErrorCollector(ErrorHandler pdfProcessStrategy)
	{
		SetHandler(pdfProcessStrategy);
	}

	public ErrorCollector(bool debug, ErrorHandler pdfProcessStrategy)
	{
		active = debug;
		SetHandler(pdfProcessStrategy);
	}

	public virtual bool GetActive()
	{
		bool value = active;
		return value;
	}

	public virtual void SetActive(bool value)
	{
		active = value;
	}

	public ErrorHandler GetHandler()
	{
		return handler;
	}

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private ErrorHandler handler;

	public void SetHandler(ErrorHandler value)
	{
		handler = value;
	}

	public virtual System.Collections.Generic.IList<System.Exception> GetErrors()
	{
		// Returns the field itself, not a copy, so items added through the result land in this
		// collector.
		System.Collections.Generic.IList<System.Exception> value = errors;
		return value;
	}

	public virtual bool GetStopOnError()
	{
		bool value = stopOnError;
		return value;
	}

	public virtual void SetStopOnError(bool value)
	{
		stopOnError = value;
	}

	public virtual bool GetEnabled()
	{
		bool value = enabled;
		return value;
	}

	public virtual void SetEnabled(bool value)
	{
		enabled = value;
	}

	public string[] GetTags()
	{
		string[] value = tags;
		return value;
	}

	public void SetTags(string[] value)
	{
		tags = value;
	}

	public int GetLimit()
	{
		int value = limit;
		return value;
	}

	public void SetLimit(int value)
	{
		// Accepts 0 through 100 inclusive. For example, 101 or -1 throws `ArgumentException` and
		// leaves the old limit in place.
		if (value < 0 || value > 100)
		{
			throw new System.ArgumentException(ResourceStrings.GetString(8413717));
		}
		limit = value;
	}

	internal virtual bool GetVerbose()
	{
		// Always false here, and `SetVerbose` ignores its value, so a subclass must override both
		// for the flag to take effect.
		return false;
	}

	internal virtual void SetVerbose(bool value)
	{
	}
}
