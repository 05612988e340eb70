/*
 * Exception carrying an integer error code and a 64-bit position, both fixed at construction;
 * GetPosition hands the position back boxed as an object rather than as a long.
 */
using System;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;

internal sealed class AbortException : Exception
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int errorCode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private long position;

	internal AbortException(int c, long e)
	{
		errorCode = c;
		position = e;
	}

	internal int GetErrorCode()
	{
		return errorCode;
	}

	internal object GetPosition()
	{
		return position;
	}
}
