/*
 * Keeps the wrapped stream and a buffer size for subclasses. FinishStream switches a
 * LookaheadStream base to pass-through and leaves any other stream type untouched.
 */
using System.Diagnostics;
using System.IO;

namespace Aspose.Cells;

internal abstract class StreamSourceBase : ReadOnlyStreamBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected readonly Stream baseStream;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int bufferSize;

	internal StreamSourceBase(Stream stream, int bufferSize)
	{
		baseStream = stream;
		this.bufferSize = bufferSize;
	}

	/// <summary>
	/// Virtual, so a subclass can report a size other than the stored one.
	/// </summary>
	internal virtual int GetBufferSize()
	{
		return bufferSize;
	}

	protected void FinishStream()
	{
		LookaheadStream lookahead = baseStream as LookaheadStream;
		if (lookahead != null)
		{
			lookahead.SetPassThrough(true);
		}
	}
}
