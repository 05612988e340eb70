/*
 * An exception holding a fatal flag, a Breakpoint and an integer code, all set once in the
 * constructor; no message is passed to Exception.
 */
using System;

internal sealed class ScanException : Exception
{
	private bool fatal;

	private Breakpoint detail;

	private int code;

	internal ScanException(bool fatal, Breakpoint detail, int code)
	{
		this.fatal = fatal;
		this.detail = detail;
		this.code = code;
	}

	internal bool GetFatal()
	{
		return fatal;
	}

	internal Breakpoint GetDetail()
	{
		return detail;
	}

	internal int GetCode()
	{
		return code;
	}
}
