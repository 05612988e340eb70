/*
 * Turns exceptions into one-line text by appending to a StringBuilder: the Format methods create a
 * builder and hand it to the Append methods. A CellsException always takes the form that carries
 * its code, whether it is passed in directly or reached through AppendException.
 */
using System;
using System.Text;
using Aspose.Cells;

internal sealed class ExceptionFormatter
{
	internal static string GetStackTrace(Exception exception)
	{
		return exception.StackTrace;
	}

	internal static string FormatException(Exception exception)
	{
		StringBuilder builder = new StringBuilder();
		AppendException(exception, builder);
		return builder.ToString();
	}

	internal static string FormatCellsException(CellsException exception)
	{
		StringBuilder builder = new StringBuilder();
		AppendCellsException(exception, builder);
		return builder.ToString();
	}

	internal static void AppendException(Exception exception, StringBuilder builder)
	{
		// Checked first so a CellsException on the general path still gets its code printed
		// instead of only its type name.
		if (exception is CellsException)
		{
			AppendCellsException((CellsException)exception, builder);
		}
		else
		{
			builder.Append(exception.GetType().Name).Append(StringTable.xjd(-301394131)).Append(exception.Message);
		}
	}

	internal static void AppendCellsException(CellsException exception, StringBuilder builder)
	{
		// Writes an opening text, the code, a separator text and the message, then closes with
		// ']'.
		builder.Append(StringTable.xjd(-301236268));
		builder.Append(exception.Code);
		builder.Append(StringTable.xjd(-301236431));
		builder.Append(exception.Message);
		builder.Append(']');
	}

	internal static bool ShouldLog()
	{
		return false;
	}

	internal static void LogMessage(string message)
	{
	}

	internal static void ReportException(Exception exception)
	{
	}

	internal static void TraceMessage(string message)
	{
	}

	internal static bool IsTracing()
	{
		return false;
	}

	internal static void WarnMessage(string message)
	{
	}
}
