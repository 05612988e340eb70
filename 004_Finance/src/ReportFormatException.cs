/*
 * Exception type with only the default and message constructors, adding no data of its own.
 */
using System;
using System.Runtime.InteropServices;

[Guid("ebc25cf6-9120-4283-b972-0e5520d0000E")]
internal sealed class ReportFormatException : Exception
{
	public ReportFormatException()
	{
	}

	public ReportFormatException(string message) : base(message)
	{
	}
}
